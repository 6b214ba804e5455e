using ValdeBex.MyAccount.Client.Pages;
using ValdeBex.MyAccount.Client.Shared;
using ValdeBex.MyAccount.Client.Shared.Billing;

namespace ValdeBex.MyAccount.Client.Tests;

public class BillingTests : ClientTest
{
    /// <summary>
    /// Payment method shaped as the payments API returns it. The expiry is always 12/2029, which
    /// CardsShowBrandImageLastFourAndExpiry reads back.
    /// </summary>
    private static object Card(string id, string brand, string last4) =>
        new { id, @object = "payment_method", type = "card", card = new { brand, last4, exp_month = 12, exp_year = 2029 } };

    private IRenderedComponent<PaymentMethodsLayout> Cards(params object[] cards)
    {
        // FakeServer matches path and query exactly. Any other customer id or parameter order gets
        // a 404 instead of these cards.
        Server.Answer("api/payments/methods?stripeCustomerId=cus_1", cards);
        var layout = Render<PaymentMethodsLayout>(p => p.Add(l => l.StripeCustomerId, "cus_1"));
        // Cards load asynchronously, so the test waits for the loading text to go before
        // returning.
        layout.WaitForAssertion(() => Assert.DoesNotContain("Loading...", layout.Markup));
        return layout;
    }

    /// <summary>
    /// index picks among buttons with the same label in card order. For example, 1 is the second
    /// card's button.
    /// </summary>
    private static void Click(IRenderedComponent<PaymentMethodsLayout> layout, string text, int index = 0) =>
        layout.FindAll("button").Where(b => b.TextContent.Trim() == text).ElementAt(index).Click();

    [Fact]
    public void SetupNowCreatesStripeCustomerAndShowsCards()
    {
        LinkedCustomer();
        // An empty stripeCustomerId is answered so that setup goes on to the createstripecustomer
        // call. That call returns cus_new, which the test expects to end up in global state.
        Server.Answer("api/payments/stripecustomer?customerId=C1002", new { stripeCustomerId = "", autoPayPaymentMethodId = (string)null });
        Server.Answer("api/payments/createstripecustomer?customerId=C1002&customerCode=MT-1002", "cus_new");
        Server.Answer("api/payments/methods?stripeCustomerId=cus_new", Array.Empty<object>());

        var billing = Render<Billing>();
        billing.WaitForAssertion(() => billing.Find("button").Click());

        billing.WaitForAssertion(() => Assert.Contains("No saved cards", billing.Markup));
        Assert.Equal("cus_new", State.StripeCustomer.StripeCustomerId);
    }

    [Fact]
    public void SetupWithoutCustomerIdOrFailingServerShowsToast()
    {
        var toast = Render<Toast>();

        // With no CustomerId the toast is asserted at once, without waiting, so it must appear
        // before any request.
        Render<SetupStripeLayout>().Find("button").Click();
        Assert.Contains("No customer found, error 404-11", toast.Markup);

        // The ids are set but no create answer exists. FakeServer's 404 must turn into the support
        // toast.
        var setup = Render<SetupStripeLayout>(p => p.Add(s => s.CustomerId, "C1002").Add(s => s.CustomerCode, "MT-1002"));
        setup.Find("button").Click();
        setup.WaitForAssertion(() => Assert.Contains("Can't create online billing account. Contact support", toast.Markup));
    }

    [Fact]
    public void CardsShowBrandImageLastFourAndExpiry()
    {
        var layout = Cards(Card("pm_1", "visa", "4242"), Card("pm_2", "discover", "1117"));

        var images = layout.FindAll("img");
        Assert.Contains("/visa-", images[0].GetAttribute("src"));
        // A brand without an image gets an empty src and keeps its name in alt.
        Assert.Equal("", images[1].GetAttribute("src"));
        Assert.Equal("discover", images[1].GetAttribute("alt"));
        Assert.Contains("Ending with 4242", layout.Find("div").TextContent);
        Assert.Contains("Expires 12/2029", layout.Find("div").TextContent);
    }

    [Fact]
    public void DeleteAsksFirstAndCancelKeepsTheCard()
    {
        Server.Answer("api/payments/deletemethod?stripeCustomerId=cus_1&paymentMethodId=pm_1", new { });
        var layout = Cards(Card("pm_1", "visa", "4242"), Card("pm_2", "mastercard", "4444"));

        Click(layout, "Delete");
        // While the dialog is open, Cancel is matched by exact text. It must close the dialog and
        // keep the card.
        layout.FindAll("button").Single(b => b.TextContent == "Cancel").Click();
        Assert.Contains("4242", layout.Markup);
        Assert.DoesNotContain("Delete this item?", layout.Markup);

        Click(layout, "Delete");
        // Two buttons read "Delete" at this point. Last is taken to be the dialog's, which renders
        // after the card list.
        layout.FindAll("button").Last(b => b.TextContent == "Delete").Click();
        layout.WaitForAssertion(() => Assert.DoesNotContain("4242", layout.Markup));
        Assert.Contains("4444", layout.Markup);
        // Exactly one delete request proves the cancelled attempt sent none.
        Assert.Single(Server.Requests, r => r.StartsWith("api/payments/deletemethod"));
    }

    [Fact]
    public void AutoPayYesMarksTheCardAndNoChangesNothing()
    {
        Server.Answer("api/payments/autopay?stripeCustomerId=cus_1&paymentMethodId=pm_2", new { });
        var layout = Cards(Card("pm_1", "visa", "4242"), Card("pm_2", "mastercard", "4444"));

        // Index 1 is the pm_2 card, matching the autopay URL answered above.
        Click(layout, "Auto Pay", 1);
        layout.FindAll("button").Single(b => b.TextContent == "No").Click();
        Assert.DoesNotContain("Auto Pay on", layout.Markup);

        Click(layout, "Auto Pay", 1);
        layout.FindAll("button").Single(b => b.TextContent == "Yes").Click();
        layout.WaitForAssertion(() => Assert.Contains("Auto Pay on", layout.Markup));
        Assert.Equal("pm_2", State.StripeCustomer.AutoPayPaymentMethodId);
        Assert.Single(Server.Requests, r => r.StartsWith("api/payments/autopay"));
    }

    [Fact]
    public void PaymentsArePagedTenToAPage()
    {
        LinkedCustomer();
        Server.Answer("api/customer/balance?customerId=C1002", 42m);
        // There are twelve payments with amounts 11 to 22, so page 1 holds ten rows and page 2
        // holds two, including 22.
        Server.Answer("api/payments/list?customerId=C1002",
            Enumerable.Range(1, 12).Select(i => new { date = new DateTime(2026, i, 1), amount = 10m + i }).ToArray());

        var payments = Render<PaymentsLayout>();

        payments.WaitForAssertion(() => Assert.Equal(10, payments.FindAll("tbody tr").Count));
        // PaymentsLayout also loads the balance into global state.
        Assert.Equal(42m, State.Balance);
        payments.FindAll("button").Single(b => b.TextContent.Trim() == "2").Click();
        Assert.Equal(2, payments.FindAll("tbody tr").Count);
        Assert.Contains("22", payments.Find("tbody").TextContent);
    }

    [Fact]
    public void NoPaymentsSaysSo()
    {
        LinkedCustomer();
        Server.Answer("api/payments/list?customerId=C1002", Array.Empty<object>());

        var payments = Render<PaymentsLayout>();

        payments.WaitForAssertion(() => Assert.Contains("No Payments", payments.Markup));
    }
}
