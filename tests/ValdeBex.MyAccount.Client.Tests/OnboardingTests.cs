using ValdeBex.MyAccount.Client.Pages;
using ValdeBex.MyAccount.Client.Shared;

namespace ValdeBex.MyAccount.Client.Tests;

public class OnboardingTests : ClientTest
{
    /// <summary>
    /// The email is URL-encoded, with @ as %40, so it matches the key FakeServer sees.
    /// </summary>
    private const string SendCode = "api/setup/sendcode?userSub=user-sam&email=sam%40example.com";

    private static string LinkAccount(string code) => $"api/setup/linkaccount?userSub=user-sam&email=sam%40example.com&twoFactor={code}";

    private IRenderedComponent<Onboarding> VerifyCodeScreen()
    {
        // An answered account lookup leads to the screen that says an active account exists.
        Server.Answer("api/setup/account?email=sam%40example.com", new { });
        Server.Answer(SendCode, new { });
        NavigateTo("/onboarding");
        var onboarding = Render<Onboarding>();
        onboarding.WaitForAssertion(() => Assert.Contains("sam@example.com", onboarding.Markup));
        // The teal Continue button sends the code and opens the six code boxes.
        onboarding.Find("button.bg-teal-800").Click();
        onboarding.WaitForAssertion(() => Assert.Equal(6, onboarding.FindAll(".code-input").Count));
        return onboarding;
    }

    private static void Type(IRenderedComponent<Onboarding> onboarding, string code)
    {
        // Types one digit per box. Linking is expected to start after the last box, with no
        // separate submit click.
        for (var i = 0; i < code.Length; i++)
        {
            onboarding.FindAll(".code-input")[i].Input(code[i].ToString());
        }
    }

    [Fact]
    public void ContinueSendsCodeAndBackReturnsToConfirmEmail()
    {
        var onboarding = VerifyCodeScreen();

        Assert.Contains(SendCode, Server.Requests);
        onboarding.Find("button.border-teal-800").Click();
        Assert.Contains("There is an active account with your email", onboarding.Markup);
    }

    [Fact]
    public void RightCodeLinksAndGoesToOverview()
    {
        Server.Answer(LinkAccount("123456"), new { verified = true });
        var onboarding = VerifyCodeScreen();

        Type(onboarding, "123456");

        onboarding.WaitForAssertion(() => Assert.Equal("http://localhost/", Uri));
    }

    [Fact]
    public void WrongCodeOrServerErrorShowsToast()
    {
        Server.Answer(LinkAccount("000000"), new { verified = false });
        var toast = Render<Toast>();
        var onboarding = VerifyCodeScreen();

        Type(onboarding, "000000");
        onboarding.WaitForAssertion(() => Assert.Contains("Incorrect code, try again", toast.Markup));

        // This code has no answer, so it gets FakeServer's 404. The test expects a server-error
        // toast and the user to stay on onboarding.
        Type(onboarding, "999999");
        onboarding.WaitForAssertion(() => Assert.Contains("Server Error 500 : Error 500-012", toast.Markup));
        Assert.EndsWith("/onboarding", Uri);
    }

    [Fact]
    public void UserWithoutCustomerSeesNewCustomer()
    {
        // With no answer for the account lookup, the user sees the new-customer screen.
        var onboarding = Render<Onboarding>();

        onboarding.WaitForAssertion(() => Assert.Contains("Let's Get Started", onboarding.Markup));
    }
}
