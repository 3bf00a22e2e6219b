// The view and step positions of the wizard's views; its strategies name them through these
// enums. The order is that of the views in the page's MultiView.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationMaintenance
{
    public partial class DamStartApplicationWizard
    {
        /// <summary>
        /// Position of each view in the wizard MultiView.
        /// </summary>
        internal enum PageIndex
        {
            PageDeviceSelect,
            PageDeviceAuth,
            PageApplicationSelect,
            PageTaskSetting,
            PageTaskConfirm,
            PageFive,
            PageFilterList,
            PageFilterDetail,
        }

        /// <summary>
        /// Number of each step shown in the top operation bar; Invalid for the pages outside the
        /// numbered steps.
        /// </summary>
        internal enum StepIndex
        {
            Invalid,
            Step1,
            Step2,
            Step3,
            Step4,
            Step5,
        }
    }
}
