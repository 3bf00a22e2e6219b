namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ファイルの種類
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// 単体
        /// </summary>
        Unit = 0,
        /// <summary>
        /// パッケージ
        /// </summary>
        Package = 1,
        /// <summary>
        /// ZIP
        /// </summary>
        Zip = 2
    }
}
