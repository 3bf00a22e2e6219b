namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.UI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum Property_Type {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Boolean,
        
        /// <remarks/>
        Integer,
        
        /// <remarks/>
        Short,
        
        /// <remarks/>
        Long,
        
        /// <remarks/>
        Float,
        
        /// <remarks/>
        Double,
        
        /// <remarks/>
        String,
        
        /// <remarks/>
        EnumInt,
        
        /// <remarks/>
        EnumShort,
        
        /// <remarks/>
        EnumLong,
        
        /// <remarks/>
        EnumFloat,
        
        /// <remarks/>
        EnumDouble,
        
        /// <remarks/>
        EnumString,
    }
}
