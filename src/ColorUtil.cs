/// <summary>
/// Upscales a packed-int pixel buffer by 2, 3 or 4 through separate filter classes. It also tests
/// whether two packed colors differ beyond per-component thresholds after converting both with
/// YccColorTable.
/// </summary>
public abstract class ColorUtil {

	private static int RedMask = 16711680;

	private static int GreenMask = 65280;

	private static int BlueMask = 255;

	/// <summary>
	/// The output length is width*height*scale*scale, so a 10x8 buffer at scale 3 gives 720 ints.
	/// Any scale other than 2, 3 or 4 returns source itself, not a copy.
	/// </summary>
	public static int[] ScaleBuffer (int scale, int[] source,
			int width, int height)
	{
		int[] a = null;
		switch (scale) {
		case 2:
			a = new int[width * height * scale * scale];
			Scale2xFilter.Apply (source, a, width, height);
			break;
		case 3:
			a = new int[width * height * scale * scale];
			Scale3xFilter.Apply (source, a, width, height);
			break;
		case 4:
			a = new int[width * height * scale * scale];
			BlockTransform.ExpandBlock (source, a, width, height);
			break;
		default:
			a = source;
			break;
		}
		return a;
	}

	protected static bool IsColorDifferent (int colorA, int colorB,
			int thresholdY, int thresholdU, int thresholdV, int thresholdAlpha)
	{
		int a = YccColorTable.ConvertViaRgbToYcc (colorA);
		int b = YccColorTable.ConvertViaRgbToYcc (colorB);
		// Returns true as soon as any of the four differences, each passed through
		// NegateIfNotPositiveSixth, strictly exceeds its threshold. Alpha comes from the original
		// colors' top byte, shifted as uint so the sign is not carried down.
		return MathHelpers.NegateIfNotPositiveSixth ((a & RedMask)
				- (b & RedMask)) > thresholdY
				|| MathHelpers.NegateIfNotPositiveSixth ((a & GreenMask)
						- (b & GreenMask)) > thresholdU
				|| MathHelpers.NegateIfNotPositiveSixth ((a & BlueMask)
						- (b & BlueMask)) > thresholdV
				|| MathHelpers.NegateIfNotPositiveSixth ((int)((uint)colorA >> 24)
						- (int)((uint)colorB >> 24)) > thresholdAlpha;
	}

	protected ColorUtil ()
	{
	}

}
