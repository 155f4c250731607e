/*
 * Tests that the customer center's order list and order details are filled from the running
 * back-office services for a signed-in member. WithMember builds a SiteHost and a BackOffice, adds
 * the CardID custom field, saves a member with card 10021 and signs that member in before running
 * the test body. History wraps one paged list call and returns the order numbers it rendered. The
 * tests call the add-ins' RetrieveItemsListFromRemoteSystem and
 * RetrieveItemDetailsFromRemoteSystem directly and read back template tags and loops. They start a
 * new request with site.NewRequest between calls, because a second list call in the same request
 * renders no rows.
 */
using System;
using System.Linq;
using Dynamicweb.Content;
using Dynamicweb.Frontend;
using Dynamicweb.Rendering;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Job 3: the customer center's order history and order details from the back office, on either live-integration add-in.</summary>
    public class CustomerCenterTests
    {
        /// <summary>
        /// Prefix shared by every loop the add-ins fill. The suffixes "Loop", "OrderLineLoop",
        /// "DiscountLineLoop" and "PaymentLineLoop" are appended to it to reach each loop.
        /// </summary>
        private const string Loop = "Ecom:IntegrationCustomerCenter.OpenOrder";

        /// <summary>A site with its retail settings saved, a running back office and the signed-in member with card 10021 (two sales entries).</summary>
        private static void WithMember(Action<SiteHost, User> test)
        {
            using (var site = new SiteHost())
            using (new BackOffice())
            {
                // The field is saved before the User is created. Single below throws unless the
                // member's custom field values hold exactly one entry named CardID.
                new CustomField("AccessUser_CardID", "AccessUser", Types.Text) { Name = "CardID" }.Save();
                var member = new User { UserName = "anna" };
                member.CustomFieldValues.Single(v => v.CustomField.Name == "CardID").Value = "10021";
                member.Save();
                User.SetCurrentExtranetUser(member);
                test(site, member);
            }
        }

        /// <summary>One page of the member's order history; the count is always of all the member's sales entries.</summary>
        private static string[] History(User member, int pageSize, int pageIndex)
        {
            var template = new Template();
            var total = 0;
            // total is passed by ref and set to the count of all the member's entries, whatever
            // pageSize and pageIndex are. The assertion below checks this on every call, including
            // the empty second call within one request.
            new LiveIntegrationAddIn().RetrieveItemsListFromRemoteSystem(template, "OpenOrder", member, pageSize, pageIndex, ref total);
            Assert.Equal(2, total);
            // An empty array means the list call rendered no rows.
            return template.GetLoop(Loop + "Loop").Iterations.Select(i => (string)i["OrderNumber"]).ToArray();
        }

        [Fact]
        public void MembersOrderHistoryAndOrderDetailsComeFromTheBackOffice()
        {
            WithMember((site, member) =>
            {
                // The current page view's area supplies the shop id that the list echoes back as
                // UrlShopID, here SHOP1.
                PageView.SetCurrent(new PageView { Area = new Area { EcomShopId = "SHOP1" } });
                var list = new Template();
                var total = 0;
                // A page size of 10 with page index 1 covers both entries, so one call returns the
                // whole history.
                new LiveIntegrationAddIn().RetrieveItemsListFromRemoteSystem(list, "OpenOrder", member, 10, 1, ref total);
                var orders = list.GetLoop(Loop + "Loop");
                Assert.Equal(2, total);
                // Newest first: CO000002 comes before CO000001.
                Assert.Equal(new[] { "CO000002", "CO000001" }, orders.Iterations.Select(i => i["OrderNumber"]));
                Assert.Equal(3483m, orders.Iterations[0]["OrderTotal"]);
                Assert.Equal("03 May 2024 16:05", orders.Iterations[0]["OrderCreationTime"]);
                Assert.Equal("S0002", orders.Iterations[0]["OrderStoreId"]);
                Assert.Equal(1000m, orders.Iterations[0]["OrderPointsUsedInOrder"]);
                Assert.Equal(387m, orders.Iterations[0]["OrderTotalDiscount"]);
                Assert.Equal(member.ID.ToString(), list.Tags["UrlUserID"]);
                Assert.Equal("SHOP1", list.Tags["UrlShopID"]);

                site.NewRequest();
                // The details come from the other add-in, LsActivityLiveIntegrationAddIn, for the
                // first order of the list above.
                var details = new LsActivityLiveIntegrationAddIn().RetrieveItemDetailsFromRemoteSystem(new Template(), "OpenOrder", member, "CO000002");
                Assert.Equal("CO000002", details.Tags["OrderNumber"]);
                Assert.Equal(true, details.Tags["ClickAndCollectOrder"]);
                Assert.Equal("Akureyri", details.Tags["ShipToAddressCity"]);
                Assert.Equal("Complete", details.Tags["OrderStatus"]);
                Assert.Equal(3137.84m, details.Tags["TotalNetAmount"]);
                Assert.Equal(29m, details.Tags["PointsRewarded"]);
                var line = details.GetLoop(Loop + "OrderLineLoop").Iterations.Single();
                Assert.Equal("40030", line["ItemNumber"]);
                Assert.Equal(3m, line["Quantity"]);
                Assert.Equal(1162.16m, line["NetPrice"]);
                Assert.Equal("Item", line["LineType"]);
                var discount = details.GetLoop(Loop + "DiscountLineLoop").Iterations.Single();
                Assert.Equal("P1001", discount["OfferNumber"]);
                Assert.Equal("Multibuy", discount["PeriodicDiscType"]);
                var payments = details.GetLoop(Loop + "PaymentLineLoop");
                // Payment lines keep the back office's order: the LOY payment of 1000, which
                // matches OrderPointsUsedInOrder in the list, comes before the ISK payment.
                Assert.Equal(new[] { "LOY", "ISK" }, payments.Iterations.Select(p => p["CurrencyCode"]));
                Assert.Equal(1000m, payments.Iterations[0]["FinalizedAmount"]);
                Assert.Equal(member.ID.ToString(), details.Tags["UrlUserID"]);

                // Another card's order is not shown.
                site.NewRequest();
                // CO000003 belongs to another card. The call does not fail; it fills no tags at
                // all.
                Assert.Empty(new LiveIntegrationAddIn().RetrieveItemDetailsFromRemoteSystem(new Template(), "OpenOrder", member, "CO000003").Tags);
            });
        }

        [Fact]
        public void OrderHistoryIsPagedNewestFirstAndFetchedOncePerRequest()
        {
            WithMember((site, member) =>
            {
                // With one entry per page, page index 1 holds the newest entry and page index 2
                // the next one.
                Assert.Equal(new[] { "CO000002" }, History(member, 1, 1));
                site.NewRequest();
                Assert.Equal(new[] { "CO000001" }, History(member, 1, 2));
                // The platform's module calls once per request: a second call in the same request renders nothing, with the first count.
                Assert.Empty(History(member, 1, 1));
                site.NewRequest();
                // Page index 0 gives the same page as page index 1.
                Assert.Equal(new[] { "CO000002" }, History(member, 1, 0));
                site.NewRequest();
                // With one entry per page and two entries, page 3 is past the end: it renders
                // nothing, while total stays 2.
                Assert.Empty(History(member, 1, 3));
                site.NewRequest();
                // Two per page fits both entries on page 1.
                Assert.Equal(new[] { "CO000002", "CO000001" }, History(member, 2, 1));
            });
        }
    }
}
