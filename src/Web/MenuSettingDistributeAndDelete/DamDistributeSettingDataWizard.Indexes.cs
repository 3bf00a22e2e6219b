// The view and step positions of the wizard's views; its strategies name them through these
// enums. The order is that of the views in the page's MultiView.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    public partial class DamDistributeSettingDataWizard
    {
        /// <summary>
        /// Position of each view in the wizard MultiView.
        /// </summary>
        internal enum ViewIndex
        {
            DeviceSelectPage,
            DeviceAuthPage,
            BackupSelectPage,
            BackupDistTypeSelPage,
            TaskSettingPage,
            TaskConfirmPage,
            TaskResultPage,
            FilterListPage,
            FilterDetailPage,
        }

        /// <summary>
        /// Number of each step shown in the top operation bar.
        /// </summary>
        internal enum Step
        {
            DeviceSelect = 1,
            DeviceAuth,
            BackupSelect,
            BackupDistTypeSel,
            TaskSetting,
            TaskConfirm,
        }
    }
}
