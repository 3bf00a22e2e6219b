// Stand-in for the console's menu request dispatcher (Selnevel.ManagementConsole.WebPage.Library.MenuRequestDispatcher):
// a menu page that registers tasks is opened with the task to edit or recover in its query
// ("taskid"); the dispatcher hands that id to the page through the request's items, where
// HttpContextKey reads it under "task id to edit/recover".
using System;
using System.Globalization;
using System.Web;
using Selnevel.ManagementConsole.Framework.Plugin.Model;

namespace Selnevel.ManagementConsole.WebPage.Library
{
    public static partial class MenuRequestDispatcher
    {
        public static void DispatchMenuRequest(HttpContext i_context, IMenuWithTask i_page)
        {
            if (i_context == null) throw new ArgumentNullException("i_context");
            if (i_page == null) throw new ArgumentNullException("i_page");
            string taskId = i_context.Request.QueryString["taskid"];
            int id;
            if (!string.IsNullOrEmpty(taskId) && int.TryParse(taskId, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                i_context.Items["task id to edit/recover"] = id;
            }
        }
    }
}
