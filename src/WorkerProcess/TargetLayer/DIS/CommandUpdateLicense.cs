/*
 * Builds and runs the steps that apply licenses to one device. The constructor checks that the
 * device has auth data, then queues one UpdateLicense step per license entry, then one
 * GetApplicationInfo step and one CheckAuthState step, numbered in that order. Execute handles one
 * step at a time and picks its branch by the step's runtime type. The command's Ssl and Proxy
 * values link the steps: each license step writes back the values it ended with, and the
 * application-info step reads them when SSL is on. ChangeStateExecute writes the task log entry
 * for the device.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using TaskLog = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS
{
    /// <summary>
    /// アップデートライセンスコマンドを管理するクラスです。
    /// </summary>
    internal class CommandUpdateLicense : CommandBase
    {

        #region 関数

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="i_deviceTarget">操作対象機情報</param>
        public CommandUpdateLicense(DeviceTargetData i_deviceTarget, AsyncCallback i_callback, object i_reserve)
            : this(i_deviceTarget, ProxyKind.DIS, i_callback, i_reserve)
        {
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="i_deviceTarget">操作対象機情報</param>
        /// <param name="i_proxyKind">設置先プロキシ</param>
        public CommandUpdateLicense(DeviceTargetData i_deviceTarget, ProxyKind i_proxyKind,
                                    AsyncCallback i_callback, object i_reserve)
            : base(i_deviceTarget, i_proxyKind, false,
                    i_callback, i_reserve)
        {
            // Errors already of type SrvcException, such as the parameter error below, pass
            // through unchanged. Any other exception is wrapped with the constructor's API code.
            // The finally block writes the trace-out line even when construction fails.
            try
            {
                //トレース開始
                SrvcTrace.TraceStart(typeof(CommandUpdateLicense), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                // Each trace line carries the managed thread id, so lines from commands running at
                // the same time can be told apart.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                //機器情報から取得する引数の存在チェック
                if (i_deviceTarget.DeviceAuth == null)
                {
                    // Steps are only built after this check passes. When DeviceAuth is null, no
                    // step is queued.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "DeviceAuth is null.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    //不正なパラメータを設定しています。
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, "DeviceAuth is null.", null);
                }

                //SubCommand生成
                CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException)
            {
                // Rethrowing here stops an already classified error from being wrapped a second
                // time in SrvcGeneralException.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                //例外が発生しました
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandUpdateLicense.Constract, ex.Message, ex);
            }
            finally
            {
                //トレース終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }


        /// <summary>
        /// バーチャルメソッドのオーバーロードです。
        /// </summary>
        /// <param name="i_subCommand">実行する操作対象機情報</param>
        /// <returns></returns>
        protected override bool Execute(SubCommandBase i_subCommand)
        {
            // ret stays false unless the UpdateLicense or GetApplicationInfo branch sets it.
            // Callers get false for every CheckAuthState step.
            bool ret = false;

            // Status is set to Finished only when the try block completes. Any exception leaves
            // the step's status as it was.
            try
            {
                //トレース開始
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceInString() + "[{0}]",
                                            System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                //NULLチェックを行い、不正なら例外 
                //SubCommandがNULL
                if (i_subCommand == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "UpdateLicense SubCommand Data is null"
                                        + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // "UpdateLicense SubCommand Data is null"
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandUpdateLicense.Execute, "UpdateLicense SubCommand Data is null");
                }
                
                //実行コマンドがライセンス適用の場合
                if (i_subCommand is UpdateLicense)
                {
                    // The command's state is pushed into the step only when Ssl equals
                    // SSL_ON_DEVICE. After the step runs, its Ssl and Proxy are always copied
                    // back, so the next step sees whatever this step ended with.
                    UpdateLicense subCommand = (UpdateLicense)i_subCommand;
                    if (this.Ssl == CommandBase.SSL_ON_DEVICE)
                    {
                        subCommand.Ssl = this.Ssl;
                        subCommand.Proxy = this.Proxy;
                    }

                    //ライセンス適用処理
                    ret = subCommand.Execute();

                    //戻り値のSubクラスを収益する
                    this.Ssl = subCommand.Ssl;
                    // This copy-back also happens when Execute returned false. A failed license
                    // step can still change the proxy that later steps use.
                    this.Proxy = subCommand.Proxy;
                }
                //実行コマンドがアプリケーション情報リストの取得の場合
                else if (i_subCommand is GetApplicationInfo)
                {
                    // This step receives no proxy object. When SSL is on, it gets only the host
                    // and port parsed from the current proxy's URL.
                    GetApplicationInfo subCommand = (GetApplicationInfo)i_subCommand;

                    if (this.Ssl == CommandBase.SSL_ON_DEVICE)
                    {
                        subCommand.Ssl = this.Ssl;
                        // Proxy must be a WebClientProtocol with a valid absolute URL. Otherwise
                        // the cast or the Uri constructor throws, and the catch below wraps the
                        // error. If the URL has no explicit port, Uri.Port returns the scheme's
                        // default, for example 443 for https.
                        System.Uri serverAddr = new System.Uri(((System.Web.Services.Protocols.WebClientProtocol)this.Proxy).Url);
                        subCommand.IpAddress = serverAddr.Host;
                        subCommand.WebService.port = serverAddr.Port.ToString();
                    }

                    //アプリケーション情報リストの取得
                    ret = subCommand.Execute();

                    //戻り値のSubクラスを収益する
                    this.Ssl = subCommand.Ssl;

                    //アプリケーション状態連動
                    appStatusMatching(subCommand.DslmlXML);

                    //dslmlxml に対するセット処理
                    setInstAppInfo(subCommand.DslmlXML);
                    // The same DslmlXML object, which may be null, goes to each handler in this
                    // fixed order. appStatusMatching runs first.
                    setEagleState(subCommand.DslmlXML);
                    setLeaState(subCommand.DslmlXML);
                }
                //実行コマンドがCheckAuthenticationStateの場合
                else if (i_subCommand is CheckAuthState)
                {
                    // The Boolean returned by this Execute call is discarded. Only the IsValid
                    // property reaches setWlsState. The command's Ssl and Proxy are neither passed
                    // in nor updated here.
                    CheckAuthState subCommand = (CheckAuthState)i_subCommand;

                    //認証状態確認処理
                    subCommand.Execute();

                    //dslmlxml に対するセット処理
                    setWlsState(subCommand.IsValid);
                }
                //上記どれでもなければ、予期しない引数のため異常
                else
                {
                    // Any step type not listed above, for example one added to the list elsewhere,
                    // ends up here and fails the whole call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Get SubCommand Error[{0}]",
                                                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // "SubCommand Error" 
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                                                    ApiCode.CommandUpdateLicense.Execute, "Get SubCommand Error");
                }

                // Finished is set only when no exception was thrown. It does not depend on ret, so
                // a sub-command that returns false is still marked Finished. A CheckAuthState run
                // also leaves ret false.
                i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (SrvcException)
            {
                // Rethrown errors skip the Finished status update, the same as wrapped errors.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]",
                                            System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // "例外が発生しました"
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandUpdateLicense.Execute,
                                            ex.Message, ex);
            }
            finally
            {
                //トレース終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceOutString() + "[{0}]",
                                            System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

            // The result is returned only after the finally block has written the trace-out line.
            return ret;
        }

        /// <summary>
        /// サブコマンドを生成します。
        /// </summary>
        /// <param name="i_listCommandData"></param>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            // Step creation depends on shared setup: authInfo, the DSL web-service proxy and the
            // base object for application info. It also uses the LEAINFO proxy, which is cast
            // directly to LeaInfoWebService. A proxy of another type throws and is wrapped as a
            // general error.
            try
            {
                //トレース開始
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceInString() + "[{0}]",
                                                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // 引数情報の作成
                string authInfo = authInfoCheck();


                //WebServiceの呼出し
                DSLWebService cmdCenter = this.getWebServiceProxy() as DSLWebService;

                //取れなければ処理が続行不可
                if (cmdCenter == null)
                {
                    // Without the DSL proxy, no license step can be built, so the constructor
                    // fails before any step is queued.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Proxy is null[{0}]",
                                                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // "WebServiceのインスタンスが作成できませんでした"
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                                                    ApiCode.CommandUpdateLicense.CreateSubCommand, "Proxy is null");
                }

                //WebServiceBase取得
                WebServiceBase base_ = this.getDslmlxmlBase();

                //App用SubCommandの作成
                int orderNumber = 0;
                // orderNumber increases once per step. With two license entries, the UpdateLicense
                // steps get 0 and 1, GetApplicationInfo gets 2 and CheckAuthState gets 3. An empty
                // list gives 0 and 1 to the last two steps. A null list throws in foreach, and
                // that exception is wrapped as a general error.
                foreach (DeviceCommandDataBase commandData in i_listCommandData)
                {
                    //コマンドデータの変換
                    SendLicDeviceCommandData updateLicenseData = commandData as SendLicDeviceCommandData;
                    // A null entry or an entry of another type stops creation. Steps for earlier
                    // entries have already been added by the time this throws.
                    if (updateLicenseData == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "commandData is null or invalidType.[{0}]",
                                                        System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        // commandData is null or invalidType.
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget,
                                                        ApiCode.CommandUpdateLicense.CreateSubCommand, "commandData is null or invalidType.", null);
                    }

                    //コマンドの作成
                    UpdateLicense subCommand = new UpdateLicense(orderNumber++,
                                                                 updateLicenseData.ApplicationID,
                                                                 updateLicenseData.LicenseID,
                                                                 authInfo, cmdCenter, DeviceID, SerialNo);

                    //リストへの追加
                    this.AddSubCommand(subCommand);
                }

                //機器アプリケーション情報用SubCommand作成
                GetApplicationInfo getAppInfo
                    = new GetApplicationInfo(orderNumber++, getUrlIPAddressString(DeviceIP), base_);

                //リストへの追加
                this.AddSubCommand(getAppInfo);

                //認証状態確認用SubCommandを作成
                CheckAuthState subCommand_Last
                    = new CheckAuthState(orderNumber++, getUrlIPAddressString(DeviceIP), DeviceID, (LeaInfoWebService)this.getWebServiceProxy(ProxyKind.LEAINFO));

                //リストへの追加
                this.AddSubCommand(subCommand_Last);
            }
            catch (SrvcException)
            {
                // Only non-SrvcException errors get this method's API code. Errors of type
                // SrvcException keep their original code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]",
                                            System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // "例外が発生しました"
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                                                ApiCode.CommandUpdateLicense.CreateSubCommand, ex.Message, ex);
            }
            finally
            {
                //トレース終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceOutString() + "[{0}]",
                                                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// タスクログの状態を更新します。
        /// </summary>
        public override void ChangeStateExecute()
        {
            // Success is written without checking any step's return value or status. Whatever code
            // calls this method decides when it runs.
            TaskLog taskLogInstance = new TaskLog();
            TaskLogDevice.Result = DeviceResultType.Success;
            // The task log row is identified by TaskLogId and written with the UpdateLicense task
            // type.
            taskLogInstance.SetResult(this.TaskLogId, this.TaskLogDevice, TaskType.UpdateLicense);
        }
        #endregion

        #region 通信関連メソッド
        #endregion

        #region データアクセス関連メソッド
        #endregion

        #region アプリケーション状態連動メソッド　既存処理移動
        /// <summary>
        ///  アプリケーションの状態を更新します。
        /// </summary>
        /// <param name="i_Dslmlxml">DSLMLXML</param>
        private void appStatusMatching(DeviceType i_Dslmlxml)
        {
            // Work happens only when the device data is null. In that case each queued step that
            // has an ExecTarget gets Result set to Others. Non-null data returns after tracing
            // without any change.
            try
            {
                //トレース開始
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceInString() + "[{0}]",
                                                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                //失敗処理
                if (i_Dslmlxml == null)
                {
                    //ExecTargetをタスクされていない場合がある為
                    //ExecTargetがNullの場合は実行しないようにする
                    foreach (SubCommandBase subCommand in this.SubCommandList)
                    {
                        // Some steps have no ExecTarget, so both the step and its target are
                        // checked for null before writing.
                        if (subCommand != null && subCommand.ExecTarget != null)
                        {
                            subCommand.ExecTarget.Result = ApplicationResultType.Others;
                        }
                    }
                    
                    // This early return still runs the finally block, so the trace-out line is
                    // written.
                    return;
                }
            }
            catch(SrvcException)
            {
                throw;
            }
            catch(Exception ex)
            {
                // Exceptions other than SrvcException, such as a failure inside the loop, are
                // wrapped with this method's API code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]",
                                            System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // "例外が発生しました"
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                                                ApiCode.CommandUpdateLicense.appStatusMatching, ex.Message, ex);
            }
            finally
            {
                //トレース終了
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WjInOut, SrvcTrace.TraceOutString() + "[{0}]",
                                                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion
    }
}
