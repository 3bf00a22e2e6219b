namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 設定情報エクスポート対象データの種別
    /// </summary>
    public enum LEADataType
    {
        /// <summary>
        /// RDLファイル
        /// </summary>
        RDL = 0,
        /// <summary>
        /// エクスポートデータ
        /// </summary>
        ExportData = 1
    }
}
