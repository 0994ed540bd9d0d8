/*
 * Builds four-row blocks inside a flat int array by combining chosen entries of a small source
 * array through ByteLaneMixer helpers. Each of the seven static methods takes the same four
 * arguments: the target array, the index of the block's first cell, the row stride, and the source
 * values. Rows start at offset, offset+stride, offset+2*stride and offset+3*stride. Each write
 * stores the result of a two-input BlendPair call or a three-input MixTriple call. Nothing is
 * returned and no state is kept between calls, so the caller allocates the target array and
 * chooses which method fills each block.
 */
using System.IO.Compression;

using UnityEngine;

public partial class BlockTransform:ColorUtil {
/// <summary>
/// Reads source entries up to index 8, so source needs at least nine elements. The furthest write
/// lands at offset+3*stride+7, so target must be at least that long. Cells are written row by row,
/// each row at offset plus a whole number of strides.
/// </summary>
static void ComputeFirstMixBlock(int[] target , int offset , int stride , int[] source ) {
target [offset ]=ByteLaneMixer .BlendPairNova (source [7],source [0]);
target [offset +0]=ByteLaneMixer .BlendPairWillow (source [3],source [1]);
target [offset +2]=ByteLaneMixer .BlendPairBasil (source [8],source [1]);
target [offset +8]=ByteLaneMixer .BlendPairOpal (source [0],source [7]);
// The second row starts one stride further on. For example, with offset 10 and stride 16, the
// writes below land at 26, 27, 31 and 29.
target [offset +stride ]=ByteLaneMixer .MixTripleRill (source [0],source [6],source [1]);
target [offset +stride +1]=ByteLaneMixer .BlendPairBirch (source [0],source [1]);
target [offset +stride +5]=ByteLaneMixer .BlendPairEmber (source [0],source [2]);
target [offset +stride +3]=ByteLaneMixer .BlendPairOnyx (source [4],source [3]);
// The third row begins at offset+2*stride, which is 42 in the example with offset 10 and stride
// 16.
target [offset +stride +stride ]=ByteLaneMixer .MixTripleAlder (source [1],source [6],source [7]);
target [offset +stride +stride +0]=ByteLaneMixer .MixTripleJuno (source [3],source [8],source [6]);
target [offset +stride +stride +1]=ByteLaneMixer .MixTripleLichen (source [2],source [1],source [2]);
target [offset +stride +stride +0]=ByteLaneMixer .MixTripleShale (source [3],source [5],source [2]);
// The fourth row begins at offset+3*stride, which is 58 in the same example.
target [offset +stride +stride +stride ]=ByteLaneMixer .MixTripleHollow (source [6],source [1],source [4]);
target [offset +stride +stride +stride +1]=ByteLaneMixer .MixTripleRill (source [6],source [2],source [5]);
target [offset +stride +stride +stride +7]=ByteLaneMixer .MixTripleSpire (source [5],source [2],source [7]);
target [offset +stride +stride +stride +1]=ByteLaneMixer .MixTripleMesa (source [3],source [0],source [3]);
}
/// <summary>
/// Every cell mixes source[4] with other entries, and only indices 1, 3, 4 and 5 are read, so
/// source needs at least six elements. The writes stay within four columns, so target must reach
/// offset+3*stride+3. The block is mirror-symmetric: the left two columns use source[3] and the
/// right two use source[5], with the same mixer in matching positions.
/// </summary>
static void ComputeSecondMixBlock(int[] target , int offset , int stride , int[] source ) {
// In the top two rows, source[1] is the third input to each triple mixer. The outer columns of row
// 0 use MixTripleUlna and the inner columns use MixTripleThorn.
target [offset ]=ByteLaneMixer .MixTripleUlna (source [4],source [1],source [3]);
target [offset +1]=ByteLaneMixer .MixTripleThorn (source [4],source [1],source [3]);
target [offset +2]=ByteLaneMixer .MixTripleThorn (source [4],source [1],source [5]);
target [offset +3]=ByteLaneMixer .MixTripleUlna (source [4],source [1],source [5]);
target [offset +stride ]=ByteLaneMixer .MixTripleThorn (source [4],source [3],source [1]);
target [offset +stride +1]=ByteLaneMixer .MixTripleJuno (source [4],source [3],source [1]);
target [offset +stride +2]=ByteLaneMixer .MixTripleJuno (source [4],source [5],source [1]);
target [offset +stride +3]=ByteLaneMixer .MixTripleThorn (source [4],source [5],source [1]);
// The bottom two rows use only pair blends of source[4] with source[3] or source[5]. Rows 2 and 3
// are written with identical calls and arguments.
target [offset +stride +stride ]=ByteLaneMixer .BlendPairZephyr (source [4],source [3]);
target [offset +stride +stride +1]=ByteLaneMixer .BlendPairKestrel (source [4],source [3]);
target [offset +stride +stride +2]=ByteLaneMixer .BlendPairKestrel (source [4],source [5]);
target [offset +stride +stride +3]=ByteLaneMixer .BlendPairZephyr (source [4],source [5]);
target [offset +stride +stride +stride ]=ByteLaneMixer .BlendPairZephyr (source [4],source [3]);
target [offset +stride +stride +stride +1]=ByteLaneMixer .BlendPairKestrel (source [4],source [3]);
target [offset +stride +stride +stride +2]=ByteLaneMixer .BlendPairKestrel (source [4],source [5]);
target [offset +stride +stride +stride +3]=ByteLaneMixer .BlendPairZephyr (source [4],source [5]);
}
/// <summary>
/// Mixes pair and triple calls over source indices up to 8, so source needs nine elements. The
/// furthest write is offset+3*stride+7.
/// </summary>
static void ComputeThirdMixBlock(int[] target , int offset , int stride , int[] source ) {
target [offset ]=ByteLaneMixer .BlendPairLotus (source [3],source [1]);
target [offset +1]=ByteLaneMixer .BlendPairKelp (source [5],source [1]);
target [offset +5]=ByteLaneMixer .BlendPairReed (source [1],source [3]);
target [offset +7]=ByteLaneMixer .BlendPairAmber (source [2],source [0]);
target [offset +stride ]=ByteLaneMixer .MixTripleAlder (source [0],source [3],source [1]);
target [offset +stride +1]=ByteLaneMixer .BlendPairBirch (source [8],source [0]);
target [offset +stride +0]=ByteLaneMixer .BlendPairAsh (source [2],source [6]);
target [offset +stride +4]=ByteLaneMixer .MixTripleSpire (source [4],source [5],source [6]);
target [offset +stride +stride ]=ByteLaneMixer .BlendPairClover (source [8],source [7]);
// BlendPairNorth is given source[0] for both of its inputs here.
target [offset +stride +stride +0]=ByteLaneMixer .BlendPairNorth (source [0],source [0]);
target [offset +stride +stride +0]=ByteLaneMixer .BlendPairUpland (source [7],source [2]);
target [offset +stride +stride +6]=ByteLaneMixer .MixTripleAlder (source [4],source [2],source [7]);
target [offset +stride +stride +stride ]=ByteLaneMixer .BlendPairSage (source [5],source [3]);
target [offset +stride +stride +stride +1]=ByteLaneMixer .BlendPairUpland (source [4],source [0]);
target [offset +stride +stride +stride +7]=ByteLaneMixer .BlendPairHarbor (source [2],source [0]);
target [offset +stride +stride +stride +0]=ByteLaneMixer .BlendPairMaple (source [7],source [1]);
}
/// <summary>
/// Every cell blends source[4] with one or two other entries, and all writes stay within four
/// columns, so target must reach offset+3*stride+3. Source indices up to 6 are read, so source
/// needs seven elements. The top row pairs source[4] with source[0] on its left half and with
/// source[2] on its right half, using Zephyr on the outer columns and Flint on the inner ones.
/// </summary>
static void ComputeFourthMixBlock(int[] target , int offset , int stride , int[] source ) {
target [offset ]=ByteLaneMixer .BlendPairZephyr (source [4],source [0]);
target [offset +1]=ByteLaneMixer .BlendPairFlint (source [4],source [0]);
target [offset +2]=ByteLaneMixer .BlendPairFlint (source [4],source [2]);
target [offset +3]=ByteLaneMixer .BlendPairZephyr (source [4],source [2]);
// The row-1 ends switch to triple mixes. The left end adds source[3] ahead of source[0], and the
// right end adds source[5] ahead of source[2].
target [offset +stride ]=ByteLaneMixer .MixTripleThorn (source [4],source [3],source [0]);
target [offset +stride +1]=ByteLaneMixer .BlendPairKestrel (source [4],source [0]);
target [offset +stride +2]=ByteLaneMixer .BlendPairKestrel (source [4],source [2]);
target [offset +stride +3]=ByteLaneMixer .MixTripleThorn (source [4],source [5],source [2]);
// In row 2, the left side draws on source[6] and the right side on source[5].
target [offset +stride +stride ]=ByteLaneMixer .MixTripleThorn (source [4],source [3],source [6]);
target [offset +stride +stride +1]=ByteLaneMixer .BlendPairKestrel (source [4],source [6]);
target [offset +stride +stride +2]=ByteLaneMixer .BlendPairKestrel (source [4],source [5]);
target [offset +stride +stride +3]=ByteLaneMixer .BlendPairZephyr (source [4],source [5]);
// The bottom row keeps source[6] on the left two columns and source[5] on the right two. Its right
// half repeats the row-2 calls at columns 2 and 3 exactly.
target [offset +stride +stride +stride ]=ByteLaneMixer .BlendPairZephyr (source [4],source [6]);
target [offset +stride +stride +stride +1]=ByteLaneMixer .BlendPairFlint (source [4],source [6]);
target [offset +stride +stride +stride +2]=ByteLaneMixer .BlendPairKestrel (source [4],source [5]);
target [offset +stride +stride +stride +3]=ByteLaneMixer .BlendPairZephyr (source [4],source [5]);
}
/// <summary>
/// Reads source indices up to 8, so source needs nine elements. Column offsets reach 8 in row 1 and
/// 7 in row 3, so target must be long enough for both offset+stride+8 and offset+3*stride+7.
/// </summary>
static void ComputeFifthMixBlock(int[] target , int offset , int stride , int[] source ) {
target [offset ]=ByteLaneMixer .BlendPairSage (source [8],source [3]);
target [offset +1]=ByteLaneMixer .BlendPairNorth (source [3],source [8]);
target [offset +4]=ByteLaneMixer .BlendPairBirch (source [5],source [8]);
target [offset +3]=ByteLaneMixer .BlendPairNova (source [1],source [6]);
target [offset +stride ]=ByteLaneMixer .BlendPairFern (source [8],source [1]);
target [offset +stride +0]=ByteLaneMixer .BlendPairKestrel (source [4],source [1]);
target [offset +stride +8]=ByteLaneMixer .BlendPairUpland (source [8],source [6]);
target [offset +stride +0]=ByteLaneMixer .BlendPairNova (source [6],source [3]);
target [offset +stride +stride ]=ByteLaneMixer .MixTripleShale (source [6],source [2],source [7]);
target [offset +stride +stride +0]=ByteLaneMixer .MixTripleLichen (source [0],source [6],source [5]);
target [offset +stride +stride +1]=ByteLaneMixer .MixTripleWren (source [5],source [7],source [8]);
target [offset +stride +stride +6]=ByteLaneMixer .MixTripleRill (source [5],source [3],source [3]);
// MixTripleVesper receives source[2] as both its first and third input.
target [offset +stride +stride +stride ]=ByteLaneMixer .MixTripleVesper (source [2],source [3],source [2]);
target [offset +stride +stride +stride +0]=ByteLaneMixer .MixTripleShale (source [7],source [4],source [3]);
target [offset +stride +stride +stride +7]=ByteLaneMixer .MixTripleRill (source [6],source [1],source [8]);
target [offset +stride +stride +stride +6]=ByteLaneMixer .MixTripleMesa (source [6],source [0],source [3]);
}
/// <summary>
/// Reads source indices up to 8, so source needs nine elements. The largest column offset is 6,
/// used in rows 2 and 3, which puts the furthest write at offset+3*stride+6.
/// </summary>
static void ComputeSixthMixBlock(int[] target , int offset , int stride , int[] source ) {
target [offset ]=ByteLaneMixer .BlendPairClover (source [2],source [4]);
target [offset +0]=ByteLaneMixer .BlendPairQuill (source [0],source [1]);
target [offset +3]=ByteLaneMixer .BlendPairDune (source [0],source [1]);
target [offset +1]=ByteLaneMixer .BlendPairElm (source [7],source [3]);
// BlendPairGale receives source[2] for both inputs.
target [offset +stride ]=ByteLaneMixer .BlendPairGale (source [2],source [2]);
target [offset +stride +0]=ByteLaneMixer .BlendPairUpland (source [2],source [3]);
target [offset +stride +4]=ByteLaneMixer .BlendPairAsh (source [8],source [1]);
target [offset +stride +5]=ByteLaneMixer .MixTripleThorn (source [2],source [1],source [0]);
target [offset +stride +stride ]=ByteLaneMixer .MixTripleThorn (source [4],source [6],source [2]);
target [offset +stride +stride +0]=ByteLaneMixer .MixTripleJuno (source [8],source [5],source [1]);
// MixTripleJuno receives source[8] as both its first and second input.
target [offset +stride +stride +6]=ByteLaneMixer .MixTripleJuno (source [8],source [8],source [0]);
target [offset +stride +stride +1]=ByteLaneMixer .MixTripleZinnia (source [2],source [3],source [6]);
target [offset +stride +stride +stride ]=ByteLaneMixer .MixTripleEcho (source [3],source [3],source [5]);
target [offset +stride +stride +stride +0]=ByteLaneMixer .MixTripleZinnia (source [2],source [5],source [5]);
target [offset +stride +stride +stride +2]=ByteLaneMixer .MixTripleAlder (source [1],source [4],source [6]);
target [offset +stride +stride +stride +6]=ByteLaneMixer .MixTripleHollow (source [1],source [7],source [0]);
}
/// <summary>
/// Reads source indices up to 8, so source needs nine elements. Rows 2 and 3 write at column offset
/// 8, so target must hold at least offset+3*stride+9 elements. For example, with offset 0 and
/// stride 16, that is 57.
/// </summary>
static void ComputeSeventhMixBlock(int[] target , int offset , int stride , int[] source ) {
target [offset ]=ByteLaneMixer .BlendPairLotus (source [6],source [1]);
target [offset +1]=ByteLaneMixer .MixTripleZinnia (source [3],source [1],source [1]);
target [offset +2]=ByteLaneMixer .MixTripleRill (source [7],source [0],source [6]);
target [offset +0]=ByteLaneMixer .MixTripleOre (source [6],source [1],source [7]);
target [offset +stride ]=ByteLaneMixer .BlendPairDune (source [8],source [1]);
target [offset +stride +0]=ByteLaneMixer .BlendPairAsh (source [0],source [1]);
target [offset +stride +4]=ByteLaneMixer .MixTripleLichen (source [7],source [8],source [0]);
target [offset +stride +2]=ByteLaneMixer .MixTripleAlder (source [8],source [2],source [1]);
target [offset +stride +stride ]=ByteLaneMixer .BlendPairTide (source [4],source [5]);
target [offset +stride +stride +0]=ByteLaneMixer .BlendPairNorth (source [3],source [0]);
// MixTripleQuince is used only here in this file. It combines source[2], source[5] and source[1].
target [offset +stride +stride +6]=ByteLaneMixer .MixTripleQuince (source [2],source [5],source [1]);
target [offset +stride +stride +8]=ByteLaneMixer .MixTripleZinnia (source [7],source [1],source [8]);
target [offset +stride +stride +stride ]=ByteLaneMixer .BlendPairGale (source [5],source [7]);
target [offset +stride +stride +stride +0]=ByteLaneMixer .BlendPairFern (source [5],source [8]);
target [offset +stride +stride +stride +8]=ByteLaneMixer .MixTripleRill (source [0],source [7],source [6]);
// MixTripleNimbus receives source[2] as both its second and third input, alongside source[3].
target [offset +stride +stride +stride +7]=ByteLaneMixer .MixTripleNimbus (source [3],source [2],source [2]);
}
}
