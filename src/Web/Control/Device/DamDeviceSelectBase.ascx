<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamDeviceSelectBase" %>
<%@ Register TagPrefix="dam" TagName="DamDeviceSelectListTree" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamDeviceSelectListTree.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamDeviceSelectContents" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamDeviceSelectContents.ascx" %>
<asp:Panel ID="asp_pnlViewSelect" runat="server">
<asp:Label ID="asp_lblViewSelect" runat="server" />
<asp:DropDownList ID="asp_drpViewSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpViewSelect_SelectedIndexChanged" />
</asp:Panel>
<asp:Panel ID="asp_pnlValDev" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValDevSummary" runat="server"><ItemTemplate><%# Eval("Summary") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Panel ID="asp_pnlTreeSpace" runat="server"><dam:DamDeviceSelectListTree ID="Tree" runat="server" /></asp:Panel>
<dam:DamDeviceSelectContents ID="Contents" runat="server" />
