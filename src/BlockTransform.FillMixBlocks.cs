/*
 * Seven static routines each fill a four-row patch of a flat int array, where row r starts at
 * offset + r * stride. Each routine makes sixteen assignments, passing chosen elements of source
 * to ByteLaneMixer two-input BlendPair or three-input MixTriple functions. The routines share no
 * state: each reads only its arguments and writes only into target. Order of statements matters
 * because several cells are assigned more than once, and the last assignment to a cell is the
 * value left in target. Every routine reads source indices up to 8, so source needs at least nine
 * elements.
 */
using UnityEngine;

public partial class BlockTransform : ColorUtil
{
    /// <summary>
    /// Rows 0 to 3 reach columns 7, 8, 7 and 4. With offset 10 and stride 16, the highest cell is
    /// 10 + 16 + 8 = 34, so target needs at least 35 elements or an IndexOutOfRangeException is
    /// thrown. With a stride from 1 to 8, cells of neighboring rows coincide, and a later row's
    /// write replaces the earlier value.
    /// </summary>
    private static void FillMixBlockOne(int[] target, int offset, int stride, int[] source)
    {
        target[offset] = ByteLaneMixer.BlendPairHeath(source[2], source[0]);
        target[offset + 0] = ByteLaneMixer.MixTripleSpire(source[4], source[1], source[0]);
        // offset + 0 is the same cell as offset, so this third write sets row 0 column 0. The two
        // calls above still run, but their results are replaced.
        target[offset + 0] = ByteLaneMixer.BlendPairElm(source[0], source[1]);
        target[offset + 7] = ByteLaneMixer.BlendPairAmber(source[1], source[0]);
        target[offset + stride] = ByteLaneMixer.BlendPairDune(source[1], source[1]);
        target[offset + stride + 1] = ByteLaneMixer.BlendPairQuill(source[1], source[1]);
        target[offset + stride + 7] = ByteLaneMixer.BlendPairQuill(source[4], source[1]);
        target[offset + stride + 8] = ByteLaneMixer.BlendPairEmber(source[8], source[0]);
        target[offset + stride + stride] = ByteLaneMixer.BlendPairLark(source[3], source[5]);
        target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairBirch(source[5], source[0]);
        target[offset + stride + stride + 7] = ByteLaneMixer.BlendPairQuill(source[7], source[8]);
        target[offset + stride + stride + 4] = ByteLaneMixer.BlendPairDune(source[8], source[3]);
        target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairOpal(source[8], source[6]);
        target[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleThorn(source[4], source[6], source[1]);
        target[offset + stride + stride + stride + 4] = ByteLaneMixer.MixTripleAlder(source[8], source[5], source[0]);
        // Row 3 column 1 was also written two lines up. This BlendPairGale result is the one that
        // stays.
        target[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairGale(source[5], source[0]);
    }

    /// <summary>
    /// Rows reach columns 5, 7, 6 and 7, so the highest cell is offset + 3 * stride + 7. For
    /// example, offset 0 and stride 8 need a target of length 32. Rows start sharing cells once
    /// stride drops to 7 or below.
    /// </summary>
    private static void FillMixBlockTwo(int[] target, int offset, int stride, int[] source)
    {
        target[offset] = ByteLaneMixer.BlendPairSage(source[0], source[0]);
        // This replaces the value written one line earlier, so row 0 column 0 holds
        // MixTripleShale(source[3], source[0], source[1]).
        target[offset + 0] = ByteLaneMixer.MixTripleShale(source[3], source[0], source[1]);
        target[offset + 3] = ByteLaneMixer.MixTripleRill(source[6], source[1], source[3]);
        target[offset + 5] = ByteLaneMixer.BlendPairAmber(source[8], source[6]);
        target[offset + stride] = ByteLaneMixer.BlendPairRain(source[7], source[0]);
        target[offset + stride + 1] = ByteLaneMixer.BlendPairAsh(source[0], source[0]);
        target[offset + stride + 4] = ByteLaneMixer.BlendPairUpland(source[2], source[4]);
        target[offset + stride + 7] = ByteLaneMixer.BlendPairHarbor(source[7], source[1]);
        target[offset + stride + stride] = ByteLaneMixer.BlendPairEmber(source[2], source[3]);
        target[offset + stride + stride + 1] = ByteLaneMixer.BlendPairNorth(source[5], source[0]);
        target[offset + stride + stride + 6] = ByteLaneMixer.BlendPairAsh(source[7], source[1]);
        target[offset + stride + stride + 2] = ByteLaneMixer.BlendPairLark(source[6], source[1]);
        target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairNova(source[2], source[1]);
        target[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairGale(source[1], source[7]);
        // Row 3 column 0 is written three times: first at offset + 3 * stride, then twice with +
        // 0. Only this MixTripleSpire result remains.
        target[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleSpire(source[4], source[6], source[7]);
        target[offset + stride + stride + stride + 7] = ByteLaneMixer.BlendPairSage(source[2], source[4]);
    }

    /// <summary>
    /// Rows reach columns 7, 5, 5 and 4. For any stride of 1 or more, the highest cell is offset +
    /// 3 * stride + 4. For example, offset 0 and stride 8 touch index 28, so target needs 29
    /// elements.
    /// </summary>
    private static void FillMixBlockThree(int[] target, int offset, int stride, int[] source)
    {
        target[offset] = ByteLaneMixer.BlendPairHeath(source[3], source[0]);
        target[offset + 0] = ByteLaneMixer.MixTripleAlder(source[2], source[1], source[1]);
        target[offset + 0] = ByteLaneMixer.BlendPairDelta(source[8], source[1]);
        target[offset + 7] = ByteLaneMixer.BlendPairOpal(source[5], source[0]);
        target[offset + stride] = ByteLaneMixer.BlendPairKelp(source[8], source[0]);
        target[offset + stride + 1] = ByteLaneMixer.BlendPairEmber(source[7], source[1]);
        target[offset + stride + 5] = ByteLaneMixer.BlendPairTide(source[3], source[1]);
        // This is the second write to row 1 column 1. BlendPairBirch(source[8], source[1])
        // replaces the BlendPairEmber value set two lines up.
        target[offset + stride + 1] = ByteLaneMixer.BlendPairBirch(source[8], source[1]);
        target[offset + stride + stride] = ByteLaneMixer.BlendPairHarbor(source[1], source[7]);
        target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairKestrel(source[6], source[1]);
        target[offset + stride + stride + 5] = ByteLaneMixer.BlendPairAsh(source[8], source[8]);
        target[offset + stride + stride + 3] = ByteLaneMixer.BlendPairPebble(source[2], source[7]);
        target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairMaple(source[5], source[0]);
        target[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleSpire(source[7], source[1], source[3]);
        target[offset + stride + stride + stride + 4] = ByteLaneMixer.MixTripleThorn(source[4], source[4], source[4]);
        // Row 3 column 0 was first set by BlendPairMaple. This BlendPairFern result replaces it.
        target[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairFern(source[5], source[2]);
    }

    /// <summary>
    /// The cells that survive in rows 0 and 1 come only from three-input MixTriple calls. The
    /// surviving cells of rows 2 and 3 come from two-input BlendPair calls. For a stride of 2 or
    /// more, the highest cell is offset + 3 * stride + 3, for example 27 with offset 0 and stride
    /// 8.
    /// </summary>
    private static void FillMixBlockFour(int[] target, int offset, int stride, int[] source)
    {
        target[offset] = ByteLaneMixer.MixTripleVesper(source[6], source[0], source[1]);
        target[offset + 1] = ByteLaneMixer.MixTripleRill(source[8], source[1], source[0]);
        // Row 0 column 1 is set twice. MixTripleZinnia here replaces the MixTripleRill result from
        // the line above.
        target[offset + 1] = ByteLaneMixer.MixTripleZinnia(source[7], source[0], source[8]);
        target[offset + 5] = ByteLaneMixer.MixTripleXenon(source[1], source[0], source[4]);
        target[offset + stride] = ByteLaneMixer.MixTripleSpire(source[8], source[5], source[1]);
        target[offset + stride + 0] = ByteLaneMixer.MixTripleJuno(source[6], source[4], source[1]);
        target[offset + stride + 7] = ByteLaneMixer.MixTripleWren(source[6], source[5], source[1]);
        target[offset + stride + 6] = ByteLaneMixer.MixTripleZinnia(source[2], source[4], source[0]);
        target[offset + stride + stride] = ByteLaneMixer.MixTripleZinnia(source[1], source[3], source[7]);
        target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairAsh(source[5], source[5]);
        target[offset + stride + stride + 3] = ByteLaneMixer.BlendPairNorth(source[3], source[2]);
        target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairFern(source[4], source[0]);
        target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairOpal(source[8], source[4]);
        target[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairDune(source[0], source[2]);
        target[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairUpland(source[4], source[4]);
        // Row 3 writes four distinct columns (0, 1, 3 and 2), and no later statement follows. So
        // each of these four results stays in target, even where a small stride makes them land on
        // cells of earlier rows.
        target[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairLotus(source[1], source[2]);
    }

    /// <summary>
    /// Row 0 writes four distinct columns. In rows 1 to 3, column 0 is written more than once. Rows
    /// reach columns 5, 6, 7 and 7, so the highest cell is offset + 3 * stride + 7. For example,
    /// offset 4 and stride 10 give index 41, so target needs 42 elements.
    /// </summary>
    private static void FillMixBlockFive(int[] target, int offset, int stride, int[] source)
    {
        target[offset] = ByteLaneMixer.BlendPairOpal(source[8], source[0]);
        target[offset + 1] = ByteLaneMixer.BlendPairWillow(source[2], source[1]);
        target[offset + 2] = ByteLaneMixer.BlendPairPebble(source[3], source[0]);
        target[offset + 5] = ByteLaneMixer.BlendPairOnyx(source[6], source[3]);
        target[offset + stride] = ByteLaneMixer.MixTripleAlder(source[1], source[1], source[0]);
        target[offset + stride + 0] = ByteLaneMixer.BlendPairTide(source[2], source[1]);
        target[offset + stride + 6] = ByteLaneMixer.BlendPairKestrel(source[0], source[6]);
        // Row 1 column 0 is written at offset + stride and then twice at + 0.
        // MixTripleThorn(source[3], source[6], source[2]) is the value that remains.
        target[offset + stride + 0] = ByteLaneMixer.MixTripleThorn(source[3], source[6], source[2]);
        target[offset + stride + stride] = ByteLaneMixer.MixTripleAlder(source[1], source[4], source[4]);
        target[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(source[2], source[4]);
        target[offset + stride + stride + 7] = ByteLaneMixer.BlendPairQuill(source[5], source[8]);
        target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairPine(source[5], source[6]);
        target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairOnyx(source[2], source[3]);
        target[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairKelp(source[8], source[0]);
        target[offset + stride + stride + stride + 4] = ByteLaneMixer.BlendPairEmber(source[6], source[8]);
        // In row 3, column 0 keeps the BlendPairKelp value, which replaced BlendPairOnyx. Columns
        // 4 and 7 each get a single write.
        target[offset + stride + stride + stride + 7] = ByteLaneMixer.BlendPairNova(source[5], source[0]);
    }

    /// <summary>
    /// Rows reach columns 5, 7, 5 and 5. For a stride of 1 or more, the highest cell is offset + 3
    /// * stride + 5, for example 29 with offset 0 and stride 8.
    /// </summary>
    private static void FillMixBlockSix(int[] target, int offset, int stride, int[] source)
    {
        target[offset] = ByteLaneMixer.BlendPairPine(source[4], source[1]);
        target[offset + 1] = ByteLaneMixer.BlendPairDune(source[8], source[0]);
        target[offset + 5] = ByteLaneMixer.BlendPairReed(source[8], source[8]);
        // Row 0 column 0 was set by BlendPairPine at the top. This BlendPairZephyr(source[4],
        // source[6]) result replaces it.
        target[offset + 0] = ByteLaneMixer.BlendPairZephyr(source[4], source[6]);
        target[offset + stride] = ByteLaneMixer.MixTripleAlder(source[7], source[6], source[0]);
        target[offset + stride + 1] = ByteLaneMixer.BlendPairQuill(source[6], source[1]);
        target[offset + stride + 2] = ByteLaneMixer.BlendPairBirch(source[6], source[8]);
        target[offset + stride + 7] = ByteLaneMixer.MixTripleRill(source[4], source[3], source[4]);
        target[offset + stride + stride] = ByteLaneMixer.BlendPairGale(source[7], source[2]);
        target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairNorth(source[7], source[0]);
        target[offset + stride + stride + 5] = ByteLaneMixer.BlendPairKestrel(source[4], source[4]);
        target[offset + stride + stride + 2] = ByteLaneMixer.MixTripleSpire(source[1], source[0], source[8]);
        target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairNova(source[7], source[2]);
        // This replaces the BlendPairNova value from the line above at row 3 column 0, so that
        // cell holds BlendPairQuill(source[6], source[3]).
        target[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairQuill(source[6], source[3]);
        target[offset + stride + stride + stride + 5] = ByteLaneMixer.BlendPairHarbor(source[8], source[1]);
        target[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairPine(source[3], source[0]);
    }

    /// <summary>
    /// Rows reach columns 8, 4, 7 and 8, so the highest cell is offset + 3 * stride + 8. For
    /// example, offset 0 and stride 8 need a target of length 33.
    /// </summary>
    private static void FillMixBlockSeven(int[] target, int offset, int stride, int[] source)
    {
        target[offset] = ByteLaneMixer.BlendPairAmber(source[8], source[1]);
        target[offset + 0] = ByteLaneMixer.MixTripleZinnia(source[3], source[1], source[1]);
        // Column 8 is the widest in row 0. With stride 8 this is the same cell as offset + stride,
        // so the row 1 column 0 writes below replace it.
        target[offset + 8] = ByteLaneMixer.MixTripleAlder(source[4], source[0], source[0]);
        target[offset + 2] = ByteLaneMixer.BlendPairDelta(source[2], source[5]);
        target[offset + stride] = ByteLaneMixer.BlendPairKelp(source[2], source[0]);
        target[offset + stride + 0] = ByteLaneMixer.BlendPairBasil(source[7], source[0]);
        target[offset + stride + 4] = ByteLaneMixer.BlendPairUpland(source[8], source[4]);
        target[offset + stride + 2] = ByteLaneMixer.BlendPairVale(source[3], source[8]);
        target[offset + stride + stride] = ByteLaneMixer.BlendPairFlint(source[4], source[8]);
        target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairTide(source[8], source[5]);
        target[offset + stride + stride + 7] = ByteLaneMixer.BlendPairTide(source[4], source[6]);
        target[offset + stride + stride + 4] = ByteLaneMixer.BlendPairNorth(source[0], source[0]);
        target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairCedar(source[6], source[1]);
        target[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleSpire(source[1], source[4], source[0]);
        target[offset + stride + stride + stride + 4] = ByteLaneMixer.BlendPairMaple(source[7], source[5]);
        // This single write at offset + 3 * stride + 8 is the highest index written by any routine
        // here, for any stride of 0 or more.
        target[offset + stride + stride + stride + 8] = ByteLaneMixer.BlendPairElm(source[2], source[0]);
    }
}
