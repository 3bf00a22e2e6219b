<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationInfoCtrl" %>
<asp:Label ID="asp_lblSubTitle" runat="server" />
<table id="asp_tblApplicationInfoTable" runat="server">
<tr><td><asp:Label ID="asp_lblApplicationNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblApplicationName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblVersionHeader" runat="server" /></td><td><asp:Label ID="asp_lblVersion" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblApplicationIDHeader" runat="server" /></td><td><asp:Label ID="asp_lblApplicationID" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblApplicationTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblApplicationType" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblManufacturerHeader" runat="server" /></td><td><asp:Label ID="asp_lblManufacturer" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblDescriptionHeader" runat="server" /></td><td><asp:Label ID="asp_lblDescription" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblConnectionHeader" runat="server" /></td><td><asp:Label ID="asp_lblConnection" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblUrlHeader" runat="server" /></td><td><asp:Label ID="asp_lblUrl" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblServletUrlHeader" runat="server" /></td><td><asp:Label ID="asp_lblServletUrl" runat="server" /></td></tr>
</table>
<asp:Panel ID="asp_pnlSettingDataFileInfo" runat="server" Visible="false">
<asp:Label ID="asp_lblSettingDataFileTitle" runat="server" />
<table id="asp_tblSettingDataFileInfoTable" runat="server">
<tr><td><asp:Label ID="asp_lblSettingDataFileNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblSettingDataFileName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblFormatVersionHeader" runat="server" /></td><td><asp:Label ID="asp_lblFormatVersion" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblAppVersionHeader" runat="server" /></td><td id="td_appVersionList" runat="server"></td></tr>
<tr><td><asp:Label ID="asp_lblRegisterDateHeader" runat="server" /></td><td><asp:Label ID="asp_lblRegisterDate" runat="server" /></td></tr>
</table>
</asp:Panel>
