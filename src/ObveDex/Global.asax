<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        ObveDex.RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);
        ObveDex.BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
    }
</script>
