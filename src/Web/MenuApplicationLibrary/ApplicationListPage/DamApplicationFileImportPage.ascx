<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage.DamApplicationFileImportPage" %>
<asp:Panel ID="asp_pnlErrorDisp" runat="server" Visible="false">
<asp:Repeater ID="asp_rptErrorDisp" runat="server"><ItemTemplate><%# Eval("ErrorSummary") %></ItemTemplate></asp:Repeater>
</asp:Panel>
<asp:Label ID="asp_lblFileImportTableTitle" runat="server" />
<asp:Label ID="asp_lblFileName" runat="server" /><asp:FileUpload ID="FileImportControl" runat="server" />
