public partial class BlockTransform : ColorUtil {
    /// <summary>
    /// Stores sixteen ByteLaneMixer results into a flat int array used as a grid, where row r
    /// starts at offset + r*stride. Here row 0 takes columns 0, 1, 3 and 5. Slots that no
    /// assignment names keep what state held before. words is read up to index 8, so it needs at
    /// least nine entries, or an IndexOutOfRangeException is thrown partway through and leaves the
    /// grid partly written.
    /// </summary>
    private static void FillStateLayerOne(int[] state, int offset, int stride, int[] words) {
        state[offset]=ByteLaneMixer.BlendPairMaple(words[6], words[0]);
        state[offset+1]=ByteLaneMixer.BlendPairLotus(words[0], words[0]);
        state[offset+3]=ByteLaneMixer.MixTripleZinnia(words[8], words[1], words[3]);
        state[offset+5]=ByteLaneMixer.MixTripleMesa(words[5], words[1], words[1]);
        // Row 1 starts one stride past offset. With offset 0 and stride 8, this write lands at 8
        // and the next three at 9, 12 and 10.
        state[offset+stride]=ByteLaneMixer.BlendPairNorth(words[1], words[0]);
        state[offset+stride+1]=ByteLaneMixer.BlendPairQuill(words[3], words[1]);
        state[offset+stride+4]=ByteLaneMixer.MixTripleQuince(words[4], words[1], words[0]);
        state[offset+stride+2]=ByteLaneMixer.MixTripleAlder(words[1], words[8], words[0]);
        // Row 2 sits two strides past offset. Its column 6 means state must reach at least offset
        // + 2*stride + 6, besides offset + 3*stride + 2 for row 3.
        state[offset+stride+stride]=ByteLaneMixer.BlendPairVale(words[5], words[1]);
        state[offset+stride+stride+1]=ByteLaneMixer.BlendPairEmber(words[6], words[4]);
        state[offset+stride+stride+3]=ByteLaneMixer.MixTripleJuno(words[0], words[2], words[5]);
        state[offset+stride+stride+6]=ByteLaneMixer.MixTripleShale(words[5], words[4], words[8]);
        // The row 3 writes come in column order 0, 1, 2, 0, so when the same slot is named twice,
        // the later call's result is the one left in state.
        state[offset+stride+stride+stride]=ByteLaneMixer.BlendPairDelta(words[3], words[7]);
        state[offset+stride+stride+stride+1]=ByteLaneMixer.MixTripleRill(words[2], words[3], words[5]);
        state[offset+stride+stride+stride+2]=ByteLaneMixer.MixTripleSpire(words[0], words[4], words[3]);
        state[offset+stride+stride+stride+0]=ByteLaneMixer.MixTripleXenon(words[1], words[6], words[1]);
    }
    /// <summary>
    /// Uses the same row layout as the first layer, but reads words only up to index 7, so eight
    /// entries are enough. Its furthest column is 8, in row 0.
    /// </summary>
    private static void FillStateLayerTwo(int[] state, int offset, int stride, int[] words) {
        state[offset]=ByteLaneMixer.MixTripleCoral(words[2], words[0], words[3]);
        state[offset+0]=ByteLaneMixer.MixTripleAlder(words[6], words[1], words[1]);
        // When stride is 8 or less, offset+8 is the same slot as a slot in row 1 (offset+stride
        // when stride is 8), and the row 1 writes below come later and replace this value.
        state[offset+8]=ByteLaneMixer.MixTripleThorn(words[3], words[1], words[3]);
        state[offset+2]=ByteLaneMixer.MixTripleYarn(words[0], words[1], words[6]);
        state[offset+stride]=ByteLaneMixer.MixTripleRill(words[1], words[1], words[0]);
        state[offset+stride+0]=ByteLaneMixer.MixTripleQuince(words[3], words[5], words[1]);
        state[offset+stride+6]=ByteLaneMixer.MixTripleWren(words[6], words[2], words[1]);
        state[offset+stride+3]=ByteLaneMixer.MixTripleZinnia(words[5], words[4], words[1]);
        // Several calls here pass the same word twice, such as words[7] as both outer arguments,
        // so the mixer receives the identical value in two positions.
        state[offset+stride+stride]=ByteLaneMixer.MixTripleAlder(words[7], words[1], words[7]);
        state[offset+stride+stride+1]=ByteLaneMixer.BlendPairUpland(words[6], words[5]);
        state[offset+stride+stride+1]=ByteLaneMixer.BlendPairNorth(words[6], words[2]);
        state[offset+stride+stride+6]=ByteLaneMixer.BlendPairNova(words[6], words[3]);
        state[offset+stride+stride+stride]=ByteLaneMixer.BlendPairFern(words[0], words[6]);
        state[offset+stride+stride+stride+1]=ByteLaneMixer.BlendPairHarbor(words[7], words[6]);
        state[offset+stride+stride+stride+6]=ByteLaneMixer.BlendPairKestrel(words[5], words[5]);
        state[offset+stride+stride+stride+1]=ByteLaneMixer.BlendPairPine(words[4], words[5]);
    }
    /// <summary>
    /// Writes the same four-row shape, mostly with BlendPair calls. It reads words up to index 8,
    /// and its furthest columns are 7 in row 0 and 6 in rows 2 and 3.
    /// </summary>
    private static void FillStateLayerThree(int[] state, int offset, int stride, int[] words) {
        state[offset]=ByteLaneMixer.BlendPairFern(words[5], words[0]);
        state[offset+0]=ByteLaneMixer.BlendPairSable(words[6], words[1]);
        state[offset+0]=ByteLaneMixer.BlendPairKelp(words[6], words[4]);
        state[offset+7]=ByteLaneMixer.BlendPairFern(words[8], words[2]);
        state[offset+stride]=ByteLaneMixer.MixTripleSpire(words[5], words[2], words[1]);
        state[offset+stride+0]=ByteLaneMixer.BlendPairTide(words[6], words[0]);
        state[offset+stride+4]=ByteLaneMixer.BlendPairEmber(words[1], words[4]);
        state[offset+stride+2]=ByteLaneMixer.MixTripleRill(words[4], words[0], words[0]);
        // When one slot is named more than once, as offset+stride+stride and
        // offset+stride+stride+0 are, the result that remains is from the last assignment in
        // source order.
        state[offset+stride+stride]=ByteLaneMixer.MixTripleThorn(words[5], words[8], words[4]);
        state[offset+stride+stride+0]=ByteLaneMixer.BlendPairAsh(words[7], words[1]);
        state[offset+stride+stride+6]=ByteLaneMixer.BlendPairNorth(words[4], words[3]);
        state[offset+stride+stride+4]=ByteLaneMixer.BlendPairDelta(words[0], words[2]);
        state[offset+stride+stride+stride]=ByteLaneMixer.BlendPairOnyx(words[4], words[7]);
        state[offset+stride+stride+stride+0]=ByteLaneMixer.BlendPairSable(words[2], words[6]);
        state[offset+stride+stride+stride+3]=ByteLaneMixer.BlendPairAsh(words[4], words[8]);
        state[offset+stride+stride+stride+6]=ByteLaneMixer.BlendPairPine(words[7], words[1]);
    }
    /// <summary>
    /// The fourth layer reads words up to index 8 and reaches column 7 in row 0. Row 1's column 1
    /// is written twice, and the later MixTripleAlder result is the one that stays.
    /// </summary>
    private static void FillStateLayerFour(int[] state, int offset, int stride, int[] words) {
        state[offset]=ByteLaneMixer.MixTripleEcho(words[6], words[0], words[5]);
        state[offset+1]=ByteLaneMixer.MixTripleShale(words[1], words[1], words[2]);
        state[offset+7]=ByteLaneMixer.MixTripleRill(words[7], words[1], words[2]);
        state[offset+6]=ByteLaneMixer.MixTripleCoral(words[5], words[1], words[7]);
        state[offset+stride]=ByteLaneMixer.MixTripleZinnia(words[8], words[5], words[0]);
        state[offset+stride+1]=ByteLaneMixer.MixTripleWren(words[5], words[5], words[1]);
        state[offset+stride+5]=ByteLaneMixer.MixTripleWren(words[8], words[8], words[0]);
        state[offset+stride+1]=ByteLaneMixer.MixTripleAlder(words[5], words[8], words[0]);
        state[offset+stride+stride]=ByteLaneMixer.MixTripleRill(words[1], words[0], words[7]);
        state[offset+stride+stride+0]=ByteLaneMixer.BlendPairBirch(words[1], words[7]);
        state[offset+stride+stride+1]=ByteLaneMixer.BlendPairKestrel(words[4], words[1]);
        state[offset+stride+stride+3]=ByteLaneMixer.MixTripleSpire(words[4], words[6], words[8]);
        // Row 3 fills columns 0, 1, 4 and 5, so with stride 8 and offset 0 it writes slots 24, 25,
        // 28 and 29.
        state[offset+stride+stride+stride]=ByteLaneMixer.BlendPairDelta(words[6], words[2]);
        state[offset+stride+stride+stride+1]=ByteLaneMixer.BlendPairIvy(words[0], words[2]);
        state[offset+stride+stride+stride+4]=ByteLaneMixer.BlendPairRain(words[1], words[8]);
        state[offset+stride+stride+stride+5]=ByteLaneMixer.BlendPairLotus(words[3], words[7]);
    }
    /// <summary>
    /// The fifth layer reaches column 8 in rows 0 and 2 and reads words up to index 8. As in the
    /// other irregular layers, unnamed slots are left untouched.
    /// </summary>
    private static void FillStateLayerFive(int[] state, int offset, int stride, int[] words) {
        state[offset]=ByteLaneMixer.MixTripleRaven(words[8], words[1], words[5]);
        state[offset+1]=ByteLaneMixer.MixTripleShale(words[6], words[0], words[2]);
        state[offset+5]=ByteLaneMixer.BlendPairClover(words[8], words[0]);
        state[offset+8]=ByteLaneMixer.BlendPairClover(words[0], words[1]);
        state[offset+stride]=ByteLaneMixer.MixTripleThorn(words[1], words[5], words[0]);
        state[offset+stride+1]=ByteLaneMixer.MixTripleLichen(words[8], words[2], words[0]);
        state[offset+stride+0]=ByteLaneMixer.BlendPairBasil(words[0], words[0]);
        state[offset+stride+2]=ByteLaneMixer.BlendPairAsh(words[7], words[0]);
        state[offset+stride+stride]=ByteLaneMixer.MixTripleSpire(words[7], words[4], words[2]);
        // MixTripleWren gets words[1] in all three positions, so this slot depends on one input
        // word alone.
        state[offset+stride+stride+0]=ByteLaneMixer.MixTripleWren(words[1], words[1], words[1]);
        state[offset+stride+stride+7]=ByteLaneMixer.BlendPairEmber(words[6], words[8]);
        state[offset+stride+stride+8]=ByteLaneMixer.BlendPairVale(words[4], words[2]);
        state[offset+stride+stride+stride]=ByteLaneMixer.MixTripleUlna(words[5], words[0], words[6]);
        state[offset+stride+stride+stride+0]=ByteLaneMixer.MixTripleShale(words[7], words[2], words[8]);
        state[offset+stride+stride+stride+1]=ByteLaneMixer.MixTripleAlder(words[7], words[2], words[6]);
        state[offset+stride+stride+stride+0]=ByteLaneMixer.BlendPairNova(words[2], words[5]);
    }
    /// <summary>
    /// Unlike the earlier layers, this one writes each slot of a 4x4 block (columns 0 to 3 of four
    /// rows) exactly once, so the whole block is replaced. state must reach offset + 3*stride + 3.
    /// words[4] is the first argument of every call, and the rest come from indices 1, 2, 3, 7 and
    /// 8. words[0], words[5] and words[6] are never read.
    /// </summary>
    private static void FillStateLayerSix(int[] state, int offset, int stride, int[] words) {
        state[offset]=ByteLaneMixer.MixTripleUlna(words[4], words[1], words[3]);
        state[offset+1]=ByteLaneMixer.MixTripleThorn(words[4], words[1], words[3]);
        state[offset+2]=ByteLaneMixer.MixTripleThorn(words[4], words[1], words[2]);
        state[offset+3]=ByteLaneMixer.BlendPairZephyr(words[4], words[2]);
        // Rows 1 and 2 use the same mixers in the same columns. Row 2 matches row 1 with words[7]
        // in place of words[1] and words[8] in place of words[2].
        state[offset+stride]=ByteLaneMixer.MixTripleThorn(words[4], words[3], words[1]);
        state[offset+stride+1]=ByteLaneMixer.MixTripleJuno(words[4], words[3], words[1]);
        state[offset+stride+2]=ByteLaneMixer.BlendPairKestrel(words[4], words[2]);
        state[offset+stride+3]=ByteLaneMixer.BlendPairFlint(words[4], words[2]);
        state[offset+stride+stride]=ByteLaneMixer.MixTripleThorn(words[4], words[3], words[7]);
        state[offset+stride+stride+1]=ByteLaneMixer.MixTripleJuno(words[4], words[3], words[7]);
        state[offset+stride+stride+2]=ByteLaneMixer.BlendPairKestrel(words[4], words[8]);
        state[offset+stride+stride+3]=ByteLaneMixer.BlendPairFlint(words[4], words[8]);
        // Row 3 repeats row 0's mixers column for column, with words[7] in place of words[1] and
        // words[8] in place of words[2].
        state[offset+stride+stride+stride]=ByteLaneMixer.MixTripleUlna(words[4], words[7], words[3]);
        state[offset+stride+stride+stride+1]=ByteLaneMixer.MixTripleThorn(words[4], words[7], words[3]);
        state[offset+stride+stride+stride+2]=ByteLaneMixer.MixTripleThorn(words[4], words[7], words[8]);
        state[offset+stride+stride+stride+3]=ByteLaneMixer.BlendPairZephyr(words[4], words[8]);
    }
    /// <summary>
    /// Also writes each slot of the 4x4 block once. Each row here is the matching row of the sixth
    /// layer with its columns reversed, and with words[2], words[3] and words[8] replaced by
    /// words[0], words[5] and words[6]. For example, column 0 of row 0 there is
    /// MixTripleUlna(4,1,3), and column 3 of row 0 here is MixTripleUlna(4,1,5).
    /// </summary>
    private static void FillStateLayerSeven(int[] state, int offset, int stride, int[] words) {
        state[offset]=ByteLaneMixer.BlendPairZephyr(words[4], words[0]);
        state[offset+1]=ByteLaneMixer.MixTripleThorn(words[4], words[1], words[0]);
        state[offset+2]=ByteLaneMixer.MixTripleThorn(words[4], words[1], words[5]);
        state[offset+3]=ByteLaneMixer.MixTripleUlna(words[4], words[1], words[5]);
        state[offset+stride]=ByteLaneMixer.BlendPairFlint(words[4], words[0]);
        state[offset+stride+1]=ByteLaneMixer.BlendPairKestrel(words[4], words[0]);
        state[offset+stride+2]=ByteLaneMixer.MixTripleJuno(words[4], words[5], words[1]);
        state[offset+stride+3]=ByteLaneMixer.MixTripleThorn(words[4], words[5], words[1]);
        // Row 2 repeats row 1 with words[6] in place of words[0] and words[7] in place of
        // words[1].
        state[offset+stride+stride]=ByteLaneMixer.BlendPairFlint(words[4], words[6]);
        state[offset+stride+stride+1]=ByteLaneMixer.BlendPairKestrel(words[4], words[6]);
        state[offset+stride+stride+2]=ByteLaneMixer.MixTripleJuno(words[4], words[5], words[7]);
        state[offset+stride+stride+3]=ByteLaneMixer.MixTripleThorn(words[4], words[5], words[7]);
        // Row 3 repeats row 0 under the same substitution, so it reads words 4, 5, 6 and 7 and
        // never words[0] or words[1].
        state[offset+stride+stride+stride]=ByteLaneMixer.BlendPairZephyr(words[4], words[6]);
        state[offset+stride+stride+stride+1]=ByteLaneMixer.MixTripleThorn(words[4], words[7], words[6]);
        state[offset+stride+stride+stride+2]=ByteLaneMixer.MixTripleThorn(words[4], words[7], words[5]);
        state[offset+stride+stride+stride+3]=ByteLaneMixer.MixTripleUlna(words[4], words[7], words[5]);
    }
}
