<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete.DamUninstallApplicationWizard" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationManagementCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamApplicationManagementCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamAuthDevice" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamAuthDevice.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamTaskSettingPage" Src="~/Plugin/DeviceApplicationManagement/TaskSettingPages/DamTaskSettingPage.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamTaskConfirmPage" Src="~/Plugin/DeviceApplicationManagement/TaskSettingPages/DamTaskConfirmPage.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<asp:Panel ID="asp_pnlEditTask" runat="server" Visible="false"><asp:Image ID="asp_imgEditTask" runat="server" /><asp:Label ID="asp_lblEditTaskTitle" runat="server" /></asp:Panel>
<asp:MultiView ID="asp_mlvWizardPages" runat="server">
<asp:View ID="asp_viewAppSelectPage" runat="server"><dam:DamApplicationManagementCtrl ID="AppSelectPage" runat="server" /></asp:View>
<asp:View ID="asp_viewDeviceSelectPage" runat="server"><mc:DeviceSelect_ipv6 ID="DeviceSelectPage" runat="server" /></asp:View>
<asp:View ID="asp_viewAuthDevicePage" runat="server"><dam:DamAuthDevice ID="DeviceAuthPage" runat="server" /></asp:View>
<asp:View ID="asp_viewTaskSettingPage" runat="server"><dam:DamTaskSettingPage ID="TaskSettingPage" runat="server" /></asp:View>
<asp:View ID="asp_viewTaskConfirmPage" runat="server"><dam:DamTaskConfirmPage ID="TaskConfirmPage" runat="server" /></asp:View>
<asp:View ID="asp_viewTaskResultPage" runat="server"><asp:Label ID="asp_lblRegisterResult" runat="server" /></asp:View>
<asp:View ID="asp_viewFilterListPage" runat="server"><mc:DeviceSelectListFilter_ipv6 ID="PageFilterList" runat="server" /></asp:View>
<asp:View ID="asp_viewFilterDetailPage" runat="server"><mc:DeviceSelectFilterDetail_ipv6 ID="PageFilterDetail" runat="server" /></asp:View>
</asp:MultiView>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
