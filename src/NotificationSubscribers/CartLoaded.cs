/*
 * Handles the cart-loaded event at most once per request, guarded by the request item
 * "SeldaBex.Cart.Loaded". Two request parameters are applied to the cart: CurrencyCode switches
 * the order currency and clears cached prices, and SpendPointsChangedTo sets the SpendPoints order
 * field. If either of them changed, the cart is recalculated through the base class's
 * CalculateOrder. Only a currency change is followed by saving the order.
 */
using Dynamicweb.Core;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Extensibility.Notifications;
using System;
using System.Linq;

namespace SeldaBex.NotificationSubscribers
{
    [Subscribe("DWN_ECOM_CART_LOADED")]
    public class CartLoaded : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            // The flag is set after the body even when the args carry no cart, so any further load
            // notification in the same request is skipped.
            if (!Converter.ToBoolean(Dynamicweb.Context.Current.Items.Contains("SeldaBex.Cart.Loaded")))
            {
                var notificationArgs = args as LoadedArgs;
                if (notificationArgs?.Cart != null)
                {
                    bool isCurrencyChanged = IsCurrencyChanged(notificationArgs.Cart);
                    // Both checks run as separate statements before the if, so both can change the
                    // order; neither is skipped when the other returns true.
                    bool isSpendPointsCheckboxChanged = IsSpendPointsCheckboxChanged(notificationArgs.Cart);

                    if (isCurrencyChanged || isSpendPointsCheckboxChanged)
                    {
                        CalculateOrder(notificationArgs.Cart);
                    }

                    if (isCurrencyChanged)
                    {
                        Dynamicweb.Ecommerce.Services.Orders.Save(notificationArgs.Cart);
                    }
                }

                Dynamicweb.Context.Current.Items["SeldaBex.Cart.Loaded"] = true;
            }
        }

        private bool IsSpendPointsCheckboxChanged(Order order)
        {
            var changedTo = Dynamicweb.Context.Current.Request["SpendPointsChangedTo"];

            if (!string.IsNullOrEmpty(changedTo))
            {
                // If the order has no SpendPoints field, the parameter is ignored and no change is
                // reported.
                var orderField = order.OrderFieldValues.FirstOrDefault(f => f.OrderField?.SystemName == "SpendPoints");
                if (orderField != null)
                {
                    var to = Converter.ToBoolean(changedTo);

                    // A null value counts as a change. Example: a stored "False" with the
                    // parameter "true" is a change, while a stored "True" with "true" is not.
                    if (orderField.Value == null || Converter.ToBoolean(orderField.Value) != to)
                    {
                        orderField.Value = to;
                        return true;
                    }
                }
            }

            return false;
        }

        private bool IsCurrencyChanged(Order order)
        {
            // The codes are compared case-insensitively, so "eur" against an order in "EUR" is no
            // change. A code that GetCurrency cannot resolve also leaves the order unchanged.
            if (!string.IsNullOrEmpty(Dynamicweb.Context.Current.Request["CurrencyCode"]) && !string.Equals(order.CurrencyCode, Dynamicweb.Context.Current.Request["CurrencyCode"], StringComparison.OrdinalIgnoreCase))
            {
                var currency = Dynamicweb.Ecommerce.Services.Currencies.GetCurrency(Dynamicweb.Context.Current.Request["CurrencyCode"]);
                if (currency != null)
                {
                    // Uses the code as stored on the currency rather than the request's spelling.
                    // Clearing cached prices makes the following recalculation price the lines
                    // again.
                    order.CurrencyCode = currency.Code;
                    Dynamicweb.Ecommerce.Services.Orders.ClearCachedPrices(order);

                    return true;
                }
            }

            return false;
        }
    }
}
