<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamTargetAppResultListCtrl" %>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvApplicationList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvApplicationList_RowDataBound" OnRowCommand="asp_grvApplicationList_RowCommand">
<Columns>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationNameHeader" runat="server" CommandName="ApplicationName" CommandArgument="0" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblApplicationName" runat="server" Text='<%# Eval("ApplicationName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblVersion" runat="server" Text='<%# Eval("Version") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationExecuteResultHeader" runat="server" CommandName="ApplicationExecuteResult_Sort" CommandArgument="2" /></HeaderTemplate>
<ItemTemplate><%# Eval("ApplicationExecuteResult") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationIDHeader" runat="server" CommandName="ApplicationID" CommandArgument="3" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblApplicationID" runat="server" Text='<%# Eval("ApplicationID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAppTypeHeader" runat="server" CommandName="AppType_Sort" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><%# Eval("AppType") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblItemID" runat="server" Text='<%# Eval("ItemID") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgApplicationListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
