/*
 * Produces recommendation XML files. CreateRecommendations parses the type name and gathers
 * recommendations from the matching source, or from all three sources for any other enum value.
 * For a single store, old files are deleted and one file is written for that store. For
 * "AllStores", one file is written per store in lsStores, holding that store's recommendations
 * plus those with no store id.
 */
using SeldaBex.EcommerceService;
using Dynamicweb.Scheduling;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SeldaBex.Recommendations
{
    public class RecommendationsManager
    {
        public void CreateRecommendations(string store, int days, string type, string outputFolder, List<Store> lsStores)
        {
            // Enum.Parse is case-sensitive here and throws for a name that is not a
            // RecommendationType member.
            RecommendationType recommendationType = (RecommendationType)Enum.Parse(typeof(RecommendationType), type);
            // Only the exact text "AllStores" selects the per-store split; any other value is used
            // as a single store id.
            bool allStores = (store == "AllStores");

            List<Recommendation> recommendationsToSave = new List<Recommendation>();

            switch (recommendationType)
            {
                case RecommendationType.AbandonedCarts:

                    var abandoned = new AbandonedCartsRecommendations();
                    // "AllStores" is passed as null, which drops the shop filter in the
                    // abandoned-cart query. The other sources take no store.
                    recommendationsToSave.AddRange(abandoned.GetRecommendations(allStores ? null : store, days));
                    break;
                case RecommendationType.MostPopularProductGroup:

                    var mostPopular = new MostPopularProductGroupRecommendations();
                    recommendationsToSave.AddRange(mostPopular.GetRecommendations(days));
                    break;
                case RecommendationType.EmailActivity:

                    var email = new EmailMarketingRecommendations();
                    recommendationsToSave.AddRange(email.GetRecommendations(days));
                    break;
                default:

                    recommendationsToSave.AddRange(new AbandonedCartsRecommendations().GetRecommendations(allStores ? null : store, days));

                    recommendationsToSave.AddRange(new MostPopularProductGroupRecommendations().GetRecommendations(days));

                    recommendationsToSave.AddRange(new EmailMarketingRecommendations().GetRecommendations(days));
                    break;
            }

            // When nothing was found, no files are deleted or written, so the previous output
            // remains.
            if (recommendationsToSave.Count > 0)
            {
                if (!allStores)
                {
                    DeleteOldRecommendations(outputFolder);
                    SaveRecommendations(recommendationsToSave, outputFolder, store);
                }
                else
                {
                    var stores = lsStores.Select(s => s.Id);
                    // The email and product-group sources leave StoreId unset, so any of their
                    // entries makes this true. Old files are kept only when every entry is an
                    // abandoned cart whose shop is outside lsStores.
                    if (recommendationsToSave.Any(r => string.IsNullOrEmpty(r.StoreId) || stores.Contains(r.StoreId)))
                    {
                        //delete only if there's at least one recommendation which can be split by store
                        DeleteOldRecommendations(outputFolder);
                    }
                    foreach (var id in stores)
                    {
                        // Store ids match case-insensitively here. A store with no matching
                        // entries gets no file, because SaveRecommendations writes nothing for
                        // empty input.
                        SaveRecommendations(recommendationsToSave.Where(r => string.IsNullOrEmpty(r.StoreId) || string.Equals(r.StoreId, id, StringComparison.OrdinalIgnoreCase)), outputFolder, id);
                    }
                }
            }
        }

        private void SaveRecommendations(IEnumerable<Recommendation> recommendations, string outputFolder, string store)
        {
            XElement root = new XElement("Recommendations");

            // Count() enumerates the lazy query passed in; with nothing to save, no file is
            // written.
            if (recommendations.Count() > 0)
            {
                // Card ids are sorted and then made distinct, giving one Card element per card id
                // in ascending order, each holding all recommendations for that card.
                foreach (var cardId in recommendations.Select(r => r.CardId).OrderBy(r => r).Distinct())
                {
                    XElement cardElement = new XElement("Card", new XAttribute("CardId", cardId));

                    foreach (var r in recommendations.Where(r => r.CardId == cardId))
                    {
                        cardElement.Add(r.GetXElement());
                    }

                    root.Add(cardElement);
                }

                // The file is named after the safe store name plus " recommendations.xml", which
                // is the pattern DeleteOldRecommendations removes. Example: store "S1" gives "S1
                // recommendations.xml".
                var safeStore = Task.MakeSafeFileName(store);

                root.Save(outputFolder + "\\" + safeStore + " recommendations.xml");
            }
        }

        private void DeleteOldRecommendations(string outputFolder)
        {
            if (Directory.Exists(outputFolder))
            {
                var dir = new DirectoryInfo(outputFolder);

                // Only files matching "* recommendations.xml" are deleted. If the folder does not
                // exist, nothing is deleted.
                foreach (var file in dir.EnumerateFiles("* recommendations.xml"))
                {
                    file.Delete();
                }
            }
        }

    }
}
