<%-- Stand-in for the console's menu top page (the plug-in links to it with ?MenuId=): a plain placeholder. --%>
<%@ Page Language="C#" MasterPageFile="~/PageMaster.master" %>
<asp:Content ContentPlaceHolderID="Contents" runat="server">Menu top</asp:Content>
