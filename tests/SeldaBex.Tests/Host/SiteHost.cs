using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeldaBex.Tests.Host
{
    /// <summary>
    /// Plays the platform's part for a test: a fresh site folder (its own database and files), and a
    /// request context with a session that lasts for the whole test.
    /// </summary>
    public sealed class SiteHost : IDisposable
    {
        private readonly HttpSessionStateContainer session = new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

        public SiteHost()
        {
            Root = Path.Combine(Path.GetTempPath(), "seldabex-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "Files", "System", "LiveIntegration"));
            // A set-up site has an (empty) live integration configuration file.
            File.WriteAllText(Path.Combine(Root, "Files", "System", "LiveIntegration", "MelriVikLiveIntegration.Setup.xml"), "<Configurations />");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            NewRequest();
            HttpContext.Current.Application.Clear();
        }

        public string Root { get; }

        /// <summary>Starts a new request in the same session, with the given query string.</summary>
        public HttpContext NewRequest(string query = "", string page = "Default.aspx")
        {
            var context = new HttpContext(new SiteRequest(Root, page, query));
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            return context;
        }

        public string MapPath(string path) => Path.Combine(Root, path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));

        public void Dispose()
        {
            HttpContext.Current = null;
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        private class SiteRequest : SimpleWorkerRequest
        {
            private readonly string root;

            public SiteRequest(string root, string page, string query) : base("/", root, page, query, new StringWriter()) { this.root = root; }

            public override string MapPath(string virtualPath) => Path.Combine(root, virtualPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
