/*
 * Turns device data into sortable DataViews for three device grids: devices with a web start
 * address, devices with their authentication test results, and the devices of a device list page.
 * Each method gets a table of text columns from GridViewData.CreateTable, adds one row per device
 * and passes the table to GridViewData.Sort. Sort applies the given column and direction only when
 * the table has that column. Address columns come in pairs, a display text from GridViewData.Ip
 * and a sort text from GridViewData.IpSort, so that sorting on the sort column follows the numeric
 * address. An empty or null input gives an empty view, with no placeholder row.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web.UI;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

using DeviceInfo = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeviceInfo;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control
{
    /// <summary>
    /// Builds the data of the device grids: one row for each device, in the columns the grids
    /// bind, sorted as the list's sort data says.
    /// </summary>
    public partial class DeviceGridView
    {
        /// <summary>Image of a device in the device lists.</summary>
        private const string IMAGE_DEVICE = "list_dev.gif";

        /// <summary>
        /// The constructor starts a trace through SrvcTrace with this type and the information XML
        /// file name. The grid methods keep no state of their own, so one instance can build any
        /// number of views.
        /// </summary>
        public DeviceGridView()
        {
            SrvcTrace.TraceStart(typeof(DeviceGridView), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>The devices an application with a web start address is installed on, with the address on each.</summary>
        public DataView CreateWebUrlDeviceGridView(string i_sortColumn, string i_sortState, Page i_page, List<Device> i_devices)
        {
            // CreateTable types every column as string, so ids and addresses go in as text, and
            // each *_SORT column exists to give an order that the display text alone would not.
            DataTable table = GridViewData.CreateTable(
                Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICEID,
                Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICEIMAGE,
                Constants_ServletUrlDeviceListCtrl.COLUMN_IMAGETOOLTIP,
                Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICENAME,
                Constants_ServletUrlDeviceListCtrl.COLUMN_PRODUCTNAME,
                Constants_ServletUrlDeviceListCtrl.COLUMN_IP,
                Constants_ServletUrlDeviceListCtrl.COLUMN_IP_SORT,
                Constants_ServletUrlDeviceListCtrl.COLUMN_IPV6,
                Constants_ServletUrlDeviceListCtrl.COLUMN_IPV6_SORT,
                Constants_ServletUrlDeviceListCtrl.COLUMN_URLIP);
            // A null list counts as empty, and the method then returns a view with no rows.
            foreach (Device device in i_devices ?? new List<Device>())
            {
                // A device without select info still gets a row with its id and image. The blank
                // DeviceInfo leaves the other cells at their defaults, and an IPAddress of 0 shows
                // as empty text through GridViewData.Ip.
                DeviceInfo info = device.DeviceSelectInfo ?? new DeviceInfo();
                DataRow row = table.NewRow();
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICEID] = device.DeviceID.ToString(CultureInfo.InvariantCulture);
                // The image path is the same for every row: DamUIUtility picks it for the page,
                // and ResolveUrl turns it into a URL the browser can use from that page.
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICEIMAGE] = i_page.ResolveUrl(DamUIUtility.ImagePath(i_page, IMAGE_DEVICE));
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_IMAGETOOLTIP] = info.ProductName;
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICENAME] = info.DeviceName;
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_PRODUCTNAME] = info.ProductName;
                // Ip shows 0 as empty text. IpSort pads the number to twelve digits so that text
                // order matches numeric order: 3232235777 becomes 003232235777 and sorts after
                // 167772161, which becomes 000167772161.
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_IP] = GridViewData.Ip(info.IPAddress);
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_IP_SORT] = GridViewData.IpSort(info.IPAddress);
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_IPV6] = info.IPv6Address;
                // The sort column gets empty text instead of a null IPv6 address, so every row
                // holds a string there.
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_IPV6_SORT] = info.IPv6Address ?? string.Empty;
                // The URL column gets the same dotted IPv4 text as the display column, and it is
                // empty when the address is 0.
                row[Constants_ServletUrlDeviceListCtrl.COLUMN_URLIP] = GridViewData.Ip(info.IPAddress);
                table.Rows.Add(row);
            }
            // The view reads from this same table. A null or empty sort column, or one the table
            // lacks, leaves the rows unsorted, and an empty sort state means ascending.
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>
        /// The devices of a task's authentication step with the result of their last
        /// authentication test; o_table receives the rows.
        /// </summary>
        public DataView CreateCommonAuthDeviceGridView(ref DataTable o_table, string i_sortColumn, string i_sortState, Page i_page,
            Hashtable i_devices, Hashtable i_results)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_DEVICEID,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_DEVICEIMAGE,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IMAGETOOLTIP,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_DEVICENAME,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPADDRESS,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPV6ADDRESS,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPV6ADDRESS_SORT,
                Constants_DeviceCreate.COLUMN_AUTHLIST_LOCATION,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_AUTHRESULT,
                Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_AUTHRESULT_SORT);
            // The devices come from a hashtable, so rows are added in its enumeration order and
            // only the sort gives a set order. A null hashtable gives no rows.
            foreach (DictionaryEntry entry in i_devices ?? new Hashtable())
            {
                // Entries whose value is not a Device, null values included, are skipped, so the
                // table can have fewer rows than the hashtable has entries.
                Device device = entry.Value as Device;
                if (device == null)
                {
                    continue;
                }
                DeviceInfo info = device.DeviceSelectInfo ?? new DeviceInfo();
                // The result is looked up under the device's own key. A null results table, a
                // missing key or a value of another type each end as Undetermined.
                object result = i_results == null ? null : i_results[entry.Key];
                Constants_AuthDeviceListCtrl.Result authResult = result is Constants_AuthDeviceListCtrl.Result
                    ? (Constants_AuthDeviceListCtrl.Result)result : Constants_AuthDeviceListCtrl.Result.Undetermined;
                DataRow row = table.NewRow();
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_DEVICEID] = device.DeviceID.ToString(CultureInfo.InvariantCulture);
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_DEVICEIMAGE] = i_page.ResolveUrl(DamUIUtility.ImagePath(i_page, IMAGE_DEVICE));
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IMAGETOOLTIP] = info.ProductName;
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_DEVICENAME] = info.DeviceName;
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPADDRESS] = GridViewData.Ip(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPADDRESS_SORT] = GridViewData.IpSort(info.IPAddress);
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPV6ADDRESS] = info.IPv6Address;
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_IPV6ADDRESS_SORT] = info.IPv6Address ?? string.Empty;
                row[Constants_DeviceCreate.COLUMN_AUTHLIST_LOCATION] = info.Location;
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_AUTHRESULT] = authResult.ToString();
                // The grid shows the result's name, while the sort column holds its numeric value
                // as unpadded invariant text.
                row[Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_AUTHRESULT_SORT] = ((int)authResult).ToString(CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }
            // The ref parameter receives the table before sorting, and the returned view reads
            // from that same table, so changes the caller makes to the rows show in the view.
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>The devices of a device list page (a group or view of the console's devices).</summary>
        public DataView CreateDeviceListContentGridView(SortData i_sortData, Page i_page, List<DeviceInfo> i_devices)
        {
            // This grid has the same address columns as the web start grid, with the serial number
            // in place of the URL column.
            DataTable table = GridViewData.CreateTable(
                Constants_DeviceListContent.DevTblColumn_DevID,
                Constants_DeviceListContent.DevTblColumn_DevImage,
                Constants_DeviceListContent.DevTblColumn_DeviceImageTip,
                Constants_DeviceListContent.DevTblColumn_DevName,
                Constants_DeviceListContent.DevTblColumn_ProName,
                Constants_DeviceListContent.DevTblColumn_Ip,
                Constants_DeviceListContent.DevTblColumn_Ip_Sort,
                Constants_DeviceListContent.DevTblColumn_Ipv6,
                Constants_DeviceListContent.DevTblColumn_Ipv6_Sort,
                Constants_DeviceListContent.DevTblColumn_SerialNo);
            // The elements here are DeviceInfo values themselves, with no wrapping Device, so
            // there is no missing select info to replace.
            foreach (DeviceInfo info in i_devices ?? new List<DeviceInfo>())
            {
                DataRow row = table.NewRow();
                row[Constants_DeviceListContent.DevTblColumn_DevID] = info.DeviceID.ToString(CultureInfo.InvariantCulture);
                row[Constants_DeviceListContent.DevTblColumn_DevImage] = i_page.ResolveUrl(DamUIUtility.ImagePath(i_page, IMAGE_DEVICE));
                row[Constants_DeviceListContent.DevTblColumn_DeviceImageTip] = info.ProductName;
                row[Constants_DeviceListContent.DevTblColumn_DevName] = info.DeviceName;
                row[Constants_DeviceListContent.DevTblColumn_ProName] = info.ProductName;
                row[Constants_DeviceListContent.DevTblColumn_Ip] = GridViewData.Ip(info.IPAddress);
                row[Constants_DeviceListContent.DevTblColumn_Ip_Sort] = GridViewData.IpSort(info.IPAddress);
                row[Constants_DeviceListContent.DevTblColumn_Ipv6] = info.IPv6Address;
                row[Constants_DeviceListContent.DevTblColumn_Ipv6_Sort] = info.IPv6Address ?? string.Empty;
                row[Constants_DeviceListContent.DevTblColumn_SerialNo] = info.DeviceSerialNumber;
                table.Rows.Add(row);
            }
            // Null sort data passes a null column and state, which GridViewData.Sort treats as no
            // sort.
            return GridViewData.Sort(table, i_sortData == null ? null : i_sortData.SortColumn, i_sortData == null ? null : i_sortData.SortState);
        }
    }
}
