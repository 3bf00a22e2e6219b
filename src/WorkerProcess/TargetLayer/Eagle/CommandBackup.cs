/*
 * Backs up one device by queuing a fixed sequence of sub-commands, running each one through
 * Execute, and folding their outcomes into at most one TaskLogBackup entry and, on success, one
 * stored backup record. The constructor runs checkExecutableTarget first, and that sets
 * m_executableState and m_targetBackupType. CreateSubCommand then queues the steps: an optional
 * WLS authentication, the Preference, Configuration and LEA exports, an application-info query, a
 * closing WLS step and a CheckAuthState step. Execute hands each sub-command the shared token,
 * location and authentication result, and records which parts came back successfully together with
 * their temporary file paths. CollectSubCommandResult merges the per-export results and applies
 * the executability and support checks. It then asks checkExecuteResult whether every required
 * part arrived, and only after that does setBackupData read the temporary files into m_backupData
 * and store it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.LEA.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using Selnevel.ManagementConsole.Framework.SystemLog.Bll;
using Selnevel.ManagementConsole.Framework.SystemLog.Model;
using System.IO;
using TaskLog = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle
{
    /// <summary>
    /// Backup（Eagle専用）
    /// </summary>
    internal class CommandBackup : CommandBase
    {
        #region フィールド
        ///<summary>
        /// WebサービスのSecurityToken
        ///</summary>
        private System.IdentityModel.Tokens.SecurityToken m_token;

        ///<summary>
        /// 最終トークン更新日時
        ///</summary>
        private DateTime m_lastUpdateToken;

        ///<summary>
        /// 機器に対してのBackupタイプ　（BackupTypeプロパティーをそのまま登録すると反映されないため機器に対してのタイプを別のメンバで保持）
        ///</summary>
        private BackupType m_totalTarget;

        ///<summary>
        /// 取得できたバックアップ対象フラグ
        ///</summary>
        private BackupType m_getFileType;

        ///<summary>
        /// 機器にLEAがインストールされていた場合のフラグ
        ///</summary>
        private bool m_targetIsLEA;

        ///<summary>
        /// Backupデータ
        ///</summary>
        private DataAccess.Model.Backup m_backupData;

        ///<summary>
        /// 対象となるアンインストールアプリケーションリスト　（注）Configに関してはEAGLEバージョンが２以下のものを含み全アプリの結果が戻ってくるため、あえてバックアップで選択したアプリケーションIDを登録しておく
        ///</summary>
        private List<long> m_targetAppIDList;

        ///<summary>
        /// 認証サーバから戻って来た情報
        ///</summary>
        private ApplicationResultType m_authResult;

        ///<summary>
        /// ユーザに対してのBackupタイプ　（TaskLogのResultでBackupが行われない理由を確認できるようにするため専用のフィールドを設ける)
        ///</summary>
        private BackupType m_targetBackupType;

        ///<summary>
        /// 機器にLEAがインストールされているか
        ///</summary>
        private bool m_LEAExist;

        ///<summary>
        /// Webサービスの接続先
        ///</summary>
        private string m_location = string.Empty;

        ///<summary>
        /// LEAサービスの接続先
        ///</summary>
        private string m_leaServiceLocation = string.Empty;

        ///<summary>
        /// 個別実施したExportの実行結果
        ///</summary>
        private ApplicationResultType m_backupResult = ApplicationResultType.NoExecuted;

        ///<summary>
        /// Preferenceの一時ファイルパス
        ///</summary>
        private string m_prefPath = string.Empty;

        ///<summary>
        /// Configurationの一時ファイルパス
        ///</summary>
        private string m_configPath = string.Empty;

        ///<summary>
        /// LEAの一時ファイルパス
        ///</summary>
        private string m_leaPath = string.Empty;

        ///<summary>
        /// 実行の可不可
        ///</summary>
        private bool m_executableState = true;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">アクセス対象装置情報</param>
        /// <param name="i_callback">コールバックメソッド</param>
        /// <param name="i_reserve">予約情報</param>
        public CommandBackup(DeviceTargetData i_deviceTarget, AsyncCallback i_callback, Object i_reserve)
            : this(i_deviceTarget, CommandBase.ProxyKind.EAGLE, i_callback, i_reserve)
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">アクセス対象装置情報</param>
        /// <param name="i_proxyKind">使用するプロキシの種類. EAGLE or DISPATCHER</param>
        /// <param name="i_callback">コールバックメソッド</param>
        /// <param name="i_reserve">予約情報</param>
        public CommandBackup(DeviceTargetData i_deviceTarget,
                                        ProxyKind i_proxyKind,
                                        AsyncCallback i_callback, Object i_reserve)
            : base(i_deviceTarget, i_proxyKind, false, i_callback, i_reserve)
        {
            // The order of the two calls below matters. checkExecutableTarget sets
            // m_executableState and m_targetBackupType, and CreateSubCommand reads
            // m_executableState to decide whether any export sub-commands are queued at all.
            try
            {
                // Tracing is configured from the worker-process info XML before the entry trace is
                // written. Every exit path writes the matching out trace in the finally block.
                SrvcTrace.TraceStart(typeof(CommandBackup), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                //DeviceAuthがNullのチェック
                if (i_deviceTarget.DeviceAuth == null)
                {
                    // 例外編集、例外スロー
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "DeviceAuth is null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    // A null DeviceAuth on the target stops construction before any sub-command is
                    // queued, so the command never reaches Execute.
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.Constract, "DeviceAuth is null.");
                }

                //バックアップであるか
                checkExecutableTarget(i_deviceTarget.CommandList);

                //サブコマンドの作成
                CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException ex)
            {
                // SrvcException instances are rethrown as they are, so only other exception types
                // get wrapped below.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Any other exception type is logged and wrapped in a SrvcGeneralException. It
                // carries the constructor's API code and keeps the original as the inner
                // exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        #region オーバーロードメソッド
        #region サブコマンド関連
        /// <summary>
        /// サブコマンドの結果をユーザコマンド実行結果に追加の通知
        /// </summary>
        protected override void CollectSubCommandResult()
        {
            // The loop folds every sub-command's result into one value, starting from Success.
            // Sub-commands other than the three export types only affect it when they report
            // NoBackupData.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                ApplicationResultType result = ApplicationResultType.Success;

                // nID stays 0 unless setBackupData stores the record, so a skipped or failed store
                // is logged with BackupID 0.
                long nID = 0;
                foreach (SubCommandBase tmpSubCommand in SubCommandList)
                {
                    // A null entry aborts collection with SrvcBadValueException, so no
                    // TaskLogBackup entry is added for this device.
                    if (tmpSubCommand == null)
                    {
                        // 例外編集、例外スロー
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "tmpSubCommand is null.");
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.CollectSubCommandResult, "tmpSubCommand is null.");
                    }
                    // Preference and Configuration exports join the merge whenever they have an
                    // ExecTarget, even with a NoExecuted result. For example, a Preference export
                    // reporting NoExecuted as the only export leaves result NoExecuted, and then
                    // no TaskLogBackup is added.
                    if (tmpSubCommand is ExportPreference || tmpSubCommand is ExportConfiguration)
                    {
                        if (tmpSubCommand.ExecTarget != null)
                        {
                            // When authentication returned anything but Success, that value
                            // overwrites the export's own result before merging. So an export that
                            // succeeded on its own still reports the authentication failure.
                            if (m_authResult != ApplicationResultType.Success)
                            {
                                tmpSubCommand.ExecTarget.Result = m_authResult;
                            }
                            // The merge keeps the first failure and turns two different failures
                            // into Others. For example, Success then Backup gives
                            // Backup, and a later NoExecuted then gives Others.
                            // A repeat of the same failure, or a later Success, leaves the result
                            // unchanged.
                            if (result != ApplicationResultType.Success)
                            {
                                if (tmpSubCommand.ExecTarget.Result != ApplicationResultType.Success
                                    && result != tmpSubCommand.ExecTarget.Result)
                                {
                                    result = ApplicationResultType.Others;
                                }
                            }
                            else
                            {
                                result = tmpSubCommand.ExecTarget.Result;
                            }
                        }
                    }
                    else if (tmpSubCommand is ExportLEA)
                    {
                        // An LEA export counts only when LEA was found on the device or the
                        // sub-command left a result other than NoExecuted. A NoExecuted
                        // result clears m_targetIsLEA, so checkExecuteResult no longer requires
                        // LEA data.
                        if (tmpSubCommand.ExecTarget != null && (m_LEAExist != false || tmpSubCommand.ExecTarget.Result != ApplicationResultType.NoExecuted))
                        {
                            if (tmpSubCommand.ExecTarget.Result != ApplicationResultType.NoExecuted)
                            {

                                // The same authentication override and merge used for Preference
                                // and Configuration apply here, but only to an LEA export that
                                // actually ran.
                                if (m_authResult != ApplicationResultType.Success)
                                {
                                    tmpSubCommand.ExecTarget.Result = m_authResult;
                                }

                                if (result != ApplicationResultType.Success)
                                {
                                    if (tmpSubCommand.ExecTarget.Result != ApplicationResultType.Success
                                        && result != tmpSubCommand.ExecTarget.Result)
                                    {
                                        result = ApplicationResultType.Others;
                                    }
                                }
                                else
                                {
                                    result = tmpSubCommand.ExecTarget.Result;
                                }
                            }
                            else
                            {
                                m_targetIsLEA = false;
                            }
                        }
                    }
                    else if (tmpSubCommand.ExecTarget != null && tmpSubCommand.ExecTarget.Result == ApplicationResultType.NoBackupData)
                    {
                        // NoBackupData from any other sub-command replaces whatever has been
                        // merged so far, including Others. Exports that come later can still merge
                        // into it.
                        result = ApplicationResultType.NoBackupData;
                    }
                }

                // 実行の可不可チェック。
                if (result == ApplicationResultType.Success)
                {
                    // m_executableState is false when checkExecutableTarget saw an unsupported,
                    // exact Preference request or hit an error. In that case no export was queued,
                    // so a Success here reflects only the remaining steps and is reported as
                    // Backup instead.
                    if (m_executableState == false)
                    {
                        result = ApplicationResultType.Backup;
                    }
                    else if (m_targetBackupType == BackupType.Configuration && ((EagleSupportServices & EagleServiceType.Configuration) != EagleServiceType.Configuration) && m_LEAExist == false)
                    {
                        // Example: m_targetBackupType is exactly Configuration,
                        // EagleSupportServices lacks the Configuration flag and m_LEAExist is
                        // false. The result becomes NonCorrespondsConfiguration and the database
                        // step is skipped.
                        result = ApplicationResultType.NonCorrespondsConfiguration;
                    }
                }

                //DBへのBackupデータ登録時にエラーが返ってくる可能性がある
                if (result == ApplicationResultType.Success)
                {
                    // Data is written to the database only when every requested and supported part
                    // was actually received; otherwise nothing is stored and the result is
                    // Others.
                    if (checkExecuteResult())
                    {
                        // setBackupData reads the temporary files and stores the record. It writes
                        // the new ID into nID only when the store returns a positive ID.
                        result = setBackupData(ref nID);
                    }
                    else
                    {
                        result = ApplicationResultType.Others;
                    }
                }

                //ResultがNotSupportedでなければ結果情報を登録
                if (result != ApplicationResultType.NoExecuted)
                {
                    // One entry per device carries the final result, the stored backup ID (0 when
                    // nothing was stored) and the application IDs taken from the last command-data
                    // entry.
                    TaskLogBackup execTarget = new TaskLogBackup();
                    execTarget.Type = TaskType.RetrieveBackup;
                    execTarget.Result = result;
                    execTarget.BackupID = nID;
                    execTarget.AppUniqueIDList = m_targetAppIDList;
                    ExecTargetList.Add(execTarget);
                }
            }
            catch (SrvcException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Any non-Srvc exception is wrapped with this method's API code, keeping the
                // original as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.CollectSubCommandResult, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region トークン関連
        /// <summary>
        /// 一定間隔でトークンの更新
        /// </summary>
        public override void UpdateSecurityToken()
        {
            // ExecuteUpdateSecurityToken receives the current token, the service location and the
            // last update time, and returns the time to keep. If it throws, the exception is
            // swallowed, the assignment never happens, and m_lastUpdateToken keeps its previous
            // value.
            try
            {
                //最後にトークン情報を更新した時間から40分以上経過していたら、再度Webサービスを呼び出し、
                //呼び出したWebサービスのトークン情報を使用して、以降は実行する。
                m_lastUpdateToken = ExecuteUpdateSecurityToken(m_token, m_location, m_lastUpdateToken);
            }
            catch
            { }
        }

        /// <summary>
        /// 一定間隔を過ぎたかチェック
        /// </summary>
        /// <param name="i_interval">経過を判定する時間（単位：分）</param>
        /// <returns>true:経過、false:未経過</returns>
        public override bool CheckUpdateSecurityToken(int i_interval)
        {
            // The interval test is delegated to CheckTokenUpdate. The time it uses was last set
            // either by a WLSAuthenticate run in Execute or by a successful UpdateSecurityToken.
            return CheckTokenUpdate(i_interval, m_lastUpdateToken);
        }
        #endregion

        /// <summary>
        /// EXECUTE中にエラーが起こったらDBのステータスを処理中断に変更
        /// </summary>
        public override void ChangeStateExecute()
        {
            // Marks the device step as Error in the task log when Execute fails partway
            // through.
            TaskLog taskLog = new TaskLog();
            // TaskLogDevice is changed in place to Error before SetResult writes it under
            // TaskLogId with the RetrieveBackup task type.
            TaskLogDevice.Result = DeviceResultType.Error;
            taskLog.SetResult(TaskLogId, TaskLogDevice, TaskType.RetrieveBackup);
        }
        #endregion

        #region 仮想メソッド
        /// <summary>
        /// サブコマンドを実行する
        /// </summary>
        /// <param name="i_subCommand">サブコマンドクラス</param>
        /// <returns>実行結果</returns>
        protected override Boolean Execute(SubCommandBase i_subCommand)
        {
            // The GetApplicationInfo branch and the LEA-skip branch set result to true even when
            // nothing was fetched. A false return therefore comes only from an export's,
            // WLSAuthenticate's or CheckAuthState's own Execute.
            bool result = false;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                if (i_subCommand == null)
                {
                    // 例外編集、例外スロー
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "SubCommand Data is null[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.Execute, "SubCommand Data is null");
                }
                else if (i_subCommand is ExportPreference)
                {
                    // The export gets the current token and authentication result just before it
                    // runs, because WLSAuthenticate may have replaced both after this sub-command
                    // was built.
                    ExportPreference tmpCommand = (ExportPreference)i_subCommand;
                    tmpCommand.Token = m_token;
                    tmpCommand.AuthResult = m_authResult;
                    // The proxy given at construction is replaced by one for m_location, which
                    // authentication may have rewritten. The using block disposes it after the
                    // export, the result merge and the temp-file bookkeeping are done.
                    using (EagleWebService proxy = tmpCommand.Proxy = (EagleWebService)getWebServiceProxy(CommandBase.ProxyKind.EAGLE, m_location))
                    {
                        //Preferenceのエクスポート
                        result = tmpCommand.Execute();

                        //個別実施したExportの実行結果をマージ
                        setReflectionLocalResult(tmpCommand.ExecTarget.Result);

                        //バックアップ対象ができたら項目ごとに対象フラグを立てておく
                        saveTempBackupData(BackupType.Preference, tmpCommand.ExecTarget.Result, tmpCommand.ExportPath);
                    }
                }
                else if (i_subCommand is ExportConfiguration)
                {
                    // These are the same steps as for Preference. The result is merged into
                    // m_backupResult, and only on Success are the Configuration flag and the
                    // temporary path recorded.
                    ExportConfiguration tmpCommand = (ExportConfiguration)i_subCommand;
                    tmpCommand.Token = m_token;
                    tmpCommand.AuthResult = m_authResult;
                    using (EagleWebService proxy = tmpCommand.Proxy = (EagleWebService)getWebServiceProxy(CommandBase.ProxyKind.EAGLE, m_location))
                    {

                        //Configurationのエクスポート
                        result = tmpCommand.Execute();

                        //個別実施したExportの実行結果をマージ
                        setReflectionLocalResult(tmpCommand.ExecTarget.Result);

                        //バックアップ対象ができたら項目ごとに対象フラグを立てておく
                        saveTempBackupData(BackupType.Configuration, tmpCommand.ExecTarget.Result, tmpCommand.ExportPath);
                    }
                }
                else if (i_subCommand is ExportLEA)
                {
                    // m_LEAExist comes from a GetApplicationInfo step, which CreateSubCommand
                    // queues directly before each ExportLEA. Without LEA on the device, the export
                    // is not called and the step is simply marked Finished with true.
                    if (m_LEAExist == true)
                    {
                        ExportLEA tmpCommand = (ExportLEA)i_subCommand;
                        tmpCommand.Token = m_token;
                        tmpCommand.AuthResult = m_authResult;
                        using (LeaWebService proxy = tmpCommand.LeaProxy = (LeaWebService)getWebServiceProxy(CommandBase.ProxyKind.LEA, m_leaServiceLocation))
                        {
                            // LEA Backup実行
                            result = tmpCommand.Execute();

                            // Sslの確認
                            m_leaServiceLocation = tmpCommand.ServiceLocation_Lea;
                            LeaSsl = tmpCommand.Ssl;

                            //個別実施したExportの実行結果をマージ
                            setReflectionLocalResult(tmpCommand.ExecTarget.Result);

                            //バックアップ対象ができたら項目ごとに対象フラグを立てておく
                            saveTempBackupData(BackupType.LEA, tmpCommand.ExecTarget.Result, tmpCommand.ExportPath);
                        }
                    }
                    else
                    {
                        result = true;
                        i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                    }
                }
                else if (i_subCommand is WLSAuthenticate)
                {
                    WLSAuthenticate tmpCommand = (WLSAuthenticate)i_subCommand;
                    // On the first WLSAuthenticate, m_token is still null, so nothing is passed
                    // in. On the closing one, the token and location obtained by the first are
                    // handed back.
                    if (m_token != null)
                    {
                        tmpCommand.Token = m_token;
                        tmpCommand.Location = m_location;
                    }

                    //WLS認証情報取得実行
                    result = tmpCommand.Execute();

                    //認証情報をメンバに保存する
                    tmpCommand.GetSecurityInfo(ref m_location, out m_token);

                    //wls認証要求を受けた場合、認証結果を保存
                    if (tmpCommand.AuthReq)
                    {
                        // m_authResult changes only when the service requested authentication. If
                        // it is not Success, CollectSubCommandResult later writes it over each
                        // export's own result.
                        m_authResult = tmpCommand.AuthResult;
                    }

                    //HTTPSが必要かチェックする
                    Ssl = checkSslConnect(m_location);

                    //トークン更新時間
                    m_lastUpdateToken = DateTime.Now;
                    // The token time was just reset, so CheckUpdateSecurityToken measures the
                    // refresh interval from this authentication. The step ends Finished whatever
                    // its Execute returned.
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;

                }
                else if (i_subCommand is GetApplicationInfo)
                {
                    // One DSLML document feeds three readers: the installed-application info, the
                    // EAGLE service states, and the LEA presence flag used by ExportLEA and by the
                    // final checks.
                    GetApplicationInfo tmpCommand = (GetApplicationInfo)i_subCommand;

                    // A false return means no DSLML was read. The three setters are then skipped,
                    // m_LEAExist keeps its previous value, and result is forced to true.
                    result = tmpCommand.Execute();

                    //装置の情報を取得している場合は下記処理を行う
                    if (result)
                    {
                        //Sslの確認
                        Ssl = tmpCommand.Ssl;

                        //機器の実アプリケーション情報の保存
                        setInstAppInfo(tmpCommand.DslmlXML);

                        //DSLMLを解析し、EAGLEがサポートする機能の状態を取得する。
                        setEagleState(tmpCommand.DslmlXML);

                        //DSLMLを解析しLEAのインストール有無を保存しておく
                        m_LEAExist = setLeaState(tmpCommand.DslmlXML);
                    }
                    else
                    {
                        result = true;
                    }

                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                }
                else if (i_subCommand is CheckAuthState)
                {
                    CheckAuthState tmpCommand = (CheckAuthState)i_subCommand;
                    // CheckAuthState is given m_location as it stands after any WLS steps, and its
                    // IsValid answer is passed to setWlsState.
                    tmpCommand.Location = m_location;

                    result = tmpCommand.Execute();

                    // WLSの認証妥当性の確認
                    setWlsState(tmpCommand.IsValid);
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                }
                else
                {
                    // Any other sub-command type is an error, since CreateSubCommand only queues
                    // the six types handled above.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Get SubCommand Error[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.Execute, "Get SubCommand Error");
                }
            }
            catch (SrvcException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.Execute, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }


            return result;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// サブコマンド作成
        /// </summary>
        /// <param name="i_listCommandData">アクセス対象装置情報</param>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                //DIS の プロキシクラスを取得
                WebServiceBase dslmlWebService = getDslmlxmlBase();

                //Webサービスのプロキシクラスを取得
                LeaWebService leaProxy = (LeaWebService)getWebServiceProxy(ProxyKind.LEA);
                LeaInfoWebService leaInfoProxy = (LeaInfoWebService)getWebServiceProxy(ProxyKind.LEAINFO);
                // These default proxies are handed to the sub-commands when they are built.
                // Execute later swaps in EAGLE and LEA proxies for the locations learned at run
                // time, but the LEAINFO proxy is kept.
                EagleWebService eagleProxy = (EagleWebService)getWebServiceProxy(ProxyKind.EAGLE);

                //Backup完了時にDBに保存する装置情報を作成
                m_backupData = new DataAccess.Model.Backup();

                // getDslmlXml records whether an LEA export already queued a GetApplicationInfo,
                // so the fallback after the loop adds one only when none was queued. cnt numbers
                // the sub-commands in the order they are added.
                bool getDslmlXml = false;
                int cnt = 0;

                //WLS認証が有効ならば認証を行う
                if (IsWLS)
                {
                    // The WLSAuthenticate built with true is queued ahead of every export, so
                    // exports can pick up its token and location.
                    WLSAuthenticate tmpSubCommand = new WLSAuthenticate(cnt++, DeviceAuth, true, getUrlIPAddressString(DeviceIP), IsEagle);
                    AddSubCommand(tmpSubCommand);
                }

                foreach (DeviceCommandDataBase cmnData in i_listCommandData)
                {
                    BackupDeviceCommandData commandData = cmnData as BackupDeviceCommandData;
                    // An entry that is not BackupDeviceCommandData stops construction here.
                    // checkExecutableTarget has already handled the same case by setting
                    // m_executableState to false without throwing.
                    if (commandData == null)
                    {
                        // 例外編集、例外スロー
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "commandData is null or invalidType.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.CreateSubCommand, "commandData is null or invalidType.");
                    }

                    // When m_executableState is false, no export is queued, but the backup
                    // settings and device details below are still copied from the entry.
                    if (m_executableState == true)
                    {
                        //Preferenceの取得
                        if (IsEagle && ((commandData.BackupType & BackupType.Preference) == BackupType.Preference) && ((EagleSupportServices & EagleServiceType.UserPreferences) == EagleServiceType.UserPreferences))
                        {
                            // The Preference export needs an EAGLE target, the Preference bit
                            // requested and UserPreferences supported. Its schema version is the
                            // newest in PrefSchemaVersionList, and its key is UniqueKey followed
                            // by DeviceID, so "abc" with DeviceID 12 gives "abc12".
                            ExportPreference tmpSubCommand = new ExportPreference(cnt++, commandData.AllApp, commandData.AppList, commandData.UniqueKey + DeviceID.ToString(), getNewestVersion(PrefSchemaVersionList), eagleProxy);
                            AddSubCommand(tmpSubCommand);
                        }

                        //Configurationの取得
                        if ((commandData.BackupType & BackupType.Configuration) == BackupType.Configuration)
                        {
                            // The Configuration bit can queue two independent exports. The EAGLE
                            // Configuration export is queued when that service is supported, and
                            // the LEA export when LeaTargetFilePathData is non-empty, even if the
                            // first was not queued.
                            if (IsEagle && (EagleSupportServices & EagleServiceType.Configuration) == EagleServiceType.Configuration)
                            {
                                //選択したアプリケーションに対して処理を行う
                                ExportConfiguration tmpSubCommand = new ExportConfiguration(cnt++, commandData.AllApp, commandData.AppList, commandData.UniqueKey + DeviceID.ToString(), getNewestVersion(ConfigSchemaVersionList), eagleProxy);
                                AddSubCommand(tmpSubCommand);
                            }

                            if (commandData.LeaTargetFilePathData.Count != 0)
                            {
                                //LEAのバックアップ可否確認情報を取得する前にDSLMLXMLを取得しておく
                                GetApplicationInfo dslmlSubCommand = new GetApplicationInfo(cnt++, getUrlIPAddressString(DeviceIP), dslmlWebService);
                                AddSubCommand(dslmlSubCommand);
                                getDslmlXml = true;

                                //LEAが指定された場合は別でLEAをExportする
                                ExportLEA leaSubCommand = new ExportLEA(cnt++, commandData.LeaCheckVersion, commandData.UniqueKey + DeviceID.ToString(), DeviceID, commandData.LeaTargetFilePathData, IsWLS, DeviceAuth.AuthSms, leaProxy, leaInfoProxy);
                                AddSubCommand(leaSubCommand);

                                // m_targetIsLEA tells checkExecuteResult that LEA data is
                                // required. CollectSubCommandResult clears it again if the LEA
                                // export reported NoExecuted.
                                m_targetIsLEA = true;
                            }
                        }
                    }

                    //バックアップ設定を保存する
                    m_totalTarget = commandData.BackupType;
                    // These settings are overwritten on each pass. With several command-data
                    // entries, the last one decides m_totalTarget, the application ID list and the
                    // device details stored with the backup.
                    m_targetAppIDList = commandData.AppList;

                    //登録用装置情報を取得する
                    m_backupData.Registered = commandData.ProductName;
                    m_backupData.DeviceName = commandData.DeviceName;
                    m_backupData.Ipv4Address = commandData.IPv4Address;
                    m_backupData.Ipv6Address = commandData.IPv6Address;
                    m_backupData.DeviceID = commandData.DeviceID;
                    // ImportFlg is always false here, and RegisteredDate and Type are set later by
                    // setBackupData.
                    m_backupData.ImportFlg = false;
                }

                //WLS認証が有効ならば認証を行う（解除）
                if (IsWLS)
                {
                    // The WLSAuthenticate built with false is queued after all exports and before
                    // the final GetApplicationInfo and CheckAuthState steps.
                    WLSAuthenticate tmpSubCommand = new WLSAuthenticate(cnt++, DeviceAuth, false, getUrlIPAddressString(DeviceIP), IsEagle);
                    AddSubCommand(tmpSubCommand);
                }

                //getDslmlXmlがfalseならばDSLMLXMLを取得する
                if (getDslmlXml == false)
                {
                    // Without an LEA export, the device DSLML is still fetched here. That fills
                    // the EAGLE state and m_LEAExist, which CollectSubCommandResult and
                    // checkExecuteResult read.
                    GetApplicationInfo dslmlSubCommand = new GetApplicationInfo(cnt++, getUrlIPAddressString(DeviceIP), dslmlWebService);
                    AddSubCommand(dslmlSubCommand);
                }

                //指定装置のライセンスがセットされているか取得する
                CheckAuthState SubCommand = new CheckAuthState(cnt++, getUrlIPAddressString(DeviceIP), DeviceID, leaInfoProxy);
                // CheckAuthState is always the last sub-command queued.
                AddSubCommand(SubCommand);

            }
            catch (SrvcException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.CreateSubCommand, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// サブコマンドから戻ってきた実行結果をチェックし、実行結果が意図するところと異なっていた場合に他実行結果を書き換える。
        /// </summary>
        /// <param name="i_result">サブコマンドからの戻り値</param>
        private void setReflectionLocalResult(ApplicationResultType i_result)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                // NoBackupData is ignored entirely. The first other result is taken as
                // it is; after that, only non-success results overwrite, so the last failure wins
                // and a later Success cannot hide it.
                if (i_result != ApplicationResultType.NoBackupData)
                {
                    if (m_backupResult == ApplicationResultType.NoExecuted)
                    {
                        // NoExecuted is the field's starting value, so this branch takes the first
                        // reported result. A NoExecuted result reported here leaves the field in
                        // that same open state.
                        m_backupResult = i_result;
                    }
                    else
                    {
                        if (i_result != ApplicationResultType.Success)
                        {
                            m_backupResult = i_result;
                        }
                    }
                }
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// ファイルデータをDBへ登録するまでの間の一時保管の動作を行う
        /// </summary>
        /// <param name="i_target">行った動作</param>
        /// <param name="i_result">正常に取得できたか</param>
        /// <param name="i_filePath">ファイルパス</param>
        private void saveTempBackupData(BackupType i_target, ApplicationResultType i_result, string i_filePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                //バックアップ対象ができたら項目ごとに対象フラグを立てておく
                if (i_result == ApplicationResultType.Success)
                {
                    // Flags accumulate with OR. A successful Preference export followed by a
                    // successful LEA export leaves Preference | LEA, and a failed Configuration
                    // export adds nothing. A later success of the same kind replaces the stored
                    // path.
                    m_getFileType |= i_target;

                    if (i_target == BackupType.Preference)
                    {
                        m_prefPath = i_filePath;
                    }
                    else if (i_target == BackupType.Configuration)
                    {
                        m_configPath = i_filePath;
                    }
                    else if (i_target == BackupType.LEA)
                    {
                        m_leaPath = i_filePath;
                    }
                }
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        #region DB登録
        /// <summary>
        /// Backupデータの作成
        /// </summary>
        /// <param name="io_id">BackupID</param>
        /// <returns>処理結果</returns>
        private ApplicationResultType setBackupData(ref long io_id)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            // result starts as Others, so every path except a positive stored ID reports Others.
            ApplicationResultType result = ApplicationResultType.Others;
            string resultLeaFilePath = string.Empty;
            try
            {
                //Preferenceのバイナリデータを保存
                if (!string.IsNullOrEmpty(m_prefPath) && File.Exists(m_prefPath))
                {
                    // Each temp file is read into memory and then deleted. If the read fails, the
                    // file stays and the exception turns the result into Others.
                    m_backupData.PreferenceData = File.ReadAllBytes(m_prefPath);
                    File.Delete(m_prefPath);
                }

                //Configurationのバイナリデータを保存
                if (!string.IsNullOrEmpty(m_configPath) && File.Exists(m_configPath))
                {
                    // Configuration data is handled like Preference. A recorded path whose file no
                    // longer exists is skipped, and the data field stays unset.
                    m_backupData.ConfigurationData = File.ReadAllBytes(m_configPath);

                    //使用後ファイルを削除
                    File.Delete(m_configPath);
                }

                //LEAのバイナリデータを保存
                if (!string.IsNullOrEmpty(m_leaPath) && File.Exists(m_leaPath))
                {
                    // The folder name is a fresh GUID under Tool.GetTempFilePath() and is given to
                    // GetLEARDLAppInfo. The finally block deletes it recursively if it exists.
                    resultLeaFilePath = System.IO.Path.Combine(Tool.GetTempFilePath(), Guid.NewGuid().ToString());

                    var leaFile = new FileAccess.LEA();
                    // The LEA temp file is converted into DataBag records. A null or empty array
                    // adds no LEAInfo, but the file is still deleted.
                    DataBag[] bags = leaFile.ConvertLEAFileToDataBagArr<DataBag[]>(m_leaPath);

                    if (bags != null)
                    {
                        if (bags.Length > 0)
                        {
                            LEAInfo leaInfo = null;

                            // Each bag becomes one LEAInfo that carries its exported data, its RDL
                            // and both sizes, plus the application info read from the RDL. LEAData
                            // therefore gains one entry per bag.
                            for (int i = 0; i < bags.Length; i++)
                            {
                                DataBag bag = bags[i];
                                leaInfo = new LEAInfo();
                                leaInfo.ExportData = bag.ExportedData;
                                leaInfo.ExportDataSize = bag.ExportedDataSize;
                                leaInfo.RDLData = bag.RDL;
                                leaInfo.RDLDataSize = bag.RDLSize;
                                leaInfo.SourceApplicationId = bag.SourceApplicationId;
                                leaInfo.AppInfoList = leaFile.GetLEARDLAppInfo(leaInfo.RDLData, resultLeaFilePath);

                                m_backupData.LEAData.Add(leaInfo);
                            }
                        }
                    }

                    File.Delete(m_leaPath);
                }

                //登録処理を実行
                DataAccess.BLL.Backup backupBLL = new DataAccess.BLL.Backup();
                m_backupData.RegisteredDate = DateTime.Now;
                // Type records the parts actually received, not the requested m_totalTarget. For
                // example, on a device without the Configuration service, a Configuration request
                // that produced only LEA data is stored with Type LEA.
                m_backupData.Type = m_getFileType;
                string bkupname = "";

                // SetRetrievedBackup returns the new ID and may fill bkupname. m_backupData is
                // released right after the call.
                long backupID = backupBLL.SetRetrievedBackup(m_backupData, ref bkupname);
                //バックアップデータのクリア(見かけ上のGarbageCollection)
                m_backupData = null;

                // Only a positive ID counts as stored; zero or a negative value gives
                // Others and leaves io_id unchanged.
                if (backupID > 0)
                {
                    result = ApplicationResultType.Success;
                    io_id = backupID;

                    // A non-empty bkupname adds a low-priority system-log entry whose localized
                    // SystemLog_Delete_Backup message is formatted with that name.
                    if (bkupname != string.Empty)
                    {
                        //SystemLog
                        SystemLog systemLog = new SystemLog();
                        systemLog.Add(
                          ResourceManager.Manager.GetL10nString("PluginName"),
                          "2708071",
                          SystemLogInformation.Priority.Low,
                          string.Format(ResourceManager.Manager.GetL10nString("SystemLog_Delete_Backup"), bkupname)
                        );
                    }
                }
                else
                {
                    result = ApplicationResultType.Others;
                }
            }
            catch (SrvcException ex)
            {
                // Storage failures are not rethrown. SrvcException and other exceptions both
                // become Others, the latter after being traced.
                result = ApplicationResultType.Others;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                result = ApplicationResultType.Others;
            }
            finally
            {
                if (!string.IsNullOrEmpty(resultLeaFilePath) && Directory.Exists(resultLeaFilePath))
                {
                    // The LEA working folder is removed with its contents even when an exception
                    // occurred above.
                    Directory.Delete(resultLeaFilePath, true);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 実行の可否チェック
        /// </summary>
        /// <param name="i_listCommandData">アクセス対象装置情報</param>
        private void checkExecutableTarget(List<DeviceCommandDataBase> i_listCommandData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                // With several entries, m_targetBackupType ends up as the last entry's value, but
                // once m_executableState is false it stays false.
                foreach (DeviceCommandDataBase cmnData in i_listCommandData)
                {
                    BackupDeviceCommandData commandData = cmnData as BackupDeviceCommandData;
                    if (commandData == null)
                    {
                        // 例外編集、例外スロー
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "commandData is null or invalidType.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBackup.CreateSubCommand, "commandData is null or invalidType.");
                    }

                    m_targetBackupType = commandData.BackupType;

                    //PreferenceのExport可否のチェック
                    if (m_targetBackupType == BackupType.Preference && ((EagleSupportServices & EagleServiceType.UserPreferences) != EagleServiceType.UserPreferences))
                    {
                        // Only an exact Preference request counts here. Preference combined with
                        // Configuration keeps the command executable without UserPreferences, and
                        // CreateSubCommand then just does not queue the Preference export.
                        m_executableState = false;
                    }
                }
            }
            catch (SrvcException ex)
            {
                // Errors here, including the SrvcBadValueException thrown in the loop for a null
                // or wrong-typed entry, disable execution instead of propagating.
                m_executableState = false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                m_executableState = false;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// バックアップした内容が、元のものと合致しているか確認する
        /// </summary>
        /// <returns>true:合致している, false:合致していない</returns>
        private bool checkExecuteResult()
        {
            // Each rule below can only set result to false, so the checks are independent and
            // their order does not change the answer.
            bool result = true;

            //範囲フラグがNoneなら以下の処理にかかわらずFalse
            if (m_getFileType == BackupType.None)
            {
                // If no part was received at all, the backup is rejected, even when nothing
                // requested was supported.
                result = false;
            }

            //Configurationが設定されているもののみ
            if ((m_totalTarget & BackupType.Configuration) == BackupType.Configuration)
            {
                //範囲フラグがConfigurationのみは一致をみる
                if ((EagleSupportServices & EagleServiceType.Configuration) == EagleServiceType.Configuration && (m_getFileType & BackupType.Configuration) != BackupType.Configuration)
                {
                    // A Configuration part that is supported but missing fails the check. When the
                    // service is unsupported, missing Configuration data is accepted.
                    result = false;
                }

                //LEAがインストールされていた場合
                if (m_targetIsLEA && m_LEAExist && (m_getFileType & BackupType.LEA) != BackupType.LEA)
                {
                    // LEA data is required only when an LEA export was queued, LEA is installed on
                    // the device, and the export did not report NoExecuted, since NoExecuted
                    // clears m_targetIsLEA.
                    result = false;
                }
            }

            //Preferenceが設定されているもののみ
            if ((m_totalTarget & BackupType.Preference) == BackupType.Preference)
            {
                //Preferenceで指定されているのに範囲フラグがPreferenceで無ければFalse
                if ((EagleSupportServices & EagleServiceType.UserPreferences) == EagleServiceType.UserPreferences && (m_getFileType & BackupType.Preference) != BackupType.Preference)
                {
                    // Preference data is likewise required only when the device supports
                    // UserPreferences.
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// バージョンリストから一番新しいバージョンを取得
        /// </summary>
        /// <param name="i_versionList">対象リスト</param>
        /// <returns>最新のバージョン</returns>
        private string getNewestVersion(List<string> i_versionList)
        {
            // Starting from an empty string, each entry that VersionCompare ranks above the
            // current pick replaces it. An empty list therefore yields an empty string, and equal
            // entries keep the earlier one.
            string result = string.Empty;
            VersionCompare compare = new VersionCompare();

            foreach (string version in i_versionList)
            {
                if (compare.Compare(result, version) < 0)
                {
                    result = version;
                }
            }

            return result;
        }
        #endregion
    }
}
