/// <summary>
/// The connection that ProxyGateway hands its finished messages to; GameSession implements it.
/// </summary>
public interface ConnectionHandler
{
	void SendMessage(CipherContext message);

	void ConnectInBackground(string host, int port);

	void Disconnect();

	bool IsConnectedNow();
}
