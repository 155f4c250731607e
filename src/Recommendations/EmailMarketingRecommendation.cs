/*
 * Recommendation that carries an email's id and subject plus the links clicked in it with their
 * click counts. GetXElement serializes it as an EmailMarketingRecommendation element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SeldaBex.Recommendations
{
    public class EmailMarketingRecommendation : Recommendation
    {
        public EmailMarketingRecommendation() : base(RecommendationType.EmailActivity) { }
        public int EmailId { get; set; }

        public string EmailSubject { get; set; }

        public List<KeyValuePair<string, int>> ClickedLinks { get; set; }

        public override XElement GetXElement()
        {
            return new XElement("EmailMarketingRecommendation",
                    new XElement("EmailId", EmailId),
                    new XElement("EmailSubject", EmailSubject),
                    ClickedLinks.Count > 0 ? new XElement("ClickedLinks",
                        from link in ClickedLinks
                        select new XElement("ClickedLink",
                        new XElement("Url", link.Key),
                        new XElement("Clicked", link.Value))
                   ) : null
                );
        }
    }
}
