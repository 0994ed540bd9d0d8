// Stand-in for the game's server (not part of the game, no game logic). It listens on 127.0.0.1,
// answers the client's key request (-27) with a key, unscrambles every client message and prints
// its id and bytes, and sends the replies that a script file lists for each client message id.
//
// Usage: dotnet run --project stubs/GameServer -- [--port N] [--script FILE]
//   port: --port, else GAME_SERVER_PORT, else 2239. The client reaches it with
//   GAME_SERVER_HOST=127.0.0.1 GAME_SERVER_PORT=N.
//
// Script file, one directive a line ('#' starts a comment):
//   on ID                      the send lines after it answer each client message with this id
//   on connect                 the send lines after it go out right after the key
//   send ID FIELD...           one message; FIELD is TYPE:VALUE with TYPE byte, short, int, long,
//                              bool or utf (utf:"text with spaces" or utf:word)
// Wire format (big-endian): a frame is [id][length][payload]; the length takes 4 bytes for ids
// -39, -101, -93 and 76 sent to the client, else 2. The key frame goes out in the clear; after it,
// every byte in each direction is XORed with the chained key, each direction with its own index.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class GameServer
{
	static readonly sbyte[] Key = { 7, 21, 42, 99, 13, 77, 5, 64 };

	static void Main(string[] args)
	{
		int port = 2239;
		string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		if (!string.IsNullOrEmpty(env)) port = int.Parse(env);
		string scriptPath = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			if (args[i] == "--script") scriptPath = args[i + 1];
		}
		var script = scriptPath != null ? Script.Load(scriptPath) : new Script();
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Log("listening on 127.0.0.1:" + port + (scriptPath != null ? " script " + scriptPath : ""));
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				Log("client connected");
				try { Serve(client.GetStream(), script); }
				catch (EndOfStreamException) { }
				catch (IOException e) { Log("io: " + e.Message); }
				Log("client disconnected");
			}
		}
	}

	static void Log(string text)
	{
		Console.WriteLine(text);
		Console.Out.Flush();
	}

	static void Serve(NetworkStream stream, Script script)
	{
		var conn = new Connection(stream);
		while (true)
		{
			sbyte id = conn.ReadByte();
			int length = (conn.ReadByte() & 255) << 8 | (conn.ReadByte() & 255);
			var body = new sbyte[length];
			for (int i = 0; i < length; i++) body[i] = conn.ReadByte();
			Log("recv id=" + id + " len=" + length + Dump(body));
			if (!conn.HasKey)
			{
				if (id == -27)
				{
					var payload = new List<sbyte> { (sbyte)Key.Length };
					payload.AddRange(Key);
					conn.Send(-27, payload.ToArray());
					Log("send id=-27 key (" + Key.Length + " bytes, in the clear)");
					conn.SetKey(Key);
					foreach (var reply in script.Replies("connect")) SendReply(conn, reply);
				}
				continue;
			}
			foreach (var reply in script.Replies(id.ToString())) SendReply(conn, reply);
		}
	}

	static void SendReply(Connection conn, Message message)
	{
		conn.Send(message.Id, message.Payload);
		Log("send id=" + message.Id + " len=" + message.Payload.Length + Dump(message.Payload));
	}

	static string Dump(sbyte[] data)
	{
		if (data.Length == 0) return "";
		var hex = new StringBuilder(" bytes:");
		var text = new StringBuilder(" text:");
		foreach (sbyte b in data)
		{
			hex.Append(' ').Append(((byte)b).ToString("x2"));
			text.Append(b >= 32 && b < 127 ? (char)b : '.');
		}
		return hex.ToString() + " |" + text.ToString();
	}

	class Connection
	{
		readonly Stream stream;
		sbyte[] key;
		int readIndex;
		int writeIndex;

		public Connection(Stream stream) { this.stream = stream; }

		public bool HasKey => key != null;

		// The client chains the key it receives: K[i+1] ^= K[i]. Both sides XOR with the chained key.
		public void SetKey(sbyte[] raw)
		{
			key = (sbyte[])raw.Clone();
			for (int i = 0; i < key.Length - 1; i++) key[i + 1] ^= key[i];
			readIndex = 0;
			writeIndex = 0;
		}

		public sbyte ReadByte()
		{
			int b = stream.ReadByte();
			if (b < 0) throw new EndOfStreamException();
			if (key == null) return (sbyte)b;
			sbyte value = (sbyte)(b ^ (key[readIndex] & 255));
			readIndex = (readIndex + 1) % key.Length;
			return value;
		}

		public void Send(sbyte id, sbyte[] payload)
		{
			var frame = new List<sbyte> { id };
			int length = payload.Length;
			if (id == -39 || id == -101 || id == -93 || id == 76)
			{
				frame.Add((sbyte)(length >> 24));
				frame.Add((sbyte)(length >> 16));
			}
			frame.Add((sbyte)(length >> 8));
			frame.Add((sbyte)length);
			frame.AddRange(payload);
			var bytes = new byte[frame.Count];
			for (int i = 0; i < bytes.Length; i++)
			{
				int b = frame[i] & 255;
				if (key != null)
				{
					b ^= key[writeIndex] & 255;
					writeIndex = (writeIndex + 1) % key.Length;
				}
				bytes[i] = (byte)b;
			}
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}
	}

	class Message
	{
		public sbyte Id;
		public sbyte[] Payload;
	}

	class Script
	{
		readonly Dictionary<string, List<Message>> replies = new Dictionary<string, List<Message>>();

		public List<Message> Replies(string trigger)
		{
			return replies.TryGetValue(trigger, out var list) ? list : new List<Message>();
		}

		public static Script Load(string path)
		{
			var script = new Script();
			string trigger = null;
			int lineNo = 0;
			foreach (string raw in File.ReadAllLines(path))
			{
				lineNo++;
				var tokens = Tokenize(raw);
				if (tokens.Count == 0) continue;
				if (tokens[0] == "on" && tokens.Count == 2)
				{
					trigger = tokens[1] == "connect" ? "connect" : sbyte.Parse(tokens[1]).ToString();
					if (!script.replies.ContainsKey(trigger)) script.replies[trigger] = new List<Message>();
				}
				else if (tokens[0] == "send" && tokens.Count >= 2 && trigger != null)
				{
					var writer = new BinaryWriterBE();
					for (int i = 2; i < tokens.Count; i++) writer.WriteField(tokens[i], path, lineNo);
					script.replies[trigger].Add(new Message { Id = sbyte.Parse(tokens[1]), Payload = writer.ToArray() });
				}
				else throw new FormatException(path + ":" + lineNo + ": expected 'on ID', 'on connect' or 'send ID FIELD...' after an 'on' line");
			}
			return script;
		}

		// Splits on spaces; a double-quoted part keeps its spaces (\" and \\ escape inside it).
		static List<string> Tokenize(string line)
		{
			var tokens = new List<string>();
			var current = new StringBuilder();
			bool quoted = false, any = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '\\' && i + 1 < line.Length) current.Append(line[++i]);
					else if (c == '"') quoted = false;
					else current.Append(c);
				}
				else if (c == '"') { quoted = true; any = true; }
				else if (c == '#') break;
				else if (char.IsWhiteSpace(c))
				{
					if (any) tokens.Add(current.ToString());
					current.Clear();
					any = false;
				}
				else { current.Append(c); any = true; }
			}
			if (any) tokens.Add(current.ToString());
			return tokens;
		}
	}

	class BinaryWriterBE
	{
		readonly List<sbyte> bytes = new List<sbyte>();

		public sbyte[] ToArray() => bytes.ToArray();

		void Put(long value, int size)
		{
			for (int i = size - 1; i >= 0; i--) bytes.Add((sbyte)(value >> (8 * i)));
		}

		public void WriteField(string field, string path, int lineNo)
		{
			int colon = field.IndexOf(':');
			if (colon < 0) throw new FormatException(path + ":" + lineNo + ": field '" + field + "' is not TYPE:VALUE");
			string type = field.Substring(0, colon), value = field.Substring(colon + 1);
			switch (type)
			{
				case "byte": Put(sbyte.Parse(value), 1); break;
				case "short": Put(short.Parse(value), 2); break;
				case "int": Put(int.Parse(value), 4); break;
				case "long": Put(long.Parse(value), 8); break;
				case "bool": Put(bool.Parse(value) ? 1 : 0, 1); break;
				case "utf":
					byte[] text = Encoding.UTF8.GetBytes(value);
					Put(text.Length, 2);
					foreach (byte b in text) bytes.Add((sbyte)b);
					break;
				default: throw new FormatException(path + ":" + lineNo + ": unknown field type '" + type + "'");
			}
		}
	}
}
