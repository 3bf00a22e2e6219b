/*
 * Defines the credential types that a caller hands to WLSClient.Authenticate. The abstract base
 * stores an AuthenticationType and an Info string, and each subclass constructor sets the type
 * tag. WLSClient reads that tag to choose the cast and the MEAPCredential it builds, so the tag
 * must match the subclass. Each subclass overrides Info so that it reads the shared m_info field,
 * and m_info holds a fixed label for SDL and Basic and the domain for NTLM.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS {
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.MSCTX;
    using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY.WLSCustomTokenClaims;

    /// <summary>
    /// User credential.
    /// </summary>
    public abstract class WLSCredential
    {
        /// <summary>
        /// Stays Unknown unless a subclass constructor sets it, and WLSClient.Authenticate has no
        /// case for Unknown.
        /// </summary>
        protected AuthenticationType m_authType = AuthenticationType.Unknown;
        protected string m_info = string.Empty;

        protected WLSCredential()
        {
        }
        public AuthenticationType AuthenticationType
        {
            get { return m_authType; }
        }
        /// <summary>
        /// This base auto-property has its own backing field separate from m_info; each subclass
        /// here overrides it to read m_info instead.
        /// </summary>
        public virtual string Info { get; set; }


        protected static readonly string INFO_SDL = "This Device";
        protected static readonly string INFO_SDL2 = "This Device";
        protected static readonly string INFO_BASIC = "Basic Authentication";
        protected static readonly string INFO_BASIC2 = "LDAP";
        protected static readonly string INFO_DEPTID = "DeptID";
        /// <summary>
        /// Matches the text that WLSClient.Authenticate compares, case-sensitively, to decide
        /// whether a DeptID login sends the job owner.
        /// </summary>
        protected static readonly string INFO_DEPTID_SFP = "DA-SFP";
    }

    public class WLSCredentialSDL : WLSCredential
    {
        private string m_userName = string.Empty;
        private string m_password = string.Empty;

        public WLSCredentialSDL()
        {
            m_authType = AuthenticationType.SDL;
            m_info = INFO_SDL;
        }
        public WLSCredentialSDL(string i_userName, string i_password)
        {
            m_authType = AuthenticationType.SDL;
            m_info = INFO_SDL;
            m_userName = i_userName;
            m_password = i_password;
        }

        /// <summary>
        /// Info starts as the fixed "This Device" label; setting it changes only the AuthInfo.Info
        /// that is sent, not the authentication type.
        /// </summary>
        public override string Info { get { return m_info; } set { m_info = value; } }
        public string UserName { get { return m_userName; } set { m_userName = value; } }
        public string Password { get { return m_password; } set { m_password = value; } }
    }


    public class WLSCredentialSDL2 : WLSCredential
    {
        private string m_userName = string.Empty;
        private string m_password = string.Empty;

        public WLSCredentialSDL2()
        {
            m_authType = AuthenticationType.SDL2;
            m_info = INFO_SDL2;
        }
        public WLSCredentialSDL2(string i_userName, string i_password)
        {
            m_authType = AuthenticationType.SDL2;
            m_info = INFO_SDL2;
            m_userName = i_userName;
            m_password = i_password;
        }

        public override string Info { get { return m_info; } set { m_info = value; } }
        public string UserName { get { return m_userName; } set { m_userName = value; } }
        public string Password { get { return m_password; } set { m_password = value; } }
    }


    public class WLSCredentialNTLM : WLSCredential
    {
        private string m_userName = string.Empty;
        private string m_password = string.Empty;
        private string m_domain = string.Empty;

        public WLSCredentialNTLM()
        {
            m_authType = AuthenticationType.NTLM;
        }
        public WLSCredentialNTLM(string i_userName, string i_password, string i_domain)
        {
            m_authType = AuthenticationType.NTLM;
            m_userName = i_userName;
            m_password = i_password;
            // Domain and Info start out equal; the Domain setter keeps them in step afterwards.
            m_domain = m_info = i_domain;
        }

        /// <summary>
        /// Only the getter is overridden, so for NTLM the reported Info always reflects m_info,
        /// which is the domain.
        /// </summary>
        public override string Info { get { return m_info; } }
        public string UserName { get { return m_userName; } set { m_userName = value; } }
        public string Password { get { return m_password; } set { m_password = value; } }
        public string Domain { get { return m_domain; } set { m_domain = m_info = value; } }
    }


    public class WLSCredentialBasic : WLSCredential
    {
        private string m_userName = string.Empty;
        private string m_password = string.Empty;
        private string m_domain = string.Empty;

        public WLSCredentialBasic()
        {
            m_authType = AuthenticationType.Basic;
            m_info = INFO_BASIC;
        }
        public WLSCredentialBasic(string i_userName, string i_password, string i_domain)
        {
            m_authType = AuthenticationType.Basic;
            m_info = INFO_BASIC;
            m_userName = i_userName;
            m_password = i_password;
            // Unlike NTLM, the domain is stored separately, and Info keeps the "Basic
            // Authentication" label whatever the domain is.
            m_domain = i_domain;
        }

        public override string Info { get { return m_info; } set { m_info = value; } }
        public string UserName { get { return m_userName; } set { m_userName = value; } }
        public string Password { get { return m_password; } set { m_password = value; } }
        public string Domain { get { return m_domain; } set { m_domain = value; } }
    }
}
