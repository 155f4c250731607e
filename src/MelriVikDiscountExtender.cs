/*
 * Ties discounts to a request-level switch through the Dynamicweb discount extender hook, and
 * keeps a per-order service order in the visitor's session. AddLsOrderToCache, GetLsOrderFromCache
 * and ClearCache all build their key through GetLsOrderCacheKey from the Dynamicweb order's
 * AutoId, so they address the same session entry. RenderDiscounts takes a product's discounts and
 * filters them with CheckDiscountBaseInfo against the current user, currency, shop, time, language
 * and country. It then renders each discount that passes as one iteration of the
 * MelriVik:MultiBuyDiscounts template loop.
 */
using System;
using Context = Dynamicweb.Context;
using Dynamicweb.Ecommerce.Orders.Discounts;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.Products;
using Services = Dynamicweb.Ecommerce.Services;
using Common = Dynamicweb.Ecommerce.Common;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Rendering;
using Dynamicweb.Ecommerce.Extensibility.Controls;
using Dynamicweb.Ecommerce.Orders.SalesDiscounts;
using Dynamicweb.Frontend;
using Dynamicweb.Ecommerce.Discounts;
using dwDiscount = Dynamicweb.Ecommerce.Orders.Discounts.Discount;

namespace SeldaBex
{
    public class MelriVikDiscountExtender : DiscountExtenderBase
    {
        /// <summary>
        /// Checks to see if the discount is valid
        /// </summary>
        /// <param name="order">The order to validate</param>
        /// <returns>True if the discount is valid</returns>
        public override bool DiscountValidForOrder(Order order)
        {
            // The order and product checks both defer to the same request flag and ignore the
            // order or product passed in.
            return UseDiscountsFromMelriVik;
        }

        /// <summary>
        /// Checks to see if the discount is valid
        /// </summary>
        /// <param name="product">The product to validate</param>
        /// <returns>True if the discount is valid</returns>
        public override bool DiscountValidForProduct(Product product)
        {
            return UseDiscountsFromMelriVik;
        }

        /// <summary>
        /// True unless the current request's Items holds any non-null value under
        /// UseDiscountsFromMelriVik; the stored value itself is not inspected, so even a stored
        /// false turns these discounts off.
        /// </summary>
        private bool UseDiscountsFromMelriVik
        {
            get
            {
                if (Context.Current.Items["UseDiscountsFromMelriVik"] != null)
                    return false;
                return true;
            }
        }

        internal static void ClearCache(Order order)
        {
            var key = GetLsOrderCacheKey(order.AutoId);
            // Drops the cached service order for this order's AutoId; removing a key that is not
            // there is allowed.
            Context.Current.Session.Remove(key);
        }

        private static string GetLsOrderCacheKey(int dwOrderAutoId)
        {
            // Example: AutoId 42 gives the key MelriVikLiveIntegrationOrder42.
            return $"MelriVikLiveIntegrationOrder{dwOrderAutoId}";
        }
        internal static void AddLsOrderToCache(int dwOrderAutoId, EcommerceService.Order order)
        {
            var key = GetLsOrderCacheKey(dwOrderAutoId);
            // Replaces any earlier entry for the same AutoId; the session keeps it across this
            // visitor's requests only.
            Context.Current.Session[key] = order;
        }
        internal static EcommerceService.Order GetLsOrderFromCache(int dwOrderAutoId)
        {
            var key = GetLsOrderCacheKey(dwOrderAutoId);
            var order = Context.Current.Session[key];
            // Returns null when nothing is stored under the key.
            if (order != null)
                                return (EcommerceService.Order)order;
            return null;
        }
        internal static void RenderDiscounts(Template template, Product product)
        {
            User user = User.GetCurrentExtranetUser();
            // Each discount that passes the checks adds one iteration to this loop, closed by
            // CommitLoop at the end of the pass.
            Template renderTemplate = template.GetLoop("MelriVik:MultiBuyDiscounts");
            foreach (var disc in Services.Discounts.GetDiscounts(product))
            {
                Discount discount = disc;
                // Country may be null, in which case a null code is passed and only discounts
                // without a country pass CheckCountry.
                if (!CheckDiscountBaseInfo(discount, user, Common.Context.Currency, Common.Context.LanguageID, Common.Context.Country?.Code2))
                    continue;
                // Percentage discounts carry their percentage and all others their amount; for
                // example, a 10 percent discount becomes type Percentage with Amount 10.
                var value = new DiscountValueHandler
                {
                    Type = discount.DiscountType == DiscountTypes.DiscountPercent ? DiscountType.Percentage : DiscountType.Amount,
                    Amount = discount.DiscountType == DiscountTypes.DiscountPercent ? (discount.Percentage) : (discount.Amount)
                };
                var productDiscount = new ProductDiscount { DiscountId = discount.ID.ToString() };

                productDiscount.DiscountValue = value;
                // The translated name, description and campaign fall back to the discount's own
                // values when there is no translation for the current language or a field is null.
                var disTranslation = discount.Translations.GetTranslationByLanguageId(Common.Context.LanguageID);
                string name = disTranslation?.Name ?? discount.Name;
                string desc = disTranslation?.Description ?? discount.Description;
                string campaign = disTranslation?.CampaignName ?? discount.CampaignName;

                var dwDiscountRendered = new dwDiscount(product, productDiscount, name, desc, Common.Context.Currency,
                    Common.Context.Country, string.Empty, 0,
                    PageView.Current()?.Area?.EcomShopId);
                dwDiscountRendered.CampaignName = campaign;
                dwDiscountRendered.CampaignImage = discount.CampaignImage;
                dwDiscountRendered.CampaignColor = discount.CampaignColor;
                dwDiscountRendered.ValidFrom = discount.ValidFrom;
                dwDiscountRendered.ValidTo = discount.ValidTo;
                // RenderDiscount fills the loop's standard discount tags; the quantity tags are
                // set after it and before CommitLoop closes the iteration.
                dwDiscount.RenderDiscount(ref dwDiscountRendered, ref renderTemplate);
                renderTemplate.SetTag(@"Ecom:Product.Discount.ProductQuantity", discount.ProductQuantity);
                renderTemplate.SetTag(@"Ecom:Product.Discount.ProductQuantifier", discount.ProductQuantification.ToString());
                renderTemplate.CommitLoop();
            }
        }

        private static bool CheckDiscountBaseInfo(Discount discount, User user, Currency currency, string languageId, string countryCode)
        {
            // All six checks must pass, and evaluation stops at the first one that fails.
            return CheckUser(discount, user) &&
                CheckCurrency(discount, currency) &&
                CheckShop(discount) &&
                CheckValidTime(discount, DateTime.Now) &&
                CheckLanguage(discount, languageId) &&
                CheckCountry(discount, countryCode);
        }

        private static bool CheckUser(Discount discount, User user)
        {
            var userId = user?.ID;
            // userId is null when no extranet user is signed in, and null > 0 is false, so
            // anonymous visitors go to the lower branch.
            if (userId > 0)
            {
                // A signed-in user qualifies for unrestricted discounts and for discounts bound to
                // their own user id or to one of their groups.
                if (!(discount.UserId > 0 || (discount.UserGroupId != null && discount.UserGroupId.Value > 0)) ||
                    ((discount.UserId > 0 && discount.UserId == userId) ||
                     (discount.UserGroupId != null && user.HasGroup(discount.UserGroupId.Value))))
                {
                    return true;
                }
                return false;
            }
            // Anonymous visitors get only discounts that are bound to neither a user nor a user
            // group.
            if ((discount.UserId > 0 || (discount.UserGroupId != null && discount.UserGroupId.Value > 0)))
                return false;
            return true;
        }

        private static bool CheckCurrency(Discount discount, Currency currency)
        {
            // The discount's currency must be empty or match the current one, ignoring case. When
            // the discount also has a nonzero order-total threshold with its own currency code,
            // that code must match too. Example: a threshold of 100 in EUR fails for a visitor
            // shopping in USD.
            return (string.IsNullOrEmpty(discount.CurrencyCode) || string.Equals(discount.CurrencyCode, currency.Code, StringComparison.OrdinalIgnoreCase)) &&
                    ((discount.OrderTotalPrice == 0 || string.IsNullOrEmpty(discount.OrderTotalPriceCurrencyCode)) ||
                     string.Equals(discount.OrderTotalPriceCurrencyCode, currency.Code, StringComparison.OrdinalIgnoreCase));
        }

        private static bool CheckLanguage(Discount discount, string languageId)
        {
            // An empty language means every language; otherwise the match is exact and
            // case-sensitive.
            return (string.IsNullOrEmpty(discount.LanguageId) || discount.LanguageId == languageId);
        }

        private static bool CheckShop(Discount discount)
        {
            if (string.IsNullOrEmpty(discount.ShopId))
                return true;
            // Without a current page or area the right-hand side is null, so a discount bound to a
            // shop fails.
            return discount.ShopId == PageView.Current()?.Area?.EcomShopId;
        }

        private static bool CheckCountry(Discount discount, string countryCode)
        {
            // An empty country means every country; otherwise the two-letter codes must match
            // exactly.
            return (string.IsNullOrEmpty(discount.CountryCode2) || discount.CountryCode2 == countryCode);
        }

        private static bool CheckValidTime(Discount discount, DateTime orderTime)
        {
            bool isValidFrom = false;
            bool isValidTo = false;
            // A null or DateTime.MinValue bound counts as open-ended.
            if (discount.ValidFrom == null || discount.ValidFrom == DateTime.MinValue)
            {
                isValidFrom = true;
            }
            else
            {
                DateTime dt1 = discount.ValidFrom.Value;
                // Both bounds are inclusive, so a discount that becomes valid exactly at orderTime
                // passes.
                isValidFrom = (dt1.CompareTo(orderTime) <= 0);
            }
            if (discount.ValidTo == null || discount.ValidTo == DateTime.MinValue)
            {
                isValidTo = true;
            }
            else
            {
                DateTime dt2 = discount.ValidTo.Value;
                isValidTo = (dt2.CompareTo(orderTime) >= 0);
            }
            return isValidFrom && isValidTo;
        }
    }
}
