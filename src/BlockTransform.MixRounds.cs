/*
 * Fills a four-row block of the int array output from a nine-entry source array, passing one to
 * three source entries to each ByteLaneMixer call. The seven private static methods share one
 * signature and one pattern: row r of the block begins at start + r * stride, and a few column
 * offsets within each row receive the results. Each method reads source up to index 8. The methods
 * themselves only read source and only write output, and keep no shared state between calls.
 */
using UnityEngine;

public partial class BlockTransform : ColorUtil
{
 /// <summary>
 /// Rows begin at start, start + stride, start + 2 * stride and start + 3 * stride. For start = 0
 /// and stride = 16 they begin at 0, 16, 32 and 48. The last row's offset 2 gives the largest
 /// index, 50, which is higher than row two's 32 + 7 = 39, so output needs at least 51 elements. A
 /// stride below 6 makes row zero's offset 5 land in a later row.
 /// </summary>
 private static void MixRoundOne(int[] output, int start, int stride, int[] source) {
// Writes happen one statement at a time. If a later index is out of range, the
// IndexOutOfRangeException leaves the cells written before it already changed.
output[start] = ByteLaneMixer.BlendPairCedar(source[2], source[1]);
output[start + 1] = ByteLaneMixer.BlendPairIvy(source[0], source[1]);
output[start + 5] = ByteLaneMixer.BlendPairAsh(source[0], source[7]);
output[start + 4] = ByteLaneMixer.BlendPairAmber(source[1], source[1]);
// Each added stride steps one row down. This line is the first cell of row one.
output[start + stride] = ByteLaneMixer.MixTripleSpire(source[6], source[4], source[0]);
output[start + stride + 1] = ByteLaneMixer.BlendPairEmber(source[0], source[0]);
output[start + stride + 6] = ByteLaneMixer.BlendPairQuill(source[5], source[4]);
output[start + stride + 0] = ByteLaneMixer.BlendPairFern(source[0], source[0]);
// Row two starts here, at start + 2 * stride. Its offset 7 below is the widest reach in this
// method before row three.
output[start + stride + stride] = ByteLaneMixer.MixTripleZinnia(source[3], source[3], source[2]);
output[start + stride + stride + 1] = ByteLaneMixer.BlendPairEmber(source[6], source[6]);
output[start + stride + stride + 7] = ByteLaneMixer.BlendPairKestrel(source[4], source[8]);
output[start + stride + stride + 2] = ByteLaneMixer.MixTripleZinnia(source[0], source[2], source[2]);
output[start + stride + stride + stride] = ByteLaneMixer.BlendPairFern(source[8], source[0]);
output[start + stride + stride + stride + 1] = ByteLaneMixer.BlendPairDune(source[6], source[7]);
output[start + stride + stride + stride + 2] = ByteLaneMixer.BlendPairLark(source[0], source[1]);
output[start + stride + stride + stride + 0] = ByteLaneMixer.BlendPairMaple(source[7], source[1]);

    }
    /// <summary>
    /// Every call here takes three source entries. The widest offset is 6 in row zero and 4 in row
    /// three, so the highest index is start + 3 * stride + 4. For start = 10 and stride = 8, rows
    /// begin at 10, 18, 26 and 34, and output needs at least 39 elements.
    /// </summary>
    private static void MixRoundTwo2(int[] output, int start, int stride, int[] source) {
output[start] = ByteLaneMixer.MixTripleNimbus(source[3], source[0], source[8]);
output[start + 0] = ByteLaneMixer.MixTripleThorn(source[7], source[0], source[5]);
output[start + 6] = ByteLaneMixer.MixTripleThorn(source[0], source[0], source[6]);
output[start + 5] = ByteLaneMixer.MixTripleNimbus(source[2], source[0], source[3]);
output[start + stride] = ByteLaneMixer.MixTripleAlder(source[2], source[6], source[1]);
output[start + stride + 1] = ByteLaneMixer.MixTripleJuno(source[6], source[6], source[1]);
output[start + stride + 2] = ByteLaneMixer.MixTripleLichen(source[0], source[0], source[1]);
output[start + stride + 4] = ByteLaneMixer.MixTripleShale(source[2], source[0], source[1]);
// Row two here only uses offsets 0 and 1, so it stays within the first two cells of that row.
output[start + stride + stride] = ByteLaneMixer.MixTripleThorn(source[5], source[2], source[7]);
output[start + stride + stride + 1] = ByteLaneMixer.MixTripleQuince(source[8], source[4], source[8]);
output[start + stride + stride + 0] = ByteLaneMixer.MixTripleWren(source[0], source[2], source[4]);
output[start + stride + stride + 1] = ByteLaneMixer.MixTripleZinnia(source[5], source[3], source[1]);
// Row three reaches offset 4, which sets the required output length for this method.
output[start + stride + stride + stride] = ByteLaneMixer.MixTripleCoral(source[0], source[3], source[6]);
output[start + stride + stride + stride + 0] = ByteLaneMixer.MixTripleThorn(source[8], source[3], source[2]);
output[start + stride + stride + stride + 4] = ByteLaneMixer.MixTripleThorn(source[6], source[8], source[6]);
output[start + stride + stride + stride + 3] = ByteLaneMixer.MixTripleRaven(source[5], source[1], source[5]);

    }
    /// <summary>
    /// Two-entry and three-entry calls are mixed here, and offset 7 appears in rows one and three.
    /// For start = 0 and stride = 9, row three begins at 27, and its offset 7 gives index 34, so
    /// output needs at least 35 elements. Any stride of 8 or more keeps row one's offset 7 inside
    /// row one.
    /// </summary>
    private static void MixRoundThree2(int[] output, int start, int stride, int[] source) {
output[start] = ByteLaneMixer.BlendPairLotus(source[4], source[1]);
output[start + 0] = ByteLaneMixer.BlendPairPine(source[2], source[1]);
output[start + 1] = ByteLaneMixer.MixTripleShale(source[1], source[1], source[8]);
output[start + 2] = ByteLaneMixer.BlendPairMaple(source[1], source[4]);
output[start + stride] = ByteLaneMixer.BlendPairQuill(source[7], source[0]);
output[start + stride + 1] = ByteLaneMixer.BlendPairNorth(source[4], source[0]);
output[start + stride + 7] = ByteLaneMixer.BlendPairEmber(source[0], source[6]);
output[start + stride + 7] = ByteLaneMixer.BlendPairKelp(source[1], source[3]);
output[start + stride + stride] = ByteLaneMixer.BlendPairFlint(source[4], source[2]);
output[start + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(source[6], source[7]);
output[start + stride + stride + 0] = ByteLaneMixer.BlendPairBasil(source[5], source[3]);
// Offset 6 in row two is the widest cell written in that row.
output[start + stride + stride + 6] = ByteLaneMixer.BlendPairFlint(source[6], source[8]);
output[start + stride + stride + stride] = ByteLaneMixer.BlendPairCedar(source[2], source[4]);
output[start + stride + stride + stride + 1] = ByteLaneMixer.MixTripleSpire(source[8], source[8], source[6]);
output[start + stride + stride + stride + 7] = ByteLaneMixer.MixTripleSpire(source[1], source[2], source[7]);
output[start + stride + stride + stride + 2] = ByteLaneMixer.BlendPairHeath(source[6], source[8]);

    }
    /// <summary>
    /// Offsets reach 7 in row zero and 6 in row three. For start = 0 and stride = 8, row zero's
    /// offset 7 is index 7, just before row one at 8. Row three ends at 24 + 6 = 30, so output
    /// needs at least 31 elements.
    /// </summary>
    private static void MixRoundFour(int[] output, int start, int stride, int[] source) {
output[start] = ByteLaneMixer.BlendPairAmber(source[6], source[0]);
output[start + 1] = ByteLaneMixer.BlendPairIvy(source[5], source[1]);
output[start + 7] = ByteLaneMixer.BlendPairWillow(source[5], source[7]);
output[start + 4] = ByteLaneMixer.BlendPairZephyr(source[4], source[8]);
output[start + stride] = ByteLaneMixer.MixTripleThorn(source[5], source[1], source[1]);
output[start + stride + 0] = ByteLaneMixer.BlendPairTide(source[1], source[1]);
output[start + stride + 1] = ByteLaneMixer.BlendPairQuill(source[4], source[1]);
output[start + stride + 4] = ByteLaneMixer.MixTripleShale(source[0], source[4], source[1]);
// Row two passes source[8] as both the first and third argument of this three-entry call.
output[start + stride + stride] = ByteLaneMixer.MixTripleAlder(source[8], source[3], source[8]);
output[start + stride + stride + 1] = ByteLaneMixer.BlendPairNorth(source[6], source[5]);
output[start + stride + stride + 1] = ByteLaneMixer.BlendPairBirch(source[0], source[3]);
output[start + stride + stride + 2] = ByteLaneMixer.BlendPairSage(source[2], source[5]);
output[start + stride + stride + stride] = ByteLaneMixer.BlendPairZephyr(source[3], source[7]);
output[start + stride + stride + stride + 1] = ByteLaneMixer.BlendPairFlint(source[7], source[8]);
output[start + stride + stride + stride + 1] = ByteLaneMixer.BlendPairUpland(source[0], source[7]);
output[start + stride + stride + stride + 6] = ByteLaneMixer.BlendPairLotus(source[1], source[1]);

    }
    /// <summary>
    /// Row zero uses offset 8, so a stride of 8 or less puts that cell at or beyond row one's first
    /// cell. For start = 0 and stride = 12, rows begin at 0, 12, 24 and 36. The highest index, 36 +
    /// 3 = 39, needs output to hold at least 40 elements.
    /// </summary>
    private static void MixRoundFive2(int[] output, int start, int stride, int[] source) {
output[start] = ByteLaneMixer.BlendPairPine(source[6], source[0]);
output[start + 0] = ByteLaneMixer.BlendPairPebble(source[0], source[1]);
output[start + 8] = ByteLaneMixer.BlendPairRain(source[4], source[6]);
output[start + 8] = ByteLaneMixer.BlendPairDelta(source[7], source[4]);
output[start + stride] = ByteLaneMixer.MixTripleSpire(source[5], source[6], source[1]);
output[start + stride + 1] = ByteLaneMixer.BlendPairEmber(source[6], source[0]);
output[start + stride + 7] = ByteLaneMixer.BlendPairTide(source[4], source[7]);
output[start + stride + 1] = ByteLaneMixer.MixTripleShale(source[8], source[6], source[1]);
// All three arguments here are source[3].
output[start + stride + stride] = ByteLaneMixer.MixTripleShale(source[3], source[3], source[3]);
output[start + stride + stride + 1] = ByteLaneMixer.MixTripleWren(source[2], source[5], source[5]);
output[start + stride + stride + 1] = ByteLaneMixer.MixTripleQuince(source[1], source[1], source[6]);
output[start + stride + stride + 2] = ByteLaneMixer.MixTripleSpire(source[6], source[1], source[5]);
// Row three only reaches offset 3, so row zero's offset 8 and row one's offset 7 set the other
// bounds.
output[start + stride + stride + stride] = ByteLaneMixer.MixTripleYarn(source[8], source[8], source[0]);
output[start + stride + stride + stride + 0] = ByteLaneMixer.MixTripleRill(source[0], source[1], source[5]);
output[start + stride + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(source[6], source[3], source[7]);
output[start + stride + stride + stride + 0] = ByteLaneMixer.MixTripleYarn(source[2], source[8], source[5]);

    }
    /// <summary>
    /// Row three reaches offset 8, the widest in this method, so output needs at least start + 3 *
    /// stride + 9 elements. For start = 4 and stride = 10, rows begin at 4, 14, 24 and 34, and the
    /// highest index is 42. Offset 7 in rows one and two stays inside those rows for any stride of
    /// 8 or more.
    /// </summary>
    private static void MixRoundSix(int[] output, int start, int stride, int[] source) {
output[start] = ByteLaneMixer.BlendPairMaple(source[8], source[0]);
output[start + 1] = ByteLaneMixer.MixTripleZinnia(source[3], source[1], source[0]);
output[start + 6] = ByteLaneMixer.MixTripleAlder(source[7], source[1], source[6]);
output[start + 0] = ByteLaneMixer.MixTripleSorrel(source[7], source[1], source[6]);
output[start + stride] = ByteLaneMixer.BlendPairKelp(source[4], source[1]);
output[start + stride + 0] = ByteLaneMixer.BlendPairAsh(source[6], source[0]);
output[start + stride + 6] = ByteLaneMixer.MixTripleQuince(source[8], source[0], source[1]);
output[start + stride + 7] = ByteLaneMixer.MixTripleThorn(source[8], source[6], source[0]);
output[start + stride + stride] = ByteLaneMixer.BlendPairBirch(source[7], source[2]);
output[start + stride + stride + 1] = ByteLaneMixer.BlendPairNorth(source[7], source[3]);
output[start + stride + stride + 7] = ByteLaneMixer.MixTripleWren(source[0], source[6], source[2]);
output[start + stride + stride + 4] = ByteLaneMixer.MixTripleThorn(source[3], source[1], source[2]);
output[start + stride + stride + stride] = ByteLaneMixer.BlendPairClover(source[6], source[8]);
output[start + stride + stride + stride + 1] = ByteLaneMixer.BlendPairFern(source[2], source[1]);
// This offset 8 is the farthest cell the method writes.
output[start + stride + stride + stride + 8] = ByteLaneMixer.MixTripleShale(source[4], source[0], source[6]);
output[start + stride + stride + stride + 3] = ByteLaneMixer.MixTripleUlna(source[7], source[1], source[6]);

    }
    /// <summary>
    /// Offsets reach 7 in row zero and 6 in rows two and three. For start = 0 and stride = 8, the
    /// highest index is 24 + 6 = 30, so output needs at least 31 elements. A negative start or
    /// stride produces negative indices and throws IndexOutOfRangeException.
    /// </summary>
    private static void MixRoundSeven2(int[] output, int start, int stride, int[] source) {
output[start] = ByteLaneMixer.BlendPairLotus(source[0], source[0]);
output[start + 1] = ByteLaneMixer.BlendPairMaple(source[5], source[0]);
output[start + 2] = ByteLaneMixer.MixTripleShale(source[4], source[0], source[5]);
output[start + 7] = ByteLaneMixer.BlendPairZephyr(source[6], source[5]);
output[start + stride] = ByteLaneMixer.BlendPairBirch(source[5], source[1]);
output[start + stride + 1] = ByteLaneMixer.BlendPairEmber(source[2], source[1]);
output[start + stride + 5] = ByteLaneMixer.BlendPairTide(source[7], source[8]);
output[start + stride + 4] = ByteLaneMixer.BlendPairPebble(source[1], source[8]);
output[start + stride + stride] = ByteLaneMixer.BlendPairFlint(source[7], source[7]);
output[start + stride + stride + 0] = ByteLaneMixer.BlendPairBasil(source[3], source[3]);
output[start + stride + stride + 6] = ByteLaneMixer.BlendPairEmber(source[0], source[5]);
output[start + stride + stride + 2] = ByteLaneMixer.BlendPairDune(source[3], source[4]);
// Row three begins here. Its widest offset, 6, fixes the required output length for this method.
output[start + stride + stride + stride] = ByteLaneMixer.BlendPairNova(source[6], source[8]);
output[start + stride + stride + stride + 0] = ByteLaneMixer.MixTripleSpire(source[3], source[2], source[5]);
output[start + stride + stride + stride + 6] = ByteLaneMixer.MixTripleRill(source[8], source[0], source[1]);
output[start + stride + stride + stride + 6] = ByteLaneMixer.BlendPairMaple(source[1], source[6]);

    }
}
