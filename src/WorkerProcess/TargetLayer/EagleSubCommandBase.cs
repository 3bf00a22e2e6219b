/*
 * Base class for sub-commands that work through an Eagle web service proxy. On top of the WLS
 * sub-command base, it keeps the proxy and a service location, and builds a seed by encrypting a
 * passphrase with the RSA public key fetched from the service. It also ends a request by
 * optionally cancelling it and then deleting its result. GetSoapErrorInformation parses SOAP fault
 * text into prefix, subcode and reason, using DividesSubcode and pickOutMessage. DisposeProxy
 * closes the proxy and clears the shared field that every proxy call here reads.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.ServiceModel;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// EagleSubCommandの基底クラス
    /// </summary>
    internal class EagleSubCommandBase : WLSSubCommandBase
    {
        /// <summary>
        /// サービスの種類：Preferences
        /// </summary>
        protected static readonly string SERVICE_PREFERENCE = "Preferences";
        /// <summary>
        /// サービスの種類：Configuration
        /// </summary>
        protected static readonly string SERVICE_CONFIGURATION = "Configuration";

        /// <summary>
        /// Import種類：CLEAN_IMPORT
        /// </summary>
        protected static readonly string TYPE_CLEAN_IMPORT = "CLEAN_IMPORT";

        /// <summary>
        /// Import種類：OVERWRITE
        /// </summary>
        protected static readonly string TYPE_OVERWRITE = "OVERWRITE";

        /// <summary>
        /// Import種類：DATA
        /// </summary>
        protected static readonly string TYPE_DATA = "DATA";

        /// <summary>
        /// Import種類：DATA_INCLUDE_SUBTREE
        /// </summary>
        protected static readonly string TYPE_DATA_INCLUDE_SUBTREE = "DATA_INCLUDE_SUBTREE";

        /// <summary>
        /// SOAPFaultメッセージの区切り文字
        /// </summary>
        private static readonly char SOAPFAULTMSG_SEPARATE = ',';

        /// <summary>
        /// SOAPFaultメッセージの項目内の区切り文字
        /// </summary>
        private static readonly char SOAPFAULTMSG_SUBCODESEPARATE = '=';

        /// <summary>
        /// SOAPFaultメッセージのサブコードの区切り文字
        /// </summary>
        private static readonly char SOAPFAULTMSG_SUBCODEPREFIXSEPARATE = '-';

        /// <summary>
        /// SOAPFaultメッセージのサブコード
        /// </summary>
        private static readonly string SOAPFAULTMSG_SUBCODE = "SubCode=";

        /// <summary>
        /// SOAPFaultメッセージの原因
        /// </summary>
        private static readonly string SOAPFAULTMSG_REASON = "Reason=";

        /// <summary>
        /// SOAPFaultコード サブコードのプリフィックス：SIZE
        /// </summary>
        protected static readonly string SUBCODEPREFIX_SIZE = "SIZE";

        /// <summary>
        /// SOAPFaultコード サブコードのプリフィックス：ACCESS
        /// </summary>
        protected static readonly string SUBCODEPREFIX_ACCESS = "ACCESS";

        /// <summary>
        /// ステータスタイプ：OnHold
        /// </summary>
        protected const string STATE_ONHOLD = "OnHold";

        /// <summary>
        /// ステータスタイプ：Processing
        /// </summary>
        protected const string STATE_PROCESSING = "Processing";

        /// <summary>
        /// ステータスタイプ：Success
        /// </summary>
        protected const string STATE_SUCCESS = "Success";

        /// <summary>
        /// ステータスタイプ：Failure
        /// </summary>
        protected const string STATE_FAILURE = "Failure";

        /// <summary>
        /// Eagleサービスプロキシー
        /// </summary>
        private EagleWebService m_proxy = null;

        /// <summary>
        /// サービスロケーション
        /// </summary>
        private String m_serviceLocation = string.Empty;

        /// <summary>
        /// EagleSubCommandBaseクラスの新しいインスタンスを初期化
        /// </summary>
        /// <param name="i_order">SubCommandのオーダー</param>
        /// <param name="i_proxy">Eagleサービスプロキシー</param>
        public EagleSubCommandBase(int i_order, EagleWebService i_proxy) : base(i_order)
        {
            // The base constructor runs first and stores the order; this body starts tracing and
            // keeps the proxy. A SrvcException is rethrown unchanged, and any other exception is
            // logged and wrapped with the DeviceTarget module id and this class's constructor API
            // code. The trace-out line in finally is written on both paths.
            try
            {
                SrvcTrace.TraceStart(typeof(EagleSubCommandBase), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
                m_proxy = i_proxy;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.EagleSubCommandBase.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// サービスロケーションを取得または設定
        /// </summary>
        public String ServiceLocation
        {
            get
            {
                return m_serviceLocation;
            }
            set
            {
                m_serviceLocation = value;
            }
        }

        /// <summary>
        /// サービスプロキシーを取得または設定
        /// </summary>
        public EagleWebService Proxy
        {
            // This wraps the same field the constructor fills. Once DisposeProxy clears it,
            // CreateSeed returns null and ExecuteTermination only logs warnings, because both
            // catch the exceptions that the missing proxy causes.
            get
            {
                return m_proxy;
            }
            set
            {
                m_proxy = value;
            }
        }

        /// <summary>
        /// シードを作成する
        /// </summary>
        /// <returns>シード作成に成功したらシード、失敗したらnull</returns>
        protected string CreateSeed()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            // This stays null unless every step below succeeds. Any failure is swallowed by the
            // empty catch and leaves null for the caller to test: the service call, a bad Base64
            // key part, or the RSA import or encryption.
            string returnSeed = null;
            try
            {
                Pkcs1 publicKey = null;
                // The scope makes a fresh operation context current for calls on this channel, so
                // the user agent set on it applies to the GetPublicKey request. Disposing the
                // scope restores the previous context.
                using (OperationContextScope Scope = new OperationContextScope(Proxy.InnerChannel))
                {
                    SetUserAgent(Scope);
                    publicKey = Proxy.GetPublicKey();
                }

                // Only the exponent and modulus are imported, so the provider can encrypt but
                // holds no private key.
                byte[] exponent = Convert.FromBase64String(publicKey.Exponent);
                byte[] modulus = Convert.FromBase64String(publicKey.Modulus);

                RSAParameters parameters = new RSAParameters();
                parameters.Exponent = exponent;
                parameters.Modulus = modulus;

                using (RSACryptoServiceProvider crypt = new RSACryptoServiceProvider())
                {
                    crypt.ImportParameters(parameters);
                    // The passphrase's UTF-8 bytes are encrypted and the ciphertext is returned as
                    // Base64. Passing false selects PKCS#1 v1.5 padding rather than OAEP, and that
                    // padding is random, so repeated calls with one key give different seeds.
                    returnSeed = Convert.ToBase64String(crypt.Encrypt(System.Text.Encoding.UTF8.GetBytes(Definition.SEED_PASSPHRASE), false));
                }
            }
            catch (Exception)
            {
            }
            return returnSeed;
        }

        /// <summary>
        /// 終了処理を行う
        /// </summary>
        /// <param name="i_cancel">キャンセル処理を行うか</param>
        /// <param name="i_reqID">リクエストID</param>
        protected void ExecuteTermination(bool i_cancel, string i_reqID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            // Each call has its own try, so a failed cancel still lets the delete run. Neither
            // failure reaches the caller; each leaves only a warning trace.
            if (i_cancel)
            {
                try
                {
                    m_proxy.CancelRequest(i_reqID);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(ex));
                }
            }
            try
            {
                m_proxy.DeleteResult(i_reqID);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(ex));
            }
        }

        /// <summary>
        /// SOAPFaultメッセージからサブコード、原因を取得する
        /// </summary>
        /// <param name="i_message">SOAPFaultのメッセージ</param>
        /// <param name="o_subcodePrefix">サブコードプリフィックス</param>
        /// <param name="o_subcode">サブコード</param>
        /// <param name="o_reason">原因</param>
        protected void GetSoapErrorInformation(string i_message, ref string o_subcodePrefix, ref string o_subcode, ref string o_reason)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                // The text is read as comma-separated items. For example, SubCode="SIZE-01",
                // Reason="busy" yields prefix SIZE, subcode 01 and reason busy. Items that start
                // with neither key are skipped, and a later item of the same kind overwrites an
                // earlier one.
                string[] editMessage = i_message.Split(SOAPFAULTMSG_SEPARATE);
                foreach (string returnMessage in editMessage)
                {
                    string tempReturnMessage = returnMessage.Trim();
                    if (tempReturnMessage.StartsWith(EagleSubCommandBase.SOAPFAULTMSG_SUBCODE))
                    {
                        string baseSubcode = this.pickOutMessage(tempReturnMessage);
                        this.DividesSubcode(baseSubcode, ref o_subcodePrefix, ref o_subcode);
                    }
                    else if (tempReturnMessage.StartsWith(EagleSubCommandBase.SOAPFAULTMSG_REASON))
                    {
                        o_reason = this.pickOutMessage(tempReturnMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // A null message, or an item too short for pickOutMessage, ends parsing here with
                // an error trace. Outputs set before the failure keep their new values, and the
                // rest stay as the caller passed them.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
        }

        /// <summary>
        /// サブコードを分割する
        /// </summary>
        /// <param name="i_baseSubcode">分割前サブコード</param>
        /// <param name="o_prefix">サブコードプリフィックス</param>
        /// <param name="o_subcode">サブコード</param>
        protected void DividesSubcode(string i_baseSubcode, ref string o_prefix, ref string o_subcode)
        {
            string[] result = i_baseSubcode.Split(SOAPFAULTMSG_SUBCODEPREFIXSEPARATE);
            // The outputs change only when a hyphen is present. For example, ACCESS-3-7 gives
            // prefix ACCESS and subcode 3 and drops the 7, while ACCESS alone leaves both ref
            // values untouched.
            if (2 <= result.Length)
            {
                o_prefix = result[0];
                o_subcode = result[1];
            }
        }

        /// <summary>
        /// プロキシをDisposeする
        /// </summary>
        public override void DisposeProxy()
        {
            // Closing and then clearing means a second call finds Proxy null and does nothing.
            if (Proxy != null)
            {
                Proxy.Close();
                Proxy = null;
            }
        }

        /// <summary>
        /// メッセージからサブコード、原因を抜き出す
        /// </summary>
        /// <param name="i_msg">抜き出し元文字列</param>
        /// <returns>抜き出したサブコードまたは原因</returns>
        private string pickOutMessage(string i_msg)
        {
            // Keeps the text after the first '=' and drops its first and last characters, so
            // Reason="busy" gives "busy" and then busy. With no '=', IndexOf gives -1 and the
            // whole string is kept. A remainder under two characters makes Substring throw, and
            // the caller catches that.
            int point = i_msg.IndexOf(SOAPFAULTMSG_SUBCODESEPARATE);
            string msg = i_msg.Substring(point + 1);
            return msg.Substring(1, msg.Length - 2);
        }
    }
}
