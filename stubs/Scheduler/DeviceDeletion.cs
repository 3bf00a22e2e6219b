// Stand-in for the console's device deletion (TaskSchedulerStandIn.exe --delete-devices id[,id...]): the devices
// leave the console's device data (the file of the appSetting ManagedDeviceFile), and the console tells the
// plug-in over SOAP, as it tells each plug-in when its managed devices change: Notify_UpdateDevices with Deleted
// and their ids, sent to the plug-in's device update notification service (appSetting DeviceUpdateNotificationUrl).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.StandIn;

namespace Selnevel.ManagementConsole.Framework.Scheduler
{
    public class DeviceDeletion : MarshalByRefObject
    {
        public const string NAMESPACE = "http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification";

        /// <summary>Removes the devices from the console's device data and notifies the plug-in of those it held; says what was done.</summary>
        public string Delete(long[] i_deviceIds)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ManagedDeviceFile"]);
            List<long> deleted = new List<long>();
            StoreFile.Locked(path, () =>
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                List<XmlElement> leaving = new List<XmlElement>();
                foreach (XmlElement device in doc.DocumentElement.SelectNodes("Device"))
                {
                    if (Array.IndexOf(i_deviceIds, long.Parse(device.GetAttribute("id"))) >= 0) leaving.Add(device);
                }
                foreach (XmlElement device in leaving)
                {
                    doc.DocumentElement.RemoveChild(device);
                    deleted.Add(long.Parse(device.GetAttribute("id")));
                }
                if (deleted.Count > 0) StoreFile.Replace(path, doc.Save);
            });
            if (deleted.Count == 0)
            {
                return "no device deleted: the console holds none of them";
            }
            // Read before the client is made: making it sets up System.Web's configuration, whose appSettings (Mono) are not these.
            string url = ConfigurationManager.AppSettings["DeviceUpdateNotificationUrl"];
            DeviceDataNotification service = new DeviceDataNotification();
            service.Url = url;
            service.Notify_UpdateDevices(new NotificationInfo(), UpdateAction.Deleted, deleted.ToArray(), 0);
            return "deleted devices " + string.Join(",", deleted) + ", notified " + service.Url;
        }
    }

    /// <summary>The console's client of a plug-in's device update notification service.</summary>
    [WebServiceBinding(Name = "DeviceDataNotificationSoap", Namespace = DeviceDeletion.NAMESPACE)]
    public class DeviceDataNotification : SoapHttpClientProtocol
    {
        [SoapDocumentMethod(DeviceDeletion.NAMESPACE + "/", RequestNamespace = DeviceDeletion.NAMESPACE, ResponseNamespace = DeviceDeletion.NAMESPACE,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Notify_UpdateDevices(NotificationInfo notifyinfo, UpdateAction action, long[] deviceIds, long extra)
        {
            Invoke("Notify_UpdateDevices", new object[] { notifyinfo, action, deviceIds, extra });
        }
    }

    /// <summary>The notification's header (the console sends it empty here).</summary>
    [XmlType(Namespace = DeviceDeletion.NAMESPACE)]
    public class NotificationInfo
    {
    }

    [XmlType(Namespace = DeviceDeletion.NAMESPACE)]
    public enum UpdateAction
    {
        Deleted,
        UpdateDiscovered,
        UpdatebyOtherPI,
        Imported,
    }
}
