/*
 * Holds a name and a date together, with settable properties.
 */
namespace Api.Models
{
    public class AlertModel
    {
        public string Name { get; set; }
        public System.DateTime NotifyDate { get; set; }
    }
}
