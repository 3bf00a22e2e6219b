using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.WebPage.Library;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
    /// <summary>
    /// Provide strategy interface used for uninstall wizard.
    /// </summary>
    interface IUninstallWizardStrategy
    {
        /// <summary>
        /// Initialize the operation bar in the wizard.
        /// </summary>
        /// <param name="i_wizard">The uninstall wizard object.</param>
        void InitializeOperationBar(DamUninstallApplicationWizard i_wizard);

        /// <summary>
        /// Called for every step on each page load; i_active says whether this step is the one
        /// currently shown, so inactive steps can skip their own setup.
        /// </summary>
        void OnLoad(DamUninstallApplicationWizard i_wizard, bool i_active);
        void OnPreRender(DamUninstallApplicationWizard i_wizard, bool i_active);
        /// <summary>
        /// Index of the view that holds this step's controls in the wizard.
        /// </summary>
        int ViewIndex { get; }
        string Title { get; }
        string Guidance { get; }
        int Step { get; }
        string HelpId { get; }
    }
}
