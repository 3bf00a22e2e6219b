<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.LicenseListPage.DamLicenseListPage" %>
<%@ Register TagPrefix="dam" TagName="DamLicenseListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/License/DamLicenseListCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamLicenseFileImportPage" Src="~/Plugin/DeviceApplicationManagement/MenuApplicationLibrary/LicenseListPage/DamLicenseFileImportPage.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<asp:MultiView ID="asp_mlvWizardPages" runat="server">
<asp:View ID="asp_viewLicListPage" runat="server"><dam:DamLicenseListCtrl ID="LicListPage" runat="server" /></asp:View>
<asp:View ID="asp_viewFileImportPage" runat="server"><dam:DamLicenseFileImportPage ID="FileImportPage" runat="server" /></asp:View>
<asp:View ID="asp_viewResultPage" runat="server">
<div id="div_success" runat="server"><asp:Label ID="asp_lblResult" runat="server" /></div>
<div id="div_error" runat="server"><asp:Image ID="asp_imgErrorIcon" runat="server" /><asp:Label ID="asp_lblResultError" runat="server" /></div>
</asp:View>
</asp:MultiView>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
