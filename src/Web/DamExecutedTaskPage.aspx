<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamExecutedTaskPage" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">
<mc:TopOperationBar ID="asp_topOperationBar" runat="server" />
<mc:Guidance ID="asp_guidance" runat="server" />
<mc:ExecutedTaskList ID="asp_executedTaskList" runat="server" />
<mc:BottomOperationBar ID="asp_bottomOperationBar" runat="server" />
</asp:Content>
