<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup.DamBackupFileExportCtrl" %>
<asp:Panel ID="asp_pnlValBackupExport" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValBackupExportSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblBackupFileInfoTitle" runat="server" />
<asp:Label ID="asp_lblBackupFileName" runat="server" />
<asp:Label ID="asp_lblBackupFileNameValue" runat="server" />
<asp:Label ID="asp_lblSource" runat="server" />
<asp:Label ID="asp_lblSourceValue" runat="server" />
<asp:Label ID="asp_lblDeviceName" runat="server" />
<asp:Label ID="asp_lblDeviceNameValue" runat="server" />
<asp:Label ID="asp_lblIPv4Address" runat="server" />
<asp:Label ID="asp_lblIPv4AddressValue" runat="server" />
<asp:Label ID="asp_lblAddDateTime" runat="server" />
<asp:Label ID="asp_lblAddDateTimeValue" runat="server" />
<asp:Label ID="asp_lblPassCodeSettingTitle" runat="server" />
<asp:Label ID="asp_lblPassCode" runat="server" /><asp:Label ID="asp_lblPassCodeError" runat="server" Visible="false" />
<asp:TextBox ID="asp_txtPassCode" runat="server" TextMode="Password" />
<asp:Button ID="asp_btnExport" runat="server" />
