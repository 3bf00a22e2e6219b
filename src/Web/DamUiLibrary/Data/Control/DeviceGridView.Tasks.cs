/*
 * Builds the device grids for executed task results, licence target devices and the two sign-in
 * service (WLS) authentication lists. Each grid is a DataTable turned into a DataView by
 * GridViewData.Sort. Every method adds one row per device and pairs display columns with sort
 * columns. Device details are read from DeviceSelectInfo, which is replaced by an empty DeviceInfo
 * when null so that its fields can be read without checks. The three methods that take a Page
 * resolve the IMAGE_DEVICE image through DamUIUtility.ImagePath and Page.ResolveUrl for each row.
 * The WLS result maps are keyed by the device id as invariant text, so callers must build their
 * keys the same way.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web.UI;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

using DeviceInfo = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeviceInfo;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control
{
    /// <summary>The device grids of the task, licence and sign-in service (WLS) pages.</summary>
    public partial class DeviceGridView
    {
        /// <summary>The devices a task run worked on, with each device's result; o_table receives the rows.</summary>
        public DataView CreateExecutedTaskResultGridView(ref DataTable o_table, string i_sortColumn, string i_sortState, TaskLog i_taskLog)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_DETAILID,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_DEVICEID,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_DEVICENAME,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_RESULT,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_RESULTSORT,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_PRODUCTNAME,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_LOCATION,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPADDRESS,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPSORT,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPADDRESS_V6,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPSORT_V6,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_MACADDRESS);
            // A null task log, or a log without a device list, yields an empty table instead of an
            // error.
            if (i_taskLog != null && i_taskLog.TaskLogDeviceList != null)
            {
                foreach (TaskLogDevice device in i_taskLog.TaskLogDeviceList)
                {
                    DataRow row = table.NewRow();
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_DETAILID] = device.TaskLogDeviceID.ToString(CultureInfo.InvariantCulture);
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_DEVICEID] = device.DeviceId.ToString(CultureInfo.InvariantCulture);
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_DEVICENAME] = device.DeviceName;
                    // The display cell holds the result's name, and the next cell holds its number
                    // for sorting.
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_RESULT] = device.Result.ToString();
                    // Padding to four digits keeps text order equal to numeric order; for example,
                    // result 5 becomes "0005" and sorts before 12 as "0012".
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_RESULTSORT] = ((int)device.Result).ToString("D4", CultureInfo.InvariantCulture);
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_PRODUCTNAME] = device.ProductName;
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_LOCATION] = device.Location;
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPADDRESS] = GridViewData.Ip(device.IpAddress);
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPSORT] = GridViewData.IpSort(device.IpAddress);
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPADDRESS_V6] = device.Ipv6Address;
                    // A null IPv6 address is stored as empty text in the sort cell, so the sort
                    // key is never null.
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_IPSORT_V6] = device.Ipv6Address ?? string.Empty;
                    row[Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_MACADDRESS] = device.MacAddress;
                    table.Rows.Add(row);
                }
            }
            // o_table is assigned only after all rows are added, so if the loop throws, the caller
            // keeps its previous table.
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>
        /// The devices a licence can go to, marked as using it when their serial number is among
        /// those that use it; o_table receives the rows.
        /// </summary>
        public DataView CreateLicenseTargetDeviceGridView(ref DataTable o_table, string i_sortColumn, string i_sortState, Page i_page,
            List<Device> i_devices, List<string> i_usedSerialNos, string i_expiresAfter)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICEID,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICEIMAGE,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IMAGETOOLTIP,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_SERIALNO,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICENAME,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_PRODUCTNAME,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPADDRESS,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPV6ADDRESS,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPV6ADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_LOCATION,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_USESTATE,
                Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_USESTATE_SORT);
            // A null device list yields an empty table; in that case i_page is never used.
            foreach (Device device in i_devices ?? new List<Device>())
            {
                // A device without selection info gets an empty DeviceInfo, so its cells are
                // filled from that object's default field values.
                DeviceInfo info = device.DeviceSelectInfo ?? new DeviceInfo();
                // A device counts as using the licence only when it has a serial number and that
                // number appears in i_usedSerialNos. List.Contains compares strings exactly, so
                // serial numbers that differ only in letter case do not match.
                bool used = i_usedSerialNos != null && info.DeviceSerialNumber != null && i_usedSerialNos.Contains(info.DeviceSerialNumber);
                DataRow row = table.NewRow();
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICEID] = device.DeviceID.ToString(CultureInfo.InvariantCulture);
                // i_page is dereferenced for every row, so it must not be null when any device is
                // listed.
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICEIMAGE] = i_page.ResolveUrl(DamUIUtility.ImagePath(i_page, IMAGE_DEVICE));
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IMAGETOOLTIP] = info.ProductName;
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_SERIALNO] = info.DeviceSerialNumber;
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICENAME] = info.DeviceName;
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_PRODUCTNAME] = info.ProductName;
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPADDRESS] = GridViewData.Ip(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPADDRESS_SORT] = GridViewData.IpSort(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPV6ADDRESS] = info.IPv6Address;
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPV6ADDRESS_SORT] = info.IPv6Address ?? string.Empty;
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_LOCATION] = info.Location;
                // A device that uses the licence shows i_expiresAfter, or empty text when that is
                // null, as its state; the other devices show nothing.
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_USESTATE] = used ? (i_expiresAfter ?? string.Empty) : string.Empty;
                // Devices that use the licence sort as "1" and the others as "0", so the two
                // groups stay apart when ordered by this column.
                row[Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_USESTATE_SORT] = used ? "1" : "0";
                table.Rows.Add(row);
            }
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>The devices of the sign-in service (WLS) authentication list, with the result of their last test.</summary>
        public DataView CreateWlsAuthDeviceListGridView(SortData i_sortData, Page i_page, List<Device> i_devices,
            Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT> i_results, bool i_enableBasic)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICEID,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICEIMAGE,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IMAGETOOLTIP,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICENAME,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPADDRESS,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPV6ADDRESS,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPV6ADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_LOCATION,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_SETAUTHTYPE,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_SETAUTHTYPE_VALUE,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_AUTHRESULT,
                Constants_DeviceCreate.COLUMN_WLSAUTHLIST_AUTHRESULT_SORT);
            foreach (Device device in i_devices ?? new List<Device>())
            {
                DeviceInfo info = device.DeviceSelectInfo ?? new DeviceInfo();
                // The invariant text of the device id fills the id cell and is also the key used
                // to look up this device in i_results.
                string id = device.DeviceID.ToString(CultureInfo.InvariantCulture);
                // A device with no authentication data counts as Unknown.
                WlsAuthType authType = device.Authentication == null ? WlsAuthType.Unknown : device.Authentication.UseNowAuthType;
                // When basic authentication is not enabled, a device set to Basic is shown as
                // Unknown, the same as a device whose method is not known.
                if (authType == WlsAuthType.Basic && !i_enableBasic)
                {
                    authType = WlsAuthType.Unknown;
                }
                Constants_WlsAuthDeviceListCtrl.RESULT result;
                // tested is false when i_results is null or has no entry for this id. The out
                // value is not used, and the cells below read the entry again by key.
                bool tested = i_results != null && i_results.TryGetValue(id, out result);
                DataRow row = table.NewRow();
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICEID] = id;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICEIMAGE] = i_page.ResolveUrl(DamUIUtility.ImagePath(i_page, IMAGE_DEVICE));
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IMAGETOOLTIP] = info.ProductName;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICENAME] = info.DeviceName;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPADDRESS] = GridViewData.Ip(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPADDRESS_SORT] = GridViewData.IpSort(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPV6ADDRESS] = info.IPv6Address;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_IPV6ADDRESS_SORT] = info.IPv6Address ?? string.Empty;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_LOCATION] = info.Location;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_SETAUTHTYPE] = authType.ToString();
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_SETAUTHTYPE_VALUE] = ((int)authType).ToString(CultureInfo.InvariantCulture);
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_AUTHRESULT] = tested ? i_results[id].ToString() : string.Empty;
                // An untested device gets empty display text and "-1" in the sort cell; a tested
                // device gets its result's number as invariant digits.
                row[Constants_DeviceCreate.COLUMN_WLSAUTHLIST_AUTHRESULT_SORT] = tested ? ((int)i_results[id]).ToString(CultureInfo.InvariantCulture) : "-1";
                table.Rows.Add(row);
            }
            // A null sort data passes null as both the column and the state to GridViewData.Sort.
            return GridViewData.Sort(table, i_sortData == null ? null : i_sortData.SortColumn, i_sortData == null ? null : i_sortData.SortState);
        }

        /// <summary>
        /// The devices of the sign-in service (WLS) authentication setting of a task: device id
        /// (text) to Device, with the result of the last test of the authentication method in use
        /// (device id to method to result).
        /// </summary>
        public DataView CreateWlsAuthSetDeviceGridView(SortData i_sortData, Page i_page, Hashtable i_devices,
            Dictionary<string, Dictionary<int, int>> i_results, WlsAuthType i_authType)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_DEVICEID,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_DEVICEIMAGE,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IMAGETOOLTIP,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_DEVICENAME,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPADDRESS,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPV6ADDRESS,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPV6ADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_AUTHRESULT,
                Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_AUTHRESULTSORT);
            // A null table yields an empty grid. Hashtable enumeration order is not defined, so
            // rows go in unordered and only the returned view applies an order.
            foreach (DictionaryEntry entry in i_devices ?? new Hashtable())
            {
                Device device = entry.Value as Device;
                // Entries whose value is null or not a Device are skipped without a row.
                if (device == null)
                {
                    continue;
                }
                DeviceInfo info = device.DeviceSelectInfo ?? new DeviceInfo();
                // The id comes from the Device itself, not from the Hashtable key, and it is the
                // key looked up in i_results.
                string id = device.DeviceID.ToString(CultureInfo.InvariantCulture);
                Dictionary<int, int> results;
                int result;
                // tested needs an entry for the device id and, inside that entry, one for the
                // numeric value of i_authType. The && chain stops at the first missing level, so
                // the inner map is never read when the outer lookup fails.
                bool tested = i_results != null && i_results.TryGetValue(id, out results) && results.TryGetValue((int)i_authType, out result);
                // result is set from the nested maps when tested and to 0 otherwise. An untested
                // device therefore shows empty text but sorts as "0", the same sort key as a
                // tested result of 0.
                result = tested ? i_results[id][(int)i_authType] : 0;
                DataRow row = table.NewRow();
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_DEVICEID] = id;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_DEVICEIMAGE] = i_page.ResolveUrl(DamUIUtility.ImagePath(i_page, IMAGE_DEVICE));
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IMAGETOOLTIP] = info.ProductName;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_DEVICENAME] = info.DeviceName;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPADDRESS] = GridViewData.Ip(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPADDRESS_SORT] = GridViewData.IpSort(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPV6ADDRESS] = info.IPv6Address;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_IPV6ADDRESS_SORT] = info.IPv6Address ?? string.Empty;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_AUTHRESULT] = tested ? result.ToString(CultureInfo.InvariantCulture) : string.Empty;
                row[Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_AUTHRESULTSORT] = result.ToString(CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }
            // As in the WLS authentication list, a null sort data passes null as both the column
            // and the state to GridViewData.Sort.
            return GridViewData.Sort(table, i_sortData == null ? null : i_sortData.SortColumn, i_sortData == null ? null : i_sortData.SortState);
        }
    }
}
