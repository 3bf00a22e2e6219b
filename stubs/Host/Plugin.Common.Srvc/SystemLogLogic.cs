// Stand-in for the console's plug-in system log helper (Selnevel.ManagementConsole.Plugin.Common.Srvc.SystemLogLogic):
// writes security and warning entries of a plug-in page to the console's system log, with the
// user and host that made the request.
using System.Security.Principal;
using System.Web;
using Selnevel.ManagementConsole.Framework.SystemLog.Bll;
using Selnevel.ManagementConsole.Framework.SystemLog.Model;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    public static partial class SystemLogLogic
    {
        /// <summary>The signed-in user's name and the address of the requesting host.</summary>
        public static void GetUserAndHost(IPrincipal i_user, ref string o_user, ref string o_host)
        {
            o_user = i_user != null && i_user.Identity != null ? i_user.Identity.Name : string.Empty;
            HttpContext context = HttpContext.Current;
            o_host = context != null ? context.Request.UserHostAddress : string.Empty;
        }

        public static void SetSecurityLog(string i_message, string i_code, string i_user, string i_host)
        {
            Write(SystemLogInformation.Priority.NORMAL, i_message, i_code, i_user, i_host);
        }

        public static void SetWarningLog(string i_message, string i_code, string i_user, string i_host)
        {
            Write(SystemLogInformation.Priority.Warning, i_message, i_code, i_user, i_host);
        }

        private static void Write(SystemLogInformation.Priority i_priority, string i_message, string i_code, string i_user, string i_host)
        {
            new SystemLog().Add(i_user + "@" + i_host, i_code, i_priority, i_message);
        }
    }
}
