// Stand-in for Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model.WlsSdlAuthInfo of the
// console (host): WLS SDL authentication (account, password) of a user for a device, kept by AuthenticationSetting<WlsSdlAuthInfo>.
using System;

namespace Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model
{
    [Serializable]
    public partial class WlsSdlAuthInfo : ISerializableAuthenticationInformation
    {
        public WlsSdlAuthInfo()
        {
        }

        public WlsSdlAuthInfo(long i_userId, long i_targetId, string i_account, string i_password)
        {
            UserId = i_userId;
            TargetId = i_targetId;
            Account = i_account;
            Password = i_password;
        }

        public string AuthInfoTableName
        {
            get { return "WlsAuthSdl"; }
        }

        public string ModelAssembly
        {
            get { return typeof(WlsSdlAuthInfo).Assembly.GetName().Name; }
        }

        public long UserId { get; set; }

        public long TargetId { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }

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
