/*
 * Builds an export sub-request that holds a single FileTarget set to CommandKind.Export. The
 * constructor creates the target right away and stores it in the inherited Target property, with
 * SubRequestCallback as the target's callback. Both methods let SrvcException pass through
 * unchanged. Any other exception is logged and rethrown as SrvcGeneralException carrying this
 * class's API code.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using System.Windows.Forms;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using ApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.SubRequestExportFileData;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// SubRequest of ExportFileData
    /// </summary>
    internal class SubRequestExportFileData : FileSubRequestBase
    {
        #region - Constructor -
        
        /// <summary>
        /// SubRequestExportFileData constructor
        /// </summary>
        /// <param name="i_kind">kind of export</param>
        /// <param name="i_exportDataID">export id</param>
        /// <param name="i_passcode">passcode of export file</param>
        /// <param name="i_callback">Callback</param>
        public SubRequestExportFileData(FileDataKind i_kind, long i_exportDataID, string i_passcode, ItemBase.ItemBaseCallback i_callback)
            : base(i_callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());

                // If creating the target fails, the exception leaves the constructor, so no export
                // sub-request exists without a Target.
                this.createFileTarget(i_kind, i_exportDataID, i_passcode);
            }
            catch (SrvcException)
            {
                // SrvcException keeps its original codes; only other exception types are wrapped
                // below with the constructor's API code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestExportFileData.Constract
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                // Trace-out runs even when the constructor throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        
        #region - Private Method -

        /// <summary>
        /// create Export FileTarget.
        /// </summary>
        /// <param name="i_kind">kind of export</param>
        /// <param name="i_exportDataID">export id</param>
        /// <param name="i_passcode">passcode of export file</param>
        private void createFileTarget(FileDataKind i_kind, long i_exportDataID, string i_passcode)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());

                // Export selects its data by i_exportDataID. The file path and name are empty
                // strings and the check flag is false, which are the slots the import sub-request
                // fills from its caller. The passcode is passed through unchanged.
                this.Target = new FileTarget(
                    i_kind, 
                    null, 
                    i_exportDataID, 
                    string.Empty,
                    string.Empty,
                    false,
                    i_passcode,
                    FileTarget.CommandKind.Export,
                    this.SubRequestCallback);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Uses createFileTarget's own API code, so a failure here can be told apart from
                // one raised in the constructor.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestExportFileData.createFileTarget
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }          
        }

        #endregion
    }
}
