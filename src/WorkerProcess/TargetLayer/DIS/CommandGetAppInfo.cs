/*
 * Builds and runs the subcommands that read application information from one device. The
 * constructor fills the command's subcommand list: one GetApplicationInfo per entry of the
 * target's command list, all sharing a single web service base and numbered in order, then one
 * CheckAuthState on the LEAINFO proxy with the next number. Execute is handed one subcommand at a
 * time and chooses the work by its runtime type. GetApplicationInfo results are read from its
 * DslmlXML into three setters, and CheckAuthState's IsValid goes to setWlsState. Other exceptions
 * are logged and wrapped in SrvcGeneralException, while SrvcException passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS
{
    /// <summary>
    /// CommandGetAppInfo
    /// </summary>
    internal class CommandGetAppInfo : CommandBase
    {
        /// <summary>
        /// コマンド実行クラス作成(DISプロキシ)
        /// </summary>
        /// <param name="i_deviceTarget">ターゲットデータ</param>
        /// <param name="i_callback">非同期処理の完了通知を受信するためのコールバックメソッド</param>
        /// <param name="i_reserve">呼び出し元の情報を含んだオブジェクト</param>
        public CommandGetAppInfo(DeviceTargetData i_deviceTarget, AsyncCallback i_callback, object i_reserve)
            : this(i_deviceTarget, ProxyKind.DIS, i_callback, i_reserve)
        {
        }

        /// <summary>
        /// コマンド実行クラス作成。
        /// </summary>
        /// <param name="i_deviceTarget">ターゲットデータ</param>
        /// <param name="i_proxyKind"> 使用プロキシ区分</param>
        /// <param name="i_callback">非同期処理の完了通知を受信するためのコールバックメソッド</param>
        /// <param name="i_reserve">呼び出し元の情報を含んだオブジェクト</param>
        public CommandGetAppInfo(DeviceTargetData i_deviceTarget, ProxyKind i_proxyKind, AsyncCallback i_callback, object i_reserve)
            : base(i_deviceTarget, i_proxyKind, false, i_callback, i_reserve)
        {
            // Construction succeeds only if subcommand creation succeeds. A non-Srvc exception
            // from tracing or CreateSubCommand is logged and rethrown as SrvcGeneralException
            // carrying the constructor's API code.
            try
            {
                // Trace start comes before any other trace line here. Each trace line in this
                // class ends with the managed thread ID in brackets.
                SrvcTrace.TraceStart(this.GetType(), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp)); // トレース開始処理、dll(exeでも可)のバージョン出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // サブコマンドの作成
                CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException)
            {
                throw;  // Throwは停止しない。
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandGetAppInfo.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }


        #region protectedメソッド
        /// <summary>
        /// サブコマンドを実行
        /// </summary>
        /// <param name="i_subCommand">サブコマンド</param>
        /// <returns>コマンド全体が処理終了? true : もう１度実行が必要 / false : 終了</returns>
        protected override bool Execute(SubCommandBase i_subCommand)
        {
            // Only the GetApplicationInfo branch assigns retValue, so a CheckAuthState run always
            // returns false.
            bool retValue = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // A null subcommand is an error, not a no-op. It is thrown as
                // SrvcGeneralException, which reaches the caller through the SrvcException rethrow
                // below.
                if (null == i_subCommand)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, "GetApplicationInfo SubCommand Data is null" + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandGetAppInfo.Execute, "GetApplicationInfo SubCommand Data is null");
                }


                if (i_subCommand is SubCommand.GetApplicationInfo)
                {
                    SubCommand.GetApplicationInfo subCommand = (SubCommand.GetApplicationInfo)i_subCommand;

                    // The SSL setting is stored on this command and copied to the subcommand
                    // before its Execute. Whatever Ssl held before, the request runs with
                    // SSL_OFF_DEVICE.
                    Ssl = SSL_OFF_DEVICE;
                    subCommand.Ssl = Ssl;
                    retValue = subCommand.Execute();

                    //取得結果をオプション情報に登録
                    setInstAppInfo(subCommand.DslmlXML);
                    // All three setters read DslmlXML after Execute, and they run whatever
                    // retValue Execute returned.
                    setEagleState(subCommand.DslmlXML);
                    //Essential防止機能対応
                    setLeaState(subCommand.DslmlXML);
                }
                else if (i_subCommand is Authenticate.SubCommand.CheckAuthState)
                {
                    Authenticate.SubCommand.CheckAuthState subCommand = (Authenticate.SubCommand.CheckAuthState)i_subCommand;
                    // The return value of CheckAuthState.Execute is discarded. Only its IsValid
                    // flag is passed on.
                    subCommand.Execute();
                    setWlsState(subCommand.IsValid);
                }
                else
                {
                    // Any subcommand type other than the two handled above is rejected.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, "Get SubCommand Error" + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandGetAppInfo.Execute, "Get SubCommand Error");
                }

                // Finished is set only when a branch completes without throwing, so a subcommand
                // that failed is not marked here.
                i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (SrvcException)
            {
                throw;  // Throwは停止しない。
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // Unexpected exceptions are wrapped with zero module and API codes, unlike the
                // other wraps in this class.
                throw new SrvcGeneralException(0, 0, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            return retValue;
        }
        #endregion

        #region privateメソッド
        /// <summary>
        /// サブコマンド作成
        /// </summary>
        /// <param name="i_listCommandData">対象デバイスリスト</param>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                int cnt = 0;

                // One web service base is fetched once and shared by every GetApplicationInfo
                // subcommand created below.
                WebServiceBase dslmlxmlBase = this.getDslmlxmlBase();

                // Order numbers come from cnt. With three entries the app info subcommands get 0,
                // 1 and 2 and CheckAuthState gets 3. An empty list yields only CheckAuthState with
                // 0.
                foreach (DeviceCommandDataBase commandData in i_listCommandData)
                {
                    // A single null entry aborts creation of the whole list with
                    // SrvcBadValueException.
                    if (null == commandData)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, "commandData is null." + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, "commandData is null.", null);
                    }

                    // Each entry only adds one subcommand and one order number. The entry's own
                    // contents are not passed, and every subcommand targets this.DeviceIP.
                    SubCommand.GetApplicationInfo subCommand =
                                new SubCommand.GetApplicationInfo(cnt++, this.getUrlIPAddressString(this.DeviceIP), dslmlxmlBase);
                    this.AddSubCommand(subCommand);
                }

                // CheckAuthState is always added last. If the LEAINFO proxy is not a
                // LeaInfoWebService, the cast throws InvalidCastException, and the general catch
                // wraps it with the CreateSubCommand API code.
                Authenticate.SubCommand.CheckAuthState check =
                        new Authenticate.SubCommand.CheckAuthState(cnt++, this.getUrlIPAddressString(this.DeviceIP),
                                this.DeviceID, (WorkerProcess.Stub.LEA_WRL.LeaInfoWebService)this.getWebServiceProxy(ProxyKind.LEAINFO));
                this.AddSubCommand(check);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_STOP, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandGetAppInfo.CreateSubCommand, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS_STEP, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion
    }
}
