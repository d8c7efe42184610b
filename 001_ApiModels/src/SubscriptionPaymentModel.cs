/*
 * One payment toward a subscription, made with a single payment method for a given amount.
 */
namespace Api.Models
{
    public class SubscriptionPaymentModel
    {
        public System.Guid Id { get; set; }
        public System.Guid SubscriptionId { get; set; }
        public System.Guid PaymentMethodId { get; set; }
        public decimal Amount { get; set; }
        public PaymentMethodModel PaymentMethod { get; set; }
        public SubscriptionModel Subscription { get; set; }
    }
}
