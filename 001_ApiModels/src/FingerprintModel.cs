/*
 * Links one member to one gate by their Guids, with an enroll number, template text, enabled flag
 * and gate.
 */
namespace Api.Models
{
    public class FingerprintModel
    {
        public System.Guid Id { get; set; }
        public System.Guid MemberId { get; set; }
        public System.Guid GateId { get; set; }
        public int EnrollNumber { get; set; }
        public string TmpData { get; set; }
        public bool Enabled { get; set; }
        public GateModel Gate { get; set; }
    }
}
