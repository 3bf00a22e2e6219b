<%@ WebService Language="C#" Class="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.WS.DeviceDataNotification" %>
