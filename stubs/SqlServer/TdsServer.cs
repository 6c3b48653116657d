// Stands in for SQL Server, which can't run here: listens on 127.0.0.1, speaks enough TDS 7.4 for Mono's
// System.Data.SqlClient (pre-login without encryption, any login, SQL batches, sp_executesql with parameters,
// rows, counts and errors) and hands every statement to one SQLite file (Database.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        readonly TcpListener listener;
        readonly Database database;

        public TdsServer(int port, string databaseFile)
        {
            database = new Database(databaseFile);
            // It binds to the loopback address only, so unlike SQL Server it takes no connections
            // from other machines.
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>The port it listens on (the one given, or the free one chosen for port 0).</summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                client.NoDelay = true;
                new Session(client.GetStream(), database).Run();
            }
            catch (Exception e)
            {
                // a client that goes away mid-reply ends its own session only
                Console.Error.WriteLine("connection closed: " + e.Message);
            }
            finally
            {
                client.Close();
            }
        }
    }

    /// <summary>One client connection: reads TDS messages and answers each with a tabular-result message.</summary>
    class Session
    {
        const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        // Chinese_PRC_CI_AS: the client then sends CHAR/VARCHAR parameters in code page 936
        internal static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        readonly Stream stream;
        readonly Database database;
        int packetSize = 4096;
        byte packetId;

        public Session(Stream stream, Database database)
        {
            this.stream = stream;
            this.database = database;
        }

        public void Run()
        {
            byte type;
            byte[] message;
            while ((message = ReadMessage(out type)) != null)
            {
                switch (type)
                {
                    case 0x12: Send(PreLogin()); break;
                    case 0x10: Send(Login(message)); break;
                    case 0x01: Send(Batch(message)); break;
                    case 0x03: Send(Rpc(message)); break;
                    // Attention is only acknowledged. Each message is answered in full before the
                    // next is read, so there is never a running batch to cancel, unlike SQL
                    // Server.
                    case 0x06: Send(DoneToken(Done, DoneAttention, 0, 0)); break;
                    // Any other message type throws and so ends the session, a transaction-manager
                    // request among them, where SQL Server would answer it.
                    default: throw new InvalidDataException("TDS message type " + type);
                }
            }
        }

        /// <summary>The packets of one message, up to the one marked last; null when the client has gone.</summary>
        byte[] ReadMessage(out byte type)
        {
            MemoryStream body = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header)) return null;
                type = header[0];
                byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(data)) return null;
                body.Write(data, 0, data.Length);
                // Only the last-packet bit of the status byte counts. Other bits, such as a pooled
                // client's request to reset the connection, are ignored, so nothing is reset as
                // SQL Server would.
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadFully(byte[] buffer)
        {
            for (int done = 0, n; done < buffer.Length; done += n)
            {
                n = stream.Read(buffer, done, buffer.Length - done);
                if (n == 0) return false;
            }
            return true;
        }

        /// <summary>Sends a reply (type 4) in packets of the agreed size.</summary>
        void Send(byte[] message)
        {
            int room = packetSize - 8;
            for (int offset = 0; offset == 0 || offset < message.Length; offset += room)
            {
                int length = Math.Min(room, message.Length - offset);
                bool last = offset + length >= message.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Buffer.BlockCopy(message, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
            }
            stream.Flush();
        }

        /// <summary>
        /// The client's pre-login options are never read; the reply is the same for every client.
        /// </summary>
        static byte[] PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID (empty), MARS (off), terminator; then their data
            byte[][] options = {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            MemoryStream reply = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length }, 0, 5);
                offset += options[i].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] option in options) reply.Write(option, 0, option.Length);
            return reply.ToArray();
        }

        /// <summary>Any login is accepted; the reply tells the database, language, collation and packet size.</summary>
        byte[] Login(byte[] login7)
        {
            int asked = BitConverter.ToInt32(login7, 8);
            if (asked >= 512 && asked <= 32767) packetSize = asked;
            TokenWriter w = new TokenWriter();
            // The database named in the login is never read. The reply always reports valvovo,
            // where SQL Server switches to the database asked for.
            w.EnvChange(1, "valvovo", "master");
            w.EnvChange(2, "us_english", "");
            w.Token(0xE3, b => { b.Write((byte)7); b.Write((byte)Collation.Length); b.Write(Collation); b.Write((byte)0); });
            w.EnvChange(4, packetSize.ToString(), packetSize.ToString());
            w.Token(0xAD, b =>
            {
                b.Write((byte)1);
                b.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                TokenWriter.BVarchar(b, "Microsoft SQL Server");
                b.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            w.Done(Done, 0, 0, 0);
            return w.ToArray();
        }

        byte[] Batch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            return Execute(sql, new List<KeyValuePair<string, object>>(), false);
        }

        /// <summary>sp_executesql: the statement, the parameter declarations, then each parameter's name and value.</summary>
        byte[] Rpc(byte[] message)
        {
            TdsReader r = new TdsReader(message, BitConverter.ToInt32(message, 0));
            ushort nameLength = r.UShort();
            // The procedure's name or number is skipped unread, so every RPC runs as if it were
            // sp_executesql, where SQL Server runs the procedure it names.
            r.Bytes(nameLength == 0xFFFF ? 2 : nameLength * 2);
            r.UShort();
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            while (!r.End)
            {
                string name = r.BVarchar();
                // The status flags are read and dropped. An output parameter is bound like an
                // input, and no value is sent back for it, unlike SQL Server.
                r.Byte();
                values.Add(new KeyValuePair<string, object>(name, r.Value()));
            }
            string sql = (string)values[0].Value;
            return Execute(sql, values.GetRange(2, values.Count - 2), true);
        }

        /// <summary>Each statement in turn: its rows or its count; an error ends the reply.</summary>
        byte[] Execute(string sql, List<KeyValuePair<string, object>> parameters, bool rpc)
        {
            TokenWriter w = new TokenWriter();
            // All sessions share one database and lock it, so statements from different
            // connections run one at a time, not side by side as on SQL Server.
            lock (database)
            {
                // A batch is split only at semicolons outside quotes, so T-SQL statements with no
                // semicolon between them go to SQLite as one.
                foreach (string statement in Database.Split(sql))
                {
                    Result result;
                    try
                    {
                        result = database.Execute(statement, parameters);
                    }
                    catch (Exception e)
                    {
                        w.Error(e.Message.Replace("\r", "").Replace("\n", " "));
                        w.Done(Done, DoneError, 0, 0);
                        // The statements after a failing one are not run, unlike SQL Server, which
                        // carries on with the batch after many errors of this severity.
                        return w.ToArray();
                    }
                    if (result.Names != null) w.Rows(result);
                    w.Done(rpc ? DoneInProc : Done, DoneMore | DoneCount, (ushort)(result.Names != null ? 0xC1 : 0xC3), result.Count);
                }
            }
            if (rpc)
            {
                w.Token(0x79, null, 0);
                w.Done(DoneProc, 0, 0, 0);
            }
            else
            {
                w.EndWithoutMore();
            }
            return w.ToArray();
        }

        static byte[] DoneToken(byte token, ushort status, ushort command, long count)
        {
            TokenWriter w = new TokenWriter();
            w.Done(token, status, command, count);
            return w.ToArray();
        }
    }

    /// <summary>Reads the parts of a client message, little-endian.</summary>
    class TdsReader
    {
        readonly byte[] data;
        int position;

        public TdsReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool End
        {
            get { return position >= data.Length; }
        }

        public byte Byte()
        {
            return data[position++];
        }

        public ushort UShort()
        {
            return (ushort)(Byte() | Byte() << 8);
        }

        public int Int()
        {
            return UShort() | UShort() << 16;
        }

        public byte[] Bytes(int count)
        {
            byte[] bytes = new byte[count];
            Buffer.BlockCopy(data, position, bytes, 0, count);
            position += count;
            return bytes;
        }

        public string BVarchar()
        {
            return Encoding.Unicode.GetString(Bytes(Byte() * 2));
        }

        /// <summary>A parameter's type information and value; null for NULL.</summary>
        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: // INTN
                    Byte();
                    switch (Byte())
                    {
                        case 0: return null;
                        case 1: return (long)Byte();
                        case 4: return (long)Int();
                        default: return (long)(uint)Int() | (long)Int() << 32;
                    }
                case 0x68: // BITN
                    Byte();
                    return Byte() == 0 ? null : (object)(Byte() != 0);
                case 0x6D: // FLTN
                    Byte();
                    return Byte() == 0 ? null : (object)BitConverter.ToDouble(Bytes(8), 0);
                case 0x6E: // MONEYN: high then low half of value x 10000
                    Byte();
                    if (Byte() == 0) return null;
                    return ((long)Int() << 32 | (uint)Int()) / 10000m;
                case 0x6F: // DATETIMN: days since 1900, then 1/300 s
                    Byte();
                    if (Byte() == 0) return null;
                    return new DateTime(1900, 1, 1).AddDays(Int()).AddMilliseconds(Math.Round((uint)Int() / 0.3));
                case 0x6A:
                case 0x6C: // DECIMALN, NUMERICN: sign byte (0 negative), little-endian magnitude
                    Byte();
                    Byte();
                    byte scale = Byte();
                    int decimalLength = Byte();
                    if (decimalLength == 0) return null;
                    bool positive = Byte() != 0;
                    byte[] magnitude = new byte[16];
                    Buffer.BlockCopy(Bytes(decimalLength - 1), 0, magnitude, 0, decimalLength - 1);
                    return new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4),
                        BitConverter.ToInt32(magnitude, 8), !positive, scale);
                case 0xA7:
                case 0xAF:
                case 0xE7:
                case 0xEF: // VARCHAR, CHAR, NVARCHAR, NCHAR
                    ushort maxLength = UShort();
                    byte[] collation = Bytes(5);
                    byte[] text;
                    if (maxLength == 0xFFFF)
                    {
                        text = Plp();
                    }
                    else
                    {
                        ushort length = UShort();
                        text = length == 0xFFFF ? null : Bytes(length);
                    }
                    return text == null ? null : Decode(type, collation, text);
                case 0x63: // NTEXT (a statement over 4000 characters)
                    Int();
                    byte[] textCollation = Bytes(5);
                    int textLength = Int();
                    return textLength == -1 ? null : Decode(type, textCollation, Bytes(textLength));
                default:
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }

        /// <summary>A value sent in chunks (partially length-prefixed); null for NULL.</summary>
        byte[] Plp()
        {
            long total = (uint)Int() | (long)Int() << 32;
            if (total == -1) return null;
            MemoryStream all = new MemoryStream();
            for (int chunk = Int(); chunk != 0; chunk = Int())
            {
                all.Write(Bytes(chunk), 0, chunk);
            }
            return all.ToArray();
        }

        /// <summary>N types are UTF-16; the others are in the code page of the collation that came with them.</summary>
        static string Decode(byte type, byte[] collation, byte[] text)
        {
            if (type == 0xE7 || type == 0xEF || type == 0x63) return Encoding.Unicode.GetString(text);
            int lcid = collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16;
            return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage).GetString(text);
        }
    }

    /// <summary>Writes the tokens of a reply, little-endian.</summary>
    class TokenWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter w;
        long lastStatus = -1;

        public TokenWriter()
        {
            w = new BinaryWriter(stream);
        }

        public byte[] ToArray()
        {
            w.Flush();
            return stream.ToArray();
        }

        public static void BVarchar(BinaryWriter b, string s)
        {
            b.Write((byte)s.Length);
            b.Write(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>A token whose body follows its length (USHORT); without a body, the token and a fixed value.</summary>
        public void Token(byte token, Action<BinaryWriter> body, int value = 0)
        {
            w.Write(token);
            if (body == null)
            {
                w.Write(value);
                return;
            }
            MemoryStream part = new MemoryStream();
            BinaryWriter b = new BinaryWriter(part);
            body(b);
            b.Flush();
            w.Write((ushort)part.Length);
            w.Write(part.ToArray());
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Token(0xE3, b => { b.Write(type); BVarchar(b, newValue); BVarchar(b, oldValue); });
        }

        public void Error(string message)
        {
            Token(0xAA, b =>
            {
                // Every error gets number 50000, state 1 and class 16 whatever SQLite reported,
                // whereas SQL Server gives each error its own number.
                b.Write(50000);
                b.Write((byte)1);
                b.Write((byte)16);
                b.Write((ushort)message.Length);
                b.Write(Encoding.Unicode.GetBytes(message));
                BVarchar(b, "valvovo");
                BVarchar(b, "");
                b.Write(1);
            });
        }

        public void Done(byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Flush();
            lastStatus = stream.Position;
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        /// <summary>Clears the 'more' bit of the last DONE: nothing follows it.</summary>
        public void EndWithoutMore()
        {
            w.Flush();
            byte[] buffer = stream.GetBuffer();
            buffer[lastStatus] &= unchecked((byte)~0x01);
        }

        /// <summary>COLMETADATA, then a ROW per row, each column typed by its declared type or else by its values.</summary>
        public void Rows(Result result)
        {
            int count = result.Names.Length;
            Column[] columns = new Column[count];
            w.Write((byte)0x81);
            w.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                columns[i] = new Column(result.DeclaredTypes[i], result.Rows, i);
                w.Write(0);
                w.Write((ushort)0x0001);
                columns[i].WriteType(w);
                BVarchar(w, result.Names[i]);
            }
            foreach (object[] row in result.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < count; i++)
                {
                    columns[i].WriteValue(w, row[i] is DBNull ? null : row[i]);
                }
            }
        }
    }

    /// <summary>The TDS type of a result column and the writing of its values.</summary>
    class Column
    {
        const byte IntN = 0x26, BitN = 0x68, DecimalN = 0x6A, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, NVarChar = 0xE7;
        readonly byte type;
        readonly byte size;
        readonly byte precision;
        readonly byte scale;

        public Column(string declared, List<object[]> rows, int index)
        {
            Match m = Regex.Match(declared.ToLowerInvariant(), @"^\s*(\w*)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\))?");
            switch (m.Groups[1].Value)
            {
                case "int":
                case "integer": type = IntN; size = 4; break;
                case "tinyint": type = IntN; size = 1; break;
                case "bit": type = BitN; size = 1; break;
                case "money": type = MoneyN; size = 8; break;
                case "datetime": type = DateTimeN; size = 8; break;
                case "decimal":
                case "numeric":
                    type = DecimalN;
                    precision = (byte)(m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 18);
                    scale = (byte)(m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0);
                    size = (byte)(precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17);
                    break;
                case "":
                    // an expression: integers if all its values are, numbers if all are, else text
                    bool any = false, integers = true, numbers = true;
                    foreach (object[] row in rows)
                    {
                        object v = row[index];
                        if (v is DBNull) continue;
                        any = true;
                        integers &= v is long || v is int;
                        numbers &= v is long || v is int || v is double;
                    }
                    if (any && integers) { type = IntN; size = 8; }
                    else if (any && numbers) { type = FltN; size = 8; }
                    else { type = NVarChar; }
                    break;
                // Any other declared type, char and varchar among them, goes out as NVARCHAR with
                // the fixed collation, where SQL Server keeps the column's own type.
                default: type = NVarChar; break;
            }
        }

        public void WriteType(BinaryWriter w)
        {
            w.Write(type);
            if (type == NVarChar)
            {
                w.Write((ushort)8000);
                w.Write(Session.Collation);
                return;
            }
            w.Write(size);
            if (type == DecimalN)
            {
                w.Write(precision);
                w.Write(scale);
            }
        }

        public void WriteValue(BinaryWriter w, object v)
        {
            if (type == NVarChar)
            {
                if (v == null)
                {
                    w.Write((ushort)0xFFFF);
                    return;
                }
                byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                w.Write((ushort)text.Length);
                w.Write(text);
                return;
            }
            if (v == null)
            {
                w.Write((byte)0);
                return;
            }
            w.Write(size);
            switch (type)
            {
                case IntN:
                    if (size == 1) w.Write(Convert.ToByte(v));
                    else if (size == 4) w.Write(Convert.ToInt32(v));
                    else w.Write(Convert.ToInt64(v));
                    break;
                case BitN:
                    w.Write(Convert.ToBoolean(v));
                    break;
                case FltN:
                    w.Write(Convert.ToDouble(v));
                    break;
                case MoneyN:
                    long money = (long)decimal.Round(Convert.ToDecimal(v) * 10000m);
                    w.Write((int)(money >> 32));
                    w.Write((uint)money);
                    break;
                case DateTimeN:
                    DateTime t = v is DateTime ? (DateTime)v : DateTime.Parse(Convert.ToString(v), CultureInfo.InvariantCulture);
                    w.Write((t.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case DecimalN:
                    decimal d = Convert.ToDecimal(v);
                    int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(decimal.Round(d, scale)) * Pow10(scale)));
                    w.Write((byte)(d < 0 ? 0 : 1));
                    for (int i = 0; i < (size - 1) / 4; i++) w.Write(i < 3 ? bits[i] : 0);
                    break;
            }
        }

        static decimal Pow10(int n)
        {
            decimal p = 1;
            while (n-- > 0) p *= 10;
            return p;
        }
    }
}
