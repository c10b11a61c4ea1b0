// Stand-in for SQL Server, used only to run the shop on this machine: a small TDS server that runs each
// statement on SQLite. Usage: dotnet SqlServerStandIn.dll --port N --db /path/file.db --schema /path/schema.sql
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

System.Text.Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
int port = 0; string dbPath = null, schemaPath = null;
for (int i = 0; i + 1 < args.Length; i++)
    switch (args[i])
    {
        case "--port": port = int.Parse(args[++i]); break;
        case "--db": dbPath = Path.GetFullPath(args[++i]); break;
        case "--schema": schemaPath = args[++i]; break;
    }
if (args.Contains("--translate"))   // debugging aid: prints the SQLite form of the T-SQL statements read from stdin
{
    if (dbPath != null && File.Exists(dbPath)) using (var s = new Session(dbPath)) s.RefreshSchema();
    foreach (var st in TSql.Split(TSql.Parse(Console.In.ReadToEnd())))
        Console.WriteLine(TSql.Translate(st, new TSql.Ctx { ColKind = Schema.ColKind }) + ";");
    return 0;
}
if (port <= 0 || dbPath == null) { Console.Error.WriteLine("usage: SqlServerStandIn --port N --db file.db [--schema schema.sql]"); return 2; }

if (!File.Exists(dbPath))
{
    try
    {
        using var s = new Session(dbPath);
        s.Plain("PRAGMA journal_mode=WAL");
        if (schemaPath != null)
        {
            var batches = Regex.Split(File.ReadAllText(schemaPath), @"^[ \t]*GO[ \t]*;?[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            foreach (var b in batches.Where(b => b.Trim() != ""))
                try { s.Batch(b, new(), new TdsWriter(), false); }
                catch (Exception e) { throw new Exception($"{e.Message}\n--- in batch:\n{b.Trim()}"); }
        }
    }
    catch (Exception e)
    {
        Console.Error.WriteLine("schema error: " + e.Message);
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        foreach (var f in new[] { dbPath, dbPath + "-wal", dbPath + "-shm" }) File.Delete(f);
        return 1;
    }
}
using (var s = new Session(dbPath)) s.RefreshSchema();

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"listening on {port}");
Console.Out.Flush();
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new TdsConnection(client, dbPath).Run()) { IsBackground = true }.Start();
}
