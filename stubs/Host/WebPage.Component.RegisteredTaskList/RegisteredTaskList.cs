// Stand-in for the console's registered task list (Selnevel.ManagementConsole.WebPage.Component.RegisteredTaskList.RegisteredTaskList):
// the list of a plug-in's registered tasks on its task menu page.
using System;
using System.IO;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;

namespace Selnevel.ManagementConsole.WebPage.Component.RegisteredTaskList
{
    public partial class RegisteredTaskList : WebControl
    {
        public RegisteredTaskList() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>The menu whose tasks are listed; the links open the menu's page with the task.</summary>
        public int MenuId { get; set; }
        public int PluginId { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string folder = ConfigurationManager.AppSettings["RegisteredTaskFolder"];
            folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(folder) ? "RegisteredTasks" : folder);
            if (!Directory.Exists(folder))
            {
                return;
            }
            RegisteredTask store = new RegisteredTask();
            foreach (string path in Directory.GetFiles(folder, "*.xml"))
            {
                int id;
                RegisteredTaskInfo info = int.TryParse(Path.GetFileNameWithoutExtension(path), out id) ? store.Get(id) : null;
                if (info == null)
                {
                    continue;
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "?menu=" + MenuId + "&taskid=" + info.TaskId);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(info.TaskName ?? string.Empty);
                writer.RenderEndTag();
                writer.WriteBreak();
            }
        }
    }
}
