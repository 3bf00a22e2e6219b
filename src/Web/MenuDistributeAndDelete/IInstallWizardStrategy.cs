/*
 * Defines what each install wizard strategy must supply: hooks that get the
 * DamInstallApplicationWizard for operation-bar setup, load and pre-render, plus its view index,
 * title, guidance, step and help id.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
	internal interface IInstallWizardStrategy
	{
		void InitializeOperationBar(DamInstallApplicationWizard i_wizard);
		void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active);
		void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active);
		int ViewIndex { get; }
		string Title { get; }
		string Guidance { get; }
		int Step { get; }
		string HelpId { get; }
	}
}
