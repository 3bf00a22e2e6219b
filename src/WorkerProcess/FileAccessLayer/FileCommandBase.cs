/*
 * Serves both as the asynchronous handle returned to callers and as the queued unit of work for
 * file export and import. The constructor validates the kind and the callback; Execute is a
 * virtual hook with an empty body here. FinishCommand, called once export or import work ends,
 * hands OnEndCommand to SrvcThread.ChangeContext with the manager's thread. OnEndCommand marks the
 * command complete under mCompleteLock, signals any wait handle, then calls the requester's
 * AsyncCallback followed by the internal FileCommandCallback. Sharing that lock with the lazily
 * created wait handle keeps the flag and the handle in agreement, so a waiter cannot miss the
 * signal.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using ApiFileCommandBase = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode.FileCommandBase;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer
{
	#region FileCommandBase class

	/// <summary>
	/// 結果を格納するクラス
	/// コマンドクラスの統括クラス
	/// </summary>
	internal class FileCommandBase : IAsyncResult, ICommand
	{
		#region Constract/Destract
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="i_kind">ファイル操作の種類</param>
		/// <param name="i_callback">処理完了後のコールバック関数</param>
		/// <param name="i_reserve">予約</param>
		/// <remarks>なし</remarks>
		public FileCommandBase (FileDataKind i_kind, AsyncCallback i_callback, object i_reserve) 
		{
			try {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

				// Rejects Others and any value cast above it, so a command that is built always
				// holds a concrete kind and never the Others default of mFileDataKind.
				if ((int)i_kind >= (int)FileDataKind.Others) {
					// パラメータ無し
					SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString());
					SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, "FileDataKind is Other.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
					throw new SrvcInvalidParametertException (ModuleErrId.FileTarget, ApiFileCommandBase.Constract, "FileDataKind is Other.");
				}

				// Required because OnEndCommand invokes the request callback with no null check.
				if (i_callback == null) {
					// パラメータ無し
					SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString());
					SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, "callback is null.");
					throw new SrvcInvalidParametertException (ModuleErrId.FileTarget, ApiFileCommandBase.Constract, "callback is null.");
				}

				this.mRequestCallback = i_callback;
				this.mFileDataKind = i_kind;
			}
			catch (SrvcException) {
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.DeviceTarget, ApiFileCommandBase.Constract, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}
		#endregion Constract/Destract

		#region command methods

		#region Definition of Status
		/// <summary>
		/// プロセスのステータス
		/// </summary>
		public enum CommandStatus: uint
		{
			/// <summary>実行前</summary>
			UnExecution = 0,
			/// <summary>実行中</summary>
			Executing,
			/// <summary>中止</summary>
			Terminate
		};
		#endregion Definition of Status

		/// <summary>
		/// 指定Commandを実行
		/// </summary>
		public virtual void Execute () {}

		/// <summary>
		/// ThreadPool的中の例外処理終了処理
		/// </summary>
		/// <param name="i_ex"></param>
		/// <remarks>なし</remarks>
		internal void ThreadPoolExceptionFinishCommand (SrvcThreadPoolException i_ex)
		{
			// Only records the failure: FAState becomes General so GetResult reports it; the
			// completion flag, wait handle and callbacks are not touched, and errors from the
			// logging itself are swallowed.
			SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

			try {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(i_ex));
				this.m_faState = FileAccessState.General;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Export、Import処理完了後、呼ぶFunction
		/// </summary>
		internal void FinishCommand ()
		{
			try {
				// Exceptions raised inside the callbacks are caught by OnEndCommand itself; only
				// failures in the hand-off are wrapped here.
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

				//----you need the context changing, because the return callback mthod work in other thread.
				SrvcThread.ChangeContext (FileManager.Instance.Thread, OnEndCommand, null);
			}
			catch (SrvcException) {
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.FileTarget, ApiFileCommandBase.FinishCommand, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// 終了処理のコンテキストを制御するメソッド
		/// </summary>
		/// <param name="i_obj">ContextのObject</param>
		/// <remarks>なし</remarks>
		private void OnEndCommand (object i_obj)
		{
			try {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());
				// Flag and signal are set under the same lock AsyncWaitHandle uses: a handle
				// created before this point is Set here, and one created afterwards starts
				// signalled, so no waiter is left blocked.
				lock (this.mCompleteLock) {
					this.m_IsCompleted = true;
					if (this.m_WaitHandle != null) {
						((System.Threading.ManualResetEvent)this.m_WaitHandle).Set ();
					}
				}
				// Requestの終了処理呼びだし
				this.mRequestCallback (this);
				// Terminateの終了処理呼びだし
				this.mFileCommandCallback (this);
			}
			catch (SrvcException) {
				// Exceptions from either callback stop here, SrvcException silently and others
				// logged, so none propagates further; a throwing request callback also means
				// FileCommandCallback is not called.
				return;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				return;
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}
		#endregion command methods

		#region IAsyncResult control methods
		/// <summary>State Object 取得</summary>
		public object AsyncState
		{
			get {
				return this.m_state;
			}
		}

		/// <summary>同期終了フラグ</summary>
		public bool CompletedSynchronously
		{
			get {
				// Returns false in every case.
				return false;
			}
		}

		/// <summary>WaitHandle Object 取得</summary>
		public System.Threading.WaitHandle AsyncWaitHandle
		{
			get{
				// The wait handle is created only when it is first asked for. It is signalled
				// once the command completes.
				lock (this.mCompleteLock) {
					if (this.m_WaitHandle == null) {
						// Created with the current completion flag as its initial state, so a
						// handle first requested after completion is already signalled.
						this.m_WaitHandle = new System.Threading.ManualResetEvent (this.m_IsCompleted);
					}
				}
				return m_WaitHandle;
			}
		}

		/// <summary>デリゲート終了状態取得</summary>
		public bool IsCompleted
		{
			get{
				// This flag is set when the command completes, before the callbacks run.
				return m_IsCompleted;
			}
		}
		#endregion IAsyncResult control methods

		#region Property
		/// <summary>コマンド終了後のコールバックのデリゲート型</summary>
		public delegate void FileCommandCB (FileCommandBase i_commandBase);
		/// <summary>Callback property access for internal use</summary>
		public FileCommandCB FileCommandCallback
		{
			// The second callback OnEndCommand calls, after the requester's AsyncCallback; this
			// class only stores it.
			set {
				mFileCommandCallback = value;
			}
		}
		/// <summary>
		/// Read by GetResult as FileAccessResult.State; starts as General and is also set to
		/// General by ThreadPoolExceptionFinishCommand.
		/// </summary>
		public FileAccessState FAState
		{
			get {
				return m_faState;
			}
			set {
				this.m_faState = value;
			}
		}
		public FileDataKind FileKind
		{

			get {
				return this.mFileDataKind;
			}
		}

		/// <summary>実行ステータスプロパティ</summary>
		public FileCommandBase.CommandStatus Status
		{
			// Starts as UnExecution; this class changes it only through this setter.
			get {
				return this.m_status;
			}
			set {
				this.m_status = value;
			}
		}

		/// <summary>優先度プロパティ</summary>
		public int Priority
		{
			get {
				return this.mPriority;
			}
		}

		/// <summary>セッション制限プロパティ</summary>
		public bool SessionLimit
		{
			get {
				return this.mSessionLimit;
			}
		}
		#endregion Property

		#region Field
		/// <summary>Result Object State</summary>
		private object m_state = null;
		/// <summary>Wait Handle</summary>
		private System.Threading.WaitHandle m_WaitHandle = null;
		/// <summary>Is Completed Flag</summary>
		private volatile bool m_IsCompleted = false;
		/// <summary>Completion lock</summary>
		private readonly object mCompleteLock = new object ();
		/// <summary>Request Delegate</summary>
		private System.AsyncCallback mRequestCallback = null;
		/// <summary>Command Delegate</summary>
		private FileCommandCB mFileCommandCallback = null;
		/// <summary>Query status</summary>
		private CommandStatus m_status = CommandStatus.UnExecution;
		/// <summary>Priority</summary>
		private int mPriority;
		/// <summary>Session limit</summary>
		private bool mSessionLimit;
		/// <summary>File data kind</summary>
		private FileDataKind mFileDataKind = FileDataKind.Others;
		/// <summary>状態</summary>
		private FileAccessState m_faState = FileAccessState.General;

		#endregion Field
	}
	#endregion FileCommandBase class
}
