<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamAllAuthDeviceCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamAuthDevice" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamAuthDevice.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamWLSAuthMultiDeviceCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamWLSAuthMultiDeviceCtrl.ascx" %>
<asp:Panel ID="asp_pnlAuthDevicePage" runat="server"><dam:DamAuthDevice ID="DeviceAuthPage" runat="server" /></asp:Panel>
<asp:Panel ID="asp_pnlWLSAuthDevicePage" runat="server"><dam:DamWLSAuthMultiDeviceCtrl ID="DeviceWLSAuthPage" runat="server" /></asp:Panel>
