/*
 * Sends one application's licence to a device through the DIS web service proxy, then records
 * locally that the licence is in use under the given serial number. The constructor stores the
 * password and serial number and builds the task result in ExecTarget from both the application ID
 * and the licence ID. Execute checks the password and the proxy, exports the licence text for that
 * licence ID, and sends it with UpdateLicense. It then sets Result to Success and only afterwards
 * writes the licence-use entry. A SOAP fault is mapped to a result by soapFaultError, and any
 * other exception goes to stepError.
 */
using System;
using System.Net;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;

////IWebservice(m10)
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using License = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
    /// ライセンスを更新する
    /// </summary>
    class UpdateLicense : DISSubCommandBase
    {
        string mPassword = string.Empty;
        /// <summary>
        /// The serial number is passed to SetLicUsedInfo after a successful update and is not part
        /// of the device call itself.
        /// </summary>
        string mSerialNo = string.Empty;

        public UpdateLicense(int i_order, long i_appUniqueID, long i_licenseUniqueID, string i_password, DSLWebService i_proxy, long i_devID, string i_serialNo)
            : base(i_order, i_proxy, i_devID)
        {
            try
            {
				SrvcTrace.TraceStart(typeof(UpdateLicense), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceInString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // DIS共通
                this.mPassword = i_password;
                this.mSerialNo = i_serialNo;
                // Unlike the stop command, the licence unique ID is passed to InitResult here.
                // Execute reads it back as LicUniqueId both to export the licence and to record
                // its use.
                ExecTarget = InitResult(TaskType.UpdateLicense, i_appUniqueID, string.Empty, i_licenseUniqueID, false, false);
            }
            catch (SrvcException)
            {
                // Srvc exceptions are rethrown as they are. Any other exception is traced and
                // wrapped in SrvcGeneralException with the UpdateLicense constructor code.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(e) + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.UpdateLicense.Constract, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceOutString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

        }

        /// <summary>
        /// DIS実行
        /// </summary>
        /// <returns>true:成功、false:エラーで終了</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceInString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            bool ret = false;
            try
            {
                // An application already marked ApplicationNotInstalled is skipped entirely: there
                // is no licence export and no device call, and true is returned with Result
                // unchanged.
                if (ExecTarget.Result != ApplicationResultType.ApplicationNotInstalled)
                {
                    TaskLogApplication targetData = (TaskLogApplication)this.ExecTarget;

                    // A null password is thrown inside this try, so the catch below hands it to
                    // stepError instead of letting it propagate.
                    if (this.mPassword == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, @"UpdateLicense Error IPAddress is Null.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcNoAuthDataException(ModuleErrId.DeviceTarget, ApiCode.UpdateLicense.Execute, "Password is Null.", null);
                    }

                    if (null == Proxy)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, "proxy Error.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcEmptyDataException(ModuleErrId.DeviceTarget, ApiCode.UpdateLicense.Execute, "proxy Error.", null);
                    }

                    // ライセンス
                    License cLic = new License();
                    // A null or empty export means there is no licence to send. The result becomes
                    // Success and the step returns true without contacting the device.
                    string sLic = cLic.ExportString(targetData.LicUniqueId, false);

                    // The licence is exported before the Status check, so the export runs even
                    // when the device call is skipped afterwards.
                    if (!string.IsNullOrEmpty(sLic))
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### ApplicationType is {0}. [{1}] #####", targetData.ApplicationType.ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                        // When Status equals 4, no call is made. Result becomes Executing and ret
                        // stays false.
                        if (Status != 4)
                        {
                            // Credentials come from the stored password and the proxy, and are
                            // built only on the path that contacts the device.
                            string authcredentials = GetCredentials(mPassword, Proxy);

                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### URL is {0}. [{1}] #####", Proxy.Url, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### TargetApplicationId is {0}. [{1}] #####", targetData.ApplicationId, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### TargetApplicationName is {0}. [{1}] #####", targetData.ApplicationName, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### TargetApplicationVersion is {0}. [{1}] #####", targetData.ApplicationVersion, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### slic is {0}. [{1}] #####", sLic, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### UpdateLicense Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            // A SOAP fault here skips both the Success assignment and the
                            // licence-use write. Usage is therefore recorded only after this call
                            // has returned without throwing.
                            Proxy.UpdateLicense(targetData.ApplicationId, sLic, authcredentials);
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### UpdateLicense End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                            this.ExecTarget.Result = ApplicationResultType.Success;
                            ret = true;

                            // ライセンス使用情報を書き込む
                            if (0 < targetData.LicUniqueId && ApplicationResultType.Success == this.ExecTarget.Result)
                            {
                                DataAccess.BLL.ApplicationLicense cAppLic = new DataAccess.BLL.ApplicationLicense();
                                System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
                                list.Add(targetData.LicUniqueId);

                                // If this write throws, Result is already Success, but the general
                                // catch passes the exception to stepError, and stepError's value
                                // replaces the true set above.
                                cAppLic.SetLicUsedInfo(this.mSerialNo, list);
                            }
                        }
                        else
                        {
                            this.ExecTarget.Result = ApplicationResultType.Executing;
                        }
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"License has already been deleted.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        this.ExecTarget.Result = ApplicationResultType.Success;
                        ret = true;
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"Application has already been deleted.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // Result is left as ApplicationNotInstalled.
                    ret = true;
                }
            }
            catch (System.Web.Services.Protocols.SoapException sre)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(sre) + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // A SOAP fault ends the step with true. soapFaultError derives the result from the
                // fault message, with UpdateLicense as this command's result type.
                ExecTarget.Result = soapFaultError(sre.Message, ApplicationResultType.UpdateLicense);
                ret = true;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(e) + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // Other exceptions go to stepError for the return value. These include the null
                // checks above and a failing licence export or licence-use write.
                ret = this.stepError(e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceOutString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return ret;
        }
    }
}
