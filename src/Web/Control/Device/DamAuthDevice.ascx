<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamAuthDevice" %>
<asp:Panel ID="asp_pnlErrorDisp1" runat="server" Visible="false">
<asp:Repeater ID="asp_rptErrorDisp1" runat="server"><ItemTemplate><%# Eval("Summary") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblPasswordTitle" runat="server" />
<asp:Label ID="asp_lblSettingTableTitle" runat="server" />
<table id="Table1" runat="server">
<tr><td><asp:Label ID="asp_lblSetPasswordHeader" runat="server" /><asp:Label ID="asp_lblPasswordError" runat="server" /></td>
<td><asp:TextBox ID="asp_txtSetPassword" runat="server" TextMode="Password" /><asp:LinkButton ID="asp_lnbDataSet" runat="server" OnClick="asp_lnbDataSet_Click" /></td></tr>
</table>
<asp:Panel ID="asp_pnlErrorDispGridView1" runat="server" Visible="false">
<asp:Repeater ID="asp_rptErrorDispGridView1" runat="server"><ItemTemplate><%# Eval("Summary") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvAuthDevice" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false">
<Columns>
<asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="asp_lblDeviceId" runat="server" Text='<%# Eval("DeviceId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbSelect" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbName" runat="server" CommandName="DeviceName" CommandArgument="2" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblDeviceName" runat="server" Text='<%# Eval("DeviceName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIP" runat="server" CommandName="IPAddress_Sort" CommandArgument="8" /></HeaderTemplate><ItemTemplate><%# Eval("IPAddress") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIPV6" runat="server" CommandName="IPV6Address_Sort" CommandArgument="9" /></HeaderTemplate><ItemTemplate><%# Eval("IPV6Address") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblPass" runat="server" /></HeaderTemplate><ItemTemplate><asp:TextBox ID="asp_txtPassword" runat="server" TextMode="Password" /><asp:Label ID="asp_lblPasswordError" runat="server" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="asp_lnbTestAuthentication" runat="server" CommandName="TestAuthentication" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbResult" runat="server" CommandName="AuthResult_Sort" CommandArgument="7" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblAuthResult" runat="server" Text='<%# Eval("AuthResult") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
<asp:Image ID="asp_imgDeviceListTop" runat="server" />
