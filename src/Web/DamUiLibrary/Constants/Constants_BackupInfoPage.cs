/*
 * View-state keys under which the backup information page keeps its configuration and preference
 * application id lists across post backs.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>Constants of the backup information page (DamBackupInfoPage).</summary>
    public sealed class Constants_BackupInfoPage
    {
        private Constants_BackupInfoPage() { }

        public static readonly string VIEWSTATE_CONFAPPIDLIST = "BackupInfoPage_ViewState_ConfAppIdList";
        public static readonly string VIEWSTATE_PREFAPPIDLIST = "BackupInfoPage_ViewState_PrefAppIdList";
    }
}
