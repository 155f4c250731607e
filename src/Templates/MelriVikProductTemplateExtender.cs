/*
 * On product detail views, applies the shop choice from the request, renders multi-buy discounts
 * when the template has that loop, and sets the product's stock for the current store. Stock
 * results, including misses, are kept in the context's Items under a key built from product number
 * and store, so repeat renders of the same product and store skip the remote lookup. The shop
 * selection step runs before the store is read.
 */
using Context = Dynamicweb.Context;
using Dynamicweb.Core;
using Dynamicweb.Ecommerce.Products;
using Dynamicweb.Rendering;
using SeldaBex.EcommerceService;
using SeldaBex.Logging;
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq;

namespace SeldaBex.Templates
{
    public class MelriVikProductTemplateExtender : ProductTemplateExtender
    {
        public override void ExtendTemplate(Template template)
        {
            if (this.IsDetailView)
            {
                // The reset flag takes precedence, so SelectedShopId is ignored in a request that
                // also resets.
                if (Converter.ToBoolean(Context.Current.Request["ResetSelectedShop"]))
                {
                    Helpers.ClearShopSelection();
                }
                else
                {
                    var selectedShopId = Context.Current.Request["SelectedShopId"];
                    if (!string.IsNullOrEmpty(selectedShopId))
                    {
                        Helpers.SetSelectedShopId(selectedShopId);
                    }
                }

                if (this.Product != null)
                {
                    if (template.LoopExists("MelriVik:MultiBuyDiscounts"))
                    {
                        MelriVikDiscountExtender.RenderDiscounts(template, this.Product);
                    }
                    var currentStore = Helpers.GetStore();
                    // Product "100" in store "S1" gives the key
                    // "MelriVikProductTemplateExtender100.S1".
                    string itemKey = "MelriVikProductTemplateExtender" + this.Product.Number + "." + currentStore;
                    if (Context.Current.Items.Contains(itemKey))
                    {
                        decimal stock = (decimal)Context.Current.Items[itemKey];
                        // decimal.MinValue marks an earlier lookup that found no stock, so the tag
                        // stays unset.
                        if (stock != decimal.MinValue)
                        {
                            template.SetTag("Ecom:Product.Stock", stock);
                        }
                    }
                    else
                    {
                        decimal stock;
                        var stockStatus = new Dictionary<string, decimal>();
                        // A failed lookup is logged and leaves the empty dictionary, so rendering
                        // goes on without a stock tag.
                        try
                        {
                            stockStatus = Helpers.GetStockStatusForProduct(this.Product.Number, currentStore);
                        }
                        catch (Exception e)
                        {
                            Logger.Instance.Log(ErrorLevel.Error, $"Error MelriVikProductTemplateExtender GetStockStatusForProduct ProductNumber:{this.Product.Number} Store:{currentStore} Message: {e.Message}");
                        }
                        if (stockStatus != null && stockStatus.TryGetValue(currentStore, out stock))
                        {
                            template.SetTag("Ecom:Product.Stock", stock);
                        }
                        else
                        {
                            stock = decimal.MinValue;
                        }
                        // Stored whether found or not, so later renders with this key reuse it.
                        Context.Current.Items[itemKey] = stock;
                    }
                }
            }
        }
    }
}
