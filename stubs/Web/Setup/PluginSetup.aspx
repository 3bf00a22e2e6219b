<%-- Stand-in for the console's plug-in installation: with a plug-in's files in place, the console runs the
     plug-in's initialize-setting page, handing it the version installed before in the request's items
     ("previous plugin version", 0 when none). Query: page (the plug-in's page), previous (that version). --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Context.Items["previous plugin version"] = int.Parse(Request.QueryString["previous"] ?? "0");
        Server.Transfer(Request.QueryString["page"]);
    }
</script>
