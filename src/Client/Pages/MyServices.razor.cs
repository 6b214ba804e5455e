using Microsoft.AspNetCore.Components;
using ValdeBex.MyAccount.Client.Services;
using ValdeBex.Shared.DTOs.Devices.Hotspots;

namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class MyServices : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }

        private List<DeviceUsageDto> devices;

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
