using System;
using System.Resources;
using System.Web;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.L10nAssist;

using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm
{
    /// <summary>
    /// SortData
    /// </summary>
    [Serializable]
    public class SortData
    {
        //=================================================================
        // Field
        //=================================================================
        int m_sortIndex = 0;                             // Current sort Column index
        /// <summary>
        /// Every field is set only by the constructor or the setters. Nothing here checks that the
        /// index, column and state agree with one another.
        /// </summary>
        string m_sortState = string.Empty;               // Current sort state
        string m_sortCss = string.Empty;                 // Current sort image
        string m_sortColumn = string.Empty;              // Current sort Key Data Column Name

        //=================================================================
        // Constructor
        //=================================================================
        public SortData(string i_state, string i_css, string i_column, int i_index)
        {
            // No value is validated or defaulted here. A null argument is stored as null and
            // replaces the string.Empty initializers.
            m_sortState = i_state;
            m_sortCss = i_css;
            m_sortColumn = i_column;
            m_sortIndex = i_index;
        }

        /// <summary>
        /// sort state
        /// </summary>
        public string SortState
        {
            get { return m_sortState; }
            set { m_sortState = value; }
        }

        /// <summary>
        /// sort image
        /// </summary>
        public string SortCss
        {
            get { return m_sortCss; }
            set { m_sortCss = value; }
        }

        /// <summary>
        /// sort key column
        /// </summary>
        public string SortColumn
        {
            get { return m_sortColumn; }
            set { m_sortColumn = value; }
        }

        /// <summary>
        /// sort column index
        /// </summary>
        public int SortIndex
        {
            get { return m_sortIndex; }
            set { m_sortIndex = value; }
        }
    }

    /// <summary>
    /// TaskConfirmDisplayData
    /// </summary>
    [Serializable]
    public class TaskConfirmDisplayData
    {
        //=================================================================
        // Field
        //=================================================================
        private string m_backupName = string.Empty;						// Backup Name
        /// <summary>
        /// The Visible flags and Count values are set independently. A list can be marked visible
        /// with a count of 0, and a hidden list can still carry a count.
        /// </summary>
        private bool m_applicationVisible = false;						// Application list Visible
        private int m_applicationCount = 0;								// Application list Count
        private bool m_deviceVisible = false;							// Device list Visible
        private int m_deviceCount = 0;									// Device list Count
        private bool m_deviceGroupVisible = false;						// DeviceGroup Visible
        private int m_deviceGroupCount = 0;								// DeviceGroup Count
        private bool m_backupNameVisible = false;						// Back up Name Visible
        /// <summary>
        /// Both targets start at None, meaning nothing is chosen. For ViewDistributeType, None is
        /// the first member and therefore the enum's default value. For ViewBackupType, None is
        /// last, so default(ViewBackupType) is All, not None.
        /// </summary>
        private ViewDistributeType m_distributeType = ViewDistributeType.None;	// Distribute Type
        private ViewBackupType m_distributeSettingTarget = ViewBackupType.None;	// Target contents of preference/conf.(Distribute, GetBackup)

        /// <summary>
        /// These lists start empty rather than null, but the setters accept null, so a caller that
        /// assigns null must expect it on the next read.
        /// </summary>
        private List<string> m_distConfAppIDList = new List<string>();			// Target Application IDs (conf.)
        private List<string> m_distPrefAppIDList = new List<string>();			// Target Application IDs (pref.)
        /// <summary>
        /// The list is held by reference. A caller that changes the returned list changes this
        /// object's state, since the getters hand out the same instance.
        /// </summary>
        private List<Application> m_dispAppInfoList = new List<Application>();	// AppIDs which was checked application list

        /// <summary>
        /// The "all" flags and the AppID lists are separate fields. Setting a flag to true does not
        /// clear or fill the lists.
        /// </summary>
        private bool m_distributeAppTargetAll = false;					// whether distributing target contents of preference/conf.(Distribute) are all or not
        private bool m_deleteAppTargetAll = false;						// whether deleting target contents of preference/conf.(Delete) are all or not
        private ViewBackupType m_delBackupTargetType = ViewBackupType.None;	// Target contents of preference/conf.(Delete)

        private bool m_getBackupAppTargetAll = false;					// whether getting target contents of preference/conf.(GetBackup) are all or not
        private ViewBackupType m_getBackupTargetType = ViewBackupType.None;	// Target contents of preference/conf.(GetBackup)

        //=================================================================
        // Enum
        //=================================================================
        /// <summary>
        /// ViewBackupType
        /// </summary>
        public enum ViewBackupType
        {
            /// <summary>
            /// Member order sets the numeric values: All is 0 and None is 3. Reordering changes any
            /// stored or serialized numeric values and default(ViewBackupType).
            /// </summary>
            All,
            Configuration,                       // Configuration
            Preference,                          // Preference
            None,                                // None
            // The task pages name the same targets in their own words.
            ALL = All, CONFIG = Configuration, Configration = Configuration, PREF = Preference, Preferences = Preference, NONE = None
        }

        /// <summary>
        /// ViewDistributeType
        /// </summary>
        public enum ViewDistributeType
        {
            /// <summary>
            /// None is 0 here, so an unset or defaulted ViewDistributeType reads as None. Keep it
            /// first.
            /// </summary>
            None,                                // None
            OverWrite,                           // OverWrite
            ImportAfterDelete,                   // ImportAfterDelete
        }

        //=================================================================
        // Property
        //=================================================================
        /// <summary>
        /// Application List Display Flag
        /// </summary>
        public bool ApplicationVisible
        {
            get { return m_applicationVisible; }
            set { m_applicationVisible = value; }
        }

        /// <summary>
        /// Application List Count for Display
        /// </summary>
        public int ApplicationCount
        {
            get { return m_applicationCount; }
            set { m_applicationCount = value; }
        }

        /// <summary>
        /// Device List Display Flag
        /// </summary>
        public bool DeviceVisible
        {
            get { return m_deviceVisible; }
            set { m_deviceVisible = value; }
        }

        /// <summary>
        /// Device List Count for Display
        /// </summary>
        public int DeviceCount
        {
            get { return m_deviceCount; }
            set { m_deviceCount = value; }
        }

        /// <summary>
        /// Device Group List Display Flag
        /// </summary>
        public bool DeviceGroupVisible
        {
            get { return m_deviceGroupVisible; }
            set { m_deviceGroupVisible = value; }
        }

        /// <summary>
        /// Device Group Count for Display
        /// </summary>
        public int DeviceGroupCount
        {
            get { return m_deviceGroupCount; }
            set { m_deviceGroupCount = value; }
        }

        /// <summary>
        /// Backup Name Plan Display Flag
        /// </summary>
        public bool BackupNameVisible
        {
            get { return m_backupNameVisible; }
            set { m_backupNameVisible = value; }
        }

        /// <summary>
        /// Backup Name
        /// </summary>
        public string BackupName
        {
            get { return m_backupName; }
            set { m_backupName = value; }
        }

        /// <summary>
        /// Preference/Configuration Target
        /// </summary>
        public ViewBackupType DistributeSettingTarget
        {
            // The same ViewBackupType target is used for both distribute and get-backup
            // confirmation, as the field comment notes. Get-backup also has its own
            // GetBackupTargetType.
            get { return m_distributeSettingTarget; }
            set { m_distributeSettingTarget = value; }
        }

        /// <summary>
        /// Distribute Type
        /// </summary>
        public ViewDistributeType DistributeType
        {
            get { return m_distributeType; }
            set { m_distributeType = value; }
        }

        /// <summary>
        /// Target AppID list(configuration)
        /// </summary>
        public List<string> DistConfAppIDList
        {
            get { return m_distConfAppIDList; }
            set { m_distConfAppIDList = value; }
        }

        /// <summary>
        /// Target AppID list(preference)
        /// </summary>
        public List<string> DistPrefAppIDList
        {
            get { return m_distPrefAppIDList; }
            set { m_distPrefAppIDList = value; }
        }

        /// <summary>
        /// List for display
        /// </summary>
        public List<Application> DispAppInfoList
        {
            get { return m_dispAppInfoList; }
            set { m_dispAppInfoList = value; }
        }

        /// <summary>
        /// Target type(True:all, False:select)
        /// </summary>
        public bool DistributeAppTargetAll
        {
            get { return m_distributeAppTargetAll; }
            set { m_distributeAppTargetAll = value; }
        }

        /// <summary>
        /// Delete Target type(True:all, False:select)
        /// </summary>
        public bool DeleteAppTargetAll
        {
            get { return m_deleteAppTargetAll; }
            set { m_deleteAppTargetAll = value; }
        }

        /// <summary>
        /// Delete Target Type
        /// </summary>
        public ViewBackupType DelBackupTargetType
        {
            get { return m_delBackupTargetType; }
            set { m_delBackupTargetType = value; }
        }

        /// <summary>
        /// GetBackup Target type(True:all, False:select)
        /// </summary>
        public bool GetBackupAppTargetAll
        {
            get { return m_getBackupAppTargetAll; }
            set { m_getBackupAppTargetAll = value; }
        }

        /// <summary>
        /// GetBackup Target Type
        /// </summary>
        public ViewBackupType GetBackupTargetType
        {
            get { return m_getBackupTargetType; }
            set { m_getBackupTargetType = value; }
        }
    }

}
