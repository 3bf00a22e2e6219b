/*
 * String constants for the namespace, prefix and element names of WLS authentication data. The
 * class is abstract with a protected constructor, so it is used only through its static fields.
 */
using System.IdentityModel;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY {
    public abstract class WSTrustElementNames {
        protected WSTrustElementNames() { }

        public static readonly string XMLNS = "xmlns:";
        /// <summary>
        /// IssueMEAPSecurityToken combines WLS_PREFIX, this namespace and the AuthenticationData
        /// key to wrap the server's AuthData for the next security-context step.
        /// </summary>
        public static readonly string WLS_NS = "http://www.devicevendor.example/ns/active/meap/login";
        public static readonly string WLS_PREFIX = "wls";
        public static readonly string WS_TRUST_AUTH_DATA_PARENT_ELEMENT_KEY = "AuthenticationData";
        public static readonly string WLS_BASIC2_ELEMENT_KEY = "BasicAuthenticationData";

        public static readonly string WLS_BASIC_ELEMENT_KEY_ID = "Id";
        public static readonly string WLS_BASIC_ELEMENT_KEY_PASSWORD = "Password";
        public static readonly string WLS_BASIC_ELEMENT_KEY_DOMAIN = "Domain";
    }
}
