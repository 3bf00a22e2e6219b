<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamLicenseSelectCtrl" %>
<asp:Panel ID="asp_pnlValLicSelect" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValLicSelectSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:Label ID="asp_lblGridViewItemCount" runat="server" />
<asp:GridView ID="asp_grvLicenseList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvLicenseList_RowDataBound" OnRowCommand="asp_grvLicenseList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbButton" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbDeviceNameHeader" runat="server" CommandName="DeviceName" CommandArgument="1" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblDeviceName" runat="server" Text='<%# Eval("DeviceName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIPAddressHeader" runat="server" CommandName="IPAddress_Sort" CommandArgument="2" /></HeaderTemplate>
<ItemTemplate><%# Eval("IPAddress") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIPv6AddressHeader" runat="server" CommandName="IPv6Address_Sort" CommandArgument="3" /></HeaderTemplate>
<ItemTemplate><%# Eval("IPv6Address") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbSerialNoHeader" runat="server" CommandName="SerialNo" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblSerialNo" runat="server" Text='<%# Eval("SerialNo") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationNameHeader" runat="server" CommandName="ApplicationName" CommandArgument="5" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblApplicationName" runat="server" Text='<%# Eval("ApplicationName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblVersion" runat="server" Text='<%# Eval("Version") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbLicenseNameHeader" runat="server" CommandName="LicenseName" CommandArgument="7" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblLicenseName" runat="server" /><asp:DropDownList ID="asp_drpLicenseSelect" runat="server" Visible="false" AutoPostBack="true" OnSelectedIndexChanged="asp_drpLicenseSelect_SelectedIndexChanged" /><asp:Label ID="asp_lblLicenseError" runat="server" Visible="false" /><asp:Label ID="asp_lblApplicationError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblExpirationDate" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblLicenseKey" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblItemId" runat="server" Text='<%# Eval("ItemId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblAppType" runat="server" Text='<%# Eval("AppType") %>' /><asp:Label ID="asp_lblLicenseControlType" runat="server" Text='<%# Eval("LicenseControlType") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgLicenseListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
