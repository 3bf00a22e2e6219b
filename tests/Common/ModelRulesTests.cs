using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource;
using L10nAssistNs = Selnevel.ManagementConsole.L10nAssist;
using ConfRes = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data.ExportRes;
using PrefData = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data;
using Xunit;

namespace Valrotro.Dam.Tests.Common
{
    /// <summary>Rules of 066 (DataAccess.Model) and the resources that the jobs rest on.</summary>
    public class ModelRulesTests
    {
        [Fact]
        public void Filters_UnsetCriteriaGiveTheirDefaultsAndRegisteredFlagsTrackSetting()
        {
            ApplicationFilter app = new ApplicationFilter();
            Assert.Null(app.AppUniqIDs);
            Assert.False(app.REG_IsArchive);
            app.IsArchive = false;
            Assert.True(app.REG_IsArchive);
            Assert.False(app.REG_IsSettingDataFileRef);

            BackupFilter backup = new BackupFilter();
            Assert.Equal(BackupType.Configuration | BackupType.Preference | BackupType.LEA, backup.GetDataType);
            backup.GetDataType = BackupType.Preference;
            Assert.Equal(BackupType.Preference, backup.GetDataType);
            Assert.Equal(BackupListType.All, backup.BackupListType);

            LicenseFilter license = new LicenseFilter();
            Assert.Equal(AppCategory.Unknown, license.AppCategory);
            Assert.Equal(LicenseUsed.All, license.IsUsed);

            Assert.Equal(DeviceTargetType.All, new DeviceFilter().DevType);
        }

        [Fact]
        public void BaseInfo_ValidateString_ThrowsWithTheReasonOfTheBrokenBound()
        {
            ConfigurationInfo info = new ConfigurationInfo();
            info.ValidateString("Name", "abc", 1, 3, false);
            info.ValidateString("Name", null, 1, 3, true);
            SrvcValidateException over = Assert.Throws<SrvcValidateException>(() => info.ValidateString("Name", "abcd", 1, 3, false));
            Assert.Equal(Reasons.OverMaxSize, over.Reasons);
            Assert.Equal(ModuleErrId.Model, over.DetailCode & ModuleErrId.Model);
            SrvcValidateException under = Assert.Throws<SrvcValidateException>(() => info.ValidateString("Name", "", 1, 3, false));
            Assert.Equal(Reasons.UnderMinSize, under.Reasons);
            Assert.Throws<SrvcNullReferenceException>(() => info.ValidateString("Name", null, 1, 3, false));
        }

        [Fact]
        public void PreferenceData_ReadsDeviceXmlAndRoundTrips()
        {
            const string xml =
                "<PreferenceData SchemaVersion=\"2.0.0\"><Seed encripted=\"true\">c2VlZA==</Seed>" +
                "<PreferenceEntry><Root AppID=\"app-1\"><Property><Key>color</Key><Type>String</Type>" +
                "<Value Type=\"String\">blue</Value></Property><Node Name=\"n1\" Path=\"/a\" /></Root></PreferenceEntry></PreferenceData>";
            PrefData.PreferenceData data = Read<PrefData.PreferenceData>(xml);
            Assert.True(data.Seed.encripted);
            Assert.Equal("c2VlZA==", data.Seed.Value);
            PrefData.Root root = data.PreferenceEntry[0].Root[0];
            Assert.Equal("app-1", root.AppID);
            Assert.Equal("blue", root.Property[0].Value[0].Value);
            Assert.Equal("n1", root.Node[0].Name);

            PrefData.PreferenceData again = Read<PrefData.PreferenceData>(Write(data));
            Assert.Equal("2.0.0", again.SchemaVersion);
            Assert.Equal(PrefData.Property_Value_Type.String, again.PreferenceEntry[0].Root[0].Property[0].Value[0].Type);
            Assert.Equal("/a", again.PreferenceEntry[0].Root[0].Node[0].Path);
        }

        [Fact]
        public void ConfigurationExportRes_KeepsAppInfoAndTheConfigurationValuesOnRoundTrip()
        {
            const string xml =
                "<ConfigurationData SchemaVersion=\"1.1.0\"><ConfigurationEntry><AppInfo AppID=\"app-9\" />" +
                "<Property Key=\"timeout\"><Value>30</Value></Property></ConfigurationEntry></ConfigurationData>";
            ConfRes.ConfigurationData data = Read<ConfRes.ConfigurationData>(xml);
            Assert.Equal("app-9", ((ConfRes.AppInfoType)data.ConfigurationEntry[0].Item).AppID);

            string written = Write(data);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(written);
            Assert.Equal("1.1.0", doc.DocumentElement.GetAttribute("SchemaVersion"));
            Assert.Equal("30", doc.SelectSingleNode("/ConfigurationData/ConfigurationEntry/Property[@Key='timeout']/Value").InnerText);
            Assert.NotNull(doc.SelectSingleNode("/ConfigurationData/ConfigurationEntry/AppInfo[@AppID='app-9']"));
        }

        [Fact]
        public void ResourceManager_GivesPageStringsAndFallsBackToTheEnglishSet()
        {
            string menu = ResourceManager.Manager.GetL10nString(DamL10nResource.RES_MENU_APP_LIST_NAME);
            Assert.False(string.IsNullOrEmpty(menu));
            L10nAssistNs.IL10nResourceManager page = new L10nAssistNs.ResourceManagerAdapter(DamL10nResource.RESOURCE_NAME, DamL10nResource.ASSEMBLY_NAME);
            Assert.Equal(menu, page.GetL10nString("menu_app_list_name"));
            Assert.Null(page.GetL10nString(DamEnResource.RES_SYSTEMLOG_EXPORT_LICENSE));
            string log = ResourceManager.Manager.GetL10nString(DamEnResource.RES_SYSTEMLOG_EXPORT_LICENSE);
            Assert.Contains("{0}", log);
            Assert.Null(ResourceManager.Manager.GetL10nString("no_such_key"));
        }

        private static T Read<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        private static string Write<T>(T value)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
            }
            return sb.ToString();
        }
    }
}
