/*
 * Runs the "erase preference" sub-command against a device web service as a step that may be
 * called several times. The constructor records the target and sets up the task-log result. On
 * each `Execute` call, `m_polling` selects the phase: first `executeRequest` sends `EraseDataA`
 * and stores the returned request ID, then `executePolling` queries `GetState` with that ID until
 * a final state arrives. `Status` tells the caller what happened: `Suspend` means call `Execute`
 * again, and `Finished` means the target's `Result` is final. SOAP and WCF faults become `Others`
 * and finish the target, while other exceptions go to `stepError`.
 */
using System;
using System.ServiceModel;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;




namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand {
    /// <summary>
    /// 設定の削除処理を行う
    /// </summary>
    class ErasePreference : EagleSubCommandBase  {
        /// <summary>
        /// When true, the erase covers every application and `m_appID` is not sent.
        /// </summary>
        bool        m_allApp = false;
        /// <summary>
        /// False until `EraseDataA` returns a non-empty request ID. After that, `Execute` polls
        /// instead of sending the request again.
        /// </summary>
        bool        m_polling = false;
        /// <summary>
        /// Request ID from `EraseDataA`, used by `GetState` and `ExecuteTermination`.
        /// </summary>
        string      m_requestID = null;
        string      m_appID = String.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ErasePreference(int i_order, bool i_allApp, string i_appID, EagleWebService i_proxy) 
            : base(i_order, i_proxy) {
            try {
                SrvcTrace.TraceStart(typeof(ErasePreference), Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(Common.Definition.InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                m_allApp = i_allApp;
                m_appID = i_appID;

                m_polling = false;
                // The task-log result starts as `NoEntryData` and is overwritten as `Execute`
                // moves through its phases.
                this.ExecTarget = this.initResult(i_appID);
            }
            catch (SrvcException) {
                //既に必要なデータがセットされているので何もしない
                throw;
            }
            catch (Exception x) {
                // Any other construction failure is logged and rethrown as `SrvcGeneralException`,
                // with the original exception kept as the inner exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(x) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.ErasePreference.Constract, x.Message, x);

            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// サブコマンド実行
        /// </summary>
        /// <returns>true:処理完了、false:処理未完了</returns>
        public bool Execute() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            // Every path inside the try sets this to true, including the `Suspend` ones. So
            // `Status`, not this flag, tells whether another call is needed, and only `stepError`
            // decides the value after an unexpected exception.
            bool result = false;
            try {
                // No token means authentication failed. The verify-password detail then becomes
                // the result and the target finishes without any call to the device. A target
                // already marked Terminate skips this and goes on to executeRequest, which
                // finishes it there.
                if ((this.Token == null) && 
                    (this.ExecTarget.Result != ApplicationResultType.Terminate)) {
                    this.ExecTarget.Result = GetVerifyPasswordDetail(this.AuthResult);
                    this.Status = (UInt32)ItemBase.StatusKind.Finished;
                    result = true;

                } else {
                    // A missing proxy is thrown as `SrvcEmptyDataException`. It is caught by the
                    // general handler below and ends in `stepError` with status `Finished`.
                    if (this.Proxy == null) {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "proxy Error.[{0}]",
                            System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcEmptyDataException(ModuleErrId.DeviceTarget, ApiCode.ErasePreference.Execute, "proxy Error.", null);
                    }

                    // WSSEヘッダー設定
                    this.SetSecurityToken(this.Token, this.Proxy.Endpoint);


                    // The first call sends the request. Once `executeRequest` has stored a request
                    // ID, later calls poll instead.
                    if (!m_polling) {
                        result = this.executeRequest();
                    } else {
                        result = this.executePolling();
                    }
                }
            }
            catch (SoapException sx) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(sx) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                string detail = string.Empty;
                string message = string.Empty;
                // The SOAP subcode name is split into a detail and a message, which are traced
                // before the result is set.
                this.DividesSubcode(sx.SubCode.Code.Name, ref detail, ref message);

                // webサービスからエラーが返却された
                TraceSoapFaultMessage(this.GetType().Name, detail, message, sx.Message);
                // `soapFaultError` always returns `Others`, so any service fault finishes the
                // target with that result.
                this.ExecTarget.Result = soapFaultError(detail, message);
                result = true;
                this.Status = (UInt32)ItemBase.StatusKind.Finished;


            }
            catch (FaultException fx) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(fx) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                string detail = string.Empty;
                string message = string.Empty;
                // When the fault has no subcode, the detail and message stay empty and are traced
                // as empty strings.
                if (fx.Code.SubCode != null)
                {
                    this.DividesSubcode(fx.Code.SubCode.Name, ref detail, ref message);
                }

                // webサービスからエラーが返却された
                TraceSoapFaultMessage(this.GetType().Name, detail, message, fx.Message);
                this.ExecTarget.Result = soapFaultError(detail, message);

                result = true;
                this.Status = (UInt32)ItemBase.StatusKind.Finished;

            }
            catch (Exception x) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(x) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // `stepError` decides the return value, but the status is forced to `Finished`
                // either way, so the target is not retried.
                result = this.stepError(x);

                this.Status = (UInt32)ItemBase.StatusKind.Finished;

            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            }
            return result;
        }


        /// <summary>
        /// 処理結果の初期化
        /// </summary>
        private TaskLogTarget initResult(string i_appID) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            // Records a `DeleteSetting` task for the given application ID. The ID is stored even
            // when all applications are to be erased.
            TaskLogSettingData result = new TaskLogSettingData();
            result.Type = TaskType.DeleteSetting;
            result.ApplicationID = i_appID;
            result.Result = ApplicationResultType.NoEntryData;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            return result;
        }


        /// <summary>
        /// 設定の削除リクエスト送信処理を行う
        /// </summary>
        private bool executeRequest() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());


            bool result = false;
            try {
                // The order of checks matters: a result already marked `Terminate` finishes first,
                // then a cancel request, and only after both is the request built and sent.
                if ((this.ExecTarget.Result == ApplicationResultType.Terminate)) {
                    // 対象アプリケーションが既に削除された場合
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "Target Application has already been deleted.[{0}]",
                        System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    this.Status = (UInt32)ItemBase.StatusKind.Finished;
                    result = true;

                } else if (this.Status == (UInt32)ItemBase.StatusKind.Terminate) {
                    // Cancelled before anything was sent, so there is no request ID to pass to
                    // `ExecuteTermination`.
                    this.ExecTarget.Result = ApplicationResultType.Terminate;
                    // キャンセルがリクエストされた
                    this.Status = (UInt32)ItemBase.StatusKind.Finished;
                    result = true;

                } else {
                    bool retRequest = false;

                    // Eagle用のリクエスト作成オブジェクト
                    EagleRequestCreater reqCreater = new EagleRequestCreater();

                    // リクエストパラメータを生成する
                    byte[] request = reqCreater.CreatePreference_EraseDataARequest(this.m_allApp, this.m_appID);
                    // A null request means the request builder swallowed an error. Nothing is
                    // sent, and the result falls through to Others below.
                    if (request != null) {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### URL is {0}. [{1}] #####", this.Proxy.Endpoint.Address, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### EraseDataA Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        // The scope makes the user-agent header apply to this `EraseDataA` call on
                        // the proxy channel. Disposing the scope restores the previous operation
                        // context.
                        using (System.ServiceModel.OperationContextScope scope = new System.ServiceModel.OperationContextScope(this.Proxy.InnerChannel)) {
                            // ユーザーエージェントヘッダーを設定しリクエストを行う
                            this.SetUserAgent(scope);
                            // Sends the request bytes to the preference service. The returned ID
                            // is what `executePolling` later queries.
                            this.m_requestID = this.Proxy.EraseDataA(SERVICE_PREFERENCE, request);
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### EraseDataA End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        }

                        // リクエストが成功した場合、返却されたリクエストIDをメンバー変数に保存する
                        if (!String.IsNullOrEmpty(this.m_requestID)) {
                            retRequest = true;
                        }
                    }

                    // Only a non-empty request ID switches to polling. A null or empty ID ends the
                    // job as Others.
                    if (retRequest) {
                        // Switches to polling and leaves status `Suspend`, so the next `Execute`
                        // call goes to `executePolling`.
                        this.m_polling = true;

                        this.ExecTarget.Result = ApplicationResultType.Executing;
                        this.Status = (UInt32)ItemBase.StatusKind.Suspend;
                    } else {
                        this.ExecTarget.Result = ApplicationResultType.Others;
                        this.Status = (UInt32)ItemBase.StatusKind.Finished;
                    }

                    result = true; ;
                }
            }
            catch (Exception) {
                throw;
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            }
            return result;
        }

        /// <summary>
        /// 設定の削除ポーリング処理を行う
        /// </summary>
        private bool executePolling() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            bool result = false;
            try {
                // A cancel during polling calls `ExecuteTermination` with `true`, unlike the
                // success and failure paths, which pass `false`.
                if (this.Status == (UInt32)ItemBase.StatusKind.Terminate) {
                    this.ExecuteTermination(true, m_requestID);
                    this.ExecTarget.Result = ApplicationResultType.Terminate;
                    // キャンセルがリクエストされた
                    this.Status = (UInt32)ItemBase.StatusKind.Finished;
                    result = true;
                } else {
                    State ret = null;

                    using (System.ServiceModel.OperationContextScope scope = new System.ServiceModel.OperationContextScope(this.Proxy.InnerChannel)) {
                        this.SetUserAgent(scope);
                        // Queries the device for the state of the stored request ID inside a scope
                        // carrying the user-agent header.
                        ret = this.Proxy.GetState(m_requestID);
                    }
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, "GetState > State = {0}.[{1}]",
                        ret.Message, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                    // OnHoldの場合はポーリング処理続行
                    if ( ( 0 == String.Compare(ret.Message , STATE_ONHOLD , true)) 
                        || ( 0 == String.Compare(ret.Message, STATE_PROCESSING, true))) {

                        // OnHold and Processing both keep polling; the comparison ignores case.
                        // `m_polling` stays true, so the next `Execute` call returns here.
                        this.Status = (UInt32)ItemBase.StatusKind.Suspend;
                        result = true;

                    } else if (0 == String.Compare(ret.Message, STATE_SUCCESS, true)) {
                        // The request is ended with `ExecuteTermination` before `Success` is
                        // recorded.
                        this.ExecuteTermination(false, m_requestID);

                        this.ExecTarget.Result = ApplicationResultType.Success;
                        this.Status = (UInt32)ItemBase.StatusKind.Finished;
                        result = true;

                    } else if ((0 == String.Compare(ret.Message, STATE_FAILURE, true))) {
                        this.ExecuteTermination(false, m_requestID);

                        string detail = string.Empty;
                        string message = string.Empty;
                        string reason = string.Empty;
                        // For a Failure state, the error information is parsed from `ret.Detail`.
                        // The fallback branch below parses `ret.Message` instead.
                        GetSoapErrorInformation(ret.Detail, ref detail, ref message, ref reason);

                        TraceSoapFaultMessage(this.GetType().Name, detail, message, reason);
                        // The parsed detail and message are only traced, because `soapFaultError`
                        // maps every failure to `Others`.
                        this.ExecTarget.Result = soapFaultError(detail, message);
                        this.Status = (UInt32)ItemBase.StatusKind.Finished;
                        result = true;

                    } else {
                        // Any state other than OnHold, Processing, Success or Failure also ends
                        // the request and finishes the target with an error result.
                        this.ExecuteTermination(false, m_requestID);

                        // 上記以外の場合はエラー
                        string detail = string.Empty;
                        string message = string.Empty;
                        string reason = string.Empty;

                        // For an unrecognized state, the state text itself in `ret.Message` is
                        // passed for parsing.
                        GetSoapErrorInformation(ret.Message, ref detail, ref message, ref reason);
                        TraceSoapFaultMessage(this.GetType().Name, detail, message, reason);
                        this.ExecTarget.Result = soapFaultError(detail, message);
                        this.Status = (UInt32)ItemBase.StatusKind.Finished;
                        result = true;
                    }
                }
            }
            catch (Exception) {
                throw;

            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            }
            return result;
        }

        /// <summary>
        /// 要求仕様：共通送信異常時処理
        /// </summary>
        /// <returns>アプリケーションのエラーコード</returns>
        private ApplicationResultType soapFaultError(string i_sp, string i_s) {
            // Every fault maps to Others whatever detail and message are passed in.
            Common.Definition.ApplicationResultType result = Common.Definition.ApplicationResultType.Others;
            try {
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            // Returns `Others` for every input, and the exit trace in `finally` is still written.
            return result;
        }        

    }
}
