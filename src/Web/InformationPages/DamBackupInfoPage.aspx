<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages.DamBackupInfoPage" %>
<%@ Register TagPrefix="dam" TagName="DamBackupApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamBackupApplicationListCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<asp:Label ID="asp_lblSubTitle" runat="server" />
<table>
<tr><td><asp:Label ID="asp_lblBackupNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblBackupNameValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblBackupTypeHeader" runat="server" /></td><td><asp:DropDownList ID="asp_drpBackupTypeSelect" runat="server" Visible="false" AutoPostBack="true" OnSelectedIndexChanged="asp_drpSettingsTypeSelect_SelectedIndexChanged" /><asp:Label ID="asp_lblBackupTypeValue" runat="server" Visible="false" /></td></tr>
</table>
<div id="divGridview" runat="server" visible="false"><dam:DamBackupApplicationListCtrl ID="BackupApplicationList" runat="server" /></div>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
