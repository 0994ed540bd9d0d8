using System;

/// <summary>
/// The scene of map type 12. The map messages start it when the map has no data of its own,
/// GameScreen steps and draws it every frame while on that map.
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

	public static void Update()
	{
		Ticks++;
	}

	/// <summary>Shows the elapsed seconds of the scene at the top of the screen.</summary>
	public static void HandleStatePacket(CustomGuiRenderer renderer)
	{
		if (!Active)
		{
			return;
		}
		TextTheme.Preset05.DrawTextBlock(renderer, (Ticks / 20).ToString(), GameState.ScrollOrigin.X + InputRouter.ScaledWidth / 2, GameState.ScrollOrigin.Y + 10, 2);
	}
}
