/*
 * Builds and runs a device authentication command that works through a single SmsAuthenticate
 * sub-command. The base constructor runs first. This constructor then rejects a target whose
 * DeviceAuth is null and calls CreateSubCommand. CreateSubCommand reads the login id, obtains the
 * DSLWebService proxy, prepares the XML and registers the sub-command at order 0. Execute later
 * receives that sub-command, forces SSL off on both objects, runs it and marks it Finished. In
 * every method, SrvcException errors pass through unchanged, while any other exception is logged
 * and wrapped in a SrvcGeneralException that carries the method's ApiCode and keeps the original
 * as the inner exception.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using dslmlE = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using System.Threading;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate
{
    /// <summary>
    /// コマンド実行クラス(DeviceAuthenticate)
    /// </summary>
    internal class CommandDeviceAuthSms : CommandBase
    {
        #region [constructor]

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">デバイスデータ</param>
        public CommandDeviceAuthSms(DeviceTargetData i_deviceTarget, System.AsyncCallback i_callback, object i_reserve)
            : this(i_deviceTarget, CommandBase.ProxyKind.DIS, i_callback, i_reserve)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">デバイスデータ</param>
        /// <param name="i_proxyKind"></param>
        /// <param name="i_callback">コールバックイベント</param>
        /// <param name="i_reserve">予約</param>
        public CommandDeviceAuthSms(DeviceTargetData i_deviceTarget, CommandBase.ProxyKind i_proxyKind, System.AsyncCallback i_callback, object i_reserve)
            : base(i_deviceTarget, i_proxyKind, false, i_callback, i_reserve)
        {
            // The base constructor has already run with the given proxy kind and a false flag, so
            // the checks below can rely on state that the base set up.
            try
            {
                // トレースの開始
                SrvcTrace.TraceStart(typeof(CommandDeviceAuthSms), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // 認証情報のNULLチェック
                if (i_deviceTarget.DeviceAuth == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "DeviceAuth is null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    // A missing DeviceAuth stops construction before any sub-command is created,
                    // so the command never exists without an SMS sub-command.
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, "DeviceAuth is null.", null);
                }

                // サブコマンドの作成
                CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException)
            {
                // SrvcException errors raised by the check or by CreateSubCommand are rethrown as
                // they are, so they keep their own error code instead of being wrapped a second
                // time.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Any other failure is logged with the thread id and converted into a
                // SrvcGeneralException tagged with the constructor's ApiCode, and the original
                // exception stays attached as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthSms.Constract, ex.Message, ex);
            }
            finally
            {
                // The exit trace runs on success and on throw alike, so each entry trace has a
                // matching exit line.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
        #endregion

        #region [protected method]

        /// <summary>
        /// 装置の認証コマンドを実行する
        /// </summary>
        /// <param name="i_subCommand">認証サブコマンド(DISのみ)</param>
        /// <returns>実行結果</returns>
        protected override bool Execute(SubCommandBase i_subCommand)
        {
            // The result stays false unless the SMS sub-command actually runs, and the failure
            // paths below throw rather than return it.
            bool result = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // サブコマンドオブジェクトのチェックと作成
                if (i_subCommand == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Authenticate SubCommand Data is null[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthSms.Execute, "Authenticate SubCommand Data is null");
                }

                // SmsAuthenticate is the only accepted sub-command type; any other type is logged
                // and raised as "Get SubCommand Error".
                if (i_subCommand is SmsAuthenticate)
                {
                    SmsAuthenticate subCmd = (SmsAuthenticate)i_subCommand;
                    // SSL is turned off on this command and the same value is copied into the
                    // sub-command, so both use a plain connection.
                    Ssl = CommandBase.SSL_OFF_DEVICE;
                    subCmd.Ssl = Ssl;
                    // The boolean comes straight from the sub-command; a false result is returned
                    // to the caller and is not turned into an exception.
                    result = subCmd.Execute();
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Get SubCommand Error[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthSms.Execute, "Get SubCommand Error");
                }

                // Finished is set whether the sub-command returned true or false, and it is
                // skipped only when an exception leaves the try block.
                i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthSms.Execute, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return result;
        }
        #endregion

        #region [private method]

        /// <summary>
        /// サブコマンドの作成
        /// </summary>
        /// <param name="i_listCommandData">サブコマンド用対象データの一覧</param>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            try
            {
                // The order of steps matters: the login id, then the proxy, then the XML, and only
                // then is the sub-command built.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

                // 1.ログインの情報を取得
                string id = authInfoCheck();

                // proxyの取得
                dslmlE.DSLWebService proxyDislm = getWebServiceProxy() as dslmlE.DSLWebService;
                // The "as" cast gives null both when no proxy exists and when the proxy is not a
                // DSLWebService, and either case ends construction here.
                if (proxyDislm == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Proxy is null[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthSms.CreateSubCommand, "Proxy is null");
                }

                // XMLの作成
                getDslmlxmlBase();

                // サブコマンド[SmsAuthenticate]
                SmsAuthenticate cmdSms = new SmsAuthenticate(0, id, proxyDislm);
                // A single sub-command is registered at order 0 with the login id and the proxy;
                // this is the object that Execute later receives.
                AddSubCommand(cmdSms);

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthSms.CreateSubCommand, ex.Message, ex);
            }
            finally
            {
                // Exit trace, written even when sub-command creation fails.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        #endregion
    }
}
