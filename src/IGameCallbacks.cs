/// <summary>
/// Receives the special-event notices of the server (GamePacketHandler.HandleSpecialEvent, through
/// GameClient.Callbacks): an event starts, shows a notice, or finishes.
/// </summary>
public interface IGameCallbacks
{
	void OnEventStarted();

	void OnEventNotice();

	void OnEventFinished();
}
