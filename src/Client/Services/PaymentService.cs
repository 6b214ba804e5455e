/*
 * Client-side wrapper over the payment endpoints, reached through SecureApi. When the server
 * answers with an error status, reads fall back to an empty StripeCustomerResponse, an empty list
 * or null. The delete and auto-pay commands report only whether the status was a success. Every id
 * passes through Uri.EscapeDataString, so none may be null.
 */
using Stripe;
using ValdeBex.Shared.DTOs.ABC.Payments;

namespace ValdeBex.MyAccount.Client.Services
{
    public class PaymentService
    {
        private readonly SecureApi secureApi;

        public PaymentService(SecureApi secureApi)
        {
            this.secureApi = secureApi;
        }

        public Task<StripeCustomerResponse> GetStripeCustomer(string customerId)
        {
            // On failure, both ids of the returned object are null.
            return secureApi.GetSecureData($"api/payments/stripecustomer?customerId={Uri.EscapeDataString(customerId)}", new StripeCustomerResponse());
        }

        /// <returns>the new Stripe customer's id, or null when it could not be made</returns>
        public Task<string> CreateStripeCustomer(string customerId, string customerCode)
        {
            // Both the customer id and its code are sent; the JSON body is deserialized as a
            // string.
            return secureApi.GetSecureData<string>($"api/payments/createstripecustomer?customerId={Uri.EscapeDataString(customerId)}&customerCode={Uri.EscapeDataString(customerCode)}", null);
        }

        public Task<List<DepositResponse>> GetPaymentsList(string customerId)
        {
            return secureApi.GetSecureData($"api/payments/list?customerId={Uri.EscapeDataString(customerId)}", new List<DepositResponse>());
        }

        /// <summary>
        /// Methods are keyed by the Stripe customer id, not the customer id, and are read from JSON
        /// as Stripe.net PaymentMethod objects.
        /// </summary>
        public Task<List<PaymentMethod>> GetPaymentMethods(string stripeCustomerId)
        {
            return secureApi.GetSecureData($"api/payments/methods?stripeCustomerId={Uri.EscapeDataString(stripeCustomerId)}", new List<PaymentMethod>());
        }

        /// <summary>
        /// Like every SecureApi call, this change is sent as a GET request.
        /// </summary>
        public async Task<bool> DeletePaymentMethod(string stripeCustomerId, string paymentMethodId)
        {
            var response = await secureApi.GetSecureData($"api/payments/deletemethod?stripeCustomerId={Uri.EscapeDataString(stripeCustomerId)}&paymentMethodId={Uri.EscapeDataString(paymentMethodId)}");
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> SetAutoPay(string stripeCustomerId, string paymentMethodId)
        {
            var response = await secureApi.GetSecureData($"api/payments/autopay?stripeCustomerId={Uri.EscapeDataString(stripeCustomerId)}&paymentMethodId={Uri.EscapeDataString(paymentMethodId)}");
            return response.IsSuccessStatusCode;
        }
    }
}
