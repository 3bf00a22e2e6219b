using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Valrotro.Dam.Tests.Worker;
using AuthBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.DeviceAuthentication;
using DeviceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Valrotro.Dam.Tests.Notification
{
    /// <summary>
    /// Devices with applications and authentication settings, made through the plug-in's own classes in an
    /// application domain laid out like the console's (tests/Worker ConsoleSide), whose stores the site shares.
    /// </summary>
    public class NotificationRecords : MarshalByRefObject
    {
        /// <summary>The devices in the console's device data, each with an application installed (as the worker records a device's answer) and the user's password.</summary>
        public void AddDevices(long[] i_deviceIds)
        {
            ConsoleSide console = new ConsoleSide();
            console.WriteDevices(i_deviceIds, Array.ConvertAll(i_deviceIds, id => "127.0.0.1"));
            foreach (long id in i_deviceIds)
            {
                InstalledApplicationType app = new InstalledApplicationType();
                app.appDevInfo = new ApplicationDeviceInfoType { id = "NOTIFY-APP", version = "1.0", name = "Notified", status = ApplicationStatusType.Started, appType = MEAPApplicationCategoryType.Normal };
                app.licenseInfo = new LicenseInfoType { licenseStatus = LicenseStatusType.Installed };
                DeviceType description = new DeviceType { deviceIdentity = new DeviceIdentityType { serialNumber = "SN" + id }, installedApplication = new[] { app } };
                new LicenceBll().SetInstalledApplication(id, description);
            }
            console.SetDevicePassword(i_deviceIds, "secret");
        }

        /// <summary>What the plug-in keeps of the device: "device=rows apps=count password=...".</summary>
        public string Rows(long i_deviceId)
        {
            int devices = new DeviceBll().GetDamDevices(new List<long> { i_deviceId }).Count;
            int apps = new LicenceBll().EnumInstalledApplication(i_deviceId).Count;
            var sms = new AuthBll().GetUsing(i_deviceId, ConsoleSide.USER).AuthSms;
            return "device=" + devices + " apps=" + apps + " password=" + (sms == null ? null : sms.Password);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
