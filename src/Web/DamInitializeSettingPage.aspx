<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamInitializeSettingPage" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:PluginInstallationResult ID="PluginInstallationResult1" runat="server" />
</asp:Content>
