/*
 * Data holder for a reservation: activity, pricing, currency, booking reference and an error text.
 */
namespace SeldaBex.DTO
{
    public class Reservation
    {
        public string errorString;
        public string activityNo;
        public decimal UnitPrice;
        public decimal LineDiscount;
        public decimal TotalAmount;
        public string Currency;
        public string bookingRef;
    }
}
