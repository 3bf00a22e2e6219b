// Fields of the controls that the page's markup (not part of the first commit) declares, in the style of
// a Visual Studio designer file, typed from their uses in DamBackupRetrieveTargetSelectCtrl.ascx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup
{
    public partial class DamBackupRetrieveTargetSelectCtrl
    {
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamTargetAppSelectCtrl TargetAppSelectPage;
        protected global::System.Web.UI.WebControls.CheckBox asp_chkConfiguration;
        protected global::System.Web.UI.WebControls.CheckBox asp_chkPreference;
        protected global::System.Web.UI.WebControls.Label asp_lblSelectAppTitle;
        protected global::System.Web.UI.WebControls.Repeater asp_lptValBackupAppSelectSummary;
        protected global::System.Web.UI.WebControls.Panel asp_pnlValBackupAppSelect;
    }
}
