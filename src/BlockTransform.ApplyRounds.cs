public partial class BlockTransform : ColorUtil
{
	/// <summary>
	/// Writes one pass of ByteLaneMixer results into output, where a cell at row r and column c
	/// sits at offset + r * stride + c, for rows 0 to 3. Each value is computed from entries of
	/// neighbors, and index 8 is read, so neighbors must hold at least nine values. Columns reach
	/// +8 on row 2 and +5 on rows 1 and 3, so output.Length must exceed both offset + 2 * stride +
	/// 8 and offset + 3 * stride + 5. With stride 8 and offset 0 that means a length of at least
	/// 30; otherwise an IndexOutOfRangeException is thrown.
	/// </summary>
	private static void ApplyRoundOne(int[] output, int offset, int stride, int[] neighbors)
	{
		output[offset] = ByteLaneMixer.MixTripleCoral(neighbors[3], neighbors[0], neighbors[0]);
		output[offset] = ByteLaneMixer.MixTripleSpire(neighbors[4], neighbors[1], neighbors[1]);
		output[offset + 2] = ByteLaneMixer.BlendPairSage(neighbors[7], neighbors[1]);
		output[offset] = ByteLaneMixer.BlendPairSage(neighbors[8], neighbors[0]);
		output[offset + stride] = ByteLaneMixer.MixTripleThorn(neighbors[7], neighbors[2], neighbors[1]);
		output[offset + stride + 1] = ByteLaneMixer.MixTripleQuince(neighbors[7], neighbors[8], neighbors[0]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairNorth(neighbors[7], neighbors[1]);
		output[offset + stride + 5] = ByteLaneMixer.BlendPairTide(neighbors[5], neighbors[0]);
		output[offset + stride * 2] = ByteLaneMixer.MixTripleShale(neighbors[4], neighbors[7], neighbors[8]);
		output[offset + stride * 2] = ByteLaneMixer.MixTripleLichen(neighbors[0], neighbors[1], neighbors[5]);
		output[offset + stride * 2 + 1] = ByteLaneMixer.BlendPairKestrel(neighbors[6], neighbors[1]);
		output[offset + stride * 2 + 8] = ByteLaneMixer.BlendPairKestrel(neighbors[1], neighbors[4]);
		output[offset + stride * 3] = ByteLaneMixer.MixTripleRaven(neighbors[6], neighbors[2], neighbors[6]);
		output[offset + stride * 3 + 1] = ByteLaneMixer.MixTripleAlder(neighbors[3], neighbors[4], neighbors[2]);
		output[offset + stride * 3 + 1] = ByteLaneMixer.BlendPairSage(neighbors[0], neighbors[6]);
		output[offset + stride * 3 + 5] = ByteLaneMixer.BlendPairZephyr(neighbors[3], neighbors[4]);
	}

	/// <summary>
	/// Forwards to the ten-argument ExpandBlock with the trailing arguments fixed at 48, 7, 6, 0,
	/// false and false, so callers pass only the two buffers and the dimensions. Changing those
	/// literals changes the result of every call made through this overload.
	/// </summary>
	public static void ExpandBlock(int[] source, int[] output, int width, int height)
	{
		BlockTransform.ExpandBlock(source, output, width, height, 48, 7, 6, 0, false, false);
	}

	/// <summary>
	/// Fills a full 4 by 4 tile, with row r and column c landing at offset + r * stride + c. With
	/// stride 8 and offset 4 it writes indices 4-7, 12-15, 20-23 and 28-31. output.Length must
	/// exceed offset + 3 * stride + 3. If stride is below 4 the rows overlap: with stride 3, row 1
	/// starts at index 3, so its first write replaces row 0's last cell. Every call passes
	/// neighbors[4] first, entries 3 and 5 are never read, and the layout is mirrored left to right
	/// and top to bottom.
	/// </summary>
	private static void ApplyRoundTwo(int[] output, int offset, int stride, int[] neighbors)
	{
		// In this row the corner cells blend the centre with the nearest corner entry, 0 or 2. The
		// two middle cells use a three-input mix that also takes neighbors[1].
		output[offset] = ByteLaneMixer.BlendPairZephyr(neighbors[4], neighbors[0]);
		output[offset + 1] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[1], neighbors[0]);
		output[offset + 2] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[1], neighbors[2]);
		output[offset + 3] = ByteLaneMixer.BlendPairZephyr(neighbors[4], neighbors[2]);
		// Rows 1 and 2 use only two-input blends: Flint in the outer columns and Kestrel in the
		// inner ones. They switch from corner entries 0 and 2 to 6 and 8 at row 2, so each quarter
		// of the tile draws on one corner entry besides the centre.
		output[offset + stride] = ByteLaneMixer.BlendPairFlint(neighbors[4], neighbors[0]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[0]);
		output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[2]);
		output[offset + stride + 3] = ByteLaneMixer.BlendPairFlint(neighbors[4], neighbors[2]);
		output[offset + stride * 2] = ByteLaneMixer.BlendPairFlint(neighbors[4], neighbors[6]);
		output[offset + stride * 2 + 1] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[6]);
		output[offset + stride * 2 + 2] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[8]);
		output[offset + stride * 2 + 3] = ByteLaneMixer.BlendPairFlint(neighbors[4], neighbors[8]);
		// The last row mirrors row 0 vertically, with entries 6, 7 and 8 taking the places of 0, 1
		// and 2.
		output[offset + stride * 3] = ByteLaneMixer.BlendPairZephyr(neighbors[4], neighbors[6]);
		output[offset + stride * 3 + 1] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[7], neighbors[6]);
		output[offset + stride * 3 + 2] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[7], neighbors[8]);
		output[offset + stride * 3 + 3] = ByteLaneMixer.BlendPairZephyr(neighbors[4], neighbors[8]);
	}

	/// <summary>
	/// Uses the same offset + row * stride + column addressing over rows 0 to 3. Columns reach +7
	/// on row 3 and +5 on row 1, so output.Length must exceed offset + 3 * stride + 7; with stride
	/// 8 and offset 0 the length must be at least 32. Unlike rounds two and five, the calls here do
	/// not all lead with neighbors[4].
	/// </summary>
	private static void ApplyRoundThree(int[] output, int offset, int stride, int[] neighbors)
	{
		output[offset] = ByteLaneMixer.BlendPairOpal(neighbors[1], neighbors[0]);
		output[offset + 1] = ByteLaneMixer.BlendPairFlint(neighbors[1], neighbors[1]);
		output[offset + 2] = ByteLaneMixer.BlendPairRain(neighbors[5], neighbors[5]);
		output[offset + 2] = ByteLaneMixer.BlendPairHeath(neighbors[4], neighbors[2]);
		output[offset + stride] = ByteLaneMixer.MixTripleZinnia(neighbors[1], neighbors[3], neighbors[0]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairBirch(neighbors[5], neighbors[1]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[4]);
		output[offset + stride + 5] = ByteLaneMixer.MixTripleShale(neighbors[2], neighbors[4], neighbors[5]);
		output[offset + stride * 2] = ByteLaneMixer.MixTripleRill(neighbors[6], neighbors[7], neighbors[3]);
		output[offset + stride * 2] = ByteLaneMixer.BlendPairTide(neighbors[8], neighbors[0]);
		output[offset + stride * 2 + 1] = ByteLaneMixer.BlendPairBasil(neighbors[1], neighbors[5]);
		output[offset + stride * 2 + 3] = ByteLaneMixer.BlendPairLotus(neighbors[6], neighbors[1]);
		output[offset + stride * 3] = ByteLaneMixer.BlendPairCedar(neighbors[6], neighbors[5]);
		output[offset + stride * 3 + 1] = ByteLaneMixer.BlendPairHarbor(neighbors[2], neighbors[7]);
		output[offset + stride * 3 + 7] = ByteLaneMixer.BlendPairBasil(neighbors[2], neighbors[6]);
		output[offset + stride * 3 + 3] = ByteLaneMixer.BlendPairPine(neighbors[4], neighbors[7]);
	}

	/// <summary>
	/// Writes into rows 0 to 3. Some row-3 cells are addressed as stride * 2 + stride and others as
	/// stride * 3, which give the same index. The furthest write is offset + 3 * stride + 8, so
	/// output.Length must exceed it; with stride 8 and offset 0 that is a length of at least 33.
	/// </summary>
	private static void ApplyRoundFour(int[] output, int offset, int stride, int[] neighbors)
	{
		output[offset] = ByteLaneMixer.MixTripleIsle(neighbors[2], neighbors[1], neighbors[0]);
		output[offset] = ByteLaneMixer.MixTripleThorn(neighbors[0], neighbors[1], neighbors[2]);
		output[offset + 1] = ByteLaneMixer.MixTripleThorn(neighbors[1], neighbors[0], neighbors[0]);
		output[offset + 1] = ByteLaneMixer.MixTripleOre(neighbors[6], neighbors[1], neighbors[0]);
		output[offset + stride] = ByteLaneMixer.MixTripleShale(neighbors[7], neighbors[7], neighbors[0]);
		output[offset + stride] = ByteLaneMixer.MixTripleWren(neighbors[8], neighbors[1], neighbors[0]);
		output[offset + stride] = ByteLaneMixer.MixTripleQuince(neighbors[8], neighbors[8], neighbors[0]);
		output[offset + stride + 1] = ByteLaneMixer.MixTripleSpire(neighbors[7], neighbors[7], neighbors[0]);
		output[offset + stride * 2] = ByteLaneMixer.MixTripleZinnia(neighbors[3], neighbors[0], neighbors[1]);
		output[offset + stride * 2 + 1] = ByteLaneMixer.BlendPairBirch(neighbors[3], neighbors[4]);
		output[offset + stride * 2] = ByteLaneMixer.BlendPairUpland(neighbors[4], neighbors[4]);
		output[offset + stride * 2 + 3] = ByteLaneMixer.MixTripleAlder(neighbors[2], neighbors[4], neighbors[8]);
		output[offset + stride * 2 + stride] = ByteLaneMixer.BlendPairOnyx(neighbors[3], neighbors[3]);
		output[offset + stride * 2 + stride] = ByteLaneMixer.BlendPairFlint(neighbors[5], neighbors[8]);
		output[offset + stride * 3 + 5] = ByteLaneMixer.BlendPairLark(neighbors[7], neighbors[0]);
		output[offset + stride * 3 + 8] = ByteLaneMixer.BlendPairAmber(neighbors[6], neighbors[7]);
	}

	/// <summary>
	/// Fills a full 4 by 4 tile the same way as round two, with neighbors[4] leading every call, so
	/// output.Length must exceed offset + 3 * stride + 3. It reads only entries 1, 3, 4, 7 and 8.
	/// The top-right quarter pairs the centre with neighbors[1] alone, the bottom-right cells bring
	/// in neighbors[8], and every cell in the two left columns mixes in neighbors[3].
	/// </summary>
	private static void ApplyRoundFive(int[] output, int offset, int stride, int[] neighbors)
	{
		// The two left corners use MixTripleUlna instead of Thorn, taking neighbors[1] at the top
		// and neighbors[7] at the bottom as the second input.
		output[offset] = ByteLaneMixer.MixTripleUlna(neighbors[4], neighbors[1], neighbors[3]);
		output[offset + 1] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[1], neighbors[3]);
		output[offset + 2] = ByteLaneMixer.BlendPairZephyr(neighbors[4], neighbors[1]);
		output[offset + 3] = ByteLaneMixer.BlendPairZephyr(neighbors[4], neighbors[1]);
		output[offset + stride] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[3], neighbors[1]);
		output[offset + stride + 1] = ByteLaneMixer.MixTripleJuno(neighbors[4], neighbors[3], neighbors[1]);
		output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[1]);
		output[offset + stride + 3] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[1]);
		output[offset + stride * 2] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[3], neighbors[7]);
		output[offset + stride * 2 + 1] = ByteLaneMixer.MixTripleJuno(neighbors[4], neighbors[3], neighbors[7]);
		output[offset + stride * 2 + 2] = ByteLaneMixer.BlendPairKestrel(neighbors[4], neighbors[8]);
		output[offset + stride * 2 + 3] = ByteLaneMixer.BlendPairFlint(neighbors[4], neighbors[8]);
		output[offset + stride * 3] = ByteLaneMixer.MixTripleUlna(neighbors[4], neighbors[7], neighbors[3]);
		output[offset + stride * 3 + 1] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[7], neighbors[3]);
		output[offset + stride * 3 + 2] = ByteLaneMixer.MixTripleThorn(neighbors[4], neighbors[7], neighbors[8]);
		output[offset + stride * 3 + 3] = ByteLaneMixer.BlendPairZephyr(neighbors[4], neighbors[8]);
	}

	/// <summary>
	/// Writes into rows 0 to 3 with columns up to +6 on rows 0 and 2, +4 on row 1 and +5 on row 3.
	/// output.Length must exceed both offset + 2 * stride + 6 and offset + 3 * stride + 5; with
	/// stride 8 and offset 0 the length must be at least 30. Index 8 is read, so neighbors needs
	/// nine entries here as well.
	/// </summary>
	private static void ApplyRoundSix(int[] output, int offset, int stride, int[] neighbors)
	{
		output[offset] = ByteLaneMixer.MixTripleIsle(neighbors[0], neighbors[0], neighbors[0]);
		output[offset + 1] = ByteLaneMixer.MixTripleZinnia(neighbors[5], neighbors[1], neighbors[2]);
		output[offset + 2] = ByteLaneMixer.MixTripleAlder(neighbors[2], neighbors[1], neighbors[7]);
		output[offset + 6] = ByteLaneMixer.MixTripleXenon(neighbors[6], neighbors[0], neighbors[5]);
		output[offset + stride] = ByteLaneMixer.MixTripleSpire(neighbors[3], neighbors[2], neighbors[1]);
		output[offset + stride] = ByteLaneMixer.MixTripleJuno(neighbors[7], neighbors[6], neighbors[0]);
		output[offset + stride] = ByteLaneMixer.MixTripleLichen(neighbors[5], neighbors[3], neighbors[0]);
		output[offset + stride + 4] = ByteLaneMixer.MixTripleShale(neighbors[3], neighbors[0], neighbors[1]);
		output[offset + stride * 2] = ByteLaneMixer.BlendPairOnyx(neighbors[6], neighbors[8]);
		output[offset + stride * 2 + 1] = ByteLaneMixer.BlendPairAsh(neighbors[6], neighbors[6]);
		output[offset + stride * 2 + 6] = ByteLaneMixer.BlendPairUpland(neighbors[7], neighbors[2]);
		output[offset + stride * 2 + 6] = ByteLaneMixer.MixTripleAlder(neighbors[1], neighbors[4], neighbors[3]);
		output[offset + stride * 3] = ByteLaneMixer.BlendPairClover(neighbors[5], neighbors[8]);
		output[offset + stride * 3 + 1] = ByteLaneMixer.BlendPairUpland(neighbors[1], neighbors[0]);
		output[offset + stride * 3 + 3] = ByteLaneMixer.BlendPairDune(neighbors[5], neighbors[6]);
		output[offset + stride * 3 + 5] = ByteLaneMixer.BlendPairCedar(neighbors[6], neighbors[1]);
	}

	/// <summary>
	/// Some column offsets are written as sums, such as 1 + 4 and 2 + 6, which evaluate to 5 and 8.
	/// The furthest writes are offset + 2 * stride + 8 and offset + 3 * stride + 5, so with stride
	/// 8 and offset 0 output.Length must be at least 30. Like every round, this one reads
	/// neighbors[8] and writes only into output, never into neighbors.
	/// </summary>
	private static void ApplyRoundSeven(int[] output, int offset, int stride, int[] neighbors)
	{
		output[offset] = ByteLaneMixer.BlendPairFern(neighbors[5], neighbors[1]);
		output[offset] = ByteLaneMixer.BlendPairRain(neighbors[4], neighbors[0]);
		output[offset + 1 + 4] = ByteLaneMixer.BlendPairFlint(neighbors[3], neighbors[0]);
		output[offset + 2 + 6] = ByteLaneMixer.BlendPairLotus(neighbors[2], neighbors[2]);
		output[offset + stride] = ByteLaneMixer.MixTripleZinnia(neighbors[8], neighbors[2], neighbors[1]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairNorth(neighbors[4], neighbors[1]);
		output[offset + stride + 4 + 1] = ByteLaneMixer.BlendPairUpland(neighbors[7], neighbors[4]);
		output[offset + stride + 2 + 4] = ByteLaneMixer.MixTripleThorn(neighbors[2], neighbors[5], neighbors[1]);
		output[offset + stride * 2] = ByteLaneMixer.MixTripleShale(neighbors[7], neighbors[1], neighbors[3]);
		output[offset + stride * 2] = ByteLaneMixer.BlendPairEmber(neighbors[2], neighbors[8]);
		output[offset + stride * 2 + 8] = ByteLaneMixer.BlendPairAsh(neighbors[3], neighbors[5]);
		output[offset + stride * 2 + 5] = ByteLaneMixer.MixTripleSpire(neighbors[7], neighbors[4], neighbors[8]);
		output[offset + stride * 3] = ByteLaneMixer.BlendPairElm(neighbors[8], neighbors[2]);
		output[offset + stride * 3] = ByteLaneMixer.BlendPairPebble(neighbors[8], neighbors[6]);
		output[offset + stride * 3] = ByteLaneMixer.BlendPairPebble(neighbors[4], neighbors[2]);
		output[offset + stride * 3 + 5] = ByteLaneMixer.BlendPairOnyx(neighbors[6], neighbors[8]);
	}
}
