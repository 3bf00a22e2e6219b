namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ファイルデータ種類
    /// </summary>
    public enum FileDataKind
    {
        /// <summary>
        /// none
        /// </summary>
        None = 0,
        /// <summary>
        /// プリファレンス
        /// </summary>
        Preference = 1,

        /// <summary>
        /// プリファレンスCO
        /// </summary>
        Preference_CO = 2,

        /// <summary>
        /// コンフィギュレーション
        /// </summary>
        Configuration = 3,

        /// <summary>
        /// コンフィギュレーションCO
        /// </summary>
        Configuration_CO = 4,

        /// <summary>
        /// バックアップ
        /// </summary>
        Backup = 5,

        /// <summary>
        /// バックアップ詳細ファイル
        /// </summary>
        BackupDetail = 6,

        /// <summary>
        /// その他
        /// </summary>
        Others = 7
    }
}
