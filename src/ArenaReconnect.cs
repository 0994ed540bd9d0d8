using System;

/// <summary>
/// The scene of map type 12. The map messages start it when the map has no data of its own,
/// GameScreen draws it every frame while on that map, and leaving the map ends it.
/// </summary>
public static class ArenaReconnect
{
	public static bool Active;
	public static int Ticks;
	public static sbyte Mode;

	public static void Initialize()
	{
		Active = true;
		Ticks = 0;
		Mode = 0;
	}

	public static void SetMode(sbyte mode)
	{
		Mode = mode;
	}

	public static void End()
	{
		Active = false;
	}

	/// <summary>Counts the frames of the scene and shows the elapsed seconds at the top of the screen.</summary>
	public static void HandleStatePacket(CustomGuiRenderer renderer)
	{
		if (!Active)
		{
			return;
		}
		Ticks++;
		TextTheme.Preset05.DrawTextBlock(renderer, (Ticks / 20).ToString(), InputRouter.ScaledWidth / 2, 10, 2);
	}
}
