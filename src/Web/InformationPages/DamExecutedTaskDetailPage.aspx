<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages.DamExecutedTaskDetailPage" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:ExecutedTaskSettings ID="asp_executedTaskSettings" runat="server" />
<div id="divGridview" runat="server" visible="false">
<asp:Label ID="asp_lblResultStatusTitle" runat="server" />
<mc:PagingNavigator ID="asp_upperPagingNavigator" runat="server" />
<asp:GridView ID="asp_grvResultDetailList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false">
<Columns>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbDevNameHeader" runat="server" CommandName="DevName" CommandArgument="0" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblDevName" runat="server" Text='<%# Eval("DevName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbResultHeader" runat="server" CommandName="Result_Sort" CommandArgument="1" /></HeaderTemplate><ItemTemplate><asp:LinkButton ID="asp_lnbResult" runat="server" Text='<%# Eval("Result") %>' /><asp:Label ID="asp_lblResult" runat="server" Text='<%# Eval("Result") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbProductNameHeader" runat="server" CommandName="ProductName" CommandArgument="2" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbLocationHeader" runat="server" CommandName="Location" CommandArgument="3" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblLocation" runat="server" Text='<%# Eval("Location") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIpHeader" runat="server" CommandName="IpSort" CommandArgument="4" /></HeaderTemplate><ItemTemplate><%# Eval("Ip") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbIpv6Header" runat="server" CommandName="Ipv6Sort" CommandArgument="5" /></HeaderTemplate><ItemTemplate><%# Eval("Ipv6") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><HeaderTemplate><asp:LinkButton ID="asp_lnbMacAddress" runat="server" CommandName="MacAddress" CommandArgument="6" /></HeaderTemplate><ItemTemplate><asp:Label ID="asp_lblMacAddress" runat="server" Text='<%# Eval("MacAddress") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="asp_lblDeviceID" runat="server" Text='<%# Eval("DeviceID") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<mc:PagingNavigator ID="asp_lowerPagingNavigator" runat="server" />
<asp:Image ID="asp_imgListTop" runat="server" />
</div>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
