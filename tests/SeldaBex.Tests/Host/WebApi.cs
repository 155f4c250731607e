using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Web.Mvc;
using System.Web.Routing;
using SeldaBex.Controllers;

namespace SeldaBex.Tests.Host
{
    /// <summary>
    /// Plays the platform's web host for the project's Web API controllers: at the first call it sets up the process-wide
    /// configuration as the host does at start (bin assemblies, attribute routes, then the project's area registration),
    /// and serves each call in memory through Web API's own pipeline, inside a site request for the same path.
    /// </summary>
    public static class WebApi
    {
        private static HttpClient client;

        /// <summary>Sends the request (path and query, JSON body if any) and returns the answer's body.</summary>
        public static string Send(SiteHost site, HttpMethod method, string pathAndQuery, string json = null)
        {
            lock (typeof(WebApi))
            {
                if (client == null)
                {
                    var config = GlobalConfiguration.Configuration;
                    // Outside ASP.NET, BuildManager finds no assemblies; the web host finds the bin folder's.
                    config.Services.Replace(typeof(IAssembliesResolver), new DefaultAssembliesResolver());
                    // Before the area's conventional routes, which would otherwise win and cannot reach attribute-routed actions.
                    config.MapHttpAttributeRoutes();
                    new ControllerRegistration().RegisterArea(new AreaRegistrationContext("MelriVik.WebAPI", RouteTable.Routes));
                    config.EnsureInitialized();
                    client = new HttpClient(new HttpServer(config));
                }
            }
            var parts = pathAndQuery.Split('?');
            site.NewRequest(parts.Length > 1 ? parts[1] : "", parts[0]);
            var request = new HttpRequestMessage(method, "http://localhost/" + pathAndQuery);
            if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            request.Properties["MS_HttpContext"] = new HttpContextWrapper(HttpContext.Current);
            return client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }
    }
}
