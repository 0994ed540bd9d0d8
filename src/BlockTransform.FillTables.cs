public partial class BlockTransform : ColorUtil {

	/// <summary>
	/// Writes sixteen assignments into a four-row block of the flat array table, where row r begins
	/// at offset + r*stride. Each value comes from a ByteLaneMixer call on two or three entries of
	/// source, which needs at least nine elements because indices up to 8 are read. Only the
	/// addressed cells change, and the rest keep whatever the caller left there. The widest reach
	/// is offset + stride + 6, and the last row stops at offset + 3*stride + 4.
	/// </summary>
	private static void FillTableAlpha(int[] table, int offset, int stride, int[] source) {
		// Row zero starts exactly at offset. No bounds are checked here, so a negative offset or a
		// block past the end of table throws IndexOutOfRangeException.
		table[offset] = ByteLaneMixer.BlendPairNova(source[7], source[0]);
		table[offset + 1] = ByteLaneMixer.MixTripleShale(source[1], source[0], source[1]);
		table[offset + 4] = ByteLaneMixer.MixTripleShale(source[7], source[1], source[3]);
		table[offset + 4] = ByteLaneMixer.MixTripleMesa(source[3], source[1], source[5]);
		// With offset 10 and stride 16 this is index 26, the first cell of row one, and the next
		// rows begin at 42 and 58.
		table[offset + stride] = ByteLaneMixer.BlendPairPebble(source[7], source[0]);
		table[offset + stride + 1] = ByteLaneMixer.BlendPairBirch(source[1], source[0]);
		table[offset + stride + 0] = ByteLaneMixer.MixTripleJuno(source[4], source[1], source[1]);
		table[offset + stride + 6] = ByteLaneMixer.MixTripleZinnia(source[6], source[3], source[0]);
		// Rows two and three are addressed by adding stride repeatedly, so offset + stride +
		// stride is the same index as offset + 2*stride.
		table[offset + stride + stride] = ByteLaneMixer.BlendPairUpland(source[8], source[5]);
		table[offset + stride + stride + 0] = ByteLaneMixer.BlendPairUpland(source[7], source[5]);
		table[offset + stride + stride + 3] = ByteLaneMixer.MixTripleWren(source[1], source[6], source[3]);
		table[offset + stride + stride + 3] = ByteLaneMixer.MixTripleShale(source[6], source[7], source[2]);
		table[offset + stride + stride + stride] = ByteLaneMixer.BlendPairNova(source[7], source[1]);
		table[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairOnyx(source[4], source[6]);
		table[offset + stride + stride + stride + 4] = ByteLaneMixer.MixTripleRill(source[1], source[1], source[6]);
		table[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleXenon(source[8], source[7], source[4]);
	}

	/// <summary>
	/// Uses the same four-row layout as FillTableAlpha but a different choice of mixers and source
	/// entries, with source read up to index 8. Its widest reach is in row two, at offset +
	/// 2*stride + 7, while the last row stops at offset + 3*stride + 3. Rows stay separate only
	/// when stride is larger than every column offset used, which here means more than 7.
	/// </summary>
	private static void FillTableBeta(int[] table, int offset, int stride, int[] source) {
		table[offset] = ByteLaneMixer.BlendPairFern(source[2], source[1]);
		table[offset + 1] = ByteLaneMixer.MixTripleSpire(source[3], source[1], source[0]);
		table[offset + 6] = ByteLaneMixer.MixTripleRill(source[1], source[1], source[6]);
		table[offset + 1] = ByteLaneMixer.MixTripleXenon(source[4], source[0], source[6]);
		table[offset + stride] = ByteLaneMixer.BlendPairVale(source[8], source[1]);
		table[offset + stride + 1] = ByteLaneMixer.BlendPairNorth(source[6], source[1]);
		table[offset + stride + 2] = ByteLaneMixer.MixTripleLichen(source[6], source[4], source[0]);
		table[offset + stride + 0] = ByteLaneMixer.MixTripleThorn(source[8], source[8], source[1]);
		table[offset + stride + stride] = ByteLaneMixer.BlendPairAsh(source[2], source[0]);
		table[offset + stride + stride + 1] = ByteLaneMixer.BlendPairNorth(source[6], source[1]);
		table[offset + stride + stride + 5] = ByteLaneMixer.MixTripleLichen(source[4], source[4], source[6]);
		table[offset + stride + stride + 7] = ByteLaneMixer.MixTripleShale(source[5], source[8], source[1]);
		table[offset + stride + stride + stride] = ByteLaneMixer.BlendPairFern(source[6], source[4]);
		table[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairClover(source[1], source[6]);
		table[offset + stride + stride + stride + 3] = ByteLaneMixer.MixTripleShale(source[1], source[0], source[2]);
		table[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleMesa(source[1], source[8], source[0]);
	}

	/// <summary>
	/// Reads source up to index 8 and uses columns up to 8 in row zero and up to 7 in rows one and
	/// three. The row-major layout therefore keeps rows apart only when stride is at least 9.
	/// Several calls pass the same source entry in two argument positions.
	/// </summary>
	private static void FillTableGamma(int[] table, int offset, int stride, int[] source) {
		table[offset] = ByteLaneMixer.MixTripleYarn(source[6], source[1], source[8]);
		table[offset + 1] = ByteLaneMixer.MixTripleRill(source[7], source[0], source[6]);
		table[offset + 8] = ByteLaneMixer.MixTripleThorn(source[6], source[0], source[8]);
		table[offset + 1] = ByteLaneMixer.BlendPairElm(source[3], source[8]);
		table[offset + stride] = ByteLaneMixer.MixTripleRill(source[7], source[7], source[0]);
		table[offset + stride + 0] = ByteLaneMixer.MixTripleQuince(source[3], source[5], source[0]);
		table[offset + stride + 7] = ByteLaneMixer.BlendPairNorth(source[0], source[7]);
		// Both arguments are source[2], so BlendPairPebble receives one value twice.
		table[offset + stride + 6] = ByteLaneMixer.BlendPairPebble(source[2], source[2]);
		table[offset + stride + stride] = ByteLaneMixer.MixTripleSpire(source[3], source[4], source[0]);
		table[offset + stride + stride + 0] = ByteLaneMixer.MixTripleWren(source[0], source[6], source[3]);
		table[offset + stride + stride + 3] = ByteLaneMixer.BlendPairBasil(source[1], source[7]);
		table[offset + stride + stride + 4] = ByteLaneMixer.BlendPairSable(source[6], source[3]);
		// The last row starts at offset + 3*stride. With offset 0 and stride 9 that is index 27,
		// and the column-7 write at the end of this method lands at 34.
		table[offset + stride + stride + stride] = ByteLaneMixer.MixTripleEcho(source[6], source[8], source[3]);
		table[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleAlder(source[3], source[6], source[6]);
		table[offset + stride + stride + stride + 4] = ByteLaneMixer.MixTripleThorn(source[0], source[1], source[4]);
		table[offset + stride + stride + stride + 7] = ByteLaneMixer.BlendPairCedar(source[3], source[1]);
	}

	/// <summary>
	/// Touches columns 0, 1 and 7 of row zero, 0 and 7 of row one, 0, 3 and 6 of row two, and 0, 3
	/// and 7 of row three. source[8] is read only in the BlendPairBasil call on row one, but that
	/// still means source needs nine elements.
	/// </summary>
	private static void FillTableDelta(int[] table, int offset, int stride, int[] source) {
		table[offset] = ByteLaneMixer.BlendPairElm(source[3], source[0]);
		table[offset + 1] = ByteLaneMixer.BlendPairSable(source[5], source[0]);
		table[offset + 7] = ByteLaneMixer.BlendPairSable(source[3], source[7]);
		table[offset + 7] = ByteLaneMixer.BlendPairCedar(source[3], source[7]);
		table[offset + stride] = ByteLaneMixer.MixTripleSpire(source[3], source[3], source[0]);
		table[offset + stride + 0] = ByteLaneMixer.BlendPairUpland(source[2], source[0]);
		table[offset + stride + 0] = ByteLaneMixer.BlendPairBasil(source[8], source[5]);
		table[offset + stride + 7] = ByteLaneMixer.MixTripleThorn(source[2], source[2], source[7]);
		table[offset + stride + stride] = ByteLaneMixer.MixTripleShale(source[5], source[2], source[2]);
		table[offset + stride + stride + 0] = ByteLaneMixer.BlendPairBasil(source[7], source[3]);
		table[offset + stride + stride + 6] = ByteLaneMixer.BlendPairQuill(source[5], source[5]);
		table[offset + stride + stride + 3] = ByteLaneMixer.MixTripleZinnia(source[5], source[5], source[2]);
		// Row three reaches offset + 3*stride + 7. For offset 0 and stride 8 that is index 31, so
		// a table of 32 ints holds the block exactly.
		table[offset + stride + stride + stride] = ByteLaneMixer.BlendPairOnyx(source[3], source[4]);
		table[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairDune(source[4], source[5]);
		table[offset + stride + stride + stride + 7] = ByteLaneMixer.BlendPairLark(source[0], source[3]);
		table[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairFern(source[6], source[2]);
	}

	/// <summary>
	/// The farthest write is row three, column 8, at offset + 3*stride + 8. Together with
	/// FillTableZeta, this is the largest end index of these fill methods, and the length of table
	/// must exceed it. Source is read from index 0 to 8.
	/// </summary>
	private static void FillTableEpsilon(int[] table, int offset, int stride, int[] source) {
		table[offset] = ByteLaneMixer.BlendPairZephyr(source[8], source[1]);
		table[offset + 1] = ByteLaneMixer.MixTripleRill(source[8], source[0], source[1]);
		table[offset + 1] = ByteLaneMixer.MixTripleThorn(source[1], source[0], source[0]);
		table[offset + 3] = ByteLaneMixer.BlendPairHeath(source[3], source[6]);
		table[offset + stride] = ByteLaneMixer.BlendPairDune(source[5], source[1]);
		table[offset + stride + 1] = ByteLaneMixer.BlendPairBirch(source[3], source[0]);
		table[offset + stride + 7] = ByteLaneMixer.BlendPairUpland(source[5], source[0]);
		table[offset + stride + 5] = ByteLaneMixer.BlendPairRain(source[7], source[0]);
		table[offset + stride + stride] = ByteLaneMixer.BlendPairUpland(source[4], source[1]);
		table[offset + stride + stride + 1] = ByteLaneMixer.BlendPairEmber(source[7], source[8]);
		table[offset + stride + stride + 3] = ByteLaneMixer.BlendPairKestrel(source[4], source[1]);
		table[offset + stride + stride + 2] = ByteLaneMixer.BlendPairFlint(source[7], source[6]);
		table[offset + stride + stride + stride] = ByteLaneMixer.BlendPairSage(source[1], source[6]);
		table[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairLotus(source[0], source[0]);
		table[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleSpire(source[0], source[4], source[4]);
		// With offset 0 and stride 9 this is index 35, so the table needs at least 36 elements.
		table[offset + stride + stride + stride + 8] = ByteLaneMixer.BlendPairPine(source[0], source[1]);
	}

	/// <summary>
	/// Row zero writes columns 0, 3 and 5, row one 0, 1, 4 and 7, row two 0, 3 and 4, and row three
	/// 0, 6 and 8. Source indices run from 0 to 8.
	/// </summary>
	private static void FillTableZeta(int[] table, int offset, int stride, int[] source) {
		table[offset] = ByteLaneMixer.BlendPairOnyx(source[7], source[0]);
		table[offset + 0] = ByteLaneMixer.MixTripleRill(source[1], source[1], source[0]);
		table[offset + 5] = ByteLaneMixer.MixTripleShale(source[4], source[0], source[1]);
		table[offset + 3] = ByteLaneMixer.MixTripleRaven(source[3], source[0], source[5]);
		table[offset + stride] = ByteLaneMixer.BlendPairDune(source[1], source[0]);
		table[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(source[2], source[0]);
		table[offset + stride + 4] = ByteLaneMixer.MixTripleWren(source[6], source[1], source[1]);
		// The argument order (source[8], source[3], source[0]) is part of how this entry is
		// defined, so it should be kept as is when editing any of these calls.
		table[offset + stride + 7] = ByteLaneMixer.MixTripleAlder(source[8], source[3], source[0]);
		table[offset + stride + stride] = ByteLaneMixer.BlendPairFlint(source[0], source[4]);
		table[offset + stride + stride + 0] = ByteLaneMixer.BlendPairAsh(source[1], source[6]);
		table[offset + stride + stride + 3] = ByteLaneMixer.MixTripleJuno(source[8], source[7], source[2]);
		table[offset + stride + stride + 4] = ByteLaneMixer.MixTripleThorn(source[7], source[8], source[8]);
		table[offset + stride + stride + stride] = ByteLaneMixer.BlendPairClover(source[3], source[5]);
		table[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleRill(source[3], source[3], source[2]);
		table[offset + stride + stride + stride + 6] = ByteLaneMixer.MixTripleRill(source[8], source[8], source[6]);
		table[offset + stride + stride + stride + 8] = ByteLaneMixer.MixTripleHollow(source[2], source[4], source[3]);
	}

	/// <summary>
	/// Row zero writes columns 0 and 2, row one 0, 1 and 7, row two 0, 1 and 8, and row three 0, 2
	/// and 3. The row-two column-8 write sits at offset + 2*stride + 8, which for stride 16 and
	/// offset 0 is index 40.
	/// </summary>
	private static void FillTableEta(int[] table, int offset, int stride, int[] source) {
		table[offset] = ByteLaneMixer.BlendPairDelta(source[6], source[1]);
		table[offset + 0] = ByteLaneMixer.MixTripleSpire(source[6], source[0], source[0]);
		table[offset + 2] = ByteLaneMixer.MixTripleSpire(source[2], source[1], source[7]);
		table[offset + 0] = ByteLaneMixer.BlendPairGale(source[0], source[7]);
		table[offset + stride] = ByteLaneMixer.BlendPairVale(source[3], source[1]);
		table[offset + stride + 1] = ByteLaneMixer.BlendPairTide(source[7], source[1]);
		table[offset + stride + 7] = ByteLaneMixer.BlendPairKestrel(source[3], source[1]);
		table[offset + stride + 1] = ByteLaneMixer.BlendPairKelp(source[0], source[8]);
		table[offset + stride + stride] = ByteLaneMixer.BlendPairNorth(source[4], source[0]);
		table[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(source[1], source[5]);
		table[offset + stride + stride + 0] = ByteLaneMixer.BlendPairEmber(source[2], source[3]);
		table[offset + stride + stride + 8] = ByteLaneMixer.BlendPairRain(source[2], source[7]);
		table[offset + stride + stride + stride] = ByteLaneMixer.BlendPairOpal(source[2], source[3]);
		table[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairOnyx(source[2], source[6]);
		table[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleZinnia(source[4], source[8], source[8]);
		// The final write is at offset + 3*stride + 3. With offset 4 and stride 12 that is index
		// 43, so the table must hold at least 44 elements for that placement.
		table[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairElm(source[4], source[2]);
	}
}
