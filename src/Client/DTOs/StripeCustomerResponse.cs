/*
 * Stripe customer id and auto pay card id read from api/payments/stripecustomer.
 */
namespace ValdeBex.Shared.DTOs.ABC.Payments
{
    public class StripeCustomerResponse
    {
        public string StripeCustomerId { get; set; }
        public string AutoPayPaymentMethodId { get; set; }
    }
}
