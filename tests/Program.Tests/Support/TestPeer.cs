// A loopback stand-in for the game's server, for tests: it accepts the client's GameSession
// connection on 127.0.0.1 (a free port), answers the key request (-27) with a key in the clear,
// then unscrambles the client's messages (XOR with the chained key) and sends scrambled messages
// made of typed fields. Frames are [id][length][payload], big-endian; the client sends a 2-byte
// length, and the length the client reads takes 4 bytes for ids -39, -101, -93 and 76.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class TestPeer : IDisposable
{
	public static readonly sbyte[] Key = { 7, 21, 42, 99, 13, 77, 5, 64 };

	/// <summary>A message the client sent; read its fields in order.</summary>
	public sealed class Message
	{
		public sbyte Id;
		public byte[] Body;
		private int pos;

		private long Next(int size)
		{
			long value = 0;
			for (int i = 0; i < size; i++) value = value << 8 | Body[pos++];
			return value;
		}

		public sbyte Byte() => (sbyte)Next(1);
		public short Short() => (short)Next(2);
		public int Int() => (int)Next(4);
		public long Long() => Next(8);
		public bool Bool() => Next(1) != 0;
		public string Utf()
		{
			int length = (int)Next(2);
			pos += length;
			return Encoding.UTF8.GetString(Body, pos - length, length);
		}
		public bool AtEnd => pos >= Body.Length;
		/// <summary>The big-endian short at an offset of the body.</summary>
		public short ShortAt(int offset) => (short)(Body[offset] << 8 | Body[offset + 1]);
	}

	private readonly TcpListener listener;
	private readonly List<Message> received = new List<Message>();
	private readonly Dictionary<sbyte, List<Tuple<sbyte, object[]>>> replies = new Dictionary<sbyte, List<Tuple<sbyte, object[]>>>();
	private TcpClient client;
	private Stream stream;
	private sbyte[] key;
	private int readIndex, writeIndex;

	public int Port { get; }
	public int Connections { get; private set; }
	public bool KeySent { get; private set; }

	/// <summary>Listens, and points the client at this peer (GAME_SERVER_HOST/GAME_SERVER_PORT).</summary>
	public TestPeer()
	{
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", Port.ToString());
		new Thread(Serve) { IsBackground = true }.Start();
	}

	/// <summary>Each later client message with id `on` is answered with this message.</summary>
	public void Reply(sbyte on, sbyte id, params object[] fields)
	{
		lock (replies)
		{
			if (!replies.ContainsKey(on)) replies[on] = new List<Tuple<sbyte, object[]>>();
			replies[on].Add(Tuple.Create(id, fields));
		}
	}

	/// <summary>The messages received so far with this id (after the key exchange).</summary>
	public List<Message> All(sbyte id)
	{
		lock (received) return received.FindAll(m => m.Id == id);
	}

	/// <summary>The first message received with this id, or null.</summary>
	public Message First(sbyte id)
	{
		lock (received) return received.Find(m => m.Id == id);
	}

	public List<sbyte> Ids()
	{
		lock (received) return received.ConvertAll(m => m.Id);
	}

	private void Serve()
	{
		try
		{
			while (true)
			{
				TcpClient accepted = listener.AcceptTcpClient();
				lock (this)
				{
					client?.Dispose();
					client = accepted;
					stream = accepted.GetStream();
					key = null;
					Connections++;
				}
				Stream from = accepted.GetStream();
				new Thread(() => ReadLoop(from)) { IsBackground = true }.Start();
			}
		}
		catch (Exception)
		{
			// the listener was stopped
		}
	}

	private void ReadLoop(Stream from)
	{
		try
		{
			while (true)
			{
				sbyte id = ReadByte(from);
				int length = (ReadByte(from) & 255) << 8 | (ReadByte(from) & 255);
				var body = new byte[length];
				for (int i = 0; i < length; i++) body[i] = (byte)ReadByte(from);
				if (key == null)
				{
					if (id == -27)
					{
						var payload = new byte[Key.Length + 1];
						payload[0] = (byte)Key.Length;
						Buffer.BlockCopy(Key, 0, payload, 1, Key.Length);
						lock (this)
						{
							SendFrame(-27, payload);
							SetKey();
						}
						KeySent = true;
					}
					continue;
				}
				lock (received) received.Add(new Message { Id = id, Body = body });
				List<Tuple<sbyte, object[]>> list;
				lock (replies) list = replies.TryGetValue(id, out var l) ? new List<Tuple<sbyte, object[]>>(l) : null;
				if (list != null) foreach (var reply in list) Send(reply.Item1, reply.Item2);
			}
		}
		catch (Exception)
		{
			// the client closed the connection
		}
	}

	/// <summary>The client chains the key it receives (K[i+1] ^= K[i]); both sides XOR with the chain.</summary>
	private void SetKey()
	{
		var chained = (sbyte[])Key.Clone();
		for (int i = 0; i < chained.Length - 1; i++) chained[i + 1] ^= chained[i];
		readIndex = 0;
		writeIndex = 0;
		key = chained;
	}

	private sbyte ReadByte(Stream from)
	{
		int b = from.ReadByte();
		if (b < 0) throw new EndOfStreamException();
		if (key == null) return (sbyte)b;
		b ^= key[readIndex] & 255;
		readIndex = (readIndex + 1) % key.Length;
		return (sbyte)b;
	}

	/// <summary>A server message handed to the client's own dispatch, as its session does on arrival.</summary>
	public static void Receive(sbyte id, params object[] fields)
	{
		ClientCommandHandler.GetInstance().DispatchPacket(new CipherContext(id, (sbyte[])(Array)Encode(fields)));
	}

	/// <summary>Fields: sbyte or byte (1 byte), short, int, long, bool (1 byte), string (UTF: 2-byte length, UTF-8), byte[] (as is).</summary>
	public static byte[] Encode(params object[] fields)
	{
		var bytes = new List<byte>();
		void Put(long value, int size)
		{
			for (int i = size - 1; i >= 0; i--) bytes.Add((byte)(value >> (8 * i)));
		}
		foreach (object field in fields)
		{
			switch (field)
			{
			case sbyte b: Put(b, 1); break;
			case byte b: Put(b, 1); break;
			case short s: Put(s, 2); break;
			case int i: Put(i, 4); break;
			case long l: Put(l, 8); break;
			case bool b: Put(b ? 1 : 0, 1); break;
			case string s:
				byte[] text = Encoding.UTF8.GetBytes(s);
				Put(text.Length, 2);
				bytes.AddRange(text);
				break;
			case byte[] raw: bytes.AddRange(raw); break;
			default: throw new ArgumentException("field type " + field?.GetType());
			}
		}
		return bytes.ToArray();
	}

	/// <summary>Sends one message, scrambled with the key once it has gone out.</summary>
	public void Send(sbyte id, params object[] fields)
	{
		SendFrame(id, Encode(fields));
	}

	private void SendFrame(sbyte id, byte[] payload)
	{
		lock (this)
		{
			var frame = new List<byte> { (byte)id };
			int length = payload.Length;
			if (id == -39 || id == -101 || id == -93 || id == 76)
			{
				frame.Add((byte)(length >> 24));
				frame.Add((byte)(length >> 16));
			}
			frame.Add((byte)(length >> 8));
			frame.Add((byte)length);
			frame.AddRange(payload);
			byte[] bytes = frame.ToArray();
			if (key != null)
			{
				for (int i = 0; i < bytes.Length; i++)
				{
					bytes[i] ^= (byte)key[writeIndex];
					writeIndex = (writeIndex + 1) % key.Length;
				}
			}
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}
	}

	/// <summary>Closes the client's connection, as a server that goes away.</summary>
	public void Drop()
	{
		lock (this) client?.Dispose();
	}

	public void Dispose()
	{
		listener.Stop();
		Drop();
	}
}
