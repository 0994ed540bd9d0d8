/*
 * Animates trails of square dots around a size-by-size box on a CustomGuiRenderer, timed by
 * GameClient.FrameCounter. DrawPatternTwo picks a palette row and dot sizes from length, then
 * draws two trails, one placed by ComputeRampOffset and one by ComputeHalfRamp, both using
 * ComputeTriangleWave for y. All position methods share a 4*size frame cycle plus offset, which
 * ComputeHalfRamp can change while drawing.
 */
using UnityEngine;
public class TileRenderer
{
    /// <summary>
    /// Phase added to each frame before the 4*size cycle is taken; only ComputeHalfRamp changes it,
    /// switching between 0 and 2*size.
    /// </summary>
    private int offset;
    private int colorRow;
    private int step = 1;
    /// <summary>
    /// Columns 0 to 5 colour trail dots from the head back; column 6 colours the highlight outline.
    /// </summary>
    private int[][] palette = new int[][]
    {
        new int[]{16777215, 16777215, 15724527, 15724527, 12698049, 12698049, 10526880},
        new int[]{2684726, 2684726, 2481970, 2481970, 2213420, 2213420, 2529579},
        new int[]{11830015, 11830015, 10975725, 10975725, 10121178, 10121178, 8215216},
        new int[]{16580155, 16580155, 15264311, 15264311, 13948466, 13948466, 11184937},
        new int[]{16122935, 16122935, 14746675, 14746675, 13304878, 13304878, 11272999},
        new int[]{1832452, 1832452, 16122935, 16122935, 16777215, 16777215, 15724527},
        new int[]{1832452, 1832452, 16122935, 2684726, 16777215, 16777215, 15724527},
        new int[]{1832452, 1832452, 16122935, 2684726, 11830015, 16777215, 15724527}
    };
    /// <summary>
    /// Dot sizes, head first; the array length sets the dot count, 6 for lengths under 11 and 8
    /// otherwise.
    /// </summary>
    private int[] shortSizes = new int[]{2, 1, 1, 1, 1, 1};
    private int[] longSizes = new int[]{2, 2, 1, 1, 1, 1, 1, 1};
    public int ComputeRampOffset(int frame, int size)
    {
        // x climbs 0 to size-1 in the first quarter, holds at size in the second, and is -1
        // (hidden) in the rest or for a negative phase; size 10, offset 0, frame 25 gives 10.
        int a = (frame + offset) % (4 * size);
        if(0 <= a && a < size) return a % size;
        else if(size <= a && a < size * 2) return size;
        else return -1;
    }
    public int ComputeHalfRamp(int frame, int size)
    {
        // Visible only in the second quarter (x 0) and third (x = a % size); any other phase flips
        // offset and returns -1, moving every later phase in this instance by half a cycle.
        int a = (frame + offset) % (4 * size);
        if(size <= a && a < size * 2) return 0;
        else if(size * 2 <= a && a < size * 3) return size - (size - a % size);
        else if(offset == 0)
        {
            offset = size * 2;
        }
        else
        {
            offset = 0;
        }
        return -1;
    }
    public void DrawPatternTwo(int positionX, int positionY, int length, int size, CustomGuiRenderer canvas, int margin, bool highlighted)
    {
        if(length <= 0)
        {
            return;
        }
        colorRow = LookupRowByLength(length);
        int start = 0;
        int row = colorRow;
        if(highlighted)
        {
            // Lengths 11 and up cycle the outline through column 6 of rows 0 to 4, changing every
            // 6 frames.
            if(length >= 11)
            {
                canvas.SetColorFromInt(palette[GameClient.FrameCounter / 6 % 5][6]);
                canvas.DrawBoxOutline(positionX - size / 2 - margin, positionY - size / 2 - margin, size, size);
            }
            else
            {
                canvas.SetColorFromInt(palette[row][6]);
                canvas.DrawBoxOutline(positionX - size / 2 - margin, positionY - size / 2 - margin, size, size);
            }
        }
        int[] sizes = length < 11 ? shortSizes : longSizes;
        for(int g = start; g < sizes.Length; g++)
        {
            int dx = ComputeRampOffset(GameClient.FrameCounter - g * step, size);
            if(dx != -1)
            {
                int x = positionX - size / 2 + dx;
                int y = positionY - size / 2 + ComputeTriangleWave(GameClient.FrameCounter - g * step, size);
                int colorIndex = g;
                // Keeps the two extra dots of a long trail on column 5, off the outline colour.
                if(colorIndex > 5)
                {
                    colorIndex = 5;
                }
                canvas.SetColorFromInt(palette[row][colorIndex]);
                int dotSize = sizes[g];
                int shift = 0;
                if(dx <= size)
                {
                    if(dotSize == 2)
                    {
                        shift = 1;
                    }
                }
                canvas.DrawRect(x - dotSize / 2 - margin, y - dotSize / 2 - margin + shift, dotSize, dotSize);
            }
        }

        for(int h = start; h < sizes.Length; h++)
        {
            // The size-frame shift starts this trail at the top-left corner with the first; with
            // offset 0 it runs down the left edge and along the bottom, while the first runs along
            // the top and down the right.
            int dx = ComputeHalfRamp(GameClient.FrameCounter + size - h * step, size);
            if(dx != -1)
            {
                int x = positionX - size / 2 + dx;
                int y = positionY - size / 2 + ComputeTriangleWave(GameClient.FrameCounter + size - h * step, size);
                int colorIndex = h;
                if(colorIndex > 5)
                {
                    colorIndex = 5;
                }
                canvas.SetColorFromInt(palette[row][colorIndex]);
                int dotSize = sizes[h];
                int shift = 0;
                // dx is 0 only on the left edge, where a 2-pixel dot moves right instead of down.
                if(dx == 0)
                {
                    if(dotSize == 2)
                    {
                        shift = 1;
                    }
                }
                canvas.DrawRect(x - dotSize / 2 - margin + shift, y - dotSize / 2 - margin, dotSize, dotSize);
            }
        }
    }
    /// <summary>
    /// y is 0 in the first quarter, rises to size in the second, holds in the third and falls back
    /// in the fourth; size 10, offset 0, frame 25 gives 5.
    /// </summary>
    public int ComputeTriangleWave(int frame, int size)
    {
        int a = (frame + offset) % (4 * size);
        if(0 <= a && a < size) return 0;
        else if(size <= a && a < size * 2) return a % size;
        else if(size * 2 <= a && a < size * 3) return size;
        else return size - a % size;
    }
    /// <summary>
    /// Lengths 11 to 14 reuse rows 1 to 4, set apart by the longer trail and cycling outline; only
    /// 15 or more reaches row 5.
    /// </summary>
    public int LookupRowByLength(int length)
    {
        if(length <= 2)
        {
            return 0;
        }
        else if(length <= 5)
        {
            return 1;
        }
        else if(length <= 8)
        {
            return 2;
        }
        else if(length <= 9)
        {
            return 3;
        }
        else if(length <= 10)
        {
            return 4;
        }
        else if(length <= 11)
        {
            return 1;
        }
        else if(length <= 12)
        {
            return 2;
        }
        else if(length <= 13)
        {
            return 3;
        }
        else if(length <= 14)
        {
            return 4;
        }
        else
        {
            return 5;
        }
    }
}
