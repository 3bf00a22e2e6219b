namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil
{
    /// <summary>静的クラスのため、コンストラクタを内部化しておく</summary>
    internal class ClassId
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ClassId()
        {
        }
        #endregion
    }
}
