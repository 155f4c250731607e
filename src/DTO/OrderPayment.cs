/*
 * Payment body bound by the capture endpoint, which reads document_id and amount.
 */
namespace SeldaBex.DTO
{
    public class OrderPayment
    {
        public string document_id;
        public string status;
        public string token;
        public string amount;
        public string authcode;
        public string reference;
    }
}
