// Stand-in server for ValdeBex MyAccount. It stands in for the MyAccount server, the ABC billing system, Stripe,
// the security code sender and the sign-in service, none of which can be had here: it serves the client on
// http://localhost:5080, the API that the client calls, and an OpenID Connect code flow that signs in any email
// without a password. Security codes are printed on this console instead of being mailed.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.WebHost.UseUrls("http://localhost:5080");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

var store = Store.Load(builder.Configuration["Data"] ?? Path.Combine(AppContext.BaseDirectory, "customers.json"));
var signInCodes = new Dictionary<string, (string Email, string? Nonce)>();
const string SessionCookie = "standin_session";

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();

// Sign-in: OpenID Connect, code flow; tokens are unsigned JWTs (alg none)
string Issuer(HttpRequest request) => $"{request.Scheme}://{request.Host}";
string Base64Url(object value) => Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(value)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
string Jwt(object payload) => Base64Url(new { alg = "none", typ = "JWT" }) + "." + Base64Url(payload) + ".";
string Sub(string email) => "user-" + Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(email.ToLowerInvariant())))[..16];
string Query(IDictionary<string, string?> values) => string.Join("&", values.Where(v => v.Value != null).Select(v => $"{v.Key}={Uri.EscapeDataString(v.Value!)}"));

// The sign-in form posts back to its own address, so the request's parameters stay in the query
IResult RedirectWithCode(HttpRequest request, string email)
{
    var code = Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(16));
    lock (signInCodes) signInCodes[code] = (email, request.Query["nonce"].FirstOrDefault());
    return Results.Redirect($"{request.Query["redirect_uri"]}?{Query(new Dictionary<string, string?> { ["code"] = code, ["state"] = request.Query["state"] })}");
}

app.MapGet("/.well-known/openid-configuration", (HttpRequest request) => Results.Json(new Dictionary<string, object>
{
    ["issuer"] = Issuer(request),
    ["authorization_endpoint"] = Issuer(request) + "/connect/authorize",
    ["token_endpoint"] = Issuer(request) + "/connect/token",
    ["userinfo_endpoint"] = Issuer(request) + "/connect/userinfo",
    ["end_session_endpoint"] = Issuer(request) + "/connect/endsession",
    ["response_types_supported"] = new[] { "code" },
    ["subject_types_supported"] = new[] { "public" },
    ["id_token_signing_alg_values_supported"] = new[] { "none" },
    ["scopes_supported"] = new[] { "openid", "profile", "email" },
    ["code_challenge_methods_supported"] = new[] { "S256" },
}));

// Unlike an OpenID Connect provider, client_id, redirect_uri, scope and the PKCE code_challenge go
// unchecked, and the browser is redirected to whatever redirect_uri it sent.
app.MapGet("/connect/authorize", (HttpRequest request) =>
{
    if (request.Query["prompt"] == "none")
    {
        // Silent sign-in: only for a browser that signed in here before and did not sign out
        return request.Cookies.TryGetValue(SessionCookie, out var email)
            ? RedirectWithCode(request, email)
            : Results.Redirect($"{request.Query["redirect_uri"]}?{Query(new Dictionary<string, string?> { ["error"] = "login_required", ["state"] = request.Query["state"] })}");
    }
    return Results.Content($"""
        <!DOCTYPE html>
        <html><head><title>Sign in (stand-in)</title></head>
        <body><h1>melriTec sign-in (stand-in)</h1>
        <form method="post"><label>Sign in as email <input name="email" type="email" required autofocus></label>
        <button type="submit">Sign in</button></form></body></html>
        """, "text/html");
});

app.MapPost("/connect/authorize", (HttpRequest request, HttpResponse response) =>
{
    var email = request.Form["email"].ToString().Trim();
    if (email.Length == 0) return Results.BadRequest();
    response.Cookies.Append(SessionCookie, email, new CookieOptions { HttpOnly = true });
    return RedirectWithCode(request, email);
}).DisableAntiforgery();

// A provider that advertises S256 PKCE checks code_verifier, and the standard ties the code to its
// client_id and redirect_uri; here only grant_type and the code itself are checked, and the code
// can be used once.
app.MapPost("/connect/token", (HttpRequest request) =>
{
    (string Email, string? Nonce) grant;
    lock (signInCodes)
    {
        if (request.Form["grant_type"] != "authorization_code" || !signInCodes.Remove(request.Form["code"].ToString(), out grant))
            return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
    }
    var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    var claims = new Dictionary<string, object?>
    {
        ["iss"] = Issuer(request), ["aud"] = request.Form["client_id"].ToString(), ["sub"] = Sub(grant.Email),
        ["email"] = grant.Email, ["iat"] = now, ["exp"] = now + 3600,
    };
    var idClaims = new Dictionary<string, object?>(claims);
    if (grant.Nonce != null) idClaims["nonce"] = grant.Nonce;
    return Results.Json(new Dictionary<string, object>
    {
        ["id_token"] = Jwt(idClaims), ["access_token"] = Jwt(claims), ["token_type"] = "Bearer",
        ["expires_in"] = 3600, ["scope"] = request.Form["scope"].FirstOrDefault() ?? "openid profile",
    });
});

(string Sub, string Email)? Caller(HttpRequest request)
{
    var header = request.Headers.Authorization.ToString();
    if (!header.StartsWith("Bearer ")) return null;
    try
    {
        var payload = header["Bearer ".Length..].Split('.')[1].Replace('-', '+').Replace('_', '/');
        var claims = JsonDocument.Parse(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '='))).RootElement;
        if (claims.GetProperty("exp").GetInt64() < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return null;
        return (claims.GetProperty("sub").GetString()!, claims.GetProperty("email").GetString()!);
    }
    catch (Exception)
    {
        return null;
    }
}

app.MapGet("/connect/userinfo", (HttpRequest request) =>
    Caller(request) is { } caller ? Results.Json(new { sub = caller.Sub, email = caller.Email }) : Results.Unauthorized());

// post_logout_redirect_uri is followed as sent, and id_token_hint is ignored, unlike a provider
// following OpenID Connect logout, which checks the address against the client's registered ones.
app.MapGet("/connect/endsession", (HttpRequest request, HttpResponse response) =>
{
    response.Cookies.Delete(SessionCookie);
    var back = request.Query["post_logout_redirect_uri"].FirstOrDefault() ?? "/";
    return Results.Redirect($"{back}?{Query(new Dictionary<string, string?> { ["state"] = request.Query["state"] })}");
});

// The MyAccount API: every answer is computed from the store, for the signed-in caller
void Api(string pattern, Func<HttpRequest, (string Sub, string Email), IResult> handler) =>
    app.MapGet(pattern, (HttpRequest request) =>
    {
        if (Caller(request) is not { } caller) return Results.Unauthorized();
        lock (store) return handler(request, caller);
    });

string? Arg(HttpRequest request, string name) => request.Query[name].FirstOrDefault();

CustomerRecord? ByStripeId(HttpRequest request, string sub) =>
    store.Customers.FirstOrDefault(c => c.LinkedSub == sub && c.StripeCustomerId != null && c.StripeCustomerId == Arg(request, "stripeCustomerId"));

Api("/api/customer", (request, caller) =>
    store.Linked(caller.Sub, null) is { } customer ? Results.Json(new { id = customer.Id, code = customer.Code }) : Results.NotFound());

Api("/api/customer/balance", (request, caller) =>
    store.Linked(caller.Sub, Arg(request, "customerId")) is { } customer ? Results.Json(customer.Balance) : Results.NotFound());

Api("/api/setup/account", (request, caller) => store.Unlinked(Arg(request, "email")) != null ? Results.Ok() : Results.NotFound());

Api("/api/setup/sendcode", (request, caller) =>
{
    var customer = store.Unlinked(Arg(request, "email"));
    if (customer == null) return Results.NotFound();
    var code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
    store.Codes[customer.Email] = code;
    Console.WriteLine($"[mail to {customer.Email}] Your melriTec MyAccount security code is {code}");
    return Results.Ok();
});

Api("/api/setup/linkaccount", (request, caller) =>
{
    var customer = store.Unlinked(Arg(request, "email"));
    var verified = customer != null && store.Codes.TryGetValue(customer.Email, out var code) && code == Arg(request, "twoFactor");
    if (verified)
    {
        customer!.LinkedSub = caller.Sub;
        store.Codes.Remove(customer.Email);
    }
    return Results.Json(new { verified });
});

Api("/api/payments/list", (request, caller) =>
    store.Linked(caller.Sub, Arg(request, "customerId")) is { } customer
        ? Results.Json(customer.Payments.OrderByDescending(p => p.Date)) : Results.NotFound());

Api("/api/payments/stripecustomer", (request, caller) =>
    store.Linked(caller.Sub, Arg(request, "customerId")) is { } customer
        ? Results.Json(new { stripeCustomerId = customer.StripeCustomerId ?? "", autoPayPaymentMethodId = customer.AutoPayPaymentMethodId })
        : Results.NotFound());

Api("/api/payments/createstripecustomer", (request, caller) =>
{
    var customer = store.Linked(caller.Sub, Arg(request, "customerId"));
    if (customer == null || customer.Code != Arg(request, "customerCode")) return Results.NotFound();
    customer.StripeCustomerId ??= "cus_" + Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(7));
    return Results.Json(customer.StripeCustomerId);
});

// Each method carries only id, object, type, and the card's brand, last4 and expiry. A Stripe
// PaymentMethod has further fields, such as created and customer, which stay unset on the client.
Api("/api/payments/methods", (request, caller) =>
    ByStripeId(request, caller.Sub) is { } customer
        ? Results.Json(customer.Cards.Select(card => new
        {
            id = card.Id, @object = "payment_method", type = "card",
            card = new { brand = card.Brand, last4 = card.Last4, exp_month = card.ExpMonth, exp_year = card.ExpYear },
        }))
        : Results.NotFound());

Api("/api/payments/deletemethod", (request, caller) =>
{
    var customer = ByStripeId(request, caller.Sub);
    var id = Arg(request, "paymentMethodId");
    if (customer == null || customer.Cards.RemoveAll(card => card.Id == id) == 0) return Results.NotFound();
    if (customer.AutoPayPaymentMethodId == id) customer.AutoPayPaymentMethodId = null;
    return Results.Ok();
});

Api("/api/payments/autopay", (request, caller) =>
{
    var customer = ByStripeId(request, caller.Sub);
    var id = Arg(request, "paymentMethodId");
    if (customer == null || customer.Cards.All(card => card.Id != id)) return Results.NotFound();
    customer.AutoPayPaymentMethodId = id;
    return Results.Ok();
});

Api("/api/devices/usage", (request, caller) =>
    store.Linked(caller.Sub, Arg(request, "customerId")) is { } customer ? Results.Json(customer.Devices) : Results.NotFound());

app.MapFallbackToFile("index.html");
app.Run();
