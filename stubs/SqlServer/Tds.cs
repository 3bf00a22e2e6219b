// Stand-in for Microsoft SQL Server: the TDS side (packets, data types, tokens) of what
// System.Data.SqlClient sends and expects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    static class PacketType
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    }

    static class DoneStatus
    {
        public const ushort Final = 0, More = 1, Error = 2, Count = 0x10, Attention = 0x20;
    }

    static class Cmd
    {
        public const ushort Select = 0xC1, Insert = 0xC3, Delete = 0xC4, Update = 0xC5, Other = 0;
    }

    /// <summary>Reads whole TDS messages (one or more packets up to end-of-message) from the stream.</summary>
    sealed class PacketReader
    {
        readonly Stream s;
        public PacketReader(Stream s) { this.s = s; }

        public bool ResetConnection;

        public byte[] ReadMessage(out byte type)
        {
            var ms = new MemoryStream();
            var header = new byte[8];
            type = 0;
            ResetConnection = false;
            while (true)
            {
                if (!ReadFull(header, 8)) return null;
                type = header[0];
                byte status = header[1];
                if ((status & 0x08) != 0 || (status & 0x10) != 0) ResetConnection = true;
                int length = (header[2] << 8) | header[3];
                var body = new byte[length - 8];
                if (!ReadFull(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((status & 0x01) != 0) break;
            }
            return ms.ToArray();
        }

        bool ReadFull(byte[] buf, int count)
        {
            int off = 0;
            while (off < count)
            {
                int n = s.Read(buf, off, count - off);
                if (n <= 0) return false;
                off += n;
            }
            return true;
        }
    }

    /// <summary>Collects a reply's tokens and sends them as packets of the agreed size.</summary>
    sealed class TokenWriter
    {
        public readonly MemoryStream Buf = new MemoryStream();
        readonly BinaryWriter w;
        public TokenWriter() { w = new BinaryWriter(Buf, Encoding.Unicode); }

        public void Byte(byte b) => w.Write(b);
        public void UShort(int v) => w.Write((ushort)v);
        public void Int(int v) => w.Write(v);
        public void Long(long v) => w.Write(v);
        public void Bytes(byte[] b) => w.Write(b);
        public void BVarChar(string s) { s = s ?? ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { s = s ?? ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        public static void Send(Stream s, byte type, byte[] payload, int packetSize)
        {
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int len = Math.Min(max, payload.Length - off);
                var pkt = new byte[len + 8];
                pkt[0] = type;
                pkt[1] = (byte)(off + len >= payload.Length ? 1 : 0);
                pkt[2] = (byte)((len + 8) >> 8);
                pkt[3] = (byte)(len + 8);
                // The SPID here is a fixed value, whereas SQL Server puts the session's own
                // process id in every packet it sends.
                pkt[4] = 0; pkt[5] = 0x33;   // SPID
                pkt[6] = id++;
                Buffer.BlockCopy(payload, off, pkt, 8, len);
                s.Write(pkt, 0, pkt.Length);
                off += len;
            } while (off < payload.Length);
            s.Flush();
        }

        // ------------------------------------------------------------ tokens

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(1 + 1 + 2 * (newValue ?? "").Length + 1 + 2 * (oldValue ?? "").Length);
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
            Byte(type);
            Byte((byte)newValue.Length); Bytes(newValue);
            Byte((byte)oldValue.Length); Bytes(oldValue);
        }

        public void Done(byte token, ushort status, ushort curCmd, long rows)
        {
            Byte(token);
            UShort(status);
            UShort(curCmd);
            Long(rows);
        }

        public void Error(int number, byte cls, string message, int line)
        {
            // The server name is fixed, the state byte is always 1 and the procedure name is
            // always empty, whereas SQL Server sends its instance name, the error's actual state
            // and the name of the running procedure.
            string server = "SqlServerStandIn";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4);
            Int(number);
            Byte(1);
            Byte(cls);
            USVarChar(message);
            BVarChar(server);
            BVarChar("");
            Int(line);
        }
    }

    /// <summary>A TDS data type with its length, precision, scale and collation.</summary>
    sealed class TypeInfo
    {
        public byte Type;
        public int MaxLen;          // 0xFFFF: PLP (max)
        public byte Precision, Scale;
        public byte[] Collation;
        public int FixedLen;        // for char/nchar/binary: pad to this many bytes
        public string DeclaredName; // T-SQL name, for messages

        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
        public static readonly Encoding Ansi;
        static TypeInfo()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(1252);
        }

        public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, DATETIMN = 0x6F, DECIMALN = 0x6A, NUMERICN = 0x6C, MONEYN = 0x6E,
            GUID = 0x24, NVARCHAR = 0xE7, NCHAR = 0xEF, BIGVARCHR = 0xA7, BIGCHAR = 0xAF, BIGVARBIN = 0xA5, BIGBINARY = 0xAD,
            TEXT = 0x23, NTEXT = 0x63, IMAGE = 0x22, DATEN = 0x28, TIMEN = 0x29, DATETIME2N = 0x2A, DATETIMEOFFSETN = 0x2B,
            INT1 = 0x30, BIT = 0x32, INT2 = 0x34, INT4 = 0x38, DATETIM4 = 0x3A, FLT4 = 0x3B, MONEY = 0x3C, DATETIME = 0x3D,
            FLT8 = 0x3E, MONEY4 = 0x7A, INT8 = 0x7F, XML = 0xF1, NULLTYPE = 0x1F;

        public bool IsPlp => MaxLen == 0xFFFF && (Type == NVARCHAR || Type == BIGVARCHR || Type == BIGVARBIN) || Type == XML;
        public bool IsString => Type == NVARCHAR || Type == NCHAR || Type == BIGVARCHR || Type == BIGCHAR || Type == TEXT || Type == NTEXT || Type == XML;
        public bool IsUnicode => Type == NVARCHAR || Type == NCHAR || Type == NTEXT || Type == XML;
        public bool IsBinary => Type == BIGVARBIN || Type == BIGBINARY || Type == IMAGE;
        public bool IsInt => Type == INTN || Type == INT1 || Type == INT2 || Type == INT4 || Type == INT8;
        public bool IsDate => Type == DATETIMN || Type == DATETIME || Type == DATETIM4 || Type == DATEN || Type == DATETIME2N || Type == DATETIMEOFFSETN;

        /// <summary>The type in which a column of the declared T-SQL type is sent.</summary>
        public static TypeInfo FromSql(SqlType t)
        {
            var ti = new TypeInfo { DeclaredName = t.ToString() };
            switch (t.Name)
            {
                case "tinyint": ti.Type = INTN; ti.MaxLen = 1; break;
                case "smallint": ti.Type = INTN; ti.MaxLen = 2; break;
                case "int": ti.Type = INTN; ti.MaxLen = 4; break;
                case "bigint": ti.Type = INTN; ti.MaxLen = 8; break;
                case "bit": ti.Type = BITN; ti.MaxLen = 1; break;
                case "float": ti.Type = FLTN; ti.MaxLen = 8; break;
                case "real": ti.Type = FLTN; ti.MaxLen = 4; break;
                // Every date and time type goes out as an 8-byte datetime, whereas SQL Server
                // sends date, datetime2 and datetimeoffset columns with their own TDS types and
                // smalldatetime as a 4-byte datetime, so clients lose precision finer than the
                // datetime grid and any offset.
                case "datetime": case "smalldatetime": case "date": case "datetime2": case "datetimeoffset":
                    ti.Type = DATETIMN; ti.MaxLen = 8; break;
                case "decimal": case "numeric":
                    ti.Type = DECIMALN; ti.MaxLen = 17; ti.Precision = (byte)t.Precision; ti.Scale = (byte)t.Scale; break;
                // money and smallmoney go out as decimal(19,4) and decimal(10,4), whereas SQL
                // Server sends them as money types of 8 and 4 bytes, so clients see decimal
                // metadata for these columns.
                case "money": ti.Type = DECIMALN; ti.MaxLen = 17; ti.Precision = 19; ti.Scale = 4; break;
                case "smallmoney": ti.Type = DECIMALN; ti.MaxLen = 17; ti.Precision = 10; ti.Scale = 4; break;
                case "uniqueidentifier": ti.Type = GUID; ti.MaxLen = 16; break;
                case "nvarchar": case "sysname":
                    ti.Type = NVARCHAR; ti.MaxLen = t.Name == "sysname" ? 256 : t.Length < 0 ? 0xFFFF : Math.Min(8000, t.Length * 2); ti.Collation = DefaultCollation; break;
                case "nchar": ti.Type = NCHAR; ti.MaxLen = t.Length * 2; ti.FixedLen = t.Length * 2; ti.Collation = DefaultCollation; break;
                // ntext and xml go out as nvarchar(max), and below text and image go out as
                // varchar(max) and varbinary(max), whereas SQL Server describes these columns with
                // their own ntext, xml, text and image types.
                case "ntext": case "xml": ti.Type = NVARCHAR; ti.MaxLen = 0xFFFF; ti.Collation = DefaultCollation; break;
                case "varchar": ti.Type = BIGVARCHR; ti.MaxLen = t.Length < 0 ? 0xFFFF : t.Length; ti.Collation = DefaultCollation; break;
                case "char": ti.Type = BIGCHAR; ti.MaxLen = t.Length; ti.FixedLen = t.Length; ti.Collation = DefaultCollation; break;
                case "text": ti.Type = BIGVARCHR; ti.MaxLen = 0xFFFF; ti.Collation = DefaultCollation; break;
                case "varbinary": ti.Type = BIGVARBIN; ti.MaxLen = t.Length < 0 ? 0xFFFF : t.Length; break;
                case "binary": ti.Type = BIGBINARY; ti.MaxLen = t.Length; ti.FixedLen = t.Length; break;
                case "image": ti.Type = BIGVARBIN; ti.MaxLen = 0xFFFF; break;
                case "timestamp": case "rowversion": ti.Type = BIGBINARY; ti.MaxLen = 8; ti.FixedLen = 8; break;
                default: throw new TSqlException(2715, "Column, parameter, or variable: cannot find data type " + t.Name + ".");
            }
            return ti;
        }

        /// <summary>The T-SQL type in which a parameter of this TDS type is declared (for output parameters and variables).</summary>
        public static TypeInfo Normalize(TypeInfo t)
        {
            switch (t.Type)
            {
                case INT1: return new TypeInfo { Type = INTN, MaxLen = 1 };
                case INT2: return new TypeInfo { Type = INTN, MaxLen = 2 };
                case INT4: return new TypeInfo { Type = INTN, MaxLen = 4 };
                case INT8: return new TypeInfo { Type = INTN, MaxLen = 8 };
                case BIT: return new TypeInfo { Type = BITN, MaxLen = 1 };
                case FLT4: return new TypeInfo { Type = FLTN, MaxLen = 4 };
                case FLT8: return new TypeInfo { Type = FLTN, MaxLen = 8 };
                case DATETIME: case DATETIM4: case DATEN: case DATETIME2N: case DATETIMEOFFSETN:
                    return new TypeInfo { Type = DATETIMN, MaxLen = 8 };
                case MONEY: case MONEY4: case MONEYN: return new TypeInfo { Type = DECIMALN, MaxLen = 17, Precision = 19, Scale = 4 };
                case NUMERICN: return new TypeInfo { Type = DECIMALN, MaxLen = 17, Precision = t.Precision, Scale = t.Scale };
                case DECIMALN: return new TypeInfo { Type = DECIMALN, MaxLen = 17, Precision = t.Precision, Scale = t.Scale };
                case NTEXT: case XML: return new TypeInfo { Type = NVARCHAR, MaxLen = 0xFFFF, Collation = DefaultCollation };
                case TEXT: return new TypeInfo { Type = BIGVARCHR, MaxLen = 0xFFFF, Collation = DefaultCollation };
                case IMAGE: return new TypeInfo { Type = BIGVARBIN, MaxLen = 0xFFFF };
                default: return t;
            }
        }

        // ------------------------------------------------------------ reading (RPC parameters)

        public static TypeInfo Read(BinaryReader r)
        {
            var t = new TypeInfo { Type = r.ReadByte() };
            switch (t.Type)
            {
                case NULLTYPE: case INT1: case BIT: case INT2: case INT4: case INT8: case DATETIM4: case FLT4: case MONEY:
                case DATETIME: case FLT8: case MONEY4:
                    t.MaxLen = FixedSize(t.Type); break;
                case INTN: case BITN: case FLTN: case DATETIMN: case MONEYN: case GUID:
                    t.MaxLen = r.ReadByte(); break;
                case DECIMALN: case NUMERICN:
                    t.MaxLen = r.ReadByte(); t.Precision = r.ReadByte(); t.Scale = r.ReadByte(); break;
                case DATEN: t.MaxLen = 3; break;
                case TIMEN: case DATETIME2N: case DATETIMEOFFSETN: t.Scale = r.ReadByte(); break;
                case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR:
                    t.MaxLen = r.ReadUInt16(); t.Collation = r.ReadBytes(5); break;
                case BIGVARBIN: case BIGBINARY:
                    t.MaxLen = r.ReadUInt16(); break;
                case TEXT: case NTEXT:
                    t.MaxLen = r.ReadInt32(); t.Collation = r.ReadBytes(5); break;
                case IMAGE:
                    t.MaxLen = r.ReadInt32(); break;
                case XML:
                    if (r.ReadByte() != 0) { ReadBVar(r); ReadBVar(r); ReadUSVar(r); }
                    break;
                default: throw new TSqlException(8009, "The parameter type 0x" + t.Type.ToString("X2") + " is not supported.");
            }
            return t;
        }

        static int FixedSize(byte type)
        {
            switch (type)
            {
                case INT1: case BIT: return 1;
                case INT2: return 2;
                case INT4: case DATETIM4: case FLT4: case MONEY4: return 4;
                default: return type == NULLTYPE ? 0 : 8;
            }
        }

        static string ReadBVar(BinaryReader r) => Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
        static string ReadUSVar(BinaryReader r) => Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));

        static readonly DateTime Base = new DateTime(1900, 1, 1);

        /// <summary>Reads a parameter value: null, long, bool, double, decimal, DateTime, Guid, string or byte[].</summary>
        public object ReadValue(BinaryReader r)
        {
            if (IsPlp) return ReadPlp(r);
            int len;
            switch (Type)
            {
                case NULLTYPE: return null;
                case INT1: return (long)r.ReadByte();
                case INT2: return (long)r.ReadInt16();
                case INT4: return (long)r.ReadInt32();
                case INT8: return r.ReadInt64();
                case BIT: return r.ReadByte() != 0;
                case FLT4: return (double)r.ReadSingle();
                case FLT8: return r.ReadDouble();
                case DATETIME: return ReadDateTime(r, 8);
                case DATETIM4: return ReadDateTime(r, 4);
                case MONEY: return ReadMoney(r, 8);
                case MONEY4: return ReadMoney(r, 4);
                case INTN:
                    len = r.ReadByte();
                    switch (len) { case 0: return null; case 1: return (long)r.ReadByte(); case 2: return (long)r.ReadInt16(); case 4: return (long)r.ReadInt32(); default: return r.ReadInt64(); }
                case BITN: len = r.ReadByte(); return len == 0 ? null : (object)(r.ReadByte() != 0);
                case FLTN: len = r.ReadByte(); return len == 0 ? null : len == 4 ? (object)(double)r.ReadSingle() : r.ReadDouble();
                case DATETIMN: len = r.ReadByte(); return len == 0 ? null : (object)ReadDateTime(r, len);
                case MONEYN: len = r.ReadByte(); return len == 0 ? null : (object)ReadMoney(r, len);
                case GUID: len = r.ReadByte(); return len == 0 ? null : (object)new Guid(r.ReadBytes(16));
                case DECIMALN: case NUMERICN:
                    {
                        len = r.ReadByte();
                        if (len == 0) return null;
                        bool positive = r.ReadByte() == 1;
                        var mag = r.ReadBytes(len - 1);
                        var bits = new int[4];
                        for (int i = 0; i < mag.Length && i < 12; i++) bits[i / 4] |= mag[i] << (8 * (i % 4));
                        return new decimal(bits[0], bits[1], bits[2], !positive, Scale);
                    }
                case DATEN: len = r.ReadByte(); return len == 0 ? null : (object)ReadDate(r);
                case DATETIME2N: case DATETIMEOFFSETN:
                    {
                        len = r.ReadByte();
                        if (len == 0) return null;
                        int timeLen = len - 3 - (Type == DATETIMEOFFSETN ? 2 : 0);
                        long ticks = 0;
                        var tb = r.ReadBytes(timeLen);
                        for (int i = tb.Length - 1; i >= 0; i--) ticks = (ticks << 8) | tb[i];
                        for (int i = Scale; i < 7; i++) ticks *= 10;
                        var d = ReadDate(r).AddTicks(ticks);
                        if (Type == DATETIMEOFFSETN) d = d.AddMinutes(r.ReadInt16());
                        return d;
                    }
                case TIMEN:
                    {
                        len = r.ReadByte();
                        if (len == 0) return null;
                        long ticks = 0;
                        var tb = r.ReadBytes(len);
                        for (int i = tb.Length - 1; i >= 0; i--) ticks = (ticks << 8) | tb[i];
                        for (int i = Scale; i < 7; i++) ticks *= 10;
                        return new TimeSpan(ticks).ToString();
                    }
                case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR:
                    {
                        len = r.ReadUInt16();
                        if (len == 0xFFFF) return null;
                        var b = r.ReadBytes(len);
                        return IsUnicode ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    }
                case BIGVARBIN: case BIGBINARY:
                    {
                        len = r.ReadUInt16();
                        return len == 0xFFFF ? null : r.ReadBytes(len);
                    }
                case TEXT: case NTEXT: case IMAGE:
                    {
                        len = r.ReadInt32();
                        if (len == -1) return null;
                        var b = r.ReadBytes(len);
                        return Type == IMAGE ? (object)b : Type == NTEXT ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    }
            }
            throw new TSqlException(8009, "The parameter type 0x" + Type.ToString("X2") + " is not supported.");
        }

        object ReadPlp(BinaryReader r)
        {
            ulong total = r.ReadUInt64();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = r.ReadInt32();
                if (chunk == 0) break;
                ms.Write(r.ReadBytes(chunk), 0, chunk);
            }
            var b = ms.ToArray();
            if (Type == BIGVARBIN) return b;
            return IsUnicode ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
        }

        static DateTime ReadDateTime(BinaryReader r, int len)
        {
            if (len == 4)
            {
                int days4 = r.ReadUInt16(), minutes = r.ReadUInt16();
                return Base.AddDays(days4).AddMinutes(minutes);
            }
            int days = r.ReadInt32();
            uint ticks = r.ReadUInt32();
            return Base.AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
        }

        static DateTime ReadDate(BinaryReader r)
        {
            var b = r.ReadBytes(3);
            return new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16));
        }

        static decimal ReadMoney(BinaryReader r, int len)
        {
            long v = len == 4 ? r.ReadInt32() : ((long)r.ReadInt32() << 32) | r.ReadUInt32();
            return v / 10000m;
        }

        // ------------------------------------------------------------ writing (metadata and values)

        public void WriteInfo(TokenWriter w)
        {
            w.Byte(Type);
            switch (Type)
            {
                case INTN: case BITN: case FLTN: case DATETIMN: case GUID: w.Byte((byte)MaxLen); break;
                case DECIMALN: w.Byte((byte)MaxLen); w.Byte(Precision); w.Byte(Scale); break;
                case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR: w.UShort(MaxLen); w.Bytes(Collation ?? DefaultCollation); break;
                case BIGVARBIN: case BIGBINARY: w.UShort(MaxLen); break;
                default: throw new InvalidOperationException("type 0x" + Type.ToString("X2") + " is not sent");
            }
        }

        /// <summary>Writes a value held as SQLite holds it (long, double, string, byte[]) or as a parameter came (bool, DateTime, decimal, Guid).</summary>
        public void WriteValue(TokenWriter w, object v)
        {
            if (v is DBNull) v = null;
            switch (Type)
            {
                case INTN:
                    if (v == null) { w.Byte(0); return; }
                    long l = ToLong(v);
                    w.Byte((byte)MaxLen);
                    switch (MaxLen)
                    {
                        case 1:
                            if (l < 0 || l > 255) throw Overflow("tinyint");
                            w.Byte((byte)l); break;
                        case 2:
                            if (l < short.MinValue || l > short.MaxValue) throw Overflow("smallint");
                            w.UShort((ushort)(short)l); break;
                        case 4:
                            if (l < int.MinValue || l > int.MaxValue) throw Overflow("int");
                            w.Int((int)l); break;
                        default: w.Long(l); break;
                    }
                    return;
                case BITN:
                    if (v == null) { w.Byte(0); return; }
                    w.Byte(1); w.Byte((byte)(ToLong(v) != 0 ? 1 : 0));
                    return;
                case FLTN:
                    if (v == null) { w.Byte(0); return; }
                    double d = Convert.ToDouble(v is string s0 ? double.Parse(s0, CultureInfo.InvariantCulture) : v, CultureInfo.InvariantCulture);
                    if (MaxLen == 4) { w.Byte(4); w.Bytes(BitConverter.GetBytes((float)d)); }
                    else { w.Byte(8); w.Bytes(BitConverter.GetBytes(d)); }
                    return;
                case DATETIMN:
                    {
                        if (v == null) { w.Byte(0); return; }
                        DateTime dt = ToDateTime(v);
                        var span = dt - Base;
                        int days = (int)Math.Floor(span.TotalDays);
                        double ms = (dt - Base.AddDays(days)).TotalMilliseconds;
                        uint ticks = (uint)Math.Round(ms * 0.3);
                        if (ticks >= 25920000) { days++; ticks = 0; }
                        w.Byte(8); w.Int(days); w.Int((int)ticks);
                        return;
                    }
                case DECIMALN:
                    {
                        if (v == null) { w.Byte(0); return; }
                        decimal m = v is string s1 ? decimal.Parse(s1, CultureInfo.InvariantCulture) : Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                        m = Math.Round(m, Scale);
                        var b2 = decimal.GetBits(decimal.Truncate(ScaleUp(m, Scale)));
                        // Every decimal value goes out in the 17-byte form whatever its precision,
                        // and the fourth magnitude word is always zero, whereas SQL Server uses 5,
                        // 9, 13 or 17 bytes depending on precision.
                        w.Byte(17);
                        w.Byte((byte)(m < 0 ? 0 : 1));
                        w.Int(b2[0]); w.Int(b2[1]); w.Int(b2[2]); w.Int(0);
                        return;
                    }
                case GUID:
                    if (v == null) { w.Byte(0); return; }
                    w.Byte(16); w.Bytes((v is Guid g ? g : new Guid(v.ToString())).ToByteArray());
                    return;
                case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR:
                    {
                        byte[] b = null;
                        if (v != null)
                        {
                            string str = ToText(v);
                            b = IsUnicode ? Encoding.Unicode.GetBytes(str) : Ansi.GetBytes(str);
                            if (FixedLen > 0 && b.Length < FixedLen)
                                b = IsUnicode ? Encoding.Unicode.GetBytes(str.PadRight(FixedLen / 2)) : Ansi.GetBytes(str.PadRight(FixedLen));
                        }
                        WriteBytes(w, b);
                        return;
                    }
                case BIGVARBIN: case BIGBINARY:
                    {
                        byte[] b = v == null ? null : v is byte[] bb ? bb : v is string st ? Encoding.UTF8.GetBytes(st) : BitConverter.GetBytes(ToLong(v));
                        if (b != null && FixedLen > 0 && b.Length < FixedLen) Array.Resize(ref b, FixedLen);
                        WriteBytes(w, b);
                        return;
                    }
            }
            throw new InvalidOperationException("type 0x" + Type.ToString("X2") + " is not sent");
        }

        static decimal ScaleUp(decimal m, int scale)
        {
            decimal a = Math.Abs(m);
            for (int i = 0; i < scale; i++) a *= 10;
            return a;
        }

        void WriteBytes(TokenWriter w, byte[] b)
        {
            if (IsPlp)
            {
                if (b == null) { w.Long(-1); return; }
                w.Long(b.Length);
                if (b.Length > 0) { w.Int(b.Length); w.Bytes(b); }
                w.Int(0);
                return;
            }
            if (b == null) { w.UShort(0xFFFF); return; }
            if (b.Length > MaxLen) Array.Resize(ref b, MaxLen);
            w.UShort(b.Length);
            w.Bytes(b);
        }

        static TSqlException Overflow(string type) => new TSqlException(8115, "Arithmetic overflow error converting expression to data type " + type + ".");

        public static long ToLong(object v)
        {
            switch (v)
            {
                case long l: return l;
                case bool b: return b ? 1 : 0;
                case double d: return (long)d;
                case decimal m: return (long)m;
                case string s:
                    if (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long r)) return r;
                    if (bool.TryParse(s.Trim(), out bool bv)) return bv ? 1 : 0;
                    throw new TSqlException(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
                default: return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            }
        }

        public static readonly string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd", "yyyyMMdd" };

        public static DateTime ToDateTime(object v)
        {
            if (v is DateTime dt) return dt;
            if (v is string s)
            {
                if (DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) return dt;
                if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) return dt;
                throw new TSqlException(241, "Conversion failed when converting date and/or time from character string.");
            }
            if (v is long l) return Base.AddDays(l);
            if (v is double d) return Base.AddDays(d);
            throw new TSqlException(241, "Conversion failed when converting date and/or time.");
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case string s: return s;
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case decimal m: return m.ToString(CultureInfo.InvariantCulture);
                case byte[] b: return Encoding.UTF8.GetString(b);
                case DateTime dt: return dt.ToString(DateFormat, CultureInfo.InvariantCulture);
                case bool bo: return bo ? "1" : "0";
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
    }
}
