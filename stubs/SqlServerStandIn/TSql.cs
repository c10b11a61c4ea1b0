// Stand-in for SQL Server, used only to run the shop on this machine: rewrites T-SQL into SQLite SQL.
//
// Token based (strings, N'..', [names], "names", comments and @variables are kept intact).
// Rewritten constructs (only what the shop's SQL and schema use):
//   select [distinct] top n | top (n) | top @p ...   -> ... LIMIT n at the end of that select (also in subqueries)
//   getdate()                                       -> strftime('%Y-%m-%d %H:%M:%f','now','localtime')  (milliseconds kept)
//   getdate()-col  (datetime minus datetime)        -> (julianday('now','localtime')-julianday(col))  (days)
//   getdate()-n / getdate()+n  (n a number)         -> datetime(julianday('now','localtime')-(n))
//   year(x) / month(x) / day(x)                     -> cast(strftime('%Y'|'%m'|'%d', x) as integer)
//   datediff(day|dd|d|month|mm|m|year|yy|yyyy, a, b) -> whole day / month / year boundaries crossed
//   dateadd(day|dd|d, n, x)                         -> datetime(julianday(x)+(n))
//   isnull(a,b) -> ifnull(a,b);  len(x) -> length(x);  newid() -> random()
//   @@identity, scope_identity(), ident_current('t') -> last_insert_rowid()
//   convert(type, x[, style]) and cast(x as type)   -> cast(x as text|integer|real), datetime types -> __dt(x)
//   a + b where an operand is a string literal, N'..', a text @parameter or another concatenation -> a || b
//   datetimecol <op> 'literal' | @p, datetimecol between X and Y -> the literal / parameter wrapped in __dt(..)
//   delete tablename where ... -> delete from ...;  insert tablename (...) -> insert into ...
//   dbo. / [dbo]. owner prefixes dropped;  N'..' -> '..';  @Variables lower-cased (bound case-insensitively)
//   with (nolock) table hints dropped
//   select list item  alias = expr                   -> expr as alias
//   CREATE TABLE: [type] brackets and COLLATE x dropped; text types get COLLATE NOCASE; identity -> INTEGER PRIMARY
//     KEY AUTOINCREMENT (a separate PRIMARY KEY on that column dropped); CLUSTERED/NONCLUSTERED, ON [PRIMARY],
//     TEXTIMAGE_ON, WITH (...) dropped; DEFAULT x -> DEFAULT (translated x)
//   CREATE [UNIQUE] [NONCLUSTERED] INDEX: CLUSTERED/NONCLUSTERED, WITH (...), ON [PRIMARY] dropped
using System.Text;

/// <summary>
/// Parses T-SQL text into a token tree whose parentheses become nested groups, cuts batches into
/// statements, rewrites each statement into SQLite SQL and renders it back to text. CREATE TABLE,
/// CREATE INDEX and CREATE PROCEDURE are taken apart separately. Where a rewrite behaves
/// differently from SQL Server, the comment at that rewrite says so.
/// </summary>
enum K { Space, Word, Quoted, Str, Num, Var, Op, Group, Raw }

sealed class Node
{
    public K Kind; public string Text; public List<Node> Kids; public int Start, End;
    public Node(K k, string t) { Kind = k; Text = t; }
    public bool Is(string w) => Kind == K.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string o) => Kind == K.Op && Text == o;
    public string Name => Kind == K.Quoted ? Text.Substring(1, Text.Length - 2) : Text;   // identifier without brackets
    public override string ToString() => TSql.Render(new List<Node> { this });
}

sealed class Param { public object Value; public bool IsText; }

static class TSql
{
    // ---------------- tokenizer and tree ----------------
    public static List<Node> Parse(string s)
    {
        var root = new List<Node>(); var stack = new Stack<(List<Node> list, Node grp)>(); var cur = root;
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i]; int st = i; Node n;
            if (char.IsWhiteSpace(c)) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; n = new Node(K.Space, s[st..i]); }
            else if (c == '-' && At(s, i + 1) == '-') { while (i < s.Length && s[i] != '\n') i++; n = new Node(K.Space, " "); }
            else if (c == '/' && At(s, i + 1) == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; n = new Node(K.Space, " ");
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && At(s, i + 1) == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder(); i++;
                while (true)
                {
                    if (i >= s.Length) throw new Exception("Unclosed quotation mark after the character string '" + sb + "'.");
                    if (s[i] == '\'') { if (At(s, i + 1) == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                n = new Node(K.Str, sb.ToString());
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"'; i++;
                while (i < s.Length && !(s[i] == close && At(s, i + 1) != close)) i += s[i] == close ? 2 : 1;
                i = Math.Min(i + 1, s.Length); n = new Node(K.Quoted, s[st..i]);
            }
            else if (c == '@')
            {
                i++; while (i < s.Length && (char.IsLetterOrDigit(s[i]) || "_@#$".Contains(s[i]))) i++;
                n = new Node(K.Var, s[st..i]);
            }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
            {
                if (c == '0' && (At(s, i + 1) == 'x' || At(s, i + 1) == 'X')) { i += 2; while (i < s.Length && Uri.IsHexDigit(s[i])) i++; }
                else
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(At(s, i + 1)) || "+-".Contains(At(s, i + 1)))) { i += 2; while (i < s.Length && char.IsDigit(s[i])) i++; }
                }
                n = new Node(K.Num, s[st..i]);
            }
            else if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || "_#$".Contains(s[i]))) i++;
                n = new Node(K.Word, s[st..i]);
            }
            else
            {
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                i += two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>" or "||" ? 2 : 1;
                n = new Node(K.Op, s[st..i]);
            }
            n.Start = st; n.End = i;
            if (n.IsOp("(")) { var g = new Node(K.Group, "") { Kids = new List<Node>(), Start = st }; cur.Add(g); stack.Push((cur, g)); cur = g.Kids; }
            else if (n.IsOp(")"))
            {
                if (stack.Count == 0) throw new Exception("Incorrect syntax near ')'.");
                var (list, g) = stack.Pop(); g.End = i; cur = list;
            }
            else cur.Add(n);
        }
        if (stack.Count > 0) throw new Exception("Incorrect syntax: missing ')'.");
        return root;
    }

    static char At(string s, int i) => i < s.Length ? s[i] : '\0';

    public static string Render(List<Node> list)
    {
        var sb = new StringBuilder(); RenderTo(sb, list); return sb.ToString();
    }

    static void RenderTo(StringBuilder sb, List<Node> list)
    {
        foreach (var n in list)
            switch (n.Kind)
            {
                case K.Group: sb.Append('('); RenderTo(sb, n.Kids); sb.Append(')'); break;
                case K.Str: sb.Append('\'').Append(n.Text.Replace("'", "''")).Append('\''); break;
                case K.Var: sb.Append(n.Text.StartsWith("@@") ? n.Text : n.Text.ToLowerInvariant()); break;
                default: sb.Append(n.Text); break;
            }
    }

    // index of the next / previous non-space node, or -1
    public static int Next(List<Node> l, int i) { for (i++; i < l.Count; i++) if (l[i].Kind != K.Space) return i; return -1; }
    public static int Prev(List<Node> l, int i) { for (i--; i >= 0; i--) if (l[i].Kind != K.Space) return i; return -1; }
    public static Node NextNode(List<Node> l, int i) { int j = Next(l, i); return j < 0 ? null : l[j]; }
    static Node Raw(string t) => new Node(K.Raw, t);

    public static List<List<Node>> SplitTop(List<Node> l, string sep)
    {
        var res = new List<List<Node>> { new() };
        foreach (var n in l) if (n.IsOp(sep)) res.Add(new()); else res[^1].Add(n);
        return res;
    }

    // ---------------- statements ----------------
    static readonly HashSet<string> StmtStart = new(StringComparer.OrdinalIgnoreCase)
        { "select", "insert", "update", "delete", "set", "exec", "execute", "declare", "create", "drop", "alter", "truncate", "print", "begin", "commit", "rollback", "return" };

    /// Splits a batch into statements: at ';' and at a statement keyword that cannot continue the current one.
    public static List<List<Node>> Split(List<Node> nodes)
    {
        var res = new List<List<Node>>(); var cur = new List<Node>(); string head = null; bool seenBody = false; int cases = 0;
        void Flush() { if (head != null) res.Add(cur); cur = new List<Node>(); head = null; seenBody = false; cases = 0; }
        foreach (var n in nodes)
        {
            if (n.IsOp(";")) { Flush(); continue; }
            if (n.Is("case")) cases++;
            if (n.Is("end") && cases-- == 0) { Flush(); continue; }   // END of a BEGIN ... END block
            if (n.Kind == K.Word && head != null && StmtStart.Contains(n.Text))
            {
                string w = n.Text.ToLowerInvariant(); var p = cur.Count > 0 ? cur[Prev(cur, cur.Count)] : null;
                bool cont = (w == "select" && ((head == "insert" && !seenBody) || head is "create" or "alter" or "with"
                                || (p != null && (p.Is("union") || p.Is("all") || p.Is("except") || p.Is("intersect")))))
                         || (w == "set" && head == "update" && !seenBody)
                         || (w is "delete" or "update" && p != null && p.Is("on"))
                         || (w is "exec" or "execute" && head == "insert" && !seenBody);
                if (!cont) Flush();
            }
            if (n.Kind == K.Word && ((head == "insert" && (n.Is("select") || n.Is("values") || n.Is("exec") || n.Is("execute"))) || (head == "update" && n.Is("set")))) seenBody = true;
            if (head == null && n.Kind != K.Space)
            {
                if (n.Is("begin") && !(NextIsTran(nodes, n))) continue;   // BEGIN ... END block markers are dropped
                head = n.Kind == K.Word ? n.Text.ToLowerInvariant() : "?";
            }
            cur.Add(n);
        }
        Flush();
        return res;
    }

    static bool NextIsTran(List<Node> nodes, Node n)
    {
        var x = NextNode(nodes, nodes.IndexOf(n));
        return x != null && (x.Is("tran") || x.Is("transaction"));
    }

    public static string Head(List<Node> st, int k = 0)
    {
        int i = -1; for (int j = 0; j <= k; j++) { i = Next(st, i); if (i < 0) return ""; }
        return st[i].Kind is K.Word or K.Quoted ? st[i].Name.ToLowerInvariant() : st[i].Text;
    }

    // ---------------- expression rewriting ----------------
    public sealed class Ctx
    {
        public Dictionary<string, Param> Params;
        public Func<string, char> ColKind = _ => '\0';   // by column name: 'd' datetime, 't' text, 'n' number
    }

    public static string Translate(List<Node> stmt, Ctx cx)
    {
        var l = Clone(stmt); Rewrite(l, cx, true); return Render(l).Trim();
    }

    public static List<Node> Clone(List<Node> l) => l.Select(n => n.Kind == K.Group ? new Node(K.Group, "") { Kids = Clone(n.Kids) } : n).ToList();

    static void Rewrite(List<Node> l, Ctx cx, bool top)
    {
        foreach (var n in l) if (n.Kind == K.Group) Rewrite(n.Kids, cx, false);
        for (int i = 0; i < l.Count; i++)
        {
            var n = l[i]; int j = Next(l, i); var nx = j < 0 ? null : l[j];
            // owner prefix dbo.
            if ((n.Is("dbo") || (n.Kind == K.Quoted && n.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase))) && nx != null && nx.IsOp("."))
            { l.RemoveRange(i, j - i + 1); i--; continue; }
            if (n.Kind == K.Var && n.Text.Equals("@@identity", StringComparison.OrdinalIgnoreCase)) { l[i] = Raw("last_insert_rowid()"); continue; }
            // table hint with (nolock)
            if (n.Is("with") && nx?.Kind == K.Group && nx.Kids.Any(k => k.Is("nolock") || k.Is("readuncommitted") || k.Is("rowlock"))) { l.RemoveRange(i, j - i + 1); i--; continue; }
            if (n.Kind != K.Word || nx?.Kind != K.Group) continue;
            var args = SplitTop(nx.Kids, ",").Select(a => Render(a).Trim()).ToList();
            string f = n.Text.ToLowerInvariant(), rep = null;
            switch (f)
            {
                // getutcdate() gets the same local time as getdate(), unlike SQL Server, where it
                // returns the current UTC time.
                case "getdate": case "getutcdate":
                    rep = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
                    int o = Next(l, j), x = o < 0 ? -1 : Next(l, o);
                    if (f == "getdate" && x >= 0 && (l[o].IsOp("-") || l[o].IsOp("+")))
                    {
                        int e = OperandEnd(l, x);
                        if (e >= 0)
                        {
                            string opnd = Render(l.GetRange(x, e - x + 1));
                            string sum = l[x].Kind == K.Num ? $"datetime(julianday('now','localtime'){l[o].Text}({opnd}))"
                                : l[o].IsOp("-") ? $"(julianday('now','localtime')-julianday({opnd}))" : null;
                            if (sum != null) { l.RemoveRange(i, e - i + 1); l.Insert(i, Raw(sum)); continue; }
                        }
                    }
                    break;
                case "year": case "month": case "day" when args.Count == 1:
                    rep = $"cast(strftime('%{(f == "year" ? "Y" : f == "month" ? "m" : "d")}',{args[0]}) as integer)"; break;
                case "datediff" when args.Count == 3:
                    string u = args[0].ToLowerInvariant(), a = args[1], b = args[2];
                    // Only day, month, year and hour units are rewritten and any other unit
                    // throws, whereas SQL Server also accepts units such as week, minute and
                    // second.
                    rep = u is "day" or "dd" or "d" ? $"cast(julianday(date({b}))-julianday(date({a})) as integer)"
                        : u is "month" or "mm" or "m" ? $"(({Y(b)}-{Y(a)})*12+{M(b)}-{M(a)})"
                        : u is "year" or "yy" or "yyyy" ? $"({Y(b)}-{Y(a)})"
                        : u is "hour" or "hh" ? $"cast(round((julianday(strftime('%Y-%m-%d %H:00:00',{b}))-julianday(strftime('%Y-%m-%d %H:00:00',{a})))*24) as integer)"
                        : throw new Exception("datediff unit '" + u + "' is not supported by the SQL Server stand-in");
                    break;
                // Only day units are rewritten here; a dateadd with month, year or any other unit
                // is left as written, whereas SQL Server supports all of them.
                case "dateadd" when args.Count == 3 && args[0].ToLowerInvariant() is "day" or "dd" or "d":
                    rep = $"datetime(julianday({args[2]})+({args[1]}))"; break;
                case "isnull": l[i] = new Node(K.Word, "ifnull"); break;
                // SQLite's length counts trailing spaces and SQL Server's LEN leaves them out, so
                // 'ab  ' gives 4 here and 2 there.
                case "len": l[i] = new Node(K.Word, "length"); break;
                // random() yields a signed 64-bit integer rather than the uniqueidentifier that
                // SQL Server's NEWID returns.
                case "newid": rep = "random()"; break;
                // The table argument of ident_current is dropped. last_insert_rowid() gives the
                // last row inserted on this connection, whereas SQL Server's IDENT_CURRENT reports
                // the last identity issued for that table in any session.
                case "scope_identity": case "ident_current": rep = "last_insert_rowid()"; break;
                case "convert" when args.Count >= 2:
                    rep = CastTo(args[1], args[0]); break;
                case "cast":
                    int asAt = nx.Kids.FindLastIndex(k => k.Is("as"));
                    if (asAt > 0) rep = CastTo(Render(nx.Kids.GetRange(0, asAt)).Trim(), Render(nx.Kids.GetRange(asAt + 1, nx.Kids.Count - asAt - 1)).Trim());
                    break;
            }
            if (rep != null) { l.RemoveRange(i, j - i + 1); l.Insert(i, Raw(rep)); }
        }
        RewriteTop(l);
        RewriteAliasEq(l);
        if (top)
        {
            int h = Next(l, -1), h2 = h < 0 ? -1 : Next(l, h);
            if (h2 >= 0 && l[h].Is("delete") && !l[h2].Is("from") && !l[h2].Is("top")) l.Insert(h2, Raw("from "));
            if (h2 >= 0 && l[h].Is("insert") && !l[h2].Is("into")) l.Insert(h2, Raw("into "));
        }
        RewriteConcat(l, cx);
        RewriteDateCompare(l, cx);
    }

    static string Y(string v) => $"cast(strftime('%Y',{v}) as integer)";
    static string M(string v) => $"cast(strftime('%m',{v}) as integer)";

    static string CastTo(string expr, string type)
    {
        string t = type.ToLowerInvariant().Replace("[", "").Replace("]", "");
        int p = t.IndexOf('('); if (p >= 0) t = t[..p]; t = t.Trim();
        if (t.Contains("char") || t.Contains("text") || t == "sysname") return $"cast({expr} as text)";
        if (t.Contains("int") || t == "bit") return $"cast({expr} as integer)";
        if (t.Contains("date") || t.Contains("time")) return $"__dt({expr})";
        // Money and decimal values become SQLite reals, which are binary floating point, while SQL
        // Server keeps them as exact fixed-point numbers, so sums can show rounding errors here.
        if (t is "money" or "smallmoney" or "float" or "real" or "decimal" or "numeric") return $"cast({expr} as real)";
        return $"cast({expr} as {type})";
    }

    /// Index of the last node of the operand starting at i (name[.name]*[(args)], literal, variable or (group)).
    static int OperandEnd(List<Node> l, int i)
    {
        if (i < 0 || i >= l.Count) return -1;
        var n = l[i];
        if (n.Kind is K.Str or K.Num or K.Var or K.Group or K.Raw) return i;
        if (n.Kind is not (K.Word or K.Quoted)) return -1;
        int e = i;
        while (true)
        {
            int d = Next(l, e);
            if (d >= 0 && l[d].IsOp(".")) { int w = Next(l, d); if (w >= 0 && l[w].Kind is K.Word or K.Quoted or K.Op && (l[w].Kind != K.Op || l[w].Text == "*")) { e = w; continue; } }
            if (d >= 0 && l[d].Kind == K.Group && l[e].Kind == K.Word) e = d;
            return e;
        }
    }

    static readonly HashSet<string> NotOperand = new(StringComparer.OrdinalIgnoreCase)
        { "select", "from", "where", "and", "or", "not", "like", "in", "is", "null", "on", "set", "values", "as", "by", "order", "group", "having", "between", "when", "then", "else", "case", "end", "top", "distinct", "into", "exists", "join", "union", "all", "asc", "desc" };

    static void RewriteTop(List<Node> l)
    {
        for (int i = 0; i < l.Count; i++)
        {
            if (!l[i].Is("select")) continue;
            int t = Next(l, i); if (t >= 0 && (l[t].Is("distinct") || l[t].Is("all"))) t = Next(l, t);
            if (t < 0 || !l[t].Is("top")) continue;
            int v = Next(l, t); if (v < 0) continue;
            string n = l[v].Kind == K.Group ? Render(l[v].Kids).Trim() : l[v].ToString();
            int e = v, pc = Next(l, v);
            if (pc >= 0 && l[pc].Is("percent")) throw new Exception("TOP n PERCENT is not supported by the SQL Server stand-in");
            l.RemoveRange(t, e - t + 1);
            // the select ends at the end of this list, or before a following union at the same level
            int end = l.FindIndex(i + 1, x => x.Is("union") || x.Is("except") || x.Is("intersect"));
            if (end < 0) end = l.Count;
            while (end > 0 && (l[end - 1].Kind == K.Space)) end--;
            l.Insert(end, Raw(" LIMIT " + n));
        }
    }

    /// In a select list, T-SQL's "alias = expr" item -> "expr as alias".
    static void RewriteAliasEq(List<Node> l)
    {
        for (int i = 0; i < l.Count; i++)
        {
            if (!l[i].Is("select")) continue;
            int s = Next(l, i); if (s >= 0 && (l[s].Is("distinct") || l[s].Is("all"))) s = Next(l, s);
            while (s >= 0 && !l[s].Is("from"))
            {
                int e = s; while (e + 1 < l.Count && !l[e + 1].IsOp(",") && !l[e + 1].Is("from")) e++;   // item s..e
                int eq = Next(l, s);
                if (l[s].Kind is K.Word or K.Quoted && eq >= 0 && eq <= e && l[eq].IsOp("=") && Next(l, eq) >= 0 && Next(l, eq) <= e)
                {
                    var alias = l[s]; int last = e; while (l[last].Kind == K.Space) last--;
                    l.Insert(last + 1, Raw(" as " + alias));
                    l.RemoveRange(s, Next(l, eq) - s);
                    e = s; while (e + 1 < l.Count && !l[e + 1].IsOp(",") && !l[e + 1].Is("from")) e++;
                }
                if (e + 1 >= l.Count || l[e + 1].Is("from")) break;
                s = Next(l, e + 1);
            }
        }
    }

    /// 1 = a string, 2 = a number, 0 = not known (T-SQL's + concatenates only when no operand is a number).
    static int OperandKind(List<Node> l, int s, int e, Ctx cx)
    {
        var n = l[s];
        if (e > s) return l[e].Kind is K.Word or K.Quoted && l[e - 1].Kind != K.Group ? ColKind(l[e], cx) : 0;   // t.col, or f(x)
        switch (n.Kind)
        {
            case K.Str: return 1;
            case K.Num: return 2;
            case K.Var: return cx.Params != null && cx.Params.TryGetValue(n.Text.ToLowerInvariant(), out var p) ? (p.Value is string && p.IsText ? 1 : p.Value is long or double ? 2 : 0) : 0;
            case K.Raw: return n.Text.StartsWith("cast(") && n.Text.EndsWith(" as text)") ? 1 : 0;
            case K.Group:
                if (n.Kids.Any(k => k.IsOp("||"))) return 1;
                int a = Next(n.Kids, -1); return a >= 0 && Next(n.Kids, a) < 0 ? OperandKind(n.Kids, a, a, cx) : 0;
            default: return ColKind(n, cx);
        }
    }

    static int ColKind(Node n, Ctx cx) => n.Kind is K.Word or K.Quoted ? cx.ColKind(n.Name.ToLowerInvariant()) switch { 't' => 1, 'n' => 2, _ => 0 } : 0;

    static void RewriteConcat(List<Node> l, Ctx cx)
    {
        for (int i = Next(l, -1); i >= 0;)
        {
            // parse a chain operand (+ operand)*
            var ops = new List<int>(); bool str = false, num = false; int s = i;
            while (true)
            {
                if (l[s].Kind == K.Word && NotOperand.Contains(l[s].Text)) break;
                int e = OperandEnd(l, s); if (e < 0) break;
                int kind = OperandKind(l, s, e, cx); str |= kind == 1; num |= kind == 2;
                int o = Next(l, e);
                if (o < 0 || !l[o].IsOp("+")) break;
                int nx = Next(l, o); if (nx < 0) break;
                ops.Add(o); s = nx;
            }
            if (str && !num) foreach (var o in ops) l[o] = new Node(K.Op, "||");
            int after = ops.Count > 0 ? s : i;
            i = Next(l, after);
        }
    }

    static bool IsDateCol(List<Node> l, int i, Ctx cx) => i >= 0 && l[i].Kind is K.Word or K.Quoted && cx.ColKind(l[i].Name.ToLowerInvariant()) == 'd';
    static bool Wrappable(Node n) => n.Kind is K.Str or K.Var;
    static void Wrap(List<Node> l, int i) => l[i] = Raw("__dt(" + l[i] + ")");

    static void RewriteDateCompare(List<Node> l, Ctx cx)
    {
        for (int i = 0; i < l.Count; i++)
        {
            var n = l[i];
            if (n.Kind == K.Op && n.Text is "=" or "<" or ">" or "<=" or ">=" or "<>" or "!=")
            {
                int a = Prev(l, i), b = Next(l, i);
                if (a < 0 || b < 0) continue;
                int bEnd = OperandEnd(l, b); int bName = bEnd;   // right side may be t.col
                if (IsDateCol(l, a, cx) && Wrappable(l[b])) Wrap(l, b);
                else if (bName >= 0 && IsDateCol(l, bName, cx) && Wrappable(l[a])) Wrap(l, a);
            }
            else if (n.Is("between") && IsDateCol(l, Prev(l, i), cx))
            {
                int a = Next(l, i); int and = a < 0 ? -1 : Next(l, a); int b = and < 0 ? -1 : Next(l, and);
                if (a >= 0 && Wrappable(l[a])) Wrap(l, a);
                if (b >= 0 && l[and].Is("and") && Wrappable(l[b])) Wrap(l, b);
            }
        }
    }

    // ---------------- DDL ----------------
    public static bool IsTextType(string t) => t.Contains("char") || t.Contains("text") || t is "sysname" or "xml" or "uniqueidentifier";

    /// CREATE TABLE name ( defs ) [ON ...] -> SQLite; returns the table name and its datetime columns.
    public static string CreateTable(List<Node> st, Ctx cx, out string table, out List<string> dateCols)
    {
        var l = Clone(st); Rewrite(l, cx, false);   // drops dbo., rewrites getdate() in defaults etc.
        int tIdx = Next(l, Next(l, Next(l, -1)));   // create table NAME
        table = l[tIdx].Name; dateCols = new List<string>();
        int g = l.FindIndex(tIdx, n => n.Kind == K.Group);
        var defs = SplitTop(l[g].Kids, ",");
        var outDefs = new List<string>(); string identity = null;
        foreach (var d in defs)
        {
            int f = Next(d, -1); if (f < 0) continue;
            if (d[f].Is("constraint") || d[f].Is("primary") || d[f].Is("unique") || d[f].Is("foreign") || d[f].Is("check")) continue; // handled below
            var sb = new StringBuilder(d[f].ToString()).Append(' ');
            int ti = Next(d, f); string type = d[ti].Name.ToLowerInvariant(); int k = Next(d, ti);
            if (k >= 0 && d[k].Kind == K.Group) { type += "(" + Render(d[k].Kids).Replace(" ", "").ToLowerInvariant() + ")"; k = Next(d, k); }
            string col = d[f].Name;
            bool ident = false; var rest = new StringBuilder();
            while (k >= 0)
            {
                var n = d[k]; int nk = Next(d, k);
                if (n.Is("identity")) { ident = true; if (nk >= 0 && d[nk].Kind == K.Group) nk = Next(d, nk); }
                else if (n.Is("collate") || n.Is("constraint")) nk = nk >= 0 ? Next(d, nk) : -1;
                else if (n.Is("clustered") || n.Is("nonclustered") || n.Is("rowguidcol")) { }
                else if (n.Is("primary")) { nk = Next(d, nk); if (nk >= 0 && (d[nk].Is("clustered") || d[nk].Is("nonclustered"))) nk = Next(d, nk); rest.Append(" PRIMARY KEY"); }
                else if (n.Is("default"))
                {
                    int e = nk; if (d[e].IsOp("-") || d[e].IsOp("+")) e = Next(d, e);
                    e = OperandEnd(d, e);
                    rest.Append(" DEFAULT (" + Render(d.GetRange(nk, e - nk + 1)).Trim() + ")"); nk = Next(d, e);
                }
                else if (n.Is("not") && nk >= 0 && d[nk].Is("for")) nk = Next(d, Next(d, nk));  // NOT FOR REPLICATION
                else if (n.Is("not") || n.Is("null") || n.Is("unique")) rest.Append(' ').Append(n.Text.ToUpperInvariant());
                else if (n.Is("check") || n.Is("references")) { rest.Append(' ').Append(Render(d.GetRange(k, d.Count - k)).Trim()); break; }
                else throw new Exception($"CREATE TABLE {table}: '{n}' in column {col} is not understood by the SQL Server stand-in");
                k = nk;
            }
            // The IDENTITY(seed, increment) arguments were skipped in the loop above, so numbering
            // follows SQLite's AUTOINCREMENT starting at 1, unlike SQL Server, which honours the
            // declared seed and increment.
            if (ident) { identity = col; sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT"); }
            else
            {
                sb.Append(type).Append(rest);
                // NOCASE folds only ASCII letters, so accented and other non-ASCII text still
                // compares case-sensitively, unlike a case-insensitive SQL Server collation.
                if (IsTextType(type)) sb.Append(" COLLATE NOCASE");
                if (type.Contains("date") || type.Contains("time")) dateCols.Add(col);
            }
            outDefs.Add(sb.ToString());
        }
        foreach (var d in defs)   // table constraints
        {
            int f = Next(d, -1); if (f < 0) continue;
            if (d[f].Is("constraint")) f = Next(d, Next(d, f));
            if (!(d[f].Is("primary") || d[f].Is("unique") || d[f].Is("foreign") || d[f].Is("check"))) continue;
            var c = StripStorage(d.Skip(f).ToList());
            var cols = c.FirstOrDefault(n => n.Kind == K.Group);
            if (d[f].Is("primary") && identity != null && cols != null && cols.Kids.Count(n => n.Kind is K.Word or K.Quoted && !n.Is("asc") && !n.Is("desc")) == 1
                && cols.Kids.Any(n => n.Kind is K.Word or K.Quoted && n.Name.Equals(identity, StringComparison.OrdinalIgnoreCase))) continue;
            outDefs.Add(Render(c).Trim());
        }
        return $"CREATE TABLE {l[tIdx]} (\n  {string.Join(",\n  ", outDefs)}\n)";
    }

    /// CREATE INDEX: drop SQL Server storage options.
    public static string CreateIndex(List<Node> st, Ctx cx)
    {
        var l = Clone(st); Rewrite(l, cx, false);
        return Render(StripStorage(l)).Trim();
    }

    /// Drops CLUSTERED / NONCLUSTERED, WITH (...), ON [PRIMARY] and TEXTIMAGE_ON x.
    static List<Node> StripStorage(List<Node> l)
    {
        var r = new List<Node>();
        for (int i = 0; i < l.Count; i++)
        {
            var n = l[i]; int j = Next(l, i);
            if (n.Is("clustered") || n.Is("nonclustered")) continue;
            if (j >= 0 && ((n.Is("with") && l[j].Kind == K.Group) || (n.Is("on") && l[j].Name.Equals("primary", StringComparison.OrdinalIgnoreCase)) || n.Is("textimage_on"))) { i = j; continue; }
            r.Add(n);
        }
        return r;
    }

    public sealed class ProcParam { public string Name, Type; public string Default; }

    /// CREATE PROC[EDURE] name [(] @p type [= default] [output], ... [)] AS body
    public static (string name, List<ProcParam> ps, string body) CreateProc(List<Node> st, string src)
    {
        int i = Next(st, Next(st, Next(st, -1)));
        if (st[i].Is("dbo") || st[i].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase)) i = Next(st, Next(st, i));
        string name = st[i].Name;
        int asAt = st.FindIndex(i, n => n.Is("as"));
        if (asAt < 0) throw new Exception("CREATE PROCEDURE " + name + ": AS expected");
        var head = st.GetRange(i + 1, asAt - i - 1).Where(n => n.Kind != K.Space).ToList();
        if (head.Count == 1 && head[0].Kind == K.Group) head = head[0].Kids.Where(n => n.Kind != K.Space).ToList();
        int w = head.FindIndex(n => n.Is("with")); if (w >= 0) head = head.Take(w).ToList();
        var ps = new List<ProcParam>();
        foreach (var part in SplitTop(head, ","))
        {
            if (part.Count == 0) continue;
            var p = new ProcParam { Name = part[0].Text.ToLowerInvariant(), Type = part.Count > 1 ? part[1].Name.ToLowerInvariant() : "sql_variant" };
            int eq = part.FindIndex(n => n.IsOp("="));
            if (eq >= 0) p.Default = Render(part.Skip(eq + 1).Where(n => !n.Is("output") && !n.Is("out") && !n.Is("readonly")).ToList());
            ps.Add(p);
        }
        string body = src.Substring(st[asAt].End);
        return (name, ps, body);
    }
}
