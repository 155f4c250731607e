/*
 * Recommendation that names one product group by id and name. It serializes as a
 * MostPopularProductGroupRecommendation element with GroupId and GroupName children; card and
 * store come from the Recommendation base.
 */
using System.Xml.Linq;

namespace SeldaBex.Recommendations
{
    public class MostPopularProductGroupRecommendation : Recommendation
    {
        public MostPopularProductGroupRecommendation() : base(RecommendationType.MostPopularProductGroup)
        {
        }

        public string GroupId { get; set; }
        public string GroupName { get; set; }

        public override XElement GetXElement()
        {
            return new XElement("MostPopularProductGroupRecommendation",
                new XElement("GroupId", GroupId),
                new XElement("GroupName", GroupName)
                );
        }
    }
}
