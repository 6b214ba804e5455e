/*
 * Client-side wrapper over the customer and setup endpoints, built on SecureApi. Reading the
 * session user, the customer or the balance also writes the result into the shared
 * GlobalStateService, where pages and layouts read it later. A failed customer read stores null
 * there, and a failed balance read stores 0. The two setup calls report only whether the server
 * answered with a success status.
 */
using Microsoft.AspNetCore.Components.Authorization;
using ValdeBex.MyAccount.Shared.Objects;
using ValdeBex.Shared.DTOs.ABC.Customers;
using ValdeBex.Shared.DTOs.Devices.Hotspots;

namespace ValdeBex.MyAccount.Client.Services
{
    public class CustomerService
    {
        private readonly SecureApi secureApi;
        private readonly GlobalStateService globalStateService;
        private readonly AuthenticationStateProvider authenticationStateProvider;

        public CustomerService(SecureApi secureApi, GlobalStateService globalStateService, AuthenticationStateProvider authenticationStateProvider)
        {
            this.secureApi = secureApi;
            this.globalStateService = globalStateService;
            this.authenticationStateProvider = authenticationStateProvider;
        }

        public async Task<SessionUser> GetSessionUser()
        {
            // Claims come from the current authentication state; a missing sub or email claim
            // leaves that property null.
            var user = (await authenticationStateProvider.GetAuthenticationStateAsync()).User;
            globalStateService.User = new SessionUser { Sub = user.FindFirst("sub")?.Value, Email = user.FindFirst("email")?.Value };
            return globalStateService.User;
        }

        public async Task<Customer> GetCustomer()
        {
            // Any error status, such as not found, yields null, which the pages take to mean that
            // no customer is linked and send the user to onboarding.
            globalStateService.Customer = await secureApi.GetSecureData<Customer>("api/customer", null);
            return globalStateService.Customer;
        }

        public async Task<decimal> GetAccountBalance(string customerId)
        {
            // customerId must not be null, because Uri.EscapeDataString throws on null.
            globalStateService.Balance = await secureApi.GetSecureData($"api/customer/balance?customerId={Uri.EscapeDataString(customerId)}", 0m);
            return globalStateService.Balance;
        }

        /// <summary>
        /// Whether a customer not yet linked to a login has this email
        /// </summary>
        public async Task<bool> CustomerExists(string email)
        {
            // A null email is sent as an empty value instead of throwing.
            var response = await secureApi.GetSecureData($"api/setup/account?email={Uri.EscapeDataString(email ?? string.Empty)}");
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> SendCode(string userSub, string email)
        {
            // Both values come from the caller; Onboarding passes the shared User, so
            // GetSessionUser must have run before this call.
            var response = await secureApi.GetSecureData($"api/setup/sendcode?userSub={Uri.EscapeDataString(userSub ?? string.Empty)}&email={Uri.EscapeDataString(email ?? string.Empty)}");
            return response.IsSuccessStatusCode;
        }

        public Task<List<DeviceUsageDto>> GetDeviceUsage(string customerId)
        {
            // A failed request gives an empty list rather than null.
            return secureApi.GetSecureData($"api/devices/usage?customerId={Uri.EscapeDataString(customerId)}", new List<DeviceUsageDto>());
        }
    }
}
