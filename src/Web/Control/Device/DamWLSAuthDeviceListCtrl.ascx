<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamWLSAuthDeviceListCtrl" %>
<div id="ViewFilter" runat="server">
<asp:Label ID="asp_lblFilterTitle" runat="server" />
<asp:DropDownList ID="asp_drpFilterSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpFilterSelect_SelectedIndexChanged" />
<span id="filterSetBtn"><asp:LinkButton ID="asp_lnbSimpleInput" runat="server" /></span>
<input type="hidden" id="backup_simpleExpand" name="backup_simpleExpand" />
<div id="simpleFilter">
<asp:Label ID="asp_lblFilterDevName" runat="server" /><asp:TextBox ID="asp_txtFilterDevName" runat="server" />
<asp:Label ID="asp_lblFilterLocation" runat="server" /><asp:TextBox ID="asp_txtFilterLocation" runat="server" />
<asp:Label ID="asp_lblFilterIpv4" runat="server" /><asp:TextBox ID="asp_txtFilterIpv4" runat="server" />
<asp:Label ID="asp_lblFilterIpv6" runat="server" /><asp:TextBox ID="asp_txtFilterIpv6" runat="server" />
<asp:Label ID="asp_lblFilterAuthType" runat="server" /><asp:DropDownList ID="asp_drpFilterAuthType" runat="server" />
</div>
<asp:Image ID="asp_imgFilterApply" runat="server" /><asp:Label ID="asp_lblFilterApply" runat="server" />
<asp:LinkButton ID="asp_lnbFilterApply" runat="server" OnClick="asp_lnbFilterApply_Click" />
</div>
<asp:Label ID="asp_lblWlsAuthDeviceListTitle" runat="server" />
<asp:Panel ID="asp_pnlFilterSummary" runat="server">
<asp:Image ID="asp_imgFilterState" runat="server" /><asp:Label ID="asp_lblApplyTitle" runat="server" /><asp:Label ID="asp_lblApplyFilterName" runat="server" />
<asp:LinkButton ID="asp_lnbFilterCancel" runat="server" OnClick="asp_lnbFilterCancel_Click" />
</asp:Panel>
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvWlsAuthDeviceList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvWlsAuthDeviceList_RowDataBound" OnRowCommand="asp_grvWlsAuthDeviceList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblDeviceId" runat="server" Text='<%# Eval("DeviceId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbSelect" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbName" runat="server" CommandName="DeviceName" CommandArgument="2" /></HeaderTemplate><ItemTemplate><%# Eval("DeviceName") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbLocation" runat="server" CommandName="Location" CommandArgument="3" /></HeaderTemplate><ItemTemplate><%# Eval("Location") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIP" runat="server" CommandName="IPAddress_Sort" CommandArgument="9" /></HeaderTemplate><ItemTemplate><%# Eval("IPAddress") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIPV6" runat="server" CommandName="IPV6Address_Sort" CommandArgument="10" /></HeaderTemplate><ItemTemplate><%# Eval("IPV6Address") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbSetAuthType" runat="server" CommandName="SetAuthType" CommandArgument="6" /></HeaderTemplate><ItemTemplate><%# Eval("SetAuthType") %><asp:Label ID="asp_lblSetAuthType_Value" runat="server" Visible="false" Text='<%# Eval("SetAuthType_Value") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="asp_lnbTestAuthentication" runat="server" CommandName="TestAuthentication" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbResult" runat="server" CommandName="AuthResult_Sort" CommandArgument="8" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblAuthResult" runat="server" Text='<%# Eval("AuthResult") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgDeviceListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
<asp:Literal ID="asp_litJScript" runat="server" />
