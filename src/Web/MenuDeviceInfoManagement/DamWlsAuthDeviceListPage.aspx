<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.DamWlsAuthDeviceListPage" %>
<%@ Register TagPrefix="dam" TagName="DamWLSAuthDeviceListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamWLSAuthDeviceListCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamWLSAuthDataSetCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamWLSAuthDataSetCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<asp:MultiView ID="asp_mlvWizardPages" runat="server">
<asp:View ID="asp_viewWlsAuthDeviceList" runat="server"><dam:DamWLSAuthDeviceListCtrl ID="PageWlsAuthDeviceList" runat="server" /></asp:View>
<asp:View ID="asp_viewWlsAuthDataSetPage" runat="server"><dam:DamWLSAuthDataSetCtrl ID="PageWlsAuthDataSet" runat="server" /></asp:View>
</asp:MultiView>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
