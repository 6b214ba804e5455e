/*
 * The header fills the shared User from the sign-in claims on load. BeginLogOut starts the
 * sign-out flow through the authentication/logout route.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using ValdeBex.MyAccount.Client.Services;

namespace ValdeBex.MyAccount.Client.Shared
{
    public partial class HeaderLayout : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        GlobalStateService globalStateService { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await CustomerService.GetSessionUser();
        }

        private void BeginLogOut()
        {
            // NavigateToLogout marks the navigation as a logout request, so the authentication
            // page carries out the sign-out instead of refusing it.
            Navigation.NavigateToLogout("authentication/logout");
        }
    }
}
