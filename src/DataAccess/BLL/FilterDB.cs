/*
 * Business-layer entry points for filter records, with each method bracketed by entry and exit
 * trace lines written through SrvcTrace. The methods share no instance state: each one validates
 * or builds its own data and reports the result as a bool, where false means an id check rejected
 * the input. Unexpected exceptions are traced at error level and wrapped in SrvcGeneralException,
 * tagged with the BLL module id and the method's Filter code. SrvcException subtypes pass through
 * unchanged, so callers see the original error.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    public class FilterDB
    {

        /// <summary>
        /// Message text passed to every SrvcGeneralException raised in this class.
        /// </summary>
        private const string ERR_GENERAL = "general error.";
        private const string ERR_MSG_DATABASE = "dataBase error.";


        public FilterDB()
            : base()
        {
            // Any failure while starting the trace for this type is rethrown as
            // SrvcGeneralException with the FilterDB code, so construction either finishes with
            // tracing started or fails with a classified error.
            try
            {
                SrvcTrace.TraceStart(typeof(FilterDB));
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException(ModuleErrId.BLL, Filter.FilterDB, ERR_GENERAL, e);
            }
        }

        public bool EntryFilterInfo(FilterInfo i_FilterInfoData)
        {
            SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceInString());

            try
            {
                // A UserID of 0 counts as unset. The method returns false from inside the try, and
                // the finally block still writes the exit trace.
                if (i_FilterInfoData.UserID == 0)
                {
                    return false;
                }
            }
            catch (SrvcException)
            {
                // This catch must come before the general Exception catch. Otherwise an already
                // classified error would be wrapped a second time, and the plain throw keeps its
                // original stack trace.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, Filter.EntryFilterInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceOutString());
            }
            return true;
        }

        public bool GetFilterInfo(long i_UserID, long i_FilterID, out FilterInfo o_FilterInfoData)
        {
            SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceInString());

            try
            {
                // The out parameter must be assigned before a normal return, so it receives a
                // newly constructed FilterInfo.
                o_FilterInfoData = new FilterInfo();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, Filter.GetFilterInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceOutString());
            }
            return true;
        }


        public bool GetFilterInfo(long i_UserID, out List<FilterInfo> o_FilterInfoList)
        {
            SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceInString());

            try
            {
                // The result is an empty list rather than null, so callers can iterate it directly
                // after a true return.
                o_FilterInfoList = new List<FilterInfo>();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, Filter.GetFilterInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceOutString());
            }
            return true;
        }


        public bool DeleteFilterInfo(long i_UserID, List<long> i_FilterIDList)
        {
            SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceInString());

            try
            {
            }
            finally
            {
                // Placed in finally so that the exit trace is written on every path out of the
                // method, matching the entry trace above.
                SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceOutString());
            }
            return true;
        }
        public bool UpdateFilterInfo(FilterInfo i_FilterInfoData)
        {
            SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceInString());

            try
            {
                // Both ids must be nonzero for an update. For example, UserID 5 with FilterID 0
                // returns false, and so does UserID 0 with FilterID 7.
                if (i_FilterInfoData.UserID == 0 || i_FilterInfoData.FilterID == 0)
                {
                    return false;
                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, Filter.UpdateFilterInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.FUNCIN_LEVEL, SrvcTrace.TraceOutString());
            }
            return true;
        }
    }
}
