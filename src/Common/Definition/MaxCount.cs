namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 最大件数クラス
    /// </summary>
    public sealed class MaxCount
    {
        /// <summary>
        /// Holds only static members. These are the registration limits: 150 preference sets, 50
        /// configurations and 3000 backups.
        /// </summary>
        private MaxCount()
        {
        }

        /// <summary>
        /// ユーザー環境情報の登録可能件数
        /// </summary>
        public static readonly int PreferenceSet_MaxCount = 150;

        /// <summary>
        /// アプリ機能情報の登録可能件数
        /// </summary>
        public static readonly int Configuration_MaxCount = 50;

        /// <summary>
        /// バックアップ情報の登録可能件数
        /// </summary>
        public static readonly int Backup_MaxCount = 3000;

    }
}
