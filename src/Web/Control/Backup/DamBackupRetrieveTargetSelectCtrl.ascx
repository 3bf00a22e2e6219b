<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup.DamBackupRetrieveTargetSelectCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamTargetAppSelectCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamTargetAppSelectCtrl.ascx" %>
<asp:Panel ID="asp_pnlValBackupAppSelect" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValBackupAppSelectSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:CheckBox ID="asp_chkConfiguration" runat="server" />
<asp:CheckBox ID="asp_chkPreference" runat="server" />
<asp:Label ID="asp_lblSelectAppTitle" runat="server" />
<dam:DamTargetAppSelectCtrl ID="TargetAppSelectPage" runat="server" />
