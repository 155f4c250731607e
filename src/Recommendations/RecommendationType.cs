/*
 * Recommendation kinds with explicit values; an unset RecommendationType defaults to All, which is
 * zero.
 */
namespace SeldaBex.Recommendations
{
    public enum RecommendationType
    {
        All = 0,
        AbandonedCarts = 1,
        MostPopularProductGroup = 2,
        EmailActivity = 3
    }
}
