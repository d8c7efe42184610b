/*
 * Terminal, password and secret settings plus an active flag, attached to one payment method
 * through PaymentMethodId.
 */
namespace Api.Models
{
    public class UrwayModel
    {
        public System.Guid Id { get; set; }
        public System.Guid PaymentMethodId { get; set; }
        public string Terminal { get; set; }
        public string Password { get; set; }
        public string Secret { get; set; }
        public bool Active { get; set; }
        public PaymentMethodModel PaymentMethod { get; set; }
    }
}
