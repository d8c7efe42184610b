/*
 * An organization's Id, name and short name, all settable.
 */
namespace Api.Models
{
    public class OrganizationModel
    {
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }
}
