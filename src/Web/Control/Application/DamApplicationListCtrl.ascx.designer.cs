// Fields of the controls that the page's markup (not part of the first commit) declares, in the style of
// a Visual Studio designer file, typed from their uses in DamApplicationListCtrl.ascx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    public partial class DamApplicationListCtrl
    {
        protected global::System.Web.UI.WebControls.GridView asp_grvApplicationList;
        protected global::System.Web.UI.WebControls.Label asp_lblGridViewItemCount;
        protected global::System.Web.UI.WebControls.Label asp_lblGridViewTitle;
        protected global::System.Web.UI.WebControls.Image asp_imgApplicationListTop;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_upperPagingNavigator;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_lowerPagingNavigator;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar.ToolBar asp_toolBar;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar.ToolBar asp_toolBarNoLEA;
        protected global::System.Web.UI.WebControls.Repeater asp_lptValAppSummary;
        protected global::System.Web.UI.WebControls.Panel asp_pnlValApp;
    }
}
