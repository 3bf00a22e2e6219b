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
        
        /// <remarks/>
        Aborted,
        
        /// <remarks/>
        ApplicationStatusBusy,
        
        /// <remarks/>
        ApplicationStatusInstalled,
        
        /// <remarks/>
        ApplicationStatusNull,
        
        /// <remarks/>
        ApplicationStatusStop,
        
        /// <remarks/>
        DISABLED,
        
        /// <remarks/>
        InstallFailure,
        
        /// <remarks/>
        LICENSEEXPIRED,
        
        /// <remarks/>
        MaxApp,
        
        /// <remarks/>
        NoLicense,
        
        /// <remarks/>
        NoResponse,
        
        /// <remarks/>
        NotCertified,
        
        /// <remarks/>
        NotInstalled,
        
        /// <remarks/>
        Registered,
        
        /// <remarks/>
        Running,
        
        /// <remarks/>
        StartError,
        
        /// <remarks/>
        Stop,
        
        /// <remarks/>
        Unconfirmed,
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        Unregistered,
        
        /// <remarks/>
        Unsupport,
        
        /// <remarks/>
        Verifing,
        
        /// <remarks/>
        WaitingStart,
        
        /// <remarks/>
        WaitingStop,
    }
}
