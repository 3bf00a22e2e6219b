using Selnevel.ManagementConsole.Plugin.Common.MailUtil;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil.ApiCode
{
    /// <summary>静的クラスのため、コンストラクタを内部化しておく</summary>
    internal class MailUtil
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private MailUtil()
        {
        }
        #endregion
    }
}
