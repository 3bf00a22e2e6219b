namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML {
    using System.Xml.Serialization;

    // The device description (dsldevice schema) that a device returns: its identity, functions and
    // installed applications. Written from the members the data access layer reads; the classes are
    // partial so that other parts add the members they read.

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    [System.Xml.Serialization.XmlRootAttribute("device", Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice", IsNullable=false)]
    public partial class DeviceType {

        /// <remarks/>
        public DeviceIdentityType deviceIdentity;

        /// <remarks/>
        public string deviceSpecificationId;

        /// <remarks/>
        public DeviceFunctionInfoType deviceFunctionInfo;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("installedApplication")]
        public InstalledApplicationType[] installedApplication;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    public partial class DeviceIdentityType {

        /// <remarks/>
        public string serialNumber;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    public partial class DeviceFunctionInfoType {

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("service", IsNullable=false)]
        public applicationSettingServiceType[] ecommSupportServices;

        /// <remarks/>
        public DeviceFunctionInfoTypeEcommSchemaVersion ecommSchemaVersion;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    public partial class DeviceFunctionInfoTypeEcommSchemaVersion {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public string[] Configuration;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UserPreferences")]
        public string[] UserPreferences;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Log")]
        public string[] Log;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AccountRespository")]
        public string[] AccountRespository;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    public partial class InstalledApplicationType {

        /// <remarks/>
        public ApplicationDeviceInfoType appDevInfo;

        /// <remarks/>
        public LicenseInfoType licenseInfo;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo")]
    public partial class ApplicationDeviceInfoType {

        /// <remarks/>
        public string id;

        /// <remarks/>
        public string version;

        /// <remarks/>
        public string name;

        /// <remarks/>
        public string installDate;

        /// <remarks/>
        public ApplicationStatusType status;

        /// <remarks/>
        public MEAPApplicationCategoryType appType;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo")]
    public partial class LicenseInfoType {

        /// <remarks/>
        public bool licenseReqd;

        /// <remarks/>
        public string expiresAfter;

        /// <remarks/>
        public LicenseStatusType licenseStatus;

        /// <remarks/>
        public string contractEndDate;
    }
}
