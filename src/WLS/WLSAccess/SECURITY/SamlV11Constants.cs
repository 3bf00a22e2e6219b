/*
 * Fixed XML qualified names for SAML 1.1 tokens and assertions, shared as static readonly fields
 * of a sealed class that cannot be instantiated.
 */
using System.Xml;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY {
    public sealed class SamlV11Constants {
        // These fields are static, but immutable.
        public static readonly XmlQualifiedName SamlV11ValueTypeQName = new XmlQualifiedName("SAMLAssertionID", "http://docs.oasis-open.org/wss/oasis-wss-saml-token-profile-1.0");
        /// <summary>
        /// STSClientWrapper formats this namespace and name as namespace#name to fill TokenType in
        /// issue, cancel and renew requests.
        /// </summary>
        public static readonly XmlQualifiedName SamlV11Token11QName = new XmlQualifiedName("SAMLV1.1", "http://docs.oasis-open.org/wss/oasis-wss-saml-token-profile-1.1");
        public static readonly XmlQualifiedName SamlV11QName = new XmlQualifiedName("samlv11", "urn:oasis:names:tc:SAML:1.0:assertion");
        /// <summary>
        /// Assertion and AuthenticationStatement reuse the namespace of SamlV11QName, so all three
        /// stay in step if it changes.
        /// </summary>
        public static readonly XmlQualifiedName SamlAssertionQName = new XmlQualifiedName("Assertion", SamlV11QName.Namespace);
        /// <summary>
        /// The attribute names are built without a namespace, matching unqualified XML attributes.
        /// </summary>
        public static readonly XmlQualifiedName SamlAssertionIdAttrQName = new XmlQualifiedName("AssertionID");
        public static readonly XmlQualifiedName SamlAssertionMajorVersionAttrQName = new XmlQualifiedName("MajorVersion");
        public static readonly XmlQualifiedName SamlAssertionMinorVersionAttrQName = new XmlQualifiedName("MinorVersion");
        public static readonly XmlQualifiedName SamlAssertionIssueInstantAttrQName = new XmlQualifiedName("IssueInstant");
        public static readonly XmlQualifiedName SamlAssertionIssuerAttrQName = new XmlQualifiedName("Issuer");
        public static readonly XmlQualifiedName AuthnStatementQName = new XmlQualifiedName("AuthenticationStatement", SamlV11QName.Namespace);

        /// <summary>
        /// Private, so only the static fields are used.
        /// </summary>
        SamlV11Constants() { }
    }
}
