/*
 * Checks that settings written by one add-in instance through SaveSettings are read back by a
 * second, separate instance through LoadSettings, for both the retail add-in and the activity
 * add-in. Each test works inside its own SiteHost. The returned XML is read through the Parameter
 * helper, which finds values by their display names rather than by property names.
 */
using System.Linq;
using System.Xml.Linq;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    public class LiveIntegrationSettingsTests
    {
        /// <summary>
        /// Picks the one Parameter child whose name attribute equals name and returns its value
        /// attribute. Single throws when no parameter, or more than one, carries that name, so a
        /// renamed or doubled parameter fails the test instead of yielding null.
        /// </summary>
        private static string Parameter(string xml, string name) =>
            (string)XElement.Parse(xml).Elements("Parameter").Single(p => (string)p.Attribute("name") == name).Attribute("value");

        [Fact]
        public void RetailSettingsSavedByOneAddInAreLoadedByTheNext()
        {
            using (new SiteHost())
            {
                new LiveIntegrationAddIn
                {
                    WebServiceURI = "http://127.0.0.1:1/UCService.svc", Store = "S0001", DestinationShop = "SHOP1", LoyaltyClubGroup = "7",
                    UseCaptureFromMelriVik = true, PreArrovedValidDaysNumber = 3, AnonymousCustomerName = "Guest",
                    MelriVikServiceClientUserName = "caller", MelriVikServiceClientPassword = "secret",
                }.SaveSettings();

                // A new instance, so the values checked below can only have come through storage,
                // not from the instance that saved them.
                var addIn = new LiveIntegrationAddIn();
                var xml = addIn.LoadSettings();

                Assert.Equal("http://127.0.0.1:1/UCService.svc", Parameter(xml, "Web service URL"));
                Assert.Equal("S0001", Parameter(xml, "Store"));
                Assert.Equal("SHOP1", Parameter(xml, "Destination Shop"));
                Assert.Equal("7", Parameter(xml, "LS Loyalty Club User Group"));
                // Non-string properties come back as text: true as "True" and the int 3 as "3".
                Assert.Equal("True", Parameter(xml, "Capture order payment from MelriVik"));
                Assert.Equal("3", Parameter(xml, "No. of days to extend preapproved valid date"));
                Assert.Equal("Guest", Parameter(xml, "Anonymous customer name"));
                Assert.Equal("caller", Parameter(xml, "Service caller user name"));
                Assert.Equal("secret", Parameter(xml, "Service caller user password"));
                // LoadSettings also fills the instance's own properties, not only the returned
                // XML.
                Assert.True(addIn.UseCaptureFromMelriVik);
            }
        }

        [Fact]
        public void ActivitySettingsSavedByOneAddInAreLoadedByTheNext()
        {
            using (new SiteHost())
            {
                new LsActivityLiveIntegrationAddIn { WebServiceURI = "http://127.0.0.1:1/Activity", LSActivityUsername = "booker", LSActivityPassword = "pw", LSActivityDomain = "SHOP" }.SaveSettings();

                var addIn = new LsActivityLiveIntegrationAddIn();
                var xml = addIn.LoadSettings();

                Assert.Equal("http://127.0.0.1:1/Activity", Parameter(xml, "Web service URL"));
                Assert.Equal("booker", Parameter(xml, "LSActivity Username"));
                Assert.Equal("pw", Parameter(xml, "LSActivity Password"));
                Assert.Equal("SHOP", Parameter(xml, "LSActivity Domain"));
                Assert.Equal("SHOP", addIn.LSActivityDomain);
            }
        }

        [Fact]
        public void AnEmptyAnonymousNameFallsBackToAnonymous()
        {
            using (new SiteHost())
            {
                // A single space counts as empty for this fallback.
                new LiveIntegrationAddIn { AnonymousCustomerName = " " }.SaveSettings();

                Assert.Equal("Anonymous", Parameter(new LiveIntegrationAddIn().LoadSettings(), "Anonymous customer name"));
            }
        }
    }
}
