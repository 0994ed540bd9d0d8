/// <summary>
/// The Scale3x pixel-art enlarger: each source pixel becomes 3x3, following the edges around it.
/// </summary>
public class Scale3xFilter
{
	/// <summary>
	/// Writes a (width*3)x(height*3) picture into output. Outside pixels count as the edge pixel.
	/// </summary>
	public static void Apply(int[] source, int[] output, int width, int height)
	{
		int outWidth = width * 3;
		for (int y = 0; y < height; y++)
		{
			int up = y > 0 ? y - 1 : y;
			int down = y < height - 1 ? y + 1 : y;
			for (int x = 0; x < width; x++)
			{
				int left = x > 0 ? x - 1 : x;
				int right = x < width - 1 ? x + 1 : x;
				int a = source[up * width + left], b = source[up * width + x], c = source[up * width + right];
				int d = source[y * width + left], e = source[y * width + x], f = source[y * width + right];
				int g = source[down * width + left], h = source[down * width + x], i = source[down * width + right];
				int[] cell = { e, e, e, e, e, e, e, e, e };
				if (b != h && d != f)
				{
					cell[0] = d == b ? d : e;
					cell[1] = (d == b && e != c) || (b == f && e != a) ? b : e;
					cell[2] = b == f ? f : e;
					cell[3] = (d == b && e != g) || (d == h && e != a) ? d : e;
					cell[5] = (b == f && e != i) || (h == f && e != c) ? f : e;
					cell[6] = d == h ? d : e;
					cell[7] = (d == h && e != i) || (h == f && e != g) ? h : e;
					cell[8] = h == f ? f : e;
				}
				int o = y * 3 * outWidth + x * 3;
				for (int k = 0; k < 9; k++)
				{
					output[o + k / 3 * outWidth + k % 3] = cell[k];
				}
			}
		}
	}
}
