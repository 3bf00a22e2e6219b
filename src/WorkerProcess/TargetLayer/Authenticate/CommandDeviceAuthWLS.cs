/*
 * Runs WLS device authentication as a fixed sequence of sub-commands: a first WLSAuthenticate with
 * the request flag set, then an account check against the device's Eagle or LEA web service, then
 * a second WLSAuthenticate with the flag cleared. The constructor checks the device authentication
 * data and builds that sequence. Execute runs one sub-command per call and keeps the security
 * token and service location learned by WLSAuthenticate in m_token and m_location, so the
 * sub-commands must run in the order they were added. CollectSubCommandResult then reduces their
 * results to one task log entry.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.IdentityModel.Tokens;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate
{
    /// <summary>
    /// WLS認証コマンド
    /// </summary>
    internal class CommandDeviceAuthWLS : CommandBase
    {
        //--------------------------------------------
        // 変数
        //--------------------------------------------

        /// <summary>
        /// セキュリティトークン
        /// </summary>
        private SecurityToken m_token = null;

        /// <summary>
        /// 接続先Location
        /// </summary>
        private string m_location = string.Empty;
        
        //--------------------------------------------
        // コンストラクタ
        //--------------------------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">実行情報</param>
        /// <param name="i_callback">コールバック関数</param>
        /// <param name="i_reserve">予約領域</param>
        public CommandDeviceAuthWLS(DeviceTargetData i_deviceTarget, AsyncCallback i_callback, Object i_reserve) : this(i_deviceTarget, ProxyKind.EAGLE, i_callback, i_reserve) { }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_deviceTarget">実行情報</param>
        /// <param name="i_proxyKind">WebServiceのKind EAGLE/LEA</param>
        /// <param name="i_callback">コールバック関数</param>
        /// <param name="i_reserve">予約領域</param>
        public CommandDeviceAuthWLS(DeviceTargetData i_deviceTarget, ProxyKind i_proxyKind, AsyncCallback i_callback, Object i_reserve) : base(i_deviceTarget, i_proxyKind, false, i_callback, i_reserve)
        {
            // Checks the device authentication data before any sub-command is built; any failure
            // here propagates out of the constructor, so no command object is created.
            try
            {
                // Tracing for this class is started against the worker process info file before
                // anything else is logged.
                SrvcTrace.TraceStart(typeof(CommandDeviceAuthWLS), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                
                //デバイス認証情報Null
                if (i_deviceTarget.DeviceAuth == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "DeviceAuth is null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                    // Missing authentication data is reported as an invalid-parameter error, and
                    // no sub-commands are built.
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthWLS.Constract, "DeviceAuth is null.", null);
                }

                // サブコマンド生成
                CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException)
            {
                // Errors already in the service exception family pass through unchanged so they
                // are not wrapped a second time below.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                // Any other exception is logged and wrapped in a general service error that keeps
                // the original as its inner exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthWLS.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }
        }

        //--------------------------------------------
        // override
        //-------------------------------------------- 

        /// <summary>
        /// サブコマンド結果集約処理
        /// </summary>
        protected override void CollectSubCommandResult()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceInString());

                // Starts from Success and can only be replaced inside the loop, so an empty
                // sub-command list is logged as Success.
                ApplicationResultType results = ApplicationResultType.Success;

                // Relies on list order: the requesting WLSAuthenticate comes before the account
                // check, so the check can only downgrade a result that authentication already set.
                foreach (SubCommandBase tmpSubCommand in SubCommandList)
                {
                    if (tmpSubCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "tmpSubCommand is null.");
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.WLSAuthenticate.CollectSubCommandResult, "tmpSubCommand is null.");
                    }

                    // 認証要求のWLSAuthenticateの実行結果
                    if (tmpSubCommand is WLSAuthenticate)
                    {
                        // Only an authentication with the request flag set decides the base
                        // result; the follow-up one with the flag cleared is ignored here. If
                        // several had the flag set, the last one in the list would win.
                        if ((tmpSubCommand as WLSAuthenticate).AuthReq)
                        {
                            results = tmpSubCommand.ExecTarget.Result;
                        }
                    }
                    // 対象機器がEAGLEの場合 VerifyWLSAccount_Eagleの実行結果
                    else if (tmpSubCommand is VerifyWLSAccount_Eagle)
                    {
                        // A failed account check turns a success into VerifyPassword but never
                        // overrides an earlier failure. Example: authentication Network with the
                        // check failed gives Network; authentication Success with the check failed
                        // gives VerifyPassword.
                        if (results == ApplicationResultType.Success && tmpSubCommand.ExecTarget.Result != ApplicationResultType.Success)
                        {
                            results = ApplicationResultType.VerifyPassword;
                        }
                    }
                    // 対象機器がLEAの場合 VerifyWLSAccount_LEAの実行結果
                    else if (tmpSubCommand is VerifyWLSAccount_LEA)
                    {
                        // Same rule as for the Eagle check, applied to the LEA check.
                        if (results == ApplicationResultType.Success && tmpSubCommand.ExecTarget.Result != ApplicationResultType.Success)
                        {
                            results = ApplicationResultType.VerifyPassword;
                        }
                    }
                }
                // Exactly one task log entry is added per call, carrying the combined result.
                DataAccess.Model.TaskLogTarget tmpTaskLogInfo = new DataAccess.Model.TaskLogTarget();
                tmpTaskLogInfo.Result = results;
                ExecTargetList.Add(tmpTaskLogInfo);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.WLSAuthenticate.CollectSubCommandResult, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// サブコマンドを実行
        /// </summary>
        /// <param name="i_subCommand">実行するサブコマンド</param>
        /// <returns>実行結果</returns>
        protected override Boolean Execute(SubCommandBase i_subCommand)
        {
            // Holds the sub-command's own return value; every path that does not set it throws
            // instead.
            Boolean rtnResult = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );

                //サブコマンドがnullの場合は例外
                if (i_subCommand == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "WLSAuthenticate SubCommand Data is null[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthWLS.Execute, "WLSAuthenticate SubCommand Data is null");
                }

                // WLSAuthenticate の場合
                if (i_subCommand is WLSAuthenticate)
                {
                    // After each authentication, GetSecurityInfo writes the token and location
                    // back into m_token and m_location, overwriting earlier values, and the SSL
                    // flag is derived from that location. The account checks below depend on these
                    // fields, which is why authentication must run first.
                    WLSAuthenticate dtuCmd = (WLSAuthenticate)i_subCommand;
                    //1回目認証以外は、引数でTokenとLocation情報を渡す
                    if (this.m_token != null)
                    {
                        // Reached only once a token has been stored, that is from the second
                        // authentication onward; it then reuses the token and location gathered by
                        // the first.
                        dtuCmd.Token = this.m_token;
                        dtuCmd.Location = this.m_location;
                    }
                    //EAGLE実行
                    rtnResult = dtuCmd.Execute();
                    //情報を取得
                    dtuCmd.GetSecurityInfo(ref m_location, out m_token);
                    //SSL通信の確認
                    Ssl = checkSslConnect(m_location);
                }
                else if (i_subCommand is VerifyWLSAccount_Eagle)
                {
                    VerifyWLSAccount_Eagle cmd = (VerifyWLSAccount_Eagle)i_subCommand;
                    // The Eagle check runs with the token from the preceding authentication; if
                    // none was obtained, the token stays null and the check keeps its default
                    // VerifyPassword result.
                    cmd.Token = this.m_token;
                    // A fresh proxy is built for the location learned during authentication and
                    // replaces the one given at construction; the using block disposes it as soon
                    // as the check returns.
                    using (EagleWebService proxy = cmd.Proxy = (EagleWebService)getWebServiceProxy(ProxyKind.EAGLE, this.m_location))
                    {
                        rtnResult = cmd.Execute();
                    }
                }
                else if (i_subCommand is VerifyWLSAccount_LEA)
                {
                    VerifyWLSAccount_LEA cmd = (VerifyWLSAccount_LEA)i_subCommand;
                    cmd.Token = this.m_token;
                    // Unlike the Eagle branch, the LEA proxy targets the sub-command's own LEA
                    // service location, which the LEA check rewrites when the device answers with
                    // a redirect.
                    using (LeaWebService proxy = cmd.LeaProxy = (LeaWebService)getWebServiceProxy(ProxyKind.LEA, cmd.ServiceLocation_Lea))
                    {
                        rtnResult = cmd.Execute();
                        // The LEA check's SSL flag is copied out while the proxy scope is still
                        // open.
                        LeaSsl = cmd.Ssl;
                    }
                }
                else
                {
                    // Any sub-command type other than the three built in CreateSubCommand is
                    // rejected as an error.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "Get SubCommand Error[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthWLS.Execute, "Get SubCommand Error");
                }

                // Only reached when the sub-command returned without throwing; it is marked
                // finished whatever its return value was.
                i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthWLS.Execute, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }

            return rtnResult;
        }

        //--------------------------------------------
        // 内部メソッド
        //--------------------------------------------

        /// <summary>
        /// サブコマンド生成
        /// </summary>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );


                // Order numbers follow creation order: 0 for the requesting authentication, 1 for
                // the account check and 2 for the follow-up authentication.
                int subCommandOrder = 0;

                // WLS応答解析コマンド送信
                WLSAuthenticate WLSAuthenticate = new WLSAuthenticate(subCommandOrder++, DeviceAuth, true, getUrlIPAddressString(DeviceIP), IsEagle);
                AddSubCommand(WLSAuthenticate);

                SubCommandBase VerifyWLSAccount = null;
                // The account check matches the device kind: Eagle devices get the Eagle check,
                // all others the LEA check. The proxy passed here is built without a location;
                // Execute replaces it for the Eagle check and builds the LEA proxy from the
                // sub-command's own location.
                if (IsEagle)
                {
                    // WLSアカウント照合
                    VerifyWLSAccount = new VerifyWLSAccount_Eagle(subCommandOrder++, (EagleWebService)getWebServiceProxy(ProxyKind.EAGLE));
                }
                else
                {
                    // WLSアカウント照合
                    VerifyWLSAccount = new VerifyWLSAccount_LEA(subCommandOrder++, (LeaWebService)getWebServiceProxy(ProxyKind.LEA));
                }

                if (VerifyWLSAccount != null)
                {
                    AddSubCommand(VerifyWLSAccount);
                }

                // DTU応答解析コマンド送信
                WLSAuthenticate WLSAuthenticate2 = new WLSAuthenticate(subCommandOrder++, DeviceAuth, false, getUrlIPAddressString(DeviceIP), IsEagle);
                // The follow-up authentication, with the request flag cleared, is added last so
                // that it runs after the check and receives the token and location gathered
                // earlier.
                AddSubCommand(WLSAuthenticate2);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                // Failures while building sub-commands surface as a general service error tagged
                // with this method's code.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeviceAuthWLS.CreateSubCommand, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRC, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }
        }
    }
}
