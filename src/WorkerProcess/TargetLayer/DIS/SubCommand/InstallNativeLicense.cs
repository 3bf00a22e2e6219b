/*
 * Installs one native option license on a device as a single step of a larger task. The
 * constructor stores the license id and password and creates the task-log entry through
 * InitResult. Execute exports the license text, sends it with credentials to the DSLWebService
 * proxy and records the outcome in ExecTarget.Result. statusMatching later reads that result. For
 * Success or SuccessNecessaryToReboot, it looks up the license's device function id in the device
 * result file and sets Success when the device lists it.
 */
using System;
using System.Web.Services.Protocols;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using License = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
	/// <summary>
	/// Each instance carries one license install step; its outcome lives in ExecTarget, which the
	/// constructor creates and Execute and statusMatching update.
	/// </summary>
	internal class InstallNativeLicense : DISSubCommandBase
	{
		#region === Constructors ===
		/// <summary>
		/// i_password is stored as given, so a null password is not rejected here but only when
		/// Execute runs.
		/// </summary>
		public InstallNativeLicense(
			int i_order,
			long i_appUniqueID,
			long i_licenseUniqueID,
			string i_password,
			DSLWebService i_proxy,
            long i_devID)
			: base(i_order, i_proxy, i_devID)
		{
			try
			{
				SrvcTrace.TraceStart(GetType(), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

				this.mLicenseUniqueID = i_licenseUniqueID;
				this.mPassword = i_password;

				ExecutedTarget taskLogSub = new ExecutedTarget();
				// The task-log entry is keyed by the application and license ids with an empty
				// package name; the package step passes a package name and zero as the application
				// id instead.
				this.ExecTarget = this.InitResult(TaskType.NativeInstall, i_appUniqueID, string.Empty, i_licenseUniqueID, false, true);
			}
			catch (SrvcException)
			{
				// Service exceptions leave unchanged; any other failure is traced and wrapped with
				// the Constract code below.
				throw;
			}
			catch (Exception re_ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(re_ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicense.Constract, re_ex.Message, re_ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			}
		}
		#endregion

		#region === Public Methods ===
		/// <summary>
		/// Execution of the command
		/// </summary>
		public bool Execute()
		{
			// Returns true after the device has answered, when the license text is missing, on a
			// SOAP fault, or when the result was already AlreadyUninstall. Returns false when
			// Status is 4, or when stepError returns false for some other exception.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			bool shouldStop = false;
			InstallResult result = null;
			try
			{
				// A step already marked AlreadyUninstall is not retried; it returns true with the
				// recorded result left as it is.
				if (this.ExecTarget.Result != ApplicationResultType.AlreadyUninstall)
				{
					TaskLogApplication log = (TaskLogApplication)this.ExecTarget;

					// Both precondition checks throw inside the try, so the catch-all below turns
					// them into a stepError decision instead of letting them leave the method.
					if (null == this.mPassword)
					{
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "InstallNativeLicense Error Password is Null[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						throw new SrvcNoAuthDataException( ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicense.Execute, "Password is Null.", null );
					}

					if (null == Proxy)
					{
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString() );
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "proxy Error.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						throw new SrvcEmptyDataException( ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicense.Execute, "proxy Error.", null );

					}

					string slic = null;

					License licenseFile = new License();
					// A null export is not an error: it is recorded as Others and stops the step,
					// and the trace reports the license as already deleted.
					slic = licenseFile.ExportString(this.mLicenseUniqueID, true);

					if (null != slic)
					{
						//Application status for check
						if (4 != this.Status)
						{
							// For any Status other than 4 the device is contacted; Status 4 skips
							// the call, records AlreadyUninstall and leaves shouldStop false.
							string authcredentials = this.GetCredentials(this.mPassword, this.Proxy);
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### URL is {0}. [{1}] #####", Proxy.Url, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### slic is {0}. [{1}] #####", slic, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							// The credential string itself is never traced; a fixed mask is logged
							// in its place.
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### authcredentials is {0}. [{1}] #####", "********", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### InstallNativeOptionLicense Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							result = Proxy.InstallNativeOptionLicense(slic, authcredentials);
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### InstallNativeOptionLicense End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "##### InstallNativeOptionLicense Result=appId:{0},detail:{1},installFormat:{2},result:{3}.[{4}] #####",
								result.appId,
								result.detail,
								result.installFormat.ToString(),
								result.result.ToString(),
								System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

							// Only a result code equal to InstallResult_Error (1) maps to
							// InstallApplication; every other code counts as Success. Example:
							// code 1 gives InstallApplication, code 0 gives Success.
							if ((int)result.result == InstallResult_Error)
							{
								this.ExecTarget.Result = ApplicationResultType.InstallApplication;
								SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Application Reboot Error.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							}
							else
							{
								this.ExecTarget.Result = ApplicationResultType.Success;
							}

							// Once the device has answered, the step stops whichever result was
							// recorded.
							shouldStop = true;
						}
						else
						{
							this.ExecTarget.Result = ApplicationResultType.AlreadyUninstall;
						}
					}
					else
					{
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "License has already been deleted.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						this.ExecTarget.Result = ApplicationResultType.Others;
						shouldStop = true;

					}

				}
				else
				{
					//already Delete Application
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "Application has already been deleted.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
					shouldStop = true;
				}
			}
			catch (System.Web.Services.Protocols.SoapException se_ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se_ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				// A SOAP fault from the device is mapped through soapFaultError, with
				// InstallApplication as the fallback result.
				this.ExecTarget.Result = soapFaultError(se_ex.Message, ApplicationResultType.InstallApplication);
				shouldStop = true;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				// For every non-SOAP failure, including the precondition exceptions thrown above,
				// stepError alone decides whether the step stops.
				shouldStop = this.stepError(ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			}
			return (shouldStop);
		}

		/// <summary>
		/// status match
		/// </summary>
		/// <param name="i_Dslmlxml">deviceResultFile</param>
		public override void statusMatching(DeviceType i_Dslmlxml)
		{
			// Reads the result Execute left, so it only has an effect after Execute. SrvcException
			// passes through; any other lookup failure is wrapped with the statusMatching code.
			try
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				if (null != ExecTarget)
				{
					// Only steps that reported Success or SuccessNecessaryToReboot are checked
					// against the device list; all other results stay as recorded.
					if( ExecTarget.Result == ApplicationResultType.Success || ExecTarget.Result == ApplicationResultType.SuccessNecessaryToReboot )
					{
						//get function Id from License
						TaskLogApplication tl = (TaskLogApplication)this.ExecTarget;
						// The license's application record supplies the device function id, which
						// is the key used to find this application in the device result file.
						NativeApplication nathiveLicenseObj = new ApplicationLicense().GetNativeApplication(tl.ApplicationId);
						ApplicationDeviceInfoType appDevInfo = this.getAppInfo(nathiveLicenseObj.DeviceFunctionID.ToString(),
													  i_Dslmlxml);
						// A match needs an entry with a non-empty id, and then the result is set
						// to Success. Example: function id 12 listed with id "a1" turns
						// SuccessNecessaryToReboot into Success; no entry leaves it unchanged.
						if (null != appDevInfo && null != appDevInfo.id && appDevInfo.id.Length > 0)
						{
							this.setExecResult(appDevInfo);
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
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicense.statusMatching, ex.Message, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			}
		}
		#endregion

		#region === Helper Methods ===
		/// <summary>
		/// set execute result
		/// </summary>
		/// <param name="i_appDevInfo">application XML info</param>
		private void setExecResult(ApplicationDeviceInfoType i_appDevInfo)
		{
            // The device entry is not inspected; reaching this call is itself the confirmation.
            this.ExecTarget.Result = ApplicationResultType.Success;
		}
		#endregion

		#region === Local Fields ===
		//===== Protected Fields =====
		protected static readonly int InstallResult_Error = 1;

		//===== Private Fields =====
		private long mLicenseUniqueID;
		/// <summary>
		/// The constructor overwrites this with whatever was passed, null included.
		/// </summary>
		private string mPassword = string.Empty;
		#endregion

	}
}
