/*
 * Connects a Dynamicweb shop to two SOAP services: a commerce service reached through
 * Config.GetClient, and an activity-booking service reached over NTLM. Most replication methods
 * share one paging loop. Each builds a ReplRequest with GetReplRequest and sets a batch size, then
 * calls the service again and again, carrying the LastKey and MaxKey of each response into the
 * next request and collecting every page until the response reports no records remaining.
 * OrderFromBasket turns a shop basket into a calculated service order, and ExportOrder can then
 * submit such an order. Activity methods open their own port for each call inside a using block,
 * so the port is disposed before the method returns.
 */
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Authentication;
using SeldaBex.LsActivity;
using SeldaBex.Logging;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Dynamicweb.Ecommerce.Products;
using SeldaBex.Extensions;
using Dynamicweb.Ecommerce.Orders.Gateways;
using Dynamicweb.Ecommerce.Orders;
using System.Linq;
using SeldaBex.EcommerceService;
using Order = SeldaBex.EcommerceService.Order;
using ItemUnitOfMeasure = SeldaBex.EcommerceService.ItemUnitOfMeasure;
using DwUser = Dynamicweb.Security.UserManagement.User;
using SeldaBex.DTO;
using Reservation = SeldaBex.DTO.Reservation;
using Dynamicweb.Ecommerce.International;
using OfferPrice = Dynamicweb.Ecommerce.Products.OfferPrice;

namespace SeldaBex
{
    /// <summary>
    /// Has no fields; every method is static and takes the service URL or activity credentials as
    /// arguments, so nothing carries over from one call to the next.
    /// </summary>
    public class ApiHandler
    {
        /// <summary>
        /// Gathers every item for a store by paging. The first request sends empty keys; each later
        /// request sends the keys from the previous response. For example, a response with
        /// RecordsRemaining 2500 leads to another call, and one with 0 ends the loop. If a
        /// response's Items were null, AddRange would throw.
        /// </summary>
        public static List<ReplItem> GetItems(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplItem>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            // Replaces the default batch size of 20 that GetReplRequest puts on the request.
            request.BatchSize = batchSize;

            // One client serves every page of this loop.
            UCServiceClient client = Config.GetClient(serviceUrl);

            while (true)
            {
                // The same request object is reused, so only the two keys change between calls.
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommItems(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                // Records are appended in the order the pages arrive.
                result.AddRange(response.Items);

                // The check comes after AddRange, so the records of the last page are kept before
                // the loop stops.
                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a basket list from the shop order's product lines, with one entry per distinct
        /// product number, and asks the service to calculate it. It returns the calculated order
        /// and a null error. With no product lines it returns null and sets error without calling
        /// the service. If the service call fails, error gets the message and the exception is
        /// rethrown, so the caller receives the exception rather than a return value.
        /// </summary>
        internal static Order OrderFromBasket(Dynamicweb.Ecommerce.Orders.Order order, DwUser user, out string error, string shop, string serviceUrl)
        {

            var client = Config.GetClient(serviceUrl);
            Order lsOrder = null;
                 
            var offer = new OneList();
            // Both dictionaries are keyed by product number: the first holds the first line seen
            // for each number, the second holds the running total quantity.
            var dictmerge = new Dictionary<string, Dynamicweb.Ecommerce.Orders.OrderLine>();
            var quantities = new Dictionary<string, double>();

            foreach (var line in order.OrderLines)
            {
                // Lines of any other type are skipped, so they never reach the service.
                if (line.OrderLineType == OrderLineType.Product)
                {
                    // Lines that share a product number are merged into one entry so each item is
                    // sent once. The first line of each number is kept, and the quantities are
                    // summed beside it, so the shop order's lines stay as they are. For example,
                    // lines of 2 and 3 for the same number leave one entry with quantity 5.
                    if (dictmerge.Keys.Contains(line.ProductNumber))
                    {
                        quantities[line.ProductNumber] = quantities[line.ProductNumber] + line.Quantity;
                    }
                    else
                    {
                        dictmerge.Add(line.ProductNumber, line);
                        quantities.Add(line.ProductNumber, line.Quantity);
                    }
                }
            }

            // The array length equals the number of distinct product numbers, and the loop below
            // fills exactly that many slots.
            offer.Items = new OneListItem[dictmerge.Count];
            
            string cardid = null;

            // CardId stays null when there is no user, no custom field named exactly "CardID", or
            // that field has no value.
            if (user?.CustomFieldValues != null)
            {
                var propertyValue = user.CustomFieldValues.FirstOrDefault(x => x.CustomField.Name == "CardID");

                if (propertyValue?.Value != null)
                {
                    cardid = propertyValue.Value.ToString();
                }
            }

            offer.ListType = ListType.Basket;
            offer.CardId = cardid;
            offer.StoreId = shop;
            offer.PublishedOffers = new OneListPublishedOffer[]{};
            // The shipping fee with VAT is cast to decimal for the service field.
            offer.ShippingAmount = (decimal)order.ShippingFee.PriceWithVAT;

            // We start on 0
            var j = 0;
            // This check runs before any service call, so an order without product lines costs no
            // round trip.
            if (dictmerge.Count == 0)
            {
                error = "No orderlines in response";
                return null;
            }
            foreach(var item in dictmerge.Values) {

                // The product number is split on commas, and a variant id is taken only when there
                // are exactly two parts. For example, "1000,RED" gives variant "RED", while "1000"
                // and "1000,A,B" both give an empty variant. The item id comes from ProductId, not
                // from the first part of the split.
                string[] strArray = item.ProductNumber.Split(',');

                var variantid = strArray.Count() == 2 ? strArray[1] : "";

                var offeritem = new OneListItem
                {
                    ItemId = item.ProductId,
                    VariantId = variantid,
                    VariantRegistration = new VariantRegistration
                    {
                        Id = variantid
                    },
                    Quantity = (decimal)quantities[item.ProductNumber]
                };

                // j starts at 0 and ends at dictmerge.Count, matching the array length set above.
                offer.Items[j] = offeritem;
                j++;
            }
            // The error is cleared here, so a successful call returns with a null error.
            error = null;
            try
            {
                lsOrder = client.OneListCalculate(offer);
                // The whole response is serialized into the debug log.
                Logger.Instance.Log(ErrorLevel.DebugInfo, "Response Order: " + Helpers.SerializeObject(lsOrder));
            }
            catch(Exception e)
            {
                Logger.Instance.Log(ErrorLevel.Error, "Error OrderFromBasket OneListCalculate: " + e.Message);
                error = e.Message;
                // The message is already logged above; the exception goes on with its stack trace.
                throw;
            }
            return lsOrder;
        }

        /// <summary>
        /// Pages through attribute records with the same key-carrying loop as GetItems.
        /// </summary>
        public static List<ReplAttribute> GetAttributes(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplAttribute>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var response = client.ReplEcommAttribute(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Attributes);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through hierarchy records; each page's Hierarchies are appended until
        /// RecordsRemaining is zero or below.
        /// </summary>
        public static List<ReplHierarchy> GetHierarchy(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplHierarchy>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommHierarchy(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Hierarchies);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through hierarchy nodes in the same way, collecting each response's Nodes.
        /// </summary>
        public static List<ReplHierarchyNode> GetHierarchyNodes(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplHierarchyNode>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommHierarchyNode(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Nodes);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through hierarchy leaves, collecting each response's Leafs.
        /// </summary>
        public static List<ReplHierarchyLeaf> GetHierarchyLeafs(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplHierarchyLeaf>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommHierarchyLeaf(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Leafs);
                
                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through member replication, which returns customer records, and collects each
        /// response's Customers.
        /// </summary>
        public static List<ReplCustomer> GetUsers(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplCustomer>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommMember(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Customers);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through attribute option values, collecting each response's OptionValues.
        /// </summary>
        public static List<ReplAttributeOptionValue> GetAttributeOptions(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplAttributeOptionValue>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommAttributeOptionValue(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.OptionValues);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through item variant registrations for the store.
        /// </summary>
        public static List<ReplItemVariantRegistration> GetVariantRegistrations(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplItemVariantRegistration>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommItemVariantRegistrations(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.ItemVariantRegistrations);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through extended variant values, collecting each response's ExtendedVariantValue
        /// array.
        /// </summary>
        public static List<ReplExtendedVariantValue> GetExtendedVariants(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplExtendedVariantValue>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommExtendedVariants(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.ExtendedVariantValue);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the other paging methods, this overload never sets BatchSize, so every page is
        /// requested with the 20 that GetReplRequest puts on the request.
        /// </summary>
        public static List<ReplImage> GetImages(string shopId, string serviceUrl)
        {
            var result = new List<ReplImage>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommImages(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Images);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Paging starts from the given lastKey (empty: the first record).
        /// </summary>
        public static List<ReplImage> GetImages(string shopId, string lastKey, string serviceUrl, int batchSize = 20){
            // Only maxKey starts empty here; lastKey comes from the caller, so paging can resume
            // from a key saved earlier. A call with just two strings binds to the two-parameter
            // overload instead, so resuming needs all three string arguments.
            var result = new List<ReplImage>();
            UCServiceClient client = Config.GetClient(serviceUrl);

            var request = GetReplRequest(shopId, true, lastKey, string.Empty);
            request.BatchSize = batchSize;
            var maxKey = string.Empty;
            while (true){
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var imageResponse = client.ReplEcommImages(request);
                lastKey = imageResponse.LastKey;
                maxKey = imageResponse.MaxKey;
                result.AddRange(imageResponse.Images);
                if (imageResponse.RecordsRemaining <= 0)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Pages through image links with a default batch of 2000.
        /// </summary>
        public static List<ReplImageLink> GetImageLinks(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplImageLink>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommImageLinks(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.ImageLinks);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through attribute values, collecting each response's Values.
        /// </summary>
        public static List<ReplAttributeValue> GetAttributeValues(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplAttributeValue>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;
            UCServiceClient client = Config.GetClient(serviceUrl);

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;

            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;

                var response = client.ReplEcommAttributeValue(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Values);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// A single call with no paging; the returned array is copied into a new list.
        /// </summary>
        public static List<Store> GetStores(string serviceUrl)
        {
            UCServiceClient client = Config.GetClient(serviceUrl);
            return new List<Store>(client.StoresGetAll());
        }

        /// <summary>
        /// Passes the credentials to the service unchanged and returns the member contact that the
        /// service returns.
        /// </summary>
        public static MemberContact LoginUser(string username, string password, string serviceUrl)
        {
            UCServiceClient client = Config.GetClient(serviceUrl);
            return client.LoginWeb(username, password);
        }

        /// <summary>
        /// Maps each store id to its inventory quantity for one item and variant, with
        /// Int32.MaxValue as the last argument. Dictionary.Add throws ArgumentException if the
        /// response lists the same store twice.
        /// </summary>
        public static Dictionary<string, decimal> GetStock(string shopId, string itemId, string variantId, string serviceUrl)
        {
            var result = new Dictionary<string, decimal>();
            UCServiceClient client = Config.GetClient(serviceUrl);
            InventoryResponse[] items = client.ItemsInStockGet(shopId, itemId, variantId, Int32.MaxValue);
            
            foreach (InventoryResponse item in items)
            {
                result.Add(item.StoreId, item.QtyInventory);
            }

            return result;
        }

        /// <summary>
        /// Sends a bare ReplRequest with no store, keys or batch size and makes one call without
        /// paging. The raw response is returned, so the caller sees RecordsRemaining and the keys
        /// itself.
        /// </summary>
        public static ReplImageResponse GetImages(string serviceUrl)
        {
            UCServiceClient client = Config.GetClient(serviceUrl);
            ReplRequest request = new ReplRequest();
            ReplImageResponse result = client.ReplEcommImages(request);
            return result;
        }

        /// <summary>
        /// The image-link counterpart of the bare single-call GetImages above.
        /// </summary>
        public static ReplImageLinkResponse GetImageLinks(string serviceUrl)
        {
            UCServiceClient client = Config.GetClient(serviceUrl);
            ReplRequest request = new ReplRequest();
            ReplImageLinkResponse result = client.ReplEcommImageLinks(request);
            return result;
        }

        /// <summary>
        /// Pages through base prices for the store with the shared key-carrying loop.
        /// </summary>
        public static List<ReplPrice> GetPrices(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplPrice>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;
            UCServiceClient client = Config.GetClient(serviceUrl);
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var response = client.ReplEcommBasePrices(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Prices);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through product groups, collecting each response's ProductGroups.
        /// </summary>
        public static List<ReplProductGroup> GetGroups(string shopId, string serviceUrl, int batchSize = 2000)
        {
            List<ReplProductGroup> result = new List<ReplProductGroup>();
            string lastKey = string.Empty;
            string maxKey = string.Empty;

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;
            UCServiceClient client = Config.GetClient(serviceUrl);
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var response = client.ReplEcommProductGroups(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.ProductGroups);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Searches contacts by name with an empty search string and Int32.MaxValue as the limit,
        /// and returns whatever the service matches.
        /// </summary>
        public static List<MemberContact> GetContacts(string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            return new List<MemberContact>(client.ContactSearch(SeldaBex.EcommerceService.ContactSearchType.Name, "",Int32.MaxValue));

        }

        /// <summary>
        /// Submits an order to the service, for example one that OrderFromBasket returned. On
        /// success error is null. On failure error receives the message and the exception is
        /// rethrown with its stack trace.
        /// </summary>
        internal static SalesEntry ExportOrder(Order order, out string error, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            SalesEntry result=null;
            error = null;
            try
            {
                result =  client.OrderCreate(order);
            }
            catch (Exception e)
            {
                error = e.Message;
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns every sales entry for the card, with Int32.MaxValue as the limit.
        /// </summary>
        public static SalesEntry[] GetOrderHistory(string cardId, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            SalesEntry[] result = client.SalesEntriesGetByCardId(cardId, Int32.MaxValue);
            return result;
        }

        /// <summary>
        /// Returns the published offers for the card and item id as the service returns them.
        /// </summary>
        public static PublishedOffer[] GetPublishedOffers(string cardId, string ItemId, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            PublishedOffer[] result = client.PublishedOffersGetByCardId(cardId, ItemId); 
            return result;
        }

        /// <summary>
        /// The id is looked up as an order document through DocumentIdType.Order.
        /// </summary>
        public static SalesEntry GetOrder(string OrderId, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            return client.SalesEntryGet(OrderId, DocumentIdType.Order);
        }
        
        /// <summary>
        /// Returns the card's point balance as a long.
        /// </summary>
        public static long GetPointsTotal(string CardId, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            return client.CardGetPointBalance(CardId);
        }

        /// <summary>
        /// Looks up a contact by card id.
        /// </summary>
        public static MemberContact GetContact(string id, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            return client.ContactGetByCardId(id);
        }

        /// <summary>
        /// Returns the service's point rate as a decimal.
        /// </summary>
        public static Decimal GetPointRate(string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            return client.GetPointRate();
        }

        /// <summary>
        /// Passes the store, product ids and loyalty scheme to the service and returns its
        /// discounts.
        /// </summary>
        public static ProactiveDiscount[] GetProactiveDiscounts(string shopId, string serviceUrl, string[] ProductIds, string LoyaltyScheme)
        {
            var client = Config.GetClient(serviceUrl);

            return client.DiscountsGet(shopId, ProductIds, LoyaltyScheme);
        }

        /// <summary>
        /// Pages through standard discounts for the store.
        /// </summary>
        public static List<ReplDiscount> GetDiscounts(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplDiscount>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;
            UCServiceClient client = Config.GetClient(serviceUrl);
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var response = client.ReplEcommDiscounts(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Discounts);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through mix-and-match discounts, which use the same ReplDiscount type as standard
        /// discounts.
        /// </summary>
        public static List<ReplDiscount> GetMixAndMatchDiscounts(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplDiscount>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;
            UCServiceClient client = Config.GetClient(serviceUrl);
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var response = client.ReplEcommMixAndMatch(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Discounts);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the standard discounts followed by the mix-and-match ones, each fetched with a
        /// batch size of 2000. Duplicates are not removed.
        /// </summary>
        public static List<ReplDiscount> GetAllDiscounts(string shopId, string serviceUrl)
        {
            var result = GetDiscounts(shopId,serviceUrl,2000);
            result.AddRange(GetMixAndMatchDiscounts(shopId, serviceUrl, 2000));
            return result;
        }

        /// <summary>
        /// Pages through discount validations, collecting each response's DiscountValidations.
        /// </summary>
        public static List<ReplDiscountValidation> GetDiscountValidations(string shopId, string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplDiscountValidation>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;

            ReplRequest request = GetReplRequest(shopId, true, lastKey, maxKey);
            request.BatchSize = batchSize;
            UCServiceClient client = Config.GetClient(serviceUrl);
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var response = client.ReplEcommDiscountValidations(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.DiscountValidations);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through currencies, using the store argument as the request's StoreId.
        /// </summary>
        public static List<ReplCurrency> GetCurrencies(string store,string serviceUrl, int batchSize = 2000)
        {
            var result = new List<ReplCurrency>();
            var lastKey = string.Empty;
            var maxKey = string.Empty;

            ReplRequest request = GetReplRequest(store, true, lastKey, maxKey);
            request.BatchSize = batchSize;
            UCServiceClient client = Config.GetClient(serviceUrl);
            while (true)
            {
                request.LastKey = lastKey;
                request.MaxKey = maxKey;
                var response = client.ReplEcommCurrency(request);
                lastKey = response.LastKey;
                maxKey = response.MaxKey;
                result.AddRange(response.Currencies);

                if (response.RecordsRemaining <= 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the other paging methods, this one starts with null keys instead of empty
        /// strings, keeps the default batch of 20, and checks RecordsRemaining after the first call
        /// through a do-while loop.
        /// </summary>
        public static ReplDataTranslation[] GetTranslations(string store, string serviceUrl)
        {
            UCServiceClient client = Config.GetClient(serviceUrl);

            // Requests page after page, from the keys of the last response, until no records remain.
            var request = GetReplRequest(store, true, null, null);
            var texts = new List<ReplDataTranslation>();
            ReplDataTranslationResponse result;
            do
            {
                result = client.ReplEcommDataTranslation(request);
                texts.AddRange(result.Texts);
                request.LastKey = result.LastKey;
                request.MaxKey = result.MaxKey;
            } while (result.RecordsRemaining > 0);
            return texts.ToArray();
        }

        /// <summary>
        /// Creates a service contact from a shop user. The contact's Id is the user's ID, and
        /// notifications, profiles and published offers start as empty arrays. On failure it logs
        /// the message, stack trace and inner message at DebugInfo level, then rethrows. Because it
        /// uses throw e, the rethrown exception's stack trace starts in this method; the original
        /// trace survives only in the log.
        /// </summary>
        public static MemberContact CreateContact(DwUser user, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            
            MemberContact con = new MemberContact();
            con.Id = user.ID.ToString();
            con.Notifications = new Notification[0];
            con.Profiles = new Profile[0];
            con.PublishedOffers = new PublishedOffer[0];

            UpdateContactFields(con, user);
            
            try
            {
                return client.ContactCreate(con);
            }
            catch (Exception e)
            {
                var errorString = $"Error CreateContact: {e.Message}. Stack: {e.StackTrace}. ";
                errorString += $"Inner exception:{e.InnerException?.Message}.";
                Logger.Instance.Log(ErrorLevel.DebugInfo, errorString);
                throw e;
            }
        }

        /// <summary>
        /// Changes the passed contact in place, taking its Id from the user's ExternalID rather
        /// than from ID as CreateContact does. Unlike CreateContact, a failed update is logged and
        /// null is returned instead of an exception.
        /// </summary>
        public static MemberContact UpdateContact(MemberContact contact, DwUser user, string serviceUrl)
        {
            contact.Id = user.ExternalID.ToString();
            UpdateContactFields(contact, user);
            var client = Config.GetClient(serviceUrl);

            try
            {
                return client.ContactUpdate(contact);
            }
            catch (Exception e)
            {
                Logger.Instance.Log(ErrorLevel.Error, $"Error UpdateContact: {e.Message}");
            }

            return null;
        }

        /// <summary>
        /// Copies the user's fields onto the contact. Addresses is replaced by a one-element array,
        /// so any other addresses on the contact are lost. Birthday and gender come from UserInfo
        /// for the current request, not from the user argument; when the birthday is null,
        /// contact.BirthDay is left as it was.
        /// </summary>
        private static void UpdateContactFields(MemberContact contact, DwUser user)
        {
            contact.Email = user.Email;
            contact.Addresses = new Address[] { GetAddress(user) };
            contact.Name = user.Name;
            contact.UserName = user.UserName;
            contact.Password = user.Password;
            contact.MobilePhone = user.PhoneMobile;
            contact.Phone = user.Phone;

            UserInfo userInfo = UserInfo.GetUserInfoFromRequest();
            if (userInfo.BirthDay != null)
            {
                contact.BirthDay = (DateTime)userInfo.BirthDay;
            }
            contact.Gender = userInfo.Gender;
        }

        /// <summary>
        /// Passes the user name or email to the service and returns the string the service returns.
        /// </summary>
        public static string RequestPasswordreset(string userNameOrEmail, string serviceUrl)
        {
            var client = Config.GetClient(serviceUrl);
            return client.ForgotPassword(userNameOrEmail);
        }

        /// <summary>
        /// Passes the arguments to the client in the order username, token, newPassword, which
        /// differs from this method's own parameter order.
        /// </summary>
        public static bool ResetPassword(string token, string username, string newPassword, string serviceUrl)
        {
            UCServiceClient client = Config.GetClient(serviceUrl);
            return client.ResetPassword(username, token, newPassword);
        }

        /// <summary>
        /// The client receives newPassword before oldPassword, the reverse of this method's
        /// parameter order.
        /// </summary>
        public static bool ChangePassword(string username, string oldPassword, string newPassword, string serviceUrl)
        {
            UCServiceClient client = Config.GetClient(serviceUrl);
            return client.ChangePassword(username, newPassword, oldPassword);
        }

        /// <summary>
        /// Builds one address from the user's fields, with an Id of "UserAddress_" plus the user's
        /// ID; for example, user 42 gives "UserAddress_42".
        /// </summary>
        internal static Address GetAddress(DwUser user)
        {
            Address add = new Address();

            add.Id = "UserAddress_" + user.ID.ToString();
            add.Address1 = user.Address;
            add.City = user.City;
            add.Country = user.CountryCode;
            add.PhoneNumber = user.Phone;
            add.CellPhoneNumber = user.PhoneMobile;
            add.Address2 = user.Address2;
            add.PostCode = user.Zip;
            add.StateProvinceRegion = user.State;

            return add;
        }

        /// <summary>
        /// Always sets a BatchSize of 20; most callers overwrite it right after calling this
        /// method.
        /// </summary>
        internal static ReplRequest GetReplRequest(string shopId, bool fullReplication, string lastKey, string maxKey)
        {
            var request = new ReplRequest
            {
                BatchSize = 20,
                FullReplication = fullReplication,
                StoreId = shopId,
                LastKey = lastKey,
                MaxKey = maxKey
            };
            return request;
        }

        /// <summary>
        /// Returns true whenever the reply does not start with the error marker. A reply that does
        /// start with it raises an Exception carrying the whole reply, so this method never returns
        /// false.
        /// </summary>
        public static bool Ping(string ServiceUrl)
        {
            UCServiceClient client = Config.GetClient(ServiceUrl);

            var result = client.Ping();
            if (result.StartsWith("*** ERROR ***"))
                throw new Exception(result);
            return true;
        }

        /// <summary>
        /// Creates an activity port that authenticates with NTLM at the HTTP transport level,
        /// without message security.
        /// </summary>
        private static Activity_PortClient GetActivityClient(string url, string username, string password, string domain)
        {
            var basicHttpBinding = new BasicHttpBinding();
            basicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            basicHttpBinding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;

            var port = new Activity_PortClient(basicHttpBinding, new System.ServiceModel.EndpointAddress(url));

            // The Windows credential carries the domain, user and password used for the NTLM
            // handshake.
            port.ClientCredentials.Windows.ClientCredential.Domain = domain;
            port.ClientCredentials.Windows.ClientCredential.UserName = username;
            port.ClientCredentials.Windows.ClientCredential.Password = password;
            // Mono takes the Ntlm user from ClientCredentials.UserName (and throws when it is unset).
            port.ClientCredentials.UserName.UserName = username;
            port.ClientCredentials.UserName.Password = password;

            return port;
        }

        public static ActivityLocations[] GetActivityLocations(string LsActivityUrl, string username, string password, string domain)
        {
            // The port is disposed when the using block ends, after the ref structure has been
            // filled.
            using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
            {
                var sLocations = new ActivityUploadLocations();
                port.UploadActivityLocations(ref sLocations);
                // No locations come back as an empty array.
                sLocations.ActivityLocations = sLocations.ActivityLocations ?? new ActivityLocations[0];
                return sLocations.ActivityLocations;
            }
        }

        /// <summary>
        /// Returns the types exactly as the service fills them, with no replacement for a null
        /// array, unlike GetActivityLocations.
        /// </summary>
        public static ActivityTypes[] GetActivityTypes(string LsActivityUrl, string username, string password, string domain)
        {
            using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
            {
                var sTypes = new ActivityUploadTypes();
                port.UploadActivityTypes(ref sTypes);
                return sTypes.ActivityTypes;
            }
        }

        /// <summary>
        /// Returns the service's product list as filled, with no null replacement.
        /// </summary>
        public static ActivityProducts[] GetActivityProducts(string LsActivityUrl, string username, string password, string domain)
        {
            using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
            {
                var sActivityProducts = new ActivityUploadProducts();
                port.UploadActivityProducts(ref sActivityProducts);
                return sActivityProducts.ActivityProducts;
            }
        }

        /// <summary>
        /// Queries availability for one product on one date. The service's error text is written to
        /// errorString, which is then discarded; only the AvailabilityWork array is returned.
        /// </summary>
        public static AvailabilityWork[] QueryAvailability(string LsActivityUrl, string username, string password, string domain, string locationNo, string productNo, DateTime activityDate, string clientNo, string optionalResource)
        {

            using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
            {
                var errorString = string.Empty;
                var sResponse = new ActivityAvailabilityResponse();

                port.GetAvailability(locationNo, productNo, activityDate, clientNo, optionalResource, ref errorString, ref sResponse);
                return sResponse.AvailabilityWork;
            }
        }

        /// <summary>
        /// Merges availability across several products into one list ordered by AvailTime. An empty
        /// product list means every activity product, fetched first through a separate port.
        /// Products for which the service returns no availability are skipped.
        /// </summary>
        public static List<AvailabilityWork> QueryAvailabilityForMultipleProducts(string LsActivityUrl, string username, string password, string domain, string locationNo, string[] productNos, DateTime activityDate, string clientNo, string optionalResource)
        {

            if (productNos.Count() == 0)
            {
                // When no specific productNos are passed, use all activity products
                ActivityProducts[] activityProducts = GetActivityProducts(LsActivityUrl, username, password, domain);
                // For example, three activity products give a three-slot array of their product
                // numbers, filled in the order the service returned them.
                productNos = new string[activityProducts.Count()];
                var i = 0;
                foreach (ActivityProducts product in activityProducts)
                {
                    productNos[i] = product.ProductNo;
                    i++;
                }
            }

            List <AvailabilityWork> res = new List<AvailabilityWork>();
            foreach (string productNo in productNos)
            {
                // Each product gets its own port, which is disposed before the next product is
                // queried.
                using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
                {
                    var errorString = string.Empty;
                    var sResponse = new ActivityAvailabilityResponse();

                    port.GetAvailability(locationNo, productNo, activityDate, clientNo, optionalResource, ref errorString, ref sResponse);
                    if(sResponse.AvailabilityWork != null)
                        res.AddRange(sResponse.AvailabilityWork);
                }
                
            }

            // OrderBy is a stable sort, so entries with equal AvailTime keep the order of their
            // products.
            res = res.OrderBy(x => x.AvailTime).ToList();

            return res;
        }

        /// <summary>
        /// Confirms one booking and returns the values the service writes back. The error string is
        /// returned to the caller and not checked here.
        /// </summary>
        public static Reservation MakeReservation(string LsActivityUrl, string username, string password, string domain, string locationNo, string productNo, DateTime activityDate, DateTime activityTime, string clientNo, string optionalResource, string optionalComment, decimal setQuantity, decimal setNoOfPeople, bool paid)
        {
            // The string fields start empty before being passed by ref, so any field the service
            // leaves untouched comes back as "" rather than null.
            Reservation res = new Reservation();
            res.activityNo = "";
            res.errorString = "";
            res.Currency = "";
            res.bookingRef = "";

            using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
            {
                port.ConfirmActivity(locationNo, productNo, activityDate, activityTime, clientNo, optionalResource, optionalComment, setQuantity, setNoOfPeople, paid, ref res.activityNo, ref res.errorString, ref res.UnitPrice, ref res.LineDiscount, ref res.TotalAmount, ref res.Currency, ref res.bookingRef);
            }
            return res;
        }

        /// <summary>
        /// Returns a client's bookings, or an empty list when the service returns none.
        /// </summary>
        public static IEnumerable<Activities> GetReservations(string LsActivityUrl, string username, string password, string domain, string clientNo)
        {
            using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
            {
                var sRespUploadBookings = new ActivityUploadReservations();

                port.UploadClientBookings(clientNo, ref sRespUploadBookings);
                var uploadedReservations = sRespUploadBookings.Activities;
                if (uploadedReservations != null)
                {
                    // The sort key is DateFrom plus the hour and minute of TimeFrom, so a booking
                    // starting at 14:30 sorts as its date plus 14 hours and 30 minutes; seconds
                    // are ignored. OrderBy is deferred, so sorting happens when the caller
                    // enumerates the result, after the port has been disposed.
                    return uploadedReservations.OrderBy(x => { var y = x.DateFrom; y = y.AddHours(x.TimeFrom.Hour); return y.AddMinutes(x.TimeFrom.Minute); });
                }
                return new List<Activities>();
            }
        }

        /// <summary>
        /// Cancels a booking and returns the values the service writes back; string fields start
        /// empty for the same reason as in MakeReservation.
        /// </summary>
        public static Cancellation CancelReservation(string LsActivityUrl, string username, string password, string domain, string activityNo, string clientNo)
        {
            using (var port = GetActivityClient(LsActivityUrl, username, password, domain))
            {
                Cancellation result = new Cancellation();
                result.errorString = "";
                result.productNo = "";
                result.currency = "";
                result.bookingRef = "";
                port.CancelActivity(activityNo, clientNo, ref result.errorString, ref result.productNo, ref result.unitPrice, ref result.qty, ref result.lineDiscount, ref result.totalAmount, ref result.currency, ref result.bookingRef);
                return result;
            }
        }

        /// <summary>
        /// Passes the order id to the service and returns its status response unchanged.
        /// </summary>
        public static OrderStatusResponse OrderStatusCheck(string serviceUrl, string orderId)
        {
            var client = Config.GetClient(serviceUrl);
            var statusres = client.OrderStatusCheck(orderId);
            return statusres;
        }
    }
}
