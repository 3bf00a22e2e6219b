/*
 * Installs one application on a device through the web service proxy and later reconciles the
 * recorded result with the application state the device reports. The constructor stores the start
 * flag, password and serial number, and builds ExecTarget as an InstallApp task. ExecTarget must
 * therefore exist before Execute or statusMatching runs. Execute looks up the application, exports
 * its licence when one is required, and stops the application on the device unless it is a System
 * one. It then sends the install request, records the outcome on ExecTarget and marks the licence
 * as used. statusMatching refines only a Success or Executing result, using the device's entry for
 * the application and setExecResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Web.Services.Protocols;

using DSLWebService = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
    /// アプリケーションインストール発行クラス
    /// </summary>
    /// <remarks></remarks>
    internal class InstallApplication : DISSubCommandBase
    {
        #region 変数定義
        /// <summary>パスワード</summary>
        private string mPassword = string.Empty;
        /// <summary>機器No.</summary>
        private string mSerialNo = string.Empty;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_order">実行順序</param>
        /// <param name="i_appUniqueID">アプリケーションID番号</param>
        /// <param name="i_licenseUniqueID">ライセンスID番号</param>
        /// <param name="i_startOnInstall">アプリケーションのインストール(スタート）フラグ</param>
        /// <param name="i_password">パスワード</param>
        /// <param name="i_proxy">Webサービスプロクシ</param>
        /// <param name="i_devID">機器HDD不変項目</param>
        /// <param name="i_serialNo">機器No.</param>
        /// <remarks></remarks>
        public InstallApplication(int i_order, long i_appUniqueID, long i_licenseUniqueID, bool i_startOnInstall, string i_password, DSLWebService i_proxy, long i_devID, string i_serialNo)
            : base(i_order, i_proxy, i_devID)
        {
            try
            {
                // Tracing for this type is started with the worker-process info XML path before
                // any trace line of the constructor is written.
                SrvcTrace.TraceStart(typeof(InstallApplication), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // StartOnInstall is read twice: Execute sends it with the install request, and
                // statusMatching passes it to setExecResult to choose which status table applies.
                StartOnInstall = i_startOnInstall;
                mPassword = i_password;
                mSerialNo = i_serialNo;
                // Execute and statusMatching both cast ExecTarget to TaskLogApplication, so both
                // depend on this assignment having succeeded.
                ExecTarget = this.InitResult(TaskType.InstallApp, i_appUniqueID, string.Empty, i_licenseUniqueID, false, false);
            }
            catch (SrvcException)
            {
                //既に変換処理をされている場合は再度処理を行わない
                throw;
            }
            catch (Exception ex)
            {
                // Any exception other than a SrvcException is traced and wrapped in a
                // SrvcGeneralException carrying the constructor's API code, with the original kept
                // as the inner exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallApplication.Constract, ex.Message, ex);
            }
            finally
            {
                // The exit trace sits in finally, so it is written whether construction succeeds
                // or throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 本処理ブロック
        /// </summary>
        public bool Execute()
        {
            // ret stays false only on the cancelled install path, or takes whatever stepError
            // returns for a non-SOAP exception. Every other handled path sets it to true,
            // including SOAP faults and ApplicationStateFault.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            bool ret = false;

            // retAppExist is cleared when the application record is gone or a required licence
            // cannot be exported. Once it is false, neither StopApp nor InstallApplication is
            // called.
            bool retAppExist = true;

            try
            {
                // A task already marked ApplicationNotInstalled is treated as done: it returns true without
                // checking the password, proxy or device.
                if (ExecTarget.Result != ApplicationResultType.ApplicationNotInstalled)
                {
                    // If ExecTarget is not a TaskLogApplication, the InvalidCastException falls to
                    // the general handler below and is passed to stepError.
                    TaskLogApplication task = (TaskLogApplication)ExecTarget;

                    // Only null is rejected; an empty password passes through to GetCredentials.
                    // The exception thrown here is not a SoapException, so the general handler at
                    // the end catches it and lets stepError decide the return value.
                    if (mPassword == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "InstallApplication Error Password is Null[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcNoAuthDataException(ModuleErrId.DeviceTarget, ApiCode.InstallApplication.Execute, "Password is Null.", null);
                    }

                    // A missing proxy is handled like a missing password: the exception goes to
                    // the general handler and stepError, not out of Execute directly.
                    if (Proxy == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "proxy Error.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcEmptyDataException(ModuleErrId.DeviceTarget, ApiCode.InstallApplication.Execute, "proxy Error.", null);
                    }

                    // This one data-access object serves both the application lookup and, after a
                    // successful or faulted install, the licence-used update.
                    DataAccess.BLL.ApplicationLicense applicationLicenseDataAccess = new DataAccess.BLL.ApplicationLicense();
                    
                    DataAccess.Model.Application application = applicationLicenseDataAccess.GetApplication(task.AppUniqueId);
                    // A missing record marks the task ApplicationNotInstalled, which is the same
                    // state the outer check treats as already finished.
                    if (application == null)
                    {
                        ExecTarget.Result = ApplicationResultType.ApplicationNotInstalled;
                        retAppExist = false;
                    }

                    // license stays null when the application needs no licence, and that null is
                    // what the device receives. The retAppExist test comes first in the next
                    // condition, so a null application is never dereferenced.
                    string license = null;
                    // 登録済みのアプリケーション情報の License 属性を確認
                    if (retAppExist && (application.LicenseReqd))
                    {
                        FileAccess.License fileAccessLicense = new FileAccess.License();
                        // A null return is the only failure this code checks for. Any exception
                        // raised by the export goes to the general handler.
                        license = fileAccessLicense.ExportString(task.LicUniqueId, false);

                        // A required licence that cannot be exported ends the task as ApplicationNotInstalled
                        // without contacting the device. Execute still returns true, as for a
                        // deleted application.
                        if (license == null)
                        {
                            ExecTarget.Result = ApplicationResultType.ApplicationNotInstalled;
                            retAppExist = false;
                        }
                    }

                    if (retAppExist)
                    {
                        // authcredentials is rebuilt by GetCredentials right before each device
                        // call rather than being reused between the stop and the install.
                        string authcredentials = string.Empty;

                        #region  Stop Application

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### ApplicationType is {0}. [{1}] #####", task.ApplicationType.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                        // A System application is never stopped before installing. The
                        // ApplicationType is traced first so the skipped stop can be seen in the
                        // log.
                        if ((task.ApplicationType != ApplicationCategory.System))
                        {
                            // Status is checked again before each device call, so a cancel that
                            // arrives between the stop and the install still prevents the install.
                            // A cancel here marks the task Timeout. The install block then
                            // also sees the cancel and sets Timeout again.
                            if (Status != (uint)ItemBase.StatusKind.Terminate)
                            {
                                // Credentials are fetched inside the cancel check, so a cancelled
                                // task makes no credential request for the stop.
                                authcredentials = GetCredentials(mPassword, Proxy);
                                try
                                {
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### URL is {0}. [{1}] #####", Proxy.Url, Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### TargetApplicationId is {0}. [{1}] #####", task.ApplicationId, Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### TargetApplicationName is {0}. [{1}] #####", task.ApplicationName, Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### TargetApplicationVersion is {0}. [{1}] #####", task.ApplicationVersion, Thread.CurrentThread.ManagedThreadId.ToString());
                                    // Only "********", or an empty string when GetCredentials
                                    // returned nothing, is logged in place of the credentials
                                    // themselves.
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### authcredentials is {0}. [{1}] #####", string.IsNullOrEmpty(authcredentials) ? string.Empty : "********", Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### StopApp Start. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());

                                    // The returned status is only traced. It does not change
                                    // ExecTarget.Result and does not prevent the install.
                                    ApplicationStatusType res = (ApplicationStatusType)Proxy.StopApp(task.ApplicationId, authcredentials);

                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### StopApp End. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "##### StopApp Result={0}. [{1}] #####", res.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                                }
                                catch (SoapException soapEx)
                                {
                                    // A SOAP fault from StopApp is absorbed here and the install
                                    // still goes ahead. Other exception types from StopApp are not
                                    // caught here and reach the general handler.
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "##### StopApp Error. {0} [{1}] #####", soapEx.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Stop Application Error...Continue to Install Application.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                                }
                            }
                            else
                            {
                                ExecTarget.Result = ApplicationResultType.Timeout;
                            }
                        }
                        #endregion

                        #region Application Install
                        // This second check is what stops the install when a cancel arrived during
                        // or after the stop.
                        if (Status != (uint)ItemBase.StatusKind.Terminate)
                        {
                            authcredentials = GetCredentials(mPassword, Proxy);

                            // application is non-null here because retAppExist is still true. Its
                            // stored URL is turned into the download address sent to the device.
                            string downloadUrl = GetFileDownloadURL( application.ApplicationUrl );

                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### URL is {0}. [{1}] #####", Proxy.Url, Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### downloadUrl is {0}. [{1}] #####", downloadUrl, Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### slic is {0}. [{1}] #####", license, Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### StartOnInstall is {0}. [{1}] #####", StartOnInstall.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### authcredentials is {0}. [{1}] #####", string.IsNullOrEmpty(authcredentials) ? string.Empty : "********", Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### InstallApplication Start. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());

                            // A SoapException raised here skips the result and licence handling
                            // below and goes to the outer SOAP handler, where soapFaultError
                            // chooses the result and Execute returns true.
                            bool result = Proxy.InstallApplication(downloadUrl, license, StartOnInstall, authcredentials);

                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "##### InstallApplication End. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "##### InstallApplication Result={0}. [{1}] #####", result.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());

                            // The install call's return value decides the result only for a
                            // non-System application started on install. A System application, or an
                            // install with StartOnInstall false, counts as Success whatever the
                            // call returns. A false return otherwise gives ApplicationStateFault.
                            if (((task.ApplicationType == ApplicationCategory.System) || (StartOnInstall == false)) || (result == true))
                            {
                                ExecTarget.Result = ApplicationResultType.Success;
                            }
                            else
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Application Reboot Error.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                                // For example, a Normal application with StartOnInstall true and a
                                // false return ends here, while the same false return with
                                // StartOnInstall false gives Success.
                                ExecTarget.Result = ApplicationResultType.ApplicationStateFault;
                            }

                            // A licence is recorded as used both on success and on
                            // ApplicationStateFault, because in both cases the device was sent the
                            // install request with this licence. A LicUniqueId of zero or below
                            // means no licence is tied to the task, so nothing is recorded.
                            if ((task.LicUniqueId > 0) && ((ExecTarget.Result == ApplicationResultType.Success) || (ExecTarget.Result == ApplicationResultType.ApplicationStateFault)))
                            {
                                // SetLicUsedInfo takes a list keyed by the device serial number
                                // from the constructor, so the single licence ID is wrapped in a
                                // one-item list.
                                var licList = new List<long>();
                                licList.Add(task.LicUniqueId);

                                applicationLicenseDataAccess.SetLicUsedInfo(mSerialNo, licList);
                            }

                            // true is returned even for ApplicationStateFault, so callers must
                            // read ExecTarget.Result to learn whether the install worked.
                            ret = true;
                        }
                        else
                        {
                            // ret is not set on this branch, so a task cancelled before the
                            // install makes Execute return false.
                            ExecTarget.Result = ApplicationResultType.Timeout;
                        }
                        #endregion
                    }
                    else
                    {
                        // 元となるアプリが無くなった場合

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "Application ( or License ) has already been deleted.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        // The result left by the checks above, ApplicationNotInstalled, is kept
                        // and the task counts as handled.
                        ret = true;
                    }
                }
                else
                {
                    // Nothing is sent to the device on this branch.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOG_TRACE, "Application has already been deleted.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    ret = true;
                }

            }
            catch (SoapException soapEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(soapEx) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // A SOAP fault from the install, or from anything outside the stop's own handler,
                // is mapped through soapFaultError with Others as the fallback. Execute
                // still returns true.
                ExecTarget.Result = soapFaultError(soapEx.Message, ApplicationResultType.Others);
                ret = true;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // The return value here comes entirely from stepError. This includes the password
                // and proxy exceptions thrown above, and any exception from the lookups or the
                // licence update.
                ret = stepError(ex);
            }
            finally
            {
                // The exit trace runs in finally, so it is written on every path, including the
                // exception paths.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return ret;
        }
        #endregion

        #region ステータスマッチング
        /// <summary>
        /// 実行結果組立メソッド
        /// </summary>
        /// <param name="i_Dslmlxml">機器情報</param>
        /// <remarks></remarks>
        public override void statusMatching(DeviceType i_Dslmlxml)
        {
            try
            {
                // Nothing happens when ExecTarget is null. Results other than Success or
                // Executing, such as Timeout, ApplicationNotInstalled or a fault, are left exactly
                // as Execute set them.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                if (ExecTarget != null)
                {
                    if ((ExecTarget.Result == ApplicationResultType.Success) || (ExecTarget.Result == ApplicationResultType.Executing))
                    {
                        TaskLogApplication taskApp = (TaskLogApplication)ExecTarget;
                        // appDevInfo may be null, and every branch below tests it before reading
                        // id, version or status.
                        ApplicationDeviceInfoType appDevInfo = getAppInfo(taskApp.ApplicationId, i_Dslmlxml);


                        // Under v30, only a matching entry changes the result. A missing entry, an
                        // entry with no id, or an entry with another version leaves Success or
                        // Executing as it was.
                        if (DISVersion(i_Dslmlxml.version) == DIS_Version.v30)
                        {
                            if ((appDevInfo != null) && !(appDevInfo.id == null) && appDevInfo.id.Length > 0)
                            {
                                // The version test ignores case, so a task version "1.0a" matches
                                // a device version "1.0A". A null device version never matches.
                                if ((appDevInfo.version != null)
                                    && string.Compare(taskApp.ApplicationVersion, appDevInfo.version, true) == 0)
                                {
                                    setExecResult(StartOnInstall, i_Dslmlxml.version, appDevInfo);
                                }
                            }
                        }
                        else
                        {
                            // Versions other than v30 give three outcomes. A matching entry goes
                            // to setExecResult, an entry that does not match gives Others, and no
                            // entry at all gives Executing.
                            if ((appDevInfo != null) && !(appDevInfo.id == null) && appDevInfo.id.Length > 0)
                            {
                                if ((appDevInfo.version != null)
                                    && string.Compare(taskApp.ApplicationVersion, appDevInfo.version, true) == 0)
                                {
                                    setExecResult(StartOnInstall, i_Dslmlxml.version, appDevInfo);
                                }
                                else
                                {
                                    // For versions other than v30, a device entry with another
                                    // version, or an entry with no id, is a Others.
                                    ExecTarget.Result = ApplicationResultType.Others;
                                }
                            }
                            else if (appDevInfo != null)
                            {
                                ExecTarget.Result = ApplicationResultType.Others;
                            }
                            else
                            {
                                // This can turn a Success recorded by Execute back into Executing.
                                // For example, if the device list does not yet contain the
                                // application, a Success from Execute becomes Executing here.
                                ExecTarget.Result = ApplicationResultType.Executing;
                            }
                        }
                    } // 条件：処理結果の確認
                }
            }
            catch (SrvcException)
            {
                // SrvcException is rethrown unchanged, so it is not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Other exceptions are wrapped with the statusMatching API code, and the original
                // exception is kept as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallApplication.statusMatching, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// 実行結果の設定を行う
        /// </summary>
        /// <param name="i_startOnInstall">StartOnInstall指定</param>
        /// <param name="i_version">版数</param>
        /// <param name="i_appDevInfo">アプリケーション情報</param>
        /// <remarks></remarks>
        private void setExecResult(bool i_startOnInstall, string i_version, ApplicationDeviceInfoType i_appDevInfo)
        {
            // isMatch records whether the first status switch recognised the status. Only under
            // v20 does an unmatched status replace the result. Under other versions, an unmatched
            // status leaves the Success or Executing that statusMatching already had.
            bool isMatch = true;
            if (i_startOnInstall)
            {
                // The table depends on the start flag and on whether the application type is
                // Normal, giving four branches with different status lists.
                if (i_appDevInfo.appType == MEAPApplicationCategoryType.Normal)
                {
                    switch (i_appDevInfo.status)
                    {
                        // Stop and Unconfirmed both count as Success in this branch.
                        case ApplicationStatusType.Stop:
                        case ApplicationStatusType.Unconfirmed:
                            ExecTarget.Result = ApplicationResultType.Success;
                            break;
                        // NoLicense keeps the task Executing rather than settling it, and this
                        // happens in the Normal branches only.
                        case ApplicationStatusType.NoLicense:
                            ExecTarget.Result = ApplicationResultType.Executing;
                            break;
                        default:
                            isMatch = false;
                            break;
                    }
                    // Only v20 turns an unmatched status into a final result. Undefined,
                    // Unsupport, NoResponse or NotCertified give ApplicationStateFault. Anything
                    // else, MaxApp included, gives Others.
                    if (DISVersion(i_version) == DIS_Version.v20 && isMatch == false)
                    {
                        // For example, a Normal application under v20 with status NoResponse fails
                        // the first switch and ends as ApplicationStateFault. Under another
                        // version the same status would leave the result unchanged.
                        switch (i_appDevInfo.status)
                        {
                            case ApplicationStatusType.Undefined:
                            case ApplicationStatusType.Unsupport:
                            case ApplicationStatusType.NoResponse:
                            case ApplicationStatusType.NotCertified:
                                ExecTarget.Result = ApplicationResultType.ApplicationStateFault;
                                break;
                            case ApplicationStatusType.MaxApp:
                            default:
                                ExecTarget.Result = ApplicationResultType.Others;
                                break;
                        }
                        return;
                    }
                }
                else
                {
                    // For a non-Normal type, NoLicense is not matched here. Under v20 it therefore
                    // ends as Others instead of Executing.
                    switch (i_appDevInfo.status)
                    {
                        case ApplicationStatusType.Stop:
                        case ApplicationStatusType.Unconfirmed:
                            ExecTarget.Result = ApplicationResultType.Success;
                            break;
                        default:
                            isMatch = false;
                            break;
                    }
                    if (DISVersion(i_version) == DIS_Version.v20 && isMatch == false)
                    {
                        switch (i_appDevInfo.status)
                        {
                            // NotCertified is absent from this list, so under v20 a non-Normal
                            // application with that status gets Others, whereas a Normal one gets
                            // ApplicationStateFault.
                            case ApplicationStatusType.Undefined:
                            case ApplicationStatusType.Unsupport:
                            case ApplicationStatusType.NoResponse:
                                ExecTarget.Result = ApplicationResultType.ApplicationStateFault;
                                break;
                            // These cases repeat statuses the first switch already matched, so
                            // under v20 they are reached only through the default path. Verifing,
                            // NoLicense and MaxApp end as Others.
                            case ApplicationStatusType.Stop:
                            case ApplicationStatusType.Unconfirmed:
                            case ApplicationStatusType.Verifing:
                            case ApplicationStatusType.NoLicense:
                            case ApplicationStatusType.MaxApp:
                            default:
                                ExecTarget.Result = ApplicationResultType.Others;
                                break;
                        }
                        return;
                    }
                }
            }
            else
            {
                // Without start-on-install, Undefined also counts as Success, unlike in the
                // start-on-install branches above.
                if (i_appDevInfo.appType == MEAPApplicationCategoryType.Normal)
                {
                    switch (i_appDevInfo.status)
                    {
                        case ApplicationStatusType.Undefined:
                        case ApplicationStatusType.Stop:
                        case ApplicationStatusType.Unconfirmed:
                            ExecTarget.Result = ApplicationResultType.Success;
                            break;
                        case ApplicationStatusType.NoLicense:
                            ExecTarget.Result = ApplicationResultType.Executing;
                            break;
                        default:
                            isMatch = false;
                            break;
                    }
                    // Under v20, any status not matched above becomes Others. Under other
                    // versions the earlier result is kept.
                    if (DISVersion(i_version) == DIS_Version.v20 && isMatch == false)
                    {
                        ExecTarget.Result = ApplicationResultType.Others;
                        return;
                    }
                }
                else
                {
                    // Undefined, Stop and Unconfirmed give Success. Unsupport is listed beside
                    // default, so it is treated as unmatched like any other status.
                    switch (i_appDevInfo.status)
                    {
                        case ApplicationStatusType.Undefined:
                        case ApplicationStatusType.Stop:
                        case ApplicationStatusType.Unconfirmed:
                            ExecTarget.Result = ApplicationResultType.Success;
                            break;
                        case ApplicationStatusType.Unsupport:
                        default:
                            isMatch = false;
                            break;
                    }
                    if (DISVersion(i_version) == DIS_Version.v20 && isMatch == false)
                    {
                        // No Executing outcome exists in this last branch, so under v20 every
                        // unmatched status, NoLicense included, becomes Others.
                        ExecTarget.Result = ApplicationResultType.Others;
                    }
                }
            }
        }
        #endregion
    }
}
