<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamLicenseTargetDeviceCtrl" %>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvDevice" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvDeviceList_RowDataBound" OnRowCommand="asp_grvDeviceList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblDeviceId" runat="server" Text='<%# Eval("DeviceId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbHeaderDeviceName" runat="server" CommandName="DeviceName" CommandArgument="1" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblDeviceName" runat="server" Text='<%# Eval("DeviceName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbHeaderSerialNo" runat="server" CommandName="SerialNo" CommandArgument="2" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblSerialNo" runat="server" Text='<%# Eval("SerialNo") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbHeaderProductName" runat="server" CommandName="ProductName" CommandArgument="3" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /><asp:LinkButton ID="asp_lnbProductName" runat="server" Visible="false" Text='<%# Eval("ProductName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbHeaderIPAddress" runat="server" CommandName="IPAddress_Sort" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><%# Eval("IPAddress") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbHeaderIPV6Address" runat="server" CommandName="IPV6Address_Sort" CommandArgument="5" /></HeaderTemplate>
<ItemTemplate><%# Eval("IPV6Address") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbHeaderLocation" runat="server" CommandName="Location" CommandArgument="6" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblLocation" runat="server" Text='<%# Eval("Location") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbHeaderUseState" runat="server" CommandName="UseState_Sort" CommandArgument="7" /></HeaderTemplate>
<ItemTemplate><%# Eval("UseState") %></ItemTemplate></asp:TemplateField>
<%-- 8-12: the other COLUMN members the info controls list; the table has no data for them --%>
<asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField />
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
