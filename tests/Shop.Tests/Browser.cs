using System.Net;
using System.Text.RegularExpressions;

namespace Shop.Tests;

/// <summary>A browser's side of the pages: cookies, GET, and posting a form back with its hidden fields.</summary>
public sealed class Browser
{
    readonly HttpClient client;
    public Uri Current { get; private set; }
    public string Html { get; private set; } = "";
    public HttpStatusCode Status { get; private set; }
    public CookieContainer Cookies { get; }

    public Browser(string baseUrl)
    {
        Cookies = new CookieContainer();
        client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromMinutes(3) };
        Current = client.BaseAddress;
    }

    /// <summary>Sends a browser's User-Agent from now on (ASP.NET renders client-side checks only for known browsers).</summary>
    public void UseBrowserAgent() => client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 Chrome/120.0 Safari/537.36");

    /// <summary>Opens a page; the url is relative to the site's root.</summary>
    public async Task<string> Get(string url) => await Send(new HttpRequestMessage(HttpMethod.Get, url));

    public async Task<byte[]> GetBytes(string url) => await client.GetByteArrayAsync(url);

    /// <summary>Posts the page's first form back with its hidden fields, the given fields set.</summary>
    public async Task<string> PostBack(IDictionary<string, string> fields)
    {
        var form = Regex.Match(Html, @"<form[^>]*action=""([^""]*)""", RegexOptions.IgnoreCase);
        var values = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, @"<input[^>]*type=""hidden""[^>]*>", RegexOptions.IgnoreCase))
            values[Attr(m.Value, "name")] = WebUtility.HtmlDecode(Attr(m.Value, "value"));
        foreach (var f in fields) values[f.Key] = f.Value;
        var action = form.Success ? WebUtility.HtmlDecode(form.Groups[1].Value) : Current.ToString();
        return await Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Current, action)) { Content = new FormUrlEncodedContent(values) });
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, name + @"=""([^""]*)""", RegexOptions.IgnoreCase);
        return m.Success ? m.Groups[1].Value : "";
    }

    async Task<string> Send(HttpRequestMessage request)
    {
        using var response = await client.SendAsync(request);
        Status = response.StatusCode;
        Current = response.RequestMessage!.RequestUri!;
        Html = await response.Content.ReadAsStringAsync();
        return Html;
    }
}
