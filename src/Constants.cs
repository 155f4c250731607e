/*
 * Holds shared string constants: a login provider name and the anonymous customer name.
 */
namespace SeldaBex
{
    public class Constants
    {
        public const string MelriVikLoginProviderName = "MelriVik Login";
        public const string AnonymousCustomerName = "Anonymous";
    }
}
