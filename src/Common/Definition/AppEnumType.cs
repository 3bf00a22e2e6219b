namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// アプリケーションの取得区分
    /// </summary>
    public enum AppEnumType
    {
        /// <summary>
        /// インストール可能なアプリケーション
        /// </summary>
        InstallableApp = 0,
        /// <summary>
        /// インストール済みのアプリケーション
        /// </summary>
        InstalledApp = 1,
        /// <summary>
        /// 全てのアプリケーション
        /// </summary>
        AllApp = 2,
        /// <summary>
        /// アンインストール可能なアプリケーション
        /// </summary>
        UnInstallableApp = 3,
        /// <summary>
        /// 特定種別のアプリケーション
        /// </summary>
        SpecficApplicationType = 4,
        /// <summary>
        /// 不正な区分
        /// </summary>
        Unknown = 9
    }
}
