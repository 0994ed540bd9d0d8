public partial class BlockTransform : ColorUtil {
  /// <summary>
  /// Fills four rows of a block in the flat output array, where row r begins at offset + r *
  /// stride. For example, with offset 10 and stride 16, row 2 starts at index 42 and its column 1
  /// lands at 43. Each cell gets the return value of one ByteLaneMixer call on entries of values.
  /// This table reads values[0] through values[8], so values needs at least nine elements. Output
  /// must reach every index written, or the runtime throws IndexOutOfRangeException, and a null
  /// array throws NullReferenceException.
  /// </summary>
  private static void WriteMixTableA(int[] output, int offset, int stride, int[] values) {
    output[offset] = ByteLaneMixer.BlendPairMaple(values[7], values[1]);
    output[offset + 1] = ByteLaneMixer.BlendPairDune(values[3], values[0]);
    output[offset + 0] = ByteLaneMixer.BlendPairEmber(values[6], values[5]);
    output[offset + 0] = ByteLaneMixer.BlendPairNova(values[0], values[5]);
    // Row bases are written as repeated additions of stride. Here offset + stride is the first
    // index of row 1, and adding stride again gives rows 2 and 3 below.
    output[offset + stride] = ByteLaneMixer.MixTripleShale(values[7], values[5], values[0]);
    output[offset + stride + 0] = ByteLaneMixer.BlendPairEmber(values[2], values[0]);
    output[offset + stride + 8] = ByteLaneMixer.BlendPairNorth(values[0], values[7]);
    output[offset + stride + 6] = ByteLaneMixer.BlendPairClover(values[6], values[3]);
    // Row 0 of this table uses only two-input BlendPair calls, while every cell from row 2 on
    // comes from a three-input MixTriple call.
    output[offset + stride + stride] = ByteLaneMixer.MixTripleAlder(values[0], values[4], values[3]);
    // One element may fill several argument slots: values[8] is both the first and third input
    // here.
    output[offset + stride + stride + 0] = ByteLaneMixer.MixTripleWren(values[8], values[4], values[8]);
    output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleWren(values[6], values[8], values[8]);
    output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleSpire(values[8], values[1], values[5]);
    output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleYarn(values[0], values[6], values[5]);
    output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleSpire(values[5], values[2], values[6]);
    output[offset + stride + stride + stride + 8] = ByteLaneMixer.MixTripleSpire(values[2], values[3], values[4]);
    output[offset + stride + stride + stride + 6] = ByteLaneMixer.MixTripleUlna(values[1], values[2], values[8]);
  }
  /// <summary>
  /// Uses the same row layout and output-size precondition as WriteMixTableA and also reads up to
  /// values[8]. It chooses its own mixer and input indices for each cell.
  /// </summary>
  private static void WriteMixTableB(int[] output, int offset, int stride, int[] values) {
    output[offset] = ByteLaneMixer.MixTripleNimbus(values[1], values[0], values[1]);
    output[offset + 1] = ByteLaneMixer.MixTripleZinnia(values[2], values[1], values[5]);
    output[offset + 7] = ByteLaneMixer.BlendPairFern(values[3], values[0]);
    output[offset + 4] = ByteLaneMixer.BlendPairDelta(values[6], values[1]);
    // Row 1 opens with a three-input call on values[8], values[4] and values[0], so this table
    // cannot run on fewer than nine values.
    output[offset + stride] = ByteLaneMixer.MixTripleShale(values[8], values[4], values[0]);
    output[offset + stride + 0] = ByteLaneMixer.MixTripleWren(values[6], values[5], values[0]);
    output[offset + stride + 8] = ByteLaneMixer.BlendPairKestrel(values[3], values[1]);
    output[offset + stride + 6] = ByteLaneMixer.BlendPairUpland(values[4], values[0]);
    output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(values[0], values[4], values[3]);
    output[offset + stride + stride + 0] = ByteLaneMixer.MixTripleWren(values[0], values[4], values[0]);
    // Both inputs of this two-input mixer are values[8].
    output[offset + stride + stride + 7] = ByteLaneMixer.BlendPairTide(values[8], values[8]);
    output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairKelp(values[1], values[7]);
    // Row 3 mixes a MixTriple call that takes values[5] twice with a two-input BlendPairDelta call
    // later in the row.
    output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleCairn(values[5], values[3], values[5]);
    output[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleRill(values[0], values[7], values[6]);
    output[offset + stride + stride + stride + 6] = ByteLaneMixer.MixTripleAlder(values[5], values[7], values[0]);
    output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairDelta(values[4], values[7]);
  }
  /// <summary>
  /// Uses the same row layout as the other tables but reads only values[0] through values[7]. An
  /// eight-element values array is therefore enough for this table, though not for any other here.
  /// </summary>
  private static void WriteMixTableC(int[] output, int offset, int stride, int[] values) {
    output[offset] = ByteLaneMixer.BlendPairElm(values[2], values[0]);
    output[offset + 1] = ByteLaneMixer.MixTripleThorn(values[1], values[1], values[1]);
    output[offset + 1] = ByteLaneMixer.MixTripleSpire(values[5], values[1], values[5]);
    output[offset + 4] = ByteLaneMixer.BlendPairNova(values[6], values[2]);
    // Rows 1 and 2 of this table are built entirely from two-input BlendPair calls.
    output[offset + stride] = ByteLaneMixer.BlendPairSable(values[0], values[1]);
    output[offset + stride + 0] = ByteLaneMixer.BlendPairAsh(values[5], values[0]);
    output[offset + stride + 3] = ByteLaneMixer.BlendPairNorth(values[3], values[6]);
    output[offset + stride + 8] = ByteLaneMixer.BlendPairVale(values[7], values[3]);
    output[offset + stride + stride] = ByteLaneMixer.BlendPairPebble(values[6], values[2]);
    output[offset + stride + stride + 0] = ByteLaneMixer.BlendPairEmber(values[7], values[0]);
    output[offset + stride + stride + 3] = ByteLaneMixer.BlendPairKestrel(values[3], values[7]);
    output[offset + stride + stride + 3] = ByteLaneMixer.BlendPairReed(values[7], values[0]);
    output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairHeath(values[6], values[5]);
    // Row 3 combines two-input and three-input calls, taking values[6], values[2] and values[3] in
    // this cell.
    output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleAlder(values[6], values[2], values[3]);
    output[offset + stride + stride + stride + 6] = ByteLaneMixer.MixTripleSpire(values[5], values[2], values[1]);
    output[offset + stride + stride + stride + 6] = ByteLaneMixer.BlendPairFern(values[7], values[7]);
  }
  /// <summary>
  /// Uses the same row layout and reads values[0] through values[8]. Row 0 and row 3 each mix
  /// three-input and two-input calls.
  /// </summary>
  private static void WriteMixTableD(int[] output, int offset, int stride, int[] values) {
    output[offset] = ByteLaneMixer.MixTripleXenon(values[5], values[0], values[7]);
    output[offset + 0] = ByteLaneMixer.MixTripleShale(values[6], values[0], values[1]);
    output[offset + 1] = ByteLaneMixer.BlendPairCedar(values[2], values[1]);
    output[offset + 7] = ByteLaneMixer.BlendPairLotus(values[2], values[1]);
    output[offset + stride] = ByteLaneMixer.MixTripleThorn(values[6], values[3], values[1]);
    output[offset + stride + 0] = ByteLaneMixer.MixTripleJuno(values[3], values[7], values[0]);
    // Both inputs here are values[0].
    output[offset + stride + 6] = ByteLaneMixer.BlendPairBasil(values[0], values[0]);
    output[offset + stride + 1] = ByteLaneMixer.BlendPairBasil(values[4], values[1]);
    // This cell is what makes the table need a ninth element, since values[8] is read first here.
    output[offset + stride + stride] = ByteLaneMixer.MixTripleAlder(values[8], values[5], values[2]);
    output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleWren(values[3], values[5], values[1]);
    output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairTide(values[8], values[5]);
    output[offset + stride + stride + 0] = ByteLaneMixer.BlendPairUpland(values[2], values[7]);
    // values[4] fills both the second and third inputs of this call.
    output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleRaven(values[7], values[4], values[4]);
    output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleRill(values[5], values[8], values[0]);
    output[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(values[3], values[0]);
    output[offset + stride + stride + stride + 7] = ByteLaneMixer.BlendPairAmber(values[6], values[0]);
  }
  /// <summary>
  /// Writes a full 4x4 grid, columns 0 to 3 in each of the four rows, and every cell passes
  /// values[4] as its first argument. The second input depends on the cell's position. In row 0,
  /// columns 0–1 use values[0] and columns 2–3 use values[2]. In rows 2–3, columns 0–1 use
  /// values[3] and columns 2–3 use values[8].
  /// </summary>
  private static void WriteMixTableE(int[] output, int offset, int stride, int[] values) {
    output[offset] = ByteLaneMixer.BlendPairZephyr(values[4], values[0]);
    output[offset + 1] = ByteLaneMixer.BlendPairFlint(values[4], values[0]);
    output[offset + 2] = ByteLaneMixer.BlendPairFlint(values[4], values[2]);
    output[offset + 3] = ByteLaneMixer.BlendPairZephyr(values[4], values[2]);
    // Row 1's outer cells take a third input: column 0 adds values[3] to values[0], and column 3
    // adds values[5] to values[2].
    output[offset + stride] = ByteLaneMixer.MixTripleThorn(values[4], values[3], values[0]);
    output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(values[4], values[0]);
    output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(values[4], values[2]);
    // Row 2 column 3 repeats this pattern with values[5] and values[8].
    output[offset + stride + 3] = ByteLaneMixer.MixTripleThorn(values[4], values[5], values[2]);
    output[offset + stride + stride] = ByteLaneMixer.BlendPairZephyr(values[4], values[3]);
    output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(values[4], values[3]);
    output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(values[4], values[8]);
    output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(values[4], values[5], values[8]);
    // Row 3's columns 0 and 1 make the same calls with the same inputs as row 2's columns 0 and 1.
    output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(values[4], values[3]);
    output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(values[4], values[3]);
    // Row 3 uses BlendPairFlint and BlendPairZephyr on values[8], mirroring row 0's use of the
    // same two mixers on values[0] and values[2].
    output[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairFlint(values[4], values[8]);
    output[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(values[4], values[8]);
  }
  /// <summary>
  /// Every cell in this table comes from a three-input MixTriple call, and none use the two-input
  /// BlendPair mixers. It reads values[0] through values[8].
  /// </summary>
  private static void WriteMixTableF(int[] output, int offset, int stride, int[] values) {
    output[offset] = ByteLaneMixer.MixTripleVesper(values[4], values[1], values[1]);
    output[offset + 1] = ByteLaneMixer.MixTripleAlder(values[7], values[1], values[4]);
    output[offset + 3] = ByteLaneMixer.MixTripleThorn(values[3], values[0], values[2]);
    output[offset + 2] = ByteLaneMixer.MixTripleYarn(values[3], values[0], values[2]);
    output[offset + stride] = ByteLaneMixer.MixTripleAlder(values[0], values[6], values[0]);
    // MixTripleQuince appears only in this table, here on values[4], values[6] and values[1], and
    // again in row 2.
    output[offset + stride + 1] = ByteLaneMixer.MixTripleQuince(values[4], values[6], values[1]);
    output[offset + stride + 3] = ByteLaneMixer.MixTripleJuno(values[0], values[2], values[0]);
    output[offset + stride + 4] = ByteLaneMixer.MixTripleShale(values[2], values[6], values[1]);
    output[offset + stride + stride] = ByteLaneMixer.MixTripleShale(values[5], values[0], values[2]);
    output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleQuince(values[1], values[5], values[7]);
    output[offset + stride + stride + 4] = ByteLaneMixer.MixTripleJuno(values[0], values[2], values[1]);
    output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(values[0], values[7], values[7]);
    // Row 3 starts with two calls on the same inputs, values[0], values[8] and values[3], passed
    // to MixTripleXenon and MixTripleRill.
    output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleXenon(values[0], values[8], values[3]);
    output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleRill(values[0], values[8], values[3]);
    output[offset + stride + stride + stride + 4] = ByteLaneMixer.MixTripleRill(values[3], values[7], values[4]);
    // values[4] fills both the first and third inputs here.
    output[offset + stride + stride + stride + 5] = ByteLaneMixer.MixTripleCairn(values[4], values[6], values[4]);
  }
  /// <summary>
  /// Also writes a full 4x4 grid, with values[4] as the first argument in every cell. In rows 0 and
  /// 1, the left two columns pair it with values[1] and the right two with values[2]. In rows 2 and
  /// 3, the left columns use values[6] and the right columns values[8].
  /// </summary>
  private static void WriteMixTableG(int[] output, int offset, int stride, int[] values) {
    // Columns 0 and 1 of row 0 make the identical call, and columns 0 and 1 of row 1 also make
    // identical calls.
    output[offset] = ByteLaneMixer.BlendPairZephyr(values[4], values[1]);
    output[offset + 1] = ByteLaneMixer.BlendPairZephyr(values[4], values[1]);
    // Row 0 column 2 is the only cell in that row that takes both values[1] and values[2].
    output[offset + 2] = ByteLaneMixer.MixTripleThorn(values[4], values[1], values[2]);
    output[offset + 3] = ByteLaneMixer.BlendPairZephyr(values[4], values[2]);
    output[offset + stride] = ByteLaneMixer.BlendPairKestrel(values[4], values[1]);
    output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(values[4], values[1]);
    output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(values[4], values[2]);
    output[offset + stride + 3] = ByteLaneMixer.BlendPairFlint(values[4], values[2]);
    output[offset + stride + stride] = ByteLaneMixer.BlendPairFlint(values[4], values[6]);
    output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(values[4], values[6]);
    output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(values[4], values[8]);
    output[offset + stride + stride + 3] = ByteLaneMixer.BlendPairFlint(values[4], values[8]);
    output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(values[4], values[6]);
    // The two middle cells of row 3 add values[7] as a second input, alongside values[6] on the
    // left and values[8] on the right.
    output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleThorn(values[4], values[7], values[6]);
    output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(values[4], values[7], values[8]);
    output[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(values[4], values[8]);
  }
}
