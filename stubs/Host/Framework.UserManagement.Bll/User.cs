// Stand-in for Selnevel.ManagementConsole.Framework.UserManagement.Bll.User of the console (host): the
// console's user accounts. Here the local (console-own, not directory) users are the ids listed, comma-
// separated, in the appSettings key "LocalUserIds"; none when the key is not set.
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using Selnevel.ManagementConsole.Framework.UserManagement.Model;

namespace Selnevel.ManagementConsole.Framework.UserManagement.Bll
{
    public partial class User
    {
        /// <summary>The console's local users.</summary>
        public List<UserInformation> GetLocalUsers()
        {
            List<UserInformation> users = new List<UserInformation>();
            string ids = ConfigurationManager.AppSettings["LocalUserIds"];
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string id in ids.Split(','))
                {
                    UserInformation user = new UserInformation();
                    user.UserId = long.Parse(id.Trim(), CultureInfo.InvariantCulture);
                    users.Add(user);
                }
            }
            return users;
        }
    }
}
