/*
 * Turns the current row of an open SqlDataReader into a LicenseCounter entity for the
 * ApplicationLicense data-access class. ConvertToLicenseCounterInfo creates one LicenseCounter,
 * then walks a fixed list of columns named by CounterName constants: twelve free registers, ten
 * printed-impression limits, three scanned-impression limits, and four colour and four
 * black-and-white scan limits. Each column is copied as text only when it is not NULL, so a NULL
 * column leaves its property as the constructor set it. The caller must have moved the reader onto
 * a row and keeps ownership of it, since the method neither reads forward nor closes it.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using System.Data.SqlClient;
using System.Text;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// JC License Table的 Data Control Class
    /// </summary>
    public partial class ApplicationLicense : IApplicationLicense
    {
        /// <summary>
        /// 将获取的数据录入实体对象
        /// </summary>
        /// <param name="i_rdr">数据读取器</param>
        /// <returns>LicenseCounter对象</returns>
        private LicenseCounter ConvertToLicenseCounterInfo(SqlDataReader i_rdr)
        {
            // Precondition: i_rdr is positioned on a row, meaning Read has returned true. Before
            // the first row or past the last, the IsDBNull and GetString calls throw instead of
            // returning data. The reader is not advanced here, so a caller looping over rows calls
            // this once after each successful Read.
            LicenseCounter LicenseInfo = null;
            // The null assignment just above is overwritten at once, so the method never returns
            // null. A row with every column NULL still yields a fresh LicenseCounter holding only
            // constructor defaults.
            LicenseInfo = new LicenseCounter();
            // Every column is found by name through GetOrdinal rather than by position, so the
            // SELECT feeding this reader may list its columns in any order. It must still return
            // every CounterName column used below, because a missing name makes GetOrdinal throw
            // IndexOutOfRangeException and the whole conversion fails.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER1)))
            {
                // GetString requires the column to hold character data; a numeric column would
                // raise InvalidCastException. The limits are therefore carried as strings, so a
                // stored '500' becomes the property value "500" with no parsing.
                LicenseInfo.FreeRegister1 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER1));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER2)))
            {
                LicenseInfo.FreeRegister2 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER2));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER3)))
            {
                LicenseInfo.FreeRegister3 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER3));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER4)))
            {
                LicenseInfo.FreeRegister4 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER4));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER5)))
            {
                LicenseInfo.FreeRegister5 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER5));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER6)))
            {
                LicenseInfo.FreeRegister6 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER6));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER7)))
            {
                LicenseInfo.FreeRegister7 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER7));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER8)))
            {
                LicenseInfo.FreeRegister8 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER8));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER9)))
            {
                LicenseInfo.FreeRegister9 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER9));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER10)))
            {
                LicenseInfo.FreeRegister10 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER10));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER11)))
            {
                LicenseInfo.FreeRegister11 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER11));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.FREEREGISTER12)))
            {
                LicenseInfo.FreeRegister12 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.FREEREGISTER12));
            }
            // The printed-impression limits use the same guarded copy: one overall total, then
            // black-and-white, colour and single-colour groups, each with a total plus a small and
            // a large variant.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS)))
            {
                LicenseInfo.MaximumPrintedImpressions = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW)))
            {
                LicenseInfo.MaximumPrintedImpressions_BW = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL)))
            {
                LicenseInfo.MaximumPrintedImpressions_BW_Small = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE)))
            {
                LicenseInfo.MaximumPrintedImpressions_BW_Large = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR)))
            {
                LicenseInfo.MaximumPrintedImpressions_Color = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL)))
            {
                LicenseInfo.MaximumPrintedImpressions_Color_Small = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE)))
            {
                LicenseInfo.MaximumPrintedImpressions_Color_Large = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE));
            }
            // Single-colour values are read independently of the colour ones above. Nothing here
            // relates a small or large value to its total; each column maps to its own property
            // only.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR)))
            {
                LicenseInfo.MaximumPrintedImpressions_UniColor = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL)))
            {
                LicenseInfo.MaximumPrintedImpressions_UniColor_Small = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE)))
            {
                LicenseInfo.MaximumPrintedImpressions_UniColor_Large = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE));
            }
            // Scanned-impression limits come as a total plus black-and-white and colour only, with
            // no small or large split, unlike the printed limits.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMSCANNEDIMPRESSIONS)))
            {
                LicenseInfo.MaximumScannedImpressions = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMSCANNEDIMPRESSIONS));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMSCANNEDIMPRESSIONS_BW)))
            {
                LicenseInfo.MaximumScannedImpressions_BW = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMSCANNEDIMPRESSIONS_BW));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMSCANNEDIMPRESSIONS_COLOR)))
            {
                LicenseInfo.MaximumScannedImpressions_Color = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMSCANNEDIMPRESSIONS_COLOR));
            }
            // The numbered colour-scan and black-and-white-scan limits, 1 through 4 each, map
            // column N to property N one to one. Adding a fifth would need a new CounterName
            // constant, a LicenseCounter property and another guarded block here.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN1)))
            {
                LicenseInfo.MaximumColorScan1 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN1));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN2)))
            {
                LicenseInfo.MaximumColorScan2 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN2));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN3)))
            {
                LicenseInfo.MaximumColorScan3 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN3));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN4)))
            {
                LicenseInfo.MaximumColorScan4 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMCOLORSCAN4));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN1)))
            {
                LicenseInfo.MaximumBWScan1 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN1));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN2)))
            {
                LicenseInfo.MaximumBWScan2 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN2));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN3)))
            {
                LicenseInfo.MaximumBWScan3 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN3));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN4)))
            {
                LicenseInfo.MaximumBWScan4 = i_rdr.GetString(i_rdr.GetOrdinal(CounterName.MAXIMUMBWSCAN4));
            }
            // The returned object carries every non-NULL value of the row. To the caller, a NULL
            // in the database and a property that was never set look the same, because both leave
            // the constructor default.
            return LicenseInfo;
        }
    }
}
