namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// LicenseListPageで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_LicenseListPage
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_LicenseListPage()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region DataSetカラム
        //============================================================
        //***************  DataSetに定義されているID  ****************
        //============================================================
        #region DataSetに定義されているID
        /// <summary>Validationメッセージのカラム名</summary>
        public static readonly string asp_dtErrorColumn = "ErrorMessage";
        #endregion
        #endregion

        #region ビューステートキー
        /// <summary>ビューステートキー import_Result</summary>
        public static readonly string VIEWSTATE_IMPORT_RESULT = "viewstate_importResult";

        /// <summary>ビューステートキー import_Count</summary>
        public static readonly string VIEWSTATE_IMPORT_COUNT = "viewstate_importCount";
        #endregion
        #endregion
    }
}
