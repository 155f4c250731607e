using Dynamicweb.Content;
using System.Web;

namespace SeldaBex.Setup
{
    /// <summary>
    /// Base class with lookups shared by the setup managers.
    /// </summary>
    public class BaseManager
    {
        /// <summary>
        /// NavigationTag of MelriVik shop feed page
        /// </summary>
        protected readonly string ShopsFeedNavigationTag = "ShopsFeed";
        /// <summary>
        /// Returns ShopsFeed page
        /// </summary>
        protected Page GetLsStoresPage(Area area)
        {
            // Looks the page up by its navigation tag within the given area. Returns null when no
            // page has the tag, and callers check for that.
            var pageService = new PageService();
            return pageService.GetPageByNavigationTag(area.ID, ShopsFeedNavigationTag);
        }
    }
}
