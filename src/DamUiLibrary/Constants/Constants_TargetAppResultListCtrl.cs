/*
 * Supplies the names the target application result list control works with: header link button and
 * row label IDs, view-state keys for visible columns, run mode and task-log targets, a session
 * key, and the column enum for its DataTable. The enum starts with six distinct columns,
 * ApplicationName 0 through ItemID 5, then adds ResultDetail 6 and LicenseFile 7. Every member
 * after those is an alias that reuses one of the earlier values. As with the other constants
 * classes, the private constructor keeps it static-only.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// TargetAppResultListCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_TargetAppResultListCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_TargetAppResultListCtrl()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region ヘッダー ID定義
        /// <summary>ヘッダー アプリケーション名のコントロールID名</summary>
        public static readonly string asp_lnbApplicationNameHeader = "asp_lnbApplicationNameHeader";

        /// <summary>ヘッダー ライセンス読み込み結果のコントロールID名</summary>
        public static readonly string asp_lnbApplicationExecuteResultHeader = "asp_lnbApplicationExecuteResultHeader";

        /// <summary>ヘッダー アプリケーションIDのコントロールID名</summary>
        public static readonly string asp_lnbApplicationIDHeader = "asp_lnbApplicationIDHeader";

        /// <summary>アプリケーションタイプヘッダー</summary>
        public static readonly string asp_lnbAppTypeHeader = "asp_lnbAppTypeHeader";
        #endregion

        #region アイテムのコントロール ID定義
        /// <summary>アプリケーション名ラベルのID名</summary>
        public static readonly string asp_lblApplicationName = "asp_lblApplicationName";

        /// <summary>バージョンラベルのID名</summary>
        public static readonly string asp_lblVersion = "asp_lblVersion";

        /// <summary>ライセンス読み込み結果リンクボタンのID名</summary>
        public static readonly string asp_llbApplicationExecuteResult = "asp_llbApplicationExecuteResult";
        
        /// <summary>アプリケーションIDのラベルのID名</summary>
        public static readonly string asp_lblApplicationID = "asp_lblApplicationID";

        /// <summary>アプリケーションタイプラベル</summary>
        public static readonly string asp_lblAppType = "asp_lblAppType";

        /// <summary>アイテムIDラベルのID名</summary>
        public static readonly string asp_lblItemID = "asp_lblItemID";
        #endregion

        #region ページ状態維持
        /// <summary>ビューステート キー 表示対象の項目（列）リスト</summary>
        public static readonly string viewstate_VisibleColumnList = "viewstate_VisibleColumnList";

        /// <summary>ビューステートキー：実行モードID</summary>
        public static readonly string viewstate_ExecTaskType = "viewstate_ExecTaskType";

        /// <summary>ビューステートキー：TaskLog対象一覧情報</summary>
        public static readonly string viewstate_TaskLogTargetList = "viewstate_TaskLogTargetList";

        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_TargetAppResultListCtrl";
        #endregion

        #region アプリケーション列挙体

        # region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum dt_AppColumn
        {
            /// <summary>アプリケーション名</summary>            
            ApplicationName,
            /// <summary>アプリケーションのversion 格納用</summary>
            Version,
            /// <summary>ライセンス読み込み結果</summary>
            ApplicationExecuteResult,
            /// <summary>アプリケーションID</summary>
            ApplicationID,
            /// <summary>アプリケーションタイプ</summary>
            AppType,
            /// <summary>アイテムのID</summary>
            ItemID,
            // The pages name these columns, types and results in their own words too.
            ResultDetail,
            /// <summary>
            /// LicenseFile takes 7, right after ResultDetail at 6; these are the last new values,
            /// as every member below reuses an earlier one.
            /// </summary>
            LicenseFile,
            /// <summary>
            /// Result and EXECUTE_RESULT both equal ApplicationExecuteResult, 2, so all three name
            /// one column; a switch can list only one of them, since duplicate case values do not
            /// compile.
            /// </summary>
            Result = ApplicationExecuteResult,
            EXECUTE_RESULT = ApplicationExecuteResult,
            /// <summary>
            /// OBJECT_ID is 3, the same as ApplicationID, and ITEM_ID is 5, the same as ItemID;
            /// parsing either alias name yields the value of its original member.
            /// </summary>
            OBJECT_ID = ApplicationID,
            ITEM_ID = ItemID,
            /// <summary>
            /// ITEM_TYPE maps to AppType, 4, and VERSION to Version, 1; VERSION and Version differ
            /// only in case, which C# treats as separate names for the same value.
            /// </summary>
            ITEM_TYPE = AppType,
            VERSION = Version
        }
        #endregion
        #endregion
        #endregion
    }
}
