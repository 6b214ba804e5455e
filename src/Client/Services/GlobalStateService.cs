using ValdeBex.MyAccount.Shared.Objects;
using ValdeBex.Shared.DTOs.ABC.Customers;
using ValdeBex.Shared.DTOs.ABC.Payments;

namespace ValdeBex.MyAccount.Client.Services
{
    public class GlobalStateService
    {
        public SessionUser User { get; set; } = new SessionUser();

        /// <summary>
        /// The customer linked to the signed-in user; null while none is linked
        /// </summary>
        public Customer Customer { get; set; }

        public StripeCustomerResponse StripeCustomer { get; set; } = new StripeCustomerResponse();

        public decimal Balance { get; set; }
    }
}
