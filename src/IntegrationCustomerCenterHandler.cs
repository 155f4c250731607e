using System;
using System.Linq;
using System.Web;
using Dynamicweb.Ecommerce.Cart;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Frontend;
using Dynamicweb.Rendering;
using Dynamicweb.Security.UserManagement;
using SeldaBex.EcommerceService;

namespace SeldaBex
{
    /// <summary>
    /// Fills customer center templates from orders returned by ApiHandler, matched to the user
    /// through the "CardID" custom field.
    /// </summary>
    internal class IntegrationCustomerCenterHandler
    {
        /// <summary>
        /// Retrieves the item details from a remote system.
        /// </summary>
        /// <param name="template">The template used for rendering the item details.</param>
        /// <param name="callType">The type of call being made.</param>
        /// <param name="user">The user object containing information about the requesting user.</param>
        /// <param name="itemID">The ID of the item for which to retrieve details.</param>
        /// <returns>The populated template with the retrieved item details.</returns>
        public static Template RetrieveItemDetailsFromRemoteSystem(Template template, string callType, User user, string itemID)
        {
            // Both methods set and check the same "processed" key, so only the first of them to
            // run in a request fills a template. Any later call returns the template unchanged.
            if (HttpContext.Current.Items["processed"] != null)
            {
                return template;
            }
            // This is set before the order is fetched, so if GetOrder throws, later calls in the
            // same request still skip.
            HttpContext.Current.Items["processed"] = true;
            var loop = $"Ecom:IntegrationCustomerCenter.{callType}";

            SalesEntry salesEntry = ApiHandler.GetOrder(itemID, Helpers.GetUrl());

            // Only an order of the user's own card is shown.
            var cardId = (string)user.CustomFieldValues?.FirstOrDefault(x => x.CustomField.Name == "CardID")?.Value;
            // A null order also lands here, because a null salesEntry gives a null CardId, which
            // never equals a non-empty card id. The template then comes back without any order
            // tags.
            if (string.IsNullOrEmpty(cardId) || salesEntry?.CardId != cardId)
            {
                return template;
            }

            template.SetTag("ClickAndCollectOrder", salesEntry.ClickAndCollectOrder);
            template.SetTag("Store", salesEntry.StoreId);

            template.SetTag("ShipToAddress1", salesEntry.ShipToAddress.Address1);
            template.SetTag("ShipToAddress2", salesEntry.ShipToAddress.Address2);
            template.SetTag("ShipToAddressCellNumber", salesEntry.ShipToAddress.CellPhoneNumber);
            template.SetTag("ShipToAddressCity", salesEntry.ShipToAddress.City);
            template.SetTag("ShipToAddressCountry", salesEntry.ShipToAddress.Country);
            template.SetTag("ShipToAddressHouseNo", salesEntry.ShipToAddress.HouseNo);
            template.SetTag("ShipToAddressPhoneNumber", salesEntry.ShipToAddress.PhoneNumber);
            template.SetTag("ShipToAddressPostCode", salesEntry.ShipToAddress.PostCode);
            template.SetTag("ShipToAddressStateProvinceRegion", salesEntry.ShipToAddress.StateProvinceRegion);

            template.SetTag("ShipToName", salesEntry.ShipToName);
            template.SetTag("DocumentRegTime", salesEntry.DocumentRegTime);

            template.SetTag("OrderNumber", salesEntry.Id);
            template.SetTag("OrderStatus", salesEntry.Status.ToString());

            template.SetTag("ShipToNumber", salesEntry.ShipToPhoneNumber);
            // AwayFromZero rounds a midpoint up in size, so 2.345 becomes 2.35, where the default
            // banker's rounding would give 2.34.
            template.SetTag("TotalAmount", decimal.Round(salesEntry.TotalAmount, 2, MidpointRounding.AwayFromZero));
            template.SetTag("TotalDiscount", decimal.Round(salesEntry.TotalDiscount, 2, MidpointRounding.AwayFromZero));
            template.SetTag("TotalNetAmount", decimal.Round(salesEntry.TotalNetAmount, 2, MidpointRounding.AwayFromZero));

            template.SetTag("PointsRewarded", salesEntry.PointsRewarded);
            template.SetTag("PointsSpent", salesEntry.PointsUsedInOrder);

            // Loop names are the call type prefix plus a suffix. For example, callType "Orders"
            // gives "Ecom:IntegrationCustomerCenter.OrdersOrderLineLoop".
            var loopName = $"{loop}OrderLineLoop";
            var loopTemplate = template.GetLoop(loopName);
            foreach (var salesEntryLine in salesEntry.Lines)
            {
                loopTemplate.SetTag("ItemNumber", salesEntryLine.ItemId);
                loopTemplate.SetTag("ItemVariantNumber", salesEntryLine.VariantId);
                // Quantity is shown as a whole number, so 2.5 is shown as 3.
                loopTemplate.SetTag("Quantity", decimal.Round(salesEntryLine.Quantity, 0, MidpointRounding.AwayFromZero));
                loopTemplate.SetTag("Amount", salesEntryLine.Amount);
                loopTemplate.SetTag("ItemDescription", salesEntryLine.ItemDescription);
                loopTemplate.SetTag("ItemVariantDescription", salesEntryLine.VariantDescription);
                loopTemplate.SetTag("DiscountAmount", salesEntryLine.DiscountAmount);
                loopTemplate.SetTag("DiscountPercent", salesEntryLine.DiscountPercent);
                loopTemplate.SetTag("Price", decimal.Round(salesEntryLine.Price, 2, MidpointRounding.AwayFromZero));
                loopTemplate.SetTag("NetAmount", decimal.Round(salesEntryLine.NetAmount, 2, MidpointRounding.AwayFromZero));
                loopTemplate.SetTag("NetPrice", decimal.Round(salesEntryLine.NetPrice, 2, MidpointRounding.AwayFromZero));
                loopTemplate.SetTag("TaxAmount", decimal.Round(salesEntryLine.TaxAmount, 2, MidpointRounding.AwayFromZero));
                loopTemplate.SetTag("LineType", salesEntryLine.LineType.ToString());
                loopTemplate.CommitLoop();
            }

            loopName = $"{loop}DiscountLineLoop";
            loopTemplate = template.GetLoop(loopName);
            foreach (var discountLine in salesEntry.DiscountLines)
            {
                loopTemplate.SetTag("Description", discountLine.Description);
                loopTemplate.SetTag("DiscountAmount", discountLine.DiscountAmount);
                loopTemplate.SetTag("DiscountPercent", discountLine.DiscountPercent);
                loopTemplate.SetTag("OfferNumber", discountLine.OfferNumber);
                loopTemplate.SetTag("PeriodicDiscGroup", discountLine.PeriodicDiscGroup);
                loopTemplate.SetTag("PeriodicDiscType", discountLine.PeriodicDiscType.ToString());
                loopTemplate.CommitLoop();
            }

            loopName = $"{loop}PaymentLineLoop";
            loopTemplate = template.GetLoop(loopName);
            foreach (var payment in salesEntry.Payments)
            {
                loopTemplate.SetTag("CardNumber", payment.CardNo);
                loopTemplate.SetTag("CurrencyCode", payment.CurrencyCode);
                loopTemplate.SetTag("CurrencyFactor", payment.CurrencyFactor);
                loopTemplate.SetTag("FinalizedAmount", payment.Amount);
                loopTemplate.SetTag("TenderType", payment.TenderType);
                loopTemplate.CommitLoop();
            }

            SetUrlTags(template);

            return template;
        }
        
        /// <summary>
        /// Retrieves a list of items from a remote system.
        /// </summary>
        /// <param name="template">The main template object.</param>
        /// <param name="callType">The type of call being made.</param>
        /// <param name="user">The user making the request.</param>
        /// <param name="pageSize">The number of items to retrieve per page.</param>
        /// <param name="pageIndex">The index of the page being requested.</param>
        /// <param name="totalItemsCount">The total number of items available.</param>
        /// <returns>The populated template object.</returns>
        public static Template RetrieveItemsListFromRemoteSystem(Template template, string callType, User user, int pageSize, int pageIndex, out int totalItemsCount)
        {
            if (HttpContext.Current.Items["processed"] != null)
            {
                // This repeats the count stored by the first call in this request, so a second
                // render still reports the total.
                totalItemsCount = (int)HttpContext.Current.Items["ItemCount"];
                return template;
            }

            HttpContext.Current.Items["processed"] = true;
            totalItemsCount = 0;
            string loop = $"Ecom:IntegrationCustomerCenter.{callType}";
            // A user without a CardID field passes a null card id on to GetOrderHistory.
            var cardIDValue = user.CustomFieldValues?.FirstOrDefault(x => x.CustomField.Name == "CardID")?.Value;
            string cardId = (string)cardIDValue;
            SalesEntry[] salesEntries = ApiHandler.GetOrderHistory(cardId, Helpers.GetUrl());

            totalItemsCount = salesEntries.Length;
            HttpContext.Current.Items["ItemCount"] = totalItemsCount;
            // Entries are rendered in the reverse of the order GetOrderHistory returns them.
            Array.Reverse(salesEntries);
            loop = $"{loop}Loop";
            var loopTemplate = template.GetLoop(loop);
            var counter = 0;

            // When all entries fit on one page, paging is off and every entry is committed,
            // whatever page was asked for.
            var isPagination = totalItemsCount > pageSize;
            // Callers pass a 1-based page, and 0 or less means the first page. For example,
            // pageSize 10 and page 3 give index 2, start 20 and stop 30, so entries 20 to 29 are
            // committed.
            pageIndex = (pageIndex > 0) ? pageIndex - 1 : 0; // iteration start from 0
            var startCheckIndex = pageSize * pageIndex;
            var stopCheckIndex = startCheckIndex + pageSize;

            foreach (var salesEntry in salesEntries)
            {
                if (counter < startCheckIndex && isPagination)
                {
                    counter++;
                    continue;
                }
                loopTemplate.SetTag("OrderNumber", salesEntry.Id);
                loopTemplate.SetTag("OrderTotal", salesEntry.TotalAmount);
                // The colon is quoted so it stays literal whatever the current culture's time
                // separator is. Month names still follow the current culture.
                loopTemplate.SetTag("OrderCreationTime", salesEntry.DocumentRegTime.ToString("dd MMM yyyy HH':'mm"));
                loopTemplate.SetTag("OrderStoreId", salesEntry.StoreId);
                loopTemplate.SetTag("OrderPointsRewarded", salesEntry.PointsRewarded);
                loopTemplate.SetTag("OrderPointsUsedInOrder", salesEntry.PointsUsedInOrder);
                loopTemplate.SetTag("OrderTotalDiscount", salesEntry.TotalDiscount);

                // This check comes after the tags are set but before CommitLoop. The entry at
                // stopCheckIndex is therefore tagged but never committed.
                if (isPagination && counter >= stopCheckIndex)
                {
                    break;
                }

                loopTemplate.CommitLoop();
                counter++;
            }

            SetUrlTags(template);

            return template;
        }

        /// <summary>
        /// Retrieves the request for item details based on the specified call type, user ID, and item ID.
        /// </summary>
        /// <param name="callType">The type of call.</param>
        /// <param name="userID">The user ID.</param>
        /// <param name="itemID">The item ID.</param>
        /// <returns>The request for item details.</returns>
        private static string GetItemDetailsRequest(string callType, string userID, string itemID)
        {
            return GetRequest(callType, false, userID, itemID, 0, 0);
        }
        /// <summary>
        /// Generates a request based on the specified call type, user information, and pagination settings.
        /// </summary>
        /// <param name="callType">The type of call.</param>
        /// <param name="isList">Indicates whether the request is for a list or not.</param>
        /// <param name="userID">The user ID.</param>
        /// <param name="itemID">The item ID.</param>
        /// <param name="pageSize">The number of items per page.</param>
        /// <param name="pageIndex">The index of the current page.</param>
        /// <returns>The generated request string.</returns>
        private static string GetRequest(string callType, bool isList, string userID, string itemID, int pageSize, int pageIndex)
        {
            throw new Exception("GetRequest not implemented for SeldaBex");
        }

        /// <summary>
        /// Processes the item details response from a remote system.
        /// </summary>
        /// <param name="response">The XML response from the remote system.</param>
        /// <param name="template">The template object to populate with the item details.</param>
        /// <param name="callType">The type of call made to the remote system.</param>
        private static void ProcessItemDetailsResponse(System.Xml.XmlDocument response, Template template, string callType)
        {
            throw new Exception("ProcessItemDetailsResponse not implemented for SeldaBex");
        }

        /// <summary>
        /// Sets the URL tags for the specified template.
        /// </summary>
        /// <param name="template">The template object.</param>
        private static void SetUrlTags(Template template)
        {
            User user = User.GetCurrentExtranetUser();
            // Each URL tag falls back to an empty string when there is no logged-in user, no cart,
            // or no page area.
            var userID = user != null ? user.ID.ToString() : string.Empty;
            var orderID = Dynamicweb.Ecommerce.Common.Context.Cart != null ? Dynamicweb.Ecommerce.Common.Context.Cart.Id : string.Empty;
            var shopID = string.Empty;
            if (PageView.Current() != null && PageView.Current().Area != null)
            {
                shopID = PageView.Current().Area.EcomShopId;
            }

            template.SetTag("UrlUserID", userID);
            template.SetTag("UrlOrderID", orderID);
            template.SetTag("UrlShopID", shopID);
        }
        
        /// <summary>
        /// Handles the reorder functionality.
        /// </summary>
        /// <param name="itemID">The ID of the item to be reordered.</param>
        /// <exception cref="Exception">Throws an exception indicating that the HandleReorder method is not implemented for SeldaBex.</exception>
        private static void HandleReorder(string itemID)
        {
            throw new Exception("HandleReorder not implemented for SeldaBex");
        }
    }
}
