/*
 * Scheduled data-integration task that fetches stores, customers, items, variants, prices,
 * currencies, hierarchy and images through ApiHandler calls against WebServiceURI. It turns each
 * record into a dictionary of column name to value and writes the lists with Helpers.WrapInXml
 * under one "tables" element. Each of the three import methods stores its XML in the XmlProvider
 * source file of a chosen integration job and then runs that job, so the job's mapping decides
 * what reaches the database. Run calls the product, user and store imports in that order, then the
 * recommendations step, and mails a summary. GetOptions fills the configuration dropdowns.
 */
using Dynamicweb.DataIntegration;
using Dynamicweb.Content.Files;
using System;
using System.IO;
using SeldaBex.EcommerceService;
using System.Xml;
using Dynamicweb.Extensibility.AddIns;
using Dynamicweb.Security.UserManagement;
using System.Collections.Generic;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.DataIntegration.Integration;
using Dynamicweb.DataIntegration.Providers.XmlProvider;
using System.Linq;
using SeldaBex.Extensions;
using Dynamicweb.Configuration;
using Dynamicweb.Extensibility.Editors;
using SeldaBex.ScheduledTaskAddIn.DataHelpers;
using SeldaBex.LsLoginProvider;
using SeldaBex.Logging;
using Dynamicweb.DataIntegration.Providers.ItemProvider;
using SeldaBex.Recommendations;

namespace SeldaBex.ScheduledTaskAddIn
{
    /// <summary>
    /// The scheduler sets the properties below from the add-in parameters. The dropdown properties
    /// get their choices from GetOptions, which switches on the parameter label text, so a changed
    /// label needs the matching case there changed too.
    /// </summary>
    [AddInName("MelriVikImportDataAddIn"), AddInLabel("MelriVik import data add-in"), AddInDescription("MelriVik import data from add-in"), AddInIgnore(false), AddInUseParameterGrouping(true)]
    public class MelriVikImportDataAddIn : Dynamicweb.DataIntegration.BatchIntegrationScheduledTaskAddin, IDropDownOptions
    {
        /// <summary>
        /// Base address passed to every ApiHandler call. GetOptions only queries stores once it is
        /// non-empty.
        /// </summary>
        [AddInParameter("LS eCommerce service URL"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;")]
        public string WebServiceURI { get; set; }

        /// <summary>
        /// Store id that most service queries are filtered by, such as items, stock, prices, users
        /// and hierarchy. Its choices come from the stores the service returns.
        /// </summary>
        [AddInParameter("Store"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string Store { get; set; }

        /// <summary>
        /// Language id written into every generated product, group, variant group, option, currency
        /// and detail row.
        /// </summary>
        [AddInParameter("Language"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string Language { get; set; }

        /// <summary>
        /// Shop id written into each shop-group relation row and passed to the discounts helper.
        /// </summary>
        [AddInParameter("Destination Shop"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string DestinationShop { get; set; }

        /// <summary>
        /// Name of an integration job file in the Integration/jobs folder under the Files folder.
        /// Left empty, the matching import is skipped and counts as success; the user and store
        /// activities below work the same way.
        /// </summary>
        [AddInParameter("Product import activity"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string ProductImportActivity { get; set; }

        [AddInParameter("User import activity"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string UserImportActivity { get; set; }

        [AddInParameter("Store import activity"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string StoreImportActivity { get; set; }

        /// <summary>
        /// When on, SaveGroups writes groups and relations from the hierarchy calls, and
        /// GetProductInfo writes no per-item group relation rows.
        /// </summary>
        [AddInParameter("Import Hierarchy"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool ImportHierarchy { get; set; }

        [AddInParameter("Import Products"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool ImportProducts { get; set; }

        [AddInParameter("Create products facets"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool CreateProductsFacets { get; set; }

        [AddInParameter("Import Currencies"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool ImportCurrencies { get; set; }

        [AddInParameter("Import Prices"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool ImportPrices { get; set; }

        /// <summary>
        /// Currency code stamped on every price row, whatever currency code the service gives for
        /// that price.
        /// </summary>
        [AddInParameter("Set LCY currency"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string Currency { get; set; }

        [AddInParameter("Import Discounts"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool ImportDiscounts { get; set; }

        [AddInParameter("Import Images"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool ImportImages { get; set; }

        /// <summary>
        /// Only read when a single hierarchy or node group row fails to build. All other failures
        /// propagate regardless of this setting.
        /// </summary>
        [AddInParameter("Halt import on error"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool HaltOnError { get; set; }

        /// <summary>
        /// The recommendations step runs only when this is on and the store, type, a positive
        /// period and an output folder are all set.
        /// </summary>
        [AddInParameterGroup("Unified commerce live store recommendations and insights"), AddInParameter("Enable recommendations and insights"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewGUI=true;")]
        public bool EnableRecommendations{ get; set; }

        [AddInParameterGroup("Unified commerce live store recommendations and insights"), AddInParameter("Recommendations for store"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string RecommendationsStore{ get; set; }

        /// <summary>
        /// Number of days chosen in the Period dropdown: 1, 7, 31 or 365.
        /// </summary>
        [AddInParameterGroup("Unified commerce live store recommendations and insights"), AddInParameter("Period"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public int RecommendationsPeriod { get; set; }

        [AddInParameterGroup("Unified commerce live store recommendations and insights"), AddInParameter("Type"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string RecommendationsType { get; set; }

        /// <summary>
        /// Relative to /Files. CreateRecommendations maps it to a physical path before use.
        /// </summary>
        [AddInParameterGroup("Unified commerce live store recommendations and insights"), AddInParameter("Output path"), AddInParameterEditor(typeof(FolderSelectEditor), "htmlClass=NewUIinput;")]
        public string OutputFolder { get; set; }

        private const string RecommendationsSectionName = "Unified commerce live store recommendations and insights";
        private XmlWriter _xmlWriter;

        public MelriVikImportDataAddIn()
        {
        }

        public XmlWriter XmlWriter
        {
            get
            {
                // Created on first read through the current request context's path mapping, so the
                // first access needs a Dynamicweb context. Later reads return the same writer,
                // which writes indented UTF-16 XML.
                if (_xmlWriter == null)
                    _xmlWriter = XmlWriter.Create(Dynamicweb.Context.Current.Server.MapPath("/Files/MelriVikXmlToImport.xml"), new XmlWriterSettings
                    {
                        Encoding = System.Text.Encoding.Unicode,
                        NewLineHandling = NewLineHandling.Replace,
                        Indent = true
                    });
                return _xmlWriter;
            }
        }

        /// <summary>
        /// Each import catches its own exceptions and returns false, so the catch here mostly
        /// receives failures from CreateRecommendations; an exception in one step skips the steps
        /// after it. The finally block merges both signals: a caught exception or any false import
        /// result means failure. A failure sends an error mail with the messages and the failed job
        /// labels, and the outcome is always written to the task log.
        /// </summary>
        public override bool Run()
        {
            SetupLogging();
            bool success = true;
            List<string> errors = new List<string>();
            // Keys are readable labels naming each activity. On failure they double as the list of
            // failed jobs in the log and the mail.
            var integrationTasksResult = new Dictionary<string, bool>();

            try
            {
                // The order matters for the outcome only: each import is independent, but a throw
                // before an Add leaves that job out of the dictionary.
                integrationTasksResult.Add($"Product import '{ProductImportActivity}' activity", EcommerceImport());
                integrationTasksResult.Add($"User import '{UserImportActivity}' activity", UserImport());
                integrationTasksResult.Add($"Store import '{StoreImportActivity}' activity", StoreImport());

                // Runs only after all three imports have returned, so a recommendations failure
                // still leaves their results available to the finally block.
                CreateRecommendations();
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message);
                Logger.Log(ex.Message);
                Logger.Log(ex.StackTrace);
                success = false;
            }
            finally
            {
                // An empty dictionary yields false here, so then only a caught exception decides
                // the outcome.
                var tasksFailed = integrationTasksResult.Values.Any(v => v == false);
                success = tasksFailed ? false : success;
                if (success)
                {
                    SendMail("Scheduled task completed successfully");
                }
                else
                {
                    // The header always ends with a newline; with no errors the joined part is
                    // empty.
                    var message = "Error running MelriVik import data add-in:\n" + string.Join(Environment.NewLine, errors);
                    if (tasksFailed)
                    {
                        var failedJobs = integrationTasksResult.Where(kvp => kvp.Value == false).Select(kvp => kvp.Key);
                        Logger.Log("Data integration jobs failed: " + string.Join(", ", failedJobs) + ".");
                        // Example: with no exception and only the user job failing, the mail holds
                        // the header line, then "Data integration jobs failed:" and the user
                        // activity label. No blank line is added, because errors is empty.
                        message += (errors.Count > 0 ? "\n" : string.Empty) + "Data integration jobs failed:\n" + string.Join(Environment.NewLine, failedJobs);
                    }
                    SendMail(message, Dynamicweb.Content.Files.Information.MessageType.Error);
                }
                // Called after the mail, on both success and failure.
                WriteTaskResultToLog(success);
            }

            return success;
        }

        /// <summary>
        /// Loads the user job from its XML file and checks that its source is an XmlProvider. It
        /// then replaces that provider's source file with freshly built AccessUser XML and runs the
        /// job. Returns the job's result, true when no activity is set, and false on a wrong source
        /// type or any exception, which is logged instead of rethrown.
        /// </summary>
        private bool UserImport()
        {
            bool success = false;
            if (!string.IsNullOrEmpty(UserImportActivity))
            {
                // The name is the activity name plus a timestamp, so each run gets its own log
                // file.
                var userImportLogFile = GetLogFile(UserImportActivity);
                try
                {
                    Logger.Log("Importing Users - see logfile: " + userImportLogFile);
                    // Example: activity "Users" maps to Integration/jobs/Users.xml inside the
                    // folder FilesAndFolders names under /Files.
                    string userImportActivityPath = Dynamicweb.Context.Current.Server.MapPath("/Files/" + FilesAndFolders.GetFilesFolderName() + "/Integration/jobs/") + UserImportActivity + ".xml";
                    Job userImportJob = new Job(userImportActivityPath, GetLogFileName(userImportLogFile));
                    // Exact type comparison, so a subclass of XmlProvider is rejected as well.
                    if (userImportJob.Source.GetType() != typeof(XmlProvider))
                    {
                        Logger.Log("Activity source must be of type XmlProvider");
                        return success;
                    }

                    XmlProvider xmlSource = (XmlProvider)userImportJob.Source;
                    StringWriter userXmlSw = new StringWriter();
                    XmlWriter usersXml = new XmlTextWriter(userXmlSw);
                    // SaveUsers appends its AccessUser table inside this tables root.
                    usersXml.WriteStartElement("tables");

                    SaveUsers(usersXml);

                    usersXml.WriteEndElement();

                    // Overwrites the provider's source file, so the job run below reads this run's
                    // data and nothing left over from an earlier run.
                    xmlSource.WriteToSourceFile(userXmlSw.ToString());
                    success = userImportJob.Run();
                    Logger.Log("User import complete");
                }
                catch (Exception ex)
                {
                    // Only the message is logged here, without the stack trace.
                    Logger.Log(string.Format("{0}: Error occured: {1}{2}", DateTime.Now.ToString(), ex.Message, Environment.NewLine));
                }
            }
            else
            {
                Logger.Log("no User Import activity found, no User data imported");
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Same flow as UserImport: the tables root holds the Store table built by SaveStores, and
        /// the return values follow the same rules.
        /// </summary>
        private bool StoreImport()
        {
            bool success = false;
            if (!string.IsNullOrEmpty(StoreImportActivity))
            {
                var storeImportLogFile = GetLogFile(StoreImportActivity);
                try
                {
                    Logger.Log("Importing Stores - see logfile: " + storeImportLogFile);
                    string storeImportActivityPath = Dynamicweb.Context.Current.Server.MapPath("/Files/" + FilesAndFolders.GetFilesFolderName() + "/Integration/jobs/") + StoreImportActivity + ".xml";
                    Job storeImportJob = new Job(storeImportActivityPath, GetLogFileName(storeImportLogFile));
                    // Same exact-type check as in UserImport: a wrong source returns false before
                    // any data is fetched.
                    if (storeImportJob.Source.GetType() != typeof(XmlProvider))
                    {
                        Logger.Log("Activity source must be of type XmlProvider");
                        return success;
                    }

                    XmlProvider xmlSource = (XmlProvider)storeImportJob.Source;
                    StringWriter storeXmlSw = new StringWriter();
                    XmlWriter storesXml = new XmlTextWriter(storeXmlSw);
                    storesXml.WriteStartElement("tables");

                    SaveStores(storesXml);

                    storesXml.WriteEndElement();

                    // Replaces the job's source data with this run's stores before the job runs.
                    xmlSource.WriteToSourceFile(storeXmlSw.ToString());
                    success = storeImportJob.Run();
                    Logger.Log("Store import complete");
                }
                catch (Exception ex)
                {
                    Logger.Log(string.Format("{0}: Error occured: {1}{2}", DateTime.Now.ToString(), ex.Message, Environment.NewLine));
                }
            }
            else
            {
                Logger.Log("no Store Data Import activity found, no Store data imported");
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Maps the name under the data-integration log folder and returns only the final file-name
        /// part of the mapped path. The Job constructor receives that bare name.
        /// </summary>
        private string GetLogFileName(string logFile)
        {
            return Path.GetFileName(Dynamicweb.Context.Current.Server.MapPath("/Files/System/Log/DataIntegration/" + logFile));
        }

        private string GetLogFile(string name)
        {
            // Semicolons become double dashes and the timestamp follows directly. FFFFFFF drops
            // trailing zeros of the fractional seconds, so the length of the name can vary between
            // runs.
            return name.Replace(";", "--") + DateTime.Now.ToString("yyyyMMdd-HHmmssFFFFFFF") + ".log";
        }

        /// <summary>
        /// Builds one XML document for the product job and runs the job over it. The document holds
        /// groups, prices, product and variant data, then currencies, each section only when its
        /// flag is on and in the order of these calls. Returns follow UserImport: true with no
        /// activity, otherwise the job result, and false on exceptions, which are logged with their
        /// stack trace.
        /// </summary>
        private bool EcommerceImport()
        {
            bool success = false;
            if (!string.IsNullOrEmpty(ProductImportActivity))
            {
                var ecomImportLogFile = GetLogFile(ProductImportActivity);

                try
                {
                    Logger.Log("Importing Ecommerce items - see logfile: " + ecomImportLogFile);

                    string activityPath = Dynamicweb.Context.Current.Server.MapPath("/Files/" + FilesAndFolders.GetFilesFolderName() + "/Integration/jobs/") + ProductImportActivity + ".xml";
                    Job ecomImportJob = new Job(activityPath, GetLogFileName(ecomImportLogFile));

                    // A wrong source type returns false before any service call is made.
                    if (ecomImportJob.Source.GetType() != typeof(XmlProvider))
                    {
                        Logger.Log("Activity source must be of type XmlProvider");
                        return success;
                    }

                    XmlProvider xmlSource = (XmlProvider)ecomImportJob.Source;
                    StringWriter xmlSw = new StringWriter();
                    XmlWriter xmlToImport = new XmlTextWriter(xmlSw);
                    xmlToImport.WriteStartElement("tables");

                    // Hierarchy tables come first in the document, ahead of prices and products.
                    if (ImportHierarchy)
                    {
                        SaveGroups(xmlToImport);
                    }

                    // Prices are built independently of products, from a separate service call.
                    if (ImportPrices)
                    {
                        SavePrices(xmlToImport);
                    }

                    // Images, discounts and facets all reuse the item and variant data that this
                    // method fetches, so any of the four flags triggers it.
                    if (ImportProducts || ImportImages || ImportDiscounts || CreateProductsFacets)
                    {
                        //Cannot use if/else statement since other states need to be active at the same time as well
                        SaveProductAndVariantInformation(xmlToImport);
                    }

                    // Currencies are written last inside the tables root.
                    if (ImportCurrencies)
                    {
                        SaveCurrencies(xmlToImport);
                    }

                    xmlToImport.WriteEndElement();

                    // The XML built above becomes the job's source file, replacing whatever was
                    // there.
                    xmlSource.WriteToSourceFile(xmlSw.ToString());
                    success = ecomImportJob.Run();
                    Logger.Log("Ecommerce import complete");
                }
                catch (Exception ex)
                {
                    Logger.Log(string.Format("{0}: Error occured: {1}. Stack: {2}{3}", DateTime.Now.ToString(), ex.Message, ex.StackTrace, Environment.NewLine));
                }
            }
            else
            {
                Logger.Log("no Data Import activity found, no Product information imported");
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Fetches all stores from the service, without filtering by the Store setting, and writes
        /// one Store row per store. API failures are wrapped and propagate to StoreImport, which
        /// logs them and returns false. Each store's Address fields are flattened into the row.
        /// </summary>
        private void SaveStores(XmlWriter shopXml)
        {
            List<Store> stores;

            try
            {
                stores = ApiHandler.GetStores(WebServiceURI);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, but StoreImport logs only
                // this outer message.
                throw new Exception("API call to get stores failed", ex);
            }

            var values = new List<Dictionary<string, object>>();

            foreach (var item in stores)
            {
                var value = new Dictionary<string, object>();
                value.Add("Description", item.Description);
                value.Add("StoreId", item.Id);
                value.Add("Address1", item.Address.Address1);
                value.Add("Address2", item.Address.Address2);
                value.Add("City", item.Address.City);
                value.Add("Country", item.Address.Country);
                value.Add("HouseNo", item.Address.HouseNo);
                value.Add("PostCode", item.Address.PostCode);
                value.Add("StateProvinceRegion", item.Address.StateProvinceRegion);
                value.Add("Distance", item.Distance);
                value.Add("IsClickAndCollect", item.IsClickAndCollect);
                value.Add("Latitude", item.Latitude);
                value.Add("Longitude", item.Longitude);
                value.Add("Phone", item.Phone);

                values.Add(value);
            }

            Helpers.WrapInXml("Store", values, shopXml);
        }

        /// <summary>
        /// Writes one EcomCurrencies row per currency the service returns for Store. A missing
        /// description falls back to the currency code as the name.
        /// </summary>
        private void SaveCurrencies(XmlWriter xml)
        {
            var values = new List<Dictionary<string, object>>();
            var replCurrencies = ApiHandler.GetCurrencies(Store, WebServiceURI);
            // Rates are fetched once and looked up per currency below, avoiding a service call per
            // currency.
            var currencyRates = CurrencyHandler.GetCurrenciesRate(Store, WebServiceURI, true);
            foreach (var currency in replCurrencies)
            {
                var value = new Dictionary<string, object>();
                value.Add("CurrencyCode", currency.CurrencyCode);
                value.Add("CurrencyName", string.IsNullOrEmpty(currency.Description) ? currency.CurrencyCode : currency.Description);
                value.Add("CurrencySymbol", currency.Symbol);
                value.Add("CurrencyLanguageId", Language);
                // CurrencyHandler finds the rate for this code in the list fetched above.
                value.Add("CurrencyRate", CurrencyHandler.GetCurrencyRate(currencyRates, currency.CurrencyCode));
                values.Add(value);
            }

            Helpers.WrapInXml("EcomCurrencies", values, xml);
        }

        /// <summary>
        /// Main product step. It loads variant groups, options and the per-item dimension mapping,
        /// then registrations and items, derives variant keys, and builds product rows, which also
        /// adds variant rows and fills the attribute set. Images, custom fields and facets, product
        /// tables and discounts follow, each gated by its flag. API failures are wrapped and
        /// propagate to EcommerceImport.
        /// </summary>
        private void SaveProductAndVariantInformation(XmlWriter xml)
        {
            var ecomVariantGroups = new List<Dictionary<string, object>>();
            var ecomVariantGroupProductRelation = new List<Dictionary<string, object>>();
            var ecomVariantsOptions = new List<Dictionary<string, object>>();
            var itemVariantMappings = new Dictionary<string, Dictionary<string, string>>();

            // Fills the four collections in place. itemVariantMappings must be complete before
            // GetVariants and GetProductInfo read it.
            LoadProductAndVariantInformation(ecomVariantGroups, ecomVariantGroupProductRelation, ecomVariantsOptions, itemVariantMappings);

            // Registrations are grouped by item id for GetVariants and AddVariantCountToProduct.
            var allRegistrations = GetRegistrations();

            List<ReplItem> items;

            try
            {
                items = ApiHandler.GetItems(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get items/products failed", ex);
            }

            // Keys are "itemId,variantId". Each value pairs the item id with a dotted dimension
            // string, which after CleanInput serves as the variant id everywhere.
            var itemVariantReferences = GetVariants(items, allRegistrations, itemVariantMappings);

            // GetProductInfo fills this with attribute code to cleaned field name, for every
            // attribute that applies to one of the fetched items.
            var allUsedAttributes = new Dictionary<string, string>();

            var ecomVariantOptionsProductRelation = new List<Dictionary<string, object>>();
            var ecomProductGroupRelations = new List<Dictionary<string, object>>();
            // Returns base rows followed by one row per variant, and fills the option relation and
            // group relation lists as well.
            var products = GetProductInfo(items, allRegistrations, itemVariantMappings, itemVariantReferences, allUsedAttributes, ecomVariantOptionsProductRelation, ecomProductGroupRelations);

            // Runs before the product tables are written, so EcomDetails comes earlier in the
            // document. It also adds ProductImageLarge to the rows before they are serialized
            // below.
            if (ImportImages)
                RunImportImages(xml, itemVariantReferences, products);

            if (ImportProducts || CreateProductsFacets)
            {
                // Fetched only when custom fields or facets are needed.
                var attributesList = ProductsHelper.GetLSAttributes(Store, WebServiceURI);

                // Keeps only attributes that are not deleted and whose code appears on at least
                // one item. Custom fields, and facets when enabled, are created from this set; the
                // query is deferred, so each helper call enumerates it again.
                var activeLsAttributes = attributesList.Where(a => !a.IsDeleted && allUsedAttributes.ContainsKey(a.Code));
                ProductsHelper.CreateProductCustomFields(Store, WebServiceURI, Language, activeLsAttributes);

                if (CreateProductsFacets)
                    ProductsHelper.CreateFacets(activeLsAttributes);
            }

            if (ImportProducts)
            {
                // Written in dependency order: groups and options before the relations and product
                // rows that refer to them.
                Helpers.WrapInXml("EcomVariantGroups", ecomVariantGroups, xml);
                Helpers.WrapInXml("EcomVariantsOptions", ecomVariantsOptions, xml);
                Helpers.WrapInXml("EcomVariantGroupProductRelation", ecomVariantGroupProductRelation, xml);
                Helpers.WrapInXml("EcomVariantOptionsProductRelation", ecomVariantOptionsProductRelation, xml);
                Helpers.WrapInXml("EcomProducts", products, xml);

                // With hierarchy import on, SaveGroups has already written
                // EcomGroupProductRelation from the hierarchy leaves, and the list here stays
                // empty anyway.
                if (!ImportHierarchy)
                {
                    Helpers.WrapInXml("EcomGroupProductRelation", ecomProductGroupRelations, xml);
                }
            }

            if (ImportDiscounts)
            {
                // The helper gets the distinct item ids only when products are imported too;
                // otherwise it receives an empty list.
                var itemIds = ImportProducts ? items.Select(i => i.Id).Distinct().ToList() : new List<string>();
                var discountsHelper = new SeldaBex.ScheduledTaskAddIn.DataHelpers.DiscountsHelper();
                // The variant references let the helper resolve discount lines that point at item
                // variants.
                discountsHelper.AddDiscounts(xml, Store, WebServiceURI, Language, itemIds, DestinationShop, itemVariantReferences);
            }
        }

        /// <summary>
        /// Groups all variant registrations for Store by item id and keeps the service order within
        /// each item. AddVariantCountToProduct later treats each item's first registration as
        /// representative.
        /// </summary>
        private Dictionary<string, List<ReplItemVariantRegistration>> GetRegistrations()
        {
            var allRegistrations = new Dictionary<string, List<ReplItemVariantRegistration>>();

            List<ReplItemVariantRegistration> replRegs;
            try
            {

                replRegs = ApiHandler.GetVariantRegistrations(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get VariantRegistrations failed", ex);
            }

            foreach (var registration in replRegs)
            {
                if (!allRegistrations.Keys.Contains(registration.ItemId))
                {
                    allRegistrations.Add(registration.ItemId, new List<ReplItemVariantRegistration>());
                }
                allRegistrations[registration.ItemId].Add(registration);
            }

            return allRegistrations;
        }

        /// <summary>
        /// Turns extended variant values into three tables and one mapping. A variant group is
        /// named by Code plus FrameworkCode, and each item gets a six-slot array indexed by
        /// Dimensions minus one, so Dimensions must parse to 1 through 6 or the indexing throws.
        /// itemVariantMappings records, per item, the dimension number and its group name, keeping
        /// the first one seen. The distinct values of each group become its options.
        /// </summary>
        private void LoadProductAndVariantInformation(List<Dictionary<string, object>> ecomVariantGroups, List<Dictionary<string, object>> ecomVariantGroupProductRelation, List<Dictionary<string, object>> ecomVariantsOptions, Dictionary<string, Dictionary<string, string>> itemVariantMappings)
        {
            var replExtendedVariants = new Dictionary<string, List<string>>();
            var leafGroups = new Dictionary<string, string[]>();

            List<ReplExtendedVariantValue> extendedVariants;
            try
            {
                extendedVariants = ApiHandler.GetExtendedVariants(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get variant information failed", ex);
            }

            foreach (var extendedVariant in extendedVariants)
            {
                if (!leafGroups.ContainsKey(extendedVariant.ItemId))
                {
                    leafGroups.Add(extendedVariant.ItemId, new string[6]);

                }
                // Skips the assignment when the group name already sits in any slot of the item,
                // so one group never fills two dimensions of the same item. A different group with
                // the same dimension overwrites the slot.
                if (!leafGroups[extendedVariant.ItemId].Contains(extendedVariant.Code + extendedVariant.FrameworkCode))
                {
                    leafGroups[extendedVariant.ItemId][int.Parse(extendedVariant.Dimensions) - 1] = extendedVariant.Code + extendedVariant.FrameworkCode;
                }

                // The first value seen for a group creates its EcomVariantGroups row. Example:
                // Code "COLOUR" with FrameworkCode "FW1" gives the name "COLOURFW1" and the same
                // text as id after cleaning.
                if (!replExtendedVariants.Keys.Contains(extendedVariant.Code + extendedVariant.FrameworkCode))
                {
                    try
                    {
                        replExtendedVariants.Add(extendedVariant.Code + extendedVariant.FrameworkCode, new List<string>());
                        var newRow = new Dictionary<string, object>();
                        newRow.Add("VariantGroupName", extendedVariant.Code + extendedVariant.FrameworkCode);
                        newRow.Add("VariantGroupId", (extendedVariant.Code + extendedVariant.FrameworkCode).CleanInput());
                        newRow.Add("VariantGroupLanguageId", Language);

                        ecomVariantGroups.Add(newRow);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex.Message);
                        Logger.Log("Failed leaf group Information: VariantGroupName - " + extendedVariant.FrameworkCode + ".");

                        // A failure here always aborts the load, whatever HaltOnError says.
                        throw;
                    }
                }

                if (!itemVariantMappings.Keys.Contains(extendedVariant.ItemId))
                {
                    itemVariantMappings.Add(extendedVariant.ItemId, new Dictionary<string, string>());
                }

                // Keys are the raw Dimensions strings "1" to "6", which GetVariants switches on.
                if (!itemVariantMappings[extendedVariant.ItemId].Keys.Contains(extendedVariant.Dimensions))
                {
                    itemVariantMappings[extendedVariant.ItemId].Add(extendedVariant.Dimensions, extendedVariant.Code + extendedVariant.FrameworkCode);
                }

                // Collects each distinct value once per group, keeping the order of first
                // appearance.
                if (!replExtendedVariants[(extendedVariant.Code + extendedVariant.FrameworkCode)].Contains(extendedVariant.Value))
                {
                    replExtendedVariants[(extendedVariant.Code + extendedVariant.FrameworkCode)].Add(extendedVariant.Value);
                }
            }

            // Each filled slot gives one relation row linking the cleaned item id to the cleaned
            // group id. The row id is the cleaned concatenation of both.
            foreach (var pair in leafGroups)
            {
                foreach (var variant in pair.Value)
                {
                    if (variant != null)
                    {
                        var ecomVariantGroupProductRelationRow = new Dictionary<string, object>();
                        ecomVariantGroupProductRelationRow.Add("VariantGroupProductRelationId", (pair.Key + variant).CleanInput());
                        ecomVariantGroupProductRelationRow.Add("VariantGroupProductRelationProductId", pair.Key.CleanInput());
                        ecomVariantGroupProductRelationRow.Add("VariantGroupProductRelationVariantGroupId", variant.CleanInput());
                        ecomVariantGroupProductRelation.Add(ecomVariantGroupProductRelationRow);
                    }
                }
            }

            // Option ids join the group name and the value before cleaning. Example: group
            // "COLOURFW1" and value "Dark Red" give "COLOURFW1Dark_Red".
            foreach (var pair in replExtendedVariants)
            {
                foreach (var optionValue in pair.Value)
                {
                    try
                    {
                        var ecomVariantsOptionsRow = new Dictionary<string, object>();
                        ecomVariantsOptionsRow.Add("VariantOptionName", optionValue);
                        ecomVariantsOptionsRow.Add("VariantOptionGroupId", pair.Key.CleanInput());
                        ecomVariantsOptionsRow.Add("VariantOptionId", (pair.Key + optionValue).CleanInput());
                        ecomVariantsOptionsRow.Add("VariantOptionLanguageId", Language);
                        ecomVariantsOptions.Add(ecomVariantsOptionsRow);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex.Message);
                        Logger.Log("Failed leaf group Information: ItemID- " + pair.Key + ".");
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps image links for items and item variants only, maps each link key to its image ids
        /// with their display order, and collects the distinct image ids. It then writes
        /// EcomDetails rows, sets a large image on the product rows, and syncs the image files on
        /// disk for those ids. A key that links the same image twice makes Dictionary.Add throw,
        /// which aborts the product import.
        /// </summary>
        private void RunImportImages(XmlWriter xml, Dictionary<string, KeyValuePair<string, string>> variants, List<Dictionary<string, object>> products)
        {
            List<ReplImageLink> allRawImageLinks;

            try
            {
                allRawImageLinks = ApiHandler.GetImageLinks(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get image links failed", ex);
            }

            var itemImageLinks = new Dictionary<string, Dictionary<string, int>>();
            var allRelevantImageIds = new List<string>();
            foreach (var imageLink in allRawImageLinks)
            {
                // Links for other table names, such as other entity types, are ignored and their
                // images are not synced.
                if (imageLink.TableName == "Item" || imageLink.TableName == "Item Variant")
                {
                    if (!itemImageLinks.ContainsKey(imageLink.KeyValue))
                        itemImageLinks[imageLink.KeyValue] = new Dictionary<string, int>();
                    itemImageLinks[imageLink.KeyValue].Add(imageLink.ImageId, imageLink.DisplayOrder);

                    if (!allRelevantImageIds.Contains(imageLink.ImageId))
                        allRelevantImageIds.Add(imageLink.ImageId);
                }
            }

            SaveEcomDetails(itemImageLinks, variants, xml);
            AddImagesToProducts(itemImageLinks, products);
            SaveAndDeleteImages(allRelevantImageIds);
        }

        /// <summary>
        /// Matches rows by ProductNumber. Base rows carry the item id, and variant rows carry the
        /// "itemId,variantId" key, so a link keyed that way reaches the variant row.
        /// </summary>
        private void AddImagesToProducts(Dictionary<string, Dictionary<string, int>> itemImageLinks, List<Dictionary<string, object>> products)
        {
            foreach (var product in products)
            {
                if (itemImageLinks.Keys.Contains((string)product["ProductNumber"]))
                {
                    // Takes the first image id in the link dictionary, which is not picked by
                    // lowest display order.
                    product.Add("ProductImageLarge", "/Images/" + itemImageLinks[(string)product["ProductNumber"]].First().Key + ".jpg");
                }
            }
        }

        /// <summary>
        /// Builds EcomPrices rows from the service prices for Store, keeping only prices with no
        /// unit of measure. The price id joins the product id (plus the cleaned variant id), the
        /// minimum quantity and the currency code with dots. Loyalty scheme codes are matched by
        /// name to existing user groups and cached per code in locationPriceGroups.
        /// </summary>
        private void SavePrices(XmlWriter xml)
        {
            var prices = new List<Dictionary<string, object>>();
            List<ReplPrice> allPrices;
            try
            {
                allPrices = ApiHandler.GetPrices(Store, WebServiceURI);
            }
            catch (Exception ex)
            {

                throw new Exception("API call to get image links failed", ex);
            }
            var locationPriceGroups = new Dictionary<string, int>();

            // All groups are loaded once and scanned by name for each new scheme code.
            var groups = Group.GetGroups();
            foreach (var price in allPrices)
            {
                // Prices tied to a unit of measure are dropped entirely.
                if (string.IsNullOrEmpty(price.UnitOfMeasure))
                {



                    var newPrice = new Dictionary<string, object>();


                    if (string.IsNullOrEmpty(price.VariantId))
                    {
                        newPrice.Add("PriceId", $"{price.ItemId}.{price.MinimumQuantity}.{price.CurrencyCode}");
                        newPrice.Add("PriceProductId", price.ItemId);
                        newPrice.Add("PriceVariantId", "");
                    }
                    else
                    {
                        // The variant id is cleaned the same way as in GetVariants, so
                        // PriceVariantId matches the ProductVariantID of the variant rows.
                        newPrice.Add("PriceId", $"{price.ItemId + price.VariantId.CleanInput()}.{price.MinimumQuantity}.{price.CurrencyCode}");
                        newPrice.Add("PriceProductId", price.ItemId);
                        newPrice.Add("PriceVariantId", price.VariantId.CleanInput());
                    }
                    newPrice.Add("PriceAmount", price.UnitPrice);
                    // A zero or negative minimum quantity leaves PriceQuantity null instead of
                    // zero.
                    if (price.MinimumQuantity > 0)
                    {
                        newPrice.Add("PriceQuantity", price.MinimumQuantity);
                    }
                    else
                    {
                        newPrice.Add("PriceQuantity", null);
                    }
                    newPrice.Add("PriceCurrency", Currency);

                    // The first time a scheme code is seen, the groups are searched by exact name.
                    // If two groups share that name, Add throws on the second match. A code with
                    // no matching group is not cached, so later prices search again and get a null
                    // user group.
                    if (!string.IsNullOrWhiteSpace(price.LoyaltySchemeCode) && !locationPriceGroups.ContainsKey(price.LoyaltySchemeCode))
                    {
                        foreach (var group in groups)
                        {
                            if (group.Name == price.LoyaltySchemeCode)
                            {
                                locationPriceGroups.Add(price.LoyaltySchemeCode, group.ID);
                            }
                        }

                    }

                    if (!string.IsNullOrWhiteSpace(price.LoyaltySchemeCode) && locationPriceGroups.ContainsKey(price.LoyaltySchemeCode))
                    {
                        newPrice.Add("PriceUserGroupId", locationPriceGroups[price.LoyaltySchemeCode]);
                    }
                    else
                    {
                        newPrice.Add("PriceUserGroupId", null);
                    }



                    prices.Add(newPrice);
                }

            }
            Helpers.WrapInXml("EcomPrices", prices, xml);
        }

        /// <summary>
        /// Adds one product row per variant, copying the name, descriptions, price and every
        /// attribute field from the base row whose ProductID equals the variant's item id. It also
        /// adds the matching variant-option relation row. It needs that base row to exist with
        /// every attribute key already present, which FillEmptyFields ensures when it runs first.
        /// </summary>
        private void AddVariantsToProducts(Dictionary<string, KeyValuePair<string, string>> variants, List<Dictionary<string, object>> products, List<string> allAttributes, List<Dictionary<string, object>> ecomVariantOptionsProductRelation)
        {
            foreach (var variant in variants)
            {
                var newRow = new Dictionary<string, object>();
                newRow.Add("ProductID", variant.Value.Key);
                // Cleaned the same way as the variant ids in prices and details, so all of them
                // refer to one variant.
                newRow.Add("ProductVariantID", variant.Value.Value.CleanInput());
                newRow.Add("ProductLanguageID", Language);
                // The "itemId,variantId" key, which image links for variants also use.
                newRow.Add("ProductNumber", variant.Key);
                // Looks up only base rows with an empty variant id in practice, since variant rows
                // appended so far share the ProductID. FirstOrDefault returns the earliest row,
                // which is the base row because base rows come first.
                var productDetails = products.FirstOrDefault(product => (string)product["ProductID"] == variant.Value.Key);
                newRow.Add("ProductName", productDetails["ProductName"]);
                newRow.Add("ProductShortDescription", productDetails["ProductShortDescription"]);
                newRow.Add("ProductLongDescription", productDetails["ProductLongDescription"]);
                newRow.Add("ProductPrice", productDetails["ProductPrice"]);

                foreach (string attribute in allAttributes)
                {
                    // Variants inherit the parent's attribute values, including nulls added by
                    // FillEmptyFields.
                    newRow.Add(attribute, productDetails[attribute]);
                }

                products.Add(newRow);

                var productVariantRelation = new Dictionary<string, object>();
                productVariantRelation.Add("VariantOptionsProductRelationProductId", variant.Value.Key);
                productVariantRelation.Add("VariantOptionsProductRelationVariantId", variant.Value.Value.CleanInput());
                ecomVariantOptionsProductRelation.Add(productVariantRelation);
            }
        }

        /// <summary>
        /// For each non-deleted item that has registrations, builds one variant id per
        /// registration. It walks the item's dimension mappings in key order and appends the group
        /// name plus that registration's value for the dimension, joined by dots. The first
        /// registration for each "itemId,variantId" key wins. Every item with registrations must
        /// also have an entry in itemVariantMappings.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, string>> GetVariants(List<ReplItem> items, Dictionary<string, List<ReplItemVariantRegistration>> registrations, Dictionary<string, Dictionary<string, string>> itemVariantMappings)
        {
            var allVariants = new Dictionary<string, KeyValuePair<string, string>>();

            if (items.Count > 0)
            {

                foreach (var item in items)
                {
                    if (!item.IsDeleted)
                    {
                        if (registrations.ContainsKey(item.Id))
                        {
                            foreach (var reg in registrations[item.Id])
                            {
                                var newDim = string.Empty;
                                // Example: mappings 1 to "COLOURFW1" and 2 to "SIZEFW1" with
                                // dimension values "RED" and "L" give "COLOURFW1RED.SIZEFW1L". The
                                // single-character keys sort in numeric order.
                                foreach (var dim in itemVariantMappings[item.Id].OrderBy(key => key.Key))
                                {
                                    if (newDim != string.Empty)
                                    {
                                        newDim += ".";
                                    }

                                    newDim += dim.Value;
                                    switch (dim.Key)
                                    {
                                        case "1":
                                            newDim += reg.VariantDimension1;
                                            break;
                                        case "2":
                                            newDim += reg.VariantDimension2;
                                            break;
                                        case "3":
                                            newDim += reg.VariantDimension3;
                                            break;
                                        case "4":
                                            newDim += reg.VariantDimension4;
                                            break;
                                        case "5":
                                            newDim += reg.VariantDimension5;
                                            break;
                                        case "6":
                                            newDim += reg.VariantDimension6;
                                            break;
                                        default:
                                            // Any dimension key outside 1 to 6 aborts the whole
                                            // product step.
                                            throw new Exception("dimension wasn't found");
                                    }
                                }

                                // The key uses the registration's ids and the value uses item.Id.
                                // Both refer to the same item, because registrations are grouped
                                // by ItemId.
                                if (!allVariants.Keys.Contains(reg.ItemId + "," + reg.VariantId))
                                {
                                    allVariants.Add(reg.ItemId + "," + reg.VariantId, new KeyValuePair<string, string>
                                    (item.Id, newDim));
                                }
                            }
                        }

                    }
                }
            }

            return allVariants;
        }

        /// <summary>
        /// Writes one EcomDetails row per linked image. A key found among the variant keys attaches
        /// to the variant's product and cleaned variant id; any other key is taken as a product id.
        /// DetailValue is the path of the jpg named by the image id, and DetailSortOrder is the
        /// link's display order.
        /// </summary>
        private void SaveEcomDetails(Dictionary<string, Dictionary<string, int>> itemImageLinks, Dictionary<string, KeyValuePair<string, string>> variants, XmlWriter xml)
        {
            var itemDetails = new List<Dictionary<string, object>>();

            foreach (var mapping in itemImageLinks)
            {
                foreach (var imageId in mapping.Value.Keys)
                {
                    var newRow = new Dictionary<string, object>();

                    if (variants.Keys.Contains(mapping.Key))
                    {
                        //detaljeinfo
                        newRow.Add("DetailProductId", variants[mapping.Key].Key);
                        newRow.Add("DetailVariantId", variants[mapping.Key].Value.CleanInput());
                        // The raw dimension string is used here, not the cleaned variant id, so
                        // the DetailId contains the dots.
                        newRow.Add("DetailId", mapping.Key + variants[mapping.Key].Value + imageId);
                        newRow.Add("DetailSortOrder", mapping.Value[imageId]);
                    }
                    else
                    {
                        newRow.Add("DetailProductId", mapping.Key);
                        newRow.Add("DetailVariantId", "");
                        // Example: product "1000" with image "IMG1" gives DetailId "1000IMG1".
                        newRow.Add("DetailId", mapping.Key + imageId);
                        newRow.Add("DetailSortOrder", mapping.Value[imageId]);
                    }
                    newRow.Add("DetailLanguageId", Language);
                    newRow.Add("DetailValue", "/Images/" + imageId + ".jpg");
                    newRow.Add("DetailType", "0");
                    itemDetails.Add(newRow);
                }
            }

            Helpers.WrapInXml("EcomDetails", itemDetails, xml);
        }

        /// <summary>
        /// Builds AccessUser rows for the customers of Store and merges in loyalty data from the
        /// full contact list by id. Duplicate customer ids are handled once, and deleted customers
        /// are skipped. Custom user fields are created before any row is built. Each user goes into
        /// a group named after its scheme code, which is created when missing.
        /// </summary>
        private void SaveUsers(XmlWriter userXml)
        {
            List<Dictionary<string, object>> users = new List<Dictionary<string, object>>();
            List<ReplCustomer> allUsers;
            List<MemberContact> allContacts;
            try
            {
                allUsers = ApiHandler.GetUsers(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                // The inner message is copied into the outer one, because UserImport logs only the
                // outer message.
                throw new Exception("API call to get users failed for store" + Store + ". " + ex.Message, ex);
            }

            try
            {
                allContacts = ApiHandler.GetContacts(WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get contacts failed. " + ex.Message, ex);
            }
            UsersHelper.CreateCustomFields();

            var userGroupNames = new Dictionary<string, Group>();

            // Ids already seen. The first occurrence of an id wins even when that customer is
            // deleted, in which case later duplicates are skipped as well.
            var handledUsers = new List<string>();
            foreach (var user in allUsers)
            {
                if (!handledUsers.Contains(user.Id))
                {
                    handledUsers.Add(user.Id);
                }
                else
                {
                    //Ignore user if already handled
                    continue;
                }
                var newRow = new Dictionary<string, object>();
                if (!user.IsDeleted)
                {
                    newRow.Add("AccessUserExternalId", user.Id);
                    newRow.Add("AccessUserName", user.Name);
                    newRow.Add("AccessUserUserName", user.UserName);
                    newRow.Add("AccessUserFirstName", user.FirstName);
                    newRow.Add("AccessUserLastName", user.LastName);
                    newRow.Add("AccessUserMiddleName", user.MiddleName);
                    newRow.Add("AccessUserAddress", user.Street);
                    newRow.Add("AccessUserPhone", user.PhoneLocal);
                    newRow.Add("AccessUserMobile", user.CellularPhone);
                    newRow.Add("AccessUserEmail", user.Email);
                    newRow.Add("AccessUserCustomerNumber", user.AccountNumber);
                    newRow.Add("AccessUserCity", user.City);
                    newRow.Add("AccessUserZip", user.ZipCode);
                    newRow.Add("AccessUserState", user.State);
                    newRow.Add("AccessUserCountry", user.Country);
                    // Only the first card id is kept; a user with no cards gets an empty string.
                    newRow.Add("AccessUser_CardID", user.Cards.Length > 0 ? user.Cards[0].Id : string.Empty);

                    Group group = GetUserGroup(userGroupNames, user);
                    // Group membership is written as the group id in text form.
                    newRow.Add("AccessUserGroups", group.ID.ToString());

                    // Contacts are matched to customers by exact id.
                    var loyaltyInfo = allContacts.FirstOrDefault(c => string.Equals(c.Id, user.Id));
                    if (loyaltyInfo != null)
                    {
                        newRow.Add("AccessUser_PointsBalance", loyaltyInfo.Account?.PointBalance);
                        // A missing birthday, DateTime.MinValue, is replaced by the SQL minimum
                        // date, which SQL datetime columns can store.
                        newRow.Add("AccessUser_LSBirthDay", loyaltyInfo.BirthDay == DateTime.MinValue ? System.Data.SqlTypes.SqlDateTime.MinValue.Value : loyaltyInfo.BirthDay);
                        newRow.Add("AccessUser_LSGender", loyaltyInfo.Gender.ToString());
                        newRow.Add("AccessUser_LSMaritalStatus", loyaltyInfo.MaritalStatus.ToString());
                        // Offers attached to the contact are used when present. Otherwise the
                        // first card's published offers are fetched from the service, and an empty
                        // string is stored if neither gives any.
                        if (loyaltyInfo.PublishedOffers.Length > 0)
                        {
                            newRow.Add("AccessUser_LSPublishedOffers", string.Join(", ", loyaltyInfo.PublishedOffers.Select(o => o.Description)));
                        }
                        else
                        {
                            bool success = false;
                            if (loyaltyInfo.Cards.Length > 0)
                            {
                                var offers = ApiHandler.GetPublishedOffers(loyaltyInfo.Cards[0]?.Id, null, WebServiceURI);
                                if (offers != null && offers.Length > 0)
                                {
                                    success = true;
                                    newRow.Add("AccessUser_LSPublishedOffers", string.Join(", ", offers.Select(o => o.Description)));
                                }
                            }

                            if (!success)
                                newRow.Add("AccessUser_LSPublishedOffers", string.Empty);
                        }
                        // Null-conditional chains store null for missing account or scheme parts,
                        // except perks, which fall back to an empty join.
                        newRow.Add("AccessUser_LSClub", loyaltyInfo.Account?.Scheme?.Club?.Name);
                        newRow.Add("AccessUser_LSClubLevel", loyaltyInfo.Account?.Scheme?.Description);
                        newRow.Add("AccessUser_LSClubNextLevel", loyaltyInfo.Account?.Scheme?.NextScheme?.Description);
                        newRow.Add("AccessUser_LSNextLevelPointsNeeded", loyaltyInfo.Account?.Scheme?.PointsNeeded);
                        newRow.Add("AccessUser_LSProfiles", string.Join(", ", loyaltyInfo.Profiles.Select(p => p.Description)));
                        newRow.Add("AccessUser_LSPerks", string.Join(", ", loyaltyInfo.Account?.Scheme?.Perks ?? new string[0]));
                    }
                    else
                    {
                        // Without a matching contact, every loyalty column gets a neutral default,
                        // so all rows carry the same columns.
                        newRow.Add("AccessUser_PointsBalance", 0);
                        newRow.Add("AccessUser_LSBirthDay", System.Data.SqlTypes.SqlDateTime.MinValue.Value);
                        newRow.Add("AccessUser_LSGender", string.Empty);
                        newRow.Add("AccessUser_LSMaritalStatus", string.Empty);
                        newRow.Add("AccessUser_LSPublishedOffers", string.Empty);
                        newRow.Add("AccessUser_LSClub", string.Empty);
                        newRow.Add("AccessUser_LSClubLevel", string.Empty);
                        newRow.Add("AccessUser_LSClubNextLevel", string.Empty);
                        newRow.Add("AccessUser_LSNextLevelPointsNeeded", 0);
                        newRow.Add("AccessUser_LSProfiles", string.Empty);
                        newRow.Add("AccessUser_LSPerks", string.Empty);
                    }

                    users.Add(newRow);
                }
            }

            Helpers.WrapInXml("AccessUser", users, userXml);
        }

        /// <summary>
        /// Resolves the group for a scheme code and caches it in userGroupNames for the current
        /// run. An existing group found by the login provider is reused. Otherwise a group is
        /// created and saved under the loyalty club group, whose id Helpers.GetLoyaltyClubGroup
        /// returns as text.
        /// </summary>
        private static Group GetUserGroup(Dictionary<string, Group> userGroupNames, ReplCustomer user)
        {
            if (!userGroupNames.TryGetValue(user.SchemeCode, out var group))
            {
                //Check if user group already exists
                group = MelriVikLoginProvider.GroupExists(user.SchemeCode);
                if (group == null)
                {
                    group = new Group();
                    // The club group id must parse as an integer, or creating the group throws and
                    // the user import fails.
                    group.Parent = Group.GetGroupByID(int.Parse(Helpers.GetLoyaltyClubGroup()));
                    group.Name = user.SchemeCode;
                    group.Save();
                }

                userGroupNames.Add(user.SchemeCode, group);
            }

            return group;
        }

        /// <summary>
        /// Builds four tables from the hierarchy calls: group rows from both hierarchies and nodes,
        /// shop and parent relations from nodes, and product relations from distinct pairs of leaf
        /// NodeId and Id. A failed group row stops the import only when HaltOnError is on, while
        /// relation failures always rethrow. The tables are written with relations first, then
        /// groups, shop relations and product relations.
        /// </summary>
        private void SaveGroups(XmlWriter xml)
        {
            var groupRelations = new List<Dictionary<string, object>>();
            var groups = new List<Dictionary<string, object>>();
            var shopGroupRelations = new List<Dictionary<string, object>>();

            List<ReplHierarchy> hierarchies;
            try
            {
                hierarchies = ApiHandler.GetHierarchy(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
                throw new Exception("API call to get Hierarchy failed", ex);
            }

            foreach (var hierarchy in hierarchies)
            {
                try
                {
                    var rowNode = new Dictionary<string, object>();
                    // Group ids are cleaned, while GroupNumber keeps the raw id for display and
                    // lookup.
                    rowNode.Add("GroupID", hierarchy.Id.CleanInput());
                    rowNode.Add("GroupLanguageID", Language);
                    rowNode.Add("GroupName", hierarchy.Description);
                    rowNode.Add("GroupNumber", hierarchy.Id);
                    groups.Add(rowNode);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex.Message);
                    Logger.Log("Failed group Information: GroupId- " + hierarchy.Id + "GroupName - " + hierarchy.Description);
                    // With HaltOnError off, the failed row is only logged and the loop continues.
                    if (HaltOnError)
                    {
                        throw;
                    }

                }
            }

            List<ReplHierarchyNode> hierarchyNodes;
            try
            {
                hierarchyNodes = ApiHandler.GetHierarchyNodes(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
                throw new Exception("API call to get HierarchyNodes failed", ex);
            }

            foreach (var node in hierarchyNodes)
            {
                try
                {
                    var rowNode = new Dictionary<string, object>();
                    rowNode.Add("GroupID", node.Id.CleanInput());
                    rowNode.Add("GroupLanguageID", Language);
                    rowNode.Add("GroupName", node.Description);
                    rowNode.Add("GroupNumber", node.Id);
                    groups.Add(rowNode);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex.Message);
                    Logger.Log("Failed leaf group Information: GroupId- " + node.Id + "GroupName - " + node.Description);
                    if (HaltOnError)
                    {
                        throw;
                    }
                }

                // Shop relation rows are added even when this node's group row failed and
                // HaltOnError is off.
                var shopGroupRow = new Dictionary<string, object>();
                shopGroupRow.Add("ShopGroupGroupID", node.Id.CleanInput());
                shopGroupRow.Add("ShopGroupShopID", DestinationShop);
                shopGroupRelations.Add(shopGroupRow);

                // Only nodes with a non-empty parent get a relation row. The parent id is cleaned
                // as the group id is.
                if (node.ParentNode != null)
                {
                    if (!string.IsNullOrEmpty(node.ParentNode))
                    {
                        try
                        {
                            var rowNode = new Dictionary<string, object>();
                            rowNode.Add("GroupRelationsGroupId", node.Id.CleanInput());
                            rowNode.Add("GroupRelationsParentId", node.ParentNode.CleanInput());
                            groupRelations.Add(rowNode);
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(ex.Message);
                            Logger.Log("Group relation Information: GroupId- " + node.Id + "parentGroupId - " + node.ParentNode);
                            throw;
                        }
                    }
                }
            }

            List<ReplHierarchyLeaf> hierarchyLeafs;
            try
            {
                hierarchyLeafs = ApiHandler.GetHierarchyLeafs(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get HierarchyLeafs failed", ex);
            }
            var productMappings = new List<Dictionary<string, object>>();
            // Distinct on the anonymous type compares NodeId and Id by value, so a leaf listed
            // twice gives one relation row.
            foreach (var leaf in hierarchyLeafs.Select(l => new { NodeId = l.NodeId, Id = l.Id }).Distinct())
            {
                try
                {
                    var mappingRow = new Dictionary<string, object>();
                    // The node id is cleaned to match the GroupID written above, while the product
                    // id stays raw to match ProductID.
                    mappingRow.Add("GroupProductRelationGroupId", leaf.NodeId.CleanInput());
                    mappingRow.Add("GroupProductRelationProductId", leaf.Id);

                    productMappings.Add(mappingRow);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex.Message);
                    Logger.Log("Failed group product relation Information: GroupId- " + leaf.NodeId + "ProductId - " + leaf.Id);
                    throw;
                }
            }

            Helpers.WrapInXml("EcomGroupRelations", groupRelations, xml);
            Helpers.WrapInXml("EcomGroups", groups, xml);
            Helpers.WrapInXml("EcomShopGroupRelation", shopGroupRelations, xml);
            Helpers.WrapInXml("EcomGroupProductRelation", productMappings, xml);
        }

        /// <summary>
        /// Builds the base product rows for non-deleted items, then pads the missing attribute
        /// fields and adds the variant rows. Attribute values are collected per item id through
        /// LinkField1, so values for unknown items are ignored, and repeated codes on one item are
        /// joined with commas. The same pass fills allAttributes for custom field creation.
        /// </summary>
        private List<Dictionary<string, object>> GetProductInfo(List<ReplItem> items, Dictionary<string, List<ReplItemVariantRegistration>> registrations, Dictionary<string, Dictionary<string, string>> itemVariantMappings, Dictionary<string, KeyValuePair<string, string>> variants, Dictionary<string, string> allAttributes, List<Dictionary<string, object>> ecomVariantOptionsProductRelation, List<Dictionary<string, object>> ecomGroupProductRelations)
        {
            var products = new List<Dictionary<string, object>>();
            List<ReplAttributeValue> allAttributeValues;
            try
            {
                allAttributeValues = ApiHandler.GetAttributeValues(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get attribute values failed", ex);
            }


            var attributeValues = new Dictionary<string, Dictionary<string, object>>();
            foreach (var item in items)
            {
                // Gives every item, deleted ones included, an empty attribute map, so the lookup
                // per item below never misses.
                if (!attributeValues.Keys.Contains(item.Id))
                    attributeValues[item.Id] = new Dictionary<string, object>();
            }

            foreach (var attribute in allAttributeValues)
            {
                if (attributeValues.Keys.Contains(attribute.LinkField1))
                {
                    var fieldName = attribute.Code.RemoveSpecialCharacters();
                    if (attributeValues[attribute.LinkField1].Keys.Contains(fieldName))
                    {
                        // Example: the values "Cotton" and "Wool" for code "Material" on one item
                        // give "Cotton,Wool".
                        attributeValues[attribute.LinkField1][fieldName] = attributeValues[attribute.LinkField1][fieldName] + "," + attribute.Value;
                    }
                    else
                    {
                        attributeValues[attribute.LinkField1].Add(fieldName, attribute.Value);
                    }

                    // Records code and field name on first occurrence. RemoveSpecialCharacters
                    // makes the name usable as a column, for example "Fit Type" becomes
                    // "Fit_Type".
                    if (!allAttributes.ContainsKey(attribute.Code))
                    {
                        allAttributes.Add(attribute.Code, fieldName);
                    }
                }
            }

            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    if (!item.IsDeleted)
                    {
                        var newRow = new Dictionary<string, object>();

                        // AddInfoToProduct makes one stock call to the service per item.
                        AddInfoToProduct(Store, newRow, item);

                        //custom fields
                        AddCustomfieldsToProduct(attributeValues[item.Id], newRow);

                        //variants, must be last update
                        AddVariantCountToProduct(newRow, itemVariantMappings.Keys.Contains(item.Id) ? itemVariantMappings[item.Id] : null, registrations.ContainsKey(item.Id) ? registrations[item.Id].First() : null);

                        products.Add(newRow);

                        if (!ImportHierarchy)
                        {
                            //This we need to make a link to the correct group - if the group's are being imported the recieve a construct ID, this isn't needed there
                            //so we should only do this if we have toggled off the group import
                            var ecomGroupProductRelationRow = new Dictionary<string, object>();

                            ecomGroupProductRelationRow.Add("GroupProductRelationProductId", item.Id);
                            // Cleaned the same way SaveGroups cleans node ids, so both paths
                            // produce the same group id.
                            ecomGroupProductRelationRow.Add("GroupProductRelationGroupId", item.ProductGroupId.CleanInput());

                            ecomGroupProductRelations.Add(ecomGroupProductRelationRow);
                        }
                    }
                }

                var allRelevantAttributes = allAttributes.Values.ToList();
                // Pads every row, which are only base rows at this point, with null for the
                // attributes it lacks. All rows then share one column set, and
                // AddVariantsToProducts can read every attribute.
                FillEmptyFields(products, allRelevantAttributes);

                //gets variant information, we need to run extended variant info.
                AddVariantsToProducts(variants, products, allRelevantAttributes, ecomVariantOptionsProductRelation);
            }

            return products;
        }

        /// <summary>
        /// Both variant counters hold the number of dimensions mapped for the item, not its number
        /// of registrations. The group counter comes from the first registration: the first null
        /// dimension, from dimension 2 upward, decides the count. For example, dimensions 1 and 2
        /// set with 3 null gives "2", and an item with no registration gets "0".
        /// </summary>
        private void AddVariantCountToProduct(Dictionary<string, object> product, Dictionary<string, string> dictionary, ReplItemVariantRegistration registration)
        {
            string variantCount = dictionary != null ? dictionary.Count.ToString() : "0";

            product.Add("ProductVariantCounter", variantCount);
            product.Add("ProductVariantProdCounter", variantCount);

            string variantDimensions = "0";
            if (registration != null)
            {
                if (registration.VariantDimension2 == null)
                {
                    variantDimensions = "1";
                }
                else if (registration.VariantDimension3 == null)
                {
                    variantDimensions = "2";
                }
                else if (registration.VariantDimension4 == null)
                {
                    variantDimensions = "3";
                }
                else if (registration.VariantDimension5 == null)
                {
                    variantDimensions = "4";
                }
                else if (registration.VariantDimension6 == null)
                {
                    variantDimensions = "5";
                }
                else
                {
                    variantDimensions = "6";
                }
            }

            product.Add("ProductVariantGroupCounter", variantDimensions);
        }

        /// <summary>
        /// Copies the item's attribute fields onto the row. A field that is already present, such
        /// as one named like a base column, gets the new value added after a comma.
        /// </summary>
        private void AddCustomfieldsToProduct(Dictionary<string, object> relevantAttributes, Dictionary<string, object> product)
        {
            foreach (var attribute in relevantAttributes)
            {
                if (product.Keys.Contains(attribute.Key))
                {
                    product[attribute.Key] = product[attribute.Key] + "," + attribute.Value;
                }
                else
                {
                    product.Add(attribute.Key, attribute.Value);
                }
            }
        }

        private void FillEmptyFields(List<Dictionary<string, object>> products, List<string> allAttributes)
        {
            foreach (var product in products)
            {
                foreach (var attribute in allAttributes)
                {
                    // Null keeps the column present without a value.
                    if (!product.Keys.Contains(attribute))
                    {
                        product.Add(attribute, null);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the base columns for an item. ProductNumber equals the item id, which
        /// AddImagesToProducts matches against image link keys. Stock comes from a service call per
        /// item and is read for the given store id only; a missing entry gives 0. Groups holds the
        /// raw product group id.
        /// </summary>
        private void AddInfoToProduct(string storeId, Dictionary<string, object> product, ReplItem item)
        {

            product.Add("ProductID", item.Id);
            product.Add("ProductVariantID", string.Empty);
            product.Add("ProductLanguageID", Language);
            product.Add("ProductNumber", item.Id);
            product.Add("ProductName", item.Description);
            product.Add("ProductShortDescription", item.Details);
            product.Add("ProductLongDescription", item.Details);

            product.Add("Groups", item.ProductGroupId);

            Dictionary<string, decimal> stockInfo;

            try
            {
                stockInfo = ApiHandler.GetStock(storeId, item.Id, string.Empty, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get stock information failed", ex);
            }

            if (stockInfo != null && stockInfo.ContainsKey(storeId))
            {
                product.Add("ProductStock", stockInfo[storeId].ToString());
            }
            else
            {
                product.Add("ProductStock", 0);
            }

            // The price is stored as text, and variant rows copy it unchanged.
            product.Add("ProductPrice", item.UnitPrice.ToString());

        }

        /// <summary>
        /// Syncs jpg files named by image id in /Files/Images for images that are referenced by
        /// links. Deleted images have their file removed. Other images are decoded from base64 and
        /// written only when data is present and no file exists yet, so an existing file is kept as
        /// it is.
        /// </summary>
        private void SaveAndDeleteImages(List<string> allRelevantImageIds)
        {
            var imageFolderPath = Dynamicweb.Context.Current.Server.MapPath("/Files/Images/");
            List<ReplImage> images;
            try
            {
                images = ApiHandler.GetImages(Store, WebServiceURI);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get images failed", ex);
            }

            foreach (var image in images)
            {
                if (allRelevantImageIds.Contains(image.Id))
                {
                    if (image.IsDeleted)
                    {
                        if (File.Exists(imageFolderPath + image.Id + ".jpg"))
                            File.Delete(imageFolderPath + image.Id + ".jpg");
                    }
                    else
                    {
                        if (image.Image64.Length > 0 && !File.Exists(imageFolderPath + image.Id + ".jpg"))
                        {
                            // The data must be valid base64, or FormatException aborts the product
                            // step.
                            var decodedData = Convert.FromBase64String(image.Image64);

                            using (FileStream fs = new FileStream(imageFolderPath + image.Id + ".jpg", FileMode.Create))
                            {
                                fs.Write(decodedData, 0, decodedData.Length);
                                fs.Flush();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Supplies the dropdown choices for the parameter named by its label. Store lists need
        /// WebServiceURI and fall back to one placeholder entry with an empty key without it.
        /// Service errors are logged and leave only the All stores entry for the recommendations
        /// list. All three activity dropdowns list the same activities.
        /// </summary>
        public System.Collections.Hashtable GetOptions(string name)
        {
            System.Collections.Hashtable options = new System.Collections.Hashtable();
            switch (name)
            {
                case "Set LCY currency":
                    var allCurrencies = Dynamicweb.Ecommerce.International.Currency.GetAllCurrencies();
                    foreach (var currency in allCurrencies)
                    {
                        // Skips repeated currency codes, which Hashtable.Add would reject.
                        if (!options.ContainsKey(currency.Code))
                        {
                            options.Add(currency.Code, currency.Name);
                        }
                    }
                    break;
                case "Store":
                case "Recommendations for store":
                    // Only the recommendations dropdown offers the extra All stores choice, keyed
                    // "AllStores".
                    if (name == "Recommendations for store")
                    {
                        options.Add("AllStores", "All stores");
                    }

                    if (!string.IsNullOrEmpty(WebServiceURI))
                    {
                        try
                        {
                            var stores = ApiHandler.GetStores(WebServiceURI);
                            foreach (var store in stores)
                            {
                                // A duplicate store id would make Hashtable.Add throw, which the
                                // handler below catches and logs.
                                options.Add(store.Id, store.Description);
                            }
                        }
                        catch(Exception ex)
                        {
                            SeldaBex.Logging.Logger.Instance.Log(ErrorLevel.Error, $"Error loading stores. WebServiceURI: {WebServiceURI}. Exception: {ex.Message}");
                        }
                    }
                    else
                    {
                        options.Add("", "No options available until a URL is entered, and settings have been saved.");
                    }
                    break;
                case "Destination Shop":
                    var shopService = new Dynamicweb.Ecommerce.Shops.ShopService();
                    var shops = shopService.GetShops();
                    foreach (var shop in shops)
                    {
                        options.Add(shop.Id, shop.Name);
                    }
                    break;
                case "Language":
                    var languages = Dynamicweb.Ecommerce.International.Language.GetLanguages();
                    foreach (var language in languages)
                    {
                        options.Add(language.LanguageId, language.Name);
                    }
                    break;
                case "Product import activity":
                    foreach (var activity in BatchIntegrationScheduledTaskAddin.GetActivitiesList())
                    {
                        options.Add(activity, activity);
                    }
                    break;
                case "User import activity":
                    foreach (var activity in BatchIntegrationScheduledTaskAddin.GetActivitiesList())
                    {
                        options.Add(activity, activity);
                    }
                    break;
                case "Store import activity":
                    foreach (var activity in BatchIntegrationScheduledTaskAddin.GetActivitiesList())
                    {
                        options.Add(activity, activity);
                    }
                    break;
                case "Period":
                    // Keys are day counts, which the int RecommendationsPeriod property receives.
                    options.Add(1, "Day");
                    options.Add(7, "Week");
                    options.Add(31, "Month");
                    options.Add(365, "Year");
                    break;
                case "Type":
                    options.Add(RecommendationType.All, "All");
                    options.Add(RecommendationType.AbandonedCarts, "Abandoned carts");
                    options.Add(RecommendationType.MostPopularProductGroup, "Most popular product group");
                    options.Add(RecommendationType.EmailActivity, "Email activity");
                    break;
            }
            return options;
        }

        /// <summary>
        /// Runs only when all recommendation settings are present. It fetches every store, maps
        /// OutputFolder to a physical path under /Files, and hands the store, period, type, folder
        /// and store list to RecommendationsManager. Any exception reaches the catch in Run and
        /// fails the task.
        /// </summary>
        private void CreateRecommendations()
        {
            if (EnableRecommendations && !string.IsNullOrEmpty(RecommendationsStore) && !string.IsNullOrEmpty(RecommendationsType) && RecommendationsPeriod > 0 && !string.IsNullOrEmpty(OutputFolder))
            {
                List<Store> stores;

                try
                {
                    stores = ApiHandler.GetStores(WebServiceURI);
                }
                catch (Exception ex)
                {
                    throw new Exception("API call to get stores failed", ex);
                }

                // The mapped path replaces the configured value on this instance.
                OutputFolder = Dynamicweb.Context.Current.Server.MapPath("/Files/" + OutputFolder);
                var recommendationsManager = new RecommendationsManager();
                recommendationsManager.CreateRecommendations(RecommendationsStore, RecommendationsPeriod, RecommendationsType, OutputFolder, stores);
            }

        }
    }
}
