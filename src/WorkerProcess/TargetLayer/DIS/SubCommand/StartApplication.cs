/*
 * Runs the start-application step of a device job against a SOAP web-service proxy, then
 * reconciles the recorded result with the application state the device reports. The constructor
 * keeps the password and builds the job record (ExecTarget) through the base class. Execute is
 * called afterwards: it checks the password and proxy, obtains credentials, asks the proxy to
 * start the application and stores a result code on that record. statusMatching is then given a
 * device description; it looks the application up by ID and, through setExecResult, rewrites the
 * result from the reported status, application type and protocol version. ExecTarget is the state
 * all three methods share.
 */
using System;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

using ApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.StartApplication;
using InfoXmlFilePath = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath;
using System.Threading;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
    /// アプリケーション起動処理実装クラス
    /// </summary>
    internal class StartApplication : DISSubCommandBase
    {
        /// <summary>
        /// パスワード
        /// </summary>
        private string mPassword = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_order">実行順序</param>
        /// <param name="i_appUniqueID">アプリID</param>
        /// <param name="i_password">パスワード</param>
        /// <param name="i_proxy">プロキシ</param>
        /// <param name="i_devID">デバイスID</param>
        public StartApplication(
            int i_order
            , long i_appUniqueID
            , string i_password
            , DSLWebService i_proxy
            , long i_devID)
            : base(i_order, i_proxy, i_devID)
        {
            // Tracing is started first so the entry, error and exit lines below go to the
            // worker-process trace file. The finally block writes the exit line even on the early
            // return.
            try
            {
                SrvcTrace.TraceStart(typeof(StartApplication), InfoXmlFilePath.GetInfoXmlFilePath(InfoXmlFilePath.InfoXmlFileType.Wp));
                
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceInOut, SrvcTrace.TraceInString()
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // ExecTarget is built with TaskType.StartApp and the given application ID; Execute
                // and statusMatching later read and rewrite its Result.
                mPassword = i_password;
                //対象ジョブの初期化
                ExecTarget = InitResult(TaskType.StartApp, i_appUniqueID, string.Empty, 0, false, false);
                return;
            }
            catch (SrvcException)
            {
                // Service exceptions pass through unchanged so their own module and API codes
                // survive; anything else is logged and wrapped with the constructor's API code.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, SrvcTrace.ErrorString(e)
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.StartApplication.Constract,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceInOut, SrvcTrace.TraceOutString()
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// Returns true when the step is finished: after a start request that returned normally,
        /// when the application is already recorded as not installed, or after a SOAP fault. It
        /// returns false when Status equals Terminate, and for any other exception the value comes
        /// from stepError. Exceptions raised inside the try block are not rethrown here; they
        /// become result codes or the stepError outcome.
        /// </summary>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceInOut, SrvcTrace.TraceInString()
                + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            bool endflag = false;
            // Receives the proxy reply only for the trace line after the call; the stored result
            // does not depend on it.
            ApplicationStatusType app_status = ApplicationStatusType.ApplicationStatusNull;

            try
            {
                //対象ジョブの実行結果が「アプリが削除済み」であれば、処理をスキップする
                if (ExecTarget.Result != ApplicationResultType.ApplicationNotInstalled)
                {
                    // The cast goes through object, so it compiles whatever ExecTarget's declared
                    // type is. If the record is not a TaskLogApplication, the InvalidCastException
                    // is handled by the general catch through stepError.
                    TaskLogApplication targetApp = (TaskLogApplication)(object)ExecTarget;

                    // A null password throws SrvcNoAuthDataException, which the general catch
                    // below hands to stepError, so no service call is made.
                    if (mPassword == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, "StartApplication Error Password is Null"
                            + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                        throw new SrvcNoAuthDataException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.StartApplication.Execute,
                            "Password is Null.");
                    }

                    // Checked before the Status test, so a missing proxy ends in stepError even
                    // when the start request would otherwise be skipped.
                    if (Proxy == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, "proxy Error."
                            + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                        throw new SrvcEmptyDataException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.StartApplication.Execute,
                            "proxy Error.");
                    }

                    //対象ジョブのステータスが起動済みで無ければ処理実行
                    if (Status != (uint)ItemBase.StatusKind.Terminate) //サーバーステータスが起動済み
                    {
                        //authcredentials作成
                        string authcredentials = GetCredentials(mPassword, Proxy);

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### ApplicationType is {0}. [{1}] #####",
                            targetApp.ApplicationType.ToString(),
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### URL is {0}. [{1}] #####",
                            Proxy.Url,
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### TargetApplicationId is {0}. [{1}] #####",
                            targetApp.ApplicationId,
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### TargetApplicationName is {0}. [{1}] #####",
                            targetApp.ApplicationName,
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### TargetApplicationVersion is {0}. [{1}] #####",
                            targetApp.ApplicationVersion,
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        // Only a mask is traced; the credential string itself is not written to
                        // the log.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### authcredentials is {0}. [{1}] #####",
                            "********",
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### StartApp Start. [{0}] #####",
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        //アプリケーションを起動する
                        app_status = Proxy.StartApp(targetApp.ApplicationId, authcredentials);

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "##### StartApp End. [{0}] #####",
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        // The reply is written at the error trace level, unlike the detail-level
                        // lines around it.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, "##### StartApp Result={0}. [{1}] #####",
                            app_status.ToString(),
                            Thread.CurrentThread.ManagedThreadId.ToString());

                        //結果のセット
                        ExecTarget.Result = ApplicationResultType.Success;

                        // Success is recorded whenever StartApp returns without throwing, whatever
                        // status it reports; statusMatching later rewrites it from the device's
                        // own view of the application.
                        endflag = true;
                    }
                    else//ステータスが起動済みならエラー
                    {
                        // Reached when Status equals ItemBase.StatusKind.Terminate. No start
                        // request is sent, the result becomes ApplicationRunning and the method
                        // returns false.
                        ExecTarget.Result = ApplicationResultType.ApplicationRunning;
                    }
                }
                else
                {
                    // Nothing is sent for an application already recorded as not installed, and
                    // the step still counts as finished.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceDetailInfo, "Application has already been deleted." +
                            "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                    endflag = true;
                }
            }
            catch (SoapException s)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, SrvcTrace.ErrorString(s)
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // A SOAP fault becomes a result code through soapFaultError, which receives the
                // fault message together with StartApplication; the step is then counted as
                // finished.
                ExecTarget.Result = soapFaultError(s.Message, ApplicationResultType.StartApplication);
                endflag = true;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, SrvcTrace.ErrorString(e)
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // Every other failure, including the password and proxy checks and a failed cast
                // above, goes to stepError, whose return value becomes the method's result.
                endflag = stepError(e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceInOut, SrvcTrace.TraceOutString()
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return endflag;
        }

        /// <summary>
        /// アプリ情報の取得処理結果のステータスを確認し、必要に応じてExecTargetを更新する。
        /// </summary>
        /// <param name="i_Dslmlxml">アプリケーション情報を含むXML</param>
        public override void statusMatching(DeviceType i_Dslmlxml)
        {
            // Only results Success and ApplicationRunning are re-examined; a null ExecTarget or
            // any other result is left as it is. Service exceptions are rethrown, and others are
            // wrapped with the statusMatching API code.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceInOut, SrvcTrace.TraceInString()
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                //対象ジョブが存在しているならば、結果判定（対象がnullの場合は該当するアプリがない）
                if (null != ExecTarget)
                {
                    if (ApplicationResultType.Success == ExecTarget.Result ||
                        ApplicationResultType.ApplicationRunning == ExecTarget.Result)
                    {
                        // Same cast through object as in Execute; the application ID is needed to
                        // find the entry in the device description.
                        TaskLogApplication targetApp = (TaskLogApplication)(object)ExecTarget;

                        //アプリケーションのインストール状態情報を取得
                        ApplicationDeviceInfoType device_appinfo = getAppInfo(targetApp.ApplicationId, i_Dslmlxml);

                        // The version string of the device description selects the rule. Under
                        // v30, a missing entry or one without an ID leaves the result unchanged.
                        // Under v20 and any unrecognised version, an entry with a null or empty ID
                        // gives StartApplication and a missing entry gives
                        // ApplicationNotInstalled.
                        switch ((DIS_Version)DISVersion(i_Dslmlxml.version))
                        {
                            //DIS3.0対応
                            case DIS_Version.v30:
                                if (null != device_appinfo && device_appinfo.id != null && device_appinfo.id.Length > 0)
                                {
                                    //Proxyへ渡すアプリ状態情報をSetする。
                                    setExecResult(i_Dslmlxml.version, device_appinfo);
                                }
                                // The v30 branch never sets StartApplication or
                                // ApplicationNotInstalled itself; only setExecResult can change
                                // the result here.
                                break;
                            
                            case DIS_Version.v20:
                            default:
                                // Example: on a v20 device where getAppInfo returns null, a
                                // Success left by Execute becomes ApplicationNotInstalled.
                                if ((null != device_appinfo) && (null != device_appinfo.id) && (device_appinfo.id).Length > 0)
                                {
                                    //Proxyへ渡すアプリ状態情報をSetする。
                                    setExecResult(i_Dslmlxml.version, device_appinfo);
                                }
                                else if (null != device_appinfo)
                                {
                                    ExecTarget.Result = ApplicationResultType.StartApplication;
                                }
                                else
                                {
                                    ExecTarget.Result = ApplicationResultType.ApplicationNotInstalled;
                                }
                                break;
                        }
                    }
                }
                return;
            }
            catch(SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceErr, SrvcTrace.ErrorString(e)
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.StartApplication.statusMatching,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceInOut, SrvcTrace.TraceOutString()
                    + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        
        /// <summary>
        /// 実行結果ステータスセット
        /// </summary>
        /// <param name="i_appDevInfo">アプリ情報</param>
        private void setExecResult(string i_version, ApplicationDeviceInfoType i_appDevInfo)
        {
            // endflag records whether the reported status mapped to a result. For DIS v20 an
            // unmapped status forces StartApplication, while for other versions the result set
            // earlier stays.
            bool endflag = true;
            ApplicationStatusType app_status;

            //WIMアプリ以外
            if (i_appDevInfo.appType == MEAPApplicationCategoryType.Normal)
            {
                // Normal applications: Installed or Stop gives Success, and Busy gives
                // ApplicationRunning. Example: a Busy status turns an earlier Success into
                // ApplicationRunning.
                app_status = i_appDevInfo.status;

                switch (app_status)
                {
                    case ApplicationStatusType.ApplicationStatusInstalled:
                    case ApplicationStatusType.ApplicationStatusStop:
                        ExecTarget.Result = ApplicationResultType.Success;
                        break;
                    case ApplicationStatusType.ApplicationStatusBusy:
                        ExecTarget.Result = ApplicationResultType.ApplicationRunning;
                        break;
                    // Any other status sets nothing here; whether the result changes is decided by
                    // the version check below.
                    default:
                        endflag = false;
                        break;
                }

                if ((DIS_Version)DISVersion(i_version) == DIS_Version.v20 )
                {
                    if (!endflag)
                    {
                        ExecTarget.Result = ApplicationResultType.StartApplication;
                    }
                }
            }
            //アプリラッパ
            else if (i_appDevInfo.appType == MEAPApplicationCategoryType.JavaUI)
            {
                // JavaUI applications follow the same status mapping as Normal ones.
                app_status = i_appDevInfo.status;

                switch (app_status)
                {
                    case ApplicationStatusType.ApplicationStatusInstalled:
                    case ApplicationStatusType.ApplicationStatusStop:
                        ExecTarget.Result = ApplicationResultType.Success;
                        break;
                    case ApplicationStatusType.ApplicationStatusBusy:
                        ExecTarget.Result = ApplicationResultType.ApplicationRunning;
                        break;
                    default:
                        endflag = false;
                        break;
                }

                if ((DIS_Version)DISVersion(i_version) == DIS_Version.v20)
                {
                    if (!endflag)
                    {
                        ExecTarget.Result = ApplicationResultType.StartApplication;
                    }
                }
            }
            else
            {
                // Every other application type maps only Installed and Stop. Busy is treated like
                // any unmapped status, so under v20 it yields StartApplication, and under other
                // versions the earlier result is kept.
                app_status = i_appDevInfo.status;
                
                if (app_status == ApplicationStatusType.ApplicationStatusInstalled ||
                    app_status == ApplicationStatusType.ApplicationStatusStop)
                {
                    ExecTarget.Result = ApplicationResultType.Success;
                }
                else
                {
                    endflag = false;
                }

                if ((DIS_Version)DISVersion(i_version) == DIS_Version.v20)
                {
                    if (!endflag)
                    {
                        ExecTarget.Result = ApplicationResultType.StartApplication;
                    }
                }
            }
        }
    }
}
