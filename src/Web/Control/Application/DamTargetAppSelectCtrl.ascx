<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamTargetAppSelectCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamApplicationListCtrl.ascx" %>
<asp:Panel ID="asp_pnlValTargetAppSelect" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValTargetAppSelectSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblSelectAppTitle" runat="server" />
<asp:RadioButton ID="asp_rdbAllApplication" runat="server" GroupName="TargetAppSelect" />
<asp:RadioButton ID="asp_rdbSelectApplication" runat="server" GroupName="TargetAppSelect" />
<div id="ApplicationListDiv"><dam:DamApplicationListCtrl ID="AppListPage" runat="server" /></div>
