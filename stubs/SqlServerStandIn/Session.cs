// Stand-in for SQL Server, used only to run the shop on this machine: runs T-SQL batches, sp_executesql and
// stored procedures on SQLite and turns the results into TDS tokens.
using System.Globalization;
using System.Text.Json;
using Microsoft.Data.Sqlite;

/// <summary>
/// Runs T-SQL batches, sp_executesql calls and stored procedures on SQLite and writes the results
/// as TDS tokens through TdsWriter. SqlBatch and Rpc both lead into Batch, which either stores a
/// procedure definition in the __procs table or splits the batch into statements that TSql
/// translates and Run executes. Procedure calls coerce their arguments to the declared types and
/// run the stored body as a nested batch.
/// </summary>
sealed class SqlError : Exception { public readonly int Number; public SqlError(string m, int n = 50000) : base(m) { Number = n; } }

/// Datetime values are kept as 'yyyy-MM-dd HH:mm:ss[.fff]' text.
static class Dt
{
    static readonly string[] Formats = {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d",
        "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d", "M/d/yyyy h:m:s tt", "M/d/yyyy H:m:s", "M/d/yyyy h:m tt", "M/d/yyyy H:m", "M/d/yyyy", "yyyyMMdd", "yyyyMMdd H:m:s",
        "yyyy'年'M'月'd'日' H:m:s", "yyyy'年'M'月'd'日'" };
    static readonly DateTime Epoch1900 = new(1900, 1, 1);

    public static DateTime? Parse(object v) => v switch
    {
        DateTime d => d,
        long l => Epoch1900.AddDays(l),
        double f => Epoch1900.AddDays(f),
        string s when DateTime.TryParseExact(s.Trim(), Formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var d) => d,
        string s when DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var d) => d,
        _ => null,
    };
    public static string Format(DateTime d) => d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    /// The SQLite function __dt(x): the normalised text, or NULL when x is not a date.
    public static object Norm(object v) => v is null or DBNull ? null : v is string s && s.Trim() == "" ? "1900-01-01 00:00:00" : Parse(v) is DateTime d ? Format(d) : null;
}

/// What the statements need to know about the tables: datetime columns and decimal precisions (by column name).
static class Schema
{
    /// <summary>
    /// Types are keyed by column name alone. A column name declared with different types in two
    /// tables therefore gets no type at all, whereas SQL Server types each table's column
    /// separately.
    /// </summary>
    static volatile Dictionary<string, string> types = new();   // column name -> declared type ("?" if tables disagree)
    public static string Type(string c) => types.TryGetValue(c.ToLowerInvariant(), out var t) && t != "?" ? t : null;
    public static char ColKind(string c) => Type(c) is not string t ? '\0' : t.Contains("date") || t.Contains("time") ? 'd'
        : TSql.IsTextType(t) ? 't' : t == "" || t.Contains("blob") || t.Contains("binary") || t == "image" ? '\0' : 'n';
    public static (byte p, byte s)? Decimal(string c)
    {
        if (Type(c) is not string t || !(t.StartsWith("decimal") || t.StartsWith("numeric"))) return null;
        var a = t.Contains('(') ? t[(t.IndexOf('(') + 1)..].TrimEnd(')').Split(',') : new[] { "18" };
        return (byte.Parse(a[0]), a.Length > 1 ? byte.Parse(a[1]) : (byte)0);
    }

    public static void Refresh(SqliteConnection db)
    {
        var d = new Dictionary<string, string>();
        using var cmd = db.CreateCommand();
        cmd.CommandText = "select p.name, p.type from sqlite_master m join pragma_table_info(m.name) p where m.type='table' and m.name not in ('__procs', 'sqlite_sequence')";
        using var r = cmd.ExecuteReader();
        while (r.Read())
        {
            string n = r.GetString(0).ToLowerInvariant(), t = r.GetString(1).ToLowerInvariant();
            d[n] = d.TryGetValue(n, out var old) && old != t ? "?" : t;
        }
        types = d;
    }
}

sealed class Session : IDisposable
{
    readonly SqliteConnection db;
    static readonly JsonSerializerOptions Json = new() { IncludeFields = true };
    int depth;

    public Session(string path)
    {
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false, DefaultTimeout = 30 }.ToString());
        db.Open();
        db.CreateFunction<object, object>("__dt", Dt.Norm, true);
        Plain("PRAGMA busy_timeout=30000");
        Plain("CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT)");
    }

    public void Dispose() => db.Dispose();
    public void RefreshSchema() => Schema.Refresh(db);

    public void Plain(string sql) { using var c = db.CreateCommand(); c.CommandText = sql; c.ExecuteNonQuery(); }

    // ---------------- entry points ----------------
    public void SqlBatch(string sql, TdsWriter w)
    {
        try { Batch(sql, new(), w, false); w.EndWithLastDone(); }
        catch (Exception e) { Fail(e, w, TdsWriter.DoneTok); }
    }

    public void Rpc(RpcCall c, TdsWriter w, bool last)
    {
        try
        {
            if (c.Name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || c.ProcId == 10)
            {
                if (c.Params.Count == 0 || c.Params[0].P.Value is not string stmt) throw new SqlError("sp_executesql: @stmt missing");
                var map = new Dictionary<string, Param>();
                var decl = c.Params.Count > 1 && c.Params[1].P.Value is string d ? d.Split(',').Select(x => x.Trim().Split(' ')[0].ToLowerInvariant()).ToList() : new();
                for (int i = 2; i < c.Params.Count; i++)
                    map[c.Params[i].Name != "" ? c.Params[i].Name : decl.ElementAtOrDefault(i - 2) ?? "@p" + i] = c.Params[i].P;
                Batch(stmt, map, w, true);
            }
            else if (c.ProcId != 0) throw new SqlError($"RPC procedure id {c.ProcId} is not supported by the SQL Server stand-in");
            else CallProc(c.Name, c.Params, w);
            w.ReturnStatus(0);
            w.Done(TdsWriter.DoneProc, last ? 0 : TdsWriter.More, 0, 0);
        }
        catch (Exception e) { Fail(e, w, TdsWriter.DoneProc); }
    }

    static void Fail(Exception e, TdsWriter w, byte tok)
    {
        var msg = e is SqlError or SqliteException ? e.Message : e.GetType().Name == "Exception" ? e.Message : e.ToString();
        w.Err(e is SqlError se ? se.Number : 50000, msg);
        w.Done(tok, TdsWriter.Error, 0, 0);
    }

    // ---------------- batches and statements ----------------
    public void Batch(string sql, Dictionary<string, Param> prms, TdsWriter w, bool inProc)
    {
        try
        {
            // The nesting limit here is 16 levels, while SQL Server allows 32 before it raises
            // error 217.
            if (++depth > 16) throw new SqlError("Maximum stored procedure / exec nesting level exceeded (limit 16).", 217);
            var nodes = TSql.Parse(sql);
            byte tok = inProc ? TdsWriter.DoneInProc : TdsWriter.DoneTok;
            string h0 = TSql.Head(nodes), h1 = TSql.Head(nodes, 1);
            if (h0 is "create" or "alter" && h1 is "proc" or "procedure")
            {
                var (name, ps, body) = TSql.CreateProc(nodes, sql);
                using var c = db.CreateCommand();
                c.CommandText = "INSERT OR REPLACE INTO __procs(name, params, body) VALUES (@n, @p, @b)";
                c.Parameters.AddWithValue("@n", name); c.Parameters.AddWithValue("@p", JsonSerializer.Serialize(ps, Json)); c.Parameters.AddWithValue("@b", body);
                c.ExecuteNonQuery();
                w.Done(tok, TdsWriter.More, 0, 0);
                return;
            }
            foreach (var st in TSql.Split(nodes)) Statement(st, prms, w, tok);
        }
        finally { depth--; }
    }

    void Statement(List<Node> st, Dictionary<string, Param> prms, TdsWriter w, byte tok)
    {
        string h = TSql.Head(st), h1 = TSql.Head(st, 1);
        var cx = new TSql.Ctx { Params = prms, ColKind = Schema.ColKind };
        switch (h)
        {
            // SET options are accepted and ignored. Even after SET NOCOUNT ON, the DONE tokens
            // still carry row counts, unlike SQL Server, which then leaves the count out.
            case "set" when !h1.StartsWith("@"):   // SET NOCOUNT ON, SET ANSI_NULLS ..., SET IDENTITY_INSERT ...
            // Unlike SQL Server, PRINT sends no message, USE switches no database, and RETURN does
            // not stop the statements after it.
            case "print": case "return": case "use":
                w.Done(tok, TdsWriter.More, 0, 0); return;
            // Unlike SQL Server, any DECLARE or SET of a variable fails, so variables can only
            // arrive as parameters.
            case "set": case "declare": throw new SqlError("T-SQL variables (DECLARE / SET @v) are not supported by the SQL Server stand-in");
            case "exec": case "execute": Exec(st, prms, w, tok); return;
            case "begin": Plain("BEGIN"); w.Done(tok, TdsWriter.More, 0, 0); return;
            case "commit": Plain("COMMIT"); w.Done(tok, TdsWriter.More, 0, 0); return;
            case "rollback": Plain("ROLLBACK"); w.Done(tok, TdsWriter.More, 0, 0); return;
            // TRUNCATE becomes a DELETE and reports a deleted-row count. SQL Server's TRUNCATE
            // TABLE reports no row count and also resets the identity seed.
            case "truncate": Run("DELETE FROM " + TSql.Translate(st.Skip(TSql.Next(st, TSql.Next(st, -1)) + 1).ToList(), cx), st, prms, w, tok, "delete"); return;
            case "drop" when h1 is "proc" or "procedure":
                using (var c = db.CreateCommand())
                {
                    // Dropping a procedure that does not exist succeeds silently here, whereas SQL
                    // Server raises an error.
                    c.CommandText = "DELETE FROM __procs WHERE name=@n"; c.Parameters.AddWithValue("@n", TSql.Head(st, 2) == "dbo" ? TSql.Head(st, 4) : TSql.Head(st, 2));
                    c.ExecuteNonQuery();
                }
                w.Done(tok, TdsWriter.More, 0, 0); return;
            case "create" when h1 == "table":
                var sql = TSql.CreateTable(st, cx, out var table, out var dateCols);
                Run(sql, st, prms, w, tok, h);
                foreach (var col in dateCols) DateTriggers(table, col);
                Schema.Refresh(db); return;
            case "create" when h1 is "index" or "unique" or "clustered" or "nonclustered":
                Run(TSql.CreateIndex(st, cx), st, prms, w, tok, h); return;
        }
        Run(TSql.Translate(st, cx), st, prms, w, tok, h);
        if (h is "drop" or "alter") Schema.Refresh(db);
    }

    /// Keeps a datetime column's values in the one text form that compares and sorts correctly.
    void DateTriggers(string table, string col)
    {
        string t = Q(table), c = Q(col), fix = $"UPDATE {t} SET {c}=coalesce(__dt(new.{c}), raise(ABORT,'Conversion failed when converting date and/or time from character string.')) WHERE rowid=new.rowid";
        string when = $"FOR EACH ROW WHEN new.{c} IS NOT NULL AND new.{c} IS NOT __dt(new.{c})";
        Plain($"CREATE TRIGGER {Q("__dt_" + table + "_" + col + "_i")} AFTER INSERT ON {t} {when} BEGIN {fix}; END");
        Plain($"CREATE TRIGGER {Q("__dt_" + table + "_" + col + "_u")} AFTER UPDATE OF {c} ON {t} {when} BEGIN {fix}; END");
    }
    static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// exec(@str) / exec('...' + @x) runs the text as a new batch; exec name [@p =] value, ... calls a procedure.
    void Exec(List<Node> st, Dictionary<string, Param> prms, TdsWriter w, byte tok)
    {
        int i = TSql.Next(st, TSql.Next(st, -1));
        if (i < 0) throw new SqlError("Incorrect syntax near 'exec'.", 102);
        if (st[i].Kind == K.Group)
        {
            string text = "";
            foreach (var n in st[i].Kids.Where(n => n.Kind != K.Space && !n.IsOp("+")))
                text += n.Kind == K.Str ? n.Text
                      : n.Kind == K.Var && prms != null && prms.TryGetValue(n.Text.ToLowerInvariant(), out var p) ? Convert.ToString(p.Value, CultureInfo.InvariantCulture)
                      : throw new SqlError($"exec(): cannot evaluate '{n}' (only string literals and parameters joined with + are supported)");
            Batch(text, new(), w, tok == TdsWriter.DoneInProc);
            return;
        }
        int nameEnd = i; string name = st[i].Name;
        for (int d = TSql.Next(st, nameEnd); d >= 0 && st[d].IsOp("."); d = TSql.Next(st, nameEnd)) { nameEnd = TSql.Next(st, d); name = st[nameEnd].Name; }
        var args = new List<(string, Param)>();
        foreach (var a in TSql.SplitTop(st.Skip(nameEnd + 1).ToList(), ",").Select(a => a.Where(n => n.Kind != K.Space && !n.Is("output") && !n.Is("out")).ToList()))
        {
            if (a.Count == 0) continue;
            bool named = a.Count >= 3 && a[0].Kind == K.Var && a[1].IsOp("=");
            args.Add((named ? a[0].Text.ToLowerInvariant() : "", Literal(a.Skip(named ? 2 : 0).ToList(), prms)));
        }
        CallProc(name, args, w);
        w.Done(tok, TdsWriter.More, 0, 0);
    }

    static Param Literal(List<Node> v, Dictionary<string, Param> prms)
    {
        if (v.Count == 1 && v[0].Kind == K.Str) return new Param { Value = v[0].Text, IsText = true };
        if (v.Count == 1 && v[0].Is("null")) return new Param();
        if (v.Count == 1 && v[0].Kind == K.Var && prms != null && prms.TryGetValue(v[0].Text.ToLowerInvariant(), out var p)) return p;
        string num = string.Concat(v.Select(n => n.Text));
        if (long.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return new Param { Value = l };
        if (double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return new Param { Value = f };
        throw new SqlError($"cannot evaluate parameter value '{num}'");
    }

    void CallProc(string name, List<(string Name, Param P)> args, TdsWriter w)
    {
        string ps, body;
        using (var c = db.CreateCommand())
        {
            c.CommandText = "SELECT params, body FROM __procs WHERE name=@n";
            string bare = name.Replace("[", "").Replace("]", "");
            c.Parameters.AddWithValue("@n", bare.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? bare[4..] : bare);
            using var r = c.ExecuteReader();
            if (!r.Read()) throw new SqlError($"Could not find stored procedure '{name}'.", 2812);
            ps = r.GetString(0); body = r.GetString(1);
        }
        var decl = JsonSerializer.Deserialize<List<TSql.ProcParam>>(ps, Json);
        var map = new Dictionary<string, Param>(); int pos = 0;
        foreach (var (an, ap) in args)
        {
            var d = an == "" ? decl.ElementAtOrDefault(pos++) : decl.FirstOrDefault(x => x.Name == an);
            if (d == null) throw new SqlError($"{(an == "" ? "Too many arguments were" : an + " is not a parameter for procedure " + name + ". It was")} supplied.", 8145);
            map[d.Name] = Coerce(ap, d.Type);
        }
        foreach (var d in decl.Where(d => !map.ContainsKey(d.Name)))
            map[d.Name] = d.Default != null ? Coerce(Literal(TSql.Parse(d.Default).Where(n => n.Kind != K.Space).ToList(), null), d.Type)
                : throw new SqlError($"Procedure or function '{name}' expects parameter '{d.Name}', which was not supplied.", 201);
        Batch(body, map, w, true);
    }

    static Param Coerce(Param p, string type)
    {
        if (p.Value == null) return new Param { IsText = TSql.IsTextType(type) };
        if (TSql.IsTextType(type)) return new Param { Value = Convert.ToString(p.Value, CultureInfo.InvariantCulture), IsText = true };
        if ((type.Contains("int") || type == "bit") && p.Value is string s) return new Param { Value = long.TryParse(s.Trim(), out var l) ? l : throw new SqlError($"Conversion failed when converting the varchar value '{s}' to data type int.", 245) };
        if (type.Contains("date") || type.Contains("time")) return new Param { Value = Dt.Norm(p.Value) };
        return p;
    }

    static void CollectVars(List<Node> l, HashSet<string> set)
    {
        foreach (var n in l)
            if (n.Kind == K.Var && !n.Text.StartsWith("@@")) set.Add(n.Text.ToLowerInvariant());
            else if (n.Kind == K.Group) CollectVars(n.Kids, set);
    }

    void Run(string sql, List<Node> st, Dictionary<string, Param> prms, TdsWriter w, byte tok, string head)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        var vars = new HashSet<string>(); CollectVars(st, vars);
        foreach (var v in vars)
            if (prms != null && prms.TryGetValue(v, out var p)) cmd.Parameters.AddWithValue(v, p.Value ?? DBNull.Value);
            else throw new SqlError($"Must declare the scalar variable \"{v}\".", 137);
        try
        {
            using var r = cmd.ExecuteReader();
            if (r.FieldCount > 0) { long n = Result(r, w, !sql.Contains(" as text)")); w.Done(tok, TdsWriter.More | TdsWriter.Count, 0xC1, n); return; }
            r.Close();
            int cmdCode = head switch { "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 };
            w.Done(tok, TdsWriter.More | (cmdCode != 0 ? TdsWriter.Count : 0), cmdCode, cmdCode != 0 ? Math.Max(0, r.RecordsAffected) : 0);
        }
        catch (SqliteException e) { throw new SqlError(e.Message + " [stand-in SQL: " + sql + "]"); }
    }

    // ---------------- result sets ----------------
    long Result(SqliteDataReader r, TdsWriter w, bool guessDates)
    {
        int n = r.FieldCount;
        var decl = new string[n]; var cols = new Col[n];
        for (int i = 0; i < n; i++)
        {
            decl[i] = r.GetDataTypeName(i);
            string name = r.GetName(i);
            if (decl[i] is "INTEGER" or "REAL" or "TEXT" or "BLOB")   // no declared type: Microsoft.Data.Sqlite reports the value's type
                decl[i] = Aggregate.Match(name) is { Success: true } m ? Schema.Type(m.Groups[1].Value)?.Split('(')[0] : null;   // max(col) etc.: col's type
            else decl[i] = decl[i]?.ToLowerInvariant();
            // A column name that contains anything other than letters, digits or underscores is
            // sent empty, whereas SQL Server sends the name as written.
            cols[i] = new Col { Name = name.All(ch => char.IsLetterOrDigit(ch) || ch == '_') ? name : "" };
        }
        var rows = new List<object[]>();
        while (r.Read()) { var a = new object[n]; for (int i = 0; i < n; i++) a[i] = r.IsDBNull(i) ? null : r.GetValue(i); rows.Add(a); }
        for (int i = 0; i < n; i++) TypeColumn(cols[i], decl[i], rows, i, guessDates);
        w.ColMetadata(cols);
        foreach (var a in rows) w.Row(cols, a);
        return rows.Count;
    }

    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly System.Text.RegularExpressions.Regex Aggregate = new(@"^(?i:max|min|sum)\(\s*\[?(\w+)\]?\s*\)$");
    static readonly System.Text.RegularExpressions.Regex DtText = new(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d{1,3})?$");

    /// Chooses the column's TDS type and converts the column's values to it (unconvertible values become NULL).
    static void TypeColumn(Col c, string decl, List<object[]> rows, int i, bool guessDates)
    {
        var vals = rows.Select(a => a[i]).Where(v => v != null);
        if (decl == null)   // an expression: typed from its values; text in the stored datetime form is a datetime unless cast to text
            c.Type = guessDates && vals.Any() && vals.All(v => v is string s && DtText.IsMatch(s)) ? ColType.DateTime
                : !vals.Any() || vals.Any(v => v is string or byte[]) ? ColType.NVarChar : vals.Any(v => v is double) ? ColType.Float : ColType.Int;
        else if (decl.Contains("int")) { c.Type = ColType.Int; if (decl == "bigint") c.Size = 8; }
        else if (decl == "bit") c.Type = ColType.Bit;
        else if (decl.Contains("money")) c.Type = ColType.Money;
        else if (decl is "decimal" or "numeric")
        {
            c.Type = ColType.Decimal;
            if (Schema.Decimal(c.Name) is var (p, s)) { c.Prec = p; c.Scale = s; }
            else c.Scale = (byte)Math.Min(10, vals.Select(v => Num(v) is decimal d ? (decimal.GetBits(d)[3] >> 16) & 0xFF : 0).DefaultIfEmpty(0).Max());
        }
        else if (decl is "float" or "real" or "double") c.Type = ColType.Float;
        else if (decl.Contains("date") || decl.Contains("time")) c.Type = ColType.DateTime;
        else { c.Type = ColType.NVarChar; c.Plp = decl is "text" or "ntext" or "xml"; }
        foreach (var a in rows)
        {
            var v = a[i]; if (v == null) continue;
            a[i] = c.Type switch
            {
                ColType.Int => Num(v) is decimal d ? (long)decimal.Truncate(d) : null,
                ColType.Bit => v is string s ? (s.Trim().ToLowerInvariant() switch { "true" or "1" => true, "false" or "0" or "" => false, _ => null }) : Num(v) is decimal d ? d != 0 : null,
                ColType.Money or ColType.Decimal => Num(v),
                ColType.Float => Num(v) is decimal d ? (v is double f ? f : (double)d) : null,
                ColType.DateTime => Dt.Parse(v is string s && s.Trim() == "" ? "1900-01-01" : v),
                _ => v switch { string s => s, double f => f.ToString("R", Inv), byte[] b => Convert.ToHexString(b), _ => Convert.ToString(v, Inv) },
            };
            if (c.Type == ColType.Int && a[i] is long l && (l > int.MaxValue || l < int.MinValue)) c.Size = 8;
            if (c.Type == ColType.NVarChar && ((string)a[i]).Length > 4000) c.Plp = true;
        }
    }

    static object Num(object v) => v switch
    {
        long l => (decimal)l,
        double f => f is > -7.9e28 and < 7.9e28 ? (decimal)f : null,
        string s when s.Trim() == "" => 0m,
        string s => decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var d) ? d : null,
        _ => null,
    };
}
