/*
 * Fetches a device's description XML over HTTP or HTTPS and deserializes it into a DeviceType,
 * which is then exposed through DslmlXML. The constructor stores the device host and the
 * WebServiceBase settings (port, url, timeout) and starts ExecTarget at NoExecuted. Execute calls
 * getDeviceType and records Success in ExecTarget, or hands any failure to stepError. When a plain
 * HTTP request is answered with 302 Found, getDeviceType switches Ssl on and takes the host and
 * port from the Location header. It then calls itself once over HTTPS, and it leaves those new
 * values in mIpAddress and the shared mWebService.
 */
using System;
using System.IO;
using System.Net;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Xml.Serialization;
using System.Xml;
using System.Web.Services.Protocols;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    /// <summary>
    /// The base receives a null DSL proxy and 0, because this sub-command talks to the device
    /// directly over HTTP rather than through the web service stub.
    /// </summary>
    internal class GetApplicationInfo : DISSubCommandBase
    {
        /// <summary>
        /// Web Service情報
        /// </summary>
        private WebServiceBase mWebService = null;

        /// <summary>
        /// デバイスタイプ
        /// </summary>
        private DeviceType mDeviceType = null;

        /// <summary>
        /// IPアドレス
        /// </summary>
        private string mIpAddress = string.Empty;

        #region [constructor]

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_order"></param>
        /// <param name="i_ipAddress"></param>
        /// <param name="i_webSrv"></param>
        public GetApplicationInfo(int i_order,
                                  string i_ipAddress,
                                  WebServiceBase i_webSrv)
            : base(i_order, (WorkerProcess.Stub.DIS_WRL.DSLWebService)null, 0L)
        {
            try
            {
                // Starts tracing for this type with the worker-process info XML, before any entry
                // or error lines are written.
                SrvcTrace.TraceStart(typeof(GetApplicationInfo), Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // IPアドレスの取得
                if (i_ipAddress == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "GetApplicationInfo Error IPAddress is Null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    // ArgumentNullException is not a SrvcException, so it is caught below and
                    // wrapped into a SrvcGeneralException with the constructor's ApiCode.
                    throw new ArgumentNullException();
                }
                mIpAddress = i_ipAddress;
                // A null web service is accepted here and is only rejected when Execute runs.
                mWebService = i_webSrv;

                // ExecTarget is created here, so Execute and stepError always have an object to
                // record the result in.
                ExecTarget = new TaskLogTarget();
                ExecTarget.Result = ApplicationResultType.NoExecuted;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.GetApplicationInfo.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region [public method]
        /// <summary>
        /// 実行
        /// </summary>
        /// <returns>処理結果</returns>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            bool result = false;
            // The result is reset on each call, so a repeated Execute never reports a stale
            // Success.
            ExecTarget.Result = ApplicationResultType.NoExecuted;

            try
            {
                if (mWebService == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "WebService is null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    // No SrvcException catch exists in this method, so this exception reaches the
                    // general catch and goes to stepError like any other failure.
                    throw new SrvcNullReferenceException(
                        ModuleErrId.DeviceTarget,
                        ApiCode.GetApplicationInfo.Execute,
                        "WebService is null.",
                        null);
                }

                // 装置情報の作成
                DslmlXML = getDeviceType();

                // Success is recorded only after getDeviceType returned without throwing.
                ExecTarget.Result = ApplicationResultType.Success;
                result = true;
            }
            catch (SoapException sex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, SrvcTrace.ErrorString(sex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                ExecTarget.Result = ApplicationResultType.NoExecuted;
                result = true;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // The return value after a failure is left to stepError, which receives the
                // original exception.
                result = stepError(ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return result;
        }
        #endregion

        #region [property]

        /// <summary>
        /// DslmlXML
        /// </summary>
        public DeviceType DslmlXML
        {
            // The value holds the DeviceType from the last successful Execute; the private setter
            // means only this class assigns it.
            get { return this.mDeviceType; }
            private set { this.mDeviceType = value; }
        }

        /// <summary>
        /// IPアドレス
        /// </summary>
        public string IpAddress
        {
            get { return mIpAddress; }
            // Setting the host between calls changes the target of the next Execute; a redirect
            // also rewrites this value.
            set { mIpAddress = value; }
        }

        /// <summary>
        /// WebService情報
        /// </summary>
        public WebServiceBase WebService
        {
            get { return mWebService; }
            // The object set here is the same one whose port getDeviceType overwrites after a
            // redirect.
            set { mWebService = value; }
        }

        #endregion

        #region [private method]

        /// <summary>
        /// 装置情報の取得
        /// </summary>
        /// <returns>デバイスXML</returns>
        protected DeviceType getDeviceType()
        {
            DeviceType result = null;
            try
            {
                string strUrl = string.Empty;
                if (Ssl)
                {
                    strUrl = string.Format("https://{0}:{1}{2}", mIpAddress, mWebService.port, mWebService.url);
                }
                else
                {
                    strUrl = string.Format("http://{0}:{1}{2}", mIpAddress, mWebService.port, mWebService.url);
                }

                // The cast is valid because only http and https URLs are built above.
                WebRequest req = WebRequest.Create(strUrl);
                ((HttpWebRequest)req).KeepAlive = false;
                ((HttpWebRequest)req).Proxy = new WebProxy();
                ((HttpWebRequest)req).AllowAutoRedirect = false;
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(remoteCertificateValidationCallback);

                // The timeout comes from the web service settings and is in milliseconds, as
                // HttpWebRequest.Timeout expects.
                req.Timeout = mWebService.timeout;
                using (WebResponse res = req.GetResponse())
                {
                    // With AllowAutoRedirect off, a 302 comes back as a normal response instead of
                    // being followed, which lets the check below see it.
                    HttpWebResponse httpWebResponse = res as HttpWebResponse;

                    // SSLへのリダイレクト
                    if (httpWebResponse != null && !Ssl && httpWebResponse.StatusCode == HttpStatusCode.Found)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Required SSL Access...[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        // Once Ssl is true, the recursive call cannot take this branch again, so
                        // at most one redirect is followed.
                        Ssl = true;
                        Uri uri = new Uri(httpWebResponse.Headers.Get("Location"));
                        mWebService.port = uri.Port.ToString();
                        mIpAddress = uri.Host;

                        result = getDeviceType();
                    }

                    // The response body is deserialized when no redirect occurred, or when the
                    // redirect produced no result.
                    if (result == null)
                    {
                        using (Stream resStream = res.GetResponseStream())
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(DeviceType));

                            using (XmlTextReader reader = new XmlTextReader(resStream))
                            {
                                // With the resolver cleared, the reader does not fetch external
                                // DTDs or entities that the response refers to.
                                reader.XmlResolver = null;
                                result = (DeviceType)serializer.Deserialize(reader);
                            }
                        }
                    }
                }
            }
            catch (WebException wex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(wex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // The WebException is logged and rethrown without wrapping, so Execute passes it
                // to stepError as it is.
                throw wex;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Other failures, such as bad XML or a Location header that cannot be parsed,
                // become a SrvcGeneralException tagged with getDeviceType's ApiCode.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.GetApplicationInfo.getDeviceType, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }

            // The result is the parsed DeviceType, taken from either this call or the redirected
            // one.
            return result;
        }

        /// <summary>
        /// 証明書チェックコールバック
        /// </summary>
        /// <param name="i_sender">送信元</param>
        /// <param name="i_certificate">証明書情報</param>
        /// <param name="i_chain">証明書チェーン</param>
        /// <param name="i_sslPolicyErrors">エラー</param>
        private static bool remoteCertificateValidationCallback(object i_sender,
                                                                X509Certificate i_certificate,
                                                                X509Chain i_chain,
                                                                SslPolicyErrors i_sslPolicyErrors)
        {
            // サーバ認証を要求しない
            return true;
        }

        #endregion
    }
}
