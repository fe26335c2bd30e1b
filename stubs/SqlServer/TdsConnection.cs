// Stand-in for SQL Server's network side: one client connection speaking the part of TDS 7.4 that the
// managed System.Data.SqlClient uses (PRELOGIN without TLS, LOGIN7, SQL batch, RPC, ATTENTION).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    class TdsConnection
    {
        const byte TypeBatch = 0x01, TypeRpc = 0x03, TypeReply = 0x04, TypeAttention = 0x06, TypeLogin7 = 0x10, TypePrelogin = 0x12;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // Latin1 code page 1252, case-insensitive

        readonly TcpClient client;
        readonly Stream stream;
        readonly Engine engine;
        int packetSize = 4096;
        byte packetId;
        string database = "master";

        public TdsConnection(TcpClient client, Engine engine)
        {
            this.client = client;
            this.engine = engine;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (ReadMessage(out byte type, out byte[] payload))
                {
                    switch (type)
                    {
                        case TypePrelogin: Send(Prelogin()); break;
                        case TypeLogin7: Send(Login(payload)); break;
                        case TypeBatch: Send(Batch(payload)); break;
                        case TypeRpc: Send(Rpc(payload)); break;
                        // Attention gets only its acknowledgment, a DONE with status 0x20. Every
                        // request is answered in full before the next message is read, so nothing
                        // is left running to cancel.
                        case TypeAttention: { var w = new TokenWriter(); w.Done(0xFD, 0x20, 0, 0); Send(w.ToArray()); break; }
                        default: return;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally { client.Close(); }
        }

        bool ReadMessage(out byte type, out byte[] payload)
        {
            type = 0;
            payload = null;
            var ms = new MemoryStream();
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExact(header, 8)) return false;
                if (first) { type = header[0]; first = false; }
                int len = (header[2] << 8) | header[3];
                var body = new byte[Math.Max(0, len - 8)];
                if (!ReadExact(body, body.Length)) return false;
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;   // end of message (0x08/0x10 reset-connection needs nothing here)
            }
            payload = ms.ToArray();
            return true;
        }

        bool ReadExact(byte[] buf, int count)
        {
            int off = 0;
            while (off < count)
            {
                int n = stream.Read(buf, off, count - off);
                if (n <= 0) return false;
                off += n;
            }
            return true;
        }

        void Send(byte[] data)
        {
            int max = packetSize - 8;
            var ms = new MemoryStream();
            int off = 0;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                int len = n + 8;
                ms.Write(new byte[] { TypeReply, (byte)(last ? 1 : 0), (byte)(len >> 8), (byte)len, 0, 0x34, packetId++, 0 }, 0, 8);
                ms.Write(data, off, n);
                off += n;
            } while (off < data.Length);
            var all = ms.ToArray();
            stream.Write(all, 0, all.Length);
        }

        static byte[] Prelogin()
        {
            // VERSION, ENCRYPTION (NOT_SUP: no TLS at all), INSTOPT, MARS (off)
            var w = new MemoryStream();
            int dataStart = 4 * 5 + 1;
            byte[][] opts = { new byte[] { 16, 0, 0x0F, 0xA0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] ids = { 0, 1, 2, 4 };
            int off = dataStart;
            for (int i = 0; i < opts.Length; i++)
            {
                w.Write(new byte[] { ids[i], (byte)(off >> 8), (byte)off, 0, (byte)opts[i].Length }, 0, 5);
                off += opts[i].Length;
            }
            w.WriteByte(0xFF);
            foreach (var o in opts) w.Write(o, 0, o.Length);
            return w.ToArray();
        }

        byte[] Login(byte[] p)
        {
            // No login check is made: the user name and password in LOGIN7 are ignored, and any
            // database name is accepted as given, where SQL Server would refuse an unknown
            // database.
            int requested = BitConverter.ToInt32(p, 8);
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            int dbOff = BitConverter.ToUInt16(p, 68), dbLen = BitConverter.ToUInt16(p, 70);
            if (dbLen > 0) database = Encoding.Unicode.GetString(p, dbOff, dbLen * 2);
            var w = new TokenWriter();
            w.EnvChange(1, database, "master");
            w.EnvChangeBytes(7, Collation, new byte[0]);
            var ack = new TokenWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("SQL stand-in");
            ack.Bytes(new byte[] { 16, 0, 0x0F, 0xA0 });
            var a = ack.ToArray();
            w.Byte(0xAD);
            w.UShort(a.Length);
            w.Bytes(a);
            w.EnvChange(4, packetSize.ToString(), "4096");
            w.Done(0xFD, 0, 0, 0);
            return w.ToArray();
        }

        static int SkipHeaders(byte[] p)
        {
            if (p.Length >= 4)
            {
                int total = BitConverter.ToInt32(p, 0);
                if (total >= 4 && total <= p.Length) return total;
            }
            return 0;
        }

        byte[] Batch(byte[] p)
        {
            int off = SkipHeaders(p);
            string sql = Encoding.Unicode.GetString(p, off, p.Length - off);
            var results = engine.ExecuteBatch(sql, null, out var error);
            return Reply(results, error, false);
        }

        byte[] Rpc(byte[] p)
        {
            var r = new Reader(p, SkipHeaders(p));
            int nameLen = r.UShort();
            string proc;
            if (nameLen == 0xFFFF)
            {
                int id = r.UShort();
                // Of the numbered system procedures only id 10 is served. Others that SQL Server
                // accepts, such as sp_prepare or sp_execute, end in an error.
                proc = id == 10 ? "sp_executesql" : "#" + id;
            }
            else proc = r.Unicode(nameLen);
            r.UShort();   // option flags
            var values = new List<KeyValuePair<string, Param>>();
            try
            {
                while (r.Pos < p.Length && p[r.Pos] != 0x80 && p[r.Pos] != 0xFF && p[r.Pos] != 0xFE)
                {
                    string name = r.Unicode(r.Byte());
                    r.Byte();   // status flags
                    values.Add(new KeyValuePair<string, Param>(name.TrimStart('@'), r.Value()));
                }
            }
            catch (NotSupportedException e)
            {
                return Reply(new List<StatementResult>(), new SqlError(e.Message), true);
            }
            List<StatementResult> results;
            SqlError error;
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || proc.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var ps = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
                // The second sp_executesql argument, the parameter declaration list, is skipped;
                // each parameter's type comes only from its TYPE_INFO on the wire.
                for (int i = 2; i < values.Count; i++) ps[values[i].Key] = values[i].Value;
                string sql = values.Count > 0 ? values[0].Value.Value as string : null;
                results = engine.ExecuteBatch(sql ?? "", ps, out error);
            }
            else if (proc.StartsWith("#"))
            {
                results = new List<StatementResult>();
                error = new SqlError("Procedure id " + proc.Substring(1) + " is not supported by this server.");
            }
            else
            {
                var ps = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
                foreach (var v in values) ps[v.Key] = v.Value;
                results = engine.ExecuteProcedure(proc, ps, out error);
            }
            return Reply(results, error, true);
        }

        static byte[] Reply(List<StatementResult> results, SqlError error, bool rpc)
        {
            var w = new TokenWriter();
            byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
            for (int i = 0; i < results.Count; i++)
            {
                var r = results[i];
                if (r.Set != null) w.ResultSet(r.Set, Collation);
                bool final = !rpc && error == null && i == results.Count - 1;
                w.Done(doneToken, (ushort)((r.HasCount ? 0x10 : 0) | (final ? 0 : 0x01)), r.Command, r.Count);
            }
            if (error != null)
            {
                w.Error(error.Number, error.Message);
                w.Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
            }
            else if (rpc)
            {
                // The RETURNSTATUS token always carries 0, and no output parameter values are sent
                // back, whatever the procedure did.
                w.Byte(0x79);
                w.Int(0);
                w.Done(0xFE, 0, 0, 0);
            }
            else if (results.Count == 0) w.Done(0xFD, 0, 0, 0);
            return w.ToArray();
        }

        /// <summary>Reads RPC parameter TYPE_INFO and values.</summary>
        class Reader
        {
            readonly byte[] p;
            public int Pos;
            public Reader(byte[] p, int pos) { this.p = p; Pos = pos; }
            public byte Byte() => p[Pos++];
            public int UShort() { int v = BitConverter.ToUInt16(p, Pos); Pos += 2; return v; }
            public int Int() { int v = BitConverter.ToInt32(p, Pos); Pos += 4; return v; }
            public long Long() { long v = BitConverter.ToInt64(p, Pos); Pos += 8; return v; }
            public byte[] Take(int n) { var b = new byte[n]; Array.Copy(p, Pos, b, 0, n); Pos += n; return b; }
            public string Unicode(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

            public Param Value()
            {
                byte t = Byte();
                switch (t)
                {
                    case 0x1F: return new Param();
                    case 0x30: return Fixed(t, 1);
                    case 0x32: return Fixed(t, 1);
                    case 0x34: return Fixed(t, 2);
                    case 0x38: return Fixed(t, 4);
                    case 0x7F: return Fixed(t, 8);
                    case 0x3B: return Fixed(t, 4);
                    case 0x3D: return Fixed(t, 8);
                    case 0x3E: return Fixed(t, 8);
                    case 0x26: case 0x68: case 0x6D: case 0x6F:
                        {
                            Byte();
                            int len = Byte();
                            return len == 0 ? new Param() : Fixed(t, len);
                        }
                    case 0x6A: case 0x6C: case 0x37: case 0x3F:
                        {
                            Byte();
                            Byte();
                            int scale = Byte();
                            int len = Byte();
                            if (len == 0) return new Param();
                            bool positive = Byte() == 1;
                            var mag = new BigInteger(Take(len - 1), isUnsigned: true);
                            if (!positive) mag = -mag;
                            // decimal and numeric arguments become long when the scale is 0 and
                            // the value fits, else double, so digits beyond double precision are
                            // lost where SQL Server keeps the exact value.
                            if (scale == 0 && mag >= long.MinValue && mag <= long.MaxValue) return new Param { Value = (long)mag };
                            return new Param { Value = (double)mag / Math.Pow(10, scale) };
                        }
                    case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                        {
                            int max = UShort();
                            // The five collation bytes are skipped: non-Unicode text is always
                            // decoded with Engine.Ansi, whatever collation the client sent.
                            Take(5);
                            byte[] data;
                            if (max == 0xFFFF) data = Plp();
                            else
                            {
                                int len = UShort();
                                data = len == 0xFFFF ? null : Take(len);
                            }
                            return Bytes(t, data);
                        }
                    case 0x23:
                        {
                            Int();
                            Take(5);
                            int len = Int();
                            return Bytes(t, len == -1 ? null : Take(len));
                        }
                    // Types not handled above, such as varbinary, uniqueidentifier, date or
                    // datetime2, all of which SQL Server takes, make the whole call fail with this
                    // message.
                    default:
                        throw new NotSupportedException("Parameter type 0x" + t.ToString("X2") + " is not supported by this server.");
                }
            }

            byte[] Plp()
            {
                ulong total = (ulong)Long();
                if (total == ulong.MaxValue) return null;
                var ms = new MemoryStream();
                while (true)
                {
                    int chunk = Int();
                    if (chunk == 0) break;
                    var b = Take(chunk);
                    ms.Write(b, 0, b.Length);
                }
                return ms.ToArray();
            }

            static Param Bytes(byte t, byte[] data)
            {
                if (data == null) return new Param { IsString = true };
                switch (t)
                {
                    case 0xE7: case 0xEF: return new Param { Value = Encoding.Unicode.GetString(data), IsString = true };
                    default: return new Param { Value = Engine.Ansi.GetString(data), IsString = true };
                }
            }

            Param Fixed(byte t, int len)
            {
                var b = Take(len);
                switch (t)
                {
                    case 0x3B: case 0x3E: case 0x6D:
                        return new Param { Value = len == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0) };
                    case 0x3D: case 0x6F:
                        {
                            DateTime d = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                            return new Param { Value = Engine.DateText(d) };
                        }
                    default:
                        {
                            long v = len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b, 0) : len == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                            if (t == 0x32 || t == 0x68) v = v != 0 ? 1 : 0;
                            return new Param { Value = v };
                        }
                }
            }
        }
    }

    /// <summary>Builds TDS tokens.</summary>
    class TokenWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        public byte[] ToArray() => ms.ToArray();
        public void Byte(int b) => ms.WriteByte((byte)b);
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, ushort status, ushort cmd, long count)
        {
            Byte(token);
            UShort(status);
            UShort(cmd);
            Long(count);
        }

        public void EnvChange(int type, string now, string before)
        {
            var t = new TokenWriter();
            t.Byte(type);
            t.BVarChar(now);
            t.BVarChar(before);
            EnvChangeRaw(t.ToArray());
        }

        public void EnvChangeBytes(int type, byte[] now, byte[] before)
        {
            var t = new TokenWriter();
            t.Byte(type);
            t.Byte(now.Length);
            t.Bytes(now);
            t.Byte(before.Length);
            t.Bytes(before);
            EnvChangeRaw(t.ToArray());
        }

        void EnvChangeRaw(byte[] body)
        {
            Byte(0xE3);
            UShort(body.Length);
            Bytes(body);
        }

        public void Error(int number, string message)
        {
            var t = new TokenWriter();
            t.Int(number);
            t.Byte(1);    // state
            t.Byte(16);   // class: a user error, raised as SqlException
            t.UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
            // The server name, procedure name and line number are fixed values here, not the ones
            // SQL Server fills in.
            t.BVarChar("127.0.0.1");
            t.BVarChar("");
            t.Int(1);
            var body = t.ToArray();
            Byte(0xAA);
            UShort(body.Length);
            Bytes(body);
        }

        public void ResultSet(ResultSet set, byte[] collation)
        {
            Byte(0x81);
            UShort(set.Columns.Count);
            foreach (var c in set.Columns)
            {
                Int(0);          // user type
                // Every column is reported as nullable with no base-table information. Strings are
                // declared varchar(8000) or varchar(max), and numeric always has precision 38,
                // whatever the table declared.
                UShort(0x0009);  // nullable, updatability unknown
                switch (c.Type)
                {
                    case SqlType.Int: Byte(0x26); Byte(4); break;
                    case SqlType.BigInt: Byte(0x26); Byte(8); break;
                    case SqlType.SmallInt: Byte(0x26); Byte(2); break;
                    case SqlType.TinyInt: Byte(0x26); Byte(1); break;
                    case SqlType.Bit: Byte(0x68); Byte(1); break;
                    case SqlType.Float: Byte(0x6D); Byte(8); break;
                    case SqlType.DateTime: Byte(0x6F); Byte(8); break;
                    case SqlType.Numeric: Byte(0x6C); Byte(17); Byte(38); Byte(c.Scale); break;
                    case SqlType.VarChar: Byte(0xA7); UShort(c.Max ? 0xFFFF : 8000); Bytes(collation); break;
                }
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
            foreach (var row in set.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < row.Length; i++) Value(set.Columns[i], row[i]);
            }
        }

        void Value(Column c, object v)
        {
            switch (c.Type)
            {
                case SqlType.Int: if (v == null) Byte(0); else { Byte(4); Int((int)v); } break;
                case SqlType.BigInt: if (v == null) Byte(0); else { Byte(8); Long((long)v); } break;
                case SqlType.SmallInt: if (v == null) Byte(0); else { Byte(2); UShort((short)v); } break;
                case SqlType.TinyInt: if (v == null) Byte(0); else { Byte(1); Byte((byte)v); } break;
                case SqlType.Bit: if (v == null) Byte(0); else { Byte(1); Byte((bool)v ? 1 : 0); } break;
                case SqlType.Float: if (v == null) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes((double)v)); } break;
                case SqlType.DateTime:
                    if (v == null) { Byte(0); break; }
                    {
                        var d = (DateTime)v;
                        int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(d.TimeOfDay.Ticks / 10000.0 * 0.3);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        Byte(8);
                        Int(days);
                        Int((int)(uint)ticks);
                    }
                    break;
                case SqlType.Numeric:
                    if (v == null) { Byte(0); break; }
                    {
                        var d = (decimal)v;
                        var scaled = new BigInteger(Math.Round(Math.Abs(d) * (decimal)Math.Pow(10, c.Scale)));
                        var mag = scaled.ToByteArray(isUnsigned: true);
                        var b = new byte[16];
                        Array.Copy(mag, b, Math.Min(16, mag.Length));
                        Byte(17);
                        Byte(d >= 0 ? 1 : 0);
                        Bytes(b);
                    }
                    break;
                // All string values go out as varchar bytes from Engine.Ansi; no nvarchar column
                // type is ever sent.
                case SqlType.VarChar: Var(c, v == null ? null : Engine.Ansi.GetBytes((string)v)); break;
            }
        }

        void Var(Column c, byte[] b)
        {
            if (!c.Max)
            {
                UShort(b == null ? 0xFFFF : b.Length);
                if (b != null) Bytes(b);
                return;
            }
            if (b == null) { Long(-1); return; }
            Long(b.Length);
            if (b.Length > 0) { Int(b.Length); Bytes(b); }
            Int(0);
        }
    }
}
