/*
 * Turns device requests into command objects and posts each one, with its DeviceTargetData,
 * through TargetManager.Instance.Thread. The requests are app install, app info, start, stop,
 * uninstall, licence update, provisional authentication, setting distribution and deletion, and
 * backup. The same command object is handed back as the IAsyncResult, which the caller later
 * passes to GetResult to read its ExecTargetList or to Terminate to stop it. All state lives in
 * TargetManager.Instance; every method except the constructor refuses to act once it reports
 * IsDisposed. Errors surface as SrvcException types: those already of that kind pass through, and
 * anything else is traced and wrapped in SrvcGeneralException with the method's ApiCode.
 */
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle;
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// target
    /// </summary>
    public class DeviceTarget
    {
        #region Private
        /// <summary>
        /// module name
        /// </summary>
        private static readonly string MODULE_NAME = "DiscoveryTarget";
        #endregion

        #region Public
        /// <summary>
        ///constructor
        /// </summary>
        /// <exception>throw SrvcException if Constructor occurs error.</exception>
        public
        DeviceTarget()
        {
            // Trace start and trace-in sit inside the try, so the finally block writes a trace-out
            // even when setup fails.
            try
            {
                // Starts tracing for this type with the info XML path of the Wp kind; it runs
                // before TraceInString, so that line and every later one come after the start
                // call.
                SrvcTrace.TraceStart(typeof(DeviceTarget), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());
            }
            catch (SrvcException)
            {
                // A SrvcException from trace setup is rethrown as is and keeps its own module and
                // API codes.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                // Any other failure is logged at WARNING and wrapped with the Constract code, with
                // the original exception kept as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.Constract, e.Message, e);
            }
            finally
            {
                // Runs on success and on both failure paths, so every constructor call ends with a
                // trace-out line.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// ExecuteInstallApp
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>IAsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteInstallApp(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Each Execute method takes the same steps in this order: trace in, reject a null
            // targetData, refuse if TargetManager.Instance is disposed, build the method's own
            // command from targetData, callback and reserve, post it, and return it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            // The null check sits before the try, so this exception is not wrapped and leaves
            // without the trace-out from the finally block; the caller sees
            // SrvcInvalidParametertException with the ExecuteInstallApp code.
            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteInstallApp,
                    "targetData is null");
            }
            // Stays null only when an exception is thrown, and then nothing is returned, so a
            // successful call never returns null.
            IAsyncResult asyncrResult = null;
            try
            {
                // Checked on every call rather than once at construction, because Dispose disposes
                // TargetManager.Instance, which every method here reads.
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteInstallApp, MODULE_NAME);
                }
                // callback and reserve are only passed into the command here; this class never
                // invokes callback itself, so any completion notice comes from the command.
                IAsyncResult newAsyncrResult = new CommandInstallApp(targetData, callback, reserve);

                // The posted payload is a two-element array with targetData first and the command
                // second; every posting method in this class uses this order, so keep it when
                // adding one.
                object[] obj = { targetData, newAsyncrResult };
                // The first Post argument is 0u in every method here; apart from targetData, only
                // the type of the posted command differs between the postings.
                TargetManager.Instance.Thread.Post(0u, obj);

                 // Assigned only after Post returns; if Post throws, the catch below runs and no
                 // command is returned.
                 asyncrResult = newAsyncrResult;         
            }
            catch (SrvcException)
            {
                // SrvcException instances pass through with their own codes instead of being
                // wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                // Other exceptions, for example from building the command or from Post, are
                // wrapped with the ExecuteInstallApp code and keep the cause as the inner
                // exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteInstallApp, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            // The returned command is the same object that was posted, so the caller can pass it
            // to GetResult or Terminate.
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteGetAppInfo
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>IAsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteGetAppInfo(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow as ExecuteInstallApp, queuing a CommandGetAppInfo; only the command type
            // and the ApiCode differ.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            // Reported with the ExecuteGetAppInfo code, so the ApiCode tells callers which entry
            // point rejected the null.
            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteGetAppInfo,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                if(TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteGetAppInfo, MODULE_NAME);
                }
                // Assigned before Post here; if Post throws, the exception still propagates, so
                // the caller gets no result either way.
                asyncrResult = new CommandGetAppInfo(targetData, callback, reserve);

                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);


            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                // Wrapped under ExecuteGetAppInfo so traces and callers can tell which request
                // type failed.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteGetAppInfo, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            // GetResult on this returned CommandGetAppInfo reads its ExecTargetList.
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteStartApp
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>IAsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteStartApp(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same steps as the other Execute methods, queuing a CommandStartApp.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteStartApp,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                // Refused before a command is built, so a disposed manager is never handed a new
                // posting.
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteStartApp, MODULE_NAME);
                }
                asyncrResult = new CommandStartApp(targetData, callback, reserve);

                object[] obj = { targetData, asyncrResult };
                // The method returns as soon as Post returns and does not wait on the command, so
                // a normal return does not by itself show that the start has happened.
                TargetManager.Instance.Thread.Post(0u, obj);


            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteStartApp, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteStopApp
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>IAsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteStopApp(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow, queuing a CommandStopApp; a stop request is a new command of its own,
            // distinct from Terminate, which acts on a command already posted.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteStopApp,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteStopApp, MODULE_NAME);
                }
                // The stop command gets the same targetData instance that is posted beside it, so
                // both array elements refer to one request.
                asyncrResult = new CommandStopApp(targetData, callback, reserve);

                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);
                

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                // Wrapped under the ExecuteStopApp code so a failed stop is not mistaken for a
                // failed Terminate.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteStopApp, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteUninstallApp
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>IAsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteUninstallApp(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow, queuing a CommandUninstallApp.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteUninstallApp,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteUninstallApp, MODULE_NAME);
                }
                // As in the other methods, the command and the array share the one targetData
                // instance given by the caller.
                asyncrResult = new CommandUninstallApp(targetData, callback, reserve);

                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteUninstallApp, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteUpdateLicense
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>AsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteUpdateLicense(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow, queuing a CommandUpdateLicense under the ExecuteUpdateLicense code.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteUpdateLicense,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteUpdateLicense, MODULE_NAME);
                }
                // The licence command receives targetData, callback and reserve unchanged, as the
                // other commands do.
                asyncrResult = new CommandUpdateLicense(targetData, callback, reserve);

                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteUpdateLicense, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// DeviceProvisionalAuthentication
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>AsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult DeviceProvisionalAuthentication(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow, except that the command type is chosen from
            // targetData.DeviceAuth.AuthKind below.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            // This check runs before DeviceAuth is read. For example, a null targetData gives
            // SrvcInvalidParametertException, while a non-null targetData with a null DeviceAuth
            // gives SrvcGeneralException.
            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.DeviceProvisionalAuthentication,
                    "targetData is null");
            }

            IAsyncResult asyncrResult = null;
            try
            {
                if(TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.DeviceProvisionalAuthentication, MODULE_NAME);
                }
                // Provisional authentication picks its command by the requested kind: only the
                // Sms kind queues CommandDeviceAuthSms, and every other kind queues
                // CommandDeviceAuthWLS. targetData.DeviceAuth must be set, or the null dereference
                // here is wrapped as a SrvcGeneralException.
                if (targetData.DeviceAuth.AuthKind == AuthKind.Sms)
                {
                    // The SMS command takes the same three arguments as the other branch, so only
                    // its type varies with AuthKind.
                    asyncrResult = new CommandDeviceAuthSms(targetData, callback, reserve);
                }
                else
                {
                    asyncrResult = new CommandDeviceAuthWLS(targetData, callback, reserve);
                }
                // Both branches reach the same posting, so callers get an IAsyncResult whichever
                // command was chosen and use GetResult and Terminate on it in the same way.
                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.DeviceProvisionalAuthentication, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteDistributeSetting
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>AsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteDistributeSetting(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow, queuing a CommandDistributeSetting under the ExecuteDistributeSetting
            // code.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteDistributeSetting,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteDistributeSetting, MODULE_NAME);
                }
                asyncrResult = new CommandDistributeSetting(targetData, callback, reserve);

                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteDistributeSetting, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteDeleteSetting
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>AsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteDeleteSetting(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow, queuing a CommandDeleteSetting under the ExecuteDeleteSetting code.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteDeleteSetting,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteDeleteSetting, MODULE_NAME);
                }
                asyncrResult = new CommandDeleteSetting(targetData, callback, reserve);

                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteDeleteSetting, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// ExecuteBackup
        /// </summary>
        /// <param name="targetData">target data</param>
        /// <param name="callback">Receiver</param>
        /// <param name="reserve">reserve</param>
        /// <returns>AsyncResult</returns>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public IAsyncResult ExecuteBackup(DeviceTargetData targetData, AsyncCallback callback, Object reserve)
        {
            // Same flow, queuing a CommandBackup under the ExecuteBackup code.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            if (null == targetData)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "targetData is null.");

                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.ExecuteBackup,
                    "targetData is null");
            }
            IAsyncResult asyncrResult = null;
            try
            {
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteBackup, MODULE_NAME);
                }
                // Built and posted back to back; a failure in either is wrapped under
                // ExecuteBackup by the catch below.
                asyncrResult = new CommandBackup(targetData, callback, reserve);
                object[] obj = { targetData, asyncrResult };
                TargetManager.Instance.Thread.Post(0u, obj);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.ExecuteBackup, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
            return asyncrResult;
        }

        /// <summary>
        /// Getting the result
        /// </summary>
        /// <param name="asyncResult">Comunicating object</param>
        /// <param name="listExecTarget">List of the execution targets</param>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public void GetResult(IAsyncResult asyncResult, out List<TaskLogTarget> listExecTarget)
        {
            // Reads the execution targets of a command returned by an Execute method; it does not
            // wait, so the list holds whatever the command has set at the time of the call.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            // A null argument is rejected before the try, so listExecTarget is never set on this
            // path; the out parameter is set only on a normal return.
            if (null == asyncResult)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "asyncResult is null.");
                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.GetResult,
                    "asyncResult is null");
            }
            try
            {
                // Even a read-only query is refused once the manager reports disposed.
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.GetResult, MODULE_NAME);
                }
                // An IAsyncResult that is not a CommandBase is accepted and yields an empty list
                // rather than an error.
                CommandBase targetTask = asyncResult as CommandBase;
                if (targetTask != null)
                {
                    // Hands on what ExecTargetList returns without copying or checking it, so a
                    // null there reaches the caller as null.
                    listExecTarget = targetTask.ExecTargetList;
                }
                else
                {
                    // For example, passing some other IAsyncResult gives a list with Count 0,
                    // which callers cannot tell apart from a command that has no targets.
                    listExecTarget = new List<TaskLogTarget>();
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.GetResult, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// stop executing target device
		/// </summary>
        /// <param name="ar">Comunicating object</param>
        /// <exception>throw SrvcException if an error occurs.</exception>
        public void Terminate(IAsyncResult ar)
        {
            // Stops a command returned by an Execute method by calling that command's own
            // Terminate.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());

            // A null argument is rejected before the try, so no trace-out is written on this path.
            if (null == ar)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "ar is null.");
                throw new SrvcInvalidParametertException(
                    ModuleErrId.DeviceTarget,
                    ApiCode.DeviceTarget.Terminate,
                    "ar is null");
            }
            try
            {
                if (TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.Terminate, MODULE_NAME);
                }
                // Unlike GetResult, a non-CommandBase argument is an error here, because there is
                // nothing to stop.
                CommandBase target = ar as CommandBase;
                if (target == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "ar is not command");
                    // Raised inside the try, so unlike the null check above, the finally block
                    // still writes the trace-out.
                    throw new SrvcInvalidParametertException(
                        ModuleErrId.DeviceTarget,
                        ApiCode.DeviceTarget.Terminate,
                        "ar is not command");
                }
                ((CommandBase)target).Terminate();
                // The finally block still runs after this return.
                return;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.Terminate, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// device target dispose
        /// </summary>
        /// <exception cref="SrvcGeneralException">Notices when an uninterpretable general error occurs.</exception>
        public void Dispose()
        {
            // Disposes TargetManager.Instance; once it reports IsDisposed, every method in this
            // class, this one included, is refused.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL,
                                SrvcTrace.TraceInString());
            try
            {
                // A second Dispose is not ignored: it throws SrvcObjectDisposedException with the
                // Dispose code.
                if(TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.Dispose, MODULE_NAME);
                }
                // Call Shutdown before this, because Shutdown also refuses a manager that reports
                // disposed.
                TargetManager.Instance.Dispose();
            }
            catch(SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.Dispose, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL,
                                SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// device target shutdown
        /// </summary>
        /// <exception cref="SrvcGeneralException">Notices when an uninterpretable general error occurs.</exception>
        public void Shutdown()
        {
            // Unlike the other methods, the trace-in is inside this try, so a failure while
            // writing it is also wrapped and followed by the trace-out.
            try
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL, SrvcTrace.TraceInString());
                // Shutdown is allowed only while the manager is not disposed, so the order must be
                // Shutdown first, then Dispose.
                if(TargetManager.Instance.IsDisposed)
                {
                    throw new SrvcObjectDisposedException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.Shutdown, MODULE_NAME);
                }
                // Forwards to TargetManager.Instance.Shutdown; this class keeps no state of its
                // own to reset.
                TargetManager.Instance.Shutdown();
            }
            catch(SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.DeviceTarget.Shutdown, ex.Message, ex);
            }
            finally
            {
                // Ends the call trace on the success path and on both failure paths.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CALL,
                                SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
