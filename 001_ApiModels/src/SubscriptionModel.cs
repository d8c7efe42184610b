/*
 * Links a subscription Id to a member, with the member and a UserModel.
 */
namespace Api.Models
{
    public class SubscriptionModel
    {
        public System.Guid Id { get; set; }
        public System.Guid MemberId { get; set; }
        public MemberModel Member { get; set; }
        public UserModel CreatedByNavigation { get; set; }
    }
}
