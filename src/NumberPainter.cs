/// <summary>
/// Draws integers as rows of glyph frames from lazily created tile sheets, chosen by an integer
/// type code. DrawNumberByCode and the two series methods look up a sheet with GetGlyphSheet. If
/// that sheet is still null, they call LoadGlyphs for the code and return without drawing, so
/// output starts on a later call. Digits are drawn least significant first, right to left, from an
/// offset that centres the row on x, with GetDigitCount giving the width. Sheets live in shared
/// static fields, and some codes share them: 20 and 25 both use GlyphSix, and loading 16 or 23
/// fills GlyphNine, GlyphFour and GlyphSeparator together.
/// </summary>
public class NumberPainter
{
	public static TileSheet GlyphOne;

	public static TileSheet GlyphTwo;

	public static TileSheet GlyphThree;

	public static TileSheet GlyphSeparator;

	public static TileSheet GlyphComma;

	public static TileSheet GlyphFour;

	public static TileSheet LabelGlyph;

	public static TileSheet GlyphFive;

	public static TileSheet GlyphSix;

	public static TileSheet GlyphSeven;

	public static TileSheet GlyphEight;

	public static TileSheet GlyphNine;

	public static TileSheet GlyphDot;

	public static void DrawNumberByCode(CustomGuiRenderer canvas, int value, int x, int y, int type)
	{
		TileSheet sheet = NumberPainter.GetGlyphSheet(type);
		if (sheet == null)
		{
			NumberPainter.LoadGlyphs(type);
			return;
		}
		int absValue = TrigLookup.AbsoluteValueC(value);
		sbyte digitCount = NumberPainter.GetDigitCount(absValue);
		int spacing = 8;
		int offset = 0;
		// Codes 16 and 25 shift the row 16 px right and widen the digit pitch to 12, code 23 uses
		// pitch 15, and all other codes use 8.
		switch (type)
		{
		case 16:
		case 25:
			offset += 16;
			spacing = 12;
			break;
		case 23:
			spacing = 15;
			break;
		}
		int divisor = 10;
		// The starting offset puts the rightmost digit half the row's span right of x; e.g. 345 at
		// pitch 8 gives 8, so 5, 4 and 3 land at x+8, x and x-8. A negative value shifts 5 px more
		// to make room for the sign.
		offset += (digitCount - 1) * (spacing / 2);
		if (value < 0)
		{
			offset += 5;
		}
		for (int i = 0; i < digitCount; i++)
		{
			// divisor/10 selects the current decimal place; for 345 at i=1 this is 345 % 100 / 10
			// = 4.
			int digit = (sbyte)(absValue % divisor / (divisor / 10));
			divisor *= 10;
			sheet.DrawSmall(digit, x + offset, y, 0, 3, canvas);
			offset -= spacing;
			// Code 23 adds a 2 px gap after every third digit, grouping thousands.
			if (type == 23 && i % 3 == 2)
			{
				offset -= 2;
			}
		}
		if (value < 0)
		{
			// Frame 11 of the same sheet is drawn as the sign, 2 px left of where the next digit
			// would go.
			sheet.DrawSmall(11, x + offset - 2, y, 0, 3, canvas);
		}
		// Codes 16 and 25 append an animated glyph left of the number. Its frame advances with
		// GameClient.FrameCounter, every 3 frames for 16 and every 4 for 25, and wraps at the
		// sheet's column count.
		switch (type)
		{
		case 16:
			offset -= 10;
			if (NumberPainter.GlyphSeparator != null)
			{
				NumberPainter.GlyphSeparator.DrawTop(GameClient.FrameCounter / 3 % NumberPainter.GlyphSeparator.Columns, x + offset, y, 0, 3, canvas);
				return;
			}
			NumberPainter.LoadGlyphs(type);
			return;
		case 25:
			offset -= 28;
			if (NumberPainter.GlyphDot != null)
			{
				NumberPainter.GlyphDot.DrawTop(GameClient.FrameCounter / 4 % NumberPainter.GlyphDot.Columns, x + offset, y, 0, 3, canvas);
				return;
			}
			NumberPainter.LoadGlyphs(type);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Creates only the sheets one code needs, and unknown codes do nothing. Codes 16 and 23 build
	/// the same three sheets, and 25 rebuilds GlyphSix along with GlyphDot.
	/// </summary>
	private static void LoadGlyphs(int type)
	{
		switch (type)
		{
		case 13:
			NumberPainter.GlyphOne = new TileSheet(237, 12, 12, 5);
			return;
		case 14:
			NumberPainter.GlyphTwo = new TileSheet(235, 12, 12, 5);
			return;
		case 15:
			NumberPainter.GlyphThree = new TileSheet(236, 12, 12, 5);
			return;
		case 17:
			NumberPainter.GlyphComma = new TileSheet(232, 47, 14);
			return;
		case 19:
			NumberPainter.GlyphFive = new TileSheet(234, 12, 12, 5);
			return;
		case 20:
			NumberPainter.GlyphSix = new TileSheet(228, 12, 12, 5);
			return;
		case 22:
			NumberPainter.GlyphEight = new TileSheet(229, 12, 12, 5);
			return;
		case 21:
			NumberPainter.GlyphSeven = new TileSheet(230, 12, 12, 5);
			return;
		case 16:
		case 23:
			NumberPainter.GlyphNine = new TileSheet(390, 22, 22, 5);
			NumberPainter.GlyphFour = new TileSheet(231, 16, 16, 5);
			NumberPainter.GlyphSeparator = new TileSheet(233, 32, 14);
			return;
		case 18:
			NumberPainter.LabelGlyph = new TileSheet(LoadedImage.LoadImageFromText("/interface/numwanted.png"), 7, 11, 5);
			return;
		case 25:
			NumberPainter.GlyphSix = new TileSheet(228, 12, 12, 5);
			NumberPainter.GlyphDot = new TileSheet(399, 61, 16);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Returns the number of decimal digits of a non-negative value, capped at 11; any value below
	/// 10, negatives included, yields 1.
	/// </summary>
	public static sbyte GetDigitCount(long value)
	{
		if (value < 10L)
		{
			return 1;
		}
		if (value < 100L)
		{
			return 2;
		}
		if (value < 1000L)
		{
			return 3;
		}
		if (value < 10000L)
		{
			return 4;
		}
		if (value < 100000L)
		{
			return 5;
		}
		if (value < 1000000L)
		{
			return 6;
		}
		if (value < 10000000L)
		{
			return 7;
		}
		if (value < 100000000L)
		{
			return 8;
		}
		if (value < 1000000000L)
		{
			return 9;
		}
		if (value < 10000000000L)
		{
			return 10;
		}
		return 11;
	}

	/// <summary>
	/// Draws frame 0 of GlyphComma at x,y for code 17 only, and on the first call loads the sheet
	/// instead of drawing.
	/// </summary>
	public static void DrawSeventeenOverlay(CustomGuiRenderer canvas, int value, int x, int y, int type)
	{
		if (type != 17)
		{
			return;
		}
		if (NumberPainter.GlyphComma != null)
		{
			NumberPainter.GlyphComma.DrawSmall(0, x, y, 0, 3, canvas);
			return;
		}
		NumberPainter.LoadGlyphs(type);
	}

	/// <summary>
	/// Draws value times 100 with the code-18 sheet, inserting frame 10 as a separator between
	/// groups of three digits.
	/// </summary>
	public static void DrawTenBaseSeries(CustomGuiRenderer canvas, int value, int x, int y)
	{
		TileSheet sheet = NumberPainter.GetGlyphSheet(18);
		if (sheet == null)
		{
			NumberPainter.LoadGlyphs(18);
			return;
		}
		long number = value * 100L;
		sbyte digitCount = NumberPainter.GetDigitCount(number);
		int spacing = 8;
		int offset = 0;
		long divisor = 10L;
		// The starting offset adds 3 px per separator so the row stays centred; e.g. value 12
		// becomes 1200, which has four digits, so the offset is 3*4 + 1*3 = 15.
		offset += (digitCount - 1) * (spacing / 2) + (digitCount - 1) / 3 * 3;
		for (int i = 0; i < digitCount; i++)
		{
			int digit = (int)(number % divisor / (divisor / 10L));
			divisor *= 10L;
			sheet.DrawSmall(digit, x + offset, y, 0, 3, canvas);
			// After the third digit of a group, and only if more digits follow, the offset steps 3
			// px left and the separator is drawn; for 1200 it lands at x-4, between the 2 and the
			// 1.
			if (i % 3 == 2 && i < digitCount - 1)
			{
				offset -= 3;
				sheet.DrawSmall(10, x + offset, y, 0, 3, canvas);
			}
			offset -= spacing;
		}
	}

	/// <summary>
	/// Uses the same layout as DrawTenBaseSeries but draws value without scaling.
	/// </summary>
	public static void DrawBaseTenSeries(CustomGuiRenderer canvas, int value, int x, int y)
	{
		TileSheet sheet = NumberPainter.GetGlyphSheet(18);
		if (sheet == null)
		{
			NumberPainter.LoadGlyphs(18);
			return;
		}
		long number = value;
		sbyte digitCount = NumberPainter.GetDigitCount(number);
		int spacing = 8;
		int offset = 0;
		long divisor = 10L;
		offset += (digitCount - 1) * (spacing / 2) + (digitCount - 1) / 3 * 3;
		for (int i = 0; i < digitCount; i++)
		{
			int digit = (int)(number % divisor / (divisor / 10L));
			divisor *= 10L;
			sheet.DrawSmall(digit, x + offset, y, 0, 3, canvas);
			if (i % 3 == 2 && i < digitCount - 1)
			{
				offset -= 3;
				sheet.DrawSmall(10, x + offset, y, 0, 3, canvas);
			}
			offset -= spacing;
		}
	}

	/// <summary>
	/// Maps a code to its sheet field, or to null for codes with no digit sheet such as 17; a null
	/// result is what makes the callers load the sheet lazily.
	/// </summary>
	private static TileSheet GetGlyphSheet(int type)
	{
		TileSheet result;
		switch (type)
		{
		case 13:
			result = NumberPainter.GlyphOne;
			break;
		case 14:
			result = NumberPainter.GlyphTwo;
			break;
		case 15:
			result = NumberPainter.GlyphThree;
			break;
		case 16:
			result = NumberPainter.GlyphFour;
			break;
		case 18:
			result = NumberPainter.LabelGlyph;
			break;
		case 19:
			result = NumberPainter.GlyphFive;
			break;
		case 20:
		case 25:
			result = NumberPainter.GlyphSix;
			break;
		case 21:
			result = NumberPainter.GlyphSeven;
			break;
		case 22:
			result = NumberPainter.GlyphEight;
			break;
		case 23:
			result = NumberPainter.GlyphNine;
			break;
		default:
			result = null;
			break;
		}
		return result;
	}
}
