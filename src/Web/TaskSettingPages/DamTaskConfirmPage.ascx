<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages.DamTaskConfirmPage" %>
<%@ Register TagPrefix="dam" TagName="DamBackupApplicationListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Application/DamBackupApplicationListCtrl.ascx" %>
<asp:Panel ID="asp_pnlValTaskConfirm" runat="server" Visible="false">
<asp:Repeater ID="asp_lptValTaskConfirmSummary" runat="server"><ItemTemplate><%# Eval("ErrorMessage") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblTaskConfirmTitle" runat="server" />
<asp:Label ID="asp_lblTableName" runat="server" />
<table id="asp_tblTaskConfirmTable" runat="server">
<tr><td><asp:Label ID="asp_lblTaskNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblTaskName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblTaskCommentHeader" runat="server" /></td><td><asp:Label ID="asp_lblTaskComment" runat="server" /></td></tr>
<tr id="tr_NewTask" runat="server"><td><asp:Label ID="asp_lblNewTaskHeader" runat="server" /></td><td><asp:Label ID="asp_lblNewTask" runat="server" /></td></tr>
</table>
<asp:Label ID="asp_lblSceduleConfirmTitle" runat="server" />
<mc:ScheduleSet ID="ScheduleSet1" runat="server" />
<asp:Panel ID="asp_pnlStartOnInstall" runat="server" Visible="false">
<asp:Label ID="asp_lblStartOnInstall" runat="server" />
<asp:Label ID="asp_lblStartOnInstallTitle" runat="server" /><asp:Label ID="asp_lblStartOnInstallValue" runat="server" />
</asp:Panel>
<asp:Panel ID="asp_pnlVersionCheck" runat="server" Visible="false">
<asp:Label ID="asp_lblVersionCheck" runat="server" />
<asp:Label ID="asp_lblVersionCheckTitle" runat="server" /><asp:Label ID="asp_lblVersionCheckValue" runat="server" />
</asp:Panel>
<asp:Label ID="asp_lblAddressInputTitle" runat="server" />
<mc:AddressInput ID="AddressInput1" runat="server" />
<asp:Panel ID="asp_pnlTargetDevice" runat="server">
<asp:Label ID="asp_lblTargetDevice" runat="server" />
<table>
<tr id="asp_trDeviceGroupCount" runat="server" visible="false"><td><asp:Label ID="asp_lblDeviceGroupHeader" runat="server" /></td><td><asp:Label ID="asp_lblDeviceGroupCount" runat="server" /></td></tr>
<tr id="asp_trDeviceCount" runat="server" visible="false"><td><asp:Label ID="asp_lblDeviceHeader" runat="server" /></td><td><asp:Label ID="asp_lblDeviceCount" runat="server" /></td></tr>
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
<div id="asp_divDistAppList" runat="server"><dam:DamBackupApplicationListCtrl ID="BackupApplicationList" runat="server" /></div>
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
<asp:Label ID="asp_lblTargetAppli" runat="server" />
<asp:Label ID="asp_lblAppliHeader" runat="server" /><asp:Label ID="asp_lblAppliCount" runat="server" />
</asp:Panel>
