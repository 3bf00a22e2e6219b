// Stand-in for Selnevel.ManagementConsole.Framework.SystemLog.Model.SystemLogInformation of the console (host):
// the priorities of a console system-log entry.
namespace Selnevel.ManagementConsole.Framework.SystemLog.Model
{
    public partial class SystemLogInformation
    {
        public enum Priority
        {
            Error,
            Warning,
            NORMAL,
            Information,
            Low,
        }
    }
}
