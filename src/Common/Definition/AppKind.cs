namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// アプリケーションの種類
    /// </summary>
    public enum AppKind
    {
        /// <summary>
        /// Meap
        /// </summary>
        Meap = 0,

        /// <summary>
        /// ハードウェアオプション
        /// </summary>
        OptionProduct = 1
    }
}
