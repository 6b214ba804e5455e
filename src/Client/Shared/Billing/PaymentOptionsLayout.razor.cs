/*
 * Loads the signed-in customer and their payment-provider customer record into shared global state
 * at initialization, then sets a flag once both calls finish. A callback writes a provider
 * customer id reported by a child into that state and re-renders.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValdeBex.MyAccount.Client.Services;
namespace ValdeBex.MyAccount.Client.Shared.Billing
{
    public partial class PaymentOptionsLayout : ComponentBase
    {
        [Inject]
        IJSRuntime JS { get; set; }
        [Inject]
        GlobalStateService globalStateService { get; set; }

        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        PaymentService PaymentService { get; set; }
        private bool looked = false;

        protected override async Task OnInitializedAsync()
        {
            await CustomerService.GetCustomer();
            // Awaited after GetCustomer because globalStateService.Customer must be set before its
            // Id is read here.
            globalStateService.StripeCustomer = await PaymentService.GetStripeCustomer(globalStateService.Customer.Id);
            looked = true;
        }
        private void StripeCustomerCallback(string stripeCustomerId)
        {
            // Writes into the StripeCustomer object loaded at initialization, so that object must
            // already exist when this runs.
            this.globalStateService.StripeCustomer.StripeCustomerId = stripeCustomerId;
            StateHasChanged();
        }

    }

}
