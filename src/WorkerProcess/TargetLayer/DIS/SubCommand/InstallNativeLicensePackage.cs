/*
 * Installs a whole license package on one device as a single step. The constructor records the
 * package id and password and creates the task-log entry through InitResult. Execute looks up the
 * package, passes its download URL and credentials to the DSLWebService proxy, and records a
 * result from the per-license entries returned. The reply is kept in m_result, which setExecResult
 * reads during statusMatching, so statusMatching depends on Execute having run first. A Success or
 * SuccessNecessaryToReboot result becomes Success only when the package's function ids check out
 * against the device result file.
 */
using System;
using System.Web.Services.Protocols;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
	/// <summary>
	/// Package counterpart of the single-license step: one device call covers every license in the
	/// package, and the per-entry replies are kept for the later status check.
	/// </summary>
	internal class InstallNativeLicensePackage : DISSubCommandBase
	{
		#region === Constructors ===
		public InstallNativeLicensePackage(
			int i_order,
			string i_packageName,
			long i_licensePackUniqueID,
			string i_password,
			DSLWebService i_proxy,
            long i_devID)
			: base(i_order, i_proxy, i_devID)
		{
			try
			{
				SrvcTrace.TraceStart(GetType(), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

				this.mLicensePackUniqueID = i_licensePackUniqueID;
				this.mPassword = i_password;

				// The entry is keyed by package name and package id with zero as the application
				// id, and the flag that differs from the single-license step is set to true.
				this.ExecTarget = this.InitResult(
					TaskType.NativeInstall,
					0,
					i_packageName,
					i_licensePackUniqueID,
					true,
					true);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception re_ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(re_ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicensePackage.Constract, re_ex.Message, re_ex);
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
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			bool shouldStop = false;
			try
			{
				// Unlike the single-license step, there is no early exit for an existing
				// AlreadyUninstall result, so each call re-runs the checks and may call the device
				// again.
				if (null == this.mPassword)
				{
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "InstallNativeLicensePackage Error Password is Null[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
					throw new SrvcNoAuthDataException(ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicensePackage.Execute, "Password is Null.", null);
				}

				if (null == Proxy)
				{
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "proxy Error.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
					throw new SrvcEmptyDataException(ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicensePackage.Execute, "proxy Error.", null);

				}

				ApplicationLicense appLicense = new ApplicationLicense();
				// A null package record is recorded as Others and stops the step, matching the
				// already-deleted trace below.
				LicensePackage licensePackObj = appLicense.GetLicensePackage(this.mLicensePackUniqueID);
				if (null != licensePackObj)
				{
					//Application status for check
					if (4 != this.Status)
					{
						string authcredentials = this.GetCredentials(this.mPassword, this.Proxy);
						// The package reaches the device as a URL derived from the stored
						// PackageUrl, not as exported license text.
						string downloadUrl = this.GetFileDownloadURL(licensePackObj.PackageUrl);
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### URL is {0}. [{1}] #####", Proxy.Url, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### downloadUrl is {0}. [{1}] #####", downloadUrl, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### authcredentials is {0}. [{1}] #####", "********", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### InstallNativeOptionPackage Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						// Stored on the instance rather than in a local because setExecResult
						// reads it during statusMatching.
						this.m_result = Proxy.InstallNativeOptionPackage(downloadUrl, authcredentials);
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "##### InstallNativeOptionPackage End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

						// The result starts at Success, and the loop downgrades it to
						// InstallApplication at the first entry whose code equals
						// InstallResult_Error. The break means later entries are neither traced
						// nor checked. Example: codes 0, 1, 0 give InstallApplication after
						// tracing only the first two.
						if ((null != this.m_result) && (null != this.m_result.InstallResult) && (this.m_result.InstallResult.Count > 0))
						{
							this.ExecTarget.Result = ApplicationResultType.Success;
							foreach (InstallResult installResult in this.m_result.InstallResult)
							{
								SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "##### InstallNativeOptionPackage Result=appId:{0},detail:{1},installFormat:{2},result:{3}.[{4}] #####",
									installResult.appId,
									installResult.detail,
									installResult.installFormat.ToString(),
									installResult.result.ToString(),
									System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

								if ((int)installResult.result == InstallResult_Error)
								{
									this.ExecTarget.Result = ApplicationResultType.InstallApplication;
									SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "DIS_PackageError[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
									break;
								}
							}
						}
						else
						{
							// A null or empty entry list counts as a failed install. m_result is
							// cleared so that setExecResult would take its device-list-only
							// branch.
							this.m_result = null;
							this.ExecTarget.Result = ApplicationResultType.InstallApplication;
						}
						shouldStop = true;
					}
					else
					{
						// Status 4 records AlreadyUninstall without contacting the device, and the step
						// does not stop.
						this.ExecTarget.Result = ApplicationResultType.AlreadyUninstall;
					}
				}
				else
				{
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.System, "LicensePackage has already been deleted.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
					this.ExecTarget.Result = ApplicationResultType.Others;
					shouldStop = true;
				}

			}
			catch (System.Web.Services.Protocols.SoapException se_ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se_ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				// If the call threw, m_result keeps its earlier value (null on a first run), and
				// that value later steers setExecResult.
				this.ExecTarget.Result = soapFaultError(se_ex.Message, ApplicationResultType.InstallApplication);
				shouldStop = true;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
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
			// SrvcException passes through; anything else, such as a parse failure in
			// setExecResult, is wrapped with the statusMatching code.
			try
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				if (null != ExecTarget)
				{
					if( ExecTarget.Result == ApplicationResultType.Success || ExecTarget.Result == ApplicationResultType.SuccessNecessaryToReboot )
					{
						//get Package info from license
						TaskLogApplication tl = (TaskLogApplication)this.ExecTarget;
						// Function ids come from the package record rather than from the device
						// reply, so the check covers every license the package lists.
						List<int> funcIdList  = new ApplicationLicense().EnumDeviceFunctionIdInPackage(tl.PackageUniqueId);

						// An empty list skips the check and keeps the current result.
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
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.InstallNativeLicensePackage.statusMatching, ex.Message, ex);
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
		/// <param name="i_dslmlxml">deviceResultFile</param>
		/// <param name="i_funcIdList">function ids in the package</param>
		private void setExecResult(DeviceType i_dslmlxml, List<int> i_funcIdList)
		{
			bool isSuccess = true;
			// With no stored device reply, every function id in the package must appear on the
			// device with a non-empty id.
			if (null == this.m_result) 
			{
				// A DevFuncID_Unknown (-1) entry blocks confirmation outright, so the result is
				// left unchanged without consulting the device.
				if (i_funcIdList.Contains(DevFuncID_Unknown))
				{
					//package content include not confirmed installation content
					isSuccess = false;
				}
				else
				{
					// Example: ids 101 and 102 with only 101 on the device leaves the result
					// unchanged; with both present the result becomes Success.
					foreach(int func_id in i_funcIdList)
					{
						ApplicationDeviceInfoType appDevInfo = this.getAppInfo(func_id.ToString(), i_dslmlxml);
						if ((null == appDevInfo) || (null == appDevInfo.id) || (appDevInfo.id.Length == 0))
						{
							isSuccess = false;
							break;
						}
					}
				}
			}
			else 
			{
				// With a stored reply, only entries whose code equals InstallResult_Error are
				// re-checked; entries with any other code are taken as installed.
				foreach (InstallResult ret in m_result.InstallResult)
				{
					if (ret.result == InstallResult_Error)
					{
						// appId must parse as an integer; a non-numeric one throws, and
						// statusMatching wraps the exception.
						if (i_funcIdList.Contains(int.Parse(ret.appId)))
						{
							// An errored entry still passes if the device now lists that function
							// with a non-empty id. Example: errored appId "101", with 101 in the
							// package and listed on the device, passes.
							ApplicationDeviceInfoType appDevInfo = this.getAppInfo(ret.appId,i_dslmlxml);
							if ((null == appDevInfo) 
								|| (null == appDevInfo.id) 
								|| (appDevInfo.id.Length == 0))
							{
								isSuccess = false;
								break;
							}
						}
						else
						{
							// An errored entry whose id is not in this package's list fails the
							// whole check.
							isSuccess = false;
							break;
						}
					}
				}
			}

			// A failed check never downgrades the result; it only leaves it as it was, so
			// SuccessNecessaryToReboot stays unless every check passes.
			if (isSuccess) 
			{
                this.ExecTarget.Result = ApplicationResultType.Success;
			}
		}
		#endregion

		#region === Local Fields ===
		//===== Protected Fields =====
		protected static readonly int InstallResult_Error = 1;
		/// <summary>
		/// Value in the package function-id list that prevents confirmation in the no-reply branch
		/// of setExecResult.
		/// </summary>
		protected static readonly int DevFuncID_Unknown = -1;

		//===== Private Fields =====
		private InstallPackageResult m_result = null;
		private long mLicensePackUniqueID;
		private string mPassword = string.Empty;
		#endregion

	}
}
