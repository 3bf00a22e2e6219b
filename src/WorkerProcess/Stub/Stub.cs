/*
 * Provides a remotable front object whose public methods each create a request layer by assembly
 * and type name, then forward their arguments to it and return its result. Deriving from
 * MarshalByRefObject means callers in another application domain reach it through a proxy, and the
 * lease set up below decides how long that proxy stays usable. Stub has no instance fields, so no
 * state is kept on it between calls.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub
{
    /// <summary>
    /// Empty class whose private constructor keeps other types from creating it.
    /// </summary>
    class ClassId
    {
        private ClassId()
        {
        }
    }

    public class Stub : MarshalByRefObject
    {
        /// <summary>
        /// Display name handed to Assembly.Load; if it cannot be resolved, every forwarding call
        /// throws before reaching a request layer.
        /// </summary>
        private static readonly string REQUEST_LAYER_MODULE_NAME = "Valrotro.Dam.WorkerProcess.RequestProcessor";
        /// <summary>
        /// Full type name given to CreateInstance, which matches it case-sensitively and calls its
        /// public parameterless constructor.
        /// </summary>
        private static readonly string REQUEST_LAYER_TASK_INSTANCE_NAME = "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.RequestProcessor";

        /// <summary>
        /// Like every method below, works on a request layer created for this call alone; Stub
        /// keeps no reference to it afterwards.
        /// </summary>
        public ExecutedTaskInfo ExecuteTask(ExecutedTaskInfo i_taskInfo)
        {
            return GetReqeustLayer().Execute(i_taskInfo);
        }
        public ExecutedTaskInfo Terminate(ExecutedTaskInfo i_taskInfo)
        {
            return GetReqeustLayer().Terminate(i_taskInfo);
        }
        public ExecutedTaskInfo KeepAlive(ExecutedTaskInfo i_taskInfo)
        {
            return GetReqeustLayer().KeepAlive(i_taskInfo);
        }
        public void SetNotification(AsyncCallback i_acb)
        {
            GetReqeustLayer().SetNotification(i_acb);
        }
        public void Shutdown(bool i_pluginStop)
        {
            GetReqeustLayer().Shutdown(i_pluginStop);
        }

        public void Dispose()
        {
            GetReqeustLayer().Dispose();
        }
        public Boolean DeviceProvisionalAuthentication(DeviceAuthentication authInfo)
        {
            return GetReqeustLayer().DeviceProvisionalAuthentication(authInfo);
        }
        public void GetApplicationinformation(List<long> listDeviceId)
        {
           GetReqeustLayer().GetApplicationinformation(listDeviceId);
        }

        public FileAccessResult ExportFileData(FileDataKind i_kind, long i_exportDataID, string i_passcode)
        {
            return GetReqeustLayer().ExportFileData(i_kind, i_exportDataID, i_passcode);
        }

        public FileAccessResult ImportFileData(FileDataKind i_kind, string i_filePath, string i_name, bool i_check, string i_passcode)
        {
            return GetReqeustLayer().ImportFileData(i_kind, i_filePath, i_name, i_check, i_passcode);
        }

        public FileAccessResult GetBackupDetail(long i_backupID)
        {
            return GetReqeustLayer().GetBackupDetail(i_backupID);
        }

        public void Migration(PluginVersion i_pluginVersion)
        {
            GetReqeustLayer().Migration(i_pluginVersion);
        }
        /// <summary>
        /// The lease returned here controls when this object is disconnected from remote callers.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            // Left null if the base call throws or yields null; a null lease means the object
            // never expires.
            System.Runtime.Remoting.Lifetime.ILease lease = null;
            // Exceptions from reading or setting the lease are swallowed, and whatever lease was
            // obtained is returned.
            try
            {
                // With these settings an unused object expires after 5 minutes; a call at minute 4
                // leaves 1 minute, which is raised to 2, moving expiry to minute 6.
                lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();

                // only a lease that is still in its initial state can be configured
                if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
                {
                    // set the initial lifetime of the lease
                    lease.InitialLeaseTime = TimeSpan.FromMinutes(5);
                    // set the duration the lease is extended by on each call
                    lease.RenewOnCallTime = TimeSpan.FromMinutes(2);
                    // set the duration a lease waits for sponsor to return before timing out
                    lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);
                }
            }
            catch { }

            //return lease object
            return lease;
        }
        #region private methods

        /// <summary>
        /// A missing type makes CreateInstance return null, so the caller's forwarded call throws
        /// NullReferenceException; a type not implementing IRequestLayer throws
        /// InvalidCastException here.
        /// </summary>
        private IRequestLayer GetReqeustLayer()
        {
            IRequestLayer request = (IRequestLayer)System.Reflection.Assembly.Load(REQUEST_LAYER_MODULE_NAME).CreateInstance(REQUEST_LAYER_TASK_INSTANCE_NAME);
            return request;
        }

        #endregion
    }
}
