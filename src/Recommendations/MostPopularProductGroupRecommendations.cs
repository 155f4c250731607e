/*
 * Picks one product group per card holder from product views recorded in the statistics tables
 * over the last days days. The query counts views per card and product, ranks each card's products
 * by that count and keeps the top-ranked ones. It then joins them to every group they belong to.
 * The rows are gathered per card id, and one group is chosen at random from each card's list, so
 * two runs on the same data can return different groups.
 */
using Dynamicweb.Data;
using System;
using System.Collections.Generic;

namespace SeldaBex.Recommendations
{ 
    public class MostPopularProductGroupRecommendations
    {
        public List<MostPopularProductGroupRecommendation> GetRecommendations(int days)
        {
            Dictionary<string, List<MostPopularProductGroupRecommendation>> cardIdToGroupList = new Dictionary<string, List<MostPopularProductGroupRecommendation>>();
            List<MostPopularProductGroupRecommendation> results = new List<MostPopularProductGroupRecommendation>();

            CommandBuilder builder = new CommandBuilder();

            builder.Add("select GroupId, GroupName, Statv2ObjectElement, AccessUser_CardID from EcomGroups");
            builder.Add("inner join EcomGroupProductRelation on GroupProductRelationGroupId = GroupId");
            builder.Add("inner join EcomProducts on ProductId = GroupProductRelationProductId");
            builder.Add("inner join");
            builder.Add("(");
            builder.Add("select Statv2ObjectElement, AccessUser_CardID, MAX(cnt) as MaxCount,");
            // Tied products share rank 1, so a card with two products at the same top count brings
            // in the groups of both.
            builder.Add("DENSE_RANK() OVER(PARTITION BY AccessUser_CardID ORDER BY MAX(cnt) desc) AS Row#");
            builder.Add("from");
            builder.Add("(");
            builder.Add("    select Statv2ObjectElement, AccessUser_CardID, Count(Statv2ObjectElement) as cnt from Statv2Session ");
            builder.Add("    inner join [Statv2Object] on Statv2SessionSessionId = Statv2ObjectSessionId");
            builder.Add("    inner join AccessUser on AccessUserId = Statv2SessionExtranetUserID");
            // Only sessions with a user id above zero, a user with a card id, and objects of type
            // 'eCom_Prod' are counted.
            builder.Add("    where Statv2SessionExtranetUserID > 0 ");
            builder.Add("    and IsNull(AccessUser_CardID, '') <> ''");
            builder.Add("    and Statv2ObjectType = 'eCom_Prod'");
            builder.Add("    AND Statv2ObjectTimestamp >= {0}", DateTime.Now.AddDays(-1 * days));
            builder.Add("    group by AccessUser_CardID, Statv2ObjectElement");
            builder.Add(") r");
            builder.Add("group by AccessUser_CardID, Statv2ObjectElement");
            builder.Add(") mr");
            builder.Add("on mr.Statv2ObjectElement = ProductId");
            builder.Add("where mr.Row# = 1");
            // Because the grouping includes the product, a group reached through two top products
            // appears twice. Example: tied products P1 in G1 and G2, and P2 in G1, give the list
            // G1, G2, G1, so G1 is picked two times in three.
            builder.Add("group by GroupId, GroupName, AccessUser_CardID, Statv2ObjectElement");

            using (var reader = Database.CreateDataReader(builder))
            {
                while (reader.Read())
                {
                    var cardId = Dynamicweb.Core.Converter.ToString(reader["AccessUser_CardID"]);
                    List<MostPopularProductGroupRecommendation> groupList = null;
                    // Each card id gets its own list on first sight, so every key has at least one
                    // entry.
                    if (!cardIdToGroupList.TryGetValue(cardId, out groupList))
                    {
                        groupList = new List<MostPopularProductGroupRecommendation>();
                        cardIdToGroupList.Add(cardId, groupList);
                    }

                    groupList.Add(new MostPopularProductGroupRecommendation()
                    {
                        CardId = Dynamicweb.Core.Converter.ToString(reader["AccessUser_CardID"]),
                        GroupName = Dynamicweb.Core.Converter.ToString(reader["GroupName"]),
                        GroupId = Dynamicweb.Core.Converter.ToString(reader["GroupId"])
                    });
                }
            }

            Random rnd = new Random();
            foreach (var cardId in cardIdToGroupList.Keys)
            {
                var groupList = cardIdToGroupList[cardId];
                // Next(count) returns a value from 0 to count - 1, so each entry in the list is
                // equally likely. The list is never empty, because a key is only added together
                // with a row.
                int index = rnd.Next(groupList.Count);
                results.Add(groupList[index]);
            }

            return results;
        }
    }
}
