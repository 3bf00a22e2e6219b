<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamLicenseListCtrl" %>
<div id="asp_divFiltersBar" runat="server">
<asp:Label ID="asp_lblViewSelect" runat="server" />
<asp:DropDownList ID="asp_drpViewSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpViewSelect_SelectedIndexChanged" />
</div>
<asp:Panel ID="div_errorMessage" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<div id="div_warningMessage" runat="server" visible="false"><asp:Label ID="asp_lblWarningMessage" runat="server" /></div>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvLicenseList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvLicenseList_RowDataBound" OnRowCommand="asp_grvLicenseList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:RadioButton ID="asp_rdbButton" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbButton" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbLicenseNameHeader" runat="server" CommandName="LicenseName" CommandArgument="2" /></HeaderTemplate>
<ItemTemplate><asp:LinkButton ID="asp_lnbLicenseName" runat="server" Text='<%# Eval("LicenseName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbLicenseTypeNameHeader" runat="server" CommandName="LicenseTypeName" CommandArgument="3" /></HeaderTemplate>
<ItemTemplate><%# Eval("LicenseTypeName") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbTargetDeviceHeader" runat="server" CommandName="TargetDeviceNumberSort" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><%# Eval("TargetDeviceNumber") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbExpirationDateHeader" runat="server" CommandName="ExpirationDate_Sort" CommandArgument="5" /></HeaderTemplate>
<ItemTemplate><%# Eval("ExpirationDate") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbUseStateHeader" runat="server" CommandName="UseState_Sort" CommandArgument="6" /></HeaderTemplate>
<ItemTemplate><%# Eval("UseState") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAddDateTimeHeader" runat="server" CommandName="AddDateTimeSort" CommandArgument="7" /></HeaderTemplate>
<ItemTemplate><%# Eval("AddDateTime") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblLicenseKey" runat="server" Text='<%# Eval("LicenseKey") %>' /><asp:Label ID="asp_lblType" runat="server" Text='<%# Eval("Type") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblArchiveName" runat="server" Text='<%# Eval("ArchiveName") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgLicenseListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
