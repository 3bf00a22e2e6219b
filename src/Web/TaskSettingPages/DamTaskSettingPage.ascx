<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages.DamTaskSettingPage" %>
<asp:Panel ID="asp_pnlErrorDisp1" runat="server" Visible="false">
<asp:Repeater ID="asp_rptErrorDisp1" runat="server"><ItemTemplate><%# Eval("Summary") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblTaskTitle" runat="server" />
<asp:Label ID="asp_lblTaskName" runat="server" /><asp:Label ID="asp_lblTaskNameError" runat="server" Visible="false" />
<asp:TextBox ID="asp_txtTaskName" runat="server" /><asp:Label ID="asp_lblTaskNameLimit" runat="server" />
<asp:Label ID="asp_lblTaskComment" runat="server" /><asp:Label ID="asp_lblTaskCommentError" runat="server" Visible="false" />
<asp:TextBox ID="asp_txtTaskComment" runat="server" TextMode="MultiLine" /><asp:Label ID="asp_lblTaskCommentLimit" runat="server" />
<table><tr id="tr_NewTaskCheckBox" runat="server"><td><asp:CheckBox ID="asp_chbNewTask" runat="server" /></td></tr></table>
<asp:Label ID="asp_lblScheduleSetTitle" runat="server" />
<mc:ScheduleSet ID="ScheduleSet1" runat="server" />
<asp:Panel ID="asp_pnlStartOnInstall" runat="server" Visible="false">
<asp:Label ID="asp_lblStartOnInstallTitle" runat="server" />
<asp:CheckBox ID="asp_chbStartOnInstallTitle" runat="server" />
</asp:Panel>
<asp:Panel ID="asp_pnlVersionCheck" runat="server" Visible="false">
<asp:Label ID="asp_lblVersionCheckTitle" runat="server" />
<asp:CheckBox ID="asp_chbVersionCheck" runat="server" />
</asp:Panel>
<asp:Label ID="asp_lblInputAddressTitle" runat="server" />
<mc:AddressInput ID="AddressInput1" runat="server" />
