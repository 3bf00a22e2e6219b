/*
 * Defines the contract for one backup-retrieve wizard step: an operation-bar setup call, load and
 * pre-render hooks that take the wizard and a flag for whether the step is active, and read-only
 * view, title, guidance, step and help values.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    interface IBackupRetrieveWizardStrategy
    {
        void InitializeOperationBar(DamBackupRetrieveWizard i_wizard);

        void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active);
        void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active);

        int ViewIndex { get; }
        string Title { get; }
        string Guidance { get; }
        int Step { get; }
        string HelpId { get; }
    }
}
