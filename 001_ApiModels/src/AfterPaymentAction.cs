/*
 * Numeric codes for the step after a payment; PaymentSession.Action uses these values.
 */
namespace Api.Models
{
    public enum AfterPaymentAction
    {
        Purchase = 1, 
        Renew = 2, 
        Upgrade = 3
    }
}
