/*
 * On first load, the Billing page fetches the linked customer, which also stores it in the shared
 * GlobalStateService. It sends the user to onboarding when no customer is linked.
 */
using Microsoft.AspNetCore.Components;
using ValdeBex.MyAccount.Client.Services;

namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class Billing : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        GlobalStateService globalStateService { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }

        protected override async Task OnInitializedAsync()
        {
            if (await CustomerService.GetCustomer() == null)
            {
                Navigation.NavigateTo("/onboarding");
            }
        }
    }
}
