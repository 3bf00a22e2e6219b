/*
 * XML serialization types for a PropertyList document, whose root holds repeated property
 * elements, each with a name and a value read as child elements.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PropertyList.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("PropertyList", Namespace="http://tempuri.org/PropertyList.xsd", IsNullable=false)]
    public class PropertyListType {
        
        /// <summary>
        /// Each repeated property element becomes one array entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("property")]
        public PropertyType[] Items;
    }
    

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PropertyList.xsd")]
    public class PropertyType {
        
        public string name;
        
        public string value;
    }
}
