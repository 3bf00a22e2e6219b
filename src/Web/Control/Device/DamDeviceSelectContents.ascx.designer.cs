// Fields of the controls that the page's markup (not part of the first commit) declares, in the style of
// a Visual Studio designer file, typed from their uses in DamDeviceSelectContents.ascx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    public partial class DamDeviceSelectContents
    {
        protected global::System.Web.UI.WebControls.GridView asp_grvDeviceList;
        protected global::System.Web.UI.WebControls.Image asp_imgDListTop;
        protected global::System.Web.UI.WebControls.Label asp_lblDeviceTitle;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_upperPagingNaviDeviceList;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_lowerPagingNaviDeviceList;
        protected global::System.Web.UI.WebControls.Panel asp_pnlDeviceListArea;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar.ToolBar asp_toolBarDeviceList;
    }
}
