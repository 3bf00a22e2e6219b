using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MigrateLayer
{
    /// <summary>
    /// 移行処理の実行状態
    /// </summary>
    public enum MigrateStatus
    {
        /// <summary>
        /// 未実行
        /// </summary>
        NoExecute = 0,

        /// <summary>
        /// 実行中
        /// </summary>
        Executing = 1,

        /// <summary>
        /// 実行正常終了
        /// </summary>
        Success = 2,

        /// <summary>
        /// 実行異常終了
        /// </summary>
        Failure = 3
    }
}
