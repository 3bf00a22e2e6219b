/*
 * Runs one erase-configuration step against a device through the EAGLE web service proxy and
 * records the outcome in a task log entry. The constructor stores the target flags and builds that
 * log entry with result NoExecuted. Each call to Execute then does one unit of work. The first
 * call sends EraseDataA and keeps the returned request ID, and later calls send GetState with that
 * ID until a final state comes back. The fields m_polling and m_requestID, together with the
 * inherited Status and ExecTarget, carry the step's progress from one call to the next. Status
 * ends at Finished on every outcome except an accepted request or a pending state, which leave it
 * at Suspend.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using System;
using System.ServiceModel;
using System.Threading;
using System.Web.Services.Protocols;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using ApiCode_EraseConfiguration = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.EraseConfiguration;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand
{
    /// <summary>
    /// Configuration消去のクラスです。
    /// </summary>
    class EraseConfiguration : EagleSubCommandBase
    {
        //全配信の場合はTrue
        private bool m_allApp;
        /// <summary>
        /// Chooses between executeRequest and executePolling in Execute. It is set only in
        /// executeRequest, after a non-empty request ID comes back, and is never reset, so once
        /// true this instance only polls.
        /// </summary>
        private bool m_polling;
        //リクエストID
        private string m_requestID;

        /// <summary>
        /// Target application ID, passed both to the request builder and to the log entry. The
        /// constructor overwrites the empty default with whatever the caller passes.
        /// </summary>
        private string m_appID = string.Empty;
        #region Method

        /// <summary>
        /// Configuration消去クラスのコンストラクタです。
        /// </summary>
        /// <param name="i_order">設定配信を実行する順序</param>
        /// <param name="i_allApp">全配信の場合はTrue</param>
        /// <param name="i_appID">配信対象のアプリケーションID</param>
        /// <param name="i_proxy">EAGLEプロキシ</param>
        public EraseConfiguration(int i_order, bool i_allApp, string i_appID, EagleWebService i_proxy)
            : base(i_order, i_proxy)
        {
            // Construction failures always leave as SrvcException: one already of that type passes
            // through, and any other exception is wrapped.
            try
            {
                // Tracing is started with the worker-process info XML path before the first trace
                // line is written.
                SrvcTrace.TraceStart(typeof(EraseConfiguration),
                    Definition.InfoXMLFilePath.GetInfoXmlFilePath(
                    Definition.InfoXMLFilePath.InfoXmlFileType.Wp));

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());

                // Both values are used only later, when executeRequest builds the EraseDataA
                // payload.
                m_allApp = i_allApp;
                m_appID = i_appID;
                //コントロールフラグ
                m_polling = false;

                //メンバの初期化
                ExecTarget = initResult(i_appID);
            }
            catch (SrvcException)
            {
                // Rethrown unchanged so the module and API codes already carried by the exception
                // are kept.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
                // Wraps the failure with the DeviceTarget module ID and the Constract API code,
                // keeping the original exception as the inner exception and its message as the
                // text.
                throw new SrvcGeneralException(Definition.ModuleErrId.DeviceTarget,
                                       ApiCode_EraseConfiguration.Constract, ex.Message, ex);
            }
            finally
            {
                // The trace-out line runs whether construction succeeded or threw.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// 実行
        /// </summary>
        /// <returns>Handled or UnHandled</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString() + "[{0}]",
                Thread.CurrentThread.ManagedThreadId.ToString());

            // Stays false only if stepError returns false. Every other path shown sets it to true.
            bool isHandled = false;

            try
            {

                // A missing token means authentication did not succeed, so the result comes from
                // AuthResult and the step finishes without contacting the device. A target already
                // marked NonCorrespondsConfiguration skips this and goes on to executeRequest, which
                // ends the step without sending anything.
                if (Token == null && ExecTarget.Result != ApplicationResultType.NonCorrespondsConfiguration)
                {
                    // The stored authentication result is converted into an application result for
                    // the log entry, so an authentication failure is reported without any service
                    // call.
                    ExecTarget.Result = GetVerifyPasswordDetail(AuthResult);
                    // Finished means done; the caller stops invoking Execute.
                    Status = (uint)ItemBase.StatusKind.Finished;

                    isHandled = true;
                    return isHandled;
                }


                // The exception thrown here is not a SOAP or WCF fault, so the general catch below
                // handles it. Execute then returns stepError's verdict with Status Finished
                // instead of letting the exception out.
                if (Proxy == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "proxy Error.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcEmptyDataException(Definition.ModuleErrId.DeviceTarget,
                                ApiCode_EraseConfiguration.Execute, "proxy Error.", null);
                }


                // The security token is attached to the proxy endpoint before either branch,
                // because both the erase request and the status poll go through this proxy.
                SetSecurityToken(Token, Proxy.Endpoint);


                // The first call sends the erase request. m_polling turns true only after a
                // request ID comes back, so every later call while Status is Suspend polls that ID
                // instead of sending the request again.
                if (!m_polling)
                {
                    isHandled = executeRequest();
                }
                else
                {
                    isHandled = executePolling();
                }

            }
            catch (SoapException ex)
            {
                // A SOAP fault from the service ends the step. The fault's subcode name is split
                // into prefix and subcode, and these are traced and mapped to a result.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());

                string sp = string.Empty;
                string s = string.Empty;

                //SubCodeを分割する
                DividesSubcode(ex.SubCode.Code.Name, ref sp, ref s);

                TraceSoapFaultMessage(GetType().Name, sp, s, ex.Message);

                ExecTarget.Result = soapFaultError(sp, s);

                isHandled = true;
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (FaultException ex)
            {
                // A WCF fault is handled the same way as a SOAP fault. When the fault has no
                // subcode, sp and s stay empty and are passed on as empty strings.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());

                string sp = string.Empty;
                string s = string.Empty;

                //SubCodeを分割する
                if (ex.Code.SubCode != null)
                {
                    DividesSubcode(ex.Code.SubCode.Name, ref sp, ref s);
                }

                TraceSoapFaultMessage(GetType().Name, sp, s, ex.Message);

                // With the mapping as written, this always yields Others.
                ExecTarget.Result = soapFaultError(sp, s);

                isHandled = true;
                Status = (uint)ItemBase.StatusKind.Finished;

            }
            catch (Exception ex)
            {
                // Any other exception, including ones rethrown from executeRequest or
                // executePolling, lands here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());

                // stepError decides whether the failure counts as handled. Status is set to
                // Finished afterwards whatever it returns.
                isHandled = stepError(ex);
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return isHandled;
        }

        #region write log table

        /// <summary>
        /// logテーブルへの書き込み内容を初期化します。
        /// </summary>
        /// <param name="i_appID">配信対象のアプリケーションID</param>
        /// <returns>作成した設定更新タスクのログ情報</returns>
        private TaskLogTarget initResult(string i_appID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString() + "[{0}]",
                Thread.CurrentThread.ManagedThreadId.ToString());

            //設定更新タスクのログ情報を作成する
            TaskLogSettingData taskRes = new TaskLogSettingData();
            // Marks the log entry as a settings-delete task.
            taskRes.Type = TaskType.DeleteSetting;
            taskRes.ApplicationID = i_appID;
            // The result stays NoExecuted until a request, poll, fault or cancel sets it.
            taskRes.Result = ApplicationResultType.NoExecuted;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());

            // Returned as TaskLogTarget and stored in ExecTarget by the constructor, so every
            // later result update goes to this object.
            return taskRes;
        }
        #endregion

        #region internal method

        /// <summary>
        /// リクエストを発行する
        /// </summary>
        /// <returns>Handled or UnHandled</returns>
        private bool executeRequest()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString() + "[{0}]",
                Thread.CurrentThread.ManagedThreadId.ToString());

            // Each branch below sets this to true. It reports that the step was processed, not
            // that the erase succeeded.
            bool returnResult = false;

            try
            {
                // NonCorrespondsConfiguration means the target application is already gone. The result
                // is kept and the step ends without a request.
                if (ExecTarget.Result != ApplicationResultType.NonCorrespondsConfiguration)
                {
                    // ContinuAbort.
                    if (Status != (uint)ItemBase.StatusKind.Terminate)
                    {                                        
                        // Turns true only when a request was built and the service returned a
                        // non-empty request ID.
                        bool result = false;
                        // Create request data.
                        EagleRequestCreater reqCreater = new EagleRequestCreater();
                        // When m_allApp is true the request covers all applications; otherwise it
                        // is built for m_appID.
                        byte[] request
                            = reqCreater.CreateConfiguration_EraseDataARequest(m_allApp, m_appID);

                        // A null request skips the service call and leaves result false, so the
                        // target ends as Others.
                        if (request != null)
                        {
                            // The endpoint address is written to the trace before the call so a
                            // failing call can be matched to its URL.
                            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.INFORMATION, "##### URL is {0}. [{1}] #####",
                                Proxy.Endpoint.Address, Thread.CurrentThread.ManagedThreadId.ToString());

                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFORMATION,
                                "##### EraseDataA Start. [{0}] #####",
                                    Thread.CurrentThread.ManagedThreadId.ToString());

                            // Creating the scope on the proxy's inner channel makes the user agent
                            // set by SetUserAgent apply to the outgoing EraseDataA message. The
                            // scope is disposed right after that call.
                            using (OperationContextScope s = new OperationContextScope(Proxy.InnerChannel))
                            {
                                // set user agent
                                SetUserAgent(s);
                                // Call web service.
                                m_requestID = Proxy.EraseDataA(SERVICE_CONFIGURATION, request);
                                // Reached only if EraseDataA returned. A fault thrown by the call
                                // skips this line and goes to Execute's catch blocks.
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFORMATION,
                                    "##### EraseDataA End. [{0}] #####",
                                        Thread.CurrentThread.ManagedThreadId.ToString());
                            }
                            // A null or empty request ID counts as failure, because GetState would
                            // have nothing to query. The result becomes Others and polling
                            // never starts.
                            if (!string.IsNullOrEmpty(m_requestID))
                            {
                                result = true;
                            }
                        }

                        if (result)
                        {
                            // サーバからステイタスを取得できる場合にポーリングをかける
                            // ポーリング状態へ遷移
                            m_polling = true;

                            // Executing together with Status Suspend marks the target as in progress
                            // until a poll sees a final state.
                            ExecTarget.Result = ApplicationResultType.Executing;
                            // Suspend with m_polling true means the next Execute call polls
                            // instead of sending a second erase request.
                            Status = (uint)ItemBase.StatusKind.Suspend; // going
                        }
                        else
                        {
                            // Covers both a null request and an empty request ID. No request ID is
                            // kept for polling, and the step closes at once.
                            ExecTarget.Result = ApplicationResultType.Others;
                            Status = (uint)ItemBase.StatusKind.Finished;
                        }
                        // Handled is reported even when the result is Others, because the step
                        // reached a definite outcome.
                        returnResult = true;
                    }
                    //stepごとにキャンセルが発生した場合
                    else
                    {
                        //中断描画
                        ExecTarget.Result = ApplicationResultType.Others;
                        // A cancel seen before the request is sent ends the step as Others with no
                        // service call and no termination call.
                        Status = (uint)ItemBase.StatusKind.Finished;
                        returnResult = true;
                    }
                }
                else
                {
                    //対象が存在しない場合
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFORMATION,
                        "Target Application has already been deleted.[{0}]",
                        Thread.CurrentThread.ManagedThreadId.ToString());
                    // Only Status changes here. The result keeps its NonCorrespondsConfiguration
                    // value in the log.
                    Status = (uint)ItemBase.StatusKind.Finished;
                    returnResult = true;
                }
                
                return returnResult;
            }
            catch (Exception)
            {
                // Exceptions are rethrown untouched so Execute's SOAP, WCF and general handlers
                // can classify them.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// ポーリングを実行する
        /// </summary>
        /// <returns>Handled or UnHandled</returns>
        private bool executePolling()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString() + "[{0}]",
                Thread.CurrentThread.ManagedThreadId.ToString());

            // Every branch below sets this to true before returning.
            bool returnResult = false;

            try
            {
                // ContinuAbort.
                if (Status != (uint)ItemBase.StatusKind.Terminate)
                {
                    // ステータス確認
                    State res = null;

                    // Polls the request ID stored by executeRequest, using the same per-call scope
                    // and user agent setup as the erase request.
                    using (OperationContextScope s = new OperationContextScope(Proxy.InnerChannel))
                    {
                        // set user agent
                        SetUserAgent(s);
                        res = Proxy.GetState(m_requestID);
                    }

                    // The returned state's Message is the value compared against the known state
                    // names below.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, "GetState > State = {0}.[{1}]",
                        res.Message, Thread.CurrentThread.ManagedThreadId.ToString());

                    // State names are compared without regard to case. On hold and processing
                    // leave Status at Suspend and call no termination, so the caller invokes Execute
                    // again for another poll.
                    if (string.Compare(res.Message, STATE_ONHOLD, true) == 0
                        || string.Compare(res.Message, STATE_PROCESSING, true) == 0)
                    {
                        Status = (uint)ItemBase.StatusKind.Suspend; // going
                        returnResult = true;

                    }
                    else if (string.Compare(res.Message, STATE_SUCCESS, true) == 0)
                    {
                        // The termination call happens before the result is written, with false as
                        // its first argument. The cancel branch passes true.
                        ExecuteTermination(false, m_requestID);
                        // 成功
                        ExecTarget.Result = ApplicationResultType.Success;
                        Status = (uint)ItemBase.StatusKind.Finished;
                        returnResult = true;
                    }
                    else if (string.Compare(res.Message, STATE_FAILURE, true) == 0)
                    {
                        ExecuteTermination(false, m_requestID);
                        
                        string sp = string.Empty;
                        string s = string.Empty;
                        string err = string.Empty;

                        // For a reported failure, the error details are taken from the state's
                        // Detail field.
                        GetSoapErrorInformation(res.Detail, ref sp, ref s, ref err);

                        TraceSoapFaultMessage(GetType().Name, sp, s, err);

                        ExecTarget.Result = soapFaultError(sp, s);
                        Status = (uint)ItemBase.StatusKind.Finished;

                        returnResult = true;
                    }
                    else
                    {
                        // Any state other than the four known names is treated as an error. The
                        // Message text itself is parsed for fault information.
                        ExecuteTermination(false, m_requestID);

                        string sp = string.Empty;
                        string s = string.Empty;
                        string err = string.Empty;

                        // For an unknown state, the parsed fault fields come from Message because
                        // no Detail is read in this branch.
                        GetSoapErrorInformation(res.Message, ref sp, ref s, ref err);

                        TraceSoapFaultMessage(GetType().Name, sp, s, err);

                        ExecTarget.Result = soapFaultError(sp, s);
                        Status = (uint)ItemBase.StatusKind.Finished;

                        returnResult = true;
                    }
                }
                // stepごとにキャンセルが発生した場合
                else
                {
                    // A cancel seen while polling calls termination with true for the pending
                    // request ID, then closes the step as Others.
                    ExecuteTermination(true, m_requestID);
                    // Result: 中断
                    ExecTarget.Result = ApplicationResultType.Others;
                    Status = (uint)ItemBase.StatusKind.Finished;
                    returnResult = true;
                }
                
                // If GetState or ExecuteTermination throws, control goes to the rethrow below
                // instead of here, and Execute's handlers set the final result.
                return returnResult;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        /// <summary>
        /// SoapFaultエラー時のResult算出処理を行います。
        /// </summary>
        /// <param name="sp">Subprefix</param>
        /// <param name="s">Subcode</param>
        /// <returns>処理結果ステータス</returns>
        private ApplicationResultType soapFaultError(string sp, string s)
        {
            // The try block is empty, so the result is Others for any sp and s, including empty
            // ones.
            ApplicationResultType result = ApplicationResultType.Others;

            try
            {
            }
            finally
            {
                // Only the trace-out line is written. This method writes no trace-in line.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return result;
        }

        #endregion

    }
}
