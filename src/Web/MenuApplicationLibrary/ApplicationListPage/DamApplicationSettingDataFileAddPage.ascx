<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage.DamApplicationSettingDataFileAddPage" %>
<asp:Panel ID="asp_pnlValAppSettingDataFileAdd" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValAppSettingDataFileSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblSettingDataFileImportTableTitle" runat="server" />
<asp:RadioButton ID="asp_rdbFile" runat="server" GroupName="SettingDataFileAddType" />
<asp:RadioButton ID="asp_rdbSelect" runat="server" GroupName="SettingDataFileAddType" />
<div id="div_SettingDataFileImport">
<asp:Label ID="asp_lblSettingDataFileImportTitle" runat="server" />
<asp:Label ID="asp_lblPassCode" runat="server" /><asp:Label ID="asp_lblPassCodeError" runat="server" /><asp:TextBox ID="asp_txtPassCode" runat="server" TextMode="Password" />
<asp:Label ID="asp_lblSettingDataFileName" runat="server" /><asp:Label ID="asp_lblSettingDataFileError" runat="server" /><asp:FileUpload ID="SettingDataFileImportControl" runat="server" />
</div>
<div id="div_SettingDataFileList">
<asp:Label ID="asp_lblSettingDataFileSelectTitle" runat="server" />
<asp:Label ID="asp_lblSettingDataFileSelectHeader" runat="server" /><asp:Label ID="asp_lblSettingDataFileSelectError" runat="server" /><asp:DropDownList ID="asp_drpSettingDataFileList" runat="server" />
</div>
