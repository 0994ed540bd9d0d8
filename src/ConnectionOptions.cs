/// <summary>
/// Options of a client command handler's connection. No option is read yet.
/// </summary>
public class ConnectionOptions
{
}
