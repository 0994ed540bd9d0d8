public partial class BlockTransform : ColorUtil {
    /// <summary>
    /// Writes one four-row block into output. Row r begins at offset + r*stride, and each written
    /// cell gets the result of one ByteLaneMixer call on two or three entries of lanes, which is
    /// only read. lanes needs at least nine entries because index 8 is used. When stride is 4 or
    /// more, the farthest cell is offset + 3*stride + 2. With offset 0 and stride 8 that is index
    /// 26, so output needs at least 27 entries or the runtime throws IndexOutOfRangeException.
    /// </summary>
    private static void MixRoundOne2(int[] output, int offset, int stride, int[] lanes) {
        // Row 0 uses columns 0, 3 and 7 in this method, so it spans offset to offset + 7.
        output[offset] = ByteLaneMixer.BlendPairClover(lanes[6], lanes[1]);
        output[offset + 0] = ByteLaneMixer.BlendPairLark(lanes[0], lanes[0]);
        output[offset + 3] = ByteLaneMixer.BlendPairBirch(lanes[4], lanes[5]);
        output[offset + 7] = ByteLaneMixer.BlendPairSage(lanes[5], lanes[8]);
        // Row 1 starts one stride past offset; with offset 16 and stride 8, this writes index 24.
        output[offset + stride] = ByteLaneMixer.MixTripleZinnia(lanes[8], lanes[6], lanes[1]);
        output[offset + stride + 1] = ByteLaneMixer.BlendPairTide(lanes[3], lanes[0]);
        output[offset + stride + 6] = ByteLaneMixer.BlendPairAsh(lanes[0], lanes[7]);
        output[offset + stride + 7] = ByteLaneMixer.BlendPairLotus(lanes[1], lanes[1]);
        // Row 2 starts at offset + 2*stride, and its column-6 cell two writes below lands at index
        // 22 for offset 0 and stride 8.
        output[offset + stride + stride] = ByteLaneMixer.MixTripleShale(lanes[2], lanes[6], lanes[1]);
        output[offset + stride + stride + 0] = ByteLaneMixer.MixTripleJuno(lanes[3], lanes[3], lanes[7]);
        output[offset + stride + stride + 5] = ByteLaneMixer.MixTripleLichen(lanes[2], lanes[2], lanes[2]);
        output[offset + stride + stride + 6] = ByteLaneMixer.MixTripleZinnia(lanes[8], lanes[0], lanes[8]);
        output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleRaven(lanes[4], lanes[5], lanes[5]);
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleShale(lanes[3], lanes[0], lanes[2]);
        output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleZinnia(lanes[6], lanes[5], lanes[7]);
        output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleHollow(lanes[0], lanes[1], lanes[7]);
    }
    /// <summary>
    /// Uses the same four-row layout as MixRoundOne2 with a different choice of mixers and lanes,
    /// and again reads lanes up to index 8. Row 3 reaches column 5, so for any positive stride the
    /// farthest cell is offset + 3*stride + 5. For offset 0 and stride 8 that is index 29, so
    /// output needs at least 30 entries.
    /// </summary>
    private static void MixRoundTwo(int[] output, int offset, int stride, int[] lanes) {
        output[offset] = ByteLaneMixer.MixTripleHollow(lanes[7], lanes[0], lanes[4]);
        output[offset + 1] = ByteLaneMixer.MixTripleZinnia(lanes[1], lanes[1], lanes[8]);
        output[offset + 6] = ByteLaneMixer.BlendPairNova(lanes[5], lanes[1]);
        output[offset + 2] = ByteLaneMixer.BlendPairHeath(lanes[0], lanes[0]);
        output[offset + stride] = ByteLaneMixer.MixTripleAlder(lanes[7], lanes[7], lanes[1]);
        output[offset + stride + 0] = ByteLaneMixer.MixTripleLichen(lanes[8], lanes[6], lanes[0]);
        output[offset + stride + 0] = ByteLaneMixer.BlendPairBasil(lanes[1], lanes[1]);
        output[offset + stride + 2] = ByteLaneMixer.BlendPairEmber(lanes[7], lanes[0]);
        // Row 2 starts at offset + 2*stride; its widest column is 3, reached on its fourth write.
        output[offset + stride + stride] = ByteLaneMixer.MixTripleRill(lanes[5], lanes[6], lanes[8]);
        output[offset + stride + stride + 0] = ByteLaneMixer.MixTripleQuince(lanes[0], lanes[6], lanes[2]);
        output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(lanes[2], lanes[2]);
        output[offset + stride + stride + 3] = ByteLaneMixer.BlendPairHarbor(lanes[1], lanes[8]);
        output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleVesper(lanes[5], lanes[3], lanes[7]);
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleAlder(lanes[1], lanes[4], lanes[4]);
        output[offset + stride + stride + stride + 5] = ByteLaneMixer.MixTripleRill(lanes[8], lanes[7], lanes[4]);
        output[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairDelta(lanes[2], lanes[2]);
    }
    /// <summary>
    /// Uses the four-row layout of the other rounds, but every cell here comes from a
    /// three-argument mixer. Columns stay within 0 to 4. Once stride is 2 or more, the farthest
    /// cell is offset + 3*stride + 1, for example index 25 for offset 0 and stride 8.
    /// </summary>
    private static void MixRoundThree(int[] output, int offset, int stride, int[] lanes) {
        output[offset] = ByteLaneMixer.MixTripleUlna(lanes[5], lanes[0], lanes[8]);
        output[offset + 1] = ByteLaneMixer.MixTripleShale(lanes[6], lanes[1], lanes[5]);
        output[offset + 3] = ByteLaneMixer.MixTripleZinnia(lanes[3], lanes[1], lanes[0]);
        output[offset + 0] = ByteLaneMixer.MixTripleVesper(lanes[2], lanes[1], lanes[3]);
        output[offset + stride] = ByteLaneMixer.MixTripleAlder(lanes[8], lanes[5], lanes[0]);
        output[offset + stride + 1] = ByteLaneMixer.MixTripleJuno(lanes[8], lanes[0], lanes[1]);
        output[offset + stride + 2] = ByteLaneMixer.MixTripleJuno(lanes[4], lanes[5], lanes[0]);
        // Column 4 is the widest column in this method, reached only in row 1 at offset + stride +
        // 4.
        output[offset + stride + 4] = ByteLaneMixer.MixTripleAlder(lanes[3], lanes[6], lanes[0]);
        output[offset + stride + stride] = ByteLaneMixer.MixTripleRill(lanes[5], lanes[4], lanes[4]);
        output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleLichen(lanes[4], lanes[8], lanes[3]);
        output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleWren(lanes[1], lanes[2], lanes[4]);
        output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleZinnia(lanes[7], lanes[4], lanes[6]);
        output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleIsle(lanes[2], lanes[0], lanes[4]);
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleShale(lanes[8], lanes[6], lanes[6]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleShale(lanes[6], lanes[1], lanes[1]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleOre(lanes[0], lanes[2], lanes[1]);
    }
    /// <summary>
    /// Uses the four-row layout again, mixing pair and triple blends. Row 0 writes column 8, so
    /// with a stride of 9 or more that cell stays inside row 0. With a stride of 8 or less it falls
    /// at or beyond the start of row 1. Row 3 reaches column 5, so for offset 0 and stride 8 the
    /// farthest index is 29.
    /// </summary>
    private static void MixRoundFour2(int[] output, int offset, int stride, int[] lanes) {
        output[offset] = ByteLaneMixer.BlendPairElm(lanes[3], lanes[0]);
        output[offset + 1] = ByteLaneMixer.MixTripleAlder(lanes[5], lanes[1], lanes[1]);
        output[offset + 7] = ByteLaneMixer.MixTripleSpire(lanes[6], lanes[1], lanes[4]);
        output[offset + 8] = ByteLaneMixer.MixTripleOre(lanes[6], lanes[0], lanes[5]);
        output[offset + stride] = ByteLaneMixer.BlendPairDune(lanes[6], lanes[0]);
        output[offset + stride + 0] = ByteLaneMixer.BlendPairBirch(lanes[7], lanes[1]);
        output[offset + stride + 2] = ByteLaneMixer.MixTripleWren(lanes[0], lanes[8], lanes[1]);
        output[offset + stride + 5] = ByteLaneMixer.MixTripleSpire(lanes[1], lanes[0], lanes[0]);
        output[offset + stride + stride] = ByteLaneMixer.BlendPairVale(lanes[2], lanes[8]);
        output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairBasil(lanes[2], lanes[5]);
        output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleQuince(lanes[0], lanes[5], lanes[1]);
        output[offset + stride + stride + 0] = ByteLaneMixer.MixTripleZinnia(lanes[7], lanes[2], lanes[2]);
        output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairClover(lanes[5], lanes[5]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleShale(lanes[8], lanes[6], lanes[0]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleZinnia(lanes[6], lanes[3], lanes[6]);
        output[offset + stride + stride + stride + 5] = ByteLaneMixer.MixTripleIsle(lanes[2], lanes[1], lanes[7]);
    }
    /// <summary>
    /// Uses the four-row layout with mostly pair blends and three triple mixers in rows 1 and 2.
    /// Row 1 reaches column 7 and row 2 reaches column 6. With offset 0 and stride 8 the farthest
    /// cell is index 26, which is offset + 3*stride + 2. For stride 2 or 3, the row-2 cell at
    /// offset + 2*stride + 6 is the farthest instead.
    /// </summary>
    private static void MixRoundFive(int[] output, int offset, int stride, int[] lanes) {
        output[offset] = ByteLaneMixer.BlendPairAmber(lanes[4], lanes[0]);
        output[offset + 0] = ByteLaneMixer.BlendPairDune(lanes[7], lanes[1]);
        output[offset + 1] = ByteLaneMixer.BlendPairVale(lanes[1], lanes[5]);
        output[offset + 1] = ByteLaneMixer.BlendPairAmber(lanes[8], lanes[7]);
        output[offset + stride] = ByteLaneMixer.MixTripleShale(lanes[8], lanes[6], lanes[1]);
        output[offset + stride + 1] = ByteLaneMixer.BlendPairUpland(lanes[4], lanes[0]);
        // Column 7 is the widest column in row 1; with offset 0 and stride 8 this is index 15, the
        // last cell before row 2 starts at 16.
        output[offset + stride + 7] = ByteLaneMixer.BlendPairNorth(lanes[3], lanes[3]);
        output[offset + stride + 0] = ByteLaneMixer.MixTripleZinnia(lanes[6], lanes[7], lanes[0]);
        output[offset + stride + stride] = ByteLaneMixer.BlendPairOpal(lanes[2], lanes[8]);
        output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairTide(lanes[7], lanes[7]);
        output[offset + stride + stride + 5] = ByteLaneMixer.BlendPairEmber(lanes[1], lanes[7]);
        output[offset + stride + stride + 6] = ByteLaneMixer.MixTripleRill(lanes[2], lanes[0], lanes[2]);
        output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(lanes[3], lanes[8]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairQuill(lanes[2], lanes[5]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairKelp(lanes[8], lanes[3]);
        output[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairElm(lanes[0], lanes[8]);
    }
    /// <summary>
    /// Rows 0 and 1 use only triple mixers, and rows 2 and 3 use pair blends apart from one
    /// MixTripleThorn call. Row 0 writes column 8, the same reach as in MixRoundFour2. Row 3
    /// reaches column 6, so the farthest cell is offset + 3*stride + 6. That is index 30 for offset
    /// 0 and stride 8, so output needs at least 31 entries.
    /// </summary>
    private static void MixRoundSix2(int[] output, int offset, int stride, int[] lanes) {
        output[offset] = ByteLaneMixer.MixTripleMesa(lanes[2], lanes[1], lanes[6]);
        output[offset + 0] = ByteLaneMixer.MixTripleShale(lanes[3], lanes[0], lanes[1]);
        output[offset + 8] = ByteLaneMixer.MixTripleAlder(lanes[6], lanes[0], lanes[8]);
        output[offset + 1] = ByteLaneMixer.MixTripleIsle(lanes[1], lanes[0], lanes[7]);
        output[offset + stride] = ByteLaneMixer.MixTripleShale(lanes[2], lanes[3], lanes[1]);
        output[offset + stride + 1] = ByteLaneMixer.MixTripleLichen(lanes[2], lanes[8], lanes[1]);
        output[offset + stride + 2] = ByteLaneMixer.MixTripleJuno(lanes[3], lanes[5], lanes[0]);
        output[offset + stride + 5] = ByteLaneMixer.MixTripleZinnia(lanes[1], lanes[0], lanes[0]);
        // Row 2 starts here, and its cells lie only at columns 0 and 5.
        output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(lanes[6], lanes[5], lanes[4]);
        output[offset + stride + stride + 0] = ByteLaneMixer.BlendPairBasil(lanes[7], lanes[1]);
        output[offset + stride + stride + 5] = ByteLaneMixer.BlendPairEmber(lanes[5], lanes[0]);
        output[offset + stride + stride + 0] = ByteLaneMixer.BlendPairNova(lanes[5], lanes[7]);
        output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairHeath(lanes[6], lanes[1]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairHarbor(lanes[1], lanes[2]);
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairUpland(lanes[2], lanes[6]);
        output[offset + stride + stride + stride + 6] = ByteLaneMixer.BlendPairMaple(lanes[8], lanes[3]);
    }
    /// <summary>
    /// Rows 0 and 1 use only triple mixers, and row 3 uses only pair blends. Column 6 appears in
    /// rows 0, 1 and 2, while row 3 reaches column 3. Whenever stride is 3 or more, the farthest
    /// cell is offset + 3*stride + 3, for example index 27 for offset 0 and stride 8.
    /// </summary>
    private static void MixRoundSeven(int[] output, int offset, int stride, int[] lanes) {
        output[offset] = ByteLaneMixer.MixTripleNimbus(lanes[1], lanes[1], lanes[7]);
        output[offset + 0] = ByteLaneMixer.MixTripleAlder(lanes[3], lanes[0], lanes[6]);
        output[offset + 6] = ByteLaneMixer.MixTripleAlder(lanes[8], lanes[1], lanes[6]);
        output[offset + 2] = ByteLaneMixer.MixTripleHollow(lanes[8], lanes[1], lanes[4]);
        output[offset + stride] = ByteLaneMixer.MixTripleThorn(lanes[2], lanes[4], lanes[1]);
        output[offset + stride + 0] = ByteLaneMixer.MixTripleWren(lanes[2], lanes[7], lanes[0]);
        output[offset + stride + 6] = ByteLaneMixer.MixTripleJuno(lanes[4], lanes[6], lanes[0]);
        output[offset + stride + 1] = ByteLaneMixer.MixTripleAlder(lanes[6], lanes[6], lanes[0]);
        output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(lanes[1], lanes[4], lanes[1]);
        output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairBirch(lanes[2], lanes[4]);
        output[offset + stride + stride + 6] = ByteLaneMixer.BlendPairEmber(lanes[3], lanes[0]);
        output[offset + stride + stride + 4] = ByteLaneMixer.MixTripleZinnia(lanes[8], lanes[3], lanes[4]);
        // Row 3 begins at offset + 3*stride; with offset 0 and stride 8, its cells are indices 24,
        // 25 and 27.
        output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairOnyx(lanes[6], lanes[5]);
        output[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairLark(lanes[1], lanes[3]);
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairDune(lanes[0], lanes[3]);
        output[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairCedar(lanes[1], lanes[1]);
    }
}
