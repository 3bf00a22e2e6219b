/*
 * Base for ordered sub-commands. It holds an execution order fixed at construction, a task log
 * target whose Result records the outcome, and an SSL flag. stepError maps a caught exception to
 * an ApplicationResultType on that target and always returns false; WebExceptions go through
 * continueWebException, which chooses Timeout or Network by status. CheckSSLRedirect turns the SSL
 * flag on when a non-SSL request receives HTTP 302 and returns the redirect location, and
 * ResetSSLFlag turns it off again. SetTerminate marks the item Finished and its target Terminate,
 * and DisposeProxy is an empty hook that subclasses override.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model; 
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// Module:  Device target control
    /// Subtitle:  Target layer SubCommand base class definition
    /// </summary>
    internal class SubCommandBase : ItemBase
    {

        #region constructor

        /// <summary>
        /// Generates object 
        /// </summary>
        /// <param name="i_order">Order of execution</param>
        public SubCommandBase(int i_order)
        {
            // Order is assigned only here and has no setter, so it stays fixed for the object's
            // life. A SrvcException is rethrown unchanged, and anything else is logged and wrapped
            // with the DeviceTarget module id and this class's constructor API code.
            try
            {
                // Start of trace output and output of start information.
                SrvcTrace.TraceStart(typeof(SubCommandBase), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                mOrder = i_order;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Error detail output
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.SubCommandBase.Constract, ex.Message, ex);
            }
            finally
            {

                // Output of end information
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        #endregion constructor

        #region Member functions SubCommandBase

        /// <summary>
        /// Handles exceptions
        /// </summary>
        /// <param name="i_ex">Exception</param>
        /// <returns>Execution: true, Termination：false</returns>
        public bool stepError(Exception i_ex)
        {
            // Every branch below leaves this false, and so does the nested catch, so callers
            // always get false.
            bool ret = false;
            string errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();

            try
            {
                // The branches are tested in order and the first match wins. ArgumentNullException
                // must come before ArgumentException because it derives from it, although both
                // record Others.
                if (i_ex is WebException)
                {
                    sb.Append("WebException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);
                    ret = continueWebException((WebException)i_ex);
                }
                else if (i_ex is NullReferenceException)
                {
                    sb.Append("NullReferenceException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else if (i_ex is OutOfMemoryException)
                {
                    sb.Append("OutOfMemoryException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else if (i_ex is ArgumentNullException)
                {
                    sb.Append("ArgumentNullException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else if (i_ex is ArgumentException)
                {
                    sb.Append("ArgumentException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else if (i_ex is UriFormatException)
                {
                    sb.Append("UriFormatException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else if (i_ex is SrvcFileNotFoundException)
                {
                    sb.Append("FileNotFoundException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    // Of the exception types tried here, only these four get their own code:
                    // missing file gives File, database gives DB, timeout gives Timeout and
                    // missing auth data gives NoAuthData. Everything else becomes Others, and a
                    // WebException is decided by its status.
                    ExecTarget.Result = ApplicationResultType.File;
                    ret = false;
                }
                else if (i_ex is SrvcDataBaseException)
                {
                    sb.Append("DataBaseException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.DB;
                    ret = false;
                }
                else if (i_ex is TimeoutException)
                {
                    sb.Append("TimeoutException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Timeout;
                    ret = false;
                }
                else if (i_ex is SrvcBadValueException)
                {
                    sb.Append("BadValueException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else if (i_ex is SrvcEmptyDataException)
                {
                    sb.Append("EmptyDataException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else if (i_ex is SrvcNoAuthDataException)
                {
                    sb.Append("NoAuthDataException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.NoAuthData;
                    ret = false;
                }
                else if (i_ex is SrvcException)
                {
                    sb.Append("Exception: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }
                else
                {
                    // Every exception type not matched above arrives here, is logged under this
                    // label and is recorded as Others.
                    sb.Append("SrvcGeneralException: ");
                    sb.Append(SrvcTrace.ErrorString(i_ex));
                    errMsg = sb.ToString();
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, errMsg);

                    ExecTarget.Result = ApplicationResultType.Others;
                    ret = false;
                }

            }
            catch (Exception nest_ex)
            {
                // Results are written through ExecTarget with no null check, so a missing target
                // throws inside a branch and lands here. The result stays unrecorded, and the
                // method returns false.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Critical error!! {0}", nest_ex);
            }
            return ret;
        }

        /// <summary>
        /// Edits execution results
        /// </summary>
        /// <param name="i_instRet">Return value to set</param>
        /// <param name="i_execTarget">The target of execution results</param>
        /// <returns>Completion flag</returns>
        public bool ExecTargetSet(InstallResult i_instRet, ref ExecutedTarget i_execTarget)
        {
            bool ret = false;

            try
            {
            }
            finally
            {
                // Output of end information
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// Sets its own status to Finished and marks the execution subject as suspended
        /// </summary>
        internal void SetTerminate()
        {
            // The item's own status is set before the target is checked, so Finished is recorded
            // even without a target. A SrvcException passes through unchanged, and other failures
            // are wrapped with the SetTerminate API code.
            try
            {
                // Start of trace output and output of start information.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                // Set the state to Finished
                Status = (uint)ItemBase.StatusKind.Finished;

                // Own status is set even if no execution target is attached; the target's result
                // is overwritten with Terminate whatever it held before.
                if (null != mExecTarget)
                {
                    mExecTarget.Result = ApplicationResultType.Terminate;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Error detail output
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.SubCommandBase.SetTerminate, ex.Message, ex);
            }
            finally
            {

                // Output of end information
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }
        #endregion Member functions SubCommandBase

        #region properties

        /// <summary>
        /// Returns the order of execution.
        /// </summary>
        private int mOrder;
        public int Order
        {
            // This is read-only and is set only by the constructor.
            get
            {
                return mOrder;
            }
        }

        /// <summary>
        /// Execution subject
        /// </summary>
        private TaskLogTarget mExecTarget;
        /// <summary>
        /// stepError and continueWebException write Result through this property, and SetTerminate
        /// overwrites Result with Terminate.
        /// </summary>
        public TaskLogTarget ExecTarget
        {
            get
            {
                return mExecTarget;
            }
            set
            {
                mExecTarget = value;
            }
        }

        /// <summary>
        /// protocolを取得または設定（Ssl）
        /// </summary>
        private bool mSsl;
        /// <summary>
        /// CheckSSLRedirect sets this to true and ResetSSLFlag clears it. While it is true, a
        /// further 302 response is not treated as an SSL redirect.
        /// </summary>
        public bool Ssl
        {
            get
            {
                return mSsl;
            }
            set
            {
                mSsl = value;
            }
        }
        #endregion properties

        #region method

        /// <summary>
        /// SSLへのリダイレクトをチェック
        /// </summary>
        /// <param name="i_exception">例外</param>
        /// <returns>リダイレクト先</returns>
        protected string CheckSSLRedirect(WebException i_exception)
        {
            // An empty return means no redirect applies. The as-cast yields null when the
            // exception carries no HTTP response, and that case also returns empty.
            string redirectUrl = string.Empty;

            HttpWebResponse response = i_exception.Response as HttpWebResponse;

            // For example, a first 302 with Ssl false sets Ssl and returns the Location value, and
            // a second 302 before ResetSSLFlag returns empty.
            if (response != null && response.StatusCode == HttpStatusCode.Found && false == this.Ssl)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, "Required SSL Access...");
                this.Ssl = true;
                // Headers.Get returns null when Location is absent, so the caller can receive null
                // here rather than an empty string.
                redirectUrl = response.Headers.Get("Location");
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, string.Format("Redirect URL : {0}", redirectUrl));
            }
            return redirectUrl;
        }

        /// <summary>
        /// SSLフラグをリセットする
        /// </summary>
        protected void ResetSSLFlag()
        {
            // This undoes CheckSSLRedirect, so a later 302 is again treated as an SSL redirect.
            this.Ssl = false;
        }

        /// <summary>
        /// プロキシーをDisposeする
        /// </summary>
        public virtual void DisposeProxy()
        {
            //オーバーライドするサブクラスで処理が記述される
        }

        /// <summary>
        /// SOAPFaultメッセージのトレース出力
        /// </summary>
        /// <param name="i_className">エラー発生クラス名</param>
        /// <param name="i_sp">サブコードプリフィックス</param>
        /// <param name="i_s">サブコード</param>
        /// <param name="i_reason">原因</param>
        protected void TraceSoapFaultMessage(string i_className, string i_sp, string i_s, string i_reason)
        {
            // The managed thread id is appended so that the same fault from concurrent
            // sub-commands can be told apart in the trace.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Name:{0} SubcodePrefix:{1} Subcode:{2} Reason:{3}[{4}]", i_className, i_sp, i_s, i_reason, Thread.CurrentThread.ManagedThreadId.ToString());
        }

        #endregion

        #region private method

        /// <summary>
        /// WebExceptionの継続処理を行うか判定する。
        /// </summary>
        /// <param name="i_ex">例外</param>
        /// <returns>true:継続、false:継続しない</returns>
        private bool continueWebException(WebException i_ex)
        {
            bool ret = false;
            // Timeout gets its own result code; ConnectFailure and every other status are
            // reported as a network error. The method always returns false.
            switch (i_ex.Status)
            {
                case WebExceptionStatus.ConnectFailure:
                    ExecTarget.Result = ApplicationResultType.Network;
                    break;
                case WebExceptionStatus.Timeout:
                    ExecTarget.Result = ApplicationResultType.Timeout;
                    break;
                default:
                    ExecTarget.Result = ApplicationResultType.Network;
                    break;
            }
            return ret;
        }
        #endregion
    }
}
