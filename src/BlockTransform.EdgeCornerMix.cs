public partial class BlockTransform : ColorUtil
{
	/// <summary>
	/// Fills a 4x4 block of output whose top-left cell is at offset, with rows stride entries
	/// apart. Output needs at least offset + 3*stride + 4 entries; for example, offset 10 and
	/// stride 8 write 10–13, 18–21, 26–29 and 34–37. A stride below 4 makes rows overlap, and later
	/// writes win. Every cell mixes neighbours[4] with two of entries 1, 3, 5 and 7. The pattern
	/// mirrors left to right (3 with 5) and top to bottom (1 with 7).
	/// </summary>
	private static void WriteEdgeMixBlock(int[] output, int offset, int stride, int[] neighbours)
	{
		// Corner cells use MixTripleUlna, other border cells MixTripleThorn, and the inner 2x2
		// MixTripleJuno. In the top and bottom rows the second argument is 1 or 7; down the left
		// and right columns it is 3 or 5.
		output[offset] = ByteLaneMixer.MixTripleUlna(neighbours[4], neighbours[1], neighbours[3]);
		output[offset + 1] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[1], neighbours[3]);
		output[offset + 2] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[1], neighbours[5]);
		output[offset + 3] = ByteLaneMixer.MixTripleUlna(neighbours[4], neighbours[1], neighbours[5]);
		output[offset + stride] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[3], neighbours[1]);
		output[offset + stride + 1] = ByteLaneMixer.MixTripleJuno(neighbours[4], neighbours[3], neighbours[1]);
		output[offset + stride + 2] = ByteLaneMixer.MixTripleJuno(neighbours[4], neighbours[5], neighbours[1]);
		output[offset + stride + 3] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[5], neighbours[1]);
		output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[3], neighbours[7]);
		output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleJuno(neighbours[4], neighbours[3], neighbours[7]);
		output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleJuno(neighbours[4], neighbours[5], neighbours[7]);
		output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[5], neighbours[7]);
		output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleUlna(neighbours[4], neighbours[7], neighbours[3]);
		output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[7], neighbours[3]);
		output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[7], neighbours[5]);
		output[offset + stride + stride + stride + 3] = ByteLaneMixer.MixTripleUlna(neighbours[4], neighbours[7], neighbours[5]);
	}

	/// <summary>
	/// Uses the same 4x4 layout but reads the corner entries of neighbours: the top-left quadrant
	/// reads 0, top-right 2, bottom-left 6 and bottom-right 8. Entries 3 and 5 appear only in the
	/// middle cells of the outer columns, and 1 and 7 are never read. Neighbours needs at least
	/// nine entries.
	/// </summary>
	private static void WriteCornerMixBlock(int[] output, int offset, int stride, int[] neighbours)
	{
		// The top and bottom rows use only two-argument blends, with Zephyr at the outer cells and
		// Flint at the inner ones.
		output[offset] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[0]);
		output[offset + 1] = ByteLaneMixer.BlendPairFlint(neighbours[4], neighbours[0]);
		output[offset + 2] = ByteLaneMixer.BlendPairFlint(neighbours[4], neighbours[2]);
		output[offset + 3] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[2]);
		// In the middle rows, border cells use MixTripleThorn with the side entry and then the
		// diagonal, while inner cells use BlendPairKestrel with the diagonal alone.
		output[offset + stride] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[3], neighbours[0]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[0]);
		output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[2]);
		output[offset + stride + 3] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[5], neighbours[2]);
		output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[3], neighbours[6]);
		output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[6]);
		output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[8]);
		output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[5], neighbours[8]);
		output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[6]);
		output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairFlint(neighbours[4], neighbours[6]);
		output[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairFlint(neighbours[4], neighbours[8]);
		output[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[8]);
	}

	/// <summary>
	/// The right two columns repeat exactly the calls WriteEdgeMixBlock makes for those cells. The
	/// left two columns blend neighbours[4] with only entry 1 (top rows) or entry 7 (bottom rows).
	/// Entry 3 is never read, so the block is not left-right symmetric.
	/// </summary>
	private static void WriteVerticalMixBlock(int[] output, int offset, int stride, int[] neighbours)
	{
		// Both left cells of each row get the same call and so hold equal values: Zephyr on the
		// outer rows, Kestrel on the inner ones.
		output[offset] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[1]);
		output[offset + 1] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[1]);
		output[offset + 2] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[1], neighbours[5]);
		output[offset + 3] = ByteLaneMixer.MixTripleUlna(neighbours[4], neighbours[1], neighbours[5]);
		output[offset + stride] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[1]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[1]);
		output[offset + stride + 2] = ByteLaneMixer.MixTripleJuno(neighbours[4], neighbours[5], neighbours[1]);
		output[offset + stride + 3] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[5], neighbours[1]);
		output[offset + stride + stride] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[7]);
		output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(neighbours[4], neighbours[7]);
		output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleJuno(neighbours[4], neighbours[5], neighbours[7]);
		output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[5], neighbours[7]);
		output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[7]);
		output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairZephyr(neighbours[4], neighbours[7]);
		output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(neighbours[4], neighbours[7], neighbours[5]);
		output[offset + stride + stride + stride + 3] = ByteLaneMixer.MixTripleUlna(neighbours[4], neighbours[7], neighbours[5]);
	}
}
