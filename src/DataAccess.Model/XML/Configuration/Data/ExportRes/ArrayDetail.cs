namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data.ExportRes {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum ArrayDetail {
        
        /// <remarks/>
        @int,
        
        /// <remarks/>
        @long,
        
        /// <remarks/>
        @short,
        
        /// <remarks/>
        @char,
        
        /// <remarks/>
        @byte,
        
        /// <remarks/>
        @double,
        
        /// <remarks/>
        @float,
        
        /// <remarks/>
        boolean,
        
        /// <remarks/>
        String,

        /// <remarks/>
        Integer,
        
        /// <remarks/>
        Long,
        
        /// <remarks/>
        Short,
        
        /// <remarks/>
        Character,
        
        /// <remarks/>
        Byte,
        
        /// <remarks/>
        Double,
        
        /// <remarks/>
        Float,
        
        /// <remarks/>
        Boolean,
    }
}
