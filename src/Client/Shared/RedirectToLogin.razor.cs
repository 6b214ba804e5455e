/*
 * Renders nothing itself; as soon as it initializes it sends the browser to the
 * "authentication/login" route through NavigateToLogin.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace ValdeBex.MyAccount.Client.Shared
{
    public class RedirectToLogin : ComponentBase
    {
        [Inject]
        private NavigationManager Navigation { get; set; }
        protected override void OnInitialized()
        {
            Navigation.NavigateToLogin("authentication/login");
        }
    }
}
