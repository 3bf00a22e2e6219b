/*
 * Subclasses the common MailUtil so that, once the base constructor has run, each instance
 * registers this plugin's resource set.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.MailUtil;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil
{
    /// <summary>
    /// DeviceApplicationManagement MailUtilのデフォルト実装クラス
    /// </summary>
    public class MailUtil : Selnevel.ManagementConsole.Plugin.Common.MailUtil.MailUtil
    {
        #region コンストラクタ
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public MailUtil()
            : base()
        {
            // リソースの登録
            try
            {
                // Runs after base(), so the base instance is set up before the resources are
                // attached.
                this.SetResource(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.ResourceManager.Resources);
            }
            catch (System.Exception)
            {
                // Rethrows with the original stack trace, so construction fails rather than
                // returning an instance without resources.
                throw;
            }
        }
        #endregion
    }
}
