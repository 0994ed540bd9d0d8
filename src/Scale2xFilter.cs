/// <summary>
/// The Scale2x pixel-art enlarger: each source pixel becomes 2x2, and a corner takes a neighbour's
/// colour where two edges meet, so diagonal lines stay sharp.
/// </summary>
public class Scale2xFilter
{
	/// <summary>
	/// Writes a (width*2)x(height*2) picture into output. Outside pixels count as the edge pixel.
	/// </summary>
	public static void Apply(int[] source, int[] output, int width, int height)
	{
		int outWidth = width * 2;
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				int e = source[y * width + x];
				int b = source[(y > 0 ? y - 1 : y) * width + x];
				int h = source[(y < height - 1 ? y + 1 : y) * width + x];
				int d = source[y * width + (x > 0 ? x - 1 : x)];
				int f = source[y * width + (x < width - 1 ? x + 1 : x)];
				int e0 = e, e1 = e, e2 = e, e3 = e;
				if (b != h && d != f)
				{
					e0 = d == b ? d : e;
					e1 = b == f ? f : e;
					e2 = d == h ? d : e;
					e3 = h == f ? f : e;
				}
				int o = y * 2 * outWidth + x * 2;
				output[o] = e0;
				output[o + 1] = e1;
				output[o + outWidth] = e2;
				output[o + outWidth + 1] = e3;
			}
		}
	}
}
