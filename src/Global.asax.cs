/*
 * Sets up the web application at start: it registers the Web API settings and the global MVC
 * filters, then adds one default route that sends an empty path to the My controller's Index
 * action.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace BloodDonationSystem
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            // Each path splits into controller, action and an optional id; for example,
            // Admin/DeleteDon/a goes to controller Admin, action DeleteDon, with id a.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "My", action = "Index", id = UrlParameter.Optional });
        }
    }
}
