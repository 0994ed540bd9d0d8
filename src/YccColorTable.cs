/// <summary>
/// Converts packed 24-bit RGB colors to packed luma and two chroma bytes. It can compute one color
/// directly, or fill a shared static table indexed by the RGB value. FillYccTable allocates that
/// table only when it is null, and ReleaseTable1 drops it.
/// </summary>
public class YccColorTable {
    private const int MaxColor = 16777215;
    private static int[] table;

    public static void ReleaseTable1() {
        table = null;
    }

    public static void FillYccTable() {
        if (table == null) {
            table = new int[MaxColor + 1];
        }
        for (int rgb = MaxColor; rgb >= 0; rgb--) {
            int red = (rgb & 16711680) >> 16;
            int green = (rgb & 65280) >> 8;
            int blue = rgb & 255;
            int luma = (int)(0.299 * red + 0.587 * green + 0.114 * blue);
            // Chroma is truncated here before the 128 offset is added, while RgbToYcc adds the
            // offset first, so the two can differ by one for negative chroma.
            int blueChroma = (int)(-0.169 * red - 0.331 * green + 0.5 * blue) + 128;
            int redChroma = (int)(0.5 * red - 0.419 * green - 0.081 * blue) + 128;
            table[rgb] = luma << 16 | blueChroma << 8 | redChroma;
        }
    }

    public static int RgbToYcc(int color) {
        byte red = (byte)((color & 16711680) >> 16);
        byte green = (byte)((color & 65280) >> 8);
        byte blue = (byte)(color & 255);
        byte luma = (byte)(0.299 * red + 0.587 * green + 0.114 * blue);
        byte blueChroma = (byte)(-0.169 * red - 0.331 * green + 0.5 * blue + 128d);
        byte redChroma = (byte)(0.5 * red - 0.419 * green - 0.081 * blue + 128d);
        // Luma goes in bits 16-23, then blue chroma, then red chroma; black (0) packs as 0x008080.
        return luma << 16 | blueChroma << 8 | redChroma;
    }

    public static int ConvertViaRgbToYcc(int color) {
        return RgbToYcc(color);
    }
}
