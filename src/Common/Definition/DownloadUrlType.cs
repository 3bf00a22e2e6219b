namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ダウンロード通信プロトコルの種類
    /// </summary>
    public enum DownloadUrlType
    {
        /// <summary>
        /// HTTP
        /// </summary>
        HTTP = 0,

        /// <summary>
        /// HTTPS
        /// </summary>
        HTTPS = 1,

        /// <summary>
        /// Auto
        /// </summary>
        AUTO = 2
    }
}
