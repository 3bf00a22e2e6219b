/*
 * Connector reads the worker-process communication settings once, in its constructor, and keeps
 * them in fields. On Connect it can first make sure the worker process is alive, starting it if
 * needed. It then opens a remoting connection and hands back both a Stub proxy and the
 * RemotingObjectMaker that owns the connection; the caller passes that maker to DisConnect when
 * done. Srvc exceptions pass through unchanged, and any other exception is logged and wrapped with
 * a Communication module id and an ApiCode.Connector code for the method that failed.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using System.ComponentModel;
using System.IO;
using Selnevel.ManagementConsole.Plugin.Common.Remoting;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    /// <summary>
    /// ワーカープロセスへの接続。
    /// </summary>
    internal class Connector
    {
        /// <summary>
        /// Remoting type read from the communication info; it is cast to RemotingObjectType only
        /// when the proxy parameters are built in CreateProxyObject.
        /// </summary>
        private uint m_iRemotingType;
        /// <summary>
        /// Absolute path of the worker executable, built in Initialize by joining the application
        /// base directory with the configured relative path, so a configured "bin\\wp.exe" lands
        /// under the running application's folder.
        /// </summary>
        private string m_strExecPath = string.Empty;
        /// <summary>
        /// Command-line parameter handed, together with the executable path, to ProcessCheck when
        /// the worker may need starting.
        /// </summary>
        private string m_strExecParam = string.Empty;
        /// <summary>
        /// URI the proxy object is created for; passed unchanged to ParamCreateProxyObject.
        /// </summary>
        private string m_strURI = string.Empty;
        /// <summary>
        /// Retry count and interval from the communication info, passed as the last two arguments
        /// of ParamCreateProxyObject.
        /// </summary>
        private int mRetryCount;
        private int mIntervalTime;
        /// <summary>
        /// Set once Connect has retried after a SrvcBadValueException; nothing in this class clears
        /// it, so a Connector makes that retry at most once over all its Connect calls.
        /// </summary>
        private bool m_isRetryFlag;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.DirectoryNotFoundException"></exception>
        /// <exception cref="System.UnauthorizedAccessException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.AppDomainUnloadedException"></exception>
        public Connector()
        {
            // Srvc exceptions from Initialize are rethrown as they are so their specific type and
            // code survive; anything else is logged and wrapped with the Constract code.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

                // Every field that Connect and ProcessCheck use is filled here, so a Connector is
                // ready to connect as soon as construction succeeds.
                Initialize();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.Connector.Constract
                    , ex.Message, ex);
            }
            finally
            {
                // Runs in finally so the trace-out line is written even when construction throws,
                // keeping in/out trace lines paired.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ワーカープロセスへの接続。
        /// </summary>
        /// <param name="processCheck">ワーカープロセスの起動状態を確認するかどうか。</param>
        /// <param name="obj">リモーティングオブジェクトの管理。</param>
        /// <param name="proxy">ワーカープロセスのプロキシ。</param>
        /// <exception cref="System.ComponentModel.Win32Exception"></exception>
        /// <exception cref="SrvcException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.NullReferenceException"></exception>
        /// <exception cref="System.OutOfMemoryException"></exception>
        /// <exception cref="System.ObjectDisposedException"></exception>
        /// <exception cref="System.AppDomainUnloadedException"></exception>
        public void Connect(bool processCheck, out RemotingObjectMaker obj, out Stub.Stub proxy)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                // With processCheck false no liveness check or start happens, and the connection
                // attempt assumes the worker is already running.
                if (processCheck)
                {
                    //ワーカプロセスの起動チェック
                    ProcessCheck();
                }
                //プロキシ作成
                CreateProxyObject(out obj, out proxy);
            }
            catch (SrvcBadValueException ex)
            {
                // The bad-value failure is logged at API_OUT level rather than ERROR because it
                // may be handled by the retry below.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_OUT, SrvcTrace.ErrorString(ex));
                // Retry only when the process check was requested and no retry has happened yet;
                // otherwise the original exception is rethrown.
                if (processCheck && !m_isRetryFlag)
                {
                    // The flag is set before the nested call, so a second SrvcBadValueException
                    // inside that call is rethrown instead of recursing again.
                    m_isRetryFlag = true;
                    // The nested call assigns obj and proxy itself, which satisfies this method's
                    // out parameters on the retry path.
                    Connect(processCheck, out obj, out proxy);
                }
                else
                { 
                    throw;
                }
            }
            catch (SrvcException)
            {
                // Other Srvc exceptions from ProcessCheck or CreateProxyObject propagate
                // unchanged.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Non-Srvc failures are wrapped with the Connect code, keeping the original
                // message and inner exception.
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Connect,
                    ex.Message,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// リモーティング切断。
        /// </summary>
        /// <param name="obj">リモーティングオブジェクトの管理。</param>
        public void DisConnect(RemotingObjectMaker obj)
        {
            // Disconnection never throws; any failure is only logged, so callers can use this in
            // cleanup paths.
            try
            {
                //リモーティング切断
                if (obj != null)
                {
                    // The connection is disconnected first and the maker disposed second.
                    obj.DisconnectRemotingObject(null);
                    obj.Dispose();
                    // This clears only the local parameter; the caller still holds its own
                    // reference to the disposed maker.
                    obj = null;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
            }

        }

        /// <summary>
        /// 初期化。
        /// </summary>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.DirectoryNotFoundException"></exception>
        /// <exception cref="System.UnauthorizedAccessException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.AppDomainUnloadedException"></exception>
        private void Initialize()
        {
            try
            {
                // All settings come from one CommunicationInfo; if reading it fails, none of the
                // fields are assigned.
                CommunicationInfo info = Utility.GetCommunicationInfo();
                // Path.Combine appends the configured relative path to the base directory; a
                // configured absolute path would replace the base directory entirely.
                m_strExecPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, info.WorkerProcessPath);
                m_strExecParam = info.WorkerProcessParam;
                m_strURI = info.ProxyURI;
                m_iRemotingType = info.ProxyRemotingType;
                // If this conversion throws, for example on a value outside the Int32 range, the
                // final catch wraps it as SrvcGeneralException.
                mRetryCount = Convert.ToInt32(info.RetryCount);
                mIntervalTime = info.IntervalTime;
            }
            catch (AppDomainUnloadedException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // An unloaded AppDomain is reported as module-not-found, the same category as a
                // missing file or directory below.
                throw new SrvcModuleNotFoundException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (System.Security.SecurityException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcSecurityException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (ArgumentNullException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (ArgumentException ex)
            {
                // ArgumentNullException and ArgumentOutOfRangeException derive from
                // ArgumentException, so they must be caught above it; all three map to
                // SrvcInvalidParametertException.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcModuleNotFoundException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcModuleNotFoundException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Access denial has no specific Srvc type here and becomes SrvcGeneralException.
                throw new SrvcGeneralException(
                    ModuleErrId.Communication,
                    ApiCode.Connector.Initialize,
                    "Initialize Method Failed.",
                    ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Catch-all for anything not matched above, so Initialize only ever lets Srvc
                // exception types escape.
                throw new SrvcGeneralException(
                   ModuleErrId.Communication, ApiCode.Connector.Initialize,
                   "Initialize Method Failed.", ex);
            }
        }

        /// <summary>
        /// ワーカープロセスの起動チェックを行う。
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.ComponentModel.Win32Exception"></exception>
        /// <exception cref="SrvcException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.NullReferenceException"></exception>
        /// <exception cref="System.OutOfMemoryException"></exception>
        /// <exception cref="System.ObjectDisposedException"></exception>
        private bool ProcessCheck()
        {
            // Starts false; it ends true both when the worker was alive and after this method
            // starts it.
            bool bRet = false;
            try
            {

                // The helper is created before the liveness check and disposed by using whether or
                // not a start was needed.
                using (ProcessCheck process = new ProcessCheck(m_strExecPath, m_strExecParam))
                {
                    // Liveness is decided by Utility.IsAliveWP, not by the ProcessCheck instance.
                    bRet = Utility.IsAliveWP();
                    if (!bRet)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "process was not alive.");
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "start process.");
                        // If the start fails, the exception leaves through the catches below
                        // before bRet is set or the queue count is cleared.
                        process.StartProcess();
                        // A successful StartProcess call is taken as success; liveness is not
                        // checked again.
                        bRet = true;
                        // The shared request queue's execution count is reset only when a new
                        // worker process has just been started.
                        RequestQueue.Instance.ExecCountClear();
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "process was alive.");
                    }
                }
            }
            catch (SrvcException ex)
            {
                // SrvcErrorString is used here instead of ErrorString because the exception is a
                // SrvcException.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (NullReferenceException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Null references get their own Srvc type; all other non-Srvc failures become
                // SrvcGeneralException.
                throw new SrvcNullReferenceException(
                   ModuleErrId.Communication, ApiCode.Connector.ProcessCheck,
                   "ProcessCheck Method Failed.", ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                   ModuleErrId.Communication, ApiCode.Connector.ProcessCheck,
                   "ProcessCheck Method Failed.", ex);
            }
            // Connect ignores this result; failure is signalled only by exceptions.
            return bRet;
        }

        /// <summary>
        /// プロキシオブジェクトの生成を行う。
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="proxy"></param>
        /// <exception cref="SrvcException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException"></exception>
        private void CreateProxyObject(out RemotingObjectMaker obj, out Stub.Stub proxy)
        {
            // This line is written before the trace-in line, so it appears first in the log for
            // each proxy creation.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "success.");
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "new RemotingObjectMaker");
                // The maker is created first because it owns the channel and must be returned to
                // the caller for DisConnect.
                obj = new RemotingObjectMaker();
                {
                    // リモーティングオブジェクトオープン用パラメータ作成
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "new ParamOpenChannel");
                    // Default channel parameters are used; nothing is configured on the object.
                    ParamOpenChannel paramOpenChannel = new ParamOpenChannel();

                    // リモーティングオブジェクト生成用パラメータ作成
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "new ParamCreateProxyObject");
                    // The proxy is requested for the Stub type at the configured URI, with the
                    // remoting type, the flag true, the interval and the retry count from
                    // Initialize.
                    ParamCreateProxyObject paramCreateProxyObject =
                        new ParamCreateProxyObject(
                        typeof(Stub.Stub),
                        m_strURI,
                        (RemotingObjectType)m_iRemotingType,
                        true,
                        mIntervalTime, 
                        mRetryCount);

                    // リモーティング接続
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, "connect remoting object.");
                    // ConnectRemotingObject fills the proxy parameter object, and its
                    // OutProxyObject is read on the next line and cast to Stub.
                    obj.ConnectRemotingObject(
                        paramOpenChannel,
                        paramCreateProxyObject,
                        null);

                    // プロキシの獲得
                    proxy = (Stub.Stub)paramCreateProxyObject.OutProxyObject;
                    // Only the local references to the parameter objects are dropped; the proxy
                    // and the maker stay reachable through the out parameters.
                    paramOpenChannel = null;
                    paramCreateProxyObject = null;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Non-Srvc failures are wrapped with the CreateProxyObject code and keep the
                // original message.
                throw new SrvcGeneralException(
                   ModuleErrId.Communication, ApiCode.Connector.CreateProxyObject,
                   ex.Message, ex);
            }
            finally
            {
                // The trace-out line is written in finally, so it appears on both success and
                // failure.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }
    }
}
