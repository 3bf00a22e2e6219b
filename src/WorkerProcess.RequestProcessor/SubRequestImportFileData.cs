/*
 * Builds an import sub-request that holds a single FileTarget set to CommandKind.Import. The
 * constructor creates it right away from the caller's file path, name, check flag and passcode,
 * and stores it in the inherited Target property with SubRequestCallback as the target's callback.
 * Exceptions follow the same rule throughout: SrvcException passes through unchanged, and anything
 * else is logged and wrapped in SrvcGeneralException with this class's API code.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using ApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.SubRequestImportFileData;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// SubRequest of ImportFileData
    /// </summary>
    internal class SubRequestImportFileData : FileSubRequestBase
    {
        #region - Constructor -

        /// <summary>
        /// SubRequestImportFileData constructor
        /// </summary>
        /// <param name="i_kind">kind of import</param>
        /// <param name="i_filePath">import file path</param>
        /// <param name="i_name">name of import file</param>
        /// <param name="i_check">check of import file</param>
        /// <param name="i_passcode">passcode of import file</param>
        /// <param name="i_callback">Callback</param>
        public SubRequestImportFileData(FileDataKind i_kind, string i_filePath, string i_name, bool i_check, string i_passcode, ItemBase.ItemBaseCallback i_callback)
            : base(i_callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());

                // A failure while creating the target leaves the constructor, so no import
                // sub-request exists without a Target.
                this.createFileTarget(i_kind, i_filePath, i_name, i_check, i_passcode);
            }
            catch (SrvcException)
            {
                // SrvcException is rethrown as is, keeping its codes; only other exception types
                // are wrapped with the constructor's API code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestImportFileData.Constract
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                // Trace-out runs whether or not the constructor throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        
        #region - Private Method -

        /// <summary>
        /// create Import FileTarget.
        /// </summary>
        /// <param name="i_kind">kind of import</param>
        /// <param name="i_filePath">import file path</param>
        /// <param name="i_name">name of import file</param>
        /// <param name="i_check">check of import file</param>
        /// <param name="i_passcode">passcode of import file</param>
        private void createFileTarget(FileDataKind i_kind, string i_filePath, string i_name, bool i_check, string i_passcode)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());

                // The data-ID slot, which export fills with its export ID, is 0 here. The caller's
                // file path, name, check flag and passcode fill the slots that export leaves empty
                // or false.
                this.Target = new FileTarget(
                    i_kind,
                    null, 
                    0, 
                    i_filePath,
                    i_name,
                    i_check,
                    i_passcode,
                    FileTarget.CommandKind.Import,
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
                    , ApiCode.SubRequestImportFileData.createFileTarget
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
