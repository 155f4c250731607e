/*
 * Checks that MelriVikDiscountExtender treats its discount as valid for orders and products,
 * except between the platform's before- and after-discount-calculation notifications. The test
 * drives those notifications by calling the two subscribers' OnNotify directly inside a SiteHost.
 */
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Discounts;
using Dynamicweb.Ecommerce.Orders;
using SeldaBex.NotificationSubscribers;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    public class DiscountExtenderTests
    {
        [Fact]
        public void DiscountsAreValidOnlyOutsideThePlatformsDiscountCalculation()
        {
            using (new SiteHost())
            {
                var extender = new MelriVikDiscountExtender();
                var order = new Order();
                Assert.True(extender.DiscountValidForOrder(order));

                // Only the notification name matters to this subscriber here, so its args are
                // null.
                new BeforeDiscountCalculation().OnNotify("Ecom7CartBeforeDiscountCalculations", null);
                Assert.False(extender.DiscountValidForOrder(order));
                Assert.False(extender.DiscountValidForProduct(null));

                // Once the after-calculation notification runs, the discount is valid again.
                new AfterDiscountCalculation().OnNotify("Ecom7CartAfterDiscountCalculations", new AfterDiscountCalculationsArgs());
                Assert.True(extender.DiscountValidForProduct(null));
            }
        }
    }
}
