/// <summary>
/// Stores a keyed label's text, grid cell, flags and kind; the full constructor sets Padding to the
/// wrapped text width minus (the smaller of 260 and InputRouter.ScaledWidth, less 130), adding 30
/// when positive: width 200 and text 100 give 60.
/// </summary>
public class LabelEntry
{
	public string Key;

	public string Text;

	public int Column;

	public int Row;

	public int Padding;

	public short Flags;

	public sbyte Kind = -1;

	public static sbyte KindUnset = -1;

	public static sbyte KindNone = 0;

	public static sbyte KindBasic = 1;

	public static sbyte KindAdvanced = 2;

	public LabelEntry()
	{
	}

	public LabelEntry(string key, string text, int row, int column, short flags, sbyte kind)
	{
		Key = key;
		Text = text;
		Column = column;
		Row = row;
		Flags = flags;
		Kind = kind;
		int num = 260;
		if (num > InputRouter.ScaledWidth)
		{
			num = InputRouter.ScaledWidth;
		}
		num -= 130;
		Padding = TextTheme.Preset16.MeasureTextWidthWrap(text) - num;
		if (Padding > 0)
		{
			Padding += 30;
		}
	}
}
