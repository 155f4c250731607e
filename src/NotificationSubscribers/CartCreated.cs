/*
 * When a cart is created during a request whose buyForShop parameter is true, the selected shop is
 * written to ClickAndCollectStore and the order is saved at once. Any other request clears the
 * shop selection instead.
 */
using Dynamicweb.Core;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Extensibility.Notifications;

namespace SeldaBex.NotificationSubscribers
{
    [Subscribe("DWN_ECOM_CART_CREATED")]
    public class CartCreated : NotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            var notificationArgs = args as CreatedArgs;

            if (notificationArgs?.Order != null)
            {
                // A missing or non-boolean buyForShop parameter converts to false, so ordinary
                // cart creation takes the else branch.
                if (Converter.ToBoolean(Dynamicweb.Context.Current.Request["buyForShop"]))
                {
                    var shop = Helpers.GetSelectedShopId();
                    if (!string.IsNullOrEmpty(shop))
                    {
                        // If buyForShop is true but no shop is selected, nothing is written and
                        // the selection is not cleared.
                        Helpers.SetOrderFieldValue(notificationArgs.Order, "ClickAndCollectStore", shop);
                        OrderService orderService = new OrderService();
                        orderService.Save(notificationArgs.Order);
                    }
                }
                else
                {
                    Helpers.ClearShopSelection();
                }
            }
        }
    }
}
