/*
 * Turns backup records into a DataTable for the backup list grid and returns it as a DataView
 * ordered by GridViewData.Sort with the given sort column and state. Each backup's type flags are
 * split into separate configuration and preference columns. Each of those columns shows MARK or
 * empty text and has a "1"/"0" companion for sorting, and the raw flag value is kept as a number
 * in the type column. IPv4 addresses go through the GridViewData display and sort helpers, while
 * IPv6 addresses are stored as they come.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control
{
    /// <summary>
    /// Builds the data of the backup list grid: one row for each backup, in the columns the grid
    /// binds (Constants_BackupListCtrl), sorted as the list's sort data says.
    /// </summary>
    public class BackupGridView
    {
        /// <summary>Text of a ticked kind of data (configuration, preference) in the list.</summary>
        private const string MARK = "\u25cb";

        public BackupGridView()
        {
            // Every instance starts a trace for this type against the information XML file.
            SrvcTrace.TraceStart(typeof(BackupGridView), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        public DataView CreateGridView(string i_sortColumn, string i_sortState, List<BackupInfo> i_backups)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_ID,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_BACKUPNAME,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_GETBACKUPFROM,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_DEVICENAME,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPADDRESS,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPADDRESS_SORT,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPV6ADDRESS,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPV6ADDRESS_SORT,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_CONFIGRATION,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_CONFIGRATION_SORT,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_PREFERENCE,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_PREFERENCE_SORT,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_ADD_DATETIME,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_ADD_DATETIME_SORT,
                Constants_BackupListCtrl.COLUMN_BACKUPLIST_TYPE);
            // A null backup list yields an empty table, so the grid still binds with its columns.
            foreach (BackupInfo backup in i_backups ?? new List<BackupInfo>())
            {
                // A kind counts as present only when all of its flag bits are set in backup.Type;
                // a backup holding both kinds ticks both columns.
                bool configuration = (backup.Type & BackupType.Configuration) == BackupType.Configuration;
                bool preference = (backup.Type & BackupType.Preference) == BackupType.Preference;
                DataRow row = table.NewRow();
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_ID] = backup.BackupID.ToString(CultureInfo.InvariantCulture);
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_BACKUPNAME] = backup.BackupName;
                // Imported backups show the name of the IMPORT_FILE filter index, and all other
                // backups show GET_FROM_DEVICE.
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_GETBACKUPFROM] = backup.ImportFlg
                    ? Constants_BackupListCtrl.FILTERTYPE_INDEX.IMPORT_FILE.ToString() : Constants_BackupListCtrl.FILTERTYPE_INDEX.GET_FROM_DEVICE.ToString();
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_DEVICENAME] = backup.DeviceName;
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPADDRESS] = GridViewData.Ip(backup.Ipv4Address);
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPADDRESS_SORT] = GridViewData.IpSort(backup.Ipv4Address);
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPV6ADDRESS] = backup.Ipv6Address;
                // The sort cell gets empty text in place of a null IPv6 address, so the sort key
                // is never null even when the display cell is.
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_IPV6ADDRESS_SORT] = backup.Ipv6Address ?? string.Empty;
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_CONFIGRATION] = configuration ? MARK : string.Empty;
                // Ticked rows sort as "1" and unticked rows as "0", so ordering by this column
                // groups backups by whether they hold configuration data.
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_CONFIGRATION_SORT] = configuration ? "1" : "0";
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_PREFERENCE] = preference ? MARK : string.Empty;
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_PREFERENCE_SORT] = preference ? "1" : "0";
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_ADD_DATETIME] = GridViewData.Date(backup.RegisteredDate);
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_ADD_DATETIME_SORT] = GridViewData.DateSort(backup.RegisteredDate);
                // The type cell keeps the whole flag value as invariant digits, so the page can
                // read both kinds from one number.
                row[Constants_BackupListCtrl.COLUMN_BACKUPLIST_TYPE] = ((int)backup.Type).ToString(CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }
    }
}
