/// <summary>
/// Keeps the music in step with the music setting.
/// </summary>
public class AudioPlayer
{
	/// <summary>
	/// With music switched off, every playing track is stopped.
	/// </summary>
	public static void UpdateMusic()
	{
		if (!AudioManager.MusicEnabled)
		{
			AudioManager.StopAllClips();
		}
	}
}
