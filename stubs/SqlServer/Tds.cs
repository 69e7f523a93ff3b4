// Stands in for SQL Server's network layer: the TDS 7.4 protocol as System.Data.SqlClient speaks
// it (pre-login without encryption, LOGIN7, SQL batches, RPC sp_executesql, transaction manager
// requests, attention) and the token stream of its answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>An error raised the way SQL Server raises it (number, severity, state, message).</summary>
    public class SqlError : Exception
    {
        public int Number, Class, State;
        /// <summary>
        /// State is always 1 here, where SQL Server's state varies with the place that raised the
        /// error.
        /// </summary>
        public SqlError(int number, int cls, string message) : base(message) { Number = number; Class = cls; State = 1; }
        public SqlError(int number, string message) : this(number, 16, message) { }
        public static SqlError Syntax(string near) { return new SqlError(102, 15, "Incorrect syntax near '" + near + "'."); }
    }

    /// <summary>A SQL Server column type as sent in COLMETADATA.</summary>
    public class SqlType
    {
        public string Name;            // int, bigint, smallint, tinyint, bit, float, real, money, decimal, datetime, nvarchar, varbinary, uniqueidentifier
        public int Length = -1;        // nvarchar chars / varbinary bytes; -1 = max
        public byte Precision = 18, Scale = 0;

        public static SqlType Parse(string decl)
        {
            var t = new SqlType();
            string d = (decl ?? "").Trim().ToLowerInvariant();
            if (d.StartsWith("sql ")) d = d.Substring(4).Trim();
            if (d.EndsWith(" text")) d = d.Substring(0, d.Length - 5).Trim();
            if (d == "") return null;
            int p = d.IndexOf('(');
            string name = (p >= 0 ? d.Substring(0, p) : d).Trim().Trim('[', ']', '"');
            string[] args = p >= 0 ? d.Substring(p + 1).TrimEnd(')', ' ').Split(',') : new string[0];
            int a0 = -1, a1 = 0;
            if (args.Length > 0) { if (!int.TryParse(args[0].Trim(), out a0)) a0 = -1; }
            if (args.Length > 1) int.TryParse(args[1].Trim(), out a1);
            switch (name)
            {
                case "int": case "integer": case "bigint": case "smallint": case "tinyint": case "bit":
                case "float": case "real": case "money": case "smallmoney": case "datetime": case "uniqueidentifier":
                    t.Name = name == "integer" ? "int" : name == "smallmoney" ? "money" : name; break;
                case "double": t.Name = "float"; break;
                // Date, time, datetime2 and smalldatetime declarations are all reported as
                // datetime, with its precision and range; SQL Server sends each as its own type.
                case "smalldatetime": case "date": case "datetime2": case "time": t.Name = "datetime"; break;
                case "decimal": case "numeric":
                    t.Name = "decimal"; t.Precision = (byte)(a0 > 0 ? a0 : 18); t.Scale = (byte)a1; break;
                // Non-Unicode char and varchar columns go out as nvarchar with UTF-16 data, where
                // SQL Server keeps them as varchar.
                case "char": case "varchar": case "nchar": case "nvarchar": case "sysname":
                    // A char or varchar with no length gets 30 here, the CAST default, even in a
                    // column or variable declaration, where SQL Server gives it 1.
                    t.Name = "nvarchar"; t.Length = a0 > 0 && a0 <= 4000 ? a0 : (name == "sysname" ? 128 : a0 == -1 && args.Length == 0 ? 30 : -1); break;
                case "text": case "ntext": case "xml": case "sql_variant": case "clob": t.Name = "nvarchar"; t.Length = -1; break;
                case "binary": case "varbinary": case "timestamp": case "rowversion":
                    t.Name = "varbinary"; t.Length = a0 > 0 && a0 <= 8000 ? a0 : -1; break;
                case "image": case "blob": t.Name = "varbinary"; t.Length = -1; break;
                default:
                    if (name.Contains("int")) t.Name = "int";
                    else if (name.Contains("char") || name.Contains("text")) { t.Name = "nvarchar"; t.Length = -1; }
                    else if (name.Contains("real") || name.Contains("floa") || name.Contains("doub")) t.Name = "float";
                    else return null;
                    break;
            }
            return t;
        }
    }

    public class Column
    {
        public string Name;
        public SqlType Type;
        public bool Identity, Key, Nullable = true;
        public string BaseTable, BaseColumn;
    }

    public class ResultSet
    {
        public List<Column> Columns = new List<Column>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>Builds the token stream of one answer and sends it in packets of the negotiated size.</summary>
    public class TokenWriter
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w;
        long lastDone = -1;
        public bool Browse, NoCount, FmtOnly;

        public TokenWriter() { w = new BinaryWriter(ms, Encoding.Unicode); }
        public bool HasDone { get { return lastDone >= 0; } }

        void BVarChar(string s) { s = s ?? ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void USVarChar(string s) { s = s ?? ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        byte[] Sub(Action<BinaryWriter> body)
        {
            var m = new MemoryStream();
            var b = new BinaryWriter(m, Encoding.Unicode);
            body(b);
            b.Flush();
            return m.ToArray();
        }

        void Token(byte token, Action<BinaryWriter> body)
        {
            byte[] data = Sub(body);
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data);
        }

        static void BV(BinaryWriter b, string s) { s = s ?? ""; b.Write((byte)s.Length); b.Write(Encoding.Unicode.GetBytes(s)); }

        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Token(0xE3, b => { b.Write(type); BV(b, newValue); BV(b, oldValue); });
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Token(0xE3, b => { b.Write(type); b.Write((byte)newValue.Length); b.Write(newValue); b.Write((byte)oldValue.Length); b.Write(oldValue); });
        }

        public void Message(bool error, int number, int cls, int state, string text, string proc = "")
        {
            Token(error ? (byte)0xAA : (byte)0xAB, b =>
            {
                b.Write(number); b.Write((byte)state); b.Write((byte)cls);
                b.Write((ushort)text.Length); b.Write(Encoding.Unicode.GetBytes(text));
                BV(b, Program.Settings.Instance == "" ? Environment.MachineName : Environment.MachineName + "\\" + Program.Settings.Instance);
                // The line number is always 1, where SQL Server reports the line of the batch or
                // procedure that raised the message.
                BV(b, proc); b.Write(1);
            });
        }

        public void Error(SqlError e) { Message(true, e.Number, e.Class, e.State, e.Message); }
        public void Info(int number, string text) { Message(false, number, 0, 1, text); }

        public void LoginAck()
        {
            Token(0xAD, b =>
            {
                b.Write((byte)1);
                b.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                BV(b, "Microsoft SQL Server");
                b.Write(new byte[] { 11, 0, 0x08, 0x34 });
            });
        }

        public void Done(ushort status, ushort curCmd, long count, byte token = 0xFD)
        {
            lastDone = ms.Position;
            w.Write(token);
            w.Write((ushort)(status | 0x01));
            w.Write(curCmd);
            w.Write(count);
        }

        public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

        public void Result(ResultSet rs)
        {
            long start = ms.Position;
            try { WriteResult(rs); }
            catch { ms.SetLength(start); ms.Position = start; throw; }
        }

        void WriteResult(ResultSet rs)
        {
            w.Write((byte)0x81);
            w.Write((ushort)rs.Columns.Count);
            foreach (var c in rs.Columns)
            {
                w.Write(0u); // user type
                ushort flags = (ushort)(0x08 | (c.Nullable ? 1 : 0) | (c.Identity ? 0x10 : 0));
                w.Write(flags);
                if (!c.Nullable && Fixed.ContainsKey(c.Type.Name)) w.Write(Fixed[c.Type.Name]);
                else TypeInfo(c.Type);
                BVarChar(c.Name);
            }
            if (Browse)
            {
                var tables = new List<string>();
                foreach (var c in rs.Columns)
                    if (c.BaseTable != null && !tables.Contains(c.BaseTable)) tables.Add(c.BaseTable);
                // Each base table goes out under schema dbo, where SQL Server sends the table's
                // own schema.
                Token(0xA4, b => { foreach (var t in tables) { b.Write((byte)2); b.Write((ushort)3); b.Write(Encoding.Unicode.GetBytes("dbo")); b.Write((ushort)t.Length); b.Write(Encoding.Unicode.GetBytes(t)); } });
                Token(0xA5, b =>
                {
                    for (int i = 0; i < rs.Columns.Count; i++)
                    {
                        var c = rs.Columns[i];
                        b.Write((byte)(i + 1));
                        b.Write((byte)(c.BaseTable == null ? 0 : tables.IndexOf(c.BaseTable) + 1));
                        bool diff = c.BaseColumn != null && c.BaseColumn != c.Name;
                        b.Write((byte)((c.BaseTable == null ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (diff ? 0x20 : 0)));
                        if (diff) BV(b, c.BaseColumn);
                    }
                });
            }
            if (FmtOnly) return;
            foreach (var row in rs.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < rs.Columns.Count; i++)
                {
                    var c = rs.Columns[i];
                    if (!c.Nullable && Fixed.ContainsKey(c.Type.Name))
                    {
                        // NOT NULL columns of fixed-length types go without the length byte, as SQL Server sends them
                        long at = ms.Position;
                        Value(c.Type, row[i]);
                        byte[] all = ms.ToArray();
                        ms.SetLength(at);
                        ms.Position = at;
                        w.Write(all, (int)at + 1, all.Length - (int)at - 1);
                    }
                    else Value(c.Type, row[i]);
                }
            }
        }

        static readonly Dictionary<string, byte> Fixed = new Dictionary<string, byte>
        { { "bit", 0x32 }, { "tinyint", 0x30 }, { "smallint", 0x34 }, { "int", 0x38 }, { "bigint", 0x7F }, { "real", 0x3B }, { "float", 0x3E }, { "money", 0x3C }, { "datetime", 0x3D } };

        void TypeInfo(SqlType t)
        {
            switch (t.Name)
            {
                case "bit": w.Write((byte)0x68); w.Write((byte)1); break;
                case "tinyint": w.Write((byte)0x26); w.Write((byte)1); break;
                case "smallint": w.Write((byte)0x26); w.Write((byte)2); break;
                case "int": w.Write((byte)0x26); w.Write((byte)4); break;
                case "bigint": w.Write((byte)0x26); w.Write((byte)8); break;
                case "real": w.Write((byte)0x6D); w.Write((byte)4); break;
                case "float": w.Write((byte)0x6D); w.Write((byte)8); break;
                case "money": w.Write((byte)0x6E); w.Write((byte)8); break;
                case "datetime": w.Write((byte)0x6F); w.Write((byte)8); break;
                case "uniqueidentifier": w.Write((byte)0x24); w.Write((byte)16); break;
                // Decimal always uses the 17-byte length, and Value writes 17 bytes to match; SQL
                // Server sends 5, 9, 13 or 17 bytes depending on the precision.
                case "decimal": w.Write((byte)0x6A); w.Write((byte)17); w.Write(t.Precision); w.Write(t.Scale); break;
                case "varbinary": w.Write((byte)0xA5); w.Write((ushort)(t.Length < 0 ? 0xFFFF : t.Length)); break;
                default: w.Write((byte)0xE7); w.Write((ushort)(t.Length < 0 ? 0xFFFF : t.Length * 2)); w.Write(Collation); break;
            }
        }

        void Value(SqlType t, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (t.Name)
            {
                case "bit": if (isNull) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)(Values.ToBool(v) ? 1 : 0)); } break;
                case "tinyint": if (isNull) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)Values.ToLong(v)); } break;
                case "smallint": if (isNull) w.Write((byte)0); else { w.Write((byte)2); w.Write((short)Values.ToLong(v)); } break;
                case "int": if (isNull) w.Write((byte)0); else { w.Write((byte)4); w.Write(checked((int)Values.ToLong(v))); } break;
                case "bigint": if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Values.ToLong(v)); } break;
                case "real": if (isNull) w.Write((byte)0); else { w.Write((byte)4); w.Write((float)Values.ToDouble(v)); } break;
                case "float": if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Values.ToDouble(v)); } break;
                case "money":
                    if (isNull) w.Write((byte)0);
                    else
                    {
                        long m = (long)Math.Round(Values.ToDecimal(v) * 10000m);
                        w.Write((byte)8); w.Write((int)(m >> 32)); w.Write((uint)(m & 0xFFFFFFFF));
                    }
                    break;
                case "datetime":
                    if (isNull) w.Write((byte)0);
                    else
                    {
                        DateTime d = Values.ToDateTime(v);
                        int days = (int)(d.Date - new DateTime(1900, 1, 1)).TotalDays;
                        uint ticks = (uint)Math.Round(d.TimeOfDay.Ticks / (double)TimeSpan.TicksPerSecond * 300);
                        w.Write((byte)8); w.Write(days); w.Write(ticks);
                    }
                    break;
                case "uniqueidentifier":
                    if (isNull) w.Write((byte)0); else { w.Write((byte)16); w.Write(Values.ToGuid(v).ToByteArray()); }
                    break;
                case "decimal":
                    if (isNull) w.Write((byte)0);
                    else
                    {
                        decimal dv = Math.Round(Values.ToDecimal(v), t.Scale);
                        BigInteger bi = new BigInteger(Math.Abs(dv) * (decimal)Math.Pow(10, t.Scale));
                        byte[] mag = new byte[16];
                        byte[] bb = bi.ToByteArray();
                        Array.Copy(bb, mag, Math.Min(16, bb.Length));
                        w.Write((byte)17); w.Write((byte)(dv < 0 ? 0 : 1)); w.Write(mag);
                    }
                    break;
                case "varbinary":
                    {
                        byte[] data = isNull ? null : Values.ToBytes(v);
                        if (t.Length < 0) Plp(data);
                        else if (data == null) w.Write((ushort)0xFFFF);
                        else { w.Write((ushort)data.Length); w.Write(data); }
                    }
                    break;
                default:
                    {
                        byte[] data = isNull ? null : Encoding.Unicode.GetBytes(Values.ToText(v));
                        if (t.Length < 0) Plp(data);
                        else if (data == null) w.Write((ushort)0xFFFF);
                        else { w.Write((ushort)data.Length); w.Write(data); }
                    }
                    break;
            }
        }

        void Plp(byte[] data)
        {
            if (data == null) { w.Write(ulong.MaxValue); return; }
            w.Write((ulong)data.Length);
            if (data.Length > 0) { w.Write((uint)data.Length); w.Write(data); }
            w.Write(0u);
        }

        /// <summary>Ends the answer: the last DONE loses its "more" bit (or a final DONE is added when
        /// there is none, or when tokens such as a USE's ENVCHANGE follow the last one).</summary>
        public byte[] Finish(byte doneToken = 0xFD, ushort status = 0)
        {
            w.Flush();
            if (lastDone < 0 || ms.Position > lastDone + 13) Done(status, 0, 0, doneToken);
            w.Flush();
            byte[] all = ms.ToArray();
            all[lastDone + 1] &= 0xFE;
            return all;
        }
    }

    /// <summary>Reads the values SqlClient sends in RPC parameters.</summary>
    public class TdsReader
    {
        byte[] b; public int Pos;
        public TdsReader(byte[] data, int pos) { b = data; Pos = pos; }
        public bool More { get { return Pos < b.Length; } }
        public byte U8() { return b[Pos++]; }
        public ushort U16() { ushort v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { byte[] r = new byte[n]; Array.Copy(b, Pos, r, 0, n); Pos += n; return r; }
        public string BVarChar() { int n = U8(); return Str(n); }
        public string Str(int chars) { string s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }

        byte[] PlpData()
        {
            ulong total = (ulong)I64();
            if (total == ulong.MaxValue) return null;
            var m = new MemoryStream();
            while (true) { int n = I32(); if (n == 0) break; m.Write(b, Pos, n); Pos += n; }
            return m.ToArray();
        }

        /// <summary>Reads TYPE_INFO and value; returns the value as a .NET object (DBNull for NULL).</summary>
        public object TypedValue(out string typeName)
        {
            byte type = U8();
            int len;
            switch (type)
            {
                case 0x26: U8(); typeName = "int"; len = U8(); if (len == 0) return DBNull.Value;
                    if (len == 1) return (long)U8(); if (len == 2) return (long)(short)U16(); if (len == 4) return (long)I32(); return I64();
                case 0x68: U8(); typeName = "bit"; len = U8(); if (len == 0) return DBNull.Value; return U8() != 0;
                case 0x6D: U8(); typeName = "float"; len = U8(); if (len == 0) return DBNull.Value;
                    if (len == 4) { float f = BitConverter.ToSingle(b, Pos); Pos += 4; return (double)f; }
                    { double d = BitConverter.ToDouble(b, Pos); Pos += 8; return d; }
                case 0x6E: U8(); typeName = "money"; len = U8(); if (len == 0) return DBNull.Value;
                    if (len == 4) return I32() / 10000m;
                    { long hi = I32(); long lo = (uint)I32(); return ((hi << 32) | lo) / 10000m; }
                case 0x6F: U8(); typeName = "datetime"; len = U8(); if (len == 0) return DBNull.Value;
                    if (len == 4) { int dd = U16(); int mm = U16(); return new DateTime(1900, 1, 1).AddDays(dd).AddMinutes(mm); }
                    { int days = I32(); uint ticks = (uint)I32(); return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * TimeSpan.TicksPerSecond / 300.0)); }
                case 0x6A: case 0x6C:
                    {
                        U8(); U8(); byte scale = U8(); typeName = "decimal"; len = U8(); if (len == 0) return DBNull.Value;
                        byte sign = U8(); BigInteger mag = new BigInteger(Bytes(len - 1).Concat0());
                        decimal v = (decimal)mag / (decimal)Math.Pow(10, scale);
                        return sign == 0 ? -v : v;
                    }
                case 0x24: U8(); typeName = "uniqueidentifier"; len = U8(); if (len == 0) return DBNull.Value; return new Guid(Bytes(16));
                case 0x28: typeName = "datetime"; len = U8(); if (len == 0) return DBNull.Value; return new DateTime(1, 1, 1).AddDays(Bytes(3).Int3());
                case 0x2A: case 0x29: case 0x2B:
                    {
                        byte scale = U8(); typeName = "datetime"; len = U8(); if (len == 0) return DBNull.Value;
                        int tl = type == 0x2B ? len - 5 : type == 0x2A ? len - 3 : len;
                        byte[] tb = Bytes(tl); byte[] t8 = new byte[8]; Array.Copy(tb, t8, tl);
                        long units = BitConverter.ToInt64(t8, 0);
                        long ticks = (long)(units * Math.Pow(10, 7 - scale));
                        if (type == 0x29) return new DateTime(1900, 1, 1).AddTicks(ticks);
                        DateTime d = new DateTime(1, 1, 1).AddDays(Bytes(3).Int3()).AddTicks(ticks);
                        // The value carries a UTC time; adding the offset turns it into local time
                        // and then drops the offset, so a datetimeoffset parameter arrives as a
                        // plain DateTime with no zone.
                        if (type == 0x2B) { short off = (short)U16(); d = d.AddMinutes(off); }
                        return d;
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    {
                        typeName = "nvarchar";
                        ushort max = U16(); Bytes(5);
                        bool uni = type == 0xE7 || type == 0xEF;
                        byte[] data;
                        if (max == 0xFFFF) data = PlpData();
                        else { int n = U16(); data = n == 0xFFFF ? null : Bytes(n); }
                        if (data == null) return DBNull.Value;
                        // Non-Unicode text is decoded with code page 1252, whatever collation the
                        // five skipped collation bytes name; SQL Server uses that collation's code
                        // page.
                        return uni ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(1252).GetString(data);
                    }
                case 0xA5: case 0xAD:
                    {
                        typeName = "varbinary";
                        ushort max = U16();
                        if (max == 0xFFFF) { byte[] d = PlpData(); return (object)d ?? DBNull.Value; }
                        int n = U16(); return n == 0xFFFF ? (object)DBNull.Value : Bytes(n);
                    }
                case 0x22: case 0x23: case 0x63:
                    {
                        I32();
                        if (type != 0x22) Bytes(5);
                        typeName = type == 0x22 ? "varbinary" : "nvarchar";
                        int n = I32();
                        if (n == -1) return DBNull.Value;
                        byte[] d = Bytes(n);
                        if (type == 0x22) return d;
                        return type == 0x63 ? Encoding.Unicode.GetString(d) : Encoding.GetEncoding(1252).GetString(d);
                    }
                case 0xF1:
                    {
                        typeName = "nvarchar";
                        if (U8() != 0) { BVarChar(); BVarChar(); int n = U16(); Str(n); }
                        byte[] d = PlpData(); return d == null ? (object)DBNull.Value : Encoding.Unicode.GetString(d);
                    }
                // Type bytes not handled above, including table-valued parameters (0xF3) and
                // sql_variant, end in error 8009 here, while SQL Server accepts them.
                default:
                    throw new SqlError(8009, "The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Parameter type 0x" + type.ToString("X2") + " is unknown.");
            }
        }
    }

    static class ByteExt
    {
        public static byte[] Concat0(this byte[] a) { byte[] r = new byte[a.Length + 1]; Array.Copy(a, r, a.Length); return r; }
        public static int Int3(this byte[] a) { return a[0] | (a[1] << 8) | (a[2] << 16); }
    }

    /// <summary>One client connection: packets in, tokens out, the SQL handed to the Engine.</summary>
    public class Session
    {
        TcpClient client;
        NetworkStream stream;
        int packetSize = 4096;
        byte packetId;
        public Engine Engine;
        static int nextSpid = 51;
        public int Spid = System.Threading.Interlocked.Increment(ref nextSpid);

        public Session(TcpClient c) { client = c; stream = c.GetStream(); }

        /// <summary>Ends the connection now (ROLLBACK IMMEDIATE): it stops counting as a user of its database.</summary>
        public void Kill()
        {
            if (Engine != null) Engine.Forget();
            try { client.Client.Shutdown(SocketShutdown.Both); } catch { }
            try { client.Close(); } catch { }
        }

        bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            var m = new MemoryStream();
            type = 0; status = 0; payload = null;
            bool first = true;
            while (true)
            {
                byte[] h = ReadExact(8);
                if (h == null) return false;
                if (first) { type = h[0]; status = h[1]; first = false; }
                int len = (h[2] << 8) | h[3];
                byte[] body = ReadExact(len - 8);
                if (body == null) return false;
                m.Write(body, 0, body.Length);
                if ((h[1] & 0x01) != 0) break;
            }
            payload = m.ToArray();
            return true;
        }

        byte[] ReadExact(int n)
        {
            byte[] buf = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = stream.Read(buf, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return buf;
        }

        void Send(byte[] data)
        {
            int max = packetSize - 8;
            int off = 0;
            do
            {
                int n = Math.Min(max, data.Length - off);
                byte[] p = new byte[n + 8];
                p[0] = 0x04;
                p[1] = (byte)(off + n >= data.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)((n + 8) & 0xFF);
                p[4] = (byte)(Spid >> 8); p[5] = (byte)Spid;
                p[6] = ++packetId; p[7] = 0;
                Array.Copy(data, off, p, 8, n);
                stream.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
        }

        public void Run()
        {
            try
            {
                byte type, status; byte[] payload;
                while (ReadMessage(out type, out status, out payload))
                {
                    packetId = 0;
                    switch (type)
                    {
                        case 0x12: Send(PreLogin(payload)); break;
                        case 0x10:
                            if (!Login(payload)) return;
                            break;
                        case 0x01: case 0x03: case 0x0E:
                            {
                                if (Engine == null) return;
                                var w = new TokenWriter();
                                if ((status & 0x18) != 0) Engine.Reset(w);
                                int hdr = BitConverter.ToInt32(payload, 0);
                                if (type == 0x01) { Engine.Batch(Encoding.Unicode.GetString(payload, hdr, payload.Length - hdr), w); Send(w.Finish()); }
                                else if (type == 0x03) { Rpc(new TdsReader(payload, hdr), w); }
                                else { Engine.TransactionRequest(new TdsReader(payload, hdr), w); Send(w.Finish()); }
                                break;
                            }
                        case 0x06:
                            { var w = new TokenWriter(); w.Done(0x20, 0, 0); Send(w.Finish()); break; }
                        default: return;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine("session {0}: {1}", Spid, ex); }
            finally
            {
                if (Engine != null) Engine.Close();
                Kill();
            }
        }

        /// <summary>
        /// Answering that encryption is not supported makes SqlClient send LOGIN7, password
        /// included, without TLS, and a client that requires encryption fails to connect; a real
        /// server normally answers ENCRYPT_OFF and still wraps the login exchange in TLS.
        /// </summary>
        byte[] PreLogin(byte[] req)
        {
            // VERSION 11.0.2100, ENCRYPTION NOT_SUP, INSTOPT ok, THREADID, MARS off
            var opts = new List<KeyValuePair<byte, byte[]>>
            {
                new KeyValuePair<byte, byte[]>(0, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }),
                new KeyValuePair<byte, byte[]>(1, new byte[] { 2 }),
                new KeyValuePair<byte, byte[]>(2, new byte[] { 0 }),
                new KeyValuePair<byte, byte[]>(3, new byte[0]),
                new KeyValuePair<byte, byte[]>(4, new byte[] { 0 }),
            };
            var m = new MemoryStream();
            int off = opts.Count * 5 + 1;
            foreach (var o in opts)
            {
                m.WriteByte(o.Key); m.WriteByte((byte)(off >> 8)); m.WriteByte((byte)off);
                m.WriteByte((byte)(o.Value.Length >> 8)); m.WriteByte((byte)o.Value.Length);
                off += o.Value.Length;
            }
            m.WriteByte(0xFF);
            foreach (var o in opts) m.Write(o.Value, 0, o.Value.Length);
            return m.ToArray();
        }

        bool Login(byte[] p)
        {
            Func<int, string> field = at =>
            {
                int o = BitConverter.ToUInt16(p, at), n = BitConverter.ToUInt16(p, at + 2);
                return Encoding.Unicode.GetString(p, o, n * 2);
            };
            int requested = BitConverter.ToInt32(p, 8);
            bool integrated = (p[25] & 0x80) != 0;
            string user = field(40);
            int po = BitConverter.ToUInt16(p, 44), pn = BitConverter.ToUInt16(p, 46);
            byte[] pw = new byte[pn * 2];
            for (int i = 0; i < pw.Length; i++)
            {
                byte x = (byte)(p[po + i] ^ 0xA5);
                pw[i] = (byte)((x << 4) | (x >> 4));
            }
            string password = Encoding.Unicode.GetString(pw);
            string database = field(68);
            var w = new TokenWriter();
            try
            {
                // With integrated security, the login is made for the account this process runs
                // under; a real server authenticates the client's own Windows identity from the
                // SSPI data in the login packet, which is not read here.
                if (integrated) user = Environment.MachineName + "\\" + Environment.UserName;
                Engine = new Engine(this, Program.Catalog.Authenticate(user, password, integrated));
                Engine.Open(database, w, true);
                if (requested >= 512 && requested <= 32767) packetSize = requested;
                w.EnvChange(2, "us_english", "");
                w.Info(5703, "Changed language setting to us_english.");
                w.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
                w.LoginAck();
                w.EnvChange(4, packetSize.ToString(), "4096");
                Send(w.Finish());
                return true;
            }
            catch (SqlError e)
            {
                Engine = null;
                var ew = new TokenWriter();
                ew.Error(e);
                if (e.Number != 18456)
                    ew.Error(new SqlError(18456, 14, "Login failed for user '" + user + "'."));
                ew.Done(0x02, 0, 0);
                Send(ew.Finish());
                return false;
            }
        }

        void Rpc(TdsReader r, TokenWriter w)
        {
            while (r.More)
            {
                int nameLen = r.U16();
                string proc;
                if (nameLen == 0xFFFF)
                {
                    int id = r.U16();
                    // Only procedure id 10 gets its name; the other well-known ids name SQL
                    // Server's cursor and prepare procedures, but here they reach the Engine only
                    // as '#' plus the number.
                    proc = id == 10 ? "sp_executesql" : "#" + id;
                }
                else proc = r.Str(nameLen);
                r.U16(); // option flags
                var pars = new List<KeyValuePair<string, object>>();
                var outs = new List<string>();
                string error = null;
                try
                {
                    while (r.More)
                    {
                        byte peek = r.U8();
                        if (peek == 0x80 || peek == 0xFF) break;
                        r.Pos--;
                        string name = r.BVarChar();
                        // The status byte marks output parameters, but it is read and dropped, so
                        // the Engine cannot tell which parameters SQL Server would send back as
                        // RETURNVALUE tokens.
                        byte st = r.U8();
                        string tn;
                        object v = r.TypedValue(out tn);
                        pars.Add(new KeyValuePair<string, object>(name, v));
                    }
                }
                catch (SqlError e) { w.Error(e); w.Done(0x02, 0, 0, 0xFE); error = e.Message; break; }
                Engine.Rpc(proc, pars, w);
            }
            Send(w.Finish(0xFE));
        }
    }
}
