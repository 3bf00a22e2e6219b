namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 設定情報配信の処理タイプ
    /// </summary>
    public enum DistributeType
    {
        /// <summary>
        /// 何もしない
        /// </summary>
        None = 0,
        /// <summary>
        /// 上書き
        /// </summary>
        OverWrite = 1,
        /// <summary>
        /// 既存設定情報削除後取込
        /// </summary>
        ImportAfterDelete = 2
    }
}
