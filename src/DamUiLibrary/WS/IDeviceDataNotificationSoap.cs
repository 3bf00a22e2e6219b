namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.WS
{
	using System.Xml.Serialization;
	using System.Web.Services.Protocols;
	using System.Web.Services;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.Web.Services.WebServiceBindingAttribute(Name="DeviceDataNotificationSoap", Namespace="http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification")]
	public interface IDeviceDataNotificationSoap
	{
		/// <remarks/>
        [WebMethod]
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification/", RequestNamespace="http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification", ResponseNamespace="http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		void Notify_UpdateDevices(NotificationInfo notifyinfo, UpdateAction action, long[] deviceIds, long extra);
	}
}
