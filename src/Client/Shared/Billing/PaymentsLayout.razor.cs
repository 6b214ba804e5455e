/*
 * Shows the customer's payment records at /billing/payments. On initialization it loads the
 * session user and customer into shared state and fetches the account balance. It then loads
 * payments only when both an email and a customer id are present. Loading the list also derives
 * the page count and a flag for the empty case.
 */
using ValdeBex.Shared.DTOs.ABC.Customers;
using ValdeBex.Shared.DTOs.ABC.Payments;
using ValdeBex.MyAccount.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ValdeBex.MyAccount.Client.Shared.Billing
{
    [Route("/billing/payments")]
    public partial class PaymentsLayout : ComponentBase
    {
        [Inject]
        GlobalStateService globalStateService { get; set; }
        [Inject]
        SecureApi SecureApi { get; set; }
        [Inject]
        PaymentService PaymentService { get; set; }
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        private List<DepositResponse> payments = new List<DepositResponse>();
        private int pageSize = 10;
        private int page = 1;
        private bool isDropdownOpen = false;
        private bool noPayments = false;
        private int totalPages;
        private int row = 0;
        protected override async Task OnInitializedAsync()
        {
            await CustomerService.GetSessionUser();
            await CustomerService.GetCustomer();
            if (!string.IsNullOrEmpty(globalStateService.User.Email) && globalStateService.Customer != null)
            {
                // The balance is fetched whenever a customer exists, even if its Id is empty; only
                // the payments call is guarded by the Id check below.
                await CustomerService.GetAccountBalance(globalStateService.Customer.Id);
                if (!string.IsNullOrEmpty(globalStateService.Customer.Id))
                {
                    await getPayments(globalStateService.Customer.Id);
                }

            }
        }

        private async Task getPayments(string customerId)
        {
            payments = await PaymentService.GetPaymentsList(customerId);

            // Float division keeps the fraction so Ceiling rounds up: 23 payments with pageSize 10
            // give 2.3, so 3 pages. An empty list gives 0 pages and sets noPayments below.
            totalPages = (int)(System.Math.Ceiling(payments.Count / (float)pageSize));
            if (!payments.Any())
            {
                noPayments = true;
            }

        }

        private async Task ItemSelected(DepositResponse payment)
        {
        }
    }
}
