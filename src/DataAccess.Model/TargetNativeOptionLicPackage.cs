/*
 * Marks one option license package for a native application as a distribution target. It holds the
 * package name, the package's unique ID and whether it is selected, and passes
 * ClassId.DistributeNativeOptionLicPackage to BaseInfo.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 配信対象ネイティブアプリケーションオプションライセンスパッケージ情報クラス
    /// </summary>
    [global::System.Serializable]
    public class TargetNativeOptionLicPackage : BaseInfo
    {
        /// <summary>
        /// パッケージ名
        /// </summary>
        private string m_PackageName;

        /// <summary>
        /// ネイティブオプションライセンスパッケージユニークID
        /// </summary>
        private long m_LicensePackageUniqueID;

        /// <summary>
        /// ライセンス選択フラグ
        /// </summary>
        private bool m_LicenseSelectFlag;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public TargetNativeOptionLicPackage()
            : base(ClassId.DistributeNativeOptionLicPackage)
        {
            // Only PackageName is set here. LicensePackageUniqueID and LicenseSelectFlag keep the
            // C# defaults of 0 and false, so a new package starts unselected.
            m_PackageName = null;
        }

        /// <summary>
        /// パッケージ名を取得／設定を行います
        /// </summary>
        public string PackageName
        {
            get { return m_PackageName; }
            set { m_PackageName = value; }
        }

        /// <summary>
        /// ネイティブオプションライセンスパッケージユニークIDを取得／設定を行います
        /// </summary>
        public long LicensePackageUniqueID
        {
            get { return m_LicensePackageUniqueID; }
            set { m_LicensePackageUniqueID = value; }
        }

        /// <summary>
        /// ライセンス選択フラグを取得／設定を行います
        /// </summary>
        public bool LicenseSelectFlag
        {
            get { return m_LicenseSelectFlag; }
            set { m_LicenseSelectFlag = value; }
        }
    }
}
