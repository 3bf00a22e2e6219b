/*
 * Extends a target device record with three lists of what goes to that device: applications,
 * native option licenses and native option license packages. Creating one runs TargetDevice's
 * constructor first, so the device IDs start at 0, and then the three lists start empty.
 * UpdateLicenseTask keeps these objects as its target list.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Package指定耐障害性考慮対象情報クラス
    /// </summary>
    [Serializable]
    public class TargetDistributeInfo : TargetDevice
    {
        /// <summary>
        /// ターゲット機器Application情報一覧
        /// </summary>
        private System.Collections.Generic.List<TargetApplication> m_DistributeApplicationList;

        /// <summary>
        /// ターゲット機器ライセンス情報一覧（Native Option）
        /// </summary>
        private System.Collections.Generic.List<TargetNativeOptionLicense> m_DistributeNativeOptionLicList;

        /// <summary>
        /// ターゲット機器パッケージライセンス情報一覧
        /// （Note名：Controller Pkg）
        /// </summary>
        private System.Collections.Generic.List<TargetNativeOptionLicPackage>
            m_DistributeNativeOptionLicPackageList;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TargetDistributeInfo()
        {
            // The lists are created here so a new object can be filled at once without null
            // checks.
            m_DistributeApplicationList = new System.Collections.Generic
                .List<TargetApplication>();
            m_DistributeNativeOptionLicList = new System.Collections.Generic
                .List<TargetNativeOptionLicense>();
            m_DistributeNativeOptionLicPackageList = new System.Collections.Generic
                .List<TargetNativeOptionLicPackage>();
        }

        /// <summary>
        /// ターゲット機器Application情報一覧プロパティ
        /// </summary>
        public System.Collections.Generic.List<TargetApplication>
            DistributeApplicationList
        {
            get { return m_DistributeApplicationList; }
            // The setter stores the given reference, null included; the object then shares that
            // list with the caller, so changes made through either show in both.
            set { m_DistributeApplicationList = value; }
        }

        /// <summary>
        /// ターゲット機器ライセンス情報一覧（Native Option）プロパティ
        /// </summary>
        public System.Collections.Generic.List<TargetNativeOptionLicense>
            DistributeNativeOptionLicList
        {
            get { return m_DistributeNativeOptionLicList; }
            set { m_DistributeNativeOptionLicList = value; }
        }

        /// <summary>
        /// ターゲット機器パッケージライセンス情報一覧プロパティ
        /// </summary>
        public System.Collections.Generic.List<TargetNativeOptionLicPackage>
            DistributeNativeOptionLicPackageList
        {
            // The same rule holds here: any list, or null, is accepted as is.
            get { return m_DistributeNativeOptionLicPackageList; }
            set { m_DistributeNativeOptionLicPackageList = value; }
        }
    }
}
