<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamWLSAuthDataSetCtrl" %>
<asp:Panel ID="asp_pnlErrorDisp" runat="server" Visible="false">
<asp:Repeater ID="asp_rptErrorDisp" runat="server"><ItemTemplate><%# Eval("ErrorSummary") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblWlsAuthSetTitle" runat="server" />
<table>
<tr><td><asp:Label ID="asp_lblWlsAuthTypeSelect" runat="server" /></td><td><asp:DropDownList ID="asp_drpWlsAuthType" runat="server" AutoPostBack="true" /></td></tr>
<tr id="asp_trDomainName" runat="server"><td><asp:Label ID="asp_lblDomainNameHeader" runat="server" /></td><td><asp:TextBox ID="asp_txtDomainName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblAccountHeader" runat="server" /></td><td><asp:TextBox ID="asp_txtAccount" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblPasswordHeader" runat="server" /></td><td><asp:TextBox ID="asp_txtPassword" runat="server" TextMode="Password" /></td></tr>
</table>
