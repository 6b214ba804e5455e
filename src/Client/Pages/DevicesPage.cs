using Microsoft.AspNetCore.Components;
using ValdeBex.MyAccount.Client.Services;
using ValdeBex.Shared.DTOs.Devices.Hotspots;

namespace ValdeBex.MyAccount.Client.Pages
{
    /// <summary>
    /// A screen of the linked customer's devices (services, usage); sends a user with no linked customer to onboarding
    /// </summary>
    public abstract class DevicesPage : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }

        /// <summary>
        /// null while loading
        /// </summary>
        protected List<DeviceUsageDto> devices;

        protected override async Task OnInitializedAsync()
        {
            var customer = await CustomerService.GetCustomer();
            if (customer == null)
            {
                Navigation.NavigateTo("/onboarding");
                return;
            }
            devices = await CustomerService.GetDeviceUsage(customer.Id);
        }
    }
}
