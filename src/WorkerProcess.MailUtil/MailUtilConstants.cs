using Selnevel.ManagementConsole.Plugin.Common.MailUtil;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil
{
    /// <summary>
    /// 静的クラスのため、コンストラクタを内部化しておく
    /// </summary>
    internal class MailUtilConstants
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private MailUtilConstants()
        {
        }
        #endregion
    }
}
