/*
 * Caches product ids and syncs attributes fetched through ApiHandler into product custom fields,
 * field options, and the "Products" index query and facets. GetLSAttributes supplies the attribute
 * list that CreateProductCustomFields and CreateFacets consume. Both derive a system name from
 * each attribute code with RemoveSpecialCharacters, which keeps the field, query parameter and
 * facet names aligned. ExistingProducts is a static cache shared by all callers; it loads once and
 * is reset only by ClearCache.
 */
using Dynamicweb.Data;
using Dynamicweb.Indexing.Querying;
using Dynamicweb.Indexing.Querying.Expressions;
using Dynamicweb.Indexing.Querying.Faceting;
using SeldaBex.EcommerceService;
using SeldaBex.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using Dynamicweb.Ecommerce.Products;
using System.Linq;
using Dynamicweb.Security.UserManagement.Common.CustomFields;

namespace SeldaBex.ScheduledTaskAddIn.DataHelpers
{
    class ProductsHelper
    {
        /// <summary>
        /// Static, so it is shared by every caller. It is null until first read or after
        /// ClearCache.
        /// </summary>
        internal static HashSet<string> _existingProducts;

        internal static HashSet<string> ExistingProducts
        {
            get
            {
                if (_existingProducts == null)
                {
                    // Products added after this load are not seen until ClearCache is called.
                    string query = "Select Distinct(ProductId) From EcomProducts";
                    _existingProducts = new HashSet<string>();
                    using (IDataReader reader = Database.CreateDataReader(CommandBuilder.Create(query)))
                        while (reader.Read())
                            _existingProducts.Add(reader["ProductId"].ToString());
                }

                return _existingProducts;
            }
        }

        internal static bool IsExistingDynamicwebProduct(string productId)
        {
            return ExistingProducts.Contains(productId);
        }

        internal static void ClearCache()
        {
            _existingProducts = null;
        }

        /// <summary>
        /// The incoming list is searched first with a linear scan, and the cached EcomProducts ids
        /// are searched second.
        /// </summary>
        internal static bool IsProductFound(string productId, List<string> lsProductIds)
        {
            if (lsProductIds.Contains(productId))
            {
                return true;
            }
            return IsExistingDynamicwebProduct(productId);
        }

        internal static List<ReplAttribute> GetLSAttributes(string shopId, string url)
        {
            List<ReplAttribute> lsAttributes = null;
            try
            {                
                // API failures are rethrown with context, and a null result becomes an empty list
                // so callers can always enumerate it.
                lsAttributes = ApiHandler.GetAttributes(shopId, url, 2000);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get attributes failed", ex);
            }
            if (lsAttributes == null)
            {
                lsAttributes = new List<ReplAttribute>();
            }
            return lsAttributes;
        }

        /// <summary>
        /// For each attribute, finds a field by case-insensitive system name and creates it if
        /// missing. Fields of type 15, which GetFieldType returns for value types 5 and 7, then get
        /// their options created or synced.
        /// </summary>
        internal static void CreateProductCustomFields(string shopId, string url, string languageId, IEnumerable<ReplAttribute> lsAttributes)
        {
            var fields = ProductField.GetProductFields();
            List<ReplAttributeOptionValue> lsAttributesOptions = null;
            try
            {
                lsAttributesOptions = ApiHandler.GetAttributeOptions(shopId, url, 2000);
            }
            catch (Exception ex)
            {
                throw new Exception("API call to get attribute options failed", ex);
            }
            foreach (var lsAttribute in lsAttributes)
            {
                var field = fields.FirstOrDefault(f => string.Equals(f.SystemName, lsAttribute.Code.RemoveSpecialCharacters(), StringComparison.OrdinalIgnoreCase));
                if (field == null)
                {
                    field = new ProductField();
                    string fieldName = lsAttribute.Code.RemoveSpecialCharacters();
                    field.SystemName = fieldName;
                    field.Description = lsAttribute.Description;
                    field.Name = string.IsNullOrEmpty(lsAttribute.Description) ? lsAttribute.Code : lsAttribute.Description;
                    field.TemplateName = fieldName;
                    field.TypeId = GetFieldType(lsAttribute.ValueType);
                    field.Save(string.Empty);
                    // The new field is added to the local list, so a later attribute whose cleaned
                    // code is the same finds it instead of creating another.
                    fields.Add(field);

                    if (field.TypeId == 15)
                    {
                        // Deleted options are skipped. An option is marked default when its value
                        // equals the attribute's DefaultValue. Codes are compared case-sensitively
                        // here, unlike the field lookup.
                        foreach (var option in lsAttributesOptions.Where(o => !o.IsDeleted && string.Equals(o.Code, lsAttribute.Code)))
                        {
                            CreateFieldOption(field.Id, option.Value, lsAttribute.DefaultValue == option.Value, option.Sequence, languageId);
                        }
                    }
                }
                else
                {
                    if (field.TypeId == 15)
                    {
                        var existingFieldOptions = FieldOption.GetOptionsByFieldId(field.Id);
                        List<FieldOption> toRemove = new List<FieldOption>();
                        // This sync runs in two passes. First, local options whose value does not
                        // appear among the attribute's options are removed. Then each remote
                        // option is applied.
                        var attributeOptions = lsAttributesOptions.Where(o => string.Equals(o.Code, lsAttribute.Code));
                        foreach (var option in existingFieldOptions)
                        {
                            var matchingOption = attributeOptions.FirstOrDefault(lo => lo.Value == option.Value);
                            if (matchingOption == null)
                            {
                                toRemove.Add(option);
                            }
                        }
                        if (toRemove.Count > 0)
                        {
                            foreach (var rem in toRemove)
                            {
                                FieldOption.Delete(rem.Id);
                            }
                            // The list is reloaded so the second pass does not match options that
                            // were just deleted.
                            existingFieldOptions = FieldOption.GetOptionsByFieldId(field.Id);
                        }
                        foreach (var lsOption in attributeOptions)
                        {
                            // A local option with the same value is left as is, so its sort order
                            // and default flag are not updated.
                            var localOption = existingFieldOptions.FirstOrDefault(eo => eo.Value == lsOption.Value);
                            if (lsOption.IsDeleted)
                            {
                                if (localOption != null)
                                {
                                    localOption.Delete();
                                }
                            }
                            else
                            {
                                if (localOption == null)
                                {
                                    CreateFieldOption(field.Id, lsOption.Value, lsAttribute.DefaultValue == lsOption.Value, lsOption.Sequence, languageId);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the option with Name equal to Value, then saves a translation in the given
        /// language using the option's Id read after Save.
        /// </summary>
        private static void CreateFieldOption(string fieldId, string value, bool isDefault, int sort, string languageId)
        {
            FieldOption option = new FieldOption();
            option.FieldId = fieldId;
            option.Name = value;
            option.IsDefault = isDefault;
            option.Sort = sort;
            option.Value = value;
            option.Save();
            FieldOptionTranslation trans = new FieldOptionTranslation();
            trans.OptionId = option.Id;
            trans.Name = option.Name;
            trans.LanguageId = languageId;
            trans.Save();
        }

        private static int GetFieldType(int lsValueType)
        {
            // Example: value types 1 and 2 give 7, 3 gives 4, 5 and 7 give 15, and anything else,
            // such as 6, gives 2.
            switch (lsValueType)
            {
                case 1:
                case 2:
                    return 7;
                case 3:
                    return 4;
                case 5:
                case 7:
                    return 15;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Works in two passes with the same structure: first the query, then the facets. Each pass
        /// adds entries only for attributes that lack them and saves only if something was added.
        /// </summary>
        internal static void CreateFacets(IEnumerable<ReplAttribute> lsAttributes)
        {
            QueryService queryService = new QueryService();
            var area = "Products";
            var productsIndex = "Products";
            var productsFacetsIndex = "Products";
            var query = queryService.LoadQuery(area, productsIndex);
            if (query != null)
            {
                var queryWasUpdated = false;
                var queryParameters = query.Parameters.ToList();
                foreach (var lsAttribute in lsAttributes)
                {
                    var systemName = lsAttribute.Code.RemoveSpecialCharacters();
                    // Parameter names are matched exactly, including case, whereas facets below
                    // are matched case-insensitively.
                    if (!queryParameters.Any(p => p.Name == systemName))
                    {
                        QueryParameter queryParameter = new QueryParameter();
                        queryParameter.Name = systemName;
                        queryParameter.TypeName = typeof(string[]).ToString();
                        queryParameters.Add(queryParameter);
                        queryWasUpdated = true;
                        // When the expression is not a GroupExpression, the parameter is still
                        // added, but no Contains condition is added for it.
                        if (query.Expression != null && query.Expression is GroupExpression)
                        {
                            var group = (GroupExpression)query.Expression;
                            var leftExpression = Expression.Field("CustomField_" + systemName, "CustomField");
                            var rightExpression = Expression.Parameter(systemName);

                            group.Expressions.Add(Expression.Binary(OperatorType.Contains, leftExpression, rightExpression));
                        }
                    }
                }
                if (queryWasUpdated)
                {
                    query.Parameters = queryParameters;
                    // Saved once after all attributes are processed.
                    queryService.SaveQuery(query.FileName, query);
                }
            }

            var facetsIndex = queryService.LoadFacets(area, productsFacetsIndex);
            if (facetsIndex != null)
            {
                var facetWasUpdated = false;
                var facets = facetsIndex.Items.ToList();
                foreach (var lsAttribute in lsAttributes)
                {
                    var systemName = lsAttribute.Code.RemoveSpecialCharacters();
                    // A facet counts as present when its type is "Field" and it targets
                    // CustomField_<systemName>.
                    if (!facets.Any(f => string.Equals(f.TypeName, "Field", StringComparison.OrdinalIgnoreCase) && string.Equals(f.Field, "CustomField_" + systemName, StringComparison.OrdinalIgnoreCase)))
                    {
                        Facet facet = new Facet();
                        facet.Field = "CustomField_" + systemName;
                        facet.TypeName = "Field";
                        // The display name falls back to the code when there is no description.
                        facet.Name = !string.IsNullOrEmpty(lsAttribute.Description) ? lsAttribute.Description : lsAttribute.Code;
                        facet.QueryParameter = systemName;
                        facet.RenderType = new FacetRenderType("Checkboxes", "Checkboxes");
                        facet.Options = new List<FacetOption>();
                        facets.Add(facet);
                        facetWasUpdated = true;
                    }
                }
                if (facetWasUpdated)
                {
                    facetsIndex.Items = facets;
                    queryService.SaveFacets(facetsIndex.FileName, facetsIndex);
                }
            }
        }
    }
}
