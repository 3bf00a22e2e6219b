<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamDeviceSelectContents" %>
<asp:Label ID="asp_lblDeviceTitle" runat="server" />
<asp:Panel ID="asp_pnlDeviceListArea" runat="server">
<mc:ToolBar ID="asp_toolBarDeviceList" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNaviDeviceList" runat="server" />
<asp:GridView ID="asp_grvDeviceList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false" OnRowDataBound="asp_grvDeviceList_RowDataBound" OnRowCommand="asp_grvDeviceList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbSelect" runat="server" /><asp:Label ID="asp_lblDeviceID" runat="server" Visible="false" Text='<%# Eval("DeviceID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbDeviceName_Header" runat="server" CommandName="DeviceName" CommandArgument="1" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblDeviceName" runat="server" Text='<%# Eval("DeviceName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbProductName_Header" runat="server" CommandName="ProductName" CommandArgument="2" /></HeaderTemplate><ItemTemplate><asp:LinkButton ID="asp_hypProductName" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIp_Header" runat="server" CommandName="Ip_Sort" CommandArgument="3" /></HeaderTemplate><ItemTemplate><%# Eval("Ip") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIpv6_Header" runat="server" CommandName="Ipv6_Sort" CommandArgument="4" /></HeaderTemplate><ItemTemplate><%# Eval("Ipv6") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbSerialNo_Header" runat="server" CommandName="SerialNo" CommandArgument="5" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblSerialNo" runat="server" Text='<%# Eval("SerialNo") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAppInfo_Header" runat="server" CommandName="AppInfoSort" CommandArgument="6" /></HeaderTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="asp_lnbDeviceDetail" runat="server" /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<mc:PagingNavigator ID="asp_lowerPagingNaviDeviceList" runat="server" />
<asp:Image ID="asp_imgDListTop" runat="server" />
</asp:Panel>
