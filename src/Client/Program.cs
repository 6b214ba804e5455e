/*
 * Starts the WebAssembly client. It mounts App at #app, binds OIDC provider options from the Oidc
 * configuration section, and registers the app's services.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using ValdeBex.MyAccount.Client;
using ValdeBex.MyAccount.Client.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");

builder.Services.AddOidcAuthentication(options => builder.Configuration.Bind("Oidc", options.ProviderOptions));
// The token handler attaches access tokens only to requests under the host's base address, and
// throws AccessTokenNotAvailableException when no token can be had.
builder.Services.AddHttpClient<SecureApi>(client => client.BaseAddress = new Uri(builder.HostEnvironment.BaseAddress))
    .AddHttpMessageHandler<BaseAddressAuthorizationMessageHandler>();
builder.Services.AddScoped<ToastService>();
// In WebAssembly, scoped services live for the whole app, so every page shares this state.
builder.Services.AddScoped<GlobalStateService>();
builder.Services.AddScoped<CustomerService>();
builder.Services.AddScoped<PaymentService>();

await builder.Build().RunAsync();
