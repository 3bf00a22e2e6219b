/*
 * Checks a WLS account against an Eagle device's web service by calling CheckPermission with the
 * security token obtained during authentication, and records the outcome on ExecTarget. The caller
 * sets Token and Proxy before Execute; without a token no call is made and the result stays at the
 * constructor's VerifyPassword default. Exceptions from the call are caught inside Execute and
 * each kind becomes a result code and a sub-command status. A redirect found in a transport error
 * is stored in ServiceLocation for the caller to act on.
 */
using System;
using System.Threading;
using System.ServiceModel;
using System.Web.Services.Protocols;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand
{
    /// <summary>
    /// WLSアカウント照合(Eagle)
    /// </summary>
    internal class VerifyWLSAccount_Eagle : EagleSubCommandBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        ///<param name="i_order">実行順序</param>
        ///<param name="i_proxy">WS通信クラス</param>
        public VerifyWLSAccount_Eagle(int i_order, EagleWebService i_proxy) : base(i_order, null, i_proxy, null)
        {
            // Tracing for this sub-command goes to the audit info file.
            SrvcTrace.TraceStart(typeof(VerifyWLSAccount_Eagle), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.AUDIT));
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );

            // プロパティを生成
            this.ExecTarget = new TaskLogTarget();
            // Defaults to VerifyPassword, so a skipped or failed check counts as an account
            // failure unless a later step sets another result.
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
                // Without a token there is nothing to present to the device, so the call is
                // skipped and the method still returns true.
                if (this.Token != null)
                {
                    Boolean ret = false;
                    // The token is attached to the endpoint before the channel scope is opened, so
                    // the request carries it.
                    base.SetSecurityToken(this.Token, Proxy.Endpoint);
                    // The scope makes the user agent header apply to the CheckPermission call made
                    // inside it; a call made outside the scope would go out without that header.
                    using (OperationContextScope myScope = new OperationContextScope(Proxy.InnerChannel))
                    {
                        //ユーザーエージェントヘッダー
                        SetUserAgent(myScope);
                        // OperationContext内でメソッドを呼び出す
                        ret = Proxy.CheckPermission(null);
                    }
                    // A false answer is written as VerifyPassword explicitly rather than left to
                    // the default.
                    if (ret)
                    {
                        this.ExecTarget.Result = ApplicationResultType.Success;
                    }
                    else
                    {
                        this.ExecTarget.Result = ApplicationResultType.VerifyPassword;
                    }
                }
            }
            catch (FaultException<WLSFault> ex)  //定義内エラー
            {
                // Faults with WLS detail are caught first because they derive from FaultException
                // and would otherwise fall to the general handler below. An access error code
                // means VerifyPassword; any other code is reported as a network failure.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                base.stepError(this.ExecTarget, ex.Detail);

                if (WLSErrorCode.SR_ERROR_CD_ACCESS.Equals(ex.Detail.BaseFaultInfo.ErrorCode))
                {
                    this.ExecTarget.Result = ApplicationResultType.VerifyPassword;
                }
                else
                {
                    this.ExecTarget.Result = ApplicationResultType.Network;
                }
                Proxy = null;
                this.Status = (uint)CommandStatus.TP_CMD_STATUS_ERROR;
            }
            catch (System.Net.WebException webEx)      //定義外エラー
            {
                // リダイレクト処理はここでは行わない
                // リダイレクト処理は生成元で実施する
                this.ServiceLocation = CheckSSLRedirect(webEx);
                // An empty location means no redirect was found, so this is a real error;
                // otherwise the sub-command is left in the sub-process state and the new location
                // is for the caller to use.
                if (string.IsNullOrEmpty(this.ServiceLocation) == true)
                {
                    stepError(webEx);
                    Proxy = null;
                    this.Status = (uint)CommandStatus.TP_CMD_STATUS_ERROR;
                }
                else
                {
                    // リダイレクト指定のためエラーとしない
                    this.Status = (uint)CommandStatus.TP_CMD_STATUS_SUB_PROC;
                }
            }
            catch (ProtocolException procex)           //定義外エラー
            {
                // リダイレクト処理はここでは行わない
                // リダイレクト処理は生成元で実施する
                this.ServiceLocation = CheckSSLRedirect(procex);
                // Protocol errors follow the same rule as web errors: a redirect target keeps the
                // sub-command going, anything else is an error.
                if (string.IsNullOrEmpty(this.ServiceLocation) == true)
                {
                    stepError(procex);
                    Proxy = null;
                    this.Status = (uint)CommandStatus.TP_CMD_STATUS_ERROR;
                }
                else
                {
                    // リダイレクト指定のためエラーとしない
                    this.Status = (uint)CommandStatus.TP_CMD_STATUS_SUB_PROC;
                }
            }
            catch (SoapException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                String prefix = String.Empty;
                String subcode = String.Empty;

                // The fault subcode name is split into prefix and subcode; only the prefix decides
                // the result in soapFaultError.
                this.DividesSubcode(ex.SubCode.Code.Name, ref prefix, ref subcode);
                soapFaultError(prefix, subcode);

                //定義外エラー
                Proxy = null;
                this.Status = (uint)CommandStatus.TP_CMD_STATUS_ERROR;
            }
            catch (FaultException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                String prefix = String.Empty;
                String subcode = String.Empty;

                // The fault code and its subcode may both be missing; then prefix and subcode are
                // passed on as empty strings.
                if (ex.Code != null && ex.Code.SubCode != null)
                {
                    this.DividesSubcode(ex.Code.SubCode.Name, ref prefix, ref subcode);
                }
                soapFaultError(prefix, subcode);

                //定義外エラー
                Proxy = null;
                this.Status = (uint)CommandStatus.TP_CMD_STATUS_ERROR;
            }
            catch (Exception ex)                //機器への接続エラー
            {
                // Any other failure, such as a connection error, goes through stepError and ends
                // the sub-command in the error state with its proxy dropped.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WRN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                //機器へのエラー
                stepError(ex);

                //定義外エラー
                Proxy = null;
                this.Status = (uint)CommandStatus.TP_CMD_STATUS_ERROR;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }

            // Always returns true; success or failure is read from ExecTarget.Result and Status,
            // not from this value.
            return true;
        }

        /// <summary>
        /// SOAPFaultエラー
        /// </summary>
        /// <param name="i_sp">Subcode Prefix</param>
        /// <param name="i_s">Subcode</param>
        private void soapFaultError(String i_sp, String i_s)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "SubcodePrefix:{0} Subcode:{1}[{2}]", i_sp, i_s, Thread.CurrentThread.ManagedThreadId.ToString() );
            try
            {
                // Case-insensitive match on the prefix only: an access prefix sets VerifyPassword,
                // and any other prefix leaves the result as it was. Exceptions in this check are
                // swallowed, so fault handling cannot throw from here.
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
