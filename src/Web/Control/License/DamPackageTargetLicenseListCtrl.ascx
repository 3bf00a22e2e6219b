<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamPackageTargetLicenseListCtrl" %>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvNativeLicenseList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvNativeLicenseList_RowDataBound" OnRowCommand="asp_grvNativeLicenseList_RowCommand">
<Columns>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbNativeLicenseNameHeader" runat="server" CommandName="NativeLicenseName" CommandArgument="0" /></HeaderTemplate>
<ItemTemplate><asp:LinkButton ID="asp_lnbNativeLicenseName" runat="server" Text='<%# Eval("NativeLicenseName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbTargetDeviceHeader" runat="server" CommandName="TargetDeviceNumberSort" CommandArgument="1" /></HeaderTemplate>
<ItemTemplate><%# Eval("TargetDeviceNumber") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblNativeLicenseKey" runat="server" Text='<%# Eval("NativeLicenseKey") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgLicenseListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
