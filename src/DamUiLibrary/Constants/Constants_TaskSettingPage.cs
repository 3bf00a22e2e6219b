/*
 * Provides the task setting page's IDs for the task name and comment labels, and the column name
 * "Summary" for the table that feeds error text to the validation summary when editing is allowed.
 * It also holds the view-state key under which the plugin ID is kept across postbacks. A row added
 * to that error table only lands in the right column if it uses this exact name.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// TaskSettingPageで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_TaskSettingPage 
    {
        #region コンストラクタ
        /// <summary>
        /// Being the sole constructor and private, it keeps the class from being instantiated; all
        /// members are static.
        /// </summary>
        private Constants_TaskSettingPage()
        {
        }
        #endregion
        #region 定数
        #region アイテムコントロールID
        //=================================================
        //***************   アイテム   ********************
        //=================================================
        #region TaskName
        /// <summary>TaskName</summary>
        public static readonly string asp_lblTaskName = "asp_lblTaskName";
        #endregion
        #region TaskComment
        /// <summary>TaskComment</summary>
        public static readonly string asp_lblTaskComment = "asp_lblTaskComment";
        #endregion
        #endregion
        #region その他
        /// <summary>編集可能な場合　ValidationSummaryに表示されるエラー情報を入れるテーブルの列名</summary>
        public static readonly string ERROR_TABLE_COLUMN_NAME = "Summary";
        //============================================================
        //***************  Viewstate ID  ****************
        //============================================================
        #region Viewstate ID
        /// <summary>Plugin ID キー</summary>
        public static readonly string VIEWSTATE_PLUGINID = "viewstate_pluginid";
        #endregion
        #endregion

        #endregion
    }
}
