/*
 * Forwards non-task requests from this process to a worker process through a remoting stub,
 * opening one short-lived connection per call. Each public method traces entry, builds a
 * Connector, gets a Stub proxy and a RemotingObjectMaker handle from Connect, calls the matching
 * stub method, and in its finally block disconnects with that handle and traces exit. Failures go
 * through one fixed mapping: Srvc exceptions pass through, WebException, RemotingTimeoutException
 * and NullReferenceException each get their own wrapper, and anything else becomes a general
 * exception tagged with the method's ApiCode. The class has no fields; only Shutdown touches
 * shared state, Utility.TerminatingFlag and the RequestQueue singleton.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Remoting;
using Selnevel.ManagementConsole.Plugin.Common.Remoting;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    /// <summary>
    /// ワーカプロセスに対するタスク以外の処理の通信クラスです。
    /// </summary>
    public class CommunicationNonTaskProcedure
    {
        /// <summary>
        /// CommunicationNonTaskProcedureクラスの新しいインスタンスを初期化します。
        /// </summary>
        public CommunicationNonTaskProcedure()
        {
            #region メソッド開始
            // Tracing is started with the worker-process info XML path before the first trace line
            // is written, so TraceStart has to come first. The finally block writes the exit trace
            // whether or not setup succeeded.
            try
            {
                // メソッド開始
                SrvcTrace.TraceStart(typeof(CommunicationNonTaskProcedure), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            }
            catch (SrvcException)
            {
                // A Srvc exception is rethrown with a bare throw, which keeps its original stack
                // trace, and is not wrapped again.
                throw;
            }
            catch (Exception exception)
            {
                // Any other failure from the two trace calls is logged, then wrapped in
                // SrvcGeneralException under the Constract API code, with the original kept as the
                // inner exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(ModuleErrId.Communication,
                                               ApiCode.CommunicationNonTaskProcedure.Constract,
                                               exception.Message,
                                               exception);
            }
            finally
            {
                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            # endregion
        }

        /// <summary>
        /// 認証情報をWorkerProcess側にキャッシュ化します。
        /// </summary>
        /// <param name="i_authInfo">機器認証情報</param>
        /// <returns>Bool型
        /// true = pass。
        /// false = unpass。
        /// </returns>
        public bool DeviceProvisionalAuthentication(DeviceAuthentication i_authInfo)
        {
            #region メソッド開始
            // メソッド開始
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // 引数チェック
            if (i_authInfo == null)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_authInfo is invalid.");
                // The argument check sits before the try block, so this throw skips the finally.
                // No exit trace is written and no connection has been opened.
                throw new SrvcInvalidParametertException(ModuleErrId.Communication,
                                                         ApiCode.CommunicationNonTaskProcedure.DeviceProvisionalAuthentication,
                                                         "i_authInfo is invalid.");
            }
            #endregion
            #region 処理開始
            // Both are declared outside the try so the finally block can reach them. They stay
            // null if Connector construction throws, and the null test in the finally relies on
            // that.
            Connector connector = null;
            RemotingObjectMaker action = null;
            // リモート処理
            bool result = false;
            try
            {
                // リモート処理
                connector = new Connector();
                // Connect fills both out parameters. The stub is the proxy the next call goes
                // through, and action is the handle that DisConnect later receives.
                Stub.Stub stubObject;
                // Every method here except Shutdown passes true as the first argument.
                connector.Connect(true, out action, out stubObject);

                // DeviceProvisionalAuthentication()メソッド実行
                result = stubObject.DeviceProvisionalAuthentication(i_authInfo);

                // The return happens inside the try, so the finally still disconnects before the
                // caller gets the value. On any exception nothing is returned, and the initial
                // false never reaches the caller.
                return result;
            }
            catch (SrvcException exception)
            {
                // Exceptions already in the Srvc family are logged with their own formatter and
                // rethrown as the same object. This clause comes before the Exception clause so
                // they are not wrapped a second time.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exception));
                throw exception;
            }
            catch (WebException exception)
            {
                // Web failures are wrapped through a factory method, while the three wrappers
                // below use constructors.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw SrvcWebException.CreateSrvcWebException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.DeviceProvisionalAuthentication,
                    "Execute Method Failed.",
                    exception);
            }
            catch (RemotingTimeoutException exception)
            {
                // A remoting timeout becomes SrvcTimeOutException, so callers can tell a timed-out
                // call apart from other failures.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcTimeOutException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.DeviceProvisionalAuthentication,
                    "Execute Method Failed.",
                    exception);
            }
            catch (NullReferenceException exception)
            {
                // A null dereference anywhere in the try is reported as
                // SrvcNullReferenceException. This includes a stub that Connect set to null.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcNullReferenceException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.DeviceProvisionalAuthentication,
                    "Execute Method Failed.",
                    exception);
            }
            catch (Exception exception)
            {
                // Catch-all for every remaining type. Clause order matters because the first
                // matching clause wins and Exception matches everything.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.DeviceProvisionalAuthentication,
                    "Execute Method Failed.",
                    exception);
            }
            finally
            {
                // If Connect threw after the Connector was built, DisConnect still runs with
                // action as Connect left it. So whatever was opened is released on every path past
                // construction.
                if (connector != null)
                {
                    // リモート処理の破棄
                    connector.DisConnect(action);
                }

                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            #endregion
        }
        /// <summary>
        /// アプリケーション情報を取得します。
        /// </summary>
        /// <param name="listDeviceId">機器ID</param>
        public void GetApplicationInformation(List<long> listDeviceId)
        {
            #region メソッド開始
            // メソッド開始
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // 引数チェック
            if (listDeviceId == null)
            {
                // Only null is rejected, and an empty list is passed to the stub as is. This check
                // writes just the message line, without the ErrorString line used above. It also
                // throws before the try, so no exit trace follows.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "listDeviceId is invalid.");
                throw new SrvcInvalidParametertException(ModuleErrId.Communication,
                                                         ApiCode.CommunicationNonTaskProcedure.GetApplicationinformation,
                                                         "listDeviceId is invalid.");
            }
            #endregion
            #region 処理開始
            // Same per-call connection pattern as DeviceProvisionalAuthentication: declared null
            // first so the finally can test them.
            Connector connector = null;
            RemotingObjectMaker action = null;
            try
            {
                // リモート処理
                connector = new Connector();
                Stub.Stub stubObject;
                // Connect is called with true here, as in every method except Shutdown.
                connector.Connect(true, out action, out stubObject);

                // GetApplicationinformation()メソッド実行
                stubObject.GetApplicationinformation(listDeviceId);
            }
            catch (SrvcException exception)
            {
                // Same five-clause exception mapping as above, tagged with the
                // GetApplicationinformation API code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exception));
                throw exception;
            }
            catch (WebException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw SrvcWebException.CreateSrvcWebException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetApplicationinformation,
                    "Execute Method Failed.",
                    exception);
            }
            catch (RemotingTimeoutException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcTimeOutException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetApplicationinformation,
                    "Execute Method Failed.",
                    exception);
            }
            catch (NullReferenceException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcNullReferenceException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetApplicationinformation,
                    "Execute Method Failed.",
                    exception);
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetApplicationinformation,
                    "Execute Method Failed.",
                    exception);
            }
            finally
            {
                // Disconnects only if a Connector was created; action may be null if Connect
                // failed early.
                if (connector != null)
                {
                    // リモート処理の破棄
                    connector.DisConnect(action);
                }

                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            #endregion
        }
        /// <summary>
        /// ワーカプロセスに対して終了命令を送ります。
        /// </summary>
        public void Shutdown()
        {
            #region メソッド開始
            // メソッド開始
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            #endregion
            #region 処理開始
            // Shutdown takes no arguments. Unlike the other methods, it changes shared state and
            // swallows some connection failures.
            Connector connector = null;
            RemotingObjectMaker action = null;
            try
            {
                // リモート処理
                connector = new Connector();
                // The inner try covers the shutdown steps proper. The Connector construction above
                // sits outside it, so a failure there goes straight to the outer clauses.
                try
                {
                    // Set before the queue is emptied and held until the last step of the outer
                    // finally. That step sets it back to false even if disposing the queue throws.
                    Utility.TerminatingFlag = true;

                    // All pending requests are removed from the shared queue before the worker is
                    // contacted.
                    RequestQueue.Instance.AllDequeue();

                    // ワーカプロセスがAliveかどうかをチェックする
                    if (Utility.IsAliveWP())
                    {
                        // Reached only when the worker is alive. Otherwise no connection is made
                        // and action stays null, but the finally still calls DisConnect with it
                        // because the Connector already exists.
                        Stub.Stub stubObject;
                        // The only Connect call in this class that passes false as the first
                        // argument.
                        connector.Connect(false, out action, out stubObject);

                        // Shutdown()メソッド実行
                        stubObject.Shutdown(true);
                    }
                }
                catch (SrvcBadValueException)
                {
                    // This exception and the WebException below are only logged as warnings and
                    // swallowed. Shutdown then goes on to cleanup and returns normally, as if the
                    // worker had been told to stop.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, "SystemTask Shutdown SrvcBadValueException");
                }
                catch (WebException)
                {
                    // Acs平文通信(HTTP)、Acs暗号化通信(HTTPS)の接続に失敗した場合
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, "SystemTask Shutdown WebException");
                }
            }
            catch (SrvcException exception)
            {
                // Every outer clause here logs at Warning level rather than Error. There is no
                // outer WebException clause, because the inner block handles those; one thrown by
                // the Connector construction falls to the general clause.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.SrvcErrorString(exception));
                throw exception;
            }
            catch (RemotingTimeoutException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(exception));
                // Timeouts while contacting the worker are wrapped with the Shutdown API code. The
                // queue cleanup in the finally runs before the exception leaves the method.
                throw new SrvcTimeOutException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.Shutdown,
                    "Execute Method Failed.",
                    exception);
            }
            catch (NullReferenceException exception)
            {
                // Also catches a null dereference on the queue singleton during AllDequeue, not
                // only one on the stub.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(exception));
                throw new SrvcNullReferenceException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.Shutdown,
                    "Execute Method Failed.",
                    exception);
            }
            catch (Exception exception)
            {
                // Anything else, including a WebException from the Connector construction, becomes
                // SrvcGeneralException with the Shutdown code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.Shutdown,
                    "Execute Method Failed.",
                    exception);
            }
            finally
            {
                // The connection is released before the queue is torn down.
                if (connector != null)
                {
                    // リモート処理の破棄
                    connector.DisConnect(action);
                }

                // The shared queue is disposed and Instance is set to null on every path,
                // including a skipped or failed worker shutdown. If Dispose throws, Instance is
                // not cleared, and that exception replaces any exception already on its way out.
                try
                {
                    RequestQueue.Instance.Dispose();
                    RequestQueue.Instance = null;
                }
                finally
                {
                    // Kept in a nested finally so a throwing Dispose cannot leave the flag set to
                    // true.
                    Utility.TerminatingFlag = false;
                }

                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            #endregion
        }
        /// <summary>
        /// バックアップデータのエクスポートの実行を行うメソッドです。
        /// </summary>
        /// <param name="i_backupID">バックアップID</param>
        /// <param name="i_passcode">パスコード</param>
        /// <returns>バックアップファイル情報</returns>
        public FileAccessResult ExportBackupData(Int64 i_backupID, string i_passcode)
        {
            #region メソッド開始
            // メソッド開始
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            #endregion
            #region 処理開始
            // No arguments are checked here, and the ID and passcode are passed to the worker
            // unchanged.
            FileAccessResult fileAccessResult = null;
            Connector connector = null;
            RemotingObjectMaker action = null;
            try
            {
                // リモート処理
                connector = new Connector();
                Stub.Stub stubObject;
                // Connect then the stub call, as in the other methods. The export uses the generic
                // ExportFileData call with FileDataKind.Backup, so that kind argument selects what
                // is exported.
                connector.Connect(true, out action, out stubObject);

                // ExportFileData()メソッド実行
                fileAccessResult = stubObject.ExportFileData(FileDataKind.Backup, i_backupID, i_passcode);

                // The worker's result object is passed back as is, after the finally has
                // disconnected.
                return fileAccessResult;
            }
            catch (SrvcException exception)
            {
                // Srvc exceptions pass through unchanged, and the four clauses below wrap the rest
                // with the ExportBackupData code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exception));
                throw exception;
            }
            catch (WebException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw SrvcWebException.CreateSrvcWebException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ExportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            catch (RemotingTimeoutException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcTimeOutException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ExportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            catch (NullReferenceException exception)
            {
                // As in the other methods, a null stub or a null dereference in the call is
                // reported as SrvcNullReferenceException.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcNullReferenceException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ExportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ExportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            finally
            {
                // Cleanup is identical to the other methods: disconnect if a Connector exists,
                // then trace exit.
                if (connector != null)
                {
                    // リモート処理の破棄
                    connector.DisConnect(action);
                }

                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            #endregion
        }

        /// <summary>
        /// バックアップデータのインポートの実行を行うメソッドです。
        /// </summary>
        /// <param name="i_filePath">filePath</param>
        /// <param name="i_backupName">バックアップ名</param>
        /// <param name="i_check">チェックの有無</param>
        /// <param name="i_passcode">パスコード</param>
        /// <returns>バックアップ詳細情報</returns>
        public FileAccessResult ImportBackupData(string i_filePath, string i_backupName, bool i_check, string i_passcode)
        {
            #region メソッド開始
            // メソッド開始
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            #endregion
            #region 処理開始
            // None of the four arguments is checked. Null strings and the check flag go straight
            // to ImportFileData together with FileDataKind.Backup.
            FileAccessResult importFileAccessResult = null;
            Connector connector = null;
            RemotingObjectMaker action = null;
            try
            {
                // リモート処理
                connector = new Connector();
                Stub.Stub stubObject;
                // Same connection pattern, using the kind-based import counterpart of the export
                // call above.
                connector.Connect(true, out action, out stubObject);

                // ImportFileData()メソッド実行
                importFileAccessResult = stubObject.ImportFileData(
                    FileDataKind.Backup, i_filePath, i_backupName, i_check, i_passcode);

                // The import result returned by the worker is handed back unchanged.
                return importFileAccessResult;
            }
            catch (SrvcException exception)
            {
                // Same exception mapping, tagged with the ImportBackupData API code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exception));
                throw exception;
            }
            catch (WebException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw SrvcWebException.CreateSrvcWebException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ImportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            catch (RemotingTimeoutException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcTimeOutException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ImportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            catch (NullReferenceException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcNullReferenceException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ImportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.ImportBackupData,
                    "Execute Method Failed.",
                    exception);
            }
            finally
            {
                // Runs after the return value is computed, so the connection is released before
                // the caller sees the result.
                if (connector != null)
                {
                    // リモート処理の破棄
                    connector.DisConnect(action);
                }

                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            #endregion
        }

        /// <summary>
        /// バックアップの情報を取得する。
        /// </summary>
        /// <param name="i_backupID">バックアップID</param>
        /// <returns>バックアップの情報の戻り値データに格納された情報が戻ります。</returns>
        public FileAccessResult GetBackupDetail(Int64 i_backupID)
        {
            #region メソッド開始
            // メソッド開始
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            #endregion
            #region 処理開始
            // Same connect, call and disconnect sequence as the export. It calls the stub's
            // dedicated GetBackupDetail instead of the kind-based file methods.
            FileAccessResult fileAccessResult = null;
            Connector connector = null;
            RemotingObjectMaker action = null;
            try
            {
                // リモート処理
                connector = new Connector();
                Stub.Stub stubObject;
                // Connect fills the stub and the handle used by the finally, as in every method
                // here.
                connector.Connect(true, out action, out stubObject);

                // GetBackupDetail()メソッド実行
                fileAccessResult = stubObject.GetBackupDetail(i_backupID);

                // The detail result comes back directly from the stub call, without any checks in
                // this method.
                return fileAccessResult;
            }
            catch (SrvcException exception)
            {
                // Srvc exceptions pass through unchanged, and the others are wrapped with the
                // GetBackupDetail code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exception));
                throw exception;
            }
            catch (WebException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw SrvcWebException.CreateSrvcWebException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetBackupDetail,
                    "Execute Method Failed.",
                    exception);
            }
            catch (RemotingTimeoutException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcTimeOutException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetBackupDetail,
                    "Execute Method Failed.",
                    exception);
            }
            catch (NullReferenceException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcNullReferenceException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetBackupDetail,
                    "Execute Method Failed.",
                    exception);
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.GetBackupDetail,
                    "Execute Method Failed.",
                    exception);
            }
            finally
            {
                // Cleanup: disconnect if a Connector exists, then the exit trace.
                if (connector != null)
                {
                    // リモート処理の破棄
                    connector.DisConnect(action);
                }

                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            #endregion
        }

        /// <summary>
        /// 自動マイグレーション実行
        /// </summary>
        /// <param name="i_pluginVersion">プラグインバージョン</param>
        public void Migration(PluginVersion i_pluginVersion)
        {
            #region メソッド開始
            // メソッド開始
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            #endregion
            #region 処理開始
            // A null plugin version is not rejected here. It is passed to the stub's Migration as
            // is.
            Connector connector = null;
            RemotingObjectMaker action = null;
            try
            {
                // リモート処理
                connector = new Connector();
                Stub.Stub stubObject;
                // Connects with true, like every method except Shutdown.
                connector.Connect(true, out action, out stubObject);

                // Migration()メソッド実行
                stubObject.Migration(i_pluginVersion);
            }
            catch (SrvcException exception)
            {
                // The exception mapping matches the other methods, with the Migration API code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exception));
                throw exception;
            }
            catch (WebException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw SrvcWebException.CreateSrvcWebException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.Migration,
                    "Execute Method Failed.",
                    exception);
            }
            catch (RemotingTimeoutException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcTimeOutException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.Migration,
                    "Execute Method Failed.",
                    exception);
            }
            catch (NullReferenceException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcNullReferenceException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.Migration,
                    "Execute Method Failed.",
                    exception);
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exception));
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.CommunicationNonTaskProcedure.Migration,
                    "Execute Method Failed.",
                    exception);
            }
            finally
            {
                // Last of the identical cleanup blocks. It disconnects if a Connector exists and
                // then writes the exit trace, which also follows a failed migration.
                if (connector != null)
                {
                    // リモート処理の破棄
                    connector.DisConnect(action);
                }

                // メソッド終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            #endregion
        }
    }
}
