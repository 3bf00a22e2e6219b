/*
 * Marks one option license for a native application as a distribution target. It holds the native
 * application's unique ID, the option license's unique ID and a selection flag, and passes
 * ClassId.DistributeNativeOptionLicense to BaseInfo.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 配信対象ネイティブアプリケーションオプションライセンス情報クラス
    /// </summary>
    [global::System.Serializable]
    public class TargetNativeOptionLicense : BaseInfo
    {
        /// <summary>
        /// ネイティブアプリユニークID
        /// </summary>
        private long m_NativeAppUniqueID;

        /// <summary>
        /// ネイティブオプションライセンスユニークID
        /// </summary>
        private long m_NativeOptionLicUniqueID;

        /// <summary>
        /// ライセンス選択フラグ
        /// </summary>
        private bool m_LicenseSelectFlag;
        
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public TargetNativeOptionLicense()
            : base(ClassId.DistributeNativeOptionLicense)
        {
        }

        /// <summary>
        /// ネイティブアプリユニークIDを取得／設定を行います
        /// </summary>
        public long NativeAppUniqueID
        {
            // The constructor sets no fields, so both IDs start at 0 until assigned.
            get { return m_NativeAppUniqueID; }
            set { m_NativeAppUniqueID = value; }
        }

        /// <summary>
        /// ネイティブオプションライセンスユニークIDを取得／設定を行います
        /// </summary>
        public long NativeOptionLicUniqueID
        {
            get { return m_NativeOptionLicUniqueID; }
            set { m_NativeOptionLicUniqueID = value; }
        }

        /// <summary>
        /// ライセンス選択フラグを取得／設定を行います
        /// </summary>
        public bool LicenseSelectFlag
        {
            // LicenseSelectFlag defaults to false, so a new license is not selected until this is
            // set to true.
            get { return m_LicenseSelectFlag; }
            set { m_LicenseSelectFlag = value; }
        }
    }
}
