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
    /// <summary>The last answer's Location header (seen when the browser does not follow redirects).</summary>
    public Uri Location { get; private set; }

    /// <summary>followRedirects false: a redirect is not followed (Status and Location tell where it goes).</summary>
    public Browser(string baseUrl, bool followRedirects = true)
    {
        Cookies = new CookieContainer();
        client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = followRedirects }) { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromMinutes(3) };
        Current = client.BaseAddress;
    }

    /// <summary>Sends a browser's User-Agent from now on (ASP.NET renders client-side checks only for known browsers).</summary>

    /// <summary>Opens a page; the url is relative to the site's root.</summary>
    public async Task<string> Get(string url) => await Send(new HttpRequestMessage(HttpMethod.Get, url));

    /// <summary>Opens a page sending an extra raw Cookie header (a value the cookie jar refuses, e.g. with commas).</summary>
    public async Task<string> Get(string url, string cookieHeader)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);
        request.Headers.TryAddWithoutValidation("Cookie", cookieHeader);
        return await Send(request);
    }

    /// <summary>Posts fields to a page as a plain HTML form does.</summary>
    public async Task<string> Post(string url, IDictionary<string, string> fields) =>
        await Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(fields) });

    /// <summary>Follows a link on the current page: a GET that names the current page as its Referer.</summary>
    public async Task<string> Follow(string url)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);
        request.Headers.Referrer = Current;
        return await Send(request);
    }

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
        var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Current, action)) { Content = Body(values) };
        request.Headers.Referrer = Current;
        return await Send(request);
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
        Location = response.Headers.Location;
        Current = response.RequestMessage!.RequestUri!;
        Html = await response.Content.ReadAsStringAsync();
        return Html;
    }

    /// <summary>Posts the page's first form back with every field a browser sends (text boxes, checked boxes and
    /// radios, selected options, text areas), the given fields set over them (a null value leaves a field out).</summary>
    public async Task<string> Submit(IDictionary<string, string> fields)
    {
        var all = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, @"<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string type = Attr(m.Value, "type").ToLowerInvariant(), name = Attr(m.Value, "name");
            if (name == "" || type is "hidden" or "submit" or "button" or "image") continue;
            if (type is "checkbox" or "radio" && !Regex.IsMatch(m.Value, @"checked=""checked""", RegexOptions.IgnoreCase)) continue;
            var value = Attr(m.Value, "value");
            all[name] = WebUtility.HtmlDecode(value == "" && type is "checkbox" or "radio" ? "on" : value);
        }
        foreach (Match m in Regex.Matches(Html, @"<select[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[1].Value, @"<option[^>]*>", RegexOptions.IgnoreCase).Select(o => o.Value).ToList();
            var chosen = options.FirstOrDefault(o => o.Contains("selected=\"selected\"")) ?? options.FirstOrDefault();
            if (chosen != null) all[Attr(m.Value, "name")] = WebUtility.HtmlDecode(Attr(chosen, "value"));
        }
        foreach (Match m in Regex.Matches(Html, @"<textarea[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            all[Attr(m.Value, "name")] = WebUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, @"^\r?\n", ""));
        foreach (var f in fields)
            if (f.Value == null) all.Remove(f.Key); else all[f.Key] = f.Value;
        return await PostBack(all);
    }

    /// <summary>Sends this browser name with every request (the pages give a known browser their client-side checks).</summary>
    public void UserAgent(string name) => client.DefaultRequestHeaders.UserAgent.ParseAdd(name);

    (string Field, string Name, byte[] Data, string Type)? file;

    /// <summary>Submit for a form with a file box: posts multipart/form-data as a browser does, the file in the given field.</summary>
    public async Task<string> SubmitFile(IDictionary<string, string> fields, string field, string fileName, byte[] data, string contentType = "image/gif")
    {
        file = (field, fileName, data, contentType);
        try { return await Submit(fields); } finally { file = null; }
    }

    HttpContent Body(Dictionary<string, string> values)
    {
        if (file is not { } f) return new FormUrlEncodedContent(values);
        var body = new MultipartFormDataContent();
        HttpContent Part(HttpContent c, string name, string fileName = null)
        {
            c.Headers.ContentDisposition = new("form-data") { Name = $"\"{name}\"", FileName = fileName == null ? null : $"\"{fileName}\"" };
            return c;
        }
        foreach (var v in values.Where(v => v.Key != f.Field)) body.Add(Part(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(v.Value)), v.Key));
        var content = Part(new ByteArrayContent(f.Data), f.Field, f.Name);
        content.Headers.ContentType = new(f.Type);
        body.Add(content);
        return body;
    }
}
