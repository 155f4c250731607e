/*
 * After the cart's shipping method changes, records the selected shop on the order. The "Collect
 * at local store" method writes the shop to ClickAndCollectStore, and "Ship from local store"
 * writes it to ShipFromLocalStore. Each method clears the other field, so at most one field holds
 * the shop. Nothing changes when no shop is selected or the method name matches neither.
 */
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Extensibility.Notifications;

namespace SeldaBex.NotificationSubscribers
{
    [Subscribe("Ecom7CartAfterShippingMethodIsChanged")]
    public class CartAfterShippingMethodIsChanged : NotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            var notificationArgs = args as AfterShippingMethodIsChangedArgs;
            if (notificationArgs?.Order != null &&
                notificationArgs?.Shipping != null)
            {
                var selectedShopId = Helpers.GetSelectedShopId();
                if (!string.IsNullOrEmpty(selectedShopId))
                {
                    var order = notificationArgs?.Order;
                    // The name is compared exactly and case-sensitively, so a shipping method with
                    // any other spelling matches neither branch. This method sets the order fields
                    // but does not save the order.
                    if (notificationArgs.Shipping.Name == "Collect at local store")
                    {
                        Helpers.SetOrderFieldValue(order, "ClickAndCollectStore", selectedShopId);
                        Helpers.SetOrderFieldValue(order, "ShipFromLocalStore", string.Empty);
                    }
                    if (notificationArgs.Shipping.Name == "Ship from local store")
                    {
                        Helpers.SetOrderFieldValue(order, "ShipFromLocalStore", selectedShopId);
                        Helpers.SetOrderFieldValue(order, "ClickAndCollectStore", string.Empty);
                    }
                }
            }
        }
    }
}
