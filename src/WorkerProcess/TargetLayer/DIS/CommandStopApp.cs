/*
 * Stops applications on one device by queuing sub-commands and running them one at a time. The
 * constructor checks the device's authentication data and builds the queue: one StopApplication
 * for each command entry, then one GetApplicationInfo, then one CheckAuthState, numbered in that
 * order. Execute handles a single sub-command and chooses its work by the sub-command's runtime
 * type. It carries the Ssl and Proxy values from one sub-command to the next. It uses the
 * application info it reads back to check the stop results and to set the application and device
 * states. On cancellation the device result is logged as Terminate.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS {
    using System;
    using System.Collections.Generic;
    
    
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
    
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using ConstractCommandBase = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.CommandBase;
    using ConstractStopApp = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.CommandStopApp;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;

    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
    /// <summary>
    /// Device-level stop-application command; the queued sub-commands share the Ssl and Proxy held
    /// on this instance.
    /// </summary>
    internal class CommandStopApp : CommandBase {

        #region コンストラクタ

        /// <summary>
        /// 機能：デフォルトコンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">デバイス毎の投入情報</param>
        /// <param name="i_callback">asyncCallback</param>
        /// <param name="i_reserve">予約</param>
        /// <exception>
        /// SrvcInvalidParametertException
        /// </exception>
        public CommandStopApp(
            DeviceTargetData i_deviceTarget,
            AsyncCallback i_callback,
            object i_reserve
        ) : this(
            i_deviceTarget,
            ProxyKind.DIS,
            i_callback,
            i_reserve
        ) { }

        /// <summary>
        /// Does the work of both constructors, since the shorter one only supplies ProxyKind.DIS;
        /// the false passed to the base is forwarded unchanged.
        /// </summary>
        public CommandStopApp
        (
            DeviceTargetData i_deviceTarget,
            ProxyKind i_proxyKind,
            AsyncCallback i_callback,
            object i_reserve
        ) : base
        (
            i_deviceTarget,
            i_proxyKind,
            false,
            i_callback,
            i_reserve
        ) {
            try {
                SrvcTrace.TraceStart(typeof(CommandStopApp), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_IN, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                
                 // The check comes before any sub-command is built, so a device with no
                 // authentication data gets no sub-commands and construction fails with
                 // SrvcInvalidParametertException.
                 if (i_deviceTarget.DeviceAuth == null) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "DeviceAuth is null.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcInvalidParametertException(
                        ModuleErrId.DeviceTarget,
                        ConstractCommandBase.Constract,
                        "DeviceAuth is null."
                    );
                }
                
                #region SubCommand生成
                // The device's command list decides how many StopApplication sub-commands are
                // queued; see CreateSubCommand for how they are numbered.
                CreateSubCommand(i_deviceTarget.CommandList);
                #endregion
                
            } catch (SrvcException) {
                // Srvc exceptions keep their own type and message, while any other exception is
                // traced and wrapped in a SrvcGeneralException that keeps the original as its
                // inner exception.
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
               throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget,
                    ConstractStopApp.Constract,
                    ex.Message,
                    ex
                );
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_OUT, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region Execute
        /// <summary>
        /// 機能：Execute
        /// </summary>
        /// <param name="i_subCommand">サブコマンドの共通状態</param>
        /// <exception>
        /// SrvcGeneralException
        /// </exception>
        protected override bool Execute(SubCommandBase i_subCommand) {
            // The result stays false unless a StopApplication or GetApplicationInfo branch assigns
            // it; the CheckAuthState branch does not assign it.
            bool blRtn=false;
            try {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_IN, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // A null sub-command throws at once, so Status is left unchanged.
                if (i_subCommand == null) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "StopApplication SubCommand Data is null[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(
                        ModuleErrId.DeviceTarget,
                        ConstractStopApp.Execute,
                        "StopApplication SubCommand Data is null"
                    );
                }

                if (i_subCommand is StopApplication) {
                    StopApplication subCommand = (StopApplication)i_subCommand;

                    // Ssl and Proxy are pushed in only when this command is set to SSL_ON_DEVICE;
                    // otherwise the sub-command keeps the proxy it was given when it was built.
                    if (Ssl == SSL_ON_DEVICE) {
                        subCommand.Ssl = Ssl;
                        subCommand.Proxy = Proxy;
                    }
                    blRtn = subCommand.Execute();
                    // Reading Ssl and Proxy back means a change made by this stop is seen by every
                    // later sub-command in the queue.
                    Ssl = subCommand.Ssl;
                    Proxy = subCommand.Proxy;

                } else if(i_subCommand is GetApplicationInfo) {
                	GetApplicationInfo subCommand = (GetApplicationInfo)i_subCommand;

                    if (Ssl == SSL_ON_DEVICE) {
                        subCommand.Ssl = Ssl;
                        // GetApplicationInfo takes a host and a port rather than a proxy, so both
                        // are taken from the shared proxy URL; a URL that does not parse makes Uri
                        // throw, and that error is wrapped as SrvcGeneralException.
                        Uri uri = new Uri(Proxy.Url);
                        subCommand.IpAddress = uri.Host;
                        subCommand.WebService.port = uri.Port.ToString();
                    }
                    blRtn = subCommand.Execute();
                    // Only Ssl is copied back here, because this branch never changes Proxy.
                    Ssl = subCommand.Ssl;

                    // DslmlXML may be null, and appStatusMatching handles that case itself; the
                    // same value is then passed to the three setters below.
                    appStatusMatching(subCommand.DslmlXML);

                    //--PublicAppInfoの設定--
                    setInstAppInfo(subCommand.DslmlXML);

                    //--EAGLEStateの設定--
                    setEagleState(subCommand.DslmlXML);

                    //--LEAStateの設定--
                    setLeaState(subCommand.DslmlXML);

                }else if(i_subCommand is CheckAuthState) {
                    CheckAuthState subCommand = (CheckAuthState)i_subCommand;

                    // The validity is read from IsValid after the call, and the call's return
                    // value is not used.
                    subCommand.Execute();

                    //--WLSStateの設定--
                    setWlsState(subCommand.IsValid);

                } else {

                    // Any other sub-command type is treated as an error.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Get SubCommand Error[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(
                        ModuleErrId.DeviceTarget,
                        ConstractStopApp.Execute,
                        "Get SubCommand Error"
                    );
                }

                // Finished is set only when the branch completes without throwing; any exception
                // leaves Status as it was.
                i_subCommand.Status = (UInt32)ItemBase.StatusKind.Finished;

            } catch (SrvcException) {
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget,
                    ConstractStopApp.Execute,
                    ex.Message,
                    ex
                );
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_OUT, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            // For an empty command list the queue is GetApplicationInfo (index 0) then
            // CheckAuthState (index 1), and only the first can return true.
            return blRtn;
        }
        #endregion

        #region CreateSubCommand
        /// <summary>
        /// 機能：SubCommandの生成を行う
        /// </summary>
        /// <param name="i_listCommandData">投入情報リスト</param>
        /// <exception>
        /// SrvcGeneralException
        /// SrvcBadValueException
        /// </exception>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData) {
            try {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_IN, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // The same authentication string is passed to every StopApplication built below.
                string authInfo = authInfoCheck();

                // The default proxy must be a DSLWebService; any other type or null ends
                // construction with SrvcGeneralException.
                DSLWebService proxy = getWebServiceProxy() as DSLWebService;
                if (proxy == null) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Proxy is null[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(
                        ModuleErrId.DeviceTarget,
                        ConstractStopApp.CreateSubCommand,
                        "Proxy is null"
                    );
                }

                // This base object is handed only to the GetApplicationInfo sub-command.
                WebServiceBase dslmlXMLBase = getDslmlxmlBase();

                // Indices run in creation order; for example two command entries give
                // StopApplication 0 and 1, GetApplicationInfo 2 and CheckAuthState 3.
                int count = 0;
                foreach(DeviceCommandDataBase commandData in i_listCommandData) {
                    // A null entry or one that is not a DeviceCommandData stops the loop with
                    // SrvcBadValueException, so no info or auth sub-command is queued after it.
                    DeviceCommandData castCommandData = commandData as DeviceCommandData;
                    if (castCommandData == null) {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "commandData is null or invalidType.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcBadValueException(
                            ModuleErrId.DeviceTarget,
                            ConstractStopApp.CreateSubCommand,
                            "commandData is null or invalidType."
                        );
                    }

                    StopApplication subStopApp = new StopApplication(
                        count++,
                        castCommandData.ApplicationID,
                        authInfo,
                        proxy,
                        DeviceID
                    );

                    AddSubCommand(subStopApp);
                }

                // Queued after every StopApplication, with the next index, so the application info
                // is read from the device after the stop requests.
                GetApplicationInfo subGetAppInfo = new GetApplicationInfo(
                    count++,
                    getUrlIPAddressString(DeviceIP),
                    dslmlXMLBase
                );
                AddSubCommand(subGetAppInfo);

                CheckAuthState subCheckAuthStatez = new CheckAuthState(
                	count++,
                    getUrlIPAddressString(DeviceIP),
                    DeviceID,
                    (LeaInfoWebService)getWebServiceProxy(ProxyKind.LEAINFO)
                );
                AddSubCommand(subCheckAuthStatez);
            } catch (SrvcException) {
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget,
                    ConstractStopApp.CreateSubCommand,
                    ex.Message,
                    ex
                );
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_OUT, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region ChangeStateExecute
        /// <summary>
        /// 機能：処理中断時処理
        /// </summary>
        public override void ChangeStateExecute() {
            // On cancellation the device result is logged as Terminate under this task's log id,
            // with the stop-application task type.
            TaskLog taskLog = new TaskLog();
            // The Terminate result is set on TaskLogDevice before SetResult so that SetResult
            // records Terminate for this task.
            TaskLogDevice.Result = DeviceResultType.Terminate;
            taskLog.SetResult(TaskLogId, TaskLogDevice, TaskType.StopApp);
        }
        #endregion

        #region appStatusMatching

        /// <summary>
        /// 機能：アプリケーションの状態照合を行う
        /// </summary>
        /// <param name="i_Dslmlxml">AppInfoのDslmlXMLデータ</param>
        /// <exception>
        /// SrvcGeneralException
        /// </exception>
        private void appStatusMatching(DeviceType i_Dslmlxml) {
            try {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_IN, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // With info present, every sub-command that is not GetApplicationInfo or
                // CheckAuthState is cast to DISSubCommandBase and checked against it; a type that
                // cannot be cast throws and is wrapped as SrvcGeneralException.
                if (i_Dslmlxml != null) {
                    foreach (SubCommandBase subCommand in SubCommandList) {
                        if (subCommand != null
                        &&  !(subCommand is GetApplicationInfo)
                        &&  !(subCommand is CheckAuthState)
                        ) {
                            ((DISSubCommandBase)subCommand).statusMatching(i_Dslmlxml);
                        }
                    }
                } else {
                    // GetApplicationInfo未取得
                    # region 一件もGetApplicationInfoコマンドを取得できなかったため、状態照合をスキップ
                    foreach (SubCommandBase subCommand in SubCommandList) {
                        // With no info, the state check is skipped, and every sub-command that has
                        // an ExecTarget is marked Success, whatever its type.
                        if (subCommand != null
                        &&  subCommand.ExecTarget != null
                        ) {
                            subCommand.ExecTarget.Result = ApplicationResultType.Success;
                        }
                    }
                    #endregion
                }
            } catch (SrvcException) {
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget,
                    ConstractStopApp.appStatusMatching,
                    ex.Message,
                    ex
                );
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC_OUT, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion appStatusMatching

    }
}
