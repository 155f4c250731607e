using System.Collections.Generic;
using SeldaBex.Recommendations;
using Xunit;

namespace SeldaBex.Tests
{
    public class RecommendationTests
    {
        [Fact]
        public void EmailMarketingRecommendationWritesClickedLinksOnlyWhenThereAreAny()
        {
            var recommendation = new EmailMarketingRecommendation { EmailId = 7, EmailSubject = "Spring", ClickedLinks = new List<KeyValuePair<string, int>>() };
            Assert.Equal("<EmailMarketingRecommendation><EmailId>7</EmailId><EmailSubject>Spring</EmailSubject></EmailMarketingRecommendation>",
                recommendation.GetXElement().ToString(System.Xml.Linq.SaveOptions.DisableFormatting));

            recommendation.ClickedLinks.Add(new KeyValuePair<string, int>("/offers", 3));
            var links = recommendation.GetXElement().Element("ClickedLinks").Elements("ClickedLink");
            Assert.Collection(links, link =>
            {
                Assert.Equal("/offers", (string)link.Element("Url"));
                Assert.Equal(3, (int)link.Element("Clicked"));
            });
        }
    }
}
