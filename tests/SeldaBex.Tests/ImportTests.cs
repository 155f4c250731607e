/*
 * Runs the MelriVikImportDataAddIn scheduled task against the stub back-office services and checks
 * what it leaves on the site: the product job's XML source, the Ecom and member tables, stores,
 * images, product fields, the index query and facets, and the task log. WithShop creates a
 * SiteHost and an LsServicesHost, then saves the loyalty club group and the retail settings. It
 * also writes three XmlProvider job files and the product index files, then runs the test body.
 * Its editData hook lets a test change the back-office data before the services load it. Task
 * builds the add-in from name=value parameters, and Rows, Source, SourceTables and TaskLog read
 * the results back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Dynamicweb.Data;
using Dynamicweb.Ecommerce;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Products;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.ScheduledTaskAddIn;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Job 12: the scheduled import task as the platform's scheduler runs it, and its dropdowns.</summary>
    public class ImportTests
    {
        /// <summary>
        /// Site-relative folder of the job files. Each job's source points at
        /// /Files/Files/Integration/&lt;name&gt;.xml, which the task writes and the job then reads.
        /// </summary>
        private const string Jobs = "/Files/Files/Integration/jobs/";

        /// <summary>
        /// A shop an admin set up: the loyalty club group (the site's first group, id 1) and the retail settings naming it, the
        /// three integration jobs, the image folder and the product index's query and facets; the back office on its (edited) data.
        /// </summary>
        internal static void WithShop(Action<SiteHost, LsServicesHost> test, Action<XDocument> editData = null)
        {
            using (var site = new SiteHost())
            using (var office = new LsServicesHost(editData))
            {
                // As the first group saved on the fresh site, this group gets id 1. That is why
                // member group lists below end in ",1" and the scheme groups have ParentID 1.
                var club = new Group("LS customers");
                club.Save();
                // The retail settings name this group as the loyalty club and point at the stub
                // retail service on store S0001.
                new LiveIntegrationAddIn { WebServiceURI = office.RetailUrl, Store = "S0001", LoyaltyClubGroup = club.ID.ToString(), MelriVikServiceClientUserName = "shop" }.SaveSettings();
                WriteJob(site, "LsProductImport", "XmlProvider", "type=\"DynamicwebProvider\"");
                WriteJob(site, "LsUserIntegration", "XmlProvider", $"type=\"UserProvider\" destinationGroup=\"{club.ID}\"");
                WriteJob(site, "LsStoreImport", "XmlProvider", "type=\"ItemProvider\" parentPage=\"Default.aspx?ID=1\"");
                // The image folder and the product repository files must exist before the import
                // copies images and rewrites the query and facets.
                Directory.CreateDirectory(site.MapPath("/Files/Images"));
                Directory.CreateDirectory(site.MapPath("/Files/System/Repositories/Products"));
                // A minimal query and an empty facets list. The product import adds the attribute
                // fields to them, such as CustomField_FIT.
                File.WriteAllText(site.MapPath("/Files/System/Repositories/Products/Products.query"), "<Query><Parameters/><Expression><Group/></Expression></Query>");
                File.WriteAllText(site.MapPath("/Files/System/Repositories/Products/Products.facets"), "<Facets/>");
                test(site, office);
            }
        }

        /// <summary>
        /// Writes &lt;name&gt;.xml under Jobs. The job's source has the given provider type and
        /// reads /Files/Files/Integration/&lt;name&gt;.xml, and its destination element carries the
        /// given attributes. For example, the FromSql job below gets an SqlProvider source.
        /// </summary>
        private static void WriteJob(SiteHost site, string name, string sourceType, string destination) =>
            File.WriteAllText(Directory.CreateDirectory(site.MapPath(Jobs)).FullName + "/" + name + ".xml",
                $"<job><source type=\"{sourceType}\" file=\"/Files/Files/Integration/{name}.xml\"/><destination {destination}/></job>");

        /// <summary>The task as the scheduler creates it from its stored parameters ("name=value"), on store S0001.</summary>
        internal static MelriVikImportDataAddIn Task(string url, params string[] parameters)
        {
            var addIn = new MelriVikImportDataAddIn();
            // Each parameter is split at its first '=', so "Period=7" becomes name "Period" and
            // value "7", and any later '=' stays in the value. The five fixed parameters come
            // first, followed by the test's own. Every parameter must contain '=', or Remove(-1)
            // throws.
            addIn.LoadParametersFromXml(new XElement("Parameters", new[] { "LS eCommerce service URL=" + url, "Store=S0001", "Language=LANG1", "Destination Shop=SHOP1", "Set LCY currency=ISK" }
                .Concat(parameters).Select(p => new XElement("Parameter", new XAttribute("name", p.Remove(p.IndexOf('='))), new XAttribute("value", p.Substring(p.IndexOf('=') + 1))))).ToString());
            return addIn;
        }

        /// <summary>The task's log without the times.</summary>
        private static string TaskLog(SiteHost site) =>
            System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(site.MapPath("/Files/System/Log/ScheduledTasks/MelriVikImportDataAddIn.log")), @"^[\d-]+ [\d:]+ ", "", System.Text.RegularExpressions.RegexOptions.Multiline);

        /// <summary>
        /// Returns each row of the query's first table as its values joined with '|', for example
        /// "40000|1|2490|12|/Images/IMG-CUP.jpg". The queries wrap nullable columns in IFNULL so
        /// that they show as empty.
        /// </summary>
        private static string[] Rows(string sql) =>
            Database.CreateDataSet(CommandBuilder.Create(sql)).Tables[0].Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(Dynamicweb.Core.Converter.ToString))).ToArray();

        /// <summary>The import XML the task wrote into the product job's source file: its tables, or a table's rows as "column:column...".</summary>
        private static IEnumerable<XElement> SourceTables(SiteHost site) => XElement.Load(site.MapPath("/Files/Files/Integration/LsProductImport.xml")).Elements("table");

        /// <summary>
        /// For each item of the named table, joins the named columns' texts with ':'. Single throws
        /// unless each listed column appears exactly once in every item.
        /// </summary>
        private static string[] Source(SiteHost site, string table, params string[] columns) => SourceTables(site).Where(t => (string)t.Attribute("tableName") == table).Elements("item")
            .Select(i => string.Join(":", columns.Select(c => (string)i.Elements().Single(e => (string)e.Attribute("columnName") == c)))).ToArray();

        /// <summary>
        /// Parameters that switch on every part of the product import.
        /// </summary>
        private static readonly string[] Everything = { "Product import activity=LsProductImport", "Import Hierarchy=True", "Import Products=True", "Create products facets=True",
            "Import Currencies=True", "Import Prices=True", "Import Discounts=True", "Import Images=True" };

        [Fact]
        public void ProductImportWithEverySwitchOnFillsTheShop()
        {
            WithShop((site, office) =>
            {
                // On a thread of its own, so that a replication that never ends fails the test.
                var context = HttpContext.Current;
                // The test's current request is set on the worker thread, so the task runs inside
                // the site's request and session.
                var run = System.Threading.Tasks.Task.Run(() => { HttpContext.Current = context; return Task(office.RetailUrl, Everything).Run(); });
                // Wait returns false after two minutes, and the && then skips run.Result. An
                // import still running therefore fails the assertion instead of blocking, and Run
                // itself must also return true.
                Assert.True(run.Wait(TimeSpan.FromMinutes(2)) && run.Result);

                Assert.EndsWith("Mail (Information): Scheduled task completed successfully\nTask result: success\n", TaskLog(site));
                // A parent id is cleaned as the group ids are.
                Assert.Equal(new[] { "CLOTHES|", "COFFEE|KITCHEN", "CUPS|KITCHEN", "GIFT_CARDS|GIFT_IDEAS", "GIFT_IDEAS|", "KITCHEN|", "SHIRTS|CLOTHES", "SHOES|CLOTHES", "WEB|" },
                    Rows("SELECT GroupId, IFNULL(GroupRelationsParentId, '') FROM EcomGroups LEFT JOIN EcomGroupRelations ON GroupRelationsGroupId = GroupId ORDER BY GroupId"));
                // The deleted item is left out; variants are products of their own; stock is the store's.
                Assert.Equal(new[] { "40000|1|2490|12|/Images/IMG-CUP.jpg", "40010|4|3990|11|/Images/IMG-SHIRT-RED.jpg", "40020|3|18990|2|", "40030|1|1290|30|" },
                    Rows("SELECT ProductId, COUNT(*), MAX(ProductPrice), MAX(ProductStock), MAX(IFNULL(ProductImageLarge, '')) FROM EcomProducts GROUP BY ProductId ORDER BY ProductId"));
                // The middle part of each price id matches the source's PriceQuantity: 6 for
                // 40000.6.ISK, and 0 where the source has no quantity.
                Assert.Equal(new[] { "40000.0.ISK|2190", "40000.6.ISK|1990", "40010003.0.ISK|3490" }, Rows("SELECT PriceId, PriceAmount FROM EcomPrices ORDER BY PriceId"));
                // One offer's rows of value 1 from 15 and value 11 from 5 are two discounts.
                Assert.Equal(new[] { "M1001|5|2", "P1001|10|3", "P1002|15|1", "P1002|15|1", "P1003|20|1", "P1004|5|1", "P1005|1|15", "P1005|11|5" },
                    Rows("SELECT DiscountExternalId, DiscountPercentage, DiscountProductQuantity FROM EcomDiscount ORDER BY 1, 2"));
                // A variant's image row and a variant's discount name the variant as its product row does.
                Assert.Equal(new[] { "40010|COLOURFASHIONRED_SIZEFASHIONM" }, Rows("SELECT ProductId, ProductVariantId FROM EcomDetails JOIN EcomProducts ON ProductId = DetailProductId AND ProductVariantId = DetailVariantId WHERE DetailVariantId <> ''"));
                // A discount names its variant the same way the product row does. Its
                // DiscountProductsAndGroups equals
                // "[some][p:40010,COLOURFASHIONRED_SIZEFASHIONM]".
                Assert.Equal(new[] { "P1004|40010|COLOURFASHIONRED_SIZEFASHIONM" },
                    Rows("SELECT DiscountExternalId, ProductId, ProductVariantId FROM EcomDiscount JOIN EcomProducts ON DiscountProductsAndGroups = '[some][p:' || ProductId || ',' || ProductVariantId || ']' WHERE ProductVariantId <> ''"));
                // The rate in effect comes after 2000 older ones, in the second batch.
                Assert.Equal(new[] { "EUR|150", "ISK|1", "USD|138.5" }, Rows("SELECT CurrencyCode, CurrencyRate FROM EcomCurrencies ORDER BY 1"));
                // The linked images that are not deleted.
                Assert.Equal(new[] { "IMG-CUP.jpg", "IMG-SHIRT-RED.jpg" }, Directory.GetFiles(site.MapPath("/Files/Images")).Select(Path.GetFileName).OrderBy(f => f));
                // The attributes in use become product fields (an option list with its options not deleted), query parameters and facets.
                Assert.Equal(new[] { "MATERIAL", "FIT" }, ProductField.GetProductFields().Select(f => f.SystemName));
                // The second product field is FIT, with two options, and Regular is its default.
                Assert.Equal(new[] { "Regular:True", "Slim:False" }, FieldOption.GetOptionsByFieldId(ProductField.GetProductFields()[1].Id).Select(o => o.Value + ":" + o.IsDefault));
                Assert.Contains("<Field Name=\"CustomField_FIT\"", File.ReadAllText(site.MapPath("/Files/System/Repositories/Products/Products.query")));
                Assert.Equal(new[] { "Material=CustomField_MATERIAL", "Fit=CustomField_FIT" },
                    XElement.Load(site.MapPath("/Files/System/Repositories/Products/Products.facets")).Elements("Facet").Select(f => f.Attribute("Name").Value + "=" + f.Attribute("Field").Value));
            }, data =>
            {
                var retail = data.Root.Element("retail");
                // Adds P1004 for a single variant, plus two P1005 rows of one offer with different
                // values and minimum quantities. The assertion above expects the P1005 rows as two
                // discounts: 1 from 15, and 11 from 5.
                retail.Element("discount").AddBeforeSelf(XElement.Parse(
                    "<discount offerNo=\"P1004\" type=\"DiscOffer\" description=\"Red M T-shirt: 5% off\" itemId=\"40010\" variantId=\"001\" discountValue=\"5\" minimumQuantity=\"1\" priorityNo=\"5\" />"),
                    XElement.Parse("<discount offerNo=\"P1005\" type=\"Multibuy\" description=\"Coffee by the box\" itemId=\"40030\" variantId=\"\" discountValue=\"1\" minimumQuantity=\"15\" priorityNo=\"6\" />"),
                    XElement.Parse("<discount offerNo=\"P1005\" type=\"Multibuy\" description=\"Coffee by the box\" itemId=\"40030\" variantId=\"\" discountValue=\"11\" minimumQuantity=\"5\" priorityNo=\"6\" />"));
                // Two hierarchy nodes with hyphens in their ids. The group rows above show them as
                // GIFT_IDEAS and GIFT_CARDS, with the parent id cleaned the same way.
                retail.Element("hierarchyNode").AddBeforeSelf(XElement.Parse("<hierarchyNode id=\"GIFT-IDEAS\" description=\"Gift ideas\" parentNode=\"\" />"),
                    XElement.Parse("<hierarchyNode id=\"GIFT-CARDS\" description=\"Gift cards\" parentNode=\"GIFT-IDEAS\" />"));
                // Inserts 2000 EUR rates with factor 1 and a starting date of 2000-01-01 before
                // the existing rates. The asserted EUR rate of 150 must still win.
                retail.Element("currencyRate").AddBeforeSelf(Enumerable.Range(0, 2000).Select(i => XElement.Parse("<currencyRate currencyCode=\"EUR\" startingDate=\"2000-01-01\" currencyFactor=\"1\" />")));
            });
        }

        [Fact]
        public void TheImportXmlFollowsTheBackOfficeData()
        {
            WithShop((site, office) =>
            {
                // No hierarchy this time, so the group relations come from the items.
                Assert.True(Task(office.RetailUrl, "Product import activity=LsProductImport", "Import Products=True", "Import Prices=True", "Import Discounts=True").Run());

                // Only the parts switched on; the group relations (here from the items) once.
                Assert.Equal(new[] { "EcomPrices", "EcomVariantGroups", "EcomVariantsOptions", "EcomVariantGroupProductRelation", "EcomVariantOptionsProductRelation", "EcomProducts",
                    "EcomGroupProductRelation", "EcomDiscount" }, SourceTables(site).Select(t => (string)t.Attribute("tableName")));
                // Price ids from item, variant, minimum quantity and currency; no quantity below 1.
                Assert.Equal(new[] { "40000.6.ISK:6", "40000.0.ISK:", "40010003.0.ISK:" }, Source(site, "EcomPrices", "PriceId", "PriceQuantity"));
                // Variant ids from the dimensions' codes and framework codes with the registration's values; repeated attribute values joined.
                Assert.Equal(new[] { "", "", "", "", "COLOURFASHIONRED_SIZEFASHIONM", "COLOURFASHIONRED_SIZEFASHIONL", "COLOURFASHIONBLUE_SIZEFASHIONM",
                    "COLOURSHOESBLACK_SIZESHOES42_WIDTHSHOESW", "COLOURSHOESBLACK_SIZESHOES43_WIDTHSHOESN" }, Source(site, "EcomProducts", "ProductVariantID"));
                Assert.Equal(new[] { "Porcelain", "Cotton,Elastane", "Mesh", "" }, Source(site, "EcomProducts", "MATERIAL").Take(4));
                // One discount per offer, value, quantity and scheme (the mix and match's two lines in one); a scheme's offer also without the group.
                var gold = Group.GetGroups().Single(g => g.Name == "CC-GOLD" && g.ParentID == 1).ID;
                // Expected rows as
                // DiscountId:DiscountExternalId:DiscountAccessUserGroupId:DiscountProductsAndGroups.
                // P1002 appears twice: once for the CC-GOLD scheme group under the club and once
                // with no group. M1001 lists both of its products in one discount.
                var discounts = new[] { "1:P1001::[some][p:40030,]", $"2:P1002:{gold}:[some][p:40010,]", "3:P1002::[some][p:40010,]", "4:P1003::[some][p:40020,]", "5:M1001::[some][p:40000,][p:40030,]" };
                Assert.Equal(discounts, Source(site, "EcomDiscount", "DiscountId", "DiscountExternalId", "DiscountAccessUserGroupId", "DiscountProductsAndGroups"));

                // Again with the hierarchy: the relations come from its leaves, still once; the offers keep their discount ids.
                Assert.True(Task(office.RetailUrl, "Product import activity=LsProductImport", "Import Hierarchy=True", "Import Products=True", "Import Discounts=True").Run());
                // With the hierarchy switched on as well, there is still exactly one
                // EcomGroupProductRelation table.
                Assert.Single(SourceTables(site), t => (string)t.Attribute("tableName") == "EcomGroupProductRelation");
                Assert.Equal(discounts, Source(site, "EcomDiscount", "DiscountId", "DiscountExternalId", "DiscountAccessUserGroupId", "DiscountProductsAndGroups"));
                // Five discounts in the database after two runs, so the second run added no
                // copies.
                Assert.Equal(5, Rows("SELECT DiscountId FROM EcomDiscount").Length);
            });
        }

        [Fact]
        public void UserImportFillsMembersWithCardPointsAndSchemeGroup()
        {
            // The back office lists Anna's customer twice; only the first is imported.
            WithShop((site, office) =>
            {
                // Only the user import activity is named, so only that job runs.
                Assert.True(Task(office.RetailUrl, "User import activity=LsUserIntegration").Run());

                // Scheme groups are children of the club group, keyed here by name. A member whose
                // account has no scheme gets the group whose name is the empty string.
                var groups = Group.GetGroups().Where(g => g.ParentID == 1).ToDictionary(g => g.Name, g => g.ID);
                Assert.Equal(new[] { $"MO000001|Anna Jonsdottir|10021|2400|Gold|Double points on tea cups, Birthday voucher: 10% off|{groups["CC-GOLD"]},1",
                    $"MO000002|Bjorn Olafsson|10022|150|Basic||{groups["CC-BASIC"]},1", $"MO000003|Carla Berg|10023|150|||{groups[""]},1" },
                    Rows("SELECT AccessUserExternalId, AccessUserName, AccessUser_CardID, AccessUser_PointsBalance, AccessUser_LSClubLevel, AccessUser_LSPublishedOffers, AccessUserGroups FROM AccessUser ORDER BY 1"));
                // Each member field once.
                var fields = CustomField.GetCustomFields("AccessUser").Select(f => f.SystemName).ToList();
                // Comparing the list with its Distinct shows that no custom field system name
                // occurs twice.
                Assert.Equal(fields.Distinct(), fields);
            }, data =>
            {
                var anna = data.Root.Element("retail").Element("contact");
                // Copies Anna's contact, keeping its id but changing its name. Only the first is
                // imported, so MO000001 stays Anna Jonsdottir.
                var copy = new XElement(anna);
                copy.SetAttributeValue("name", "Anna Copy");
                anna.AddAfterSelf(copy);
                // A member whose account has no scheme.
                var carla = new XElement(data.Root.Element("retail").Elements("contact").Last());
                foreach (var (name, value) in new[] { ("id", "MO000003"), ("userName", "carla"), ("name", "Carla Berg"), ("email", "carla@example.com"), ("schemeCode", "") })
                    carla.SetAttributeValue(name, value);
                carla.Element("cards").SetAttributeValue("id", "10023");
                data.Root.Element("retail").Elements("contact").Last().AddAfterSelf(carla);
            });
        }

        [Fact]
        public void StoreImportFillsTheStores()
        {
            WithShop((site, office) =>
            {
                Assert.True(Task(office.RetailUrl, "Store import activity=LsStoreImport").Run());

                // IsClickAndCollect reads 1 only for the Akureyri store.
                Assert.Equal(new[] { "S0001|Reykjavik Laugavegur|Laugavegur 12|0|64.1455", "S0002|Akureyri Hafnarstraeti|Hafnarstraeti 91|1|65.6835", "S0003|Keflavik Airport|Terminal 1|0|63.985" },
                    Rows("SELECT StoreId, Description, Address1, IsClickAndCollect, Latitude FROM Store ORDER BY StoreId"));
            });
        }

        [Fact]
        public void AFailedCallOrAJobWithoutAnXmlSourceFailsTheTaskAndIsMailedAMissingJobDoesNot()
        {
            WithShop((site, office) =>
            {
                // With no import activity named, the run still succeeds and logs success.
                Assert.True(Task(office.RetailUrl).Run());
                Assert.EndsWith("Task result: success\n", TaskLog(site));

                // A free port has nothing listening on it, so the stores call fails. The task
                // returns false, and its mailed error names the failed product job.
                Assert.False(Task($"http://127.0.0.1:{LsServicesHost.FreePort()}/UCService.svc", "Product import activity=LsProductImport", "Import Products=True",
                    "Enable recommendations and insights=True", "Recommendations for store=S0001", "Period=7", "Type=All", "Output path=Recommendations").Run());
                Assert.EndsWith("Mail (Error): Error running MelriVik import data add-in:\nAPI call to get stores failed\nData integration jobs failed:\nProduct import 'LsProductImport' activity\nTask result: failure\n", TaskLog(site));

                WriteJob(site, "FromSql", "SqlProvider", "type=\"ItemProvider\"");
                // A job with an SqlProvider source is rejected, and its failure is listed in the
                // log.
                Assert.False(Task(office.RetailUrl, "Store import activity=FromSql").Run());
                Assert.Contains("Activity source must be of type XmlProvider", TaskLog(site));
                Assert.EndsWith("Data integration jobs failed:\nStore import 'FromSql' activity\nTask result: failure\n", TaskLog(site));
            });
        }

        [Fact]
        public void GetOptionsListsEachDropdown()
        {
            WithShop((site, office) =>
            {
                // Saves ISK so that the LCY currency dropdown has an entry to list.
                Services.Currencies.Save(new Currency { Code = "ISK", Name = "Icelandic krona" });
                // Joins a dropdown's entries as key=value, sorted as strings. That is why
                // "31=Month" and "365=Year" come before "7=Week" below.
                string Options(string name, MelriVikImportDataAddIn task = null) =>
                    string.Join(", ", (task ?? Task(office.RetailUrl)).GetOptions(name).Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(o => o));

                const string stores = "S0001=Reykjavik Laugavegur, S0002=Akureyri Hafnarstraeti, S0003=Keflavik Airport";
                Assert.Equal(stores, Options("Store"));
                Assert.Equal("AllStores=All stores, " + stores, Options("Recommendations for store"));
                // A task with no parameters loaded has no URL. Store then gets one placeholder
                // entry with an empty key.
                Assert.Equal("=No options available until a URL is entered, and settings have been saved.", Options("Store", new MelriVikImportDataAddIn()));
                Assert.Equal("ISK=Icelandic krona", Options("Set LCY currency"));
                Assert.Equal("SHOP1=Web shop", Options("Destination Shop"));
                Assert.Equal("LANG1=English", Options("Language"));
                // Each import activity dropdown lists all three job files by name.
                Assert.All(new[] { "Product", "User", "Store" }, job =>
                    Assert.Equal("LsProductImport=LsProductImport, LsStoreImport=LsStoreImport, LsUserIntegration=LsUserIntegration", Options(job + " import activity")));
                Assert.Equal("1=Day, 31=Month, 365=Year, 7=Week", Options("Period"));
                Assert.Equal("AbandonedCarts=Abandoned carts, All=All, EmailActivity=Email activity, MostPopularProductGroup=Most popular product group", Options("Type"));
            });
        }
    }
}
