/*
 * Builds discount rows from discounts fetched through ApiHandler and writes them as EcomDiscount
 * XML. AddDiscounts groups the fetched discounts by offer, value, minimum quantity and loyalty
 * scheme code. Each group becomes one row whose fields come from its first discount, and whose
 * product list comes from every member. A discount id is reused when an existing EcomDiscount row
 * matches the same composite key; otherwise a new id is taken by incrementing a lazily read
 * identity counter. Discounts with a scheme code are bound to a loyalty user group under the
 * configured parent group, and each also yields at most one matching copy with no group.
 */
using Dynamicweb.Data;
using Dynamicweb.Ecommerce;
using Dynamicweb.Security.UserManagement;
using SeldaBex.EcommerceService;
using SeldaBex.Extensions;
using System;
using System.Collections.Generic;
using Dynamicweb.Core;
using System.Data;
using System.Linq;
using System.Xml;

namespace SeldaBex.ScheduledTaskAddIn.DataHelpers
{
    class DiscountsHelper
    {
        /// <summary>
        /// -1 means the counter has not been read yet; the LastDiscountId getter then loads the
        /// table's current identity value.
        /// </summary>
        private long _lastDiscountId = -1;
        /// <summary>
        /// Maps "externalId.groupId.percentage.minQuantity" to DiscountId. It stays null until
        /// ExistingDiscounts is first read and is never reloaded for this instance.
        /// </summary>
        internal Dictionary<string, long> _existingDiscounts;
        private long LastDiscountId
        {
            get
            {
                if (_lastDiscountId == -1)
                {
                    object value = Database.ExecuteScalar(CommandBuilder.Create("SELECT IDENT_CURRENT('EcomDiscount')"));
                    // A DBNull result starts the counter at 0, so the first id allocated by
                    // AddDiscounts is 1.
                    _lastDiscountId = value != DBNull.Value ? Converter.ToInt64(value) : 0;
                }
                return _lastDiscountId;
            }
            set
            {
                _lastDiscountId = value;
            }
        }

        internal Dictionary<string, long> ExistingDiscounts
        {
            get
            {
                if (_existingDiscounts == null)
                {
                    // The column is created first because the SELECT below names it and would fail
                    // on a table without it.
                    AddCustomField("EcomDiscount", "DiscountExternalId");
                    string sql = "SELECT [DiscountId], [DiscountAccessUserGroupId], [DiscountExternalId], [DiscountPercentage], [DiscountProductQuantity] FROM [EcomDiscount] WHERE [DiscountExternalId] IS NOT NULL AND [DiscountExternalId] <> ''";
                    _existingDiscounts = new Dictionary<string, long>();
                    using (IDataReader reader = Database.CreateDataReader(CommandBuilder.Create(sql)))
                        while (reader.Read())
                        {
                            string discountExternalId = reader["DiscountExternalId"].ToString();
                            string accessUserGroupId = reader["DiscountAccessUserGroupId"].ToString();
                            string discountPercentage = Converter.ToDecimal(reader["DiscountPercentage"]).ToString("0.##");
                            decimal minQuantity = Converter.ToDecimal(reader["DiscountProductQuantity"]);
                            minQuantity = GetMinimumQuantity(minQuantity);
                            // Example: external id "OFF1", a NULL group (read as ""), percentage
                            // 10.50 and quantity 0 (clamped to 1) give "OFF1..10.5.1".
                            // AddDiscounts builds its lookup keys in the same format.
                            string key = $"{discountExternalId}.{accessUserGroupId}.{discountPercentage}.{minQuantity.ToString("0.##")}";
                            // When two rows share a key, the first DiscountId read is kept.
                            if (!_existingDiscounts.ContainsKey(key))
                            {
                                _existingDiscounts.Add(key, Converter.ToInt64(reader["DiscountId"]));
                            }
                        }
                }
                return _existingDiscounts;
            }
        }

        /// <summary>
        /// Maps the child groups of the loyalty parent group by name. Dictionary.Add throws if two
        /// children share a name.
        /// </summary>
        private Dictionary<string, Group> GetLoyaltyGroups(int loyaltyClubGroupId)
        {
            var dic = new Dictionary<string, Group>();
            foreach (var group in Group.GetGroups().Where(g => g.ParentID == loyaltyClubGroupId))
            {
                dic.Add(group.Name, group);
            }
            return dic;
        }

        private Dictionary<string, List<ReplDiscount>> GetDiscountGroups(string shopId, string serviceUrl)
        {
            Dictionary<string, List<ReplDiscount>> res = new Dictionary<string, List<ReplDiscount>>();
            var discounts = ApiHandler.GetAllDiscounts(shopId, serviceUrl);
            foreach (var discount in discounts)
            {
                // Discounts that share this key land in the same list in fetch order. Value and
                // quantity use their default ToString here, not the "0.##" format used for
                // ExistingDiscounts keys.
                var key = discount.OfferNo + "." + discount.DiscountValue.ToString() + "." + discount.MinimumQuantity.ToString() + "." + discount.LoyaltySchemeCode;
                List<ReplDiscount> list = null;
                if(res.TryGetValue(key, out list))
                {
                    list.Add(discount);
                }
                else
                {
                    list = new List<ReplDiscount>();
                    list.Add(discount);
                    res.Add(key, list);
                }           
            }
            return res;
        }

        internal void AddDiscounts(XmlWriter xml, string shopId, string serviceUrl, string language, List<string> lsProductIds, string destinationShop, Dictionary<string, KeyValuePair<string, string>> variants)
        {
            string loyaltyClubGroup = Helpers.GetLoyaltyClubGroup();
            // The import cannot assign scheme-bound discounts without a parent group, so it stops
            // with an exception.
            if (string.IsNullOrEmpty(loyaltyClubGroup))
            {
                throw new Exception("Loyalty group is not selected in the live integration configuration - please select loyalty group in order to complete import.");
            }

            // int.Parse throws if the configured value is not numeric.
            int loyaltyClubGroupId = int.Parse(loyaltyClubGroup);
            var loyaltyClubParentGroup = Group.GetGroupByID(loyaltyClubGroupId);
            var loyaltyGroupsByName = GetLoyaltyGroups(loyaltyClubGroupId);
            var discountGroups = GetDiscountGroups(shopId, serviceUrl);
            var priority = 1;
            if (discountGroups.Values.Count > 0)
            {
                // Priority is one more than the highest PriorityNo fetched. Example: a maximum of
                // 5 gives 6, so PriorityNo 5 becomes DiscountPriority 1 and PriorityNo 1 becomes
                // 5. This reverses the order.
                priority = discountGroups.Values.Max(d => d.Count > 0 ? d.Max(l => l.PriorityNo) : 0) + 1;
            }

            List<Dictionary<string, object>> generatedDiscounts = new List<Dictionary<string, object>>();
            // Holds group-less keys that already have a copy, so several scheme codes of one offer
            // produce a single copy without a group.
            List<string> processedGroupKeys = new List<string>();
            foreach (var discounts in discountGroups.Values)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                Dictionary<string, object> discountValues = null;
                List<Tuple<string, string>> variantValues = new List<Tuple<string, string>>();
                foreach (var discount in discounts)
                {
                    // Row fields are filled only from the group's first discount; later members
                    // only contribute item and variant pairs.
                    if (values.Count == 0)
                    {
                        values.Add("DiscountExternalId", discount.OfferNo);
                        values.Add("DiscountName", discount.Description);
                        values.Add("DiscountDescription", discount.Details);
                        values.Add("DiscountDiscountType", PriceCalculation.Enums.DiscountType.CampaignDiscount);
                        values.Add("DiscountType", DiscountType.Percentage);
                        values.Add("DiscountPercentage", discount.DiscountValue);
                        // SqlDateTime.MinValue means no date, so the column is left out rather
                        // than written.
                        if (discount.FromDate.CompareTo(System.Data.SqlTypes.SqlDateTime.MinValue.Value) != 0)
                            values.Add("DiscountValidFrom", discount.FromDate);
                        if (discount.ToDate.CompareTo(System.Data.SqlTypes.SqlDateTime.MinValue.Value) != 0)
                            values.Add("DiscountValidTo", discount.ToDate);
                        decimal minQuantity = GetMinimumQuantity(discount.MinimumQuantity);
                        values.Add("DiscountProductQuantity", minQuantity);
                        values.Add("DiscountActive", true);
                        values.Add("DiscountLanguageId", language);
                        values.Add("DiscountPriority", priority - discount.PriorityNo);
                        values.Add("DiscountStopFurtherProcessing", true);
                        values.Add("DiscountShopId", destinationShop);
                        values.Add("DiscountExtenderType", "SeldaBex.MelriVikDiscountExtender");
                        values.Add("DiscountExtenderSettings", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Parameters addin=\"SeldaBex.MelriVikDiscountExtender\" />");
                        values.Add("DiscountCampaignName", (int)discount.Type);
                        // Without a scheme code the row gets a null user group.
                        if (string.IsNullOrEmpty(discount.LoyaltySchemeCode))
                        {
                            values.Add("DiscountAccessUserGroupId", null);
                        }
                        else
                        {
                            Group loyaltyGroup = null;
                            if (loyaltyGroupsByName.ContainsKey(discount.LoyaltySchemeCode))
                            {
                                loyaltyGroup = loyaltyGroupsByName[discount.LoyaltySchemeCode];
                            }
                            else
                            {
                                // An unknown scheme code creates and saves a new group under the
                                // parent. It is added to the map so later groups reuse it.
                                loyaltyGroup = new Group();
                                loyaltyGroup.Name = discount.LoyaltySchemeCode;
                                loyaltyGroup.Parent = loyaltyClubParentGroup;
                                loyaltyGroup.Save();
                                loyaltyGroupsByName.Add(discount.LoyaltySchemeCode, loyaltyGroup);
                            }
                            values.Add("DiscountAccessUserGroupId", loyaltyGroup.ID);
                        }

                        long discountId;
                        // String.Format renders a null group id as an empty string, which matches
                        // the "" that ExistingDiscounts reads from a NULL column.
                        if (!ExistingDiscounts.TryGetValue(string.Format("{0}.{1}.{2}.{3}", discount.OfferNo, values["DiscountAccessUserGroupId"], discount.DiscountValue.ToString("0.##"), (minQuantity).ToString("0.##")), out discountId))
                        {
                            // No existing row matches, so a fresh id is taken from the counter.
                            LastDiscountId++;
                            discountId = LastDiscountId;
                        }
                        values.Add("DiscountId", discountId);

                        object loyaltyGroupId;
                        // Only rows bound to a user group get a group-less copy.
                        if (values.TryGetValue("DiscountAccessUserGroupId", out loyaltyGroupId) && loyaltyGroupId != null && !string.IsNullOrEmpty(loyaltyGroupId.ToString()))
                        {
                            // The group part is empty, as in "OFF1..10.5.1", so the key matches an
                            // existing row that has no user group.
                            var groupKey = discount.OfferNo + "." + string.Empty + "." + discount.DiscountValue.ToString("0.##") + "." + minQuantity.ToString("0.##");
                            if (!processedGroupKeys.Contains(groupKey))
                            {
                                discountId = 0;
                                if (!ExistingDiscounts.TryGetValue(groupKey, out discountId))
                                {
                                    LastDiscountId++;
                                    discountId = LastDiscountId;
                                }
                                // The copy is taken before DiscountProductsAndGroups is set; both
                                // rows receive the same product string below.
                                discountValues = new Dictionary<string, object>(values);
                                discountValues["DiscountAccessUserGroupId"] = null;
                                discountValues["DiscountId"] = discountId;
                                processedGroupKeys.Add(groupKey);
                            }
                        }                        
                    }

                    // Every member is recorded, including the first.
                    variantValues.Add(new Tuple<string, string>(discount.ItemId, discount.VariantId));
                }
                if (variantValues.Count > 0)
                {
                    string itemIds = string.Empty;
                    foreach (var variantValue in variantValues)
                    {
                        // An item is kept only if it is in lsProductIds or already in
                        // EcomProducts. Example: item "1000" with variant "V1" gives
                        // "[p:1000,<mapped variant>]", and with no variant it gives "[p:1000,]".
                        if (ProductsHelper.IsProductFound(variantValue.Item1, lsProductIds))
                        {
                            if (!string.IsNullOrEmpty(variantValue.Item2))
                            {
                                itemIds += "[p:" + variantValue.Item1 + "," + GetItemVariantId(variantValue.Item1, variantValue.Item2, variants) + "]";
                            }
                            else
                            {
                                itemIds += "[p:" + variantValue.Item1 + ",]";
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(itemIds))
                    {
                        // A group whose items were all filtered out produces no row.
                        string discountProductsAndGroups = "[some]" + itemIds;
                        values.Add("DiscountProductsAndGroups", discountProductsAndGroups);
                        generatedDiscounts.Add(values);
                        if (discountValues != null && discountValues.Keys.Count > 0)
                        {
                            discountValues.Add("DiscountProductsAndGroups", discountProductsAndGroups);
                            generatedDiscounts.Add(discountValues);
                        }
                    }
                    else if (discountValues != null)
                    {
                        // The group-less copy was not made, so a later scheme group of the offer may make it.
                        processedGroupKeys.RemoveAt(processedGroupKeys.Count - 1);
                    }
                }
            }

            // All generated rows are written at once. The product cache is then cleared so its
            // next read reloads EcomProducts.
            Helpers.WrapInXml("EcomDiscount", generatedDiscounts, xml);
            generatedDiscounts = null;

            ProductsHelper.ClearCache();
            discountGroups = null;
        }

        /// <summary>
        /// Looks up the variant map by "itemId,variantId". A hit returns its Value passed through
        /// CleanInput; a null map or a miss returns the raw variantId.
        /// </summary>
        private string GetItemVariantId(string itemId, string variantId, Dictionary<string, KeyValuePair<string, string>> variants)
        {
            string variantUniqId = itemId + "," + variantId;
            if(variants != null)
            {
                KeyValuePair<string, string> variant;
                if(variants.TryGetValue(variantUniqId, out variant))
                {
                    return variant.Value.CleanInput();
                }
            }
            return variantId;
        }

        /// <summary>
        /// Reads one row only to learn the table's columns, and adds the column as NVARCHAR(255)
        /// when it is missing.
        /// </summary>
        private void AddCustomField(string tableName, string columnName)
        {
            using (var ds = Database.CreateDataSet(CommandBuilder.Create($"SELECT TOP 1 * FROM [{tableName}]")))
            {
                if (!ds.Tables[0].Columns.Contains(columnName))
                {
                    var query = $"ALTER TABLE [{tableName}] ADD [{columnName}] NVARCHAR(255)";
                    Database.ExecuteNonQuery(CommandBuilder.Create(query));
                }
            }
        }

        /// <summary>
        /// Clamps quantities below 1 to 1. Example: 0 or 0.5 become 1, and 3 stays 3.
        /// </summary>
        private decimal GetMinimumQuantity(decimal quantity)
        {
            if (quantity < 1)
            {
                quantity = 1;
            }
            return quantity;
        }
    }
}
