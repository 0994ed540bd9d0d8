public partial class BlockTransform : ColorUtil
{
	/// <summary>
	/// Enlarges a width x height picture four times into output (row stride width * 4). A pixel
	/// whose eight neighbours all match it within the luma, chroma and alpha thresholds becomes a
	/// plain 4x4 block; otherwise the block blends toward its neighbours (ApplyRoundTwo). Outside
	/// the picture the border pixel repeats, or the opposite side with wrapX / wrapY.
	/// </summary>
	public static void ExpandBlock(int[] source, int[] output, int width, int height, int thresholdY, int thresholdU, int thresholdV, int thresholdA, bool wrapX, bool wrapY)
	{
		int stride = width * 4;
		int[] neighbors = new int[9];
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				bool differs = false;
				for (int k = 0; k < 9; k++)
				{
					int nx = x + k % 3 - 1;
					int ny = y + k / 3 - 1;
					nx = nx < 0 ? (wrapX ? width - 1 : 0) : (nx >= width ? (wrapX ? 0 : width - 1) : nx);
					ny = ny < 0 ? (wrapY ? height - 1 : 0) : (ny >= height ? (wrapY ? 0 : height - 1) : ny);
					neighbors[k] = source[ny * width + nx];
				}
				int centre = YccColorTable.RgbToYcc(neighbors[4]);
				for (int k = 0; k < 9 && !differs; k++)
				{
					int other = YccColorTable.RgbToYcc(neighbors[k]);
					differs = System.Math.Abs((centre >> 16 & 255) - (other >> 16 & 255)) > thresholdY
						|| System.Math.Abs((centre >> 8 & 255) - (other >> 8 & 255)) > thresholdU
						|| System.Math.Abs((centre & 255) - (other & 255)) > thresholdV
						|| System.Math.Abs((neighbors[4] >> 24 & 255) - (neighbors[k] >> 24 & 255)) > thresholdA;
				}
				int offset = y * 4 * stride + x * 4;
				if (differs)
				{
					ApplyRoundTwo(output, offset, stride, neighbors);
					continue;
				}
				for (int cell = 0; cell < 16; cell++)
				{
					output[offset + cell / 4 * stride + cell % 4] = neighbors[4];
				}
			}
		}
	}
}
