using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Xunit;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The device and authentication pages (014, 025, 026-030, 045, 059-061), from right behind the plug-in's
    /// licence check: the calls each page makes to DeviceLogic, on the console's devices and what the worker
    /// recorded of their applications.
    /// </summary>
    public class DevicePageTests
    {
        private readonly DeviceLogic m_logic = new DeviceLogic();
        private readonly long[] m_devices = { PageTestConsole.NewId(), PageTestConsole.NewId(), PageTestConsole.NewId() };
        private readonly string m_appId = System.Guid.NewGuid().ToString();

        public DevicePageTests()
        {
            PageTestConsole.Install();
            // The third device is the console's only: the worker has read nothing from it.
            PageTestConsole.WriteDevices(m_devices, new[] { m_appId }, new string[0]);
        }

        [Fact]
        public void DeviceList_OfAnApplicationAndADevicesApplications()
        {
            long app = new ApplicationLogic().GetAppList(m_appId).Single().AppUniqueID;

            // 014: the devices the application is installed on.
            Assert.Equal(new[] { m_devices[0] }, m_logic.GetDeviceList(new DeviceFilter { AppUniqIDs = new List<long> { app } }).ConvertAll(d => d.DeviceID));
            // 045: the devices of serial numbers, 026: of ids.
            Assert.Equal(new[] { m_devices[1] }, m_logic.GetDeviceList(m_devices[1] + ",1").ConvertAll(d => d.DeviceID));
            // 030: the console's devices of the list, then only those the DAM manages (the worker has read them).
            List<Device> console = m_logic.GetDeviceList(new DeviceFilter { DeviceIDs = m_devices.ToList() });
            Assert.Equal(m_devices.OrderBy(d => d), console.ConvertAll(d => d.DeviceID).OrderBy(d => d));
            Assert.Equal(m_devices.Take(2).OrderBy(d => d), m_logic.DeviceListDefaultFilter(console.ConvertAll(d => d.DeviceSelectInfo)).ConvertAll(d => d.DeviceID).OrderBy(d => d));

            // 025: a device's installed applications.
            DataTable table = null;
            DataView view = new ApplicationGridView().CreateInstalledGridView(m_devices[0], ref table, Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_NAME, "ASC");
            Assert.Equal(m_appId, (string)view[0][Constants_ApplicationCreate.COLUMN_INSTALLEDAPPLICATIONLIST_APPLICATIONID]);
            Assert.Equal(1, view.Count);
        }

        [Fact]
        public void Export_OfSerialNumbersAndInstalledApplications()
        {
            int count = 0;
            byte[] serials = m_logic.ExportSerialNos(m_devices.ToList(), ref count);
            Assert.Equal(3, count);
            Assert.Equal(string.Join(",", m_devices.Select(d => d.ToString()).OrderBy(s => s)) + "\r\n", Encoding.UTF8.GetString(serials).TrimStart('\uFEFF'));

            byte[] installed = m_logic.ExportInstalledAppInfo(m_devices.ToList(), ref count);
            Assert.Equal(1, count);
            string row = Encoding.UTF8.GetString(installed);
            Assert.Contains(m_devices[0].ToString(), row);
            // The application's columns: id, kind, state and licence state in the pages' words.
            Assert.Contains(m_appId + ",Normal,", row);
            Assert.EndsWith(",Started,Unnecessary\r\n", row);

            // A second application whose licence state has no text gets an empty cell, not the first one's text.
            DeviceType twoApps = new DeviceType { deviceIdentity = new DeviceIdentityType { serialNumber = m_devices[1].ToString() } };
            twoApps.installedApplication = new[] { PageTestConsole.Installed("A" + m_appId, LicenseStatusType.Unnecessary), PageTestConsole.Installed("B" + m_appId, LicenseStatusType.Unknown) };
            new LicenceBll().SetInstalledApplication(m_devices[1], twoApps);
            row = Encoding.UTF8.GetString(m_logic.ExportInstalledAppInfo(new List<long> { m_devices[1] }, ref count));
            Assert.Contains(",Started,Unnecessary,,", row);
            Assert.EndsWith(",Started,\r\n", row);
        }

        [Fact]
        public void AuthenticationSettings_AreKeptAndReadBack()
        {
            long user = PageTestConsole.NewId();
            List<long> devices = m_devices.Take(2).ToList();
            DeviceAuthentication input = new DeviceAuthentication(user, 0) { AuthKind = AuthKind.Wls, UseNowAuthType = WlsAuthType.Ntlm };
            input.AuthNtlm = new NtlmAuthInfo(user, 0, "account", string.Empty, "DOMAIN");

            // 060: an entry without its password is refused with the message of the password.
            Assert.Equal(new List<Constants_Common.WlsErrorType> { Constants_Common.WlsErrorType.DomainPasswordError }, m_logic.ValidateWlsInputAuthInfo_Task(input));
            Assert.Single(m_logic.GetWLSAuthInputErrorMessage(m_logic.ValidateWlsInputAuthInfo_Task(input)));

            // 060: then kept for each selected device, 059/016 read it back.
            Assert.Equal(WlsAuthType.Unknown, m_logic.GetUsingAuthInfo(devices[1], user).UseNowAuthType);
            m_logic.SetAuthInfo(devices.ConvertAll(d => new DeviceAuthentication(user, d) {
                AuthKind = AuthKind.Wls, UseNowAuthType = WlsAuthType.Ntlm, AuthNtlm = new NtlmAuthInfo(user, d, "account", "secret", "DOMAIN") }));
            DeviceAuthentication kept = m_logic.GetUsingAuthInfo(devices[1], user);
            Assert.Equal(WlsAuthType.Ntlm, kept.UseNowAuthType);
            Assert.Equal("DOMAIN", kept.AuthNtlm.NetBios);
            Assert.Equal("secret", kept.AuthNtlm.Password);
            Assert.All(m_logic.GetAuthInfo(devices, user, true), a => Assert.Equal("account", a.AuthNtlm.Account));
        }
    }
}
