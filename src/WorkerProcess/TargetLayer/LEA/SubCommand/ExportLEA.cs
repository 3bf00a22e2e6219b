/*
 * Exports per-application settings data from one device through the LEA web service, in two phases
 * driven by repeated calls to Execute. The first call reads the device's installed applications
 * from the data access layer. It keeps the entries of the supplied target list whose ApplicationID
 * matches one of them and sends those entries, with their settings files, in one ExportDataA
 * request. A non-empty request ID switches the object into polling mode and suspends it. Later
 * calls poll GetState until a final state arrives; on success GetResult is fetched and its data
 * bags are saved to ExportPath. Service faults are mapped to an ApplicationResultType on
 * ExecTarget, and IsWLS chooses token or SMS credential authentication throughout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using TargetApplication = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.TargetApplication;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.LEA.SubCommand
{
    internal class ExportLEA : LEASubCommandBase
    {
        #region Private field

        /// <summary>
        /// Format for the export file name; with base name "job" and device ID 42 the formatted
        /// name is "job42_Lea.dbg".
        /// </summary>
        private string FileNameTemplate = "{0}_Lea.dbg";

        /// <summary>
        /// When false, executeRequest sends the force execute type instead of the data type.
        /// </summary>
        private bool m_checkVersion;
        /// <summary>
        /// Fixed in the constructor; getExportResult writes the data bags here and ExportPath
        /// exposes it.
        /// </summary>
        private string m_ExportPath = string.Empty;
        /// <summary>
        /// Selects the phase Execute runs: false sends the export request, true polls its state. It
        /// becomes true only after ExportDataA returns a non-empty request ID.
        /// </summary>
        private bool m_polling;
        /// <summary>
        /// Request ID returned by ExportDataA; GetState, GetResult and ExecuteTermination all refer
        /// to the export through it.
        /// </summary>
        private string m_requestID;
        /// <summary>
        /// Candidate applications, each with an application ID, a settings file path and a
        /// signature passphrase. The constructor replaces this initial empty list with the supplied
        /// one.
        /// </summary>
        private List<LeaTargetFilePathData> m_leaTargetFileList = new List<LeaTargetFilePathData>();
        /// <summary>
        /// Used both to query the device's installed applications and to build the export file
        /// name.
        /// </summary>
        private long m_deviceId;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_order">Execution order</param>
        /// <param name="i_checkVersion">CheckVersionを行うかどうか</param>
        /// <param name="i_baseFileName">Export先の基本ファイル名</param>
        /// <param name="i_proxy">Lea proxy</param>
        public ExportLEA(int i_order, bool i_checkVersion, string i_baseFileName, long i_deviceId, List<LeaTargetFilePathData> i_leaTargetFileList, bool i_isWLS, SmsAuthInfo i_smsAuth, LeaWebService i_proxy, LeaInfoWebService i_infoProxy)
            : base(i_order, i_smsAuth, i_proxy, i_infoProxy)
        {
            SrvcTrace.TraceStart(typeof(ExportLEA), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));  //PRQA S 3200,284,1412
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            m_polling = false;
            // The temp path and the formatted name are joined by plain concatenation, so the
            // result depends on whether Tool.GetTempFilePath ends with a separator.
            m_ExportPath = Tool.GetTempFilePath() + string.Format(FileNameTemplate, i_baseFileName + i_deviceId.ToString());
            m_checkVersion = i_checkVersion;
            m_leaTargetFileList = i_leaTargetFileList;
            m_deviceId = i_deviceId;

            // IsWLS decides token versus SMS credential authentication in every phase. It also
            // changes how an access fault is mapped in soapFaultError.
            IsWLS = i_isWLS;

            // A result object exists from construction, marked NoExecuted, so the task log has a
            // value even if Execute never runs.
            ExecTarget = initResult();
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
        }

        #endregion

        #region public method

        /// <summary>
        /// LEA Management - Export
        /// </summary>
        /// <returns>処理継続状態</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            var boolcontinue = false;
            try
            {
                // In WLS mode the security token is attached to the endpoint on every call, both
                // when sending the request and when polling.
                if (IsWLS)
                {
                    SetSecurityToken(this.Token, LeaProxy.Endpoint);
                }

                // m_polling is still false on the first call, and also after an SSL redirect
                // leaves the status at Wait. In that case the request is built and sent again.
                if (!m_polling)
                {
                    //通知状況の列挙
                    var appLicense = new ApplicationLicense();
                    // Installed applications for this device are read first; their numeric unique
                    // IDs then filter the application table.
                    var installedApplicationList = appLicense.EnumInstalledApplication(m_deviceId);
                    
                    var appIdList = new List<long>();
                    //通知状況に該当するアプリケーションIDを取得
                    foreach (var installedApplication in installedApplicationList)
                    {
                        appIdList.Add(installedApplication.AppUniqueID);
                    }

                    // Looks up the applications whose unique IDs are installed, because the target
                    // list is matched by the string ApplicationID and not by the numeric unique
                    // ID.
                    var criteria = new ApplicationFilter();
                    criteria.AppUniqIDs = appIdList;

                    //通知対象のアプリケーション一覧取得
                    var applicationList = appLicense.EnumApplication(criteria);
                  
                    //ApplicationIDだけを抜き取る
                    var applicationIdList = new List<string>();
                    foreach (var application in applicationList)
                    {
                        applicationIdList.Add(application.ApplicationID);
                    }

                    // Both paths end in executeRequest; only the authentication step differs.
                    if (IsWLS)
                    {
                        boolcontinue = executeRequest_WLS(applicationIdList);
                    }
                    else
                    {
                        boolcontinue = executeRequest_Sms(applicationIdList);
                    }
                }
                else
                {
                    // A request is already outstanding, so this call only checks its state.
                    boolcontinue = executePolling();
                }
            }
            catch (SoapException e)
            {
                // The SOAP fault subcode is split into prefix and code and mapped by
                // soapFaultError. The proxy is then closed and cleared, and the task is marked
                // Finished.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                string subCodePrefix = string.Empty;
                String subCode = string.Empty;
                DividesSubcode(e.SubCode.Code.Name, ref subCodePrefix, ref subCode);
                TraceSoapFaultMessage(GetType().Name, subCodePrefix, subCode, e.Message);

                ExecTarget.Result = soapFaultError(subCodePrefix, subCode, e.Message);
                boolcontinue = true;
                if (LeaProxy != null)
                {
                    LeaProxy.Close();
                    LeaProxy = null;
                }
                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (FaultException e)
            {
                // For a WCF fault the subcode may be null. Prefix and code then stay empty, and
                // soapFaultError falls back to Others.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                string subCodePrefix = string.Empty;
                String subCode = string.Empty;
                if (e.Code.SubCode != null)
                {
                    DividesSubcode(e.Code.SubCode.Name, ref subCodePrefix, ref subCode);
                }
                TraceSoapFaultMessage(GetType().Name, subCodePrefix, subCode, e.Message);

                ExecTarget.Result = soapFaultError(subCodePrefix, subCode, e.Message);
                boolcontinue = true;
                if (LeaProxy != null)
                {
                    LeaProxy.Close();
                    LeaProxy = null;
                }
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (Exception e)
            {
                // The continue flag for any other error comes from stepError in the base class,
                // unlike the fault handlers, which set it to true.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                boolcontinue = stepError(e);
                if (LeaProxy != null)
                {
                    LeaProxy.Close();
                    LeaProxy = null;
                }
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            // On the non-exception paths shown in this class the flag is true; the caller reads
            // Status to tell suspended from finished.
            return boolcontinue;
        }

        /// <summary>
        /// The file at this path is written only when GetResult reports no NG application;
        /// otherwise this class writes nothing there.
        /// </summary>
        public string ExportPath
        {
            get
            {
                return m_ExportPath;
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// Creates the task log entry as a backup-retrieval task with result NoExecuted, before any
        /// service call.
        /// </summary>
        private TaskLogTarget initResult()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            var th = new TaskLogBackup();

            th.Type = TaskType.RetrieveBackup;
            th.Result = ApplicationResultType.NoExecuted;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceOutString(), new object[] { });

            return th;
        }

        /// <summary>
        /// i_installedApp
        /// </summary>
        /// <returns></returns>
        private bool executeRequest_WLS(List<string> i_installedApp)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            var boolcontinue = false;

            try
            {
                // A null token means authentication gave none. The result comes from
                // GetVerifyPasswordDetail(AuthResult), and the task finishes without contacting
                // the export service.
                if (Token == null)
                {
                    ExecTarget.Result = this.GetVerifyPasswordDetail(this.AuthResult);
                    Status = (uint)ItemBase.StatusKind.Finished;
                    boolcontinue = true; //Execute()を抜ける
                }
                else
                {
                    //execute execute request
                    boolcontinue = executeRequest(i_installedApp, null);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return boolcontinue;
        }

        /// <summary>
        /// i_installedApp
        /// </summary>
        /// <returns></returns>
        private bool executeRequest_Sms(List<string> i_installedApp)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            var boolcontinue = false;
            try
            {
                // SMS mode sends a credential with every service call, fetched again here for the
                // request.
                var smsCredentialObj = GetCredential();
                //execute execute request
                boolcontinue = executeRequest(i_installedApp, smsCredentialObj);
            }
            catch (Exception)
            {
                throw;
            }

            return boolcontinue;
        }

        private bool executeRequest(List<string> i_installedApp, SmsCredential i_smsCredential)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            var boolcontinue = false;
            try
            {
                // A termination request seen before sending means no export is started, and the
                // result is set to Terminate.
                if (Status != (uint)ItemBase.StatusKind.Terminate)
                {
                    var boolresult = false;
                    // The data type is the default and force replaces it when version checking is
                    // off.
                    string strtype = LEA_EXECUTETYPE_DATA;
                    if (m_checkVersion == false)
                    {
                        strtype = LEA_EXECUTETYPE_FORCE;
                    }

                    List<TargetApplication> targetApplicationList = new List<TargetApplication>();

                    TargetApplication targetApplication = null;
                    // Only target entries whose ApplicationID is among the installed applications
                    // are sent, in the target list's order. A repeated entry in that list is added
                    // twice.
                    foreach (var targetLea in m_leaTargetFileList)
                    {
                        //通知対象の場合は処理を行う。
                        if (i_installedApp.Contains(targetLea.ApplicationID))    //PRQA S 3200
                        {
                            targetApplication = new TargetApplication();
                            targetApplication.ApplicationId = targetLea.ApplicationID;
                            // Each settings file is read fully into memory. A missing or
                            // unreadable file throws out of this method into Execute's general
                            // handler.
                            targetApplication.RDL = File.ReadAllBytes(targetLea.SettingDataFilePath);
                            targetApplication.RDLSize = targetApplication.RDL.Length;
                            targetApplication.SignaturePassphrase = targetLea.SignaturePassphrase;
                            targetApplicationList.Add(targetApplication);
                        }
                    }
                    //対象のアプリケーションがある場合処理を行う。
                    if (targetApplicationList.Count != 0)
                    {
                        //----------------------------------------
                        //--ExportDataA
                        //----------------------------------------
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WebAPI, "##### URL is {0}. [{1}] #####", LeaProxy.Endpoint.Address, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        // Only the presence of the credential is traced, with the value masked.
                        if (i_smsCredential != null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WebAPI, "##### smsCredential is {0}. [{1}] #####", "********", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        }
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WebAPI, "##### ExportDataA Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                        // The scope limits the user agent header set by SetUserAgent to this
                        // single ExportDataA call on the channel.
                        using (var scope = new OperationContextScope(LeaProxy.InnerChannel))
                        {
                            SetUserAgent(scope);
                            // The service answers with a request ID and not with the data; the
                            // data is collected later by polling.
                            m_requestID = LeaProxy.ExportDataA(strtype, targetApplicationList.ToArray(), i_smsCredential);
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WebAPI, "##### ExportDataA End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        }

                        //returnコードチェック
                        if (String.IsNullOrEmpty(m_requestID) == false)
                        {
                            // Only a null or empty request ID counts as a failed submission.
                            boolresult = true;
                        }

                        if (boolresult)
                        {
                            // The next Execute call polls instead of resubmitting, because
                            // m_polling is now true. Suspend tells the caller to come back later.
                            m_polling = true;
                            ExecTarget.Result = ApplicationResultType.Executing;
                            Status = (uint)ItemBase.StatusKind.Suspend;
                        }
                        else
                        {
                            // Without a request ID there is nothing to poll, so the task ends with
                            // Others.
                            ExecTarget.Result = ApplicationResultType.Others;
                            Status = (uint)ItemBase.StatusKind.Finished;
                        }
                    }
                    else
                    {
                        // Reached when none of the target entries is installed, or the target list
                        // is empty. No request is sent in this case.
                        ExecTarget.Result = ApplicationResultType.NoTarget;
                        Status = (uint)ItemBase.StatusKind.Finished;
                    }
                    // Every non-exception path here returns true; the outcome is carried by Status
                    // and ExecTarget.Result.
                    boolcontinue = true;
                }
                else
                {
                    ExecTarget.Result = ApplicationResultType.Terminate;
                    Status = (uint)ItemBase.StatusKind.Finished;
                    boolcontinue = true;
                }
            }
            catch (System.Net.WebException e)
            {
                // CheckSSLRedirect gives a new service location or an empty string. With a
                // location the status becomes Wait and m_polling stays false, so a later Execute
                // resubmits the request; with none the exception reaches Execute.
                ServiceLocation_Lea = CheckSSLRedirect(e);
                if (String.IsNullOrEmpty(ServiceLocation_Lea))
                {
                    throw;
                }
                else
                {
                    this.Status = (uint)ItemBase.StatusKind.Wait;
                    boolcontinue = true;
                }
            }
            catch (System.ServiceModel.ProtocolException e)
            {
                // A WCF protocol exception is handled the same way as the WebException above:
                // either a redirect location with Wait, or a rethrow.
                ServiceLocation_Lea = CheckSSLRedirect(e);
                if (String.IsNullOrEmpty(ServiceLocation_Lea))
                {
                    throw;
                }
                else
                {
                    this.Status = (uint)ItemBase.StatusKind.Wait;
                    boolcontinue = true;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return boolcontinue;
        }

        private bool executePolling()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            var boolcontinue = false;
            try
            {
                // A termination request during polling cancels the outstanding request with
                // ExecuteTermination(true, ...) instead of reading its state.
                if (Status != (uint)ItemBase.StatusKind.Terminate)
                {

                    SmsCredential smsCredentialObj = null;
                    // Polling needs the SMS credential again; WLS relies on the token set in
                    // Execute.
                    if (IsWLS == false)
                    {
                        smsCredentialObj = GetCredential();
                    }

                    //--GetState
                    State stateobj = null;
                    using (var scope = new OperationContextScope(LeaProxy.InnerChannel))
                    {
                        SetUserAgent(scope);
                        // Asks the service for the state of the outstanding request; the state
                        // message chooses the branch below.
                        stateobj = LeaProxy.GetState(m_requestID, smsCredentialObj);
                    }
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, "GetState > State = {0}.[{1}]", stateobj.Message, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // On-hold and processing are compared case-insensitively. Either one keeps the
                    // task suspended for another poll without changing the result.
                    if (String.Compare(stateobj.Message, STATE_ONHOLD, true) == 0 //PRQA S 3200, 1862
                        || String.Compare(stateobj.Message, STATE_PROCESSING, true) == 0)
                    {
                        Status = (uint)ItemBase.StatusKind.Suspend;
                        boolcontinue = true;
                    }
                    else
                        if (string.Compare(stateobj.Message, STATE_SUCCESS, true) == 0)
                        {
                            //成功
                            ExecTarget.Result = ApplicationResultType.Success;
                            //----------------------------------------
                            //--GetReault
                            //----------------------------------------
                            getExportResult(m_requestID);

                            //--Terminate
                            ExecuteTermination(false, m_requestID);

                            // ExecTarget.Result is set to Success before getExportResult, which
                            // may overwrite it with Others. If getExportResult throws, it has
                            // already terminated the request, and Execute's handler closes the
                            // proxy.
                            Status = (uint)ItemBase.StatusKind.Finished;
                            boolcontinue = true;
                            // After success the proxy is closed and cleared here, as the exception
                            // handlers in Execute also do.
                            if (LeaProxy != null)
                            {
                                LeaProxy.Close();
                                LeaProxy = null;
                            }
                        }
                        else
                            if (string.Compare(stateobj.Message, STATE_FAILURE, true) == 0)
                            {
                                //Terminate
                                ExecuteTermination(false, m_requestID);

                                //失敗
                                string SoapSubCodePrefix = string.Empty;
                                // For the failure state the fault details are parsed from
                                // stateobj.Detail, after the request has been terminated.
                                string SoapSubCode = string.Empty;
                                string SoapErrorMessage = string.Empty;
                                GetSoapErrorInformation(stateobj.Detail, ref SoapSubCodePrefix, ref SoapSubCode, ref SoapErrorMessage);
                                TraceSoapFaultMessage(GetType().Name, SoapSubCodePrefix, SoapSubCode, SoapErrorMessage);

                                ExecTarget.Result = soapFaultError(SoapSubCodePrefix, SoapSubCode, SoapErrorMessage);

                                Status = (uint)ItemBase.StatusKind.Finished;
                                boolcontinue = true;
                            }
                            else
                            {
                                //Terminate
                                ExecuteTermination(false, m_requestID);

                                // For any other state the message text itself is parsed as error
                                // information, unlike the failure branch, which uses Detail.
                                string SoapSubCodePrefix = string.Empty;
                                string SoapSubCode = string.Empty;
                                string SoapErrorMessage = string.Empty;
                                GetSoapErrorInformation(stateobj.Message, ref SoapSubCodePrefix, ref SoapSubCode, ref SoapErrorMessage);
                                TraceSoapFaultMessage(GetType().Name, SoapSubCodePrefix, SoapSubCode, SoapErrorMessage);

                                ExecTarget.Result = soapFaultError(SoapSubCodePrefix, SoapSubCode, SoapErrorMessage);

                                Status = (uint)ItemBase.StatusKind.Finished;
                                boolcontinue = true;
                            }
                }
                else
                {
                    //中止
                    //Terminate
                    ExecuteTermination(true, m_requestID);

                    // The request was terminated with the forced flag, so the result is Terminate
                    // and not a fault mapping.
                    ExecTarget.Result = ApplicationResultType.Terminate;

                    Status = (uint)ItemBase.StatusKind.Finished;
                    boolcontinue = true;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return boolcontinue;
        }

        /// <summary>
        /// SOAP Fault処理
        /// </summary>
        /// <param name="i_sp">サブコードプレフィックス</param>
        /// <param name="i_s">サブコード</param>
        /// <param name="i_reson">エラー内容</param>
        /// <returns>保存するエラーコード</returns>
        private ApplicationResultType soapFaultError(string i_sp, string i_s, string i_reson)
        {
            // Others is the fallback for any prefix and code pair not matched below.
            var returnType = ApplicationResultType.Others;

            try
            {
                // An access prefix with the HTTPS-required code maps to HttpsRequiredError. Any
                // other access code maps to VerifyPassword in SMS mode only; in WLS mode it stays
                // Others.
                if (String.Compare(i_sp, SUBCODEPREFIX_ACCESS, true) == 0)
                {
                    if (String.Compare(i_s, SUBCODE_HTTPSREQUIRED, true) == 0)
                    {
                        returnType = ApplicationResultType.HttpsRequiredError;
                    }
                    else
                    {
                        if (IsWLS == false)
                        {
                            returnType = ApplicationResultType.VerifyPassword;
                        }
                    }
                }
                else
                    if (String.Compare(i_sp, SUBCODEPREFIX_INVALID, true) == 0
                        && String.Compare(i_s, SUBCODE_SETTINGFILEPASSERROR, true) == 0
                        && String.Compare(i_reson, REASON_SETTINGFILEPASSERROR, true) == 0)
                    {
                        // All three values must match case-insensitively; for example the right
                        // prefix and code with a different reason still yields Others.
                        returnType = ApplicationResultType.SettingsFileInvalid;
                    }
            }
            catch
            {
                //nop
            }

            // Any exception during the comparisons is swallowed, so the value assigned by then is
            // returned.
            return returnType;
        }

        /// <summary>
        /// 設定情報の取得と保存
        /// </summary>
        private void getExportResult(string i_reqID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CallBackFunc, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                //credential
                SmsCredential credentialObj = null;
                if (IsWLS == false)
                {
                    // The SMS credential is needed for GetResult as well; WLS passes null.
                    credentialObj = GetCredential();
                }

                DataInfo response = null;
                //--GetResult
                using (var scope = new OperationContextScope(LeaProxy.InnerChannel))
                {
                    SetUserAgent(scope);
                    response = LeaProxy.GetResult(i_reqID, credentialObj);
                }

                //NGがない場合はOK
                var allOKFlag = false;
                // The flag ends true only if ApplicationResults is non-empty and no entry equals
                // the NG constant. For example [OK, NG] yields false, and null or empty also
                // yields false, so the result is set to Others.
                if (response.ApplicationResults != null && response.ApplicationResults.Length != 0)
                {
                    foreach (var value in response.ApplicationResults)
                    {
                        // The NG comparison uses CompareTo, which is case-sensitive, unlike the
                        // state comparisons that ignore case.
                        if (APPLICATION_RESULT_NG.CompareTo(value.Result) == 0)
                        {
                            allOKFlag = false;
                            break;
                        }
                        allOKFlag = true;
                    }
                }

                if (allOKFlag == false)
                {
                    ExecTarget.Result = ApplicationResultType.Others;
                }
                else
                {
                    // Only an all-OK result reaches here; the data bags are written to
                    // m_ExportPath through the file access layer.
                    var lea = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.LEA();

                    lea.SaveUseTaskFile<DataBag[]>(response.DataBags, m_ExportPath);
                }
            }
            catch (Exception)
            {
                // On any error the outstanding request is terminated before rethrowing, so
                // Execute's handler only has to record the result and close the proxy.
                ExecuteTermination(false, i_reqID);

                throw;
            }
        }

        #endregion
    }
}
