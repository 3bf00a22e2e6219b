// Stand-in for the console's plug-in installation result control (Selnevel.ManagementConsole.WebPage.Default.PluginInstallationResult):
// tells the user whether a plug-in's first-time setup succeeded.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.WebPage.Default
{
    public partial class PluginInstallationResult : WebControl
    {
        public PluginInstallationResult() : base(HtmlTextWriterTag.P)
        {
        }

        public bool Success { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(Success ? "The plug-in has been set up." : "Setting up the plug-in failed.");
        }
    }
}
