/// <summary>
/// Marks the game client as the receiver of the host's callbacks. No member is called through it.
/// </summary>
public interface IGameCallbacks
{
}
