/*
 * Lets a customer create an online billing account with the payment provider from the customer id
 * and code passed in by the parent. On success the new provider customer id goes back through
 * CustomerCallback. When either input is missing or the result is null, a toast is shown instead.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValdeBex.MyAccount.Client.Services;


namespace ValdeBex.MyAccount.Client.Shared.Billing
{
    public partial class SetupStripeLayout : ComponentBase
    {
        [Parameter]
        public string CustomerId { get; set; }
        [Parameter]
        public string CustomerCode { get; set; }
        [Parameter]
        public EventCallback<string> CustomerCallback { get; set; }
        [Inject]
        PaymentService paymentService { get; set; }

        [Inject]
        CustomerService customerService { get; set; }
        [Inject]
        ToastService toastService { get; set; }


        private bool loading = false;


        private async Task CreateStripeCustomer()
        {
            loading = true;
            // Calling StateHasChanged before the first await pushes the loading state to the
            // screen while the request runs.
            StateHasChanged();
            if (CustomerId == null || CustomerCode == null)
            {
                toastService.ShowToast("No customer found, error 404-11", "info");
                return;
            }
            string stripeCustomer = await paymentService.CreateStripeCustomer(CustomerId, CustomerCode);
            if (stripeCustomer != null)
            {
                await CustomerCallback.InvokeAsync(stripeCustomer);
            }
            else
            {
                toastService.ShowToast("Can't create online billing account. Contact support", "info");
            }

        }
    }
}
