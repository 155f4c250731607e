/*
 * Checks the recommendation export that the import task runs after its imports. The first test
 * checks the XML written for a single e-mail recommendation. The second does a full run over
 * member carts, product views and e-mail responses recorded on the site. Helpers seed the data:
 * Member saves a user with a card number, Cart saves a cart or order with store fields and
 * backdates it, Mail saves a sent e-mail with responses and clicked links, and Sql writes rows
 * directly. The local Export function runs the task for one type and store, then summarises every
 * file in the output folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dynamicweb.Data;
using Dynamicweb.EmailMarketing;
using Dynamicweb.EmailMarketing.Statistics;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Mailing.Links;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using SeldaBex.Recommendations;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Job 13: the recommendations the import task exports after its imports, and their elements.</summary>
    public class RecommendationTests
    {
        [Fact]
        public void EmailMarketingRecommendationWritesClickedLinksOnlyWhenThereAreAny()
        {
            // An empty ClickedLinks list is the case where the element must be left out.
            var recommendation = new EmailMarketingRecommendation { EmailId = 7, EmailSubject = "Spring", ClickedLinks = new List<KeyValuePair<string, int>>() };
            Assert.Equal("<EmailMarketingRecommendation><EmailId>7</EmailId><EmailSubject>Spring</EmailSubject></EmailMarketingRecommendation>",
                recommendation.GetXElement().ToString(System.Xml.Linq.SaveOptions.DisableFormatting));

            recommendation.ClickedLinks.Add(new KeyValuePair<string, int>("/offers", 3));
            var links = recommendation.GetXElement().Element("ClickedLinks").Elements("ClickedLink");
            Assert.Collection(links, link =>
            {
                Assert.Equal("/offers", (string)link.Element("Url"));
                Assert.Equal(3, (int)link.Element("Clicked"));
            });
        }

        [Fact]
        public void RecommendationsAreExportedPerTypeForOneStoreAndAllStores()
        {
            using (var site = new SiteHost())
            using (var office = new BackOffice())
            {
                // What the platform recorded: members with and without a card, their carts, product views and the e-mails they responded to.
                new CustomField("AccessUser_CardID", "AccessUser", Types.Text).Save();
                // Created in this order so that Cart can write the collect-at store into
                // OrderFieldValues[0] and the ship-from store into [1].
                new OrderField { SystemName = "ClickAndCollectStore" }.Save(null);
                new OrderField { SystemName = "ShipFromLocalStore" }.Save(null);
                // Guest has no card number and never appears in the results, despite having a
                // cart, views and an e-mail response.
                int anna = Member("MO000001", "10021"), bjorn = Member("MO000002", "10022"), guest = Member("GUEST", null);
                Cart(anna, "S0001", null, "40000x2,40010x1");
                Cart(anna, null, "S0002", "40030x5");
                Cart(anna, "S0099", null, "40000x1"); // a store the back office does not have
                Cart(bjorn, null, "S0002", "40020x1,40010x1"); // a tie: the lower product id
                Cart(bjorn, "S0001", null, "40030x9", age: 30); // older than the period
                Cart(anna, "S0001", null, "40020x10", complete: true);
                Cart(guest, "S0001", null, "40020x3");
                Sql("INSERT INTO EcomProducts (ProductId, ProductLanguageId) VALUES ('40000', 'LANG1'), ('40010', 'LANG1'), ('40020', 'LANG1'), ('40030', 'LANG1')");
                Sql("INSERT INTO EcomGroups (GroupId, GroupLanguageId, GroupName) VALUES ('CUPS', 'LANG1', 'Cups'), ('SHIRTS', 'LANG1', 'Shirts'), ('SHOES', 'LANG1', 'Shoes'), ('COFFEE', 'LANG1', 'Coffee')");
                Sql("INSERT INTO EcomGroupProductRelation VALUES ('CUPS', '40000'), ('SHIRTS', '40010'), ('SHOES', '40020'), ('COFFEE', '40030')");
                // Maps each statistics session to a user, so views in s1 count for anna, s2 for
                // bjorn and s3 for guest.
                Sql("INSERT INTO Statv2Session VALUES ('s1', {0}), ('s2', {1}), ('s3', {2})", anna, bjorn, guest);
                foreach (var (session, product, views, age) in new[] { ("s1", "40000", 3, 0), ("s1", "40030", 1, 0), ("s2", "40020", 2, 0), ("s2", "40010", 5, 40) /* too old */, ("s3", "40030", 4, 0) })
                {
                    for (int i = 0; i < views; i++)
                    {
                        // One row per view, dated age days back, so the number of rows equals the
                        // view count.
                        Sql("INSERT INTO Statv2Object VALUES ({0}, 'eCom_Prod', {1}, {2})", session, product, DateTime.Now.AddDays(-age));
                    }
                }
                Mail("Spring", 3, "MO000001");
                Mail("Summer", 1, "MO000001,GUEST", "/summer=2,/unclicked=0"); // the newest e-mail of the member counts
                Mail("Winter", 60, "MO000002"); // older than the period
                var folder = Directory.CreateDirectory(site.MapPath("/Files/Recommendations")).FullName;
                string[] Export(string store, string type)
                {
                    // Each run uses a seven-day period, which is what makes the 30- and 40-day-old
                    // data and the 60-day-old e-mail too old.
                    Assert.True(ImportTests.Task(office.RetailUrl, "Enable recommendations and insights=True", "Recommendations for store=" + store, "Period=7", "Type=" + type, "Output path=Recommendations").Run());
                    // Each file becomes "store: card=items; ...", with each recommendation element
                    // read as its ProductId, else its GroupId, else its EmailSubject. Files are
                    // listed by name.
                    return Directory.GetFiles(folder).OrderBy(f => f).Select(f => Path.GetFileName(f).Replace(" recommendations.xml", ": ") + string.Join("; ", XElement.Load(f).Elements("Card")
                        .Select(c => c.Attribute("CardId").Value + "=" + string.Join(",", c.Elements().Select(r => (string)(r.Element("ProductId") ?? r.Element("GroupId") ?? r.Element("EmailSubject"))))))).ToArray();
                }

                // Only anna's S0001 cart counts here: bjorn's S0001 cart is too old, the completed
                // order does not count, and the S0099 cart belongs to no exported store.
                Assert.Equal(new[] { "S0001: 10021=40000" }, Export("S0001", "AbandonedCarts"));
                // Groups come from viewed products. Anna's three views of 40000 put CUPS ahead of
                // COFFEE, and bjorn's recent views are all of 40020 in SHOES because his 40010
                // views are too old. The same lines appear for each of the three stores.
                Assert.Equal(new[] { "S0001: 10021=CUPS; 10022=SHOES", "S0002: 10021=CUPS; 10022=SHOES", "S0003: 10021=CUPS; 10022=SHOES" }, Export("AllStores", "MostPopularProductGroup"));
                // One store: the other stores' files go.
                Assert.Equal(new[] { "S0002: 10021=Summer" }, Export("S0002", "EmailActivity"));
                // Only /summer is written, because the link with no clicks is left out.
                Assert.Equal("<ClickedLinks><ClickedLink><Url>/summer</Url><Clicked>2</Clicked></ClickedLink></ClickedLinks>",
                    XElement.Load(Path.Combine(folder, "S0002 recommendations.xml")).Descendants("ClickedLinks").Single().ToString(SaveOptions.DisableFormatting));
                // With All, each card lists its cart product, then its group, then its e-mail.
                // S0003 has no carts, so anna gets only CUPS and Summer there.
                var all = new[] { "S0001: 10021=40000,CUPS,Summer; 10022=SHOES", "S0002: 10021=40030,CUPS,Summer; 10022=40010,SHOES", "S0003: 10021=CUPS,Summer; 10022=SHOES" };
                Assert.Equal(all, Export("AllStores", "All"));
                // Nothing to export: the files stay.
                Assert.Equal(all, Export("S0003", "AbandonedCarts"));
            }
        }

        private static void Sql(string sql, params object[] args) => Database.ExecuteNonQuery(CommandBuilder.Create(sql, args));

        private static int Member(string externalId, string cardId)
        {
            var user = new User { UserName = externalId, ExternalID = externalId };
            // Single works because CardID is the only user custom field created in this test.
            user.CustomFieldValues.Single().Value = cardId;
            user.Save();
            return user.ID;
        }

        /// <summary>A cart (or completed order) collected at or shipped from a store, last changed age days ago; lines "product x quantity".</summary>
        private static void Cart(int user, string collectAt, string shipFrom, string lines, bool complete = false, int age = 0)
        {
            var cart = new Order { CustomerAccessUserId = user, IsCart = !complete, Complete = complete };
            cart.OrderFieldValues[0].Value = collectAt;
            cart.OrderFieldValues[1].Value = shipFrom;
            cart.OrderLines.AddRange(lines.Split(',').Select(l => new OrderLine(cart) { ProductId = l.Split('x')[0], Quantity = double.Parse(l.Split('x')[1]) }));
            Dynamicweb.Ecommerce.Services.Orders.Save(cart);
            // The modified date is overwritten with SQL after the save, so the age is what the
            // stored row holds.
            Sql("UPDATE EcomOrders SET OrderModified = {0} WHERE OrderId = {1}", DateTime.Now.AddDays(-age), cart.Id);
        }

        /// <summary>An e-mail sent age days ago with the responding users' external ids and its links "url=clicks".</summary>
        private static void Mail(string subject, int age, string responses, string links = "")
        {
            var email = new Email { Subject = subject, SentStartTime = DateTime.Now.AddDays(-age) };
            // Responses are keyed by external id, which Member uses as both the user name and the
            // ExternalID.
            email.Responses.AddRange(responses.Split(',').Select(r => new EmailResponse { AccessUserExternalID = r }));
            // RemoveEmptyEntries makes the default "" yield no links instead of one empty link.
            foreach (var link in links.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var clicks = new Link { OriginalUrl = link.Split('=')[0] };
                // Adds one click per repetition, all timestamped now, so "/unclicked=0" adds a
                // link with no clicks.
                clicks.Clicks.AddRange(Enumerable.Repeat(DateTime.Now, int.Parse(link.Split('=')[1])));
                email.Links.Add(clicks);
            }
            email.Save();
        }
    }
}
