using System.Net;
using System.Text.Json;

namespace ValdeBex.MyAccount.Client.Tests;

/// <summary>
/// Answers the client's API calls as the server would: JSON by URL, 404 for any URL not set
/// </summary>
public class FakeServer : HttpMessageHandler
{
    private readonly Dictionary<string, (HttpStatusCode Status, string Body)> answers = new();

    public List<string> Requests { get; } = new();

    /// <summary>
    /// Answering the same URL again replaces the earlier answer. This is how a test switches to an
    /// empty list.
    /// </summary>
    public void Answer(string url, object body, HttpStatusCode status = HttpStatusCode.OK) =>
        answers[url] = (status, JsonSerializer.Serialize(body, JsonSerializerOptions.Web));

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Keys are path and query without the leading slash, with encoding as sent, e.g.
        // sam%40example.com.
        var url = request.RequestUri!.PathAndQuery.TrimStart('/');
        Requests.Add(url);
        // A URL with no answer gets a 404 with an empty body.
        var (status, body) = answers.TryGetValue(url, out var answer) ? answer : (HttpStatusCode.NotFound, "");
        return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body) });
    }
}
