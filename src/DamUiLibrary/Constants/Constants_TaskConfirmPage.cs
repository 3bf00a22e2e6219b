/*
 * Holds the name of the error-message column of the task confirmation page's DataSet, the same
 * "ErrorMessage" string the other wizard classes use.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// TaskConfirmPageで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_TaskConfirmPage 
    {
        #region コンストラクタ
        /// <summary>
        /// The only constructor is private, so no instances exist and the field is read statically.
        /// </summary>
        private Constants_TaskConfirmPage()
        {
        }
        #endregion
        #region 定数
        //============================================================
        //***************  DataSetに定義されているID  ****************
        //============================================================
        #region DataSetに定義されているID
        /// <summary>Validationメッセージのカラム名</summary>
        public static readonly string asp_dtErrorColumn = "ErrorMessage";
        #endregion
        #endregion
    }
}
