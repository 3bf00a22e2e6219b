namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo")]
    public enum ApplicationStatusType {
        
        /// <remarks/>
        Installed,
        
        /// <remarks/>
        Started,
        
        /// <remarks/>
        Stopped,
        
        /// <remarks/>
        Starting,
        
        /// <remarks/>
        Stopping,
        
        /// <remarks/>
        Selected,
        
        /// <remarks/>
        Unselected,
        
        /// <remarks/>
        Uninstalled,
        
        /// <remarks/>
        Unknown,
    }
}
