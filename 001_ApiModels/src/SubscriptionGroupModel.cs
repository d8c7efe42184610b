/*
 * Ties a start date and an end date to one subscription, by SubscriptionId and the subscription
 * object.
 */
namespace Api.Models
{
    public class SubscriptionGroupModel
    {
        public System.Guid Id { get; set; }
        public System.Guid SubscriptionId { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public SubscriptionModel Subscription { get; set; }
    }
}
