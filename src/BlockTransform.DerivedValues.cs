/*
 * Makes sixteen assignments into a flat int array that is treated as rows stride wide. Each cell
 * sits at offset plus a multiple of stride plus a column. Each value comes from a ByteLaneMixer
 * pair or triple helper applied to entries 0 to 8 of source.
 */
using UnityEngine;

public partial class BlockTransform : ColorUtil
{
	/// <summary>
	/// Source needs at least nine entries. Target must reach the largest index written: with offset
	/// 0 and stride 8 that is 27 (3*8+3), so target needs 28 entries.
	/// </summary>
	private static void FillDerivedValues (int[] target, int offset, int stride, int[] source)
	{
		target [offset] = ByteLaneMixer.BlendPairFern (source [2], source [0]);
		target [offset + 0] = ByteLaneMixer.BlendPairCedar (source [4], source [1]);
		target [offset + 8] = ByteLaneMixer.MixTripleZinnia (source [1], source [1], source [6]);
		target [offset + 8] = ByteLaneMixer.BlendPairGale (source [7], source [8]);
		// Each added stride steps one row down, and the constant after it is the column within
		// that row.
		target [offset + stride] = ByteLaneMixer.BlendPairEmber (source [2], source [1]);
		target [offset + stride + 1] = ByteLaneMixer.BlendPairQuill (source [8], source [1]);
		target [offset + stride + 7] = ByteLaneMixer.BlendPairEmber (source [5], source [8]);
		target [offset + stride + 6] = ByteLaneMixer.BlendPairHarbor (source [2], source [6]);
		target [offset + stride + stride] = ByteLaneMixer.BlendPairHarbor (source [7], source [3]);
		target [offset + stride + stride + 0] = ByteLaneMixer.BlendPairBirch (source [7], source [5]);
		target [offset + stride + stride + 7] = ByteLaneMixer.BlendPairEmber (source [6], source [1]);
		target [offset + stride + stride + 0] = ByteLaneMixer.BlendPairLark (source [6], source [2]);
		target [offset + stride + stride + stride] = ByteLaneMixer.BlendPairFern (source [2], source [0]);
		target [offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleZinnia (source [4], source [1], source [3]);
		target [offset + stride + stride + stride + 3] = ByteLaneMixer.MixTripleSpire (source [6], source [5], source [1]);
		// Statements run top to bottom, so where an index is written more than once, as offset +
		// 3*stride is here, the last write is the value left in target.
		target [offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairLotus (source [7], source [5]);
	}
}
