namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo")]
    public enum MEAPApplicationCategoryType {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        System,
        
        /// <remarks/>
        SystemUpgrade,
        
        /// <remarks/>
        LoginService,
        
        /// <remarks/>
        CpLogin,
        
        /// <remarks/>
        Installer,
        
        /// <remarks/>
        Unknown,

        /// <remarks/>
        OptionProduct,

        /// <remarks/>
        JavaUI
    }
}
