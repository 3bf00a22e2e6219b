// The view and step positions of the wizard's views; its strategies name them through these
// enums. The order is that of the views in the page's MultiView.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    public partial class DamBackupRetrieveWizard
    {
        /// <summary>
        /// Position of each view in the wizard MultiView.
        /// </summary>
        internal enum PAGE_VIEW_INDEX
        {
            DeviceSelect,
            DeviceAuth,
            BackupTargetSelect,
            TaskSetting,
            TaskConfirm,
            TaskResult,
            FilterList,
            AddFilter,
        }

        /// <summary>
        /// Step shown in the header guide; None for the pages outside the numbered steps.
        /// </summary>
        internal enum HEADER_GUIDANCE_STEP
        {
            None,
            DeviceSelect,
            DeviceAuth,
            BackupTargetSelect,
            TaskSetting,
            TaskConfirm,
        }
    }
}
