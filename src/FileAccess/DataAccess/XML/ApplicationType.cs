/*
 * XML-serializable record in the MEAPApplicationInfo namespace. XmlSerializer maps each public
 * field to a child element of the same name. Reference fields left null are not written, and
 * missing elements leave them null when the record is read back.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML {
    using System.Xml.Serialization;

    /// <summary>
    /// One application of the MEAP application list (appDetails of ApplicationList), built from an
    /// application's manifest by ApplicationManager.GetAppTypeFromAppReader.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo")]
    public class ApplicationType {

        public string appID;

        public string version;

        public string appName;

        public string appDesc;

        public string manufacturer;

        public string copyright;

        public string contactAddr;

        /// <summary>
        /// A bool is a value type, so it is always written, and an absent element reads back as
        /// false.
        /// </summary>
        public bool licenseReqd;

        public string manifestVersion;

        public string appClasspath;

        public string appDocURL;

        public string appletName;

        public string bundleActivator;

        public string createdBy;

        public string creationDate;

        /// <summary>
        /// XmlElement on an array writes each entry as a sibling DevSpecID element with no wrapping
        /// element. A null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DevSpecID")]
        public string[] DevSpecIDs;

        public string exportPackage;

        public string exportService;

        public string importPackage;

        public string importService;

        /// <summary>
        /// The int limits are always serialized, and any that are absent deserialize as 0.
        /// </summary>
        public int maxFileDescUsage;

        public int maxFileSpaceUsage;

        public int maxSocketUsage;

        public int maxThreadUsage;

        public string meapSpecVersion;

        public string minConsoleSize;

        public string setToFreeRegister;

        public string addToFreeRegister;

        public string disVersion;

        public string Servlet_URL;

        /// <summary>
        /// An enum field: an element value that is not one of the enum's names makes
        /// deserialization throw.
        /// </summary>
        public MEAPApplicationCategoryType systemApplicationType;
    }
}
