/*
 * Checks the live-integration add-in, the stock helper and the API handler against a running back
 * office, with a site host opened first and closed last around it. Each lookup is called the way a
 * page or template would call it, and the results are compared with the back office's data: store
 * ids, stock counts, offers, contacts, orders and translations. The first test also starts a bare
 * HttpListener that answers every request with a Basic challenge. It records the Authorization
 * header of each request, showing what the connection check sends when a service asks for
 * credentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Jobs 1, 11 and 20 against the retail service: connection test and store options, stock lookup, template look-ups.</summary>
    public class RetailBackOfficeTests
    {
        /// <summary>
        /// Loopback port 1, where nothing is expected to listen. Any call to this address fails to
        /// connect, so a result that still arrives must come from another URL.
        /// </summary>
        private const string ClosedUrl = "http://127.0.0.1:1/UCService.svc";

        [Fact]
        public void ConnectionTestPingsTheEnteredUrlAndStoreOptionsComeFromTheSavedOne()
        {
            // The nested using statements dispose BackOffice before SiteHost. backOffice.RetailUrl
            // is the address of the running retail service.
            using (new SiteHost())
            using (var backOffice = new BackOffice())
            {
                // The URL is only set on a fresh add-in, not saved, and the check still reaches
                // the running service and answers true.
                Assert.True(new LiveIntegrationAddIn { WebServiceURI = backOffice.RetailUrl }.IsWebServiceConnectionAvailable());
                // The check has no catch: a closed port throws rather than answering false.
                Assert.ThrowsAny<Exception>(() => new LiveIntegrationAddIn { WebServiceURI = ClosedUrl }.IsWebServiceConnectionAvailable());

                // Any entered URL makes the stores load, from the saved URL.
                var options = new LiveIntegrationAddIn { WebServiceURI = ClosedUrl }.GetOptions("Store");
                // The options' keys are an untyped collection, so they are cast and sorted before
                // comparing; the order in which stores arrive is not relied on.
                Assert.Equal(new[] { "S0001", "S0002", "S0003" }, options.Keys.Cast<string>().OrderBy(k => k));
                Assert.Equal("Akureyri Hafnarstraeti", options["S0002"]);
                // With no URL entered, no stores load and the options hold a single entry whose
                // key is empty.
                Assert.Equal(new[] { "" }, new LiveIntegrationAddIn().GetOptions("Store").Keys.Cast<string>());

                // Over plain http the caller's credentials are not sent, even to a service that asks for them.
                var url = $"http://127.0.0.1:{LsServicesHost.FreePort()}/";
                // The listener's background thread adds each request's Authorization header here,
                // or null when the request has none.
                var authorizations = new List<string>();
                // HttpListener prefixes must end in a slash, so url ends in '/' and the service
                // path is appended only when building WebServiceURI.
                using (var listener = new HttpListener { Prefixes = { url } })
                {
                    listener.Start();
                    // The loop answers every request with 401 and a Basic challenge until
                    // disposing the listener makes GetContext throw and end the task.
                    Task.Run(() =>
                    {
                        while (true)
                        {
                            var context = listener.GetContext();
                            authorizations.Add(context.Request.Headers["Authorization"]);
                            context.Response.StatusCode = 401;
                            context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"shop\"");
                            context.Response.Close();
                        }
                    });
                    // The 401 reply makes the connection check throw instead of answering.
                    Assert.ThrowsAny<Exception>(() => new LiveIntegrationAddIn { WebServiceURI = url + "UCService.svc" }.IsWebServiceConnectionAvailable());
                }
                // Exactly one request arrived, and it had no Authorization header, so the client
                // did not retry with credentials after the challenge. The list is read after the
                // listener is disposed, so no later request can be added to it.
                Assert.Equal(new string[] { null }, authorizations);
            }
        }

        [Fact]
        public void StockIsForTheVariantAfterOneCommaAndForEveryStoreWhenNoneIsGiven()
        {
            using (new SiteHost())
            using (new BackOffice())
            {
                // "40010,001" splits into item 40010 and variant 001. With no store given, every
                // store is listed, including S0003 at zero.
                Assert.Equal(new Dictionary<string, decimal> { ["S0001"] = 4, ["S0002"] = 1, ["S0003"] = 0 }, Helpers.GetStockStatusForProduct("40010,001"));
                // Without a variant the item's variants count together.
                Assert.Equal(new Dictionary<string, decimal> { ["S0001"] = 11, ["S0002"] = 3, ["S0003"] = 0 }, Helpers.GetStockStatusForProduct("40010"));
                // A store id narrows the map to that one key, and the variant still applies: this
                // gives 1, not the item total of 3.
                Assert.Equal(new Dictionary<string, decimal> { ["S0002"] = 1 }, Helpers.GetStockStatusForProduct("40010,001", "S0002"));
                // Two commas split off no variant.
                Assert.Equal(new Dictionary<string, decimal> { ["S0001"] = 11 }, Helpers.GetStockStatusForProduct("40010,001,X", "S0001"));
                // An item the back office does not know gives an empty map, not a zero entry for
                // the store.
                Assert.Empty(Helpers.GetStockStatusForProduct("99999", "S0001"));
            }
        }

        [Fact]
        public void TemplateLookUpsReadTheMembersOffersPointsOrdersAndTranslations()
        {
            // More translations than one page of the service's replication holds.
            using (new SiteHost())
            using (new BackOffice(d => d.Root.Element("retail").Element("translation").AddBeforeSelf(Enumerable.Range(1, 20).Select(i =>
                new XElement("translation", new XAttribute("key", "Item:X" + i + ":Description"), new XAttribute("languageCode", "IS"), new XAttribute("text", "X" + i))))))
            {
                // Each ApiHandler call below is passed the URL from Helpers.GetUrl explicitly.
                var url = Helpers.GetUrl();
                Assert.Equal(new[] { "Double points on tea cups", "Birthday voucher: 10% off" }, ApiHandler.GetPublishedOffers("10021", null, url).Select(o => o.Description));
                // Passing an item number keeps only the offers that apply to that item, so the
                // points offer drops out.
                Assert.Equal(new[] { "Birthday voucher: 10% off" }, ApiHandler.GetPublishedOffers("10021", "40010", url).Select(o => o.Description));
                Assert.Empty(ApiHandler.GetPublishedOffers("10022", null, url));
                Assert.Equal(2400, ApiHandler.GetPointsTotal("10021", url));

                var contact = ApiHandler.GetContact("10021", url);
                // The point balance is a long. The expected value is therefore 2400L, because
                // comparing boxed objects would treat an int 2400 as different.
                Assert.Equal(new object[] { "MO000001", "anna", null, "Gold", "Cup Club", null, 2400L },
                    new object[] { contact.Id, contact.UserName, contact.Password, contact.Account.Scheme.Description, contact.Account.Scheme.Club.Name, contact.Account.Scheme.NextScheme, contact.Account.PointBalance });
                Assert.Equal(new[] { "Member prices", "Free delivery" }, contact.Account.Scheme.Perks);
                // An unknown member id gives null rather than throwing.
                Assert.Null(ApiHandler.GetContact("99999", url));

                Assert.Equal(EcommerceService.SalesEntryStatus.Complete, ApiHandler.OrderStatusCheck(url, "CO000002").Status);
                // An unknown sales entry id gives null.
                Assert.Null(ApiHandler.OrderStatusCheck(url, "CO999999"));
                Assert.Equal("Stuttermabolur", ApiHandler.GetTranslations(BackOffice.Store, url).Single(t => t.Key == "Item:40010:Description").Text);
                // The 20 translations inserted above account for most of the 23. Reaching that
                // count shows the lookup read past the first replication page.
                Assert.Equal(23, ApiHandler.GetTranslations(BackOffice.Store, url).Length);
                Assert.Equal(0.5m, ApiHandler.GetPointRate(url));
                Assert.Equal(3, ApiHandler.GetImages(url).Images.Length);
                // Image link keys keep the item,variant form, as "40010,001" shows.
                Assert.Equal(new[] { "40000", "40010", "40010,001", "40040" }, ApiHandler.GetImageLinks(url).ImageLinks.Select(l => l.KeyValue));
                // Asking the store about item 40030 returns the two discounts that include it, in
                // this order.
                Assert.Equal(new[] { "3 bags of coffee: 10% off", "Cup and coffee: 5% off" }, ApiHandler.GetProactiveDiscounts(BackOffice.Store, url, new[] { "40030" }, null).Select(d => d.Description));
            }
        }
    }
}
