<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamNativeLicenseInfoCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamLicenseTargetDeviceCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamLicenseTargetDeviceCtrl.ascx" %>
<div id="div_errorMessage" runat="server" visible="false"><asp:Label ID="asp_lblErrorMessage" runat="server" /></div>
<asp:Label ID="asp_lbltableTitle" runat="server" />
<table id="asp_tblLicenseInfoTable" runat="server">
<tr><td><asp:Label ID="asp_lblNativeLicenseNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblNativeLicenseName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblNativeLicenseIDHeader" runat="server" /></td><td><asp:Label ID="asp_lblNativeLicenseID" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblNativeApplicationNameHeader" runat="server" /></td><td id="td_appList" runat="server"></td></tr>
<tr id="targetdev" runat="server"><td><asp:Label ID="asp_lblTargetDeviceHeader" runat="server" /></td><td><asp:Label ID="asp_lblTargetDevice" runat="server" /></td></tr>
</table>
<dam:DamLicenseTargetDeviceCtrl ID="LicenseTargetDeviceCtrl" runat="server" />
