/*
 * Carries only a Guid Id and no other data.
 */
namespace Api.Models
{
    public class PaymentMethodModel
    {
        public System.Guid Id { get; set; }
    }
}
