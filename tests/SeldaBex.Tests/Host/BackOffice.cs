using System;
using System.Xml.Linq;
using SeldaBex.LiveIntegrationAddin;

namespace SeldaBex.Tests.Host
{
    /// <summary>
    /// Plays the back office's part for a test of the retail integration: fresh services (LsServicesHost, on the data as
    /// edited) and the site's retail live-integration settings saved by an admin, pointing at them. Needs a SiteHost around it.
    /// </summary>
    public sealed class BackOffice : IDisposable
    {
        public const string Store = "S0001";

        public BackOffice(Action<XDocument> editData = null)
        {
            Services = new LsServicesHost(editData);
            Settings().SaveSettings();
        }

        public LsServicesHost Services { get; }

        public string RetailUrl => Services.RetailUrl;

        /// <summary>
        /// The settings saved at the start: store S0001, loyalty club user group 1 and the caller's credentials (sent only
        /// to an https URL). Change and save them again as a test needs.
        /// </summary>
        public LiveIntegrationAddIn Settings() => new LiveIntegrationAddIn
        {
            WebServiceURI = RetailUrl, Store = Store, LoyaltyClubGroup = "1", MelriVikServiceClientUserName = "shop", MelriVikServiceClientPassword = "secret",
        };

        public void Dispose() => Services.Dispose();
    }
}
