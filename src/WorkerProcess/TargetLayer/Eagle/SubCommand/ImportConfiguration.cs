/*
 * Sends a stored configuration file to an Eagle device and follows the resulting device job until
 * it ends, recording a task result. The caller invokes Execute repeatedly. The first call reads
 * the file, calls ImportDataA, keeps the returned request ID and sets the status to Suspend. Later
 * calls poll GetState with that ID and either leave the status at Suspend or map the final state
 * to a result and set Finished. SOAP faults, WCF faults and other exceptions become a result on
 * ExecTarget through soapFaultError or stepError instead of leaving Execute.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Web.Services.Protocols;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand
{
    /// <summary>
    /// Importconfiguration
    /// </summary>
    internal class ImportConfiguration : EagleSubCommandBase
    {
        #region Members

        /// <summary>
        /// Full path of the configuration file that executeRequest reads; set once by the
        /// constructor.
        /// </summary>
        private string m_RequestPath = string.Empty;
        /// <summary>
        /// Selects the phase of Execute: false sends the request and true polls. It becomes true
        /// only in executeRequest after a non-empty request ID comes back, and nothing here resets
        /// it.
        /// </summary>
        private bool m_polling = false;
        /// <summary>
        /// Request ID returned by ImportDataA and passed to GetState and ExecuteTermination while
        /// polling; it stays null until a request has been sent.
        /// </summary>
        private string m_requestID = null;
        /// <summary>
        /// Chooses the import type sent with the request; only OverWrite gives a clean import.
        /// </summary>
        private DistributeType m_distType;
        #endregion

        #region Property(Proryaries)

        /// <summary>
        /// Request Path
        /// </summary>
        protected string RequestPath
        {
            get { return m_RequestPath; }
            set { m_RequestPath = value; }
        }

 

        #endregion

        #region Constructor(Constructors)
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_order">Order</param>
        /// <param name="i_distType">Distribute Type</param>
        /// <param name="i_filePath">File Path</param>
        /// <param name="i_eagleProxy">Eagle Proxy</param>
        public ImportConfiguration(int i_order, DistributeType i_distType, string i_filePath, EagleWebService i_eagleProxy)
            : base(i_order, i_eagleProxy)
        {
            try
            {
                SrvcTrace.TraceStart(typeof(ImportConfiguration), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                m_polling = false;
                m_distType = i_distType;
				m_RequestPath = i_filePath;

                // The task log target starts with the DistributeConfiguration result, so that
                // value stands if no later step sets another one.
                ExecTarget = initResult();
                return;
            }
            catch (SrvcException)
            {
                // Service exceptions pass out unchanged, without an extra error trace.
                throw;
            }
            catch (System.Exception ce)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1_ERROR, SrvcTrace.ErrorString(ce) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // Any other exception is wrapped with the DeviceTarget module ID and the
                // constructor API code, and the original is kept as the inner exception.
                throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.ImportConfiguration.Constract,
                    ce.Message, ce);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region Method(MemberFunctions)

        #region imformation
        /// <summary>
        /// Execute
        /// </summary>
        /// <returns>flag</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceInString() + "[{0}]", 
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            bool complete = false;
            try
            {
                // Without a security token the command ends at once with a result built from
                // AuthResult. When the result is already VerifyPassword this shortcut is skipped
                // and the call goes on to the proxy check.
                if (null == Token 
                    && ApplicationResultType.VerifyPassword != ExecTarget.Result)
                {
                    ExecTarget.Result = GetVerifyPasswordDetail(AuthResult); 
                    Status = (uint)ItemBase.StatusKind.Finished;
                    complete = true;
                    return complete;
                }

                // The throw below is caught by the general handler of this method, so a missing
                // proxy ends the command through stepError rather than escaping Execute.
                if (null == Proxy)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1_ERROR,
                        SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1_ERROR,
                        "Proxy is null" + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(
                        ModuleErrId.DeviceTarget,
                        ApiCode.ImportConfiguration.Execute,
                        "Proxy is null");
                }

                // The token is applied to the endpoint on every call, before either the request or
                // the poll.
                SetSecurityToken(Token, Proxy.Endpoint);

                // After executeRequest the proxy is closed and cleared. The next Execute call
                // therefore reaches the polling branch only if the caller has assigned Proxy
                // again; otherwise the null check above throws.
                if (false == m_polling)
                {
                    complete = executeRequest();
                    if (null != Proxy){
                        Proxy.Close();
                        Proxy = null;
                    }
                }
                else
                {
                    complete = executePolling();
                }

                return complete;
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1_ERROR, SrvcTrace.ErrorString(se) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // The fault subcode name is split into a prefix and a code. soapFaultError turns a
                // prefix equal to SUBCODEPREFIX_SIZE into VerifyPassword and any other prefix into
                // DistributeConfiguration.
                string subCode = string.Empty;
                string code = string.Empty;
                DividesSubcode(se.SubCode.Code.Name, ref subCode, ref code);
                TraceSoapFaultMessage(this.GetType().Name, subCode, code, se.Message);
                ExecTarget.Result = soapFaultError(subCode, code);
                complete = true;
                // Each fault handler closes the proxy and marks the command Finished, so a fault
                // never leaves the command waiting for another poll.
                if (null != Proxy)
                {
                    Proxy.Close();
                    Proxy = null;
                }
                Status = (uint)ItemBase.StatusKind.Finished;
                return complete;
            }
            catch (System.ServiceModel.FaultException fe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1_ERROR, SrvcTrace.ErrorString(fe) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                string subCode = string.Empty;
                string code = string.Empty;
                // A FaultException whose Code has no SubCode leaves the prefix and code empty.
                if (null != fe.Code.SubCode)
                {
                    DividesSubcode(fe.Code.SubCode.Name, ref subCode, ref code);
                }
                TraceSoapFaultMessage(this.GetType().Name, subCode, code, fe.Message);
                ExecTarget.Result = soapFaultError(subCode, code);
                complete = true;
                if (null != Proxy)
                {
                    Proxy.Close();
                    Proxy = null;
                }
                Status = (uint)ItemBase.StatusKind.Finished;
                return complete;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1_ERROR, SrvcTrace.ErrorString(e) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // Every other exception, including a rethrow from executeRequest or
                // executePolling, is mapped by stepError. The proxy is then released and the
                // status set to Finished.
                complete = stepError(e);
                // The proxy can already be null here, for example when the exception came from the
                // null check above, hence the guard.
                if (null != Proxy){
                    Proxy.Close();
                    Proxy = null;
                }
                Status = (uint)ItemBase.StatusKind.Finished;
                return complete;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region imformation
        /// <summary>
        /// Builds the initial task log entry for a configuration distribution; its result is what
        /// an empty request ID reports.
        /// </summary>
        private TaskLogTarget initResult()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            TaskLogSettingData data = new TaskLogSettingData();

            data.Type = TaskType.DistributeSetting;
            data.Result = ApplicationResultType.DistributeConfiguration;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceOutString());

            return data;
        }
        #endregion

        #region Action
        /// <summary>
        /// Execute request message.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        private bool executeRequest()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            bool complete = false;

            try
            {
                // A missing file records VerifyPassword and finishes without contacting the
                // device.
                if (File.Exists(m_RequestPath))
                {
                    // A cancel seen before sending means nothing reaches the device. The result
                    // is recorded as unexecuted.
                    if ((uint)ItemBase.StatusKind.Terminate != Status)
                    {
                        bool flg = false;
                        //Read file
						byte[] setInfo = File.ReadAllBytes(m_RequestPath);

                        if (null != setInfo)
                        {
                            string type = TYPE_OVERWRITE;
                            // Only DistributeType.OverWrite selects a clean import. Every other
                            // distribute type overwrites the existing settings.
                            if (DistributeType.OverWrite == m_distType)
                            {
                                type = TYPE_CLEAN_IMPORT;
                            }

                            // The endpoint address is logged at the WSDL communication level
                            // before the call. Proxy is used without a null check because Execute
                            // has already checked it.
                            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.L100_WSDL_COMMUNICATION,
                                "##### URL is {0}. [{1}] #####",
                                this.Proxy.Endpoint.Address,
                                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                                
                            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.L100_WSDL_COMMUNICATION,
                                "##### ImportDataA Start. [{0}] #####",
                                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                            // Create a new scope
                            using (OperationContextScope scope = new OperationContextScope(Proxy.InnerChannel))
                            {
                                // Type puting HtttpMessageHeader into Request.
                                SetUserAgent(scope);

                                // Request
                                m_requestID = Proxy.ImportDataA(
                                    SERVICE_CONFIGURATION,
                                    type,
                                    setInfo);
                                // This end trace is written only when ImportDataA returns; a fault
                                // skips it and propagates to the handlers in Execute.
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L100_WSDL_COMMUNICATION,
                                    "##### ImportDataA End. [{0}] #####",
                                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            }

                            // A null or empty request ID leaves flg false, so the command finishes
                            // below without polling.
                            if (false == string.IsNullOrEmpty(m_requestID))
                            {
                                flg = true;
                            }
                        }

                        // With a request ID, Suspend tells the caller to call Execute again later,
                        // and m_polling makes that call poll instead of sending the file again.
                        if (true == flg)
                        {
                            m_polling = true;
                            ExecTarget.Result = ApplicationResultType.Executing;
                            Status = (uint)ItemBase.StatusKind.Suspend;

                        }
                        else
                        {
                            // Without a request ID the result goes back to the initial
                            // DistributeConfiguration value and the command ends.
                            ExecTarget.Result = ApplicationResultType.DistributeConfiguration;
                            Status = (uint)ItemBase.StatusKind.Finished;
                        }
                        complete = true;
                    }
                    else
                    {
                        ExecTarget.Result = ApplicationResultType.NoExecuted;
                        Status = (uint)ItemBase.StatusKind.Finished;
                        complete = true;
                    }
                }
                else
                {
                    ExecTarget.Result = ApplicationResultType.VerifyPassword;
                    Status = (uint)ItemBase.StatusKind.Finished;
                    complete = true;
                }
                return complete;
            }
            catch (System.Exception)
            {
                // Exceptions are rethrown to Execute, whose handlers set the result and the
                // status.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Exe polling message
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        private bool executePolling()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            bool complete = false;
            try
            {
                // A cancel seen while polling still reaches the device: ExecuteTermination is
                // called with true for the request, and the result is NoExecuted.
                if ((uint)ItemBase.StatusKind.Terminate != Status)
                {
                    State state = null;

                    // Create a new scope
                    using (OperationContextScope scope = new OperationContextScope(Proxy.InnerChannel))
                    {
                        // Type puting HtttpMessageHeader into Request.
                        SetUserAgent(scope);

                        // GetState runs inside its own operation scope, so the user agent header
                        // added by SetUserAgent goes with this call.
                        state = Proxy.GetState(m_requestID);
                    }

                    // State names compare without regard to case. On-hold and processing keep the
                    // status at Suspend so the caller polls again, and the result stays Executing.
                    if (0 == string.Compare(state.Message, STATE_ONHOLD, true)
                        || 0 == string.Compare(state.Message, STATE_PROCESSING, true))
                    {
                        Status = (uint)ItemBase.StatusKind.Suspend;
                        complete = true;
                    }
                    else if (0 == string.Compare(state.Message, STATE_SUCCESS, true))
                    {
                        // Each final state calls ExecuteTermination with false and the request ID
                        // before the result is set.
                        ExecuteTermination(false, m_requestID);
                        ExecTarget.Result = ApplicationResultType.Success;

                        Status = (uint)ItemBase.StatusKind.Finished;
                        complete = true;
                    }
                    else if (0 == string.Compare(state.Message, STATE_FAILURE, true))
                    {
                        ExecuteTermination(false, m_requestID);
                        string subCode = string.Empty;
                        string code = string.Empty;
                        string msg = string.Empty;

                        // For a failure state the error prefix and code are parsed from
                        // state.Detail; for an unrecognised state they come from state.Message
                        // instead.
                        GetSoapErrorInformation(
                            state.Detail,
                            ref subCode,
                            ref code,
                            ref msg);

                        TraceSoapFaultMessage(
                            this.GetType().Name,
                            subCode,
                            code,
                            msg);
                        ExecTarget.Result = soapFaultError(subCode, code);
                        Status = (uint)ItemBase.StatusKind.Finished;
                        complete = true;
                    }
                    else
                    {
                        // A state message that matches none of the known names is handled like a
                        // failure and finishes the command.
                        ExecuteTermination(false, m_requestID);
                        string subCode = string.Empty;
                        string code = string.Empty;
                        string msg = string.Empty;

                        GetSoapErrorInformation(
                            state.Message,
                            ref subCode,
                            ref code,
                            ref msg);

                        TraceSoapFaultMessage(
                            this.GetType().Name,
                            subCode,
                            code,
                            msg);
                        ExecTarget.Result = soapFaultError(subCode, code);
                        Status = (uint)ItemBase.StatusKind.Finished;
                        complete = true;
                    }
                }
                else
                {
                    ExecuteTermination(true, m_requestID);
                    ExecTarget.Result = ApplicationResultType.NoExecuted;
                    Status = (uint)ItemBase.StatusKind.Finished;
                    complete = true;
                }

                return complete;
            }
            catch (System.Exception)
            {
                // Faults raised by GetState go to the handlers in Execute, which set the result
                // and mark the command Finished.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4_ENTER, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Soap fault error
        /// </summary>
        /// <param name="i_sp">subCode prefix</param>
        /// <param name="i_s">subCode</param>
        /// <returns>ApplicationResultType</returns>
        private ApplicationResultType soapFaultError(string i_sp, string i_s)
        {
            // Default for any fault whose prefix is not the size prefix, including the empty
            // prefix left by a FaultException without a subcode.
            ApplicationResultType result = ApplicationResultType.DistributeConfiguration;
            try
            {
                // string.Compare with ignoreCase true treats a null prefix as unequal without
                // throwing, so the default result stands.
                if (0 == string.Compare(i_sp, SUBCODEPREFIX_SIZE, true))
                {
                    result = ApplicationResultType.VerifyPassword;
                }
            }
            catch
            {
            }
            // Only the prefix decides the result; a fault with a matching prefix and any code
            // yields VerifyPassword.
            return result;
        }

        #endregion
        #endregion
    }
}
