<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationListCtrl" %>
<asp:Panel ID="asp_pnlValApp" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValAppSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblGridViewTitle" runat="server" />
<mc:ToolBar ID="asp_toolBar" runat="server" />
<mc:ToolBar ID="asp_toolBarNoLEA" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:Label ID="asp_lblGridViewItemCount" runat="server" />
<asp:GridView ID="asp_grvApplicationList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false"
  OnRowDataBound="asp_grvApplicationList_RowDataBound" OnRowCommand="asp_grvApplicationList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><mc:RadioButtonEx ID="asp_rdbButton" runat="server" GroupName="asp_rdbButton" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="asp_chbButton" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationNameHeader" runat="server" CommandName="ApplicationName" CommandArgument="2" /></HeaderTemplate>
<ItemTemplate><asp:LinkButton ID="asp_lnbApplicationName" runat="server" Text='<%# Eval("ApplicationName") %>' /><asp:Label ID="asp_lblApplicationName" runat="server" Visible="false" Text='<%# Eval("ApplicationName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblVersion" runat="server" Text='<%# Eval("Version") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbApplicationIDHeader" runat="server" CommandName="ApplicationID" CommandArgument="4" /></HeaderTemplate>
<ItemTemplate><asp:Label ID="asp_lblApplicationID" runat="server" Text='<%# Eval("ApplicationID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAppTypeHeader" runat="server" CommandName="AppType_Sort" CommandArgument="5" /></HeaderTemplate>
<ItemTemplate><%# Eval("AppType") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbRedistributionHeader" runat="server" CommandName="Redistribution_Sort" CommandArgument="6" /></HeaderTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbSettingDataFileHeader" runat="server" CommandName="SettingDataFile_Sort" CommandArgument="7" /></HeaderTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbAddDateTimeHeader" runat="server" CommandName="AddDateTimeSort" CommandArgument="8" /></HeaderTemplate>
<ItemTemplate><%# Eval("AddDateTime") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="asp_lnbServletUrl" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="asp_lblItemID" runat="server" Text='<%# Eval("ItemID") %>' /><asp:Label ID="asp_lblAppTypeFlag" runat="server" Text='<%# Eval("AppTypeFlag") %>' /><asp:Label ID="asp_lblArchiveName" runat="server" Text='<%# Eval("ArchiveName") %>' /><asp:Label ID="asp_lblEnableWebUrlFlg" runat="server" Text='<%# Eval("EnableWebUrlFlg") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Image ID="asp_imgApplicationListTop" runat="server" />
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
