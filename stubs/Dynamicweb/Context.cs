// Stand-in for the Dynamicweb platform's API: the request context over HttpContext.Current.
using System.Web;

namespace Dynamicweb
{
    public class Context
    {
        /// <summary>The current request's context, or null outside a request.</summary>
        public static HttpContextBase Current => HttpContext.Current == null ? null : new HttpContextWrapper(HttpContext.Current);
    }
}

namespace Dynamicweb.Environment
{
    public static class ExecutingContext
    {
        /// <summary>True inside a request that does not come from the admin pages.</summary>
        public static bool IsFrontEnd()
        {
            var path = HttpContext.Current?.Request.Path;
            return path != null && !path.StartsWith("/Admin", System.StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class RequestExtensions
    {
        public static string GetString(this HttpRequestBase request, string name) => request[name] ?? string.Empty;
    }
}

namespace Dynamicweb.Environment.Helpers
{
    public static class LinkHelper
    {
        public static string GetHttpDomain() => HttpContext.Current?.Request.Url.Host ?? string.Empty;
    }
}
