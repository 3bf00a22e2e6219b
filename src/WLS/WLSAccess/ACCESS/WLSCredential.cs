/*
 * Base holder for a credential's authentication type and its info string; subclasses set both in
 * their constructors, and because AuthType has no setter the type is fixed after construction,
 * while any caller may overwrite Info.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS
{
    public class WLSCredential
    {
        public static readonly string INFO_SDL = "SDL";
        public static readonly string INFO_BASIC = "BASIC";
        public static readonly string INFO_BASIC2 = "Basic2";
        public static readonly string INFO_NTLM = "NTLM";
        public static readonly string INFO_DEPTID = "DepartmentID";
        public static readonly string INFO_DEPTID_SFP = "DepartmentIdSFP";

        /// <summary>
        /// Nothing in this class assigns it, so an instance whose subclass does not set it reports
        /// SDL, the enum's first member.
        /// </summary>
        protected  AuthenticationType m_authType;
        protected  string m_info;

        /// <summary>
        /// 認証タイプ
        /// </summary>
        public  AuthenticationType AuthType
        {
            get { return m_authType; }
        }

        /// <summary>
        /// 認証情報
        /// </summary>
        public virtual string Info
        {
            get { return m_info; }
            set { m_info = value; }
        }
    }
}
