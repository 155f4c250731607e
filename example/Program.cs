using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Xml.Linq;
using Dynamicweb.Ecommerce;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart.Line;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Security.UserManagement;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.NotificationSubscribers;
using SeldaBex.ScheduledTaskAddIn;

namespace Example
{
    /// <summary>
    /// Does the platform's part for the add-in: a site folder with its request context, the retail live-integration
    /// settings an admin saves, the scheduled product import, then a cart priced by the back office and checked out.
    /// Usage: Example.exe [retail service URL] [site folder]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:8731/UCService.svc";
            var root = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "seldabex-example-" + Guid.NewGuid().ToString("N")));
            StartRequest(root);

            // The admin saves the live-integration settings and configures the product import job and task.
            var club = new Group("Loyalty club");
            club.Save();
            new LiveIntegrationAddIn { WebServiceURI = url, Store = "S0001", LoyaltyClubGroup = club.ID.ToString(), MelriVikServiceClientUserName = "shop" }.SaveSettings();
            Directory.CreateDirectory(Path.Combine(root, "Files", "Files", "Integration", "jobs"));
            File.WriteAllText(Path.Combine(root, "Files", "Files", "Integration", "jobs", "ProductImport.xml"),
                "<job><source type=\"XmlProvider\" file=\"/Files/Files/Integration/ProductImport.xml\"/><destination type=\"DynamicwebProvider\"/></job>");
            var parameters = new XElement("Parameters", new[] { ("LS eCommerce service URL", url), ("Store", "S0001"), ("Language", "LANG1"), ("Destination Shop", "SHOP1"),
                ("Product import activity", "ProductImport"), ("Import Products", "True"), ("Import Currencies", "True"), ("Set LCY currency", "ISK") }
                .Select(p => new XElement("Parameter", new XAttribute("name", p.Item1), new XAttribute("value", p.Item2)))).ToString();

            // The scheduler runs the import task from its stored parameters.
            var import = new MelriVikImportDataAddIn();
            import.LoadParametersFromXml(parameters);
            Console.WriteLine("Import: " + (import.Run() ? "succeeded" : "failed"));

            // A visitor puts two tea cups and a T-shirt into the cart; the platform raises the line-added notification.
            var cart = new Order { IsCart = true, CurrencyCode = "ISK", LanguageId = "LANG1", CustomerName = "Example visitor" };
            foreach (var (number, quantity) in new[] { ("40000", 2), ("40010,003", 1) })
            {
                var line = new OrderLine(cart) { Quantity = quantity };
                Services.OrderLines.SetProductInformation(line, Services.Products.GetProductByNumber(number, false), cart.CurrencyCode, null);
                cart.OrderLines.Add(line);
            }
            Services.Orders.Save(cart);
            new OrderLineAdded().OnNotify("DWN_ECOM_CART_LINE_ADDED", new AddedArgs { Cart = cart });
            foreach (var line in cart.OrderLines)
            {
                Console.WriteLine($"{line.ProductNumber,-10} {line.ProductName,-30} {line.Quantity,4} x {line.UnitPrice.PriceWithVAT,10:0.00} = {line.Quantity * line.UnitPrice.PriceWithVAT,10:0.00}");
            }
            Console.WriteLine($"Total {cart.Price.PriceWithVAT:0.00} {cart.CurrencyCode} (VAT {cart.Price.VAT:0.00})");

            // The checkout completes; the platform raises the order-complete notification.
            cart.Complete = true;
            new CheckoutDoneOrderIsComplete().OnNotify("Ecom7CartCheckoutDoneOrderIsComplete", new CheckoutDoneOrderIsCompleteArgs { Order = cart });
            Console.WriteLine("Integration order id: " + Services.Orders.GetById(cart.Id).IntegrationOrderId);
        }

        /// <summary>The platform's request context: HttpContext.Current with a session, mapping /Files/... under the site folder.</summary>
        private static void StartRequest(string root)
        {
            Directory.CreateDirectory(Path.Combine(root, "Files", "System", "LiveIntegration"));
            File.WriteAllText(Path.Combine(root, "Files", "System", "LiveIntegration", "MelriVikLiveIntegration.Setup.xml"), "<Configurations />");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new SiteRequest(root));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("example", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        }

        private class SiteRequest : SimpleWorkerRequest
        {
            private readonly string root;

            public SiteRequest(string root) : base("/", root, "Default.aspx", "", new StringWriter()) { this.root = root; }

            public override string MapPath(string virtualPath) => Path.Combine(root, virtualPath.TrimStart('/'));
        }
    }
}
