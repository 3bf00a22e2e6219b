/*
 * Builds the commands that delete setting data from WLS, Eagle and LEA devices. The constructor
 * resolves the requested devices and groups to device IDs, and CreateTargetAndCommand attaches one
 * DeleteDeviceCommandData per device to a Target, carrying the all-applications flag, the
 * application IDs and the BackupType. The all-applications flag is also kept in m_targetAll. The
 * SubRequestCallback override reads it and empties each reporting Target's task-log target list
 * before passing the Target on. m_targetAll is assigned before the Targets are created, because
 * they report through that callback.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// LEA消去
    /// </summary>
    internal class SubRequestDeleteSetting : SubRequestBase
    {
        /// <summary>
        /// 消し方フラグ 
        /// </summary>
        bool m_targetAll;

        /// <summary>
        /// SubRequestDeleteSettingインスタンス初期化処理
        /// </summary>
        public SubRequestDeleteSetting(long userId, TaskType type, bool targetAll, List<long> listAppID, BackupType targetType, List<TargetDevice> listDevice,
                                            List<TargetGroup> listGroup, int taskLogId,
                                            ItemBase.ItemBaseCallback callback, SrvcThread threadObj)
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                // TaskLogId is read by CreateTargetAndCommand when it builds each Target, so it
                // must be assigned before that call.
                TaskLogId = taskLogId;
                TaskType = type;
                
                //すべてが残っているだけではどうすればよいのか分からない。
                //なのでm_targetAllというフィールドで保存する。
                m_targetAll = targetAll;
                
                DeviceTargetType deviceTargetType = (DeviceTargetType.WLS |
                                                     DeviceTargetType.Eagle |
                                                     DeviceTargetType.LEA);
                List<long> listDeviceID = base.GetExecutionDevices(userId, listDevice, listGroup, deviceTargetType);
                // No files are prepared; each device only receives the selection of what to
                // delete.
                this.CreateTargetAndCommand(userId, type, targetAll, listAppID, targetType, listDeviceID, threadObj);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestDeleteSetting.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// SubRequestCallback
        /// </summary>
        /// 
        /// <remarks>
        /// 全件消去の場合、TaskLogDevice.TaskLogTargetListを空にしてから通知する。<br/>
        /// </remarks>
        /// <param name="objs">リクエストからのコールバック引数</param>
        protected override void SubRequestCallback(object[] objs)
        {
            // Acts only for delete-all requests with a non-empty argument array; otherwise the
            // arguments reach the base callback untouched.
            if (m_targetAll && objs != null && objs.Length > 0)
            {
                // The first argument is treated as the reporting Target; an object of any other
                // type is passed on unchanged.
                Target target = objs[0] as Target;
                if (target != null)
                {
                    // タスク詳細に表示しないためTaskLogTargetListを空にして送信する
                    target.TaskLogDevice.TaskLogTargetList = new List<TaskLogTarget>();
                    // objs[0] already refers to this Target, so the array keeps the same object;
                    // the change is the new, empty list on its TaskLogDevice.
                    objs[0] = target;
                }
            }
            
            // Always forwarded, whether or not the list was emptied.
            base.SubRequestCallback(objs);
        }

        private void CreateTargetAndCommand(long userId, TaskType type, bool targetAll, List<long> listAppID, BackupType targetType, List<long> listDevice, SrvcThread threadObj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                foreach (long deviceID in listDevice)
                {
                    try
                    {
                        Target target;
                        // A device listed twice reuses its Target and gets a second command rather
                        // than a duplicate TargetList key.
                        if (!this.TargetList.TryGetValue(deviceID, out target))
                        {
                            // SubRequestCallback is virtual, so this delegate binds to the
                            // override above, and these Targets' reports go through the emptying
                            // step.
                            target = new Target(userId, deviceID, null, GetCommandType(type), TaskLogId, new ItemBase.ItemBaseCallback(SubRequestCallback), threadObj);
                            this.TargetList.Add(deviceID, target);
                        }

                        TargetLayer.DeleteDeviceCommandData data = new TargetLayer.DeleteDeviceCommandData();
                        data.AllApp = targetAll;
                        data.AppList = listAppID;
                        data.TargetType = targetType;

                        target.AddCommandData(data);

                        ListTaskLogDevice.Add(target.TaskLogDevice);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one device is traced and skipped so the others still get
                        // their commands; that device is then missing from ListTaskLogDevice.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestDeleteSetting.CreateTargetAndCommand, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }

    }
}
