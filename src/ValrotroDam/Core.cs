/*
 * Runs the worker process. Main installs a crash logger, calls start(), blocks on a
 * ManualResetEvent until endCallback signals it, and then calls end(). start() takes a named mutex
 * so that only one instance runs, registers the Stub type for remoting from the application
 * settings, clears the temp folder and hands endCallback to a Stub. end() disposes a Stub, clears
 * the temp folder again, unregisters remoting and closes the mutex, using state that start() left
 * in the static fields. Errors other than SrvcException are logged and wrapped in
 * SrvcGeneralException carrying an ApiCode value.
 */
using System;
using System.Configuration;
using System.IO;

using Selnevel.ManagementConsole.Plugin.Common.Remoting;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CmcpDam
{
    #region Constants

    /// <summary>
    /// Holds configuration key names; the private constructor keeps it from being instantiated.
    /// </summary>
    internal class Constants
    {
        #region Constructor

        private Constants() { }

        #endregion

        /// <summary>
        /// RemotingType
        /// </summary>
        public static readonly string PROXY_REMOTING_TYPE = "ProxyRemotingType";
    }

    #endregion

    /// <summary>
    /// The core class.
    /// </summary>
    public sealed class Core
    {
        #region Constructor

        private Core() { }

        #endregion

        #region Public Methods

        [STAThread]
        static void Main(string[] args)
        {
            // A SrvcException that escapes start() is dropped here without a log entry, while any
            // other exception is written at Error level; the trace-out line in finally runs either
            // way.
            try
            {
                // 異常終了時の動作を設定
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(TopLevelErrorHandler);

                // Tracing is started before anything else, so the entry line and any later failure
                // can be written to the trace.
                SrvcTrace.TraceStart(typeof(Core), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

                // サービス開始
                start();

                // プロセス終了設定
                using (s_ev = new System.Threading.ManualResetEvent(false))
                {
                    // Blocks the main thread until endCallback calls Set on this event; only after
                    // that does execution reach end().
                    s_ev.WaitOne();

                    s_ev.Close();
                }

                // サービス終了
                end();
            }
            catch (SrvcException)
            {
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region Run

        /// <summary>
        /// Starts the service.
        /// </summary>
        static private void start()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

                // レジストリを登録
                string registUri = ConfigurationManager.AppSettings[WorkerProcessCommon.REGIST_URI];
                // When the REGIST_URI setting is missing, the mutex falls back to MUTEX_NAME, but
                // registUri stays null and is still passed to RegisterParam below.
                if (registUri != null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, registUri);
                    s_mutex = new System.Threading.Mutex(false, registUri);
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, WorkerProcessCommon.MUTEX_NAME);
                    s_mutex = new System.Threading.Mutex(false, WorkerProcessCommon.MUTEX_NAME);
                }

                // 多重起動防止
                if (!s_mutex.WaitOne(0, false))
                {
                    // 多重起動発生時

                    // 閉じる
                    s_mutex.Close();

                    // ※重要※
                    //プロセス終了
                    System.Environment.Exit(0);
                }

                // Reached only by the instance that got the mutex: WaitOne(0, false) returns at
                // once, and a process that fails to get it closes its handle and exits with code
                // 0. The mutex stays owned until end() closes it.
                s_remoteObj = new RemotingRegister();
                // Convert.ToUInt32 returns 0 for a missing setting and throws FormatException on
                // non-numeric text, which the catch below wraps; the number is cast to
                // RemotingRegistType without a range check.
                uint proxyRemotingType = Convert.ToUInt32( ConfigurationManager.AppSettings[Constants.PROXY_REMOTING_TYPE] );

                RegisterParam rp = new RegisterParam( registUri, typeof(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Stub) );
                rp.RegisterType = (RemotingRegistType)proxyRemotingType;
                s_remoteObj.RegisterService(rp, null );

                // ダウンロード・インストール失敗時に必要ファイルを削除する。ワーカープロセス異常終了時に備えて起動時にも
                // 実行しておく。（手動で一時フォルダにファイルを配置したりするためここで削除）
                deleteInTempFolderFiles();

                // 終了検知用のデリゲートを設定
                AsyncCallback callback = new AsyncCallback(endCallback);
                // endCallback only sets s_ev, so when the Stub invokes it, Main's wait ends and
                // end() runs.
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Stub stub = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Stub();
                stub.SetNotification(callback);
            }
            catch (SrvcException) { throw; }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // Wraps the failure with this method's code, ApiCode.Core.start, which is 0x4000 |
                // 0x0200 = 0x4200.
                throw new SrvcGeneralException(ModuleErrId.ValrotroDam, ApiCode.Core.start, e.Message, e);
            }
            finally{ 
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString()); 
            }
        }


        /// <summary>
        /// End the service.
        /// </summary>
        static private void end()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

                // A failure while disposing the Stub is only logged, so the temp-folder and
                // remoting cleanup that follow still run.
                try
                {
                    // ダウンロード等のスレッドがまだ動いていれば中止する。
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Stub stub = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Stub();
                    stub.Dispose();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                }

                // 一時フォルダのファイルを削除する。
                deleteInTempFolderFiles();

                // remoting 登録を削除
                string registUri = ConfigurationManager.AppSettings[WorkerProcessCommon.REGIST_URI];
                // Reads the same setting as start(). If deleteInTempFolderFiles above throws, this
                // unregister call and the Dispose are skipped.
                s_remoteObj.UnregisterService(registUri);

                s_remoteObj.Dispose();
                s_remoteObj = null;
            }
            catch (SrvcException) { return; }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
            }
            finally
            {
                // Runs whatever happened above, so the single-instance mutex handle is closed even
                // when cleanup fails.
                if (s_mutex != null)
                {
                    // ※念のため※
                    s_mutex.Close();
                    s_mutex = null;
                }
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// end callback
        /// </summary>
        static private void endCallback(IAsyncResult res)
        {
            // リセット
            try
            {
                // Releases Main's WaitOne. Set is skipped while s_ev is still null, and any
                // exception from Set is ignored.
                if (s_ev != null) { s_ev.Set(); }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// TopLevelエラーハンドル
        /// </summary>
        static private void TopLevelErrorHandler(object sender, UnhandledExceptionEventArgs args)
        {
            try
            {
                // A non-Exception object makes this cast throw; that and any logging failure are
                // swallowed. The handler only logs at Critical level and does not keep the process
                // from terminating.
                Exception ex = (Exception)args.ExceptionObject;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Critical, SrvcTrace.ErrorString(ex));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 一時フォルダのファイルを削除する。
        /// </summary>
        static private void deleteInTempFolderFiles()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

                // Directory.Delete with recursive set to true removes the folder itself along with
                // all its files and subfolders. A missing folder is skipped, and any failure is
                // wrapped with code 0x4000 | 0x0600 = 0x4600.
                string tempPath = Tool.GetTempFilePath();
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }
            }
            catch (SrvcException) { throw; }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.ValrotroDam, ApiCode.Core.DeleteInTempFolderFiles, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Created in start(), then disposed and set to null in end().
        /// </summary>
        private static RemotingRegister s_remoteObj = null;
        /// <summary>
        /// Held from start() for the life of the process and closed in the finally block of end().
        /// </summary>
        private static System.Threading.Mutex s_mutex = null;
        /// <summary>
        /// Created in Main after start() returns and signalled by endCallback.
        /// </summary>
        private static System.Threading.ManualResetEvent s_ev = null;

        #endregion
    }

    /// <summary>
    /// Class code OR-ed into each ApiCode value, above the per-method bits, for example 0x4000 |
    /// 0x0600 = 0x4600.
    /// </summary>
    internal class ClassId
    {
        private ClassId() { }
        /// <summary>
        /// クラスID：DAMクラス
        /// </summary>
        public static readonly uint Core = 0x4000;
    }
}
