/*
 * Base class that gives subscribers CalculateOrder. That method passes an order, its customer
 * user, the current shop and the URL from Helpers.GetUrl to OrderHandler.CalculateBasket. It
 * returns null when the order is null or no URL is available.
 */
using SeldaBex.EcommerceService;
using Dynamicweb.Extensibility.Notifications;
using Dynamicweb.Security.UserManagement;

namespace SeldaBex.NotificationSubscribers
{
    public class BaseNotificationSubscriber : NotificationSubscriber
    {
        protected Order CalculateOrder(Dynamicweb.Ecommerce.Orders.Order order)
        {
            if (order != null)
            {
                var url = Helpers.GetUrl();

                if (!string.IsNullOrEmpty(url))
                {
                    var error = "";
                    return OrderHandler.CalculateBasket(order, User.GetUserByID(order.CustomerAccessUserId), out error, Helpers.CurrentShop, url);
                }
            }
            return null;
        }

    }
}
