// Stand-in for the console's guidance control (Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance):
// the line of help text under a page's title.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance
{
    public partial class Guidance : WebControl
    {
        public Guidance() : base(HtmlTextWriterTag.Div)
        {
        }

        public string Text { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(Text ?? string.Empty);
        }
    }
}
