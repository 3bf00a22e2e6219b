/*
 * Wraps calls to the two LEA web service proxies for subcommands: it builds challenge-response
 * credentials, cancels and deletes requests on LEA, and parses SOAP fault text. GetCredential gets
 * a challenge from the LeaInfo proxy. If that call fails with a WebException, it asks
 * CheckSSLRedirect for a location, stores it in ServiceLocation_LeaInfo, and retries. On the
 * retry, setRedirectURL_LeaInfo rewrites the LeaInfo proxy URL to HTTPS. ExecuteTermination uses
 * GetCredential only when IsWLS is false; otherwise it sends a null credential.
 * GetSoapErrorInformation splits a fault message into items, strips each value with
 * pickOutMessage, and splits the SubCode with DividesSubcode.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Stub = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// abstract class for subcommand class.
    /// </summary>
    internal class LEASubCommandBase : WLSSubCommandBase
    {

        /// <summary>
        /// Request state names, kept as exact strings so they can be compared with text.
        /// </summary>
        protected const string STATE_ONHOLD = "OnHold";
        protected const string STATE_PROCESSING = "Processing";
        protected const string STATE_SUCCESS = "Success";
        protected const string STATE_FAILURE = "Failure";

        /// <summary>
        /// Both proxies are handed in by the constructor and released, then set to null, by
        /// DisposeProxy.
        /// </summary>
        private Stub.LEA_WRL.LeaWebService m_leaProxy = null;
        private Stub.LEA_WRL.LeaInfoWebService m_leaInfoProxy = null;
        /// <summary>
        /// Source of the password for GetCredential; a null object or null Password makes
        /// GetCredential throw SrvcNoAuthDataException.
        /// </summary>
        private SmsAuthInfo m_smsAuth = null;
        /// <summary>
        /// Both locations stay empty until a redirect is found; GetCredential fills only the
        /// LeaInfo one.
        /// </summary>
        private string m_serviceLocation_Lea = string.Empty;
        private string m_serviceLocation_LeaInfo = string.Empty;
        /// <summary>
        /// Defaults to true, so ExecuteTermination passes a null credential unless a subclass sets
        /// IsWLS to false.
        /// </summary>
        private bool m_isWLS = true;		//Whether WLS and LEA are connected or not

        /// <summary>
        /// Only stores the arguments; the service locations start empty and IsWLS starts true.
        /// </summary>
        public LEASubCommandBase(int i_order, SmsAuthInfo i_smsAuth, Stub.LEA_WRL.LeaWebService i_leaProxy, Stub.LEA_WRL.LeaInfoWebService i_leaInfoProxy)
            : base(i_order)
        {

            SrvcTrace.TraceStart(typeof(LEASubCommandBase), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            this.m_smsAuth = i_smsAuth;
            this.m_leaProxy = i_leaProxy;
            this.m_leaInfoProxy = i_leaInfoProxy;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// LEA proxy
        /// </summary>
        public Stub.LEA_WRL.LeaWebService LeaProxy
        {
            get
            {
                return this.m_leaProxy;
            }
            set
            {
                this.m_leaProxy = value;
            }
        }

        /// <summary>
        /// LeaInfo proxy
        /// </summary>
        public Stub.LEA_WRL.LeaInfoWebService LeaInfoProxy
        {
            get
            {
                return this.m_leaInfoProxy;
            }
            set
            {
                this.m_leaInfoProxy = value;
            }
        }

        /// <summary>
        /// Redirect link information of the destination of WCF communication [LEA]
        /// </summary>
        public string ServiceLocation_Lea
        {
            get
            {
                return m_serviceLocation_Lea;
            }
            set
            {
                m_serviceLocation_Lea = value;
            }
        }

        /// <summary>
        /// Redirect link information of the destination of WCF communication [LEA_INFO]
        /// </summary>
        public string ServiceLocation_LeaInfo
        {
            get
            {
                return m_serviceLocation_LeaInfo;
            }
            set
            {
                m_serviceLocation_LeaInfo = value;
            }
        }

		/// <summary>
		/// Whether WLS and LEA are connected or not
		/// </summary>
		protected bool IsWLS
		{
			get
			{
				return this.m_isWLS;
			}
			set
			{
				this.m_isWLS = value;
			}
		}

        /// <summary>
        /// Check whether to redirect (under SSL) or not, for WCF communication
        /// </summary>
        /// <param name="i_pex">Received exception information (ProtocolException)</param>
        /// <returns>Redirect link information (empty string when not redirect (under SSL))</returns>
        protected string CheckSSLRedirect(System.ServiceModel.ProtocolException i_pex)
        {
            // Stays empty unless every step of the chain matches: an inner WebException, an HTTP
            // response, and status 405.
            string uri = string.Empty;

            if (null != i_pex.InnerException)
            {
                System.Net.WebException wex = i_pex.InnerException as System.Net.WebException;
                if (null != wex)
                {
                    System.Net.HttpWebResponse httpRes = wex.Response as System.Net.HttpWebResponse;
                    if (null != httpRes)
                    {
                        if (System.Net.HttpStatusCode.MethodNotAllowed == httpRes.StatusCode)       //405
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Required SSL Access...");
                            // Sets the base-class Ssl flag as a side effect, before the location
                            // is returned to the caller.
                            this.Ssl = true;
                            // Returns the URI that actually answered the request, which
                            // setRedirectURL_LeaInfo then uses only for its host and port.
                            uri = httpRes.ResponseUri.ToString();
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, string.Format("Redirect URL : {0}", uri));
                        }
                    }
                }
            }

            return uri;

        }

        /// <summary>
        /// Set the link destination to LeaInfoProxy.
        /// </summary>
        /// <param name="i_url">Link information for destination</param>
        protected void setRedirectURL_LeaInfo(string i_url)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            try
            {
                // A null or empty URL leaves the proxy URL untouched.
                if (!string.IsNullOrEmpty(i_url))
                {
                    Uri service = new Uri(i_url);
                    string newHost = service.Host;
                    string newPort = service.Port.ToString();

                    if (null != this.m_leaInfoProxy)
                    {
                        Uri oldLeaInfo = new Uri(this.m_leaInfoProxy.Url);
                        this.m_leaInfoProxy.Url = string.Format(WebServiceBase.FORMAT_SSLURL, newHost, newPort, oldLeaInfo.LocalPath);
                    }
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "Critical error!! {0}", e);
            }

        }

        /// <summary>
        /// Execute end logic process
        /// </summary>
        /// <param name="i_cancel">Whether to cancel request or not</param>
        /// <param name="i_reqID">Request ID</param>
        protected void ExecuteTermination(bool i_cancel, string i_reqID)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            Stub.LEA_WRL.SmsCredential credential = null;

            // Cancelling is optional, but DeleteResult below runs in every case, so the result on
            // LEA is removed whether or not it was cancelled.
            if (true == i_cancel)
            {
                try
                {
					//LEA standalone
					if (false == this.IsWLS)
					{
						// Each call fetches its own credential, so a cancel followed by a delete
						// asks LEA for two separate challenges.
						credential = GetCredential();
					}
                    this.m_leaProxy.CancelRequest(i_reqID, credential);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, SrvcTrace.ErrorString(e));
                    // The index of error is ignored and processing continues. 
                }
            }

            try
            {
				//LEA standalone
				if (false == this.IsWLS)
				{
					credential = GetCredential();
				}
                this.m_leaProxy.DeleteResult(i_reqID, credential);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, SrvcTrace.ErrorString(e));
                // The index of error is ignored and processing continues. 
            }

        }

        //------------------------------
        // definition - SoapFault message
        //------------------------------
        private static readonly char SOAPFAULTMSG_SEPARATE = ',';               // SOAP-FAULT information List separator
        /// <summary>
        /// Splits one item into its label and value; pickOutMessage uses only the first occurrence,
        /// so an '=' inside the value is kept.
        /// </summary>
        private static readonly char SOAPFAULTMSG_SUBCODESEPARATE = '=';        // Code and Value separator for each item of SOAP-FAULT information
        /// <summary>
        /// Separates the prefix (ACCESS, SIZE, STATE, FATAL, INVALID) from the LEA sub-code, e.g.
        /// "ACCESS-IllegalConnectionError".
        /// </summary>
        private static readonly char SOAPFAULTMSG_SUBCODEPREFIXSEPARATE = '-';  // Code and Prefix separator of "SubCode"
        private static readonly string SOAPFAULTMSG_SUBCODE = "SubCode=";       // SOAP-FAULTInformation：SubCode label
        private static readonly string SOAPFAULTMSG_REASON = "Reason=";         // SOAP-FAULTinformation：Reason label

        //SubCode Prefix
        protected static readonly string SUBCODEPREFIX_ACCESS = "ACCESS";
        protected static readonly string SUBCODEPREFIX_SIZE = "SIZE";
        protected static readonly string SUBCODEPREFIX_STATE = "STATE";
        protected static readonly string SUBCODEPREFIX_FATAL = "FATAL";
        protected static readonly string SUBCODEPREFIX_INVALID = "INVALID";

        //LEA SubCode
        protected static readonly string SUBCODE_HTTPSREQUIRED = "IllegalConnectionError";
        protected static readonly string SUBCODE_APPNOTEXIST = "ApplicationExistenceError";
        protected static readonly string SUBCODE_APPSTATEERROR = "ApplicationError";
        protected static readonly string SUBCODE_SETTINGFILEPASSERROR = "IllegalArgumentError";

        //LEA Reason
        protected static readonly string REASON_SETTINGFILEPASSERROR = "Signature is invalid.";

        //------------------------------
        // definition - Execute Type 
        //------------------------------
        protected static readonly string LEA_EXECUTETYPE_DATA = "DATA";         // Normal Execute Type
        protected static readonly string LEA_EXECUTETYPE_FORCE = "FORCE_DATA";  // Forced Execute Type

        //------------------------------
        // definition - Application Result 
        //------------------------------
        protected static readonly string APPLICATION_RESULT_OK = "OK";
        protected static readonly string APPLICATION_RESULT_NG = "NG";

        /// <summary>
        /// Divide the SubCode into "Prefix" and "SubCode".
        /// </summary>
        /// <param name="i_baseSubcode">Original SubCode</param>
        /// <param name="o_prefix">Prefix information</param>
        /// <param name="o_subcode">SubCode information</param>
        internal void DividesSubcode(string i_baseSubcode, ref string o_prefix, ref string o_subcode)
        {
            // For "ACCESS-IllegalConnectionError" the result is "ACCESS" and
            // "IllegalConnectionError". For "A-B-C" it is "A" and "B", so the rest is dropped.
            string[] items = i_baseSubcode.Split(SOAPFAULTMSG_SUBCODEPREFIXSEPARATE);

            // A sub-code with no '-' leaves both outputs at whatever the caller passed in.
            if (items.Length >= 2)
            {
                o_prefix = items[0];
                o_subcode = items[1];
            }
        }

        /// <summary>
        /// Get the data inside of the error message.
        /// </summary>
        /// <param name="i_message"></param>
        /// <param name="o_subcodePrefix"></param>
        /// <param name="o_subcode"></param>
        /// <param name="o_reason"></param>
        protected void GetSoapErrorInformation(string i_message, ref string o_subcodePrefix, ref string o_subcode, ref string o_reason)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            try
            {
                // Splits a message such as "SubCode='ACCESS-IllegalConnectionError',
                // Reason='Signature is invalid.'" into items. This yields prefix ACCESS, sub-code
                // IllegalConnectionError, and reason "Signature is invalid.". Outputs for labels
                // not present are left unchanged.
                string[] spMessage = i_message.Split(SOAPFAULTMSG_SEPARATE);
                foreach (string message in spMessage)
                {
                    // Trimming is needed because items after the first begin with the space that
                    // follows each comma.
                    string trimMsg = message.Trim();
                    if (trimMsg.StartsWith(SOAPFAULTMSG_SUBCODE))
                    {
                        string pickMsg = this.pickOutMessage(trimMsg);
                        this.DividesSubcode(pickMsg, ref o_subcodePrefix, ref o_subcode);
                    }
                    else if (trimMsg.StartsWith(SOAPFAULTMSG_REASON))
                    {
                        o_reason = this.pickOutMessage(trimMsg);
                    }
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));
            }

        }

        /// <summary>
        /// Get the authentication information for LEA.
        /// </summary>
        /// <returns></returns>
        protected Stub.LEA_WRL.SmsCredential GetCredential()
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            Stub.LEA_WRL.SmsCredential credential = null;

            try
            {
                // The missing-password exception is thrown inside the try, so the general catch
                // below logs it as a warning and rethrows it.
                if ((null == this.m_smsAuth) || (null == this.m_smsAuth.Password))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, "Error AuthenticationInfo is Null[{0}]",
                                        Thread.CurrentThread.ManagedThreadId.ToString());
                    
                    throw new SrvcNoAuthDataException(
						ModuleErrId.DeviceTarget,
						ApiCode.LEASubcommandBase.GetCredential,
                        "Password is Null.",
                        null);
                }


                //Set redirect URL (if already obtained)
                if (!string.IsNullOrEmpty(this.ServiceLocation_LeaInfo))
                {
                    this.setRedirectURL_LeaInfo(this.ServiceLocation_LeaInfo);
                }

                // The session id in the challenge is copied into the credential, which ties the
                // credential to this challenge.
                Stub.LEA_WRL.SmsChallenge challenge = this.LeaInfoProxy.GetChallenge();

                Stub.DIS_WRL.MD5Encrypt md5EnCrypt = new Stub.DIS_WRL.MD5Encrypt();
                // The password is transformed first, and that result, not the plain password, is
                // combined with the challenge.
                string securityInfo = md5EnCrypt.EncryptPassword(this.m_smsAuth.Password);

                credential = new Stub.LEA_WRL.SmsCredential();
                credential.Credential = md5EnCrypt.EncryptPasswordChallenge(securityInfo, challenge.Challenge);
                credential.SessionId = challenge.SessionId;

                return credential;

            }
            catch (System.Net.WebException we)
            {

                // Stores the location so that the recursive call below applies it through
                // setRedirectURL_LeaInfo.
                this.ServiceLocation_LeaInfo = this.CheckSSLRedirect(we);

                if (string.IsNullOrEmpty(this.ServiceLocation_LeaInfo))
                {
                    // A rethrow from this catch does not pass through the general catch below, so
                    // it is not logged there.
                    throw;
                }

                // The retry runs the whole method again, and a WebException inside it goes through
                // this same handler.
                credential = GetCredential();

                // ResetSSLFlag runs only after a successful retry, once the credential has been
                // built.
                this.ResetSSLFlag();

                return credential;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, SrvcTrace.ErrorString(e) + "[{0}]",
                                Thread.CurrentThread.ManagedThreadId.ToString());

                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                    SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }


        }

        /// <summary>
        /// DisposeProxy
        /// </summary>
        public override void DisposeProxy()
        {
            // Setting both proxies to null makes a second call do nothing.
            if (null != this.LeaInfoProxy) { this.LeaInfoProxy.Dispose(); this.LeaInfoProxy = null; }
            if (null != this.LeaProxy) { this.LeaProxy.Close(); this.LeaProxy = null; }
        }

        #region Private Method
        private string pickOutMessage(string i_msg)
        {
            //Separate based on the label
            int sepIndex = i_msg.IndexOf(SOAPFAULTMSG_SUBCODESEPARATE);			//Subcode(Item)=ERRxxxx
            // Takes everything after the first '=', e.g. "Reason='Signature is invalid.'" becomes
            // "'Signature is invalid.'".
            string subcodeItem = i_msg.Substring(sepIndex + 1);					// 'ERRxxxx'

            //Trim "'"
            string trimMSG = subcodeItem.Substring(1, subcodeItem.Length - 2);

            return trimMSG;

        }
        #endregion
    }

}
