namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>Constants of the control that shows both device authentication controls (DamAllAuthDeviceCtrl).</summary>
    public sealed class Constants_AllAuthDeviceCtrl
    {
        private Constants_AllAuthDeviceCtrl() { }

        public static readonly string VIEWSTATE_DISPLAYAUTHTYPE = "AllAuthDeviceCtrl_ViewState_DisplayAuthType";

        /// <summary>Which authentication controls are shown.</summary>
        public enum DisplayAuthType
        {
            /// <summary>Not decided yet (the first display).</summary>
            Fiest,
            /// <summary>Only the device (SMS) authentication.</summary>
            SmsOnly,
            /// <summary>Only the sign-in service (WLS) authentication.</summary>
            WlsOnly,
            /// <summary>Both.</summary>
            Both,
        }
    }
}
