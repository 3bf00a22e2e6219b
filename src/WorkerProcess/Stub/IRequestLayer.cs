/*
 * Declares what a request layer must offer: running, terminating and keeping alive tasks,
 * notification and shutdown, device authentication, application information, file import and
 * export, backup detail and migration. Stub forwards each public call to an implementation of this
 * interface that it creates by reflection.
 */
using System;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub
{
    public interface IRequestLayer
    {
        /// <summary>
        /// Execute, Terminate and KeepAlive each take an ExecutedTaskInfo and return one, which
        /// Stub passes back to its caller unchanged.
        /// </summary>
        ExecutedTaskInfo Execute(ExecutedTaskInfo i_taskInfo);
        void SetNotification(AsyncCallback i_acb);
        void Shutdown(bool i_pluginStop);

        ExecutedTaskInfo Terminate(ExecutedTaskInfo i_taskInfo);
        ExecutedTaskInfo KeepAlive(ExecutedTaskInfo i_taskInfo);

        Boolean DeviceProvisionalAuthentication(DeviceAuthentication authInfo);

        void Dispose();

        void GetApplicationinformation(List<Int64> listDeviceId);

        FileAccessResult ExportFileData(FileDataKind i_kind, long i_exportDataID, string i_passcode);

        FileAccessResult ImportFileData(FileDataKind i_kind, string i_filePath, string i_name, bool i_check, string i_passcode);

        FileAccessResult GetBackupDetail(long i_backupID);

        void Migration(PluginVersion i_pluginVersion);
    }
}
