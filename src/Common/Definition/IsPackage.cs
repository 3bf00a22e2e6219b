namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// アプリケーションのパッケージ/常籾区分
    /// </summary>
    public enum IsPackage
    {
        /// <summary>
        /// 常籾のみ
        /// </summary>
        Unit = 0,
        /// <summary>
        /// パッケージのみ
        /// </summary>
        Package = 1,
        /// <summary>
        /// 常籾とパッケージ両方
        /// </summary>
        Both = 2,
        /// <summary>
        /// 不明な区分
        /// </summary>
        Unknown = 9
    }
}
