/*
 * Holds the error-message column name of the DataSet and the pieces a page needs to register a
 * client script. These are a format string for a setDisplayChangeElements call, the div that
 * script shows or hides, and the registration key. The format has two placeholders, so formatting
 * it with "a" and "b" gives setDisplayChangeElements('a','b').
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    # region Constants_TargetAppSelectCtrl
    /// <summary>
    /// TargetAppSelectCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_TargetAppSelectCtrl
    {
        #region コンストラクタ
        /// <summary>
        /// The private constructor is the only one, so the class cannot be instantiated and serves
        /// purely as static storage.
        /// </summary>
        private Constants_TargetAppSelectCtrl()
        {
        }
        #endregion
        #region 定数
        //============================================================
        //***************  DataSetに定義されているID  ****************
        //============================================================
        #region DataSetに定義されているID
        /// <summary>Validationメッセージのカラム名</summary>
        public static readonly string COLUMN_VALIDATION_ERRORMESSAGE = "ErrorMessage";
        #endregion
        #region その他
        /// <summary>scriptblockの関数名</summary>
        public static readonly string STRING_JAVASCRIPT_FUNCTIONNAME = "setDisplayChangeElements('{0}','{1}')";
        /// <summary>表示制御の対象となるdiv名</summary>
        public static readonly string STRING_CONTROL_VISIBLEDIVNAME = "ApplicationListDiv";
        /// <summary>スクリプトキー</summary>
        public static readonly string STRING_JAVASCRIPT_KEY = "SetDefaultJavascript";
        #endregion
        #endregion
    }

    # endregion
}
