namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource
{
    /// <summary>
    /// resource class En resource
    /// </summary>
    public static class DamEnResource
    {
        /// <summary>
        /// Constant for Constant Name
        /// </summary>
        public const string ASSEMBLY_NAME = "Cmcp.Dam.Resource";

        /// <summary>
        /// Constant for Constant
        /// </summary>
        public const string RESOURCE_NAME = "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_0302120 = "0302120";

        /// <summary>
        /// Constant for Constant ID. This constant is same value the resource ID.
        /// </summary>
        public const string CODE_0302120 = "0302120";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_0302121 = "0302121";

        /// <summary>
        /// Constant for Constant ID. This constant is same value the resource ID.
        /// </summary>
        public const string CODE_0302121 = "0302121";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_PLUGINNAME = "PluginName";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMTASK_NAME = "SystemTask_Name";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADD_APPLICATION = "SystemLog_Add_Application";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADD_APPLICATION = "2701070";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_DELETE_APPLICATION = "SystemLog_Delete_Application";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_DELETE_APPLICATION = "2701071";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADD_CONFIG_XML = "SystemLog_Add_Config_XML";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADD_CONFIG_XML = "2707082";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADD_PREF_XML = "SystemLog_Add_Pref_XML";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADD_PREF_XML = "2708082";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_DELETE_CONFIG_XML = "SystemLog_Delete_Config_XML";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_DELETE_CONFIG_XML = "2707085";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_DELETE_PREF_XML = "SystemLog_Delete_Pref_XML";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_DELETE_PREF_XML = "2708085";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADD_LICENSE = "SystemLog_Add_License";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADD_LICENSE = "2703070";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADD_LICENSE_ZIP = "SystemLog_Add_License_Zip";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADD_LICENSE_ZIP = "2702070";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_DELETE_LICENSE = "SystemLog_Delete_License";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_DELETE_LICENSE = "2703071";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_EXPORT_LICENSE = "SystemLog_Export_License";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_EXPORT_LICENSE = "2704081";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADD_UNINSTALLLICENSE = "SystemLog_Add_UninstallLicense";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADD_UNINSTALLLICENSE = "2706070";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_EXPORT_DEVICE = "SystemLog_Export_Device";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_EXPORT_DEVICE = "2705081";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_EXPORT_INSTALLEDAPPLICATION = "SystemLog_Export_InstalledApplication";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_EXPORT_INSTALLEDAPPLICATION = "2701081";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADD_SETTINGFILE = "SystemLog_Add_SettingFile";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADD_SETTINGFILE = "2707080";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_DELETE_SETTINGFILE = "SystemLog_Delete_SettingFile";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_DELETE_SETTINGFILE = "2707071";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_DELETE_BACKUP = "SystemLog_Delete_Backup";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_DELETE_BACKUP = "2708071";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_IMPORT_BACKUP = "SystemLog_Import_Backup";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_IMPORT_BACKUP = "2708080";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_EXPORT_BACKUP = "SystemLog_Export_Backup";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_EXPORT_BACKUP = "2708081";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_ADDFAILED_UNINSTALLLICENSE = "SystemLog_AddFailed_UninstallLicense";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_ADDFAILED_UNINSTALLLICENSE = "2706076";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_SYSTEMLOG_EXPIRED_UNINSTALLLICENSE = "SystemLog_Expired_UninstallLicense";

        /// <summary>
        /// Constant for Constant ID.
        /// </summary>
        public const string CODE_SYSTEMLOG_EXPIRED_UNINSTALLLICENSE = "2706084";

        /// <summary>
        /// Constant for Resource ID.
        /// </summary>
        public const string RES_LOG_C_FATALERROR = "log_c_fatalError";
    }
}
