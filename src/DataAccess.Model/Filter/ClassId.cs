namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    ///  [Class   ] [ClassId] 
    ///  [Access  ] [PUBLIC]
    ///  [Overview] フィルタクラスのIDを定義したクラス
    ///  [Explain ] FilterIDを一元管理するためのクラス
    /// </summary>
    public sealed class ClassId
    {
        /// <summary>
        /// [Constructor] [ClassId] 
        /// [Access     ] [private]
        /// [Overview   ] コンストラクタ【何もしない】
        /// [Explain    ] コンストラクタ
        /// [Argument   ] [NON]
        /// </summary>
        /// 'インスタンスを作成できないようにする
        private ClassId() { }

        /// <summary>デバイスフィルタ</summary>
        public static readonly uint DeviceFilter           = 0x00008000;
        /// <summary>ライセンスフィルタ</summary>
        public static readonly uint LicenseFilter          = 0x0000C000;
        /// <summary>アプリケーションフィルタ</summary>
        public static readonly uint ApplicationFilter      = 0x00010000;
        /// <summary>ご使用になるアプリケーションフィルタ</summary>
        public static readonly uint TargetAppLicenseFilter = 0x00014000;
        /// <summary>ご使用になるネイティブオプションフィルタ</summary>
        public static readonly uint TargetNativeOptionLicFilter = 0x00018000;
        /// <summary>ご使用になるネイティブオプションPackageフィルタ</summary>
        public static readonly uint TargetNativeOptionLicPackageFilter = 0x0001c000;
        /// <summary>バックアップフィルタ</summary>
        public static readonly uint BackupFilter = 0x00020000;
        /// <summary>アプリ一覧フィルタ</summary>
        public static readonly uint GetAppListFilter = 0x00024000;
    }

}
