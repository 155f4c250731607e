/*
 * Exposes two Web API endpoints and registers conventional routes for them. The cart check
 * decrypts the cart id sent with the request, loads that order, and answers "1" or "0" from a
 * helper's value and a requested flag. The payment endpoint finds an order by its integration id,
 * scales the posted amount by the order's currency rate, and runs the platform's capture action
 * in-process. It then turns the capture result into a JSON string reply.
 */
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.WebAPI;
using Dynamicweb.Ecommerce.WebAPI.Controllers;
using Dynamicweb.Security.SystemTools;
using SeldaBex.DTO;
using Order = Dynamicweb.Ecommerce.Orders.Order;
using OrderPayment = SeldaBex.DTO.OrderPayment;
using SeldaBex.EcommerceService;
using SeldaBex.Logging;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Xml.Serialization;
using Dynamicweb;
using Dynamicweb.Core;

namespace SeldaBex.Controllers
{
    [RoutePrefix("dwapi/cartvalidation")]
    public class CartController : ApiController
    {
        [HttpGet]
        [Route("canaddtocart")]
        public string ProcessCanAddToCart(string buyForShop)
        {
            // Without a value from the helper, the answer is "1" whatever buyForShop says.
            var webShopOrder = Helpers.IsWebShopOrder(GetOrder());
            if (!webShopOrder.HasValue)
                return "1";
            bool BuyForShop = Converter.ToBoolean(buyForShop);

            // The answer is "1" exactly when the parsed flag and the helper's value differ. For
            // example, buyForShop "true" with a helper value of false gives "1", and "true" with
            // true gives "0".
            if (BuyForShop)
                return webShopOrder.Value ? "0" : "1";

            return webShopOrder.Value ? "1" : "0";
        }

        /// <summary>
        /// Takes the request value under the platform's cart key, URL-decodes and decrypts it into
        /// an order id, and loads that order. It returns null when the request has no such value.
        /// </summary>
        private Order GetOrder()
        {
            string CurrentCartrequestKey = "Dynamicweb:Ecom:Cart";

            if (Dynamicweb.Context.Current.Request[CurrentCartrequestKey] != null)
            {
                string orderEncryptedId = WebUtility.UrlDecode(Converter.ToString(Dynamicweb.Context.Current.Request[CurrentCartrequestKey]));
                var orderId = Crypto.Decrypt(orderEncryptedId);

                return Dynamicweb.Ecommerce.Services.Orders.GetById(orderId);
            }

            return null;
        }
    }

    public class LsPaymentController : ApiController
    {
        /// <summary>
        /// Every outcome is answered with HTTP 200 and a JSON string, so callers must read the
        /// text, and only "OK" means the capture succeeded. A missing order and any thrown
        /// exception are logged. Null input and a non-success capture status are only returned.
        /// </summary>
        [HttpPost]
        [Route("dwapi/lspayments/orderpayment")]
        public IHttpActionResult ProcessOrderPaymentCapture(OrderPayment orderPayment)
        {
            if (orderPayment != null)
            {
                if (!string.IsNullOrEmpty(orderPayment.document_id))
                {
                    Order order = Helpers.GetOrderByIntegrationId(orderPayment.document_id);
                    if (order != null)
                    {
                        // Declared outside the try so that the error text can report the amount.
                        // It stays 0 if the conversion itself throws.
                        double captureAmountValue = 0;
                        try
                        {
                            var paymentController = new PaymentController();    //most easily to use available API action to capture payment
                            // The action is called directly rather than through the Web API
                            // pipeline, so it is given a request message of its own.
                            paymentController.Request = new HttpRequestMessage();
                            captureAmountValue = Converter.ToDouble(orderPayment.amount);
                            // Example: an amount of "250" on an order with currency rate 2.5
                            // captures 100.
                            captureAmountValue /= order.CurrencyRate;
                            IHttpActionResult res = paymentController.Capture(order.Id, captureAmountValue);

                            // Blocks on Result to run the action and read its body. The body is
                            // then deserialized so that its status can be compared with the name
                            // of the success state.
                            var result = res.ExecuteAsync(new System.Threading.CancellationToken()).Result;
                            string resultMsg = result.Content.ReadAsStringAsync().Result;
                            var captureResult = Converter.Deserialize<Dynamicweb.Ecommerce.Orders.Gateways.PaymentOperationResultModel>(resultMsg);
                            if (captureResult.Status == Dynamicweb.Ecommerce.Orders.OrderCaptureInfo.OrderCaptureState.Success.ToString())
                                return this.JsonString("OK", HttpStatusCode.OK);

                            string errMsg = $"Fail capture order with integration id = '{orderPayment.document_id}' with amount ({captureAmountValue}) Status:'{captureResult.Status}' Message:'{captureResult.Message}'";
                            return this.JsonString(errMsg, HttpStatusCode.OK);
                        }
                        catch (Exception ex)
                        {
                            string errMsg = $"Error capture order with integration id = '{orderPayment.document_id}' with amount ({captureAmountValue}) error: {ex.Message}";
                            Logger.Instance.Log(ErrorLevel.Error, errMsg);
                            return this.JsonString(errMsg, HttpStatusCode.OK);
                        }
                    }

                    string errorMessage = $"Dynamicweb order with integration order id = '{orderPayment.document_id}' can not be found";
                    Logger.Instance.Log(ErrorLevel.Error, errorMessage);
                    return this.JsonString(errorMessage, HttpStatusCode.OK);
                }
                return this.JsonString("orderPayment document_id parameter is null", HttpStatusCode.OK);
            }
            return this.JsonString("orderPayment parameter is null", HttpStatusCode.OK);
        }
    }

    public class ControllerRegistration : System.Web.Mvc.AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "MelriVik.WebAPI";
            }
        }
        public override void RegisterArea(System.Web.Mvc.AreaRegistrationContext context)
        {
            System.Web.Http.GlobalConfiguration.Configure(config => RegisterRoutes(config));
        }
        private void RegisterRoutes(System.Web.Http.HttpConfiguration config)
        {
            // The default controller drops the "Controller" suffix from the type name, so
            // LsPaymentController becomes LsPayment. The action segment is optional.
            config.Routes.MapHttpRoute("LS Payments API", "dwapi/lspayments/{action}", new { controller = nameof(LsPaymentController).Substring(0, nameof(LsPaymentController).Length - "Controller".Length), action = RouteParameter.Optional });
            config.Routes.MapHttpRoute("Cart validation API", "dwapi/cartvalidation/{action}", new { controller = nameof(CartController).Substring(0, nameof(CartController).Length - "Controller".Length), action = RouteParameter.Optional });
        }
    }

}
