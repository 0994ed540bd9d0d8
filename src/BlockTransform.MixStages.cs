/*
 * Fills a four-row block of an int array from a small array of source values, using seven private
 * static variants that each apply a fixed pattern of ByteLaneMixer two-input (BlendPair) and
 * three-input (MixTriple) calls. Every variant takes the same arguments: output, the index of the
 * block's top-left cell, the row stride, and the pixels to combine. Row r starts at offset +
 * r*stride, built by adding stride repeatedly. None of them reads or writes a field, returns a
 * value or checks bounds, so results depend only on the arguments, and an index outside either
 * array raises the runtime's IndexOutOfRangeException.
 */
using UnityEngine;

public partial class BlockTransform : ColorUtil {
        /// <summary>
        /// Reads pixels at indexes up to 8, so pixels needs at least nine entries. Writes four rows
        /// whose column offsets reach 6 in the first and last rows, so output must hold index
        /// offset + 3*stride + 6. Example: offset 0 and stride 8 put the rows at 0, 8, 16 and 24,
        /// and the furthest write lands at 30.
        /// </summary>
        private static void WriteMixStageOne(int[] output, int offset, int stride, int[] pixels) {
        output[offset] = ByteLaneMixer.BlendPairClover(pixels[7], pixels[1]);          output[offset + 1] = ByteLaneMixer.BlendPairLark(pixels[2], pixels[0]);          output[offset + 5] = ByteLaneMixer.BlendPairHarbor(pixels[5], pixels[4]);          output[offset + 6] = ByteLaneMixer.BlendPairGale(pixels[8], pixels[2]);
        // The second row mixes two-input blends with three-input Zinnia and Shale calls, while the
        // first row uses pairs only.
        output[offset + stride] = ByteLaneMixer.MixTripleZinnia(pixels[1], pixels[5], pixels[0]);          output[offset + stride + 0] = ByteLaneMixer.BlendPairKestrel(pixels[6], pixels[1]);          output[offset + stride + 3] = ByteLaneMixer.BlendPairBasil(pixels[1], pixels[5]);          output[offset + stride + 0] = ByteLaneMixer.MixTripleShale(pixels[4], pixels[7], pixels[8]);
        output[offset + stride + stride] = ByteLaneMixer.MixTripleAlder(pixels[1], pixels[1], pixels[0]);          output[offset + stride + stride + 0] = ByteLaneMixer.BlendPairBirch(pixels[8], pixels[8]);          output[offset + stride + stride + 4] = ByteLaneMixer.BlendPairBasil(pixels[0], pixels[6]);          output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleZinnia(pixels[8], pixels[3], pixels[2]);
        // The last row is built only from two-input blends, three of which take pixels[8] or
        // pixels[6] as their first argument.
        output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairOpal(pixels[6], pixels[0]);          output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairFlint(pixels[8], pixels[2]);          output[offset + stride + stride + stride + 6] = ByteLaneMixer.BlendPairHarbor(pixels[6], pixels[4]);          output[offset + stride + stride + stride + 6] = ByteLaneMixer.BlendPairDelta(pixels[8], pixels[5]);
    }

        /// <summary>
        /// Reads pixels up to index 8. Column offsets reach 6 in the second row but only 4 in the
        /// last, so output must cover both offset + stride + 6 and offset + 3*stride + 4. Which of
        /// the two is larger depends on stride.
        /// </summary>
        private static void WriteMixStageTwo(int[] output, int offset, int stride, int[] pixels) {
        output[offset] = ByteLaneMixer.BlendPairCedar(pixels[2], pixels[0]);          output[offset + 0] = ByteLaneMixer.BlendPairIvy(pixels[4], pixels[1]);          output[offset + 0] = ByteLaneMixer.BlendPairTide(pixels[8], pixels[2]);          output[offset + 5] = ByteLaneMixer.BlendPairHeath(pixels[3], pixels[0]);
        // From here down, three-input mixes take over: this row has one, and the two rows below
        // use MixTriple calls only.
        output[offset + stride] = ByteLaneMixer.MixTripleZinnia(pixels[1], pixels[1], pixels[1]);          output[offset + stride + 0] = ByteLaneMixer.BlendPairTide(pixels[1], pixels[0]);          output[offset + stride + 3] = ByteLaneMixer.BlendPairQuill(pixels[4], pixels[1]);          output[offset + stride + 6] = ByteLaneMixer.BlendPairOnyx(pixels[8], pixels[8]);
        output[offset + stride + stride] = ByteLaneMixer.MixTripleRill(pixels[4], pixels[4], pixels[2]);          output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleLichen(pixels[8], pixels[1], pixels[1]);          output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleQuince(pixels[6], pixels[0], pixels[6]);          output[offset + stride + stride + 5] = ByteLaneMixer.MixTripleThorn(pixels[1], pixels[4], pixels[8]);
        // Thorn appears twice in this row with different pixel triples, so the same mixer is
        // reused for different neighbours rather than tied to a position.
        output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleHollow(pixels[0], pixels[0], pixels[4]);          output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleThorn(pixels[2], pixels[0], pixels[6]);          output[offset + stride + stride + stride + 4] = ByteLaneMixer.MixTripleThorn(pixels[3], pixels[4], pixels[5]);          output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleYarn(pixels[1], pixels[0], pixels[5]);
    }

        /// <summary>
        /// The top two rows use only three-input mixes and the bottom two only two-input blends.
        /// Pixels are read up to index 8. The widest writes are offset + 8, offset + 2*stride + 7
        /// and offset + 3*stride + 5, so output has to reach past the fourth column on three of the
        /// rows.
        /// </summary>
        private static void WriteMixStageThree(int[] output, int offset, int stride, int[] pixels) {
        output[offset] = ByteLaneMixer.MixTripleCoral(pixels[0], pixels[0], pixels[8]);          output[offset + 0] = ByteLaneMixer.MixTripleThorn(pixels[1], pixels[1], pixels[7]);          output[offset + 8] = ByteLaneMixer.MixTripleShale(pixels[4], pixels[1], pixels[3]);          output[offset + 8] = ByteLaneMixer.MixTripleXenon(pixels[7], pixels[0], pixels[5]);
        output[offset + stride] = ByteLaneMixer.MixTripleAlder(pixels[2], pixels[7], pixels[0]);          output[offset + stride + 1] = ByteLaneMixer.MixTripleLichen(pixels[7], pixels[2], pixels[0]);          output[offset + stride + 3] = ByteLaneMixer.MixTripleQuince(pixels[6], pixels[4], pixels[0]);          output[offset + stride + 1] = ByteLaneMixer.MixTripleRill(pixels[8], pixels[4], pixels[0]);
        // From this row on, only two-input blends are used, and some of them, such as Clover and
        // Sage here, receive the same pixel twice.
        output[offset + stride + stride] = ByteLaneMixer.BlendPairClover(pixels[2], pixels[2]);          output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairBirch(pixels[7], pixels[5]);          output[offset + stride + stride + 7] = ByteLaneMixer.BlendPairNorth(pixels[3], pixels[7]);          output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairSage(pixels[3], pixels[3]);
        output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairPine(pixels[2], pixels[1]);          output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairQuill(pixels[1], pixels[5]);          output[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(pixels[3], pixels[6]);          output[offset + stride + stride + stride + 5] = ByteLaneMixer.BlendPairFern(pixels[7], pixels[8]);
    }

        /// <summary>
        /// Writes exactly columns 0 to 3 of each of the four rows, which is 16 cells, and passes
        /// pixels[4] as the first argument of every call. Only indexes 0, 2, 3, 4, 5 and 7 are
        /// read, so pixels needs at least eight entries. Example: offset 10 and stride 16 give rows
        /// at 10, 26, 42 and 58, and the last cell written is 61.
        /// </summary>
        private static void WriteMixStageFour(int[] output, int offset, int stride, int[] pixels) {
        // Top row, left half: the outer cell uses Zephyr and the inner cell uses Flint, both
        // pairing pixels[4] with pixels[0].
        output[offset] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[0]);          output[offset + 1] = ByteLaneMixer.BlendPairFlint(pixels[4], pixels[0]);
        // The top row's right half repeats the same calls with pixels[2]. The second row opens
        // with a three-input Thorn that adds pixels[3] beside pixels[0].
        output[offset + 2] = ByteLaneMixer.BlendPairFlint(pixels[4], pixels[2]);          output[offset + 3] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[2]);          output[offset + stride] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[3], pixels[0]);          output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[0]);
        // The right edge of the second row mirrors the left edge with pixels[5] and pixels[2]. The
        // third row switches to pixels[7] as the shared third input.
        output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[2]);          output[offset + stride + 3] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[5], pixels[2]);          output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[3], pixels[7]);
        // The inner cells of the third row use Juno and its edges use Thorn. The bottom row's
        // outer cells use Ulna with pixels[7] placed before the side pixel.
        output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleJuno(pixels[4], pixels[3], pixels[7]);          output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleJuno(pixels[4], pixels[5], pixels[7]);          output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[5], pixels[7]);          output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleUlna(pixels[4], pixels[7], pixels[3]);
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[7], pixels[3]);          output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[7], pixels[5]);          output[offset + stride + stride + stride + 3] = ByteLaneMixer.MixTripleUlna(pixels[4], pixels[7], pixels[5]);
    }

        /// <summary>
        /// Also fills a 4x4 block around pixels[4], using indexes 0, 3, 4, 5, 6 and 8, so pixels
        /// needs nine entries. The top half takes its left side from pixels[0] and its right side
        /// from pixels[5]. The bottom half takes pixels[6] on the left and pixels[8] on the right,
        /// laid out as a vertical mirror of the top.
        /// </summary>
        private static void WriteMixStageFive(int[] output, int offset, int stride, int[] pixels) {
        output[offset] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[0]);          output[offset + 1] = ByteLaneMixer.BlendPairFlint(pixels[4], pixels[0]);
        output[offset + 2] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[5]);          output[offset + 3] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[5]);          output[offset + stride] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[3], pixels[0]);          output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[0]);
        // The third row starts the lower half: Thorn joins pixels[3] with pixels[6] at the left
        // edge instead of pixels[0].
        output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[5]);          output[offset + stride + 3] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[5]);          output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[3], pixels[6]);
        output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[6]);          output[offset + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[8]);          output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[5], pixels[8]);          output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[6]);
        // The bottom row repeats the top row's Zephyr, Flint, Flint, Zephyr pattern with pixels[6]
        // and pixels[8] in place of pixels[0] and pixels[5].
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairFlint(pixels[4], pixels[6]);          output[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairFlint(pixels[4], pixels[8]);          output[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[8]);
    }

        /// <summary>
        /// Makes the same calls as WriteMixStageFive in the top two rows and the same calls as
        /// WriteMixStageFour in the bottom two. It therefore reads indexes 0, 3, 4, 5 and 7 only
        /// and writes columns 0 to 3 of each row.
        /// </summary>
        private static void WriteMixStageSix(int[] output, int offset, int stride, int[] pixels) {
        output[offset] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[0]);          output[offset + 1] = ByteLaneMixer.BlendPairFlint(pixels[4], pixels[0]);
        output[offset + 2] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[5]);          output[offset + 3] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[5]);          output[offset + stride] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[3], pixels[0]);          output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[0]);
        output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(pixels[4], pixels[5]);          output[offset + stride + 3] = ByteLaneMixer.BlendPairZephyr(pixels[4], pixels[5]);          output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[3], pixels[7]);
        // The lower half matches stage four cell for cell: Juno fills the inner cells, Thorn the
        // edges, and Ulna the bottom corners, all sharing pixels[7].
        output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleJuno(pixels[4], pixels[3], pixels[7]);          output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleJuno(pixels[4], pixels[5], pixels[7]);          output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[5], pixels[7]);          output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleUlna(pixels[4], pixels[7], pixels[3]);
        output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[7], pixels[3]);          output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(pixels[4], pixels[7], pixels[5]);          output[offset + stride + stride + stride + 3] = ByteLaneMixer.MixTripleUlna(pixels[4], pixels[7], pixels[5]);
    }

        /// <summary>
        /// Reads pixels up to index 8 and writes column offsets up to 6 in the first and last rows,
        /// so output must hold index offset + 3*stride + 6. The top and bottom rows use two-input
        /// blends only. The second row holds two three-input Alder calls, and the third row holds
        /// one three-input Spire call.
        /// </summary>
        private static void WriteMixStageSeven(int[] output, int offset, int stride, int[] pixels) {
        output[offset] = ByteLaneMixer.BlendPairMaple(pixels[5], pixels[1]);          output[offset + 0] = ByteLaneMixer.BlendPairDune(pixels[2], pixels[0]);          output[offset + 6] = ByteLaneMixer.BlendPairReed(pixels[4], pixels[4]);          output[offset + 3] = ByteLaneMixer.BlendPairCedar(pixels[8], pixels[8]);
        output[offset + stride] = ByteLaneMixer.MixTripleAlder(pixels[3], pixels[3], pixels[1]);          output[offset + stride + 0] = ByteLaneMixer.BlendPairNorth(pixels[0], pixels[0]);          output[offset + stride + 2] = ByteLaneMixer.BlendPairTide(pixels[6], pixels[8]);          output[offset + stride + 0] = ByteLaneMixer.MixTripleAlder(pixels[3], pixels[2], pixels[4]);
        // Spire here takes pixels[1], pixels[5] and pixels[7]; it is the only three-input call in
        // this method that does not use pixels[3].
        output[offset + stride + stride] = ByteLaneMixer.MixTripleSpire(pixels[1], pixels[5], pixels[7]);          output[offset + stride + stride + 1] = ByteLaneMixer.BlendPairNorth(pixels[6], pixels[0]);          output[offset + stride + stride + 4] = ByteLaneMixer.BlendPairAsh(pixels[7], pixels[7]);          output[offset + stride + stride + 5] = ByteLaneMixer.BlendPairMaple(pixels[6], pixels[7]);
        output[offset + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(pixels[7], pixels[6]);          output[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairKelp(pixels[1], pixels[0]);          output[offset + stride + stride + stride + 6] = ByteLaneMixer.BlendPairBasil(pixels[5], pixels[1]);          output[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairGale(pixels[3], pixels[8]);
    }
}
