using System.Security.Claims;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using ValdeBex.MyAccount.Client.Services;

namespace ValdeBex.MyAccount.Client.Tests;

/// <summary>
/// The client's services as Program.cs joins them, signed in as sam@example.com, over a FakeServer
/// </summary>
public abstract class ClientTest : BunitContext
{
    protected FakeServer Server { get; } = new();
    protected BunitAuthorizationContext Auth { get; }

    protected ClientTest()
    {
        // In Loose mode, JS interop calls from components return defaults instead of failing the
        // test.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Auth = AddAuthorization();
        Auth.SetAuthorized("sam@example.com");
        // The sub and email claims feed the onboarding URLs, e.g. userSub=user-sam and
        // email=sam%40example.com.
        Auth.SetClaims(new Claim("sub", "user-sam"), new Claim("email", "sam@example.com"));
        // Every API call goes through FakeServer. BaseAddress lets the client's relative URLs
        // resolve.
        Services.AddScoped(_ => new SecureApi(new HttpClient(Server) { BaseAddress = new Uri("http://localhost/") }));
        Services.AddScoped<ToastService>();
        Services.AddScoped<GlobalStateService>();
        Services.AddScoped<CustomerService>();
        Services.AddScoped<PaymentService>();
    }

    protected string Uri => Services.GetRequiredService<NavigationManager>().Uri;

    protected void NavigateTo(string uri) => Services.GetRequiredService<NavigationManager>().NavigateTo(uri);

    protected GlobalStateService State => Services.GetRequiredService<GlobalStateService>();

    /// <summary>
    /// Customer C1002 / MT-1002, whose id and code appear in the other tests' URLs.
    /// </summary>
    protected void LinkedCustomer() => Server.Answer("api/customer", new { id = "C1002", code = "MT-1002" });
}
