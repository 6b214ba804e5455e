/*
 * The onboarding page links a login to an existing customer. On load it reads the session user,
 * which also fills the shared User, and asks whether an unlinked customer has that email. SendCode
 * requests a security code for that shared sub and email, so it depends on OnInitializedAsync
 * having run first.
 */
using Microsoft.AspNetCore.Components;
using ValdeBex.MyAccount.Client.Services;

namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class Onboarding : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        GlobalStateService globalStateService { get; set; }
        [Inject]
        ToastService ToastService { get; set; }

        /// <summary>
        /// null while looking, then whether an unlinked customer has the user's email
        /// </summary>
        private bool? customerExists;
        /// <summary>
        /// Step of the onboarding flow, starting at 0; only a successful SendCode changes it in
        /// this code.
        /// </summary>
        private int state = 0;

        protected override async Task OnInitializedAsync()
        {
            var user = await CustomerService.GetSessionUser();
            customerExists = await CustomerService.CustomerExists(user.Email);
        }

        /// <summary>
        /// The page moves to newState only when the server accepts the request; otherwise state
        /// stays as it was and an info toast is shown.
        /// </summary>
        private async Task SendCode(int newState)
        {
            if (await CustomerService.SendCode(globalStateService.User.Sub, globalStateService.User.Email))
            {
                state = newState;
            }
            else
            {
                ToastService.ShowToast("Can't send a security code. Contact support", "info");
            }
        }
    }
}
