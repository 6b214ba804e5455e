/*
 * Card list for one Stripe customer. It reloads the payment methods every time parameters are set
 * and runs confirmed deletes and auto-pay changes through PaymentService. deleteId and autoPayId
 * hold the card awaiting confirmation, and each handler clears its field before any await. On
 * success, the local list or the shared StripeCustomer is updated in place, so no reload is
 * needed; on failure an info toast is shown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Stripe;
using ValdeBex.MyAccount.Client.Services;

namespace ValdeBex.MyAccount.Client.Shared.Billing
{
    public partial class PaymentMethodsLayout : ComponentBase
    {
        [Parameter]
        public string StripeCustomerId { get; set; }
        [Inject]
        PaymentService PaymentService { get; set; }
        [Inject]
        GlobalStateService globalStateService { get; set; }
        [Inject]
        ToastService toastService { get; set; }

        private List<PaymentMethod> methods;
        private string deleteId;
        private string autoPayId;

        /// <summary>
        /// Runs again on every parameter change, replacing the list with the methods of the current
        /// StripeCustomerId.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            methods = await PaymentService.GetPaymentMethods(StripeCustomerId);
        }

        /// <summary>
        /// A null or empty id ends the call with nothing deleted; otherwise the card leaves the
        /// local list only after the server confirms the delete.
        /// </summary>
        private async Task DeleteConfirmed(string paymentMethodId)
        {
            deleteId = null;
            if (string.IsNullOrEmpty(paymentMethodId))
            {
                return;
            }
            if (await PaymentService.DeletePaymentMethod(StripeCustomerId, paymentMethodId))
            {
                methods.RemoveAll(method => method.Id == paymentMethodId);
            }
            else
            {
                toastService.ShowToast("Can't delete this card. Contact support", "info");
            }
        }

        /// <summary>
        /// The card id comes from autoPayId, not from the argument, so it is copied before that
        /// field is cleared.
        /// </summary>
        private async Task AutoPayConfirmed(bool confirmed)
        {
            var paymentMethodId = autoPayId;
            autoPayId = null;
            if (!confirmed)
            {
                return;
            }
            if (await PaymentService.SetAutoPay(StripeCustomerId, paymentMethodId))
            {
                globalStateService.StripeCustomer.AutoPayPaymentMethodId = paymentMethodId;
            }
            else
            {
                toastService.ShowToast("Can't set up auto pay. Contact support", "info");
            }
        }
    }
}
