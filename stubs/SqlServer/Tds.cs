// Stand-in for Microsoft SQL Server: the TDS 7.4 wire format (packets, login, tokens, parameter values).
// Only what Mono's System.Data.SqlClient sends and reads is implemented.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    // A whole TDS message (one or more packets up to EOM).
    sealed class TdsMessage
    {
        public byte Type;
        public byte Status;      // status of the first packet (0x08/0x10 = reset connection)
        public byte[] Data;
    }

    static class Tds
    {
        // packet types
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransMgr = 14, Login7 = 16, PreLogin = 18;
        // tokens
        public const byte TokColMetadata = 0x81, TokRow = 0xD1, TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF,
            TokError = 0xAA, TokInfo = 0xAB, TokLoginAck = 0xAD, TokEnvChange = 0xE3, TokReturnStatus = 0x79, TokReturnValue = 0xAC;
        // DONE status bits
        public const ushort DoneFinal = 0, DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
        // DONE CurCmd values
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width; code page 936.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        public static TdsMessage ReadMessage(Stream s)
        {
            var hdr = new byte[8];
            var body = new MemoryStream();
            TdsMessage m = null;
            while (true)
            {
                if (!ReadExact(s, hdr, 8)) return null;
                int len = (hdr[2] << 8) | hdr[3];
                if (len < 8) throw new IOException("bad TDS packet length");
                var buf = new byte[len - 8];
                if (!ReadExact(s, buf, buf.Length)) return null;
                if (m == null) m = new TdsMessage { Type = hdr[0], Status = hdr[1] };
                body.Write(buf, 0, buf.Length);
                if ((hdr[1] & 0x01) != 0) break;
            }
            m.Data = body.ToArray();
            return m;
        }

        static bool ReadExact(Stream s, byte[] b, int n)
        {
            int off = 0;
            while (off < n)
            {
                int r = s.Read(b, off, n - off);
                if (r <= 0) return false;
                off += r;
            }
            return true;
        }

        public static void WriteMessage(Stream s, byte type, byte[] data, int packetSize)
        {
            int max = Math.Max(512, packetSize) - 8;
            int off = 0;
            byte id = 1;
            var pkt = new byte[max + 8];
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                pkt[0] = type; pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[4] = 0; pkt[5] = 0; pkt[6] = id++; pkt[7] = 0;
                Buffer.BlockCopy(data, off, pkt, 8, n);
                s.Write(pkt, 0, n + 8);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }

        public static byte[] PreLoginResponse()
        {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS, terminator
            var opts = new (byte tok, byte[] val)[] {
                (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[0]),
                (4, new byte[] { 0 }),
            };
            var ms = new MemoryStream();
            int off = opts.Length * 5 + 1;
            foreach (var o in opts)
            {
                ms.WriteByte(o.tok); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off);
                ms.WriteByte((byte)(o.val.Length >> 8)); ms.WriteByte((byte)o.val.Length);
                off += o.val.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o.val, 0, o.val.Length);
            return ms.ToArray();
        }

        // Offset of the data after ALL_HEADERS; also returns the transaction descriptor if present.
        public static int SkipAllHeaders(byte[] d, out long tranDescriptor)
        {
            tranDescriptor = 0;
            if (d.Length < 4) return 0;
            int total = BitConverter.ToInt32(d, 0);
            if (total < 4 || total > d.Length) return 0;   // no ALL_HEADERS
            int p = 4;
            while (p + 6 <= total)
            {
                int hl = BitConverter.ToInt32(d, p);
                int ht = BitConverter.ToUInt16(d, p + 4);
                if (ht == 2 && hl >= 14) tranDescriptor = BitConverter.ToInt64(d, p + 6);
                if (hl <= 0) break;
                p += hl;
            }
            return total;
        }

        public static Encoding EncodingForCollation(byte[] coll)
        {
            int lcid = coll == null ? 0x0804 : (coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16));
            int cp;
            switch (lcid & 0xFFFF)
            {
                case 0x0804: case 0x1004: cp = 936; break;
                case 0x0404: case 0x0C04: case 0x1404: cp = 950; break;
                case 0x0411: cp = 932; break;
                case 0x0412: cp = 949; break;
                case 0x0419: cp = 1251; break;
                default: cp = 1252; break;
            }
            try { return Encoding.GetEncoding(cp); } catch { return Encoding.Latin1; }
        }
    }

    // Cursor over a request payload.
    sealed class TdsReader
    {
        readonly byte[] d; public int Pos;
        public TdsReader(byte[] data, int pos) { d = data; Pos = pos; }
        public bool Eof => Pos >= d.Length;
        public byte U8() => d[Pos++];
        public ushort U16() { var v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
        public int I32() { var v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
        public uint U32() { var v = BitConverter.ToUInt32(d, Pos); Pos += 4; return v; }
        public long I64() { var v = BitConverter.ToInt64(d, Pos); Pos += 8; return v; }
        public ulong U64() { var v = BitConverter.ToUInt64(d, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(d, Pos, b, 0, n); Pos += n; return b; }
        public string UStr(int chars) { var s = Encoding.Unicode.GetString(d, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => UStr(U8());
        public string UsVarChar() => UStr(U16());

        // TYPE_INFO of an RPC parameter
        public TdsType TypeInfo()
        {
            var t = new TdsType { Code = U8() };
            switch (t.Code)
            {
                case 0x1F: t.Len = 0; break;                                  // NULL
                case 0x30: case 0x32: t.Len = 1; break;                       // INT1, BIT
                case 0x34: t.Len = 2; break;                                  // INT2
                case 0x38: case 0x3A: case 0x3B: case 0x7A: t.Len = 4; break; // INT4, DATETIM4, FLT4, MONEY4
                case 0x3C: case 0x3D: case 0x3E: case 0x7F: t.Len = 8; break; // MONEY, DATETIME, FLT8, INT8
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                case 0x2F: case 0x27: case 0x2D: case 0x25:
                    t.Len = U8(); t.VarLen = 1; break;
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    t.Len = U8(); t.VarLen = 1; t.Precision = U8(); t.Scale = U8(); break;
                case 0x28: t.VarLen = 1; break;                               // DATEN
                case 0x29: case 0x2A: case 0x2B: t.Scale = U8(); t.VarLen = 1; break;
                case 0xA5: case 0xAD: t.Len = U16(); t.VarLen = 2; break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    t.Len = U16(); t.VarLen = 2; t.Coll = Bytes(5); break;
                case 0x22: t.Len = I32(); t.VarLen = 4; break;
                case 0x23: case 0x63: t.Len = I32(); t.VarLen = 4; t.Coll = Bytes(5); break;
                case 0x62: t.Len = I32(); t.VarLen = 4; break;                // SQL_VARIANT
                case 0xF1:                                                    // XML
                    if (U8() != 0) { BVarChar(); BVarChar(); UsVarChar(); }
                    t.Len = 0xFFFF; t.VarLen = 2; break;
                default: throw new NotSupportedException("parameter type 0x" + t.Code.ToString("X2"));
            }
            if (t.VarLen == 2 && t.Len == 0xFFFF) t.Plp = true;
            return t;
        }

        byte[] PlpBytes()
        {
            ulong total = U64();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                uint n = U32();
                if (n == 0) break;
                ms.Write(d, Pos, (int)n); Pos += (int)n;
            }
            return ms.ToArray();
        }

        public object Value(TdsType t)
        {
            byte[] raw;
            if (t.Plp) raw = PlpBytes();
            else if (t.VarLen == 0) raw = Bytes(t.Len);
            else
            {
                int n = t.VarLen == 1 ? U8() : t.VarLen == 2 ? U16() : I32();
                if (t.VarLen == 2 && n == 0xFFFF || t.VarLen == 4 && n == -1) return DBNull.Value;
                if (t.VarLen == 1 && n == 0 && !IsCharType(t.Code)) return DBNull.Value;
                raw = Bytes(n);
            }
            if (raw == null) return DBNull.Value;
            switch (t.Code)
            {
                case 0x1F: return DBNull.Value;
                case 0x30: case 0x34: case 0x38: case 0x7F: case 0x26:
                    switch (raw.Length)
                    {
                        case 1: return (int)raw[0];
                        case 2: return (int)BitConverter.ToInt16(raw, 0);
                        case 4: return BitConverter.ToInt32(raw, 0);
                        default: return BitConverter.ToInt64(raw, 0);
                    }
                case 0x32: case 0x68: return raw[0] != 0;
                case 0x3B: case 0x3E: case 0x6D:
                    return raw.Length == 4 ? (double)BitConverter.ToSingle(raw, 0) : BitConverter.ToDouble(raw, 0);
                case 0x7A: case 0x3C: case 0x6E:
                    if (raw.Length == 4) return BitConverter.ToInt32(raw, 0) / 10000m;
                    return ((long)((ulong)BitConverter.ToUInt32(raw, 0) << 32 | BitConverter.ToUInt32(raw, 4))) / 10000m;
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    {
                        var mag = new BigInteger(raw.AsSpan(1), isUnsigned: true, isBigEndian: false);
                        if (raw[0] == 0) mag = -mag;
                        return (decimal)mag / Pow10(t.Scale);
                    }
                case 0x3A: case 0x3D: case 0x6F:
                    if (raw.Length == 4)
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(raw, 0)).AddMinutes(BitConverter.ToUInt16(raw, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(raw, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(raw, 4) * 10 / 3.0));
                case 0x28: return DateFrom3(raw, 0);
                case 0x29: return TimeSpan.FromTicks(TimeTicks(raw, 0, raw.Length, t.Scale));
                case 0x2A:
                    {
                        int tl = raw.Length - 3;
                        return DateFrom3(raw, tl).AddTicks(TimeTicks(raw, 0, tl, t.Scale));
                    }
                case 0x2B:
                    {
                        int tl = raw.Length - 5;
                        var utc = DateFrom3(raw, tl).AddTicks(TimeTicks(raw, 0, tl, t.Scale));
                        return utc.AddMinutes(BitConverter.ToInt16(raw, raw.Length - 2));
                    }
                case 0x24: return new Guid(raw);
                case 0x2F: case 0x27: case 0xA7: case 0xAF: case 0x23:
                    return Tds.EncodingForCollation(t.Coll).GetString(raw);
                case 0xE7: case 0xEF: case 0x63: case 0xF1:
                    return Encoding.Unicode.GetString(raw);
                case 0x2D: case 0x25: case 0xA5: case 0xAD: case 0x22:
                    return raw;
                case 0x62: return Variant(raw);
            }
            return DBNull.Value;
        }

        static bool IsCharType(byte c) => c == 0x2F || c == 0x27 || c == 0x2D || c == 0x25;

        static object Variant(byte[] raw)
        {
            if (raw.Length < 2) return DBNull.Value;
            byte code = raw[0]; int props = raw[1];
            var t = new TdsType { Code = code };
            var r = new TdsReader(raw, 2);
            switch (code)
            {
                case 0x6A: case 0x6C: t.Precision = r.U8(); t.Scale = r.U8(); break;
                case 0x29: case 0x2A: case 0x2B: t.Scale = r.U8(); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.Coll = r.Bytes(5); r.U16(); break;
                case 0xA5: case 0xAD: r.U16(); break;
                default: r.Pos += props; break;
            }
            int n = raw.Length - r.Pos;
            var payload = new byte[n + 1];
            payload[0] = (byte)n;          // re-frame as a 1-byte-length value where possible
            Buffer.BlockCopy(raw, r.Pos, payload, 1, n);
            if (t.Coll != null || code == 0xA5 || code == 0xAD)
            {
                var p2 = new byte[n + 2]; p2[0] = (byte)n; p2[1] = (byte)(n >> 8);
                Buffer.BlockCopy(raw, r.Pos, p2, 2, n);
                t.VarLen = 2; t.Len = 8000;
                return new TdsReader(p2, 0).Value(t);
            }
            t.VarLen = 1; t.Len = n;
            return new TdsReader(payload, 0).Value(t);
        }

        static DateTime DateFrom3(byte[] b, int off) =>
            new DateTime(1, 1, 1).AddDays(b[off] | (b[off + 1] << 8) | (b[off + 2] << 16));

        static long TimeTicks(byte[] b, int off, int len, int scale)
        {
            long v = 0;
            for (int i = len - 1; i >= 0; i--) v = (v << 8) | b[off + i];
            for (int i = scale; i < 7; i++) v *= 10;
            return v;
        }

        public static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }
    }

    sealed class TdsType
    {
        public byte Code; public int Len; public int VarLen; public byte Precision, Scale; public byte[] Coll; public bool Plp;
        public bool IsString => Code == 0xA7 || Code == 0xAF || Code == 0xE7 || Code == 0xEF || Code == 0x23 || Code == 0x63 || Code == 0x27 || Code == 0x2F || Code == 0xF1;
        public bool IsBinary => Code == 0xA5 || Code == 0xAD || Code == 0x22 || Code == 0x25 || Code == 0x2D;
    }

    // Wire type of a result column / output parameter.
    enum ColKind { Int1, Int2, Int4, Int8, Bit, Float4, Float8, Decimal, DateTime, NVarChar, NVarCharMax, VarBinary, VarBinaryMax, Guid }

    sealed class ColInfo
    {
        public string Name; public ColKind Kind; public int Scale;
    }

    // Builds a response (a token stream).
    sealed class TdsWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        int lastDonePos = -1;
        public int Length => (int)ms.Length;

        public void U8(byte b) => ms.WriteByte(b);
        public void U16(int v) { ms.WriteByte((byte)v); ms.WriteByte((byte)(v >> 8)); }
        public void I32(int v) { Span<byte> b = stackalloc byte[4]; BitConverter.TryWriteBytes(b, v); ms.Write(b); }
        public void I64(long v) { Span<byte> b = stackalloc byte[8]; BitConverter.TryWriteBytes(b, v); ms.Write(b); }
        public void Raw(byte[] b) => ms.Write(b, 0, b.Length);
        public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); U8((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s ??= ""; if (s.Length > 65535) s = s.Substring(0, 65535); U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public byte[] ToArray() => ms.ToArray();

        // Ends the response: clears DONE_MORE on the last token if it is a DONE, else adds a final DONE.
        public void FinalizeLastDone(byte token = Tds.TokDone)
        {
            if (lastDonePos < 0 || lastDonePos + 13 != ms.Length) { Done(token, Tds.DoneFinal, 0, 0); return; }
            var buf = ms.GetBuffer();
            buf[lastDonePos + 1] &= unchecked((byte)~Tds.DoneMore);
        }

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            lastDonePos = (int)ms.Length;
            U8(token); U16(status); U16(curCmd); I64(count);
        }

        public void EnvChange(byte type, byte[] newVal, byte[] oldVal, bool binary)
        {
            var body = new MemoryStream();
            body.WriteByte(type);
            body.WriteByte((byte)(binary ? newVal.Length : newVal.Length / 2)); body.Write(newVal);
            body.WriteByte((byte)(binary ? oldVal.Length : oldVal.Length / 2)); body.Write(oldVal);
            U8(Tds.TokEnvChange); U16((int)body.Length); Raw(body.ToArray());
        }

        public void EnvChangeStr(byte type, string nv, string ov) =>
            EnvChange(type, Encoding.Unicode.GetBytes(nv), Encoding.Unicode.GetBytes(ov), false);

        public void LoginAck()
        {
            var name = "Microsoft SQL Server";
            U8(Tds.TokLoginAck); U16(1 + 4 + 1 + name.Length * 2 + 4);
            U8(1); Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(name); Raw(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Message(bool error, int number, byte cls, string msg, string proc = "", int line = 1)
        {
            msg ??= "";
            if (msg.Length > 4000) msg = msg.Substring(0, 4000);
            int len = 4 + 1 + 1 + 2 + msg.Length * 2 + 1 + 2 * "standin".Length + 1 + 2 * proc.Length + 4;
            U8(error ? Tds.TokError : Tds.TokInfo); U16(len);
            I32(number); U8(1); U8(cls); UsVarChar(msg); BVarChar("standin"); BVarChar(proc); I32(line);
        }

        public void ReturnStatus(int v) { U8(Tds.TokReturnStatus); I32(v); }

        void TypeInfo(ColInfo c)
        {
            switch (c.Kind)
            {
                case ColKind.Int1: U8(0x26); U8(1); break;
                case ColKind.Int2: U8(0x26); U8(2); break;
                case ColKind.Int4: U8(0x26); U8(4); break;
                case ColKind.Int8: U8(0x26); U8(8); break;
                case ColKind.Bit: U8(0x68); U8(1); break;
                case ColKind.Float4: U8(0x6D); U8(4); break;
                case ColKind.Float8: U8(0x6D); U8(8); break;
                case ColKind.Decimal: U8(0x6A); U8(17); U8(38); U8((byte)c.Scale); break;
                case ColKind.DateTime: U8(0x2A); U8(7); break;
                case ColKind.NVarChar: U8(0xE7); U16(8000); Raw(Tds.Collation); break;
                case ColKind.NVarCharMax: U8(0xE7); U16(0xFFFF); Raw(Tds.Collation); break;
                case ColKind.VarBinary: U8(0xA5); U16(8000); break;
                case ColKind.VarBinaryMax: U8(0xA5); U16(0xFFFF); break;
                case ColKind.Guid: U8(0x24); U8(16); break;
            }
        }

        public void ColMetadata(IList<ColInfo> cols)
        {
            U8(Tds.TokColMetadata); U16(cols.Count);
            foreach (var c in cols)
            {
                I32(0); U16(0x0001 | 0x0008);   // nullable, updateable: unknown
                TypeInfo(c);
                BVarChar(c.Name);
            }
        }

        public void Row(IList<ColInfo> cols, object[] vals)
        {
            U8(Tds.TokRow);
            for (int i = 0; i < cols.Count; i++) Value(cols[i], vals[i]);
        }

        public void ReturnValue(int ordinal, string name, ColInfo c, object v)
        {
            U8(Tds.TokReturnValue); U16(ordinal); BVarChar(name); U8(1);
            I32(0); U16(0x0001);
            TypeInfo(c);
            Value(c, v);
        }

        void Value(ColInfo c, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c.Kind)
            {
                case ColKind.Int1: case ColKind.Int2: case ColKind.Int4: case ColKind.Int8:
                    {
                        int n = c.Kind == ColKind.Int1 ? 1 : c.Kind == ColKind.Int2 ? 2 : c.Kind == ColKind.Int4 ? 4 : 8;
                        if (isNull) { U8(0); break; }
                        long l = Convert.ToInt64(v is bool bb ? (bb ? 1 : 0) : v);
                        U8((byte)n);
                        for (int i = 0; i < n; i++) U8((byte)(l >> (8 * i)));
                        break;
                    }
                case ColKind.Bit:
                    if (isNull) U8(0); else { U8(1); U8((byte)(ToBool(v) ? 1 : 0)); }
                    break;
                case ColKind.Float4:
                    if (isNull) U8(0); else { U8(4); Raw(BitConverter.GetBytes(Convert.ToSingle(v))); }
                    break;
                case ColKind.Float8:
                    if (isNull) U8(0); else { U8(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v))); }
                    break;
                case ColKind.Decimal:
                    if (isNull) { U8(0); break; }
                    {
                        var mag = ScaledMantissa(Convert.ToDecimal(v is bool b2 ? (b2 ? 1 : 0) : v), c.Scale);
                        U8(17); U8((byte)(mag.Sign < 0 ? 0 : 1));
                        var bytes = BigInteger.Abs(mag).ToByteArray(isUnsigned: true, isBigEndian: false);
                        var b16 = new byte[16];
                        Buffer.BlockCopy(bytes, 0, b16, 0, Math.Min(16, bytes.Length));
                        Raw(b16);
                    }
                    break;
                case ColKind.DateTime:
                    if (isNull) { U8(0); break; }
                    {
                        DateTime dt = v is DateTime d ? d : v is DateTimeOffset o ? o.LocalDateTime : Convert.ToDateTime(v);
                        if (dt.Kind == DateTimeKind.Utc) dt = dt.ToLocalTime();
                        long t = dt.TimeOfDay.Ticks;
                        int days = (int)(dt.Date - DateTime.MinValue).TotalDays;
                        U8(8);
                        for (int i = 0; i < 5; i++) U8((byte)(t >> (8 * i)));
                        U8((byte)days); U8((byte)(days >> 8)); U8((byte)(days >> 16));
                    }
                    break;
                case ColKind.NVarChar:
                    if (isNull) { U16(0xFFFF); break; }
                    { var b = Encoding.Unicode.GetBytes(ToText(v)); U16(b.Length); Raw(b); }
                    break;
                case ColKind.NVarCharMax:
                    if (isNull) { I64(-1); break; }
                    Plp(Encoding.Unicode.GetBytes(ToText(v)));
                    break;
                case ColKind.VarBinary:
                    if (isNull) { U16(0xFFFF); break; }
                    { var b = ToBytes(v); U16(b.Length); Raw(b); }
                    break;
                case ColKind.VarBinaryMax:
                    if (isNull) { I64(-1); break; }
                    Plp(ToBytes(v));
                    break;
                case ColKind.Guid:
                    if (isNull) { U8(0); break; }
                    U8(16); Raw((v is Guid g ? g : Guid.Parse(v.ToString())).ToByteArray());
                    break;
            }
        }

        void Plp(byte[] b)
        {
            I64(b.Length);
            if (b.Length > 0) { I32(b.Length); Raw(b); }
            I32(0);
        }

        static bool ToBool(object v) => v is bool b ? b : v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToDecimal(v) != 0;
        static byte[] ToBytes(object v) => v is byte[] b ? b : Encoding.UTF8.GetBytes(ToText(v));

        public static string ToText(object v)
        {
            switch (v)
            {
                case string s: return s;
                case bool b: return b ? "1" : "0";
                case DateTime d: return d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture);
                case IFormattable f: return f.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
                case byte[] by: return "0x" + Convert.ToHexString(by);
                default: return v.ToString();
            }
        }

        // value * 10^scale, rounded half away from zero
        public static BigInteger ScaledMantissa(decimal v, int scale)
        {
            int[] bits = decimal.GetBits(v);
            var m = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            int s = (bits[3] >> 16) & 0xFF;
            bool neg = bits[3] < 0;
            if (s < scale) m *= BigInteger.Pow(10, scale - s);
            else if (s > scale)
            {
                var div = BigInteger.Pow(10, s - scale);
                var q = BigInteger.DivRem(m, div, out var rem);
                if (rem * 2 >= div) q += 1;
                m = q;
            }
            return neg ? -m : m;
        }
    }
}
