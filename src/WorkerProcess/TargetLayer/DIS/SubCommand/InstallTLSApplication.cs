using System;
using System.Collections.Generic;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using InstallTLSApplicationApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.InstallTLSApplication;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
    /// One install step for one device. Execute sends the stop and install calls, and
    /// statusMatching later checks the result against the device-reported list.
    /// </summary>
    internal class InstallTLSApplication : DISSubCommandBase
    {
        /// <summary>
        /// Execute rejects null but not this empty default.
        /// </summary>
        private string mPassword = string.Empty;
        /// <summary>
        /// Serial number under which licence use is recorded after an install.
        /// </summary>
        private string mSerialNo = string.Empty;
        /// <summary>
        /// Constractor
        /// </summary>
        /// <param name="i_order"></param>
        /// <param name="i_appUniqueID"></param>
        /// <param name="i_licenseUniqueID"></param>
        /// <param name="i_startOnInstall"></param>
        /// <param name="i_password"></param>
        /// <param name="i_proxy"></param>
        /// <param name="i_devID"></param>
        /// <param name="i_serialNo"></param>
        public InstallTLSApplication(int i_order, long i_appUniqueID, long i_licenseUniqueID, bool i_startOnInstall, string i_password, DSLWebService i_proxy, long i_devID, string i_serialNo)
            : base(i_order, i_proxy, i_devID)
        {
            try
            {
                SrvcTrace.TraceStart(typeof(InstallTLSApplication), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                this.StartOnInstall = i_startOnInstall;
                this.mPassword = i_password;
                this.mSerialNo = i_serialNo;
                // The task log entry tracks the app and licence ids; its Result is read and
                // overwritten by Execute and statusMatching.
                this.ExecTarget = this.InitResult(TaskType.InstallApp, i_appUniqueID, string.Empty, i_licenseUniqueID, false, false);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(DeviceApplicationManagement.Common.Definition.ModuleErrId.DeviceTarget, InstallTLSApplicationApiCode.Constract, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            // Returns true when the step is finished, including cancelled, missing app or licence,
            // and SOAP faults. It returns false for Status Terminate, or whatever stepError decides. The
            // outcome is carried in ExecTarget.Result.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            bool ret = false;
            bool status = true;

            try
            {
                // A target already marked Terminate makes no device call and still counts as
                // done.
                if (this.ExecTarget.Result != ApplicationResultType.Terminate)
                {
                    // The cast assumes ExecTarget was created as a TaskLogApplication; otherwise
                    // the InvalidCastException goes to the general catch.
                    TaskLogApplication task = (TaskLogApplication)this.ExecTarget;

                    // Only null is rejected; an empty password is passed on to GetCredentials.
                    if (this.mPassword == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "InstallTLSApplication Error Password is Null" + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcNoAuthDataException(DeviceApplicationManagement.Common.Definition.ModuleErrId.DeviceTarget, InstallTLSApplicationApiCode.Execute, "Password is Null.", null);
                    }

                    // Check if the proxy arg is set or not.
                    if (this.Proxy == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR,
                            SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "proxy Error." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcEmptyDataException(DeviceApplicationManagement.Common.Definition.ModuleErrId.DeviceTarget, InstallTLSApplicationApiCode.Execute, "proxy Error.", null);
                    }

                    ApplicationLicense license = new ApplicationLicense();
                    Application app = license.GetApplication(task.AppUniqueId);
                    if (app == null)
                    {
                        this.ExecTarget.Result = ApplicationResultType.Terminate;
                        status = false;
                    }
                    string slic = null;
                    // The && short-circuit matters: app is null whenever status is false here.
                    // When no licence is required, slic stays null and is sent to the device as
                    // null.
                    if (status && app.LicenseReqd)
                    {
                        slic = new DeviceApplicationManagement.FileAccess.License().ExportString(task.LicUniqueId, false);
                        // REQ-026-006
                        if (slic == null)
                        {
                            this.ExecTarget.Result = ApplicationResultType.NoAppLic;
                            status = false;
                        }
                    }

                    if (status)
                    {
                        string authcredentials = string.Empty;

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### ApplicationType is {0}. [{1}] #####", task.ApplicationType.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                        // System apps are installed without being stopped first.
                        if (task.ApplicationType != ApplicationCategory.System)
                        {
                            // With Status Terminate neither stop nor install is sent. The install block
                            // below sees the same value, sets Network again and leaves ret
                            // false.
                            if (this.Status != (uint)ItemBase.StatusKind.Terminate)
                            {
                                #region CreateCredntial Example
                                authcredentials = GetCredentials(this.mPassword, this.Proxy);
                                #endregion

                                // Only a SoapException from StopApp is swallowed, so a failed stop
                                // still goes on to install. Any other exception skips the install
                                // and reaches the outer catch.
                                try // REQ-026-002
                                {
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### URL is {0}. [{1}] #####", this.Proxy.Url, Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### TargetApplicationId is {0}. [{1}] #####", task.ApplicationId, Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### TargetApplicationName is {0}. [{1}] #####", task.ApplicationName, Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### TargetApplicationVersion is {0}. [{1}] #####", task.ApplicationVersion, Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### authcredentials is {0}. [{1}] #####", "********", Thread.CurrentThread.ManagedThreadId.ToString());
                                    // Stop  Application
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### StopApp Start. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                                    // The returned state is only logged; it does not affect the
                                    // install.
                                    ApplicationStatusType stopStatus = this.Proxy.StopApp(task.ApplicationId, authcredentials);
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### StopApp End. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "##### StopApp Result={0}. [{1}] #####", stopStatus.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                                } // REQ-026-002
                                catch (SoapException x) // REQ-026-002
                                {
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "##### StopApp Error. {0} [{1}] #####", x.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Stop Application Error...Continue to Install Application." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                                } // REQ-026-002
                            }
                            else
                            {
                                // The install block below also skips on Status Terminate.
                                this.ExecTarget.Result = ApplicationResultType.Network;//Execute失敗とする
                            }
                        }
                        // Install Application
                        if (this.Status != (uint)ItemBase.StatusKind.Terminate)
                        {
                            #region Install Application
                            // Credentials are built again here because System apps skip the
                            // stop block, and authcredentials would otherwise still be empty.
                            authcredentials = GetCredentials(this.mPassword, this.Proxy);
                            string downloadUrl = GetFileTlsDownloadURL(app.ApplicationUrl);

                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### URL is {0}. [{1}] #####", this.Proxy.Url, Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### downloadUrl is {0}. [{1}] #####", downloadUrl, Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### slic is {0}. [{1}] #####", slic, Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### StartOnInstall is {0}. [{1}] #####", this.StartOnInstall.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### authcredentials is {0}. [{1}] #####", "********", Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### InstallApplication Start. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                            bool result = this.Proxy.InstallApplication(downloadUrl, slic, this.StartOnInstall, authcredentials);
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "##### InstallApplication End. [{0}] #####", Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "##### InstallApplication Result={0}. [{1}] #####", result.ToString(), Thread.CurrentThread.ManagedThreadId.ToString());

                            // Success when the app is MANAGEMENT, or start-on-install is off, or
                            // the device returned true; the device's bool only decides when a
                            // non-management app is to be started. Example: non-management,
                            // StartOnInstall true, result false gives RebootApplication; the same
                            // with StartOnInstall false gives Success.
                            if ((task.ApplicationType == ApplicationCategory.System || !this.StartOnInstall) | result)
                            {
                                this.ExecTarget.Result = ApplicationResultType.Success;
                            }
                            else
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Application Reboot Error." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                                this.ExecTarget.Result = ApplicationResultType.RebootApplication;
                            }
                            #endregion
                            #region SetLicUsedInfo Start
                            if (task.LicUniqueId > 0)
                            {
                                // Result was set to one of these two values just above, so at this
                                // point only LicUniqueId > 0 decides whether licence use is
                                // recorded. A licence is counted as used even on RebootApplication.
                                if (this.ExecTarget.Result == ApplicationResultType.Success || this.ExecTarget.Result == ApplicationResultType.RebootApplication)
                                {
                                    List<long> inputList = new List<long>();
                                    inputList.Add(task.LicUniqueId);
                                    license.SetLicUsedInfo(this.mSerialNo, inputList);
                                }
                            }
                            #endregion SetLicUsedInfo End
                            // ret is true even for RebootApplication; the failure is reported
                            // through Result.
                            ret = true;
                        }
                        else
                        {
                            // ret stays false here, unlike the other result paths.
                            this.ExecTarget.Result = ApplicationResultType.Network;
                        }
                    }
                    else
                    {
                        // target application is already deleted
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "Application ( or License ) has already been deleted." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        // A missing app or licence is a finished step; Result already holds
                        // Terminate or NoAppLic.
                        ret = true;
                    }
                }
                else
                {
                    // target application is already deleted
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_ARG, "Application has already been deleted." + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    ret = true;
                }
            }
            // REQ-026-001, 006, 013
            catch (SoapException soapE)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(soapE) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                this.ExecTarget.Result = soapFaultError(soapE.Message, ApplicationResultType.Others);
                // Only an HTTP error asks the caller to retry over plain HTTP.
                if (this.ExecTarget.Result == ApplicationResultType.Network)
                    this.TryHTTPConnection = true;
                ret = true;
            }
            catch (Exception e)
            {
                // Null password, null proxy and a failed cast all end here, and stepError alone
                // decides the return value.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                ret = this.stepError(e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return ret;
        }


        /// <summary>
        /// To compare when status is 0(Complete)
        /// </summary>
        /// <param name="i_Dslmlxml"></param>
        public override void statusMatching(DeviceType i_Dslmlxml)
        {
            // Only Success and SuccessNecessaryToReboot are checked against the device list; every
            // other result is kept. A null ExecTarget does nothing.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                if (this.ExecTarget != null)
                {
                    if (this.ExecTarget.Result == ApplicationResultType.Success || this.ExecTarget.Result == ApplicationResultType.SuccessNecessaryToReboot)
                    {
                        TaskLogApplication task = (TaskLogApplication)this.ExecTarget;

                        ApplicationDeviceInfoType app = this.getAppInfo(task.ApplicationId, i_Dslmlxml);
                        if (DISVersion(i_Dslmlxml.version) == DISSubCommandBase.DIS_Version.v30)
                        {
                            // For DIS v30 a missing or mismatched entry leaves Result unchanged.
                            // The version check ignores case, so "1.0.A" matches "1.0.a".
                            if (app != null && app.id != null && app.id.Length > 0 && app.version != null  && String.Compare(task.ApplicationVersion, app.version, true) == 0)
                            {
                                this.setExecResult(this.StartOnInstall, i_Dslmlxml.version, app);
                            }
                        }
                        else
                        {
                            // For other DIS versions a missing entry is still success but flagged
                            // Success, while a present entry with an empty id or
                            // another version is Others.
                            if (app != null)
                            {
                                if (app.id != null && app.id.Length > 0 && app.version != null && String.Compare(task.ApplicationVersion, app.version, true) == 0)
                                {
                                    this.setExecResult(this.StartOnInstall, i_Dslmlxml.version, app);
                                }
                                else
                                {
                                    this.ExecTarget.Result = ApplicationResultType.Others;
                                }
                            }
                            else
                            {
                                this.ExecTarget.Result = ApplicationResultType.Success;
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(DeviceApplicationManagement.Common.Definition.ModuleErrId.DeviceTarget, InstallTLSApplicationApiCode.statusMatching, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// result set
        /// </summary>
        /// <param name="i_startOnInstall"></param>
        /// <param name="i_version"></param>
        /// <param name="i_appDevInfo"></param>
        private void setExecResult(bool i_startOnInstall, string i_version, DeviceApplicationManagement.DataAccess.XML.ApplicationDeviceInfoType i_appDevInfo)
        {
            //Boolean for error flag
            bool StilError = true;

            // StilError is left true when the reported status matched one of the cases and set
            // false when it fell to default. Only DIS v20 then maps an unmatched status to a final
            // error. Other versions leave Result as it was on entry, which statusMatching limits
            // to Success or SuccessNecessaryToReboot.
            if (i_startOnInstall)
            {
                // With start requested, WaitingStop means the device needs a reboot before the app
                // runs.
                if (i_appDevInfo.appType == MEAPApplicationCategoryType.System)	// OP3.5 SPでStart ON Installは起動状態
                {
                    switch (i_appDevInfo.status)
                    {
                        case ApplicationStatusType.Running:               //applicaton state is Running
                        case ApplicationStatusType.WaitingStart:                 //applicaton state is WaitingStart
                            this.ExecTarget.Result = ApplicationResultType.Success;
                            break;

                        case ApplicationStatusType.WaitingStop: //application state is WaitingStop
                            this.ExecTarget.Result = ApplicationResultType.SuccessNecessaryToReboot;
                            break;

                        default:                                           //other state
                            StilError = false;	//not error status
                            break;
                    }
                    //status value and version is right but not in success
                    if (DISVersion(i_version) == DISSubCommandBase.DIS_Version.v20 && !StilError)
                    {
                        switch (i_appDevInfo.status)
                        {
                            // Aborted counts as a reboot error only for System apps; for
                            // other types it falls to Others.
                            case ApplicationStatusType.Installed:  	//applicaton state is Installed
                            case ApplicationStatusType.Registered:  					//applicaton state is Registered
                            case ApplicationStatusType.Unregistered:                 //applicaton state is Unregistered
                            case ApplicationStatusType.Aborted:                          //applicaton state is Aborted
                                this.ExecTarget.Result = ApplicationResultType.RebootApplication;
                                break;
                            case ApplicationStatusType.InstallFailure:                  //applicaton state is InstallFailure
                            default:                                           //other state
                                this.ExecTarget.Result = ApplicationResultType.Others;
                                break;
                        }
                    }

                }
                else//other type
                {
                    switch (i_appDevInfo.status)
                    {
                        case ApplicationStatusType.Running:   			//applicaton state is Running
                        case ApplicationStatusType.WaitingStart:   		//applicaton state is WaitingStart
                            this.ExecTarget.Result = ApplicationResultType.Success;
                            break;
                        default:                                           //other state
                            StilError = false;	//not error status
                            break;
                    }
                    //status value and version is right but not in success
                    if (DISVersion(i_version) == DISSubCommandBase.DIS_Version.v20 && !StilError)
                    {
                        // Other app types have no SuccessNecessaryToReboot case, so WaitingStop reaches
                        // this switch and becomes Others on v20.
                        switch (i_appDevInfo.status)
                        {
                            case ApplicationStatusType.Installed:          //applicaton state is Installed
                            case ApplicationStatusType.Registered:          //applicaton state is Registered
                            case ApplicationStatusType.Unregistered:          //applicaton state is Unregistered
                                this.ExecTarget.Result = ApplicationResultType.RebootApplication;
                                break;
                            default:                                           //other state
                                this.ExecTarget.Result = ApplicationResultType.Others;
                                break;
                        }
                    }
                }
            }
            else//other type
            {
                if (i_appDevInfo.appType == MEAPApplicationCategoryType.System)	// OP3.5 SPでStart OFF Installは起動状態 or 起動待ち状態
                {
                    // Without start-on-install, Installed is also success, since the app need not
                    // be running.
                    switch (i_appDevInfo.status)
                    {
                        case ApplicationStatusType.Running:   			//applicaton state is Running
                        case ApplicationStatusType.Installed:   //applicaton state is Installed
                        case ApplicationStatusType.WaitingStart:       //applicaton state is WaitingStart
                            this.ExecTarget.Result = ApplicationResultType.Success;
                            break;

                        case ApplicationStatusType.WaitingStop: //application state is WaitingStop
                            this.ExecTarget.Result = ApplicationResultType.SuccessNecessaryToReboot;
                            break;

                        default:                                           //other state
                            StilError = false;	//not error status
                            break;
                    }
                    //status value and version is right but not in success
                    if (DISVersion(i_version) == DISSubCommandBase.DIS_Version.v20 && !StilError)
                    {
                            this.ExecTarget.Result = ApplicationResultType.Others;
                    }
                }
                else//other type
                {
                    switch (i_appDevInfo.status)
                    {
                        case ApplicationStatusType.Running:   			//applicaton state is Running
                        case ApplicationStatusType.Installed:   //applicaton state is Installed
                        case ApplicationStatusType.WaitingStart:       //applicaton state is WaitingStart
                            this.ExecTarget.Result = ApplicationResultType.Success;
                            break;

                        default:                                           //other state
                            StilError = false;	//not error status
                            break;
                    }
                    // status value and version is right but not in success
                    if (DISVersion(i_version) == DISSubCommandBase.DIS_Version.v20 && !StilError)
                    {
                            this.ExecTarget.Result = ApplicationResultType.Others;
                    }
                }
            }
        }

              
    }
}
