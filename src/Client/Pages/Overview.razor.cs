/*
 * The overview page sends a user with no linked customer to onboarding and returns early.
 * Otherwise it loads the balance into shared state and then sets loaded, so the markup can tell
 * when the balance is ready.
 */
using Microsoft.AspNetCore.Components;
using ValdeBex.MyAccount.Client.Services;

namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class Overview : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        GlobalStateService globalStateService { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }

        private bool loaded = false;

        protected override async Task OnInitializedAsync()
        {
            if (await CustomerService.GetCustomer() == null)
            {
                Navigation.NavigateTo("/onboarding");
                return;
            }
            // GetCustomer has just stored a non-null customer in shared state, so Customer.Id can
            // be read here.
            await CustomerService.GetAccountBalance(globalStateService.Customer.Id);
            loaded = true;
        }
    }
}
