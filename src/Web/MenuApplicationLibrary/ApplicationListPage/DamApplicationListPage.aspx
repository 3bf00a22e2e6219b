<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage.DamApplicationListPage" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationManagementCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamApplicationManagementCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationFileImportPage" Src="~/Plugin/DeviceApplicationManagement/MenuApplicationLibrary/ApplicationListPage/DamApplicationFileImportPage.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationSettingDataFileAddPage" Src="~/Plugin/DeviceApplicationManagement/MenuApplicationLibrary/ApplicationListPage/DamApplicationSettingDataFileAddPage.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationServletUrlPage" Src="~/Plugin/DeviceApplicationManagement/MenuApplicationLibrary/ApplicationListPage/DamApplicationServletUrlPage.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamSettingDataFileApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamSettingDataFileApplicationListCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<asp:MultiView ID="asp_mlvWizardPages" runat="server">
<asp:View ID="asp_viewAppListPage" runat="server"><dam:DamApplicationManagementCtrl ID="AppManagementPage1" runat="server" /></asp:View>
<asp:View ID="asp_viewFileImportPage" runat="server"><dam:DamApplicationFileImportPage ID="FileImportPage" runat="server" /></asp:View>
<asp:View ID="asp_viewResultPage" runat="server">
<div id="div_success" runat="server"><asp:Label ID="asp_lblResult" runat="server" /></div>
<div id="div_error" runat="server"><asp:Image ID="asp_imgErrorIcon" runat="server" /><asp:Label ID="asp_lblResultError" runat="server" /></div>
</asp:View>
<asp:View ID="asp_viewSettingDataFileAddPage" runat="server"><dam:DamApplicationSettingDataFileAddPage ID="SettingDataFileAddPage" runat="server" /></asp:View>
<asp:View ID="asp_viewServletUrlPage" runat="server"><dam:DamApplicationServletUrlPage ID="ServletUrlPage" runat="server" /></asp:View>
<asp:View ID="asp_viewSettingDataFileApplicationPage" runat="server"><dam:DamSettingDataFileApplicationListCtrl ID="SettingDataFileApplicationListPage" runat="server" /></asp:View>
</asp:MultiView>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
