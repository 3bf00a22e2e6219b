// Stand-in for the console's task settings display (Selnevel.ManagementConsole.WebPage.Component.TaskSettingsComponent):
// the block of a task detail page that shows a registered task's, or a task run's, console settings.
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;

namespace Selnevel.ManagementConsole.WebPage.Component.TaskSettingsComponent
{
    public partial class RegisteredTaskSettings : WebControl
    {
        public RegisteredTaskSettings() : base(HtmlTextWriterTag.Div)
        {
        }

        public int RegisteredTaskId { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RegisteredTaskInfo info = new RegisteredTask().Get(RegisteredTaskId);
            if (info == null)
            {
                return;
            }
            writer.WriteEncodedText(info.TaskName);
            writer.WriteBreak();
            writer.WriteEncodedText(info.Immediate ? "Run immediately"
                : "Run at " + info.StartTime.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
        }
    }

    public partial class ExecutedTaskSettings : WebControl
    {
        public ExecutedTaskSettings() : base(HtmlTextWriterTag.Div)
        {
        }

        public int ExecutedTaskId { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            ExecutedTaskInfo info = new ExecutedTask().Get(ExecutedTaskId);
            if (info == null)
            {
                return;
            }
            writer.WriteEncodedText(info.TaskName);
            writer.WriteBreak();
            writer.WriteEncodedText(info.Status + " " + info.StartTime.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
        }
    }
}
