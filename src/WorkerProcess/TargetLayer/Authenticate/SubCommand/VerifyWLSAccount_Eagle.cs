/*
 * Asks the Eagle web service whether the current security token grants the SERVICE_CONFIGURATION
 * permission and turns the answer into a task result. The constructor seeds the result as Network
 * and wraps unexpected errors in SrvcGeneralException. Execute attaches the token to the proxy
 * endpoint, opens an operation context scope for the user agent, calls CheckPermission and sets
 * Success only on a true answer. SOAP faults, WCF faults and other exceptions are each traced and
 * handed to soapFaultError or stepError. After that the proxy is dropped and Status is set to
 * Finished, and Execute returns true in every case.
 */
using System;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.ServiceModel;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.Web.Services.Protocols;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand
{
    class VerifyWLSAccount_Eagle : EagleSubCommandBase
    {
        public VerifyWLSAccount_Eagle(int i_order, EagleWebService i_proxy)
            : base(i_order, i_proxy)
        {
            try
            {
                SrvcTrace.TraceStart(typeof(VerifyWLSAccount_Eagle), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // The result starts as Network. Only a granted permission changes it to
                // Success.
                ExecTarget = new TaskLogTarget();
                // 初期値(失敗)を設定
                ExecTarget.Result = ApplicationResultType.Network;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Every exception other than SrvcException is traced as a warning and rethrown as
                // SrvcGeneralException. It carries the DeviceTarget module id, the
                // VerifyWLSAccount constructor code, the message and the original exception as
                // inner exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.VerifyWLSAccount.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                // With no token there is no call at all, and the result stays Network.
                if (Token != null)
                {
                    bool hasPermission = false;

                    SetSecurityToken(Token, Proxy.Endpoint);

                    // Public "using" methods clean up your resource if
                    // it implements IDisposable.
                    //
                    using (OperationContextScope scope = new OperationContextScope(Proxy.InnerChannel))
                    {
                        // SetUserAgent is given the scope and runs before CheckPermission inside
                        // it. WCF applies outgoing context set in a scope only to calls made
                        // within that scope, and disposing the scope restores the previous
                        // context.
                        SetUserAgent(scope);

                        // A false return is the only path that ends without error and still leaves
                        // the result at Network.
                        hasPermission = Proxy.CheckPermission(SERVICE_CONFIGURATION);
                    }

                    // A false answer is not an error. It leaves Network in place without
                    // touching Status.
                    if (hasPermission)
                    {
                        //処理成功
                        ExecTarget.Result = ApplicationResultType.Success;
                    }
                }
            }
            catch (SoapException sex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                string subCodePrefix = string.Empty;
                string subCode = string.Empty;
                // DividesSubcode splits the SOAP fault subcode name into the prefix and code that
                // are passed on to soapFaultError.
                DividesSubcode(sex.SubCode.Code.Name, ref subCodePrefix, ref subCode);
                soapFaultError(subCodePrefix, subCode);
                // After any exception, each catch drops the proxy and marks the item Finished. A
                // permission check that returns true or false changes neither.
                this.Proxy = null;
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (FaultException fex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(fex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                string subCodePrefix = string.Empty;
                string subCode = string.Empty;
                // Without a subcode, the prefix and code stay empty strings when they reach
                // soapFaultError.
                if (fex.Code.SubCode != null)
                {
                    DividesSubcode(fex.Code.SubCode.Name, ref subCodePrefix, ref subCode);
                }
                soapFaultError(subCodePrefix, subCode);
                this.Proxy = null;
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Catch clauses are tried in order, so only exceptions that are neither
                // SoapException nor FaultException reach stepError and skip the subcode mapping.
                stepError(ex);
                this.Proxy = null;
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            // The return value carries no outcome. Callers read ExecTarget.Result and Status
            // instead.
            return true;
        }
        /// <summary>
        /// SOAPフォルトのサブコードから処理結果を設定する
        /// </summary>
        /// <param name="i_sp">サブコードプレフィックス</param>
        /// <param name="i_s">サブコード</param>
        private void soapFaultError(string i_sp, string i_s)
        {
            // The empty catch below swallows any error here, so fault handling never throws out of
            // the catch blocks in Execute.
            try
            {
                // Both parts of the subcode are traced as a warning before the prefix is checked.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, "SubcodePrefix:{0} Subcode:{1}[{2}]", i_sp, i_s, Thread.CurrentThread.ManagedThreadId.ToString());

                // The prefix compare ignores case. Other prefixes leave the result unchanged,
                // which is still the Network set in the constructor.
                if (string.Compare(i_sp, SUBCODEPREFIX_ACCESS, true) == 0)
                {
                    ExecTarget.Result = ApplicationResultType.Network;
                }
            }
            catch
            {
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
    }
}
