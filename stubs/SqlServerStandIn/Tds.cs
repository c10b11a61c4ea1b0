// Stand-in for SQL Server, used only to run the shop on this machine: the TDS 7.4 side (packets, login, tokens, RPC).
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Serves the TDS protocol over one TCP connection. It reads client messages packet by packet,
/// answers pre-login and login, decodes RPC parameters into plain values and builds response tokens
/// that the connection cuts into packets. Unlike SQL Server, it offers no encryption and answers
/// each message before reading the next.
/// </summary>
enum ColType { Int, Bit, Money, Decimal, Float, DateTime, NVarChar }

sealed class Col { public string Name; public ColType Type; public int Size = 4; public byte Prec = 38, Scale; public bool Plp; }

sealed class RpcCall { public string Name; public int ProcId; public List<(string Name, Param P)> Params = new(); }

/// Builds the token stream of one response; the connection cuts it into packets.
sealed class TdsWriter
{
    // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/width/kana, sort id 0 (code page 936 for varchar)
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    public const int More = 0x01, Error = 0x02, Count = 0x10, Attn = 0x20;
    public const byte DoneTok = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    readonly MemoryStream ms = new();
    int lastDone = -1;

    public void B(int b) => ms.WriteByte((byte)b);
    public void U16(int v) { B(v); B(v >> 8); }
    public void I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); ms.Write(b); }
    public void I64(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); ms.Write(b); }
    public void Bytes(ReadOnlySpan<byte> b) => ms.Write(b);
    public void BVar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public byte[] ToArray() => ms.ToArray();

    public void Done(byte tok, int status, int curCmd, long count)
    {
        lastDone = (int)ms.Length; B(tok); U16(status); U16(curCmd); I64(count);
    }
    /// Clears the MORE bit of the last DONE token written (it becomes the final one).
    public void EndWithLastDone() { if (lastDone >= 0) ms.GetBuffer()[lastDone + 1] &= 0xFE; else Done(DoneTok, 0, 0, 0); }

    public void Err(int number, string msg)
    {
        if (msg.Length > 4000) msg = msg[..4000];
        const string server = "SqlServerStandIn";
        B(0xAA); U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4);
        I32(number); B(1); B(16); UsVar(msg); BVar(server); BVar(""); I32(1);
    }
    public void EnvChange(int type, string nv, string ov) { B(0xE3); U16(3 + 2 * (nv.Length + ov.Length)); B(type); BVar(nv); BVar(ov); }
    public void EnvBytes(int type, byte[] nv, byte[] ov) { B(0xE3); U16(3 + nv.Length + ov.Length); B(type); B(nv.Length); Bytes(nv); B(ov.Length); Bytes(ov); }
    public void ReturnStatus(int v) { B(0x79); I32(v); }

    public void LoginAck()
    {
        const string prog = "Microsoft SQL Server";
        B(0xAD); U16(1 + 4 + 1 + prog.Length * 2 + 4); B(1);
        Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });          // TDS 7.4
        BVar(prog); Bytes(new byte[] { 11, 0, 0x0C, 0x38 });   // 11.0.3128
    }

    public void ColMetadata(Col[] cols)
    {
        B(0x81); U16(cols.Length);
        foreach (var c in cols)
        {
            I32(0); U16(0x0009);   // user type; flags: nullable, updatable
            switch (c.Type)
            {
                case ColType.Int: B(0x26); B(c.Size); break;
                case ColType.Bit: B(0x68); B(1); break;
                case ColType.Money: B(0x6E); B(8); break;
                case ColType.Decimal: B(0x6A); B(17); B(c.Prec); B(c.Scale); break;
                case ColType.Float: B(0x6D); B(8); break;
                case ColType.DateTime: B(0x6F); B(8); break;
                default: B(0xE7); U16(c.Plp ? 0xFFFF : 8000); Bytes(Collation); break;
            }
            BVar(c.Name);
        }
    }

    static readonly DateTime Epoch1900 = new(1900, 1, 1);

    /// Values are already converted to the column's .NET type (long, bool, decimal, double, DateTime, string) or null.
    public void Row(Col[] cols, object[] vals)
    {
        B(0xD1);
        for (int i = 0; i < cols.Length; i++)
        {
            var c = cols[i]; var v = vals[i];
            if (v == null)
            {
                if (c.Type != ColType.NVarChar) B(0); else if (c.Plp) I64(-1); else U16(0xFFFF);
                continue;
            }
            switch (c.Type)
            {
                case ColType.Int: B(c.Size); if (c.Size == 4) I32((int)(long)v); else I64((long)v); break;
                case ColType.Bit: B(1); B((bool)v ? 1 : 0); break;
                case ColType.Money:
                    long m = (long)Math.Round((decimal)v * 10000m); B(8); I32((int)(m >> 32)); I32((int)m); break;
                case ColType.Decimal:
                    decimal d = (decimal)v, sc = decimal.Truncate(decimal.Round(Math.Abs(d) * Pow10(c.Scale)));
                    int[] bits = decimal.GetBits(sc);
                    B(17); B(d < 0 ? 0 : 1); I32(bits[0]); I32(bits[1]); I32(bits[2]); I32(0); break;
                case ColType.Float: B(8); I64(BitConverter.DoubleToInt64Bits((double)v)); break;
                case ColType.DateTime:
                    var dt = (DateTime)v; long t300 = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    int days = (dt.Date - Epoch1900).Days;
                    if (t300 >= 25920000) { days++; t300 = 0; }
                    B(8); I32(days); I32((int)t300); break;
                default:
                    var bytes = Encoding.Unicode.GetBytes((string)v);
                    if (c.Plp) { I64(bytes.Length); if (bytes.Length > 0) { I32(bytes.Length); Bytes(bytes); } I32(0); }
                    else { U16(bytes.Length); Bytes(bytes); }
                    break;
            }
        }
    }

    static decimal Pow10(int n) { decimal r = 1; while (n-- > 0) r *= 10; return r; }
}

/// One client connection: reads TDS messages and answers them.
sealed class TdsConnection
{
    readonly TcpClient client; readonly Stream s; readonly string dbPath;
    static readonly bool Trace = Environment.GetEnvironmentVariable("STANDIN_TRACE") == "1";
    int packetSize = 4096, pendingSize; byte packetId; Session session;

    public TdsConnection(TcpClient c, string dbPath) { client = c; s = c.GetStream(); this.dbPath = dbPath; c.NoDelay = true; }

    public void Run()
    {
        try
        {
            while (ReadMessage() is var (type, p) && p != null)
            {
                var w = new TdsWriter();
                if (Trace) Console.Error.WriteLine($"[{GetHashCode():x}] message type {type}, {p.Length} bytes");
                switch (type)
                {
                    case 0x12: PreLogin(w); break;
                    case 0x10: Login(p, w); break;
                    case 0x01: Guard(w, () => session.SqlBatch(Encoding.Unicode.GetString(p, Hdr(p), p.Length - Hdr(p)), w)); break;
                    case 0x03: Guard(w, () => { var calls = ParseRpc(p); for (int i = 0; i < calls.Count; i++) session.Rpc(calls[i], w, i == calls.Count - 1); }); break;
                    // An attention is acknowledged at once without cancelling anything, because
                    // the previous request has already been answered in full by the time it is
                    // read.
                    case 0x06: w.Done(TdsWriter.DoneTok, TdsWriter.Attn, 0, 0); break;
                    case 0x0E: TransMgr(p, w); break;
                    default: w.Err(50000, $"TDS message type {type} is not supported by the SQL Server stand-in"); w.Done(TdsWriter.DoneTok, TdsWriter.Error, 0, 0); break;
                }
                Send(w.ToArray());
                if (pendingSize > 0) { packetSize = pendingSize; pendingSize = 0; }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("connection error: " + e); }
        finally { session?.Dispose(); client.Dispose(); }
    }

    /// A request that could not be parsed still gets an error answer.
    static void Guard(TdsWriter w, Action a)
    {
        try { a(); }
        catch (Exception e) { w.Err(50000, e.Message); w.Done(TdsWriter.DoneTok, TdsWriter.Error, 0, 0); }
    }

    (byte, byte[]) ReadMessage()
    {
        var body = new MemoryStream(); var h = new byte[8]; byte type = 0;
        while (true)
        {
            if (!ReadExact(h, 8)) return (0, null);
            type = h[0]; int len = BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2)) - 8;
            var d = new byte[len]; if (!ReadExact(d, len)) return (0, null);
            body.Write(d);
            if (type == 0x06) return (type, body.ToArray());
            if ((h[1] & 0x02) != 0) { body.SetLength(0); continue; }   // client told us to ignore this message
            if ((h[1] & 0x01) != 0) return (type, body.ToArray());
        }
    }

    bool ReadExact(byte[] b, int n)
    {
        for (int o = 0; o < n;) { int r = s.Read(b, o, n - o); if (r <= 0) return false; o += r; }
        return true;
    }

    void Send(byte[] data)
    {
        int max = packetSize - 8, off = 0;
        var pkt = new byte[packetSize];
        do
        {
            int n = Math.Min(max, data.Length - off);
            pkt[0] = 0x04; pkt[1] = (byte)(off + n == data.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(pkt.AsSpan(2), (ushort)(n + 8));
            // The SPID in every packet header is fixed at 51, while SQL Server sends the
            // connection's own session id.
            pkt[4] = 0; pkt[5] = 51; pkt[6] = packetId++; pkt[7] = 0;
            Buffer.BlockCopy(data, off, pkt, 8, n);
            s.Write(pkt, 0, n + 8); off += n;
        } while (off < data.Length);
        s.Flush();
    }

    static int Hdr(byte[] p) => p.Length >= 4 ? BinaryPrimitives.ReadInt32LittleEndian(p) : 0;   // ALL_HEADERS length

    void PreLogin(TdsWriter w)
    {
        // options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS
        (int tok, byte[] data)[] opts = { (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
        int off = opts.Length * 5 + 1;
        foreach (var (tok, data) in opts) { w.B(tok); w.B(off >> 8); w.B(off); w.B(data.Length >> 8); w.B(data.Length); off += data.Length; }
        w.B(0xFF);
        foreach (var (_, data) in opts) w.Bytes(data);
    }

    void Login(byte[] p, TdsWriter w)
    {
        int ps = BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(8));
        string Str(int at) { int ib = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at)), cch = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at + 2)); return Encoding.Unicode.GetString(p, ib, cch * 2); }
        // User name and password are never checked, and the requested database name is only echoed
        // back. Each connection opens the same dbPath file, unlike SQL Server, which authenticates
        // the login and opens the named database.
        string db = Str(68); if (db == "") db = "Shop";
        try { session = new Session(dbPath); }
        catch (Exception e) { w.Err(4060, "Cannot open database: " + e.Message); w.Done(TdsWriter.DoneTok, TdsWriter.Error, 0, 0); return; }
        int newSize = ps <= 0 ? 4096 : Math.Clamp(ps, 512, 32767);
        w.EnvChange(1, db, "master");
        w.EnvChange(2, "us_english", "");
        w.EnvBytes(7, TdsWriter.Collation, Array.Empty<byte>());
        w.LoginAck();
        w.EnvChange(4, newSize.ToString(), packetSize.ToString());
        w.Done(TdsWriter.DoneTok, 0, 0, 0);
        pendingSize = newSize;   // used from the next message on
    }

    void TransMgr(byte[] p, TdsWriter w)
    {
        int o = Hdr(p), req = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(o));
        var id = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 };
        try
        {
            // Only begin, commit and rollback do anything. Any other transaction-manager request,
            // such as a savepoint, gets a plain DONE and has no effect, unlike in SQL Server.
            switch (req)
            {
                case 5: session.Plain("BEGIN"); w.EnvBytes(8, id, Array.Empty<byte>()); break;
                case 7: session.Plain("COMMIT"); w.EnvBytes(9, Array.Empty<byte>(), id); break;
                case 8: session.Plain("ROLLBACK"); w.EnvBytes(10, Array.Empty<byte>(), id); break;
            }
            w.Done(TdsWriter.DoneTok, 0, 0, 0);
        }
        catch (Exception e) { w.Err(50000, e.Message); w.Done(TdsWriter.DoneTok, TdsWriter.Error, 0, 0); }
    }

    // ---------------- RPC ----------------
    List<RpcCall> ParseRpc(byte[] p)
    {
        var r = new Reader(p, Hdr(p)); var calls = new List<RpcCall>();
        while (r.Pos < p.Length)
        {
            var c = new RpcCall(); int nl = r.U16();
            if (nl == 0xFFFF) { c.ProcId = r.U16(); c.Name = c.ProcId == 10 ? "sp_executesql" : "#" + c.ProcId; }
            else c.Name = r.Ucs(nl);
            r.U16();   // option flags
            while (r.Pos < p.Length && p[r.Pos] != 0x80 && p[r.Pos] != 0xFF && p[r.Pos] != 0xFE)
            {
                string name = r.Ucs(r.B()); r.B();   // status flags
                c.Params.Add((name.ToLowerInvariant(), r.Value()));
            }
            if (r.Pos < p.Length) r.B();   // batch separator
            calls.Add(c);
        }
        return calls;
    }

    /// Reads RPC parameter values (TYPE_INFO + value) into SQLite-friendly values.
    sealed class Reader
    {
        readonly byte[] p; public int Pos;
        public Reader(byte[] p, int pos) { this.p = p; Pos = pos; }
        public int B() => p[Pos++];
        public int U16() { int v = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(Pos)); Pos += 2; return v; }
        public int I32() { int v = BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(Pos)); Pos += 4; return v; }
        public long I64() { long v = BinaryPrimitives.ReadInt64LittleEndian(p.AsSpan(Pos)); Pos += 8; return v; }
        public byte[] Take(int n) { var b = p.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
        public string Ucs(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

        static Encoding CodePage(byte[] coll)
        {
            int lcid = coll[0] | coll[1] << 8 | (coll[2] & 0x0F) << 16;
            int cp = (lcid & 0x3FF) switch { 0x04 => (lcid == 0x0404 || lcid == 0x0C04 ? 950 : 936), 0x11 => 932, 0x12 => 949, 0x19 => 1251, _ => 1252 };
            if ((coll[3] & 0x04) != 0) cp = 65001;   // UTF-8 collation
            return Encoding.GetEncoding(cp);
        }

        byte[] Plp()
        {
            long total = I64(); if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) != 0;) ms.Write(Take(n));
            return ms.ToArray();
        }

        static readonly DateTime Day1 = new(1, 1, 1), Epoch1900 = new(1900, 1, 1);
        long UInt(int n) { long v = 0; for (int i = 0; i < n; i++) v |= (long)p[Pos + i] << (8 * i); Pos += n; return v; }
        DateTime Time(int scale, int len, DateTime date) => date.AddTicks(UInt(len) * (long)Math.Pow(10, 7 - scale));

        public Param Value()
        {
            int t = B();
            object Fixed(int n) => n switch { 1 => (long)B(), 2 => (long)(short)U16(), 4 => (long)I32(), _ => I64() };
            switch (t)
            {
                case 0x1F: return new Param();
                case 0x30: return new Param { Value = Fixed(1) };
                case 0x32: return new Param { Value = (long)B() };
                case 0x34: return new Param { Value = Fixed(2) };
                case 0x38: return new Param { Value = Fixed(4) };
                case 0x7F: return new Param { Value = Fixed(8) };
                case 0x3B: return new Param { Value = (double)BitConverter.Int32BitsToSingle(I32()) };
                case 0x3E: return new Param { Value = BitConverter.Int64BitsToDouble(I64()) };
                case 0x3C: return new Param { Value = Money(8) };
                case 0x7A: return new Param { Value = Money(4) };
                case 0x3D: return new Param { Value = DateTime8() };
                case 0x3A: return new Param { Value = DateTime4() };
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        B(); int n = B(); if (n == 0) return new Param();
                        object v = t switch
                        {
                            0x26 => Fixed(n), 0x68 => (long)(B() != 0 ? 1 : 0),
                            0x6D => n == 4 ? BitConverter.Int32BitsToSingle(I32()) : BitConverter.Int64BitsToDouble(I64()),
                            0x6E => Money(n), 0x6F => n == 4 ? DateTime4() : DateTime8(),
                            _ => new Guid(Take(16)).ToString().ToUpperInvariant(),
                        };
                        return new Param { Value = v, IsText = t == 0x24 };
                    }
                case 0x6A: case 0x6C: case 0x37: case 0x3F:
                    {
                        B(); B(); int scale = B(); int n = B(); if (n == 0) return new Param();
                        // Decimal and numeric parameters become doubles, as money ones do, so
                        // values past about 15 significant digits lose the exact fixed-point
                        // precision SQL Server keeps.
                        int sign = B(); double m = (double)new System.Numerics.BigInteger(Take(n - 1), isUnsigned: true) / Math.Pow(10, scale);
                        return new Param { Value = sign == 0 ? -m : m };
                    }
                case 0x28: { int n = B(); return n == 0 ? new Param() : new Param { Value = Dt.Format(Day1.AddDays(UInt(3))) }; }
                case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = B(), n = B(); if (n == 0) return new Param();
                        int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        // A time parameter becomes date-and-time text on 1900-01-01, whereas SQL
                        // Server keeps a time value with no date part.
                        if (t == 0x29) return new Param { Value = Dt.Format(Time(scale, tl, Epoch1900)), IsText = true };
                        long ticks = UInt(tl) * (long)Math.Pow(10, 7 - scale); var d = Day1.AddDays(UInt(3)).AddTicks(ticks);
                        if (t == 0x2B) d = d.AddMinutes((short)U16());   // stored as UTC; shown in its own offset
                        return new Param { Value = Dt.Format(d) };
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    {
                        int max = U16(); bool chr = t is 0xA7 or 0xAF or 0xE7 or 0xEF; var coll = chr ? Take(5) : null;
                        byte[] data;
                        if (max == 0xFFFF) data = Plp();
                        else { int n = U16(); data = n == 0xFFFF ? null : Take(n); }
                        return Bytes(t, data, coll);
                    }
                case 0x23: case 0x63: case 0x22:
                    {
                        I32(); var coll = t != 0x22 ? Take(5) : null;
                        int n = I32(); return Bytes(t, n == -1 ? null : Take(n), coll);
                    }
                default: throw new Exception($"parameter type 0x{t:X2} is not supported by the SQL Server stand-in");
            }
        }

        static Param Bytes(int t, byte[] data, byte[] coll)
        {
            if (data == null) return new Param { IsText = coll != null };
            if (coll == null) return new Param { Value = data };
            bool unicode = t is 0xE7 or 0xEF or 0x63;
            return new Param { Value = unicode ? Encoding.Unicode.GetString(data) : CodePage(coll).GetString(data), IsText = true };
        }

        double Money(int n) => n == 4 ? I32() / 10000.0 : (double)(((long)I32() << 32 | (uint)I32()) / 10000m);
        string DateTime8() { int days = I32(); long t = (uint)I32(); return Dt.Format(Epoch1900.AddDays(days).AddTicks((long)Math.Round(t * TimeSpan.TicksPerSecond / 300.0 / 10000) * 10000)); }
        string DateTime4() { int days = U16(), mins = U16(); return Dt.Format(Epoch1900.AddDays(days).AddMinutes(mins)); }
    }
}
