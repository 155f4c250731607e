/*
 * Price provider that returns the product's DefaultPrice divided by the currency rate. The result
 * is cached in the request items per product identifier, so repeated lookups in one request reuse
 * it. The quantity, variant, unit and user arguments do not affect the result.
 */
using System;
using Dynamicweb.Ecommerce.Prices;
using Dynamicweb.Ecommerce.Products;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Security.UserManagement;

namespace SeldaBex.Products
{
    public class ProductPriceProvider : PriceProvider
    {

        public override PriceRaw FindPrice(Product product, double quantity, string variantId, Currency currency, string unitId, User user)
        {
            PriceRaw price = null;

            var identifier = Helpers.ProductIdentifier(product);
            // The cache key is the identifier plus "Price", with no currency or quantity in it.
            // Later calls in the same request therefore get the first stored value, even when that
            // value is null.
            if (!Dynamicweb.Context.Current.Items.Contains(identifier + "Price"))
            {
                if (!string.IsNullOrEmpty(currency?.Code))
                {
                    // Example: a DefaultPrice of 100 with a Rate of 2 gives 50. A currency with no
                    // code produces a null price.
                    price = new PriceRaw()
                    {
                        Price = product.DefaultPrice / currency.Rate,
                        Currency = currency
                    };
                }

                Dynamicweb.Context.Current.Items.Add(identifier + "Price", price);
            }
            else
            {
                price = (PriceRaw)Dynamicweb.Context.Current.Items[identifier + "Price"];
            }

            return price;
        }
    }
}
