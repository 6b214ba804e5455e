using ValdeBex.MyAccount.Client.Pages;

namespace ValdeBex.MyAccount.Client.Tests;

public class UsageTests : ClientTest
{
    /// <summary>
    /// The customer id comes from LinkedCustomer. Each call replaces the previous device list.
    /// </summary>
    private void Devices(params object[] devices) => Server.Answer("api/devices/usage?customerId=C1002", devices);

    [Fact]
    public void ServicesListsEachLineOrNoServices()
    {
        LinkedCustomer();
        Devices(new { iccid = "8901", totalDataUsage = 1, usageUnit = "GB" }, new { iccid = "8902", totalDataUsage = 2, usageUnit = "GB" });

        var services = Render<MyServices>();

        services.WaitForAssertion(() => Assert.Equal(new[] { "LINE: 8901", "LINE: 8902" }, services.FindAll(".service").Select(s => s.TextContent.Trim())));

        // The empty list replaces the two devices for the next render only.
        Devices();
        var none = Render<MyServices>();
        none.WaitForAssertion(() => Assert.Contains("You are not subscribed to any services", none.Markup));
    }

    [Fact]
    public void UsageShowsEachDeviceWithDaysLeftInMonth()
    {
        LinkedCustomer();
        Devices(new { iccid = "8901", totalDataUsage = 12.4, usageUnit = "GB" });
        var today = DateTime.Today;

        var usage = Render<Usage>();

        usage.WaitForAssertion(() => Assert.Equal("12.4", usage.Find("h2").TextContent));
        Assert.Contains("GB Used", usage.Find("h5").TextContent);
        Assert.Contains("LINE: 8901", usage.Markup);
        // The expected days are computed the same way as the Usage page. A run that crosses
        // midnight could see two different values.
        Assert.Contains($"{DateTime.DaysInMonth(today.Year, today.Month) - today.Day} Days remaining in bill cycle", usage.Markup);
    }

    [Fact]
    public void UsageWithoutDevicesSaysSo()
    {
        LinkedCustomer();
        Devices();

        var usage = Render<Usage>();

        usage.WaitForAssertion(() => Assert.Contains("No services with usage to show", usage.Markup));
    }
}
