<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamDeviceApplicationListCtrl" %>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvDeviceApplicationList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvDeviceApplicationList_RowDataBound" OnRowCommand="asp_grvDeviceApplicationList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblItemID" runat="server" Text='<%# Eval("ItemID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationNameHeader" runat="server" CommandName="ApplicationName" CommandArgument="1" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblApplicationName" runat="server" Text='<%# Eval("ApplicationName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblVersion" runat="server" Text='<%# Eval("Version") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationIDHeader" runat="server" CommandName="ApplicationID" CommandArgument="3" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblApplicationID" runat="server" Text='<%# Eval("ApplicationID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAppTypeHeader" runat="server" CommandName="AppType_Sort" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><%# Eval("AppType") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbInstalledDateHeader" runat="server" CommandName="InstalledDate_Sort" CommandArgument="5" /></HeaderTemplate>
<ItemTemplate><%# Eval("InstalledDate") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbStatusHeader" runat="server" CommandName="Status_Sort" CommandArgument="6" /></HeaderTemplate>
<ItemTemplate><%# Eval("Status") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbExpirationDateHeader" runat="server" CommandName="ExpirationDate_Sort" CommandArgument="7" /></HeaderTemplate>
<ItemTemplate><%# Eval("ExpirationDate") %></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
