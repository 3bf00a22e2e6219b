/*
 * Checks a WLS account against an LEA device's web service by calling CheckPermission with the
 * token from authentication, and records Success on ExecTarget only when the device allows it. The
 * caller sets Token and LeaProxy before Execute; without a token, or when the device answers
 * false, the result stays at the constructor's VerifyPassword default. Exceptions from the call
 * are caught. A redirect found in a transport error is stored in ServiceLocation_Lea, which
 * CommandDeviceAuthWLS uses as the target when it builds the LEA proxy. Other failures are
 * recorded through stepError or the SOAP subcode.
 */
using System;
using System.Threading;
using System.ServiceModel;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand
{
    /// <summary>
    /// WLSアカウント照合(LEA)
    /// </summary>
    internal class VerifyWLSAccount_LEA : LEASubCommandBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        ///<param name="i_order">実行順序</param>
        ///<param name="i_proxy">WS通信クラス</param>
        public VerifyWLSAccount_LEA(int i_order, LeaWebService i_proxy) : base(i_order, null, i_proxy, null)
        {
            // Tracing is started against the worker process info file, unlike the Eagle check,
            // which uses the audit file.
            SrvcTrace.TraceStart(typeof(VerifyWLSAccount_LEA), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );

            // プロパティを生成
            this.ExecTarget = new TaskLogTarget();
            // VerifyPassword is the default, and since a false answer does not overwrite it, it is
            // also the result of a refused check.
            this.ExecTarget.Result = ApplicationResultType.VerifyPassword;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
        }

        /// <summary>
        /// サブコマンド実行処理
        /// </summary>
        /// <returns>処理結果</returns>
        public Boolean Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            try
            {
                if (this.Token != null)
                {
                    Boolean ret = false;
                    // The token goes onto the endpoint before the scope is opened on the channel,
                    // and the user agent header is set inside the scope so that it applies to the
                    // call.
                    base.SetSecurityToken(this.Token, LeaProxy.Endpoint);
                    using (OperationContextScope myScope = new OperationContextScope(LeaProxy.InnerChannel))
                    {
                        //ユーザーエージェントヘッダー
                        SetUserAgent(myScope);
                        // OperationContext内でメソッドを呼び出す
                        ret = LeaProxy.CheckPermission(null);
                    }
                    // Only a true answer changes the result; unlike the Eagle check, there is no
                    // else branch.
                    if (ret)
                    {
                        this.ExecTarget.Result = ApplicationResultType.Success;
                    }
                }
            }
            catch (System.Net.WebException webEx)      //定義外エラー
            {
                // リダイレクト処理はここでは行わない
                // リダイレクト処理は生成元で実施する
                this.ServiceLocation_Lea = CheckSSLRedirect(webEx);
                // Here the states are Finished for a real error and Executing when a redirect
                // location was found, where the Eagle check uses its error and sub-process states.
                if (string.IsNullOrEmpty(this.ServiceLocation_Lea) == true)
                {
                    stepError(webEx);
                    LeaProxy = null;
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                }
                else
                {
                    // リダイレクト指定のためエラーとしない
                    this.Status = (uint)ItemBase.StatusKind.Executing;
                }
            }
            catch (ProtocolException procex)           //定義外エラー
            {
                // リダイレクト処理はここでは行わない
                // リダイレクト処理は生成元で実施する
                this.ServiceLocation_Lea = CheckSSLRedirect(procex);
                // Protocol errors follow the same redirect rule as web errors.
                if (string.IsNullOrEmpty(this.ServiceLocation_Lea) == true)
                {
                    stepError(procex);
                    LeaProxy = null;
                    this.Status = (uint)ItemBase.StatusKind.Finished;
                }
                else
                {
                    // リダイレクト指定のためエラーとしない
                    this.Status = (uint)ItemBase.StatusKind.Executing;
                }
            }
            catch (SoapException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                String prefix = String.Empty;
                String subcode = String.Empty;

                // The subcode name is split, and only its prefix is checked in soapFaultError.
                this.DividesSubcode(ex.SubCode.Code.Name, ref prefix, ref subcode);
                soapFaultError(prefix, subcode);

                //定義外エラー
                LeaProxy = null;
                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (FaultException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                String prefix = String.Empty;
                String subcode = String.Empty;

                // Only the subcode is checked for null here; when it is missing, prefix and
                // subcode are passed on as empty strings.
                if (ex.Code.SubCode != null)
                {
                    this.DividesSubcode(ex.Code.SubCode.Name, ref prefix, ref subcode);
                }
                soapFaultError(prefix, subcode);

                //定義外エラー
                LeaProxy = null;
                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (Exception ex)                //機器への接続エラー
            {
                // Other failures, such as connection errors, are recorded through stepError, and
                // the sub-command is finished with its proxy dropped.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                //機器へのエラー
                stepError(ex);

                //定義外エラー
                LeaProxy = null;
                this.Status = (uint)ItemBase.StatusKind.Finished;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }

            // Always true; the outcome is carried by ExecTarget.Result and Status.
            return true;
        }

        /// <summary>
        /// SOAPFaultエラー
        /// </summary>
        /// <param name="i_sp">Subcode Prefix</param>
        /// <param name="i_s">Subcode</param>
        private void soapFaultError(String i_sp, String i_s)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "SubcodePrefix:{0} Subcode:{1}[{2}]", i_sp, i_s, Thread.CurrentThread.ManagedThreadId.ToString() );
                // An access prefix, matched without regard to case, sets VerifyPassword. The trace
                // call sits inside the try here, so a failing trace is swallowed as well.
                if (String.Compare(i_sp, SUBCODEPREFIX_ACCESS, true) == 0)
                {
                    ExecTarget.Result = ApplicationResultType.VerifyPassword;
                }
            }
            catch
            {
                //定義外エラー
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }
        }
    }
}
