/*
 * Builds and runs one uninstall task against a single device. The constructor checks the device
 * authentication and then queues sub commands with ids counted up from zero: one
 * UnInstallApplication per requested application, then one GetApplicationInfo and one
 * CheckAuthState. Execute receives one sub command at a time and dispatches on its type. The Ssl
 * and Proxy values are shared state: uninstall sub commands copy them back to this command, and
 * GetApplicationInfo reuses them to reach the same endpoint. The application list returned by
 * GetApplicationInfo is matched against the uninstall sub commands to set their per-application
 * results, while ChangeStateExecute records the task itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS
{
    #region CommandUninstallApp
    /// <summary>
    /// To access the Dese in order to uninstall the application.
    /// </summary>
    internal class CommandUninstallApp : CommandBase
    {
        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="i_deviceTarget">The purpose that the command should be the implementations execute.</param>
        /// <param name="i_callback">The asynchronous callback method.</param>
        /// <param name="i_reserve">The reserved object of asynchronous processing.</param>
        /// <exception cref="SrvcInvalidParametertException">DeviceAuth is null.</exception>
        /// <exception cref="SrvcGeneralException">An unexpected error occurred.</exception>
        public CommandUninstallApp(DeviceTargetData i_deviceTarget, AsyncCallback i_callback, object i_reserve) :
            this(i_deviceTarget, ProxyKind.DIS, i_callback, i_reserve)
        {
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="i_deviceTarget">The purpose that the command should be the implementations execute.</param>
        /// <param name="i_proxyKind">Proxy type to create proxy.</param>
        /// <param name="i_callback">The asynchronous callback method.</param>
        /// <param name="i_reserve">The reserved object of asynchronous processing.</param>
        /// <exception cref="SrvcInvalidParametertException">DeviceAuth is null.</exception>
        /// <exception cref="SrvcGeneralException">An unexpected error occurred.</exception>
        public CommandUninstallApp(DeviceTargetData i_deviceTarget, CommandBase.ProxyKind i_proxyKind, AsyncCallback i_callback, object i_reserve) :
            base(i_deviceTarget, i_proxyKind, false, i_callback, i_reserve)
        {
            // The whole constructor body is wrapped so that an SrvcException passes through
            // unchanged and any other exception is wrapped as SrvcGeneralException with the
            // CommandUninstallApp.Constract code.
            try
            {
                // Tracing is started against the worker-process info XML file path before any
                // WriteLine in this constructor.
                SrvcTrace.TraceStart(typeof(CommandUninstallApp),
                                InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                // Every trace line in this class ends with the managed thread id, so output from
                // commands running on different threads can be told apart.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceIn, SrvcTrace.TraceInString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                // Checking the input value

                // Checking for nulls
                if (i_deviceTarget.DeviceAuth == null)
                {
                    // Within this body, a null i_deviceTarget would make the DeviceAuth access
                    // throw NullReferenceException, which the general catch below turns into
                    // SrvcGeneralException rather than this parameter exception.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "DeviceAuth is null.[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                    // This exception carries ApiCode.CommandBase.Constract, while the general
                    // catch below uses ApiCode.CommandUninstallApp.Constract.
                    throw new SrvcInvalidParametertException(
                                                    ModuleErrId.DeviceTarget,
                                                    ApiCode.CommandBase.Constract,
                                                    "DeviceAuth is null.");
                }
                // Sub commands are built only after the DeviceAuth check has passed, because
                // CreateSubCommand reads the authentication information.
                CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException)
            {
                // Rethrowing keeps exceptions that are already classified, including the parameter
                // exception above, from being wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(
                                                        ModuleErrId.DeviceTarget,
                                                        ApiCode.CommandUninstallApp.Constract,
                                                        e.Message, e);
            }
            finally
            {
                // TraceOut is written in finally, so it appears on both the success path and the
                // failure path.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceOut, SrvcTrace.TraceOutString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// To run commands on device.
        /// </summary>
        /// <param name="i_subCommand">Sub command object that will be executed.</param>
        /// <returns>Process result</returns>
        /// <exception cref="SrvcGeneralException">An unexpected error occurred.</exception>
        protected override bool Execute(SubCommandBase i_subCommand)
        {
            // Only the UnInstallApplication and GetApplicationInfo branches assign result. The
            // CheckAuthState branch returns false even when it completes normally.
            bool result = false;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceIn, SrvcTrace.TraceInString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                // Checking the input value

                // Checking for nulls
                if (i_subCommand == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "UnInstallApplication SubCommand Data is null[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                    // A null sub command is reported as a general error, not a parameter error.
                    throw new SrvcGeneralException(
                                                        ModuleErrId.DeviceTarget,
                                                        ApiCode.CommandUninstallApp.Execute, "UnInstallApplication SubCommand Data is null");
                }
                if (i_subCommand is UnInstallApplication)
                {
                    UnInstallApplication uninstallApp = (UnInstallApplication)i_subCommand;
                    // The command pushes its own Ssl and Proxy into the sub command only when Ssl
                    // equals SSL_ON_DEVICE. Otherwise the sub command keeps the values it was
                    // built with.
                    if (Ssl == SSL_ON_DEVICE)
                    {
                        uninstallApp.Ssl = Ssl;
                        uninstallApp.Proxy = Proxy;
                    }
                    result = uninstallApp.Execute();
                    // Ssl and Proxy are copied back on every run, not only in the SSL case, so a
                    // change made by one uninstall is seen by the next sub command and by
                    // GetApplicationInfo.
                    Ssl = uninstallApp.Ssl;
                    Proxy = uninstallApp.Proxy;
                }
                else if (i_subCommand is GetApplicationInfo)
                {
                    GetApplicationInfo getApplication = (GetApplicationInfo)i_subCommand;
                    if (Ssl == SSL_ON_DEVICE)
                    {
                        getApplication.Ssl = Ssl;
                        // The server port is set. 
                        Uri url = new System.Uri(((System.Web.Services.Protocols.WebClientProtocol)Proxy).Url);
                        getApplication.IpAddress = url.Host;
                        getApplication.WebService.port = url.Port.ToString();
                    }
                    result = getApplication.Execute();
                    // Only Ssl is copied back here. Proxy is left unchanged by this branch.
                    Ssl = getApplication.Ssl;

                    // All four calls get the same DslmlXML, which may be null. appStatusMatching
                    // turns a null list into Others results.
                    appStatusMatching(getApplication.DslmlXML);
                    setInstAppInfo(getApplication.DslmlXML);

                    setEagleState(getApplication.DslmlXML);
                    setLeaState(getApplication.DslmlXML);
                }
                else if (i_subCommand is CheckAuthState)
                {
                    CheckAuthState authSubmand = (CheckAuthState)i_subCommand;
                    // The return value of Execute is ignored. Only IsValid is passed on, to
                    // setWlsState.
                    authSubmand.Execute();
                    setWlsState(authSubmand.IsValid);
                }
                else
                {
                    // Any sub command type not created by CreateSubCommand ends up here.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Get SubCommand Error[{0}]",
                                            Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(
                                                    ModuleErrId.DeviceTarget,
                                                    ApiCode.CommandUninstallApp.Execute, "Get SubCommand Error");
                }

                // Finished is set only when the branch completes without throwing. On any
                // exception the sub command keeps its previous status.
                i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(
                                                ModuleErrId.DeviceTarget,
                                                ApiCode.CommandUninstallApp.Execute, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceOut, SrvcTrace.TraceOutString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
            }
            // This is reached only on the normal path, because every failure leaves through a
            // throw.
            return result;
        }

        /// <summary>
        /// To create a subcommand.
        /// </summary>
        /// <param name="i_listCommandData">List of the combination of application identifier and URL of application’s icon image</param>
        /// <exception cref="SrvcBadValueException">A value that is different from object was specified.</exception>
        /// <exception cref="SrvcGeneralException">An unexpected error occurred.</exception>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            // The same wrapping pattern applies here, using the CreateSubCommand API code.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceIn, SrvcTrace.TraceInString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                // The authentication message for this device is retrieved.
                string authInfoXML = authInfoCheck();
                // The proxy object is retrieved.
                DSLWebService webServiceDis = getWebServiceProxy() as DSLWebService;
                // The `as` cast gives null both for a missing proxy and for a proxy of another
                // type, and both cases are reported as "Proxy is null".
                if (webServiceDis == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Proxy is null[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(
                                                        ModuleErrId.DeviceTarget,
                                                        ApiCode.CommandUninstallApp.CreateSubCommand, "Proxy is null");
                }

                // This base is fetched once and handed only to the GetApplicationInfo sub command.
                WebServiceBase getDslmlxmlBase = this.getDslmlxmlBase();

                // Create the UninstallApplication object.
                int id = 0;
                // With three entries the uninstall sub commands get ids 0, 1 and 2,
                // GetApplicationInfo gets 3 and CheckAuthState gets 4. With an empty list they get
                // 0 and 1. A null list throws NullReferenceException, which is wrapped as
                // SrvcGeneralException.
                foreach (DeviceCommandDataBase commandData in i_listCommandData)
                {
                    // Checking for nulls
                    DeviceCommandData wkCommandData = commandData as DeviceCommandData;
                    // Each entry must be a DeviceCommandData. A null entry or any other subtype
                    // throws SrvcBadValueException, which ends construction even if earlier
                    // entries were already added.
                    if (wkCommandData == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "commandData is null or invalidType.[{0}]",
                                                                Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcBadValueException(
                                                        ModuleErrId.DeviceTarget,
                                                        ApiCode.CommandUninstallApp.CreateSubCommand,
                                                        "commandData is null or invalidType.");
                    }
                    // Every uninstall sub command shares the same authentication XML, proxy
                    // instance and DeviceID, and differs only in id and ApplicationID.
                    UnInstallApplication uninstallApp = new UnInstallApplication(id++,
                                                                                  wkCommandData.ApplicationID,
                                                                                  authInfoXML,
                                                                                  webServiceDis,
                                                                                  DeviceID);
                    AddSubCommand(uninstallApp);
                        
                }

                // Create the GetApplicationInfo object.
                GetApplicationInfo getApplication = new GetApplicationInfo(
                                                        id++,
                                                        getUrlIPAddressString(DeviceIP),
                                                        getDslmlxmlBase);
                // GetApplicationInfo is added after all uninstall sub commands, so it comes later
                // in SubCommandList.
                AddSubCommand(getApplication);

                // The LEAINFO proxy is cast directly, so a proxy of another type throws
                // InvalidCastException, which is wrapped below.
                CheckAuthState authSubCommand =
                    new CheckAuthState(id++, getUrlIPAddressString(DeviceIP), DeviceID,
                    (LeaInfoWebService)getWebServiceProxy(ProxyKind.LEAINFO));
                AddSubCommand(authSubCommand);
            }
            catch (SrvcException)
            {
                // Exceptions already classified above, such as SrvcBadValueException, pass through
                // unchanged.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                // Other exceptions are wrapped with the CreateSubCommand API code, and the
                // original is kept as the inner exception.
                throw new SrvcGeneralException(
                                                        ModuleErrId.DeviceTarget,
                                                        ApiCode.CommandUninstallApp.CreateSubCommand, e.Message, e);
            }
            finally
            {
                // TraceOut runs even when construction of the sub commands fails.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceOut, SrvcTrace.TraceOutString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// To check of the execution result based on Task, and set results in the device application acquisition history data.
        /// </summary>
        public override void ChangeStateExecute()
        {
            // The task outcome is recorded as Success whatever the single application
            // results are, because those results are held on each sub command's ExecTarget.
            TaskLog taskLog = new TaskLog();

            // To set in the device application acquisition history data.
            TaskLogDevice.Result = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.DeviceResultType.Success;
            // The result is written under this command's TaskLogId with TaskType.UninstallApp,
            // after TaskLogDevice.Result has been set just above.
            taskLog.SetResult(TaskLogId, TaskLogDevice, TaskType.UninstallApp);
        }

        /// <summary>
        /// Matches the application list acquired from device with the device application. 
        /// </summary>
        /// <param name="i_Dslmlxml">The xml data which deserialized from application list.</param>
        /// <exception cref="SrvcGeneralException">An unexpected error occurred.</exception>
        private void appStatusMatching(DeviceType i_Dslmlxml)
        {
            // Failures are wrapped with the appStatusMatching API code, in the same pattern as the
            // other methods.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceIn, SrvcTrace.TraceInString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                // With a list, every sub command that is not GetApplicationInfo or CheckAuthState
                // is cast to DISSubCommandBase and matches itself against the list. A sub command
                // of another type would throw InvalidCastException, which is wrapped as
                // SrvcGeneralException.
                if (i_Dslmlxml != null)
                {
                    foreach (SubCommandBase subCommand in SubCommandList)
                    {
                        // Null entries in SubCommandList are skipped in both branches.
                        if (subCommand == null) continue;
                        if (subCommand is GetApplicationInfo)
                        {
                            continue;     // Because it acquires in other functions, it passes.
                        }
                        if (subCommand is CheckAuthState)
                        {
                            continue;     // Because it acquires in other functions, it passes.
                        }

                        ((DISSubCommandBase)subCommand).statusMatching(i_Dslmlxml);
                    }
                }
                else
                {
                    // Without a list, this loop does no type filtering, so GetApplicationInfo and
                    // CheckAuthState also get Others if they have an ExecTarget.
                    foreach (SubCommandBase subCommand in SubCommandList)
                    {
                        if (subCommand == null) continue;

                        // Others in case of NULL
                        if (subCommand.ExecTarget != null)
                            subCommand.ExecTarget.Result = ApplicationResultType.Others;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Exceptions are logged with this thread id before being wrapped.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(
                                    ModuleErrId.DeviceTarget,
                                    ApiCode.CommandUninstallApp.appStatusMatching, e.Message, e);
            }
            finally
            {
                // TraceOut is written whichever branch ran and whether or not an exception was
                // thrown.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceOut, SrvcTrace.TraceOutString() + "[{0}]",
                                                            Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
    }
    #endregion
}
