/*
 * Gathers the names the native option list control relies on: a DataTable column enum, view-state
 * and session keys, enums for the selection button and the toolbar items, and the IDs of header
 * link buttons and row labels, radio buttons and check boxes. The private constructor keeps the
 * class from being instantiated, so every member is reached through the type name. The column enum
 * numbers its members from 0 in declaration order, RadioButton 0 through ArchiveName 7. Any code
 * that turns these members into column indexes therefore depends on that order, and inserting a
 * member shifts every later index.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// NativeOptionListCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_NativeOptionListCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_NativeOptionListCtrl()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum dt_NativeOptionColumn
        {
            /// <summary>ラジオボタン</summary>
            RadioButton,

            /// <summary>チェックボタン</summary>
            CheckBox,

            /// <summary>NativeOption名</summary>
            NativeOptionName,

            /// <summary>NativeOptionファイルID</summary>
            NativeOptionFileID,

            /// <summary>ライセンスキー</summary>
            LicenseKey,

            /// <summary>項目ID</summary>
            NativeOptionID,

            /// <summary>タイプ(0:なし 1:単体 2:NativeLicensePackage構成要素)</summary>
            Type,

            /// <summary>アーカイブ名</summary>
            ArchiveName,
        }
        #endregion

        #region ビューステート キー
        /// <summary>ビューステート 表示対象のボタンタイプ</summary>
        public static readonly string viewstate_DisplayButtonType = "viewstate_DisplayButtonType";

        /// <summary>ビューステート ツールバーアイテム</summary>
        public static readonly string viewstate_ToolbarItemList = "viewstate_ToolbarItemList";

        /// <summary>ビューステート ツールバーアイテムの表示/非表示</summary>
        public static readonly string viewstate_VisibleToolbar = "viewstate_VisibleToolbar";
        #endregion

        #region セッションキー
        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_NativeOptionListCtrl";
        #endregion

        #region ボタン区別
        /// <summary>
        /// ボタン区別
        /// </summary>
        public enum DisplayButtonType
        {
            /// <summary>
            /// None is 0, the value a fresh DisplayButtonType field or a cast from 0 takes, so an
            /// unset button type reads as None rather than as either button kind.
            /// </summary>
            None,
            /// <summary>
            /// Members take the implicit values 0, 1 and 2 in declaration order, so reordering them
            /// changes the meaning of any number already stored or compared.
            /// </summary>
            RadioButton,
            /// <summary>
            /// CheckBox is 2, the last named value; a cast from a larger int still compiles and
            /// gives an unnamed value, which a switch over this enum only catches in a default
            /// branch.
            /// </summary>
            CheckBox
        }
        #endregion

        #region ツールバーアイテム
        /// <summary>
        /// ツールバーアイテム
        /// </summary>
        public enum ToolbarItemType
        {
            /// <summary>
            /// Separator is 0, so a ToolbarItemType left at its default is a separator rather than
            /// an action.
            /// </summary>
            Separator,
            SelectAll,
            ClearAll,
            Add,
            /// <summary>
            /// Delete is 4; the trailing comma after it is legal C# and adds no member, so the enum
            /// holds exactly five values, 0 through 4.
            /// </summary>
            Delete,
        }

        #endregion
        #region アイテムのコントロール ID定義
        #region ヘッダー
        #region リンクボタン
        /// <summary>ヘッダー　NativeOption名　（LinkButton）</summary>
        public static readonly string asp_lnbNativeOptionNameHeader = "asp_lnbNativeOptionNameHeader";

        /// <summary>ヘッダー　ファイルID　（LinkButton）</summary>
        public static readonly string asp_lnbNativeOptionFileIDHeader = "asp_lnbNativeOptionFileIDHeader";

        /// <summary>ヘッダー　ライセンスキー　（LinkButton）</summary>
        public static readonly string asp_lnbLicenseKeyHeader = "asp_lnbLicenseKeyHeader";
        #endregion
        #endregion
        #region 内容
        #region リンクボタン
        /// <summary>NativeOption名　（LinkButton）</summary>
        public static readonly string asp_lnbNativeOptionPackName = "asp_lnbNativeOptionPackName";
        #endregion
        #region ラベル
        /// <summary>NativeOption名　（Label）</summary>
        public static readonly string asp_lblNativeOptionName = "asp_lblNativeOptionName";

        /// <summary>項目ID</summary>
        public static readonly string asp_lblNativeOptionID = "asp_lblNativeOptionID";

        /// <summary>項目ID</summary>
        public static readonly string asp_lblNativeOptionPackID = "asp_lblNativeOptionPackID";

        /// <summary>タイプ</summary>
        public static readonly string asp_lblType = "asp_lblType";

        /// <summary>アーカイブ名</summary>
        public static readonly string asp_lblArchiveName = "asp_lblArchiveName";
        #endregion
        #region ラジオボタン
        /// <summary>ラジオボタン　</summary>
        public static readonly string asp_rdbButton = "asp_rdbButton";
        #endregion
        #region チェックボタン
        /// <summary>チェックボタン　</summary>
        public static readonly string asp_chbButton = "asp_chbButton";
        #endregion
        #endregion

        #endregion
        #endregion
    }
}
