/*
 * Runs one import, export or detail-backup job asynchronously through FileAccessTarget and reports
 * its end to the owner. The constructor only stores the job parameters. Execute sets the command
 * state to Executing and starts the operation chosen by the command kind, with
 * CallbackFileTargetLayer as the completion callback. On completion, CallbackFileTargetLayer
 * stores the result of GetResult for OutputResult and hands FileTargetCallback to the
 * NonTaskManager thread. That method calls the owner's delegate only while the command state is
 * still Executing. Terminate switches that state to Terminate first, so a completion that arrives
 * after it is logged instead of reported.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Import/Exportの処理を担当するクラス
    /// </summary>
    internal class FileTarget : ItemBase
    {
        // P/I: Import/Export FileKind
        FileDataKind mFileKind;

        // P/I: Import/Export TargetID
        long mTargetID;

        // P/I: Import/Export Name
        string mName = String.Empty;

        // P/I: Import/Export File
        string mFilePath = String.Empty;

        // P/I: Import/Export Check
        bool mCheck;

        /// <summary>
        /// エクスポート検索を行うデータクラス
        /// </summary>
        BaseInfo m_info;

        // P/I: Import/Export PassCode
        string mPasscode; 

        // P/I: Import/Export Comand
        internal enum CommandKind : uint
        {
            /// <summary>
            /// 取込
            /// </summary>
            Import = 1,

            /// <summary>
            /// 書出
            /// </summary>
            Export,

            /// <summary>
            /// 更新
            /// </summary>
            Update,

            /// <summary>
            /// 端末情報のバックアップ（端末情報の書出）
            /// </summary>
            BackupDetail
        };

        /// <summary>
        /// コマンド状態
        /// </summary>
        public enum CommandStatus : uint
        {
            /// <summary>
            /// 未実行
            /// </summary>
            NotExecute = 0,

            /// <summary>
            /// 実行中
            /// </summary>
            Executing,

            /// <summary>
            /// 中断中
            /// </summary>
            Terminate
        };

        /// <summary>
        /// U/S: Import/Export Comand
        /// </summary>
        CommandKind mCommand;

        /// <summary>
        /// コマンド状態
        /// </summary>
        CommandStatus m_commandStatus;

        /// <summary>
        /// DAM WorkerProcess Interface（FileAccessTarget class）へ応答情報
        /// </summary>
        System.IAsyncResult mIAsyncResult;

        /// <summary>
        /// DAM WorkerProcess Interface（FileAccessTarget class）からの応答データ
        /// </summary>
        FileAccessResult m_outputResult;

        /// <summary>
        /// 応答データを取得
        /// </summary>
        public FileAccessResult OutputResult
        {
            // Returns whatever the last completion callback stored; it stays unset until
            // CallbackFileTargetLayer has run and GetResult has succeeded.
            get
            {
                return (this.m_outputResult);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal FileTarget()
            : base(null)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_kind">データ種別</param>
        /// <param name="i_info">エクスポート検索を行うデータクラス</param>
        /// <param name="i_targetID">対象データID</param>
        /// <param name="i_filePath">ディスク上のファイルパス（Import用）</param>
        /// <param name="i_name">エクスポートファイル名（Export用）</param>
        /// <param name="i_check">論理データチェックフラグ（Import用）</param>
        /// <param name="i_passcode">パスコード</param>
        /// <param name="i_commnad">実行コマンドの種類（Import/Export）</param>
        /// <param name="i_callback">処理終了時の応答先</param>
        internal FileTarget(FileDataKind i_kind, BaseInfo i_info, long i_targetID,
                            string i_filePath, string i_name, bool i_check, string i_passcode,
                            CommandKind i_commnad, ItemBaseCallback i_callback)
            : base(i_callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // Values are only stored here; nothing is checked or started until Execute, and
                // which of them are used depends on the command kind chosen there.
                this.mFileKind = i_kind;
                this.mTargetID = i_targetID;
                this.mCheck = i_check;
                this.mName = i_name;
                this.mPasscode = i_passcode;
                this.mFilePath = i_filePath;
                this.mCommand = i_commnad;
                this.m_info = i_info;

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.FileTarget.Constract
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// 各コンポーネントへ処理を渡すまたは、処理を委譲する
        /// </summary>
        /// <param name="priority">優先度</param>
        public void Execute(int priority)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // The delegate is bound to this instance, so the completion comes back here on
                // whichever thread FileAccessTarget completes on, before being moved to the
                // NonTaskManager thread.
                AsyncCallback cb = new AsyncCallback(CallbackFileTargetLayer);
                FileAccessTarget fileAccessTarget = new FileAccessTarget();

                // This is set before the operation starts, so a completion that fires at once
                // still finds Executing and notifies the owner; Terminate overwrites it to silence
                // that notification.
                this.m_commandStatus = CommandStatus.Executing;

                switch (this.mCommand)
                {
                    // Import passes the file path, name, check flag and passcode; the target id
                    // and m_info are not passed on.
                    case CommandKind.Import: // File import
                        this.mIAsyncResult = fileAccessTarget.ExecuteImportFileData(
                                                                                    this.mFileKind,
                                                                                    this.mFilePath,
                                                                                    this.mName,
                                                                                    this.mCheck,
                                                                                    this.mPasscode,
                                                                                    cb,
                                                                                    null);
                        break;

                    // Export needs only the data kind, the target id and the passcode; mFilePath,
                    // mName and mCheck play no part in it.
                    case CommandKind.Export: // File export
                        this.mIAsyncResult = fileAccessTarget.ExecuteExportFileData(
                                                                                    this.mFileKind,
                                                                                    this.mTargetID,
                                                                                    this.mPasscode,
                                                                                    cb,
                                                                                    null);
                        break;

                    // The detail backup makes the same export call with the same arguments as
                    // Export, so the two differ only by the FileDataKind and target id the caller
                    // supplied.
                    case CommandKind.BackupDetail: // 詳細エクスポート
                        this.mIAsyncResult = fileAccessTarget.ExecuteExportFileData(
                                                                                this.mFileKind,
                                                                                this.mTargetID,
                                                                                this.mPasscode,
                                                                                cb,
                                                                                null);
                        break;
                    // Update is not run by this class; it shares the error branch with unknown
                    // values and throws SrvcGeneralException with "Invalid Command Type".
                    case CommandKind.Update:
                    default:

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Invalid Command Type");
                        throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.FileTarget.Execute
                                                        , "Invalid Command Type");
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.FileTarget.Execute
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 処理の中断を行う
        /// </summary>
        /// <returns>中止有無</returns>
        internal bool Terminate()
        {
            bool result = false;

            try
            {
                // The command state is changed before anything else, so if FileTargetCallback runs
                // later it sees Terminate and does not call the owner.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // コマンド状態を退避する
                this.m_commandStatus = CommandStatus.Terminate;

                // 中止処理
                this.m_outputResult.State = FileAccessState.Terminate;
                // A non-null async result means Execute started an operation, so a stop is
                // requested only then; the request goes through a new FileAccessTarget, not the
                // instance that Execute created.
                if (this.mIAsyncResult != null)
                {
                    FileAccessTarget fileAccessTarget = new FileAccessTarget();
                    fileAccessTarget.Terminate();
                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                // エラー
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.FileTarget.Terminate
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

            return (result);
        }

        /// <summary>
        /// DAM→WorkerProcessへのレスポンス(コールバック関数)
        /// </summary>
        /// <param name="asyncResult">実行結果</param>
        private void CallbackFileTargetLayer(IAsyncResult asyncResult)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // 処理結果を退避しておく
                FileAccessTarget fileAccessTarget = new FileAccessTarget();
                // GetResult is given the IAsyncResult passed to this callback; its value becomes
                // OutputResult, which the owner can read once it is notified.
                this.m_outputResult = fileAccessTarget.GetResult(asyncResult);
            }
            catch (SrvcException ex)
            {
                // Errors from GetResult are only logged. Returning here still runs the finally
                // block, so FileTargetCallback is still scheduled while OutputResult keeps its
                // earlier value.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                return;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

                try
                {
                    // The rest of the work moves onto the NonTaskManager thread, so the
                    // command-state check and the owner's callback run there, not on the thread
                    // that finished the file operation.
                    SrvcThread.ChangeContext(NonTaskManager.Instance.Thread, 
                                                new SrvcThread.SrvcThreadContextCb(FileTargetCallback), null);
                }
                catch (System.Exception ex)
                {
                    // A failure to switch threads is only logged, so no exception leaves the
                    // completion callback; in that case the owner is not notified of the end.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                }
            }
        }

        /// <summary>
        /// 上位に処理結果を渡す
        /// </summary>
        /// <param name="obj">null</param>
        private void FileTargetCallback(Object obj)
        {
            try
            {
                // Only tracing happens in the try block; the decision to notify sits in finally so
                // it runs even if tracing throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                // コマンド状態が実行中の場合、呼び出し元へ処理終了を返す
                if (this.m_commandStatus == CommandStatus.Executing)
                {
                    // This is reached only when Terminate has not run since Execute. After
                    // Terminate, the code that called it already knows the job has stopped.
                    Callback(null);
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, "Command is Terminate");
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
    }
}
