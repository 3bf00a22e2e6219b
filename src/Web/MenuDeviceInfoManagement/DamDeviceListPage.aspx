<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.DamDeviceListPage" %>
<%@ Register TagPrefix="dam" TagName="DamDeviceSelectBase" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamDeviceSelectBase.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<asp:MultiView ID="asp_mlvWizardPages" runat="server">
<asp:View ID="asp_viewDeviceList" runat="server"><dam:DamDeviceSelectBase ID="PageDeviceList" runat="server" /></asp:View>
<asp:View ID="asp_viewUpdateResultPage" runat="server"><asp:Label ID="asp_lblUpdateResult" runat="server" /></asp:View>
</asp:MultiView>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
