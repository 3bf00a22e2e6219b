/*
 * Reads or writes a WS-Trust RSTR. The reading constructor takes the Context attribute and walks
 * the children. A SAML 1.1 assertion inside RequestedSecurityToken becomes a SamlSecurityToken,
 * and the text of the WLS AuthenticationData element becomes AuthData. Any other child is skipped.
 * Writing emits only Context and AuthData, so the token is available only on an instance read from
 * a reply, and the default constructor builds the outgoing continuation request.
 */
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Xml;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.RstRstr {
    /// <summary>
    /// WS-Trust (February 2005) RequestSecurityTokenResponse. Read from the STS reply (context,
    /// continuation AuthenticationData, the issued SAML 1.1 assertion), or written as the
    /// continuation request of an issue exchange.
    /// </summary>
    public class RequestSecurityTokenResponse : BodyWriter {
        /// <summary>
        /// Set only by the reading constructor, and only when the RequestedSecurityToken element
        /// holds a SAML assertion. Otherwise it stays null.
        /// </summary>
        private SecurityToken m_requestedSecurityToken;

        /// <summary>
        /// Buffered, like RequestSecurityToken, so the body can be written more than once.
        /// </summary>
        public RequestSecurityTokenResponse() : base(true) {
        }

        /// <summary>
        /// Reads the RSTR element the reader stands on.
        /// </summary>
        public RequestSecurityTokenResponse(XmlDictionaryReader reader) : base(true) {
            reader.MoveToContent();
            // Read before ReadStartElement, which moves the reader past the element's attributes.
            Context = reader.GetAttribute("Context");
            // Captured first because an empty element has no end tag. Returning early skips the
            // ReadEndElement that would otherwise fail.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement("RequestSecurityTokenResponse", RequestSecurityToken.WST_NS);
            if (isEmpty) {
                return;
            }
            reader.MoveToContent();
            // Runs until the reader stands on the RSTR end tag. The MoveToContent at the end of
            // each pass skips whitespace and comments between children.
            while (reader.IsStartElement()) {
                if (reader.IsStartElement("RequestedSecurityToken", RequestSecurityToken.WST_NS)) {
                    reader.ReadStartElement();
                    reader.MoveToContent();
                    if (reader.IsStartElement(SamlV11Constants.SamlAssertionQName.Name, SamlV11Constants.SamlAssertionQName.Namespace)) {
                        SamlAssertion assertion = new SamlAssertion();
                        // ReadXml consumes the assertion element and leaves the reader after it.
                        assertion.ReadXml(reader, new SamlSerializer(), WSSecurityTokenSerializer.DefaultInstance, null);
                        m_requestedSecurityToken = new SamlSecurityToken(assertion);
                    }
                    else {
                        // Content that is not a SAML assertion is skipped, so the token stays
                        // null.
                        reader.Skip();
                    }
                    reader.MoveToContent();
                    // Closes RequestedSecurityToken after its content.
                    reader.ReadEndElement();
                }
                else if (reader.IsStartElement(WSTrustElementNames.WS_TRUST_AUTH_DATA_PARENT_ELEMENT_KEY, WSTrustElementNames.WLS_NS)) {
                    // Takes the element's text and moves the reader past the element.
                    AuthData = reader.ReadElementContentAsString();
                }
                else {
                    // Unknown children are skipped whole, with their descendants.
                    reader.Skip();
                }
                reader.MoveToContent();
            }
            // Consumes the RSTR end tag, leaving the reader after the element.
            reader.ReadEndElement();
        }

        public string Context { get; set; }
        public string AuthData { get; set; }
        /// <summary>
        /// Read-only, with no setter.
        /// </summary>
        public SecurityToken RequestedSecurityToken { get { return m_requestedSecurityToken; } }

        protected override void OnWriteBodyContents(XmlDictionaryWriter writer) {
            writer.WriteStartElement(RequestSecurityToken.WST_PREFIX, "RequestSecurityTokenResponse", RequestSecurityToken.WST_NS);
            if (Context != null) {
                writer.WriteAttributeString("Context", Context);
            }
            if (AuthData != null) {
                // AuthData is written as text, so any markup in it is escaped.
                // RequestSecurityToken instead copies its AuthData as an XmlElement.
                writer.WriteElementString(WSTrustElementNames.WLS_PREFIX, WSTrustElementNames.WS_TRUST_AUTH_DATA_PARENT_ELEMENT_KEY, WSTrustElementNames.WLS_NS, AuthData);
            }
            writer.WriteEndElement();
        }
    }
}
