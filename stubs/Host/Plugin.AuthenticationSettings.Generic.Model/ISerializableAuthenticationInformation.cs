// Stand-in for Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model.ISerializableAuthenticationInformation
// of the console (host): authentication information of one user for one target (device) that the
// console's authentication-settings store keeps in the table AuthInfoTableName.
namespace Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model
{
    public partial interface ISerializableAuthenticationInformation
    {
        /// <summary>Table the information is kept in.</summary>
        string AuthInfoTableName { get; }

        /// <summary>Assembly of the model class.</summary>
        string ModelAssembly { get; }

        /// <summary>User the information belongs to.</summary>
        long UserId { get; set; }

        /// <summary>Target (device) the information is for.</summary>
        long TargetId { get; set; }

        /// <summary>User id to read with, for a given user.</summary>
        long ImpersonateUserForGet(long i_originalUserId);

        /// <summary>User id to store with, for a given user.</summary>
        long ImpersonateUserForSet(long i_originalUserId);
    }
}
