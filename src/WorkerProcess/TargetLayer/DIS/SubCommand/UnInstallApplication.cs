/*
 * Runs the uninstall sub-command for one application on one device through the DSLWebService
 * proxy, then checks that result against a later device information report. The constructor stores
 * the password and builds ExecTarget for TaskType.UninstallApp. Execute stops the application
 * (except System applications), calls UninstallApplication, imports any license text the device
 * returns, saves it, writes a system log entry and sets ExecTarget.Result. statusMatching only
 * revisits results that are already Success, so it is meant to run after Execute has finished.
 * Both methods share ExecTarget, Status and Proxy from DISSubCommandBase, plus the stored
 * password.
 */
using System;
using System.Threading;
using System.Web.Services.Protocols;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Framework.SystemLog.Bll;
using Selnevel.ManagementConsole.Framework.SystemLog.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
    /// DIS7000 UninstallApp サブコマンド クラス
    /// </summary>
    internal class UnInstallApplication : DISSubCommandBase
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor. Execute only rejects null, so an empty string still reaches
        /// GetCredentials.
        /// </summary>
        private string mPassword = string.Empty;

        /// <summary>
        /// Passed as the operating user to License.Import for every uninstall that returns license
        /// text.
        /// </summary>
        private static readonly long USERID_ADMINISTRATOR = 1;

        #endregion

        #region Method

        #region public

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_order">実行順</param>
        /// <param name="i_appUniqueID">アプリケーションユニークID</param>
        /// <param name="i_password">パスワード</param>
        /// <param name="i_proxy">Proxy情報</param>
        /// <param name="i_devID">デバイスID</param>
        public UnInstallApplication(int i_order, long i_appUniqueID, string i_password, DSLWebService i_proxy, long i_devID)
            : base(i_order, i_proxy, i_devID)
        {
            // A SrvcException is rethrown unchanged. Any other failure is wrapped in
            // SrvcGeneralException with the Constract API code, so callers only ever see Srvc
            // exception types from construction.
            try
            {
                // Tracing is started against the worker-process info XML path before the first
                // WriteLine in this object.
                SrvcTrace.TraceStart(typeof(UnInstallApplication), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                mPassword = i_password;
                // Execute later casts ExecTarget to TaskLogApplication, so the object InitResult
                // returns must be of that type or the cast throws.
                ExecTarget = InitResult(TaskType.UninstallApp, i_appUniqueID, string.Empty, (long)0, false, false);
            }
            catch (SrvcException) { throw; }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.UnInstallApplication.Constract, ex.Message, ex);
            }
            finally
            {
                // Runs in finally, so the exit trace is written even when construction throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// 実行部分
        /// </summary>
        /// <returns>true：実行完了</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            // Ends up true when the uninstall call completed (whatever the license outcome), when
            // the app is already uninstalled, or on a SOAP fault. It stays false when Status is
            // Terminate. Otherwise stepError decides it.
            bool bRet = false;

            try
            {
                // A result of AlreadyUninstall skips every device call and still reports
                // completion. The else branch below handles that case.
                if (ExecTarget.Result != ApplicationResultType.AlreadyUninstall)//CC240対応
                {
                    TaskLogApplication app = (TaskLogApplication)ExecTarget;

                    // The exception thrown here is not a SoapException, so it lands in the outer
                    // catch (Exception) and is passed to stepError instead of leaving Execute.
                    if (mPassword == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "UnInstallApplication Error IPAddress is Null." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcNoAuthDataException(ModuleErrId.DeviceTarget, ApiCode.UnInstallApplication.Execute, "Password is Null.", null);
                    }

                    // Like the password check, this exception goes to stepError. Checking Proxy
                    // first keeps Proxy.Url and the proxy calls below from dereferencing null.
                    if (Proxy == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "proxy Error." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcEmptyDataException(ModuleErrId.DeviceTarget, ApiCode.UnInstallApplication.Execute, "proxy Error.", null);
                    }

                    // Starts empty and is filled by GetCredentials in whichever branch makes a
                    // device call.
                    String authcredentials = String.Empty;

                    // trace
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### ApplicationType is {0}. [{1}] #####", app.ApplicationType.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### TargetApplicationId is {0}. [{1}] #####", app.ApplicationId, Thread.CurrentThread.ManagedThreadId.ToString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### TargetApplicationName is {0}. [{1}] #####", app.ApplicationName, Thread.CurrentThread.ManagedThreadId.ToString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### TargetApplicationVersion is {0}. [{1}] #####", app.ApplicationVersion, Thread.CurrentThread.ManagedThreadId.ToString());

                    // System applications skip the stop step and go straight to uninstall. Every
                    // other type is stopped first.
                    if (app.ApplicationType != ApplicationCategory.System)
                    {
                        // When Status is Terminate, no device call is made and the result becomes
                        // UninstallApplication. Execution still falls through to the second Status check,
                        // which also finds Terminate, so bRet stays false.
                        if (Status != (uint)ItemBase.StatusKind.Terminate)
                        {
                            // Credentials are built from the stored password and the proxy right
                            // before StopApp.
                            authcredentials = GetCredentials(mPassword, Proxy);

                            // ##### debug #####
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### URL is {0}. [{1}] #####", Proxy.Url, Thread.CurrentThread.ManagedThreadId.ToString());
                            // Only a fixed mask is traced, so the credential string never reaches
                            // the trace output.
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### authcredentials is {0}. [{1}] #####", "********", Thread.CurrentThread.ManagedThreadId.ToString());

                            // Only SoapException from StopApp is caught here, so a failed stop
                            // still continues to uninstall. Any other exception type escapes to
                            // the outer handlers and skips the uninstall.
                            try
                            {
                                // ##### debug #####
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### StopApp Start. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());

                                // The returned status is only written to the trace. It does not
                                // affect the result or whether uninstall proceeds.
                                ApplicationStatusType bret = Proxy.StopApp(app.ApplicationId, authcredentials);

                                // ##### debug #####
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### StopApp End. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "##### StopApp Result={0}. [{1}] #####", bret.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                            }
                            catch (SoapException ex)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "##### StopApp Error. {0} [{1}] #####", ex.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Stop Application Error...Continue to UnInstall Application." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                            }
                        }
                        else
                        {
                            ExecTarget.Result = ApplicationResultType.UninstallApplication;
                        }
                    }

                    // Credentials are fetched again here instead of reusing the ones from the stop
                    // step, because System applications never set them. This keeps
                    // authcredentials from being empty when it is sent.
                    if (Status != (uint)ItemBase.StatusKind.Terminate)
                    {
                        authcredentials = GetCredentials(mPassword, Proxy);

                        // ##### debug #####
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### URL is {0}. [{1}] #####", Proxy.Url, Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### authcredentials is {0}. [{1}] #####", "********", Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### UninstallApplication Start. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());

                        // The returned string is treated as license text. Null or empty takes the
                        // no-license branch, and anything else is handed to License.Import. A
                        // SoapException here is not caught locally; it goes to the outer SOAP
                        // handler.
                        String ret = Proxy.UninstallApplication(app.ApplicationId, authcredentials);

                        // ##### debug #####
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "##### UninstallApplication End. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "##### UninstallApplication Result={0}. [{1}] #####", ret, Thread.CurrentThread.ManagedThreadId.ToString());

                        // Must be definitely assigned because it is passed by ref. The Success
                        // value is only what remains if Import does not overwrite it.
                        ImportResult importRet = ImportResult.Success;
                        // Created outside the branch because both paths use it: SetLicense when
                        // license text came back, GetApplication when it did not.
                        DataAccess.BLL.ApplicationLicense licenseDao = new DataAccess.BLL.ApplicationLicense();
                        if (!string.IsNullOrEmpty(ret))
                        {
                            FileAccess.License licenseStore = new FileAccess.License();
                            // Filled by Import through the ref argument. The later log messages
                            // only ever look at its first element.
                            List<DataAccess.Model.ApplicationLicense> licenseList = new List<DataAccess.Model.ApplicationLicense>();

                            SystemLog log = new SystemLog();
                            SystemLogInformation.Priority prio = SystemLogInformation.Priority.Information;
                            String msg = string.Empty, msgID = string.Empty;
                            long opeUser = USERID_ADMINISTRATOR;

                            // Import parses the returned text and reports its outcome through
                            // importRet and licenseList. The branches below act only on that
                            // outcome.
                            licenseStore.Import(ret, 0, true, opeUser, ref licenseList, ref importRet);

                            // Four outcomes: Success saves the licenses and gives Success;
                            // AlreadyExisted logs at Error priority but still gives Success; Other
                            // gives LicenseFileSaveError; any other value gives UpdateLicense.
                            if (importRet == ImportResult.Success)
                            {
                                try
                                {
                                    //アーカイブ日時変更
                                    DateTime archiveDate = DateTime.Now;
                                    // The timestamp is read once before the loop, so every
                                    // imported license gets the same ArchiveDate.
                                    foreach (DataAccess.Model.ApplicationLicense license in licenseList)
                                    {
                                        license.ArchiveDate = archiveDate;
                                    }

                                    // Licenses are saved before Success is set. If SetLicense
                                    // throws, a warning is written to the system log and the
                                    // exception is rethrown to the outer handler, which leaves the
                                    // result to stepError.
                                    licenseDao.SetLicense(licenseList);

                                    //SystemLog
                                    if (licenseList.Count > 0 && licenseList[0] != null)
                                    {
                                        // Only the first license is named in the log entry, by its
                                        // LicenseName. The entry is skipped when the list is empty
                                        // or its first element is null.
                                        msg = string.Format(ResourceManager.Manager.GetL10nString("SystemLog_Add_UninstallLicense"), licenseList[0].LicenseName);
                                        msgID = "2706070";
                                        log.Add(ResourceManager.Manager.GetL10nString("PluginName"), msgID, prio, msg);
                                    }

                                    // Reached only after SetLicense and the log write both
                                    // succeed. A failure in either leaves the result for stepError
                                    // to set.
                                    ExecTarget.Result = ApplicationResultType.Success;
                                }
                                catch (Exception ex)
                                {
                                    //SystemLog
                                    if (licenseList.Count > 0 && licenseList[0] != null)
                                    {
                                        // The failure entry names the first device serial number
                                        // of the first license rather than the license name.
                                        msg = string.Format(ResourceManager.Manager.GetL10nString("SystemLog_AddFailed_UninstallLicense"), licenseList[0].DeviceSerialNoList[0]);
                                        msgID = "2706076";
                                        prio = SystemLogInformation.Priority.Warning;
                                        log.Add(ResourceManager.Manager.GetL10nString("PluginName"), msgID, prio, msg);
                                    }

                                    // The warning is already in the system log before the
                                    // exception reaches the outer catch (Exception) and stepError.
                                    throw ex;
                                }
                            }
                            else if (importRet == ImportResult.AlreadyExisted)
                            {
                                //SystemLog
                                if (licenseList.Count > 0 && licenseList[0] != null)
                                {
                                    // This outcome uses the expired-license message at Error
                                    // priority, yet the task result below is still Success.
                                    msg = string.Format(ResourceManager.Manager.GetL10nString("SystemLog_Expired_UninstallLicense"), licenseList[0].DeviceSerialNoList[0]);
                                    msgID = "2706084";
                                    prio = SystemLogInformation.Priority.Error;
                                    log.Add(ResourceManager.Manager.GetL10nString("PluginName"), msgID, prio, msg);
                                }

                                // A license that already existed does not block the uninstall from
                                // counting as successful.
                                ExecTarget.Result = ApplicationResultType.Success;
                            }
                            else if (importRet == ImportResult.Other)
                            {
                                if (licenseList != null && licenseList.Count > 0 && licenseList[0] != null)
                                {
                                    //SystemLog
                                    msg = string.Format(ResourceManager.Manager.GetL10nString("SystemLog_AddFailed_UninstallLicense"), licenseList[0].DeviceSerialNoList[0]);
                                    // Same message and Warning priority as a failed save, but this
                                    // outcome sets a different result below.
                                    msgID = "2706076";
                                    prio = SystemLogInformation.Priority.Warning;
                                    log.Add(ResourceManager.Manager.GetL10nString("PluginName"), msgID, prio, msg);
                                }

                                // bRet is still set to true further down, so this failure is
                                // reported only through ExecTarget.Result.
                                ExecTarget.Result = ApplicationResultType.LicenseFileSaveError;
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "License File Save Error.");
                            }
                            else
                            {
                                if (licenseList != null && licenseList.Count > 0 && licenseList[0] != null)
                                {
                                    //SystemLog
                                    msg = string.Format(ResourceManager.Manager.GetL10nString("SystemLog_AddFailed_UninstallLicense"), licenseList[0].DeviceSerialNoList[0]);
                                    // Any import outcome not matched above is logged the same way
                                    // as Other.
                                    msgID = "2706076";
                                    prio = SystemLogInformation.Priority.Warning;
                                    log.Add(ResourceManager.Manager.GetL10nString("PluginName"), msgID, prio, msg);
                                }

                                // Unrecognized import outcomes are reported as UpdateLicense
                                // rather than LicenseFileSaveError.
                                ExecTarget.Result = ApplicationResultType.UpdateLicense;
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "License Import Error.");
                            }
                        }
                        else
                        {
                            // If the device returned no license, only a Widget whose stored
                            // application record requires a license is marked as an import error.
                            // Every other type without returned license text is Success.
                            if (app.ApplicationType == ApplicationCategory.Normal)
                            {
                                // The stored record is looked up by AppUniqueId, not by the
                                // device-side ApplicationId. Any LicenseReqd value other than true
                                // leads to Success.
                                if (licenseDao.GetApplication(app.AppUniqueId).LicenseReqd == true)
                                {
                                    // This marks the case where license text was required but none
                                    // came back from the device.
                                    ExecTarget.Result = ApplicationResultType.UpdateLicense;
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "LicenseReqd Error." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                                }
                                else
                                {
                                    // A Normal application that needs no license counts as
                                    // successfully uninstalled.
                                    ExecTarget.Result = ApplicationResultType.Success;
                                }
                            }
                            else
                            {
                                // Other application types are Success here without any database
                                // lookup.
                                ExecTarget.Result = ApplicationResultType.Success;
                            }
                        }

                        // Set whatever the license outcome was. Callers must read
                        // ExecTarget.Result to tell Success from LicenseFileSaveError or
                        // UpdateLicense.
                        bRet = true;
                    }
                    else
                    {
                        // Task画面を見て分かるように施工部隊がだめと判断した
                        // CC047対応暫定処理
                        ExecTarget.Result = ApplicationResultType.UninstallApplication;
                    }
                }
                else
                {
                    // すでに削除されていることにする
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "Application has already been deleted." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    // An already-uninstalled application counts as a completed step without
                    // touching the device.
                    bRet = true;
                }
            }
            catch (SoapException ex)
            {
                // StopApp faults are caught inside, so the SoapException that reaches here comes
                // from the UninstallApplication call itself.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // soapFaultError chooses the result from the fault message, and
                // UninstallApplication is passed in alongside it. The step still counts as
                // executed.
                ExecTarget.Result = soapFaultError(ex.Message, ApplicationResultType.UninstallApplication);
                bRet = true;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // This also receives the null password and null proxy exceptions and the rethrown
                // license save failure. stepError decides both the return value and the result.
                bRet = stepError(ex);
            }
            finally
            {
                // Written in finally, so every exit path, including handled faults, is traced.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }

            // Only this single return exists, so every handled path flows through the finally
            // block first.
            return bRet;
        }

        #endregion

        #region protected

        /// <summary>
        /// 情報取得結果からデバイスのアプリケーションの状態を確認する
        /// </summary>
        /// <param name="i_Dslmlxml">情報取得結果</param>
        public override void statusMatching(DeviceType i_Dslmlxml)
        {
            // As in the constructor, a SrvcException passes through unchanged and anything else is
            // wrapped with the statusMatching API code.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // When ExecTarget was never built there is nothing to reconcile, and the method
                // does nothing.
                if (ExecTarget != null)
                {
                    // Only a Success result is rechecked. LicenseFileSaveError, UpdateLicense,
                    // UninstallApplication and AlreadyUninstall are kept as Execute or earlier
                    // steps left them.
                    if (ExecTarget.Result == ApplicationResultType.Success ||
                         ExecTarget.Result == ApplicationResultType.Success)
                    {
                        TaskLogApplication app = (TaskLogApplication)ExecTarget;

                        // getAppInfo finds this application's entry in the report by
                        // ApplicationId. A null here means the device did not list the
                        // application.
                        ApplicationDeviceInfoType devInfoApp = getAppInfo(app.ApplicationId, i_Dslmlxml);

                        //DIS3.0からのデバイス登録動作一番目の流れ
                        //デバイス登録時にUninstallを行うが、本当にインストールされているかがわからない
                        //(新規でインストールアプリをインストールしようとした時に古いデバイスステータスが残っている可能性)
                        //該当デバイスのアプリケーションの情報が取れないケースもありえる
                        //DIS2.0の流れと分けているのは、DIS2.0の場合は本当にインストールされていないケースがあるため
                        if (DISVersion(i_Dslmlxml.version) == DISSubCommandBase.DIS_Version.v30)
                        {
                            //デバイスのアプリケーション取得できた場合は、アプリケーションステータスを設定
                            if (devInfoApp != null)
                            {
                                // On 3.0, an application missing from the report leaves Success
                                // untouched. Only an entry that is present goes on to
                                // setExecResult.
                                setExecResult(i_Dslmlxml.version, devInfoApp);
                            }
                        }
                        else
                        {
                            // On versions other than 3.0, an application missing from the device
                            // report gets a dedicated matching error rather than Success.
                            if (devInfoApp == null)
                            {
                                ExecTarget.Result = ApplicationResultType.AlreadyUninstall;
                            }
                            else
                            {
                                // An entry that is present on a non-3.0 report is judged by
                                // setExecResult in the same way as on 3.0.
                                setExecResult(i_Dslmlxml.version, devInfoApp);
                            }
                        }
                    }
                }
            }
            catch (SrvcException) { throw; }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Wrapping keeps unexpected failures in the Srvc exception family expected by
                // callers of statusMatching.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.UnInstallApplication.statusMatching, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// Uninstall試行後にデバイスのライセンス情報のみを取出し
        /// タスク結果を設定する
        /// </summary>
        /// <param name="i_appDevInfo">デバイスアプリケーション情報</param>
        private void setExecResult(string i_version, ApplicationDeviceInfoType i_appDevInfo)
        {
            // An entry with a null or empty id counts as uninstalled, so the result is Success.
            if (i_appDevInfo.id == null || i_appDevInfo.id.Length == 0)
            {
                ExecTarget.Result = ApplicationResultType.Success;
            }
            else
            {
                // Only a 2.0 report that still lists a non-empty id downgrades the result to
                // UninstallApplication. For example, a 3.0 report listing the app with an id keeps
                // Success, while a 2.0 report with the same entry yields UninstallApplication.
                if (DISVersion(i_version) == DISSubCommandBase.DIS_Version.v20)
                {
                    ExecTarget.Result = ApplicationResultType.UninstallApplication;
                }
            }
        }

        #endregion

        #endregion
    }
}
