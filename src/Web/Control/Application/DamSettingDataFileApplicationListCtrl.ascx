<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamSettingDataFileApplicationListCtrl" %>
<asp:Panel ID="asp_pnlValSettingDataFileAppList" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValSettingDataFileAppListSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblSettingDataFileTitle" runat="server" />
<table>
<tr><td><asp:Label ID="asp_lblSettingDataFileNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblSettingDataFileNameValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblFormatVersionHeader" runat="server" /></td><td><asp:Label ID="asp_lblFormatVersion" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblAppVersionHeader" runat="server" /></td><td id="td_appVersionList" runat="server"></td></tr>
<tr><td><asp:Label ID="asp_lblAppIdHeader" runat="server" /></td><td id="td_appIdList" runat="server"></td></tr>
</table>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:Label ID="asp_lblGridViewItemCount" runat="server" />
<asp:GridView ID="asp_grvApplicationList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvApplicationList_RowDataBound" OnRowCommand="asp_grvApplicationList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbButton" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationNameHeader" runat="server" CommandName="ApplicationName" CommandArgument="1" /></HeaderTemplate>
<ItemTemplate><asp:LinkButton ID="asp_lnbApplicationName" runat="server" Text='<%# Eval("ApplicationName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblVersion" runat="server" Text='<%# Eval("Version") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblError" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationIDHeader" runat="server" CommandName="ApplicationID" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblApplicationID" runat="server" Text='<%# Eval("ApplicationID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAppTypeHeader" runat="server" CommandName="AppType_Sort" CommandArgument="5" /></HeaderTemplate>
<ItemTemplate><%# Eval("AppType") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="asp_lblItemID" runat="server" Text='<%# Eval("ItemID") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgApplicationListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
