/*
 * Serves task requests for a communication system task by implementing the task-service server
 * contract. Each entry point writes an entry trace and checks its argument. Outcomes are reported
 * through the task's status or a bool result, so only invalid arguments and a few construction or
 * cleanup failures escape as exceptions. Execute and KeepAlive only mark the given task as
 * Executing and return it. Terminate does the real work: it raises the shared
 * Utility.TerminatingFlag, drains the shared RequestQueue, asks a live worker process to shut down
 * through a remoting stub, then disconnects, disposes and clears the queue singleton, and lowers
 * the flag.
 */
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.Common.Remoting;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode;
using System;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    /// <summary>
    /// 通信システムタスクプロシージャクラス
    /// </summary>
    public class CommunicationSystemTaskProcedure : ITaskServiceServer
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommunicationSystemTaskProcedure()
        {
            // SrvcException is rethrown as is. Any other exception is logged and wrapped in
            // SrvcGeneralException with the Communication module id and the Constract API code.
            try
            {
                // Tracing is started for this type with the info XML path for the worker-process
                // file type, before the entry trace below is written.
                SrvcTrace.TraceStart(
                    typeof(CommunicationSystemTaskProcedure),
                    InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Std,
                    SrvcTrace.TraceInString());
            }
            catch (SrvcException)
            {
                // Service exceptions pass through untouched, so the caller sees the original error
                // and not a wrapped one.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationSystemTaskProcedure.Constract,
                    ex.Message,
                    ex);
            }
            finally
            {
                // The exit trace is written whether construction succeeded or threw.
                SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.Std,
                        SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 実行
        /// </summary>
        /// <param name="i_taskInfo">実行タスク情報</param>
        /// <returns>実行タスクの状態</returns>
        /// <exception cref="System.ArgumentNullException">パラメータが不正</exception>
        public ExecutedTaskInfo Execute(ExecutedTaskInfo i_taskInfo)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Std,
                SrvcTrace.TraceInString());

            // The null check sits outside the try, so ArgumentNullException reaches the caller
            // instead of becoming an Error status.
            if (i_taskInfo == null)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo is null");
                throw new ArgumentNullException("i_taskInfo");
            }

            try
            {
                // Setting the status is the only work. A failure here is recorded as Error on the
                // same object rather than thrown.
                i_taskInfo.Status = ExecutedTaskStatus.Executing;
            }
            catch (SrvcException)
            {
                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(ex));
                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Std, SrvcTrace.TraceOutString());
            }

            // The same instance that was passed in is returned, with its status changed in place.
            return i_taskInfo;
        }

        /// <summary>
        /// KeepAlive
        /// </summary>
        /// <param name="i_taskInfo">実行情報</param>
        /// <returns>実行タスク情報</returns>
        /// <exception cref="System.ArgumentNullException">パラメータが不正</exception>
        public ExecutedTaskInfo KeepAlive(ExecutedTaskInfo i_taskInfo)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Std,
                SrvcTrace.TraceInString());

            // The null check sits outside the try, as in Execute, so a null argument throws rather
            // than yielding a status.
            if (i_taskInfo == null)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo is null");
                throw new ArgumentNullException("i_taskInfo");
            }

            try
            {
                // A keep-alive answers the same way Execute does, by reporting the task as
                // Executing.
                i_taskInfo.Status = ExecutedTaskStatus.Executing;
            }
            catch (SrvcException)
            {
                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(ex));
                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            finally
            {
                // The final status, Executing or Error, is logged as its character form before the
                // exit trace.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Std,
                    "Set Status = {0}", i_taskInfo.Status.ToChar());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Std,
                    SrvcTrace.TraceOutString());
            }
            return i_taskInfo;
        }

        /// <summary>
        /// 削除前の対応
        /// </summary>
        /// <param name="i_registeredTaskId">削除したタスクリストのタスクID</param>
        /// <returns>
        /// True  : 成功
        /// Flase : 失敗
        /// </returns>
        /// <exception cref="System.ArgumentException">パラメータが不正</exception>
        public bool OnDelete(int i_registeredTaskId)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Std,
                SrvcTrace.TraceInString());

            // Ids of zero or below are rejected before any data access: 0 or -1 throws
            // ArgumentException, while 1 passes.
            if (i_registeredTaskId <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_registeredTaskId is invalid.");
                throw new ArgumentException(
                    "i_registeredTaskId is invalid.", "i_registeredTaskId");
            }

            // The result defaults to true and turns false only when the data-access step throws.
            bool tempResult = true;
            try
            {
                // The only step tried is constructing the task data-access object. If it throws,
                // the method returns false instead of passing the exception on.
                DataAccess.BLL.Task taskDa = new DataAccess.BLL.Task();

                tempResult = true;
            }
            catch (SrvcException)
            {
                tempResult = false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(ex));
                tempResult = false;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Std,
                    SrvcTrace.TraceOutString());
            }

            return tempResult;
        }

        /// <summary>
        /// タスクの停止
        /// </summary>
        /// <param name="i_task">タスクの情報</param>
        /// <returns>タスク情報</returns>
        public ExecutedTaskInfo Terminate(ExecutedTaskInfo i_task)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Std,
                SrvcTrace.TraceInString());

            // Three checks run in order, all before any shared state is touched: the task itself,
            // its LocalTaskIds, and an ExecutedTaskId above zero.
            if (i_task == null)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_task is null");
                throw new ArgumentNullException("i_task");
            }

            if (i_task.LocalTaskIds == null)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_task.LocalTaskIds is null");
                throw new ArgumentNullException("i_task.LocalTaskIds");
            }

            if (i_task.LocalTaskIds.ExecutedTaskId <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_task.LocalTaskIds.ExecutedTaskId.");
                throw new ArgumentException(
                    "i_task.LocalTaskIds.ExecutedTaskId is invalid.", "i_task.LocalTaskIds.ExecutedTaskId");
            }

            // Both are declared outside the try so the outer finally can disconnect. The maker
            // stays null if Connect never ran.
            Connector tempConnector = null;
            RemotingObjectMaker tempRemotingObjectMaker = null;
            try
            {
                // The flag is raised before anything else and is always lowered in the outer
                // finally, so it is true only while termination is under way.
                Utility.TerminatingFlag = true;

                tempConnector = new Connector();

                // Bad-value and WebException failures on the worker-process path are logged as
                // warnings and swallowed. Any other exception still reaches the outer catch.
                try
                {
                    // 全てのスレッドからの要求キュー指示を行う
                    RequestQueue.Instance.AllDequeue();

                    // Shutdown is attempted only when the worker process reports alive. Otherwise
                    // the queue is still drained and the task still ends Terminated.
                    if (Utility.IsAliveWP() == true)
                    {
                        // ワーカープロセスのShutdownメソッドを呼び出し、ワーカープロセスを停止させる
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Stub tempStub = null;
                        // Connect hands back the remoting maker and the stub through out
                        // parameters. The maker is kept for DisConnect in the outer finally.
                        tempConnector.Connect(false, out tempRemotingObjectMaker, out tempStub);
                        // ジョブ未実行時はデータ初期化しない
                        tempStub.Shutdown(false);
                    }
                }
                catch (SrvcBadValueException)
                {
                    // ワーカープロセスが不正な場合は処理しない
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.Warning,
                        "SystemTask Terminate SrvcBadValueException");
                }
                catch (System.Net.WebException)
                {
                    // ワーカープロセスの接続に失敗した場合は処理しない
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.Warning,
                        "SystemTask Terminate WebException");
                }
                finally
                {
                    // This finally runs before the outer catch. So a WebException ends as
                    // Terminated, while a SrvcException from Connect is first set Terminated and
                    // then overwritten with Error.
                    i_task.Status = ExecutedTaskStatus.Terminated;
                }
            }
            catch (SrvcException)
            {
                i_task.Status = ExecutedTaskStatus.Error;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(ex));
                i_task.Status = ExecutedTaskStatus.Error;
            }
            finally
            {
                // The connector is null only if its constructor failed. DisConnect runs even when
                // Connect was never called, receiving a null maker in that case.
                if (tempConnector != null)
                {
                    tempConnector.DisConnect(tempRemotingObjectMaker);
                }

                // The shared queue is disposed and its singleton cleared. The nested finally
                // lowers the terminating flag even if Dispose throws, though that exception still
                // leaves the method.
                try
                {
                    // ブロック解除してから後始末を行う
                    RequestQueue.Instance.Dispose();
                    RequestQueue.Instance = null;
                }
                finally
                {
                    Utility.TerminatingFlag = false;
                }
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Std, SrvcTrace.TraceOutString());
            }
            // The same instance is returned, marked Terminated or Error.
            return i_task;
        }

        /// <summary>
        /// シリアライズ済みパラメータの取得
        /// </summary>
        /// <param name="i_registeredTaskId">登録タスクID</param>
        /// <returns>
        /// string.Empty
        /// </returns>
        /// <exception cref="System.ArgumentException">パラメータが不正</exception>
        public string ToSerializedParameter(int i_registeredTaskId)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Std,
                SrvcTrace.TraceInString());

            // The id rule is the same as in OnDelete: zero or below throws ArgumentException.
            if (i_registeredTaskId <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_registeredTaskId is invalid.");
                throw new ArgumentException(
                    "i_registeredTaskId is invalid.", "i_registeredTaskId");
            }

            // The empty try only ensures the exit trace is written. Any valid id yields
            // string.Empty.
            try
            {
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Std, SrvcTrace.TraceOutString());
            }
            return string.Empty;
        }
    }
}
