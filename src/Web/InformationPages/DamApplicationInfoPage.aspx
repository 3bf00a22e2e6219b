<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages.DamApplicationInfoPage" %>
<%@ Register TagPrefix="dam" TagName="DamApplicationInfoCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamApplicationInfoCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamNativeOptionPackageInfoCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamNativeOptionPackageInfoCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<div id="asp_divAppInfo" runat="server" visible="false"><dam:DamApplicationInfoCtrl ID="DamApplicationInfoCtrl1" runat="server" /></div>
<div id="asp_divNativePackageInfo" runat="server" visible="false"><dam:DamNativeOptionPackageInfoCtrl ID="DamNativeOptionPackageInfo" runat="server" /></div>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
