using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>Runs start.sh on free loopback ports with a fresh database for the whole test run.</summary>
public sealed class ShopFixture : IDisposable
{
    public string BaseUrl { get; }
    public string RunDir { get; }
    public string Root { get; }
    /// <summary>The database stand-in, for seeding rows and reading what the pages wrote.</summary>
    public string ConnectionString { get; }
    readonly Process process;

    public ShopFixture()
    {
        Root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(Root, "start.sh"))) Root = Path.GetDirectoryName(Root);
        RunDir = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));
        int http = FreePort(), db = FreePort();
        ConnectionString = $"Data Source=127.0.0.1,{db};Initial Catalog=Shop;User ID=sa;Password=shop;Encrypt=false";
        var info = new ProcessStartInfo("bash", $"start.sh {http} {db}")
        {
            WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        info.Environment["RUN_DIR"] = RunDir;
        info.Environment["FCGI_PORT"] = FreePort().ToString();
        process = Process.Start(info);
        process.ErrorDataReceived += (_, _) => { };
        process.BeginErrorReadLine();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("running at")) { }
        if (line == null) throw new InvalidOperationException("start.sh ended before the shop started");
        BaseUrl = Regex.Match(line, @"http://\S+").Value;
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public Browser NewBrowser() => new Browser(BaseUrl);

    public object Scalar(string sql)
    {
        using var con = new SqlConnection(ConnectionString);
        con.Open();
        return new SqlCommand(sql, con).ExecuteScalar();
    }

    public int Exec(string sql)
    {
        using var con = new SqlConnection(ConnectionString);
        con.Open();
        return new SqlCommand(sql, con).ExecuteNonQuery();
    }

    /// <summary>All rows of a query, each as its column values.</summary>
    public List<object[]> Rows(string sql)
    {
        using var con = new SqlConnection(ConnectionString);
        con.Open();
        using var r = new SqlCommand(sql, con).ExecuteReader();
        var rows = new List<object[]>();
        while (r.Read()) { var values = new object[r.FieldCount]; r.GetValues(values); rows.Add(values); }
        return rows;
    }

    readonly Dictionary<string, object> seeded = new();
    readonly SemaphoreSlim seedLock = new(1);

    /// <summary>Runs seed the first time a test asks for key and gives its result to every later caller (rows that a class's tests share).</summary>
    public async Task<T> Once<T>(string key, Func<Task<T>> seed)
    {
        await seedLock.WaitAsync();
        try
        {
            if (!seeded.TryGetValue(key, out var value)) seeded[key] = value = await seed();
            return (T)value;
        }
        finally { seedLock.Release(); }
    }

    /// <summary>Inserts a row and returns the table's largest key.</summary>
    public int Insert(string table, string columns, string values, string key = "YX_ID")
    {
        Exec($"insert into {table} ({columns}) values ({values})");
        return Convert.ToInt32(Scalar($"select max({key}) from {table}"));
    }

    /// <summary>A member's password as the site stores it (MD5, upper-case hex).</summary>
    public static string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s)));

    /// <summary>A browser that has logged in through the member log-in page.</summary>
    public async Task<Browser> LogIn(string name, string password = "pw", bool followRedirects = true)
    {
        var b = new Browser(BaseUrl, followRedirects);
        await b.Post("yx_viplogin.aspx?Action=Login", new Dictionary<string, string> { ["Yx_vipName"] = name, ["Yx_vipPwd"] = password });
        return b;
    }

    /// <summary>Adds a product class through the admin page, which keeps the class tree right; returns its id.</summary>
    public async Task<int> AddClass(int parent, string name)
    {
        var b = NewBrowser();
        await b.Get("Admin/YX_Product/YX_AddClass.aspx");
        await b.PostBack(new Dictionary<string, string> { ["classroot"] = parent.ToString(), ["ClassName"] = name, ["Keys_Words"] = "", ["content1"] = "", ["YX_Cs"] = "", ["Button1"] = "添加" });
        return Convert.ToInt32(Scalar($"select YX_ID from YX_ProductClass where YX_ClassName=N'{name}'"));
    }

    public void Dispose()
    {
        Process.Start("kill", $"-TERM {process.Id}")!.WaitForExit();
        process.WaitForExit(20000);
    }
}

[CollectionDefinition("shop")]
public class ShopCollection : ICollectionFixture<ShopFixture> { }
