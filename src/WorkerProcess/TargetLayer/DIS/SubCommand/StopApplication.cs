/*
 * Stops one application on a device through the DIS web service proxy, then checks the application
 * state reported in the device XML to settle the step's result. The constructor stores the
 * password and builds the task result record in ExecTarget, which Execute and statusMatching both
 * read and overwrite. Execute sends StopApp and sets Result to Success when the call returns
 * without throwing. A SOAP fault goes to soapFaultError and any other exception to stepError.
 * statusMatching takes the device XML and acts only when Result is Success or
 * ApplicationNotInstalled, and through setExecResult it may replace that result depending on the
 * DIS version and the reported status.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;

////IWebservice(m10)
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
    /// アプリケーションを停止する
    /// </summary>
    class StopApplication : DISSubCommandBase
    {
        /// <summary>
        /// Holds the password as given. A null value is rejected in Execute before any device call,
        /// but an empty string passes that check and goes on to GetCredentials.
        /// </summary>
        string mPassword = string.Empty;

        public StopApplication(int i_order, long i_appUniqueID, string i_password, DSLWebService i_proxy, long i_devID)
            : base(i_order, i_proxy, i_devID)
        {
            try
            {
				SrvcTrace.TraceStart(typeof(StopApplication), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceInString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // 共通設定
                this.mPassword = i_password;
                // The licence ID is 0 because only the application is involved. Execute and
                // statusMatching later cast the record created here to TaskLogApplication.
                ExecTarget = InitResult(TaskType.StopApp, i_appUniqueID, string.Empty, 0, false, false);

            }
            catch (SrvcException)
            {
                // Srvc exceptions are rethrown as they are. Any other exception is traced and
                // wrapped in SrvcGeneralException with the constructor's API code, and the
                // original is kept as the inner exception.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(e) + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.StopApplication.Constract, e.Message, e);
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
            // ret stays false unless a branch below sets it. appStatus is overwritten only when
            // StopApp is called, and even then it is used just for tracing.
            bool ret = false;
            ApplicationStatusType appStatus = ApplicationStatusType.NotInstalled;

            try
            {
                // ApplicationNotInstalled means the application is already gone, so no call is sent and
                // the step counts as finished with true.
                if (ExecTarget.Result != ApplicationResultType.ApplicationNotInstalled)
                {
                    // The cast needs InitResult to have produced a TaskLogApplication. If it did
                    // not, the cast exception reaches the general catch and stepError decides the
                    // return value.
                    TaskLogApplication targetData = (TaskLogApplication)ExecTarget;

                    // A null password is thrown inside this try, so it does not leave Execute. The
                    // catch below traces it and stepError sets ret.
                    if (this.mPassword == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, @"StopApplication Error Password is Null[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcNoAuthDataException(ModuleErrId.DeviceTarget, ApiCode.StopApplication.Execute, "Password is Null.", null);
                    }

                    // The proxy is checked after the password, so when both are missing the
                    // password error is the one reported.
                    if (null == Proxy)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, "proxy Error.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcEmptyDataException(ModuleErrId.DeviceTarget, ApiCode.StopApplication.Execute, "proxy Error.", null);
                    }

                    // With Terminate nothing is sent. The result is set to Wait and Execute returns
                    // false, so the stop can be tried again later.
                    if (Status != (uint)ItemBase.StatusKind.Terminate)
                    {
                        // Credentials are built only on the path that actually calls the device,
                        // from the stored password and the proxy.
                        string authcredentials = GetCredentials(mPassword, Proxy);

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### ApplicationType is {0}. [{1}] #####", targetData.ApplicationType.ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### URL is {0}. [{1}] #####", Proxy.Url, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### TargetApplicationId is {0}. [{1}] #####", targetData.ApplicationId, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### TargetApplicationName is {0}. [{1}] #####", targetData.ApplicationName, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### TargetApplicationVersion is {0}. [{1}] #####", targetData.ApplicationVersion, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### StopApp Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        // A SOAP fault from the device jumps straight to the SoapException catch
                        // and skips the Success assignment below.
                        appStatus = Proxy.StopApp(targetData.ApplicationId, authcredentials);
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"##### StopApp End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, @"##### StopApp Result={0}. [{1}] #####", appStatus.ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                        // The returned appStatus does not change the outcome, because any call
                        // that returns without throwing counts as Success. statusMatching can
                        // still revise this result later from the device XML.
                        ExecTarget.Result = ApplicationResultType.Success;

                        ret = true;
                    }
                    else
                    {
                        ExecTarget.Result = ApplicationResultType.Executing;
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, @"Application has already been deleted.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // Result is left as ApplicationNotInstalled, which statusMatching also accepts
                    // as a finished step.
                    ret = true;
                }
            }
            catch (System.Web.Services.Protocols.SoapException sre)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(sre) + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // A SOAP fault still ends the step with true. soapFaultError turns the fault
                // message into a result, and StopApplication is given as this command's result
                // type.
                ExecTarget.Result = soapFaultError(sre.Message, ApplicationResultType.StopApplication);
                ret = true;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(e) + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // For every other exception, including the null password and null proxy checks
                // above, stepError decides what Execute returns.
                ret = stepError(e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceOutString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

		    return ret;
        }

        /// <summary>
        /// アプリケーション状態ステータス照合
        /// </summary>
        public override void statusMatching(DataAccess.XML.DeviceType i_Dslmlxml)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceInString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // 試行結果ないのでスキップ
                if (null != ExecTarget)
                {
                    // Only steps whose result is Success or ApplicationNotInstalled are checked.
                    // Any other result, such as Executing after the Terminate branch, is left
                    // untouched.
                    if (ApplicationResultType.Success == ExecTarget.Result || ApplicationResultType.ApplicationNotInstalled == ExecTarget.Result)
                    {
                        TaskLogApplication targetData = (TaskLogApplication)this.ExecTarget;

                        // The branches below treat three cases apart: a null appDevInfo, one whose
                        // id is null or empty, and one with a non-empty id.
                        ApplicationDeviceInfoType appDevInfo = this.getAppInfo(targetData.ApplicationId, i_Dslmlxml);

                        // For v30, only an entry with a non-empty id can change anything. With no
                        // entry, or an entry without an id, the result stays Success or
                        // ApplicationNotInstalled.
                        if (DIS_Version.v30 == this.DISVersion(i_Dslmlxml.version))
                        {
                            if (null != appDevInfo && null != appDevInfo.id && 0 < appDevInfo.id.Length)
                            {
                                this.setExecResult(i_Dslmlxml.version, appDevInfo);
                            }
                        }
                        else
                        {
                            // アプリが登録されている場合は、未登録になるまでループ
                            if (null != appDevInfo && null != appDevInfo.id && 0 < appDevInfo.id.Length)
                            {
                                // For example, with version v20 and a status outside Stopped,
                                // Starting and StartError, setExecResult turns Success into
                                // StopApplication.
                                this.setExecResult(i_Dslmlxml.version, appDevInfo);
                            }
                            else if (null != appDevInfo)
                            {
                                // 状態解除なし
                                this.ExecTarget.Result = ApplicationResultType.StopApplication;
                            }
                            else
                            {
                                // アプリが登録されていない
                                this.ExecTarget.Result = ApplicationResultType.NoExecuted;
                            }
                        }
                    }
                }

                return;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(e) + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.StopApplication.statusMatching, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DumpError, SrvcTrace.TraceOutString() + @"[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// DISステータスを参照し、実行結果ステータスをセットする
        /// </summary>
        /// <param name="i_version">DISのバージョン</param>
        /// <param name="i_appDevInfo">アプリケーションデバイス情報</param>
        private void setExecResult(string i_version, ApplicationDeviceInfoType i_appDevInfo)
        {
            // bConfirmComp records whether the reported status counts as stopped. It starts true,
            // and only the default case clears it.
            bool bConfirmComp = true;
            switch (i_appDevInfo.status)
            {
                // Starting and StartError are accepted the same way as Stopped, so an application
                // that is starting again or that failed to start still yields Success.
                case ApplicationStatusType.Stopped:		////Not running
                case ApplicationStatusType.Starting:       ////Starting
                case ApplicationStatusType.StartError:     ////Start-up error
                    this.ExecTarget.Result = ApplicationResultType.Success;
                    break;
                default:
                    bConfirmComp = false;
                    break;
            }

            // Only under v20 does an unconfirmed status force StopApplication. Under other
            // versions such a status leaves Result as it was, so under v30 Success stays Success.
            if (DIS_Version.v20 == this.DISVersion(i_version) && !bConfirmComp)
            {
                this.ExecTarget.Result = ApplicationResultType.StopApplication;
            }
        }
    }
}
