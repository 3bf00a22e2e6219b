/*
 * Turns an IList into a CSV-format stream by handing it to the shared CSV utility; the class
 * offers only a static method, and its private constructor stops instances being created from
 * outside.
 */
using System.Collections;
using System.IO;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.CSVUtil;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    internal class CSV
    {
        #region private define constructor
        private CSV() {}
        #endregion

        #region public function
        /// <summary>
        /// About IList, convert CSV format stream.
        /// </summary>
        /// <param name="i_iList">Stream list</param>
        /// <returns>CSV format stream</returns>
        public static Stream IListToStream( IList i_iList )
        {
            Stream retStream = null;

            try
            {
                retStream = CSVUtil.IListToStream( i_iList );
            }
            catch
            {
                // Any failure from the utility is replaced by a bare SrvcException, so the
                // original exception and its message are not passed on to the caller.
                throw new SrvcException();
            }

            return retStream;
        }
        #endregion
    }
}
