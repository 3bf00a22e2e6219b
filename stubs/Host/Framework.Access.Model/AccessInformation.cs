// Stand-in for the console's access model (Selnevel.ManagementConsole.Framework.Access.Model.AccessInformation).
namespace Selnevel.ManagementConsole.Framework.Access.Model
{
    public partial class AccessInformation
    {
        /// <summary>Privileges in rising order: a higher value may do all that a lower one may.</summary>
        public enum Privilege
        {
            None = 0,
            Read = 1,
            Write = 2,
            Administrator = 3,
        }
    }
}
