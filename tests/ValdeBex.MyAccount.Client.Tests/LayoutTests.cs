using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using ValdeBex.MyAccount.Client.Pages;
using ValdeBex.MyAccount.Client.Services;
using ValdeBex.MyAccount.Client.Shared;

namespace ValdeBex.MyAccount.Client.Tests;

public class LayoutTests : ClientTest
{
    [Fact]
    public void SignedOutUserIsSentToSignIn()
    {
        Auth.SetNotAuthorized();
        // A stub replaces the authentication view, so the login redirect runs no real sign-in
        // code.
        ComponentFactories.AddStub<RemoteAuthenticatorView>();
        NavigateTo("/billing");

        Render<App>();

        Assert.EndsWith("/authentication/login", Uri);
    }

    [Fact]
    public void SignedInLayoutHasSidebarAndHeaderButNotOnOnboarding()
    {
        // Body is a plain text fragment, so the test can find it with and without the sidebar and
        // header.
        var layout = Render<MainLayout>(p => p.Add(l => l.Body, (RenderFragment)(b => b.AddContent(0, "the screen"))));

        layout.WaitForAssertion(() => Assert.Contains("sam@example.com", layout.Find("header").TextContent));
        Assert.NotNull(layout.Find("#sidebar"));
        Assert.Contains("the screen", layout.Markup);

        // The header's border-teal-800 button is the sign-out button.
        layout.Find("header button.border-teal-800").Click();
        Assert.EndsWith("/authentication/logout", Uri);

        NavigateTo("/onboarding");
        // Navigating alone does not re-render this layout here. Render makes it check the URI
        // again.
        layout.Render();
        Assert.Empty(layout.FindAll("#sidebar"));
        Assert.Contains("the screen", layout.Markup);
    }

    [Fact]
    public void OverviewShowsBalanceOfLinkedCustomer()
    {
        LinkedCustomer();
        Server.Answer("api/customer/balance?customerId=C1002", 120.5m);

        var overview = Render<Overview>();

        // The balance 120.5 must show with a dollar sign and two decimals.
        overview.WaitForAssertion(() => Assert.Equal("$120.50", overview.Find(".balance").TextContent));
    }

    [Fact]
    public void OverviewSendsUnlinkedUserToOnboarding()
    {
        // With no api/customer answer the request gets a 404, which counts as unlinked and sends
        // the user to onboarding.
        Render<Overview>();

        Assert.EndsWith("/onboarding", Uri);
    }

    [Fact]
    public void ProfileShowsEmailAndCustomerCode()
    {
        LinkedCustomer();

        var profile = Render<MyProfile>();

        profile.WaitForAssertion(() => Assert.Equal("MT-1002", profile.Find(".code").TextContent));
        Assert.Equal("sam@example.com", profile.Find(".email").TextContent);
    }

    [Fact]
    public void ToastShowsMessageUntilClosed()
    {
        var toast = Render<Toast>();

        // ShowToast runs on the renderer's dispatcher so the toast re-renders before the
        // assertion.
        toast.InvokeAsync(() => Services.GetRequiredService<ToastService>().ShowToast("Saved", "info"));
        Assert.Contains("Saved", toast.Markup);

        toast.Find("button").Click();
        Assert.DoesNotContain("Saved", toast.Markup);
    }
}
