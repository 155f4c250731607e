/*
 * Runs after the platform finishes cart discount calculations. It first clears the request flag
 * that BeforeDiscountCalculation set. If an order cached under the cart's AutoId is found through
 * MelriVikDiscountExtender, OrderHandler.UpdateDwOrder copies it onto the cart. For an incomplete
 * cart whose Id starts with "ORDER", the context cart is then replaced with this order when both
 * share the same AutoId.
 */
using Dynamicweb.Ecommerce.Common;
using Dynamicweb.Extensibility.Notifications;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Discounts;
using System;

namespace SeldaBex.NotificationSubscribers
{
    [Subscribe("Ecom7CartAfterDiscountCalculations")]
    public class AfterDiscountCalculation : NotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            // Removing the item here means the flag set in BeforeDiscountCalculation exists only
            // while discounts are being calculated.
            Dynamicweb.Context.Current.Items.Remove("UseDiscountsFromMelriVik");

            var notificationArgs = args as AfterDiscountCalculationsArgs;
            if (notificationArgs?.Cart != null)
            {
                ProcessOrder(notificationArgs.Cart);
            }
        }

        private void ProcessOrder(Dynamicweb.Ecommerce.Orders.Order order)
        {
            var lsOrder = MelriVikDiscountExtender.GetLsOrderFromCache(order.AutoId);
            if (lsOrder != null)
            {
                OrderHandler.UpdateDwOrder(order, lsOrder);

                // The prefix check ignores case, so an Id such as "order123" also passes.
                if (!string.IsNullOrEmpty(order.Id)
                    && order.Id.StartsWith("ORDER", StringComparison.InvariantCultureIgnoreCase)
                    && order.IsCart
                    && !order.Complete)
                {
                    var context_cart = Context.Cart;
                    if (context_cart != null && context_cart.AutoId == order.AutoId)
                    {
                        Context.SetCart(order);
                    }
                }
            }
        }
    }
}
