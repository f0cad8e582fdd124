// Stand-in for Microsoft.AspNet.FriendlyUrls, which NuGet here does not serve: only the members that
// RouteConfig calls. EnableFriendlyUrls serves ~/name.aspx at /name; the .aspx address keeps working.
using System.IO;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.UI;

namespace Microsoft.AspNet.FriendlyUrls
{
    /// <summary>
    /// Only Off exists here; the library's RedirectMode also has Permanent and Temporary, and this
    /// stub ignores the settings argument.
    /// </summary>
    public enum RedirectMode
    {
        Off
    }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class FriendlyUrlsExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            PaginaSinExtension pagina = new PaginaSinExtension();
            routes.Add(new Route("{pagina}", null, new RouteValueDictionary { { "pagina", pagina } }, pagina));
        }

        private class PaginaSinExtension : IRouteHandler, IRouteConstraint
        {
            public IHttpHandler GetHttpHandler(RequestContext requestContext)
            {
                return (IHttpHandler)BuildManager.CreateInstanceFromVirtualPath("~/" + requestContext.RouteData.Values["pagina"] + ".aspx", typeof(Page));
            }

            public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
            {
                return File.Exists(HostingEnvironment.MapPath("~/" + values[parameterName] + ".aspx"));
            }
        }
    }
}
