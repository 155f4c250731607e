/*
 * Keeps a platform order and the remote order service in step. CalculateBasket and ExportLSOrder
 * each ask ApiHandler to price the basket, then UpdateDwOrder writes the returned totals, point
 * fields and lines back onto the local order. ProcessOrderLines matches returned lines to local
 * lines by product number and adds a discount line under each product whose returned line carries
 * a discount. It also deletes saved lines the service did not return, other than point-product and
 * discount lines. Export also fills contact, store and payment data on the priced order before
 * sending it, and copies the export's id and total back. Service amounts are divided by the
 * order's currency rate to get local amounts.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Dynamicweb.Core;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.Orders.Gateways;
using SeldaBex.Logging;
using EcomProducts = Dynamicweb.Ecommerce.Products;
using EcomServices = Dynamicweb.Ecommerce.Services;

namespace SeldaBex
{
    class OrderHandler
    {
        /// <summary>
        /// Prices the basket through the service. On success it clears the discount cache for this
        /// order, rewrites the local order, and then caches the new service order under the order's
        /// AutoId. On failure the result is null, error holds the lookup's message, and the local
        /// order is not touched.
        /// </summary>
        internal static EcommerceService.Order CalculateBasket(Order order, Dynamicweb.Security.UserManagement.User user, out string error, string shop, string serviceUrl)
        {
            Logger.Instance.Log(ErrorLevel.DebugInfo, "Calculating basket: " + order.Id);
            error = null;
            var melriVikOrder = ApiHandler.OrderFromBasket(order, user, out error, shop, serviceUrl);
            if (melriVikOrder != null)
            {
                MelriVikDiscountExtender.ClearCache(order);
                UpdateDwOrder(order, melriVikOrder, shop, serviceUrl);
                MelriVikDiscountExtender.AddLsOrderToCache(order.AutoId, melriVikOrder);
            }
            return melriVikOrder;
        }

        /// <summary>
        /// Overload that takes the shop and service URL from Helpers.
        /// </summary>
        public static void UpdateDwOrder(Order dwOrder, EcommerceService.Order melriVikOrder)
        {
            UpdateDwOrder(dwOrder, melriVikOrder, Helpers.CurrentShop, Helpers.GetUrl());
        }

        /// <summary>
        /// Copies a priced service order onto the local order. Price overriding is switched on and
        /// the platform's discount calculation off before any price is written. The three point
        /// fields are written only if they exist on the order and are matched by Name, while
        /// SpendPoints below is matched by SystemName.
        /// </summary>
        public static void UpdateDwOrder(Order dwOrder, EcommerceService.Order melriVikOrder, string shop, string serviceUrl)
        {
            dwOrder.AllowOverridePrices = true;
            dwOrder.DisableDiscountCalculation = true;

            var pointsToSpendField = dwOrder.OrderFieldValues.FirstOrDefault(f => f.OrderField.Name == "PointsToSpend");
            if (pointsToSpendField != null)
            {
                pointsToSpendField.Value = melriVikOrder.PointsUsedInOrder;
            }

            var pointsCashField = dwOrder.OrderFieldValues.FirstOrDefault(f => f.OrderField.Name == "PaymentRemainingWhenSpendingPoints");
            if (pointsCashField != null)
            {
                pointsCashField.Value = melriVikOrder.PointCashAmountNeeded;
            }

            var pointRewardedField = dwOrder.OrderFieldValues.FirstOrDefault(f => f.OrderField.Name == "PointsRewarded");
            if (pointRewardedField != null)
            {
                pointRewardedField.Value = melriVikOrder.PointsRewarded;
            }

            // Lines are rewritten before the order totals, so the totals set below come from the
            // service order's totals and not from the line sums.
            ProcessOrderLines(dwOrder, melriVikOrder);

            // Without a Price object all totals are skipped, but the shop id is still updated.
            if (dwOrder.Price != null)
            {
                dwOrder.Price.Currency = dwOrder.Currency;

                // Only a SpendPoints field with a non-null value counts; its converted boolean
                // picks one of the three pricing cases below.
                var spendPointsField = dwOrder.OrderFieldValues.FirstOrDefault(f => f.OrderField?.SystemName == "SpendPoints" && f.Value != null);
                if (spendPointsField != null && Converter.ToBoolean(spendPointsField.Value))
                {
                    // When points cover only part of the total, the order price becomes the
                    // remaining cash part. If the cash needed equals the full total, nothing is
                    // written and the previous totals stay.
                    if (melriVikOrder.PointCashAmountNeeded > 0) {
                        if(melriVikOrder.PointCashAmountNeeded != melriVikOrder.TotalAmount) {
                            dwOrder.Price.PriceWithVAT = (double)melriVikOrder.PointCashAmountNeeded / dwOrder.CurrencyRate;
                            dwOrder.PriceBeforeFees.PriceWithVAT = dwOrder.Price.PriceWithVAT;
                            // The VAT share comes from the service totals and is applied to the
                            // cash part. For example, total 125 and net 100 give a ratio of 0.25,
                            // and a cash part of 50 at rate 1 splits into 40 net and 10 VAT, with
                            // VATPercent 25.
                            var vatRatio = (double)(melriVikOrder.TotalAmount - melriVikOrder.TotalNetAmount) / (double)melriVikOrder.TotalNetAmount;
                            dwOrder.Price.PriceWithoutVAT = dwOrder.Price.PriceWithVAT / (1 + vatRatio);
                            dwOrder.Price.VAT = dwOrder.Price.PriceWithVAT - dwOrder.Price.PriceWithoutVAT;
                            dwOrder.PriceBeforeFees.PriceWithoutVAT = dwOrder.Price.PriceWithoutVAT;
                            dwOrder.Price.VATPercent = 100 * vatRatio;
                            dwOrder.PriceBeforeFees.VATPercent = dwOrder.Price.VATPercent;
                        }
                    }
                    else{
                        // No cash is needed, so points pay for the whole order and the totals are
                        // zeroed; the VATPercent fields are left as they were.
                        dwOrder.Price.PriceWithVAT = 0;
                        dwOrder.Price.PriceWithoutVAT = 0;
                        dwOrder.Price.VAT = 0;
                        dwOrder.Vat = 0;
                        dwOrder.PriceBeforeFees.PriceWithVAT = 0;
                        dwOrder.PriceBeforeFees.PriceWithoutVAT = 0;
                    }
                }
                else
                {
                    // Without points the service totals are used directly, converted by currency
                    // rate. For example, 250 with VAT and 200 net at rate 2 give 125 and 100, VAT
                    // 25 and VATPercent 25.
                    dwOrder.Price.PriceWithVAT = (double)melriVikOrder.TotalAmount / dwOrder.CurrencyRate;
                    dwOrder.Price.PriceWithoutVAT = (double)melriVikOrder.TotalNetAmount / dwOrder.CurrencyRate;
                    dwOrder.Price.VAT = dwOrder.Price.PriceWithVAT - dwOrder.Price.PriceWithoutVAT;
                    dwOrder.Vat = dwOrder.Price.VAT;

                    dwOrder.PriceBeforeFees.PriceWithVAT = dwOrder.Price.PriceWithVAT;
                    dwOrder.PriceBeforeFees.PriceWithoutVAT = dwOrder.Price.PriceWithoutVAT;

                    dwOrder.Price.VATPercent = 100 * (dwOrder.Price.VAT / dwOrder.Price.PriceWithoutVAT);
                    dwOrder.PriceBeforeFees.VATPercent = dwOrder.Price.VATPercent;
                }
            }

            // Runs last in every pricing case and changes ShopId only when a destination shop is
            // configured.
            UpdateShopId(dwOrder);
        }

        /// <summary>
        /// Rebuilds the order's lines from the service order. Existing discount lines are removed
        /// first. A snapshot of the remaining lines is searched and shrunk by
        /// ProcessProductOrderLine, so each local line matches at most one service line. Ids of
        /// matched lines go into addedLineIds, which decides which lines survive the cleanup loop.
        /// </summary>
        private static void ProcessOrderLines(Order dwOrder, EcommerceService.Order melriVikOrder)
        {
            var addedLineIds = new System.Collections.Generic.List<string>();
            dwOrder.OrderLines.RemoveDiscounts();
            var orderLines = dwOrder.OrderLines.ToList();

            foreach (var melriVikOrderLine in melriVikOrder.OrderLines)
            {
                OrderLine productOrderLine = ProcessProductOrderLine(dwOrder, addedLineIds, orderLines, melriVikOrderLine);

                // A discount line is added only for a non-zero discount whose product line was
                // found or created. A service line for an unknown product gets neither.
                if (melriVikOrderLine.DiscountAmount != 0 && productOrderLine != null)
                {
                    OrderLine discountOrderLine = ProcessDiscountOrderLine(melriVikOrder, melriVikOrderLine, dwOrder, productOrderLine);
                    if(discountOrderLine != null)
                    {
                        dwOrder.OrderLines.Add(discountOrderLine);
                    }
                }
            }

            // Remove old lines, that weren't modified during operation
            for (int i = dwOrder.OrderLines.Count - 1; i >= 0; i--)
            {
                // Walking from the end lets Remove run inside the loop without skipping the next
                // line.
                var orderLine = dwOrder.OrderLines[i];
                // Lines with a blank Id are never removed here, nor are lines matched in this
                // pass.
                if (string.IsNullOrWhiteSpace(orderLine.Id) || addedLineIds.Contains(orderLine.Id))
                {
                    continue;
                }
                // Point-product and discount lines are also kept. Every other unmatched line is
                // removed from the order and deleted from storage by its Id.
                if (orderLine.OrderLineType != OrderLineType.PointProduct && orderLine.OrderLineType != OrderLineType.Discount) 
                { 
                    dwOrder.OrderLines.Remove(orderLine);
                    EcomServices.OrderLines.Delete(orderLine.Id);
                }
            }
        }

        /// <summary>
        /// Prices the basket again, fills the service order with customer, store, order type and
        /// payments, and sends it. Returns false with error set when pricing or export yields
        /// nothing. On success it stores the returned integration id and total on the local order,
        /// then reapplies the service order through UpdateDwOrder.
        /// </summary>
        public static bool ExportLSOrder(Order ecomOrder, out string error, string shop, string serviceUrl)
        {
            bool returnStatus = true;
            error = "";
            bool spendPoints = false;

            var user = Dynamicweb.Security.UserManagement.User.GetUserByID(ecomOrder.CustomerAccessUserId);
            // A basket the service does not price leaves lsOrder null: the export stops there
            // with error as the lookup set it.
            var lsOrder = ApiHandler.OrderFromBasket(ecomOrder, user, out error, shop, serviceUrl);
            if (lsOrder == null)
                return false;

            // Without a user, ContactId stays as the service returned it.
            if (user != null)
                lsOrder.ContactId = user.ExternalID;
            lsOrder.StoreId = shop;
            lsOrder.ShippingStatus = EcommerceService.ShippingStatus.NotYetShipped;

            EcommerceService.Address contactAddress = GetBillingAddress(ecomOrder);
            EcommerceService.Address shipToAddress = GetShippingAddress(ecomOrder);
            
            lsOrder.ContactAddress = contactAddress;
            lsOrder.ShipToAddress = shipToAddress;
            // Anonymous checkouts fall back to Helpers.AnonymousCustomerName, and the ship-to name
            // copies the contact name.
            lsOrder.ContactName = !string.IsNullOrWhiteSpace(ecomOrder.CustomerName) ? ecomOrder.CustomerName : Helpers.AnonymousCustomerName;
            lsOrder.ShipToName = lsOrder.ContactName;

            // Fields are read in order, so when both ClickAndCollectStore and ShipFromLocalStore
            // are set, the later one decides order type, store and addresses. Click and collect
            // drops addresses and names; ship-from-store restores the addresses built above but
            // not the names.
            foreach (OrderFieldValue orderField in ecomOrder.OrderFieldValues)
            {
                if (orderField.OrderField.SystemName == "SpendPoints" && orderField.Value != null)
                {
                    spendPoints = (bool)orderField.Value;
                }
                if (orderField.OrderField.Name == "ClickAndCollectStore" && ! string.IsNullOrEmpty((string)orderField.Value))
                {
                    lsOrder.CollectLocation = (string)orderField.Value;
                    lsOrder.OrderType = EcommerceService.OrderType.ClickAndCollect;
                    // Regex.Unescape turns escape sequences in the stored value into characters
                    // for the store id, while CollectLocation keeps the raw text.
                    lsOrder.StoreId = Regex.Unescape((string)orderField.Value);
                    lsOrder.ContactAddress = null;
                    lsOrder.ShipToAddress = null;
                    lsOrder.ShippingStatus = EcommerceService.ShippingStatus.ShippigNotRequired;
                    lsOrder.ShipToName = null;
                    lsOrder.ContactName = null;
                }
                if (orderField.OrderField.Name == "ShipFromLocalStore" && !string.IsNullOrEmpty((string)orderField.Value))
                {
                    lsOrder.CollectLocation = null;
                    lsOrder.StoreId = Regex.Unescape((string)orderField.Value);
                    lsOrder.OrderType = EcommerceService.OrderType.Sale;
                    lsOrder.ShippingStatus = EcommerceService.ShippingStatus.NotYetShipped;
                    lsOrder.ContactAddress = contactAddress;
                    lsOrder.ShipToAddress = shipToAddress;
                }
            }

            // Payments depend on spendPoints, so this call must follow the field loop.
            FillPaymentInfo(spendPoints, lsOrder, ecomOrder, serviceUrl, shop);            

            foreach (var olRs in lsOrder.OrderLines)
            {
                // Marks every line to invoice its full quantity.
                olRs.QuantityToInvoice = olRs.Quantity;
            }

            // A null response ends the export with false and the error from ExportOrder, leaving
            // the local order unchanged.
            var exportResponse = ApiHandler.ExportOrder(lsOrder, out error, serviceUrl);
            if (exportResponse == null)
                return false;

            ecomOrder.AllowOverridePrices = true;

            ecomOrder.IntegrationOrderId = exportResponse.Id;
            ecomOrder.Price.PriceWithVAT = (double)exportResponse.TotalAmount;
            ecomOrder.PriceBeforeFees.PriceWithVAT = ecomOrder.Price.PriceWithVAT;

            // With points, the point figures from the export response replace those from the
            // earlier pricing before UpdateDwOrder copies them to the order fields.
            if (spendPoints)
            {
                lsOrder.PointsUsedInOrder = exportResponse.PointsUsedInOrder;
                lsOrder.PointsRewarded = exportResponse.PointsRewarded;
            }

            UpdateDwOrder(ecomOrder, lsOrder, shop, serviceUrl);

            return returnStatus;
        }

        /// <summary>
        /// Builds lsOrder.OrderPayments. With points it adds a loyalty payment first, using the
        /// service's point rate and card id, and a second cash payment in the order currency when
        /// cash is still needed. Without points it adds a single cash payment for the full total,
        /// unless the payment method uses the default add-in type, in which case OrderPayments
        /// stays as the service returned it.
        /// </summary>
        private static void FillPaymentInfo(bool spendPoints, EcommerceService.Order lsOrder, Order ecomOrder, string serviceUrl, string shop)
        {
            bool useCaptureFromMelriVik = Helpers.UseCaptureFromMelriVik;
            EcommerceService.OrderPayment captureOrderPayment = null;

            string currencyCode = ecomOrder.CurrencyCode;
            if (spendPoints)
            {
                if (lsOrder.PointCashAmountNeeded > 0)
                {
                    lsOrder.OrderPayments = new EcommerceService.OrderPayment[2];
                }
                else
                {
                    lsOrder.OrderPayments = new EcommerceService.OrderPayment[1];
                }

                lsOrder.OrderPayments[0]= GetOrderPayment("LOY", ApiHandler.GetPointRate(serviceUrl), lsOrder.PointAmount, ecomOrder.Date, lsOrder.CardId);
                if (lsOrder.PointCashAmountNeeded > 0)
                {
                    captureOrderPayment = GetOrderPayment(currencyCode, (decimal)ecomOrder.CurrencyRate, lsOrder.PointCashAmountNeeded, ecomOrder.Date);
                    lsOrder.OrderPayments[1] = captureOrderPayment;
                }
            }
            else
            {
                bool isDefaultAddInPayment = false;
                if (!string.IsNullOrEmpty(ecomOrder.PaymentMethodId))
                {
                    PaymentService ps = new PaymentService();
                    Payment payment = ps.GetPayment(ecomOrder.PaymentMethodId, ecomOrder.LanguageId);
                    if (payment != null && payment.PaymentAddInType == PaymentAddInTypes.Default)
                    {
                        isDefaultAddInPayment = true;
                    }
                }

                if (!isDefaultAddInPayment)
                {
                    lsOrder.OrderPayments = new EcommerceService.OrderPayment[1];
                    captureOrderPayment = GetOrderPayment(currencyCode, (decimal)ecomOrder.CurrencyRate, lsOrder.TotalAmount, ecomOrder.Date);
                    lsOrder.OrderPayments[0] = captureOrderPayment;
                }
            }

            // Remote capture data is added only when the setting is on and a cash payment exists,
            // so a points-only order never gets it.
            if (useCaptureFromMelriVik && captureOrderPayment != null)
            {
                TrySetDataForRemoteCapture(captureOrderPayment, lsOrder, ecomOrder);
            }
        }

        /// <summary>
        /// Creates a tender type "0" payment whose amount is divided by currencyFactor; for
        /// example, 100 at factor 2 gives 50. The card number is set only when non-empty, and the
        /// order date becomes the pre-approval date.
        /// </summary>
        private static EcommerceService.OrderPayment GetOrderPayment(string currencyCode, decimal currencyFactor, decimal amount, DateTime orderDate, string cardNumber = null)
        {
            var orderPayment = new EcommerceService.OrderPayment();
            orderPayment.CurrencyCode = currencyCode;
            orderPayment.TenderType = "0";
            if (!string.IsNullOrEmpty(cardNumber))
            {
                orderPayment.CardNumber = cardNumber;
            }
            orderPayment.CurrencyFactor = currencyFactor;
            orderPayment.Amount = amount / currencyFactor;
            orderPayment.PreApprovedValidDate = orderDate;

            return orderPayment;
        }

        /// <summary>
        /// Turns the cash payment into a tender type "1" pre-authorisation when the order's payment
        /// method has a capture object, copying card and transaction values from the local order.
        /// The pre-approval date moves forward by the configured number of days only when that
        /// number is positive.
        /// </summary>
        private static void TrySetDataForRemoteCapture(EcommerceService.OrderPayment orderPayment, EcommerceService.Order lsOrder, Order ecomOrder)
        {
            var payment = EcomServices.Payments.GetPayment(ecomOrder.PaymentMethodId, ecomOrder.LanguageId);

            if (payment != null && payment.CaptureObject != null)
            {
                IRemoteCapture remoteCapture = payment.CaptureObject;

                if (remoteCapture != null)
                {
                    orderPayment.TenderType = "1";
                    orderPayment.PaymentType = EcommerceService.PaymentType.PreAuthorization;
                    orderPayment.CardType = ecomOrder.TransactionCardType;
                    orderPayment.CardNumber = ecomOrder.TransactionCardNumber;
                    orderPayment.AuthorizationCode = ecomOrder.TransactionCardNumber;
                    orderPayment.TokenNumber = ecomOrder.TransactionNumber;

                    var preArrovedValidDaysNumber = Helpers.PreArrovedValidDaysNumber;
                    if (preArrovedValidDaysNumber > 0)
                    {
                        orderPayment.PreApprovedValidDate = orderPayment.PreApprovedValidDate.AddDays(preArrovedValidDaysNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Finds or creates the local line for one service line and writes its prices and quantity.
        /// Returns null when no product matches. Any exception is logged with the product number
        /// and rethrown, which stops the whole line update.
        /// </summary>
        private static OrderLine ProcessProductOrderLine(Order order, System.Collections.Generic.List<string> orderLineIds, System.Collections.Generic.List<OrderLine> orderLines, EcommerceService.OrderLine melriVikOrderLine)
        {
            OrderLine result = null;
            // The local product number is ItemId, with ",VariantId" added when a variant exists,
            // e.g. "100,2".
            string productNumber = melriVikOrderLine.ItemId + (!string.IsNullOrEmpty(melriVikOrderLine.VariantId) ? "," + melriVikOrderLine.VariantId : "");

            try
            {
                if (!string.IsNullOrWhiteSpace(productNumber))
                {
                    result = orderLines.FirstOrDefault(ol => ol.ProductNumber == productNumber);
                    if (result != null)
                    {
                        // Removing the match means a second service line with the same product
                        // number gets a newly created line instead of reusing this one.
                        orderLines.Remove(result);
                    }
                    else
                    {
                        result = CreateOrderLine(order, productNumber);
                    }
                    if (result != null)
                    {
                        // Only lines that already have an Id are recorded; the cleanup loop skips
                        // blank Ids anyway.
                        if (!string.IsNullOrWhiteSpace(result.Id))
                        {
                            orderLineIds.Add(result.Id);
                        }
                        result.AllowOverridePrices = true;
                        result.Price.Currency = order.Currency;
                        result.UnitPrice.Currency = order.Currency;
                        // Line totals are unit price times quantity, converted by currency rate.
                        // For example, price 10, quantity 3 and rate 2 give a line price of 15 and
                        // a unit price of 5.
                        result.Price.PriceWithVAT = (double)(melriVikOrderLine.Price * melriVikOrderLine.Quantity) / order.CurrencyRate;
                        result.Price.PriceWithoutVAT = (double)(melriVikOrderLine.NetPrice * melriVikOrderLine.Quantity) / order.CurrencyRate;
                        result.UnitPrice.PriceWithVAT = (double)(melriVikOrderLine.Price) / order.CurrencyRate;
                        result.UnitPrice.PriceWithoutVAT = (double)(melriVikOrderLine.NetPrice) / order.CurrencyRate;
                        result.Quantity = (double)melriVikOrderLine.Quantity;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Log(ErrorLevel.Error, "Error processing order line. Error: '" + ex.Message + "' productNumber = " + productNumber + ".");
                throw;
            }

            return result;
        }

        /// <summary>
        /// Builds a discount line for one service line but does not add it; the caller does. The
        /// name comes from the service discount line with the same LineNumber, or "Discount" when
        /// there is none. The line is tied to its product line only when that line has a ProductId.
        /// </summary>
        private static OrderLine ProcessDiscountOrderLine(EcommerceService.Order melriVikOrder, EcommerceService.OrderLine melriVikOrderLine, Order order, OrderLine productOrderLine)
        {
            var melriVikOrderDiscountLine = melriVikOrder.OrderDiscountLines.FirstOrDefault(x => x.LineNumber == melriVikOrderLine.LineNumber);
            OrderLine result = new OrderLine(order);
            result.ProductName = melriVikOrderDiscountLine == null ? "Discount" : melriVikOrderDiscountLine.Description;
            result.OrderLineType = OrderLineType.Discount;
            EcomServices.OrderLines.SetUnitPrice(result, 0, false);
            if (! string.IsNullOrEmpty(productOrderLine.ProductId))
            {
                result.ParentLineId = productOrderLine.Id;
                result.ProductId = productOrderLine.ProductId;
                result.ProductVariantId = productOrderLine.ProductVariantId;
            }
            result.Quantity = (double)melriVikOrderLine.Quantity;
            // The discount is spread per unit and negated, with the same value used with and
            // without VAT. For example, a discount of 6 on quantity 3 at rate 1 gives -2 per unit.
            result.UnitPrice.PriceWithVAT = -(double)(melriVikOrderLine.DiscountAmount / melriVikOrderLine.Quantity) / order.CurrencyRate;
            result.UnitPrice.PriceWithoutVAT = -(double)(melriVikOrderLine.DiscountAmount / melriVikOrderLine.Quantity) / order.CurrencyRate;
            return result;
        }

        /// <summary>
        /// Returns null when no product is found or the found product's number differs from the one
        /// asked for. Otherwise a new product line is filled from the product with the order's
        /// currency and VAT country, and added to the order at once.
        /// </summary>
        private static OrderLine CreateOrderLine(Order order, string productNumber)
        {
            EcomProducts.Product Product = EcomServices.Products.GetProductByNumber(productNumber, false);
            if (Product == null)
            {
                return null;
            }
            if (Product.Number != productNumber)
            {
                return null;
            }
            OrderLine result = new OrderLine(order);
            EcomServices.OrderLines.SetProductInformation(result, Product, order.Currency.Code, order.VatCountry.Code2);
            result.OrderLineType = OrderLineType.Product;
            order.OrderLines.Add(result);
            return result;
        }

        /// <summary>
        /// Maps the customer fields into a service address whose Id is built from the order id; the
        /// customer phone fills both phone fields.
        /// </summary>
        private static EcommerceService.Address GetBillingAddress(Order order)
        {
            EcommerceService.Address result = null;
            result = new EcommerceService.Address()
            {
                Id = "OrderAddress_" + order.Id,
                Address1 = order.CustomerAddress,
                City = order.CustomerCity,
                Country = order.CustomerCountryCode,
                PhoneNumber = order.CustomerPhone,
                CellPhoneNumber = order.CustomerPhone,
                Address2 = order.CustomerAddress2,
                PostCode = order.CustomerZip,
                HouseNo = order.CustomerHouseNumber
            };
            return result;
        }

        /// <summary>
        /// Same mapping as the billing address, but from the delivery fields and with a different
        /// Id prefix.
        /// </summary>
        private static EcommerceService.Address GetShippingAddress(Order order)
        {
            var result = new EcommerceService.Address()
            {
                Id = "OrderShippingAddress_" + order.Id,
                Address1 = order.DeliveryAddress,
                City = order.DeliveryCity,
                Country = order.DeliveryCountryCode,
                PhoneNumber = order.DeliveryPhone,
                CellPhoneNumber = order.DeliveryPhone,
                Address2 = order.DeliveryAddress2,
                PostCode = order.DeliveryZip,
                HouseNo = order.DeliveryHouseNumber
            };
            return result;
        }

        /// <summary>
        /// Leaves ShopId unchanged when no destination shop is configured.
        /// </summary>
        private static void UpdateShopId(Order order)
        {
            var destinationShop = Helpers.GetDestinationShop();
            bool useShop = !string.IsNullOrEmpty(destinationShop);
            if (useShop)
            {
                order.ShopId = destinationShop;
            }
        }
    }
}
