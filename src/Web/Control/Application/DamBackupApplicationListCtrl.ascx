<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamBackupApplicationListCtrl" %>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvApplicationList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvApplicationList_RowDataBound" OnRowCommand="asp_grvApplicationList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblId" runat="server" Text='<%# Eval("ItemID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationNameHeader" runat="server" CommandName="ApplicationName" CommandArgument="1" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblAppName" runat="server" Text='<%# Eval("ApplicationName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationIdHeader" runat="server" CommandName="ApplicationID" CommandArgument="2" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblAppId" runat="server" Text='<%# Eval("ApplicationID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationTypeHeader" runat="server" CommandName="AppType_Sort" CommandArgument="3" /></HeaderTemplate><ItemTemplate><%# Eval("AppType") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:Label ID="asp_lblDistTargetHeader" runat="server" /><asp:LinkButton ID="asp_lnbDistTargetHeader" runat="server" CommandName="DistType_Sort" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><asp:CheckBox ID="asp_checkConf" runat="server" /><asp:Label ID="asp_lblConf" runat="server" /><asp:CheckBox ID="asp_checkPref" runat="server" /><asp:Label ID="asp_lblPref" runat="server" /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgApplicationListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
