// Stand-in for Selnevel.ManagementConsole.Framework.UserManagement.Model.UserInformation of the console (host):
// one user account of the console.
namespace Selnevel.ManagementConsole.Framework.UserManagement.Model
{
    public partial class UserInformation
    {
        public long UserId { get; set; }
    }
}
