/*
 * A freeze period on a subscription group, with who created it and when.
 */
namespace Api.Models
{
    public class SubscriptionGroupFreezeModel
    {
        public System.Guid Id { get; set; }
        public System.Guid SubscriptionGroupId { get; set; }
        public System.DateTime StartFrom { get; set; }
        public int Period { get; set; }

        /// <summary>
        /// Computed each time, not stored. It is StartFrom plus Period days at the same time of
        /// day, so a Period of 10 ends ten days after StartFrom.
        /// </summary>
        public System.DateTime EndTo => StartFrom.AddDays(Period);
        public System.DateTime CreationDate { get; set; }
        public System.Guid? CreatedBy { get; set; }
        public UserModel CreatedByNavigation { get; set; }
        public SubscriptionGroupModel SubscriptionGroup { get; set; }
    }
}
