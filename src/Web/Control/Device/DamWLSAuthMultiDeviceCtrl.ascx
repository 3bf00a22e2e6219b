<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamWLSAuthMultiDeviceCtrl" %>
<asp:Panel ID="asp_pnlValAuthInfoInput" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValAuthInfoInputSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblAuthInfoInputTitle" runat="server" />
<asp:Label ID="asp_lblAuthTypeSelectHeader" runat="server" />
<asp:DropDownList ID="asp_drpAuthTypeSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpAuthTypeSelect_SelectedIndexChanged" />
<asp:Panel ID="asp_pnlAuthTable" runat="server">
<asp:Label ID="asp_lblSettingTableTitle" runat="server" />
<table id="asp_tblDomainAuthTable" runat="server">
<tr><td><asp:Label ID="asp_lblDomainNetBiosNameHeader" runat="server" /><asp:Label ID="asp_lblDomainNetBiosNameError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtDomainNetBiosName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblDomainAccountHeader" runat="server" /><asp:Label ID="asp_lblDomainAccountError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtDomainAccount" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblDomainPasswordHeader" runat="server" /><asp:Label ID="asp_lblDomainPasswordError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtDomainPassword" runat="server" TextMode="Password" /></td></tr>
</table>
<table id="asp_tblLocalAuthTable" runat="server">
<tr><td><asp:Label ID="asp_lblLocalAccountHeader" runat="server" /><asp:Label ID="asp_lblLocalAccountError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtLocalAccount" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblLocalPasswordHeader" runat="server" /><asp:Label ID="asp_lblLocalPasswordError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtLocalPassword" runat="server" TextMode="Password" /></td></tr>
</table>
<table id="asp_tblDAAuthTable" runat="server">
<tr><td><asp:Label ID="asp_lblDAAccountHeader" runat="server" /><asp:Label ID="asp_lblDAAccountError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtDAAccount" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblDAPasswordHeader" runat="server" /><asp:Label ID="asp_lblDAPasswordError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtDAPassword" runat="server" TextMode="Password" /></td></tr>
</table>
<table id="asp_tblBasicAuthTable" runat="server">
<tr><td><asp:Label ID="asp_lblBasicDomainNameHeader" runat="server" /><asp:Label ID="asp_lblBasicDomainNameError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtBasicDomainName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblBasicAccountHeader" runat="server" /><asp:Label ID="asp_lblBasicAccountError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtBasicAccount" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblBasicPasswordHeader" runat="server" /><asp:Label ID="asp_lblBasicPasswordError" runat="server" Visible="false" /></td><td><asp:TextBox ID="asp_txtBasicPassword" runat="server" TextMode="Password" /></td></tr>
</table>
<asp:LinkButton ID="asp_lnbCollectiveDataSet" runat="server" OnClick="asp_lnbCollectiveDataSet_Click" />
</asp:Panel>
<asp:Panel ID="asp_pnlValGridViewAuthInfoInput" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValGridViewAuthInfoInputSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvAuthMultiDeviceList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false" OnRowDataBound="asp_grvAuthMultiDeviceList_RowDataBound" OnRowCommand="asp_grvAuthMultiDeviceList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbButton" runat="server" /><asp:Label ID="asp_lblDeviceID" runat="server" Visible="false" Text='<%# Eval("DeviceId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbDeviceNameHeaer" runat="server" CommandName="DeviceName" CommandArgument="1" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblDeviceName" runat="server" Text='<%# Eval("DeviceName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIPAddressHeader" runat="server" CommandName="IPAddress_Sort" CommandArgument="2" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblIPAddress" runat="server" Text='<%# Eval("IPAddress") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIPv6AddressHeader" runat="server" CommandName="IPv6Address_Sort" CommandArgument="3" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblIPv6Address" runat="server" Text='<%# Eval("IPv6Address") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblDomainAuthNetBiosNameHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtDomainAuthNetBiosName" runat="server" /><asp:Label ID="asp_lblDomainAuthNetBiosNameError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblDomainAuthAccountHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtDomainAuthAccount" runat="server" /><asp:Label ID="asp_lblDomainAuthAccountError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblDomainAuthPasswordHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtDomainAuthPassword" runat="server" TextMode="Password" /><asp:Label ID="asp_lblDomainAuthPasswordError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblLocalAuthAccountHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtLocalAuthAccount" runat="server" /><asp:Label ID="asp_lbLocalAuthAccountError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblLocalAuthPasswordHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtLocalAuthPassword" runat="server" TextMode="Password" /><asp:Label ID="asp_lblLocalAuthPasswordError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblDAAuthAccountHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtDAAuthAccount" runat="server" /><asp:Label ID="asp_lblDAAuthAccountError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblDAAuthPasswordHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtDAAuthPassword" runat="server" TextMode="Password" /><asp:Label ID="asp_lblDAAuthPasswordError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblBasicAuthDomainNameHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtBasicAuthDomainName" runat="server" /><asp:Label ID="asp_lblBasicAuthDomainNameError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblBasicAuthAccountHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtBasicAuthAccount" runat="server" /><asp:Label ID="asp_lblBasicAuthAccountError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblBasicAuthPasswordHeader" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtBasicAuthPassword" runat="server" TextMode="Password" /><asp:Label ID="asp_lblBasicAuthPasswordError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="asp_lnbTestAuthentication" runat="server" CommandName="TestAuthentication" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbResultHeader" runat="server" CommandName="AuthResult_Sort" CommandArgument="15" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblAuthResult" runat="server" Text='<%# Eval("AuthResult") %>' /><asp:Label ID="asp_lblAuthResultSort" runat="server" Visible="false" Text='<%# Eval("AuthResult_Sort") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
<asp:Image ID="asp_imgAuthMultiDeviceListTop" runat="server" />
