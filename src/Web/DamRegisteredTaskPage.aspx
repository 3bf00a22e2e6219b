<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamRegisteredTaskPage" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<mc:RegisteredTaskList ID="asp_registeredTaskList" runat="server" />
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
