// Stand-in for the console's schedule settings control (Selnevel.ManagementConsole.Framework.UI.ScheduleSet.ScheduleSet):
// the part of a task wizard where the user sets when a task runs.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.ScheduleSet
{
    public partial class ScheduleSet : WebControl, INamingContainer
    {
        public enum DisplayType
        {
            Confirm,
            MAIL,
        }
    }
}
