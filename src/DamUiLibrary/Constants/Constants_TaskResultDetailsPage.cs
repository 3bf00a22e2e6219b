namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// TaskResultDetailsPageで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_TaskResultDetailsPage
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_TaskResultDetailsPage()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region ヘッダー ID定義
        /// <summary>ヘッダー デバイス名のコントロールID名</summary>
        public static readonly string asp_lnbDeviceNameHeader = "asp_lnbDeviceNameHeader";

        /// <summary>ヘッダー 実行結果のコントロールID名</summary>
        public static readonly string asp_lnbResultHeader = "asp_lnbResultHeader";

        /// <summary>ヘッダー プロダクト名のコントロールID名</summary>
        public static readonly string asp_lnbProductNameHeader = "asp_lnbProductNameHeader";

        /// <summary>ヘッダー 場所のコントロールID名</summary>
        public static readonly string asp_lnbLocationHeader = "asp_lnbLocationHeader";

        /// <summary>ヘッダー IPアドレスのコントロールID名</summary>
        public static readonly string asp_lnbIPAddressHeader = "asp_lnbIPAddressHeader";

        /// <summary>ヘッダー MACアドレスのコントロールID名</summary>
        public static readonly string asp_lnbMacAddressHeader = "asp_lnbMacAddressHeader";
        #endregion

        #region  アイテムのコントロール ID定義
        /// <summary>実行結果のハイパーリンクのID名</summary>
        public static readonly string asp_hypResult = "asp_hypResult";

        /// <summary>アイテムID</summary>
        public static readonly string asp_lblItemID = "asp_lblItemID";
        #endregion

        #region ページ状態維持
        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_TaskResultDetailsPage";

        /// <summary>ビューステート キー タスクＩＤ</summary>
        public static readonly string VIEWSTATE_KEY_TASKID = "ViewState_Key_TaskId";

        /// <summary>ビューステート キー タスクログデータ</summary>
        public static readonly string VIEWSTATE_KEY_TASK_LOG_DATA = "ViewState_Key_TaskLogData";
        /// <summary>ビューステート キー デバイスの実行結果情報(タスク詳細)</summary>
        public static readonly string VIEWSTATE_KEY_DEVICERESULT = "ViewState_Key_DeviceResult";
        #endregion
        #endregion
    }
}
