/*
 * Runs a dedicated STA worker thread with its own Windows Forms message loop and lets other
 * threads hand work to it asynchronously. Create starts the thread, which builds the handle of an
 * internal Control and then runs Application.Run with this object as its context. Post,
 * AppendProc, RemoveProc, Destroy and ChangeContext all queue delegates onto that handle with
 * BeginInvoke, so MsgProc and the callbacks execute on the worker thread in queue order. MsgProc
 * treats three reserved IDs as register, unregister and stop, and passes every other ID to each
 * registered user procedure. A static list shared by all instances records constructed objects so
 * GetCurrentContext can find the one owning the calling thread. The expected order is construct,
 * Create, post messages, then Destroy, which waits for Shutdown to signal that the loop has ended.
 */
using System;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Thread
{
    /// <summary>
    /// 【MessageManagerスレッドクラス】
    /// MessageManagerのスレッドを提供するクラスです。
    /// </summary>
    /// <remarks>スレッドの作成、破棄、削除などのメッセージループ
    /// によるコンテキストスィッチ機能を提供するクラスです。
    /// </remarks>
    public class MMThread : ApplicationContext
    {
        #region デリゲート定義
        /// <summary>
        /// 【コンテキスト切り替え実行デリゲート】
		/// コンテキストの切り替えを行うためのコールバック関数のデリゲート
		/// です。
        /// </summary>
        /// <param name="i_cbfunc">コールバック関数です。</param>
        /// <param name="i_value">引数です。</param>
        /// <remarks>
        /// コンテキストの切り替えを行うためのコールバック関数を
        /// 定義するデリゲートです。
        /// 無名クラスを使用して関数を実装してください。
        /// 引数に渡すことにより、任意の値を渡すことも可能です。
        /// </remarks>
        private delegate void ChangeContextCb(MMThreadContextCb i_cbfunc,
											  object i_value);

        /// <summary>
        /// 【コンテキスト切り替え関数デリゲート】
        /// コンテキストの切り替えを行うためのコールバック関数のデリゲートです。
        /// </summary>
        /// <param name="i_value ">
        /// 引数です。
        /// 不要の場合は、使用しないでください。
        /// </param>
        /// <remarks>
        /// コンテキストの切り替えを行うためのコールバック関数を定義する
        /// デリゲートです。
        /// 無名クラスを使用して関数を実装してください。
		/// 引数に渡すことにより、任意の値を渡せます。
		/// i_th.BeginInvoke()が呼び出された上記のスレッド上で、
        /// i_cbfuncで渡された関数を実行します。
        /// </remarks>
        public delegate void MMThreadContextCb(object i_value);

        /// <summary>
		/// 【ユーザプロシージャデリゲート】
        /// ユーザプロシージャのためのコールバック関数を
        /// 定義するデリゲートです。
        /// </summary>
        /// <param name="i_id">固有のメッセージID。</param>
        /// <param name="i_value">任意の値を渡せます。</param>
        /// <remarks>
        /// ユーザプロシージャのためのコールバック関数を
        /// 定義するデリゲートです。
        /// </remarks>
        public delegate void MMThreadUserProc(uint i_id, object[] i_value);
        #endregion

        #region 定数定義
        /// <summary>スレッドの生成待ち時間です。</summary>
        private const int cnCreateWaitTime = 5000;		
		/// <summary>メッセージの待ち時間です。</summary>
		private const int cnReqWaitTime = 5000;		
        /// <summary>スレッドの破棄待ち時間です。</summary>
        private const int cnDestroyWaitTime = 30000;
        /// <summary>メッセージ固有ID。ユーザプロシージャ登録を意味します。</summary>
        private const uint cnSrvcIdD = 0xfffffffd;
        /// <summary>メッセージ固有ID。ユーザプロシージャ削除を意味します。</summary>
        private const uint cnSrvcIdE = 0xfffffffe;
        /// <summary>メッセージ固有ID。スレッド破棄を意味します。</summary>
        private const uint cnSrvcIdF = 0xffffffff;
        #endregion

        #region メンバ変数
        /// <summary>MMThreadで生成されたスレッドオブジェクトの参照です。</summary>
        private static ArrayList mMMThreadList;
        /// <summary>このオブジェクトが保有するスレッドの参照です。</summary>
        private System.Threading.Thread mTh;
        /// <summary>スレッド生成時の同期用オブジェクトです。</summary>
        private ManualResetEvent mevCreate;
        /// <summary>スレッド破棄時の同期用オブジェクトです。</summary>
        private ManualResetEvent mevDestroy;
		/// <summary>ユーザプロシージャを格納する連結リストです。</summary>
        private ArrayList mUserProcList;
        /// <summary>MMTheadクラスのスレッド名を格納する文字列です。</summary>
        private string mThName = "MM Thread";
        /// <summary>スレッドコンテキストを保持するコントロールです。</summary>
        private Control mControl;
        #endregion
 
        #region コンストラクタ/デストラクタ
        /// <summary>
        /// 【コンストラクタ】
        /// </summary>
        /// <remarks>
        /// 共有情報の初期化及び作成を行います。
        /// </remarks>
        public MMThread()
        {
            // The parameterless constructor prepares the shared list, an empty procedure list and
            // the control, but does not call Initialize, so such an instance is never added to the
            // shared list and GetCurrentContext will not return it.
            try
            {
                // 静的メンバを初期化します。
                if (mMMThreadList == null)
                {
                    // The shared list is created by whichever instance is constructed first;
                    // GetCurrentContext, Initialize and Shutdown all lock its SyncRoot, so it must
                    // exist before any of them runs.
                    mMMThreadList = new ArrayList();
                }
                // メンバ変数の初期化を行います。
                mUserProcList = new ArrayList();
                // The Control is only allocated here; its window handle is created later on the
                // worker thread in ThreadProc, and that is what makes BeginInvoke calls on it run
                // on the worker thread.
                mControl = new Control();
            }
            catch (Exception e)
            {
                // Any failure during allocation is reported as an out-of-memory condition,
                // whatever its actual cause.
                throw new SrvcOutOfMemoryException("The exception occurred in the constructor of MMThread.", e);
            }
        }
        /// <summary>
        /// 【コンストラクタ】
        /// メッセージマネージャ用スレッド作成するために使用します。
        /// </summary>
        /// <param name="i_name">スレッド名。</param>
        /// <param name="i_proc">ユーザプロシージャのためのコールバック関数です。</param>
        /// <remarks>
        /// iWEMCサービスの拡張モジュールをスレッド上で実領するために、
        /// MessageManagerクラスの要求に次いで呼び出されます。
        /// </remarks>
        public MMThread(string i_name, MMThreadUserProc i_proc)
        {
            // Both arguments are checked before any state is touched, so a rejected call leaves
            // the shared list unchanged.
            try
            {
                // 誤った引数が渡された場合
                if (i_proc == null)
                {
                    //SrvcInvalidParametertExceptionをスローする
                    throw new SrvcInvalidParametertException("MMThreadUserProc cannot specify NULL reference.");
                }
                if (i_name == null)
                {
                    //SrvcInvalidParametertExceptionをスローする
                    throw new SrvcInvalidParametertException("MMThread Name cannot specify NULL reference.");
                }

                // 静的メンバを初期化します。
                if (mMMThreadList == null)
                {
                    mMMThreadList = new ArrayList();
                }
                // メンバ変数の初期化を行います。
                mUserProcList = new ArrayList();
                // The procedure given here becomes the first list entry and so receives each
                // ordinary message before any procedure added later through AppendProc.
                mUserProcList.Add(i_proc);
                mControl = new Control();

                // 自オブジェクトを初期化
                Initialize();
            }
            catch (SrvcException e)
            {
                // Service exceptions such as the parameter errors above pass through unchanged;
                // only other exceptions are rewrapped in the next block.
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcOutOfMemoryException("The exception occurred in the constructor of MMThread with param.", e);
            }
        }
        #endregion

        #region スレッド上で実行されるメソッド
        /// <summary>
        /// 【スレッドプロシージャ】
        /// 処理の主要部分です。
        /// </summary>
        /// <remarks>共通メッセージループを実行します。</remarks>
        public void ThreadProc()
        {
            // CreateControl runs on the worker thread so the control's handle, and with it every
            // BeginInvoke targeting it, belongs to this thread; the creation event is set only
            // afterwards, so a Create that sees the signal returns with Post already usable.
            try
            {
                //コントロールを作成
                mControl.CreateControl();

                // スレッド生成して待つSTM関数の制御を戻します。
                mevCreate.Set();

                // スレッドの異常終了をハンドルします。
				Application.ThreadException += 
					new System.Threading.ThreadExceptionEventHandler(MMThread_ThreadException);
				// Windows Forms keeps the ThreadException handler per thread, which is why it is
				// attached here on the worker rather than in Create; the UnhandledException
				// subscription is domain-wide and is added again by each thread that starts.
				AppDomain.CurrentDomain.UnhandledException += 
					new UnhandledExceptionEventHandler(MMThread_UnhandledException);

                // メインスレッドのメッセージループが動いている場合には、
                // INVOKEを使う。
                // 動いていない場合には、スレッドを生成して、this.Runで
                // データを処理します。
                // Windowsフォームでは、this.Runを使用してフォームが生成される
                // ような場合は、プロセスが終了するまで、スレッドは終了しない。
                Application.Run(this);

                // Application.Run returns once OnDestroy calls ExitThread on this context; the
                // finally block then runs Shutdown, which signals the thread waiting in Destroy.
                return;
            }
            catch (Exception e)
            {
                // The wrapped exception is raised on the worker thread itself, after Shutdown has
                // already run in the finally block.
                throw new SrvcException("The exception occurred in the MMThread.ThreadProc()", e);
            }
            finally
            {
                // 終了処理を行う。
                Shutdown(); // Event of mevDestroy
            }
        }
        #endregion

        #region プロシージャ
        /// <summary>
        /// 【メッセージプロシージャ】
        /// メッセージ（用途）毎に既存の関数を呼び出すために使用します。
        /// </summary>
        /// <param name="i_id">メッセージID。</param>
        /// <param name="i_values">
        /// スレッドに送信したいデータです。不要な場合は、NULLを渡します。</param>
        /// <remarks>
        /// メッセージ（用途）毎に既存の関数を呼び出すために使用します。
        /// ChangeContextProcを呼び出す場合は使用しません。
        /// </remarks>
        public void MsgProc(uint i_id, object[] i_values)
        {
            // Messages are handled one at a time on the worker thread in the order they were
            // posted, so a registration posted before a user message is already in effect when
            // that message arrives.
            try
            {
                // 各IDでの振り分けを記述
                if (i_id == cnSrvcIdD)
                {
                    // MMThread にユーザ設定のイベントプロシージャを登録
                    OnAppendProc(i_values);
                }
                else if (i_id == cnSrvcIdE)
                {
                    // MMThread にユーザ設定のイベントプロシージャを削除
                    OnRemoveProc(i_values);
                }
                else if (i_id == cnSrvcIdF)
                {
                    // スレッドを停止する
                    OnDestroy();
                }
                else
                {
                    // 登録されているイベントプロシージャを実行する
                    OnUserProc(i_id, i_values);
                }
            }
            catch
            {
                // Every exception, including those thrown by user procedures, is discarded here so
                // one failing message does not end the loop; a procedure that throws also keeps
                // the procedures after it in the list from seeing that message.
                return;
            }
        }
        /// <summary>
        /// コンテキストの切替を行います。
        /// </summary>
        /// <param name="i_cbfunc">コールバック関数です。</param>
        /// <param name="i_value">オプションの値です。不要の場合はNULLを渡します。</param>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public void ChangeContextProc(MMThreadContextCb i_cbfunc,
                                      object i_value)
        {
            try
            {
                // A null callback is accepted and simply does nothing.
                if (i_cbfunc != null)
                {
                    i_cbfunc(i_value);
                }
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.ChangeContextProc()", e);
            }
        }
        #endregion

        #region インスタンスメソッド
        /// <summary>
        /// 自分のスレッドを保持しているMMThreadのインスタンスを取得するために使用します。
        /// </summary>
        /// <returns>MMThreadのインスタンスです。</returns>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public static MMThread GetCurrentContext()
        {
            // Returns null when no registered instance owns the calling thread, for example when
            // called from a thread that is not an MMThread worker or after Shutdown has removed
            // the instance.
            try
            {
                // The shared list must already exist, meaning at least one MMThread has been
                // constructed; Initialize and Shutdown lock the same SyncRoot, so this scan never
                // overlaps an add or remove.
                lock (mMMThreadList.SyncRoot)
                {
                    foreach (MMThread obj in ArrayList.Synchronized(mMMThreadList))
                    {
                        // Matching compares the worker thread object itself, so only code running
                        // inside that worker's callbacks finds its instance.
                        if (System.Threading.Thread.CurrentThread == obj.GetThread())
                        {
                            return obj;
                        }
                    }
                }
                return null;
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.GetCurrentContext()", e);
            }
        }
		
        /// <summary>
        /// 動的にコンテキストを切り替えます。
        /// </summary>
        /// <param name="i_th">コンテキストの切替を行うクラスの参照です。</param>
        /// <param name="i_cbfunc">コールバック関数です</param>
        /// <param name="i_userobj">オプション値です。不要の場合は、NULLを渡します。</param>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public static void ChangeContext(MMThread i_th,
                                         MMThreadContextCb i_cbfunc,
                                         object i_userobj)
        {
            try
            {
                // This array becomes the argument list of ChangeContextProc, so its order must
                // match that delegate's parameters: callback first, then the user value.
                object[] objs = {i_cbfunc, i_userobj};
                // BeginInvoke returns at once and the callback runs later on i_th's worker thread;
                // calling this before i_th.Create has built the control handle raises an exception
                // that is rewrapped below.
                i_th.mControl.BeginInvoke(new ChangeContextCb(i_th.ChangeContextProc), objs);
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.ChangeContext()", e);
            }
        }

        /// <summary>
        /// スレッドの生成を行います。
        /// </summary>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public void Create()
        {
            try
            {
                // イベントオブジェクトを生成
                mevCreate = new ManualResetEvent(false);
                // スレッドを生成
                mTh = new System.Threading.Thread(new ThreadStart(this.ThreadProc));
                // The apartment state is set before Start because it cannot be changed once the
                // thread runs, and Windows Forms controls expect a single-threaded apartment.
                mTh.SetApartmentState(ApartmentState.STA);
                mTh.Name = mThName;
                mTh.Start();
                // メッセージループが動いていることを保証する。
                mevCreate.WaitOne(cnCreateWaitTime, false);
                // Create continues either when ThreadProc sets the event or after 5000 ms,
                // whichever comes first, and then drops its reference to the event.
                mevCreate = null;
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.Create()", e);
            }
        }

        /// <summary>
        /// スレッドの破棄を行います。
        /// </summary>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public void Destroy()
        {
            // The destroy event is created before the stop message is posted because Shutdown sets
            // it on the worker thread and it must exist by the time the loop ends.
            try
            {
                // スレッド破棄イベントオブジェクトを生成
                mevDestroy = new ManualResetEvent(false);
                // 最初にスレッドの停止を行う
                Post(cnSrvcIdF, null);
                // スレッドが停止したことを保証する
                if (!mevDestroy.WaitOne(cnDestroyWaitTime, false))
                {
                    // If the loop has not ended within 30000 ms the thread is aborted and given up
                    // to 1000 ms to finish; the abort still lets ThreadProc's finally block run
                    // Shutdown.
                    mTh.Abort();
                    mTh.Join(1000);
                }
                mevDestroy = null;
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.Destroy()", e);
            }
        }

        /// <summary>
        /// ロジックを登録を行います。
        /// </summary>
        /// <param name="i_proc">ロジック</param>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public void AppendProc(MMThreadUserProc i_proc)
        {
            try
            {
                // The procedure travels as the only element of the message payload; OnAppendProc
                // reads it back from index 0 on the worker thread, so the procedure list is
                // changed only on that thread.
                object[] objs = { i_proc };
                // コールバック関数の登録している
                this.Post(cnSrvcIdD, objs);
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.AppendProc()", e);
            }
        }

        /// <summary>
        /// ロジックを削除を行います。
        /// </summary>
        /// <param name="i_proc">ロジック</param>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public void RemoveProc(MMThreadUserProc i_proc)
        {
            try
            {
                // Removal is likewise deferred to the worker thread, so messages queued before
                // this call still reach the procedure.
                object[] objs = { i_proc };
                // コールバック関数の削除を要求する
                this.Post(cnSrvcIdE, objs);
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.RemoveProc()", e);
            }
        }

        /// <summary>
        /// メッセージを送信を行います。
        /// </summary>
        /// <param name="i_id">ID</param>
        /// <param name="i_userobjs">付加情報</param>
        /// <remarks>すべての例外はSrvcGeneralExceptionへラップして投げます。</remarks>
        public void Post(uint i_id, object[] i_userobjs)
        {
            try
            {
                // BeginInvoke spreads this array over MsgProc's two parameters, id first and
                // payload second; a null payload arrives as a null second argument.
                object[] objs = { i_id, i_userobjs };
                // Post is asynchronous and returns before MsgProc runs; it needs the control
                // handle created in ThreadProc, so posting before Create has done so raises an
                // exception that is rewrapped below.
                mControl.BeginInvoke(new MMThreadUserProc(this.MsgProc), objs);
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.Post()", e);
            }
        }

        /// <summary>
        /// スレッドを取得します。
        /// </summary>
        /// <returns>スレッド</returns>
        /// <remarks>Exceptionを投げることはありません。</remarks>
        public System.Threading.Thread GetThread()
        {
            // Returns null before Create has run and after Shutdown.
            return mTh;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// このオブジェクトの初期化を行います。
        /// </summary>
        /// <remarks>
        /// MMThread自信をMMThreadList(MMThreadクラスの配列)のリストに追加します。
        /// </remarks>
        private void Initialize()
        {
            try
            {
                lock (mMMThreadList.SyncRoot)
                {
                    // Adding inside the SyncRoot lock makes this instance visible to
                    // GetCurrentContext as soon as construction completes.
                    ArrayList.Synchronized(mMMThreadList).Add(this);
                }
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.Initialize()", e);
            }
        }

        /// <summary>
        /// このオブジェクトの終了処理を行います。
        /// </summary>
        private void Shutdown()
        {
            // Runs on the worker thread from ThreadProc's finally block after the message loop has
            // ended, so no further message touches the procedure list it clears.
            try
            {
                // ユーザプロシージャを削除
                mUserProcList.Clear();
                mUserProcList = null;

                // 静的メンバを削除
                lock (mMMThreadList.SyncRoot)
                {
                    // Once removed from the shared list, this instance is no longer returned by
                    // GetCurrentContext.
                    ArrayList.Synchronized(mMMThreadList).Remove(this);
                }

                // スレッド破棄完了通知
                mevDestroy.Set();

                // MMThread が保持するスレッドオブジェクトを削除
                if (mTh != null)
                {
                    mTh = null;
                }
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.Shutdown()", e);
            }
        }

        /// <summary>
        /// ユーザプロシージャを実行します。
        /// </summary>
        /// <param name="i_id">固有のメッセージID</param>
        /// <param name="i_objs">任意の値を渡せます。</param>
        private void OnUserProc(uint i_id, object[] i_objs)
        {
            // Procedures run in registration order with the same id and payload; a procedure
            // appended twice is called twice per message.
            try
            {
				// 配列の要素数分繰り返し実行
                foreach (MMThreadUserProc proc in mUserProcList)
                {
                    proc(i_id, i_objs);
                }
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.OnUserProc()", e);
            }
        }

        /// <summary>
        /// ユーザプロシージャを配列へ追加します。
        /// </summary>
        /// <param name="i_objs">ユーザプロシージャ</param>
        private void OnAppendProc(object[] i_objs)
        {
            try
            {
                // The payload must be a non-null array whose first element is an MMThreadUserProc;
                // otherwise the index or cast fails and MsgProc discards the resulting exception.
                MMThreadUserProc proc = (MMThreadUserProc)i_objs[0];
                mUserProcList.Add(proc);
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.OnAppendProc()", e);
            }
        }

        /// <summary>
        /// ユーザプロシージャを削除します。
        /// </summary>
        /// <param name="i_objs">ユーザプロシージャ</param>
        private void OnRemoveProc(object[] i_objs)
        {
            try
            {
                // 配列からコールバックを取得して、削除する
                MMThreadUserProc proc = (MMThreadUserProc)i_objs[0];
                // ArrayList.Remove deletes only the first equal delegate and does nothing when
                // none matches; two delegates compare equal when they have the same target and
                // method.
                mUserProcList.Remove(proc);
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.OnRemoveProc()", e);
            }
        }

        /// <summary>
        /// 停止メッセージを受けたらスレッドを停止する
        /// </summary>
        private void OnDestroy()
        {
            try
            {
                // ExitThread ends the Application.Run loop started with this context, which lets
                // ThreadProc return and reach its finally block.
                ExitThread();
            }
            catch (SrvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SrvcGeneralException("The exception occurred in the MMThread.OnDestroy()", e);
            }
        }
        #endregion

        #region 例外捕捉
		/// <summary>
		/// The handler only writes the message to the console; the empty catch keeps a logging
		/// failure from raising a second exception inside the handler.
		/// </summary>
		private static void MMThread_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			try
			{
				Console.WriteLine("MMThread Failed.{0}", e.Exception.Message);
			}
			catch
			{
			
			}
		}

        private static void MMThread_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// The cast requires the unhandled object to be an Exception; if it is not, the
				// cast fails and the empty catch suppresses that failure.
				Console.WriteLine("MMThread Failed.{0}", ((Exception)e.ExceptionObject).Message);
			}
			catch
			{
			
			}
		}
		#endregion
	}
}
