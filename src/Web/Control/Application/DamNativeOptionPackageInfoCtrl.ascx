<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamNativeOptionPackageInfoCtrl" %>
<asp:Label ID="asp_lblSubTitle" runat="server" />
<table id="asp_tblNativePackageInfoTable" runat="server">
<tr><td><asp:Label ID="asp_lblNativePackageNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblNativePackageName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblTargetNativeHeader" runat="server" /></td><td id="asp_tdNativeAppList" runat="server"></td></tr>
</table>
