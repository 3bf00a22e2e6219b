<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDataManagement.DamBackupFileListPage" %>
<%@ Register TagPrefix="dam" TagName="DamBackupListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Backup/DamBackupListCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamBackupFileImportCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Backup/DamBackupFileImportCtrl.ascx" %>
<%@ Register TagPrefix="dam" TagName="DamBackupFileExportCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Backup/DamBackupFileExportCtrl.ascx" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<asp:MultiView ID="asp_mlvWizardPages" runat="server">
<asp:View ID="asp_viewBackupListPage" runat="server"><dam:DamBackupListCtrl ID="BackupFileListPage" runat="server" /></asp:View>
<asp:View ID="asp_viewBackupImportPage" runat="server"><dam:DamBackupFileImportCtrl ID="BackupFileImportPage" runat="server" /></asp:View>
<asp:View ID="asp_viewBackupExportPage" runat="server"><dam:DamBackupFileExportCtrl ID="BackupFileExportPage" runat="server" /></asp:View>
</asp:MultiView>
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
