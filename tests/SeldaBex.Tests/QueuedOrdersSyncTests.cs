/*
 * Runs the queued order sync scheduled task the way the scheduler does, from stored name/value
 * parameters, against a site and a BackOffice, and checks which local orders get exported. Queue
 * saves one web-shop order per case. Run builds the parameter XML and runs the task. Exported and
 * TaskLog read the outcome back from the EcomOrders table and from the task's log file. The tests
 * cover the selection rules, the store an order goes to, per-order failures and the per-run
 * maximum.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dynamicweb.Data;
using Dynamicweb.Ecommerce;
using Dynamicweb.Ecommerce.Orders;
using SeldaBex.ScheduledTaskAddIn;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Job 15: the queued order sync task as the scheduler runs it, on a site joined to the back office.</summary>
    public class QueuedOrdersSyncTests
    {
        /// <summary>A completed web-shop order of SHOP1 in state OS2, finished 10 minutes ago, with one line; named by its customer name.</summary>
        private static Order Queue(string name, Action<Order> edit = null, string item = "40030")
        {
            // Finished ten minutes ago, which is older than the 5-minute wait of the first test;
            // the "fresh" case moves this to two minutes.
            var order = new Order { ShopId = "SHOP1", Complete = true, StateId = "OS2", CompletedDate = DateTime.Now.AddMinutes(-10), CurrencyCode = "ISK", CustomerName = name };
            order.OrderLines.Add(new OrderLine(order) { ProductId = item, ProductNumber = item, ProductName = item, Quantity = 2 });
            // Runs before the save, so a test can change any field, including clearing the lines,
            // and the stored order reflects the change.
            edit?.Invoke(order);
            Services.Orders.Save(order);
            return order;
        }

        /// <summary>The task as the scheduler creates it from its stored parameters ("name=value") and runs it.</summary>
        private static bool Run(params string[] parameters)
        {
            var task = new QueuedOrdersSyncScheduledTask();
            // Each string is split at its first '=': the name is everything before it and the
            // value everything after, so a value may itself contain '='. A string with no '='
            // makes IndexOf return -1 and Remove throw. No arguments give an empty Parameters
            // element.
            task.LoadParametersFromXml(new XElement("Parameters", parameters.Select(p => new XElement("Parameter",
                new XAttribute("name", p.Remove(p.IndexOf('='))), new XAttribute("value", p.Substring(p.IndexOf('=') + 1))))).ToString());
            return task.Run();
        }

        /// <summary>The names of the orders exported by the task, each with its integration order id.</summary>
        private static string[] Exported() => Database.CreateDataSet(CommandBuilder.Create(
            "SELECT OrderCustomerName, OrderIntegrationOrderId FROM EcomOrders WHERE OrderIsExported = 1 AND OrderIntegrationOrderId <> '' ORDER BY OrderIntegrationOrderId")).Tables[0].Rows
            .Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1]).ToArray();

        /// <summary>
        /// Strips the timestamp at the start of every line (a run of digits and hyphens, a space,
        /// digits and colons, and a space) so that only message text is compared.
        /// </summary>
        private static string TaskLog(SiteHost site) => System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(
            site.MapPath("/Files/System/Log/ScheduledTasks/QueuedOrdersSyncScheduledTask.log")), @"^[\d-]+ [\d:]+ ", "", System.Text.RegularExpressions.RegexOptions.Multiline);

        [Fact]
        public void QueuedOrdersAreExportedToTheirStoreAndMarked()
        {
            using (var site = new SiteHost())
            using (var backOffice = new BackOffice())
            {
                new OrderField { Name = "ClickAndCollectStore", SystemName = "ClickAndCollectStore" }.Save("ClickAndCollectStore");
                // Single works because ClickAndCollectStore is the only order field created. Its
                // value S0002 routes this order to that store.
                Queue("collect", o => o.OrderFieldValues.Single().Value = "S0002");
                Queue("ship");

                Assert.True(Run("Finished for X minutes=5", "Maximum orders to process in each execution=25", "Shop=SHOP1", "Order States=OS2", "Exclude recurring order templates=True"));

                // Exported sorts by integration id as text, which follows export order because the
                // ids have a fixed width; for example, CO000004 sorts before CO000005.
                Assert.Equal(new[] { "collect:CO000004", "ship:CO000005" }, Exported());
                // The store field's store, else the default store of the settings.
                Assert.Equal(new[] { "S0002", "S0001" }, new[] { "CO000004", "CO000005" }.Select(id => ApiHandler.GetOrder(id, backOffice.RetailUrl).StoreId));
                // ORDER1 and ORDER2 are the local order ids, in the order the orders were queued.
                Assert.EndsWith("Number of Orders to export: 2\nOrder with Id: ORDER1 exported. Integration Id: CO000004\nOrder with Id: ORDER2 exported. Integration Id: CO000005\n"
                    + "Mail (Information): Scheduled task completed successfully\nNumber of exported Orders: 2\nTask result: success\n", TaskLog(site));

                var task = new QueuedOrdersSyncScheduledTask();
                // The empty key labelled Any lets the task run for every shop.
                Assert.Equal(new[] { "=Any", "SHOP1=Web shop" }, task.GetOptions("Shop").Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(e => e));
                Assert.Equal(new[] { "OS1=New", "OS2=Completed" }, task.GetOptions("Order States").Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(e => e));
            }
        }

        [Fact]
        public void OnlyCompletedUnexportedOrdersOfTheShopAndStatesFinishedLongEnoughAgoArePicked()
        {
            using (new SiteHost())
            using (new BackOffice())
            {
                Queue("new", o => o.StateId = "OS1");
                Queue("completed");
                Queue("fresh", o => o.CompletedDate = DateTime.Now.AddMinutes(-2));
                Queue("other state", o => o.StateId = "OS3");
                Queue("no state", o => o.StateId = null);
                Queue("other shop", o => o.ShopId = "SHOP2");
                Queue("template");
                // The recurring-template flag is set with SQL after the save rather than through
                // the Order object.
                Database.ExecuteNonQuery(CommandBuilder.Create("UPDATE EcomOrders SET OrderIsRecurringOrderTemplate = 1 WHERE OrderCustomerName = 'template'"));
                Queue("cart", o => o.Complete = false);
                Queue("deleted", o => o.Deleted = true);
                Queue("exported", o => o.IsExported = true);
                Queue("has id", o => o.IntegrationOrderId = "CO000001");
                Queue("no lines", o => o.OrderLines.Clear());

                Assert.True(Run("Shop=SHOP1", "Order States=OS1,OS2"));
                // Of the twelve orders, only these two are completed, unexported, without an
                // integration id, with lines, of SHOP1, in OS1 or OS2, not templates and finished
                // before the wait.
                Assert.Equal(new[] { "new:CO000004", "completed:CO000005" }, Exported());

                // Without exclusion templates pass too; a shorter wait lets the fresh order pass; no shop and no states pass any.
                Assert.True(Run("Shop=SHOP1", "Order States=OS2", "Exclude recurring order templates=False", "Finished for X minutes=1"));
                Assert.Equal(new[] { "fresh:CO000006", "template:CO000007" }, Exported().Skip(2));
                Assert.True(Run());
                // Without shop or state parameters, the other-state and other-shop orders pass,
                // but the order with no state still does not.
                Assert.Equal(new[] { "other state:CO000008", "other shop:CO000009" }, Exported().Skip(4));
            }
        }

        [Fact]
        public void AFailingOrderIsReportedAndTheOthersAreStillExportedUpToTheMaximum()
        {
            using (var site = new SiteHost())
            using (new BackOffice())
            {
                Queue("first");
                Queue("unknown item", item: "99999");
                Queue("third");
                Queue("fourth");

                // Run returns false when any order fails. With a maximum of three, the first,
                // unknown-item and third orders are attempted. The failure still takes one of the
                // three places, so the fourth order waits.
                Assert.False(Run("Maximum orders to process in each execution=3"));

                Assert.Equal(new[] { "first:CO000004", "third:CO000005" }, Exported());
                Assert.EndsWith("Mail (Error): Error export order with Id: ORDER2 ErrorMessage: Item '99999' variant '' not found\nNumber of exported Orders: 2\nTask result: failure\n", TaskLog(site));
                // The failed order stays queued, and the next run takes it and the rest.
                Assert.False(Run());
                // The second run retries the unknown item, which fails again, and exports the
                // fourth order.
                Assert.Equal(new[] { "first:CO000004", "third:CO000005", "fourth:CO000006" }, Exported());

                // An order without product lines is reported as not exported.
                Queue("points only", o => o.OrderLines[0].OrderLineType = OrderLineType.PointProduct);
                // A points-product line does not count as a product line, so this order has none.
                Assert.False(Run());
                Assert.Contains("Order with Id: ORDER5 not exported. Error: No orderlines in response\n", TaskLog(site));
            }
        }
    }
}
