// Stand-in for Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model.CpcaAuthInfo of the
// console (host): CPCA (device administrator) authentication of a user for a device, kept by AuthenticationSetting<CpcaAuthInfo>.
using System;

namespace Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model
{
    [Serializable]
    public partial class CpcaAuthInfo : ISerializableAuthenticationInformation
    {
        public CpcaAuthInfo()
        {
        }

        public CpcaAuthInfo(long i_userId, long i_targetId, string i_systemAdminId, string i_password)
        {
            UserId = i_userId;
            TargetId = i_targetId;
            SystemAdminId = i_systemAdminId;
            Password = i_password;
        }

        public string AuthInfoTableName
        {
            get { return "WlsAuthCpca"; }
        }

        public string ModelAssembly
        {
            get { return typeof(CpcaAuthInfo).Assembly.GetName().Name; }
        }

        public long UserId { get; set; }

        public long TargetId { get; set; }

        public string SystemAdminId { get; set; }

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
