/*
 * Builds the DataViews that the licence screens bind from licence, package and device data. Every
 * public method creates its table through GridViewData.CreateTable and fills its rows. It calls
 * addDummyRow, which adds a row only when the table is still empty, then hands the table out
 * through the ref parameter and returns GridViewData.Sort's view of that same table. The licence
 * list builds its shared cells with licenseRow. The select list uses selectRow together with
 * controlType, which turns the number of licences found in the caller's hashtable into the kind of
 * licence cell. Sort columns hold zero-padded numbers or compact dates, so text order matches
 * numeric or time order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;
using License = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.License;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control
{
    /// <summary>
    /// Builds the data of the licence grids: one row for each licence (licence list), for each
    /// application, native option or package on each device (licence select), or for each native
    /// option licence of a package, in the columns the grids bind (Constants_LicenseCreate), sorted
    /// as the list's sort data says. An empty list gets one dummy row (Constants_Common.string_DummyRow
    /// in its key column) so that the grid still shows its header; the controls hide that row.
    /// </summary>
    public class LicenseGridView
    {
        /// <summary>
        /// The constructor starts the trace for this type the same way the device grids do. The
        /// methods below use only their parameters and static helpers.
        /// </summary>
        public LicenseGridView()
        {
            SrvcTrace.TraceStart(typeof(LicenseGridView), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// The licence list: the application licences, native option licences and licence packages.
        /// o_table receives the rows.
        /// </summary>
        public DataView CreateGridView(ref DataTable o_table, string i_sortColumn, string i_sortState,
            List<ApplicationLicense> i_licenses, List<NativeOptionLicense> i_nativeLicenses, List<LicensePackage> i_packages)
        {
            // One table holds all three kinds of entry, so a column that a kind lacks stays unset
            // in its rows: native option licences, for example, get no expiration date or use
            // state.
            DataTable table = GridViewData.CreateTable(
                Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSEKEY,
                Constants_LicenseCreate.COLUMN_LICENSELIST_TYPE,
                Constants_LicenseCreate.COLUMN_LICENSELIST_TYPESORT,
                Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSENAME,
                Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSETYPENAME,
                Constants_LicenseCreate.COLUMN_LICENSELIST_TARGETDEVICE_NUMBER,
                Constants_LicenseCreate.COLUMN_LICENSELIST_TARGETDEVICE_NUMBER_SORT,
                Constants_LicenseCreate.COLUMN_LICENSELIST_EXPIRATIONDATE,
                Constants_LicenseCreate.COLUMN_LICENSELIST_EXPIRATIONDATE_SORT,
                Constants_LicenseCreate.COLUMN_LICENSELIST_USESTATE,
                Constants_LicenseCreate.COLUMN_LICENSELIST_USESTATESORT,
                Constants_LicenseCreate.COLUMN_LICENSELIST_ARCHIVENAME,
                Constants_LicenseCreate.COLUMN_LICENSELIST_ADD_DATETIME,
                Constants_LicenseCreate.COLUMN_LICENSELIST_ADD_DATETIME_SORT);

            // Rows go in as application licences, then native option licences, then packages. This
            // order holds only while no sort column is given, and null lists add nothing.
            foreach (ApplicationLicense license in i_licenses ?? new List<ApplicationLicense>())
            {
                // licenseRow fills the columns every licence shares and returns a row not yet in
                // the table, so this loop can add more cells before Rows.Add.
                DataRow row = licenseRow(table, license, Constants_Common.LicType.NORMAL);
                // This overwrites the type name that licenseRow wrote from Type with the
                // application licence's own LicenseType.
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSETYPENAME] = license.LicenseType;
                // Both date cells are empty text unless an expiration date is specified. When one
                // is, it shows as yyyy/MM/dd HH:mm:ss and sorts as yyyyMMddHHmmss.
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_EXPIRATIONDATE] = license.ExpirationDateSpecified ? GridViewData.Date(license.ExpirationDate) : string.Empty;
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_EXPIRATIONDATE_SORT] = license.ExpirationDateSpecified ? GridViewData.DateSort(license.ExpirationDate) : string.Empty;
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_USESTATE] = license.IsUsed.ToString();
                // The grid shows the use state's name and sorts on its numeric value padded to
                // three digits, so 2 becomes 002 and sorts before 010.
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_USESTATESORT] = ((int)license.IsUsed).ToString("D3", CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }
            foreach (NativeOptionLicense license in i_nativeLicenses ?? new List<NativeOptionLicense>())
            {
                table.Rows.Add(licenseRow(table, license, Constants_Common.LicType.NATIVE_OPTION));
            }
            foreach (LicensePackage package in i_packages ?? new List<LicensePackage>())
            {
                // Package rows are filled here rather than by licenseRow. The key is the package's
                // unique id, and the type columns hold LICENSE_PACKAGE and its padded value.
                DataRow row = table.NewRow();
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSEKEY] = package.LicensePackageUniqueID.ToString(CultureInfo.InvariantCulture);
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_TYPE] = Constants_Common.LicType.LICENSE_PACKAGE.ToString();
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_TYPESORT] = ((int)Constants_Common.LicType.LICENSE_PACKAGE).ToString("D3", CultureInfo.InvariantCulture);
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSENAME] = package.LicPackageName;
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSETYPENAME] = package.PackageType.ToString();
                // A package's count is the number of entries in its LicenseList, or 0 when that
                // list is null. D10 pads it for the sort column, so 7 becomes 0000000007.
                int devices = package.LicenseList == null ? 0 : package.LicenseList.Count;
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_TARGETDEVICE_NUMBER] = devices.ToString(CultureInfo.InvariantCulture);
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_TARGETDEVICE_NUMBER_SORT] = devices.ToString("D10", CultureInfo.InvariantCulture);
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_ARCHIVENAME] = package.ArchiveName;
                // Date shows DateTime.MinValue as empty text, but DateSort still formats it, so an
                // unset archive date sorts first in ascending order, as 00010101000000.
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_ADD_DATETIME] = GridViewData.Date(package.ArchiveDate);
                row[Constants_LicenseCreate.COLUMN_LICENSELIST_ADD_DATETIME_SORT] = GridViewData.DateSort(package.ArchiveDate);
                table.Rows.Add(row);
            }

            // This runs after all three loops, so the placeholder row appears only when none of
            // the lists added a row.
            addDummyRow(table, Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSEKEY);
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>
        /// The licence select list: a row for each selected application, native option and package
        /// on each selected device, keyed as the licence table is (application type, key and device
        /// id). The control type says how the licence cell shows: a drop-down when more than one
        /// licence can be chosen, a label for one, "not needed" for an application that needs no
        /// licence and "none" when no licence is there.
        /// </summary>
        public DataView CreateLicenseSelectGridView(ref DataTable o_table, string i_sortColumn, string i_sortState,
            List<Device> i_devices, List<Application> i_apps, List<NativeApplication> i_natives, List<TargetPackageInfo> i_packages,
            Hashtable i_licenseTable)
        {
            // The licence cell columns (label name, drop-down name, expiration date and error) are
            // created but left unset here. Only the control type column says which kind of licence
            // cell a row gets.
            DataTable table = GridViewData.CreateTable(
                Constants_LicenseCreate.COLUMN_LICENSESELECT_ITEMID,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_APPTYPE,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_DEVICENAME,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV4ADDRESS,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV4ADDRESS_SORT,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV6ADDRESS,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV6ADDRESS_SORT,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_SERIALNO,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_APPLICATIONNAME,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_VERSION,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_LBL_LICENSENAME,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_DRP_LICENSENAME,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_CONTROL_TYPE,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_LBL_EXPIRATIONDATE,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_ERROR,
                Constants_LicenseCreate.COLUMN_LICENSESELECT_LICENSEKEY);
            // With no licence table every lookup finds nothing, so each item gets None, apart from
            // applications that need no licence, which get NoNeed.
            Hashtable licenseTable = i_licenseTable ?? new Hashtable();

            // The rows are the cross product of devices and items: 2 devices with 3 applications,
            // 1 native option and no packages give 2 × (3 + 1) = 8 rows. Null devices are skipped.
            foreach (Device device in i_devices ?? new List<Device>())
            {
                if (device == null)
                {
                    continue;
                }
                string deviceId = device.DeviceID.ToString(CultureInfo.InvariantCulture);
                foreach (Application app in i_apps ?? new List<Application>())
                {
                    // DamUIUtility joins the item type, item key and device id into one key. That
                    // key is used to look up the licence table, and it goes into both the item id
                    // column and the licence key column.
                    string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), app.Key.ToString(CultureInfo.InvariantCulture), deviceId);
                    ICollection licenses = licenseTable[key] as ICollection;
                    // An application whose LicenseReqd is false gets NoNeed whatever the licence
                    // table holds. For other applications the number of licences found decides the
                    // control type.
                    table.Rows.Add(selectRow(table, key, Constants_Common.AppType.APPLICATION, device, app.AppName, app.AppVersion,
                        app.LicenseReqd ? controlType(licenses) : Constants_LicenseSelectCtrl.LicenseControlType.NoNeed));
                }
                foreach (NativeApplication native in i_natives ?? new List<NativeApplication>())
                {
                    // Native options are always looked up in the licence table, and their version
                    // cell is empty text.
                    string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.NATIVE.ToString(), native.Key.ToString(CultureInfo.InvariantCulture), deviceId);
                    table.Rows.Add(selectRow(table, key, Constants_Common.AppType.NATIVE, device, native.ApplicationName, string.Empty,
                        controlType(licenseTable[key] as ICollection)));
                }
                foreach (TargetPackageInfo package in i_packages ?? new List<TargetPackageInfo>())
                {
                    // Packages use their name as the item key, so two packages with the same name
                    // on one device share a key. Like native options, they are always looked up.
                    string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.PACKAGE.ToString(), package.PackageName, deviceId);
                    table.Rows.Add(selectRow(table, key, Constants_Common.AppType.PACKAGE, device, package.PackageName, string.Empty,
                        controlType(licenseTable[key] as ICollection)));
                }
            }

            addDummyRow(table, Constants_LicenseCreate.COLUMN_LICENSESELECT_ITEMID);
            // As in the other methods, the ref table and the returned view share the same rows.
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>
        /// The native option licences of a licence package, with the number of devices each names.
        /// </summary>
        public DataView CreatePackageNativeLicenseGridView(ref DataTable o_table, string i_sortColumn, string i_sortState, List<License> i_licenses)
        {
            DataTable table = GridViewData.CreateTable(
                Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_LICENSEKEY,
                Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_LICENSENAME,
                Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_TARGETDEVICE_NUMBER,
                Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_TARGETDEVICE_NUMBER_SORT);
            foreach (License license in i_licenses ?? new List<License>())
            {
                DataRow row = table.NewRow();
                // The count is the number of device serial numbers the licence lists, or 0 when
                // that list is null. The sort column pads it to ten digits.
                int devices = license.DeviceSerialNoList == null ? 0 : license.DeviceSerialNoList.Count;
                row[Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_LICENSEKEY] = license.LicenseUniqueID.ToString(CultureInfo.InvariantCulture);
                row[Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_LICENSENAME] = license.LicenseName;
                row[Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_TARGETDEVICE_NUMBER] = devices.ToString(CultureInfo.InvariantCulture);
                row[Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_TARGETDEVICE_NUMBER_SORT] = devices.ToString("D10", CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }

            // The placeholder row's key column holds Constants_Common.string_DummyRow, and its
            // name and count cells stay unset.
            addDummyRow(table, Constants_LicenseCreate.COLUMN_NATIVELICENSELIST_LICENSEKEY);
            o_table = table;
            return GridViewData.Sort(table, i_sortColumn, i_sortState);
        }

        /// <summary>A licence list row with what every licence has.</summary>
        private static DataRow licenseRow(DataTable i_table, License i_license, Constants_Common.LicType i_type)
        {
            DataRow row = i_table.NewRow();
            // A null DeviceSerialNoList counts as zero devices, so licences with no device list
            // still get a row.
            int devices = i_license.DeviceSerialNoList == null ? 0 : i_license.DeviceSerialNoList.Count;
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSEKEY] = i_license.LicenseUniqueID.ToString(CultureInfo.InvariantCulture);
            // The type column holds the LicType name, and the type sort column holds its numeric
            // value padded to three digits, so 1 becomes 001.
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_TYPE] = i_type.ToString();
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_TYPESORT] = ((int)i_type).ToString("D3", CultureInfo.InvariantCulture);
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSENAME] = i_license.LicenseName;
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSETYPENAME] = i_license.Type.ToString();
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_TARGETDEVICE_NUMBER] = devices.ToString(CultureInfo.InvariantCulture);
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_TARGETDEVICE_NUMBER_SORT] = devices.ToString("D10", CultureInfo.InvariantCulture);
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_ARCHIVENAME] = i_license.ArchiveName;
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_ADD_DATETIME] = GridViewData.Date(i_license.ArchiveDate);
            // DateSort always formats the archive date, even when Date has shown DateTime.MinValue
            // as empty text.
            row[Constants_LicenseCreate.COLUMN_LICENSELIST_ADD_DATETIME_SORT] = GridViewData.DateSort(i_license.ArchiveDate);
            return row;
        }

        /// <summary>A licence select row of one item on one device.</summary>
        private static DataRow selectRow(DataTable i_table, string i_key, Constants_Common.AppType i_appType, Device i_device,
            string i_name, string i_version, Constants_LicenseSelectCtrl.LicenseControlType i_controlType)
        {
            DataRow row = i_table.NewRow();
            // A device without select info gets empty text in every device cell, while the item,
            // type and control cells are still filled.
            DeviceInfo info = i_device.DeviceSelectInfo;
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_ITEMID] = i_key;
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_APPTYPE] = i_appType.ToString();
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_DEVICENAME] = info == null ? string.Empty : info.DeviceName;
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV4ADDRESS] = info == null ? string.Empty : GridViewData.Ip(info.IPAddress);
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV4ADDRESS_SORT] = info == null ? string.Empty : GridViewData.IpSort(info.IPAddress);
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV6ADDRESS] = info == null ? string.Empty : info.IPv6Address;
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_IPV6ADDRESS_SORT] = info == null ? string.Empty : info.IPv6Address;
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_SERIALNO] = info == null ? string.Empty : info.DeviceSerialNumber;
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_APPLICATIONNAME] = i_name;
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_VERSION] = i_version;
            // Every column is text, so the control type is stored as its numeric value in
            // invariant form.
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_CONTROL_TYPE] = ((int)i_controlType).ToString(CultureInfo.InvariantCulture);
            row[Constants_LicenseCreate.COLUMN_LICENSESELECT_LICENSEKEY] = i_key;
            return row;
        }

        /// <summary>
        /// Maps the number of licences found for an item to a kind of cell: null or 0 gives None, 1
        /// gives Label, and 2 or more gives DropDownList.
        /// </summary>
        private static Constants_LicenseSelectCtrl.LicenseControlType controlType(ICollection i_licenses)
        {
            int count = i_licenses == null ? 0 : i_licenses.Count;
            if (count == 0) return Constants_LicenseSelectCtrl.LicenseControlType.None;
            return count == 1 ? Constants_LicenseSelectCtrl.LicenseControlType.Label : Constants_LicenseSelectCtrl.LicenseControlType.DropDownList;
        }

        /// <summary>One row marked as the dummy row in the key column when the table is empty.</summary>
        private static void addDummyRow(DataTable i_table, string i_keyColumn)
        {
            if (i_table.Rows.Count == 0)
            {
                // Every cell of the placeholder row except the key is left unset, so only the key
                // column tells it apart from a data row.
                DataRow row = i_table.NewRow();
                row[i_keyColumn] = Constants_Common.string_DummyRow;
                i_table.Rows.Add(row);
            }
        }
    }
}
