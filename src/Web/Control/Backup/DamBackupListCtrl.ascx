<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup.DamBackupListCtrl" %>
<asp:Panel ID="asp_pnlValBackup" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValBackupSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<div id="asp_divViewFilter" runat="server">
<asp:Label ID="asp_lblFilterTypeSelectTitle" runat="server" />
<asp:DropDownList ID="asp_drpFilterTypeSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpFilterTypeSelect_SelectedIndexChanged" />
<asp:Label ID="asp_lblFilterTitle" runat="server" />
<asp:DropDownList ID="asp_drpFilterSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpFilterSelect_SelectedIndexChanged" />
<span id="filterSetBtn"><asp:LinkButton ID="asp_lnbSimpleInput" runat="server" /></span>
<asp:LinkButton ID="asp_lnbFilterApply" runat="server" OnClick="asp_lnbFilterApply_Click"><asp:Image ID="asp_imgFilterApply" runat="server" /><asp:Label ID="asp_lblFilterApply" runat="server" /></asp:LinkButton>
<input type="hidden" id="backup_simpleExpand" name="backup_simpleExpand" value="1" />
<div id="simpleFilter">
<table id="asp_tabGetFromDeviceFilter" runat="server">
<tr><td><asp:Label ID="asp_lblBackupName" runat="server" /></td><td><asp:TextBox ID="asp_txtBackupName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblGetBackupFrom" runat="server" /></td><td><asp:TextBox ID="asp_txtGetBackupFrom" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblDeviceName" runat="server" /></td><td><asp:TextBox ID="asp_txtDeviceName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblIPAddressV4" runat="server" /></td><td><asp:TextBox ID="asp_txtIPAddressV4" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblIPAddressV6" runat="server" /></td><td><asp:TextBox ID="asp_txtIPAddressV6" runat="server" /></td></tr>
</table>
<table id="asp_tabImportFileFilter" runat="server">
<tr><td><asp:Label ID="asp_lblBackupNameImportFile" runat="server" /></td><td><asp:TextBox ID="asp_txtBackupNameImportFile" runat="server" /></td></tr>
</table>
</div>
</div>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<asp:Panel ID="asp_pnlAutoDelete" runat="server">
<asp:CheckBox ID="asp_chbAutoDelete" runat="server" AutoPostBack="true" OnCheckedChanged="asp_chbAutoDelete_CheckedChanged" />
<asp:Label ID="asp_lblAutoDeleteMessage" runat="server" />
</asp:Panel>
<asp:Panel ID="asp_pnlFilterSummary" runat="server">
<asp:Image ID="asp_imgFilterState" runat="server" /><asp:Label ID="asp_lblApplyTitle" runat="server" /><asp:Label ID="asp_lblApplyFilterName" runat="server" />
<asp:LinkButton ID="asp_lnbFilterCancel" runat="server" OnClick="asp_lnbFilterCancel_Click" />
</asp:Panel>
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvBackupList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false" OnRowDataBound="asp_grvBackupList_RowDataBound" OnRowCommand="asp_grvBackupList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:RadioButton ID="asp_rdbButton" runat="server" GroupName="BackupList" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbButton" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbBackupNameHeader" runat="server" CommandName="BackupName" CommandArgument="2" /></HeaderTemplate><ItemTemplate><asp:LinkButton ID="asp_lnbBackupName" runat="server" Text='<%# Eval("BackupName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbGetBackupFromHeader" runat="server" CommandName="GetBackupFrom" CommandArgument="3" /></HeaderTemplate><ItemTemplate><%# Eval("GetBackupFrom") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbDeviceNameHeader" runat="server" CommandName="DeviceName" CommandArgument="4" /></HeaderTemplate><ItemTemplate><%# Eval("DeviceName") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIpAddressHeader" runat="server" CommandName="IpAddress_Sort" CommandArgument="5" /></HeaderTemplate><ItemTemplate><%# Eval("IpAddress") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIpv6AddressHeader" runat="server" CommandName="Ipv6Address_Sort" CommandArgument="6" /></HeaderTemplate><ItemTemplate><%# Eval("Ipv6Address") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbConfigurationHeader" runat="server" CommandName="Configration_Sort" CommandArgument="7" /></HeaderTemplate><ItemTemplate><%# Eval("Configration") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbPreferenceHeader" runat="server" CommandName="Preference_Sort" CommandArgument="8" /></HeaderTemplate><ItemTemplate><%# Eval("Preference") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAddDateTimeHeader" runat="server" CommandName="AddDateTime_Sort" CommandArgument="9" /></HeaderTemplate><ItemTemplate><%# Eval("AddDateTime") %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="BackupType" />
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblBackupID" runat="server" Text='<%# Eval("BackupID") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
<asp:Image ID="asp_imgBackupListTop" runat="server" />
<asp:Literal ID="asp_litJScript" runat="server" />
<asp:Literal ID="asp_filterJScript" runat="server" />
