using System.Xml.Serialization;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.XML
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.selnevel.com/iWEMC/Plugin/DeviceApplicationManagement")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.selnevel.com/iWEMC/Plugin/DeviceApplicationManagement", IsNullable=false)]
    public class Settings {

        private SettingsLimit limitField;

        private string[] damTablesField;

        private SettingsStartOption startOptionField;

        private bool enableBasicField;

        private bool startSubDiscoveryField;

        private int downLoadUrlPortField;

        private int downLoadUrlPortForHTTPSField;

        private string downLoadUrlField;

        private string[] hideHelpField;

        private string[] nonCriticalDevicesField;
        
        public Settings() {
            this.enableBasicField = false;
            this.startSubDiscoveryField = true;
            this.downLoadUrlPortField = 80;
            this.downLoadUrlPortForHTTPSField = 443;
            this.downLoadUrlField = "HTTP";
        }
        
        public SettingsLimit Limit
        {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("TableName", IsNullable=false)]
        public string[] DamTables {
            get {
                return this.damTablesField;
            }
            set {
                this.damTablesField = value;
            }
        }
        
        public SettingsStartOption StartOption {
            get {
                return this.startOptionField;
            }
            set {
                this.startOptionField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableBasic {
            get {
                return this.enableBasicField;
            }
            set {
                this.enableBasicField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool StartSubDiscovery {
            get {
                return this.startSubDiscoveryField;
            }
            set {
                this.startSubDiscoveryField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(80)]
        public int DownLoadUrlPort
        {
            get
            {
                return this.downLoadUrlPortField;
            }
            set
            {
                this.downLoadUrlPortField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(443)]
        public int DownLoadUrlPortForHTTPS
        {
            get
            {
                return this.downLoadUrlPortForHTTPSField;
            }
            set
            {
                this.downLoadUrlPortForHTTPSField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute("HTTP")]
        public string DownLoadUrl
        {
            get
            {
                return this.downLoadUrlField;
            }
            set
            {
                this.downLoadUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("TargetLocale", IsNullable=false)]
        public string[] HideHelp {
            get {
                return this.hideHelpField;
            }
            set {
                this.hideHelpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("DeviceSpecificationID", IsNullable=false)]
        public string[] NonCriticalDevices {
            get {
                return this.nonCriticalDevicesField;
            }
            set {
                this.nonCriticalDevicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.selnevel.com/iWEMC/Plugin/DeviceApplicationManagement")]
    public class SettingsLimit {
        
        private int applicationField;
        
        private int licenseField;
        
        public SettingsLimit() {
            this.applicationField = 0;
            this.licenseField = 0;
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.selnevel.com/iWEMC/Plugin/DeviceApplicationManagement")]
    public class SettingsStartOption {
        
        private bool initializeInstallField;
        
        public SettingsStartOption() {
            this.initializeInstallField = true;
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool InitializeInstall {
            get {
                return this.initializeInstallField;
            }
            set {
                this.initializeInstallField = value;
            }
        }
    }
}
