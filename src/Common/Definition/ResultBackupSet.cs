/*
 * Negative long result sentinels, -1 and -2, kept as static readonly fields; the private
 * constructor stops anyone from creating an instance of the holder class.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// バックアップ結果定義クラス
    /// </summary>
    public sealed class ResultBackupSet
    {
        private ResultBackupSet()
        { }

        /// <summary>
        /// 自動削除除外のセット済み以外の端末でのオーバー
        /// </summary>
        public static readonly long NoSet_AutoOff_OverLimit = (long)(-1);        //  自動削除除外のセット済み以外の端末でのオーバー

        /// <summary>
        /// エラー
        /// </summary>
        public static readonly long Error = (long)(-2);        
    }
}
