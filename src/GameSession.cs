/*
 * Keeps one static connection to the game server, either over a raw TCP socket with separate
 * connect, send and read threads, or over a WebSocket whose async receive loop hands data and
 * events to ProcessWebSocketQueue through concurrent queues. Both paths frame every message as a
 * command byte, a big-endian length and a payload. When the server answers the client's command
 * -27 message, a key table is installed, and from then on every byte is XORed with it, using
 * separate read and write positions. Incoming messages reach the listener directly on the main
 * thread; from other threads they wait in MainQueue until DispatchMainQueue runs. A socket
 * generation counter makes anything left over from a replaced WebSocket be ignored.
 */
using UnityEngine;
using System.IO;
using System.Net.Sockets;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;

/// <summary>
/// All connection state is static, so every instance shares one socket, key and listener; instance
/// fields only carry the host and port from ConnectInBackground to the connect thread.
/// </summary>
public class GameSession : ConnectionHandler {
	private const string WebSocketUrl = "wss://game.example/game";
	/// <summary>
	/// WebSocket bytes in arrival order; complete messages are parsed and removed from the front,
	/// and a partial trailing message stays until the rest of its bytes arrive.
	/// </summary>
	private static readonly List<byte> receiveBuffer = new List<byte>(32 * 1024);
	/// <summary>
	/// Outgoing WebSocket messages held back until a key exists; ProcessWebSocketQueue sends and
	/// clears them once IsConnected and hasKey are both true.
	/// </summary>
	private static readonly List<CipherContext> pendingMessages = new List<CipherContext>();
	/// <summary>
	/// Filled by the receive loop on a pool thread and drained by ProcessWebSocketQueue, so these
	/// two queues are the only hand-off between threads; each entry carries the generation of the
	/// socket that produced it.
	/// </summary>
	private static readonly ConcurrentQueue<ReceivedChunk> receivedChunks = new ConcurrentQueue<ReceivedChunk>();
	private static readonly ConcurrentQueue<SessionEvent> sessionEvents = new ConcurrentQueue<SessionEvent>();
	/// <summary>
	/// Lets one WebSocket send run at a time; the TCP outbox code also locks on this same object.
	/// </summary>
	private static readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
	/// <summary>
	/// Makes sure the listener gets at most one of OnConnectFailed or OnDisconnected per WebSocket
	/// attempt; StartWebSocket resets it.
	/// </summary>
	private static bool closeNotified = false;
	private const int EventOpened = 1;
	private const int EventError = 2;
	private const int EventClosed = 3;
	private static ClientWebSocket webSocket;
	private static CancellationTokenSource socketCancellation;
	/// <summary>
	/// Raised for each new WebSocket and again on close; chunks, events and sends tagged with an
	/// older value are dropped, so a receive loop still running for a replaced socket cannot touch
	/// the current one.
	/// </summary>
	private static int socketGeneration = 0;
	private static NetworkStream dataStream;
	private static BinaryReader dataReader;
	private static BinaryWriter dataWriter;
	public static IClientLink Listener;
	private static TcpClient tcpClient;
	public static bool IsConnected;
	/// <summary>
	/// Set to true while an attempt is running and cleared once connected or closed; the check
	/// IsClosing &amp;&amp; !IsConnected is read as "attempt not yet open".
	/// </summary>
	public static bool IsClosing = false;
	public static bool IsConnecting = false;
	public static Thread ConnectThread;
	public static Thread ReadThread;
	public static Thread SendThread;
	protected static GameSession Instance = new GameSession();
	private static PacketSender packetSender = new PacketSender();
	public static ObjectList MainQueue = new ObjectList();
	public static int SentBytes = 0;
	public static int ReceivedBytes = 0;
	/// <summary>
	/// XOR key from the server; readKeyIndex and writeKeyIndex each advance one step per byte
	/// decoded or encoded and wrap at the table length, and hasKey switches both encoding and the
	/// 4-byte length form on.
	/// </summary>
	public static sbyte[] KeyTable = null;
	private static bool hasKey = false;
	private static sbyte readKeyIndex = 0;
	private static sbyte writeKeyIndex = 0;
	public static string TrafficStatus = "";
	private static int connectStartTime = 0;
	public static long SessionId = 0;
	/// <summary>
	/// Records the last step WriteMessage reached plus the command, so a failure can be placed;
	/// nothing else reads it here.
	/// </summary>
	private static string sendStage = "";
	public static bool IsRetrying = false;
	private string host;
	private int port;

	public GameSession () {
		RuntimeUtils.LogEntry ("init Session_ME");
	}

	/// <summary>
	/// The four getters behave the same: each creates Instance if it is null and returns the shared
	/// object.
	/// </summary>
	public static GameSession GetSessionInstance () {
		if (Instance == null) {
			Instance = new GameSession ();
		}
		return Instance;
	}

	public static GameSession GetSession () {
		if (Instance == null) {
			Instance = new GameSession ();
		}
		return Instance;
	}

	public static GameSession GetSessionB () {
		if (Instance == null) {
			Instance = new GameSession ();
		}
		return Instance;
	}

	public static GameSession GetSessionC () {
		if (Instance == null) {
			Instance = new GameSession ();
		}
		return Instance;
	}

	/// <summary>
	/// Both setters replace the single static Listener that every connection path reports to;
	/// Disconnect, ResetAfterConnectFailure and CloseWebSocket set it back to null.
	/// </summary>
	public void SetListener (IClientLink listener) {
		Listener = listener;
	}

	public void AttachListener (IClientLink listener) {
		Listener = listener;
	}

	public bool IsConnectedNow () {
		return IsConnected;
	}

	/// <summary>
	/// Environment.TickCount counts milliseconds as an int and wraps, but subtracting two readings
	/// still gives the elapsed time across one wrap, which is how PacketReader uses it.
	/// </summary>
	public static int TickNow () {
		return Environment.TickCount;
	}

	public static int TickNowB () {
		return Environment.TickCount;
	}

	public static int TickNowC () {
		return Environment.TickCount;
	}

	/// <summary>
	/// All enqueue variants add to the same outbox under the lock; the send thread writes nothing
	/// until the key has arrived.
	/// </summary>
	public void SendPacket (CipherContext message) {
		packetSender.Enqueue (message);
	}

	public void SendMessage (CipherContext message) {
		SendPacket (message);
	}

	public void QueueOutboxA (CipherContext message) {
		packetSender.EnqueueRaw (message);
	}

	public void QueueOutboxB (CipherContext message) {
		packetSender.EnqueueDirect (message);
	}

	public void ClearPacketOutbox () {
		lock (sendLock) packetSender.Outbox.Clear ();
	}

	public void ClearPacketOutboxC () {
		lock (sendLock) packetSender.Outbox.Clear ();
	}

	public void ClearPacketOutboxD () {
		lock (sendLock) packetSender.Outbox.Clear ();
	}

	public void ClearPacketOutboxE () {
		lock (sendLock) packetSender.Outbox.Clear ();
	}

	/// <summary>
	/// Does nothing while connected or while an attempt is running. The host and port arguments are
	/// not read; the fields are set here and can be replaced by environment variables.
	/// </summary>
	public void ConnectInBackground (string host, int port) {
		if (!IsConnected && !IsClosing) {
			this.host = BitCodec.AcquireInstance ().DecodeSpaceBinary ("0000000000000000000000000000000000000000010111111001010001011001 0000000000000000000000000000000000000000000011010101101110011011 0000000000000000000000000000000000000000010111111011011110111111 0000000000000000000000000000000000000000001111101100111001110001 0000000000000000000000000000000000000000001111101100111001110001 0000000000000000000000000000000000000000010010100111100001001101 0000000000000000000000000000000000000000010111111011011110111111 0000000000000000000000000000000000000000010111111001010001011001 0000000000000000000000000000000000000000011001101001100101101001 0000000000000000000000000000000000000000001111101100111001110001 0000000000000000000000000000000000000000010111111011011110111111 0000000000000000000000000000000000000000010111111001010001011001 0000000000000000000000000000000000000000001111101100111001110001 0000000000000000000000000000000000000000010010100111100001001101");
			this.port = 2239;
			// Replaces the value decoded on the previous line, so the environment override below
			// is the only other source.
			this.host = "203.0.113.10";
			// GAME_SERVER_HOST / GAME_SERVER_PORT point the connection elsewhere (e.g. a local stand-in).
			string envHost = Environment.GetEnvironmentVariable ("GAME_SERVER_HOST");
			if (!string.IsNullOrEmpty (envHost)) this.host = envHost;
			string envPort = Environment.GetEnvironmentVariable ("GAME_SERVER_PORT");
			// int.Parse throws on a non-numeric value here on the calling thread, before any
			// connect thread starts.
			if (!string.IsNullOrEmpty (envPort)) this.port = int.Parse (envPort);
			// Cleared so the first frames of the new connection go out unkeyed.
			hasKey = false;
			tcpClient = null;
			RuntimeUtils.LogEntry ("connecting...!  host: " + host + " port: " + port.ToString ());
			ConnectThread = new Thread (RunConnect);
			ConnectThread.Start ();
		}
	}

	/// <summary>
	/// IsConnected must already be true when ConnectSessionB starts the send and read threads,
	/// because both loops exit as soon as it is false. IsClosing true marks the attempt as running
	/// for ConnectInBackground.
	/// </summary>
	private void RunConnect () {
		IsRetrying = false;
		IsClosing = true;
		Thread.CurrentThread.Priority = ThreadPriority.Highest;
		IsConnected = true;
		try {
			ConnectSessionB (host, port);
			Listener.OnConnected ();
		} catch (Exception) {
			if (Listener != null) {
				ResetAfterConnectFailure ();
				Listener.OnConnectFailed ();
			}
		}
	}

	/// <summary>
	/// The stream must exist before the send and read threads start, since both use the shared
	/// reader and writer at once. connectStartTime is taken after they start; PacketReader uses it
	/// to tell an early drop from a later one.
	/// </summary>
	public void ConnectSessionB (string host, int port) {
		//ket noi
		try {
			IsConnecting = true;
			SessionId = GameClient.GetLastServerTime ();
			tcpClient = new TcpClient ();
			tcpClient.Connect (host, port);
			dataStream = tcpClient.GetStream ();
			IsConnecting = false;
			dataReader = new BinaryReader (dataStream, new UTF8Encoding ());
			dataWriter = new BinaryWriter (dataStream, new UTF8Encoding ());
			SendThread = new Thread (packetSender.Run);
			SendThread.Start ();
			ReadThread = new Thread (new PacketReader ().Run);
			ReadThread.Start ();
			connectStartTime = TickNow ();
			IsClosing = false;
			// Written directly, not through the outbox, because the send thread drains the outbox
			// only after hasKey is set, and the key only comes in reply to this unkeyed command
			// -27.
			WriteMessage (new CipherContext ((sbyte)-27)); //key
		} catch (Exception) {
			// The listener is notified and then cleared by ResetAfterConnectFailure before
			// rethrowing, so the catch in RunConnect finds Listener null and does not notify a
			// second time.
			if (Listener != null) {
				Listener.OnConnectFailed ();
			}
			ResetAfterConnectFailure ();
			throw;
		}
	}

	/// <summary>
	/// Both teardown methods close the TCP streams, empty MainQueue and drop the listener, so no
	/// callback follows.
	/// </summary>
	public void Disconnect () {
		MainQueue.ClearNodes ();
		CloseStreams ();
		IsConnecting = false;
		Listener = null;
	}

	public void ResetAfterConnectFailure () {
		MainQueue.DropAll ();
		CloseStreams ();
		IsConnecting = false;
		Listener = null;
	}

	/// <summary>
	/// Dropping the key and both indexes makes the next connection start unkeyed. Setting
	/// IsConnected false ends the send and read loops, and nulling the thread fields also fails
	/// their identity checks. Any exception while closing is swallowed.
	/// </summary>
	private static void CloseStreams () {
		KeyTable = null;
		readKeyIndex = 0;
		writeKeyIndex = 0;
		try {
			IsConnected = false;
			IsClosing = false;
			if (tcpClient != null) {
				tcpClient.Close ();
				tcpClient = null;
			}
			if (dataStream != null) {
				dataStream.Close ();
				dataStream = null;
			}
			if (dataWriter != null) {
				dataWriter.Close ();
				dataWriter = null;
			}
			if (dataReader != null) {
				dataReader.Close ();
				dataReader = null;
			}
			SendThread = null;
			ReadThread = null;
		} catch (Exception) {
		}
	}

	/// <summary>
	/// With a key, the command, length high byte, length low byte and each payload byte all pass
	/// through EncodeSendByteStep in that order, so the write index moves by 3 plus the payload
	/// length. Example: index 0, command 10 with a 2-byte payload uses key positions 0 to 4.
	/// </summary>
	private static void WriteMessage (CipherContext message) {
		sbyte[] data = message.ExportBuffer ();
		try {
			sendStage = 1.ToString () + " " + message.Key.ToString ();
			if (hasKey) {
				sbyte command = EncodeSendByteStep (message.Key);
				dataWriter.Write (command);
			} else {
				dataWriter.Write (message.Key);
			}
			if (data != null) {
				sendStage = 2.ToString () + " " + message.Key.ToString ();
				int length = data.Length;
				if (hasKey) {
					sbyte high = EncodeSendByteStep ((sbyte)(length >> 8));
					dataWriter.Write (high);
					sbyte low = EncodeSendByteStep ((sbyte)(length & 255));
					dataWriter.Write (low);
				} else {
					dataWriter.Write ((ushort)length);
				}
				sendStage = 3.ToString () + " " + message.Key.ToString ();
				if (hasKey) {
					for (int i = 0; i < data.Length; i++) {
						sbyte value = EncodeSendByteStep (data[i]);
						dataWriter.Write (value);
					}
				}
				sendStage = 4.ToString () + " " + message.Key.ToString ();
				SentBytes += 5 + data.Length;
			} else {
				sendStage = 5.ToString () + " " + message.Key.ToString ();
				if (hasKey) {
					sbyte high = EncodeSendByteStep (0);
					dataWriter.Write (high);
					sbyte low = EncodeSendByteStep (0);
					dataWriter.Write (low);
				} else {
					dataWriter.Write ((ushort)0);
				}
				SentBytes += 5;
				sendStage = 6.ToString () + " " + message.Key.ToString ();
			}
			dataWriter.Flush ();
			sendStage = 7.ToString () + " " + message.Key.ToString ();
		} catch (Exception e) {
			// Errors are logged and swallowed; PacketSender.Run still removes the message from the
			// outbox afterwards, so it is not retried.
			RuntimeUtils.LogEntry ("ERROR SEND MSG  e: " + e.StackTrace + "   , command : " + message.Key.ToString ());
		}
	}

	/// <summary>
	/// XORs value with the key byte at writeKeyIndex, then advances the index, wrapping at the
	/// table length. Example: length 4, index 3 uses key[3], the index becomes 4 and 4 % 4 gives 0.
	/// KeyTable must be set. XOR undoes itself, so the same step also decodes.
	/// </summary>
	public static sbyte EncodeSendByteStep (sbyte value) {
		sbyte[] key = KeyTable;
		sbyte index = writeKeyIndex;
		writeKeyIndex += 1;
		sbyte result = (sbyte)((key[index] & 255) ^ (value & 255));
		if (writeKeyIndex >= KeyTable.Length) {
			writeKeyIndex %= (sbyte)KeyTable.Length;
		}
		return result;
	}

	/// <summary>
	/// Same step as the send side but with its own index, because the incoming and outgoing byte
	/// streams are keyed independently.
	/// </summary>
	public static sbyte DecodeRecvByteFold (sbyte value) {
		sbyte[] key = KeyTable;
		sbyte index = readKeyIndex;
		readKeyIndex += 1;
		sbyte result = (sbyte)((key[index] & 255) ^ (value & 255));
		if (readKeyIndex >= KeyTable.Length) {
			readKeyIndex %= (sbyte)KeyTable.Length;
		}
		return result;
	}

	/// <summary>
	/// Works on a caller-supplied index copy, so TryReadBufferedMessage can give up on a
	/// half-received message without moving readKeyIndex.
	/// </summary>
	private static sbyte DecodeBufferedByte (byte value, ref int index) {
		sbyte result = (sbyte)((KeyTable[index] & 255) ^ value);
		index++;
		if (index >= KeyTable.Length) {
			index %= KeyTable.Length;
		}
		return result;
	}

	/// <summary>
	/// Positive values are kept, and zero and negatives get 256 added: -1 gives 255, -128 gives
	/// 128, and 0 gives 256, which the byte cast wraps to 0.
	/// </summary>
	public static byte ToUnsignedByteF (sbyte value) {
		if (value > 0) {
			return (byte)value;
		}
		return (byte)(value + 256);
	}

	/// <summary>
	/// Same conversion applied to each element into a new array of equal length.
	/// </summary>
	public static byte[] ToUnsignedArrayC (sbyte[] values) {
		byte[] result = new byte[values.Length];
		for (int i = 0; i < values.Length; i++) {
			if (values[i] > 0) {
				result[i] = (byte)values[i];
			} else {
				result[i] = (byte)(values[i] + 256);
			}
		}
		return result;
	}

	/// <summary>
	/// Run on the main thread. Messages are delivered oldest first and each is removed after its
	/// handler returns; a null entry is removed and ends this call. A null Listener throws while
	/// messages are waiting.
	/// </summary>
	public static void DispatchMainQueue () {
		while (MainQueue.CountNullSafe () > 0) {
			CipherContext message = (CipherContext)MainQueue.LookupAt (0);
			if (message == null) {
				MainQueue.DeleteSlot (0);
				return;
			}
			Listener.OnMessage (message);
			MainQueue.DeleteSlot (0);
		}
	}

	/// <summary>
	/// On the thread named Main.mainThreadName the listener runs at once; from any other thread the
	/// message is appended to MainQueue for DispatchMainQueue. The four variants differ only in the
	/// ObjectList method used to append.
	/// </summary>
	public static void RouteToMainThread (CipherContext message) {
		if (Thread.CurrentThread.Name == Main.mainThreadName) {
			Listener.OnMessage (message);
			return;
		}
		MainQueue.EnlistItem (message);
	}

	public static void RouteToMainThreadB (CipherContext message) {
		if (Thread.CurrentThread.Name == Main.mainThreadName) {
			Listener.OnMessage (message);
			return;
		}
		MainQueue.AddTrailing (message);
	}

	public static void RouteToMainThreadC (CipherContext message) {
		if (Thread.CurrentThread.Name == Main.mainThreadName) {
			Listener.OnMessage (message);
			return;
		}
		MainQueue.AddItemTail (message);
	}

	public static void RouteToMainThreadD (CipherContext message) {
		if (Thread.CurrentThread.Name == Main.mainThreadName) {
			Listener.OnMessage (message);
			return;
		}
		MainQueue.PushBack (message);
	}

	/// <summary>
	/// Resets the receive buffer, pending sends, key and closeNotified, then sets IsClosing and
	/// IsConnecting so a second call returns early until the socket opens or closes.
	/// </summary>
	private static void StartWebSocket () {
		if (IsConnected || IsClosing) {
			return;
		}
		receiveBuffer.Clear ();
		pendingMessages.Clear ();
		MainQueue.DropAll ();
		KeyTable = null;
		readKeyIndex = 0;
		writeKeyIndex = 0;
		hasKey = false;
		closeNotified = false;
		IsClosing = true;
		IsConnecting = true;
		SessionId = GameClient.GetLastServerTime ();
		// RunWebSocket returns at its first await; its failures come back as events, not
		// exceptions.
		RunWebSocket ();
	}

	private static async void RunWebSocket () {
		// The generation is captured before clearing leftovers, so entries from an earlier socket
		// are dropped twice over: here and by the generation check in ProcessWebSocketQueue.
		int generation = ++socketGeneration;
		ReceivedChunk staleChunk;
		while (receivedChunks.TryDequeue (out staleChunk)) {
		}
		SessionEvent staleEvent;
		while (sessionEvents.TryDequeue (out staleEvent)) {
		}
		ClientWebSocket socket = new ClientWebSocket ();
		socket.Options.KeepAliveInterval = TimeSpan.FromSeconds (20);
		CancellationTokenSource cancellation = new CancellationTokenSource ();
		webSocket = socket;
		socketCancellation = cancellation;
		try {
			// With ConfigureAwait(false) the rest runs on pool threads, so this loop only enqueues
			// and never touches the listener or receiveBuffer.
			await socket.ConnectAsync (new Uri (WebSocketUrl), cancellation.Token).ConfigureAwait (false);
			sessionEvents.Enqueue (new SessionEvent {
				Generation = generation,
				Kind = EventOpened
			});
			byte[] buffer = new byte[32768];
			// A WebSocket message can span several ReceiveAsync calls, so frames are collected
			// until EndOfMessage; text frames are ignored. Game packets need not line up with
			// WebSocket messages, which is why receiveBuffer reassembles them.
			while (socket.State == WebSocketState.Open && !cancellation.IsCancellationRequested) {
				using (MemoryStream messageStream = new MemoryStream ()) {
					WebSocketReceiveResult result;
					do {
						result = await socket.ReceiveAsync (new ArraySegment<byte> (buffer), cancellation.Token).ConfigureAwait (false);
						// A close frame from the server becomes a Closed event and ends the loop.
						if (result.MessageType == WebSocketMessageType.Close) {
							sessionEvents.Enqueue (new SessionEvent {
								Generation = generation,
								Kind = EventClosed
							});
							return;
						}
						if (result.MessageType == WebSocketMessageType.Binary && result.Count > 0) {
							messageStream.Write (buffer, 0, result.Count);
						}
					} while (!result.EndOfMessage);
					if (messageStream.Length > 0) {
						receivedChunks.Enqueue (new ReceivedChunk {
							Generation = generation,
							Data = messageStream.ToArray ()
						});
					}
				}
			}
			sessionEvents.Enqueue (new SessionEvent {
				Generation = generation,
				Kind = EventClosed
			});
		} catch (OperationCanceledException) {
		} catch (Exception ex) {
			sessionEvents.Enqueue (new SessionEvent {
				Generation = generation,
				Kind = EventError,
				Text = ex.Message
			});
		}
	}

	/// <summary>
	/// Raising the generation first makes events from the cancelled loop and sends still waiting be
	/// ignored. Unlike a server close, this tells the listener nothing and then drops it.
	/// </summary>
	private static void CloseWebSocket () {
		socketGeneration++;
		try {
			if (socketCancellation != null) {
				socketCancellation.Cancel ();
			}
		} catch (Exception) {
		}
		try {
			if (webSocket != null) {
				webSocket.Dispose ();
			}
		} catch (Exception) {
		}
		socketCancellation = null;
		webSocket = null;
		receiveBuffer.Clear ();
		pendingMessages.Clear ();
		MainQueue.DropAll ();
		IsConnected = false;
		IsClosing = false;
		IsConnecting = false;
		hasKey = false;
		KeyTable = null;
		readKeyIndex = 0;
		writeKeyIndex = 0;
		Listener = null;
	}

	/// <summary>
	/// Must be called regularly on the main thread, since it invokes the listener. Chunks are
	/// appended before events are handled, and up to 128 messages are parsed per call, with the
	/// rest left for the next call. The consumed prefix is removed once at the end so the list is
	/// not shifted per message. A key message takes effect inside the loop, so later messages in
	/// the same buffer are decoded with it.
	/// </summary>
	private static void ProcessWebSocketQueue () {
		ReceivedChunk chunk;
		while (receivedChunks.TryDequeue (out chunk)) {
			if (chunk.Generation == socketGeneration && chunk.Data != null) {
				receiveBuffer.AddRange (chunk.Data);
			}
		}
		SessionEvent sessionEvent;
		while (sessionEvents.TryDequeue (out sessionEvent)) {
			if (sessionEvent.Generation == socketGeneration) {
				if (sessionEvent.Kind == EventOpened) {
					OnSocketOpened ();
				} else if (sessionEvent.Kind == EventError) {
					ReportSocketError (sessionEvent.Text);
				} else if (sessionEvent.Kind == EventClosed) {
					NotifyConnectedFlag ();
				}
			}
		}
		int offset = 0;
		CipherContext message;
		for (int count = 0; count < 128 && TryReadBufferedMessage (ref offset, out message); count++) {
			if (message.Key == -27) {
				ApplyWebSocketKey (message);
			} else {
				RouteToMainThreadD (message);
			}
		}
		if (offset > 0) {
			receiveBuffer.RemoveRange (0, offset);
		}
		if (IsConnected && hasKey && pendingMessages.Count > 0) {
			for (int i = 0; i < pendingMessages.Count; i++) {
				SendWebSocketMessage (pendingMessages[i]);
			}
			pendingMessages.Clear ();
		}
	}

	/// <summary>
	/// Returns false with offset and readKeyIndex unchanged when the message is incomplete; both
	/// move only on success. Keyed commands -39, -101, -93 and 76 carry a 4-byte length, all others
	/// 2. Example unkeyed: bytes 05 00 03 aa bb cc give command 5, length 3 and a 3-byte payload,
	/// and offset advances by 6.
	/// </summary>
	private static bool TryReadBufferedMessage (ref int offset, out CipherContext message) {
		message = null;
		int start = offset;
		int position = start;
		int keyIndex = readKeyIndex;
		if (receiveBuffer.Count - position < 3) {
			return false;
		}
		sbyte command = (sbyte)receiveBuffer[position++];
		if (hasKey) {
			command = DecodeBufferedByte (receiveBuffer[position - 1], ref keyIndex);
		}
		int length;
		if (hasKey && (command == -39 || command == -101 || command == -93 || command == 76)) {
			if (receiveBuffer.Count - position < 4) {
				return false;
			}
			length = (DecodeBufferedByte (receiveBuffer[position++], ref keyIndex) & 255) << 24;
			length |= (DecodeBufferedByte (receiveBuffer[position++], ref keyIndex) & 255) << 16;
			length |= (DecodeBufferedByte (receiveBuffer[position++], ref keyIndex) & 255) << 8;
			length |= DecodeBufferedByte (receiveBuffer[position++], ref keyIndex) & 255;
		} else {
			if (receiveBuffer.Count - position < 2) {
				return false;
			}
			if (hasKey) {
				length = (DecodeBufferedByte (receiveBuffer[position++], ref keyIndex) & 255) << 8;
				length |= DecodeBufferedByte (receiveBuffer[position++], ref keyIndex) & 255;
			} else {
				length = (receiveBuffer[position++] & 255) << 8;
				length |= receiveBuffer[position++] & 255;
			}
		}
		// A bad length reports an error, which notifies the listener once, and stops parsing
		// without consuming the bytes.
		if (length < 0 || length > 16777216) {
			ReportSocketError ("Invalid game packet");
			return false;
		}
		if (receiveBuffer.Count - position < length) {
			return false;
		}
		sbyte[] payload = new sbyte[length];
		for (int i = 0; i < length; i++) {
			byte value = receiveBuffer[position++];
			payload[i] = hasKey ? DecodeBufferedByte (value, ref keyIndex) : (sbyte)value;
		}
		// The decoded key position is committed only here, after the whole message was present.
		readKeyIndex = (sbyte)keyIndex;
		ReceivedBytes += position - start;
		int total = ReceivedBytes + SentBytes;
		// Example: a total of 3000 bytes gives 3000 / 1024 = 2 and 952 / 102 = 9, so "2.9Kb".
		TrafficStatus = (total / 1024).ToString () + "." + (total % 1024 / 102).ToString () + "Kb";
		offset = position;
		message = new CipherContext (command, payload);
		return true;
	}

	/// <summary>
	/// Reads a count with ReadInt32BigEndian, then that many key bytes, and folds each byte with
	/// the one before it: raw 1, 2, 4 becomes 1, 3, 7. Both indexes restart at 0 so both sides
	/// begin at the first key byte.
	/// </summary>
	private static void ApplyWebSocketKey (CipherContext message) {
		try {
			int keyLength = message.GetScheduleAlt ().ReadInt32BigEndian ();
			KeyTable = new sbyte[keyLength];
			for (int i = 0; i < keyLength; i++) {
				KeyTable[i] = message.GetScheduleAlt ().ReadSByte ();
			}
			for (int i = 0; i < KeyTable.Length - 1; i++) {
				KeyTable[i + 1] ^= KeyTable[i];
			}
			readKeyIndex = 0;
			writeKeyIndex = 0;
			hasKey = true;
			Debug.Log ("HaiTac WebSocket: received key (" + keyLength.ToString () + " bytes), pending messages=" + pendingMessages.Count.ToString ());
		} catch (Exception ex) {
			ReportSocketError (ex.Message);
		}
	}

	/// <summary>
	/// Null messages are ignored.
	/// </summary>
	private static void QueuePendingMessage (CipherContext message) {
		if (message != null) {
			pendingMessages.Add (message);
		}
	}

	/// <summary>
	/// Does nothing unless IsConnected. Builds the same frame layout as the keyed TCP path, and
	/// without a key writes the 2-byte length high byte first. Encoding happens here,
	/// synchronously, so the write index advances in call order before the async send.
	/// </summary>
	private static void SendWebSocketMessage (CipherContext message) {
		if (!IsConnected || message == null) {
			return;
		}
		sbyte[] data = message.ExportBuffer ();
		int length = data == null ? 0 : data.Length;
		List<byte> packet = new List<byte> (length + 5);
		packet.Add ((byte)(hasKey ? EncodeSendByteStep (message.Key) : message.Key));
		if (hasKey) {
			packet.Add ((byte)EncodeSendByteStep ((sbyte)(length >> 8)));
			packet.Add ((byte)EncodeSendByteStep ((sbyte)length));
		} else {
			packet.Add ((byte)(length >> 8));
			packet.Add ((byte)length);
		}
		if (data != null) {
			for (int i = 0; i < data.Length; i++) {
				packet.Add ((byte)(hasKey ? EncodeSendByteStep (data[i]) : data[i]));
			}
		}
		SentBytes += packet.Count;
		SendWebSocketBytes (packet.ToArray ());
	}

	/// <summary>
	/// The generation is taken before waiting for the lock; if the socket was replaced or closed
	/// meanwhile, the bytes are dropped. Failures become events handled by the next
	/// ProcessWebSocketQueue.
	/// </summary>
	private static async void SendWebSocketBytes (byte[] data) {
		int generation = socketGeneration;
		await sendLock.WaitAsync ().ConfigureAwait (false);
		try {
			ClientWebSocket socket = webSocket;
			if (generation != socketGeneration || socket == null || socket.State != WebSocketState.Open) {
				return;
			}
			await socket.SendAsync (new ArraySegment<byte> (data), WebSocketMessageType.Binary, true, socketCancellation == null ? CancellationToken.None : socketCancellation.Token).ConfigureAwait (false);
		} catch (OperationCanceledException) {
		} catch (Exception ex) {
			sessionEvents.Enqueue (new SessionEvent {
				Generation = generation,
				Kind = EventError,
				Text = ex.Message
			});
		} finally {
			sendLock.Release ();
		}
	}

	/// <summary>
	/// Decoded bytes go straight into receiveBuffer with no generation check and are parsed by the
	/// next ProcessWebSocketQueue; invalid Base64 is reported as a socket error.
	/// </summary>
	public static void AppendChunkFromBase64 (string encoded) {
		try {
			byte[] bytes = Convert.FromBase64String (encoded);
			receiveBuffer.AddRange (bytes);
		} catch (Exception ex) {
			ReportSocketError (ex.Message);
		}
	}

	/// <summary>
	/// hasKey is false after StartWebSocket, so command -27 goes out unkeyed to ask for the key.
	/// </summary>
	public static void OnSocketOpened () {
		Debug.Log ("HaiTac WebSocket: opened");
		IsConnected = true;
		IsClosing = false;
		IsConnecting = false;
		connectStartTime = TickNow ();
		SendWebSocketMessage (new CipherContext ((sbyte)-27));
		if (Listener != null) {
			Listener.OnConnected ();
		}
	}

	/// <summary>
	/// IsClosing &amp;&amp; !IsConnected means the socket never opened, so the listener hears
	/// OnConnectFailed; otherwise OnDisconnected. closeNotified keeps repeated errors from
	/// notifying again.
	/// </summary>
	public static void ReportSocketError (string text) {
		Debug.LogError ("HaiTac WebSocket: " + text);
		bool wasConnecting = IsClosing && !IsConnected;
		IsConnected = false;
		IsClosing = false;
		IsConnecting = false;
		if (!closeNotified && Listener != null) {
			closeNotified = true;
			if (wasConnecting) {
				Listener.OnConnectFailed ();
			} else {
				Listener.OnDisconnected ();
			}
		}
	}

	/// <summary>
	/// Returns early when already idle, so a Closed event that follows an error changes nothing.
	/// </summary>
	public static void NotifyConnectedFlag () {
		if (!IsConnected && !IsClosing) {
			return;
		}
		bool wasConnecting = IsClosing && !IsConnected;
		IsConnected = false;
		IsClosing = false;
		IsConnecting = false;
		if (!closeNotified && Listener != null) {
			closeNotified = true;
			if (wasConnecting) {
				Listener.OnConnectFailed ();
			} else {
				Listener.OnDisconnected ();
			}
		}
	}

	private sealed class ReceivedChunk {
		public int Generation;
		public byte[] Data;
	}

	private sealed class SessionEvent {
		public int Generation;
		public int Kind;
		public string Text;
	}

	/// <summary>
	/// Run loops while connected and while its own thread is still SendThread, so a replaced or
	/// cleared thread field ends an old loop. The outbox is drained only once hasKey is set, oldest
	/// first, with a 5 ms pause per pass.
	/// </summary>
	public class PacketSender {
		public List<CipherContext> Outbox;

		public PacketSender () {
			Outbox = new List<CipherContext> ();
		}

		public void Run () {
			while (GameSession.IsConnected && Thread.CurrentThread == GameSession.SendThread) {
				try {
					if (GameSession.hasKey) {
						lock (GameSession.sendLock)
						while (Outbox.Count > 0) {
							GameSession.WriteMessage (Outbox[0]);
							Outbox.RemoveAt (0);
						}
					}
					try {
						Thread.Sleep (5);
					} catch (Exception ex) {
						GameLogger.ReportException02 (ex);
					}
				} catch (Exception e) {
					RuntimeUtils.LogEntry ("error send message! e: " + e.ToString ());
				}
			}
		}

		public void Enqueue (CipherContext message) {
			lock (GameSession.sendLock) Outbox.Add (message);
		}

		public void EnqueueRaw (CipherContext message) {
			lock (GameSession.sendLock) Outbox.Add (message);
		}

		public void EnqueueDirect (CipherContext message) {
			lock (GameSession.sendLock) Outbox.Add (message);
		}
	}

	private class PacketReader {
		public PacketReader () {
		}

		/// <summary>
		/// Reads until ReadMessage returns null or the connection ends. If this thread is still
		/// current and connected, a drop more than 500 ms after connecting is OnDisconnected and an
		/// earlier one is OnConnectFailed; for example a drop at 300 ms counts as a failed connect.
		/// </summary>
		public void Run () {
			try {
				while (GameSession.IsConnected && Thread.CurrentThread == GameSession.ReadThread) {
					CipherContext message = ReadMessage ();
					if (message == null) {
						break;
					}
					try {
						if (message.Key == -27) {
							ApplyKey (message);
						} else {
							GameSession.RouteToMainThreadD (message);
						}
					} catch (Exception ex) {
						GameLogger.ReportException02 (ex);
					}
					try {
						Thread.Sleep (5);
					} catch (Exception ex) {
						GameLogger.ReportException02 (ex);
					}
				}
			} catch (Exception e) {
				Debug.Log ("error read message!  e: " + e.Message.ToString ());
			}
			// When CloseStreams already ran or a newer read thread took over, the listener is not
			// told again.
			if (!GameSession.IsConnected || Thread.CurrentThread != GameSession.ReadThread) {
				return;
			}
			if (GameSession.Listener != null) {
				if (GameSession.TickNow () - GameSession.connectStartTime > 500) {
					GameSession.Listener.OnDisconnected ();
				} else {
					GameSession.Listener.OnConnectFailed ();
				}
			}
			if (GameSession.tcpClient != null) {
				GameSession.CloseStreams ();
			}
		}

		/// <summary>
		/// Bytes are decoded in the same order they were encoded: command, then length, then
		/// payload. Any exception, including end of stream, is logged and turns into a null return,
		/// which ends the read loop.
		/// </summary>
		private CipherContext ReadMessage () {
			try {
				sbyte command = GameSession.dataReader.ReadSByte ();
				if (GameSession.hasKey) {
					command = GameSession.DecodeRecvByteFold (command);
				}
				int length;
				if (GameSession.hasKey) {
					if (command == -39 || command == -101 || command == -93 || command == 76) {
						sbyte b1 = GameSession.dataReader.ReadSByte ();
						sbyte b2 = GameSession.dataReader.ReadSByte ();
						sbyte b3 = GameSession.dataReader.ReadSByte ();
						sbyte b4 = GameSession.dataReader.ReadSByte ();
						length = (GameSession.DecodeRecvByteFold (b1) & 255) << 24 | (GameSession.DecodeRecvByteFold (b2) & 255) << 16 | (GameSession.DecodeRecvByteFold (b3) & 255) << 8 | GameSession.DecodeRecvByteFold (b4) & 255;
					} else {
						sbyte high = GameSession.dataReader.ReadSByte ();
						sbyte low = GameSession.dataReader.ReadSByte ();
						length = (GameSession.DecodeRecvByteFold (high) & 255) << 8 | GameSession.DecodeRecvByteFold (low) & 255;
					}
				} else if (command == -39) {
					length = GameSession.dataReader.ReadInt32 ();
				} else {
					sbyte high = GameSession.dataReader.ReadSByte ();
					sbyte low = GameSession.dataReader.ReadSByte ();
					length = (high & 255) << 8 | low & 255;
				}
				if (length < 0 || length > 16777216) {
					Debug.Log ("Invalid game packet");
					return null;
				}
				sbyte[] data = new sbyte[length];
				// ReadBytes returns fewer bytes at end of stream; BlockCopy then throws, and the
				// catch turns that into a null message.
				Buffer.BlockCopy (GameSession.dataReader.ReadBytes (length), 0, data, 0, length);
				GameSession.ReceivedBytes += 5 + length;
				int total = GameSession.ReceivedBytes + GameSession.SentBytes;
				GameSession.TrafficStatus = (total / 1024).ToString () + "." + (total % 1024 / 102).ToString () + "Kb";
				if (GameSession.hasKey) {
					for (int i = 0; i < data.Length; i++) {
						data[i] = GameSession.DecodeRecvByteFold (data[i]);
					}
				}
				return new CipherContext (command, data);
			} catch (Exception ex) {
				Debug.Log (ex.StackTrace.ToString ());
			}
			return null;
		}

		/// <summary>
		/// Reads a single sbyte count, then the key bytes, and applies the same running XOR fold as
		/// ApplyWebSocketKey. The indexes are not reset here; CloseStreams zeroes them between
		/// connections. On any exception hasKey stays false, so the outbox is never drained.
		/// </summary>
		private void ApplyKey (CipherContext message) {
			try {
				sbyte keyLength = message.GetScheduleAlt ().ReadSByte ();
				GameSession.KeyTable = new sbyte[keyLength];
				for (int i = 0; i < keyLength; i++) {
					GameSession.KeyTable[i] = message.GetScheduleAlt ().ReadSByte ();
				}
				for (int i = 0; i < GameSession.KeyTable.Length - 1; i++) {
					GameSession.KeyTable[i + 1] ^= GameSession.KeyTable[i];
				}
				GameSession.hasKey = true;
			} catch (Exception) {
			}
		}
	}
}
