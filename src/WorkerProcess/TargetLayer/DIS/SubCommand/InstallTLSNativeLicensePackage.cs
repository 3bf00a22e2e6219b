/*
 * Installs a native license package on a device through a DIS web service proxy and maps the
 * outcome onto the task's execution result. The constructor stores the license pack ID and
 * password and creates ExecTarget as a NativeInstall task entry. Execute reads the package record,
 * gets credentials and a download URL, and calls InstallNativeOptionPackage, keeping the
 * per-application results in m_result. statusMatching runs afterwards against a device XML
 * description and, through setExecResult, weighs m_result against the package's device function
 * IDs, so Execute must run first for m_result to hold the install outcome.
 */
#region Using Directives

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
#endregion

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
	/// DIS InstallTLSNativeLicense クラスの概要の説明です
    /// </summary>
    internal class InstallTLSNativeLicensePackage : DISSubCommandBase
	{
        #region Variables

        /// <summary>
        /// Value of InstallResult.result that marks a failed application; Execute and setExecResult
        /// compare each returned entry against it.
        /// </summary>
        protected static readonly int InstallResult_Error = 1;

        /// <summary>
        /// Function ID that, when present in a package's ID list, makes setExecResult treat a run
        /// without install results as not successful.
        /// </summary>
        protected static readonly int DevFuncID_Unknown = -1;
        /// <summary>
        /// Key passed to GetLicensePackage in Execute; also given to InitResult as the package ID
        /// of the task entry.
        /// </summary>
        private long mLicensePackUniqueID;
        /// <summary>
        /// Stored as given by the constructor, so it may be null; Execute checks it before any
        /// service call.
        /// </summary>
        private string mPassword = string.Empty;

        /// <summary>
        /// Service response from Execute; left null when no call was made or when the response
        /// carried no results, and setExecResult chooses its checks on whether it is null.
        /// </summary>
        private InstallPackageResult m_result = null;

        #endregion

        #region Constructors

		/// <summary>
		/// DIS InstallLicense クラスのコンストラクタ
		/// </summary>
		/// <param name="i_proxy">プロキシ</param>
        public InstallTLSNativeLicensePackage(int i_order, string i_packageName, long i_licensePackUniqueID, string i_password, DSLWebService i_proxy, long i_devID)
            : base(i_order, i_proxy, i_devID)
		{
            try
            {
                SrvcTrace.TraceStart(typeof(InstallTLSNativeLicensePackage), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.debug_functionin, SrvcTrace.TraceInString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                this.mLicensePackUniqueID = i_licensePackUniqueID;
                this.mPassword = i_password;

                // ExecTarget is built here, before Execute runs, because the branches of Execute
                // and statusMatching write its Result.
                this.ExecTarget = InitResult(TaskType.NativeInstall, 0, i_packageName, i_licensePackUniqueID, true, true);
            }
            catch (SrvcException)
            {
                // Service exceptions keep their own error codes; only other exceptions are logged
                // and wrapped with the constructor's API code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(ex) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallTLSNativeLicensePackage.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.debug_functionout, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
        }

        #endregion

        #region Methods

		/// <summary>
		/// DIS オフラインアクティベーションライセンスインストールサブコマンド実行処理
		/// </summary>
		/// <returns>True=処理終了 False=中断終了</returns>
		public bool Execute()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.debug_functionin, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId);

			// Stays false in the Terminate branch, and otherwise only when stepError returns
			// false.
			bool retVal = false;
			try
			{
                // Exceptions thrown by this check and the proxy check are caught by the general
                // handler below and passed to stepError, not to the caller.
                if (this.mPassword == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, "InstallTLSNativeLicensePackage Error Password is Null[{0}]",
					System.Threading.Thread.CurrentThread.ManagedThreadId);
                    throw new SrvcNoAuthDataException(
				        ModuleErrId.DeviceTarget,
				        ApiCode.InstallTLSNativeLicensePackage.Execute,
				        "Password is Null.",
				        null);
                }

                if (this.Proxy == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString());
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, "proxy Error.[{0}]",
						System.Threading.Thread.CurrentThread.ManagedThreadId);
					throw new SrvcEmptyDataException(
						ModuleErrId.DeviceTarget,
						ApiCode.InstallTLSNativeLicensePackage.Execute,
						"proxy Error.",
						null);
                }

                ApplicationLicense bll = new ApplicationLicense();
                LicensePackage licensePackage = bll.GetLicensePackage(this.mLicensePackUniqueID);
                if (licensePackage != null)
                {
                    // A task already marked Terminate skips the service call; the result becomes
                    // Terminate and the method returns false.
                    if (this.Status != (uint)ItemBase.StatusKind.Terminate)
                    {
                        String authcredentials = GetCredentials(this.mPassword, this.Proxy);

                        String downloadUrl = GetFileTlsDownloadURL(licensePackage.PackageUrl);

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.always, "##### URL is {0}. [{1}] #####", Proxy.Url, System.Threading.Thread.CurrentThread.ManagedThreadId);
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.always, "##### downloadUrl is {0}. [{1}] #####", downloadUrl, System.Threading.Thread.CurrentThread.ManagedThreadId);
                        // Only whether credentials exist is logged, never their value.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.always, "##### authcredentials is {0}. [{1}] #####", string.IsNullOrEmpty(authcredentials) ? "(empty)" : "(hidden)", System.Threading.Thread.CurrentThread.ManagedThreadId);

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.always, "##### InstallNativeOptionPackage Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId);
                        // The response is kept in m_result so setExecResult can inspect the
                        // per-application results later.
                        this.m_result = this.Proxy.InstallNativeOptionPackage(downloadUrl, authcredentials);
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.always, "##### InstallNativeOptionPackage End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId);

                        // A non-empty result list starts as Success; the first entry whose result
                        // equals InstallResult_Error changes it to InvalidApplication and ends the
                        // scan. Example: results 0, 1 and 1 give InvalidApplication after two
                        // entries.
                        if ((this.m_result != null) && (this.m_result.InstallResult != null) && (this.m_result.InstallResult.Count > 0))
                        {
                            this.ExecTarget.Result = ApplicationResultType.Success;
                            foreach (InstallResult result in this.m_result.InstallResult)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, "##### InstallNativeOptionPackage Result=appId:{0},detail:{1},installFormat:{2},result:{3}.[{4}] #####",
                                    result.appId, result.detail, result.installFormat.ToString(), result.result.ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId);
                                if (result.result == InstallResult_Error)
                                {
                                    this.ExecTarget.Result = ApplicationResultType.InvalidApplication;
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, "DIS_PackageError[{0}]"
                                        , System.Threading.Thread.CurrentThread.ManagedThreadId);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A null, missing or empty result list is treated as an invalid
                            // package, and m_result is cleared so setExecResult takes its null
                            // branch.
                            this.m_result = null;
                            this.ExecTarget.Result = ApplicationResultType.InvalidApplication;
                        }
                        retVal = true;
                    }
                    else
                    {
                        this.ExecTarget.Result = ApplicationResultType.Terminate;
                    }
                }
                else
                {
                    // A package record that is missing means the license was already removed. This
                    // is reported as AlreadyUninstall and counts as a finished step, not an error.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.always, "LicensePackage has already been deleted.[{0}]"
                        , System.Threading.Thread.CurrentThread.ManagedThreadId);

                    this.ExecTarget.Result = ApplicationResultType.AlreadyUninstall;
                    retVal = true;
                }
			}
            catch (SoapException soap)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(soap) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId);
				
				// soapFaultError maps the fault message to a result type, with InvalidApplication
				// as its second argument; a Network result also sets TryHTTPConnection.
				this.ExecTarget.Result = soapFaultError(soap.Message, ApplicationResultType.InvalidApplication);

				if (this.ExecTarget.Result == ApplicationResultType.Network)
				{
					this.TryHTTPConnection = true;
				}
				// A SOAP fault still counts as a finished step, since the failure is recorded in
				// the result.
				retVal = true;
            }
            catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(ex) + "[{0}]",
					System.Threading.Thread.CurrentThread.ManagedThreadId);

				// Other failures, including the null password and proxy checks, leave the return
				// value to stepError.
				retVal = this.stepError(ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.debug_functionout, SrvcTrace.TraceOutString() + "[{0}]",
					System.Threading.Thread.CurrentThread.ManagedThreadId);
			}
			return retVal;
        }

        /// <summary>
        /// Runs only after a Success or Success outcome. For a package with no
        /// device function IDs it leaves the result untouched. SrvcException passes through as is,
        /// and any other exception is wrapped as a general error for this command.
        /// </summary>
        public override void statusMatching(DeviceType i_Dslmlxml)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.debug_functionin, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId);

                if (this.ExecTarget != null)
                {
                    if ((this.ExecTarget.Result == ApplicationResultType.Success) ||
                        (this.ExecTarget.Result == ApplicationResultType.Success))
                    {
                        // The cast requires ExecTarget to be a TaskLogApplication; otherwise the
                        // InvalidCastException is wrapped as a general error below.
                        TaskLogApplication task = (TaskLogApplication)this.ExecTarget;
                        ApplicationLicense bll = new ApplicationLicense();
                        // With an empty ID list setExecResult is not called and the result stays
                        // as Execute set it.
                        List<int> funcIdList = bll.EnumDeviceFunctionIdInPackage(task.PackageUniqueId);
                        if (funcIdList.Count != 0)
                        {
                            this.setExecResult(i_Dslmlxml, funcIdList);
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId);
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallTLSNativeLicensePackage.statusMatching, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.debug_functionout, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
        }

        /// <summary>
        /// Decides from the package's function IDs and the device XML whether the install counts as
        /// successful, and writes Success only then; a negative outcome leaves Result unchanged.
        /// Without service results every ID must be known and match an application with a non-empty
        /// id; with results, each error entry must name a package ID that the XML shows as present.
        /// </summary>
        private void setExecResult(DeviceType i_dslmlxml, List<int> i_funcIdList)
        {
            bool isSuccess = true;
            if (this.m_result == null)
            {
                // Example: IDs 3 and -1 fail here without any XML lookup.
                if (i_funcIdList.Contains(DevFuncID_Unknown))
                {
                    isSuccess = false;
                }
                else
                {
                    foreach (int funcid in i_funcIdList)
                    {
                        // getAppInfo looks up the ID as text; a missing entry or empty id ends the
                        // scan as a failure.
                        ApplicationDeviceInfoType info = this.getAppInfo(funcid.ToString(), i_dslmlxml);
                        if ((info == null) || (info.id == null) || (info.id.Length == 0))
                        {
                            isSuccess = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (InstallResult result in this.m_result.InstallResult)
                {
                    if (result.result == InstallResult_Error)
                    {
                        // int.Parse throws FormatException on a non-numeric appId, which
                        // statusMatching wraps as a general error.
                        if (i_funcIdList.Contains(int.Parse(result.appId)))
                        {
                            ApplicationDeviceInfoType info = this.getAppInfo(result.appId, i_dslmlxml);
                            // Example: with package IDs 5 and 7, an error entry for appId "7" that
                            // the XML lists with a non-empty id keeps isSuccess true, while an
                            // error for appId "9" sets it false.
                            if ((info != null) && (info.id != null) && (info.id.Length != 0))
                            {
                                //結果を持つアプリケーション格納は成功扱い
                                continue;
                            }
                        }
                        isSuccess = false;
                        break;
                    }
                }
            }

            if (isSuccess)
            {
                this.ExecTarget.Result = ApplicationResultType.Success;
            }
        }

        #endregion
    }
}
