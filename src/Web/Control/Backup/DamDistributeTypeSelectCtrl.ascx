<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup.DamDistributeTypeSelectCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamBackupApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamBackupApplicationListCtrl.ascx" %>
<asp:Panel ID="asp_pnlValDistributeTypeSelect" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValDistributeSelectSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblSelectAppTitle" runat="server" />
<asp:RadioButton ID="asp_rdbAllApplication" runat="server" GroupName="DistributeType" />
<asp:RadioButton ID="asp_rdbSelectApplication" runat="server" GroupName="DistributeType" />
<div id="ApplicationListDiv"><dam:DamBackupApplicationListCtrl ID="BackupApplicationList" runat="server" /></div>
