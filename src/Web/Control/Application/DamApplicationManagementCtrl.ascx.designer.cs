// Fields of the controls that the page's markup (not part of the first commit) declares, in the style of
// a Visual Studio designer file, typed from their uses in DamApplicationManagementCtrl.ascx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    public partial class DamApplicationManagementCtrl
    {
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationListCtrl AppListPage1;
        protected global::System.Web.UI.HtmlControls.HtmlTable asp_selectTable;
    }
}
