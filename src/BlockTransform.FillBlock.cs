/*
 * Fills a four-by-four block of an output array from samples 3, 4, 5 and 7, reading no other
 * sample index. The block's rows are stride apart and it starts at offset. Each value is a
 * ByteLaneMixer blend of sample 4 with one or two of the others.
 */
using UnityEngine;

public partial class BlockTransform : ColorUtil
{
	/// <summary>
	/// The caller must keep offset + 3 * stride + 3 inside output, and samples must hold at least
	/// eight entries.
	/// </summary>
	private static void FillBlock(int[] output, int offset, int stride, int[] samples)
	{
		// Columns 0–1 blend with sample 3 and columns 2–3 with sample 5, so each row mirrors its
		// mixer choice left to right.
		output[offset] = ByteLaneMixer.BlendPairZephyr(samples[4], samples[3]);
		output[offset + 1] = ByteLaneMixer.BlendPairKestrel(samples[4], samples[3]);
		output[offset + 2] = ByteLaneMixer.BlendPairKestrel(samples[4], samples[5]);
		output[offset + 3] = ByteLaneMixer.BlendPairZephyr(samples[4], samples[5]);
		// Row one repeats row zero exactly.
		output[offset + stride] = ByteLaneMixer.BlendPairZephyr(samples[4], samples[3]);
		output[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(samples[4], samples[3]);
		output[offset + stride + 2] = ByteLaneMixer.BlendPairKestrel(samples[4], samples[5]);
		output[offset + stride + 3] = ByteLaneMixer.BlendPairZephyr(samples[4], samples[5]);
		output[offset + stride + stride] = ByteLaneMixer.MixTripleThorn(samples[4], samples[3], samples[7]);
		output[offset + stride + stride + 1] = ByteLaneMixer.MixTripleJuno(samples[4], samples[3], samples[7]);
		output[offset + stride + stride + 2] = ByteLaneMixer.MixTripleJuno(samples[4], samples[5], samples[7]);
		output[offset + stride + stride + 3] = ByteLaneMixer.MixTripleThorn(samples[4], samples[5], samples[7]);
		// Row three passes sample 7 second rather than third.
		output[offset + stride + stride + stride] = ByteLaneMixer.MixTripleUlna(samples[4], samples[7], samples[3]);
		output[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleThorn(samples[4], samples[7], samples[3]);
		output[offset + stride + stride + stride + 2] = ByteLaneMixer.MixTripleThorn(samples[4], samples[7], samples[5]);
		output[offset + stride + stride + stride + 3] = ByteLaneMixer.MixTripleUlna(samples[4], samples[7], samples[5]);
	}
}
