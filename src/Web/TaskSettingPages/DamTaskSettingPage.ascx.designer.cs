// Fields of the controls that the page's markup (not part of the first commit) declares, in the style of
// a Visual Studio designer file, typed from their uses in DamTaskSettingPage.ascx.cs.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages
{
    public partial class DamTaskSettingPage
    {
        protected global::Selnevel.ManagementConsole.Framework.UI.ScheduleSet.ScheduleSet ScheduleSet1;
        protected global::Selnevel.ManagementConsole.WebPage.Component.AddressInput.AddressInput AddressInput1;
        protected global::System.Web.UI.WebControls.CheckBox asp_chbNewTask;
        protected global::System.Web.UI.WebControls.CheckBox asp_chbStartOnInstallTitle;
        protected global::System.Web.UI.WebControls.CheckBox asp_chbVersionCheck;
        protected global::System.Web.UI.WebControls.Label asp_lblInputAddressTitle;
        protected global::System.Web.UI.WebControls.Label asp_lblScheduleSetTitle;
        protected global::System.Web.UI.WebControls.Label asp_lblStartOnInstallTitle;
        protected global::System.Web.UI.WebControls.Label asp_lblTaskComment;
        protected global::System.Web.UI.WebControls.Label asp_lblTaskCommentError;
        protected global::System.Web.UI.WebControls.Label asp_lblTaskCommentLimit;
        protected global::System.Web.UI.WebControls.Label asp_lblTaskName;
        protected global::System.Web.UI.WebControls.Label asp_lblTaskNameError;
        protected global::System.Web.UI.WebControls.Label asp_lblTaskNameLimit;
        protected global::System.Web.UI.WebControls.Label asp_lblTaskTitle;
        protected global::System.Web.UI.WebControls.Label asp_lblVersionCheckTitle;
        protected global::System.Web.UI.WebControls.Panel asp_pnlErrorDisp1;
        protected global::System.Web.UI.WebControls.Panel asp_pnlStartOnInstall;
        protected global::System.Web.UI.WebControls.Panel asp_pnlVersionCheck;
        protected global::System.Web.UI.WebControls.Repeater asp_rptErrorDisp1;
        protected global::System.Web.UI.WebControls.TextBox asp_txtTaskComment;
        protected global::System.Web.UI.WebControls.TextBox asp_txtTaskName;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_NewTaskCheckBox;
    }
}
