<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages.DamDeviceResultDetailsPage" %>
<%@ Register TagPrefix="dam" TagName="DamTargetAppResultListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamTargetAppResultListCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<asp:Panel ID="asp_pnlSucceed" runat="server">
<asp:Label ID="asp_lblSucceedMessage" runat="server" />
<div id="asp_noteSuccessContents" runat="server"><asp:Label ID="asp_lblSuccessContents" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="asp_pnlError" runat="server">
<asp:Label ID="asp_lblErrorMessage" runat="server" />
<asp:Label ID="asp_lblErrorContents" runat="server" />
</asp:Panel>
<asp:Label ID="asp_lblSubTitle" runat="server" />
<table id="asp_tblDeviceInfoTable" runat="server">
<tr><td><asp:Label ID="asp_lblDeviceNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblDeviceName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblProductNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblProductName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblLocationHeader" runat="server" /></td><td><asp:Label ID="asp_lblLocation" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblIPAddressHeader" runat="server" /></td><td><asp:Label ID="asp_lblIPAddress" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblMacAddressHeader" runat="server" /></td><td><asp:Label ID="asp_lblMacAddress" runat="server" /></td></tr>
</table>
<asp:Panel ID="asp_pnlGetBackup" runat="server" Visible="false">
<asp:Label ID="asp_lblGetBackupTitle" runat="server" />
<table id="asp_tblGetBackupTable" runat="server">
<tr><td><asp:Label ID="asp_lblGetBackupHeader" runat="server" /></td><td><asp:LinkButton ID="asp_lnbGetBackup" runat="server" /><asp:Label ID="asp_lblGetBackup" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="asp_pnlDistributeSettingData" runat="server" Visible="false">
<asp:Label ID="asp_lblDistributeSettingDataTitle" runat="server" />
<table id="asp_tblDistSettingTable" runat="server">
<tr><td><asp:Label ID="asp_lblDistBackupTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblDistBackupType" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblBackupNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblBackupName" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="asp_pnlDeleteSettingData" runat="server" Visible="false">
<asp:Label ID="asp_lblDeleteSettingDataTitle" runat="server" />
<table id="asp_tblDelSettingTable" runat="server">
<tr><td><asp:Label ID="asp_lblDelBackupTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblDelBackupType" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblGetApplicationTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblGetApplicationType" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="asp_pnlExecuteApplicationList" runat="server" Visible="false"><dam:DamTargetAppResultListCtrl ID="DamTargetAppListPage" runat="server" /></asp:Panel>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
