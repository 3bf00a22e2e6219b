// Fields of the controls that the page's markup declares, in the style of
// a Visual Studio designer file, typed from their uses in DamLicenseInfoPage.aspx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages
{
    public partial class DamLicenseInfoPage
    {
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.BottomOperationBar asp_bottomOperationBar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl asp_divLicenseInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl asp_divNativeInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl asp_divPackageInfo;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamLicenseInfoCtrl asp_DamLicenseInfoCtrl;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamLicensePackageInfoCtrl asp_DamLicensePackageInfoCtrl;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamNativeLicenseInfoCtrl asp_DamNativeLicenseInfoCtrl;
    }
}
