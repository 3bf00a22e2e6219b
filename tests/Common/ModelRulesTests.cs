/*
 * Checks string validation on model classes, XML reading of preference data and lookup of
 * localised resource strings. The XML fact deserialises a literal document with Read, writes the
 * object back with Write and reads that output again, so both directions of the serializer mapping
 * are covered. The helpers build a new XmlSerializer on each call and share no state.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource;
using PrefData = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data;
using Xunit;

namespace Valrotro.Dam.Tests.Common
{
    /// <summary>Rules of 066 (DataAccess.Model) and the resources that the jobs rest on.</summary>
    public class ModelRulesTests
    {
        [Fact]
        public void BaseInfo_ValidateString_ThrowsWithTheReasonOfTheBrokenBound()
        {
            ConfigurationInfo info = new ConfigurationInfo();
            // The arguments are field name, value, minimum, maximum and whether null is allowed. A
            // value at the maximum length of 3 passes, and null passes when the last flag is true.
            info.ValidateString("Name", "abc", 1, 3, false);
            info.ValidateString("Name", null, 1, 3, true);
            // A value that is too long reports OverMaxSize, and its detail code carries the Model
            // module bits.
            SrvcValidateException over = Assert.Throws<SrvcValidateException>(() => info.ValidateString("Name", "abcd", 1, 3, false));
            Assert.Equal(Reasons.OverMaxSize, over.Reasons);
            Assert.Equal(ModuleErrId.Model, over.DetailCode & ModuleErrId.Model);
            SrvcValidateException under = Assert.Throws<SrvcValidateException>(() => info.ValidateString("Name", "", 1, 3, false));
            Assert.Equal(Reasons.UnderMinSize, under.Reasons);
            // null when nulls are not allowed throws a null-reference service exception, not a
            // validate exception.
            Assert.Throws<SrvcNullReferenceException>(() => info.ValidateString("Name", null, 1, 3, false));
        }

        [Fact]
        public void PreferenceData_ReadsDeviceXmlAndRoundTrips()
        {
            // The document holds one entry with one root, one property, one value and one node, so
            // every list below is read at index 0.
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

            // Reading the written output again checks that the schema version attribute, the enum
            // value type and the node path survive a full round trip.
            PrefData.PreferenceData again = Read<PrefData.PreferenceData>(Write(data));
            Assert.Equal("2.0.0", again.SchemaVersion);
            Assert.Equal(PrefData.Property_Value_Type.String, again.PreferenceEntry[0].Root[0].Property[0].Value[0].Type);
            Assert.Equal("/a", again.PreferenceEntry[0].Root[0].Node[0].Path);
        }

        [Fact]
        public void ResourceManager_GivesPageStringsAndFallsBackToTheEnglishSet()
        {
            // Keys from the page set and from the English set resolve through the same manager.
            // The export message keeps a {0} placeholder for later formatting, and an unknown key
            // yields null.
            string menu = ResourceManager.Manager.GetL10nString(DamL10nResource.RES_MENU_APP_LIST_NAME);
            Assert.False(string.IsNullOrEmpty(menu));
            string log = ResourceManager.Manager.GetL10nString(DamEnResource.RES_SYSTEMLOG_EXPORT_LICENSE);
            Assert.Contains("{0}", log);
            Assert.Null(ResourceManager.Manager.GetL10nString("no_such_key"));
        }

        private static T Read<T>(string xml)
        {
            // The reader is disposed once deserialisation returns.
            using (StringReader reader = new StringReader(xml))
            {
                // A document whose root element does not match T makes Deserialize throw before
                // the cast.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        private static string Write<T>(T value)
        {
            StringBuilder sb = new StringBuilder();
            // The writer is disposed before sb is read, so all buffered output has been flushed
            // into it.
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
            }
            return sb.ToString();
        }
    }
}
