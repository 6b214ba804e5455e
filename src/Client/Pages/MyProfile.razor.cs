/*
 * On load, the profile page fills the shared state with the session user's claims and then with
 * the linked customer, so the markup can read both.
 */
using Microsoft.AspNetCore.Components;
using ValdeBex.MyAccount.Client.Services;

namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class MyProfile : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        GlobalStateService globalStateService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await CustomerService.GetSessionUser();
            await CustomerService.GetCustomer();
        }
    }
}
