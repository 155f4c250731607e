/*
 * Data holder for a cancellation line: product, pricing, currency, booking reference and an error
 * text.
 */
namespace SeldaBex.DTO
{
    public class Cancellation
    {
        public string errorString;
        public string productNo;
        public decimal unitPrice;
        public decimal qty;
        public decimal lineDiscount;
        public decimal totalAmount;
        public string currency;
        public string bookingRef;
    }
}
