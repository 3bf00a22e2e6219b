// Fields of the controls that the page's markup declares, in the style of
// a Visual Studio designer file, typed from their uses in DamUpdateLicenseWizard.aspx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
    public partial class DamUpdateLicenseWizard
    {
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationManagementCtrl AppSelectPage;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamAuthDevice DeviceAuthPage;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamLicenseSelectCtrl LicSelectPage;
        protected global::Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DeviceSelect_ipv6 DeviceSelectPage;
        protected global::Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DeviceSelectListFilter_ipv6 PageFilterList;
        protected global::Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DeviceSelectFilterDetail_ipv6 PageFilterDetail;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages.DamTaskSettingPage TaskSettingPage;
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages.DamTaskConfirmPage TaskConfirmPage;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.BottomOperationBar asp_bottomOperationBar;
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;
        protected global::System.Web.UI.WebControls.Label asp_lblEditTaskTitle;
        protected global::System.Web.UI.WebControls.Label asp_lblRegisterResult;
        protected global::System.Web.UI.WebControls.MultiView asp_mlvWizardPages;
        protected global::System.Web.UI.WebControls.Panel asp_pnlEditTask;

        // Members the ASP.NET page compiler generates into the page class (as in the code-behind of the sibling pages).
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
    }
}
