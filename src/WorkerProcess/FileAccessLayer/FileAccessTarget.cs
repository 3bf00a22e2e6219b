/*
 * Gives callers an asynchronous front end for file export (backup) and import (restore). Each
 * Execute method checks that the shared FileManager singleton is not disposed, builds a
 * FileCommandExport or FileCommandImport, posts it to the manager's thread and returns the command
 * itself as the IAsyncResult. The caller later hands that same object to GetResult, which copies
 * the command's state and kind-specific outputs into a new FileAccessResult. Shutdown takes two
 * calls in order: Terminate posts a stop message to the manager's thread, then Dispose releases
 * the FileManager. The public methods rethrow SrvcException unchanged and wrap any other exception
 * in SrvcGeneralException, tracing entry and exit in a finally block.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using ApiFileAccessTarget = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode.FileAccessTarget;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer
{
	#region Filetarget class

	/// <summary>
	/// Filetargetクラス
	/// ファイルインタフェース
	/// </summary>
	public class FileAccessTarget
	{
		#region Field
		/// <summary>モジュール名</summary>
		private static readonly string MODULE_NAME = "FileAccessTarget";
		#endregion Field

		#region Constract/Destract
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileAccessTarget ()
		{
			try
			{
				// Tracing for this type is started with the worker-process info XML path before
				// the entry line is written.
				SrvcTrace.TraceStart(typeof(FileAccessTarget), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());
			}
			catch (SrvcException) {
				// Srvc exceptions already carry module and API codes, so they pass through as they
				// are; only foreign exceptions are logged and wrapped below.
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.DeviceTarget, ApiFileAccessTarget.Constract, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}
		#endregion Constract/Destract

		#region Extended Public Function
		/// <summary>
		/// バックアップ要求処理メソッド
		/// </summary>
		/// <param name="i_fileKind">ファイル種別</param>
		/// <param name="i_targetID">対象デバイス識別子</param>
		/// <param name="i_passcode">パスコード</param>
		/// <param name="callback">完了時呼ぶ処理</param>
		/// <param name="reserve">予約</param>
		/// <returns>コマンドインスタンス</returns>
		/// <remarks>バックアップ要求</remarks>
		public IAsyncResult ExecuteExportFileData(FileDataKind i_fileKind, long i_targetID, 
												  string i_passcode, AsyncCallback callback, 
												  object reserve)
		{
			SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

			// Stays null unless the command is both built and posted; any failure before that
			// throws, so the method never returns null.
			FileCommandBase ret = null;
			try {
				// Manager参照チェック
				if(FileManager.Instance.IsDisposed) {
					// No command is built or posted once the manager reports itself disposed.
					throw new SrvcObjectDisposedException (ModuleErrId.FileTarget, ApiFileAccessTarget.ExecuteExportFileData, MODULE_NAME);
				}

				// The command constructor checks the kind and the callback, so bad arguments throw
				// here, before anything is posted.
				FileCommandBase command = new FileCommandExport(i_fileKind, i_targetID, i_passcode, callback, reserve);

				// Threadにpostする
				object [] param = {command};
				// The command travels as the only element of an object array with message code 0;
				// from here the manager's thread owns its execution.
				FileManager.Instance.Thread.Post (0u, param);

				// The command doubles as the IAsyncResult: callers wait on it or get it back in
				// their callback, then pass it to GetResult.
				ret = command;
			}
			catch (SrvcException) {
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.FileTarget, ApiFileAccessTarget.ExecuteExportFileData, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
			return ret;
		}

		/// <summary>
		/// リストア要求処理メソッド
		/// </summary>
		/// <param name="i_fileKind">ファイル種別</param>
		/// <param name="i_filePath">リストア対象パス</param>
		/// <param name="i_name">対象装置名</param>
		/// <param name="i_check">削除チェック</param>
		/// <param name="i_passcode">パスコード</param>
		/// <param name="callback">完了時呼ぶ処理</param>
		/// <param name="reserve">予約</param>
		/// <returns>コマンドインスタンス</returns>
		/// <remarks>リストア要求</remarks>
		public IAsyncResult ExecuteImportFileData(FileDataKind i_fileKind, string i_filePath, 
												  string i_name, bool i_check, 
												  string i_passcode, AsyncCallback callback, 
												  object reserve)
		{
			SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

			FileCommandBase ret = null;
			try {
				// Manager参照チェック
				if(FileManager.Instance.IsDisposed) {
					throw new SrvcObjectDisposedException (ModuleErrId.FileTarget, ApiFileAccessTarget.ExecuteImportFileData, MODULE_NAME);
				}

				// Same flow as export; the file path, device name, deletion-check flag and
				// passcode are held by the import command rather than by this class.
				FileCommandBase command = new FileCommandImport(i_fileKind, i_filePath, i_name, 
																i_check, i_passcode, callback, reserve);

				// Threadにpostする
				object [] param = {command};
				FileManager.Instance.Thread.Post (0u, param);

				ret = command;
			}
			catch (SrvcException) {
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.FileTarget, ApiFileAccessTarget.ExecuteImportFileData, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
			return ret;
		}

		/// <summary>
		/// 結果取得メソッド
		/// </summary>
		/// <param name="i_asyncResult">該当処理の戻り結果</param>
		/// <returns>該当コマンドの処理結果のインスタンス</returns>
		/// <remarks>なし</remarks>
		public FileAccessResult GetResult (IAsyncResult i_asyncResult)
		{
			SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

			// State is filled from the command's FAState, which starts as General and keeps that
			// value unless the command sets another.
			FileAccessResult result = new FileAccessResult ();

			if (i_asyncResult == null) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, "i_asyncResult is null.");
				// Null is rejected before the try block, so this exception reaches the caller
				// without going through the wrapping catch.
				throw new SrvcInvalidParametertException (ModuleErrId.FileTarget, ApiFileAccessTarget.GetResult, "i_asyncResult is null");
			}

			try {
				// Manager参照チェック
				if(FileManager.Instance.IsDisposed) {
					throw new SrvcObjectDisposedException (ModuleErrId.FileTarget, ApiFileAccessTarget.GetResult, MODULE_NAME);
				}

				// An IAsyncResult that is not a FileCommandBase, for example one from another API,
				// yields State General and no other data.
				if (i_asyncResult is FileCommandBase) {
					FileCommandBase command = i_asyncResult as FileCommandBase;
					result.State = command.FAState;

					// Export and import add different fields: export adds a backup path or app ID
					// lists depending on its file kind, import adds the target ID.
					if (i_asyncResult is FileCommandExport) {
						FileCommandExport exportCommand = (FileCommandExport)i_asyncResult;
						saveExportResult (result, exportCommand);
					}
					else if (i_asyncResult is FileCommandImport) {
						FileCommandImport importCommand = (FileCommandImport)i_asyncResult;
						saveImportResult (result, importCommand);
					}
				}
				else {
					result.State = FileAccessState.General;
				}
			}
			catch (SrvcException) {
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.DeviceTarget, ApiFileAccessTarget.GetResult, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
			return result;
		}

		/// <summary>
		/// 終了メソッド
		/// </summary>
		/// <remarks>
		/// スレッドを停止するが、Dispose処理は行わない。
		/// よって、Terminateを呼びだしたら、必ずDisposeを呼びこと
		/// </remarks>
		public void Terminate ()
		{
			try {
				// The stop message carries code 2 and no payload; the FileManager itself is left
				// in place until Dispose is called.
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

				//Managerのスレッドを強制終了
				FileManager.Instance.Thread.Post (2u, null);
			}
			catch (SrvcException) {
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.RequestProcessor, ApiFileAccessTarget.Terminate, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// 終了メソッド
		/// </summary>
		/// <remarks>
		/// FileManagerを解放する。
		/// </remarks>
		public void Dispose ()
		{
			SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

			try {
				// Releases the shared FileManager singleton, which every other method here reaches
				// through FileManager.Instance.
				FileManager.Instance.Dispose();
			}
			catch (SrvcException) {
				throw;
			}
			catch (Exception ex) {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException (ModuleErrId.DeviceTarget, ApiFileAccessTarget.Dispose, ex.Message, ex);
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}
		#endregion Extended Public Function

		#region Internal Method
		/// <summary>
		/// Backup exports report only the first entry of FilePath and leave BackupPath unset when
		/// the list is empty; BackupDetail exports hand over the config and preference app ID lists
		/// as the command holds them; other kinds add nothing. With no catch here, exceptions go up
		/// to GetResult's wrapping catch.
		/// </summary>
		private void saveExportResult (FileAccessResult i_res, FileCommandExport i_command)
		{
			SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

			try {
				
				switch (i_command.FileKind) {
					case FileDataKind.Backup:
						if (i_command.FilePath.Count > 0) {
							i_res.BackupPath = i_command.FilePath[0];
						}
						break;
					case FileDataKind.BackupDetail:
						i_res.ConfigAppIdList = i_command.ConfigAppIdList;
						i_res.PrefAppIdList = i_command.PrefAppIdList;
						break;
				}

			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// TargetID is copied for every import kind; the switch adds no kind-specific data for any
		/// case.
		/// </summary>
		private void saveImportResult (FileAccessResult i_res, FileCommandImport i_command)
		{
			SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceInString());

			try {
				i_res.TargetID = i_command.TargetID;
				
				switch (i_command.FileKind) {
					case FileDataKind.Backup:
						// 不要
						break;
					case FileDataKind.Configuration:
						// 不要
						break;
					case FileDataKind.Preference:
						// 不要 
						break;
				}
			}
			finally {
				SrvcTrace.WriteLine (SrvcTrace.TraceLevel.ENTRY_EXIT, SrvcTrace.TraceOutString());
			}
		}
		#endregion Internal Method

	}
	#endregion Filetarget class
}
