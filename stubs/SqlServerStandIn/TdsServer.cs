// Stand-in for the SQL Server of the approval server's persistence store: a TDS 7.4 endpoint
// (the protocol System.Data.SqlClient speaks) on a local port. It answers pre-login (no
// encryption) and login with any user, runs SQL batches and parameterized statements
// (sp_executesql) over MariaDB through ODBC (SqlTranslator turns the T-SQL the suite sends into
// MariaDB's dialect) and returns result sets, row counts and errors as SQL Server does. It is not
// a database server of its own: the rows live in the MariaDB database given at start.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public sealed class TdsServer : IDisposable
    {
        const byte PacketBatch = 0x01, PacketRpc = 0x03, PacketReply = 0x04, PacketAttention = 0x06,
            PacketTransaction = 0x0E, PacketLogin = 0x10, PacketPreLogin = 0x12;

        readonly TcpListener listener;
        readonly string odbcConnectionString;
        readonly List<TcpClient> clients = new List<TcpClient>();
        Thread acceptThread;
        volatile bool stopping;

        /// <param name="port">TCP port on 127.0.0.1 (0: any free port, see Port).</param>
        /// <param name="odbcConnectionString">The MariaDB database that holds the rows.</param>
        public TdsServer(int port, string odbcConnectionString)
        {
            this.odbcConnectionString = odbcConnectionString;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Start()
        {
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "TDS accept" };
            acceptThread.Start();
        }

        public void Dispose()
        {
            stopping = true;
            listener.Stop();
            lock (clients)
                foreach (TcpClient c in clients)
                    c.Close();
        }

        void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    if (stopping) return;
                    continue;
                }
                lock (clients)
                    clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "TDS session" }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            OdbcConnection db = null;
            OdbcTransaction transaction = null;
            try
            {
                NetworkStream stream = client.GetStream();
                while (!stopping)
                {
                    byte type;
                    byte[] message = ReadMessage(stream, out type);
                    if (message == null)
                        break;
                    var reply = new TdsWriter();
                    switch (type)
                    {
                        case PacketPreLogin:
                            WritePreLogin(reply);
                            break;
                        case PacketLogin:
                            db = new OdbcConnection(odbcConnectionString);
                            db.Open();
                            Program.CreateTables(db);
                            WriteLoginAck(reply);
                            break;
                        case PacketBatch:
                            RunBatch(db, transaction, reply, Encoding.Unicode.GetString(message, HeadersLength(message), message.Length - HeadersLength(message)));
                            break;
                        case PacketRpc:
                            RunRpc(db, transaction, reply, message);
                            break;
                        case PacketAttention:
                            reply.Done(0x0020, 0, 0);
                            break;
                        case PacketTransaction:
                            RunTransactionRequest(db, reply, message, ref transaction);
                            break;
                        default:
                            reply.Error(40000, "Nicht unterstützte TDS-Nachricht " + type);
                            reply.Done(0x0002, 0, 0);
                            break;
                    }
                    WriteMessage(stream, PacketReply, reply.ToArray());
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                if (db != null) db.Dispose();
                lock (clients)
                    clients.Remove(client);
                client.Close();
            }
        }

        #region packets

        static byte[] ReadMessage(Stream s, out byte type)
        {
            var data = new MemoryStream();
            var header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(s, header, 8))
                    return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var payload = new byte[length - 8];
                if (!ReadFully(s, payload, payload.Length))
                    return null;
                data.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0)
                    return data.ToArray();
            }
        }

        static bool ReadFully(Stream s, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        static void WriteMessage(Stream s, byte type, byte[] payload)
        {
            const int max = 4096 - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(max, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)((n + 8) & 0xFF);
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                s.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
            s.Flush();
        }

        static int HeadersLength(byte[] message)
        {
            // ALL_HEADERS: a DWORD with the length of the headers, the DWORD included.
            return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        }

        #endregion

        #region login

        static void WritePreLogin(TdsWriter w)
        {
            // Options: VERSION (6 bytes), ENCRYPTION (1: not supported), INSTOPT (1), THREADID (0),
            // MARS (1: off); offsets count from the start of the option list.
            byte[][] values =
            {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[0],
                new byte[] { 0x00 }
            };
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.Byte((byte)i);
                w.UShortBE((ushort)offset);
                w.UShortBE((ushort)values[i].Length);
                offset += values[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] v in values)
                w.Bytes(v);
        }

        static void WriteLoginAck(TdsWriter w)
        {
            w.EnvChange(1, "Persistence", "master");
            // SQL collation Latin1_General_CI_AS (LCID 1033, case and accent insensitive).
            w.EnvChangeBinary(7, new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[0]);
            w.EnvChange(4, "4096", "4096");
            var body = new TdsWriter();
            body.Byte(1);
            body.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            body.BVarChar("Microsoft SQL Server");
            body.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            byte[] b = body.ToArray();
            w.Byte(0xAD);
            w.UShort((ushort)b.Length);
            w.Bytes(b);
            w.Done(0, 0, 0);
        }

        #endregion

        #region statements

        void RunBatch(OdbcConnection db, OdbcTransaction transaction, TdsWriter reply, string sql)
        {
            Run(db, transaction, reply, sql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), false);
        }

        /// <summary>Begin, commit and rollback of a transaction (SqlClient sends them when a
        /// connection enlists in a System.Transactions transaction), on MariaDB's own.</summary>
        static void RunTransactionRequest(OdbcConnection db, TdsWriter reply, byte[] message, ref OdbcTransaction transaction)
        {
            var r = new TdsReader(message, HeadersLength(message));
            ushort request = r.UShort();
            byte[] descriptor = BitConverter.GetBytes(1L);
            switch (request)
            {
                case 5: // TM_BEGIN_XACT
                    if (transaction == null)
                        transaction = db.BeginTransaction();
                    reply.EnvChangeBinary(8, descriptor, new byte[0]);
                    reply.Done(0, 0, 0);
                    break;
                case 7: // TM_COMMIT_XACT
                case 8: // TM_ROLLBACK_XACT
                    if (transaction != null)
                    {
                        if (request == 7) transaction.Commit();
                        else transaction.Rollback();
                        transaction = null;
                    }
                    reply.EnvChangeBinary((byte)(request == 7 ? 9 : 10), new byte[0], descriptor);
                    reply.Done(0, 0, 0);
                    break;
                default:
                    reply.Error(8509, "Verteilte Transaktionen werden vom Ersatzserver nicht unterstützt.");
                    reply.Done(0x0002, 0, 0);
                    break;
            }
        }

        void RunRpc(OdbcConnection db, OdbcTransaction transaction, TdsWriter reply, byte[] message)
        {
            var r = new TdsReader(message, HeadersLength(message));
            ushort nameLength = r.UShort();
            int procId = -1;
            string procName = null;
            if (nameLength == 0xFFFF)
                procId = r.UShort();
            else
                procName = r.Chars(nameLength);
            r.UShort();
            var parameters = new List<KeyValuePair<string, object>>();
            while (!r.End)
            {
                string name = r.Chars(r.Byte());
                r.Byte();
                parameters.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }
            bool executeSql = procId == 10 || string.Equals(procName, "sp_executesql", StringComparison.OrdinalIgnoreCase);
            if (!executeSql || parameters.Count == 0)
            {
                reply.Error(2812, "Die gespeicherte Prozedur wird vom Ersatzserver nicht ausgeführt: " + (procName ?? procId.ToString()));
                reply.Done(0x0002, 0, 0);
                return;
            }
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i < parameters.Count; i++)
                values[parameters[i].Key] = parameters[i].Value;
            Run(db, transaction, reply, Convert.ToString(parameters[0].Value), values, true);
        }

        void Run(OdbcConnection db, OdbcTransaction transaction, TdsWriter reply, string sql, Dictionary<string, object> values, bool procedure)
        {
            try
            {
                List<SqlTranslator.Statement> statements = SqlTranslator.Translate(sql);
                foreach (SqlTranslator.Statement s in statements)
                {
                    using (var cmd = new OdbcCommand(s.Sql, db, transaction))
                    {
                        foreach (string p in s.Parameters)
                        {
                            object v;
                            if (!values.TryGetValue(p, out v))
                                throw new InvalidOperationException("Der Parameter " + p + " fehlt.");
                            cmd.Parameters.AddWithValue("", Odbc(v));
                        }
                        using (OdbcDataReader r = cmd.ExecuteReader())
                        {
                            if (r.FieldCount > 0)
                            {
                                long rows = WriteResult(reply, r);
                                reply.Done(procedure ? (byte)0xFF : (byte)0xFD, 0x0011, 0xC1, rows);
                            }
                            else
                                reply.Done(procedure ? (byte)0xFF : (byte)0xFD, 0x0011, 0, Math.Max(0, r.RecordsAffected));
                        }
                    }
                }
                if (procedure)
                {
                    reply.Byte(0x79);
                    reply.Int(0);
                    reply.Done(0xFE, 0, 0xE0, 0);
                }
                else
                    reply.Done(0, 0, 0);
            }
            catch (Exception e)
            {
                reply.Error(50000, e.Message);
                reply.Done(procedure ? (byte)0xFE : (byte)0xFD, 0x0002, 0, 0);
            }
        }

        static object Odbc(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Guid) return ((Guid)value).ToString();
            return value;
        }

        static long WriteResult(TdsWriter w, OdbcDataReader r)
        {
            int n = r.FieldCount;
            var types = new Type[n];
            w.Byte(0x81);
            w.UShort((ushort)n);
            for (int i = 0; i < n; i++)
            {
                types[i] = r.GetFieldType(i);
                w.UInt(0);
                w.UShort(0x0009);
                w.TypeInfo(types[i]);
                w.BVarChar(r.GetName(i));
            }
            long rows = 0;
            var values = new object[n];
            while (r.Read())
            {
                r.GetValues(values);
                w.Byte(0xD1);
                for (int i = 0; i < n; i++)
                    w.Value(types[i], values[i] is DBNull ? null : values[i]);
                rows++;
            }
            return rows;
        }

        #endregion
    }

    /// <summary>Builds a TDS reply.</summary>
    sealed class TdsWriter
    {
        readonly MemoryStream s = new MemoryStream();

        internal byte[] ToArray() { return s.ToArray(); }
        internal void Byte(byte b) { s.WriteByte(b); }
        internal void Bytes(byte[] b) { s.Write(b, 0, b.Length); }
        internal void UShort(ushort v) { Bytes(BitConverter.GetBytes(v)); }
        internal void UShortBE(ushort v) { Byte((byte)(v >> 8)); Byte((byte)v); }
        internal void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        internal void UInt(uint v) { Bytes(BitConverter.GetBytes(v)); }
        internal void Long(long v) { Bytes(BitConverter.GetBytes(v)); }

        internal void BVarChar(string v)
        {
            v = v ?? string.Empty;
            Byte((byte)v.Length);
            Bytes(Encoding.Unicode.GetBytes(v));
        }

        internal void USVarChar(string v)
        {
            v = v ?? string.Empty;
            UShort((ushort)v.Length);
            Bytes(Encoding.Unicode.GetBytes(v));
        }

        internal void EnvChange(byte type, string newValue, string oldValue)
        {
            var body = new TdsWriter();
            body.Byte(type);
            body.BVarChar(newValue);
            body.BVarChar(oldValue);
            byte[] b = body.ToArray();
            Byte(0xE3);
            UShort((ushort)b.Length);
            Bytes(b);
        }

        internal void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort((ushort)(3 + newValue.Length + oldValue.Length));
            Byte(type);
            Byte((byte)newValue.Length);
            Bytes(newValue);
            Byte((byte)oldValue.Length);
            Bytes(oldValue);
        }

        internal void Done(ushort status, ushort command, long rows)
        {
            Done(0xFD, status, command, rows);
        }

        internal void Done(byte token, ushort status, ushort command, long rows)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(rows);
        }

        internal void Error(int number, string message)
        {
            var body = new TdsWriter();
            body.Int(number);
            body.Byte(1);
            body.Byte(16);
            body.USVarChar(message);
            body.BVarChar("SqlServerStandIn");
            body.BVarChar(string.Empty);
            body.Int(1);
            byte[] b = body.ToArray();
            Byte(0xAA);
            UShort((ushort)b.Length);
            Bytes(b);
        }

        /// <summary>TYPE_INFO of a result column of the given CLR type.</summary>
        internal void TypeInfo(Type t)
        {
            if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(ushort) || t == typeof(uint))
            {
                Byte(0x26);
                Byte((byte)(t == typeof(long) || t == typeof(uint) ? 8 : t == typeof(short) || t == typeof(ushort) ? 2 : t == typeof(byte) || t == typeof(sbyte) ? 1 : 4));
            }
            else if (t == typeof(bool)) { Byte(0x68); Byte(1); }
            else if (t == typeof(double) || t == typeof(decimal) || t == typeof(float)) { Byte(0x6D); Byte(8); }
            else if (t == typeof(DateTime)) { Byte(0x6F); Byte(8); }
            else if (t == typeof(Guid)) { Byte(0x24); Byte(16); }
            else if (t == typeof(byte[])) { Byte(0xA5); UShort(0xFFFF); }
            else
            {
                Byte(0xE7);
                UShort(0xFFFF);
                Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
            }
        }

        internal void Value(Type t, object v)
        {
            if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(ushort) || t == typeof(uint))
            {
                int size = t == typeof(long) || t == typeof(uint) ? 8 : t == typeof(short) || t == typeof(ushort) ? 2 : t == typeof(byte) || t == typeof(sbyte) ? 1 : 4;
                if (v == null) { Byte(0); return; }
                long n = Convert.ToInt64(v);
                Byte((byte)size);
                byte[] b = BitConverter.GetBytes(n);
                s.Write(b, 0, size);
            }
            else if (t == typeof(bool))
            {
                if (v == null) { Byte(0); return; }
                Byte(1);
                Byte((byte)((bool)v ? 1 : 0));
            }
            else if (t == typeof(double) || t == typeof(decimal) || t == typeof(float))
            {
                if (v == null) { Byte(0); return; }
                Byte(8);
                Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
            }
            else if (t == typeof(DateTime))
            {
                if (v == null) { Byte(0); return; }
                var d = (DateTime)v;
                var epoch = new DateTime(1900, 1, 1);
                int days = (int)(d.Date - epoch).TotalDays;
                uint ticks = (uint)Math.Round((d - d.Date).TotalMilliseconds * 0.3);
                Byte(8);
                Int(days);
                UInt(ticks);
            }
            else if (t == typeof(Guid))
            {
                if (v == null) { Byte(0); return; }
                Byte(16);
                Bytes(((Guid)v).ToByteArray());
            }
            else
            {
                byte[] data = v == null ? null : t == typeof(byte[]) ? (byte[])v : Encoding.Unicode.GetBytes(Convert.ToString(v));
                if (data == null) { Long(-1); return; }
                Long(data.Length);
                if (data.Length > 0)
                {
                    UInt((uint)data.Length);
                    Bytes(data);
                }
                UInt(0);
            }
        }
    }

    /// <summary>Reads the parameters of an RPC request.</summary>
    sealed class TdsReader
    {
        readonly byte[] data;
        int pos;

        internal TdsReader(byte[] data, int offset)
        {
            this.data = data;
            pos = offset;
        }

        internal bool End { get { return pos >= data.Length; } }
        internal byte Byte() { return data[pos++]; }
        internal ushort UShort() { ushort v = BitConverter.ToUInt16(data, pos); pos += 2; return v; }
        internal int Int() { int v = BitConverter.ToInt32(data, pos); pos += 4; return v; }
        internal uint UInt() { uint v = BitConverter.ToUInt32(data, pos); pos += 4; return v; }
        internal long Long() { long v = BitConverter.ToInt64(data, pos); pos += 8; return v; }
        internal byte[] Take(int n) { var b = new byte[n]; Buffer.BlockCopy(data, pos, b, 0, n); pos += n; return b; }
        internal string Chars(int n) { string v = Encoding.Unicode.GetString(data, pos, n * 2); pos += n * 2; return v; }

        byte[] Plp()
        {
            long total = Long();
            if (total == -1)
                return null;
            var ms = new MemoryStream();
            while (true)
            {
                uint chunk = UInt();
                if (chunk == 0) break;
                ms.Write(data, pos, (int)chunk);
                pos += (int)chunk;
            }
            return ms.ToArray();
        }

        /// <summary>TYPE_INFO followed by the value, for the types SqlClient sends.</summary>
        internal object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0xE7: // NVARCHAR
                case 0xA7: // VARCHAR
                case 0xEF: // NCHAR
                case 0xAF: // CHAR
                    {
                        ushort max = UShort();
                        Take(5);
                        bool unicode = type == 0xE7 || type == 0xEF;
                        byte[] b;
                        if (max == 0xFFFF)
                            b = Plp();
                        else
                        {
                            ushort len = UShort();
                            b = len == 0xFFFF ? null : Take(len);
                        }
                        return b == null ? null : unicode ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding(1252).GetString(b);
                    }
                case 0xA5: // VARBINARY
                case 0xAD: // BINARY
                    {
                        ushort max = UShort();
                        if (max == 0xFFFF)
                            return Plp();
                        ushort len = UShort();
                        return len == 0xFFFF ? null : Take(len);
                    }
                case 0x26: // INTN
                    {
                        Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        byte[] b = Take(len);
                        switch (len)
                        {
                            case 1: return (int)b[0];
                            case 2: return (int)BitConverter.ToInt16(b, 0);
                            case 4: return BitConverter.ToInt32(b, 0);
                            default: return BitConverter.ToInt64(b, 0);
                        }
                    }
                case 0x68: // BITN
                    {
                        Byte();
                        int len = Byte();
                        return len == 0 ? (object)null : Byte() != 0;
                    }
                case 0x6D: // FLTN
                    {
                        Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        byte[] b = Take(len);
                        return len == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                    }
                case 0x6F: // DATETIMN
                    {
                        Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        var epoch = new DateTime(1900, 1, 1);
                        if (len == 4)
                            return epoch.AddDays(UShort()).AddMinutes(UShort());
                        int days = Int();
                        uint ticks = UInt();
                        return epoch.AddDays(days).AddMilliseconds(ticks / 0.3);
                    }
                case 0x24: // GUIDN
                    {
                        Byte();
                        int len = Byte();
                        return len == 0 ? (object)null : new Guid(Take(16));
                    }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    {
                        Byte();
                        Byte();
                        byte scale = Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        bool positive = Byte() == 1;
                        byte[] b = Take(len - 1);
                        var bits = new int[4];
                        for (int i = 0; i < b.Length && i < 12; i++)
                            bits[i / 4] |= b[i] << (8 * (i % 4));
                        return new decimal(bits[0], bits[1], bits[2], !positive, scale);
                    }
                case 0x2A: // DATETIME2N
                    {
                        byte scale = Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        byte[] b = Take(len);
                        int timeLen = len - 3;
                        long time = 0;
                        for (int i = 0; i < timeLen; i++)
                            time |= (long)b[i] << (8 * i);
                        int days = b[timeLen] | (b[timeLen + 1] << 8) | (b[timeLen + 2] << 16);
                        for (int i = scale; i < 7; i++)
                            time *= 10;
                        return new DateTime(1, 1, 1).AddDays(days).AddTicks(time);
                    }
                default:
                    throw new NotSupportedException("Nicht unterstützter Parametertyp 0x" + type.ToString("X2"));
            }
        }
    }
}
