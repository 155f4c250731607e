/*
 * Abstract base for the recommendation kinds. The type is fixed at construction, the card and
 * store ids are held here, and each subclass must serialize itself as an XElement.
 */
using System.Xml.Linq;

namespace SeldaBex.Recommendations
{
    public abstract class Recommendation
    {
        public abstract XElement GetXElement();

        public Recommendation(RecommendationType type)
        {
            Type = type;
        }

        public RecommendationType Type { get;}
        public string CardId { get; set; }
        public string StoreId { get; set; }
    }
}
