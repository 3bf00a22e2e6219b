// Stand-in for the console's executed task list (Selnevel.ManagementConsole.WebPage.Component.ExecutedTaskList.ExecutedTaskList):
// the list of a plug-in's task runs on its execution log page.
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

namespace Selnevel.ManagementConsole.WebPage.Component.ExecutedTaskList
{
    public partial class ExecutedTaskList : WebControl
    {
        private bool m_reload = true;

        public ExecutedTaskList() : base(HtmlTextWriterTag.Div)
        {
        }

        public int MenuId { get; set; }
        public int PluginId { get; set; }

        /// <summary>Whether the list is read anew when the page is shown (false keeps the last one).</summary>
        public bool Reflesh
        {
            get { return m_reload; }
            set { m_reload = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ExecutedTaskInfo info in new ExecutedTask().GetAll())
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
