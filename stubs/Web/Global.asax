<%-- Stand-in for the console's sign-in: every request is signed in as the user of the appSetting
     "SignedInUserId", which the plug-in reads through HttpContextKey ("user id"). --%>
<%@ Application Language="C#" %>
<script runat="server">
    protected void Application_BeginRequest(object sender, EventArgs e)
    {
        Context.Items["user id"] = System.Configuration.ConfigurationManager.AppSettings["SignedInUserId"];
    }
</script>
