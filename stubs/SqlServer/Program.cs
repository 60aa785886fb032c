// Stand-in for SQL Server (stubs/, not part of the library): TorsaVel.Lib's CStorage needs SQL Server, which
// can't be had here. It speaks enough TDS 7.4 (the public MS-TDS specification) for the managed SqlClient to
// log in with SQL authentication and no encryption, and hands each statement to SQLite on one database file,
// built afresh from the schema scripts it is given. Own code, written from what CStorage and SqlCommandBuilder send.
// Usage: dotnet SqlServer.dll <port> <database file> <schema.sql>...
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	/// <summary>
	/// Unlike SQL Server, which keeps its databases, this deletes the database file and rebuilds it
	/// from the given scripts at each start. It then accepts loopback connections forever, giving
	/// each one a background thread and a Session with its own SQLite connection to that file. A
	/// Session answers PRELOGIN and LOGIN7 and runs batch and sp_executesql text on SQLite, and
	/// Reply encodes the results, counts and errors sent back in 4096-byte packets.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			string connectionString = new SqliteConnectionStringBuilder { DataSource = args[1], Pooling = false }.ToString();
			File.Delete(args[1]);
			using (var database = new SqliteConnection(connectionString))
			{
				database.Open();
				foreach (string schema in args.Skip(2))
					new SqliteCommand(File.ReadAllText(schema), database).ExecuteNonQuery();
			}

			var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0] + ", database " + args[1]);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => new Session(client, connectionString).Run()) { IsBackground = true }.Start();
			}
		}
	}

	/// <summary> One client connection: TDS messages in, SQLite statements, TDS token streams out. </summary>
	class Session
	{
		const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
		const int PacketSize = 4096;
		/// <summary>
		/// Only these two SET options are handled here; any other SET statement goes to SQLite with
		/// the rest of the text, where SQL Server would apply it.
		/// </summary>
		static readonly Regex SetOption = new Regex(@"\bSET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\b\s*;?", RegexOptions.IgnoreCase);

		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly SqliteConnection database;
		bool formatOnly, browse;

		public Session(TcpClient client, string connectionString)
		{
			this.client = client;
			stream = client.GetStream();
			database = new SqliteConnection(connectionString);
			database.Open();
			new SqliteCommand("PRAGMA busy_timeout = 10000", database).ExecuteNonQuery();
		}

		public void Run()
		{
			try
			{
				byte type;
				byte[] message;
				while ((message = Receive(out type)) != null)
				{
					var reply = new Reply();
					switch (type)
					{
						case PreLogin: reply.PreLoginResponse(); break;
						case Login7: reply.LoginAcknowledgement(); break;
						case SqlBatch: Batch(reply, message); break;
						case Rpc: RemoteProcedureCall(reply, message); break;
						case Attention: reply.Done(Reply.DONE, Reply.DONE_ATTN, 0, 0); break;
						default:
							reply.Error("TDS message type " + type + " is not supported");
							reply.Done(Reply.DONE, Reply.DONE_ERROR, 0, 0);
							break;
					}
					Send(reply.ToArray());
				}
			}
			catch (IOException) { }
			finally
			{
				database.Dispose();
				client.Close();
			}
		}

		// a message may come in several packets; the last one has the EOM status bit
		byte[] Receive(out byte type)
		{
			var message = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			while (true)
			{
				if (!ReadFully(header))
					return null;
				type = header[0];
				byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
				if (!ReadFully(data))
					return null;
				message.Write(data, 0, data.Length);
				if ((header[1] & 0x01) != 0)
					return message.ToArray();
			}
		}

		bool ReadFully(byte[] buffer)
		{
			for (int read = 0, n; read < buffer.Length; read += n)
				if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
					return false;
			return true;
		}

		void Send(byte[] data)
		{
			byte packetId = 1;
			for (int offset = 0; offset < data.Length || offset == 0; offset += PacketSize - 8)
			{
				int length = Math.Min(PacketSize - 8, data.Length - offset);
				bool last = offset + length >= data.Length;
				stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 }, 0, 8);
				stream.Write(data, offset, length);
				if (last) break;
			}
		}

		void Batch(Reply reply, byte[] message)
		{
			int headers = BitConverter.ToInt32(message, 0);	// ALL_HEADERS
			Execute(reply, Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<SqliteParameter>(), false);
			reply.Done(Reply.DONE, 0, 0, 0);
		}

		// sp_executesql only: @stmt, @params, then the statement's parameters
		void RemoteProcedureCall(Reply reply, byte[] message)
		{
			int pos = BitConverter.ToInt32(message, 0);
			int nameLength = BitConverter.ToUInt16(message, pos);
			pos += 2;
			string procedure = nameLength == 0xFFFF ? BitConverter.ToUInt16(message, pos).ToString() : Encoding.Unicode.GetString(message, pos, nameLength * 2);
			pos += (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2;	// option flags

			try
			{
				var values = new List<SqliteParameter>();
				while (pos < message.Length)
				{
					string name = Encoding.Unicode.GetString(message, pos + 1, message[pos] * 2);
					pos += 1 + message[pos] * 2 + 1;	// status flags
					values.Add(new SqliteParameter(name, ReadValue(message, ref pos)));
				}
				if (procedure != "10" && procedure.ToLowerInvariant() != "sp_executesql")
					throw new NotSupportedException("procedure " + procedure + " is not supported");
				// as in SQL Server, SET options within sp_executesql end with it
				bool sessionFormatOnly = formatOnly, sessionBrowse = browse;
				Execute(reply, (string)values[0].Value, values.Skip(2).ToList(), true);
				formatOnly = sessionFormatOnly;
				browse = sessionBrowse;
			}
			catch (NotSupportedException e)
			{
				reply.Error(e.Message);
				reply.Done(Reply.DONEINPROC, Reply.DONE_ERROR | Reply.DONE_MORE, 0, 0);
			}
			reply.ReturnStatus(0);
			reply.Done(Reply.DONEPROC, 0, 0, 0);
		}

		static object ReadValue(byte[] message, ref int pos)
		{
			byte type = message[pos++];
			switch (type)
			{
				case 0x26:	// INTN
				case 0x68:	// BITN
				case 0x6D:	// FLTN
				{
					int length = message[pos + 1];
					pos += 2 + length;
					int at = pos - length;
					if (length == 0) return DBNull.Value;
					if (type == 0x68) return message[at] != 0;
					if (type == 0x6D) return length == 8 ? BitConverter.ToDouble(message, at) : BitConverter.ToSingle(message, at);
					return length == 1 ? message[at] : length == 2 ? BitConverter.ToInt16(message, at) : length == 4 ? BitConverter.ToInt32(message, at) : (object)BitConverter.ToInt64(message, at);
				}
				case 0xE7:	// NVARCHAR
				case 0xA7:	// BIGVARCHAR
				{
					Encoding encoding = type == 0xE7 ? Encoding.Unicode : Encoding.Latin1;
					int maxLength = BitConverter.ToUInt16(message, pos);
					pos += 2 + 5;	// collation
					if (maxLength == 0xFFFF)	// (max): partially length-prefixed chunks
					{
						ulong total = BitConverter.ToUInt64(message, pos);
						pos += 8;
						if (total == ulong.MaxValue) return DBNull.Value;
						var bytes = new MemoryStream();
						for (int chunk; (chunk = BitConverter.ToInt32(message, pos)) != 0; pos += chunk)
						{
							pos += 4;
							bytes.Write(message, pos, chunk);
						}
						pos += 4;
						return encoding.GetString(bytes.ToArray());
					}
					int size = BitConverter.ToUInt16(message, pos);
					pos += 2;
					if (size == 0xFFFF) return DBNull.Value;
					pos += size;
					return encoding.GetString(message, pos - size, size);
				}
				default:
					// Only INTN, BITN, FLTN, NVARCHAR and VARCHAR parameters are read; SQL Server
					// accepts every TDS parameter type, but here any other type ends the call with
					// an error.
					throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not supported");
			}
		}

		// SET FMTONLY and SET NO_BROWSETABLE switch this session's modes; what stands between them goes to SQLite
		void Execute(Reply reply, string text, List<SqliteParameter> parameters, bool inProcedure)
		{
			int start = 0;
			foreach (Match set in SetOption.Matches(text))
			{
				if (!Run(reply, text.Substring(start, set.Index - start), parameters, inProcedure))
					return;
				bool on = set.Groups[2].Value.ToUpperInvariant() == "ON";
				if (set.Groups[1].Value.ToUpperInvariant() == "FMTONLY")
					formatOnly = on;
				else
					browse = on;
				start = set.Index + set.Length;
			}
			Run(reply, text.Substring(start), parameters, inProcedure);
		}

		bool Run(Reply reply, string sql, List<SqliteParameter> parameters, bool inProcedure)
		{
			if (sql.Trim().Trim(';').Trim().Length == 0)
				return true;
			byte done = inProcedure ? Reply.DONEINPROC : Reply.DONE;
			try
			{
				// with FMTONLY on only the metadata is asked for: nothing that runs is kept
				using (SqliteTransaction transaction = formatOnly ? database.BeginTransaction() : null)
				using (var command = new SqliteCommand(sql, database, transaction))
				{
					foreach (SqliteParameter parameter in parameters)
						command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						do
						{
							if (reader.FieldCount > 0)
								reply.Done(done, Reply.DONE_MORE | Reply.DONE_COUNT, Reply.SELECT, reply.ResultSet(reader, formatOnly, browse));
						}
						while (reader.NextResult());
						if (reader.RecordsAffected >= 0)
							reply.Done(done, Reply.DONE_MORE | Reply.DONE_COUNT, Reply.Command(sql), reader.RecordsAffected);
					}
				}
				return true;
			}
			catch (SqliteException e)
			{
				reply.Error(e.Message);
				reply.Done(done, Reply.DONE_ERROR | Reply.DONE_MORE, 0, 0);
				return false;
			}
		}
	}

	/// <summary> A TDS response: PRELOGIN answer or token stream, little-endian unless said otherwise. </summary>
	class Reply
	{
		public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
		public const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
		public const ushort SELECT = 0xC1, INSERT = 0xC3, DELETE = 0xC4, UPDATE = 0xC5;
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };	// SQL_Latin1_General_CP1_CI_AS
		enum Kind { Int, BigInt, Float, NVarChar }

		readonly MemoryStream buffer = new MemoryStream();
		readonly BinaryWriter writer;

		public Reply() { writer = new BinaryWriter(buffer, Encoding.Unicode); }

		public byte[] ToArray() { return buffer.ToArray(); }

		void Bytes(params byte[] bytes) { writer.Write(bytes); }
		void UShort(int value) { writer.Write((ushort)value); }
		void BVarChar(string text) { writer.Write((byte)text.Length); writer.Write(Encoding.Unicode.GetBytes(text)); }
		void UsVarChar(string text) { UShort(text.Length); writer.Write(Encoding.Unicode.GetBytes(text)); }

		// a token whose body follows a USHORT length
		void Token(byte type, Action<Reply> body)
		{
			var inner = new Reply();
			body(inner);
			byte[] bytes = inner.ToArray();
			Bytes(type);
			UShort(bytes.Length);
			Bytes(bytes);
		}

		// options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS; offsets and lengths big-endian
		public void PreLoginResponse()
		{
			byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
			int offset = options.Length * 5 + 1;
			for (int i = 0; i < options.Length; i++)
			{
				Bytes((byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length);
				offset += options[i].Length;
			}
			Bytes(0xFF);
			foreach (byte[] option in options)
				Bytes(option);
		}

		// any login is taken: ENVCHANGE database, collation, packet size; LOGINACK for TDS 7.4; DONE
		public void LoginAcknowledgement()
		{
			Token(0xE3, t => { t.Bytes(1); t.BVarChar("CStorage"); t.BVarChar("master"); });
			Token(0xE3, t => { t.Bytes(7, (byte)Collation.Length); t.Bytes(Collation); t.Bytes(0); });
			// The packet size is fixed at 4096 and Send always uses it, whatever the login asked
			// for, where SQL Server takes the client's requested size within its limits.
			Token(0xE3, t => { t.Bytes(4); t.BVarChar("4096"); t.BVarChar("4096"); });
			Token(0xAD, t => { t.Bytes(1, 0x74, 0x00, 0x00, 0x04); t.BVarChar("SQL Server stand-in"); t.Bytes(15, 0, 0x07, 0xD0); });
			Done(DONE, 0, 0, 0);
		}

		public void Done(byte token, ushort status, ushort command, long rows)
		{
			Bytes(token);
			UShort(status);
			UShort(command);
			writer.Write(rows);
		}

		public void ReturnStatus(int value)
		{
			Bytes(0x79);
			writer.Write(value);
		}

		public void Error(string message)
		{
			// Every error goes out as number 50000, severity 16, state 1, not the specific number
			// SQL Server gives for a given failure such as a key violation.
			Token(0xAA, t => { t.writer.Write(50000); t.Bytes(1, 16); t.UsVarChar(message); t.BVarChar("stand-in"); t.BVarChar(""); t.writer.Write(1); });
		}

		public static ushort Command(string sql)
		{
			switch (sql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToLowerInvariant())
			{
				case "insert": return INSERT;
				case "update": return UPDATE;
				case "delete": return DELETE;
				default: return 0;
			}
		}

		// COLMETADATA (with TABNAME and COLINFO in browse mode) and the rows, unless only the format is asked for;
		// integers are bigint unless the column is declared int
		public int ResultSet(SqliteDataReader reader, bool formatOnly, bool browse)
		{
			DataTable schema = reader.GetSchemaTable();
			var rows = new List<object[]>();
			while (!formatOnly && reader.Read())
			{
				var values = new object[reader.FieldCount];
				reader.GetValues(values);
				rows.Add(values);
			}

			int count = reader.FieldCount;
			var kinds = new Kind[count];
			var tables = new List<string>();
			for (int i = 0; i < count; i++)
			{
				string declared = (schema.Rows[i]["DataTypeName"] as string ?? "").ToLowerInvariant();
				object sample = rows.Select(row => row[i]).FirstOrDefault(value => !(value is DBNull));
				// Columns go out only as int, bigint, float or nvarchar: a decimal, date or bit
				// column arrives as text, and one with no declared type is typed from its first
				// non-null value, where SQL Server reports each declared type.
				kinds[i] = declared == "int" ? Kind.Int
					: declared.Contains("int") || (declared == "" && sample is long) ? Kind.BigInt
					: declared.Contains("real") || declared.Contains("floa") || declared.Contains("doub") || (declared == "" && sample is double) ? Kind.Float
					: Kind.NVarChar;
				string table = schema.Rows[i]["BaseTableName"] as string;
				if (!string.IsNullOrEmpty(table) && !tables.Contains(table))
					tables.Add(table);
			}

			Bytes(0x81);
			UShort(count);
			for (int i = 0; i < count; i++)
			{
				bool key = schema.Rows[i]["IsKey"] as bool? == true;
				bool based = !string.IsNullOrEmpty(schema.Rows[i]["BaseTableName"] as string);
				writer.Write(0);	// user type
				UShort(0x0001 | (based ? 0x0008 : 0) | (key && browse ? 0x4000 : 0));
				switch (kinds[i])
				{
					case Kind.Int: Bytes(0x26, 4); break;
					case Kind.BigInt: Bytes(0x26, 8); break;
					case Kind.Float: Bytes(0x6D, 8); break;
					default: Bytes(0xE7); UShort(8000); Bytes(Collation); break;
				}
				BVarChar(reader.GetName(i));
			}

			if (browse)
			{
				Token(0xA4, t => { foreach (string table in tables) { t.Bytes(1); t.UsVarChar(table); } });
				Token(0xA5, t =>
				{
					for (int i = 0; i < count; i++)
					{
						int table = tables.IndexOf(schema.Rows[i]["BaseTableName"] as string) + 1;
						string baseName = schema.Rows[i]["BaseColumnName"] as string ?? "";
						bool different = table > 0 && baseName != reader.GetName(i);
						t.Bytes((byte)(i + 1), (byte)table, (byte)((schema.Rows[i]["IsKey"] as bool? == true ? 0x08 : 0) | (table == 0 ? 0x04 : 0) | (different ? 0x20 : 0)));
						if (different)
							t.BVarChar(baseName);
					}
				});
			}

			foreach (object[] row in rows)
			{
				Bytes(0xD1);
				for (int i = 0; i < count; i++)
				{
					object value = row[i];
					if (kinds[i] == Kind.NVarChar)
					{
						if (value is DBNull) { UShort(0xFFFF); continue; }
						byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
						UShort(text.Length);
						Bytes(text);
					}
					else if (value is DBNull)
						Bytes(0);
					else if (kinds[i] == Kind.Int)
					{
						Bytes(4);
						writer.Write(Convert.ToInt32(value));
					}
					else if (kinds[i] == Kind.BigInt)
					{
						Bytes(8);
						writer.Write(Convert.ToInt64(value));
					}
					else
					{
						Bytes(8);
						writer.Write(Convert.ToDouble(value));
					}
				}
			}
			return rows.Count;
		}
	}
}
