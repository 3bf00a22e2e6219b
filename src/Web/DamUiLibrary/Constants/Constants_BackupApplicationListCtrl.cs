namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// Constants of the backup application list control (DamBackupApplicationListCtrl): its
    /// view-state and session keys, the ids of the controls in its grid, and its columns.
    /// </summary>
    public sealed class Constants_BackupApplicationListCtrl
    {
        private Constants_BackupApplicationListCtrl() { }

        #region セッション・ビューステート

        /// <summary>Session key prefix of the control's selections.</summary>
        public static readonly string PAGE_SESSION_KEY = "Session_BackupApplicationListCtrl";
        /// <summary>Session key prefix used where the list only shows a task's settings (detail and confirm pages).</summary>
        public static readonly string PAGE_SESSION_KEY_TEMP = "Session_BackupApplicationListCtrl_Temp";
        public static readonly string session_ConfAppIDCheckList = "_ConfAppIDCheckList";
        public static readonly string session_PrefAppIDCheckList = "_PrefAppIDCheckList";

        public static readonly string VIEWSTATE_SESSIONKEY = "BackupApplicationListCtrl_ViewState_SessionKey";
        public static readonly string VIEWSTATE_CONFAPPIDLIST = "BackupApplicationListCtrl_ViewState_ConfAppIdList";
        public static readonly string VIEWSTATE_PREFAPPIDLIST = "BackupApplicationListCtrl_ViewState_PrefAppIdList";
        public static readonly string VIEWSTATE_UNKNOWAPPIDLIST = "BackupApplicationListCtrl_ViewState_UnknownAppIdList";
        public static readonly string VIEWSTATE_DISPAPPINFOLIST = "BackupApplicationListCtrl_ViewState_DispAppInfoList";
        public static readonly string VIEWSTATE_PAGEDISPLAYTYPE = "BackupApplicationListCtrl_ViewState_PageDisplayType";
        public static readonly string VIEWSTATE_VISIBLECOLUMNLIST = "BackupApplicationListCtrl_ViewState_VisibleColumnList";

        #endregion

        #region グリッドのコントロールID

        public static readonly string CONTROL_HEADER_LINKBUTTON_APPLICATIONNAME = "asp_lnbApplicationNameHeader";
        public static readonly string CONTROL_HEADER_LINKBUTTON_APPLICATIONID = "asp_lnbApplicationIdHeader";
        public static readonly string CONTROL_HEADER_LINKBUTTON_APPLICATIONTYPE = "asp_lnbApplicationTypeHeader";
        public static readonly string CONTROL_HEADER_LINKBUTTON_DISTTYPE = "asp_lnbDistTargetHeader";
        public static readonly string CONTROL_HEADER_LABEL_DISTINFOSETTINGS = "asp_lblDistTargetHeader";
        public static readonly string CONTROL_ITEM_LABEL_ID = "asp_lblId";
        public static readonly string CONTROL_ITEM_LABEL_APPID = "asp_lblAppId";
        public static readonly string CONTROL_ITEM_LABEL_APPNAME = "asp_lblAppName";
        public static readonly string CONTROL_ITEM_LABEL_CONF = "asp_lblConf";
        public static readonly string CONTROL_ITEM_LABEL_PREF = "asp_lblPref";
        public static readonly string CONTROL_ITEM_CHECKBOX_CONF = "asp_checkConf";
        public static readonly string CONTROL_ITEM_CHECKBOX_PREF = "asp_checkPref";

        #endregion

        /// <summary>Id of the row of the setting data that belongs to no application (it is shown but not distributed).</summary>
        public static readonly string Key_NoDistribute = "NoDistribute";

        /// <summary>CSS class of a name shown as a warning.</summary>
        public static readonly string Css_Attention = "attention";

        /// <summary>
        /// Columns of the grid, by position. The first five are the grid's own columns; the
        /// others name columns of the pages' application summaries, which this grid does not show.
        /// </summary>
        public enum dt_AppColumn
        {
            Checkbox,
            ApplicationName,
            ApplicationId,
            ApplicationType,
            DispType,
            Icon,
            Name,
            AppName,
            Type,
            Version,
            PublisherName,
            SelectedConfigurationInfo,
            SelectedPreferenceInfo,
        }
    }
}
