// Stand-in for the Dynamicweb platform's API: orders and carts (tables EcomOrders and EcomOrderLines),
// order fields, lines, states, payments, shippings and payment capture.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dynamicweb.Data;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Orders.Gateways;
using Dynamicweb.Ecommerce.Prices;
using Dynamicweb.Ecommerce.Products;

namespace Dynamicweb.Ecommerce.Orders
{
    public enum OrderLineType { Product = 0, Discount = 1, PointProduct = 2 }

    public class Order
    {
        public Order()
        {
            OrderFieldValues = OrderField.GetOrderFields().Select(f => new OrderFieldValue(f, null)).ToList();
            OrderLines = new OrderLineCollection();
        }

        public Order(IDataReader reader) : this()
        {
            foreach (var column in Map)
            {
                column.Set(this, reader[column.Name] == DBNull.Value ? null : reader[column.Name]);
            }
            foreach (var value in OrderFieldValues)
            {
                value.Value = reader[value.OrderField.SystemName] == DBNull.Value ? null : reader[value.OrderField.SystemName];
            }
            using (var lines = Database.CreateDataReader(CommandBuilder.Create("SELECT * FROM EcomOrderLines WHERE OrderLineOrderId = {0} ORDER BY rowid", Id)))
            {
                while (lines.Read())
                {
                    OrderLines.Add(new OrderLine(this, lines));
                }
            }
        }

        public string Id { get; set; }
        public int AutoId { get; set; }
        public string ShopId { get; set; }
        public string LanguageId { get; set; }
        public int CustomerAccessUserId { get; set; }
        public bool IsCart { get; set; }
        public bool Complete { get; set; }
        public bool Deleted { get; set; }
        public bool IsExported { get; set; }
        public string IntegrationOrderId { get; set; }
        public string StateId { get; set; }
        public DateTime Date { get; set; } = DateTime.Now;
        public DateTime? CompletedDate { get; set; }
        public string CurrencyCode { get; set; }
        public string PaymentMethodId { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerAddress2 { get; set; }
        public string CustomerHouseNumber { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerZip { get; set; }
        public string CustomerCountryCode { get; set; }
        public string CustomerPhone { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryAddress2 { get; set; }
        public string DeliveryHouseNumber { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryZip { get; set; }
        public string DeliveryCountryCode { get; set; }
        public string DeliveryPhone { get; set; }
        public string TransactionNumber { get; set; }
        public string TransactionCardType { get; set; }
        public string TransactionCardNumber { get; set; }
        public double CaptureAmount { get; set; }
        public double Vat { get; set; }
        public bool AllowOverridePrices { get; set; }
        public bool DisableDiscountCalculation { get; set; }
        public PriceInfo Price { get; } = new PriceInfo();
        public PriceInfo PriceBeforeFees { get; } = new PriceInfo();
        public PriceInfo ShippingFee { get; } = new PriceInfo();
        public OrderLineCollection OrderLines { get; }
        public List<OrderFieldValue> OrderFieldValues { get; }
        public List<OrderField> OrderFields => OrderField.GetOrderFields();

        public Currency Currency => Services.Currencies.GetCurrency(CurrencyCode) ?? new Currency { Code = CurrencyCode, Rate = 1 };
        public double CurrencyRate => Currency.Rate;
        public Country VatCountry => new Country { Code2 = CustomerCountryCode };

        public static List<Order> GetOrders(string sql, bool returnDeleted)
        {
            var orders = new List<Order>();
            using (var reader = Database.CreateDataReader(CommandBuilder.Create(sql)))
            {
                while (reader.Read())
                {
                    var order = new Order(reader);
                    if (returnDeleted || !order.Deleted) orders.Add(order);
                }
            }
            return orders;
        }

        private static string Text(object value) => value == null ? null : Convert.ToString(value);

        internal static readonly (string Name, Func<Order, object> Get, Action<Order, object> Set)[] Map =
        {
            ("OrderId", o => o.Id, (o, v) => o.Id = Text(v)),
            ("OrderAutoId", o => o.AutoId, (o, v) => o.AutoId = Core.Converter.ToInt32(v)),
            ("OrderShopId", o => o.ShopId, (o, v) => o.ShopId = Text(v)),
            ("OrderLanguageId", o => o.LanguageId, (o, v) => o.LanguageId = Text(v)),
            ("OrderCustomerAccessUserId", o => o.CustomerAccessUserId, (o, v) => o.CustomerAccessUserId = Core.Converter.ToInt32(v)),
            ("OrderCart", o => o.IsCart, (o, v) => o.IsCart = Core.Converter.ToBoolean(v)),
            ("OrderComplete", o => o.Complete, (o, v) => o.Complete = Core.Converter.ToBoolean(v)),
            ("OrderDeleted", o => o.Deleted, (o, v) => o.Deleted = Core.Converter.ToBoolean(v)),
            ("OrderIsExported", o => o.IsExported, (o, v) => o.IsExported = Core.Converter.ToBoolean(v)),
            ("OrderIntegrationOrderId", o => o.IntegrationOrderId, (o, v) => o.IntegrationOrderId = Text(v)),
            ("OrderStateId", o => o.StateId, (o, v) => o.StateId = Text(v)),
            ("OrderDate", o => o.Date, (o, v) => o.Date = Core.Converter.ToDateTime(v)),
            ("OrderModified", o => DateTime.Now, (o, v) => { }),
            ("OrderCompletedDate", o => o.CompletedDate, (o, v) => o.CompletedDate = v == null ? (DateTime?)null : Core.Converter.ToDateTime(v)),
            ("OrderCurrencyCode", o => o.CurrencyCode, (o, v) => o.CurrencyCode = Text(v)),
            ("OrderPriceWithVat", o => o.Price.PriceWithVAT, (o, v) => o.Price.PriceWithVAT = Core.Converter.ToDouble(v)),
            ("OrderPriceWithoutVat", o => o.Price.PriceWithoutVAT, (o, v) => o.Price.PriceWithoutVAT = Core.Converter.ToDouble(v)),
            ("OrderPriceVat", o => o.Price.VAT, (o, v) => o.Price.VAT = Core.Converter.ToDouble(v)),
            ("OrderPriceVatPercent", o => o.Price.VATPercent, (o, v) => o.Price.VATPercent = Core.Converter.ToDouble(v)),
            ("OrderPriceBeforeFeesWithVat", o => o.PriceBeforeFees.PriceWithVAT, (o, v) => o.PriceBeforeFees.PriceWithVAT = Core.Converter.ToDouble(v)),
            ("OrderPriceBeforeFeesWithoutVat", o => o.PriceBeforeFees.PriceWithoutVAT, (o, v) => o.PriceBeforeFees.PriceWithoutVAT = Core.Converter.ToDouble(v)),
            ("OrderShippingFeeWithVat", o => o.ShippingFee.PriceWithVAT, (o, v) => o.ShippingFee.PriceWithVAT = Core.Converter.ToDouble(v)),
            ("OrderPaymentMethodId", o => o.PaymentMethodId, (o, v) => o.PaymentMethodId = Text(v)),
            ("OrderCustomerName", o => o.CustomerName, (o, v) => o.CustomerName = Text(v)),
            ("OrderCustomerAddress", o => o.CustomerAddress, (o, v) => o.CustomerAddress = Text(v)),
            ("OrderCustomerAddress2", o => o.CustomerAddress2, (o, v) => o.CustomerAddress2 = Text(v)),
            ("OrderCustomerHouseNumber", o => o.CustomerHouseNumber, (o, v) => o.CustomerHouseNumber = Text(v)),
            ("OrderCustomerCity", o => o.CustomerCity, (o, v) => o.CustomerCity = Text(v)),
            ("OrderCustomerZip", o => o.CustomerZip, (o, v) => o.CustomerZip = Text(v)),
            ("OrderCustomerCountryCode", o => o.CustomerCountryCode, (o, v) => o.CustomerCountryCode = Text(v)),
            ("OrderCustomerPhone", o => o.CustomerPhone, (o, v) => o.CustomerPhone = Text(v)),
            ("OrderDeliveryAddress", o => o.DeliveryAddress, (o, v) => o.DeliveryAddress = Text(v)),
            ("OrderDeliveryAddress2", o => o.DeliveryAddress2, (o, v) => o.DeliveryAddress2 = Text(v)),
            ("OrderDeliveryHouseNumber", o => o.DeliveryHouseNumber, (o, v) => o.DeliveryHouseNumber = Text(v)),
            ("OrderDeliveryCity", o => o.DeliveryCity, (o, v) => o.DeliveryCity = Text(v)),
            ("OrderDeliveryZip", o => o.DeliveryZip, (o, v) => o.DeliveryZip = Text(v)),
            ("OrderDeliveryCountryCode", o => o.DeliveryCountryCode, (o, v) => o.DeliveryCountryCode = Text(v)),
            ("OrderDeliveryPhone", o => o.DeliveryPhone, (o, v) => o.DeliveryPhone = Text(v)),
            ("OrderTransactionNumber", o => o.TransactionNumber, (o, v) => o.TransactionNumber = Text(v)),
            ("OrderTransactionCardType", o => o.TransactionCardType, (o, v) => o.TransactionCardType = Text(v)),
            ("OrderTransactionCardNumber", o => o.TransactionCardNumber, (o, v) => o.TransactionCardNumber = Text(v)),
            ("OrderCaptureAmount", o => o.CaptureAmount, (o, v) => o.CaptureAmount = Core.Converter.ToDouble(v)),
        };
    }

    public class OrderLineCollection : List<OrderLine>
    {
        public void RemoveDiscounts() => RemoveAll(l => l.OrderLineType == OrderLineType.Discount);
    }

    public class OrderLine
    {
        public OrderLine(Order order) { Order = order; }

        internal OrderLine(Order order, IDataRecord record) : this(order)
        {
            Id = (string)record["OrderLineId"];
            ParentLineId = record["OrderLineParentLineId"] as string;
            OrderLineType = (OrderLineType)Convert.ToInt32(record["OrderLineType"]);
            ProductId = record["OrderLineProductId"] as string;
            ProductVariantId = record["OrderLineProductVariantId"] as string;
            ProductNumber = record["OrderLineProductNumber"] as string;
            ProductName = record["OrderLineProductName"] as string;
            Quantity = Core.Converter.ToDouble(record["OrderLineQuantity"]);
            UnitPrice.PriceWithVAT = Core.Converter.ToDouble(record["OrderLineUnitPriceWithVat"]);
            UnitPrice.PriceWithoutVAT = Core.Converter.ToDouble(record["OrderLineUnitPriceWithoutVat"]);
            Price.PriceWithVAT = Core.Converter.ToDouble(record["OrderLinePriceWithVat"]);
            Price.PriceWithoutVAT = Core.Converter.ToDouble(record["OrderLinePriceWithoutVat"]);
        }

        public Order Order { get; }
        public string Id { get; set; }
        public string ParentLineId { get; set; }
        public OrderLineType OrderLineType { get; set; }
        public string ProductId { get; set; }
        public string ProductVariantId { get; set; }
        public string ProductNumber { get; set; }
        public string ProductName { get; set; }
        public double Quantity { get; set; }
        public bool AllowOverridePrices { get; set; }
        public PriceInfo Price { get; } = new PriceInfo();
        public PriceInfo UnitPrice { get; } = new PriceInfo();
    }

    /// <summary>A custom order field; its values are kept in the EcomOrders column named by its system name.</summary>
    public class OrderField
    {
        public string Name { get; set; }
        public string SystemName { get; set; }
        public string TemplateName { get; set; }
        public int TypeId { get; set; }
        public string TypeName { get; set; }

        public void Save(string id)
        {
            Database.AddColumn("EcomOrders", SystemName, TypeId == 3 ? "BIT" : "NVARCHAR");
            if (!Site.List<OrderField>().Contains(this)) Site.List<OrderField>().Add(this);
        }

        public void Delete() => Site.List<OrderField>().Remove(this);

        public static List<OrderField> GetOrderFields() => Site.List<OrderField>().ToList();
    }

    public class OrderFieldValue
    {
        public OrderFieldValue(OrderField field, object value) { OrderField = field; Value = value; }
        public OrderField OrderField { get; }
        public object Value { get; set; }
    }

    public class FieldType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class FieldTypeService
    {
        private static readonly FieldType[] Types = { new FieldType { Id = 1, Name = "Textbox" }, new FieldType { Id = 3, Name = "Dropdown" } };

        public FieldType GetById(int id) => Types.FirstOrDefault(t => t.Id == id);
    }

    public class OrderState
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>A fresh site has the states New and Completed.</summary>
        public static List<OrderState> GetAllOrderStates() => new List<OrderState> { new OrderState { Id = "OS1", Name = "New" }, new OrderState { Id = "OS2", Name = "Completed" } };
    }

    public class OrderService
    {
        public void Save(Order order)
        {
            if (string.IsNullOrEmpty(order.Id))
            {
                order.AutoId = Core.Converter.ToInt32(Database.ExecuteScalar(CommandBuilder.Create("SELECT IFNULL(MAX(OrderAutoId), 0) + 1 FROM EcomOrders")));
                order.Id = "ORDER" + order.AutoId;
            }
            var columns = Order.Map.Select(c => c.Name).Concat(order.OrderFieldValues.Select(v => v.OrderField.SystemName)).ToList();
            var values = Order.Map.Select(c => c.Get(order)).Concat(order.OrderFieldValues.Select(v => v.Value)).ToArray();
            Database.ExecuteNonQuery(CommandBuilder.Create($"INSERT OR REPLACE INTO EcomOrders ({string.Join(", ", columns)}) VALUES ({string.Join(", ", columns.Select((c, i) => "{" + i + "}"))})", values));
            Database.ExecuteNonQuery(CommandBuilder.Create("DELETE FROM EcomOrderLines WHERE OrderLineOrderId = {0}", order.Id));
            foreach (var line in order.OrderLines)
            {
                if (string.IsNullOrEmpty(line.Id))
                {
                    line.Id = "OL" + Core.Converter.ToInt32(Database.ExecuteScalar(CommandBuilder.Create("SELECT IFNULL(MAX(CAST(SUBSTR(OrderLineId, 3) AS INTEGER)), 0) + 1 FROM EcomOrderLines")));
                }
                Database.ExecuteNonQuery(CommandBuilder.Create("INSERT OR REPLACE INTO EcomOrderLines (OrderLineId, OrderLineOrderId, OrderLineParentLineId, OrderLineType, OrderLineProductId, OrderLineProductVariantId, OrderLineProductNumber, OrderLineProductName, OrderLineQuantity, OrderLineUnitPriceWithVat, OrderLineUnitPriceWithoutVat, OrderLinePriceWithVat, OrderLinePriceWithoutVat) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12})",
                    line.Id, order.Id, line.ParentLineId, (int)line.OrderLineType, line.ProductId, line.ProductVariantId, line.ProductNumber, line.ProductName, line.Quantity,
                    line.UnitPrice.PriceWithVAT, line.UnitPrice.PriceWithoutVAT, line.Price.PriceWithVAT, line.Price.PriceWithoutVAT));
            }
        }

        public Order GetById(string id)
        {
            using (var reader = Database.CreateDataReader(CommandBuilder.Create("SELECT * FROM EcomOrders WHERE OrderId = {0}", id)))
            {
                return reader.Read() ? new Order(reader) : null;
            }
        }

        /// <summary>Prices are not cached by the stand-in.</summary>
        public void ClearCachedPrices(Order order) { }
    }

    public class OrderLineService
    {
        public void Delete(string id) => Database.ExecuteNonQuery(CommandBuilder.Create("DELETE FROM EcomOrderLines WHERE OrderLineId = {0}", id));

        /// <summary>
        /// In this stub isWithVat is ignored and the with-VAT and without-VAT unit prices both get
        /// the given value. Dynamicweb's own service treats the value as including or excluding
        /// VAT, as isWithVat says, and works out the other price from the VAT rate.
        /// </summary>
        public void SetUnitPrice(OrderLine line, double unitPrice, bool isWithVat)
        {
            line.UnitPrice.PriceWithVAT = unitPrice;
            line.UnitPrice.PriceWithoutVAT = unitPrice;
        }

        /// <summary>
        /// In this stub currencyCode and countryCode are ignored, and the unit price is the
        /// product's DefaultPrice. Dynamicweb's own service prices the line for the given currency
        /// and country.
        /// </summary>
        public void SetProductInformation(OrderLine line, Product product, string currencyCode, string countryCode)
        {
            line.ProductId = product.Id;
            line.ProductVariantId = product.VariantId;
            line.ProductNumber = product.Number;
            line.ProductName = product.Name;
            SetUnitPrice(line, product.DefaultPrice, true);
        }
    }

    /// <summary>The result of capturing a payment.</summary>
    public class OrderCaptureInfo
    {
        public enum OrderCaptureState { Success, Failed }

        public OrderCaptureInfo(OrderCaptureState state, string message) { State = state; Message = message; }
        public OrderCaptureState State { get; }
        public string Message { get; }
    }

    public enum PaymentAddInTypes { Default, CheckoutHandler }

    public class Payment
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string LanguageId { get; set; }
        public bool Active { get; set; }
        public PaymentAddInTypes PaymentAddInType { get; set; }
        public string CheckoutSystemName { get; set; }
        public string CheckoutParameters { get; set; }

        /// <summary>The payment's checkout handler when it can capture.</summary>
        public IRemoteCapture CaptureObject => string.IsNullOrEmpty(CheckoutSystemName) ? null : Type.GetType(CheckoutSystemName) is Type type ? Activator.CreateInstance(type) as IRemoteCapture : null;
    }

    public class PaymentService
    {
        public void Save(Payment payment)
        {
            if (string.IsNullOrEmpty(payment.Id)) payment.Id = "PAY" + Site.Add(payment);
        }

        public Payment GetPayment(string id, string languageId) => Site.List<Payment>().FirstOrDefault(p => p.Id == id);

        public List<Payment> GetPayments(string languageId) => Site.List<Payment>().Where(p => p.LanguageId == languageId).ToList();
    }

    public class Shipping
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string LanguageId { get; set; }
        public bool Active { get; set; }
    }

    public class ShippingService
    {
        public void Save(Shipping shipping)
        {
            if (string.IsNullOrEmpty(shipping.Id)) shipping.Id = "SHIP" + Site.Add(shipping);
        }

        public List<Shipping> GetShippings(string languageId) => Site.List<Shipping>().Where(s => s.LanguageId == languageId).ToList();

        public void Delete(string id, string languageId) => Site.List<Shipping>().RemoveAll(s => s.Id == id && s.LanguageId == languageId);
    }
}

namespace Dynamicweb.Ecommerce.Orders.Gateways
{
    using Dynamicweb.Ecommerce.Orders;

    /// <summary>A checkout handler that captures an authorized payment later.</summary>
    public interface IRemoteCapture
    {
        OrderCaptureInfo Capture(Order order, double amount);
    }

    public class PaymentOperationResultModel
    {
        public string Status { get; set; }
        public string Message { get; set; }
    }
}

namespace Dynamicweb.Ecommerce.CheckoutHandlers.StripeCheckout
{
    using Dynamicweb.Ecommerce.Orders;
    using Dynamicweb.Ecommerce.Orders.Gateways;

    /// <summary>Stand-in for the card payment gateway: a capture of up to the order total succeeds and is recorded on the order.</summary>
    public class StripeCheckout : IRemoteCapture
    {
        public OrderCaptureInfo Capture(Order order, double amount)
        {
            if (amount <= 0 || amount > order.Price.PriceWithVAT)
            {
                return new OrderCaptureInfo(OrderCaptureInfo.OrderCaptureState.Failed, $"Amount {amount} is outside the order total {order.Price.PriceWithVAT}");
            }
            order.CaptureAmount = amount;
            Services.Orders.Save(order);
            return new OrderCaptureInfo(OrderCaptureInfo.OrderCaptureState.Success, "Captured");
        }
    }
}
