namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// バックアップ種別
    /// </summary>
    public enum BackupType
    {
        /// <summary>
        /// なし
        /// </summary>
        None = 0,
        /// <summary>
        /// アプリ機能情報
        /// </summary>
        Configuration = 1,
        /// <summary>
        /// ユーザー環境情報
        /// </summary>
        Preference = 2,
        /// <summary>
        /// LEAファイル
        /// </summary>
        LEA = 4
    }
}
