// SQL Server 替身(stand-in for SQL Server, not SQL Server itself):
// 在 127.0.0.1 上讲 System.Data.SqlClient 所用的一小部分 TDS(登录、SQL 批处理、sp_executesql),
// 把 SQL 改写成 SQLite 的写法后交给 Microsoft.Data.Sqlite 执行,结果全部来自 SQLite。
// 用法: SqlServer <schema.sql> [port],端口缺省为 1433。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer : IDisposable
    {
        // UTF-8 排序规则:varchar 参数以 UTF-8 发送
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x24, 0x00 };
        static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        const int PacketSize = 4096;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;

        readonly TcpListener listener;
        /// <summary>
        /// Rows live in a named shared in-memory SQLite database that keeper holds open, so all
        /// data is lost when the process ends, whereas SQL Server keeps its databases in files.
        /// </summary>
        readonly string connectionString = "Data Source=stand-in-" + Guid.NewGuid().ToString("N") + ";Mode=Memory;Cache=Shared";
        readonly SqliteConnection keeper; // 共享内存库在有连接打开时存在
        readonly object dbLock = new object();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public static void Main(string[] args)
        {
            var server = new TdsServer(args.Length > 1 ? int.Parse(args[1]) : 1433, args[0]);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public TdsServer(int port, string schemaFile)
        {
            keeper = new SqliteConnection(connectionString);
            keeper.Open();
            foreach (string part in Regex.Split(File.ReadAllText(schemaFile), @"(?=\bcreate\s)", RegexOptions.IgnoreCase))
            {
                using var cmd = keeper.CreateCommand();
                cmd.CommandText = Rewrite(part);
                cmd.ExecuteNonQuery();
            }
            // Listens on the loopback interface only, whereas SQL Server can accept connections
            // from other machines.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            keeper.Dispose();
        }

        /// <summary>
        /// 只改写 DAL 与建表脚本用到而 SQLite 没有的 T-SQL
        /// </summary>
        static string Rewrite(string sql)
        {
            // Only @@IDENTITY, int or bigint identity(1,1) primary keys and a leading select top
            // with a literal number are translated; any other T-SQL reaches SQLite as written,
            // even where SQL Server would accept it.
            sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(big)?int\s+identity\s*\(\s*1\s*,\s*1\s*\)\s+primary\s+key", "integer primary key autoincrement", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"^(\s*select\s+)top\s+(\d+)\s(.*)$", "$1$3 limit $2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            client.NoDelay = true;
            using (client)
            using (var db = new SqliteConnection(connectionString))
            {
                db.Open(); // 每个连接一个 SQLite 连接,@@IDENTITY 各自独立
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        byte[] msg = ReadMessage(stream, out byte type);
                        var w = new BinaryWriter(new MemoryStream());
                        if (type == 0x12) // PRELOGIN: 只答 ENCRYPTION = 不支持
                            w.Write(new byte[] { 0x01, 0x00, 0x06, 0x00, 0x01, 0xFF, 0x02 });
                        else if (type == 0x10) // LOGIN7
                            Login(w);
                        else if (type == 0x01) // SQL 批处理
                        {
                            int headers = BitConverter.ToInt32(msg, 0);
                            Execute(db, Encoding.Unicode.GetString(msg, headers, msg.Length - headers), new List<SqliteParameter>(), w);
                        }
                        else if (type == 0x03) // RPC: sp_executesql
                            Rpc(db, msg, w);
                        else
                            Done(w, 0, 0, 0);
                        Send(stream, ((MemoryStream)w.BaseStream).ToArray());
                    }
                }
                catch (IOException) { }
            }
        }

        static byte[] ReadMessage(Stream stream, out byte type)
        {
            var msg = new MemoryStream();
            var header = new byte[8];
            do
            {
                stream.ReadExactly(header);
                type = header[0];
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                msg.Write(body);
            } while ((header[1] & 0x01) == 0); // 末包
            return msg.ToArray();
        }

        static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(PacketSize - 8, data.Length - offset);
                var packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + n == data.Length ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Array.Copy(data, offset, packet, 8, n);
                stream.Write(packet);
                offset += n;
            } while (offset < data.Length);
        }

        /// <summary>
        /// The login packet is never read, so any user name and password are accepted; SQL Server
        /// checks them and fails the login with error 18456.
        /// </summary>
        static void Login(BinaryWriter w)
        {
            w.Write((byte)0xE3); // ENVCHANGE 7: 排序规则
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)5);
            w.Write(Collation);
            w.Write((byte)0);
            byte[] name = Encoding.Unicode.GetBytes("SqlServerStandIn");
            w.Write((byte)0xAD); // LOGINACK
            w.Write((ushort)(10 + name.Length));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write((byte)(name.Length / 2));
            w.Write(name);
            w.Write(new byte[] { 16, 0, 0, 0 });
            Done(w, 0, 0, 0);
        }

        void Rpc(SqliteConnection db, byte[] msg, BinaryWriter w)
        {
            int p = BitConverter.ToInt32(msg, 0);
            int nameLength = BitConverter.ToUInt16(msg, p);
            p += 2 + (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2; // 过程号 10 = sp_executesql,选项
            var values = new List<SqliteParameter>();
            while (p < msg.Length)
            {
                string name = Encoding.Unicode.GetString(msg, p + 1, msg[p] * 2);
                p += 1 + msg[p] * 2;
                byte status = msg[p++];
                object value = ReadValue(msg, ref p);
                if ((status & 0x02) != 0) // 未给值(C# null):SQL Server 拒绝
                {
                    Error(w, 8178, "The parameterized query expects the parameter '" + name + "', which was not supplied.");
                    Done(w, DoneError, 0, 0);
                    return;
                }
                values.Add(new SqliteParameter(name, value));
            }
            // 前两个无名参数:语句与参数声明
            Execute(db, (string)values[0].Value, values.GetRange(2, values.Count - 2), w);
        }

        static object ReadValue(byte[] b, ref int p)
        {
            byte type = b[p++];
            int n;
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6F: // DATETIMN
                    n = b[p + 1];
                    p += 2 + n;
                    if (n == 0) return DBNull.Value;
                    if (type == 0x26) return n == 4 ? BitConverter.ToInt32(b, p - 4) : BitConverter.ToInt64(b, p - 8);
                    if (type == 0x68) return b[p - 1] != 0;
                    if (n == 4) // smalldatetime: 天数与分钟
                        return BaseDate.AddDays(BitConverter.ToUInt16(b, p - 4)).AddMinutes(BitConverter.ToUInt16(b, p - 2));
                    return BaseDate.AddDays(BitConverter.ToInt32(b, p - 8)).AddTicks(BitConverter.ToUInt32(b, p - 4) * 100000L / 3);
                case 0xA7: // VARCHAR
                case 0xE7: // NVARCHAR
                    n = BitConverter.ToUInt16(b, p + 7);
                    p += 9;
                    if (n == 0xFFFF) return DBNull.Value;
                    p += n;
                    return (type == 0xA7 ? Encoding.UTF8 : Encoding.Unicode).GetString(b, p - n, n);
                case 0x63: // NTEXT
                    n = BitConverter.ToInt32(b, p + 9);
                    p += 13;
                    if (n == -1) return DBNull.Value;
                    p += n;
                    return Encoding.Unicode.GetString(b, p - n, n);
                default:
                    // Parameters of other types, such as decimal, float or uniqueidentifier, throw
                    // here, while SQL Server accepts them.
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }

        void Execute(SqliteConnection db, string sql, List<SqliteParameter> parameters, BinaryWriter w)
        {
            // One lock is shared by every connection, so batches run strictly one after another,
            // whereas SQL Server runs sessions concurrently.
            lock (dbLock)
            {
                try
                {
                    using var cmd = db.CreateCommand();
                    cmd.CommandText = Rewrite(sql);
                    cmd.Parameters.AddRange(parameters);
                    int counted = -1;
                    using (var reader = cmd.ExecuteReader())
                    {
                        do
                        {
                            Affected(w, reader.RecordsAffected, ref counted);
                            if (reader.FieldCount > 0)
                                ResultSet(reader, w);
                        } while (reader.NextResult());
                        Affected(w, reader.RecordsAffected, ref counted); // 最后一个结果集之后的语句
                    }
                    Done(w, 0, 0, 0);
                }
                catch (Exception e)
                {
                    // Error numbers are SQLite result codes, or 50000 for other exceptions, with
                    // severity always 16, so they differ from what SQL Server sends for the same
                    // failure.
                    Error(w, e is SqliteException se ? se.SqliteErrorCode : 50000, e.Message);
                    Done(w, DoneError, 0, 0);
                }
            }
        }

        /// <summary>
        /// insert/update/delete 的影响行数
        /// </summary>
        static void Affected(BinaryWriter w, int recordsAffected, ref int counted)
        {
            if (recordsAffected != counted)
            {
                Done(w, DoneMore | DoneCount, 0, recordsAffected - Math.Max(counted, 0));
                counted = recordsAffected;
            }
        }

        static void ResultSet(SqliteDataReader reader, BinaryWriter w)
        {
            int count = reader.FieldCount;
            var kinds = new char[count];
            for (int i = 0; i < count; i++)
            {
                string t = reader.GetDataTypeName(i).ToLowerInvariant();
                // Column types come from the declared type name, and anything not recognised as an
                // integer, bit or date is sent as nvarchar(max), whereas SQL Server reports each
                // column's declared type, such as varchar or decimal.
                kinds[i] = t.Contains("bigint") ? 'L' : t.Contains("int") ? 'I' : t.Contains("bit") ? 'B' : t.Contains("date") ? 'D' : 'S';
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[count];
                reader.GetValues(row);
                rows.Add(row);
                for (int i = 0; i < count; i++)
                    if (kinds[i] == 'I' && row[i] is long v && v != (int)v) kinds[i] = 'L';
            }
            w.Write((byte)0x81); // COLMETADATA
            w.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                w.Write(0u);
                w.Write((ushort)0x0001);
                switch (kinds[i])
                {
                    case 'I': w.Write(new byte[] { 0x26, 4 }); break;
                    case 'L': w.Write(new byte[] { 0x26, 8 }); break;
                    case 'B': w.Write(new byte[] { 0x68, 1 }); break;
                    case 'D': w.Write(new byte[] { 0x6F, 8 }); break;
                    default: w.Write(new byte[] { 0xE7, 0xFF, 0xFF }); w.Write(Collation); break;
                }
                string name = reader.GetName(i);
                w.Write((byte)name.Length);
                w.Write(Encoding.Unicode.GetBytes(name));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1); // ROW
                for (int i = 0; i < count; i++)
                    WriteValue(w, kinds[i], row[i]);
            }
            Done(w, DoneMore | DoneCount, 0xC1, rows.Count);
        }

        static void WriteValue(BinaryWriter w, char kind, object value)
        {
            if (value == DBNull.Value)
            {
                if (kind == 'S') w.Write(-1L); else w.Write((byte)0);
                return;
            }
            switch (kind)
            {
                case 'I': w.Write((byte)4); w.Write(Convert.ToInt32(value)); break;
                case 'L': w.Write((byte)8); w.Write(Convert.ToInt64(value)); break;
                case 'B': w.Write((byte)1); w.Write((byte)(Convert.ToInt64(value) != 0 ? 1 : 0)); break;
                case 'D':
                    DateTime d = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                    w.Write((byte)8);
                    w.Write((d.Date - BaseDate).Days);
                    w.Write((uint)Math.Round((d - d.Date).Ticks * 3 / 100000.0));
                    break;
                default: // PLP: 总长、一块、结束块
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    w.Write((long)text.Length);
                    if (text.Length > 0)
                    {
                        w.Write(text.Length);
                        w.Write(text);
                    }
                    w.Write(0);
                    break;
            }
        }

        static void Error(BinaryWriter w, int number, string message)
        {
            w.Write((byte)0xAA);
            w.Write((ushort)(14 + message.Length * 2));
            w.Write(number);
            w.Write((byte)1); // state
            w.Write((byte)16); // class
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            w.Write((byte)0); // server
            w.Write((byte)0); // procedure
            w.Write(1); // line
        }

        static void Done(BinaryWriter w, ushort status, ushort command, long count)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }
    }
}
