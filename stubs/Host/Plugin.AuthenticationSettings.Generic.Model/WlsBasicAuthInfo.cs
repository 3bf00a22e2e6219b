// Stand-in for Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model.WlsBasicAuthInfo of the
// console (host): WLS Basic authentication (account, password, domain) of a user for a device, kept by AuthenticationSetting<WlsBasicAuthInfo>.
using System;

namespace Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model
{
    [Serializable]
    public partial class WlsBasicAuthInfo : ISerializableAuthenticationInformation
    {
        public WlsBasicAuthInfo()
        {
        }

        public WlsBasicAuthInfo(long i_userId, long i_targetId, string i_account, string i_password, string i_domain)
        {
            UserId = i_userId;
            TargetId = i_targetId;
            Account = i_account;
            Password = i_password;
            Domain = i_domain;
        }

        public string AuthInfoTableName
        {
            get { return "WlsAuthBasic"; }
        }

        public string ModelAssembly
        {
            get { return typeof(WlsBasicAuthInfo).Assembly.GetName().Name; }
        }

        public long UserId { get; set; }

        public long TargetId { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        public long ImpersonateUserForGet(long i_originalUserId)
        {
            return i_originalUserId;
        }

        public long ImpersonateUserForSet(long i_originalUserId)
        {
            return i_originalUserId;
        }
    }
}
