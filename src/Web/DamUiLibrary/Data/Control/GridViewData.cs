using System;
using System.Data;
using System.Globalization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control
{
    /// <summary>
    /// What the grid view classes share: a table of text columns, and the view of it sorted by the
    /// column and direction the list's sort data holds.
    /// </summary>
    internal static class GridViewData
    {
        /// <summary>A table with the columns, all of text.</summary>
        internal static DataTable CreateTable(params string[] i_columns)
        {
            DataTable table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            foreach (string column in i_columns)
            {
                if (!table.Columns.Contains(column))
                {
                    table.Columns.Add(column, typeof(string));
                }
            }
            return table;
        }

        /// <summary>The view of the table sorted by the column ("ASC"/"DESC"); unsorted when the table has no such column.</summary>
        internal static DataView Sort(DataTable i_table, string i_sortColumn, string i_sortState)
        {
            DataView view = new DataView(i_table);
            if (!string.IsNullOrEmpty(i_sortColumn) && i_table.Columns.Contains(i_sortColumn))
            {
                view.Sort = "[" + i_sortColumn + "] " + (string.IsNullOrEmpty(i_sortState) ? "ASC" : i_sortState);
            }
            return view;
        }

        /// <summary>A date as the lists show it, and a text of it that sorts in time order.</summary>
        internal static string Date(DateTime i_date)
        {
            return i_date == DateTime.MinValue ? string.Empty : i_date.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        internal static string DateSort(DateTime i_date)
        {
            return i_date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>An IPv4 address held as a number, as text, and a text of it that sorts by address.</summary>
        internal static string Ip(long i_address)
        {
            return i_address == 0 ? string.Empty : Utility.DamUIUtility.CnvIPAddr(i_address);
        }

        internal static string IpSort(long i_address)
        {
            return i_address.ToString("D12", CultureInfo.InvariantCulture);
        }

        /// <summary>An IPv4 address in dotted form, as a text that sorts by address.</summary>
        internal static string IpSort(string i_address)
        {
            System.Net.IPAddress address;
            if (string.IsNullOrEmpty(i_address) || !System.Net.IPAddress.TryParse(i_address, out address))
            {
                return string.Empty;
            }
            byte[] bytes = address.GetAddressBytes();
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (byte b in bytes)
            {
                text.Append(b.ToString("D3", CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }
    }
}
