// Stand-in for the console's software-update check run in a page's OnInit
// (Selnevel.ManagementConsole.WebPage.Library.OnInitForUpdateSoftware): while the console's software
// is being updated, its pages are not to be used; a page that starts during an update is sent to
// the console's update notice instead.
// The stand-in's update state: the file named by appSetting "SoftwareUpdateMarkerFile" exists
// (the updater writes it at start and deletes it at the end); the notice page is appSetting
// "SoftwareUpdatePage" (default ~/SoftwareUpdate/Updating.aspx).
using System;
using System.Configuration;
using System.IO;
using System.Web;

namespace Selnevel.ManagementConsole.WebPage.Library
{
    public partial class OnInitForUpdateSoftware
    {
        private const string DefaultUpdatePage = "~/SoftwareUpdate/Updating.aspx";

        /// <summary>True while the console's software update is running.</summary>
        private static bool IsUpdating
        {
            get
            {
                string marker = ConfigurationManager.AppSettings["SoftwareUpdateMarkerFile"];
                return !string.IsNullOrEmpty(marker) && File.Exists(marker);
            }
        }

        /// <summary>
        /// Called from a page's OnInit: during an update, redirects the request to the update notice
        /// (the rest of the request is skipped); otherwise does nothing.
        /// </summary>
        public void OnInit()
        {
            HttpContext context = HttpContext.Current;
            if (context == null || !IsUpdating)
            {
                return;
            }
            string page = ConfigurationManager.AppSettings["SoftwareUpdatePage"];
            if (string.IsNullOrEmpty(page))
            {
                page = DefaultUpdatePage;
            }
            string target = VirtualPathUtility.ToAbsolute(page, context.Request.ApplicationPath);
            if (string.Equals(context.Request.Path, target, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            context.Response.Redirect(page, false);
            context.ApplicationInstance.CompleteRequest();
        }
    }
}
