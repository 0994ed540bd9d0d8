/*
 * Provides degree-based integer trigonometry from lookup tables, along with integer math helpers,
 * random-number helpers, ascending quicksorts over ObjectList, and file reads and writes keyed by
 * the current player's name. SineTable is filled statically, but CosineTable and TangentTable stay
 * null until BuildTablesShift10 runs, so the cosine, tangent and arctangent lookups depend on that
 * call happening first. Every random helper draws from the shared RandomSource. Each quicksort
 * picks the key of the last element in its range as the pivot, partitions around it, then recurses
 * on both sides, reporting exceptions through RuntimeUtils instead of throwing them.
 */
using System;

public class TrigLookup {
	public static short[] CosineTable;
	public static int[] TangentTable;
	public const string IsolatedSplitsFlag = "checkmodhaitac:android:isolatedSplits=true";
	/// <summary>
	/// Leaves the list untouched when both slots have the same Limit; the quicksort gives the same
	/// order either way.
	/// </summary>
	private static void SwapSlots(ObjectList list, int first, int second) {
		object held = list.LookupAt(second);
		if (((ItemSlot)list.LookupAt(second)).Limit != ((ItemSlot)list.LookupAt(first)).Limit) {
			list.ModifyAt(list.LookupAt(first), second);
			list.ModifyAt(held, first);
		}
	}
	public static bool HasImagePrefix(string text) {
		if (text.Length >= 9 && text.Substring(0, 9).CompareTo("SUB_image") == 0) {
			return true;
		}
		return false;
	}
	public static void SortRankedAll(ObjectList list) {
		// For an empty list the right bound is -1, so QuickSortActors does no work.
		QuickSortActors(list, 0, list.CountNullSafe() - 1);
	}
	public static void SortRankedAllAlt(ObjectList list) {
		QuickSortSlots(list, 0, list.CountNullSafe() - 1);
	}
	public static void WriteFileUnderRoot(string fileName, sbyte[] data) {
		try {
			// Nothing is written when there is no player, and any exception from the store is
			// swallowed, so callers get no sign of failure.
			if (GameScreen.Player != null) {
				GameLauncher.StoreNativeBytes(GameScreen.Player.Name + fileName, data);
			}
		} catch (Exception) {
		}
	}
	/// <summary>
	/// Results fall in 0..359, with one exception: -360 gives 360 + 0 = 360, which the cosine and
	/// sine lookups send to index 0 in their last branch. For example, -30 becomes 330.
	/// </summary>
	public static int NormalizeDegrees(int angle) {
		if (angle >= 360) {
			angle %= 360;
		}
		if (angle < 0) {
			angle = 360 + angle % 360;
		}
		return angle;
	}
	/// <summary>
	/// Returns the shortest signed turn from one angle to the other; from 350 to 10 the raw
	/// difference is -340, which becomes 20.
	/// </summary>
	public static int WrapAngleDifference(int from, int to) {
		int difference = to - from;
		if (difference < -180) {
			return difference + 360;
		}
		if (difference > 180) {
			return difference - 360;
		}
		return difference;
	}
	public static bool RectOverlaps(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2) {
		// True when a left edge of one rectangle lies within the other's x span and a top edge
		// lies within the other's y span. Bounds are inclusive, except where y1 is tested against
		// the second rectangle, which is strict.
		if (x1 >= x2 && x1 <= x2 + w2 && y1 > y2 && y1 < y2 + h2 || (x2 >= x1 && x2 <= x1 + w1 && y2 >= y1 && y2 <= y1 + h1 || (x1 >= x2 && x1 <= x2 + w2 && y2 >= y1 && y2 <= y1 + h1 || x2 >= x1 && x2 <= x1 + w1 && y1 > y2 && y1 < y2 + h2))) {
			return true;
		}
		return false;
	}
	public static string FormatMinutesText(int minutes) {
		// 1440 gives "1" plus Strings.Day, and 90 gives "1" plus Strings.Hour. Exactly 60 stays in
		// minutes because the hour test is strict.
		if (minutes >= 1440) {
			return (minutes / 1440).ToString() + " " + Strings.Day;
		}
		if (minutes > 60) {
			return (minutes / 60).ToString() + " " + Strings.Hour;
		}
		return minutes.ToString() + " " + Strings.Minute;
	}
	public static bool IsInteger(string value) {
		try {
			// Null text, non-numeric text and values beyond the int range such as "2147483648" all
			// throw here, so each returns false.
			int.Parse(value);
			return true;
		} catch (Exception) {
			return false;
		}
	}
	public static void WriteFileUnderRootB(string fileName, sbyte[] data) {
		try {
			if (GameScreen.Player != null) {
				GameLauncher.StoreNativeBytes(GameScreen.Player.Name + fileName, data);
			}
		} catch (Exception) {
		}
	}
	/// <summary>
	/// The result is nonzero and may be negative. A bound of 1 or less becomes 2, and the loop
	/// redraws whenever it gets zero.
	/// </summary>
	public static int RandomPositiveNonZeroB(int value) {
		if (value <= 1) {
			value = 2;
		}
		int result = 0;
		while (result == 0) {
			result = RandomSource.NextInt(value);
			if (RandomWithSign(2) == 0) {
				result = -result;
			}
		}
		return result;
	}
	/// <summary>
	/// Moves low up past keys below the pivot and moves high down past keys above it, stopping at
	/// index 0. It swaps each out-of-place pair until the two cross, then swaps the pivot at right
	/// into low, which is the split point it returns.
	/// </summary>
	private static int PartitionActors(ObjectList list, int left, int right, int pivot) {
		int low = left - 1;
		int high = right;
		try {
			while (true) {
				if (((Actor3)list.LookupAt(low = low + 1)).SortKey >= pivot) {
					ObjectList current;
					int index;
					do {
						if (high <= 0) {
							break;
						}
						current = list;
						index = high - 1;
						high = index;
					} while (((Actor3)current.LookupAt(index)).SortKey > pivot);
					if (low >= high) {
						break;
					}
					SwapActors(list, low, high);
				}
			}
			SwapActors(list, low, right);
		} catch (Exception ex) {
			RuntimeUtils.ReportStatus("partitionIt Error message: " + ex.Message);
		}
		return low;
	}
	public static int IntegerSquareRootB(int value) {
		if (value <= 0) {
			return 0;
		}
		int estimate = (value + 1) / 2;
		int previous;
		do {
			previous = estimate;
			// Newton's step for the square root. For 100 the estimates go 50, 26, 14, 10, 10, and
			// the loop stops once two successive values differ by at most 1.
			estimate = estimate / 2 + value / (2 * estimate);
		} while (AbsoluteValueC(previous - estimate) > 1);
		return estimate;
	}
	private static int PartitionSlots(ObjectList list, int left, int right, int pivot) {
		int low = left - 1;
		int high = right;
		try {
			while (true) {
				if (((ItemSlot)list.LookupAt(low = low + 1)).Limit >= pivot) {
					ObjectList current;
					int index;
					do {
						if (high <= 0) {
							break;
						}
						current = list;
						index = high - 1;
						high = index;
					} while (((ItemSlot)current.LookupAt(index)).Limit > pivot);
					if (low >= high) {
						break;
					}
					SwapSlots(list, low, high);
				}
			}
			SwapSlots(list, low, right);
		} catch (Exception ex) {
			RuntimeUtils.ReportStatus("partitionItMemList Error message: " + ex.Message);
		}
		return low;
	}
	public static int AbsoluteValueC(int value) {
		if (value < 0) {
			return -value;
		}
		return value;
	}
	public static int ArcTangentQuadrant10(int dx, int dy) {
		int angle;
		if (dx != 0) {
			// The ratio is scaled by 1 << 10 to match TangentTable. With dx = -1 and dy = 1 the
			// ratio is 1024, the first entry at least that large is index 45, and the
			// second-quadrant branch gives 135.
			angle = FindIndexAtLeastC(AbsoluteValueC((dy << 10) / dx));
			if (dy >= 0 && dx < 0) {
				angle = 180 - angle;
			}
			if (dy < 0 && dx < 0) {
				angle = 180 + angle;
			}
			if (dy < 0 && dx >= 0) {
				angle = 360 - angle;
			}
		} else {
			// A zero dx with zero dy also returns 270.
			angle = dy > 0 ? 90 : 270;
		}
		return angle;
	}
	/// <summary>
	/// Returns null when there is no player; otherwise it reads the player-prefixed name.
	/// </summary>
	public static sbyte[] ReadFileUnderRootD(string fileName) {
		if (GameScreen.Player != null) {
			return GameLauncher.LoadBridgeBytes(GameScreen.Player.Name + fileName);
		}
		return null;
	}
	public static void BuildTablesShift10() {
		CosineTable = new short[91];
		TangentTable = new int[91];
		for (int i = 0; i <= 90; i++) {
			CosineTable[i] = SineTable[90 - i];
			// Only index 90 has a zero cosine. Its tangent is set to a large sentinel instead of
			// being divided by zero.
			if (CosineTable[i] == 0) {
				TangentTable[i] = 1000000000;
			} else {
				// Entries are sine over cosine shifted left by 10; index 45 gives 724 * 1024 / 724
				// = 1024.
				TangentTable[i] = (SineTable[i] << 10) / CosineTable[i];
			}
		}
	}
	public static int FindIndexAtLeastC(int value) {
		for (int i = 0; i <= 90; i++) {
			if (TangentTable[i] >= value) {
				return i;
			}
		}
		// Index 90 holds 1000000000, so 0 is returned only for values above that.
		return 0;
	}
	/// <summary>
	/// Indexed by whole degrees 0..90, rising from 0 to 1024. The cosine table reads this table in
	/// reverse.
	/// </summary>
	private static short[] SineTable = new short[]{0, 18, 36, 54, 71, 89, 107, 125, 143, 160, 178, 195, 213, 230, 248, 265, 282, 299, 316, 333, 350, 367, 384, 400, 416, 433, 449, 465, 481, 496, 512, 527, 543, 558, 573, 587, 602, 616, 630, 644, 658, 672, 685, 698, 711, 724, 737, 749, 761, 773, 784, 796, 807, 818, 828, 839, 849, 859, 868, 878, 887, 896, 904, 912, 920, 928, 935, 943, 949, 956, 962, 968, 974, 979, 984, 989, 994, 998, 1002, 1005, 1008, 1011, 1014, 1016, 1018, 1020, 1022, 1023, 1023, 1024, 1024};
	public static NamedTable Session = new NamedTable();
	/// <summary>
	/// Shared by every random helper in this class.
	/// </summary>
	public static Arithmetic RandomSource = new Arithmetic();
	public static long AbsoluteValueLongC(long value) {
		if (value < 0L) {
			return -value;
		}
		return value;
	}
	private static void QuickSortActors(ObjectList list, int left, int right) {
		try {
			if (right - left > 0) {
				// Sorts ascending by SortKey. Exceptions are reported rather than rethrown, which
				// can leave the list partly sorted.
				int pivot = ((Actor3)list.LookupAt(right)).SortKey;
				int split = PartitionActors(list, left, right, pivot);
				QuickSortActors(list, left, split - 1);
				QuickSortActors(list, split + 1, right);
			}
		} catch (Exception ex) {
			RuntimeUtils.ReportStatus("recQuickSort Error message: " + ex.Message);
		}
	}
	private static void QuickSortSlots(ObjectList list, int left, int right) {
		try {
			if (right - left > 0) {
				// Same scheme as QuickSortActors, keyed on ItemSlot.Limit.
				int pivot = ((ItemSlot)list.LookupAt(right)).Limit;
				int split = PartitionSlots(list, left, right, pivot);
				QuickSortSlots(list, left, split - 1);
				QuickSortSlots(list, split + 1, right);
			}
		} catch (Exception ex) {
			RuntimeUtils.ReportStatus("recQuickSortMemList Error message: " + ex.Message);
		}
	}
	public static int RandomWithSign(int min, int max) {
		// When max does not exceed min, max is raised to min + 1, so the span passed to NextInt is
		// at least 1.
		if (max <= min) {
			max = min + 1;
		}
		return min + RandomSource.NextInt(max - min);
	}
	public static bool RectOverlaps(BoatWakeEffect first, BoatWakeEffect second) {
		return RectOverlaps(first.MoveTargetX, first.MoveTargetY, first.MoveSpeed, first.MoveStep, second.MoveTargetX, second.MoveTargetY, second.MoveSpeed, second.MoveStep);
	}
	public static int RandomWithSign(int value) {
		// Bounds of 1 or less short-circuit to 0 without touching RandomSource.
		if (value <= 1) {
			return 0;
		}
		return RandomSource.NextInt(value);
	}
	public static long AbsoluteValueLongB(long value) {
		if (value < 0L) {
			return -value;
		}
		return value;
	}
	private static void SwapActors(ObjectList list, int first, int second) {
		object held = list.LookupAt(second);
		if (((Actor3)list.LookupAt(second)).SortKey != ((Actor3)list.LookupAt(first)).SortKey) {
			list.ModifyAt(list.LookupAt(first), second);
			list.ModifyAt(held, first);
		}
	}
	public static sbyte[] ReadFileBytesC(string fileName) {
		// Unlike the other reads, this one adds no player-name prefix.
		return GameLauncher.LoadBridgeBytes(fileName);
	}
	public static sbyte[] ReadFileUnderRootE(string fileName) {
		if (GameScreen.Player != null) {
			return GameLauncher.LoadBridgeBytes(GameScreen.Player.Name + fileName);
		}
		return null;
	}
	public static int CosineLookupDegrees(int angle) {
		angle = NormalizeDegrees(angle);
		if (angle >= 0 && angle < 90) {
			// Cosine is read from the reflected index in each quadrant; 120 gives -CosineTable[60]
			// = -SineTable[30] = -512.
			return CosineTable[angle];
		}
		if (angle >= 90 && angle < 180) {
			return -CosineTable[180 - angle];
		}
		if (angle >= 180 && angle < 270) {
			return -CosineTable[angle - 180];
		}
		return CosineTable[360 - angle];
	}
	public static int SumAbsDeltasG(int x1, int y1, int x2, int y2) {
		// Sum of absolute axis differences; (1,2) and (4,-2) give 3 + 4 = 7.
		return AbsoluteValueC(x1 - x2) + AbsoluteValueC(y1 - y2);
	}
	public static int TangentLookupQuadrant(int angle) {
		// Expects an angle already in 0..360 because, unlike the sine and cosine lookups, this
		// does not call NormalizeDegrees. Exactly 90 gives -1000000000.
		if (angle >= 0 && angle < 90) {
			return TangentTable[angle];
		}
		if (angle >= 90 && angle < 180) {
			return -TangentTable[180 - angle];
		}
		if (angle >= 180 && angle < 270) {
			return TangentTable[angle - 180];
		}
		return -TangentTable[360 - angle];
	}
	public static void WriteFileSafeG(string fileName, sbyte[] data) {
		try {
			GameLauncher.StoreNativeBytes(fileName, data);
		} catch (Exception) {
		}
	}
	public static int RandomSignedInRangeC(int min, int max) {
		if (max <= min) {
			max = min + 1;
		}
		int result = min + RandomSource.NextInt(max - min);
		// The range is chosen before the sign, so a min of 0 can still yield 0.
		if (RandomWithSign(2) == 0) {
			result = -result;
		}
		return result;
	}
	public static int SineLookupDegrees(int angle) {
		angle = NormalizeDegrees(angle);
		if (angle >= 0 && angle < 90) {
			return SineTable[angle];
		}
		if (angle >= 90 && angle < 180) {
			// 210 falls in the third branch and gives -SineTable[30] = -512.
			return SineTable[180 - angle];
		}
		if (angle >= 180 && angle < 270) {
			return -SineTable[angle - 180];
		}
		return -SineTable[360 - angle];
	}
}
