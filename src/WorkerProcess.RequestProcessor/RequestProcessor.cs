/*
 * Acts as the request-layer front of the worker process: each public method writes an entry trace,
 * checks its arguments, hands the call to one of three singletons and writes an exit trace.
 * TaskManager handles execute, terminate and keep-alive; Disposer handles notification, shutdown
 * and disposal; NonTaskManager handles device authentication, application info, file export and
 * import, backup detail and migration. Failures from the delegates follow one rule in every method
 * except Dispose: SrvcException passes through unchanged, and any other exception is traced and
 * wrapped in SrvcGeneralException with ModuleErrId.RequestProcessor and that method's ApiCode. The
 * class keeps no fields, and the constructor is the only place here that calls
 * SrvcTrace.TraceStart.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Entry point of RequestProcessor.dll.
    /// </summary>
    public class RequestProcessor : IRequestLayer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="SrvcException">
        /// SrvcGeneralException:
        ///   Exception raised by internal method.
        /// </exception>
        public RequestProcessor()
        {
            // [Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceStart]
            try
            {
                // Tracing is started here for this type, with the info XML path chosen by
                // InfoXmlFileType.Wp, before the entry line below is written; no other method in
                // this class calls TraceStart.
                SrvcTrace.TraceStart(
                    typeof(RequestProcessor),
                    InfoXMLFilePath.GetInfoXmlFilePath(
                        InfoXMLFilePath.InfoXmlFileType.Wp
                    )
                );

                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceInString()
                );

                // The return still runs the finally block, so the exit trace is written on success
                // as well as after either catch.
                return;
            }
            catch (SrvcException)
            {
                // A SrvcException, including one raised by TraceStart, is rethrown as is so its
                // own module and API codes are kept; only other exception types are wrapped below.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // Wraps the failure with the RequestProcessor module id and the Constract API
                // code, keeping the original message and passing the original exception as the
                // inner exception.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.Constract,
                    e.Message,
                    e
                );
            }
            // [Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceEnd]
            finally
            {
                // The exit trace is written whether construction succeeded or threw, pairing with
                // the entry trace above.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        #region Task management

        /// <summary>Execute Task</summary>
        /// <returns>ExecutedTaskInfo</returns>
        ///<exception cref="SrvcException">Exceptions</exception>
        public ExecutedTaskInfo Execute(
                ExecutedTaskInfo i_taskInfo)
        {
            #region [TraceStart]
            // The entry trace is written before validation, while the exit trace sits in the
            // finally of the later try; an argument failure below therefore leaves an entry record
            // with no matching exit record.
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check "i_taskInfo is null"]
            // The argument checks in Execute throw the standard ArgumentNullException and
            // ArgumentException rather than a Srvc exception, and they sit outside the try, so
            // they reach the caller unwrapped.
            if (null == i_taskInfo)
            {
                // Each failed check writes two error lines: first the generic error string, then a
                // text naming the failing argument.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo is null"
                );

                throw new ArgumentNullException(
                    "i_taskInfo"
                );
            }

            // LocalTaskIds must be present because both id checks below read through it.
            if (null == i_taskInfo.LocalTaskIds)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo.LocalTaskIds is null"
                );

                throw new ArgumentNullException(
                    "i_taskInfo.LocalTaskIds"
                );
            }

            // Ids must be positive: 0 and negatives are rejected. For example, ExecutedTaskId 0
            // throws here before RegisteredTaskId is looked at.
            if (i_taskInfo.LocalTaskIds.ExecutedTaskId <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo.LocalTaskIds.ExecutedTaskId."
                );
                throw new ArgumentException(
                    "i_taskInfo.LocalTaskIds.ExecutedTaskId is invalid.",
                    "i_taskInfo.LocalTaskIds.ExecutedTaskId"
                );
            }

            // Execute requires both ids to be positive, while Terminate and KeepAlive check only
            // ExecutedTaskId.
            if (i_taskInfo.LocalTaskIds.RegisteredTaskId <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo.LocalTaskIds.RegisteredTaskId."
                );
                throw new ArgumentException(
                    "i_taskInfo.LocalTaskIds.RegisteredTaskId is invalid.",
                    "i_taskInfo.LocalTaskIds.RegisteredTaskId"
                );
            }
            #endregion [Input Parameter Check]

            // This starts as null and is returned only after the delegate call completes, so the
            // caller gets whatever TaskManager returns, including null.
            ExecutedTaskInfo taskinfo = null;

            // The whole i_taskInfo, not just its ids, is passed on to
            // TaskManager.Instance.Execute.
            try
            {
                // [Execute]
                taskinfo = TaskManager.Instance.Execute(i_taskInfo);
            }
            catch (SrvcException)
            {
                // A SrvcException raised inside TaskManager keeps its own codes; only the exit
                // trace in the finally is added on the way out.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure from TaskManager is wrapped with the Execute API code; the
                // error trace just above logs the original exception before it is wrapped.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.Execute,
                    e.Message,
                    e
                );
            }
            finally
            {
                // Runs after a successful delegate call and after either catch, but not when an
                // argument check threw, because those checks sit before the try.
                SrvcTrace.WriteLine(
                     SrvcTrace.TraceLevel.Function,
                     SrvcTrace.TraceOutString()
                );
            }

            // Holds the delegate's result; no exception path reaches this return.
            return taskinfo;
        }

        /// <summary>Set asynchronous result notification</summary>
        ///<exception cref="SrvcException">Exceptions</exception>
        public void SetNotification(
                AsyncCallback i_acb)
        {
            #region [TraceStart]
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check "i_acb is null"]
            // A null callback is rejected with SrvcInvalidParametertException carrying the
            // RequestProcessor module id and the SetNotification API code, unlike the standard
            // argument exceptions used in Execute.
            if (null == i_acb)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_acb is null."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.SetNotification,
                    "i_acb is null."
                );
            }
            #endregion [Input Parameter Check]

            // The callback goes to Disposer.Instance, the same singleton that Shutdown and Dispose
            // call, not to TaskManager.
            try
            {
                // [SetNotification]
                Disposer.Instance.SetNotification(
                        i_acb);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure from Disposer is wrapped with the SetNotification API code
                // and keeps the original exception as inner.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.SetNotification,
                    e.Message,
                    e
                );
            }
            // [Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceEnd]
            finally
            {
                // The exit trace is written on success and on delegate failure; the null-callback
                // check throws before the try, so it gets no exit trace.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        /// <summary>Pre-dispose</summary>
        ///<exception cref="SrvcException">Exceptions</exception>
        public void Shutdown(
                bool i_pluginStop)
        {
            #region [TraceStart]
            // Shutdown has no argument check, so either value of i_pluginStop is forwarded as
            // given.
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            // Disposer.Instance.ShutDown receives the flag; its failures follow the same
            // rethrow-or-wrap rule as the other methods, with the Shutdown API code.
            try
            {
                // [ShutDown]
                Disposer.Instance.ShutDown(
                        i_pluginStop);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.Shutdown,
                    e.Message,
                    e
                );
            }
            // [Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceEnd]
            finally
            {
                // The exit trace pairs with the entry trace above on every path through the try,
                // because Shutdown has no validation before it.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        /// <summary>Dispose process</summary>
        public void Dispose()
        {
            #region [TraceStart]
            // Unlike the other methods, the entry trace is inside the try, so an exception while
            // writing it is handled by the catches below as well.
            try
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceInString()
                );

            #endregion [TraceStart]

            #region [DisposeProcess]
                // Any exception from Disposer.Instance.Dispose is caught here and not rethrown, so
                // disposal failures do not reach the caller; a SrvcException is dropped without an
                // error trace, while other types are traced first.
                Disposer.Instance.Dispose();

                #endregion [DisposeProcess]
            }
            catch (SrvcException)
            {
                // nothing
            }
            //If unexpected error occurs, continue the dispose process
            catch (Exception e)
            {
                //Trace out
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
            }
            finally
            {
                // The exit trace is written after successful disposal and after either kind of
                // swallowed failure.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        /// <summary>Stop task</summary>
        /// <returns>ExecutedTaskInfo</returns>
        ///<exception cref="SrvcException">Exceptions</exception>
        public ExecutedTaskInfo Terminate(
                ExecutedTaskInfo i_taskInfo)
        {
            #region [TraceStart]
            // As in Execute, the entry trace comes before validation, so an argument failure gets
            // no exit trace.
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check "i_taskInfo is null"]
            // The validation follows Execute's pattern with standard argument exceptions, but the
            // text and parameter name it reports are i_task.
            if (null == i_taskInfo)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_task is null"
                );

                throw new ArgumentNullException(
                    "i_task"
                );
            }

            if (null == i_taskInfo.LocalTaskIds)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_task.LocalTaskIds is null"
                );

                throw new ArgumentNullException(
                    "i_task.LocalTaskIds"
                );
            }

            // Only ExecutedTaskId has to be positive here; RegisteredTaskId is not checked, so
            // ExecutedTaskId 5 with RegisteredTaskId 0 still reaches TaskManager.
            if (i_taskInfo.LocalTaskIds.ExecutedTaskId <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_task.LocalTaskIds.ExecutedTaskId."
                );
                throw new ArgumentException(
                    "i_task.LocalTaskIds.ExecutedTaskId is invalid.",
                    "i_task.LocalTaskIds.ExecutedTaskId"
                );
            }
            #endregion [Input Parameter Check]

            ExecutedTaskInfo taskinfo = null;

            // The whole task info goes to TaskManager.Instance.Terminate, and its result is passed
            // back unchanged.
            try
            {
                // [Terminate]
                taskinfo = TaskManager.Instance.Terminate(i_taskInfo);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure from TaskManager is wrapped with the Terminate API code.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.Terminate,
                    e.Message,
                    e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }

            // Returns the task info from TaskManager, which may be null if the delegate returned
            // null.
            return taskinfo;

        }

        /// <summary>Confirm the task</summary>
        /// <returns>ExecutedTaskInfo</returns>
        /// <exception cref="SrvcException">raise exception</exception>
        public ExecutedTaskInfo KeepAlive(
                ExecutedTaskInfo i_taskInfo)
        {
            #region [TraceStart]
            // The entry trace comes before the argument checks, so a rejected argument leaves no
            // exit trace.
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check "i_taskInfo is null"]
            // These are the same checks as in Terminate: non-null info, non-null LocalTaskIds and
            // a positive ExecutedTaskId, thrown as standard argument exceptions outside the try.
            if (null == i_taskInfo)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo is null");

                throw new ArgumentNullException(
                    "i_taskInfo");
            }

            if (null == i_taskInfo.LocalTaskIds)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo.LocalTaskIds is null");

                throw new ArgumentNullException(
                    "i_taskInfo.LocalTaskIds");
            }

            if (i_taskInfo.LocalTaskIds.ExecutedTaskId <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_taskInfo.LocalTaskIds.ExecutedTaskId.");
                throw new ArgumentException(
                    "i_taskInfo.LocalTaskIds.ExecutedTaskId is invalid.",
                    "i_taskInfo.LocalTaskIds.ExecutedTaskId");
            }
            #endregion [Input Parameter Check]

            ExecutedTaskInfo taskinfo = null;

            // TaskManager.Instance.KeepAlive supplies the task info that is handed back to the
            // caller.
            try
            {
                // [KeepAlive]
                taskinfo = TaskManager.Instance.KeepAlive(
                    i_taskInfo
                );
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure from TaskManager is wrapped with the KeepAlive API code and
                // keeps the original exception as inner.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.KeepAlive,
                    e.Message,
                    e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }

            // Returns the delegate's result as is.
            return taskinfo;
        }
        #endregion Task management

        #region Device communication

        /// <summary>Result of device provisional authentication</summary>
        /// <returns>true:Success false:Failed</returns>
        /// <exception cref="SrvcException">raise exception</exception>
        public bool DeviceProvisionalAuthentication(
            DeviceAuthentication authInfo)
        {
            #region [TraceStart]
            // The entry trace is written before the four argument checks below.
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check]
            // Argument failures here carry ModuleErrId.Communication, while wrapped delegate
            // failures further down carry ModuleErrId.RequestProcessor, so the module id shows
            // which stage failed.
            if (null == authInfo)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_authInfo is null."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.DeviceProvisionalAuthentication,
                    "i_authInfo is null."
                );
            }

            // UserID and DeviceID must both be positive, and UserID is checked first, so with both
            // at 0 the UserID message is the one reported.
            if (authInfo.UserID <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_authInfo.UserID is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.DeviceProvisionalAuthentication,
                    "i_authInfo.UserID is invalid."
                );
            }

            if (authInfo.DeviceID <= 0)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_authInfo.DeviceID is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.DeviceProvisionalAuthentication,
                    "i_authInfo.DeviceID is invalid."
                );
            }

            // This rule depends on AuthKind. UserAndCard needs a known UseNowAuthType, and UserId
            // needs a non-null AuthSms. Any other AuthKind passes without either check. For
            // example, AuthKind.Sms with AuthSms null is rejected here, even if UseNowAuthType
            // is known.
            if (((authInfo.AuthKind == AuthKind.Wls)
                && (authInfo.UseNowAuthType == WlsAuthType.Unknown))
                || ((authInfo.AuthKind == AuthKind.Sms)
                    && (null == authInfo.AuthSms)))
            {
                // Both failing combinations, Wls with an Unknown UseNowAuthType and Sms with a
                // null AuthSms, land here and report the same UseNowAuthType text.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_authInfo.UseNowAuthType is Unknown."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.DeviceProvisionalAuthentication,
                    "i_authInfo.UseNowAuthType is Unknown."
                );
            }
            #endregion [Input Parameter Check]

            // brt is returned only after the delegate returns; an exception leaves the method
            // before the return, so false is not a fallback result on failure.
            bool brt = false;

            // UserID and DeviceID are passed separately, alongside the whole authInfo that already
            // holds them.
            try
            {
                // [DeviceProvisionalAuthentication]
                brt = NonTaskManager.Instance.DeviceProvisionalAuthentication(authInfo.UserID, authInfo.DeviceID, authInfo);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure from NonTaskManager is wrapped with the
                // DeviceProvisionalAuthentication API code under the RequestProcessor module id.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.DeviceProvisionalAuthentication,
                    e.Message,
                    e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }

            // true means success and false means failure, exactly as NonTaskManager reports it.
            return brt;
        }

        /// <summary>Get Device Information for UIF Table</summary>
        /// <exception cref="SrvcException">raise exception</exception>
        public void GetApplicationinformation(System.Collections.Generic.List<long> listDeviceId)
        {
            #region [TraceStart]
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check]
            // A null list is rejected with the Communication module id before any delegate call.
            if (null == listDeviceId)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "listDeviceId is null."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.GetApplicationinformation,
                    "listDeviceId is null."
                );
            }
            // List.Count is never negative, so this rejects only an empty list; duplicate or
            // non-positive ids inside the list are not checked here.
            if (0 >= listDeviceId.Count)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "listDeviceId is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.Communication,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.GetApplicationinformation,
                    "listDeviceId is invalid."
                );
            }

            #endregion [Input Parameter Check]

            // The method returns nothing, so whatever
            // NonTaskManager.Instance.GetApplicationinformation produces for these ids is not
            // passed back through this call.
            try
            {
                // [GetApplicationinformation]
                NonTaskManager.Instance.GetApplicationinformation(
                                    listDeviceId);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure is wrapped with the GetApplicationinformation API code and
                // the RequestProcessor module id.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.GetApplicationinformation,
                    e.Message, e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        #endregion Device communication

        #region Backup and restore

        /// <summary>Export file</summary>
        /// <returns>FileAccessResult</returns>
        /// <exception cref="SrvcException">Exceptions</exception>
        public FileAccessResult ExportFileData(
                FileDataKind i_kind,
                Int64 i_exportDataID,
                string i_passcode)
        {
            // This is declared before tracing and stays null until the delegate returns.
            FileAccessResult returnData = null;

            #region [TraceStart]
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check]
            // Others is the last FileDataKind value, so any value above it is rejected.
            // Only this upper bound is checked here.
            if (FileDataKind.Others < i_kind)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_kind is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.ExportFileData,
                    "i_kind is invalid."
                );
            }

            // The export id must be positive, so 0 or any negative value is rejected.
            if (0 >= i_exportDataID)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_exportDataID is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.ExportFileData,
                    "i_exportDataID is invalid."
                );
            }

            #endregion [Input Parameter Check]

            // i_passcode is forwarded unchecked, so a null or empty value reaches NonTaskManager
            // as given.
            try
            {
                // [Export file]
                returnData = NonTaskManager.Instance.ExportFileData(
                                                        i_kind,
                                                        i_exportDataID,
                                                        i_passcode);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure from the export is wrapped with the ExportFileData API code.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.ExportFileData,
                    e.Message,
                    e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }

            // Returns NonTaskManager's result unchanged.
            return returnData;
        }

        /// <summary>Import file</summary>
        /// <returns>FileAccessResult</returns>
        /// <exception cref="SrvcException">Exceptions</exception>
        public FileAccessResult ImportFileData(
                FileDataKind i_kind,
                string i_filePath,
                string i_name,
                bool i_check,
                string i_passcode)
        {
            FileAccessResult returnData = null;

            #region [TraceStart]
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check]

            // Uses the same upper bound on i_kind as ExportFileData; no lower bound is checked.
            if (FileDataKind.Others < i_kind)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_kind is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.ImportFileData,
                    "i_kind is invalid."
                );
            }

            // The file path must be non-null and non-empty, so both null and "" throw here.
            if (string.IsNullOrEmpty(i_filePath))
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_filePath is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.ImportFileData,
                    "i_filePath is invalid."
                );
            }

            // Only null is rejected, so an empty i_name passes through, unlike i_filePath above.
            if (null == i_name)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_name is null."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.ImportFileData,
                    "i_name is null."
                );
            }
            #endregion [Input Parameter Check]

            // i_check and i_passcode are forwarded without checks, along with the validated kind,
            // path and name.
            try
            {
                // [Import file]
                returnData = NonTaskManager.Instance.ImportFileData(
                                                        i_kind,
                                                        i_filePath,
                                                        i_name,
                                                        i_check,
                                                        i_passcode);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure from the import is wrapped with the ImportFileData API code.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.ImportFileData,
                    e.Message,
                    e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }

            // Returns the import result from NonTaskManager unchanged.
            return returnData;
        }

        /// <summary>Get FileData Detail</summary>
        /// <returns>FileAccessResult</returns>
        /// <exception cref="SrvcException">Exceptions</exception>
        public FileAccessResult GetBackupDetail(
                long i_backupID)
        {
            // This stays null until NonTaskManager returns.
            FileAccessResult returnData = null;

            #region [TraceStart]
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
            );
            #endregion [TraceStart]

            #region [Input Parameter Check]

            // The backup id must be positive: 0 throws, while 1 reaches NonTaskManager.
            if (0 >= i_backupID)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString()
                );
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    "i_backupID is invalid."
                );

                throw new SrvcInvalidParametertException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.GetBackupDetail,
                    "i_backupID is invalid."
                );
            }

            #endregion [Input Parameter Check]

            // Only the id is passed on, to NonTaskManager.Instance.GetBackupDetail.
            try
            {
                // [GetFileDataDetail]
                returnData = NonTaskManager.Instance.GetBackupDetail(
                                                        i_backupID);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure is wrapped with the GetBackupDetail API code and keeps the
                // original exception as inner.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.GetBackupDetail,
                    e.Message,
                    e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Function,
                    SrvcTrace.TraceOutString()
                );
            }

            // Returns the detail result from NonTaskManager as is.
            return returnData;
        }
        #endregion Backup and restore

        /// <summary>Migration Execution</summary>
        /// <exception cref="SrvcException">Exceptions</exception>
        public void Migration(PluginVersion i_pluginVersion)
        {
            # region [TraceStart]
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceInString()
                );
            # endregion [TraceStart]

            // There is no argument check: i_pluginVersion is forwarded to
            // NonTaskManager.Instance.Migration as given.
            try
            {
                NonTaskManager.Instance.Migration(i_pluginVersion);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );

                // A non-Srvc failure during migration is wrapped with the Migration API code under
                // the RequestProcessor module id.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.RequestProcessor.Migration,
                    e.Message,
                    e
                );
            }
            finally
            {
                // With no validation before the try, the exit trace always pairs with the entry
                // trace, whether migration succeeds or throws.
                SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Function,
                SrvcTrace.TraceOutString()
                );
            }
        }
    }
}
