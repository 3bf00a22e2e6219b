/*
 * Shuts the worker process down once no requests are pending, through one lazily created shared
 * instance. SetTimer arms an idle timer only while TaskManager and NonTaskManager together report
 * zero tasks; when the timer fires, TimerCallback rechecks that count and runs ShutDown on a new
 * thread. ShutDown pre-disposes both managers, calls the callback stored by SetNotification with
 * null, and blocks on mShutdownEvent until Dispose(true) sets it or m_RequestWaitTime passes.
 * Dispose(true) goes through OnDispose, which shuts down both managers and the device target,
 * waits for them and then disposes them. SetNotification therefore has to run before ShutDown.
 */
using System;
using System.Configuration;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// ワーカープロセス停止クラス
    /// </summary>
    public sealed class Disposer : IDisposable
    {
        #region 型
        // <summary>デフォルトタイマー値</summary>
        private static readonly int TIMER_INTEVAL = 300000;
        // <summary>タイマー値キー</summary>
        private static readonly string KEY_SHUTDOWN_TIMER_INETRVAL = "ShutdownTimerInterval";
        // <summary>リクエストクローズ待ち時間のデフォルト値</summary>
        private static readonly int REQUEST_TIMEOUT = 3000000;

        #endregion

        #region フィールド
        // <summary>Disposerクラスのインスタンス</summary>
        private static volatile Disposer m_instance = null;
        // <summary>排他取得用オブジェクト</summary>
        private static object m_lock = new object();
        // <summary>クローズ処理コールバック</summary>
        private AsyncCallback m_acb;
        // <summary>破棄済みフラグ</summary>
        private bool mDisposed;
        // <summary>クローズ時タイムアウト待ちオブジェクト</summary>
        private ManualResetEvent mShutdownEvent;
        // <summary>クローズ処理タイマーID</summary>
        private int? m_TimerID = 0;
        // <summary>クローズ処理タイマー時間</summary>
        private int mTimerInterval = TIMER_INTEVAL;
        // <summary>リクエストのクローズ待ち時間</summary>
        private int m_RequestWaitTime = REQUEST_TIMEOUT;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Disposer()
        {
            // Configuration is read once here, and m_RequestWaitTime is replaced by
            // TaskManager.GetRequestTimeOut. Because Instance builds the object, any failure in
            // these reads surfaces from the Instance getter.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // シャットダウンタイマー値を設定ファイルから取得
                mTimerInterval = GetTimerInterval();

                // リクエストのクローズ待ち時間をコンフィグより読込む
                m_RequestWaitTime = TaskManager.GetRequestTimeOut();
            }
            catch (SrvcException)
            {
                // Service exceptions pass through unchanged; anything else is logged and wrapped
                // below in SrvcGeneralException tagged with this method's API code, the pattern
                // the other methods here repeat.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Disposer.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        #region パブリックメソッド
        /// <summary>
        /// シャットダウンコールバック指定
        /// </summary>
        /// <param name="i_acb">リクエストプロセッサ停止ハンドラ</param>
        public void SetNotification(AsyncCallback i_acb)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            // disposed確認
            if (mDisposed)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Already disposed.");
                // Thrown before the try block, so the catches below do not wrap it; it reaches the
                // caller as is.
                throw new SrvcObjectDisposedException(ModuleErrId.RequestProcessor, ApiCode.Disposer.SetNotification, "Already Disposed.");
            }

            // 引数確認
            if (i_acb == null)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_acb is null.");
                throw new SrvcInvalidParametertException(ModuleErrId.RequestProcessor, ApiCode.Disposer.SetNotification, "i_acb is null.");
            }

            try
            {
                // A later call replaces the stored callback; ShutDown invokes only the last one
                // stored.
                m_acb = i_acb;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Disposer.SetNotification, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Disposerの停止処理を呼び出す。(パブリック向け)
        /// </summary>
        public void ShutDown()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            try
            {
                // This parameterless form is the ThreadStart used by TimerCallback. It passes
                // false and catches everything, so no exception escapes onto that thread:
                // SrvcException returns quietly and other exceptions are only logged.
                ShutDown(false);
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Disposerの停止処理を呼び出す。(プラグイン向け)
        /// </summary>
        public void ShutDown(bool i_pluginStop)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            // disposed確認
            if (mDisposed || TaskManager.Instance.IsDispose() || NonTaskManager.Instance.IsDispose())
            {
                // The check also covers both managers, so if either has already been disposed,
                // shutdown is refused. The throw sits outside the try, so it goes to the caller.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Already disposed.");
                throw new SrvcObjectDisposedException(ModuleErrId.RequestProcessor, ApiCode.Disposer.ShutDown, "Already Disposed.");
            }

            // The managers are pre-disposed before the callback is invoked; if either PreDispose
            // throws, the callback is never called and no wait happens.
            try
            {
                // 事前Dispose処理
                TaskManager.Instance.PreDispose(i_pluginStop);

                // 事前Dispose処理
                NonTaskManager.Instance.PreDispose();

                // Assigning the new event to mShutdownEvent lets Dispose(true) on another thread
                // set it. The callback is invoked with null, and the thread then blocks in WaitOne
                // for m_RequestWaitTime milliseconds, continuing the same way whether the event
                // was set or the wait timed out. If SetNotification was never called, m_acb is
                // null, the invocation throws, and the general catch logs it without waiting.
                using (ManualResetEvent handle = mShutdownEvent = new ManualResetEvent(false))
                {
                    // リクエストQを止める為に0バイトでコールバック通知する
                    m_acb(null);

                    // リクエストのdisposeを待つ（タイムアウトした場合は処理を抜ける）
                    mShutdownEvent.WaitOne(m_RequestWaitTime, false);
                    // After Close and the end of the using block, mShutdownEvent still refers to
                    // the closed event rather than null.
                    mShutdownEvent.Close();
                }
            
                // スレッドをバックグラウンド化 ※ No_3953
                Thread.CurrentThread.IsBackground = true;
            }
            catch (SrvcException)
            {
                // Every exception inside the try ends here or in the general catch, so callers of
                // ShutDown(bool) only ever see the already-disposed exception thrown above.
                return;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// Timer起動
        /// </summary>
        internal void SetTimer()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // The timer is armed only when both managers together report zero tasks; while any
                // task is running, this call does nothing.
                if (!IsExectransaction())
                {
                    // m_TimerID starts as 0, not null, so HasValue is true and no timer is set
                    // until KillTimer has cleared it. After that, repeated calls keep at most one
                    // timer id.
                    if (!m_TimerID.HasValue)
                        m_TimerID = SrvcTimer.SetTimer(mTimerInterval, TimerCallback, null);  // クローズ処理タイマー
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Disposer.SetTimer, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Timer停止
        /// </summary>
        internal void KillTimer()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // On the first call the field still holds its initial 0, so SrvcTimer.KillTimer(0)
                // runs before the field becomes null.
                if (m_TimerID != null)
                {
                    SrvcTimer.KillTimer((int)m_TimerID);
                    // Clearing the field to null is what lets SetTimer arm a new timer.
                    m_TimerID = null;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Disposer.KillTimer, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }


        #endregion

        #region IDisposable メンバ

        /// <summary>
        /// Destructor.
        /// </summary>
        ~Disposer()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // From the finalizer, disposing is false, so Dispose(bool) skips OnDispose and the
                // event and only marks the object disposed.
                Dispose(false);
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// IDisposable Implentation.
        /// </summary>
        public void Dispose()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                Dispose(true);
                // After a managed dispose the finalizer has nothing left to do, so its run is
                // suppressed.
                System.GC.SuppressFinalize(this);
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// IDisposable Implemantation
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // Managed cleanup runs only on the first explicit Dispose; later calls see
                // mDisposed and go straight to setting the flag.
                if (disposing && !mDisposed)
                {
                    // OnDispose finishes before the event is set, so the thread blocked in
                    // ShutDown resumes only after the managers and targets have been disposed or
                    // their waits have timed out.
                    OnDispose();

                    // リリースビルドでは、mShutdownEventがnullになるパスあり
                    if (mShutdownEvent != null)
                    {
                        // QSIDefectNo.No9213用に追加 ※cancelソリューション
                        // 起動直後のタイミングでcancelが飛来した場合に当メソッドが2回呼ばれているようで、
                        // 1回目の呼び出しでmShutdownEventクラスを削除し、2回目の呼び出しでSetメソッドの際に
                        // クローズ状態であることを把握していないようで、「System.ObjectDisposedException:」が出る。
                        if (mShutdownEvent.SafeWaitHandle.IsClosed)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, "mShutdownEvent SafeWaitHandle is Closed");
                        }
                        else
                        {
                            mShutdownEvent.Set();
                        }
                    }
                }

                // Set in both paths, and also after OnDispose has failed, since OnDispose catches
                // its own errors; SetNotification and ShutDown then refuse further work.
                mDisposed = true;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region インスタンス管理

        // <summary>Disposerクラスのインスタンスを返す</summary>
        // <returns>Disposerクラスのインスタンス</returns>
        public static Disposer Instance
        {
            get
            {
                // Double-checked locking: the unlocked test on the volatile field skips the lock
                // once the instance exists, and the test inside the lock keeps two racing threads
                // from both constructing one.
                if (m_instance == null)
                {
                    object lockObj = m_lock;
                    bool lockTaken = false;
                    try
                    {
                        // The ref lockTaken overload lets the finally block release the monitor
                        // only if it was actually acquired.
                        System.Threading.Monitor.Enter(lockObj, ref lockTaken);

                        if (m_instance == null)
                        {
                            // If the constructor throws, m_instance stays null and the next access
                            // tries again.
                            m_instance = new Disposer();
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            System.Threading.Monitor.Exit(lockObj);
                        }
                    }
                }

                return m_instance;
            }
        }
        #endregion

        #region Private

        // <summary>トランザクションの有無確認</summary>
        // return 有無
        private bool IsExectransaction()
        {
            // Starts as true; only a successful count of zero across both managers turns it false.
            // For example, 0 tasks plus 2 non-task requests gives 2, and the result stays true.
            bool res = true;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // トランザクションの有無確認
                int iTaskCount = TaskManager.Instance.GetTaskCount();
                int iNonTaskCount = NonTaskManager.Instance.GetTaskCount();
                if (iTaskCount + iNonTaskCount == 0)
                {
                    res = false;
                }
                else
                {
                    res = true;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Disposer.IsExectransaction, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }

            return res;
        }


        /// <summary>
        /// シャットダウンタイマーコールバック
        /// </summary>
        /// <param name="obj">コールバックへ渡されたパラメータ</param>
        private void TimerCallback(object obj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // Killing the timer first clears m_TimerID, so a later SetTimer can arm a fresh
                // timer whatever happens below.
                KillTimer();

                // Rechecked because requests may have started since SetTimer armed the timer. If
                // any are running, the process stays up and no timer is re-armed here.
                if (!IsExectransaction())
                {
                    // ShutDown can block for up to m_RequestWaitTime, so it gets its own thread
                    // instead of holding up the timer callback.
                    System.Threading.Thread shutDownThread = new System.Threading.Thread(
                            new System.Threading.ThreadStart(ShutDown));
                    shutDownThread.Start();
                }
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        // <summary>クローズOnDispose処理実行</summary>
        private void OnDispose()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // Close/Abort処理
                DeviceTarget device = new DeviceTarget();
                // The file target receives no Shutdown call; it is only disposed at the end.
                FileAccessTarget file = new FileAccessTarget();

                // Each manager gets its own event to wait on. The waits below end when that event
                // is set or after m_RequestWaitTime, so the total wait can reach twice that time.
                using (ManualResetEvent taskManager = new ManualResetEvent(false))
                {
                    using (ManualResetEvent nonTaskManager = new ManualResetEvent(false))
                    {
                        // Each shutdown call sits in its own empty catch, so a failure in one
                        // still lets the others run and the waits follow.
                        try
                        {
                            TaskManager.Instance.ShutDown(taskManager);
                        }
                        catch {}

                        try
                        {
                            NonTaskManager.Instance.Shutdown(nonTaskManager);
                        }
                        catch {}

                        try
                        {
                            device.Shutdown();
                        }
                        catch {}

                        // リクエストのdisposeを待つ（タイムアウトした場合は処理を抜ける）
                        taskManager.WaitOne(m_RequestWaitTime, false);

                        // リクエストのdisposeを待つ
                        nonTaskManager.WaitOne(m_RequestWaitTime, false);
                        nonTaskManager.Close();
                    }
                    taskManager.Close();
                }

                // These run in sequence without individual catches, so an exception from one skips
                // the remaining disposals and goes to the handlers below.
                TaskManager.Instance.Dispose();
                NonTaskManager.Instance.Dispose();
                device.Dispose();
                file.Dispose();
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 設定ファイルからシャットダウンタイマー値を取得
        /// </summary>
        /// <returns>シャットダウンタイマー値</returns>
        private int GetTimerInterval()
        {
            // 結果格納用変数(デフォルト値設定)
            int resTimerInterval = 0;

            // AppSettingsReader.GetValue throws when the key is absent or its value cannot be
            // converted to int; the general catch then logs a warning and falls back to
            // TIMER_INTEVAL.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

                // 設定ファイルアクセス機能取得
                AppSettingsReader appSettings = new AppSettingsReader();

                // 置き換え後のシャットダウンタイマー値を取得
                resTimerInterval = (int)appSettings.GetValue(KEY_SHUTDOWN_TIMER_INETRVAL, resTimerInterval.GetType());
        
                // 設定なしの場合デフォルト値を再設定
                if (resTimerInterval == 0)
                {
                    // A configured 0 is treated as unset and replaced by the default; a negative
                    // value is not checked and is returned as read.
                    resTimerInterval = TIMER_INTEVAL;
                }
            }
            catch (SrvcException)
            {
                resTimerInterval = TIMER_INTEVAL;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(ex));

                // 例外が発生した場合デフォルト値を再設定
                resTimerInterval = TIMER_INTEVAL;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
            // For example, a setting of 60000 is returned unchanged, while an absent or zero
            // setting returns 300000.
            return resTimerInterval;
        }
        #endregion
    }
}
