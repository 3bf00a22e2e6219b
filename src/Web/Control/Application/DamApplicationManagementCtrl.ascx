<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationManagementCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamApplicationListCtrl.ascx" %>
<table id="asp_selectTable" runat="server"><tr><td><asp:DropDownList ID="asp_drpViewSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpViewSelect_SelectedIndexChanged" /></td></tr></table>
<dam:DamApplicationListCtrl ID="AppListPage1" runat="server" />
