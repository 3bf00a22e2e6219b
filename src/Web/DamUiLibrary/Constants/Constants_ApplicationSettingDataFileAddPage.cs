namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>Constants of the setting data file add page (DamApplicationSettingDataFileAddPage).</summary>
    public sealed class Constants_ApplicationSettingDataFileAddPage
    {
        private Constants_ApplicationSettingDataFileAddPage() { }

        /// <summary>Script that shows or hides an area: {0} the display value (block/none), {1} the area's id.</summary>
        public static readonly string STRING_JAVASCRIPT_FUNCTIONNAME =
            "document.getElementById('{1}').style.display='{0}';";
        /// <summary>Key of the start-up script that sets the areas as the chosen radio button says.</summary>
        public static readonly string STRING_JAVASCRIPT_KEY = "ApplicationSettingDataFileAddPage_Script";
        /// <summary>Id of the area that lists the registered setting data files.</summary>
        public static readonly string STRING_CONTROL_FILELIST = "div_SettingDataFileList";
        /// <summary>Id of the area where a setting data file is imported.</summary>
        public static readonly string STRING_CONTROL_FILEIMPORT = "div_SettingDataFileImport";
        /// <summary>Name of the HTML attribute that keeps the pass code box's value across post backs.</summary>
        public static readonly string HTML_ATTRIBUTES_VALUE = "value";
        /// <summary>Value of the "please select" item of the setting data file list.</summary>
        public static readonly string VALUE_ZERO = "0";
        public static readonly string VIEWSTATE_PASSCODE = "ApplicationSettingDataFileAddPage_ViewState_PassCode";
    }
}
