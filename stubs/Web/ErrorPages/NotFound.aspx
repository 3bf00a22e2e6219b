<%-- Stand-in for the console's "page not found" page: a plain placeholder. --%>
<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">Page not found</asp:Content>
