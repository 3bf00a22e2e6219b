namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.WS
{
	using System.Xml.Serialization;
	using System;
	using System.Web.Services.Protocols;
	using System.Web.Services;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification")]
	public enum UpdateAction
	{
		
		/// <remarks/>
		Deleted,
		
		/// <remarks/>
		UpdateDiscovered,
		
		/// <remarks/>
		UpdatebyOtherPI,
		
		/// <remarks/>
		Imported,
	}
}
