/*
 * Exercises the cart and checkout notification subscribers against a Shop fixture. The fixture
 * pairs a SiteHost with a BackOffice service, creates the order and member custom fields, the ISK
 * and EUR currencies and three products, and builds saved carts set as the context cart. Each test
 * calls a subscriber's OnNotify directly with the notification name and args. It then checks line
 * prices, totals, order fields, the exported back-office entry through ApiHandler.GetOrder, or the
 * Web API answers. Request state such as currency, points spending or buyForShop comes from query
 * strings passed to SiteHost.NewRequest before the notification fires, so the order of NewRequest
 * and notify calls matters.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using Dynamicweb.Core;
using Dynamicweb.Ecommerce;
using Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart.Line;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Discounts;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.Products;
using Dynamicweb.Security.SystemTools;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using SeldaBex.NotificationSubscribers;
using SeldaBex.Setup;
using SeldaBex.Tests.Host;
using Xunit;
using CartContext = Dynamicweb.Ecommerce.Common.Context;

namespace SeldaBex.Tests
{
    /// <summary>Jobs 4, 5, 6 and 16: the cart priced by the back office, the checkout export, click and collect, and the two Web API endpoints.</summary>
    public class CartCheckoutTests
    {
        /// <summary>
        /// A set-up site joined to the back office: the order fields, the member fields, currencies ISK (default) and EUR
        /// (rate 150) and the products 40000, 40010,003 and 40030 as the import leaves them.
        /// </summary>
        private sealed class Shop : IDisposable
        {
            /// <summary>
            /// This field initialiser runs before the constructor body, so the site exists before
            /// BackOffice and the custom fields are set up.
            /// </summary>
            public readonly SiteHost Site = new SiteHost();
            public readonly BackOffice BackOffice;

            public Shop(Action<XDocument> editData = null)
            {
                // editData lets a test change the back office's data before anything reads it, for
                // example a member's points.
                BackOffice = new BackOffice(editData);
                // Creates the order fields that Field and SetField look up; their Single call
                // throws if a field is missing.
                new OrderFieldManager().CreateOrderCustomFields();
                // Member sets CardID on every user it creates, and PointsBalance is read back
                // after checkout.
                new CustomField("AccessUser_CardID", "AccessUser", Types.Text) { Name = "CardID" }.Save();
                new CustomField("AccessUser_PointsBalance", "AccessUser", Types.Number) { Name = "PointsBalance" }.Save();
                // ISK is the default at rate 1 and EUR is at 150, so 2490 kr becomes 2490 / 150 =
                // 16.6 EUR in the conversion tests.
                Services.Currencies.Save(new Currency { Code = "ISK", Rate = 1, IsDefault = true });
                Services.Currencies.Save(new Currency { Code = "EUR", Rate = 150 });
                foreach (var number in new[] { "40000", "40010,003", "40030" })
                {
                    // The part before the comma is the product id and the part after it the
                    // variant: "40010,003" gives id 40010 and variant 003, and the other numbers
                    // get a null variant.
                    Services.Products.Save(new Product { Id = number.Split(',')[0], VariantId = number.Split(',').ElementAtOrDefault(1), LanguageId = "LANG1", Number = number, Name = number });
                }
            }

            /// <summary>The local user of a back-office member, as the sign-in leaves it.</summary>
            public User Member(string userName, string card)
            {
                var user = new User { UserName = userName };
                // Single needs the CardID field that the constructor creates.
                user.CustomFieldValues.Single(v => v.CustomField.Name == "CardID").Value = card;
                user.Save();
                return user;
            }

            /// <summary>A saved ISK cart with product lines ("item" or "item,variant" numbers), made the context's cart.</summary>
            public Order Cart(User user, params (string Number, double Quantity)[] lines)
            {
                // A null user gives CustomerAccessUserId 0, an anonymous cart.
                var cart = new Order { IsCart = true, CurrencyCode = "ISK", LanguageId = "LANG1", CustomerAccessUserId = user?.ID ?? 0 };
                // Lines are not merged here, so duplicate numbers stay separate lines until a
                // pricing notification runs.
                cart.OrderLines.AddRange(lines.Select(l => new OrderLine(cart)
                {
                    OrderLineType = OrderLineType.Product, ProductNumber = l.Number, ProductId = l.Number.Split(',')[0], ProductVariantId = l.Number.Split(',').ElementAtOrDefault(1), Quantity = l.Quantity,
                }));
                Services.Orders.Save(cart);
                // The cart is made the context cart so that subscribers reading CartContext.Cart,
                // such as the sign-in handler, find it.
                CartContext.SetCart(cart);
                return cart;
            }

            public void Dispose()
            {
                // The back office is disposed before the site.
                BackOffice.Dispose();
                Site.Dispose();
            }
        }

        /// <summary>
        /// Throws unless exactly one field value has this system name.
        /// </summary>
        private static object Field(Order order, string name) => order.OrderFieldValues.Single(v => v.OrderField.SystemName == name).Value;

        private static void SetField(Order order, string name, object value) => order.OrderFieldValues.Single(v => v.OrderField.SystemName == name).Value = value;

        /// <summary>
        /// The total is rounded to 2 decimals so that sums such as 11940 × 0.95 compare exactly
        /// with the literals.
        /// </summary>
        private static double Total(Order order) => Math.Round(order.Price.PriceWithVAT, 2);

        /// <summary>
        /// Only product lines are matched, because discount lines share the product's id.
        /// </summary>
        private static OrderLine Line(Order order, string number) => order.OrderLines.Single(l => l.ProductNumber == number && l.OrderLineType == OrderLineType.Product);

        /// <summary>
        /// These helpers invoke the subscribers directly with their notification names; no platform
        /// dispatch takes part.
        /// </summary>
        private static void Added(Order cart) => new OrderLineAdded().OnNotify("DWN_ECOM_CART_LINE_ADDED", new AddedArgs { Cart = cart });

        private static void Loaded(Order cart) => new CartLoaded().OnNotify("DWN_ECOM_CART_LOADED", new LoadedArgs { Cart = cart });

        private static void CheckOut(Order order) => new CheckoutDoneOrderIsComplete().OnNotify("Ecom7CartCheckoutDoneOrderIsComplete", new CheckoutDoneOrderIsCompleteArgs { Order = order });

        [Fact]
        public void EachCartNotificationPricesTheCartFromTheBackOffice()
        {
            using (var shop = new Shop())
            {
                var cart = shop.Cart(null, ("40000", 1));
                var cup = cart.OrderLines[0];
                Added(cart);
                // The anonymous price of 40000 for one unit.
                Assert.Equal((2490d, 2490d), (cup.UnitPrice.PriceWithVAT, Total(cart)));

                // 1990 from 6; from 2 cups and coffee, mix and match M1001 takes 5% off.
                cup.Quantity = 6;
                new OrderLineIncreased().OnNotify("DWN_ECOM_CART_LINE_INCREASED", new IncreasedArgs { Cart = cart });
                // 6 × 1990 = 11940, and 5% off gives 11343.
                Assert.Equal((1990d, 11343d), (cup.UnitPrice.PriceWithVAT, Total(cart)));

                cup.Quantity = 5;
                new OrderLineDecreased().OnNotify("DWN_ECOM_CART_LINE_DECREASED", new DecreasedArgs { Cart = cart });
                // At 5 cups the price falls back to 2490: 5 × 2490 = 12450, less 5% = 11827.5.
                Assert.Equal(11827.5, Total(cart));

                cart.OrderLines.Add(new OrderLine(cart) { OrderLineType = OrderLineType.Product, ProductNumber = "40030", ProductId = "40030", Quantity = 1 });
                new CartInitiallyLoaded().OnNotify("DWN_ECOM_CART_INITIALLY_LOADED", new InitiallyLoadedArgs { Cart = cart });
                // Adding one 40030 raises the total by 1225.5.
                Assert.Equal(13053d, Total(cart));
                // The cart is saved before the new request, which reads the context cart afresh.
                Services.Orders.Save(cart);

                // Signing in prices the context's cart for the member (scheme CC-GOLD: 2190).
                var anna = shop.Member("anna", "10021");
                shop.Site.NewRequest();
                CartContext.Cart.CustomerAccessUserId = anna.ID;
                new ExtranetLogin().OnNotify("DWN_STANDARD_USER_OnExtranetLogin", null);
                cart = CartContext.Cart;
                // 5 × 2190 = 10950, less 5% = 10402.5, plus 1225.5 for 40030 gives 11628.
                Assert.Equal(11628d, Total(cart));

                cart.OrderLines.Remove(Line(cart, "40030"));
                new OrderLineRemoved().OnNotify("DWN_ECOM_CART_LINE_REMOVED", new RemovedArgs { Cart = cart });
                // Without 40030 only the cups remain, at 10402.5.
                Assert.Equal(10402.5, Total(cart));

                // Emptying the cart is not priced again.
                shop.Site.NewRequest("CartCmd=EmptyCart");
                Line(cart, "40000").Quantity = 1;
                new OrderLineRemoved().OnNotify("DWN_ECOM_CART_LINE_REMOVED", new RemovedArgs { Cart = cart });
                // With CartCmd=EmptyCart on the request, the quantity change to 1 is not priced,
                // so the total stays at 10402.5.
                Assert.Equal(10402.5, Total(cart));
            }
        }

        [Fact]
        public void TheServiceSetsMergedLinesVariantsDiscountLinesTotalsAndPoints()
        {
            using (var shop = new Shop())
            {
                // Two lines of 40000 (quantities 2 and 1) sit around a variant line.
                var cart = shop.Cart(shop.Member("anna", "10021"), ("40000", 2), ("40010,003", 2), ("40000", 1));
                // The id of the second 40000 line, which merging must delete from the saved order.
                var second = cart.OrderLines[2].Id;
                Added(cart);

                // Lines of one product number are sent once and kept as one line.
                var cup = Line(cart, "40000");
                // The merged cup line holds 3 at the member's 2190, giving 6570.
                Assert.Equal((3d, 2190d, 6570d), (cup.Quantity, cup.UnitPrice.PriceWithVAT, cup.Price.PriceWithVAT));
                Assert.DoesNotContain(Services.Orders.GetById(cart.Id).OrderLines, l => l.Id == second);
                // "item,variant": the variant's price. Discounts (5% mix and match, the member's 15% on T-shirts) as lines per unit.
                var shirt = Line(cart, "40010,003");
                Assert.Equal((2d, 3490d, 6980d), (shirt.Quantity, shirt.UnitPrice.PriceWithVAT, shirt.Price.PriceWithVAT));
                // Discount lines carry a per-unit amount under their parent line. 5% of 6570 =
                // 328.5 over 3 cups gives −109.5, and 15% of 6980 = 1047 over 2 shirts gives
                // −523.5.
                Assert.Equal(new[] { $"Cup and coffee: 5% off {cup.Id} 40000 3 -109.5", $"Gold members: 15% off T-shirts {shirt.Id} 40010 2 -523.5" },
                    cart.OrderLines.Where(l => l.OrderLineType == OrderLineType.Discount).Select(l => $"{l.ProductName} {l.ParentLineId} {l.ProductId} {l.Quantity} {l.UnitPrice.PriceWithVAT}"));

                // 6570 + 6980 − 328.5 − 1047 = 12174.5, and at 24% VAT 12174.5 / 1.24 ≈ 9818.15.
                Assert.Equal((12174.5, 9818.15), (Total(cart), Math.Round(cart.Price.PriceWithoutVAT, 2)));
                Assert.Equal(24d, cart.Price.VATPercent, 1);
                // Points: 2400 of the card's points (1200 at 0.5) could pay, 10974.5 would remain in cash; 121 earned.
                Assert.Equal(new object[] { 2400m, 10974.5m, 121m }, new[] { Field(cart, "PointsToSpend"), Field(cart, "PaymentRemainingWhenSpendingPoints"), Field(cart, "PointsRewarded") });
            }
        }

        [Fact]
        public void ACurrencyChangeConvertsTheCartOncePerRequest()
        {
            using (var shop = new Shop())
            {
                var cart = shop.Cart(null, ("40000", 3));
                // The currency comes from the request's query string when the cart is loaded.
                shop.Site.NewRequest("CurrencyCode=EUR");
                Loaded(cart);

                // 7470 less 5% (M1001) at 150 kr.
                Assert.Equal(("EUR", 16.6, 47.31), (cart.CurrencyCode, Math.Round(Line(cart, "40000").UnitPrice.PriceWithVAT, 6), Total(cart)));
                // The converted currency is saved to the database, not only set on the object.
                Assert.Equal("EUR", Services.Orders.GetById(cart.Id).CurrencyCode);

                cart.CurrencyCode = "ISK";
                Loaded(cart); // the same request
                shop.Site.NewRequest("CurrencyCode=XYZ");
                Loaded(cart); // an unknown currency
                // Neither a second load in the same request nor an unknown code converts the cart
                // again, so the total stays at 47.31 while CurrencyCode holds what the test set.
                Assert.Equal(("ISK", 47.31), (cart.CurrencyCode, Total(cart)));
            }
        }

        [Fact]
        public void SpendingPointsPricesTheCartAtTheCashStillNeeded()
        {
            Action<XDocument> points = d =>
            {
                d.Descendants("contact").Single(c => (string)c.Attribute("userName") == "anna").SetAttributeValue("points", 10000); // 5000 kr
                d.Descendants("contact").Single(c => (string)c.Attribute("userName") == "bjorn").SetAttributeValue("points", 0);
            };
            using (var shop = new Shop(points))
            {
                var anna = shop.Member("anna", "10021");
                // Each call starts a new request whose query string sets the spend-points choice,
                // then fires the cart load that applies it.
                Order SpendPoints(Order cart, bool spend)
                {
                    shop.Site.NewRequest("SpendPointsChangedTo=" + spend);
                    Loaded(cart);
                    return cart;
                }

                // No cash needed: points pay for all of it.
                var paid = SpendPoints(shop.Cart(anna, ("40000", 1)), true);
                // One cup at the member's 2190 fits within the 5000 kr of points, so both totals
                // drop to 0.
                Assert.Equal((true, 0d, 0d), ((bool)Field(paid, "SpendPoints"), paid.Price.PriceWithVAT, paid.Price.PriceWithoutVAT));
                // 4380 points = 2190 × 2, at 0.5 kr a point.
                Assert.Equal(new object[] { 4380m, 0m }, new[] { Field(paid, "PointsToSpend"), Field(paid, "PaymentRemainingWhenSpendingPoints") });

                // Part cash: 6241.50 less 5000, VAT as in the service's totals.
                var part = SpendPoints(shop.Cart(anna, ("40000", 3)), true);
                // 3 × 2190 = 6570, less 5% = 6241.5; less 5000 = 1241.5, and 1241.5 / 1.24 ≈
                // 1001.21.
                Assert.Equal((1241.5, 1001.21, 24d), (Total(part), Math.Round(part.Price.PriceWithoutVAT, 2), Math.Round(part.Price.VATPercent)));
                SpendPoints(part, false);
                // Turning spending off restores the full 6241.5.
                Assert.Equal(6241.5, Total(part));

                // Full cash: no points, the order keeps its prices.
                var cash = shop.Cart(shop.Member("bjorn", "10022"), ("40000", 1));
                Added(cash);
                SpendPoints(cash, true);
                // This member has 0 points, so nothing is spent and the whole 2490 stays to be
                // paid.
                Assert.Equal((2490d, 0m, 2490m), (cash.Price.PriceWithVAT, (decimal)Field(cash, "PointsToSpend"), (decimal)Field(cash, "PaymentRemainingWhenSpendingPoints")));
            }
        }

        [Fact]
        public void AfterThePlatformsDiscountCalculationTheCachedServiceOrderIsApplied()
        {
            using (var shop = new Shop())
            {
                var cart = shop.Cart(shop.Member("anna", "10021"), ("40010,003", 1));
                Added(cart);
                Services.Orders.Save(cart);
                var extender = new MelriVikDiscountExtender();

                // The platform calculates the same cart again with its own discounts, without asking the back office.
                shop.Site.NewRequest();
                var again = Services.Orders.GetById(cart.Id);
                // Fired before the recalculation; afterwards the extender reports its discount as
                // not valid for the reloaded order.
                new BeforeDiscountCalculation().OnNotify("Ecom7CartBeforeDiscountCalculations", null);
                Assert.False(extender.DiscountValidForOrder(again));
                // Mimics the platform's own calculation by clearing its discounts and setting the
                // undiscounted shirt price.
                again.OrderLines.RemoveDiscounts();
                again.Price.PriceWithVAT = 3490;
                new AfterDiscountCalculation().OnNotify("Ecom7CartAfterDiscountCalculations", new AfterDiscountCalculationsArgs { Cart = again });

                Assert.True(extender.DiscountValidForOrder(again));
                // The after-calculation handler reapplies the cached service order: 3490 − 523.5 =
                // 2966.5, with the 15% line restored.
                Assert.Equal((2966.5, -523.5), (again.Price.PriceWithVAT, again.OrderLines.Single(l => l.OrderLineType == OrderLineType.Discount).UnitPrice.PriceWithVAT));
                // The handled order becomes the context cart.
                Assert.Same(again, CartContext.Cart);
            }
        }

        [Fact]
        public void CheckoutExportsTheMembersOrderWithPointsAndAPreAuthorizedCardPayment()
        {
            using (var shop = new Shop())
            {
                var settings = shop.BackOffice.Settings();
                // Capture through the back office is switched on and saved before checkout.
                settings.UseCaptureFromMelriVik = true;
                settings.SaveSettings();
                // A payment with a checkout handler counts as a card payment, in contrast to the
                // invoice in the next test.
                var card = new Payment { Name = "Card", LanguageId = "LANG1", PaymentAddInType = PaymentAddInTypes.CheckoutHandler, CheckoutSystemName = typeof(StripeCheckout).FullName };
                Services.Payments.Save(card);
                var anna = shop.Member("anna", "10021");
                User.SetCurrentExtranetUser(anna);
                var order = shop.Cart(anna, ("40000", 1));
                order.PaymentMethodId = card.Id;
                (order.TransactionCardType, order.TransactionCardNumber, order.TransactionNumber) = ("VISA", "4242", "pi_1");
                shop.Site.NewRequest("SpendPointsChangedTo=true");
                // Spending points is switched on through the request before the load applies it.
                Loaded(order);
                // The platform saves the cart; a later request, as a payment callback would, reads it back from the database.
                Services.Orders.Save(order);
                shop.Site.NewRequest();
                order = Services.Orders.GetById(order.Id);

                CheckOut(order);

                // 2190: 2400 points (1200) and 990 in cash, pre-authorized on the card.
                Assert.Equal(("CO000004", 990d), (Services.Orders.GetById(order.Id).IntegrationOrderId, order.Price.PriceWithVAT));
                var entry = ApiHandler.GetOrder("CO000004", shop.BackOffice.RetailUrl);
                // The entry holds a loyalty payment (LOY, card 10021, factor 0.5, 2400 points) and
                // an ISK card payment of 990 carrying the transaction's card number.
                Assert.Equal(new[] { "LOY 0 10021 0.5 2400", "ISK 1 4242 1 990" }, entry.Payments.Select(p => $"{p.CurrencyCode} {p.TenderType} {p.CardNo} {p.CurrencyFactor:0.##} {p.Amount:0.##}"));
                Assert.Equal((2190m, 2400m, 9m), (entry.TotalAmount, entry.PointsUsedInOrder, entry.PointsRewarded));
                Assert.Equal(new object[] { 2400m, 9m }, new[] { Field(order, "PointsToSpend"), Field(order, "PointsRewarded") });
                // The member's PointsBalance field is updated from the checkout's result.
                Assert.Equal(9d, User.GetUserByID(anna.ID).CustomFieldValues.Single(v => v.CustomField.Name == "PointsBalance").Value);
            }
        }

        [Fact]
        public void AShipFromStoreOrderGoesWithAddressesAndACollectOrderToTheStore()
        {
            using (var shop = new Shop())
            {
                var invoice = new Payment { Name = "Invoice", LanguageId = "LANG1", PaymentAddInType = PaymentAddInTypes.Default };
                Services.Payments.Save(invoice);
                var shipped = shop.Cart(null, ("40000", 1));
                (shipped.CurrencyCode, shipped.DeliveryAddress, shipped.DeliveryCity) = ("EUR", "Laugavegur 1", "Reykjavik");
                // ShipFromLocalStore chooses the store the order is sent to.
                SetField(shipped, "ShipFromLocalStore", "S0003");
                CheckOut(shipped);

                var entry = ApiHandler.GetOrder(shipped.IntegrationOrderId, shop.BackOffice.RetailUrl);
                // This is not a click and collect order, so the ship-to is the customer's name
                // (Anonymous when there is none) and the delivery address.
                Assert.Equal(("S0003", false, "Anonymous", "Laugavegur 1"), (entry.StoreId, entry.ClickAndCollectOrder, entry.ShipToName, entry.ShipToAddress.Address1));
                // One cash payment of the total, in the order's currency.
                Assert.Equal("EUR 0 150 16.6", entry.Payments.Select(p => $"{p.CurrencyCode} {p.TenderType} {p.CurrencyFactor} {p.Amount:0.##}").Single());
                // 2490 / 150 = 16.6; the order's own price is left in EUR.
                Assert.Equal(16.6, shipped.Price.PriceWithVAT, 6);

                var collected = shop.Cart(null, ("40030", 1));
                (collected.CustomerName, collected.DeliveryAddress, collected.PaymentMethodId) = ("Carla", "Laugavegur 1", invoice.Id);
                // ClickAndCollectStore makes a collect order, so the ship-to address becomes the
                // store's, Hafnarstraeti 91, rather than the customer's, and there is no ship-to
                // name.
                SetField(collected, "ClickAndCollectStore", "S0002");
                CheckOut(collected);

                entry = ApiHandler.GetOrder(collected.IntegrationOrderId, shop.BackOffice.RetailUrl);
                Assert.Equal(("S0002", true, null, "Hafnarstraeti 91"), (entry.StoreId, entry.ClickAndCollectOrder, entry.ShipToName, entry.ShipToAddress.Address1));
                // A payment method without a checkout handler sends no payment.
                Assert.Empty(entry.Payments);
            }
        }

        [Fact]
        public void AServiceFailureDuringCheckoutIsLoggedAndRethrown()
        {
            using (var shop = new Shop())
            {
                var order = shop.Cart(null, ("40000", 2), ("40000", 1));
                var settings = shop.BackOffice.Settings();
                // Nothing listens on this port, so the export call fails.
                settings.WebServiceURI = $"http://127.0.0.1:{LsServicesHost.FreePort()}/UCService.svc";
                settings.SaveSettings();

                // The exception reaches the caller after it has been logged.
                Assert.ThrowsAny<Exception>(() => CheckOut(order));

                // No integration id is saved when the export fails.
                Assert.Null(Services.Orders.GetById(order.Id).IntegrationOrderId);
                // The order's lines of one product number keep their quantities.
                Assert.Equal(new[] { 2d, 1d }, order.OrderLines.Select(l => l.Quantity));
                // The log file is named by the current day.
                Assert.Contains("[Error] Error saving order to LS:", File.ReadAllText(shop.Site.MapPath($"/Files/System/Log/SeldaBex/{DateTime.Now:yyyy-MM-dd}.log")));
            }
        }

        [Fact]
        public void TheSelectedShopGoesOnTheCartByShippingMethodAndBuyForShop()
        {
            using (var shop = new Shop())
            {
                var cart = shop.Cart(null, ("40000", 1));
                // A cart without store fields is a web-shop order, and the current shop defaults
                // to S0001.
                Assert.Equal(((bool?)true, "S0001"), (Helpers.IsWebShopOrder(cart), Helpers.CurrentShop));
                Helpers.SetSelectedShopId("S0002");
                Assert.Equal(("S0002", "Akureyri Hafnarstraeti"), (Helpers.CurrentShop, Helpers.GetSelectedShopDescription()));

                // Fires the shipping-method handler with a named shipping, and the name decides
                // which store field gets the selected shop.
                void Ship(string name) => new CartAfterShippingMethodIsChanged().OnNotify("Ecom7CartAfterShippingMethodIsChanged",
                    new AfterShippingMethodIsChangedArgs { Order = cart, Shipping = new Shipping { Name = name } });
                Ship("Collect at local store");
                // Each shipping choice sets one field to the selected shop and clears the other.
                Assert.Equal(("S0002", ""), ((string)Field(cart, "ClickAndCollectStore"), (string)Field(cart, "ShipFromLocalStore")));
                Ship("Ship from local store");
                Assert.Equal(("", "S0002"), ((string)Field(cart, "ClickAndCollectStore"), (string)Field(cart, "ShipFromLocalStore")));
                // A ship-from-store cart is no longer a web-shop order.
                Assert.False(Helpers.IsWebShopOrder(cart));

                // Signing off forgets the selection; the cart's store is the current shop then.
                new ExtranetLogOff().OnNotify("DWN_STANDARD_USER_OnBeforeExtranetLogOff", null);
                SetField(cart, "ShipFromLocalStore", "S0003");
                // With no selection, CurrentShop falls back to the cart's ShipFromLocalStore.
                Assert.Equal("S0003", Helpers.CurrentShop);

                shop.Site.NewRequest("buyForShop=true");
                Helpers.SetSelectedShopId("S0002");
                var created = new Order { IsCart = true };
                new CartCreated().OnNotify("DWN_ECOM_CART_CREATED", new CreatedArgs { Order = created });
                // With buyForShop=true on the request, a newly created cart is saved with the
                // selected shop as its ClickAndCollectStore.
                Assert.Equal("S0002", Field(Services.Orders.GetById(created.Id), "ClickAndCollectStore"));

                shop.Site.NewRequest();
                new CartCreated().OnNotify("DWN_ECOM_CART_CREATED", new CreatedArgs { Order = new Order { IsCart = true } });
                // A new cart created without buyForShop leaves no selected shop.
                Assert.Null(Helpers.GetSelectedShopId());
            }
        }

        [Fact]
        public void TheWebApiEndpointsAnswerThroughTheRegisteredRoutes()
        {
            using (var shop = new Shop())
            {
                // The cart is sent in the query as its encrypted id, and a null cart sends no cart
                // parameter.
                string CanAddToCart(Order cart, bool buyForShop) => Converter.Deserialize<string>(WebApi.Send(shop.Site, HttpMethod.Get,
                    $"dwapi/cartvalidation/canaddtocart?buyForShop={buyForShop}" + (cart == null ? "" : "&Dynamicweb:Ecom:Cart=" + Uri.EscapeDataString(Crypto.Encrypt(cart.Id)))));
                var webShop = shop.Cart(null, ("40000", 1));
                var forShop = shop.Cart(null, ("40000", 1));
                SetField(forShop, "ClickAndCollectStore", "S0002");
                Services.Orders.Save(forShop);
                // A cart accepts items only when buyForShop matches its kind: a web-shop cart for
                // false, a collect-for-store cart for true. Without a cart every request is
                // allowed.
                Assert.Equal(new[] { "0", "1", "1", "0", "1" },
                    new[] { CanAddToCart(webShop, true), CanAddToCart(webShop, false), CanAddToCart(forShop, true), CanAddToCart(forShop, false), CanAddToCart(null, true) });

                // A capture for an order as the checkout leaves it (EUR 16.60 by card), found by its integration order id; the amount in kr.
                var card = new Payment { Name = "Card", LanguageId = "LANG1", PaymentAddInType = PaymentAddInTypes.CheckoutHandler, CheckoutSystemName = typeof(StripeCheckout).FullName };
                Services.Payments.Save(card);
                (webShop.CurrencyCode, webShop.PaymentMethodId, webShop.IntegrationOrderId, webShop.Complete) = ("EUR", card.Id, "CO000004", true);
                webShop.Price.PriceWithVAT = 16.6;
                Services.Orders.Save(webShop);
                // Posts JSON with the integration order id and an amount in kr.
                string Pay(string id, string amount) => Converter.Deserialize<string>(WebApi.Send(shop.Site, HttpMethod.Post, "dwapi/lspayments/orderpayment", $"{{\"document_id\":\"{id}\",\"amount\":\"{amount}\"}}"));

                Assert.Equal("OK", Pay("CO000004", "1500"));
                // 1500 kr / 150 = 10 EUR is captured.
                Assert.Equal(10d, Services.Orders.GetById(webShop.Id).CaptureAmount, 6);
                // 3000 kr is 20 EUR, more than the 16.6 order, and the capture reports status
                // Failed.
                Assert.StartsWith("Fail capture order with integration id = 'CO000004' with amount (20) Status:'Failed'", Pay("CO000004", "3000"));
                // An unknown integration id gives a not-found message instead of an exception.
                Assert.Equal("Dynamicweb order with integration order id = 'X1' can not be found", Pay("X1", "10"));
            }
        }
    }
}
