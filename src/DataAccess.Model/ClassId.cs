namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// クラス区別ID定義クラス
    /// </summary>
    /// <vermod>1.2.5</vermod>
    public sealed class ClassId
    {
        /// <summary>
        /// プライベートコンストラクタです
        /// </summary>
        private ClassId()
        {
        }
        
        /// <summary>
        /// 基底情報クラスの識別ID
        /// </summary>
        public readonly static uint BaseInfo
                                             = 0x00004000;
        
        /// <summary>
        /// アプリケーション情報クラスの識別ID
        /// </summary>
        public readonly static uint Application
                                             = 0x00008000;

        /// <summary>
        /// 種機情報クラスの識別ID
        /// </summary>
        public readonly static uint Device
                                             = 0x00018000;
        
        /// <summary>
        /// グループ情報クラスの識別ID
        /// </summary>
        public readonly static uint DeviceGroup
                                             = 0x0001C000;         
        
        /// <summary>
        /// ライセンス情報クラスの識別ID
        /// </summary>
        public readonly static uint License
                                             = 0x00020000; 

        /// <summary>
        /// タスク情報クラスの識別ID
        /// </summary>
        public readonly static uint Task
                                             = 0x00024000;   
        
        /// <summary>
        /// タスクログ情報クラスの識別ID
        /// </summary>
        public readonly static uint TaskLog
                                             = 0x00028000;
        
        /// <summary>
        /// 種機認証情報クラスの識別ID
        /// </summary>
        public readonly static uint DeviceAuthentication
                                             = 0x0002C000;
        
        /// <summary>
        /// ライセンスパッケージ情報クラスの識別ID
        /// </summary>
        public readonly static uint LicensePackage
                                             = 0x0003C000;
       
        /// <summary>
        /// インストール済みアプリケーション情報クラスの識別ID
        /// </summary>
        public readonly static uint InstalledApplication
                                             = 0x00040000;

        /// <summary>
        /// ライセンスカウンター情報クラスの識別ID
        /// </summary>
        public readonly static uint LicenseCounter
                                             = 0x00058000;
        
       /// <summary>
       /// ネイティブアプリケーション情報クラスの識別ID
       /// </summary>
        public readonly static uint NativeApplication
                                             = 0x0005C000;

        /// <summary>
        /// 配信対象パッケージ情報クラスの識別ID
        /// </summary>
        public readonly static uint TargetPackageInfo
                                             = 0x00060000;

        /// <summary>
        /// 配信対象ネイティブアプリケーションオプションライセンス情報クラスの識別ID
        /// </summary>
        public readonly static uint DistributeNativeOptionLicense = 0x00068000;

        /// <summary>
        /// 配信対象ネイティブアプリケーションオプションライセンスパッケージ情報クラスの識別ID
        /// </summary>
        public readonly static uint DistributeNativeOptionLicPackage
                                             = 0x0006C000;

        /// <summary>
        /// アプリケーションライセンスセット情報クラスの識別ID
        /// </summary>
        public readonly static uint ApplicationLicenseSet = 0x00070000;

        /// <summary>
        /// ネイティブアプリケーションオプションライセンスセット情報クラスの識別ID
        /// </summary>
        public readonly static uint NativeOptionLicenseSet = 0x00074000;

        /// <summary>
        /// ネイティブアプリケーションオプションライセンスパッケージセット情報クラスの識別ID
        /// </summary>
        public readonly static uint NativeOptionLicPackageSet = 0x00078000;

        /// <summary>
        /// 環境設定情報クラスの識別ID
        /// </summary>
        public readonly static uint PreferenceSet = 0x0007C000;

        /// <summary>
        /// コンフィグ情報クラスの識別ID
        /// </summary>
        public readonly static uint Configuration = 0x00080000;

	    /// <summary>
        /// バックアップ情報クラスの識別ID
        /// </summary>
        public readonly static uint Backup = 0x0008C000;

        /// <summary>
        /// 配信設定情報クラスの識別ID（環境設定やコンフィグ）
        /// </summary>
        public readonly static uint DistributeSettingData = 0x00090000;

        /// <summary>
        /// 設定データ情報クラスの識別ID（環境設定やコンフィグ）
        /// </summary>
        public readonly static uint SettingDataFile = 0x00094000;
        
        /// <summary>
        /// LEA情報クラスの識別ID
        /// </summary>
        public readonly static uint LEAInfo = 0x00098000;
    }
}
