<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup.DamBackupFileImportCtrl" %>
<asp:Panel ID="asp_pnlValBackupImport" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValBackupImportSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblFileImportTableTitle" runat="server" />
<asp:Label ID="asp_lblBackupName" runat="server" /><asp:Label ID="asp_lblBackupNameError" runat="server" />
<asp:TextBox ID="asp_txtBackupName" runat="server" />
<asp:Label ID="asp_lblPassCode" runat="server" /><asp:Label ID="asp_lblPassCodeError" runat="server" />
<asp:TextBox ID="asp_txtPassCode" runat="server" TextMode="Password" />
<asp:Label ID="asp_lblFileName" runat="server" /><asp:Label ID="asp_lblFileNameError" runat="server" />
<asp:FileUpload ID="FileImportControl" runat="server" />
