using System.Collections.Generic;
using System.Web.Services;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using DeviceBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.WS
{
    /// <summary>
    /// The plug-in's device update notification service (DeviceDataNotification.asmx beside this file): the
    /// console calls Notify_UpdateDevices when its managed devices change. Deleted devices are dropped from the
    /// plug-in's tables; the plug-in reads the other device data from the console when it needs it, so the
    /// other actions change nothing here.
    /// </summary>
    [WebService(Namespace = NAMESPACE)]
    [WebServiceBinding(Name = "DeviceDataNotificationSoap", Namespace = NAMESPACE)]
    public class DeviceDataNotification : WebService, IDeviceDataNotificationSoap
    {
        private const string NAMESPACE = "http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification";

        public DeviceDataNotification()
        {
            SrvcTrace.TraceStart(typeof(DeviceDataNotification), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        public void Notify_UpdateDevices(NotificationInfo notifyinfo, UpdateAction action, long[] deviceIds, long extra)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            if (action == UpdateAction.Deleted && deviceIds != null)
            {
                new DeviceBLL().Remove(new List<long>(deviceIds));
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
        }
    }
}
