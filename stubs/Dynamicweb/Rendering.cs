// Stand-in for the Dynamicweb platform's API: templates, template extenders, the page view and Web API helpers.
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;

namespace Dynamicweb.Rendering
{
    /// <summary>A template's tags and loops; each committed loop iteration keeps its own tags.</summary>
    public class Template
    {
        private readonly string html;
        private readonly Dictionary<string, Template> loops = new Dictionary<string, Template>();

        public Template(string html = "") { this.html = html ?? string.Empty; }

        public Dictionary<string, object> Tags { get; private set; } = new Dictionary<string, object>();
        public List<Dictionary<string, object>> Iterations { get; } = new List<Dictionary<string, object>>();

        public void SetTag(string name, object value) => Tags[name] = value;

        public bool LoopExists(string name) => html.Contains("<!--@LoopStart(" + name + ")-->");

        public Template GetLoop(string name)
        {
            if (!loops.TryGetValue(name, out var loop)) loops[name] = loop = new Template();
            return loop;
        }

        public void CommitLoop()
        {
            Iterations.Add(Tags);
            Tags = new Dictionary<string, object>();
        }
    }

    /// <summary>The base of a product template extender; the platform sets the product and view before ExtendTemplate.</summary>
    public abstract class ProductTemplateExtender
    {
        public Ecommerce.Products.Product Product { get; set; }
        public bool IsDetailView { get; set; }
        public abstract void ExtendTemplate(Template template);
    }
}

namespace Dynamicweb.UserManagement.Frontend
{
    public abstract class UserTemplateExtender
    {
        public abstract void ExtendTemplate(Rendering.Template template);
    }
}

namespace Dynamicweb.Frontend
{
    /// <summary>The page being shown in the current request.</summary>
    public class PageView
    {
        private const string Key = "Dynamicweb.PageView";

        public Content.Area Area { get; set; }

        public static PageView Current() => HttpContext.Current?.Items[Key] as PageView;

        /// <summary>The host's part: makes the page view the current request's.</summary>
        public static void SetCurrent(PageView pageView) => HttpContext.Current.Items[Key] = pageView;
    }

    public class PageViewContext { }
}

namespace Dynamicweb.Ecommerce.WebAPI
{
    public static class ApiControllerExtensions
    {
        public static IHttpActionResult JsonString(this ApiController controller, string text, HttpStatusCode status) =>
            new ResponseMessageResult(new HttpResponseMessage(status) { Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(text), Encoding.UTF8, "application/json") });
    }
}

namespace Dynamicweb.Ecommerce.WebAPI.Controllers
{
    public class PaymentController : ApiController
    {
        /// <summary>Captures the amount through the order's payment, answering with a PaymentOperationResultModel.</summary>
        public IHttpActionResult Capture(string orderId, double amount)
        {
            var order = Services.Orders.GetById(orderId);
            var capture = order == null ? null : Services.Payments.GetPayment(order.PaymentMethodId, order.LanguageId)?.CaptureObject;
            var result = capture == null
                ? new Orders.Gateways.PaymentOperationResultModel { Status = Orders.OrderCaptureInfo.OrderCaptureState.Failed.ToString(), Message = "The order's payment cannot be captured" }
                : capture.Capture(order, amount) is Orders.OrderCaptureInfo info ? new Orders.Gateways.PaymentOperationResultModel { Status = info.State.ToString(), Message = info.Message } : null;
            return new ResponseMessageResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(result), Encoding.UTF8, "application/json") });
        }
    }
}
