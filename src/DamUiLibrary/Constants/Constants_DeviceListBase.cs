namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// DeviceListBaseで使用するConstants
    /// </summary>
    public sealed class Constants_DeviceListBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_DeviceListBase() { }

        /// <summary>
        /// Viewstateに対応している落ちセッションIDリスト（インスタンス化不要)
        /// </summary>
        public static readonly string VS_SelectViewIndex = "DeviceSelect_SelectViewIndex";

        /// <summary>
        /// Viewstateに対応している選択グループID(インスタンス化不要)
        /// </summary>
        public static readonly string VS_SelectGroup = "DeviceSelect_SelectGroup";

        /// <summary>
        /// DataTableのカラム名（エラー表示用のカラム）
        /// </summary>
        public static readonly string TblColumn_Summary = "Summary";

        /// <summary>表示項目ID 全デバイス（グループIDは正の値、表示項目の固定コードは負の値）</summary>
        public const int AllDevice = -1;
        /// <summary>表示項目ID 未登録デバイス</summary>
        public const int UnRegistDeviceGroup = -2;
        /// <summary>表示項目ID デバイスグループ表示</summary>
        public const int Key_DevGrpView = -3;
        /// <summary>表示項目ID サーバ（CMC）のデバイス</summary>
        public const int CmcDevGrpView = -4;

        /// <summary>
        /// デバイス選択画面の機能
        /// </summary>
        public enum SelectViewIndex
        {
            /// <summary>
            /// Explicit values fix the meaning of a stored view index; reordering or renumbering
            /// changes which screen a saved value selects.
            /// </summary>
            all = 0,        // 全デバイス選択
            Unregist = 1,   // 未登録デバイス選択
            DevGroup = 2    // グループ選択
        }
    }
}
