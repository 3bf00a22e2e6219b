<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages.DamRegisteredTaskDetailPage" %>
<%@ Register TagPrefix="dam" TagName="DamBackupApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamBackupApplicationListCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:RegisteredTaskSettings ID="asp_RegisteredTaskSettings" runat="server" />
<asp:Panel ID="asp_pnlAddressInput" runat="server">
<asp:Label ID="asp_lblRegistAddrInput" runat="server" />
<mc:AddressInput ID="asp_addrInputConfirm" runat="server" />
</asp:Panel>
<asp:Panel ID="asp_pnlStartOnInstall" runat="server" Visible="false">
<asp:Label ID="asp_lblStartOnInstall" runat="server" />
<asp:Label ID="asp_lblStartOnInstallTitle" runat="server" /><asp:Label ID="asp_lblStartOnInstallValue" runat="server" />
</asp:Panel>
<asp:Panel ID="asp_pnlVersionCheck" runat="server" Visible="false">
<asp:Label ID="asp_lblVersionCheck" runat="server" />
<asp:Label ID="asp_lblVersionCheckTitle" runat="server" /><asp:Label ID="asp_lblVersionCheckValue" runat="server" />
</asp:Panel>
<asp:Panel ID="asp_pnlTargetDevice" runat="server">
<asp:Label ID="asp_lblTargetDevice" runat="server" />
<table>
<tr id="asp_trDeviceGroupCount" runat="server" visible="false"><td><asp:Label ID="asp_lblSelectDeviceGroup" runat="server" /></td><td><asp:Label ID="asp_lblDeviceGroupCount" runat="server" /></td></tr>
<tr id="asp_trDeviceCount" runat="server" visible="false"><td><asp:Label ID="asp_lblSelectDevice" runat="server" /></td><td><asp:Label ID="asp_lblDeviceCount" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="asp_pnlGetBackupType" runat="server" Visible="false">
<asp:Label ID="asp_lblGetBackupTypeTitle" runat="server" />
<table>
<tr><td><asp:Label ID="asp_lblGetBackupTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblGetBackupTypeValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblGetBackupAppTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblGetBackupAppType" runat="server" /></td></tr>
<tr id="asp_trGetBackupAppCount" runat="server"><td><asp:Label ID="asp_lblGetBackupAppCountHeader" runat="server" /></td><td><asp:Label ID="asp_lblGetBackupAppCount" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="asp_pnlDistributeTarget" runat="server" Visible="false">
<asp:Label ID="asp_lblDistributeTargetTitle" runat="server" />
<asp:Label ID="asp_lblDistributeTargetHeader" runat="server" /><asp:Label ID="asp_lblDistributeTargetValue" runat="server" />
<asp:Label ID="asp_lblDistributeSettingDataHeader" runat="server" /><asp:Label ID="asp_lblDistributeSettingDataValue" runat="server" />
<asp:Label ID="asp_lblDistributeAppTypeHeader" runat="server" /><asp:Label ID="asp_lblDistributeAppTypeValue" runat="server" />
<div id="asp_divAppList" runat="server"><dam:DamBackupApplicationListCtrl ID="BackupApplicationList" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="asp_pnlDeleteSettingData" runat="server" Visible="false">
<asp:Label ID="asp_lblDeleteSettingDataTitle" runat="server" />
<table>
<tr><td><asp:Label ID="asp_lblDeleteBackupTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblDeleteBackupTypeValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblDeleteSelectAppTypeHeader" runat="server" /></td><td><asp:Label ID="asp_lblDeleteSelectAppType" runat="server" /></td></tr>
<tr id="asp_trDeleteSelectAppCount" runat="server"><td><asp:Label ID="asp_lblDeleteSelectAppCountHeader" runat="server" /></td><td><asp:Label ID="asp_lblDeleteSelectAppCount" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="asp_pnlSelectAppli" runat="server" Visible="false">
<asp:Label ID="asp_lblTargetApplication" runat="server" />
<asp:Label ID="asp_lblAppliHeader" runat="server" /><asp:Label ID="asp_lblAppliCount" runat="server" />
</asp:Panel>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
