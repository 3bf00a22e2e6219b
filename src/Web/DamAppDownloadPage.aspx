<%@ Page Language="C#" Inherits="DamAppDownloadPage" %>
<form id="form1" runat="server"></form>
