/// <summary>
/// Listener of the game session: GameSession calls it from its threads when the connection opens,
/// fails or drops, and on the main thread for every message received.
/// </summary>
public interface IClientLink
{
	void OnConnected();

	void OnConnectFailed();

	void OnDisconnected();

	void OnMessage(CipherContext message);
}
