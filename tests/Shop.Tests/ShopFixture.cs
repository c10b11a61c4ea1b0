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

    public void Dispose()
    {
        Process.Start("kill", $"-TERM {process.Id}")!.WaitForExit();
        process.WaitForExit(20000);
    }
}

[CollectionDefinition("shop")]
public class ShopCollection : ICollectionFixture<ShopFixture> { }
