/*
 * Runs one erase-data job against a device's LEA web service as a step-by-step state machine, and
 * records the overall and per-application results. The constructor builds the result records and
 * the list of application IDs. Each call to Execute then does one step. The first call sends
 * EraseDataA, authenticated either by a WLS security token or by an SMS credential, and stores the
 * returned request ID. Later calls poll GetState with that ID until the device reports success,
 * failure or another state. They then fetch per-application results where needed and send a
 * termination request. Progress is shared through the base class's Status, m_polling and
 * m_requestID, so a step's outcome decides which branch the next Execute call takes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.LEA.SubCommand
{
    /// <summary>
    /// Holds a single erase job for one device. ExecTarget carries the overall result, and
    /// m_executeTargetList holds one entry per chosen application. Status moves through START,
    /// POLLING and END as Execute is called, and a status of ABORT makes the next step end the job
    /// as Terminate.
    /// </summary>
    internal class EraseLEA : LEASubCommandBase
    {
        #region Constants

        /// <summary>
        /// Status: Start.
        /// </summary>
        private const uint STATUS_START = 0u;

        /// <summary>
        /// Status: Polling.
        /// </summary>
        private const uint STATUS_POLLING = 1u;

        /// <summary>
        /// Status: End.
        /// </summary>
        private const uint STATUS_END = 3u;

        /// <summary>
        /// Status: Abort.
        /// </summary>
        private const uint STATUS_ABORT = 4u;

        #endregion

        #region Private Variables

        /// <summary>
        /// Result list for the physical MFP.
        /// </summary>
        private List<TaskLogTarget> m_executeTargetList = new List<TaskLogTarget>();

        /// <summary>
        /// Application ID to deleted.
        /// </summary>
        private string[] m_appIdList;

        /// <summary>
        /// 全てのアプリを選択に指定されたか.
        /// </summary>
        private bool m_isAllApp;

        /// <summary>
        /// Polling確認.
        /// </summary>
        private bool m_polling;

        /// <summary>
        /// ReuqestID.
        /// </summary>
        private string m_requestID;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="i_order">Order</param>
        /// <param name="i_allApp">全てのアプリの場合はTrue</param>
        /// <param name="i_appInfoList">Application情報リスト</param>
        /// <param name="i_isWLS">WLS接続有無</param>
        /// <param name="i_smsAuth">SmsAuthentication情報</param>
        /// <param name="i_proxy">LEA Webservice</param>
        /// <param name="i_infoProxy">LEA Info Webservice</param>
        public EraseLEA(int i_order,
                        bool i_allApp,
                        List<Application> i_appInfoList,
                        bool i_isWLS,
                        SmsAuthInfo i_smsAuth,
                        LeaWebService i_proxy,
                        LeaInfoWebService i_infoProxy)
            : base(i_order, i_smsAuth, i_proxy, i_infoProxy)
        {
            // Any failure while building the results is raised from the constructor, so no
            // half-built instance is returned.
            try
            {
                SrvcTrace.TraceStart(typeof(EraseLEA), Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(Common.Definition.InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // IsWLS is read again on every step. It picks the token or SMS request path and
                // decides whether polling calls send an SMS credential.
                IsWLS = i_isWLS;
                m_isAllApp = i_allApp;
                // Starting with m_polling false makes the first Execute call send the erase
                // request instead of polling.
                this.m_polling = false;
                // ExecTarget is built as a TaskLogSettingData, which lets executeRequest cast it
                // back to that type.
                this.ExecTarget = this.initResult(i_allApp, i_appInfoList);
            }
            catch (SrvcException)
            {
                // SrvcException passes through unchanged. Any other exception is logged and
                // wrapped in SrvcGeneralException with the constructor's API code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BA, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                                               ApiCode.EraseLEA.Constract,
                                               ex.Message, ex);
            }
            finally
            {
                 SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }    
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Execute the task.
        /// </summary>
        /// <returns>Execute result flag.</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            // Each branch below assigns isContinue, so the initial false is returned only if that
            // assignment is skipped.
            bool isContinue = false;
            try
            {
                // The token is set on the endpoint before every step under WLS, both for the first
                // request and for polling. The request path then checks separately whether a token
                // exists.
                if (IsWLS)
                {
                    //Set Security Token
                    SetSecurityToken(Token, this.LeaProxy.Endpoint);
                }

                // Initial execute.
                if (!m_polling)
                {
                    if (IsWLS)
                    {
                        // WLS Connection.
                        isContinue = this.executeRequest_WLS();
                    }
                    else
                    {
                        // SMS connection.
                        isContinue = this.executeRequest_Sms();
                    }
                }
                else
                {
                    // Polling.
                    isContinue = this.executePolling();
                }
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BA, SrvcTrace.ErrorString(soapEx) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                string subCodePrefix = string.Empty;
                string subCode = string.Empty;

                // The fault subcode name is split into a prefix and a subcode, and soapFaultError
                // maps these to a result type.
                this.DividesSubcode(soapEx.SubCode.Code.Name,
                    ref subCodePrefix,
                    ref subCode);

                //TraceSoapFaultMessage
                this.TraceSoapFaultMessage(this.GetType().Name, subCodePrefix, subCode, soapEx.Message);

                // soapFaultError also writes the same result into every per-application entry, so
                // a request-level fault marks all chosen apps alike.
                this.ExecTarget.Result = this.soapFaultError(subCodePrefix, subCode);
                isContinue = true;
                this.Status = STATUS_END;
            }
            catch (System.ServiceModel.FaultException fExp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BA, SrvcTrace.ErrorString(fExp) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                string subCodePrefix = string.Empty;
                string subCode = string.Empty;

                // A FaultException may carry no subcode. In that case the prefix and subcode are
                // passed on empty.
                if (fExp.Code.SubCode != null)
                {
                    this.DividesSubcode(fExp.Code.SubCode.Name,
                        ref subCodePrefix,
                        ref subCode);
                }

                //TraceSoapFaultMessage
                this.TraceSoapFaultMessage(this.GetType().Name, subCodePrefix, subCode, fExp.Message);

                this.ExecTarget.Result = this.soapFaultError(subCodePrefix, subCode);
                isContinue = true;
                this.Status = STATUS_END;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BA, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // The base class's stepError decides whether the job continues after an unexpected
                // exception. Status is then forced to END regardless of what it returns.
                isContinue = this.stepError(ex);

                this.Status = STATUS_END;
            }
            finally
            {
                 SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return isContinue;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// ジョブ対象情報を取得する.
        /// </summary>
        public List<TaskLogTarget> ExecuteTargetList
        {
            get
            {
                // Returns the live list rather than a copy, so results written later by
                // getEraseResult or soapFaultError show through this property.
                return this.m_executeTargetList;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// ジョブ対象情報を初期化する.<BR></BR>
        /// </summary>
        /// <param name="i_allApp">Execute Mode（Erase）</param>
        /// <param name="i_appInfoList">Application List</param>
        /// <returns>result list</returns>
        private TaskLogTarget initResult(bool i_allApp,
                                         List<Application> i_appInfoList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            TaskLogSettingData retval = null;
            try
            {
                // In all-apps mode this record is the only result. The per-application list stays
                // empty and m_appIdList stays null, so EraseDataA is sent with a null ID list.
                retval = new TaskLogSettingData();
                // The overall result starts as Executing and only changes once a request or
                // fault is handled.
                retval.Type = TaskType.DeleteSetting;
                retval.Result = ApplicationResultType.Executing;

                // Execution by “Specific apps to be deleted”.
                if (!i_allApp)
                {
                    // Discriminate by dynamicID.
                    List<string> appIdList = new List<string>();
                    // Only read in specific-app mode. A null list would throw here and be wrapped
                    // as SrvcGeneralException with the initResult API code.
                    foreach (Application app in i_appInfoList)
                    {
                        // Apps of Unknown category are skipped completely: they get no result
                        // entry and their ID is not sent. For example, three apps with one Unknown
                        // give two entries and a two-element m_appIdList.
                        if (app.AppType != MEAPApplicationCategoryType.Unknown)
                        {
                            TaskLogSettingData taskLogSettingData = new TaskLogSettingData();
                            taskLogSettingData.ApplicationID = app.ApplicationID;
                            // Each entry starts as Others, so any app the device never
                            // reports on keeps an error result.
                            taskLogSettingData.Result = ApplicationResultType.Others;                            
                            this.m_executeTargetList.Add(taskLogSettingData);

                            // The ID list and the result list are filled together, so each sent ID
                            // has exactly one result entry for getEraseResult to match.
                            appIdList.Add(app.ApplicationID);
                        }
                    }

                    // Set dynamicID
                    if (appIdList.Count != 0)
                    {
                        // If no non-blank app was chosen, m_appIdList stays null. In specific-app
                        // mode the request step then ends with Others without calling the
                        // device.
                        this.m_appIdList = appIdList.ToArray();
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BA, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                                               ApiCode.EraseLEA.initResult,
                                               ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceOutString());
            }
            return retval;
        }

        /// <summary>
        /// Execute WLS Request.
        /// </summary>
        /// <returns>Polling flag.</returns>
        private bool executeRequest_WLS()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            bool retval = false;
            try
            {
                //Verify Error occur
                if (this.Token == null)
                {
                    // With no token no device call is made. The result is taken from
                    // GetVerifyPasswordDetail for the stored AuthResult, and the step ends.
                    this.ExecTarget.Result = GetVerifyPasswordDetail(this.AuthResult);
                    Status = STATUS_END;                    
                    retval = true;
                }
                else
                {
                    // WLS requests carry no SMS credential, because authentication rests on the
                    // token that Execute set on the endpoint.
                    retval = this.executeRequest(null);
                }
            }
            catch (Exception)
            {
                // Re-Throw.
                throw;
            }
            return retval;
        }

        /// <summary>
        /// Execute SMS Request.
        /// </summary>
        /// <returns>Polling flag.</returns>
        private bool executeRequest_Sms()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            bool retval = false;
            try
            {
                // Create SmsCredential.
                SmsCredential smsCredential = this.GetCredential();

                // The SMS path builds a fresh credential from the base class and then shares the
                // same request logic as WLS.
                retval = this.executeRequest(smsCredential);
            }
            catch (Exception)
            {
                // Re-Throw.
                throw;
            }
            return retval;
        }

        /// <summary>
        /// execute request.
        /// </summary>
        /// <param name="i_smsCredential">SmsCredential information.</param>
        /// <returns>Polling flag.</returns>
        private bool executeRequest(SmsCredential i_smsCredential)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            bool retval = false;
            try
            {
                // Check No Application Error.
                if (this.ExecTarget.Result != ApplicationResultType.ApplicationNotInstalled)
                {
                    // The cast relies on ExecTarget having been created as TaskLogSettingData in
                    // initResult.
                    TaskLogSettingData taskLogSetting = (TaskLogSettingData)this.ExecTarget;

                    // Check Status.
                    if (this.Status != STATUS_ABORT)
                    {
                        // Check ID exists.
                        if (this.m_isAllApp || this.m_appIdList != null)
                        {
                            // Initialize Variables
                            bool result = false;

                            // The credential itself is never written to the trace; only a mask is
                            // logged when one is present.
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TSQA, "##### URL is {0}. [{1}] #####", this.LeaProxy.Endpoint.Address, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            if (i_smsCredential != null)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TSQA, "##### smsCredential is {0}. [{1}] #####", "********", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            }

                            // EraseDataA.
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TSQA, "##### EraseDataA Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            
                            // The scope attaches the user-agent header to the outgoing EraseDataA
                            // message only. It is disposed right after the call.
                            using (OperationContextScope scope = new OperationContextScope(this.LeaProxy.InnerChannel))
                            {
                                SetUserAgent(scope);

                                // In all-apps mode m_appIdList is null here; in specific-app mode
                                // it holds the IDs gathered by initResult. The returned ID is kept
                                // for every later GetState, GetResult and termination call.
                                this.m_requestID = this.LeaProxy.EraseDataA(LEASubCommandBase.LEA_EXECUTETYPE_DATA,
                                                                            this.m_appIdList,
                                                                            i_smsCredential);
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TSQA, "##### EraseDataA End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            }

                            // RequestCheck.
                            if (!string.IsNullOrEmpty(this.m_requestID))
                            {
                                // Only a non-empty request ID counts as accepted. A null or empty
                                // ID ends the job as Others without any polling.
                                result = true;
                            }

                            // Result Check.
                            if (result)
                            {
                                // Polling.
                                this.m_polling = true;
                                // Setting m_polling makes the next Execute call go to
                                // executePolling instead of sending another erase request.
                                taskLogSetting.Result = ApplicationResultType.Executing;
                                this.Status = STATUS_POLLING;
                            }
                            else
                            {
                                taskLogSetting.Result = ApplicationResultType.Others;
                                this.Status = STATUS_END;
                            }
                        }
                        else
                        {
                            // Specific-app mode with no usable IDs ends here as Others without
                            // contacting the device.
                            taskLogSetting.Result = ApplicationResultType.Others;
                            this.Status = STATUS_END;
                        }
                        retval = true;
                    }
                    else
                    {
                        // An abort seen before the request is sent ends the job as Terminate. No
                        // termination request is needed because no request ID exists yet.
                        taskLogSetting.Result = ApplicationResultType.Terminate;
                        this.Status = STATUS_END;
                        retval = true;
                    }
                }
                else
                {
                    // The result is left as already set, and only Status is moved to END.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TSQA, "Target Application has already been deleted.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    this.Status = STATUS_END;
                    retval = true;
                }
            }
            catch (System.Net.WebException nwe)
            {
                // SSLRedirect check.
                this.ServiceLocation_Lea = CheckSSLRedirect(nwe);

                // CheckSSLRedirect gives the new service location when the error is a redirect.
                // Without one, the original exception is rethrown and reaches Execute's general
                // handler.
                if (string.IsNullOrEmpty(this.ServiceLocation_Lea))
                {
                    // Same error as before.
                    throw;
                }
                // Status goes back to START while m_polling is still false, so the next Execute
                // call sends the erase request again, now to the redirected location.
                this.Status = STATUS_START;
                retval = true;
            }
            catch (System.ServiceModel.ProtocolException pe)
            {
                // SSLRedirect check.
                this.ServiceLocation_Lea = CheckSSLRedirect(pe);

                if (string.IsNullOrEmpty(this.ServiceLocation_Lea))
                {
                    // Same error as before.
                    throw;
                }
                // Same redirect handling as for WebException, applied to WCF protocol errors.
                this.Status = STATUS_START;
                retval = true;
            }
            catch (Exception)
            {
                // Re-Throw.
                throw;
            }
            finally
            {
                // The trace-out line runs on every exit, including rethrows.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return retval;
        }

        /// <summary>
        /// Polling.
        /// </summary>
        /// <returns>Polling flag.</returns>
        private bool executePolling()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            bool retval = false;
            try
            {
                // Status - Abort Check.
                if (this.Status != STATUS_ABORT)
                {
                    // Credential
                    SmsCredential credential = null;
                    // Under WLS the credential stays null and the endpoint token authenticates the
                    // call.
                    if (!this.IsWLS)
                    {
                        credential = this.GetCredential();
                    }

                    // GetState
                    State state = null;
                    using (OperationContextScope scope = new OperationContextScope(this.LeaProxy.InnerChannel))
                    {
                        SetUserAgent(scope);

                        // Polls the state of the request whose ID was stored when EraseDataA was
                        // accepted.
                        state = this.LeaProxy.GetState(this.m_requestID, credential);
                    }
                    // The returned message is compared case-insensitively below against the base
                    // class's state constants.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, "GetState > State = {0}.[{1}]", state.Message, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                    // Processing or OnHold
                    if (string.Compare(state.Message, LEASubCommandBase.STATE_ONHOLD, true) == 0 ||
                        string.Compare(state.Message, LEASubCommandBase.STATE_PROCESSING, true) == 0)
                    {
                        // データ消去待ち.
                        this.Status = STATUS_POLLING;
                        // A job that is on hold or processing stays in POLLING, so the next
                        // Execute call polls again.
                        retval = true;
                    }
                    // Success.
                    else if (string.Compare(state.Message, LEASubCommandBase.STATE_SUCCESS, true) == 0)
                    {
                        // Set Result Value.
                        this.getEraseResult(this.m_requestID);

                        // Sends the TermA.
                        this.ExecuteTermination(false, this.m_requestID);

                        // The overall result is Success even if some per-app entries hold an
                        // error.
                        this.ExecTarget.Result = ApplicationResultType.Success;
                        // Per-application results are fetched before termination is sent. If
                        // getEraseResult throws, it sends termination itself and rethrows, so this
                        // line is not reached.
                        this.Status = STATUS_END;
                        retval = true;
                    }
                    // Failure.
                    else if (string.Compare(state.Message, LEASubCommandBase.STATE_FAILURE, true) == 0)
                    {
                        // Sends the TermA.
                        this.ExecuteTermination(false, this.m_requestID);

                        // SOAP Fault information.
                        string sp = string.Empty;
                        string sc = string.Empty;
                        string reason = string.Empty;
                        // For a failure the fault details are parsed from state.Detail, while the
                        // unknown-state branch below parses state.Message instead.
                        this.GetSoapErrorInformation(state.Detail,
                            ref sp,
                            ref sc,
                            ref reason);

                        //TraceSoapFaultMessage
                        this.TraceSoapFaultMessage(this.GetType().Name, sp, sc, reason);

                        // As with request faults, soapFaultError copies the mapped result into
                        // every per-application entry.
                        this.ExecTarget.Result = this.soapFaultError(sp, sc);
                        this.Status = STATUS_END;
                        retval = true;
                    }
                    // Other.
                    else
                    {
                        // Sends the TermA.
                        this.ExecuteTermination(false, this.m_requestID);

                        string sp = string.Empty;
                        string sc = string.Empty;
                        string reason = string.Empty;
                        // Any state outside on hold, processing, success and failure is treated as
                        // an error. The state message itself is parsed for fault details.
                        this.GetSoapErrorInformation(state.Message,
                            ref sp,
                            ref sc,
                            ref reason);

                        //TraceSoapFaultMessage
                        this.TraceSoapFaultMessage(this.GetType().Name, sp, sc, reason);

                        this.ExecTarget.Result = this.soapFaultError(sp, sc);
                        this.Status = STATUS_END;
                        retval = true;
                    }
                }
                else
                {
                    // Sends the TermA.
                    this.ExecuteTermination(true, this.m_requestID);

                    // An abort found while polling sends termination with true, unlike the other
                    // branches, and ends the job as Terminate.
                    this.ExecTarget.Result = ApplicationResultType.Terminate;
                    this.Status = STATUS_END;
                    retval = true;
                }
            }
            catch (System.Exception)
            {
                // Re-Throw.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return retval;
        }

        /// <summary>
        /// Obtains the results of data deletion.
        /// </summary>
        /// <param name="i_reqID">ReuqestID.</param>
        private void getEraseResult(string i_reqID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                // Credential
                SmsCredential credential = null;
                if (!this.IsWLS)
                {
                    // The credential is built the same way as in polling, only for SMS
                    // connections.
                    credential = this.GetCredential();
                }

                // GetState.
                DataInfo dataResult = null;
                using (OperationContextScope scope = new OperationContextScope(this.LeaProxy.InnerChannel))
                {
                    SetUserAgent(scope);

                    // GetResult returns per-application outcomes for the finished request.
                    dataResult = this.LeaProxy.GetResult(i_reqID, credential);
                }

                // Execution by “Specific apps to be deleted”.
                if (this.m_appIdList != null)
                {
                    // In all-apps mode m_appIdList is null and no per-app entries exist, so
                    // per-application results are ignored. A null or empty result array leaves
                    // every entry at its initial Others.
                    if (dataResult.ApplicationResults != null &&
                        dataResult.ApplicationResults.Length != 0)
                    {
                        foreach (ApplicationResult appResult in dataResult.ApplicationResults)
                        {
                            foreach (TaskLogSettingData target in this.m_executeTargetList)
                            {
                                // IDs are matched case-insensitively. The break stops at the first
                                // matching entry, and an app reported twice takes the later
                                // report.
                                if (string.Compare(appResult.ApplicationId, target.ApplicationID, true) == 0)
                                {
                                    // Judges whether processing is success or not.
                                    if (LEASubCommandBase.APPLICATION_RESULT_OK.CompareTo(appResult.Result) == 0)
                                    {
                                        // The OK check uses string.CompareTo, which is
                                        // case-sensitive, unlike the ID match above.
                                        target.Result = ApplicationResultType.Success;
                                    }
                                    else
                                    {
                                        string sp = string.Empty;
                                        string sc = string.Empty;
                                        string reason = string.Empty;
                                        // Fault details for a failed app come from its State text
                                        // and are mapped by soapAppResultFaultError.
                                        this.GetSoapErrorInformation(appResult.State,
                                            ref sp,
                                            ref sc,
                                            ref reason);

                                        target.Result = this.soapAppResultFaultError(sp, sc, reason);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // Sends the TermA.
                this.ExecuteTermination(false, i_reqID);

                // Re-Throw.
                throw;
            }
        }

        /// <summary>
        /// 事前チェックエラーを判定する.
        /// </summary>
        /// <param name="i_sp">SubCodePrefix</param>
        /// <param name="i_sc">SubCode</param>
        /// <returns>ResultFlag</returns>
        private ApplicationResultType soapFaultError(string i_sp,
                                                     string i_sc)
        {
            // Any fault that matches no rule below stays Others.
            ApplicationResultType retval = ApplicationResultType.Others;
            // Any exception while mapping is swallowed, and the value assigned so far is returned.
            // For example, an error in the entry loop still returns the mapped type.
            try
            {
                // AccessError.
                if (string.Compare(LEASubCommandBase.SUBCODEPREFIX_ACCESS, i_sp, true) == 0)
                {
                    // HTTPS required.
                    if (string.Compare(LEASubCommandBase.SUBCODE_HTTPSREQUIRED, i_sc, true) == 0)
                    {
                        // For example, an access prefix with the HTTPS-required subcode gives
                        // HttpsRequiredError. This value is then copied to every per-application
                        // entry.
                        retval = ApplicationResultType.HttpsRequiredError;
                    }

                    // Other.
                    // Continue processing if WLS connection.
                    else if (!this.IsWLS)
                    {
                        // Other access faults count as authentication errors only for SMS. Under
                        // WLS they remain Others.
                        retval = ApplicationResultType.VerifyPassword;
                    }
                }

                // Set ResultValues
                foreach (TaskLogSettingData data in this.m_executeTargetList)
                {
                    ((TaskLogSettingData)data).Result = retval;
                }
            }
            catch
            {
                // No catch.
            }
            finally
            {
                // Only a trace-out line is written here; this method writes no matching trace-in
                // line.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return retval;
        }

        /// <summary>
        /// Check Result Value.
        /// </summary>
        /// <param name="i_sp">SubCodePrefix.</param>
        /// <param name="i_sc">SubCode</param>
        /// <param name="i_reason">メッセージ</param>
        /// <returns>ResultFlag</returns>
        private ApplicationResultType soapAppResultFaultError(string i_sp,
                                                              string i_sc,
                                                              string i_reason)
        {
            // Only faults under the state prefix are mapped; every other prefix or subcode yields
            // Others.
            ApplicationResultType retval = ApplicationResultType.Others;
            try
            {
                if (string.Compare(LEASubCommandBase.SUBCODEPREFIX_STATE, i_sp, true) == 0)
                {
                    // Success. -> MFP Target Application already deleted. Not managed App ID.
                    if (string.Compare(LEASubCommandBase.SUBCODE_APPNOTEXIST, i_sc, true) == 0)
                    {
                        // An app the device no longer has counts as erased, so it is reported as
                        // Success.
                        retval = ApplicationResultType.Success;
                    }

                    // Application Status Error.
                    else if (string.Compare(LEASubCommandBase.SUBCODE_APPSTATEERROR, i_sc, true) == 0)
                    {
                        // An app that is still running maps to ApplicationRunning, so it is reported apart
                        // from a general failure.
                        retval = ApplicationResultType.ApplicationRunning;
                    }
                }

                // Only non-success outcomes are traced, so an app that is already absent is not
                // logged as a fault.
                if (retval != ApplicationResultType.Success)
                {
                    //TraceSoapFaultMessage
                    this.TraceSoapFaultMessage(this.GetType().Name, i_sp, i_sc, i_reason);
                }
            }
            catch
            {
                // No catch.
            }
            finally
            {
                // Exceptions in mapping or tracing are swallowed above, so a result type is always
                // returned to getEraseResult.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ME, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return retval;
        }
        #endregion

    }
}
