using System;

/// <summary>
/// The badge drawn over an item that has a value left (a stock or timed item): a short label in
/// the theme it is given.
/// </summary>
public static class Decorator
{
	public static void Draw(CustomGuiRenderer canvas, TextTheme theme, int x, int y, int anchor)
	{
		theme.DrawTextBlock(canvas, Strings.ItemBadge, x, y, anchor);
	}
}
