<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamDeviceSelectListTree" %>
<mc:GroupTree ID="GroupTreeView" runat="server" />
