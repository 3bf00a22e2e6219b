namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// アプリケーション種別
    /// </summary>
    public enum ApplicationCategory
    {
        /// <summary>
        /// ネイティブオプション
        /// </summary>
        NativeOption = -3,

        /// <summary>
        /// ネイティブオプションパッケージ
        /// </summary>
        NativeOptionPackage = -2,

        /// <summary>
        /// 全アプリケーション
        /// </summary>
        AllApplication = -1,

        /// <summary>
        /// 通常
        /// </summary>
        Normal = 0,

        /// <summary>
        /// ログインサービス
        /// </summary>
        LoginService = 3,

        /// <summary>
        /// システムアップグレード
        /// </summary>
        SystemUpgrade = 2,

        /// <summary>
        /// システム
        /// </summary>
        System = 1,

        /// <summary>
        /// CPログイン
        /// </summary>
        CpLogin = 4,

        /// <summary>
        /// インストーラ
        /// </summary>
        Installer = 5,

        /// <summary>
        /// 不明
        /// </summary>
        Unknown = 6,

        /// <summary>
        /// EULA
        /// </summary>
        EULA = 7,
    }
}
