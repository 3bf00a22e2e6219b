// Fields of the controls that the page's markup declares, in the style of
// a Visual Studio designer file, typed from their uses in DamApplicationInfoPage.aspx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages
{
    public partial class DamApplicationInfoPage
    {
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.BottomOperationBar asp_bottomOperationBar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl asp_divAppInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl asp_divNativePackageInfo;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationInfoCtrl DamApplicationInfoCtrl1;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamNativeOptionPackageInfoCtrl DamNativeOptionPackageInfo;
    }
}
