<%@ Page Language="C#" Inherits="DamLicDownloadPage" %>
<form id="form1" runat="server"></form>
