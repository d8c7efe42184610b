/*
 * One gate's Id, owning organization Id, name, Ip, Port and Number, all settable.
 */
namespace Api.Models
{
    public class GateModel
    {
        public System.Guid Id { get; set; }
        public System.Guid OrganizationId { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public int Number { get; set; }
    }
}
