public partial class BlockTransform : ColorUtil {
    /// <summary>
    /// Writes sixteen results into four rows that start at dest[index], with each added stride
    /// moving one row down. The values come from n entries 0 through 8, so n must hold at least
    /// nine elements. Columns inside a row are not limited to 0–3: row one also writes at +6. The
    /// farthest position written must lie inside dest, or the store throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static void FillPrimaryMix (int[] dest, int index, int stride, int[] n) {
        dest[index] = ByteLaneMixer.BlendPairSage(n[0], n[0]);
        dest[index + 1] = ByteLaneMixer.BlendPairPine(n[0], n[0]);
        // The first two cells of row zero come from two-argument calls and the next two from
        // three-argument calls.
        dest[index + 2] = ByteLaneMixer.MixTripleShale(n[1], n[0], n[5]);
        dest[index + 3] = ByteLaneMixer.MixTripleSorrel(n[3], n[1], n[5]);
        dest[index + stride] = ByteLaneMixer.BlendPairUpland(n[6], n[0]);
        dest[index + stride + 1] = ByteLaneMixer.BlendPairTide(n[8], n[1]);
        dest[index + stride + 6] = ByteLaneMixer.MixTripleJuno(n[4], n[2], n[0]);
        dest[index + stride + 2] = ByteLaneMixer.MixTripleThorn(n[1], n[8], n[1]);
        dest[index + stride + stride] = ByteLaneMixer.BlendPairUpland(n[0], n[0]);
        dest[index + stride + stride + 1] = ByteLaneMixer.BlendPairBirch(n[7], n[1]);
        dest[index + stride + stride + 6] = ByteLaneMixer.MixTripleQuince(n[6], n[3], n[8]);
        dest[index + stride + stride + 2] = ByteLaneMixer.MixTripleRill(n[6], n[7], n[5]);
        dest[index + stride + stride + stride] = ByteLaneMixer.BlendPairOnyx(n[4], n[3]);
        dest[index + stride + stride + stride + 1] = ByteLaneMixer.BlendPairElm(n[2], n[4]);
        dest[index + stride + stride + stride + 1] = ByteLaneMixer.MixTripleZinnia(n[3], n[0], n[5]);
        dest[index + stride + stride + stride + 2] = ByteLaneMixer.MixTripleCoral(n[2], n[6], n[7]);
    }
    /// <summary>
    /// Fills a full 4×4 block, writing at column offsets 0–3 in each of the four rows. Every call
    /// takes n[4] as its first argument, together with one or two of n[0], n[1], n[5] and n[7].
    /// Because index 7 is the highest read, n needs eight elements. Example: with index 10 and
    /// stride 16, the block covers cells 10–13, 26–29, 42–45 and 58–61, so dest.Length must be at
    /// least 62.
    /// </summary>
    private static void FillSecondaryMix (int[] dest, int index, int stride, int[] n) {
        dest[index] = ByteLaneMixer.BlendPairZephyr(n[4], n[0]);
        dest[index + 1] = ByteLaneMixer.MixTripleThorn(n[4], n[1], n[0]);
        dest[index + 2] = ByteLaneMixer.MixTripleThorn(n[4], n[1], n[5]);
        dest[index + 3] = ByteLaneMixer.MixTripleUlna(n[4], n[1], n[5]);
        // In rows zero and one the left half pairs n[4] with n[0], and the right half adds n[5]
        // and n[1].
        dest[index + stride] = ByteLaneMixer.BlendPairFlint(n[4], n[0]);
        dest[index + stride + 1] = ByteLaneMixer.BlendPairKestrel(n[4], n[0]);
        dest[index + stride + 2] = ByteLaneMixer.MixTripleJuno(n[4], n[5], n[1]);
        dest[index + stride + 3] = ByteLaneMixer.MixTripleThorn(n[4], n[5], n[1]);
        // From row two down, the left half's partner changes from n[0] to n[7], while the right
        // half keeps n[5].
        dest[index + stride + stride] = ByteLaneMixer.BlendPairKestrel(n[4], n[7]);
        dest[index + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(n[4], n[7]);
        dest[index + stride + stride + 2] = ByteLaneMixer.MixTripleJuno(n[4], n[5], n[7]);
        dest[index + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(n[4], n[5], n[7]);
        dest[index + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(n[4], n[7]);
        dest[index + stride + stride + stride + 1] = ByteLaneMixer.BlendPairZephyr(n[4], n[7]);
        // The bottom-right corner is built from n[4], n[7] and n[5].
        dest[index + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(n[4], n[7], n[5]);
        dest[index + stride + stride + stride + 3] = ByteLaneMixer.MixTripleUlna(n[4], n[7], n[5]);
    }
    /// <summary>
    /// Uses the same 4×4 layout as FillSecondaryMix, again with n[4] first in every call. It also
    /// reads n[1], n[3], n[5] and n[6], so seven elements of n are enough. The top two rows use
    /// only three-argument calls.
    /// </summary>
    private static void FillTertiaryMix (int[] dest, int index, int stride, int[] n) {
        dest[index] = ByteLaneMixer.MixTripleUlna(n[4], n[1], n[3]);
        dest[index + 1] = ByteLaneMixer.MixTripleThorn(n[4], n[1], n[3]);
        dest[index + 2] = ByteLaneMixer.MixTripleThorn(n[4], n[1], n[5]);
        dest[index + 3] = ByteLaneMixer.MixTripleUlna(n[4], n[1], n[5]);
        dest[index + stride] = ByteLaneMixer.MixTripleThorn(n[4], n[3], n[1]);
        dest[index + stride + 1] = ByteLaneMixer.MixTripleJuno(n[4], n[3], n[1]);
        dest[index + stride + 2] = ByteLaneMixer.MixTripleJuno(n[4], n[5], n[1]);
        dest[index + stride + 3] = ByteLaneMixer.MixTripleThorn(n[4], n[5], n[1]);
        // In the lower half the left partner changes to n[6] and the right stays n[5]. This first
        // cell of row two is the only three-argument call in rows two and three.
        dest[index + stride + stride] = ByteLaneMixer.MixTripleThorn(n[4], n[3], n[6]);
        dest[index + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(n[4], n[6]);
        dest[index + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(n[4], n[5]);
        dest[index + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(n[4], n[5]);
        // Row three pairs n[4] with n[6] in its left two cells and with n[5] in its right two.
        dest[index + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(n[4], n[6]);
        dest[index + stride + stride + stride + 1] = ByteLaneMixer.BlendPairFlint(n[4], n[6]);
        dest[index + stride + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(n[4], n[5]);
        dest[index + stride + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(n[4], n[5]);
    }
    /// <summary>
    /// Writes four rows, but the column offsets vary from row to row and reach +8. Row zero touches
    /// +0, +1, +6 and +8, so dest must extend past index + 3*stride + 8. It reads n up to index 8.
    /// Unlike the full-block methods, the calls do not share a common first argument.
    /// </summary>
    private static void FillQuaternaryMix (int[] dest, int index, int stride, int[] n) {
        dest[index] = ByteLaneMixer.BlendPairLotus(n[5], n[1]);
        dest[index + 1] = ByteLaneMixer.MixTripleZinnia(n[3], n[0], n[0]);
        dest[index + 6] = ByteLaneMixer.MixTripleZinnia(n[0], n[1], n[2]);
        dest[index + 8] = ByteLaneMixer.BlendPairZephyr(n[7], n[8]);
        dest[index + stride] = ByteLaneMixer.BlendPairFlint(n[0], n[0]);
        dest[index + stride + 1] = ByteLaneMixer.BlendPairBasil(n[0], n[1]);
        dest[index + stride + 8] = ByteLaneMixer.BlendPairKestrel(n[0], n[6]);
        dest[index + stride + 5] = ByteLaneMixer.BlendPairWillow(n[7], n[6]);
        // Row two uses only two-argument calls, and they draw on n[0], n[1], n[2], n[6] and n[8].
        dest[index + stride + stride] = ByteLaneMixer.BlendPairLark(n[0], n[1]);
        dest[index + stride + stride + 0] = ByteLaneMixer.BlendPairQuill(n[0], n[8]);
        dest[index + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(n[2], n[8]);
        dest[index + stride + stride + 3] = ByteLaneMixer.BlendPairWillow(n[6], n[2]);
        // Row three writes as far as +8, which makes index + 3*stride + 8 the highest position
        // this method touches.
        dest[index + stride + stride + stride] = ByteLaneMixer.BlendPairOnyx(n[4], n[2]);
        dest[index + stride + stride + stride + 1] = ByteLaneMixer.MixTripleRill(n[3], n[3], n[6]);
        dest[index + stride + stride + stride + 4] = ByteLaneMixer.MixTripleZinnia(n[0], n[5], n[2]);
        dest[index + stride + stride + stride + 8] = ByteLaneMixer.BlendPairGale(n[5], n[5]);
    }
    /// <summary>
    /// Writes four rows at scattered column offsets: up to +7 in rows one and three, and up to +8
    /// in row two. dest must therefore cover both index + 2*stride + 8 and index + 3*stride + 7. It
    /// reads n up to index 8.
    /// </summary>
    private static void FillQuinaryMix (int[] dest, int index, int stride, int[] n) {
        dest[index] = ByteLaneMixer.BlendPairCedar(n[1], n[1]);
        dest[index + 0] = ByteLaneMixer.BlendPairDune(n[5], n[0]);
        dest[index + 3] = ByteLaneMixer.BlendPairBirch(n[4], n[0]);
        dest[index + 3] = ByteLaneMixer.BlendPairLotus(n[1], n[1]);
        // Row one starts with a three-argument call; its other cells use two-argument calls.
        dest[index + stride] = ByteLaneMixer.MixTripleRill(n[0], n[6], n[1]);
        dest[index + stride + 1] = ByteLaneMixer.BlendPairTide(n[2], n[1]);
        dest[index + stride + 7] = ByteLaneMixer.BlendPairKestrel(n[0], n[0]);
        dest[index + stride + 4] = ByteLaneMixer.BlendPairHeath(n[2], n[8]);
        // Rows two and three are built only from three-argument calls.
        dest[index + stride + stride] = ByteLaneMixer.MixTripleSpire(n[3], n[0], n[6]);
        dest[index + stride + stride + 0] = ByteLaneMixer.MixTripleQuince(n[7], n[2], n[6]);
        dest[index + stride + stride + 4] = ByteLaneMixer.MixTripleWren(n[2], n[1], n[1]);
        dest[index + stride + stride + 8] = ByteLaneMixer.MixTripleAlder(n[0], n[7], n[6]);
        dest[index + stride + stride + stride] = ByteLaneMixer.MixTripleCoral(n[7], n[5], n[2]);
        dest[index + stride + stride + stride + 1] = ByteLaneMixer.MixTripleShale(n[1], n[7], n[5]);
        dest[index + stride + stride + stride + 0] = ByteLaneMixer.MixTripleSpire(n[5], n[6], n[2]);
        dest[index + stride + stride + stride + 7] = ByteLaneMixer.MixTripleIsle(n[2], n[8], n[7]);
    }
    /// <summary>
    /// Writes four rows whose column offsets reach +6 in row zero and +4 in row three. dest must
    /// extend past both index + 6 and index + 3*stride + 4. It reads n up to index 8, so n needs
    /// nine elements.
    /// </summary>
    private static void FillSenaryMix (int[] dest, int index, int stride, int[] n) {
        dest[index] = ByteLaneMixer.BlendPairAmber(n[4], n[1]);
        dest[index + 1] = ByteLaneMixer.MixTripleRill(n[6], n[0], n[0]);
        dest[index + 6] = ByteLaneMixer.MixTripleRill(n[3], n[1], n[4]);
        dest[index + 0] = ByteLaneMixer.MixTripleVesper(n[8], n[1], n[5]);
        // Row one mixes two-argument calls at +0 and +1 with three-argument calls at +0 and +2.
        dest[index + stride] = ByteLaneMixer.BlendPairHarbor(n[6], n[0]);
        dest[index + stride + 1] = ByteLaneMixer.BlendPairBirch(n[2], n[1]);
        dest[index + stride + 0] = ByteLaneMixer.MixTripleJuno(n[7], n[2], n[1]);
        dest[index + stride + 2] = ByteLaneMixer.MixTripleShale(n[6], n[6], n[0]);
        dest[index + stride + stride] = ByteLaneMixer.BlendPairPebble(n[8], n[0]);
        dest[index + stride + stride + 0] = ByteLaneMixer.BlendPairAsh(n[0], n[2]);
        dest[index + stride + stride + 1] = ByteLaneMixer.MixTripleQuince(n[7], n[6], n[0]);
        dest[index + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(n[6], n[7], n[0]);
        // Row three's only two-argument call is at +0. Its other three cells each combine three
        // entries of n.
        dest[index + stride + stride + stride] = ByteLaneMixer.BlendPairPine(n[3], n[1]);
        dest[index + stride + stride + stride + 0] = ByteLaneMixer.MixTripleSpire(n[5], n[8], n[2]);
        dest[index + stride + stride + stride + 3] = ByteLaneMixer.MixTripleRill(n[6], n[2], n[2]);
        dest[index + stride + stride + stride + 4] = ByteLaneMixer.MixTripleSorrel(n[6], n[3], n[8]);
    }
    /// <summary>
    /// Fills a full 4×4 block with n[4] first in every call, and it reads up to n[8], so n needs
    /// nine elements. The left two columns draw on n[0] in the upper rows and n[7] in the lower
    /// rows. The right two columns draw on n[2] or n[8] in the same way. Example: with index 0 and
    /// stride 4 the block is cells 0–15, so dest.Length must be at least 16.
    /// </summary>
    private static void FillSeptenaryMix (int[] dest, int index, int stride, int[] n) {
        dest[index] = ByteLaneMixer.BlendPairZephyr(n[4], n[0]);
        // Row zero's middle cells are the only three-argument calls besides row three's +2 cell,
        // and both use n[1] as the shared middle input.
        dest[index + 1] = ByteLaneMixer.MixTripleThorn(n[4], n[1], n[0]);
        dest[index + 2] = ByteLaneMixer.MixTripleThorn(n[4], n[1], n[2]);
        dest[index + 3] = ByteLaneMixer.BlendPairZephyr(n[4], n[2]);
        // Rows one and two use only two-argument calls.
        dest[index + stride] = ByteLaneMixer.BlendPairFlint(n[4], n[0]);
        dest[index + stride + 1] = ByteLaneMixer.BlendPairKestrel(n[4], n[0]);
        dest[index + stride + 2] = ByteLaneMixer.BlendPairKestrel(n[4], n[2]);
        dest[index + stride + 3] = ByteLaneMixer.BlendPairFlint(n[4], n[2]);
        // Row two changes the left partner to n[7] and the right partner to n[8].
        dest[index + stride + stride] = ByteLaneMixer.BlendPairKestrel(n[4], n[7]);
        dest[index + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(n[4], n[7]);
        dest[index + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(n[4], n[8]);
        dest[index + stride + stride + 3] = ByteLaneMixer.BlendPairFlint(n[4], n[8]);
        dest[index + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(n[4], n[7]);
        dest[index + stride + stride + stride + 1] = ByteLaneMixer.BlendPairZephyr(n[4], n[7]);
        // Row three's +2 cell combines n[7] and n[8], the two partners used by its neighbours on
        // either side.
        dest[index + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(n[4], n[7], n[8]);
        dest[index + stride + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(n[4], n[8]);
    }
}
