// Stand-in for the console's executed task list (Selnevel.ManagementConsole.WebPage.Component.ExecutedTaskList.ExecutedTaskList):
// the list of a plug-in's task runs on its execution log page.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

namespace Selnevel.ManagementConsole.WebPage.Component.ExecutedTaskList
{
    public partial class ExecutedTaskList : WebControl
    {
        private List<ExecutedTaskInfo> m_runs;

        public ExecutedTaskList() : base(HtmlTextWriterTag.Div)
        {
        }

        public int MenuId { get; set; }
        public int PluginId { get; set; }

        /// <summary>Reads the console's record of runs anew (the page's "update display").</summary>
        public void Reflesh()
        {
            m_runs = new ExecutedTask().GetAll();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (m_runs == null)
            {
                Reflesh();
            }
            foreach (ExecutedTaskInfo info in m_runs)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "?menu=" + MenuId + "&executedtaskid=" + info.LocalTaskIds.ExecutedTaskId);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText((info.TaskName ?? string.Empty) + " " + info.Status);
                writer.RenderEndTag();
                writer.WriteBreak();
            }
        }
    }
}
