/*
 * Sets the request item "UseDiscountsFromMelriVik" before cart discounts are calculated;
 * AfterDiscountCalculation removes it again afterwards.
 */
using Dynamicweb.Extensibility.Notifications;

namespace SeldaBex.NotificationSubscribers
{
    [Subscribe("Ecom7CartBeforeDiscountCalculations")]
    public class BeforeDiscountCalculation : NotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            Dynamicweb.Context.Current.Items["UseDiscountsFromMelriVik"] = "true";
        }
    }
}
