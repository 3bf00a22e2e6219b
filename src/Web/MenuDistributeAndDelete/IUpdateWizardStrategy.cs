/*
 * Declares what an update wizard strategy supplies: view index, title, guidance, step and help ID,
 * plus hooks that take a DamUpdateLicenseWizard to set up its operation bar and handle load and
 * pre-render.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
    interface IUpdateWizardStrategy
    {
        int ViewIndex
        {
            get;
        }

        string Title
        {
            get;
        }

        string Guidance
        {
            get;
        }

        int Step { get; }

        string HelpId { get; }

        void InitializeOperationBar(DamUpdateLicenseWizard i_wizard);

        void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active);
        void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active);
    }
}
