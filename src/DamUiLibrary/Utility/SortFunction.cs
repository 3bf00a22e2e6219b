using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility
{
    /// <summary>
    /// Turns a click on a list's column header into the list's new sort: the same column again
    /// reverses the order, another column sorts by it ascending.
    /// </summary>
    public class SortFunction
    {
        /// <summary>Sort order of a DataView, descending.</summary>
        private const string SORT_STATE_DESC = "DESC";

        /// <summary>CSS class of a header sorted descending.</summary>
        private const string SORT_CSSCLASS_DOWN = "SortDown";

        /// <param name="i_index">Index of the clicked column.</param>
        /// <param name="i_column">Data column the clicked header sorts by (the header's command name).</param>
        /// <param name="io_sortData">The list's sort, changed in place.</param>
        public void Change(int i_index, string i_column, ref SortData io_sortData)
        {
            if (io_sortData.SortIndex == i_index && io_sortData.SortColumn == i_column
                && io_sortData.SortState == Constants_Common.SORT_STATE_ASC)
            {
                io_sortData.SortState = SORT_STATE_DESC;
                io_sortData.SortCss = SORT_CSSCLASS_DOWN;
            }
            else
            {
                io_sortData.SortState = Constants_Common.SORT_STATE_ASC;
                io_sortData.SortCss = Constants_Common.SORT_CSSCLASS_UP;
            }
            io_sortData.SortIndex = i_index;
            io_sortData.SortColumn = i_column;
        }
    }
}
