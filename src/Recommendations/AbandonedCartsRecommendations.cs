/*
 * Builds at most one product recommendation per shop and card holder from abandoned carts, meaning
 * carts that are not complete and were modified within the last days days. The query sums line
 * quantities per shop, card and product. It then ranks each shop-and-card group's products by that
 * sum and keeps the top rank. Every result row becomes an AbandonedCartRecommendation with CardId,
 * ProductId and StoreId.
 */
using Dynamicweb.Data;
using System;
using System.Collections.Generic;

namespace SeldaBex.Recommendations
{ 
    internal class AbandonedCartsRecommendations
    {
        public List<AbandonedCartRecommendation> GetRecommendations(string store, int days)
        {
            var recommendations = new List<AbandonedCartRecommendation>();

            CommandBuilder builder = new CommandBuilder();

            // The outer MIN settles ties between top-ranked products by taking the smallest
            // product id.
            builder.Add("SELECT ranked.Shop, ranked.AccessUser_CardID, MIN(ranked.OrderLineProductId) as OrderLineProductId FROM");          
            builder.Add("(");
            builder.Add("  SELECT r.Shop, r.AccessUser_CardID, r.OrderLineProductId, r.MostSold");
            // DENSE_RANK gives tied products the same rank. Example: products A and B with 3 units
            // each both get rank 1, and the outer query keeps A.
            builder.Add("  ,DENSE_RANK() OVER(PARTITION BY r.Shop, r.AccessUser_CardID ORDER BY r.MostSold desc) AS Row#");
            builder.Add("  FROM (");
            // The shop is ClickAndCollectStore when it has a value, otherwise ShipFromLocalStore,
            // so a cart with neither field set gets an empty or null shop.
            builder.Add("    SELECT CASE WHEN ISNull(ClickAndCollectStore, '') <> '' THEN ClickAndCollectStore ELSE ShipFromLocalStore END as Shop,");
            builder.Add("    AccessUser_CardID, OrderLineProductId, SUM(OrderLineQuantity) as MostSold");
            builder.Add("    FROM EcomOrderLines");
            builder.Add("    INNER JOIN EcomOrders ON OrderLineOrderId = OrderId");
            builder.Add("    INNER JOIN AccessUser ON AccessUserId = OrderCustomerAccessUserId");
            builder.Add("    WHERE");
            builder.Add("      OrderComplete = 0");
            builder.Add("      AND OrderCart = 1");
            // The cutoff is the server's current time minus days. Example: days = 7 keeps carts
            // modified in the last seven days.
            builder.Add("      AND OrderModified >= {0}", DateTime.Now.AddDays(-1 * days));
            // Only carts of users with a card id and lines with a product id are considered.
            builder.Add("      AND ISNULL(AccessUser_CardID, '') <> ''");
            builder.Add("      AND ISNULL(OrderLineProductId, '') <> ''");
            // A null or empty store applies no shop filter. With a store given, a cart matches
            // when either store field equals it.
            if (!String.IsNullOrEmpty(store))
            {
                builder.Add("      AND (ClickAndCollectStore = {0} OR ShipFromLocalStore = {0})", store);
            }
            // The grouping repeats the shop expression so the sum is per derived shop, not per raw
            // field pair.
            builder.Add("    GROUP BY AccessUser_CardID, OrderLineProductId, CASE WHEN ISNull(ClickAndCollectStore, '') <> '' THEN ClickAndCollectStore ELSE ShipFromLocalStore END");
            builder.Add("  ) r");
            builder.Add(") ranked WHERE ranked.Row# = 1");
            builder.Add("GROUP BY ranked.Shop, ranked.AccessUser_CardID");

            using (var reader = Database.CreateDataReader(builder))
            {
                while (reader.Read())
                {
                    recommendations.Add(new AbandonedCartRecommendation()
                    {
                        CardId = Dynamicweb.Core.Converter.ToString(reader["AccessUser_CardID"]),
                        ProductId = Dynamicweb.Core.Converter.ToString(reader["OrderLineProductId"]),
                        StoreId = Dynamicweb.Core.Converter.ToString(reader["Shop"]),
                    });
                }
            }

            return recommendations;
        }
    }
}
