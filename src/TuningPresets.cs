/// <summary>
/// Presets chosen from the device once the game objects exist.
/// </summary>
public class TuningPresets
{
	/// <summary>
	/// A low-end device starts with low graphics. A stored SUB_LOWGRAPHIC setting, read later by
	/// GameClient.LoadSettings, still wins.
	/// </summary>
	public static void ApplyPreset49()
	{
		GameClient.IsLowGraphics = PlatformUtility.IsLowEndDevice();
	}
}
