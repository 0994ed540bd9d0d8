/// <summary>
/// The type of the SharedState slot holders; nothing is stored in them yet.
/// </summary>
public class SharedHandle
{
}
