/*
 * Checks an SMS password through a web service proxy and records the outcome on a task log target.
 * The constructor stores the password and creates a fresh TaskLogTarget whose Result starts as
 * NoExecuted. Execute then checks the proxy and password, derives credentials from both, and asks
 * the proxy's VerifyPassword to confirm them. Only a true answer moves Result to Success; a false
 * answer or a SOAP fault leaves it at NoExecuted. Any other exception is handed to the base
 * class's stepError, whose return value becomes the method's result. Entry and exit of each method
 * are traced with the managed thread id so interleaved runs can be told apart.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using System;
using System.Linq;
using System.Threading;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand
{
    /// <summary>
    /// SMSパスワード認証 内部クラス
    /// </summary>
    internal class SmsAuthenticate : DISSubCommandBase
    {

        /// <summary>
        /// パスワード
        /// </summary>
        private string mPassword = string.Empty;

        #region public methods

        /// <summary>
        /// SmsAuthenticate
        /// </summary>
        /// <param name="i_order">実行順</param>
        /// <param name="i_password">平文パスワード</param>
        /// <param name="i_proxy">Proxy</param>
        public SmsAuthenticate(int i_order, string i_password, DSLWebService i_proxy)
            : base(i_order, i_proxy, 0L)
        {
            // Tracing starts before any check, so a rejected construction still gets paired entry
            // and exit lines from the finally block.
            try
            {
                // ログ
                SrvcTrace.TraceStart(typeof(SmsAuthenticate), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                // The thread id is appended to every trace line so that entries from concurrent
                // workers can be matched up.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // パラメータチェック
                if (i_password == null)
                {
                    // エラーログ
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    // This error is logged at Error level, while the checks in Execute log at
                    // Except level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Error Password is Null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    // ArgumentNullException is not a SrvcException, so the general catch below
                    // turns it into a SrvcGeneralException with the constructor's api code and
                    // keeps this exception as the inner one.
                    throw new ArgumentNullException();
                }

                // 1-2.1.4 クラス＆メソッド/SmsAuthenticate/処理詳細 parameter1
                this.mPassword = i_password;

                // 1-2.1.4 クラス＆メソッド/SmsAuthenticate/処理詳細 no3.
                this.ExecTarget = new TaskLogTarget();

                // 1-2.1.4 クラス＆メソッド/SmsAuthenticate/処理詳細 no.4
                this.ExecTarget.Result = ApplicationResultType.NoExecuted;
            }
            catch (SrvcException)
            {
                // Service exceptions are rethrown unchanged so their module and api codes are not
                // wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                // エラーログ
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Any non-service failure becomes a SrvcGeneralException tagged with the
                // constructor api code, keeping the original message and exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                                               ApiCode.SmsAuthenticate.Constract,
                                               e.Message,
                                               e);
            }
            finally
            {
                // ログ
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// SMS認証実行
        /// </summary>
        /// <returns>認証実施成否　true:成功　false:失敗　</returns>
        public bool Execute()
        {
            // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/_deviceTarget.Authenticate.SubCommand.SmsAuthenticate.Execute
            // ログ
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            // The result stays false unless the success branch or the SOAP handler sets it, or
            // stepError returns something else.
            bool ret = false;

            // Every failure inside this block, including the exceptions thrown deliberately below,
            // is caught by this method's own handlers instead of going straight to the caller.
            try
            {
                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 no.1
                // get_Proxy
                if (this.Proxy == null)
                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 case.1.1
                {
                    // エラーログ
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    // A missing proxy is reported as empty data, because no credentials can be
                    // built or verified without it.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "proxy Error.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                    // This exception is caught by the handlers of this same method, so its api
                    // code reaches the caller only through whatever stepError does with it.
                    throw new SrvcEmptyDataException(ModuleErrId.DeviceTarget,
                                                     ApiCode.SmsAuthenticate.Execute,
                                                     "proxy Error.",
                                                     null);
                }

                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 no.2
                // 認証パスワード確認
                if (this.mPassword == null)
                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 case.2.1
                {
                    // エラーログ
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Except, SrvcTrace.ErrorString());
                    // The log message and the exception message differ only in the case of "null".
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Except, "Password is null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                    // This check guards the password before it is used to build credentials, and
                    // it reports the problem with the Execute api code.
                    throw new SrvcNullReferenceException(ModuleErrId.DeviceTarget,
                                                         ApiCode.SmsAuthenticate.Execute,
                                                         "Password is Null.",
                                                         null);
                }

                // 1-2.1.4 クラス変数/SmsAuthenticateExecute/SmsAuthenticate.mPassword
                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 no.13 #credentials = down_stream_authentication(password,Proxy)
                string credentials = this.GetCredentials(this.mPassword, this.Proxy);

                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 no.3
                // デジタルシグネチャ付き認証パスワードの生成
                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 no.4  Request InternalAuthenticateWithDetails
                if (!this.Proxy.VerifyPassword(credentials))
                {
                    // エラーログ
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Except, SrvcTrace.ErrorString());
                    // A false return from VerifyPassword is not an exception: Result stays
                    // NoExecuted and the method returns false, with no call to stepError.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Except, "Error VerifyPassword.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                    // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 case.4.1
                    // set_Result :
                    this.ExecTarget.Result = ApplicationResultType.NoExecuted;
                }
                else
                {
                    // Only this branch sets Result to Success, so Success on the log entry always means
                    // VerifyPassword returned true.
                    ret = true;
                    // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 case.4.2
                    // set_Result :
                    this.ExecTarget.Result = ApplicationResultType.Success;
                }
            }
            catch (System.Web.Services.Protocols.SoapException soape)
            {
                // エラーログ
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Except, SrvcTrace.ErrorString(soape) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                //DIS-WRLでのSOAPエラーハンドリング
                //パスワードが不正であった場合は、「認証失敗」と判断する
                this.ExecTarget.Result = ApplicationResultType.NoExecuted;
                ret = true;
            }
            catch (System.Exception ex)
            // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 no5.
            {
                // 1-2.1.4 クラス＆メソッド/SmsAuthenticateExecute/処理詳細 case.2.1.4.1
                // エラーログ
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Except, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // Failures other than SOAP faults, including the proxy and password checks above,
                // are passed to the base class's stepError, which decides the value returned.
                ret = this.stepError(ex);
                // Returning inside the catch still runs the finally block, so the exit trace line
                // is written on this path too.
                return ret;

            }
            finally
            {
                // ログ
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            // This line is reached on the success path, the false-verification path and the
            // SOAP-fault path, and it returns whatever those paths left in ret.
            return ret;
        }
        #endregion


    }
}
