/*
 * Creates and deletes a fixed set of custom order fields, matched by system name.
 * CreateOrderCustomFields adds a field only when no field with that system name exists, so running
 * it again adds nothing twice. DeleteOrderCustomFields removes fields by the same ten system names
 * listed in the create step.
 */
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.Products;
using System.Linq;
using System.Web;

namespace SeldaBex.Setup
{
    public class OrderFieldManager
    {
        /// <summary>
        /// Creates order fields
        /// </summary>
        public void CreateOrderCustomFields()
        {
            // The first six fields use the system name as their display name, and all are
            // textboxes except SpendPoints, which uses type 3.
            CreateOrderField("ClickAndCollectStore", "ClickAndCollectStore");
            CreateOrderField("PointsToSpend", "PointsToSpend");
            CreateOrderField("PointsRewarded", "PointsRewarded");
            CreateOrderField("PaymentRemainingWhenSpendingPoints", "PaymentRemainingWhenSpendingPoints");
            CreateOrderField("SpendPoints", "SpendPoints", 3);
            CreateOrderField("ShipFromLocalStore", "ShipFromLocalStore");

            // These four status fields have readable display names. Existence is checked by system
            // name, so changing a display name here does not create a duplicate.
            CreateOrderField("LsOrderWebHookStatus", "LS Order status from Web hook");
            CreateOrderField("LsOrderStatus", "LS Order status");
            CreateOrderField("LsOrderPaymentStatus", "LS Order payment status");
            CreateOrderField("LsOrderShippingStatus", "LS Order shipping status");
        }
        /// <summary>
        /// Deletes order fields
        /// </summary>
        public void DeleteOrderCustomFields()
        {
            foreach (var systemName in new string[] { "ClickAndCollectStore",
                "PointsToSpend",
                "PointsRewarded",
                "PaymentRemainingWhenSpendingPoints",
                "SpendPoints",
                "ShipFromLocalStore",

                "LsOrderWebHookStatus",
                "LsOrderStatus",
                "LsOrderPaymentStatus",
                "LsOrderShippingStatus" })
            {
                DeleteOrderField(systemName);
            }
        }
        /// <summary>
        /// Creates order field with specific system name
        /// </summary>
        /// <param name="systemName">system name of field</param>
        /// <param name="name">name of field</param>
        /// <param name="typeId">1 - Textbox, 3 - Dropdown</param>
        private void CreateOrderField(string systemName, string name, int typeId = 1)
        {
            // The field list is reloaded on each call, and the system name is matched exactly and
            // case-sensitively.
            var fieldExists = OrderField.GetOrderFields().Any(of => of.SystemName == systemName);
            if (!fieldExists)
            {
                OrderField orderFieldCustom = new OrderField();
                orderFieldCustom.Name = name;
                orderFieldCustom.SystemName = systemName;
                // The template name is the system name. TypeName is copied from the field type
                // that has the given type ID.
                orderFieldCustom.TemplateName = systemName;
                orderFieldCustom.TypeId = typeId;
                var service = new FieldTypeService();
                orderFieldCustom.TypeName = service.GetById(orderFieldCustom.TypeId).Name;
                orderFieldCustom.Save("0");
            }
        }
        /// <summary>
        /// Deleted order field with specific system name
        /// </summary>
        private void DeleteOrderField(string systemName)
        {
            // Only the first field with this system name is deleted. When none exists, nothing
            // happens.
            var orderFieldCustom = OrderField.GetOrderFields().FirstOrDefault(of => of.SystemName == systemName);
            if (orderFieldCustom != null)
            {
                orderFieldCustom.Delete();
            }
        }
    }
}
