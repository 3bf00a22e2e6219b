/*
 * Installs applications, native licences and application/licence packages on one device. Each
 * requested item becomes one or two install subcommands, and an application-information query and
 * an authentication-state check follow them. The constructor checks the device's authentication
 * data and builds that list in CreateSubCommand. GetNextSubCommand returns the first unfinished
 * entry, applying the AUTO download-mode skip rules through mTlsSupport. Execute runs one entry
 * and marks it Finished, and CollectSubCommandResult afterwards gathers the execution targets into
 * ExecTargetList. Execute also passes Ssl and Proxy from one install subcommand to the next
 * through the base-class properties.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS
{
    /// <summary>
    /// アプリケーションインストールコマンドクラス
    /// </summary>
    class CommandInstallApp : CommandBase
    {
        /// <summary>
        /// Set from the settings in CreateSubCommand, so during construction. GetNextSubCommand and
        /// CollectSubCommandResult compare it with AUTO, so the mode stays fixed for the life of
        /// this command.
        /// </summary>
        private Common.Definition.DownloadUrlType mDownloadUrl;

        /// <summary>
        /// アプリケーションインストールコマンドクラス(コンストラクタ)
        /// </summary>
        /// <param name="i_deviceTarget">デバイスターゲット情報</param>
        /// <param name="i_callback">コールバック情報</param>
        /// <param name="i_reserve">予約情報</param>
        public CommandInstallApp(
            DeviceTargetData i_deviceTarget,
            AsyncCallback i_callback,
            Object i_reserve
            ) : this(i_deviceTarget, ProxyKind.DIS, i_callback, i_reserve)
        {
        }

        /// <summary>
        /// TLS使用可か
        /// </summary>
        private bool mTlsSupport = true;
        /// <summary>
        /// (コンストラクタ)
        /// </summary>
        /// <param name="i_deviceTarget">デバイスターゲットデータ</param>
        /// <param name="i_proxyKind">プロキシ種別</param>
        /// <param name="i_callback">コールバック関数</param>
        /// <param name="i_reserve">コールバック引数</param>
        public CommandInstallApp(
            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DeviceTargetData i_deviceTarget,
            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.CommandBase.ProxyKind i_proxyKind,
            System.AsyncCallback i_callback,
            object i_reserve
            ) : base(i_deviceTarget, i_proxyKind, true, i_callback, i_reserve)
        {
            // SrvcException instances leave unchanged. Any other exception is traced and wrapped
            // in a SrvcGeneralException with this class's Constract code. The finally block writes
            // the leave trace on every path; the other methods follow the same pattern.
            try
            {
                // Starts tracing for this type against the worker-process info XML file, ahead of
                // the first trace line below.
                SrvcTrace.TraceStart(typeof(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.CommandInstallApp), Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(Common.Definition.InfoXMLFilePath.InfoXmlFileType.Wp));

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);

                //認証情報null判定
                if (i_deviceTarget.DeviceAuth == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "DeviceAuth is null.[{0}]", Thread.CurrentThread.ManagedThreadId);
                    // Throwing here aborts construction before any subcommand is built. This error
                    // carries the CommandBase constructor code rather than this class's own code.
                    throw new SrvcInvalidParametertException(
                        Common.Definition.ModuleErrId.DeviceTarget,
                        ApiCode.CommandBase.Constract,
                        "DeviceAuth is null.",
                        null);
                }

                //サブコマンド作成
                CreateSubCommand(i_deviceTarget.CommandList);
            }
            catch (SrvcException)
            {
                //上位から流れてきたものは、そのまま流す
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc) + "[{0}]", Thread.CurrentThread.ManagedThreadId);
                throw new SrvcGeneralException(
                    Common.Definition.ModuleErrId.DeviceTarget,
                    ApiCode.CommandInstallApp.Constract,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);
            }
        }

        /// <summary>
        /// コマンド実行処理
        /// </summary>
        /// <param name="i_subCommand">サブコマンドデータ</param>
        /// <returns>結果</returns>
        protected override bool Execute(
            SubCommandBase i_subCommand)
        {
            // Stays false unless the dispatched subcommand's own Execute returns true. Every path
            // that does not reach the final return throws instead.
            bool rc = false;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);

                //引数NULLの場合はエラー
                if (i_subCommand == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "InstallApplication SubCommand Data is null[{0}]", Thread.CurrentThread.ManagedThreadId);
                    throw new SrvcGeneralException(
                        Common.Definition.ModuleErrId.DeviceTarget,
                        ApiCode.CommandInstallApp.Execute,
                        "InstallApplication SubCommand Data is null");

                }
                // The four install branches share one hand-off. Ssl and Proxy are pushed into the
                // subcommand only when the base already holds SSL_ON_DEVICE. After the run, both
                // values are always copied back, so whatever the subcommand leaves becomes the
                // starting state for the next subcommand.
                if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSApplication)
                {
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSApplication instAppTls =
                        (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSApplication)i_subCommand;
                    if (base.Ssl == SSL_ON_DEVICE)
                    { // SSL ON（TLSコマンド前提）、前コマンドの情報(SSL)を引き継ぎ後コマンドへ渡す
                        instAppTls.Ssl = base.Ssl;
                        instAppTls.Proxy = base.Proxy;
                    }
                    // rc is the subcommand's own result. A false result still falls through to the
                    // Finished status set after the branches, so GetNextSubCommand will not return
                    // this entry again.
                    rc = instAppTls.Execute();
                    base.Ssl = instAppTls.Ssl;
                    base.Proxy = instAppTls.Proxy;
                }
                //DISWEB_InstallApplication
                else if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallApplication)
                {
                    // This is the same hand-off as the TLS branch. In AUTO mode this plain variant
                    // runs only once TLS has been given up, so the Ssl and Proxy it may receive
                    // are those left by the last install subcommand that ran, such as a TLS
                    // partner that fell back.
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallApplication instApp = (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallApplication)i_subCommand;
                    if (base.Ssl == SSL_ON_DEVICE)
                    { // SSL ON（TLSコマンド前提）、前コマンドの情報(SSL)を引き継ぎ後コマンドへ渡す
                        instApp.Ssl = base.Ssl;
                        instApp.Proxy = base.Proxy;
                    }
                    rc = instApp.Execute();
                    base.Ssl = instApp.Ssl;
                    base.Proxy = instApp.Proxy;
                }
                //DISWEB_InstallNativeLicense
                else if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicense)
                {
                    // Native licences have no TLS counterpart, so this branch is reached in every
                    // download mode.
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicense instNtvLic = (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicense)i_subCommand;
                    if (base.Ssl == SSL_ON_DEVICE)
                    { // SSL ON（TLSコマンド前提）、前コマンドの情報(SSL)を引き継ぎ後コマンドへ渡す
                        instNtvLic.Ssl = base.Ssl;
                        instNtvLic.Proxy = base.Proxy;
                    }
                    rc = instNtvLic.Execute();
                    base.Ssl = instNtvLic.Ssl;
                    base.Proxy = instNtvLic.Proxy;
                }
                //DISWEB_InstallTLSNativeLicensePackage
                else if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSNativeLicensePackage)
                {
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSNativeLicensePackage instNtvLicP = (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSNativeLicensePackage)i_subCommand;
                    if (base.Ssl == SSL_ON_DEVICE)
                    { // SSL ON（TLSコマンド前提）、前コマンドの情報(SSL)を引き継ぎ後コマンドへ渡す
                        instNtvLicP.Ssl = base.Ssl;
                        instNtvLicP.Proxy = base.Proxy;
                    }
                    rc = instNtvLicP.Execute();
                    base.Ssl = instNtvLicP.Ssl;
                    base.Proxy = instNtvLicP.Proxy;
                }
                //DISWEB_InstallNativeLicensePackage
                else if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicensePackage)
                {
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicensePackage instNtvLicP = (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicensePackage)i_subCommand;
                    if (base.Ssl == SSL_ON_DEVICE)
                    { // SSL ON（TLSコマンド前提）、前コマンドの情報(SSL)を引き継ぎ後コマンドへ渡す
                        instNtvLicP.Ssl = base.Ssl;
                        instNtvLicP.Proxy = base.Proxy;
                    }
                    rc = instNtvLicP.Execute();
                    base.Ssl = instNtvLicP.Ssl;
                    base.Proxy = instNtvLicP.Proxy;
                }
                //GetApplicationInfo
                else if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.GetApplicationInfo)
                {
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.GetApplicationInfo getAppInfo = (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.GetApplicationInfo)i_subCommand;
                    // When Ssl is not SSL_ON_DEVICE the query keeps the address it was created
                    // with from DeviceIP.
                    if (base.Ssl == SSL_ON_DEVICE)
                    {
                        getAppInfo.Ssl = base.Ssl;
                        // The current Proxy must be a WebClientProtocol, or the cast throws and
                        // the exception is wrapped below. For example, a Proxy URL on port 443
                        // sets the query's port to the string "443" and IpAddress to that URL's
                        // host.
                        Uri urlAddr = new Uri(((System.Web.Services.Protocols.WebClientProtocol)Proxy).Url);
                        getAppInfo.IpAddress = urlAddr.Host;
                        getAppInfo.WebService.port = urlAddr.Port.ToString();
                    }
                    rc = getAppInfo.Execute();
                    // Only Ssl is copied back here. Proxy is left as it was, unlike in the install
                    // branches.
                    base.Ssl = getAppInfo.Ssl;
                    // These four calls all read the DSLML result of the query. appStatusMatching
                    // hands it to the install subcommands, which sit earlier in the list and so
                    // have all been run or skipped by the time this query runs.
                    this.appStatusMatching(getAppInfo.DslmlXML);
                    this.setInstAppInfo(getAppInfo.DslmlXML);
                    this.setEagleState(getAppInfo.DslmlXML);
                    this.setLeaState(getAppInfo.DslmlXML);
                }
                // CheckAuthState 
                else if (i_subCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState)
                {
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState checkAuth
                        = (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState)i_subCommand;

                    // rc here is the check's own Execute result, and IsValid is passed on
                    // separately.
                    rc = checkAuth.Execute();

                    this.setWlsState(checkAuth.IsValid);
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Get SubCommand Error[{0}]", Thread.CurrentThread.ManagedThreadId);
                    // Rejects any subcommand type not handled above. CreateSubCommand only creates
                    // the handled types.
                    throw new SrvcGeneralException(
                        Common.Definition.ModuleErrId.DeviceTarget,
                        ApiCode.CommandInstallApp.Execute,
                        "Get SubCommand Error");
                }

                //ステータスをExecに変更	
                i_subCommand.Status = (uint)ItemBase.StatusKind.Finished; //ステータスをExecに変更	

            }
            catch (SrvcException)
            {
                //上位から流れてきたものは、そのまま流す
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc) + "[{0}]", Thread.CurrentThread.ManagedThreadId);

                // Wraps anything that is not a SrvcException, including a failed cast or URI parse
                // in the branches above.
                throw new SrvcGeneralException(
                    Common.Definition.ModuleErrId.DeviceTarget,
                    ApiCode.CommandInstallApp.Execute,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);
            }

            return rc;
        }

        /// <summary>
        /// 次のサブコマンド取得処理
        /// </summary>
        /// <returns>サブコマンドデータ</returns>
        protected override SubCommandBase GetNextSubCommand()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            SubCommandBase rc = null;

            // Each call rescans the list from the start. Entries at Finished are passed over,
            // apart from the TLS check in the else branch.
            try
            {
                // A null return means every subcommand is at Finished.
                foreach (SubCommandBase tmpSubCommand in SubCommandList)
                {
                    //サブコマンドNULLなら異常
                    if (tmpSubCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "tmpSubCommand is null.");
                        throw new SrvcBadValueException(
                            Common.Definition.ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.GetNextSubCommand,
                            "tmpSubCommand is null.");
                    }
                    // Only subcommands not yet at Finished can be returned. Finished ones still
                    // pass through the else branch, and that is where the TLS outcome is read.
                    if (tmpSubCommand.Status != (uint)ItemBase.StatusKind.Finished)
                    {
                        // DOWNLOADタイプがudtTLSFirstAttempt（２段階DL）の場合で、Downloadタイプ１をスキップ
                        if (mDownloadUrl.Equals(Common.Definition.DownloadUrlType.AUTO))
                        {
                            // In AUTO mode CreateSubCommand adds each item's TLS subcommand
                            // directly before its plain one. Within one scan, the finished TLS
                            // entry is therefore seen in the else branch before its plain partner
                            // reaches this test. While mTlsSupport is still true, that plain
                            // partner is closed without running.
                            if ((tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallApplication)
                                || (tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicensePackage))
                            {
                                // mTlsSupport starts true and is changed only by the else branch
                                // below, and only to false. Once false it never becomes true again
                                // for this command, so every later pair falls back to the plain
                                // variant.
                                if (mTlsSupport == true)
                                {
                                    // Setting Finished here also stops later scans from
                                    // reconsidering this plain subcommand.
                                    tmpSubCommand.Status = (uint)ItemBase.StatusKind.Finished;
                                    continue;
                                }
                            }
                        }
                        // Downloadタイプ２(－０参考)をスキップ
                        if (mDownloadUrl.Equals(Common.Definition.DownloadUrlType.AUTO))
                        {
                            // Once TLS has been given up, each remaining TLS variant is closed
                            // without running. Setting TryHTTPConnection on it lets
                            // CollectSubCommandResult leave its target out of the results.
                            if ((tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSApplication)
                                || (tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSNativeLicensePackage))
                            {
                                if (mTlsSupport == false)
                                {
                                    tmpSubCommand.Status = (uint)ItemBase.StatusKind.Finished;
                                    ((DISSubCommandBase)tmpSubCommand).TryHTTPConnection = true;
                                    continue;
                                }
                            }
                        }
                        // Returns the first entry that survives the skips. This is any install in
                        // HTTP or HTTPS mode, or an InstallNativeLicense, GetApplicationInfo or
                        // CheckAuthState, which no skip rule touches.
                        rc = tmpSubCommand;
                        break;
                    }
                    else
                    {
                        // Worked example in AUTO mode, list [TLS app 0, plain app 1,
                        // GetApplicationInfo 2, CheckAuthState 3]. The first scan returns 0. On
                        // the next scan, if 0 finished with TryHTTPConnection true, mTlsSupport is
                        // set false here and 1 is returned. If 0 finished with TryHTTPConnection
                        // false, 1 is marked Finished and 2 is returned.
                        if (mTlsSupport == true)
                        {
                            if ((tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSApplication)
                                || (tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSNativeLicensePackage))
                            {
                                // In HTTP and HTTPS modes the flag may still change here, but only
                                // the AUTO blocks above read mTlsSupport.
                                if (((DISSubCommandBase)tmpSubCommand).TryHTTPConnection == true)
                                {
                                    mTlsSupport = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                //上位から流れてきたものは、そのまま流す
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));

                // A failed cast to DISSubCommandBase in this loop ends up here as a
                // SrvcGeneralException.
                throw new SrvcGeneralException(
                    Common.Definition.ModuleErrId.DeviceTarget,
                    ApiCode.CommandBase.GetNextSubCommand,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }


            return rc;
        }

        /// <summary>
        /// サブコマンド結果抽出処理
        /// </summary>
        protected override void CollectSubCommandResult()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                // Adds execution targets to ExecTargetList in list order. A null entry aborts the
                // whole collection with an exception.
                foreach (SubCommandBase tmpSubCommand in SubCommandList)
                {
                    //サブコマンドNULLなら異常
                    if (tmpSubCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "tmpSubCommand is null.");
                        throw new SrvcBadValueException(
                            Common.Definition.ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.CollectSubCommandResult,
                            "tmpSubCommand is null.");
                    }
                    // The query and the check are never added to ExecTargetList, whatever their
                    // ExecTarget holds.
                    if ((tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.GetApplicationInfo)
                        || (tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState)
                        )
                    {
                        // 取得のみ
                    }
                    else if ((tmpSubCommand.ExecTarget == null) || (tmpSubCommand.ExecTarget.Result == ApplicationResultType.NoExecuted))
                    {
                        //実行対象が無ければ評価しない
                    }
                    else
                    {
                        // DOWNLOADタイプがudtTLSFirstAttempt（２段階DL）の場合で、Downloadタイプ１をスキップなら結果に記録しない
                        if (!mDownloadUrl.Equals(Common.Definition.DownloadUrlType.AUTO))
                        {
                            // In HTTP or HTTPS mode each application or package item has at most
                            // one variant, so every executed target is kept.
                            this.ExecTargetList.Add(tmpSubCommand.ExecTarget);
                        }
                        else
                        {
                            DISSubCommandBase tmpsub = (DISSubCommandBase)tmpSubCommand;
                            // A TLS variant with TryHTTPConnection true is dropped. This covers
                            // both one that fell back and one closed by GetNextSubCommand after
                            // TLS was given up, and the plain partner then reports the item. Every
                            // other entry goes on to the inner test.
                            if (!((tmpsub is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSApplication)
                                || (tmpsub is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSNativeLicensePackage))
                                || (tmpsub.TryHTTPConnection == false))
                            {
                                // A plain install with InstallApplication is also left out in two-stage
                                // mode. This includes the entries marked done without running
                                // while TLS was still in use.
                                if (!((tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallApplication)
                                    || (tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicensePackage))
                                    || (tmpSubCommand.ExecTarget.Result != ApplicationResultType.InstallApplication))
                                {
                                    // Reached by an entry that is not a plain InstallApplication
                                    // or InstallNativeLicensePackage, or by one of those whose
                                    // Result is not InstallApplication. An executed
                                    // InstallNativeLicense therefore always lands here, as does a
                                    // TLS variant that did not fall back.
                                    this.ExecTargetList.Add(tmpSubCommand.ExecTarget);
                                }
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                //上位から流れてきたものは、そのまま流す
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcGeneralException(
                    Common.Definition.ModuleErrId.DeviceTarget,
                    ApiCode.CommandBase.CollectSubCommandResult,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// サブコマンド生成
        /// </summary>
        /// <param name="i_listCommandData">デバイスコマンド情報</param>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);

                //IPアドレス、ポート整形
                string authInfo = this.authInfoCheck();
                // The as-cast turns a proxy of any other type into null, which is reported the
                // same way as a missing proxy.
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService disService = getWebServiceProxy() as Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService;
                if (disService == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Proxy is null[{0}]", Thread.CurrentThread.ManagedThreadId);
                    // Exceptionはdisサービス全般で動作正常でない可能性あり
                    throw new SrvcGeneralException(
                        Common.Definition.ModuleErrId.DeviceTarget,
                        ApiCode.CommandInstallApp.CreateSubCommand,
                        "Proxy is null");
                }

                // This DSLML service is used only by the GetApplicationInfo subcommand created
                // after the loop.
                WebServiceBase dslmlService = this.getDslmlxmlBase();

                // Read once here, so every later AUTO comparison in this class uses this one
                // value.
                this.mDownloadUrl = Common.DamSetting.GetDownLoadUrl();

                // A running number handed to each subcommand in creation order, the two trailing
                // ones included. For example, AUTO with one application and one native licence
                // gives TLS app 0, plain app 1, licence 2, GetApplicationInfo 3, CheckAuthState 4.
                int subCommandCount = 0;
                // A null list makes the foreach throw, and that exception is wrapped as a
                // SrvcGeneralException below. An empty list yields only the two trailing
                // subcommands, numbered 0 and 1.
                foreach (DeviceCommandDataBase tmpData in i_listCommandData)
                {
                    SendLicDeviceCommandData tmpApp = tmpData as SendLicDeviceCommandData;
                    // A null element and an element of another type both fail here, and that
                    // aborts construction.
                    if (tmpApp == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "commandData is null or invalidType.[{0}]", Thread.CurrentThread.ManagedThreadId);
                        throw new SrvcBadValueException(
                        Common.Definition.ModuleErrId.DeviceTarget,
                        ApiCode.CommandInstallApp.CreateSubCommand,
                        "commandData is null or invalidType.",
                        null);
                    }
                    // Each item gets at most one TLS and one plain subcommand. HTTPS mode creates
                    // only the TLS one, HTTP only the plain one, and AUTO both. A download type
                    // other than these three creates nothing for an application or package item.
                    SubCommandBase subCommandTls = null;
                    SubCommandBase subCommandComn = null;

                    if (!tmpApp.IsPackage)
                    {
                        //アプリケーション配布
                        if (tmpApp.IsNative == false)
                        {
                            // TLS is created first, so in AUTO mode it takes the lower number of
                            // the pair.
                            if (mDownloadUrl.Equals(Common.Definition.DownloadUrlType.HTTPS) || mDownloadUrl.Equals(Common.Definition.DownloadUrlType.AUTO))
                            {
                                subCommandTls = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSApplication(
                                    subCommandCount++,
                                    tmpApp.ApplicationID,
                                    tmpApp.LicenseID,
                                    tmpApp.StartOnInstall,
                                    authInfo,
                                    disService,
                                    this.DeviceID,
                                    this.SerialNo
                                    );
                            }
                            if (mDownloadUrl.Equals(Common.Definition.DownloadUrlType.HTTP) || mDownloadUrl.Equals(Common.Definition.DownloadUrlType.AUTO))
                            {
                                subCommandComn = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallApplication(
                                    subCommandCount++,
                                    tmpApp.ApplicationID,
                                    tmpApp.LicenseID,
                                    tmpApp.StartOnInstall,
                                    authInfo,
                                    disService,
                                    this.DeviceID,
                                    this.SerialNo
                                    );
                            }
                        }
                        //ライセンス情報配布
                        else
                        {
                            // Native licences ignore the download type: each such item gets
                            // exactly one InstallNativeLicense and no TLS variant, in every mode.
                            subCommandComn = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicense(
                                subCommandCount++,
                                tmpApp.ApplicationID,
                                tmpApp.LicenseID,
                                authInfo,
                                disService,
                                this.DeviceID
                                );
                        }
                    }
                    //アプリケーション、ライセンス情報統合配布
                    else
                    {
                        // Packages follow the same mode rules as applications, using the package
                        // classes and PackageName in place of ApplicationID.
                        if (mDownloadUrl.Equals(Common.Definition.DownloadUrlType.HTTPS) || mDownloadUrl.Equals(Common.Definition.DownloadUrlType.AUTO))
                        {
                            subCommandTls = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallTLSNativeLicensePackage(
                                subCommandCount++,
                                tmpApp.PackageName,
                                tmpApp.LicenseID,
                                authInfo,
                                disService,
                                this.DeviceID
                                );
                        }
                        if (mDownloadUrl.Equals(Common.Definition.DownloadUrlType.HTTP) || mDownloadUrl.Equals(Common.Definition.DownloadUrlType.AUTO))
                        {
                            subCommandComn = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.InstallNativeLicensePackage(
                                subCommandCount++,
                                tmpApp.PackageName,
                                tmpApp.LicenseID,
                                authInfo,
                                disService,
                                this.DeviceID
                                );
                        }
                    }

                    //tls
                    if (subCommandTls != null)
                    {
                        // TLS is added before plain. GetNextSubCommand and CollectSubCommandResult
                        // rely on this order to judge the TLS outcome before the plain partner.
                        AddSubCommand(subCommandTls);
                    }
                    //url
                    if (subCommandComn != null)
                    {
                        AddSubCommand(subCommandComn);
                    }
                }

                //アプリケーション情報取得
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.GetApplicationInfo getAppInfo =
                    new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.GetApplicationInfo(
                    subCommandCount++,
                    base.getUrlIPAddressString(DeviceIP), dslmlService);

                // Added after all install subcommands, so it comes up only once every install
                // entry has been run or skipped. Its result then feeds appStatusMatching.
                this.AddSubCommand(getAppInfo);

                //DIS内部機器設定関数実行							
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState checkAuth
                    = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState(
                        subCommandCount++,
                        base.getUrlIPAddressString(DeviceIP),
                        DeviceID,
                        (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaInfoWebService)base.getWebServiceProxy(ProxyKind.LEAINFO));

                // Always the last subcommand in the list. The LEAINFO proxy is cast directly, so a
                // proxy of another type throws InvalidCastException, which is wrapped below.
                this.AddSubCommand(checkAuth);

            }
            catch (SrvcException)
            {
                //上位から流れてきたものは、そのまま流す
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc) + "[{0}]", Thread.CurrentThread.ManagedThreadId);
                throw new SrvcGeneralException(
                    Common.Definition.ModuleErrId.DeviceTarget,
                    ApiCode.CommandInstallApp.CreateSubCommand,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);
            }
        }

        /// <summary>
        /// 状態遷移(Exec)処理
        /// </summary>
        public override void ChangeStateExecute()
        {
            // Unlike the other methods, this one has no trace or try block, so exceptions from
            // TaskLog propagate as thrown.
            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog taskLog = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog();
            // Interrupting the command records the device as Terminate in the task log for the
            // licence-sending task.
            TaskLogDevice.Result = DeviceResultType.Terminate;//セットライセンス中断
            taskLog.SetResult(TaskLogId, TaskLogDevice, TaskType.UpdateLicense);
        }
        /// <summary>
        /// ステータスマッチング
        /// </summary>
        /// <param name="i_Dslmlxml">DSLMLコマンド結果(XML)</param>
        private void appStatusMatching(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.DeviceType i_Dslmlxml)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);

                // A null XML leaves every subcommand's status untouched and returns without error.
                if (i_Dslmlxml != null)
                {
                    foreach (SubCommandBase tmpSubCommand in SubCommandList)
                    {
                        // Unlike the other loops, this one skips null entries silently instead of
                        // raising an error. It excludes the query and the check, and casts every
                        // remaining entry to DISSubCommandBase so it can compare itself against
                        // the XML.
                        if ((tmpSubCommand != null) && !(tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand.GetApplicationInfo) && !(tmpSubCommand is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand.CheckAuthState))
                        {
                            ((DISSubCommandBase)tmpSubCommand).statusMatching(i_Dslmlxml);
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                //上位から流れてきたものは、そのまま流す
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc) + "[{0}]", Thread.CurrentThread.ManagedThreadId);

                // Carries this method's own ApiCode, so a failure here is told apart from one in
                // Execute, which called it.
                throw new SrvcGeneralException(
                    Common.Definition.ModuleErrId.DeviceTarget,
                    ApiCode.CommandInstallApp.appStatusMatching,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId);
            }
        }
    }
}
