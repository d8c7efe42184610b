/*
 * A user account that belongs to one organization, with login details and flags for administrator
 * and status.
 */
namespace Api.Models
{
    public class UserModel
    {
        public System.Guid Id { get; set; }
        public System.Guid OrganizationId { get; set; }
        public string Uid { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public bool Administrator { get; set; }
        public bool Status { get; set; }
        public System.DateTime CreationDate { get; set; }
        public OrganizationModel Organization { get; set; }
    }
}
