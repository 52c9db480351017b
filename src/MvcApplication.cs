using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

// There is no Global.asax: the application registers its routes and views before it starts.
[assembly: PreApplicationStartMethod(typeof(BRARENEX.Web.MvcApplication), "Start")]

namespace BRARENEX.Web
{
    public class MvcApplication : HttpApplication
    {
        public static void Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { id = UrlParameter.Optional });
            ViewEngines.Engines.Insert(0, new CompiledViewEngine());
        }
    }
}

namespace ASP
{
    /// <summary>
    /// The application class, as ASP.NET would generate it from a Global.asax; the compiled views name it.
    /// </summary>
    public class global_asax : BRARENEX.Web.MvcApplication
    {
    }
}
