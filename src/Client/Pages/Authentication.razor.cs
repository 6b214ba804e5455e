/*
 * Exposes Action as a component parameter, set by the route or the parent.
 */
using Microsoft.AspNetCore.Components;

namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class Authentication : ComponentBase
    {
        [Parameter]
        public string Action { get; set; }
    }
}
