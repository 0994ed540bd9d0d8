/// <summary>
/// Receives the text of a finished request (a web request or a keyboard input).
/// </summary>
public interface ResponseCallback
{
	void ApplyStatus01(string response);
}
