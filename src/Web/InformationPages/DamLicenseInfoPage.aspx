<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages.DamLicenseInfoPage" %>
<%@ Register TagPrefix="dam" TagName="DamLicenseInfoCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/License/DamLicenseInfoCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamNativeLicenseInfoCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/License/DamNativeLicenseInfoCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamLicensePackageInfoCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/License/DamLicensePackageInfoCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<div id="asp_divLicenseInfo" runat="server" visible="false"><dam:DamLicenseInfoCtrl ID="asp_DamLicenseInfoCtrl" runat="server" /></div>
<div id="asp_divNativeInfo" runat="server" visible="false"><dam:DamNativeLicenseInfoCtrl ID="asp_DamNativeLicenseInfoCtrl" runat="server" /></div>
<div id="asp_divPackageInfo" runat="server" visible="false"><dam:DamLicensePackageInfoCtrl ID="asp_DamLicensePackageInfoCtrl" runat="server" /></div>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
