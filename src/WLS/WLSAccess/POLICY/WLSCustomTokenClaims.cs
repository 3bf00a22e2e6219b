/*
 * Carries the caller's authentication info and type strings in the nested AuthInfo class;
 * IssueMEAPSecurityToken rejects a null AuthInfo and copies Info and AuthType into the first token
 * request.
 */
using System.ServiceModel.Security.Tokens;
using System.IdentityModel.Policy;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY {
    public class WLSCustomTokenClaims {

        public WLSCustomTokenClaims() {
            /* do nothing */
        }

        public class AuthInfo {
            private string m_info;
            private string m_authType;
            /// <summary>
            /// Both values start null and stay so until their properties are set.
            /// </summary>
            public AuthInfo() {
                m_info = null;
                m_authType = null;
            }

            /**
             * authInfo
             */
            public string Info {
                get { return (m_info); }
                set { m_info = value; }
            }

            /**
             * authType
             */
            public string AuthType {
                get { return (m_authType); }
                set { m_authType = value; }
            }
        }
    }
}
