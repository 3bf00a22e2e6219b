<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages.DamDeviceInfoPage" %>
<%@ Register TagPrefix="dam" TagName="DamDeviceApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamDeviceApplicationListCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<asp:Label ID="asp_lblDeviceInfoTitle" runat="server" />
<asp:Label ID="asp_lblDeviceNameHeader" runat="server" /><asp:Label ID="asp_lblDeviceName" runat="server" />
<asp:Label ID="asp_lblProductNameHeader" runat="server" /><asp:Label ID="asp_lblProductName" runat="server" />
<asp:Label ID="asp_lblLocationHeader" runat="server" /><asp:Label ID="asp_lblLocation" runat="server" />
<asp:Label ID="asp_lblIPAddressHeader" runat="server" /><asp:Label ID="asp_lblIPAddress" runat="server" />
<asp:Label ID="asp_lblIPV6AddressHeader" runat="server" /><asp:Label ID="asp_lblIPV6Address" runat="server" />
<dam:DamDeviceApplicationListCtrl ID="asp_DamDeviceApplicationListCtrl" runat="server" />
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
