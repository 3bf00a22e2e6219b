namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
    /// クラス識別コード（CppBaseMessage.ih）
    /// </summary>
    public sealed class ClassId
    {
        /// <summary>
        /// Private constructor: the class only holds constants and is never instantiated.
        /// </summary>
        private ClassId() { }
        // m10055: ライセンスパッケージ
        public static readonly uint ApplicationLicense   = 0x4000;
        // m10056: 機器管理
        public static readonly uint Device  = 0x8000;
        // m10150: タスク
        public static readonly uint Task = 0x20000;
        // m10151: タスクログ
        public static readonly uint TaskLog  = 0x24000;
        // m10156: TMMデバイス更新
        public static readonly uint UpdateTMMDevice  = 0x38000;
        // m10060: インストーラー
        public static readonly uint Installer = 0x3C000;
        // m10067: 認証情報
        public static readonly uint DeviceAuthentication = 0x40000;
        // m10062: 設定情報取得
        public static readonly uint Configuration = 0x44000;
        // m10050: アプリケーション
        public static readonly uint ApplicationPackage = 0x48000;
        // m10055: ライセンスパッケージ
        public static readonly uint LicensePackage = 0x4C000;
        // m10064: 機器選択
        public static readonly uint DeviceSelect = 0x58000;
        // 機器フィルタ
        public static readonly uint Filter = 0x5C000;
        // m10102: SettingXML管理
        public static readonly uint SettingXml = 0x60000;
        // m10066: ユーザ環境設定
        public static readonly uint Preference = 0x64000;
        // m10058:バックアップ
        public static readonly uint Backup = 0x68000;
		// m10065: SettingDataFile管理
        public static readonly uint SettingDataFile = 0x6C000;
    }

}
