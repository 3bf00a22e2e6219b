namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    public enum applicationSettingServiceType {
        
        /// <remarks/>
        UserPreferences,
        
        /// <remarks/>
        Configuration,
        
        /// <remarks/>
        Log,
        
        /// <remarks/>
        AccountRepository,
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    public enum LicenseCounterNamesType {
        
        /// <remarks/>
        PrintedImpressions,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-BW")]
        PrintedImpressionsBW,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-BW-Small")]
        PrintedImpressionsBWSmall,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-BW-Large")]
        PrintedImpressionsBWLarge,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-Color")]
        PrintedImpressionsColor,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-Color-Small")]
        PrintedImpressionsColorSmall,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-Color-Large")]
        PrintedImpressionsColorLarge,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-UniColor")]
        PrintedImpressionsUniColor,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-UniColor-Small")]
        PrintedImpressionsUniColorSmall,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PrintedImpressions-UniColor-Large")]
        PrintedImpressionsUniColorLarge,
        
        /// <remarks/>
        ScannedImpressions,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ScannedImpressions-BW")]
        ScannedImpressionsBW,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ScannedImpressions-Color")]
        ScannedImpressionsColor,
        
        /// <remarks/>
        ColorScan1,
        
        /// <remarks/>
        ColorScan2,
        
        /// <remarks/>
        ColorScan3,
        
        /// <remarks/>
        ColorScan4,
        
        /// <remarks/>
        BWScan1,
        
        /// <remarks/>
        BWScan2,
        
        /// <remarks/>
        BWScan3,
        
        /// <remarks/>
        BWScan4,
        
        /// <remarks/>
        FreeRegister1,
        
        /// <remarks/>
        FreeRegister2,
        
        /// <remarks/>
        FreeRegister3,
        
        /// <remarks/>
        FreeRegister4,
        
        /// <remarks/>
        FreeRegister5,
        
        /// <remarks/>
        FreeRegister6,
        
        /// <remarks/>
        FreeRegister7,
        
        /// <remarks/>
        FreeRegister8,
        
        /// <remarks/>
        FreeRegister9,
        
        /// <remarks/>
        FreeRegister10,
        
        /// <remarks/>
        FreeRegister11,
        
        /// <remarks/>
        FreeRegister12,
        
        /// <remarks/>
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/dynamicServiceLoading/dsldevice")]
    public enum LicenseStatusType {
        
        /// <remarks/>
        Installed,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Not Installed")]
        NotInstalled,
        
        /// <remarks/>
        Invalid,
        
        /// <remarks/>
        Overlimit,
        
        /// <remarks/>
        Unnecessary,
        
        /// <remarks/>
        Unknown,
    }
}
