/*
 * Builds outgoing messages on one CipherContext at a time and hands each finished context to a
 * ConnectionHandler. OpenConnection replaces the current context with a new one tagged by an sbyte
 * command code. SendCommand and SendText append UTF-8 strings to one of the context's two buffers,
 * and CloseSession or ReleaseHandler pass the whole context to the handler and then reset part of
 * it. The handler starts as whatever GameSession.GetSessionInstance returns and can be swapped
 * with SetHandler. OpenConnection must run before the send and close methods, because each of them
 * uses the connection field.
 */
using System;
public class ProxyGateway
{
    /// <summary>
    /// Current message context. It is null until OpenConnection runs, and each later call replaces
    /// it rather than clearing it. Subclasses can reach it directly.
    /// </summary>
    protected CipherContext connection;
    /// <summary>
    /// Named sbyte command codes whose names spell their own values, with Neg for the minus sign,
    /// so CommandNeg27 is -27. The set runs from -108 to 103 with gaps, all inside the sbyte range
    /// of -128 to 127.
    /// </summary>
    public const sbyte CommandNeg27 = -27;
    public const sbyte CommandNeg108 = -108;
    public const sbyte CommandNeg105 = -105;
    public const sbyte CommandNeg104 = -104;
    public const sbyte CommandNeg103 = -103;
    public const sbyte CommandNeg102 = -102;
    public const sbyte CommandNeg101 = -101;
    public const sbyte CommandNeg100 = -100;
    public const sbyte CommandNeg99 = -99;
    public const sbyte CommandNeg97 = -97;
    public const sbyte CommandNeg96 = -96;
    public const sbyte CommandNeg95 = -95;
    public const sbyte CommandNeg94 = -94;
    public const sbyte CommandNeg93 = -93;
    public const sbyte CommandNeg92 = -92;
    public const sbyte CommandNeg91 = -91;
    public const sbyte CommandNeg90 = -90;
    public const sbyte CommandNeg89 = -89;
    public const sbyte CommandNeg88 = -88;
    public const sbyte CommandNeg87 = -87;
    public const sbyte CommandNeg86 = -86;
    public const sbyte CommandNeg85 = -85;
    public const sbyte CommandNeg84 = -84;
    public const sbyte CommandNeg83 = -83;
    public const sbyte CommandNeg82 = -82;
    public const sbyte CommandNeg81 = -81;
    public const sbyte CommandNeg80 = -80;
    public const sbyte CommandNeg79 = -79;
    public const sbyte CommandNeg78 = -78;
    public const sbyte CommandNeg77 = -77;
    public const sbyte CommandNeg75 = -75;
    public const sbyte CommandNeg74 = -74;
    public const sbyte CommandNeg73 = -73;
    public const sbyte CommandNeg72 = -72;
    public const sbyte CommandNeg71 = -71;
    public const sbyte CommandNeg70 = -70;
    public const sbyte CommandNeg69 = -69;
    public const sbyte CommandNeg68 = -68;
    public const sbyte CommandNeg67 = -67;
    public const sbyte CommandNeg66 = -66;
    public const sbyte CommandNeg65 = -65;
    public const sbyte CommandNeg64 = -64;
    public const sbyte CommandNeg63 = -63;
    public const sbyte CommandNeg62 = -62;
    public const sbyte CommandNeg61 = -61;
    public const sbyte CommandNeg60 = -60;
    public const sbyte CommandNeg59 = -59;
    public const sbyte CommandNeg58 = -58;
    public const sbyte CommandNeg57 = -57;
    public const sbyte CommandNeg56 = -56;
    public const sbyte CommandNeg55 = -55;
    public const sbyte CommandNeg54 = -54;
    public const sbyte CommandNeg53 = -53;
    public const sbyte CommandNeg52 = -52;
    public const sbyte CommandNeg51 = -51;
    public const sbyte CommandNeg50 = -50;
    public const sbyte CommandNeg49 = -49;
    public const sbyte CommandNeg48 = -48;
    public const sbyte CommandNeg47 = -47;
    public const sbyte CommandNeg46 = -46;
    public const sbyte CommandNeg45 = -45;
    public const sbyte CommandNeg44 = -44;
    public const sbyte CommandNeg43 = -43;
    public const sbyte CommandNeg42 = -42;
    public const sbyte CommandNeg41 = -41;
    public const sbyte CommandNeg40 = -40;
    public const sbyte CommandNeg39 = -39;
    public const sbyte CommandNeg38 = -38;
    public const sbyte CommandNeg37 = -37;
    public const sbyte CommandNeg36 = -36;
    public const sbyte CommandNeg35 = -35;
    public const sbyte CommandNeg34 = -34;
    public const sbyte CommandNeg33 = -33;
    public const sbyte CommandNeg32 = -32;
    public const sbyte CommandNeg31 = -31;
    public const sbyte CommandNeg30 = -30;
    public const sbyte CommandNeg29 = -29;
    public const sbyte CommandNeg28 = -28;
    public const sbyte CommandNeg26 = -26;
    public const sbyte CommandNeg25 = -25;
    public const sbyte CommandNeg24 = -24;
    public const sbyte CommandNeg23 = -23;
    public const sbyte CommandNeg22 = -22;
    public const sbyte CommandNeg21 = -21;
    public const sbyte CommandNeg20 = -20;
    public const sbyte CommandNeg19 = -19;
    public const sbyte CommandNeg18 = -18;
    public const sbyte CommandNeg17 = -17;
    public const sbyte CommandNeg16 = -16;
    public const sbyte CommandNeg15 = -15;
    public const sbyte CommandNeg14 = -14;
    public const sbyte CommandNeg13 = -13;
    public const sbyte CommandNeg12 = -12;
    public const sbyte CommandNeg11 = -11;
    public const sbyte CommandNeg10 = -10;
    public const sbyte CommandNeg9 = -9;
    public const sbyte CommandNeg8 = -8;
    public const sbyte CommandNeg7 = -7;
    public const sbyte CommandNeg6 = -6;
    public const sbyte CommandNeg5 = -5;
    public const sbyte CommandNeg4 = -4;
    public const sbyte CommandNeg2 = -2;
    public const sbyte Command0 = 0;
    public const sbyte Command1 = 1;
    public const sbyte Command2 = 2;
    public const sbyte Command3 = 3;
    public const sbyte Command4 = 4;
    public const sbyte Command5 = 5;
    public const sbyte Command6 = 6;
    public const sbyte Command7 = 7;
    public const sbyte Command9 = 9;
    public const sbyte Command10 = 10;
    public const sbyte Command11 = 11;
    public const sbyte Command12 = 12;
    public const sbyte Command13 = 13;
    public const sbyte Command14 = 14;
    public const sbyte Command15 = 15;
    public const sbyte Command16 = 16;
    public const sbyte Command17 = 17;
    public const sbyte Command18 = 18;
    public const sbyte Command19 = 19;
    public const sbyte Command20 = 20;
    public const sbyte Command21 = 21;
    public const sbyte Command22 = 22;
    public const sbyte Command23 = 23;
    public const sbyte Command24 = 24;
    public const sbyte Command25 = 25;
    public const sbyte Command26 = 26;
    public const sbyte Command27 = 27;
    public const sbyte Command28 = 28;
    public const sbyte Command29 = 29;
    public const sbyte Command30 = 30;
    public const sbyte Command31 = 31;
    public const sbyte Command32 = 32;
    public const sbyte Command33 = 33;
    public const sbyte Command34 = 34;
    public const sbyte Command35 = 35;
    public const sbyte Command36 = 36;
    public const sbyte Command37 = 37;
    public const sbyte Command38 = 38;
    public const sbyte Command39 = 39;
    public const sbyte Command40 = 40;
    public const sbyte Command41 = 41;
    public const sbyte Command42 = 42;
    public const sbyte Command43 = 43;
    public const sbyte Command44 = 44;
    public const sbyte Command45 = 45;
    public const sbyte Command46 = 46;
    public const sbyte Command47 = 47;
    public const sbyte Command48 = 48;
    public const sbyte Command49 = 49;
    public const sbyte Command50 = 50;
    public const sbyte Command51 = 51;
    public const sbyte Command52 = 52;
    public const sbyte Command53 = 53;
    public const sbyte Command54 = 54;
    public const sbyte Command55 = 55;
    public const sbyte Command57 = 57;
    public const sbyte Command58 = 58;
    public const sbyte Command59 = 59;
    public const sbyte Command60 = 60;
    public const sbyte Command61 = 61;
    public const sbyte Command62 = 62;
    public const sbyte Command63 = 63;
    public const sbyte Command64 = 64;
    public const sbyte Command65 = 65;
    public const sbyte Command66 = 66;
    public const sbyte Command67 = 67;
    public const sbyte Command68 = 68;
    public const sbyte Command69 = 69;
    public const sbyte Command70 = 70;
    public const sbyte Command71 = 71;
    public const sbyte Command72 = 72;
    public const sbyte Command73 = 73;
    public const sbyte Command74 = 74;
    public const sbyte Command75 = 75;
    public const sbyte Command76 = 76;
    public const sbyte Command77 = 77;
    public const sbyte Command79 = 79;
    public const sbyte Command80 = 80;
    public const sbyte Command81 = 81;
    public const sbyte Command82 = 82;
    public const sbyte Command99 = 99;
    public const sbyte Command100 = 100;
    public const sbyte Command101 = 101;
    public const sbyte Command102 = 102;
    public const sbyte Command103 = 103;
    /// <summary>
    /// Declared after the positive codes and out of numeric order, but where it sits has no effect
    /// on its value.
    /// </summary>
    public const sbyte CommandNeg107 = -107;
    /// <summary>
    /// Starts a new message. This method does not pass the previous context to the handler, so a
    /// caller whose earlier context still matters must send it first with CloseSession or
    /// ReleaseHandler.
    /// </summary>
    public void OpenConnection(sbyte command)
    {
        connection = new CipherContext(command);
    }

    public void SendCommand(string text)
    {
        // Any exception is swallowed, including the NullReferenceException thrown when no
        // connection is open. The caller gets no signal that the text was not written.
        try
        {
            // Writes into the context's ring buffer. SendText writes into the queued buffer
            // instead, and otherwise the two methods are the same.
            connection.GetBufferRing().WriteUtf8String(text);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Hands the context to the handler and then clears its counters, so the handler gets the
    /// context before the clear runs. Nothing here is caught: a null handler throws at SendMessage,
    /// and a null connection throws at ClearCounters once SendMessage returns.
    /// </summary>
    public void CloseSession()
    {
        handler.SendMessage(connection);
        connection.ClearCounters();
    }

    /// <summary>
    /// Same swallow-everything handling as SendCommand, but the text goes into the queued buffer.
    /// </summary>
    public void SendText(string text)
    {
        try
        {
            connection.GetBufferQueued().WriteUtf8String(text);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Replaces the handler that CloseSession and ReleaseHandler send through. This method accepts
    /// null, but those two methods then throw when they call SendMessage.
    /// </summary>
    public void SetHandler(ConnectionHandler newHandler)
    {
        handler = null;
		handler = newHandler;
    }

    /// <summary>
    /// Sends in the same way as CloseSession, but then calls ResetMain instead of ClearCounters.
    /// The two methods differ only in which reset follows the send.
    /// </summary>
    public void ReleaseHandler()
    {
        handler.SendMessage(connection);
        connection.ResetMain();
    }

	/// <summary>
	/// This field initializer runs at construction, before the empty constructor body. Each new
	/// gateway therefore starts with whatever instance GetSessionInstance returns at that moment,
	/// and no handler needs to be set before the first send.
	/// </summary>
	public ConnectionHandler handler = GameSession.GetSessionInstance();

	public ProxyGateway()
	{
	}

}
