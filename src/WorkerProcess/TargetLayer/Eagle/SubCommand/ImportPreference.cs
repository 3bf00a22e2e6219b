/*
 * Runs a preference import on a device over the Eagle web service as a subcommand that the caller
 * invokes repeatedly. On the first call (m_polling false) Execute checks the request file, builds
 * a request from that file and a seed, sends it with ImportDataA and keeps the returned request
 * ID. On success m_polling is switched on and Status is left at Suspend. Each later call queries
 * GetState with that ID until a final state arrives, then calls ExecuteTermination and writes the
 * outcome to ExecTarget.Result. Execute returns true on every path except when stepError returns
 * false, so Status, not the return value, tells the caller whether to call again.
 */
using System;
using System.Diagnostics;
using System.IO;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand
{
    /// <summary>
    /// import preference subcommand class.
    /// </summary>
    internal class ImportPreference : EagleSubCommandBase
    {
        #region フィールド変数
        /// <summary>
        /// ポーリングの進捗通知処理フラグ
        /// </summary>
        private bool m_polling = false;

        /// <summary>
        /// The ID returned by ImportDataA. It is set only in executeRequest, and every GetState and
        /// ExecuteTermination call during polling uses it.
        /// </summary>
        private string m_requestID;
        /// <summary>
        /// Decides which import type string is sent with ImportDataA.
        /// </summary>
        private DistributeType m_distType;

        /// <summary>
        /// Request XMLのファイルパス
        /// </summary>
        private string m_RequestPath = string.Empty;

        #endregion


        #region コンストラクタ
        /// <summary>
        /// ImportPreferenceのインスタンスを初期化。
        /// </summary>
        /// <param name="i_order">実行順番。</param>
        /// <param name="i_distType">動作タイプ。</param>
        /// <param name="i_filePath">ファイルパス。</param>
        /// <param name="i_eagleProxy">プロキシ。</param>
        public ImportPreference(int i_order,
            DistributeType i_distType,
            string i_filePath,
            EagleWebService i_eagleProxy
            )
            : base(i_order, i_eagleProxy)
        {
            try
            {
                SrvcTrace.TraceStart(this.GetType(), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                this.m_polling = false;

                this.m_distType = i_distType;
                this.m_RequestPath = i_filePath;

                // ExecTarget starts as a DistributeSetting log with result NoExecuted. Every later
                // path overwrites Result.
                this.ExecTarget = this.initResult();
            }
            catch (SrvcException)
            {
                // Throwは停止しない為。
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.ImportPreference.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region Executeメソッド
        /// <summary>
        /// 処理実行。
        /// </summary>
        /// <returns>true:終了 / false:未終了</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            bool b_processEnd = false;
            try
            {
                // Without a token the device is not contacted, and the result comes from
                // GetVerifyPasswordDetail on AuthResult. A File result from an earlier call skips
                // this branch.
                if ((this.Token == null) && (this.ExecTarget.Result != ApplicationResultType.File))
                {
                    this.ExecTarget.Result = this.GetVerifyPasswordDetail(this.AuthResult);
                    // Finished marks this subcommand as done; every terminal path in this
                    // class sets it.
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                    b_processEnd = true;
                }
                else
                {
                    // A null proxy throws inside the try, so it ends in the general catch and is
                    // handled by stepError rather than reaching the caller.
                    if (this.Proxy == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, "Proxy is null" + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.ImportPreference.Execute, "Proxy is null");
                    }

                    // The token is applied to the proxy endpoint on every call, both the request
                    // and each polling call, before any service method is invoked.
                    this.SetSecurityToken(Token, this.Proxy.Endpoint);

                    if (!m_polling)
                    {
                        b_processEnd = this.executeRequest();

                        // The proxy is closed after the first call even when the request was
                        // accepted; the caller hands each polling call a fresh one.
                        if (this.Proxy != null)
                        {
                            this.Proxy.Close();
                            this.Proxy = null;
                        }
                    }
                    else
                    {
                        // Polling uses the Proxy set on this instance. It is closed here only if
                        // an exception occurs.
                        b_processEnd = this.executePolling();
                    }
                }
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // Both parts start empty and are filled by DividesSubcode from the fault's subcode
                // name: sp is the prefix and s the subcode.
                string sp = string.Empty;
                string s = string.Empty;

                this.DividesSubcode(ex.SubCode.Code.Name, ref sp, ref s);

                TraceSoapFaultMessage(this.GetType().Name, sp, s, ex.Message);

                // A prefix equal to SUBCODEPREFIX_SIZE, in any letter case, becomes CapacityFull.
                // Any other fault becomes Others.
                this.ExecTarget.Result = soapFaultError(sp, s);

                // A SOAP fault always ends the task. The proxy is closed and Status forced to
                // Finished, whichever phase was running.
                b_processEnd = true;

                if (this.Proxy != null)
                {
                    this.Proxy.Close();
                    this.Proxy = null;
                }

                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                string sp = string.Empty;
                string s = string.Empty;

                // WCF faults carry the subcode at Code.SubCode rather than SubCode.Code. A fault
                // with no subcode leaves both parts empty.
                if (ex.Code.SubCode != null)
                {
                    this.DividesSubcode(ex.Code.SubCode.Name, ref sp, ref s);
                }

                TraceSoapFaultMessage(this.GetType().Name, sp, s, ex.Message);

                // The same mapping as for SoapException applies. With no subcode, sp is empty and
                // the result is Others.
                this.ExecTarget.Result = soapFaultError(sp, s);

                b_processEnd = true;

                if (this.Proxy != null)
                {
                    this.Proxy.Close();
                    this.Proxy = null;
                }

                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // Other errors are left to stepError, so whether the task ends depends on its
                // return value. Status is still forced to Finished.
                b_processEnd = this.stepError(ex);

                if (this.Proxy != null)
                {
                    this.Proxy.Close();
                    this.Proxy = null;
                }

                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return b_processEnd;
        }
        #endregion


        #region プロパティ
        /// <summary>
        /// Request XMLのファイルパス
        /// </summary>
        protected string RequestPath
        {
            // RequestPath reads and writes the same field that executeRequest checks with
            // File.Exists.
            get
            {
                return this.m_RequestPath;
            }
            set
            {
                this.m_RequestPath = value;
            }
        }

        #endregion

        #region プライベートメソッド
         /// <summary>
        /// 実行結果情報の初期化 
        /// </summary>
        /// <returns>アプリケーション配布処理ログ</returns>
        private TaskLogTarget initResult()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            // The concrete object is a TaskLogSettingData, returned through its TaskLogTarget base
            // type.
            TaskLogSettingData result = new TaskLogSettingData();
            result.Type = TaskType.DistributeSetting;
            result.Result = ApplicationResultType.NoExecuted;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>
        /// リクエストを実行する。
        /// </summary>
        /// <returns>実行結果（true：終了 / false：未終了）</returns>
        private bool executeRequest()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            bool bFinish = false;
            try
            {
                // A missing request file gives result File and Finished without any call to the
                // device.
                if (File.Exists(this.m_RequestPath))
                {
                    // Terminate is a cancel request. It is honoured before anything is sent, so a
                    // cancelled task never reaches the device.
                    if ((uint)ItemBase.StatusKind.Terminate == this.Status)
                    {
                        this.ExecTarget.Result = ApplicationResultType.Terminate;
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        bFinish = true;
                    }
                    else
                    {
                        bool check = false;
                        // A null or empty seed skips building and sending the request. check stays
                        // false, and the result becomes Others.
                        string seed = this.CreateSeed();
                        if (!string.IsNullOrEmpty(seed))
                        {
                            EagleRequestCreater requestCreater = new EagleRequestCreater();
                            // A null request buffer is treated like a failed send: result Others,
                            // Status Finished.
                            byte[] requestByte = requestCreater.CreatePreference_ImportDataARequest(this.m_RequestPath, seed);

                            if (requestByte != null)
                            {
                                // The chosen type string is passed as ImportDataA's second
                                // argument next to SERVICE_PREFERENCE.
                                string type = EagleSubCommandBase.TYPE_OVERWRITE;
                                if (this.m_distType == DistributeType.OverWrite)
                                {
                                    type = EagleSubCommandBase.TYPE_CLEAN_IMPORT;
                                }
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXTENDED_INFO, "##### URL is {0}. [{1}] #####",
                                    this.Proxy.Endpoint.Address, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXTENDED_INFO, "##### ImportDataA Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                                // The OperationContextScope makes the headers set by SetUserAgent
                                // apply to calls on this proxy's channel inside the using block.
                                // The previous context is restored when it is disposed.
                                using (System.ServiceModel.OperationContextScope contextScope = new System.ServiceModel.OperationContextScope(this.Proxy.InnerChannel))
                                {
                                    this.SetUserAgent(contextScope);

                                    m_requestID = this.Proxy.ImportDataA(EagleSubCommandBase.SERVICE_PREFERENCE, type, requestByte);

                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXTENDED_INFO, "##### ImportDataA End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                                }
                                // Only a non-empty request ID counts as accepted. A null or empty
                                // ID leads to result Others and Finished.
                                if (!string.IsNullOrEmpty(m_requestID))
                                {
                                    check = true;
                                }
                            }
                        }

                        // This is the only place m_polling becomes true, so the next Execute goes
                        // to executePolling with m_requestID set.
                        if (check)
                        {
                            this.m_polling = true;
                            this.ExecTarget.Result = ApplicationResultType.Executing;
                            // Suspend with true returned means this step has ended but the task
                            // must be called again to poll.
                            this.Status = (uint)ItemBase.StatusKind.Suspend;
                        }
                        else
                        {
                            this.ExecTarget.Result = ApplicationResultType.Others;
                            this.Status = (uint)ItemBase.StatusKind.Finished;
                        }
                        // bFinish is true on both outcomes. Suspend or Finished in Status is what
                        // separates "poll again" from "done".
                        bFinish = true;
                    }
                }
                else
                {
                    this.ExecTarget.Result = ApplicationResultType.File;
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                    bFinish = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return bFinish;
        }


        /// <summary>
        /// ポーリングを実行する。
        /// </summary>
        /// <returns>実行結果（true：終了 / false：未終了）</returns>
        private bool executePolling()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            bool bFinish = false;
            try
            {
                // A cancel during polling calls ExecuteTermination with true. The three other
                // ExecuteTermination calls below pass false.
                if ((uint)ItemBase.StatusKind.Terminate == this.Status)
                {
                    this.ExecuteTermination(true, this.m_requestID);
                    this.ExecTarget.Result = ApplicationResultType.Terminate;
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                    bFinish = true;
                }
                else
                {
                    State state;
                    using (System.ServiceModel.OperationContextScope contextScope = new System.ServiceModel.OperationContextScope(this.Proxy.InnerChannel))
                    {
                        this.SetUserAgent(contextScope);
                        // The state is looked up by the request ID stored in the first phase. Only
                        // its Message and Detail fields are used below.
                        state = this.Proxy.GetState(this.m_requestID);
                    }

                    // The state comparisons ignore case. On-hold and processing keep Status at Suspend
                    // so the caller polls again.
                    if (string.Compare(state.Message, EagleSubCommandBase.STATE_ONHOLD, true) == 0
                        || string.Compare(state.Message, EagleSubCommandBase.STATE_PROCESSING, true) == 0)
                    {
                        this.Status = (uint)ItemBase.StatusKind.Suspend;
                        bFinish = true;
                    }
                    else if (string.Compare(state.Message, EagleSubCommandBase.STATE_SUCCESS, true) == 0)
                    {
                        this.ExecuteTermination(false, this.m_requestID);
                        this.ExecTarget.Result = ApplicationResultType.Success;
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        bFinish = true;
                    }
                    else if (string.Compare(state.Message, EagleSubCommandBase.STATE_FAILURE, true) == 0)
                    {
                        this.ExecuteTermination(false, this.m_requestID);

                        string code = string.Empty;
                        string subcode = string.Empty;
                        string description = string.Empty;

                        this.GetSoapErrorInformation(state.Detail, ref code, ref subcode, ref description);

                        this.TraceSoapFaultMessage(this.GetType().Name, code, subcode, description);

                        this.ExecTarget.Result = soapFaultError(code, subcode);
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        bFinish = true;
                    }
                    else
                    {
                        this.ExecuteTermination(false, this.m_requestID);

                        string code = string.Empty;
                        string subcode = string.Empty;
                        string description = string.Empty;

                        this.GetSoapErrorInformation(state.Message, ref code, ref subcode, ref description);

                        this.TraceSoapFaultMessage(this.GetType().Name, code, subcode, description);

                        this.ExecTarget.Result = soapFaultError(code, subcode);
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        bFinish = true;
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from GetState or ExecuteTermination are rethrown unchanged to
                // Execute, whose catches close the proxy and set Finished.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return bFinish;
        }
        #region SOAP Fault を実行結果に変換
        /// <summary>
        /// SOAP Fault を実行結果に変換する。
        /// </summary>
        /// <param name="i_sp">SubCode Prefix </param>
        /// <param name="i_s">SubCode </param>
        /// <returns>実行結果</returns>
        private ApplicationResultType soapFaultError(string i_sp, string i_s)
        {
            // The default is Others. Only the size prefix changes it, and the second argument does
            // not affect the result.
            ApplicationResultType result = ApplicationResultType.Others;

            try
            {
                // The comparison ignores letter case, so a prefix that differs from
                // SUBCODEPREFIX_SIZE only in case still yields CapacityFull.
                if (string.Compare(i_sp, EagleSubCommandBase.SUBCODEPREFIX_SIZE, true) == 0)
                {
                    result = ApplicationResultType.CapacityFull;
                }
            }
            catch
            {
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return result;
        }
        #endregion

        #endregion
    }
}
