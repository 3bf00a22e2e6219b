<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage.DamApplicationServletUrlPage" %>
<asp:Panel ID="asp_pnlValServletUrl" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValServletUrlSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblAppInfoTableTitle" runat="server" />
<table>
<tr><td><asp:Label ID="asp_lblApplicationNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblApplicationName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblApplicationVersionHeader" runat="server" /></td><td><asp:Label ID="asp_lblApplicationVersion" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblApplicationIdHeader" runat="server" /></td><td><asp:Label ID="asp_lblApplicationId" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblServletUrlHeader" runat="server" /></td><td><asp:Label ID="asp_lblServletUrlError" runat="server" /><asp:TextBox ID="asp_txtServletUrl" runat="server" /><asp:Label ID="asp_lblServletUrlSpecifiedGuidance" runat="server" /></td></tr>
</table>
<asp:Label ID="asp_lblDeviceTitle" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvDeviceList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvDeviceList_RowDataBound" OnRowCommand="asp_grvDeviceList_RowCommand">
<Columns>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbDeviceName_Header" runat="server" CommandName="DeviceName" CommandArgument="0" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblDeviceName" runat="server" Text='<%# Eval("DeviceName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbProductName_Header" runat="server" CommandName="ProductName" CommandArgument="1" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIp_Header" runat="server" CommandName="Ip_Sort" CommandArgument="2" /></HeaderTemplate>
<ItemTemplate><%# Eval("Ip") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIpv6_Header" runat="server" CommandName="Ipv6_Sort" CommandArgument="3" /></HeaderTemplate>
<ItemTemplate><%# Eval("Ipv6") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="asp_lnbServletUrl" runat="server" Text='<%# Eval("UrlIp") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="asp_lblDeviceID" runat="server" Text='<%# Eval("DeviceID") %>' /><asp:Label ID="asp_lblUrlIp" runat="server" Text='<%# Eval("UrlIp") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgDListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
