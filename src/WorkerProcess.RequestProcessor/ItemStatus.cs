using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// 処理対象(ターゲット・サブリクエスト)の状態値。ItemBase.Status holds these values.
    /// </summary>
    internal static class ItemStatus
    {
        /// <summary>未実行</summary>
        public const UInt32 NotExecuted = (UInt32)ItemBase.StatusKind.Wait;

        /// <summary>実行中</summary>
        public const UInt32 Executing = (UInt32)ItemBase.StatusKind.Executing;

        /// <summary>後処理終了</summary>
        public const UInt32 PostProcEnd = (UInt32)ItemBase.StatusKind.Finished;
    }

    /// <summary>
    /// サブリクエストの状態値。
    /// </summary>
    internal static class ESubRequestState
    {
        /// <summary>未実行</summary>
        public const UInt32 NotExecuted = ItemStatus.NotExecuted;
    }

    /// <summary>
    /// リクエストの状態値。
    /// </summary>
    internal static class RequestStatus
    {
        /// <summary>終了</summary>
        public const UInt32 FINISHED = ItemStatus.PostProcEnd;
    }
}
