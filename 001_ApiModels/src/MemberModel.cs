/*
 * A member's Id, organization Id, name, phone, password and membership text, with the organization
 * object alongside it.
 */
namespace Api.Models
{
    public class MemberModel
    {
        public System.Guid Id { get; set; }
        public System.Guid OrganizationId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
        public string Membership { get; set; }
        public OrganizationModel Organization { get; set; }
    }
}
