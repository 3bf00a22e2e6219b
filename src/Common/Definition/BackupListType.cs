namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    ///  取得方法
    /// </summary>
    public enum BackupListType
    {
        /// <summary>
        /// 全て
        /// </summary>
        All = 0,
        /// <summary>
        /// 端末から取得
        /// </summary>
        GetFromDevice = 1,
        /// <summary>
        /// インポートファイルから取得
        /// </summary>
        ImportFile = 2
    }
}
