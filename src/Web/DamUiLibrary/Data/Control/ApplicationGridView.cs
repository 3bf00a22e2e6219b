/*
 * Turns application records into DataTables for the application grids and returns each one as a
 * DataView ordered by GridViewData.Sort, using the caller's sort column and sort state. Each
 * method makes a table with GridViewData.CreateTable and adds one row per record. Display columns
 * are paired with sort columns that hold zero-padded numbers or "1"/"0" flags, so that ordering by
 * text follows the intended order. CreateGridView loads its records through ApplicationLogic and
 * CreateInstalledGridView through the ApplicationLicense data layer; the backup and setting data
 * file views take lists the caller already holds. CreateGridView and CreateInstalledGridView also
 * hand the built table back through o_table, and CreateGridView fills two caller-supplied lookup
 * tables as it goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;
using ApplicationLicenseBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control
{
    /// <summary>
    /// Builds the data of the application grids: one row for each application, in the columns
    /// the grids bind (Constants_ApplicationCreate), sorted as the list's sort data says.
    /// </summary>
    public partial class ApplicationGridView
    {
        public ApplicationGridView()
        {
            // Every instance starts a trace for this type against the information XML file before
            // any grid is built.
            SrvcTrace.TraceStart(typeof(ApplicationGridView), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// The application list: the registered applications (of the devices when device ids are
        /// given). o_table receives the rows; io_encryptionIds maps each application key to the id
        /// of the key its archive is encrypted with, io_xmlApplicationIds each application id to
        /// its archive name.
        /// </summary>
        public DataView CreateGridView(AppListType i_listType, AppType i_appType, List<long> i_deviceIds, ref DataTable o_table,
            string i_sortColumn, string i_sortState, ref Hashtable io_encryptionIds, ref Hashtable io_xmlApplicationIds)
        {
            // The filter tells ApplicationLogic which application type to return, which list type
            // to use and which devices to cover.
            GetAppListFilter filter = new GetAppListFilter();
            filter.AppInfoType = i_appType;
            // The data layer lists by these list types; the setting data and backup lists show the application list.
            filter.GetAppListType = Array.IndexOf(new[] { AppListType.Install, AppListType.UnInstall, AppListType.License, AppListType.StartApp, AppListType.StopApp }, i_listType) >= 0
                ? i_listType : AppListType.AppList;
            // A null device id list is replaced with an empty one, so the filter always carries a
            // list object.
            filter.DevIDList = i_deviceIds ?? new List<long>();
            List<Application> applications = new ApplicationLogic().GetApplicationList(filter);

            // Every column name that the loop below assigns must be listed here, because indexing
            // a DataRow by a column name the table lacks throws.
            DataTable table = GridViewData.CreateTable(
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ID,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_NAME,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_VERSION,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONTYPE,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONTYPE_SORT,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONID,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_LICENSE,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONTYPEFLAG,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ARCHIVENAME,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ADD_DATETIME,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ADD_DATETIME_SORT,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_SETTINGDATAFILE,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_SETTINGDATAFILE_SORT,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ENABLEWEBURLFLG);
            // An empty result from the data layer leaves the table with its columns but no rows,
            // and the lookup tables are left as they were.
            foreach (Application app in applications)
            {
                DataRow row = table.NewRow();
                // The unique id is written as invariant text, so the key does not change with the
                // server culture; the same id also becomes the encryption lookup key below.
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ID] = app.AppUniqueID.ToString(CultureInfo.InvariantCulture);
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_NAME] = app.AppName;
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_VERSION] = app.AppVersion;
                // The display cell takes the readable type text from ApplicationLogic, and the
                // next cell holds the sortable number.
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONTYPE] = ApplicationLogic.ApplicationTypeToString(app.AppType);
                // Padding to three digits makes text order match numeric order: type 7 becomes
                // "007" and sorts before type 12 as "012", whereas unpadded "7" would sort after
                // "12".
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONTYPE_SORT] = ((int)app.AppType).ToString("D3", CultureInfo.InvariantCulture);
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONID] = app.ApplicationID;
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_LICENSE] = app.License;
                // Every row of this grid carries the same flag, which is the name of
                // Constants_Common.AppType.Application.
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONTYPEFLAG] = Constants_Common.AppType.Application.ToString();
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ARCHIVENAME] = app.ArchiveName;
                // The date passes through GridViewData twice, once as display text and once as a
                // separate sort key, so the grid can order by the key instead of by the shown
                // text.
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ADD_DATETIME] = GridViewData.Date(app.ArchiveDate);
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ADD_DATETIME_SORT] = GridViewData.DateSort(app.ArchiveDate);
                // A setting data file id of zero or less counts as none: the display cell is empty
                // and the sort cell is "0", while applications that have a file sort together as
                // "1".
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_SETTINGDATAFILE] = app.SettingDataFileUniqueID > 0 ? app.SettingDataFileUniqueID.ToString(CultureInfo.InvariantCulture) : string.Empty;
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_SETTINGDATAFILE_SORT] = app.SettingDataFileUniqueID > 0 ? "1" : "0";
                // Any non-empty servlet URL marks the row as web URL enabled; both a null and an
                // empty URL disable it.
                row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ENABLEWEBURLFLG] = string.IsNullOrEmpty(app.ServletURL)
                    ? Constants_ApplicationListCtrl.WEBURL_DISABLE : Constants_ApplicationListCtrl.WEBURL_ENABLE;
                table.Rows.Add(row);
                // Both lookup tables are optional, and passing null skips filling them. Assigning
                // through the indexer overwrites instead of throwing, so if a key repeats, the
                // last application's value wins.
                if (io_encryptionIds != null)
                {
                    // The table is keyed by the numeric unique id, not by the text written to the
                    // ID cell, so callers must look it up with the same numeric type.
                    io_encryptionIds[app.AppUniqueID] = app.EncryptionID;
                }
                // A Hashtable rejects a null key, so applications without an application id are
                // left out of the archive name map but still get a row.
                if (io_xmlApplicationIds != null && app.ApplicationID != null)
                {
                    io_xmlApplicationIds[app.ApplicationID] = app.ArchiveName;
                }
            }
            // o_table is assigned only after every row has been added, so if the loop throws, the
            // caller's variable keeps its previous table.
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>
        /// The applications whose data a backup holds, with the kinds of data (configuration,
        /// preference) ticked for each.
        /// </summary>
        public DataView CreateBackupApplicationGridView(string i_sortColumn, string i_sortState, List<Application> i_applications,
            List<string> i_configurationAppIds, List<string> i_preferenceAppIds)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_ID,
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_NAME,
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONID,
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONTYPE,
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONTYPE_SORT,
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_DISTRIBUTETYPE,
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_DISTRIBUTETYPE_SORT,
                Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPDBTYPE);
            // A null application list yields an empty table instead of an error.
            foreach (Application app in i_applications ?? new List<Application>())
            {
                // Membership is checked by application id against each list. A null list means
                // that no application is ticked for that kind of data.
                bool configuration = i_configurationAppIds != null && i_configurationAppIds.Contains(app.ApplicationID);
                bool preference = i_preferenceAppIds != null && i_preferenceAppIds.Contains(app.ApplicationID);
                DataRow row = table.NewRow();
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_ID] = app.AppUniqueID.ToString(CultureInfo.InvariantCulture);
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_NAME] = app.AppName;
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONID] = app.ApplicationID;
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONTYPE] = ApplicationLogic.ApplicationTypeToString(app.AppType);
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONTYPE_SORT] = ((int)app.AppType).ToString("D3", CultureInfo.InvariantCulture);
                // The two ticks are combined as flags with bitwise OR, so an application in both
                // lists gets Configuration | Preference.
                BackupType type = (configuration ? BackupType.Configuration : BackupType.None) | (preference ? BackupType.Preference : BackupType.None);
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_DISTRIBUTETYPE] = type.ToString();
                // The sort cell holds the numeric value of the combined flags, so rows group by
                // the combination of kinds they hold.
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_DISTRIBUTETYPE_SORT] = ((int)type).ToString(CultureInfo.InvariantCulture);
                // The cell is "1" when the application has a positive unique id and "0" otherwise.
                row[Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_APPDBTYPE] = app.AppUniqueID > 0 ? "1" : "0";
                table.Rows.Add(row);
            }
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>The applications installed on the device; o_table receives the rows.</summary>
        public DataView CreateInstalledGridView(long i_deviceId, ref DataTable o_table, string i_sortColumn, string i_sortState)
        {
            // The same data layer object enumerates the device's installed applications and looks
            // up each registered application.
            ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
            DataTable table = GridViewData.CreateTable(
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_ID,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_NAME,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_VERSION,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_APPLICATIONID,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_INSTALLDATE,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_INSTALLDATE_SORT,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_STATUS,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_STATUS_SORT,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_EXPIRATIONDATE,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_EXPIRATIONDATE_SORT,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_APPTYPE,
                Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_APPTYPE_SORT);
            foreach (InstalledApplication installed in bll.EnumInstalledApplication(i_deviceId))
            {
                // The registered application is looked up only for a positive unique id. When the
                // id is zero or less, or the lookup returns null, the row falls back to what the
                // device itself reported.
                Application app = installed.AppUniqueID > 0 ? bll.GetApplication(installed.AppUniqueID) : null;
                DataRow row = table.NewRow();
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_ID] = installed.AppUniqueID.ToString(CultureInfo.InvariantCulture);
                // Without a registered application, the name comes from the device's native name,
                // and the version and application id cells are empty.
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_NAME] = app != null ? app.AppName : installed.NativeAppName;
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_VERSION] = app != null ? app.AppVersion : string.Empty;
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_APPLICATIONID] = app != null ? app.ApplicationID : string.Empty;
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_INSTALLDATE] = GridViewData.Date(installed.InstalledDate);
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_INSTALLDATE_SORT] = GridViewData.DateSort(installed.InstalledDate);
                // The status is written as plain invariant digits for display and, on the next
                // line, padded to three digits for sorting; for example, status 2 becomes "2" and
                // "002".
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_STATUS] = installed.ApplicationStatus.ToString(CultureInfo.InvariantCulture);
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_STATUS_SORT] = installed.ApplicationStatus.ToString("D3", CultureInfo.InvariantCulture);
                // The expiration display text comes from ApplicationLogic, while its sort key
                // comes from GridViewData like the install date.
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_EXPIRATIONDATE] = ApplicationLogic.GetAppInstallDateTimeString(installed.ExpirationDate);
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_EXPIRATIONDATE_SORT] = GridViewData.DateSort(installed.ExpirationDate);
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_APPTYPE] = app != null ? ApplicationLogic.ApplicationTypeToString(app.AppType) : installed.AppKind.ToString();
                // Without a registered application, the sort cell holds the unpadded text of the
                // reported kind, so those rows do not follow the three-digit form used for
                // registered types.
                row[Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_APPTYPE_SORT] = app != null ? ((int)app.AppType).ToString("D3", CultureInfo.InvariantCulture) : installed.AppKind.ToString();
                table.Rows.Add(row);
            }
            // As in CreateGridView, o_table receives the table only once every row is built.
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>The applications a setting data file can be given to.</summary>
        public DataView CreateSettingDataFileApplicationGridView(string i_sortColumn, string i_sortState, List<Application> i_applications)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_ID,
                Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_NAME,
                Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_VERSION,
                Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONID,
                Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONTYPE,
                Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONTYPE_SORT);
            // A null application list yields an empty table; each application gives one row with
            // no further lookups.
            foreach (Application app in i_applications ?? new List<Application>())
            {
                DataRow row = table.NewRow();
                row[Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_ID] = app.AppUniqueID.ToString(CultureInfo.InvariantCulture);
                row[Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_NAME] = app.AppName;
                row[Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_VERSION] = app.AppVersion;
                row[Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONID] = app.ApplicationID;
                row[Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONTYPE] = ApplicationLogic.ApplicationTypeToString(app.AppType);
                // The same three-digit padding as in the other grids keeps text order equal to
                // numeric order for the type.
                row[Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONTYPE_SORT] = ((int)app.AppType).ToString("D3", CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }
    }
}
