// Stand-in for Microsoft SQL Server on machines that have none. It speaks enough TDS 7.4 on
// 127.0.0.1 (no encryption, any login) for System.Data.SqlClient to call the stored procedures of
// a T-SQL script, and runs each procedure's body on an in-memory SQLite database.
// Start: dotnet run --project stubs/SqlServer -- sql/CustomFields.sql PORT (0 takes a free port).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// Splits the script at GO lines, running table statements once on an in-memory SQLite database and
// keeping each procedure body by name. It then serves each loopback connection on its own task,
// answering prelogin, login and RPC messages until the client closes.
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
var cp1252 = Encoding.GetEncoding(1252);
// SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, sort id 52 (code page 1252).
byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
var db = new SqliteConnection("Data Source=:memory:");
db.Open();

// Tables are made as the script says; a procedure is kept as the text after its AS line.
var procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
foreach (var batch in Regex.Split(File.ReadAllText(args[0]), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
{
	var header = Regex.Match(batch, @"CREATE\s+PROCEDURE\s+(\S+)[\s\S]*?^[ \t]*AS[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
	if (header.Success)
		procedures[header.Groups[1].Value] = batch.Substring(header.Index + header.Length);
	else
		new SqliteCommand(batch, db).ExecuteNonQuery();
}

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
listener.Start();
Console.WriteLine("listening on " + listener.LocalEndpoint);
while (true)
{
	var client = listener.AcceptTcpClient();
	_ = Task.Run(() => { try { Serve(client.GetStream()); } catch (Exception e) { Console.WriteLine(e); } });
}

void Serve(NetworkStream stream)
{
	using (stream)
		while (ReadMessage(stream) is (byte type, byte[] data))
		{
			var reply = new MemoryStream();
			var w = new BinaryWriter(reply);
			if (type == 0x12)
				// PRELOGIN: VERSION and ENCRYPTION (0x02, not supported), so no TLS follows.
				w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02 });
			else if (type == 0x10)
			{
				// LOGIN7: any user is let in.
				Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(collation); t.Write((byte)0); });
				Token(w, 0xAD, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(t, "stub"); t.Write(new byte[] { 16, 0, 0, 0 }); });
				Done(w, 0xFD, 0, 0);
			}
			else if (type == 0x03)
				Rpc(new BinaryReader(new MemoryStream(data)), w);
			Send(stream, reply.ToArray());
		}
}

(byte, byte[])? ReadMessage(Stream stream)
{
	var data = new MemoryStream();
	var header = new byte[8];
	do
	{
		if (stream.ReadAtLeast(header, 8, false) < 8)
			return null;
		var payload = new byte[(header[2] << 8 | header[3]) - 8];
		stream.ReadExactly(payload);
		data.Write(payload);
	} while ((header[1] & 0x01) == 0);
	return (header[0], data.ToArray());
}

// The client reads packets of at most 4096 bytes until the login says otherwise.
void Send(Stream stream, byte[] data)
{
	for (int at = 0, id = 1; ; at += 4088, id++)
	{
		int size = Math.Min(4088, data.Length - at);
		bool last = at + size == data.Length;
		stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, (byte)id, 0 });
		stream.Write(data, at, size);
		if (last)
			return;
	}
}

void Rpc(BinaryReader r, BinaryWriter w)
{
	r.ReadBytes(r.ReadInt32() - 4);
	string name = Encoding.Unicode.GetString(r.ReadBytes(2 * r.ReadUInt16()));
	r.ReadUInt16();
	var cmd = new SqliteCommand { Connection = db };
	while (r.BaseStream.Position < r.BaseStream.Length)
	{
		string parameter = Encoding.Unicode.GetString(r.ReadBytes(2 * r.ReadByte()));
		// The status flags are skipped, so output parameters are never sent back, unlike SQL
		// Server, which returns their values.
		r.ReadByte();
		byte type = r.ReadByte();
		object value;
		// The type's maximum length (then precision and scale, or the collation) and the value's length come first.
		switch (type)
		{
			case 0x26:
				r.ReadBytes(2);
				value = r.ReadInt32();
				break;
			case 0x68:
				r.ReadBytes(2);
				value = r.ReadByte() != 0;
				break;
			case 0x6F:
				r.ReadBytes(2);
				value = new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddTicks(r.ReadUInt32() * 100000L / 3);
				break;
			case 0x6A:
			case 0x6C:
				r.ReadBytes(2);
				byte scale = r.ReadByte();
				int length = r.ReadByte();
				bool negative = r.ReadByte() == 0;
				var bits = r.ReadBytes(length - 1);
				Array.Resize(ref bits, 16);
				value = new decimal(BitConverter.ToInt32(bits, 0), BitConverter.ToInt32(bits, 4), BitConverter.ToInt32(bits, 8), negative, scale);
				break;
			case 0xA7:
				r.ReadBytes(7);
				value = cp1252.GetString(r.ReadBytes(r.ReadUInt16()));
				break;
			// Only int, bit, datetime, decimal and varchar parameters are read here; any other
			// type ends the connection with an exception, where SQL Server accepts it.
			default:
				throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
		}
		cmd.Parameters.AddWithValue(parameter, value);
	}
	if (!procedures.TryGetValue(name, out var body))
	{
		Error(w, 2812, "Could not find stored procedure '" + name + "'.", name);
		return;
	}
	// The lock runs one procedure at a time across all connections, while SQL Server runs them
	// concurrently.
	lock (db)
		try
		{
			cmd.CommandText = body;
			using var reader = cmd.ExecuteReader();
			do
				if (reader.FieldCount > 0)
					Results(w, reader);
			while (reader.NextResult());
			Done(w, 0xFE, (ushort)(reader.RecordsAffected < 0 ? 0 : 0x10), Math.Max(reader.RecordsAffected, 0));
		}
		catch (SqliteException e)
		{
			// Only a primary key violation gets SQL Server's number 2627; every other SQLite
			// failure is reported as 50000, unlike SQL Server, which gives each error its own
			// number.
			Error(w, e.SqliteExtendedErrorCode == 1555 ? 2627 : 50000, e.Message, name);
		}
}

// Each column goes out as the TDS type of its declared table type, marked nullable.
void Results(BinaryWriter w, SqliteDataReader reader)
{
	var types = new string[reader.FieldCount];
	var sizes = new int[reader.FieldCount][];
	// The reader gives the type without its size, so the table's own declaration is looked up.
	var schema = reader.GetSchemaTable();
	var declared = new SqliteCommand("SELECT type FROM pragma_table_info($table) WHERE name = $column", db);
	w.Write((byte)0x81);
	w.Write((ushort)reader.FieldCount);
	for (int i = 0; i < reader.FieldCount; i++)
	{
		declared.Parameters.Clear();
		declared.Parameters.AddWithValue("$table", schema.Rows[i]["BaseTableName"]);
		declared.Parameters.AddWithValue("$column", schema.Rows[i]["BaseColumnName"]);
		var type = ((string)declared.ExecuteScalar()).ToLowerInvariant();
		types[i] = type.Split('(')[0];
		sizes[i] = Regex.Matches(type, @"\d+").Select(m => int.Parse(m.Value)).ToArray();
		w.Write(0);
		w.Write((ushort)1);
		switch (types[i])
		{
			case "int": w.Write(new byte[] { 0x26, 4 }); break;
			case "bit": w.Write(new byte[] { 0x68, 1 }); break;
			case "datetime": w.Write(new byte[] { 0x6F, 8 }); break;
			case "decimal": w.Write(new byte[] { 0x6A, 17, (byte)sizes[i][0], (byte)sizes[i][1] }); break;
			case "varchar": w.Write((byte)0xA7); w.Write((ushort)sizes[i][0]); w.Write(collation); break;
			default: throw new NotSupportedException("column type " + types[i]);
		}
		BVarChar(w, reader.GetName(i));
	}
	while (reader.Read())
	{
		w.Write((byte)0xD1);
		for (int i = 0; i < reader.FieldCount; i++)
			switch (types[i])
			{
				case "int":
					w.Write((byte)4);
					w.Write(reader.GetInt32(i));
					break;
				case "bit":
					w.Write((byte)1);
					w.Write(reader.GetBoolean(i));
					break;
				case "datetime":
					var time = reader.GetDateTime(i);
					w.Write((byte)8);
					w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
					w.Write((uint)Math.Round(time.TimeOfDay.Ticks * 3 / 100000.0));
					break;
				case "decimal":
					var bits = decimal.GetBits(decimal.Truncate(Math.Round(reader.GetDecimal(i), sizes[i][1]) * (decimal)Math.Pow(10, sizes[i][1])));
					w.Write((byte)17);
					w.Write((byte)(bits[3] < 0 ? 0 : 1));
					w.Write(bits[0]);
					w.Write(bits[1]);
					w.Write(bits[2]);
					w.Write(0);
					break;
				case "varchar":
					var text = cp1252.GetBytes(reader.GetString(i));
					w.Write((ushort)text.Length);
					w.Write(text);
					break;
			}
	}
}

void Error(BinaryWriter w, int number, string message, string procedure)
{
	Token(w, 0xAA, t =>
	{
		t.Write(number);
		t.Write((byte)1);
		t.Write((byte)16);
		t.Write((ushort)message.Length);
		t.Write(Encoding.Unicode.GetBytes(message));
		BVarChar(t, "stub");
		BVarChar(t, procedure);
		t.Write(1);
	});
	Done(w, 0xFE, 0x02, 0);
}

void Token(BinaryWriter w, byte token, Action<BinaryWriter> write)
{
	var body = new MemoryStream();
	write(new BinaryWriter(body));
	w.Write(token);
	w.Write((ushort)body.Length);
	w.Write(body.ToArray());
}

void BVarChar(BinaryWriter w, string text)
{
	w.Write((byte)text.Length);
	w.Write(Encoding.Unicode.GetBytes(text));
}

void Done(BinaryWriter w, byte token, ushort status, long count)
{
	w.Write(token);
	w.Write(status);
	w.Write((ushort)0);
	w.Write(count);
}
