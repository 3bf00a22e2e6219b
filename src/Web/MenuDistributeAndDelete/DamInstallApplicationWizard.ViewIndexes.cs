// The view and step positions of the wizard's views; its strategies name them through these
// enums. The order is that of the views in the page's MultiView.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
    public partial class DamInstallApplicationWizard
    {
		/// <summary>
		/// ビューのインデックス
		/// </summary>
		internal enum ViewIndexes
		{
			AppSelectPage,
			DeviceSelectPage,
			AuthPage,
			LicSelectPage,
			TaskSettingPage,
			TaskConfirmPage,
			TaskResultPage,
			PageFilterList,
			PageAddFilter,
			EulaConfirmPage,
		}
    }
}
