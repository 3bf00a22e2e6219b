/*
 * Builds the rows of a task run's per-device result grid from its log targets and returns them as
 * a sorted view. Each target of the requested task type becomes one row. Application targets fill
 * the application and execution result columns, setting data targets fill the setting name and
 * distribution result columns, and any other target is dropped. The result and type columns have
 * companion sort columns that hold numeric codes. o_table receives the unsorted table behind the
 * view.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control
{
    /// <summary>The application grid of a task run's device result page.</summary>
    public partial class ApplicationGridView
    {
        /// <summary>
        /// The applications (or setting data) a task run worked on for one device, with the result
        /// for each; o_table receives the rows. Only targets of the task's type are listed.
        /// </summary>
        public DataView CreateTargetAppResultGridView(ref DataTable o_table, string i_sortColumn, string i_sortState,
            TaskType i_taskType, List<TaskLogTarget> i_targets)
        {
            // Every column is created for both kinds of target; each row fills only its own kind's
            // columns and leaves the others empty.
            DataTable table = GridViewData.CreateTable(
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_ID,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONNAME,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_VERSION,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONID,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPTYPE,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPTYPESORT,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONEXECUTERESULT,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONEXECUTERESULTSORT,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_PREFERNCESETNAME,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_CONFIGURATIONNAME,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_SETVALUEDISTRIBUTERESULT,
                Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_SETVALUEDISTRIBUTERESULTSORT);
            // A null target list yields an empty table rather than an exception.
            foreach (TaskLogTarget target in i_targets ?? new List<TaskLogTarget>())
            {
                // Null targets and targets of another task type are skipped.
                if (target == null || target.Type != i_taskType)
                {
                    continue;
                }
                DataRow row = table.NewRow();
                string result = target.Result.ToString();
                // The result's numeric code is padded to four digits so text sorting follows
                // numeric order: code 3 gives "0003" and 12 gives "0012", so "0003" sorts first,
                // whereas "3" would sort after "12".
                string resultSort = ((int)target.Result).ToString("D4", CultureInfo.InvariantCulture);
                // Each target is tested as an application first, then as setting data; the cast
                // that succeeds decides which columns the row gets.
                TaskLogApplication application = target as TaskLogApplication;
                TaskLogSettingData settingData = target as TaskLogSettingData;
                if (application != null)
                {
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_ID] = application.AppUniqueId.ToString(CultureInfo.InvariantCulture);
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONNAME] = application.ApplicationName;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_VERSION] = application.ApplicationVersion;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONID] = application.ApplicationId;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPTYPE] = application.ApplicationType.ToString();
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPTYPESORT] = ((int)application.ApplicationType).ToString(CultureInfo.InvariantCulture);
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONEXECUTERESULT] = result;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONEXECUTERESULTSORT] = resultSort;
                }
                else if (settingData != null)
                {
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_ID] = settingData.AppUniqueID.ToString(CultureInfo.InvariantCulture);
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONNAME] = settingData.ApplicationName;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONID] = settingData.ApplicationID;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPTYPE] = ApplicationLogic.ApplicationTypeToString(settingData.ApplicationType);
                    // Setting data rows pad the type code to three digits, so a code of 7 becomes
                    // "007".
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPTYPESORT] = ((int)settingData.ApplicationType).ToString("D3", CultureInfo.InvariantCulture);
                    // The setting data name goes into both the preference set and the
                    // configuration name columns, whichever of the two the grid shows.
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_PREFERNCESETNAME] = settingData.SettingDataName;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_CONFIGURATIONNAME] = settingData.SettingDataName;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_SETVALUEDISTRIBUTERESULT] = result;
                    row[Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_SETVALUEDISTRIBUTERESULTSORT] = resultSort;
                }
                else
                {
                    // A target that is neither kind is dropped before its row is added.
                    continue;
                }
                table.Rows.Add(row);
            }
            // o_table receives the unsorted table; the returned view applies the requested sort
            // column and state through GridViewData.Sort.
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }
    }
}
