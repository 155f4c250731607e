/*
 * Models an abandoned-cart recommendation holding one product id, which GetXElement serializes as
 * an XML element with a single ProductId child.
 */
using System.Xml.Linq;

namespace SeldaBex.Recommendations
{
    public class AbandonedCartRecommendation : Recommendation
    {
        public string ProductId { get; set; }

        public AbandonedCartRecommendation() : base(RecommendationType.AbandonedCarts)
        {
        }

        public override XElement GetXElement()
        {
            return new XElement("AbandonedСartRecommendation", new XElement("ProductId", ProductId));
        }
    }
}
