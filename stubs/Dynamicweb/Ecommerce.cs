// Stand-in for the Dynamicweb platform's API: the ecommerce services, products, prices, currencies,
// languages, countries, shops, the cart context, live integration and the cart notifications.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Dynamicweb.Data;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.Products;

namespace Dynamicweb.Ecommerce
{
    public static class Services
    {
        public static OrderService Orders { get; } = new OrderService();
        public static OrderLineService OrderLines { get; } = new OrderLineService();
        public static ProductService Products { get; } = new ProductService();
        public static Discounts.DiscountService Discounts { get; } = new Discounts.DiscountService();
        public static PaymentService Payments { get; } = new PaymentService();
        public static ShippingService Shippings { get; } = new ShippingService();
        public static CurrencyService Currencies { get; } = new CurrencyService();
        public static LanguageService Languages { get; } = new LanguageService();
        public static CountryService Countries { get; } = new CountryService();
        public static CountryRelationService CountryRelations { get; } = new CountryRelationService();
        public static Shops.ShopService Shops { get; } = new Shops.ShopService();
    }

    /// <summary>Discount kinds as the import writes them into EcomDiscount.DiscountType.</summary>
    public static class DiscountType
    {
        public const int Amount = (int)Ecommerce.Discounts.DiscountTypes.DiscountAmount;
        public const int Percentage = (int)Ecommerce.Discounts.DiscountTypes.DiscountPercent;
    }

    public static class PriceCalculation
    {
        public static class Enums
        {
            /// <summary>Kinds of discount calculation as written into EcomDiscount.DiscountDiscountType.</summary>
            public static class DiscountType
            {
                public const int CampaignDiscount = 1;
            }
        }
    }
}

namespace Dynamicweb.Ecommerce.Prices
{
    public class PriceInfo
    {
        public Currency Currency { get; set; }
        public double PriceWithVAT { get; set; }
        public double PriceWithoutVAT { get; set; }
        public double VAT { get; set; }
        public double VATPercent { get; set; }
    }

    public class PriceRaw
    {
        public double Price { get; set; }
        public Currency Currency { get; set; }
    }

    public abstract class PriceProvider
    {
        public abstract PriceRaw FindPrice(Product product, double quantity, string variantId, Currency currency, string unitId, Security.UserManagement.User user);
    }
}

namespace Dynamicweb.Ecommerce.Products
{
    /// <summary>A product row of EcomProducts.</summary>
    public class Product
    {
        public string Id { get; set; }
        public string VariantId { get; set; } = string.Empty;
        public string LanguageId { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public double DefaultPrice { get; set; }

        internal static Product Read(IDataRecord record) => new Product
        {
            Id = record["ProductId"] as string,
            VariantId = record["ProductVariantId"] as string ?? string.Empty,
            LanguageId = record["ProductLanguageId"] as string,
            Number = record["ProductNumber"] as string,
            Name = record["ProductName"] as string,
            DefaultPrice = Core.Converter.ToDouble(record["ProductPrice"]),
        };
    }

    public class ProductService
    {
        public Product GetProductByNumber(string number, bool useLanguage)
        {
            using (var reader = Database.CreateDataReader(CommandBuilder.Create("SELECT * FROM EcomProducts WHERE ProductNumber = {0} LIMIT 1", number)))
            {
                return reader.Read() ? Product.Read(reader) : null;
            }
        }

        public void Save(Product product) => Database.ExecuteNonQuery(CommandBuilder.Create(
            "INSERT OR REPLACE INTO EcomProducts (ProductId, ProductVariantId, ProductLanguageId, ProductNumber, ProductName, ProductPrice) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
            product.Id, product.VariantId ?? string.Empty, product.LanguageId, product.Number, product.Name, product.DefaultPrice));
    }

    public class OfferPrice { }

    /// <summary>A product custom field; its values are kept in the EcomProducts column named by its system name.</summary>
    public class ProductField
    {
        public string Id { get; private set; }
        public string SystemName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string TemplateName { get; set; }
        public int TypeId { get; set; }

        public void Save(string languageId)
        {
            if (Id == null) Id = "PF" + Site.Add(this);
            Database.AddColumn("EcomProducts", SystemName, "NVARCHAR");
        }

        public static List<ProductField> GetProductFields() => Site.List<ProductField>().ToList();
    }

    public class FieldOption
    {
        public string Id { get; private set; }
        public string FieldId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsDefault { get; set; }
        public int Sort { get; set; }

        public void Save()
        {
            if (Id == null) Id = "FO" + Site.Add(this);
        }

        public void Delete() => Delete(Id);

        public static void Delete(string id) => Site.List<FieldOption>().RemoveAll(o => o.Id == id);

        public static List<FieldOption> GetOptionsByFieldId(string fieldId) => Site.List<FieldOption>().Where(o => o.FieldId == fieldId).ToList();
    }

    public class FieldOptionTranslation
    {
        public string OptionId { get; set; }
        public string Name { get; set; }
        public string LanguageId { get; set; }

        public void Save() => Site.List<FieldOptionTranslation>().Add(this);
    }
}

namespace Dynamicweb.Ecommerce.International
{
    /// <summary>A currency row of EcomCurrencies; Rate converts from the default currency.</summary>
    public class Currency
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Symbol { get; set; }
        public double Rate { get; set; } = 1;
        public bool IsDefault { get; set; }

        public void SetTranslation(CurrencyTranslation translation) => Name = translation.Name;

        public static List<Currency> GetAllCurrencies() => Services.Currencies.GetAllCurrencies();
    }

    public class CurrencyTranslation
    {
        public CurrencyTranslation(string languageId, string name) { LanguageId = languageId; Name = name; }
        public string LanguageId { get; }
        public string Name { get; }
    }

    public class CurrencyService
    {
        public List<Currency> GetAllCurrencies()
        {
            var currencies = new List<Currency>();
            using (var reader = Database.CreateDataReader(CommandBuilder.Create("SELECT * FROM EcomCurrencies")))
            {
                while (reader.Read())
                {
                    currencies.Add(new Currency
                    {
                        Code = reader["CurrencyCode"] as string,
                        Name = reader["CurrencyName"] as string,
                        Symbol = reader["CurrencySymbol"] as string,
                        Rate = reader["CurrencyRate"] == DBNull.Value ? 1 : Core.Converter.ToDouble(reader["CurrencyRate"]),
                        IsDefault = Core.Converter.ToBoolean(reader["CurrencyIsDefault"]),
                    });
                }
            }
            return currencies;
        }

        public Currency GetCurrency(string code) => GetAllCurrencies().FirstOrDefault(c => string.Equals(c.Code, code, StringComparison.OrdinalIgnoreCase));

        public void Save(Currency currency)
        {
            Database.ExecuteNonQuery(CommandBuilder.Create("INSERT OR REPLACE INTO EcomCurrencies (CurrencyCode, CurrencyLanguageId, CurrencyName, CurrencySymbol, CurrencyRate, CurrencyIsDefault) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
                currency.Code, Services.Languages.GetDefaultLanguageId(), currency.Name, currency.Symbol, currency.Rate, currency.IsDefault));
        }

        public void CleanDefault()
        {
            Database.ExecuteNonQuery(CommandBuilder.Create("UPDATE EcomCurrencies SET CurrencyIsDefault = 0"));
        }

        /// <summary>Currencies are not cached by the stand-in.</summary>
        public void ClearCache() { }
    }

    public class Language
    {
        public string LanguageId { get; set; }
        public string Name { get; set; }

        /// <summary>A fresh site has one language, LANG1.</summary>
        public static List<Language> GetLanguages() => new List<Language> { new Language { LanguageId = "LANG1", Name = "English" } };
    }

    public class LanguageService
    {
        /// <summary>
        /// In this stub the default language id is always the fixed LANG1; the platform reads it
        /// from the site's language settings.
        /// </summary>
        public string GetDefaultLanguageId() => "LANG1";
    }

    public class Country
    {
        public string Code2 { get; set; }
    }

    public class CountryService
    {
        /// <summary>A fresh site has the countries GB and DK.</summary>
        public List<Country> GetCountries() => new List<Country> { new Country { Code2 = "GB" }, new Country { Code2 = "DK" } };
    }

    public class CountryRelation
    {
        public string MethodId { get; set; }
        public string MethodType { get; set; }
        public string LanguageId { get; set; }
        public string CountryId { get; set; }
    }

    public class CountryRelationService
    {
        public void Save(CountryRelation relation) => Site.List<CountryRelation>().Add(relation);

        public List<CountryRelation> GetCountryRelations(string methodId) => Site.List<CountryRelation>().Where(r => r.MethodId == methodId).ToList();
    }
}

namespace Dynamicweb.Ecommerce.Shops
{
    public class Shop
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class ShopService
    {
        /// <summary>A fresh site has one shop, SHOP1.</summary>
        public List<Shop> GetShops() => new List<Shop> { new Shop { Id = "SHOP1", Name = "Web shop" } };
    }
}

namespace Dynamicweb.Ecommerce.Common
{
    /// <summary>The shop context of the current request: the cart, currency, language and country.</summary>
    public static class Context
    {
        private const string CartKey = "Dynamicweb.Ecommerce.Cart";

        public static Order Cart
        {
            get
            {
                var current = HttpContext.Current;
                if (current?.Items[CartKey] is Order cart) return cart;
                var id = current?.Session?[CartKey] as string;
                return string.IsNullOrEmpty(id) ? null : (Order)(current.Items[CartKey] = Services.Orders.GetById(id));
            }
        }

        public static void SetCart(Order cart)
        {
            HttpContext.Current.Items[CartKey] = cart;
            HttpContext.Current.Session[CartKey] = cart?.Id;
        }

        /// <summary>
        /// In this stub the currency is always the one marked default in EcomCurrencies, or a new
        /// GBP currency when none is marked; in the platform it is the currency chosen for the
        /// current request.
        /// </summary>
        public static Currency Currency => Services.Currencies.GetAllCurrencies().FirstOrDefault(c => c.IsDefault) ?? new Currency { Code = "GBP" };

        /// <summary>
        /// In this stub the language is always the default language id; in the platform it is the
        /// language of the current request.
        /// </summary>
        public static string LanguageID => Services.Languages.GetDefaultLanguageId();

        /// <summary>
        /// In this stub the country is always the first of the fixed GB and DK list, so GB; in the
        /// platform it is the country chosen for the current request.
        /// </summary>
        public static Country Country => Services.Countries.GetCountries().First();
    }
}

namespace Dynamicweb.Ecommerce.Integration
{
    /// <summary>The base of a live integration add-in, called by the platform's settings page and customer center.</summary>
    public abstract class BaseLiveIntegrationAddIn : Dynamicweb.Extensibility.AddIns.ConfigurableAddIn
    {
        public abstract string WebServiceURI { get; set; }
        public abstract string SecurityKey { get; set; }
        public abstract string LoadSettings();
        public abstract void SaveSettings();
        public abstract bool IsWebServiceConnectionAvailable();
        public abstract List<string> GetSupportedCustomerCenterIntegrationCalls();
        public abstract Rendering.Template RetrieveItemDetailsFromRemoteSystem(Rendering.Template template, string callType, Security.UserManagement.User user, string itemID);
        public abstract Rendering.Template RetrieveItemsListFromRemoteSystem(Rendering.Template template, string callType, Security.UserManagement.User user, int pageSize, int pageIndex, ref int totalItemsCount);

        protected XElement CreateParameterNode(Type type, string name, string value) =>
            new XElement("Parameter", new XAttribute("addin", type.FullName), new XAttribute("name", name), new XAttribute("value", value ?? string.Empty));
    }
}

namespace Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart
{
    public class CreatedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Order { get; set; } }
    public class LoadedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Cart { get; set; } }
    public class InitiallyLoadedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Cart { get; set; } }
    public class CheckoutDoneOrderIsCompleteArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Order { get; set; } }
    public class AfterShippingMethodIsChangedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Order { get; set; } public Shipping Shipping { get; set; } }
}

namespace Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart.Line
{
    public class AddedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Cart { get; set; } }
    public class RemovedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Cart { get; set; } }
    public class IncreasedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Cart { get; set; } }
    public class DecreasedArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Cart { get; set; } }
}

namespace Dynamicweb.Ecommerce.Notifications.Ecommerce.Discounts
{
    public class AfterDiscountCalculationsArgs : Dynamicweb.Extensibility.Notifications.NotificationArgs { public Order Cart { get; set; } }
}
