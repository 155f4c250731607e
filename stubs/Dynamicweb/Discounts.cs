// Stand-in for the Dynamicweb platform's API: discounts (table EcomDiscount), their rendering and extenders.
using System;
using System.Collections.Generic;
using System.Data;
using Dynamicweb.Data;
using Dynamicweb.Ecommerce.Discounts;
using Dynamicweb.Ecommerce.Extensibility.Controls;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Products;
using Dynamicweb.Rendering;

namespace Dynamicweb.Ecommerce.Orders.Discounts
{
    public class Discount
    {
        private Product product;
        private ProductDiscount productDiscount;
        private Currency currency;

        public Discount() { }

        /// <summary>A discount as it is rendered for a product.</summary>
        public Discount(Product product, ProductDiscount productDiscount, string name, string description, Currency currency, Country country, string voucherCode, int orderLineIndex, string shopId)
        {
            this.product = product;
            this.productDiscount = productDiscount;
            this.currency = currency;
            Name = name;
            Description = description;
            ShopId = shopId;
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CampaignName { get; set; }
        public string CampaignImage { get; set; }
        public string CampaignColor { get; set; }
        public DiscountTypes DiscountType { get; set; }
        public double Percentage { get; set; }
        public double Amount { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public int UserId { get; set; }
        public int? UserGroupId { get; set; }
        public string CurrencyCode { get; set; }
        public double OrderTotalPrice { get; set; }
        public string OrderTotalPriceCurrencyCode { get; set; }
        public string ShopId { get; set; }
        public string LanguageId { get; set; }
        public string CountryCode2 { get; set; }
        public double ProductQuantity { get; set; }
        public ProductQuantification ProductQuantification { get; set; }
        public DiscountTranslationCollection Translations { get; } = new DiscountTranslationCollection();

        /// <summary>Writes the discount's tags into the current iteration of the template's loop.</summary>
        public static void RenderDiscount(ref Discount discount, ref Template template)
        {
            template.SetTag("Ecom:Product.Discount.ID", discount.productDiscount?.DiscountId);
            template.SetTag("Ecom:Product.Discount.Name", discount.Name);
            template.SetTag("Ecom:Product.Discount.Description", discount.Description);
            template.SetTag("Ecom:Product.Discount.CampaignName", discount.CampaignName);
            template.SetTag("Ecom:Product.Discount.CampaignImage", discount.CampaignImage);
            template.SetTag("Ecom:Product.Discount.CampaignColor", discount.CampaignColor);
            template.SetTag("Ecom:Product.Discount.ValidFrom", discount.ValidFrom);
            template.SetTag("Ecom:Product.Discount.ValidTo", discount.ValidTo);
            template.SetTag("Ecom:Product.Discount.Type", discount.productDiscount?.DiscountValue?.Type.ToString());
            template.SetTag("Ecom:Product.Discount.Value", discount.productDiscount?.DiscountValue?.Amount);
            template.SetTag("Ecom:Product.Discount.Currency", discount.currency?.Code);
            template.SetTag("Ecom:Product.Number", discount.product?.Number);
        }

        internal static Discount Read(IDataRecord record)
        {
            object Value(string column) => record[column] == DBNull.Value ? null : record[column];
            return new Discount
            {
                ID = Core.Converter.ToInt32(Value("DiscountId")),
                Name = Value("DiscountName") as string,
                Description = Value("DiscountDescription") as string,
                CampaignName = Core.Converter.ToString(Value("DiscountCampaignName")),
                CampaignImage = Value("DiscountCampaignImage") as string,
                CampaignColor = Value("DiscountCampaignColor") as string,
                DiscountType = (DiscountTypes)Core.Converter.ToInt32(Value("DiscountType")),
                Percentage = Core.Converter.ToDouble(Value("DiscountPercentage")),
                Amount = Core.Converter.ToDouble(Value("DiscountAmount")),
                ValidFrom = Value("DiscountValidFrom") == null ? (DateTime?)null : Core.Converter.ToDateTime(Value("DiscountValidFrom")),
                ValidTo = Value("DiscountValidTo") == null ? (DateTime?)null : Core.Converter.ToDateTime(Value("DiscountValidTo")),
                UserId = Core.Converter.ToInt32(Value("DiscountAccessUserId")),
                UserGroupId = string.IsNullOrEmpty(Core.Converter.ToString(Value("DiscountAccessUserGroupId"))) ? (int?)null : Core.Converter.ToInt32(Value("DiscountAccessUserGroupId")),
                CurrencyCode = Value("DiscountCurrencyCode") as string,
                OrderTotalPrice = Core.Converter.ToDouble(Value("DiscountOrderTotalPrice")),
                OrderTotalPriceCurrencyCode = Value("DiscountOrderTotalPriceCurrencyCode") as string,
                ShopId = Value("DiscountShopId") as string,
                LanguageId = Value("DiscountLanguageId") as string,
                CountryCode2 = Value("DiscountCountryCode2") as string,
                ProductQuantity = Core.Converter.ToDouble(Value("DiscountProductQuantity")),
            };
        }
    }
}

namespace Dynamicweb.Ecommerce.Discounts
{
    public enum DiscountTypes { DiscountAmount = 0, DiscountPercent = 1 }

    public enum ProductQuantification { AtLeast, Exactly }

    public class DiscountTranslation
    {
        public string LanguageId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CampaignName { get; set; }
    }

    public class DiscountTranslationCollection : List<DiscountTranslation>
    {
        public DiscountTranslation GetTranslationByLanguageId(string languageId) => Find(t => t.LanguageId == languageId);
    }

    public class DiscountService
    {
        /// <summary>The active discounts whose product list names the product.</summary>
        public IEnumerable<Orders.Discounts.Discount> GetDiscounts(Product product)
        {
            var discounts = new List<Orders.Discounts.Discount>();
            using (var reader = Database.CreateDataReader(CommandBuilder.Create(
                "SELECT * FROM EcomDiscount WHERE IFNULL(DiscountActive, 1) IN (1, 'true', 'True') AND DiscountProductsAndGroups LIKE '%[p:' || {0} || ',%'", product.Id)))
            {
                while (reader.Read())
                {
                    discounts.Add(Orders.Discounts.Discount.Read(reader));
                }
            }
            return discounts;
        }
    }

    /// <summary>The base of a discount extender: the platform applies the discount only where these say it is valid.</summary>
    public abstract class DiscountExtenderBase
    {
        public abstract bool DiscountValidForOrder(Orders.Order order);
        public abstract bool DiscountValidForProduct(Product product);
    }
}

namespace Dynamicweb.Ecommerce.Orders.SalesDiscounts
{
    public enum DiscountType { Amount, Percentage }
}

namespace Dynamicweb.Ecommerce.Extensibility.Controls
{
    public class DiscountValueHandler
    {
        public Orders.SalesDiscounts.DiscountType Type { get; set; }
        public double Amount { get; set; }
    }

    public class ProductDiscount
    {
        public string DiscountId { get; set; }
        public DiscountValueHandler DiscountValue { get; set; }
    }
}
