/*
 * Obtains, cancels and renews SAML 1.1 security tokens from a WS-Trust token service over WCF.
 * WLSSecurity is the entry point: it checks its arguments, picks a MEAPSecCtx for the credential
 * type, and hands the work to a new STSClientWrapper on each call. The wrapper builds a
 * WSTrustClient on a ClientSamlHttpBinding plus an STSClientBehavior for every operation, sends
 * RST or RSTR messages as SOAP 1.2 with WS-Addressing August 2004, and closes the messages and the
 * client in finally blocks. Issuing can take two round trips, with the server's AuthenticationData
 * fed back through the security context. The timeout, proxy and MTOM settings pass unchanged from
 * WLSSecurity into each binding.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Net;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.MSCTX;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY;
using System.IdentityModel.Tokens;
using System.Diagnostics;
using System.Xml;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY {
    /// <summary>
    /// WCF client proxy for the IWSTrust contract. Each operation forwards its raw Message to the
    /// channel and returns the reply Message, so callers build and parse the RST and RSTR bodies
    /// themselves. STSClientWrapper uses only the binding-and-address constructor.
    /// </summary>
    public class WSTrustClient : System.ServiceModel.ClientBase<IWSTrust>, IWSTrust {
        public WSTrustClient() {
        }

        /// <summary>
        /// The constructors that take a configuration name have ClientBase read the endpoint from
        /// application configuration.
        /// </summary>
        public WSTrustClient(string endpointConfigurationName) :
            base(endpointConfigurationName) {
        }

        public WSTrustClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public WSTrustClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public WSTrustClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress) {
        }

        public System.ServiceModel.Channels.Message IssueSecurityToken(System.ServiceModel.Channels.Message request) {
            return base.Channel.IssueSecurityToken(request);
        }

        public System.ServiceModel.Channels.Message IssueSecurityTokenResponse(System.ServiceModel.Channels.Message request) {
            return base.Channel.IssueSecurityTokenResponse(request);
        }

        public System.ServiceModel.Channels.Message CancelSecurityToken(System.ServiceModel.Channels.Message request) {
            return base.Channel.CancelSecurityToken(request);
        }

        public System.ServiceModel.Channels.Message RenewSecurityToken(System.ServiceModel.Channels.Message request) {
            return base.Channel.RenewSecurityToken(request);
        }
    }

    /// <summary>
    /// Performs one WS-Trust operation per call against a single endpoint. Every method builds its
    /// own WSTrustClient and closes it before returning, so an instance keeps no connection between
    /// calls, only the endpoint, timeout, proxy and MTOM settings.
    /// </summary>
    internal class STSClientWrapper {
        /// <summary>
        /// Format for the per-request Context URI; generateRSTContext replaces {0} with a new GUID.
        /// </summary>
        private const string FORMAT_RST_URI = "http://atom.com/Authentication/{0}";
        /// <summary>
        /// Joins a namespace and a local name with '#', giving the TokenType string for SAML 1.1
        /// requests.
        /// </summary>
        private const string FORMAT_TOKEN = "{0}#{1}";
        /// <summary>
        /// Upper bound on round trips in IssueMEAPSecurityToken: the first Issue request plus at
        /// most one RSTR continuation.
        /// </summary>
        private const int REQUEST_MAX_CNT = 2;
        // Endpoint address
        Uri m_endpoint;
        // Is the request passed through a proxy?
        bool m_proxy;
        // Is the message mtomEncoding?
        bool m_mtom;
        // DefaultTimeout
        int m_timeout = 60000;

        /// <summary>
        /// Only the endpoint is checked. The timeout passed in replaces the 60000 default and is
        /// handed to every ClientSamlHttpBinding created later.
        /// </summary>
        public STSClientWrapper(Uri i_endpoint,
                                  int i_timeout,
                                  bool i_proxy,
                                  bool i_mtom) {
            if (i_endpoint == null) {
                throw (new System.Exception("Illegal Endpoint."));
            }
            m_endpoint = i_endpoint;
            m_timeout = i_timeout;
            m_proxy = i_proxy;
            m_mtom = i_mtom;
        }

        /// <summary>
        /// Runs the issue handshake. The security context produces authentication data and an RST
        /// Issue is sent; if the reply lacks a token, its AuthData is fed back into the context and
        /// returned to the server as an RSTR. Returns the RequestedSecurityToken from the last
        /// reply, or throws when none came back. The security context is initialized here and
        /// closed in the finally block, on success or failure.
        /// </summary>
        public SecurityToken IssueMEAPSecurityToken(MEAPSecCtx i_mpSecCtx, WLSCustomTokenClaims.AuthInfo i_authInfo)
        {
            SecurityToken ret = null;
            // Both arguments are checked before any network object is built. A null context,
            // including the null that getSecurityContext returns for an unknown credential type,
            // therefore fails with no request sent.
            if (i_mpSecCtx == null) {
                throw new ArgumentNullException(GetType().Name + "." + MethodBase.GetCurrentMethod().Name + " Error Illegal SecurityContext.");
            }

            if (i_authInfo == null) {
                throw new ArgumentNullException(GetType().Name + "." + MethodBase.GetCurrentMethod().Name + " Error Illegal AuthInfo.");
            }

            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityToken requestSecurityToken = null;
            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse requestSecurityTokenResponse = null;
            int requestCount = 0;
            MEAPSecCtxData outD = null;
            MEAPSecCtxData continueD = null;
            WSTrustClient cl = null;
            Message mRequest = null;
            Message mResponse = null;
            Message msgRequest = null;
            Message msgResponse = null;
            try {
                // HTTP or HTTPS
                bool useSsl = false;
                // The scheme decides whether the binding is told to use SSL; any scheme other than
                // https, compared case-insensitively, yields a plain HTTP binding.
                if (0 == string.Compare("https", m_endpoint.Scheme, StringComparison.OrdinalIgnoreCase)) {
                    useSsl = true;
                }

                EndpointAddress ea = new EndpointAddress(m_endpoint);
                cl = new WSTrustClient(
                    new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.ClientSamlHttpBinding(m_timeout, m_proxy, m_mtom, useSsl, false),
                    ea);
                // Issue passes false to STSClientBehavior and sets no assertion ID, while cancel
                // and renew pass true and supply one.
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.STSClientBehavior stsClientBehavior = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.STSClientBehavior(false);
                cl.Endpoint.Behaviors.Add(stsClientBehavior);
                // Initialize is called once, before the first Authenticate in the loop; the Close
                // in the finally block pairs with it.
                i_mpSecCtx.Initialize();

                // Runs at most two passes. In pass one, Authenticate(null) seeds the RST, which is
                // sent as Issue, and the reply's Context is kept. If that reply has no token, pass
                // two hands the reply's AuthData back through outD and sends the result as an RSTR
                // under the same Context. The count then reaches 2 and ends the loop whether or
                // not a token arrived.
                while (true) {
                    // (i)New secCtx(null)
                    // (ii)Continue secCtx(before)
                    continueD = i_mpSecCtx.Authenticate(outD);

                    // requestSecurityToken is null only before the first pass, so it doubles as
                    // the first-pass marker.
                    if (requestSecurityToken == null) {
                        requestSecurityToken = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityToken();
                        // (i)New secCtx(null)
                        requestSecurityToken.RequestType = "http://schemas.xmlsoap.org/ws/2005/02/trust/Issue";
                        // With the SAML 1.1 token-profile names, this yields the profile 1.1
                        // namespace followed by #SAMLV1.1.
                        requestSecurityToken.TokenType = string.Format(FORMAT_TOKEN, SamlV11Constants.SamlV11Token11QName.Namespace, SamlV11Constants.SamlV11Token11QName.Name);
                        // A fresh GUID-based context for each call; it is replaced by the server's
                        // Context after the first reply.
                        requestSecurityToken.Context = generateRSTContext().ToString();
                        requestSecurityToken.AuthInfo = i_authInfo.Info;
                        requestSecurityToken.AuthType = i_authInfo.AuthType;
                        // The first request carries the whole AuthData element from the context,
                        // while the continuation sends only its InnerText.
                        requestSecurityToken.AuthData = continueD.AuthDataXml;

                        mRequest = Message.CreateMessage(
                            MessageVersion.Soap12WSAddressingAugust2004,
                            @"http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Issue",
                            requestSecurityToken);

                        // A process-wide setting: requests send their body without waiting for an
                        // HTTP 100 Continue reply, affecting ServicePoints created afterwards
                        // anywhere in the process.
                        System.Net.ServicePointManager.Expect100Continue = false;
                        // Adds RemoteCertValidate to the process-wide certificate callback on each
                        // request. For a combined delegate, the caller sees the return value of
                        // the last handler invoked, and this handler accepts a certificate only
                        // when SslPolicyErrors is None.
                        System.Net.ServicePointManager.ServerCertificateValidationCallback = (System.Net.Security.RemoteCertificateValidationCallback)Delegate.Combine(System.Net.ServicePointManager.ServerCertificateValidationCallback, new System.Net.Security.RemoteCertificateValidationCallback(this.RemoteCertValidate));
                        // The OperationContextScope makes an operation context current for the
                        // channel during the call and is disposed right after it.
                        using ((new OperationContextScope(cl.InnerChannel))) {
                            try
                            {
                                mResponse = cl.IssueSecurityToken(mRequest);
                            }
                            catch (System.ServiceModel.ProtocolException exception) {
                                // An HTTP 400 that arrives as a ProtocolException, whose inner
                                // WebException holds an HttpWebResponse, is rethrown as a
                                // SoapException with a default-constructed fault code. Any other
                                // ProtocolException propagates unchanged through the bare throw.
                                System.Net.WebException wexp = exception.InnerException as System.Net.WebException;
                                if (wexp != null)
                                {
                                    System.Net.HttpWebResponse resp = wexp.Response as System.Net.HttpWebResponse;
                                    if (resp != null)
                                    {
                                        // HTTP400
                                        if (resp.StatusCode == HttpStatusCode.BadRequest)
                                        {
                                            XmlQualifiedName faultCode = new XmlQualifiedName();
                                            throw new System.Web.Services.Protocols.SoapException("HTTP400.BadRequest.", faultCode);
                                        }
                                    }
                                }
                                throw;
                            }
                        }

                        // The reply body is parsed into an RSTR. Its Context and AuthData drive
                        // the next pass, and its RequestedSecurityToken ends the loop.
                        requestSecurityTokenResponse = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse(mResponse.GetReaderAtBodyContents());
                        requestCount += 1;
                        // The server's Context is copied into the RST so that the continuation in
                        // pass two reuses it.
                        requestSecurityToken.Context = requestSecurityTokenResponse.Context;
                    }
                    else {
                        // Continuation pass: an RSTR is built by hand rather than parsed, echoing
                        // the Context saved from the first reply.
                        requestSecurityTokenResponse = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse();
                        // (ii)Continue secCtx(before)
                        requestSecurityTokenResponse.Context = requestSecurityToken.Context;
                        requestSecurityTokenResponse.AuthData = continueD.AuthDataXml.InnerText;

                        msgRequest = Message.CreateMessage(
                            MessageVersion.Soap12WSAddressingAugust2004,
                            @"http://schemas.xmlsoap.org/ws/2005/02/trust/RSTR/Issue",
                            requestSecurityTokenResponse);

                        using ((new OperationContextScope(cl.InnerChannel))) {
                            try
                            {
                                // Sent through IssueSecurityTokenResponse, not IssueSecurityToken,
                                // with the RSTR/Issue action.
                                msgResponse = cl.IssueSecurityTokenResponse(msgRequest);
                            }
                            catch (System.ServiceModel.ProtocolException exception) {
                                System.Net.WebException wexp = exception.InnerException as System.Net.WebException;
                                if (wexp != null)
                                {
                                    System.IO.Stream stream = wexp.Response.GetResponseStream();
                                    using (System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
                                    {
                                        string data = reader.ReadToEnd();
                                    }

                                    // Same HTTP 400 mapping as in the first pass; other
                                    // ProtocolExceptions are rethrown as they are.
                                    System.Net.HttpWebResponse resp = wexp.Response as System.Net.HttpWebResponse;
                                    if (resp != null)
                                    {
                                        // HTTP400
                                        if (resp.StatusCode == HttpStatusCode.BadRequest)
                                        {
                                            XmlQualifiedName faultCode = new XmlQualifiedName();
                                            throw new System.Web.Services.Protocols.SoapException("HTTP400.BadRequest.", faultCode);
                                        }
                                    }
                                }
                                throw;
                            }
                        }

                        // Raising the count to 2 here ensures the loop ends after this pass.
                        requestSecurityTokenResponse = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse(msgResponse.GetReaderAtBodyContents());
                        requestCount += 1;
                    }

                    // For example, a token in the first reply ends the loop after one request;
                    // otherwise exactly two requests are sent.
                    if ((requestSecurityTokenResponse.RequestedSecurityToken != null) || (requestCount >= REQUEST_MAX_CNT))
                    {
                        break;
                    }

                    // Reached only when the loop continues. The server's AuthData string becomes
                    // the text of a wls:AuthenticationData element in the WLS namespace, which is
                    // passed to Authenticate on the next pass.
                    outD = new MEAPSecCtxData();

                    XmlDocument xDoc = new XmlDocument();
                    XmlElement authenticationDataXml = xDoc.CreateElement(WSTrustElementNames.WLS_PREFIX, WSTrustElementNames.WS_TRUST_AUTH_DATA_PARENT_ELEMENT_KEY, WSTrustElementNames.WLS_NS);
                    authenticationDataXml.InnerText = requestSecurityTokenResponse.AuthData;
                    outD.AuthDataXml = authenticationDataXml;
                }

                // A loop that ended on the request limit without a token throws here, and the
                // finally block still closes the context, the messages and the client.
                if (requestSecurityTokenResponse.RequestedSecurityToken != null) {
                    ret = requestSecurityTokenResponse.RequestedSecurityToken;
                }
                else
                {
                    throw new Exception("Illegal SecurityToken.");
                }
            }
            finally {
                // Runs first in the finally block, so the context is closed whether the handshake
                // succeeded or threw.
                i_mpSecCtx.Close();
                // Calls Close to cleanup
                // WCF mConected is by other successful requests.
                // If you do not Close the re-use of the connection, FaultException occurs.
                if (mRequest != null) {
                    mRequest.Close();
                    mRequest = null;
                }
                if (mResponse != null) {
                    mResponse.Close();
                    mResponse = null;
                }
                if (msgRequest != null) {
                    msgRequest.Close();
                    msgRequest = null;
                }
                if (msgResponse != null) {
                    msgResponse.Close();
                    msgResponse = null;
                }
                // WCF RST Close.
                if (cl != null) {
                    cl.Close();
                    cl = null;
                }
            }

            return (ret);
        }

        /// <summary>
        /// Sends a WS-Trust Cancel for a SAML token. The assertion ID goes both to the
        /// STSClientBehavior and into the RST, the reply is parsed and discarded, and the client
        /// and messages are closed in the finally block. There is no HTTP 400 mapping here, so a
        /// ProtocolException propagates unchanged.
        /// </summary>
        public void CancelToken(SecurityToken i_token) {
            if (i_token == null)
            {
                throw (new System.Exception("Illegal SecurityToken."));
            }

            WSTrustClient cl = null;
            Message mRequest = null;
            Message mResponse = null;
            try {
                // HTTP or HTTPS
                bool useSsl = false;
                // Compared ordinally here, so only the exact lower-case text https selects SSL.
                if (0 == string.Compare("https", m_endpoint.Scheme, StringComparison.Ordinal)) {
                    useSsl = true;
                }

                EndpointAddress ea = new EndpointAddress(m_endpoint);
                cl = new WSTrustClient(
                    new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.ClientSamlHttpBinding(m_timeout, m_proxy, m_mtom, useSsl, false),
                    ea);
                // Built with true and, just below, given the token's assertion ID.
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.STSClientBehavior stsClientBehavior = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.STSClientBehavior(true);
                cl.Endpoint.Behaviors.Add(stsClientBehavior);

                // The token is read as a SamlSecurityToken so that its assertion ID can be taken
                // from the assertion.
                SamlSecurityToken token = i_token as SamlSecurityToken;
                stsClientBehavior.AssertionID = token.Assertion.AssertionId;

                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityToken rspSecurityToken = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityToken();
                rspSecurityToken.TokenType = string.Format(FORMAT_TOKEN, SamlV11Constants.SamlV11Token11QName.Namespace, SamlV11Constants.SamlV11Token11QName.Name);
                rspSecurityToken.RequestType = "http://schemas.xmlsoap.org/ws/2005/02/trust/Cancel";
                // Each cancel gets its own GUID context; no context from an earlier issue is
                // reused.
                rspSecurityToken.Context = generateRSTContext().ToString();
                rspSecurityToken.AssertionID = token.Assertion.AssertionId;
                mRequest = Message.CreateMessage(
                        MessageVersion.Soap12WSAddressingAugust2004,
                        "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Cancel",
                        rspSecurityToken);

                // The same process-wide settings as in the issue path, applied again on each call.
                System.Net.ServicePointManager.Expect100Continue = false;
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (System.Net.Security.RemoteCertificateValidationCallback)Delegate.Combine(System.Net.ServicePointManager.ServerCertificateValidationCallback, new System.Net.Security.RemoteCertificateValidationCallback(this.RemoteCertValidate));
                using ((new OperationContextScope(cl.InnerChannel))) {
                    // The reply is parsed into an RSTR only to consume the body; nothing from it
                    // is returned.
                    mResponse = cl.CancelSecurityToken(mRequest);
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse rspSecurityTokenResponse = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse(mResponse.GetReaderAtBodyContents());
                    rspSecurityTokenResponse.Context = null;

                    Trace.WriteLine("CancelSecurityToken end.");
                }
            }
            finally {
                // Calls Close to cleanup
                // WCF mConected is by other successful requests.
                // If you do not Close the re-use of the connection, FaultException occurs.
                if (mRequest != null) {
                    mRequest.Close();
                    mRequest = null;
                }
                if (mResponse != null) {
                    mResponse.Close();
                    mResponse = null;
                }
                // WCF RST Close.
                if (cl != null) {
                    cl.Close();
                    cl = null;
                }
            }
        }

        /// <summary>
        /// Same flow as CancelToken, but with the Renew request type and action and a
        /// RenewSecurityToken call. The reply is parsed but not returned, so this method yields no
        /// renewed token.
        /// </summary>
        public void RenewToken(SecurityToken i_token){
            if (i_token == null) {
                throw (new System.Exception("Illegal SecurityToken."));
            }

            WSTrustClient cl = null;
            Message mRequest = null;
            Message mResponse = null;
            try {
                // HTTP or HTTPS
                bool useSsl = false;
                if (0 == string.Compare("https", m_endpoint.Scheme, StringComparison.Ordinal))
                {
                    useSsl = true;
                }

                EndpointAddress ea = new EndpointAddress(m_endpoint);
                cl = new WSTrustClient(
                    new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.ClientSamlHttpBinding(m_timeout, m_proxy, m_mtom, useSsl, false),
                    ea);
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.STSClientBehavior stsClientBehavior = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF.STSClientBehavior(true);
                cl.Endpoint.Behaviors.Add(stsClientBehavior);

                SamlSecurityToken token = i_token as SamlSecurityToken;
                stsClientBehavior.AssertionID = token.Assertion.AssertionId;

                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityToken rspSecurityToken = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityToken();
                rspSecurityToken.TokenType = string.Format(FORMAT_TOKEN, SamlV11Constants.SamlV11Token11QName.Namespace, SamlV11Constants.SamlV11Token11QName.Name);
                rspSecurityToken.RequestType = "http://schemas.xmlsoap.org/ws/2005/02/trust/Renew";
                rspSecurityToken.Context = generateRSTContext().ToString();
                rspSecurityToken.AssertionID = token.Assertion.AssertionId;
                mRequest = Message.CreateMessage(
                        MessageVersion.Soap12WSAddressingAugust2004,
                        "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Renew",
                        rspSecurityToken);

                System.Net.ServicePointManager.Expect100Continue = false;
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (System.Net.Security.RemoteCertificateValidationCallback)Delegate.Combine(System.Net.ServicePointManager.ServerCertificateValidationCallback, new System.Net.Security.RemoteCertificateValidationCallback(this.RemoteCertValidate));
                using ((new OperationContextScope(cl.InnerChannel))) {
                    // The parsed RSTR is dropped after its Context is cleared; nothing from the
                    // reply reaches the caller.
                    mResponse = cl.RenewSecurityToken(mRequest);
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse rspSecurityTokenResponse = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr.RequestSecurityTokenResponse(mResponse.GetReaderAtBodyContents());
                    rspSecurityTokenResponse.Context = null;

                    Trace.WriteLine("RenewSecurityToken end.");
                }
            }
            finally {
                // Calls Close to cleanup
                // WCF mConected is by other successful requests.
                // If you do not Close the re-use of the connection, FaultException occurs.
                if (mRequest != null) {
                    mRequest.Close();
                    mRequest = null;
                }
                if (mResponse != null) {
                    mResponse.Close();
                    mResponse = null;
                }
                // WCF RST Close.
                if (cl != null) {
                    cl.Close();
                    cl = null;
                }
            }
        }

        /// <summary>
        /// Builds a URI from FORMAT_RST_URI and Guid.NewGuid, so each request built here carries a
        /// distinct Context.
        /// </summary>
        private Uri generateRSTContext() {
            return new Uri(string.Format(FORMAT_RST_URI, Guid.NewGuid()));
        }

        /// <summary>
        /// Accepts a server certificate only when SslPolicyErrors is None; a name mismatch, a chain
        /// error or a missing certificate returns false.
        /// </summary>
        private bool RemoteCertValidate(System.Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }

    /// <summary>
    /// Public entry point for authenticate, cancel and renew. Each call checks its arguments,
    /// throwing SrvcInvalidParametertException with the WLSAccess module code and the API code, and
    /// then creates a new STSClientWrapper for the given URL with this object's timeout, proxy and
    /// MTOM settings.
    /// </summary>
    public class WLSSecurity {
        // Is the request passed through a proxy?
        bool m_proxy;
        // Is the message mtomEncoding?,
        bool m_mtom;
        // DefaultTimeout
        int m_timeout = 60000;

        /// <summary>
        /// Starts tracing with the XML path from InfoXMLFilePath and leaves the default settings in
        /// place. The public constructor does not chain to this one, so it does not start tracing.
        /// </summary>
        WLSSecurity() {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceStart(typeof(WLSSecurity), Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Stores the settings that every later wrapper and binding receives; the timeout is passed
        /// on as given, with no range check.
        /// </summary>
        public WLSSecurity(int i_timeout, bool i_proxy, bool i_mtom) {
            m_timeout = i_timeout;
            m_proxy = i_proxy;
            m_mtom = i_mtom;
        }

        /// <summary>
        /// Rejects a null or empty URL, a null credential and a null AuthInfo, in that order,
        /// before any network work. A URL that is not absolute makes new Uri throw
        /// UriFormatException instead of the parameter exception.
        /// </summary>
        public SecurityToken Authenticate(string i_stsUrl, MEAPCredential i_credential, WLSCustomTokenClaims.AuthInfo i_authInfo) {
            if ((i_stsUrl == null) ||
                (i_stsUrl.Length == 0)) {
                throw new SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ModuleErrId.WLSAccess, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode.WLSSecurity.Authenticate, "Illegal URL.");
            }
            if (i_credential == null) {
                throw new SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ModuleErrId.WLSAccess, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode.WLSSecurity.Authenticate, "Illegal Credential.");
            }

            if (i_authInfo == null) {
                throw new SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ModuleErrId.WLSAccess, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode.WLSSecurity.Authenticate, "Illegal AuthInfo.");
            }

            // The credential's runtime type picks the security context. A type not listed in
            // getSecurityContext gives null, which IssueMEAPSecurityToken rejects with
            // ArgumentNullException.
            MEAPSecCtx clCred = getSecurityContext(i_credential);

            STSClientWrapper stsWrapper = new STSClientWrapper(new Uri(i_stsUrl),m_timeout, m_proxy, m_mtom);
            
            return stsWrapper.IssueMEAPSecurityToken(clCred, i_authInfo);
        }

        /// <summary>
        /// Only the URL and the token are checked here; the wrapper repeats the null-token check
        /// and reads the assertion ID from the token as a SamlSecurityToken.
        /// </summary>
        public void CancelToken(string i_stsUrl, SecurityToken i_securityToken) {
            if ((i_stsUrl == null) ||
                (i_stsUrl.Length == 0)) {
                throw new SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ModuleErrId.WLSAccess, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode.WLSSecurity.CancelToken, "Illegal URL.");
            }
            if (i_securityToken == null) {
                throw new SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ModuleErrId.WLSAccess, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode.WLSSecurity.CancelToken, "No SecurityToken.");
            }

            STSClientWrapper stsWrapper = new STSClientWrapper(new Uri(i_stsUrl), m_timeout, m_proxy, m_mtom);
            stsWrapper.CancelToken(i_securityToken);
        }

        /// <summary>
        /// Mirrors CancelToken, using the RenewToken API code in its exceptions and sending a renew
        /// request.
        /// </summary>
        public void RenewToken(string i_stsUrl, SecurityToken i_securityToken) {
            if ((i_stsUrl == null) ||
                (i_stsUrl.Length == 0)) {
                throw new SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ModuleErrId.WLSAccess, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode.WLSSecurity.RenewToken, "Illegal URL.");
            }
            if (i_securityToken == null) {
                throw new SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ModuleErrId.WLSAccess, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode.WLSSecurity.RenewToken, "No SecurityToken.");
            }

            STSClientWrapper stsWrapper = new STSClientWrapper(new Uri(i_stsUrl),m_timeout, m_proxy, m_mtom);
            stsWrapper.RenewToken(i_securityToken);
        }

        /// <summary>
        /// Maps the credential's runtime type to a security context, testing NTLM, SDL, SDL2,
        /// Basic, Basic2 and DeptId in that order. The first match wins, so a subclass of an
        /// earlier-tested type gets that earlier type's context.
        /// </summary>
        private MEAPSecCtx getSecurityContext(MEAPCredential i_credential) {
            MEAPSecCtx retSecCtx = null;

            if (i_credential is NTLMCredential) {
                retSecCtx = new MEAPSecCtxNTLM(i_credential);
            }
            else if (i_credential is SDLCredential) {
                retSecCtx = new MEAPSecCtxSDL(i_credential);
            }
            else if (i_credential is SDL2Credential) {
                retSecCtx = new MEAPSecCtxSDL2(i_credential);
            }
            else if (i_credential is BasicCredential) {
                retSecCtx = new MEAPSecCtxBasic(i_credential);
            }
            else if (i_credential is Basic2Credential) {
                retSecCtx = new MEAPSecCtxBasic2(i_credential);
            }
            else if (i_credential is DeptIdCredential) {
                retSecCtx = new MEAPSecCtxDeptId(i_credential);
            }
            // Null when no branch matched.
            return (retSecCtx);
        }
    }
}
