/*
 * Sets up and tears down a shop's configuration for one area: shipping and payment methods linked
 * to every country, a GBP default currency pushed into the area and into startup import tasks, a
 * customer user group, the cart page layout, website settings items, integration job files, a live
 * config entry and an external login provider. Most steps first look up an existing record by
 * name, code or type, and write only when something is missing or differs, so they can run again.
 * The group returned by CreateLSCustomersUserGroup is the input to UpdateDataIntegrationJobs,
 * UpdateLiveIntegration and CreateExternalLoginProvider, so it must be created first. Item
 * settings go through GetItem and the two UpdateItemField overloads, which report a change so that
 * each item is saved at most once.
 */
using Dynamicweb.Configuration;
using Dynamicweb.Content;
using Dynamicweb.Content.Files;
using Dynamicweb.Content.Items;
using Dynamicweb.Content.Items.Queries;
using Dynamicweb.Core;
using Dynamicweb.DataIntegration.Integration;
using Dynamicweb.DataIntegration.Providers.ItemProvider;
using Dynamicweb.DataIntegration.Providers.UserProvider;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.Products;
using static Dynamicweb.Ecommerce.Services;
using Dynamicweb.Extensibility.AddIns;
using Dynamicweb.Modules;
using Dynamicweb.Scheduling;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.ExternalAuthentication;
using SeldaBex.LsLoginProvider;
using SeldaBex.ScheduledTaskAddIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SeldaBex.Setup
{
    public class ApplicationManager : BaseManager
    {
        /// <summary>
        /// Creates shippings from local store or webstore
        /// </summary>
        public void CreateShippings(string languageId)
        {
            // The shipping list is read once and shared by the three calls below, so a method
            // created by one call is not in the list the next call checks. This is harmless only
            // because the three names differ.
            var shippings = Shippings.GetShippings(languageId);
            CreateShipping(shippings, "Ship from web shop", languageId);
            CreateShipping(shippings, "Ship from local store", languageId);
            CreateShipping(shippings, "Collect at local store", languageId);
        }
        /// <summary>
        /// Creates In store payment method
        /// </summary>
        public void CreatePayments(string languageId)
        {
            // A payment is created only when none with the exact, case-sensitive name exists in
            // this language. Only a newly created payment gets country relations, so an existing
            // payment keeps whatever relations it already has.
            PaymentService paymentService = new PaymentService();
            var payments = Payments.GetPayments(languageId);

            if (payments.FirstOrDefault(s => s.Name == "Pay in store") == null)
            {
                var payment = new Payment();
                payment.LanguageId = languageId;
                payment.Active = true;
                payment.Name = "Pay in store";

                // The payment is saved before its country relations are written, because those
                // relations read payment.Id.
                paymentService.Save(payment);
                SavePayRelations(payment, languageId);
            }

            //add Visa (stripe)
            if (payments.FirstOrDefault(s => s.Name == "Visa") == null)
            {
                var payment = new Payment();
                payment.LanguageId = languageId;
                payment.Active = true;
                payment.Name = "Visa";
                // This payment runs through the Stripe checkout handler named by
                // CheckoutSystemName. Its settings travel as the XML parameter block below, whose
                // addin attribute repeats the same type name.
                payment.PaymentAddInType = PaymentAddInTypes.CheckoutHandler;
                payment.CheckoutSystemName = "Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout";
                // With Test mode True the handler uses the test key pair, and with Capture now
                // False the payment is only authorized at checkout. The templates are paths
                // relative to the design's template folder.
                payment.CheckoutParameters =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Parameters addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"">
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Test Secret key"" value=""YOUR_STRIPE_TEST_SECRET_KEY"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Test Publishable key "" value=""YOUR_STRIPE_TEST_PUBLISHABLE_KEY"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Live Secret key"" value="""" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Live Publishable key "" value="""" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Language"" value=""auto"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Merchant name"" value=""RapidoShop"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Merchant logo"" value=""/Images/logo-dynamicweb.png"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Post template"" value=""eCom7/CheckoutHandler/Stripe/Post/Post_redirect.cshtml"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Error template"" value=""eCom7/CheckoutHandler/Stripe/Error/checkouthandler_error.html"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Capture now"" value=""False"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Render inline form"" value=""False"" />
  <Parameter addin=""Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout.StripeCheckout"" name=""Test mode"" value=""True"" />
</Parameters>";

                paymentService.Save(payment);
                SavePayRelations(payment, languageId);
            }

        }
        /// <summary>
        /// Creates Currency to be used during LS Central posting
        /// </summary>
        public void CreateCurrency(Area area, string languageId)
        {
            CurrencyService currencyService = new CurrencyService();
            // The cache is cleared first, so the lookup by code works from the stored currencies
            // and not from a cached list.
            currencyService.ClearCache();
            var currencies = currencyService.GetAllCurrencies();
            var currency = currencies.FirstOrDefault(c => c.Code == "GBP");

            if (currency == null)
            {
                // A new GBP currency is saved with rate 1 and IsDefault true. CleanDefault runs
                // before that save. If GBP already exists, its rate and default flag are left as
                // they are.
                currencyService.CleanDefault();
                var translation = new CurrencyTranslation(languageId, "British Pound");
                currency = new Currency();
                currency.Code = "GBP";
                currency.SetTranslation(translation);
                currency.Symbol = "£";
                currency.Rate = 1;
                currency.IsDefault = true;

                currencyService.Save(currency);
            }

            // The area is saved only when its currency code differs. For example, an area on "EUR"
            // becomes "GBP", while an area already on "GBP" is not written again.
            if (area.EcomCurrencyId != currency.Code)
            {
                area.EcomCurrencyId = currency.Code;

                var areaService = new Dynamicweb.Content.AreaService();
                areaService.SaveArea(area);
            }

            // Only scheduled import tasks that start at startup and use MelriVikImportDataAddIn
            // are changed. Every other task is left as it is.
            var tasks = new TaskCollection();
            foreach (var task in tasks)
            {
                if (task.Activation == Dynamicweb.Scheduling.ActivationVariant.Startup && task.Assembly == typeof(MelriVikImportDataAddIn).FullName)
                {
                    // Each matching task's stored XML settings are loaded into a fresh add-in
                    // instance, and only its Currency is changed. The rest is written back through
                    // GetParametersToXml, so every other parameter goes through the add-in
                    // unchanged.
                    MelriVikImportDataAddIn importAddIn = (MelriVikImportDataAddIn)AddInManager.CreateAddInInstance(typeof(MelriVikImportDataAddIn));
                    if (importAddIn != null)
                    {
                        try
                        {
                            importAddIn.LoadParametersFromXml(task.AddInSettings);
                        }
                        catch (Exception ex)
                        {
                            // The failure is rethrown with the task name and keeps the original as
                            // the inner exception. This stops the loop: tasks already updated stay
                            // saved, later ones are not touched, and the currency and area changes
                            // made above are not undone.
                            throw new Exception($"Task: {task.Name} LoadParametersFromXml failed: {ex.Message}", ex);
                        }

                        if (importAddIn.Currency != currency.Code)
                        {
                            importAddIn.Currency = currency.Code;
                            task.AddInSettings = importAddIn.GetParametersToXml();
                            task.Save();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saves relation between payment and country
        /// </summary>
        private void SavePayRelations(Payment payment, string languageId)
        {
            // One "PAY" relation is saved per country, keyed by the country's Code2 and the given
            // language.
            foreach (Country country in Countries.GetCountries())
            {
                CountryRelation countryRelation = new CountryRelation();
                countryRelation.MethodId = payment.Id;
                countryRelation.MethodType = "PAY";
                countryRelation.LanguageId = languageId;
                countryRelation.CountryId = country.Code2;
                CountryRelations.Save(countryRelation);
            }
        }
        /// <summary>
        /// Deletes custom shippings
        /// </summary>
        public void DeleteShippings(Area area)
        {
            string langId = area.EcomLanguageId;
            // An area with no ecommerce language falls back to the default language. The shippings
            // looked up here may therefore be in a different language from the one CreateShippings
            // was given.
            if (string.IsNullOrEmpty(langId))
            {
                langId = Languages.GetDefaultLanguageId();
            }
            var shippings = Shippings.GetShippings(langId);
            DeleteShipping(shippings, "Ship from web shop");
            DeleteShipping(shippings, "Ship from local store");
            DeleteShipping(shippings, "Collect at local store");
        }
        /// <summary>
        /// Create shipping
        /// </summary>
        private void CreateShipping(IEnumerable<Shipping> shippings, string name, string languageId)
        {
            // The shipping is created only when no shipping with this exact name exists. Its
            // "SHIP" relations to every country are written only on creation, after Save, because
            // they read shipping.Id.
            if (shippings.FirstOrDefault(s => s.Name == name) == null)
            {
                Shipping shipping = new Shipping();
                shipping.Name = name;
                shipping.LanguageId = languageId;
                shipping.Active = true;

                ShippingService shippingService = new ShippingService();
                shippingService.Save(shipping);

                foreach (Country country in Countries.GetCountries())
                {
                    CountryRelation countryRelation = new CountryRelation();
                    countryRelation.MethodId = shipping.Id;
                    countryRelation.MethodType = "SHIP";
                    countryRelation.LanguageId = languageId;
                    countryRelation.CountryId = country.Code2;
                    CountryRelations.Save(countryRelation);
                }
            }
        }
        /// <summary>
        /// Delete shipping
        /// </summary>
        private void DeleteShipping(IEnumerable<Shipping> shippings, string name)
        {
            // Only the first shipping with the name is deleted; any duplicates stay. Deletion uses
            // the shipping's own LanguageId and not the area's.
            Shipping shipping = shippings.FirstOrDefault(s => s.Name == name);
            if (shipping != null)
            {
                Shippings.Delete(shipping.Id, shipping.LanguageId);
            }
        }
        /// <summary>
        /// Sets some specific website options like removing recurring order checkbox
        /// </summary>
        public void UpdateWebSiteSettingsCheckboxes(Area area)
        {
            // Settings are reached through a chain of items. The area's item holds the IDs of its
            // Ecommerce and ProductPage items, and the Ecommerce item holds the IDs of its
            // Checkout, NewSticker and SaleSticker items. A missing or empty ID at any link skips
            // that branch silently.
            if (!string.IsNullOrEmpty(area.ItemId))
            {
                var item = GetItem(area.ItemType, area.ItemId);
                if (item != null)
                {
                    if (item["Ecommerce"] != null && !string.IsNullOrEmpty(item["Ecommerce"].ToString()))
                    {
                        // The value in the "Ecommerce" field is used as the item ID, and
                        // "Ecommerce" is used as the item type for the lookup.
                        var ecommerceItem = GetItem("Ecommerce", item["Ecommerce"].ToString());
                        if (ecommerceItem != null)
                        {
                            if (UpdateItemField(ecommerceItem, "ShowChangePasswordButton",false))
                            {
                                ecommerceItem.Save();
                            }

                            var id = Converter.ToString(ecommerceItem["Checkout"]);

                            if (!string.IsNullOrEmpty(id))
                            {
                                var checkoutItem = GetItem("Checkout", id);

                                if (checkoutItem != null)
                                {
                                    // Each update is called first and its result is ORed with
                                    // dirty afterwards. If this were written as dirty ||
                                    // Update..., short-circuiting would skip the remaining fields
                                    // once one had changed. The item is then saved once if any
                                    // field changed.
                                    bool dirty = UpdateItemField(checkoutItem, "HideVoucher", true);
                                    dirty = UpdateItemField(checkoutItem, "HideRecurringOrder", true) || dirty;
                                    dirty = UpdateItemField(checkoutItem, "HideComment", true) || dirty;

                                    if (dirty)
                                    {
                                        checkoutItem.Save();
                                    }
                                }
                            }


                            id = Converter.ToString(ecommerceItem["NewSticker"]);
                            if (!string.IsNullOrEmpty(id))
                            {
                                var stickerItem = GetItem("Sticker", id);

                                if (stickerItem != null)
                                {
                                    // The "new" sticker is turned off, and the item is saved only
                                    // if it was still enabled.
                                    if (UpdateItemField(stickerItem, "Enable", false))
                                    {
                                        stickerItem.Save();
                                    }
                                }
                            }

                            id = Converter.ToString(ecommerceItem["SaleSticker"]);
                            if (!string.IsNullOrEmpty(id))
                            {
                                var stickerItem = GetItem("Sticker", id);

                                if (stickerItem != null)
                                {
                                    // The sale sticker gets a fixed design, background colour and
                                    // content type. These string values must match the field's
                                    // stored values exactly, because the comparison is ordinal.
                                    bool dirty = UpdateItemField(stickerItem, "Design", "ball");
                                    dirty = UpdateItemField(stickerItem, "BackgroundColor", "NeutralColor1") || dirty;
                                    dirty = UpdateItemField(stickerItem, "ContentType", "Default+text") || dirty;

                                    if (dirty)
                                    {
                                        stickerItem.Save();
                                    }
                                }
                            }
                        }
                    }

                    if (item["ProductPage"] != null && !string.IsNullOrEmpty(item["ProductPage"].ToString()))
                    {
                        var productPageSettingsItem = GetItem("ProductPage", item["ProductPage"].ToString());
                        if (productPageSettingsItem != null)
                        {
                            // Variant list rendering is switched off, and the groups, assets and
                            // PDF blocks are set to "hide". Product detail fields are shown as
                            // tabs.
                            bool dirty = UpdateItemField(productPageSettingsItem, "RenderVariantsAsProductList", false);
                            dirty = UpdateItemField(productPageSettingsItem, "DisplayGroupsLayout", "hide") || dirty;
                            dirty = UpdateItemField(productPageSettingsItem, "ProductAssetsLayout", "hide") || dirty;
                            dirty = UpdateItemField(productPageSettingsItem, "GeneratePDFLayout", "hide") || dirty;

                            dirty = UpdateItemField(productPageSettingsItem, "DetailFieldsLayout", "Tabs")  || dirty;
                            // ProductDetailFields is cleared to an empty string. This happens only
                            // when the field holds a non-null value other than an empty string.
                            dirty = UpdateItemField(productPageSettingsItem, "ProductDetailFields", "") || dirty;
                            if (dirty)
                            {
                                productPageSettingsItem.Save();
                            }
                        }
                    }

                }
            }

        }
        /// <summary>
        /// Updates specific item field with new value
        /// </summary>
        private bool UpdateItemField(Item item, string fieldName, bool value)
        {
            // A field that is null or absent is left alone and reports no change. Otherwise the
            // stored value goes through Converter.ToBoolean, and the field is written only when
            // that result differs from the wanted value. The return value tells the caller whether
            // Save is needed.
            bool dirty = false;
            if (item[fieldName] != null)
            {
                if (Converter.ToBoolean(item[fieldName]) != value)
                {
                    item[fieldName] = value;
                    dirty = true;
                }
            }
            return dirty;
        }
        /// <summary>
        /// Updates specific item field with new value
        /// </summary>
        private bool UpdateItemField(Item item, string fieldName, string value)
        {
            bool dirty = false;
            if (item[fieldName] != null)
            {
                // The stored value is compared as a string with an ordinal match, so "Hide"
                // differs from "hide" and would be overwritten. A null field is never set.
                if (Converter.ToString(item[fieldName]) != value)
                {
                    item[fieldName] = value;
                    dirty = true;
                }
            }
            return dirty;
        }
        /// <summary>
        /// Creates LsCustomers user group
        /// </summary>
        public Group CreateLSCustomersUserGroup()
        {
            string groupName = "LsCustomers";
            // The name is matched ignoring case, so an existing group called "lscustomers" is
            // returned instead of a second group being created. The new group is saved before it
            // is returned, so its ID can be used by the callers.
            var group = Group.GetGroups().FirstOrDefault(g => string.Equals(g.Name, groupName, StringComparison.InvariantCultureIgnoreCase));
            if (group == null)
            {
                group = new Group(groupName);
                group.Save();
            }
            return group;
        }
        /// <summary>
        /// Change cart page to use One step checkout page
        /// </summary>
        public void ConfigureCartPage(Area area)
        {
            PageService pageService = new PageService();
            ParagraphService paragraphService = new ParagraphService();
            var cartPageNavigationTag = "CartPage";
            // The cart page is looked up by navigation tag within this area. Without such a page,
            // or without a matching paragraph on it, nothing changes.
            var cartPage = pageService.GetPageByNavigationTag(area.ID, cartPageNavigationTag);

            if (cartPage != null)
            {
                var paragraphs = paragraphService.GetParagraphsByPageId(cartPage.ID);
                // Finds the checkout paragraph by its header text, case-insensitive. The first
                // match wins. A paragraph with no header does not match.
                var oneStepCheckoutParagraph = paragraphs.FirstOrDefault(p => p.Header != null && p.Header.ToLower().Contains("One step checkout".ToLower()));
                if (oneStepCheckoutParagraph != null)
                {
                    GridService gridService = new GridService();
                    // Every other paragraph on the page is hidden. A paragraph in a grid row is
                    // hidden by deactivating the whole row; one outside a grid is hidden through
                    // ShowParagraph.
                    paragraphs.Where(p => p.ID != oneStepCheckoutParagraph.ID).ToList().ForEach(p => {

                        if (p.GridRowId != 0)
                        {
                            var row = gridService.GetGridRowById(p.GridRowId);
                            row.Active = false;
                            gridService.SaveGridRow(row);
                        }
                        else
                        {
                            p.ShowParagraph = false;
                            paragraphService.SaveParagraph(p);
                        }
                    }
                    );

                    // The checkout paragraph's module settings are read, both select-all flags are
                    // set, and the result is serialized back into ModuleSettings. Other keys are
                    // kept as they were read.
                    Properties oneStepCheckoutParagraphSettings = Properties.GetParagraphModuleSettings(oneStepCheckoutParagraph.ID, false);

                    oneStepCheckoutParagraphSettings["SelectAllPayments"] = "true";
                    oneStepCheckoutParagraphSettings["SelectAllDeliveries"] = "true";
                    oneStepCheckoutParagraph.ModuleSettings = oneStepCheckoutParagraphSettings.ToString();

                    // The checkout paragraph's own row is activated after the others are hidden. A
                    // row it shares with another paragraph was deactivated in the loop above and
                    // ends up active again.
                    if (oneStepCheckoutParagraph.GridRowId != 0)
                    {
                        var row = gridService.GetGridRowById(oneStepCheckoutParagraph.GridRowId);
                        row.Active = true;
                        gridService.SaveGridRow(row);
                    }
                    else
                    {
                        oneStepCheckoutParagraph.ShowParagraph = true;
                    }
                    // The checkout paragraph is saved in both branches, because its module
                    // settings changed even when visibility is handled by its grid row.
                    paragraphService.SaveParagraph(oneStepCheckoutParagraph);
                }
            }
        }
        /// <summary>
        /// Updates data integration job with correct placeholders from solution
        /// </summary>
        public void UpdateDataIntegrationJobs(Area area, Group lsCustomersGroup)
        {
            //LsStoreImport
            var lsStoresPage = GetLsStoresPage(area);
            // Job files live under the site's Files folder, in Integration/jobs, as
            // "<jobName>.xml".
            var jobLocation = Dynamicweb.Context.Current.Server.MapPath($"/Files/{FilesAndFolders.GetFilesFolderName()}/Integration/jobs");
            var jobName = "LsStoreImport";
            var jobLocationAndName = jobLocation + @"\" + jobName + ".xml";
            // The store import job is changed only when the ShopsFeed page exists in this area and
            // the job file is present.
            if (lsStoresPage != null && File.Exists(jobLocationAndName))
            {
                // The log file name is the job name with ";" replaced by "--", followed by the
                // date and the time. The seconds can carry up to seven fraction digits, with
                // trailing zeros dropped.
                var logFileName = jobName.Replace(";", "--") + DateTime.Now.ToString("yyyyMMdd-HHmmssFFFFFFF") + ".log";
                Job job = new Job(jobLocationAndName, logFileName);
                if (job.Destination is ItemProvider)
                {
                    var importContentDestination = (ItemProvider)job.Destination;
                    
                    // For page ID 42 the expected value is "Default.aspx?ID=42". The comparison
                    // ignores case, and the file is rewritten only when the value differs, so a
                    // second run leaves it untouched.
                    string expectedParentPage = $"Default.aspx?ID={lsStoresPage.ID}";
                    if (!string.Equals(importContentDestination.ParentPage, expectedParentPage, StringComparison.OrdinalIgnoreCase))
                    {
                        importContentDestination.ParentPage = $"Default.aspx?ID={lsStoresPage.ID}";
                        job.SaveAsXml(jobLocationAndName);
                    }
                }
            }
            //LsUserIntegration
            jobName = "LsUserIntegration";
            jobLocationAndName = jobLocation + @"\" + jobName + ".xml";
            // The user job's destination group is compared as text with the group ID. The file is
            // saved only when they differ, and only when the job's destination is a UserProvider.
            if (File.Exists(jobLocationAndName))
            {
                var logFileName = jobName.Replace(";", "--") + DateTime.Now.ToString("yyyyMMdd-HHmmssFFFFFFF") + ".log";
                Job job = new Job(jobLocationAndName, logFileName);
                if (job.Destination is UserProvider)
                {
                    var importUsersDestination = (UserProvider)job.Destination;
                    if (importUsersDestination.DestinationGroup != lsCustomersGroup.ID.ToString())
                    {
                        importUsersDestination.DestinationGroup = lsCustomersGroup.ID.ToString();
                        job.SaveAsXml(jobLocationAndName);
                    }
                }
            }
        }
        /// <summary>
        /// Sets LsCustomers user group in live configuration settings, so it will be added to MelriVik Loyalty club members by default
        /// </summary>
        public void UpdateLiveIntegration(Group lsCustomersGroup)
        {
            var settings = ConfigurationHandler.GetConfig("MelriVik");
            // The key is added before it is assigned, so the section gains the entry when it lacks
            // it. The value is then overwritten with the group ID, and the whole section is saved
            // on every call.
            if (!settings.ContainsKey("LoyaltyClubGroup"))
            {
                settings.Add("LoyaltyClubGroup", null);
            }
            settings["LoyaltyClubGroup"] = lsCustomersGroup.ID.ToString();
            ConfigurationHandler.SetConfig("MelriVik", settings);
        }
        /// <summary>
        /// Creates external login provider to let users login based on their LS account
        /// </summary>
        public void CreateExternalLoginProvider(Group lsCustomersGroup)
        {
            // The provider is found by an exact, case-sensitive match on ProviderType. A new
            // provider is created with the group as its group for new users, and its parameters
            // are serialized from a login provider instance.
            var provider = Provider.GetProviders().FirstOrDefault(p => string.Equals(p.ProviderType, "MelriVik Login"));
            if (provider == null)
            {
                provider = new Provider();
                provider.ProviderType = "MelriVik Login";
                provider.FullType = typeof(MelriVikLoginProvider).FullName;
                provider.Name = "MelriVik Login";
                provider.IsActive = true;

                MelriVikLoginProvider lsLoginProvider = new MelriVikLoginProvider();
                lsLoginProvider.NewUserGroups = lsCustomersGroup.ID.ToString();
                provider.Parameters = lsLoginProvider.AddInInstance.GetParametersToXml();
                provider.Save();
            }
            else if (!provider.IsActive)
            {
                // An existing provider is only reactivated. Its parameters, including its new-user
                // groups, are kept, even if a different group is passed in.
                provider.IsActive = true;
                provider.Save();
            }
        }
        /// <summary>
        /// Deactivates external login provider
        /// </summary>
        public void DeactivateExternalLoginProvider()
        {
            var provider = Provider.GetProviders().FirstOrDefault(p => string.Equals(p.ProviderType, "MelriVik Login"));
            if (provider != null)
            {
                // The provider is deactivated, not deleted, so a later CreateExternalLoginProvider
                // finds it and only reactivates it.
                provider.IsActive = false;
                provider.Save();
            }

        }

        private Item GetItem(string type, string id)
        {

            // The repository for the item type is opened for one lookup and disposed afterwards.
            // The item returned by SelectById, which may be null, is passed back to the caller.
            using (var repo = new Repository(type))
            {
                if (repo != null)
                {
                    return repo.SelectById(id);
                }
            }
            return null;

        }
    }
}
