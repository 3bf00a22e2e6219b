/*
 * Prepares the sub-request that fetches the detail of one backup. The constructor creates a single
 * FileTarget of kind BackupDetail for the given backup ID and stores it in the inherited Target
 * property, with results reported through SubRequestCallback. Errors other than SrvcException are
 * traced and rethrown wrapped in SrvcGeneralException with the API code of the failing method.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// LEAバックアップ詳細
    /// </summary>
    internal class SubRequestBackupDetail : FileSubRequestBase
    {
        /// <summary>
        /// SubRequestBackupDetailインスタンス初期化処理
        /// </summary>
        public SubRequestBackupDetail(long i_backupID, ItemBase.ItemBaseCallback i_callback)
            : base(i_callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                // The target is built during construction, so the Target property is set as soon
                // as the constructor returns.
                this.createFileTarget(i_backupID);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestBackupDetail.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ファイルターゲットの設定
        /// </summary>
        private void createFileTarget(long i_backupID)
        {
            try
            {
                // Only the backup ID selects what to fetch; the remaining FileTarget arguments are
                // passed as null, empty strings or false.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                //ターゲット生成
                this.Target = new FileTarget(FileDataKind.BackupDetail, null, i_backupID,
                        String.Empty, String.Empty, false, null,
                        FileTarget.CommandKind.BackupDetail,
                        new ItemBase.ItemBaseCallback(this.SubRequestCallback));
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                // Carries createFileTarget's own API code, distinct from the constructor's.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestBackupDetail.createFileTarget, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }
    }
}
