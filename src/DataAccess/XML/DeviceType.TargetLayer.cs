namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML {
    using System.Xml.Serialization;

    // The members of the device description (dsldevice schema) that the target layer (073) reads
    // besides those in DeviceType.cs: the DSLML version of the device ("2.0", "3.0", ...) and the
    // providers the device enables (an "ecomm" entry means the device runs the Eagle service).

    public partial class DeviceType {

        /// <remarks/>
        public string version;
    }

    public partial class DeviceFunctionInfoType {

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("provider", IsNullable=false)]
        public string[] enableProviders;
    }
}
