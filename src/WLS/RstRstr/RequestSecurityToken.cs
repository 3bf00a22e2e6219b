/*
 * Writes a WS-Trust RST body as a WCF BodyWriter. Properties are checked in a fixed order:
 * TokenType, RequestType, AuthInfo, AuthType, the AuthData element and then the target reference.
 * Each one produces output only when it is non-null, so one class serves Issue requests, which
 * carry authentication data, and Cancel or Renew requests, which carry an AssertionID. AuthInfo
 * and AuthType go into the WLS namespace, and the other elements into the wst namespace.
 */
using System.ServiceModel.Channels;
using System.Xml;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr {
    /// <summary>
    /// WS-Trust (February 2005) RequestSecurityToken body that STSClientWrapper sends for Issue,
    /// Cancel and Renew. Values left null are not written.
    /// </summary>
    public class RequestSecurityToken : BodyWriter {
        public const string WST_NS = "http://schemas.xmlsoap.org/ws/2005/02/trust";
        public const string WST_PREFIX = "wst";
        public const string WSSE_NS = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string WSSE_PREFIX = "wsse";

        /// <summary>
        /// Passing true marks the body as buffered, so WCF may write it more than once, for example
        /// when the message is copied.
        /// </summary>
        public RequestSecurityToken() : base(true) {
        }

        public string Context { get; set; }
        public string TokenType { get; set; }
        public string RequestType { get; set; }
        public string AuthInfo { get; set; }
        public string AuthType { get; set; }
        /// <summary>
        /// The wls:AuthenticationData element of the first pass, written as it is.
        /// </summary>
        public XmlElement AuthData { get; set; }
        /// <summary>
        /// Assertion ID of the token that a Cancel or Renew request refers to.
        /// </summary>
        public string AssertionID { get; set; }

        protected override void OnWriteBodyContents(XmlDictionaryWriter writer) {
            // Every child element below is written inside this root element, which is closed only
            // by the last line of the method.
            writer.WriteStartElement(WST_PREFIX, "RequestSecurityToken", WST_NS);
            if (Context != null) {
                // The attribute must be written straight after the start element, before any child
                // content, or the XmlWriter rejects it.
                writer.WriteAttributeString("Context", Context);
            }
            if (TokenType != null) {
                writer.WriteElementString(WST_PREFIX, "TokenType", WST_NS, TokenType);
            }
            if (RequestType != null) {
                writer.WriteElementString(WST_PREFIX, "RequestType", WST_NS, RequestType);
            }
            if (AuthInfo != null) {
                writer.WriteElementString(WSTrustElementNames.WLS_PREFIX, "AuthInfo", WSTrustElementNames.WLS_NS, AuthInfo);
            }
            if (AuthType != null) {
                writer.WriteElementString(WSTrustElementNames.WLS_PREFIX, "AuthType", WSTrustElementNames.WLS_NS, AuthType);
            }
            if (AuthData != null) {
                // The element is copied whole with its own namespace and children, unlike the
                // string values above.
                AuthData.WriteTo(writer);
            }
            if (AssertionID != null) {
                // The request type names the target element: .../Cancel -> CancelTarget, .../Renew -> RenewTarget.
                string target = (RequestType != null && RequestType.EndsWith("/Renew")) ? "RenewTarget" : "CancelTarget";
                writer.WriteStartElement(WST_PREFIX, target, WST_NS);
                writer.WriteStartElement(WSSE_PREFIX, "SecurityTokenReference", WSSE_NS);
                writer.WriteStartElement(WSSE_PREFIX, "KeyIdentifier", WSSE_NS);
                // ValueType is the SAML 1.1 value type as namespace + "#" + local name.
                writer.WriteAttributeString("ValueType", SamlV11Constants.SamlV11ValueTypeQName.Namespace + "#" + SamlV11Constants.SamlV11ValueTypeQName.Name);
                writer.WriteString(AssertionID);
                // KeyIdentifier, SecurityTokenReference and the target are closed in reverse order
                // of opening.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
