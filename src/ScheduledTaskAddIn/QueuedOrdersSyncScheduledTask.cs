/*
 * Exports finished ecommerce orders that have not been integrated yet, as a scheduled task. Run
 * turns the task parameters into one SQL filter and loads up to MaxOrdersToProcess orders. It
 * passes each order to ExportOrder, which calls OrderHandler.ExportLSOrder and saves the order. A
 * failure on one order is logged and added to an error text, and the remaining orders are still
 * processed. If any error text is collected, an error mail is sent and the task fails. GetOptions
 * fills the Shop and Order States dropdowns.
 */
using System;
using System.Collections;
using Dynamicweb.Content.Files.Information;
using Dynamicweb.DataIntegration;
using Dynamicweb.Ecommerce.Orders;
using static Dynamicweb.Ecommerce.Services;
using Dynamicweb.Extensibility.AddIns;
using Dynamicweb.Extensibility.Editors;
using Dynamicweb.SystemTools;

namespace SeldaBex.ScheduledTaskAddIn
{
    [AddInName("SeldaBexQueuedOrdersSync"), AddInLabel("Sync queued orders using MelriVik Integration"),
     AddInDescription("Sync queued orders using MelriVik Integration"), AddInIgnore(false),
     AddInUseParameterGrouping(true)]
    public class QueuedOrdersSyncScheduledTask : BatchIntegrationScheduledTaskAddin, IDropDownOptions
    {
        /// <summary>
        /// An order becomes eligible only this many minutes after its completion date.
        /// </summary>
        [AddInParameter("Finished for X minutes"), AddInParameterEditor(typeof(IntegerNumberParameterEditor), "NewUIcheckbox=true;Value=true;"), AddInParameterGroup("A) Queued Orders")]
        public int MinutesCompleted { get; set; }

        /// <summary>
        /// Used as the SQL TOP count. Orders beyond it are left for later runs.
        /// </summary>
        [AddInParameter("Maximum orders to process in each execution"), AddInParameterEditor(typeof(IntegerNumberParameterEditor), "NewUIcheckbox=true;Value=true;"), AddInParameterGroup("A) Queued Orders")]
        public int MaxOrdersToProcess { get; set; }

        [AddInParameter("Shop"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;none=false"), AddInParameterGroup("A) Queued Orders")]
        public string ShopId { get; set; }

        /// <summary>
        /// Several selected state ids arrive as one comma-separated string, which Run splits into
        /// an SQL in-list.
        /// </summary>
        [AddInParameter("Order States"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;none=false;multiple=true;height=60;"), AddInParameterGroup("A) Queued Orders")]
        public string OrderStates { get; set; }

        [AddInParameter("Exclude recurring order templates"), AddInParameterEditor(typeof(YesNoParameterEditor), "NewUIcheckbox=true;Value=true;"), AddInParameterGroup("A) Queued Orders")]
        public bool ExcludeRecurrent { get; set; }

        /// <summary>
        /// Defaults: wait 5 minutes, take 25 orders, match any shop, skip recurring templates.
        /// </summary>
        public QueuedOrdersSyncScheduledTask()
        {
            MinutesCompleted = 5;
            MaxOrdersToProcess = 25;
            ShopId = string.Empty;
            ExcludeRecurrent = true;
        }

        public override bool Run()
        {
            SetupLogging();
            var error = string.Empty;
            var exportedCount = 0;
            try
            {
                // An empty ShopId yields "OrderShopID = OrderShopID", which matches every non-NULL
                // shop. A value such as A'B becomes 'A''B', with the quote doubled.
                var shop = string.IsNullOrEmpty(ShopId) ? "OrderShopID" : $"'{ShopId.Replace("'", "''")}'";
                // When false, the column expression is compared with itself, so templates and
                // normal orders both match.
                var recurrent = ExcludeRecurrent ? "0" : "IsNull (OrderIsRecurringOrderTemplate, 0)";
                // For example, "S1,S2" becomes "in ('S1','S2')". An empty value compares
                // OrderStateID with itself, which matches any non-NULL state.
                var states = string.IsNullOrEmpty(OrderStates) ? " = OrderStateID" : $"in ('{OrderStates.Replace("'", "''").Replace(",", "','")}')";
                // With MinutesCompleted = 5 at 12:00, only orders completed before 11:55 qualify.
                // The final subquery keeps only orders that have at least one order line.
                string sql = $@"SELECT TOP {MaxOrdersToProcess} * FROM EcomOrders
                    WHERE OrderComplete = 1
                    AND OrderDeleted = 0
                    AND (OrderIntegrationOrderID IS NULL OR OrderIntegrationOrderID = '')
                    AND ISNULL(OrderIsExported, 0) = 0
                    AND OrderShopID = {shop}
                    AND ISNULL(OrderIsRecurringOrderTemplate, 0) = {recurrent}
                    AND OrderCompletedDate < DATEADD(MINUTE, -{MinutesCompleted}, GETDATE())
                    AND OrderStateID {states}
                    AND OrderId IN (SELECT TOP 1 OrderLineOrderId FROM EcomOrderLines WHERE OrderId = OrderLineOrderId);";
                // The query already excludes deleted orders through OrderDeleted = 0.
                var orders = Order.GetOrders(sql, returnDeleted: true);
                Logger.Log($"Number of Orders to export: {orders.Count}");

                foreach (Order order in orders)
                {
                    var isExported = false;
                    string exportError = null;
                    var isExportError = false;
                    // A try per order keeps one failing export from stopping the rest of the
                    // batch.
                    try
                    {
                        isExported = ExportOrder(order, out exportError);
                    }
                    catch (Exception exc)
                    {
                        isExportError = true;
                        var errorMessage = "Error export order with Id: " + order.Id +
                                           " ErrorMessage: " +
                                           exc.Message;
                        error += !string.IsNullOrEmpty(error) ? Environment.NewLine + errorMessage : errorMessage;

                        Logger.Log(errorMessage);
                    }
                    finally
                    {
                        // There are three outcomes. An exported order is counted. A thrown
                        // exception was already recorded in the catch. A false return adds the
                        // error text that ExportLSOrder supplied.
                        if (isExported)
                        {
                            exportedCount++;
                            Logger.Log("Order with Id: " + order.Id + " exported. Integration Id: " + order.IntegrationOrderId);
                        }
                        else if (!isExportError)
                        {
                            var message = "Order with Id: " + order.Id + " not exported. Error: " + exportError;
                            error += !string.IsNullOrEmpty(error) ? Environment.NewLine + message : message;
                            Logger.Log(message);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Reached when the query or logging fails outside the per-order handling.
                error += !string.IsNullOrEmpty(error) ? Environment.NewLine + exc.Message : exc.Message;
            }
            finally
            {
                // Any error at all makes the mail an error and the run a failure, even if other
                // orders exported.
                if (!string.IsNullOrEmpty(error))
                    SendMail(error, MessageType.Error);
                else
                    SendMail(Translator.Translate("Scheduled task completed successfully"));
            }

            Logger.Log($"Number of exported Orders: {exportedCount}");
            WriteTaskResultToLog(string.IsNullOrEmpty(error));
            return string.IsNullOrEmpty(error);
        }

        /// <summary>
        /// Success is judged only by ExportLSOrder leaving a non-empty IntegrationOrderId on the
        /// order.
        /// </summary>
        private bool ExportOrder(Order order, out string error)
        {
            var shopCode = Helpers.GetShopFromOrder(order);
            // if order does not have shop set, use default shop
            if (string.IsNullOrEmpty(shopCode))
                shopCode = Helpers.GetStore();

            OrderHandler.ExportLSOrder(order, out error, shopCode, Helpers.GetUrl());
            var ok = !string.IsNullOrEmpty(order.IntegrationOrderId);
            if (ok)
                order.IsExported = true;
            // The order is saved whether or not it was exported. On success, both IsExported and
            // the integration id keep it out of later queries.
            Orders.Save(order);

            return ok;
        }

        #region DropDowns

        /// <summary>
        /// dropdownName is the parameter label. For "Shop", the empty key labelled "Any" matches
        /// the empty ShopId default, which means no shop filter.
        /// </summary>
        public Hashtable GetOptions(string dropdownName)
        {
            var options = new Hashtable();

            switch (dropdownName)
            {
                case "Shop":
                    options.Add(string.Empty, "Any");
                    var shops = Shops.GetShops();
                    foreach (var shop in shops)
                    {
                        options.Add(shop.Id, shop.Name);
                    }
                    break;
                case "Order States":
                    foreach (OrderState state in OrderState.GetAllOrderStates())
                    {
                        options.Add(state.Id, state.Name);
                    }
                    break;
            }
            return options;
        }

        #endregion
    }
}
