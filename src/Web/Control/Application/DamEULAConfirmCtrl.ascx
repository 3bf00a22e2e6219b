<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamEULAConfirmCtrl" %>
<asp:Label ID="asp_lblEulaTitle" runat="server" />
<asp:Label ID="asp_lblChangeLanguage" runat="server" />
<asp:DropDownList ID="asp_drpLanguageSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="asp_drpLanguageSelect_SelectedIndexChanged" />
<asp:TextBox ID="asp_txtEulaMessage" runat="server" TextMode="MultiLine" ReadOnly="true" />
