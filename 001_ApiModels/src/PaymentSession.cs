using System;

namespace Api.Models
{
    /// <summary>
    /// Action is a plain int rather than AfterPaymentAction, so the type does not reject values
    /// outside 1 to 3; cast with (AfterPaymentAction)Action to read it. Target is object, so its
    /// shape is fixed only by whatever reads it.
    /// </summary>
    public class PaymentSession
    {
        /// <summary>
        /// Id of the payment requested session 
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// The action that you want after finishing the payment
        ///<br>1 : Purchase</br>
        ///<br>2 : Renew </br>
        ///<br>3 : Upgrade </br>
        ///<br>To check the appropriate keys </br>
        /// </summary>
        public int Action { get; set; }
        /// <summary>
        /// Amount of the required money
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Currency of the required money (AED, SAR, ..., etc)
        /// </summary>
        public string? Currency { get; set; }
        /// <summary>
        /// The target that you want after finishing the payment (type : SubscriptionAfterPayment)
        /// </summary>
        public object? Target { get; set; }
        /// <summary>
        /// The url that the user should be redirected to 
        /// </summary>
        public string? ReturnUrl { get; set; }
        /// <summary>
        /// The url that the user should be redirected to if he canceled the payment
        /// </summary>
        public string? CancelUrl { get; set; }
        /// <summary>
        /// Your reference id to store (e.g. invoice id)
        /// </summary>
        public string? ReferenceId { get; set; }
    }
}
