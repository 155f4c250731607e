/*
 * Runs the product and user template extenders and the price provider inside a SiteHost, and
 * checks the tags, loop iterations and prices they produce. Discount tests insert rows into
 * EcomDiscount with AddDiscount, set the current page view's shop, and read the MultiBuyDiscounts
 * loop back through RenderProductPage. The stock and price tests use site.NewRequest to show what
 * is kept per request: the web store's stock and each product's price are looked up once and
 * reused until a new request starts. Retail settings come either from Site, which points at an
 * unserved port, or from a running BackOffice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dynamicweb.Content;
using Dynamicweb.Data;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Products;
using Dynamicweb.Frontend;
using Dynamicweb.Rendering;
using Dynamicweb.Security.UserManagement;
using SeldaBex.EcommerceService;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.Products;
using SeldaBex.Templates;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Job 10: the product page (multi-buy discounts loop), the user page and the price provider.</summary>
    public class TemplateTests
    {
        private const string DiscountLoop = "MelriVik:MultiBuyDiscounts";
        /// <summary>
        /// Shared product with a default price of 100, which the price test divides by each
        /// currency's rate.
        /// </summary>
        private static readonly Product Item = new Product { Id = "PROD1", Number = "ITEM1", LanguageId = "LANG1", DefaultPrice = 100 };

        /// <summary>A site whose retail settings name the web store S0001 at a back office that is not reachable.</summary>
        private static SiteHost Site()
        {
            var site = new SiteHost();
            // FreePort gives a port with nothing listening, so the discount tests run without any
            // retail service answering.
            new LiveIntegrationAddIn { WebServiceURI = $"http://127.0.0.1:{LsServicesHost.FreePort()}/UCService.svc", Store = "S0001" }.SaveSettings();
            return site;
        }

        private static Template ProductPage(Product product)
        {
            var template = new Template();
            // IsDetailView true makes this the product page; the discount test shows that a list
            // view renders no discounts.
            new MelriVikProductTemplateExtender { Product = product, IsDetailView = true }.ExtendTemplate(template);
            return template;
        }

        [Fact]
        public void ProductPageShowsTheWebStoresStockOncePerRequestAndKeepsTheChosenShop()
        {
            using (var site = new SiteHost())
            using (var backOffice = new BackOffice())
            {
                // The query string picks shop S0002, which then stays the selected shop.
                site.NewRequest("SelectedShopId=S0002");
                var shirt = new Product { Id = "PROD40010", Number = "40010,003" };
                // The stock for item 40010 variant 003 in the selected shop, as a decimal.
                Assert.Equal(7m, ProductPage(shirt).Tags["Ecom:Product.Stock"]);
                Assert.Equal("S0002", Helpers.GetSelectedShopId());
                // An item the back office has no stock entry for gets no tag.
                Assert.False(ProductPage(new Product { Id = "PROD9", Number = "99999" }).Tags.ContainsKey("Ecom:Product.Stock"));

                // After the back office stops, the render still shows 7, so the first answer was
                // kept for the rest of the request.
                backOffice.Dispose();
                Assert.Equal(7m, ProductPage(shirt).Tags["Ecom:Product.Stock"]);
                // A new request asks again; the failed call leaves the tag out.
                site.NewRequest("ResetSelectedShop=true");
                Assert.False(ProductPage(shirt).Tags.ContainsKey("Ecom:Product.Stock"));
                // ResetSelectedShop=true clears the chosen shop.
                Assert.Null(Helpers.GetSelectedShopId());
            }
        }

        /// <summary>A discount row as the import leaves it in EcomDiscount (10% from 2 items on PROD1), with the given columns changed.</summary>
        private static void AddDiscount(string name, object columns = null)
        {
            // Base column values for one discount row. columns overrides or adds entries by
            // property name, so an anonymous object can set any EcomDiscount column.
            var values = new Dictionary<string, object>
            {
                ["DiscountName"] = name, ["DiscountActive"] = "True", ["DiscountType"] = 1, ["DiscountPercentage"] = 10, ["DiscountProductQuantity"] = 2,
                ["DiscountLanguageId"] = "LANG1", ["DiscountShopId"] = "SHOP1", ["DiscountProductsAndGroups"] = "[some][p:PROD1,][p:PROD2,V1]",
            };
            // Copies each property of the anonymous object into the dictionary. A null columns
            // argument leaves the base values unchanged.
            foreach (var property in columns?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0]) values[property.Name] = property.GetValue(columns);
            var keys = values.Keys.ToList();
            // Builds a parameterised INSERT with numbered placeholders in key order and passes the
            // values in the same order. For three keys, the statement ends VALUES ({0}, {1}, {2}).
            Database.ExecuteNonQuery(CommandBuilder.Create($"INSERT INTO EcomDiscount ({string.Join(", ", keys)}) VALUES ({string.Join(", ", keys.Select((k, i) => "{" + i + "}"))})",
                keys.Select(k => values[k]).ToArray()));
        }

        /// <summary>The product page as the platform renders it on a page of shop SHOP1; the loop's iterations.</summary>
        private static List<Dictionary<string, object>> RenderProductPage(string shopId = "SHOP1")
        {
            // The discounts are filtered by the shop id of the current page view's area. A null
            // shopId gives a page without a shop.
            PageView.SetCurrent(new PageView { Area = new Area { EcomShopId = shopId } });
            // An empty loop in the template is enough for the extender to fill in the loop's
            // iterations.
            var template = new Template($"<!--@LoopStart({DiscountLoop})--><!--@LoopEnd({DiscountLoop})-->");
            new MelriVikProductTemplateExtender { Product = Item, IsDetailView = true }.ExtendTemplate(template);
            return template.GetLoop(DiscountLoop).Iterations;
        }

        /// <summary>
        /// Sorting the names makes the comparisons independent of the order in which discounts are
        /// read.
        /// </summary>
        private static string[] Names(List<Dictionary<string, object>> iterations) => iterations.Select(i => (string)i["Ecom:Product.Discount.Name"]).OrderBy(n => n).ToArray();

        [Fact]
        public void ProductPageListsTheProductsMultiBuyDiscountsWithTheirQuantity()
        {
            using (Site())
            {
                // The campaign name is stored as the number 2 and comes back as the string "2".
                AddDiscount("Two for 10%", new { DiscountCampaignName = 2, DiscountValidFrom = DateTime.Today.AddDays(-1), DiscountValidTo = DateTime.Today.AddDays(30) });
                // With type 0 the value tag is the amount, 5, not the base row's percentage of 10.
                AddDiscount("Three save 5", new { DiscountType = 0, DiscountAmount = 5.0, DiscountProductQuantity = 3 });
                // This discount covers only PROD2, so it is not listed for PROD1.
                AddDiscount("Other product", new { DiscountProductsAndGroups = "[some][p:PROD2,V1]" });
                AddDiscount("Inactive", new { DiscountActive = "False" });

                // Sorting by name puts "Three save 5" at index 0 and "Two for 10%" at index 1.
                var discounts = RenderProductPage().OrderBy(i => (string)i["Ecom:Product.Discount.Name"]).ToList();

                Assert.Equal(new[] { "Three save 5", "Two for 10%" }, Names(discounts));
                Assert.Equal("Amount", discounts[0]["Ecom:Product.Discount.Type"]);
                Assert.Equal(5.0, discounts[0]["Ecom:Product.Discount.Value"]);
                // Values and quantities come back as doubles, even though the row was given
                // integers.
                Assert.Equal(3.0, discounts[0]["Ecom:Product.Discount.ProductQuantity"]);
                Assert.Equal("Percentage", discounts[1]["Ecom:Product.Discount.Type"]);
                Assert.Equal(10.0, discounts[1]["Ecom:Product.Discount.Value"]);
                Assert.Equal(2.0, discounts[1]["Ecom:Product.Discount.ProductQuantity"]);
                Assert.Equal("AtLeast", discounts[1]["Ecom:Product.Discount.ProductQuantifier"]);
                Assert.Equal("2", discounts[1]["Ecom:Product.Discount.CampaignName"]);
                Assert.Equal(DateTime.Today.AddDays(30), discounts[1]["Ecom:Product.Discount.ValidTo"]);
                // Each iteration also carries the product's number and a currency.
                Assert.Equal("ITEM1", discounts[1]["Ecom:Product.Number"]);
                Assert.Equal("GBP", discounts[1]["Ecom:Product.Discount.Currency"]);

                // Without the loop in the template, or outside the detail view, nothing is rendered.
                var noLoop = new Template();
                new MelriVikProductTemplateExtender { Product = Item, IsDetailView = true }.ExtendTemplate(noLoop);
                var listView = new Template($"<!--@LoopStart({DiscountLoop})--><!--@LoopEnd({DiscountLoop})-->");
                new MelriVikProductTemplateExtender { Product = Item }.ExtendTemplate(listView);
                Assert.Empty(noLoop.GetLoop(DiscountLoop).Iterations);
                Assert.Empty(listView.GetLoop(DiscountLoop).Iterations);
            }
        }

        [Fact]
        public void AnonymousVisitorsSeeOnlyUnboundDiscountsAndMembersAlsoTheirOwnAndTheirGroups()
        {
            using (var site = Site())
            {
                // Gold holds the member and Silver holds no one. One discount is unbound; each of
                // the others is bound to one group or one user.
                var gold = new Group("Gold");
                gold.Save();
                var silver = new Group("Silver");
                silver.Save();
                var member = new User { UserName = "anna" };
                member.Save();
                var other = new User { UserName = "bjorn" };
                other.Save();
                gold.AddUser(member.ID);
                gold.Save();
                AddDiscount("everyone");
                AddDiscount("gold", new { DiscountAccessUserGroupId = gold.ID });
                AddDiscount("silver", new { DiscountAccessUserGroupId = silver.ID });
                AddDiscount("anna", new { DiscountAccessUserId = member.ID });
                AddDiscount("bjorn", new { DiscountAccessUserId = other.ID });

                // An anonymous visitor gets only the unbound discount.
                Assert.Equal(new[] { "everyone" }, Names(RenderProductPage()));

                site.NewRequest();
                User.SetCurrentExtranetUser(member);
                // The member gets the unbound discount, their own user discount and their group's
                // discount, but not the other user's or the empty group's.
                Assert.Equal(new[] { "anna", "everyone", "gold" }, Names(RenderProductPage()));
            }
        }

        [Fact]
        public void DiscountsOutsideTheVisitorsCurrencyShopDatesLanguageOrCountryAreLeftOut()
        {
            using (var site = Site())
            {
                // EUR becomes the default currency with rate 1. The row with "eur" shows that
                // currency codes are compared without regard to case.
                Dynamicweb.Ecommerce.Services.Currencies.Save(new Currency { Code = "EUR", Rate = 1, IsDefault = true });
                AddDiscount("in: any currency, shop, dates, language and country", new { DiscountShopId = "", DiscountLanguageId = "" });
                AddDiscount("in: shop SHOP1");
                AddDiscount("in: currency eur", new { DiscountCurrencyCode = "eur" });
                AddDiscount("out: currency GBP", new { DiscountCurrencyCode = "GBP" });
                // An order-total threshold excludes a discount only when it is set in another
                // currency. A zero threshold, as in the next row, ignores the currency named with
                // it.
                AddDiscount("in: order total in EUR", new { DiscountOrderTotalPrice = 100, DiscountOrderTotalPriceCurrencyCode = "EUR" });
                AddDiscount("out: order total in GBP", new { DiscountOrderTotalPrice = 100, DiscountOrderTotalPriceCurrencyCode = "GBP" });
                AddDiscount("in: no order total, GBP named", new { DiscountOrderTotalPrice = 0, DiscountOrderTotalPriceCurrencyCode = "GBP" });
                AddDiscount("out: shop SHOP2", new { DiscountShopId = "SHOP2" });
                // Validity is checked against the current time, not just today's date, so rows a
                // minute either side fall in or out.
                AddDiscount("in: started now, ends in a minute", new { DiscountValidFrom = DateTime.Now, DiscountValidTo = DateTime.Now.AddMinutes(1) });
                AddDiscount("out: starts tomorrow", new { DiscountValidFrom = DateTime.Today.AddDays(1) });
                AddDiscount("out: ended a minute ago", new { DiscountValidTo = DateTime.Now.AddMinutes(-1) });
                AddDiscount("out: language LANG2", new { DiscountLanguageId = "LANG2" });
                // GB is kept and DK dropped, so in this setup the visitor counts as being in GB.
                AddDiscount("in: country GB", new { DiscountCountryCode2 = "GB" });
                AddDiscount("out: country DK", new { DiscountCountryCode2 = "DK" });

                Assert.Equal(new[] { "in: any currency, shop, dates, language and country", "in: country GB", "in: currency eur", "in: no order total, GBP named",
                    "in: order total in EUR", "in: shop SHOP1", "in: started now, ends in a minute" }, Names(RenderProductPage()));

                // On a page without a shop only the discounts for every shop remain.
                site.NewRequest();
                // Only the first row has an empty shop id; every other row keeps SHOP1 from the
                // base values.
                Assert.Equal(new[] { "in: any currency, shop, dates, language and country" }, Names(RenderProductPage(null)));
            }
        }

        [Fact]
        public void UserPageShowsTheMembersBirthdayAndGender()
        {
            using (var site = new SiteHost())
            {
                var template = new Template();
                new MelriVikUserTemplateExtender().ExtendTemplate(template);
                // Without a member contact in the session the extender adds no tags.
                Assert.Empty(template.Tags);

                // The extender reads a MemberContact from the session key MelriVikUser, and the
                // gender is rendered as its enum name.
                site.NewRequest().Session["MelriVikUser"] = new MemberContact { BirthDay = new DateTime(1990, 5, 17), Gender = Gender.Female };
                new MelriVikUserTemplateExtender().ExtendTemplate(template);
                Assert.Equal(new DateTime(1990, 5, 17), template.Tags["UserManagement:User.BirthDay"]);
                Assert.Equal("Female", template.Tags["UserManagement:User.Gender"]);
            }
        }

        [Fact]
        public void PriceIsTheDefaultPriceInTheCurrencyFoundOncePerRequestAndProduct()
        {
            using (var site = new SiteHost())
            {
                var provider = new ProductPriceProvider();
                var half = new Currency { Code = "EUR", Rate = 0.5 };
                var price = provider.FindPrice(Item, 1, "", half, null, null);
                // The price is the default price divided by the rate: 100 / 0.5 = 200. The result
                // carries the very currency object that was passed in.
                Assert.Equal(200, price.Price);
                Assert.Same(half, price.Currency);
                // The same request keeps the first price for the product, whatever the currency; another product gets its own.
                Assert.Same(price, provider.FindPrice(Item, 5, "", new Currency { Code = "DKK", Rate = 2 }, null, null));
                // A different product is priced on its own: 50 / 2 = 25.
                Assert.Equal(25, provider.FindPrice(new Product { Id = "PROD2", DefaultPrice = 50 }, 1, "", new Currency { Code = "DKK", Rate = 2 }, null, null).Price);

                site.NewRequest();
                // In a new request the product is priced again, now in DKK: 100 / 2 = 50.
                Assert.Equal(50, provider.FindPrice(Item, 1, "", new Currency { Code = "DKK", Rate = 2 }, null, null).Price);
                site.NewRequest();
                // A Currency with no code or rate set gives null rather than a price.
                Assert.Null(provider.FindPrice(Item, 1, "", new Currency(), null, null));
            }
        }
    }
}
