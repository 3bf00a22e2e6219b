/*
 * Wraps one file-import sub-request in a non-task request and reads back its outcome. The
 * constructor builds a SubRequestImportFileData from the import arguments and registers it with
 * AddSubRequest. GetResult later reads the output of the first entry in SubRequestList, or reports
 * a General state when that entry is not a FileSubRequestBase or the list is empty. Terminate runs
 * the base termination and then calls SetEvent. Every method wraps its body in trace-in and
 * trace-out calls, lets SrvcException pass unchanged, and wraps any other exception in
 * SrvcGeneralException tagged with its own ApiCode.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// <para>Class name : NonTaskImportFileData</para>
    /// <para>Description : Management of request of Import TaskFile(ReceiveJob/ReceiveProject)</para> 
    /// </summary>
    internal class NonTaskImportFileData : NonTaskReqBase
    {
        #region public_Methods

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="i_kind">file data's kind</param>
        /// <param name="i_filePath">file path</param>
        /// <param name="i_name">file name</param>
        /// <param name="i_check">whether check file or not</param>
        /// <param name="i_passcode">passcode</param>
        /// <param name="priority">priority</param>
        /// <param name="ev">event handle using in synchronous wait</param>
        /// <param name="callback">callback function</param>        
        public NonTaskImportFileData(FileDataKind i_kind, string i_filePath, string i_name, bool i_check, string i_passcode, int priority, ManualResetEvent ev, ItemBase.ItemBaseCallback callback)
            : base(priority, ev, callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // The sub-request is created during construction, so a failure while building or
                // adding it reaches the caller as a constructor exception and no request object is
                // returned.
                CreateSubRequestData(i_kind, i_filePath, i_name, i_check, i_passcode);
            }
            catch (SrvcException)
            {
                // An SrvcException is rethrown as it is, so an error that already has a module and
                // API code keeps them instead of being wrapped a second time.
                throw;
            }
            catch (Exception localExp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(localExp));
                // Any other exception is traced and wrapped with the Constract code, and the
                // original is kept as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskImportFileData.Constract, localExp.Message, localExp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// get imported file data and check result.
        /// </summary>
        /// <returns>accessed result</returns>
        public FileAccessResult GetResult()
        {
            // This default object is what gets returned, with its State set to General, when no
            // usable sub-request is found.
            FileAccessResult result = new FileAccessResult();

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // Both branches end in break, so only the first entry in enumeration order is ever
                // examined. With two sub-requests, for example, the second one is never read.
                foreach (KeyValuePair<int, SubRequestBase> item in SubRequestList)
                {
                    FileSubRequestBase req = item.Value as FileSubRequestBase;
                    if (req != null)
                    {
                        // This replaces the default object with the sub-request target's
                        // OutputResult, so the caller receives the import outcome and check result
                        // produced by the sub-request.
                        result = req.Target.OutputResult;
                        break;
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "SubReq is not FileSubRequestBase");
                        result.State = FileAccessState.General;
                        break;
                    }
                }

                // This check is needed after the loop because an empty list means the loop never
                // ran. Without it, the default result would be returned with an unchanged State
                // and no error trace.
                if (SubRequestList.Count == 0)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "SubReq is none");
                    result.State = FileAccessState.General;
                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception localExp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(localExp));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskImportFileData.GetResult, localExp.Message, localExp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// terminate Sub routine
        /// </summary>
        /// <returns>whether request is terminate.</returns>
        public override bool Terminate()
        {
            bool result = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // The base result is what the method returns. SetEvent runs whether that result is
                // true or false.
                result = base.Terminate();

                // If base.Terminate throws, control skips this call and goes to the catch blocks,
                // so SetEvent does not run on that path.
                SetEvent();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception localExp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(localExp));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskImportFileData.Terminate, localExp.Message, localExp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

            return result;
        }

        #endregion

        #region protected_Methods

        /// <summary>
        /// CreateSubRequestData
        /// </summary>
        /// <param name="i_kind">file kind</param>
        /// <param name="i_filePath">file name</param>
        /// <param name="i_name">project name</param>
        /// <param name="i_check">whether check file or not</param>
        /// <param name="i_passcode">passcode</param>
        protected void CreateSubRequestData(FileDataKind i_kind, string i_filePath, string i_name, bool i_check, string i_passcode)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // The file path, name, check flag and passcode pass through unchanged. The
                // sub-request receives this request's RequestCallback rather than the callback
                // given to the constructor.
                SubRequestImportFileData req = new SubRequestImportFileData(i_kind, i_filePath, i_name, i_check, i_passcode, this.RequestCallback);
                // GetResult expects this sub-request to be the entry it finds in SubRequestList.
                // Adding any other kind first would make GetResult report General.
                AddSubRequest(req);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception localExp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(localExp));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskImportFileData.CreateSubRequestData, localExp.Message, localExp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

        }
        #endregion
    }
}
