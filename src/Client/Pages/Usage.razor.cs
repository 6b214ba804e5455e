using Microsoft.AspNetCore.Components;
using ValdeBex.MyAccount.Client.Services;
using ValdeBex.Shared.DTOs.Devices.Hotspots;

namespace ValdeBex.MyAccount.Client.Pages
{
    public partial class Usage : ComponentBase
    {
        [Inject]
        CustomerService CustomerService { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }

        private List<DeviceUsageDto> devices;

        /// <summary>
        /// Days left in the bill cycle, which is the calendar month
        /// </summary>
        private int daysLeft = DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) - DateTime.Today.Day;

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
