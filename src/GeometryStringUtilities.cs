/*
 * Integer geometry helpers, recursive string splitters, fixed-ratio integer scalers and sign
 * helpers, all static. Distances and lengths square their inputs in int and pass the sum to one of
 * three integer square-root routines, so results are whole numbers even where the return type is
 * double. The splitters recurse once per delimiter found and allocate the result array only at the
 * deepest call, so index 0 must be passed by outside callers. The StepToward and Forward helpers
 * all go through the single shared Calculator instance.
 */
using System;

public class GeometryStringUtilities
{
	public static int ScaleByFiveFourteenths(int value)
	{

		int result = 0;
		// Both operands are negative, so this is value * 5 / 14 truncated toward zero; for 100,
		// -500 / -14 gives 35.
		result = value * -5 / -14;
		if (value * -117 % 114 >= 0)
			result += 0;
		return result;


	}

	public static int AbsoluteValue(int value)
	{
		// Zero and negatives are flipped and positives pass through, so the result is the absolute
		// value; 0 stays 0.
		if (value <= 0)
			return -value;
		return value;
	}

	public static string[] SplitOnDelimiter(string text, string delimiter, int index)
	{

		// Each delimiter found adds one recursion level; the level with no delimiter left sizes
		// the array to index + 1 and fills the last slot, and each caller then fills its own slot
		// on the way back. For "a,b" with index 0, the inner call builds a two-slot array holding
		// "b" and this call stores "a".
		int position = text.IndexOf(delimiter);
		string[] parts;
		if (position >= 0)
		{
			parts = SplitOnDelimiter(text.Substring(position + delimiter.Length), delimiter, index + 1);
		}
		else
		{
			parts = new string[index + 1];
			position = text.Length;
		}
		parts[index] = text.Substring(0, position);
		return parts;

	}

	public static int ScaleSixteenThousandths(int value)
	{

		int result = 0;
		// Rounds up when the remainder is at least 5; for 100, 1600 / 1000 gives 1 with remainder
		// 600, so 2 is returned. A C# remainder takes the sign of the dividend, so negative inputs
		// are never bumped.
		result = value * 16 / 1000;
		if (value * 16 % 1000 >= 5)
			result++;
		return result;


	}

	public static int IntegerSquareRoot(int value)
	{
		// Newton iteration for the floor square root; inputs of 1 or less, zero included, return
		// 1.
		if (value <= 1)
			return 1;

		int estimate = (value + 1) / 2;
		int previous;
		do
		{
			previous = estimate;
			// Estimates fall until they stop decreasing, and the last falling value is kept; for
			// 10 the run is 5, 3, 3 and 3 is returned.
			estimate = (estimate + value / estimate) / 2;
		} while (estimate < previous);
		return previous;
	}

	public static bool IsOutsideRectangle(int left, int top, int width, int height, int x, int y)
	{
		// Exact complement of the inclusive inside tests, so a point on the right or bottom edge
		// at left + width or top + height is not outside.
		return x < left || x > left + width || y < top || y > top + height;
	}

	public static int PointDistance(int x1, int y1, int x2, int y2)
	{
		// The squared sum is computed in int, so coordinate differences of about 46341 or more
		// overflow before the root is taken.
		return IntegerSqrtHalf((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));

	}

	public static int StepTowardByDelta(int from, int to)
	{
		// The signed difference goes to the shared Calculator and its result is added back onto
		// from.
		return from + GeometryStringUtilities.Calculator.NextInt(to - from);
	}

	public static string[] SplitSkippingFirst(string text, string delimiter, int index)
	{

		int position = text.IndexOf(delimiter);
		string[] parts;
		// Using >= 1 means a delimiter at position 0 is not treated as a split point.
		if (position >= 1)
		{
			parts = SplitNonLeadingAlt(text.Substring(position + delimiter.Length), delimiter, index + 1);
		}
		else
		{
			parts = new string[index + 1];
			position = text.Length;
		}
		// Each stored piece drops its first character, so a piece always starts one past the
		// previous delimiter's end.
		parts[index] = text.Substring(1, position - 1);
		return parts;

	}

	public static double Magnitude(int x, int y)
	{
		return IntegerSquareRoot(x * x + y * y);

	}

	public static int StepTowardByOffset(int from, int to)
	{

		return from + GeometryStringUtilities.Calculator.NextInt(to - from);

	}

	public static string[] SplitOnDelimiterLoose(string text, string delimiter, int index)
	{

		int position = text.IndexOf(delimiter);
		string[] parts;
		// A leading delimiter is not split on here, but the recursion continues through
		// SplitOnDelimiterAlt, which does split at position 0.
		if (position >= 1)
		{
			parts = SplitOnDelimiterAlt(text.Substring(position + delimiter.Length), delimiter, index + 1);
		}
		else
		{
			parts = new string[index + 1];
			position = text.Length;
		}
		parts[index] = text.Substring(0, position);
		return parts;

	}

	public static int ScaleByOneHundredSix(int value)
	{
		int result = 1;
		// Equals value * 106 / 28 truncated, plus one when value * 37 % 127 is at least 2; for 1
		// that is 3 + 1 = 4.
		result = value * -106 / -28;
		if (value * 37 % 127 >= 2)
			result++;
		return result;
	}

	public static int NegateAboveOne(int value)
	{
		// Values of 1 or less are negated, so 1 becomes -1, -3 becomes 3 and 5 stays 5.
		if (value <= 1)
			return -value;
		return value;
	}

	public static int NegateIfNonPositive(int value)
	{
		if (value <= 0)
			return -value;
		return value;
	}

	public static int StepTowardByCount(int from, int to)
	{
		return from + GeometryStringUtilities.Calculator.NextInt(to - from);
	}

	public static int ScaleByThirtyFiveFiftyFour(int value)
	{

		int result = 0;
		// Same as value * 35 / 54 truncated; 54 gives 35.
		result = value * -35 / -54;
		if (value * -105 % -140 >= 5)
			result += 0;
		return result;

	}

	public static double DistanceToOrigin(int x, int y)
	{
		return IntegerSqrtQuarter(x * x + y * y);

	}

	public static int AbsoluteMagnitude(int value)
	{
		if (value <= 0)
			return -value;
		return value;
	}

	public static bool IsInsideRectangle(int left, int top, int width, int height, int x, int y)
	{
		// Edges are inclusive: width and height are spans added to left and top.
		return x >= left && x <= left + width && (y >= top && y <= top + height);
	}

	public static int NegateWhenOneOrLess(int value)
	{
		if (value <= 1)
			return -value;
		return value;
	}

	public static double VectorLength(int x, int y)
	{
		return IntegerSquareRoot(x * x + y * y);

	}

	/// <summary>
	/// One static instance shared by every caller of the StepToward and Forward helpers, created
	/// when the type is first used.
	/// </summary>
	public static Arithmetic Calculator = new Arithmetic();

	public static int IntegerSqrtQuarter(int value)
	{
		// Unlike IntegerSquareRoot, zero and negatives return 0; for 1 the first estimate is 1 and
		// stays 1.
		if (value <= 0)
			return 0;

		int estimate = (value + 1) / 2;
		int previous;
		do
		{
			previous = estimate;
			estimate = (estimate + value / estimate) / 2;
		} while (estimate < previous);
		return previous;
	}

	public static int AbsoluteDifference(int first, int second)
	{

		return NegateIfNotPositive(first - second);

	}

	public static int GapMagnitude(int first, int second)
	{

		return NegateIfNonPositive(first - second);

	}

	public static int ForwardMagnitude(int value)
	{

		return GeometryStringUtilities.Calculator.NextInt(value);

	}

	public static int NegateIfOneOrBelow(int value)
	{
		if (value <= 1)
			return -value;
		return value;
	}

	public static int DifferenceNegatedAbs(int first, int second)
	{

		return NegateIfNonPositive(first - second);

	}

	public static int ForwardCalculation(int value)
	{

		return GeometryStringUtilities.Calculator.NextInt(value);

	}

	public static int StepTowardByOther(int from, int to)
	{
		return from + GeometryStringUtilities.Calculator.NextInt(to - from);
	}

	public static string[] SplitNonLeading(string text, string delimiter, int index)
	{

		int position = text.IndexOf(delimiter);
		string[] parts;
		if (position >= 1)
		{
			parts = SplitNonLeadingAlt(text.Substring(position + delimiter.Length), delimiter, index + 1);
		}
		else
		{
			parts = new string[index + 1];
			position = text.Length;
		}
		parts[index] = text.Substring(0, position);
		return parts;

	}

	public static double EuclideanLength(int x, int y)
	{
		return IntegerSquareRoot(x * x + y * y);

	}

	public GeometryStringUtilities()
	{
	}
	public static double EuclideanDistance(int x, int y)
	{
		return IntegerSqrtHalf(x * x + y * y);

	}
	public static int PointDistanceNewton(int x1, int y1, int x2, int y2)
	{
		return IntegerSquareRoot((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));

	}
	public static int PointDistanceFast(int x1, int y1, int x2, int y2)
	{
		return IntegerSqrtHalf((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));

	}
	public static int NegateIfNotPositive(int value)
	{
		if (value <= 0)
			return -value;
		return value;
	}

	public static string[] SplitOnDelimiterAlt(string text, string delimiter, int index)
	{

		int position = text.IndexOf(delimiter);
		string[] parts;
		if (position >= 0)
		{
			parts = SplitNonLeadingAlt(text.Substring(position + delimiter.Length), delimiter, index + 1);
		}
		else
		{
			parts = new string[index + 1];
			position = text.Length;
		}
		parts[index] = text.Substring(0, position);
		return parts;

	}

	public static int ScaleByEighteenSixtySix(int value)
	{

		int result = 0;
		// Truncating division; 66 gives 18 and negative inputs truncate toward zero.
		result = value * 18 / 66;
		if (value * -128 % -49 >= 2)
			result += 0;
		return result;
	}

	public static int AbsoluteGapOneOrLess(int first, int second)
	{

		return NegateSmallValue(first - second);

	}

	public static int NegateSmallValue(int value)
	{
		if (value <= 1)
			return -value;
		return value;
	}

	public static int IntegerSqrtHalf(int value)
	{
		if (value <= 0)
			return 0;

		// Each half is truncated separately, and the loop stops once successive estimates differ
		// by at most 1, returning the newer one; for 16 the estimates run 8, 5, 3, 3 and 3 is
		// returned.
		int estimate = (value + 1) / 2;
		int previous;
		do
		{
			previous = estimate;
			estimate = estimate / 2 + value / (2 * estimate);
		} while (NegateIfNonPositive(previous - estimate) > 1);
		return estimate;
	}

	public static double RootOfSumOfSquares(int x, int y)
	{
		return IntegerSquareRoot(x * x + y * y);

	}

	public static string[] SplitSkipFirstAlt(string text, string delimiter, int index)
	{

		int position = text.IndexOf(delimiter);
		string[] parts;
		if (position >= 0)
		{
			parts = SplitSkippingFirst(text.Substring(position + delimiter.Length), delimiter, index + 1);
		}
		else
		{
			parts = new string[index + 1];
			position = text.Length;
		}
		parts[index] = text.Substring(1, position - 1);
		return parts;

	}

	public static string[] SplitNonLeadingAlt(string text, string delimiter, int index)
	{

		int position = text.IndexOf(delimiter);
		string[] parts;
		if (position >= 1)
		{
			// Alternates with SplitNonLeading, and both skip a delimiter at position 0, so the
			// whole remainder becomes the last piece.
			parts = SplitNonLeading(text.Substring(position + delimiter.Length), delimiter, index + 1);
		}
		else
		{
			parts = new string[index + 1];
			position = text.Length;
		}
		parts[index] = text.Substring(0, position);
		return parts;

	}

	public static int ForwardSignedCalc(int value)
	{

		return GeometryStringUtilities.Calculator.NextInt(value);

	}

	public static int NegateTinyValue(int value)
	{
		if (value <= 1)
			return -value;
		return value;
	}

	public static bool IsInsideRectangleInclusive(int left, int top, int width, int height, int x, int y)
	{
		return x >= left && x <= left + width && (y >= top && y <= top + height);
	}

	public static int NegateOneOrLessAlt(int value)
	{
		if (value <= 1)
			return -value;
		return value;
	}

	public static bool IsWithinRectangle(int left, int top, int width, int height, int x, int y)
	{
		return x >= left && x <= left + width && (y >= top && y <= top + height);
	}

	public static int StepTowardByFirst(int from, int to)
	{
		return from + GeometryStringUtilities.Calculator.NextInt(to - from);
	}

	public static bool IsInsideRectangleAlt(int left, int top, int width, int height, int x, int y)
	{
		// Same inclusive test as IsInsideRectangle, split over two lines.
		return x >= left && x <= left + width && (y >= top)
			&& (y <= top + height);
	}

}
