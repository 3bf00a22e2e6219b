// Stand-in for the console's grouped radio button (Selnevel.ManagementConsole.Framework.UI.PluginUiControl.RadioButtonEx):
// a radio button that keeps its group across the rows of a grid.
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.PluginUiControl.RadioButtonEx
{
    public partial class RadioButtonEx : RadioButton
    {
        /// <summary>
        /// Set on a row's button when the grid binds: the button then takes its checked state
        /// from the posted group value instead of its own name.
        /// </summary>
        public bool IsInit { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            if (IsInit && Page != null && Page.IsPostBack)
            {
                string posted = Page.Request.Form[GroupName];
                if (posted != null)
                {
                    Checked = posted == UniqueID;
                }
            }
        }
    }
}
