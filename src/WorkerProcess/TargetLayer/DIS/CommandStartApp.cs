/*
 * Starts one or more applications on a device, then reads back the device's application and
 * authentication state. The constructor checks that the target has auth data and queues
 * sub-commands in a fixed order: one StartApplication per command-list entry, then one
 * GetApplicationInfo, then one CheckAuthState. Execute handles one queued sub-command at a time
 * and picks its work by the sub-command's runtime type. The Ssl and Proxy members carry session
 * state from one sub-command to the next. GetApplicationInfo's XML result is then pushed back into
 * the queued sub-commands, and ChangeStateExecute records a device error in the task log.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;

using SrvcTrace = Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace;
using ApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using WebSvc = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using DSLXML    = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Com       = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Lea       = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS
{
    /// <summary>
    /// アプリケーション起動処理を行うCommandクラス
    /// （代理実行指定された装置からアプリケーション起動処理を行う場合にも使用）
    /// </summary>
    class CommandStartApp : CommandBase
    {
        #region メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">DeviceTargetData    :DeviceTargetData</param>
        /// <param name="i_callback">AsyncCallback           :</param>
        /// <param name="i_reserve">Object                  :</param>
        public CommandStartApp(DeviceTargetData i_deviceTarget, AsyncCallback i_callback, Object i_reserve)
            : this(i_deviceTarget, ProxyKind.DIS, i_callback, i_reserve)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">DeviceTargetData    :DeviceTargetData</param>
        /// <param name="i_proxyKind">ProxyKind              :プロキシ</param>
        /// <param name="i_callback">AsyncCallback           :</param>
        /// <param name="i_reserve">Object                  :</param>
        public CommandStartApp(DeviceTargetData i_deviceTarget, ProxyKind i_proxyKind, AsyncCallback i_callback, Object i_reserve)
            : base(i_deviceTarget, i_proxyKind, false, i_callback, i_reserve)
		{
            // The base constructor has already run with the given proxy kind and a false flag.
            // DeviceAuth is checked before any sub-command is built, so a target without auth data
            // fails construction with nothing queued.
            try
            {
                // Tracing is started for this type using the info XML path of kind Wp, before the
                // first WriteLine in the constructor.
                SrvcTrace.TraceStart(typeof(CommandStartApp),Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(Common.Definition.InfoXMLFilePath.InfoXmlFileType.Wp));

                // Entry, exit and error trace lines carry the managed thread id, so lines from
                // commands running on different threads can be told apart.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceInString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                //認証情報が存在しない時、例外が発生
                if (i_deviceTarget.DeviceAuth == null)
                {
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.debugwarn,
                        SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.debugwarn,
                        "DeviceAuth is null.[{0}]",
                        System.Threading.Thread.CurrentThread.ManagedThreadId );

                    // This throw uses the CommandBase constructor's ApiCode rather than
                    // CommandStartApp's, so the code reported for a missing DeviceAuth differs
                    // from the code used by the wrapper below.
                    throw new SrvcInvalidParametertException(
                                    ModuleErrId.DeviceTarget,
                                    ApiCode.CommandBase.Constract,
                                    "DeviceAuth is null.");
                }

                //サブコマンド作成
                this.CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException)
            {
                //ここまできてるということは、共通の処理で出ているメッセージ、コードで十分
                //よってそのままED層に移動させる
                throw;
            }
            catch (Exception ex)
            {
                // Any non-Srvc exception, for example a NullReferenceException from a null
                // CommandList inside CreateSubCommand, is logged here.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    SrvcTrace.ErrorString(ex) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                // The failure is wrapped in SrvcGeneralException with the CommandStartApp
                // constructor code, and the original exception is kept as the inner exception.
                throw new
                    SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.CommandStartApp.Constract,
                    ex.Message,
                    ex);
            }
            finally
            {
                // The exit trace is in finally, so it is written whether construction succeeds or
                // throws.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
		}

        /// <summary>
        /// サブコマンド実行
        /// </summary>
        /// <param name="i_subCommand">SubCommand宣言</param>
        /// <returns>実行結果</returns>
        protected override bool Execute(SubCommandBase i_subCommand)
        {
            // The StartApplication and GetApplicationInfo branches set this from their Execute
            // call. The CheckAuthState branch never assigns it, so that sub-command returns false
            // even when it is marked Finished.
            bool result = false;

            try
            {                                                               
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceInString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);                

                // A null sub-command is rejected before the type checks, because the is-tests
                // below would all be false for null and the error would otherwise show up as an
                // unknown type.
                if(i_subCommand == null)

                {
                    SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    "InstallNativeLicensePackage SubCommand Data is null[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                    throw new SrvcGeneralException(
                                ModuleErrId.DeviceTarget,
                                ApiCode.CommandStartApp.Execute,
                                "InstallNativeLicensePackage SubCommand Data is null");
                }
                
                // The type tests run in this order and the first match wins. Each branch casts the
                // argument to its concrete type so it can reach that type's own members.
                if (i_subCommand is SubCommand.StartApplication)
                {
                    SubCommand.StartApplication command = (SubCommand.StartApplication)i_subCommand;

                    //2回目以降のコマンドの場合はセッションIDをセットする。
                    if (Ssl == SSL_ON_DEVICE)
                    {
                        // The stored Ssl and Proxy are handed over only when Ssl equals
                        // SSL_ON_DEVICE. Otherwise the sub-command keeps the proxy it was given in
                        // CreateSubCommand.
                        command.Ssl = Ssl;
                        command.Proxy = Proxy;
                    }

                    //実行
                    result = command.Execute();

                    //セッションIDを更新
                    this.Ssl = command.Ssl;
                    // Ssl and Proxy are copied back without any condition, so whatever one
                    // StartApplication leaves becomes the starting state for the next sub-command
                    // in the queue.
                    this.Proxy = command.Proxy;

                }

                else  if (i_subCommand is SubCommand.GetApplicationInfo)
                {
                    // GetApplicationInfo does not take the shared Proxy object. It is retargeted
                    // to the host and port taken from that proxy's URL instead.
                    SubCommand.GetApplicationInfo command = (SubCommand.GetApplicationInfo)i_subCommand;

                    //2回目以降のコマンドの場合はセッションIDをセットする。
                    if (Ssl == SSL_ON_DEVICE)
                    {
                        command.Ssl = Ssl;
                        Uri url = new Uri( ((System.Web.Services.Protocols.WebClientProtocol)Proxy).Url );
                        command.IpAddress = url.Host;
                        // The web service keeps the port as a string, so the integer port is
                        // converted with ToString.
                        command.WebService.port = url.Port.ToString( );
                    }

                    //実行
                    result = command.Execute();

                    //セッションIDを更新
                    this.Ssl = command.Ssl;

                    // All four updates read the same DslmlXML from this call. appStatusMatching
                    // treats a null XML as an interrupted run and sets every target's result to
                    // Terminate.
                    this.appStatusMatching(command.DslmlXML);
                    this.setInstAppInfo(command.DslmlXML);
                    this.setEagleState(command.DslmlXML);
                    this.setLeaState(command.DslmlXML);
                }
                else  if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState)
                {
                    // Only IsValid is used from this sub-command. Its Execute return value is
                    // discarded and neither Ssl nor Proxy is read or updated.
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState command
						= (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState)i_subCommand;

                    //実行
                    command.Execute();

                    //WLS認証状態標準出力
                    this.setWlsState(command.IsValid);

                }

                else {
                    // Any other sub-command type is logged and rejected. CreateSubCommand queues
                    // only the three handled types.
                    SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    "Get SubCommand Error[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                    throw new SrvcGeneralException(
                                ModuleErrId.DeviceTarget,
                                ApiCode.CommandStartApp.Execute,
                                "Get SubCommand Error");
                }
           

                // 正常処理
                i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;

            }
            catch (SrvcException)
            {
                // Any exception skips setting the Finished status. Srvc exceptions, including the
                // ones thrown above, propagate unchanged, and others are wrapped below with the
                // Execute code.
                throw;
            }
            catch (Exception ex)
            {
                //////////////////////////////////////////////////
                // エラー・例外処理(システム例外・サーバ投入時間過去 など)

                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    SrvcTrace.ErrorString(ex) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                // 強制終了
                throw new
                    SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.CommandStartApp.Execute,
                    ex.Message,
                    ex);

            }
            finally
            {
                // The exit trace runs on every path, including the throws above.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);
            }

            // This is reached only when no exception was thrown. A StartApplication that returns
            // false still has its status set to Finished.
            return result;

        }

        /// <summary>
        /// サブコマンドを作成する。
        /// </summary>
        /// <param name="i_listCommandData">List<CommandData型>:CommandDataリスト</param>

        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            // Sub-command ids start at 0 and follow queue order. For two command entries the ids
            // are StartApplication 0 and 1, GetApplicationInfo 2 and CheckAuthState 3. For an
            // empty list they are GetApplicationInfo 0 and CheckAuthState 1.
            try
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceInString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                #region 認証(チケット)の取得
                // The auth ticket is fetched once and the same string is given to every
                // StartApplication.
                string embeddedAuth = authInfoCheck();
                #endregion

                #region 装置へユーザー・パスワードによる認証

                // The as cast gives null both when no proxy is returned and when it has another
                // type. Both cases are reported as "Proxy is null".
                WebSvc.DSLWebService proxy =
                    this.getWebServiceProxy() as WebSvc.DSLWebService;

                if (proxy == null)
                {
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.debugwarn,
                        SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.debugwarn,
                        "Proxy is null[{0}]",
                        System.Threading.Thread.CurrentThread.ManagedThreadId);

                    throw new SrvcGeneralException(
                                    ModuleErrId.DeviceTarget,
                                     ApiCode.CommandStartApp.CreateSubCommand,
                                    "Proxy is null");
                }
                

                //装置IP,切換URLを取得
                string ipaddress = getUrlIPAddressString(this.DeviceIP);
                //情報取得
                WebServiceBase deviceInfo = this.getDslmlxmlBase();

                #endregion

                // The counter is post-incremented at each construction, so no two sub-commands in
                // one command share an id.
                int subCommandId = 0;

                //商品の起動
                foreach (DeviceCommandDataBase commandData in i_listCommandData)
                {
                    // An entry that is null or not a DeviceCommandData stops the loop with
                    // SrvcBadValueException, and none of the later entries are processed.
                    var commandDataCast = commandData as DeviceCommandData;
                    if (commandDataCast == null)
                    {
                        SrvcTrace.WriteLine(
                            SrvcTrace.TraceLevel.debugwarn,
                            SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(
                            SrvcTrace.TraceLevel.debugwarn,
                            "commandData is null or invalidType.[{0}]",
                            System.Threading.Thread.CurrentThread.ManagedThreadId);

                        throw new SrvcBadValueException(
                                                ModuleErrId.DeviceTarget,
                                                 ApiCode.CommandStartApp.CreateSubCommand,
                                                "commandData is null or invalidType.");
                    }

                    // Every StartApplication gets the same proxy instance and the same DeviceID.
                    // The entries differ only by id and ApplicationID.
                    SubCommand.StartApplication startApp
                        = new SubCommand.StartApplication(
                                                subCommandId++, //サブコマンドID
                                                commandDataCast.ApplicationID,//商品情報
                                                embeddedAuth,   //認証(チケット)
                                                proxy,          //装置制御情報
                                                this.DeviceID   //装置ID
                        );
                    // StartApplication entries are queued before the info and auth checks, so the
                    // checks see the device after all start requests.
                    this.AddSubCommand(startApp);

                }
                // GetApplicationInfo is built with the IP string derived from DeviceIP and with
                // the result of getDslmlxmlBase. Execute may later override its address and port
                // from the session proxy.
                SubCommand.GetApplicationInfo getAppInfo =
                        new SubCommand.GetApplicationInfo(subCommandId++,
                            ipaddress, deviceInfo);
                AddSubCommand(getAppInfo);


                // The LEAINFO proxy is fetched separately and cast directly, so a proxy of another
                // type throws InvalidCastException, which is wrapped below.
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState getAuthState =
                    new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState
                        (subCommandId++, ipaddress, 
                        DeviceID, 
                        (Lea.LeaInfoWebService)this.getWebServiceProxy(ProxyKind.LEAINFO));
                // CheckAuthState is always queued last, so setWlsState runs after the application
                // info has been applied.
                AddSubCommand(getAuthState);
            }
            catch (SrvcException)
            {
                //ここまできてるということは、共通の処理で出ているメッセージ、コードで十分
                //よってそのままED層に移動させる
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    SrvcTrace.ErrorString(ex) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                throw new
                    SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.CommandStartApp.CreateSubCommand,
                    ex.Message,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);
            }

        }



        /// <summary>
        /// 装置の返り値から、各アプリケーションの状態を反映する
        /// </summary>
        /// <param name="i_Dslmlxml">装置の返り値を格納しているXMLクラス</param>
        private void appStatusMatching(DSLXML.DeviceType i_Dslmlxml)
        {
            // There are two paths. With XML, each start sub-command matches its own state against
            // it. Without XML, results are forced to Terminate.
            try
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceInString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                //XMLがnullでない場合は、アプリケーション状態更新
                if (i_Dslmlxml != null)
                {
                    // GetApplicationInfo and CheckAuthState are skipped. Every other queued
                    // sub-command is cast to DISSubCommandBase and updates itself from the XML.
                    foreach (var command in this.SubCommandList)
                    {
                        if (command != null)
                        {
                            if((command is SubCommand.GetApplicationInfo)
                                || (command is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState))
                            {
                                //状態反映の対象外
                            }
                            else
                            {
                                //アプリケーション状態反映
                                ((DISSubCommandBase)command).statusMatching(i_Dslmlxml);
                             }                        
                        }
                    }
                    
                }
                //XMLがnullの場合は、アプリケーション結果に「中断」をセット
                else
                {
                    // This path has no type filter, so any sub-command with an ExecTarget is
                    // marked Terminate, including the info and auth sub-commands if they have one.
                    foreach (var command in this.SubCommandList)
                    {
                        if ((command != null) && (command.ExecTarget != null))
                        {
                            // Only the result value on the existing ExecTarget is changed. A
                            // sub-command with a null ExecTarget is left as it is.
                            command.ExecTarget.Result = Com.Definition.ApplicationResultType.Terminate;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                //ここまできてるということは、共通の処理で出ているメッセージ、コードで十分
                //よってそのままED層に移動させる
                throw;
            }
            catch (Exception ex)
            {
                // Unexpected exceptions are logged with the thread id before being wrapped.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.debugwarn,
                    SrvcTrace.ErrorString(ex) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);

                // The wrapper carries the appStatusMatching code, so callers can tell this failure
                // apart from a failure in Execute itself.
                throw new
                    SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.CommandStartApp.appStatusMatching,
                    ex.Message, ex);
            }
            finally
            {
                // The exit trace runs on every path.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.info,
                    SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
        }


        /// <summary>
        /// DBのタスクログの装置結果にエラーを登録する
        /// エラー時の処理
        /// </summary>
        public override void ChangeStateExecute()
        {
            // A fresh TaskLog object is used for this single write.
            TaskLog taskLog = new TaskLog();

            // The result is set on the shared TaskLogDevice object before the write, so that
            // object still holds Error after this method returns.
            this.TaskLogDevice.Result = Common.Definition.DeviceResultType.Error;

            // Nothing here catches exceptions, so any failure from SetResult goes straight to the
            // caller.
            taskLog.SetResult(this.TaskLogId, this.TaskLogDevice, Common.Definition.TaskType.InstallApp);

        }

        #endregion メソッド
    }
}
