/*
 * Exercises the MelriVik ribbon on the website edit page. Each test builds a website with
 * NewWebsite, then presses Initialize site or Reset site through Click, which loads the ribbon,
 * raises the button's click and renders the result as a postback would. The tests then read back
 * pages, paragraphs, forms, shippings, payments, currencies, groups, the login provider, order
 * fields, the job XML files and the live-integration settings to see what setup made, changed or
 * removed. The configuration value at Flag records a finished setup: it decides which button is
 * disabled, and clearing it lets a test run setup again. Each test runs inside its own SiteHost.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dynamicweb.Configuration;
using Dynamicweb.Content;
using Dynamicweb.Content.Items;
using Dynamicweb.Controls;
using Dynamicweb.Core;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Forms;
using Dynamicweb.Modules;
using Dynamicweb.Scheduling;
using Dynamicweb.Security.Permissions;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.ExternalAuthentication;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.ScheduledTaskAddIn;
using SeldaBex.Tests.Host;
using Xunit;
using EcomServices = Dynamicweb.Ecommerce.Services;

namespace SeldaBex.Tests
{
    public class RibbonSetupTests
    {
        /// <summary>
        /// Set true by a successful initialize and false by a reset or a failed run. While it is
        /// true, Initialize site is disabled.
        /// </summary>
        private const string Flag = "/Globalsettings/Modules/MelriVik/Setup/WasRun";
        /// <summary>
        /// Virtual folder of the integration job files. Setup fills in their destination
        /// attributes, and JobSetting reads them back.
        /// </summary>
        private const string Jobs = "/Files/Files/Integration/jobs/";

        /// <summary>A set-up shop website: design with a grid, website settings items, account and cart pages,
        /// the import task, the two integration jobs and the retail live integration settings.</summary>
        private static Area NewWebsite(SiteHost site, string languageId)
        {
            // The design's layout has one grid container with a 1Column row definition. The pages
            // setup creates are expected to put their paragraphs in rows of that definition.
            Write(site, "/Files/Templates/Designs/Rapido/Page.cshtml", "<layout><container name=\"Grid\" gridid=\"Page\"><row id=\"1Column\" itemType=\"OneColumnRow\"/></container></layout>");
            // Both jobs start with empty destination attributes, so the test can see setup fill in
            // parentPage and destinationGroup.
            Write(site, Jobs + "LsStoreImport.xml", "<job><source type=\"XmlProvider\" file=\"/Files/Files/Integration/stores.xml\"/><destination type=\"ItemProvider\" parentPage=\"\"/></job>");
            Write(site, Jobs + "LsUserIntegration.xml", "<job><source type=\"XmlProvider\" file=\"/Files/Files/Integration/users.xml\"/><destination type=\"UserProvider\" destinationGroup=\"\"/></job>");
            // Saved live settings that setup later extends with the loyalty club group, which the
            // first test loads back.
            new LiveIntegrationAddIn { WebServiceURI = "http://127.0.0.1:1/UCService.svc", Store = "S0001" }.SaveSettings();
            // The only scheduled task, with currency DKK. Setup is expected to switch it to GBP,
            // and one test breaks its settings to make setup fail.
            new Task { Name = "Import", Assembly = typeof(MelriVikImportDataAddIn).FullName, Activation = ActivationVariant.Startup, AddInSettings = new MelriVikImportDataAddIn { Currency = "DKK" }.GetParametersToXml() }.Save();

            // The voucher and recurring-order flags start false, so the later check shows setup
            // turned them on; HideComment starts and stays true.
            var checkout = NewItem("Checkout", ("HideVoucher", false), ("HideRecurringOrder", false), ("HideComment", true));
            // The Website item points to the Ecommerce item, which points to the Checkout item,
            // each by stored id. The test follows the same chain back.
            var ecommerce = NewItem("Ecommerce", ("ShowChangePasswordButton", true), ("Checkout", checkout.Id));
            // languageId may be null, which covers a website without an ecommerce language.
            var area = new Area { EcomLanguageId = languageId, Design = "Rapido", LayoutTemplate = "Page.cshtml", ItemType = "Website", ItemId = NewItem("Website", ("Ecommerce", ecommerce.Id)).Id };
            new AreaService().SaveArea(area);

            var pages = new PageService();
            // My account exists before setup. The password pages are created beneath it, and it
            // survives a reset.
            var account = pages.SavePage(new Page(area.ID) { MenuText = "My account" });
            pages.SavePage(new Page(area.ID) { MenuText = "Dashboard", NavigationTag = "CustomerDashboard", ParentPageId = account.ID });
            // The cart page gets three paragraphs in sort order: a shown one with no header, one
            // on an active grid row, and the one step checkout with its module settings.
            var cart = pages.SavePage(new Page(area.ID) { MenuText = "Cart", NavigationTag = "CartPage" });
            new ParagraphService().SaveParagraph(new Paragraph(cart.ID) { ShowParagraph = true });
            var row = new GridRow(cart.ID) { Active = true };
            // The row is saved before the paragraph that refers to its ID, so row.ID is set when
            // that paragraph is built.
            new GridService().SaveGridRow(row);
            new ParagraphService().SaveParagraph(new Paragraph(cart.ID) { Header = "Cart", GridRowId = row.ID, Sort = 1 });
            // SelectAllPayments starts false and there is no SelectAllDeliveries key. The test can
            // then see setup set both to true while ReceiptPage stays 7.
            new ParagraphService().SaveParagraph(new Paragraph(cart.ID) { Header = "One step checkout", Sort = 2, ModuleSettings = "<Settings><SelectAllPayments>false</SelectAllPayments><ReceiptPage>7</ReceiptPage></Settings>" });
            return area;
        }

        private static void Write(SiteHost site, string path, string text)
        {
            // Creates any missing folders on the mapped path before writing the file.
            Directory.CreateDirectory(Path.GetDirectoryName(site.MapPath(path)));
            File.WriteAllText(site.MapPath(path), text);
        }

        private static Item NewItem(string type, params (string name, object value)[] fields)
        {
            var item = new Item(type);
            // Each tuple sets one field by name. The item is saved before it is returned, because
            // callers link items together by its Id.
            foreach (var field in fields) item[field.name] = field.value;
            item.Save();
            return item;
        }

        /// <summary>The platform's part: loads the ribbon on the website edit page.</summary>
        private static Ribbon Load(Area area)
        {
            // The area goes into the ribbon bar's data context as the website the ribbon acts on.
            // Click(null, ...) leaves the ribbon without a website.
            var ribbon = new Ribbon(new RibbonBar { DataContext = { DataSource = area } });
            ribbon.Load();
            return ribbon;
        }

        /// <summary>
        /// Single throws if the MelriVik group or the button text is missing or appears twice.
        /// </summary>
        private static RibbonBarButton Button(Ribbon ribbon, string text) => ribbon.Ribbon.Groups.Single(g => g.Name == "MelriVik").Items.Single(b => b.Text == text);

        /// <summary>A click posts back: the platform loads the ribbon, raises the click, then renders.</summary>
        private static string Click(Area area, string text)
        {
            var ribbon = Load(area);
            // The ribbon is loaded before the click is raised, in the same order as a real
            // postback.
            Button(ribbon, text).PerformClick();
            var html = new StringWriter();
            // The rendered HTML carries the status message and, on success, the reload call that
            // the assertions look for.
            ribbon.Render(new System.Web.UI.HtmlTextWriter(html));
            return html.ToString();
        }

        /// <summary>
        /// Reads one attribute of the job's destination element; the string cast gives null when
        /// the attribute is absent.
        /// </summary>
        private static string JobSetting(SiteHost site, string job, string name) => (string)XElement.Load(site.MapPath(Jobs + job)).Element("destination").Attribute(name);

        [Fact]
        public void InitializeSiteCreatesThePagesShopSettingsAndIntegrationParts()
        {
            using (var site = new SiteHost())
            {
                var area = NewWebsite(site, "LANG2");

                Assert.Contains("Initialization finished successfully", Click(area, "Initialize site"));

                var pages = new PageService();
                var paragraphs = new ParagraphService();
                // Setup creates a stores feed page tagged ShopsFeed. The page is inactive and
                // holds one ItemPublisher paragraph.
                var stores = pages.GetPageByNavigationTag(area.ID, "ShopsFeed");
                Assert.False(stores.Active);
                Assert.Equal("ItemPublisher", paragraphs.GetParagraphsByPageId(stores.ID).Single().ModuleSystemName);
                var account = pages.GetPagesByTitle("My account").Single();
                // Each password page must sit under My account, be active, and hold one paragraph.
                // That paragraph's form must have exactly these fields in this order, and its grid
                // row must use 1Column. Anonymous visitors may read every one of these pages
                // except Change Password.
                foreach (var (title, fields) in new[] { ("Forgot Password", "Email Resetpassword"), ("Change Password", "OldPassword NewPassword ChangePassword"), ("Recover password", "Recoverytoken RecoveryEmail NewPassword RecoverPassword") })
                {
                    var page = pages.GetPagesByTitle(title).Single();
                    Assert.Equal((account.ID, true), (page.ParentPageId, page.Active));
                    var paragraph = paragraphs.GetParagraphsByPageId(page.ID).Single();
                    // The form is found through the FormID key in the paragraph's module settings.
                    var formId = Converter.ToInt32(Properties.GetParagraphModuleSettings(paragraph.ID, false)["FormID"]);
                    Assert.Equal(fields, string.Join(" ", Field.GetFieldsByFormId(formId).Select(f => f.SystemName)));
                    Assert.Equal("1Column", new GridService().GetGridRowById(paragraph.GridRowId).DefinitionId);
                    Assert.Equal(title == "Change Password" ? PermissionLevel.None : PermissionLevel.Read,
                        new UnifiedPermissionService().GetPermission("Anonymous", new UnifiedPermissionIdentifier(page.ID.ToString(), "Page")));
                }
                var findStore = paragraphs.GetParagraphsByPageId(pages.GetPagesByTitle("Find store").Single().ID);
                // Find store spreads its paragraphs over two distinct grid rows. Its second
                // paragraph lists from the stores feed page.
                Assert.Equal(2, findStore.Select(p => p.GridRowId).Where(id => id != 0).Distinct().Count());
                Assert.Contains($"<ListSourcePage>{stores.ID}</ListSourcePage>", findStore[1].ModuleSettings);
                // Setup records the ids it created as comma-separated lists, five pages and three
                // forms. The reset test takes the first form id from the forms list.
                Assert.Equal(5, SystemConfiguration.Instance.GetValue("/Globalsettings/Modules/MelriVik/Setup/CreatedPages").Split(',').Length);
                Assert.Equal(3, SystemConfiguration.Instance.GetValue("/Globalsettings/Modules/MelriVik/Setup/CreatedForms").Split(',').Length);

                var shippings = EcomServices.Shippings.GetShippings("LANG2");
                // Three shippings and two payments are created in the website's ecommerce
                // language, and each is related to GB and then DK.
                Assert.Equal(new[] { "Ship from web shop", "Ship from local store", "Collect at local store" }, shippings.Select(s => s.Name));
                var payments = EcomServices.Payments.GetPayments("LANG2");
                Assert.Equal(new[] { "Pay in store", "Visa" }, payments.Select(p => p.Name));
                Assert.All(shippings.Select(s => s.Id).Concat(payments.Select(p => p.Id)), id => Assert.Equal(new[] { "GB", "DK" }, EcomServices.CountryRelations.GetCountryRelations(id).Select(r => r.CountryId)));

                // GBP becomes the default currency, the website's currency and the import task's
                // currency, in place of DKK.
                Assert.True(EcomServices.Currencies.GetCurrency("GBP").IsDefault);
                Assert.Equal("GBP", area.EcomCurrencyId);
                var import = new MelriVikImportDataAddIn();
                import.LoadParametersFromXml(new TaskCollection().Single().AddInSettings);
                Assert.Equal("GBP", import.Currency);

                var ecommerce = new Dynamicweb.Content.Items.Queries.Repository("Ecommerce").SelectById((string)new Dynamicweb.Content.Items.Queries.Repository("Website").SelectById(area.ItemId)["Ecommerce"]);
                var checkout = new Dynamicweb.Content.Items.Queries.Repository("Checkout").SelectById((string)ecommerce["Checkout"]);
                // Setup hides the change-password button and the voucher and recurring-order
                // options, while HideComment stays true.
                Assert.Equal(new object[] { false, true, true, true }, new[] { ecommerce["ShowChangePasswordButton"], checkout["HideVoucher"], checkout["HideRecurringOrder"], checkout["HideComment"] });

                // The other paragraphs of the cart page, one without a header, are hidden: by their row or themselves.
                var cart = paragraphs.GetParagraphsByPageId(pages.GetPageByNavigationTag(area.ID, "CartPage").ID);
                Assert.False(cart[0].ShowParagraph);
                Assert.False(new GridService().GetGridRowById(cart[1].GridRowId).Active);
                Assert.True(cart[2].ShowParagraph);
                var checkoutSettings = Properties.GetParagraphModuleSettings(cart[2].ID, false);
                // The checkout is switched to select all payments and deliveries, and the receipt
                // page is left as it was.
                Assert.Equal(("true", "true", "7"), (checkoutSettings["SelectAllPayments"], checkoutSettings["SelectAllDeliveries"], checkoutSettings["ReceiptPage"]));

                // Setup creates a group named LsCustomers. Its id goes into the user job, the live
                // settings' loyalty club group and the login provider's NewUserGroups.
                var group = Group.GetGroups().Single(g => g.Name == "LsCustomers");
                // The store job's parentPage becomes a Default.aspx link to the stores feed page.
                Assert.Equal($"Default.aspx?ID={stores.ID}", JobSetting(site, "LsStoreImport.xml", "parentPage"));
                Assert.Equal(group.ID.ToString(), JobSetting(site, "LsUserIntegration.xml", "destinationGroup"));
                var liveIntegration = new LiveIntegrationAddIn();
                liveIntegration.LoadSettings();
                Assert.Equal(group.ID.ToString(), liveIntegration.LoyaltyClubGroup);
                // There is exactly one external login provider, and setup activates it.
                var provider = Provider.GetProviders().Single();
                Assert.True(provider.IsActive);
                Assert.Contains($"name=\"NewUserGroups\" value=\"{group.ID}\"", provider.Parameters);
                // Ten order fields are created, SpendPoints among them as a dropdown.
                Assert.Equal(10, OrderField.GetOrderFields().Count);
                Assert.Equal("Dropdown", OrderField.GetOrderFields().Single(f => f.SystemName == "SpendPoints").TypeName);

                Assert.True(SystemConfiguration.Instance.GetBoolean(Flag));
                // A fresh load after setup shows Initialize disabled and Reset enabled.
                var reloaded = Load(area);
                Assert.True(Button(reloaded, "Initialize site").Disabled);
                Assert.False(Button(reloaded, "Reset site").Disabled);
            }
        }

        [Fact]
        public void ResetSiteRemovesWhatSetupCreated()
        {
            using (var site = new SiteHost())
            {
                var area = NewWebsite(site, "LANG2");
                // Initialize runs first so there is something to remove. The first created form id
                // is kept so the test can check that the form and its fields are deleted.
                Click(area, "Initialize site");
                var formId = Converter.ToInt32(SystemConfiguration.Instance.GetValue("/Globalsettings/Modules/MelriVik/Setup/CreatedForms").Split(',')[0]);

                Assert.Contains("Reset finished successfully", Click(area, "Reset site"));

                var pages = new PageService();
                // The pages setup created are gone, while My account, which existed before setup,
                // remains exactly once.
                Assert.Null(pages.GetPageByNavigationTag(area.ID, "ShopsFeed"));
                Assert.Empty(pages.GetPagesByTitle("Find store"));
                Assert.Single(pages.GetPagesByTitle("My account"));
                Assert.Null(Form.GetFormById(formId));
                Assert.Empty(Field.GetFieldsByFormId(formId));
                // The login provider is deactivated rather than deleted.
                Assert.False(Provider.GetProviders().Single().IsActive);
                Assert.Empty(EcomServices.Shippings.GetShippings("LANG2"));
                Assert.Empty(OrderField.GetOrderFields());
                // The cleared flag is what enables Initialize site again on the next load.
                Assert.False(SystemConfiguration.Instance.GetBoolean(Flag));
                Assert.False(Button(Load(area), "Initialize site").Disabled);
            }
        }

        [Fact]
        public void InitializeRunTwiceCreatesNothingTwice()
        {
            using (var site = new SiteHost())
            {
                var area = NewWebsite(site, "LANG2");
                // Joins the page counts by title, the created-pages list and the counts of
                // shippings, payments, country relations, currencies, groups, providers and order
                // fields into one string. Anything a second run duplicates changes the string.
                string Snapshot() => string.Join(";",
                    string.Join(",", new[] { "LS Stores", "Forgot Password", "Change Password", "Recover password", "Find store" }.Select(t => new PageService().GetPagesByTitle(t).Count)),
                    SystemConfiguration.Instance.GetValue("/Globalsettings/Modules/MelriVik/Setup/CreatedPages"),
                    EcomServices.Shippings.GetShippings("LANG2").Count, EcomServices.Payments.GetPayments("LANG2").Count,
                    EcomServices.Shippings.GetShippings("LANG2").Sum(s => EcomServices.CountryRelations.GetCountryRelations(s.Id).Count),
                    EcomServices.Currencies.GetAllCurrencies().Count, Group.GetGroups().Count, Provider.GetProviders().Count(), OrderField.GetOrderFields().Count);
                Click(area, "Initialize site");
                var first = Snapshot();
                // Setup runs again while its flag is cleared.
                SystemConfiguration.Instance.SetValue(Flag, false);

                // With the flag cleared the button runs setup again. The run must reuse what
                // already exists rather than add more.
                Assert.Contains("Initialization finished successfully", Click(area, "Initialize site"));

                Assert.Equal(first, Snapshot());
            }
        }

        [Fact]
        public void AWebsiteWithoutAnEcommerceLanguageUsesTheDefaultLanguage()
        {
            using (var site = new SiteHost())
            {
                // With no ecommerce language on the area, setup puts its shippings and payments in
                // the default ecommerce language, and reset removes them from there.
                var area = NewWebsite(site, null);
                var language = EcomServices.Languages.GetDefaultLanguageId();

                Click(area, "Initialize site");
                Assert.Equal(3, EcomServices.Shippings.GetShippings(language).Count);
                Assert.Equal(2, EcomServices.Payments.GetPayments(language).Count);

                Click(area, "Reset site");
                Assert.Empty(EcomServices.Shippings.GetShippings(language));
            }
        }

        [Fact]
        public void AFailingStepIsReportedAndTheFlagKept()
        {
            using (var site = new SiteHost())
            {
                var area = NewWebsite(site, "LANG2");
                // The single import task. Its settings are replaced with unterminated XML, so
                // loading them during setup fails.
                var task = new TaskCollection().Single();
                task.AddInSettings = "<Parameters>";

                // The failed run names the task and step in the message, asks for no page reload,
                // keeps the flag false and leaves no group behind.
                var html = Click(area, "Initialize site");
                Assert.Contains("Initialization failed. Error: Task: Import LoadParametersFromXml failed: ", html);
                Assert.DoesNotContain("location.reload()", html);
                Assert.False(SystemConfiguration.Instance.GetBoolean(Flag));
                Assert.Empty(Group.GetGroups());

                // Fixed, setup runs again; a reset without the website in context fails at the shippings.
                task.AddInSettings = "";
                // Empty settings load, so setup now completes.
                Assert.Contains("Initialization finished successfully", Click(area, "Initialize site"));
                Assert.Contains("Reset failed. Error: ", Click(null, "Reset site"));
                // The failed reset keeps the flag set and leaves all three shippings in place.
                Assert.True(SystemConfiguration.Instance.GetBoolean(Flag));
                Assert.Equal(3, EcomServices.Shippings.GetShippings("LANG2").Count);
            }
        }
    }
}
