// Stand-in for the ABC billing system and Stripe: customers, their payments, devices and saved cards,
// loaded from a JSON file at start and kept in memory while the server runs.
using System.Text.Json;

public class Store
{
    public List<CustomerRecord> Customers { get; set; } = new();

    /// <summary>Security codes sent, by email</summary>
    public Dictionary<string, string> Codes { get; } = new(StringComparer.OrdinalIgnoreCase);

    public static Store Load(string path) =>
        new() { Customers = JsonSerializer.Deserialize<List<CustomerRecord>>(File.ReadAllText(path), ReadOptions)! };

    private static readonly JsonSerializerOptions ReadOptions = new(JsonSerializerOptions.Web) { ReadCommentHandling = JsonCommentHandling.Skip };

    /// <summary>The customer with this id that the user has linked, else null</summary>
    public CustomerRecord? Linked(string sub, string? customerId) =>
        Customers.FirstOrDefault(c => c.LinkedSub == sub && (customerId == null || c.Id == customerId));

    public CustomerRecord? Unlinked(string? email) =>
        Customers.FirstOrDefault(c => c.LinkedSub == null && string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase));
}

public class CustomerRecord
{
    public string Id { get; set; } = "";
    public string Code { get; set; } = "";
    public string Email { get; set; } = "";
    public decimal Balance { get; set; }
    public List<Payment> Payments { get; set; } = new();
    public List<Device> Devices { get; set; } = new();
    public string? StripeCustomerId { get; set; }
    public List<Card> Cards { get; set; } = new();
    public string? AutoPayPaymentMethodId { get; set; }
    public string? LinkedSub { get; set; }
}

public record Payment(DateTime Date, decimal Amount);

public record Device(string Iccid, decimal TotalDataUsage, string UsageUnit);

public record Card(string Id, string Brand, string Last4, int ExpMonth, int ExpYear);
