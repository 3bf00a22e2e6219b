/*
 * Sends a preference export request to an Eagle device through its web-service proxy, then polls
 * it until the device finishes, and saves the returned data as a zip file. The constructor builds
 * the export path and the task-log result, and converts the given numeric IDs into the application
 * ID strings sent in the request. Execute runs once per call. The first call sends ExportDataA,
 * keeps the request ID, sets m_polling and suspends. Later calls ask GetState, and on success
 * fetch the data with GetResult and write it to ExportPath. All faults end the step as Finished
 * with a result code rather than escaping Execute, and in those cases the proxy is closed and set
 * to null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ServiceModel;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand
{
    /// <summary>
    /// One instance covers one export job. The fields m_polling, m_requestID and m_appIDList keep
    /// their state across the repeated Execute calls, so an instance is not reused for a second
    /// export.
    /// </summary>
    internal class ExportPreference : EagleSubCommandBase
    {
        #region メンバ変数

        /// <summary>全て出力するかどうか。</summary>
        private bool m_allApp;

        /// <summary>コマンド処理中かどうかを示す。</summary>
        private bool m_polling;

        /// <summary>RequestId</summary>
        private string m_requestID;

        /// <summary>出力するアプリケーションID</summary>
        private List<string> m_appIDList = new List<string>();

        /// <summary>ファイル保存名</summary>
        private String FileNameTemplate = "{0}_Pref.zip";

        /// <summary>スキーマのバージョン</summary>
        private string m_schemaVersion = string.Empty;

        /// <summary>エクスポートパス</summary>
        private string m_ExportPath = string.Empty;

        #endregion

        #region 生成

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_order">実行順序</param>
        /// <param name="i_allApp">Preferenceを全て出力するかどうか</param>
        /// <param name="i_appIDList">出力するアプリケーションID</param>
        /// <param name="i_baseFileName">出力先のパスとファイル名</param>
        /// <param name="i_schemaVersion">出力するスキーマのバージョン</param>
        /// <param name="i_eagleProxy">Eagle_WRLプロキシクラス</param>
        public ExportPreference(int i_order, bool i_allApp, List<long> i_appIDList, string i_baseFileName, string i_schemaVersion, EagleWebService i_eagleProxy)
            : base(i_order, i_eagleProxy)
        {
            // SrvcException passes through unchanged. Any other failure is logged and wrapped in a
            // SrvcGeneralException tagged with the ExportPreference constructor code, so callers
            // only see service exceptions.
            try
            {
                SrvcTrace.TraceStart(typeof(ErasePreference), Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(Common.Definition.InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationIn, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // m_allApp must be set before initResult runs below, because initResult reads it
                // to decide whether the license data is queried at all.
                this.m_allApp = i_allApp;
                // Starts in request mode. Only a successful executeRequest switches it to polling.
                this.m_polling = false;
                this.m_schemaVersion = i_schemaVersion;

                // Plain string concatenation, with no separator added. For example, a base name
                // "job42" becomes "job42_Pref.zip" appended to whatever GetTempFilePath returns.
                this.m_ExportPath = Common.Tool.GetTempFilePath() + String.Format(this.FileNameTemplate, i_baseFileName);

                // ExecTarget must exist before Execute is called, since Execute reads its Result
                // on every call.
                this.ExecTarget = this.initResult(i_appIDList);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.DeviceTarget, ApiCode.ExportPreference.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationOut, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 実行処理
        /// </summary>
        /// <returns>実行結果</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationIn, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            bool lRet = false;

            try
            {
                // With no token and a real target, the authentication result is turned into the
                // step result and the step finishes without contacting the device. When the result
                // is NoTarget, a null token still takes the else path. The proxy is then required,
                // and executeRequest finishes the step.
                if (this.Token == null && this.ExecTarget.Result != ApplicationResultType.NoTarget)
                {
                    this.ExecTarget.Result = this.GetVerifyPasswordDetail(this.AuthResult);
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                    lRet = true;
                }
                else
                {
                    // A missing proxy throws here. The general catch below then handles it through
                    // stepError, not as a fault.
                    if (this.Proxy == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Proxy is null" + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcGeneralException(Common.Definition.ModuleErrId.DeviceTarget, ApiCode.ExportPreference.Execute, "Proxy is null");
                    }
                    // Applied on every call, both before the first request and before each poll,
                    // so the token is present on whichever call follows.
                    this.SetSecurityToken(this.Token, this.Proxy.Endpoint);

                    // m_polling stays false until ExportDataA returns a non-empty request ID.
                    // After that, every call goes to executePolling.
                    if (this.m_polling == false)
                    {
                        lRet = this.executeRequest();
                    }
                    else
                    {
                        lRet = this.executePolling();
                    }
                }
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(soapEx) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                string tag = string.Empty;
                string detail = string.Empty;
                // The SOAP subcode name is split into a tag and a detail only so they can be
                // traced. The result does not depend on them.
                this.DividesSubcode(soapEx.SubCode.Code.Name, ref tag, ref detail);

                this.TraceSoapFaultMessage(this.GetType().Name, tag, detail, soapEx.Message);

                // A device fault counts as a handled outcome. The result becomes Others and
                // Execute still returns true.
                this.ExecTarget.Result = this.soapFaultError(soapEx.Message);
                lRet = true;

                // The proxy is closed and nulled, so any later Execute call on this instance would
                // fail the null-proxy check.
                if (this.Proxy != null)
                {
                    this.Proxy.Close();
                    this.Proxy = null;
                }
                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (System.ServiceModel.FaultException fex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(fex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                string tag = string.Empty;
                string detail = string.Empty;
                // A FaultException may carry no subcode. In that case tag and detail stay empty
                // and are traced that way.
                if (fex.Code.SubCode != null)
                {
                    this.DividesSubcode(fex.Code.SubCode.Name, ref tag, ref detail);
                }

                this.TraceSoapFaultMessage(this.GetType().Name, tag, detail, fex.Message);

                this.ExecTarget.Result = this.soapFaultError(fex.Message);
                lRet = true;

                if (this.Proxy != null)
                {
                    this.Proxy.Close();
                    this.Proxy = null;
                }
                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // For exceptions that are not faults, stepError decides both the return value and
                // how the failure is recorded.
                lRet = this.stepError(ex);

                if (this.Proxy != null)
                {
                    this.Proxy.Close();
                    this.Proxy = null;
                }
                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationOut, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return lRet;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// エクスポートパス
        /// </summary>
        public string ExportPath
        {
            // The path is fixed in the constructor. A file is written there only when polling
            // reaches the success state.
            get { return m_ExportPath; }
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 戻り値設定
        /// </summary>
        /// <param name="i_appList">エクスポート対象のアプリケーションID</param>
        /// <returns>戻り値</returns>
        private TaskLogTarget initResult(List<long> i_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationIn, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            TaskLogBackup lRes = null;

            try
            {
                lRes = new TaskLogBackup();
                // The result starts as Executing. It becomes NoTarget only in the filtered case
                // below, when no application is found.
                lRes.Type = TaskType.RetrieveBackup;
                lRes.Result = ApplicationResultType.Executing;

                // The numeric IDs are kept as given for the task log. The request instead uses the
                // string ApplicationIDs collected into m_appIDList.
                lRes.AppUniqueIDList = i_appList;

                // When exporting everything, no lookup is made and m_appIDList stays empty, so an
                // empty list does not mean NoTarget in that mode.
                if (this.m_allApp == false)
                {
                    ApplicationLicense lAppLicense = new ApplicationLicense();
                    ApplicationFilter lAppFilter = new ApplicationFilter();
                    lAppFilter.AppUniqIDs = i_appList;
                    // Example: for IDs {5, 7}, if the lookup returns one application, m_appIDList
                    // gets its single ApplicationID and the export goes ahead. If it returns none,
                    // the result is NoTarget.
                    IEnumerable<DataAccess.Model.Application> lEnmApp = lAppLicense.EnumApplication(lAppFilter);

                    foreach (DataAccess.Model.Application lApp in lEnmApp)
                    {
                        // The list is appended to, not cleared. It starts empty because initResult
                        // is only called from the constructor.
                        m_appIDList.Add(lApp.ApplicationID);
                    }

                    if (this.m_appIDList.Count == 0)
                    {
                        lRes.Result = ApplicationResultType.NoTarget;
                    }
                }
            }
            catch (SrvcException)
            {
                // The same wrapping rule as the constructor applies, but with the initResult error
                // code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.DeviceTarget, ApiCode.ExportPreference.initResult, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationOut, SrvcTrace.TraceOutString());
            }
            return lRes;
        }

        /// <summary>
        /// Preferenceのエクスポート処理
        /// </summary>
        /// <returns>実行結果</returns>
        private bool executeRequest()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationIn, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            bool lRes = false;

            try
            {
                // With no target there is no device call. The result stays NoTarget, and the step
                // is reported as done.
                if (this.ExecTarget.Result != ApplicationResultType.NoTarget)
                {
                    // A stop requested before the request was sent ends the step as Terminate
                    // without contacting the device.
                    if (this.Status != (uint)ItemBase.StatusKind.Terminate)
                    {
                        bool lResult = false;

                        // A fresh seed is created for each request and passed into the request
                        // body built below.
                        string lSeed = this.CreateSeed();
                        // An empty seed, a null request body or an empty request ID all leave
                        // lResult false. Each of these ends the step with Others,
                        // and no exception is raised.
                        if (string.IsNullOrEmpty(lSeed) == false)
                        {
                            EagleRequestCreater lRequestCreater = new EagleRequestCreater();
                            // The body carries the all-application flag, the looked-up ID strings,
                            // the seed and the schema version. A null body skips the call.
                            byte[] lRequest = lRequestCreater.CreatePreference_ExportDataARequest(this.m_allApp, this.m_appIDList, lSeed, this.m_schemaVersion);

                            if (lRequest != null)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApiInParamDetail, "##### URL is {0}. [{1}] #####", this.Proxy.Endpoint.Address, Thread.CurrentThread.ManagedThreadId.ToString());

                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApiInParamDetail, "##### ExportDataA Start. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                                // The scope makes the user-agent header apply only to the call
                                // made inside it.
                                using (OperationContextScope lScope = new OperationContextScope(this.Proxy.InnerChannel))
                                {
                                    this.SetUserAgent(lScope);
                                    // The returned ID is the only link to the device-side job.
                                    // GetState, GetResult and ExecuteTermination all need it
                                    // later.
                                    this.m_requestID = this.Proxy.ExportDataA(SERVICE_PREFERENCE, TYPE_DATA_INCLUDE_SUBTREE, lRequest);
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApiInParamDetail, "##### ExportDataA End. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                                }

                                if (string.IsNullOrEmpty(this.m_requestID) == false)
                                {
                                    lResult = true;
                                }
                            }
                        }

                        if (lResult == true)
                        {
                            // Suspend together with m_polling = true makes the next Execute call
                            // poll, instead of sending a second request.
                            this.m_polling = true;
                            this.ExecTarget.Result = ApplicationResultType.Executing;
                            this.Status = (uint)ItemBase.StatusKind.Suspend;
                        }
                        else
                        {
                            this.ExecTarget.Result = ApplicationResultType.Others;
                            this.Status = (uint)ItemBase.StatusKind.Finished;
                        }
                        // Every branch that does not throw reports true. Exceptions go up to
                        // Execute, which classifies them.
                        lRes = true;
                    }
                    else
                    {
                        this.ExecTarget.Result = ApplicationResultType.Terminate;
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        lRes = true;
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApiInParamDetail, "Target Application was none.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                    lRes = true;
                }
            }
            catch (System.Exception)
            {
                // Rethrown unchanged so that Execute's SOAP, fault and general handlers can choose
                // the result.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationOut, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return lRes;
        }

        /// <summary>
        /// Ploing処理
        /// </summary>
        /// <returns>実行結果</returns>
        private bool executePolling()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationIn, SrvcTrace.TraceInString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());

            bool lRes = false;

            try
            {
                // A stop during polling cancels the device request with ExecuteTermination(true,
                // ...). The other branches pass false.
                if (this.Status != (uint)ItemBase.StatusKind.Terminate)
                {
                    State lState = null;
                    // Each poll uses its own context scope so the user agent is set on that
                    // GetState call.
                    using (OperationContextScope lScope = new OperationContextScope(this.Proxy.InnerChannel))
                    {
                        this.SetUserAgent(lScope);
                        lState = this.Proxy.GetState(this.m_requestID);
                    }
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationIn, "GetState > State = {0}.[{1}]",
                            lState.Message, Thread.CurrentThread.ManagedThreadId.ToString());

                    // Comparisons ignore case. On hold and processing both keep the result as
                    // Executing and suspend for another poll.
                    if (string.Compare(lState.Message, STATE_ONHOLD, true) == 0
                            || string.Compare(lState.Message, STATE_PROCESSING, true) == 0)
                    {
                        this.Status = (uint)ItemBase.StatusKind.Suspend;
                        lRes = true;
                    }
                    else if (string.Compare(lState.Message, STATE_SUCCESS, true) == 0)
                    {
                        // The data is fetched and saved before termination and Success. If saving
                        // throws, getExportResult ends the request itself. The exception then
                        // reaches Execute's handlers, and Success is never set.
                        this.getExportResult(this.m_requestID);

                        this.ExecuteTermination(false, this.m_requestID);

                        this.ExecTarget.Result = ApplicationResultType.Success;
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        lRes = true;

                        // On success the proxy is released here, since no further calls are needed
                        // for this job.
                        if (this.Proxy != null)
                        {
                            this.Proxy.Close();
                            this.Proxy = null;
                        }
                    }
                    else if (string.Compare(lState.Message, STATE_FAILURE, true) == 0)
                    {
                        this.ExecuteTermination(false, this.m_requestID);
                        string tag = string.Empty;
                        string detail = string.Empty;
                        string message = string.Empty;
                        // For the failure state, the error information is read from lState.Detail
                        // rather than from Message.
                        this.GetSoapErrorInformation(lState.Detail, ref tag, ref detail, ref message);
                        this.TraceSoapFaultMessage(this.GetType().Name, tag, detail, message);

                        this.ExecTarget.Result = this.soapFaultError(lState.Detail);
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        lRes = true;
                    }
                    else
                    {
                        // Any unrecognised state text is treated as an error. Its message is
                        // parsed as the error information, and the step ends.
                        this.ExecuteTermination(false, this.m_requestID);
                        string tag = string.Empty;
                        string detail = string.Empty;
                        string message = string.Empty;
                        this.GetSoapErrorInformation(lState.Message, ref tag, ref detail, ref message);
                        this.TraceSoapFaultMessage(this.GetType().Name, tag, detail, message);
                        this.ExecTarget.Result = this.soapFaultError(lState.Message);
                        this.Status = (uint)ItemBase.StatusKind.Finished;
                        lRes = true;
                    }
                }
                else
                {
                    // The request ID is still the one returned by ExportDataA, because polling
                    // only starts after a non-empty ID was stored.
                    this.ExecuteTermination(true, m_requestID);
                    this.ExecTarget.Result = ApplicationResultType.Terminate;
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                    lRes = true;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationOut, SrvcTrace.TraceOutString() + "[{0}]",
                        Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return lRes;

        }

        /// <summary>
        /// SOAPフォルトエラー時の戻り値を設定
        /// </summary>
        /// <param name="i_faultString">fault文字列構造</param>
        /// <returns>処理結果</returns>
        private ApplicationResultType soapFaultError(string i_faultString)
        {
            // Every fault text maps to Others. The argument does not affect the
            // result.
            ApplicationResultType lRes = ApplicationResultType.Others;

            // The try block is empty, so only the exit trace runs, and the value set above is
            // returned.
            try
            {
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationOut, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return lRes;
        }

        /// <summary>
        /// Preferenceのエクスポート結果取得処理
        /// </summary>
        /// <param name="i_reqID">実行ID</param>
        private void getExportResult(string i_reqID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationIn, SrvcTrace.TraceInString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());

            try
            {
                DataInfo lDataInfo = null;
                // GetResult runs in its own scope so that it also carries the user-agent header.
                using (OperationContextScope lScope = new OperationContextScope(this.Proxy.InnerChannel))
                {
                    this.SetUserAgent(lScope);
                    lDataInfo = this.Proxy.GetResult(i_reqID);
                }

                Preference preference = new Preference();
                // The returned data is written to the path built in the constructor, and this is
                // the only place that file is produced.
                preference.SaveUseTaskFile(lDataInfo.Data, this.m_ExportPath);
            }
            catch (System.Exception)
            {
                // Any failure while fetching or saving first ends the device-side request, then
                // rethrows so the caller still sees the error.
                this.ExecuteTermination(false, i_reqID);
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ApplicationOut, SrvcTrace.TraceOutString() + "[{0}]",
                    Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        #endregion
    }
}
