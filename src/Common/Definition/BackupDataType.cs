namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// バックアップ対象データの種別
    /// </summary>
    public enum BackupDataType
    {
        /// <summary>
        /// アプリ機能情報
        /// </summary>
        Configuration = 0,
        /// <summary>
        /// ユーザー環境情報
        /// </summary>
        Preference = 1,
        /// <summary>
        /// LEAファイル
        /// </summary>
        LEA = 2
    }
}
