/// <summary>
/// Receives the text of a finished request (a web request or a keyboard input).
/// </summary>
public interface ResponseCallback
{
	void ApplyStatus01(string response);

	// Callers deliver the text under this name.
	void JDMBINCGOBG(string response) { ApplyStatus01(response); }
}
