namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.WS
{
	using System.Xml.Serialization;
	using System;
	
	
	/// <remarks>
	/// Notification header of the device update notification service (Notify_UpdateDevices).
	/// Nothing in the plug-in reads or sets its fields.
	/// </remarks>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/ns/active/iwemc/plugin/common/DeviceUpdateNotification")]
	public partial class NotificationInfo
	{
	}
}
