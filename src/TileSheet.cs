/*
 * Describes a sheet of equal-size tiles and draws one tile at a time through CustomGuiRenderer. A
 * sheet is built from an array of separate frame images, from an already loaded image, or from an
 * image id that one of many ImageResources loaders resolves, using EffectFlowPath when
 * useLowResolution is set and EffectPath otherwise. Cell geometry lives in shared fields:
 * TileWidth, TileHeight, Rows, and Columns, which the draws treat as the total cell count. Either
 * the caller gives the tile size and the cell count is measured from the picture, or, with
 * sizeFromImage, the caller gives the count and the tile size is measured. A draw that finds Image
 * null only loads and measures on that call, so drawing starts with the next call; grid draws read
 * cells column by column, and strip draws read one vertical column.
 */
using UnityEngine;

public class TileSheet
{
    /// <summary>
    /// Tile size used as the step between source cells and as the size passed to the renderer. Both
    /// stay 0 on a count-based sheet until a picture has been measured.
    /// </summary>
    public int TileWidth;
    public int TileHeight;
    /// <summary>
    /// Number of whole columns that the Margin-aware grid draws skip, by adding Margin * Rows to
    /// the index. Only the two constructors taking an sbyte margin set it; it is 0 otherwise.
    /// </summary>
    public int Margin;
    /// <summary>
    /// The sheet picture; null means not loaded yet. Get* methods and draw methods load it only
    /// while it is null, so a non-null value, including one assigned from outside, is kept.
    /// </summary>
    public LoadedImage Image;
    /// <summary>
    /// Separate per-frame images, set only by the array constructor. When non-null, the
    /// frame-capable draws read from it and never touch Image or the grid math.
    /// </summary>
    private LoadedImage[] frames;
    /// <summary>
    /// Divisor the array constructor applied to the first frame's picture size.
    /// </summary>
    private int frameScale;
    /// <summary>
    /// True only when a constructor taking low tile sizes saw GameClient.IsLowGraphics. Each loader
    /// then reads from EffectFlowPath instead of EffectPath.
    /// </summary>
    private bool useLowResolution;
    /// <summary>
    /// Set by the count-based constructors. When true, a lazy load measures TileWidth and
    /// TileHeight and keeps Columns; when false, it keeps the tile size and measures Columns.
    /// </summary>
    private bool sizeFromImage;

    /// <summary>
    /// Returns the cached picture, loading and storing it on first use. A null result is stored as
    /// null, so the next call to this or any other lazy loader tries again.
    /// </summary>
    public LoadedImage GetImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            // imageId is narrowed to short before the lookup. The default -1 survives the cast,
            // while values past the short range wrap: 40000 becomes -25536.
            Image = ImageResources.LoadRewardImage((short)imageId, ImageResources.EffectFlowPath, 122).Series;
        }
        else
        {
            Image = ImageResources.LoadSeaImageById((short)imageId, ImageResources.EffectPath, -148).Series;
        }

        return Image;
    }

    /// <summary>
    /// Draws a tile either as a whole frame image, when the sheet was built from frames, or as a
    /// cell of a vertical strip in Image. The frame path checks the index against frames.Length,
    /// not Columns, and skips null entries; mode is reduced to whether it equals 7 before being
    /// passed to DrawImage.
    /// </summary>
    public void DrawFrame(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawImage(frames[index], PositionX, PositionY, mode == 7, anchor, TileWidth, TileHeight);
            }

            return;
        }

        // The first call with no picture loads it through LoadPrimaryAlt and measures it, but
        // returns without drawing.
        if (Image == null)
        {
            Image = LoadPrimaryAlt();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    // Measured sizing: the width comes from the picture, and the height is split
                    // evenly among the Columns cells. For example, a height measure of 240 with
                    // Columns 6 gives TileHeight 40; Columns 0 would throw DivideByZeroException.
                    TileWidth = LoadedImage.MeasureDepthInCells(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells(Image.Picture) / Columns;
                }
                else
                {
                    // Fixed sizing: the strip holds as many whole tiles as fit down the picture,
                    // so a measure of 250 with TileHeight 40 truncates to 6. Rows is set to the
                    // same count, so a grid read of any valid index i lands in column 0, row i,
                    // which matches the strip layout.
                    Columns = LoadedImage.MeasureHeightInCells5(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            // Strip layout: cell i starts at x 0, y i * TileHeight. Indexes outside 0..Columns-1
            // draw nothing.
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 0, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// The draws use this as the total number of cells. A strip sheet holds its tile count down the
    /// picture; a grid sheet holds tile columns times Rows. Starting at 1 keeps the measured-height
    /// divisions by Columns nonzero until a count is set.
    /// </summary>
    public int Columns = 1;
    /// <summary>
    /// Cells per column in grid layout: cell i sits at column i / Rows and row i % Rows. A value of
    /// 0 makes those divisions throw.
    /// </summary>
    public int Rows = 1;
    /// <summary>
    /// Resource id passed, narrowed to short, to every ImageResources loader. It is -1 until a
    /// constructor or a reset method sets it.
    /// </summary>
    private int imageId = -1;

    /// <summary>
    /// Grid sheet over an already loaded image, with a margin of whole columns to skip. The image
    /// must be non-null because its Picture is measured at once. For example, a width measure of
    /// 128, tileWidth 32 and rows 2 give Columns 4 * 2 = 8 cells.
    /// </summary>
    public TileSheet(LoadedImage image, int tileWidth, int tileHeight, int rows, sbyte margin)
    {
        Margin = margin;
        Image = image;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / tileWidth * rows;
    }

    /// <summary>
    /// Loads Image through LoadPrimaryImage if none is held, then derives the tile size from it,
    /// splitting the height measure by Columns. It does nothing once Image is set, so a picture
    /// supplied another way is never re-measured here.
    /// </summary>
    public void LoadHeaderInfo()
    {
        if (Image == null)
        {
            Image = LoadPrimaryImage();
            if (Image != null && Image.Picture != null)
            {
                TileWidth = LoadedImage.MeasureWidthInCells2(Image.Picture);
                TileHeight = LoadedImage.MeasureHeightInCells9(Image.Picture) / Columns;
            }
        }
    }

    /// <summary>
    /// Grid draw with Margin. The index is shifted by Margin full columns before the bounds check:
    /// with Rows 4 and Margin 2, index 1 becomes cell 9 and is read from column 2, row 1. The
    /// shifted value is checked against Columns, so a margin shrinks the range of usable indexes.
    /// </summary>
    public void DrawTile(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        int cellIndex = index + Margin * Rows;
        if (Image == null)
        {
            // Lazy load through LoadDefaultImage; this call only sets up the metrics and does not
            // draw.
            Image = LoadDefaultImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / Columns;
                }
                else
                {
                    // Grid cell count is whole tile columns across the picture times Rows. For
                    // example, 100 / 32 = 3 columns times 4 rows gives 12 cells; the integer
                    // division drops the partial 4-unit column.
                    Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (cellIndex >= 0 && cellIndex < Columns)
            {
                // Column-major source position: x = (cell / Rows) * TileWidth and y = (cell %
                // Rows) * TileHeight. With Rows 4, cell 6 reads from x = TileWidth, y = 2 *
                // TileHeight.
                renderer.DrawHolderScaled(Image, cellIndex / Rows * TileWidth, cellIndex % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Same lazy measure as LoadHeaderInfo, but it loads through LoadBottomImage and uses other
    /// measure functions, so the result depends on which metrics method runs first.
    /// </summary>
    public void LoadMetrics()
    {
        if (Image == null)
        {
            Image = LoadBottomImage();
            if (Image != null && Image.Picture != null)
            {
                TileWidth = LoadedImage.MeasureWidthInCells6(Image.Picture);
                TileHeight = LoadedImage.MeasureHeightInCells4(Image.Picture) / Columns;
            }
        }
    }

    /// <summary>
    /// Load* methods return a fresh result and leave Image alone; the caller decides whether to
    /// store it. The third argument differs per loader and per path and is passed through
    /// unchanged.
    /// </summary>
    public LoadedImage LoadPrimaryImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectFlowPath, -196).Series;
        }

        return ImageResources.LoadChefImage((short)imageId, ImageResources.EffectPath, 196).Series;
    }

    /// <summary>
    /// Vertical strip sheet from a resource id with a fixed tile size, loaded right away. If the
    /// picture loads, Columns counts the whole tiles down it and Rows matches. If not, both stay 1
    /// and Image stays null, so the first draw call makes its own load attempt.
    /// </summary>
    public TileSheet(int imageId, int tileWidth, int tileHeight)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        Image = LoadDefaultImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureHeightInCells2(Image.Picture) / tileHeight;
            Rows = Columns;
        }
    }

    /// <summary>
    /// Uses the same ImageResources call on both paths; only the folder and the passed value
    /// differ.
    /// </summary>
    public LoadedImage LoadAlternateImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectFlowPath, -89).Series;
        }

        return ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectPath, -112).Series;
    }

    /// <summary>
    /// Frame sheet that uses the current CustomGuiRenderer.Scale as the divisor for frame sizes.
    /// </summary>
    public TileSheet(LoadedImage[] images) : this(images, CustomGuiRenderer.Scale)
    {
    }

    /// <summary>
    /// Grid sheet over a supplied image that also records imageId. Unlike the other image
    /// constructors, it accepts a null image or picture, leaving Columns at 1 and Image as given.
    /// </summary>
    public TileSheet(LoadedImage image, int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = image;
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// Measured sizing through LoadDefaultImage; the count constructor calls it when deferLoad is
    /// false to fill TileWidth and TileHeight. It does nothing when Image is already set.
    /// </summary>
    public void ReloadMetrics()
    {
        if (Image == null)
        {
            Image = LoadDefaultImage();
            if (Image != null && Image.Picture != null)
            {
                TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / Columns;
            }
        }
    }

    /// <summary>
    /// Points an existing sheet at another id and grid shape and reloads at once through
    /// LoadAlternateImage. The old Image is replaced even when the new load returns null; Columns
    /// then keeps its previous value. Margin, frames and useLowResolution are left as they were.
    /// </summary>
    public void ResetLayout(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadAlternateImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// Grid draw without Margin: the index maps straight to a cell, with bounds 0..Columns-1. Loads
    /// through LoadLargeImage when Image is null.
    /// </summary>
    public void DrawTileAlt(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (Image == null)
        {
            Image = LoadLargeImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells9(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells6(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, index / Rows * TileWidth, index % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Measured sizing through LoadAlternateImage; it does nothing once Image is set.
    /// </summary>
    public void RefreshMetrics()
    {
        if (Image == null)
        {
            Image = LoadAlternateImage();
            if (Image != null && Image.Picture != null)
            {
                TileWidth = LoadedImage.MeasureDepthInCells(Image.Picture);
                TileHeight = LoadedImage.MeasureHeightInCells(Image.Picture) / Columns;
            }
        }
    }

    /// <summary>
    /// Frame path goes through DrawRotatedTexture with mode reduced to mode == 4. Otherwise it is a
    /// strip draw that loads lazily through LoadColumnImage and reads at x 0.
    /// </summary>
    public void DrawFrameAlt(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawRotatedTexture(frames[index], PositionX, PositionY, mode == 4, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadColumnImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells6(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 0, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Low path uses LoadRewardImage and the normal path uses LoadCombinedImageByKey; neither
    /// result is cached here.
    /// </summary>
    public LoadedImage LoadRowImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadRewardImage((short)imageId, ImageResources.EffectFlowPath, -126).Series;
        }

        return ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectPath, 11).Series;
    }

    /// <summary>
    /// Strip sheet whose tile size depends on GameClient.IsLowGraphics at construction. The low
    /// sizes are paired with the EffectFlowPath pictures by setting useLowResolution in the same
    /// branch. The flag is read only here, so a later change of the graphics setting does not
    /// affect this sheet.
    /// </summary>
    public TileSheet(int imageId, int tileWidth, int tileHeight, int lowTileWidth, int lowTileHeight)
    {
        this.imageId = imageId;
        if (GameClient.IsLowGraphics)
        {
            TileWidth = lowTileWidth;
            TileHeight = lowTileHeight;
            useLowResolution = true;
        }
        else
        {
            TileWidth = tileWidth;
            TileHeight = tileHeight;
        }

        Image = LoadDefaultImage();
        if (Image != null && Image.Picture != null)
        {
            // Divides by TileHeight, which already holds the chosen size, not by the tileHeight
            // argument.
            Columns = LoadedImage.MeasureHeightInCells2(Image.Picture) / TileHeight;
            Rows = Columns;
        }
    }

    /// <summary>
    /// Loader used by DrawSmallAlt, DrawGrid and ResetRaw.
    /// </summary>
    public LoadedImage LoadAtlasImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectFlowPath, 105).Series;
        }

        return ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectPath, -92).Series;
    }

    /// <summary>
    /// Grid draw with Margin that loads through LoadLeftImage. Its lower bound is 1, so shifted
    /// cell 0 is not drawn: with Margin 0, index 0 draws nothing.
    /// </summary>
    public void DrawRow(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        int cellIndex = index + Margin * Rows;
        if (Image == null)
        {
            Image = LoadLeftImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells6(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (cellIndex >= 1 && cellIndex < Columns)
            {
                renderer.DrawHolderScaled(Image, cellIndex / Rows * TileWidth, cellIndex % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Same flow as DrawFrame, but the lazy load goes through LoadLeftImage and the strip source x
    /// is 1 instead of 0.
    /// </summary>
    public void DrawFrameMirrored(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawImage(frames[index], PositionX, PositionY, mode == 7, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadLeftImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells8(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                // Source x is 1, so the cell is read one unit right of the strip's left edge.
                renderer.DrawHolderScaled(Image, 1, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Frame path goes through DrawSpriteSlot with mode reduced to mode == 8. The strip path loads
    /// through LoadSmallImage and reads at x 1.
    /// </summary>
    public void DrawFrameFlipped(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawSpriteSlot(frames[index], PositionX, PositionY, mode == 8, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadSmallImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells8(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells6(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells2(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 1, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Like GetImage, each Get* method returns Image if set and otherwise loads and stores through
    /// its own loader. Whichever Get* or draw method runs first decides which picture the sheet
    /// keeps, because the rest then see a non-null Image.
    /// </summary>
    public LoadedImage GetSecondaryImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadImageById((short)imageId, ImageResources.EffectFlowPath, 94).Series;
        }
        else
        {
            Image = ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectPath, 153).Series;
        }

        return Image;
    }

    public LoadedImage GetTertiaryImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectFlowPath, 41).Series;
        }
        else
        {
            Image = ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectPath, 114).Series;
        }

        return Image;
    }

    /// <summary>
    /// Grid draw with Margin and a lower bound of 1; it loads lazily through LoadRowImage.
    /// </summary>
    public void DrawColumn(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        int cellIndex = index + Margin * Rows;
        if (Image == null)
        {
            Image = LoadRowImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells8(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells3(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells7(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (cellIndex >= 1 && cellIndex < Columns)
            {
                renderer.DrawHolderScaled(Image, cellIndex / Rows * TileWidth, cellIndex % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    public LoadedImage LoadColumnImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadImageById((short)imageId, ImageResources.EffectFlowPath, -21).Series;
        }

        return ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectPath, 149).Series;
    }

    /// <summary>
    /// Grid sheet by id with Margin 0, built by InitializeGrid.
    /// </summary>
    public TileSheet(int imageId, int tileWidth, int tileHeight, int rows)
    {
        InitializeGrid(imageId, tileWidth, tileHeight, rows);
    }

    public LoadedImage LoadLeftImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectFlowPath, -56).Series;
        }

        return ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectPath, -100).Series;
    }

    public LoadedImage LoadRightImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadRewardImage((short)imageId, ImageResources.EffectFlowPath, 193).Series;
        }

        return ImageResources.LoadSeaImageById((short)imageId, ImageResources.EffectPath, -148).Series;
    }

    /// <summary>
    /// Both paths use LoadCombinedImageByKey; the folder and the passed value differ.
    /// </summary>
    public LoadedImage GetTopImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectFlowPath, 122).Series;
        }
        else
        {
            Image = ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectPath, 131).Series;
        }

        return Image;
    }

    /// <summary>
    /// Frame path goes through DrawAlignedTexture with mode reduced to mode == 2. The strip path
    /// loads through LoadDefaultImage and, in fixed sizing, counts cells with the same height
    /// measure the id strip constructor uses.
    /// </summary>
    public void DrawTop(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawAlignedTexture(frames[index], PositionX, PositionY, mode == 2, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadDefaultImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells2(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 0, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Loader for LoadMetrics and ResetDefault.
    /// </summary>
    public LoadedImage LoadBottomImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadSeaImageById((short)imageId, ImageResources.EffectFlowPath, -185).Series;
        }

        return ImageResources.LoadRewardImage((short)imageId, ImageResources.EffectPath, 58).Series;
    }

    /// <summary>
    /// Strip sheet over a supplied non-null image. Rows is not set and stays 1, and imageId stays
    /// -1. For example, a height measure of 160 with tileHeight 32 gives Columns 5.
    /// </summary>
    public TileSheet(LoadedImage image, int tileWidth, int tileHeight)
    {
        Image = image;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        Columns = LoadedImage.MeasureHeightInCells2(image.Picture) / tileHeight;
    }

    /// <summary>
    /// Caching getter: low path via LoadCombinedImageByKey, normal path via LoadShadowImageByKey.
    /// </summary>
    public LoadedImage GetBottomImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectFlowPath, -174).Series;
        }
        else
        {
            Image = ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectPath, -7).Series;
        }

        return Image;
    }

    /// <summary>
    /// Count-based sheet: the caller gives the number of cells stacked in one column, and the tile
    /// size comes from the picture. With deferLoad true nothing loads, and TileWidth and TileHeight
    /// stay 0 until a metrics method or a draw loads the image. A count of 0 makes that measurement
    /// throw DivideByZeroException.
    /// </summary>
    public TileSheet(int imageId, int count, bool deferLoad)
    {
        this.imageId = imageId;
        Columns = count;
        Rows = Columns;
        sizeFromImage = true;
        if (!deferLoad)
        {
            ReloadMetrics();
        }
    }

    /// <summary>
    /// Makes the same call with the same arguments as LoadDefaultImage, but stores the result in
    /// Image.
    /// </summary>
    public LoadedImage GetLargeImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadImageById((short)imageId, ImageResources.EffectFlowPath, 25000).Series;
        }
        else
        {
            Image = ImageResources.LoadImageById((short)imageId, ImageResources.EffectPath, 24000).Series;
        }

        return Image;
    }

    /// <summary>
    /// Both paths use LoadCachedImageByKey; only the folder and the passed value differ.
    /// </summary>
    public LoadedImage LoadLargeImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectFlowPath, -15).Series;
        }

        return ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectPath, -53).Series;
    }

    /// <summary>
    /// Count-based sheet that loads at once through LoadDefaultImage. For example, count 4 and a
    /// height measure of 128 give TileHeight 32. A count of 0 throws only if the picture loads,
    /// since the division is inside the null check.
    /// </summary>
    public TileSheet(int imageId, int count)
    {
        this.imageId = imageId;
        Columns = count;
        Rows = Columns;
        Image = LoadDefaultImage();
        sizeFromImage = true;
        if (Image != null && Image.Picture != null)
        {
            TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
            TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / count;
        }
    }

    /// <summary>
    /// Grid draw with Margin and bounds 0..Columns-1 after the shift; it loads lazily through
    /// LoadAlternateImage.
    /// </summary>
    public void DrawLarge(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        int cellIndex = index + Margin * Rows;
        if (Image == null)
        {
            Image = LoadAlternateImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells2(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureDepthInCells(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (cellIndex >= 0 && cellIndex < Columns)
            {
                renderer.DrawHolderScaled(Image, cellIndex / Rows * TileWidth, cellIndex % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Frame path goes through DrawRotatedTexture with mode reduced to mode == 6. The strip path
    /// loads through LoadRowImage and reads at x 0.
    /// </summary>
    public void DrawLargeMirrored(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawRotatedTexture(frames[index], PositionX, PositionY, mode == 6, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadRowImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells2(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells9(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells3(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 0, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Count-based sheet over a supplied image. The image must be non-null because Image.Picture is
    /// read directly, and count must be nonzero for the height split: count 3 with a height measure
    /// of 90 gives TileHeight 30.
    /// </summary>
    public TileSheet(LoadedImage image, int count)
    {
        Image = image;
        Columns = count;
        Rows = Columns;
        TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
        TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / count;
    }

    /// <summary>
    /// Measured sizing through LoadDefaultImage, but with different measure functions than
    /// ReloadMetrics; it does nothing once Image is set.
    /// </summary>
    public void ReloadLarge()
    {
        if (Image == null)
        {
            Image = LoadDefaultImage();
            if (Image != null && Image.Picture != null)
            {
                TileWidth = LoadedImage.MeasureWidthInCells6(Image.Picture);
                TileHeight = LoadedImage.MeasureHeightInCells9(Image.Picture) / Columns;
            }
        }
    }

    /// <summary>
    /// Grid draw without Margin that loads through LoadDefaultImage, the same loader DrawTile uses.
    /// </summary>
    public void DrawSmall(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (Image == null)
        {
            Image = LoadDefaultImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, index / Rows * TileWidth, index % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Grid draw with Margin and a lower bound of 1; it loads lazily through LoadAtlasImage.
    /// </summary>
    public void DrawSmallAlt(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        int cellIndex = index + Margin * Rows;
        if (Image == null)
        {
            Image = LoadAtlasImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells8(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells4(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (cellIndex >= 1 && cellIndex < Columns)
            {
                renderer.DrawHolderScaled(Image, cellIndex / Rows * TileWidth, cellIndex % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Loader for DrawFrameFlipped and DrawSmallRow.
    /// </summary>
    public LoadedImage LoadSmallImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadCombinedImageByKey((short)imageId, ImageResources.EffectFlowPath, -196).Series;
        }

        return ImageResources.LoadRewardImage((short)imageId, ImageResources.EffectPath, -164).Series;
    }

    /// <summary>
    /// Grid draw without Margin that loads through LoadSmallImage.
    /// </summary>
    public void DrawSmallRow(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (Image == null)
        {
            Image = LoadSmallImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells5(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells9(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells7(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, index / Rows * TileWidth, index % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Reset that reloads through LoadPrimaryAlt. Columns changes only if the new picture loads,
    /// and the old Image is discarded either way.
    /// </summary>
    public void ResetSmall(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadPrimaryAlt();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells6(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// Loader shared by DrawFrame, DrawDefaultMirrored, ResetSmall and ResetGrid.
    /// </summary>
    public LoadedImage LoadPrimaryAlt()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectFlowPath, 189).Series;
        }

        return ImageResources.LoadImageById((short)imageId, ImageResources.EffectPath, 118).Series;
    }

    /// <summary>
    /// Caching getter: low path via LoadSeaImageById, normal path via LoadRewardImage.
    /// </summary>
    public LoadedImage GetPrimaryAlt()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadSeaImageById((short)imageId, ImageResources.EffectFlowPath, 173).Series;
        }
        else
        {
            Image = ImageResources.LoadRewardImage((short)imageId, ImageResources.EffectPath, -129).Series;
        }

        return Image;
    }

    /// <summary>
    /// Frame sheet in which each array element is a whole frame, and Columns and Rows equal the
    /// array length. The tile size is the first frame's picture size divided by scale: 96 by 64 at
    /// scale 2 gives 48 by 32. A null array gives Columns 0; a null first frame leaves Image null
    /// and the size 0. A scale of 0 throws when the first frame has a picture.
    /// </summary>
    public TileSheet(LoadedImage[] images, int scale)
    {
        frames = images;
        frameScale = scale;
        Columns = ((images != null) ? images.Length : 0);
        Rows = Columns;
        if (Columns > 0 && images[0] != null && images[0].Picture != null)
        {
            // Image holds the first frame, so Texture and the Get* methods return it without
            // loading anything.
            Image = images[0];
            TileWidth = images[0].Picture.GetWidth() / scale;
            TileHeight = images[0].Picture.GetHeight() / scale;
        }
    }

    /// <summary>
    /// Caching getter: low path via LoadCachedImageByKey, normal path via LoadShadowImageByKey.
    /// </summary>
    public LoadedImage GetSourceImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectFlowPath, -1).Series;
        }
        else
        {
            Image = ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectPath, -132).Series;
        }

        return Image;
    }

    /// <summary>
    /// Grid sheet over a supplied non-null image with Margin 0; Columns is tile columns across
    /// times rows.
    /// </summary>
    public TileSheet(LoadedImage image, int tileWidth, int tileHeight, int rows)
    {
        Image = image;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / tileWidth * rows;
    }

    /// <summary>
    /// Caching getter: low path via LoadChefImage, normal path via LoadShadowImageByKey.
    /// </summary>
    public LoadedImage GetRawImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadChefImage((short)imageId, ImageResources.EffectFlowPath, 139).Series;
        }
        else
        {
            Image = ImageResources.LoadShadowImageByKey((short)imageId, ImageResources.EffectPath, 8).Series;
        }

        return Image;
    }

    /// <summary>
    /// Reset that reloads through LoadAtlasImage. Columns changes only if the new picture loads.
    /// </summary>
    public void ResetRaw(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadAtlasImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells7(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// The loader that most id constructors, InitializeGrid, ResetGridAlt and several draws use.
    /// </summary>
    public LoadedImage LoadDefaultImage()
    {
        if (useLowResolution)
        {
            return ImageResources.LoadImageById((short)imageId, ImageResources.EffectFlowPath, 25000).Series;
        }

        return ImageResources.LoadImageById((short)imageId, ImageResources.EffectPath, 24000).Series;
    }

    /// <summary>
    /// Frame path goes through DrawImage with mode reduced to mode == 0. The strip path loads
    /// through LoadRightImage and reads at x 0.
    /// </summary>
    public void DrawDefault(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawImage(frames[index], PositionX, PositionY, mode == 0, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadRightImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells5(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells6(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells4(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 0, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Frame path goes through DrawImage with mode reduced to mode == 2. The strip path loads
    /// through LoadPrimaryAlt and reads at x 1.
    /// </summary>
    public void DrawDefaultMirrored(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawImage(frames[index], PositionX, PositionY, mode == 2, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadPrimaryAlt();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells5(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells8(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 1, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Measured sizing through LoadRightImage, matching the sizing DrawDefault applies.
    /// </summary>
    public void ReloadDefault()
    {
        if (Image == null)
        {
            Image = LoadRightImage();
            if (Image != null && Image.Picture != null)
            {
                TileWidth = LoadedImage.MeasureWidthInCells5(Image.Picture);
                TileHeight = LoadedImage.MeasureHeightInCells6(Image.Picture) / Columns;
            }
        }
    }

    /// <summary>
    /// Reset that reloads through LoadBottomImage and counts grid cells with MeasureWidthInCells5.
    /// </summary>
    public void ResetDefault(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadBottomImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells5(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// Grid draw with Margin and bounds 0..Columns-1 after the shift; it loads lazily through
    /// LoadPrimaryImage.
    /// </summary>
    public void DrawSprite(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        int cellIndex = index + Margin * Rows;
        if (Image == null)
        {
            Image = LoadPrimaryImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells2(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells5(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (cellIndex >= 0 && cellIndex < Columns)
            {
                renderer.DrawHolderScaled(Image, cellIndex / Rows * TileWidth, cellIndex % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Caching getter: low path via LoadRewardImage, normal path via LoadCachedImageByKey.
    /// </summary>
    public LoadedImage GetSpriteImage()
    {
        if (Image != null)
        {
            return Image;
        }

        if (useLowResolution)
        {
            Image = ImageResources.LoadRewardImage((short)imageId, ImageResources.EffectFlowPath, 69).Series;
        }
        else
        {
            Image = ImageResources.LoadCachedImageByKey((short)imageId, ImageResources.EffectPath, 8).Series;
        }

        return Image;
    }

    /// <summary>
    /// Grid draw with Margin; it loads lazily through LoadAlternateImage and, in measured sizing,
    /// takes the width from MeasureDepthInCells.
    /// </summary>
    public void DrawSpriteAlt(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        int cellIndex = index + Margin * Rows;
        if (Image == null)
        {
            Image = LoadAlternateImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureDepthInCells(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells5(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells2(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (cellIndex >= 0 && cellIndex < Columns)
            {
                renderer.DrawHolderScaled(Image, cellIndex / Rows * TileWidth, cellIndex % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Reset that reloads through LoadAlternateImage, like ResetLayout, but counts cells with
    /// MeasureWidthInCells7.
    /// </summary>
    public void ResetSprite(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadAlternateImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells7(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// Grid version of the graphics-dependent constructor. The tile size and path follow
    /// GameClient.IsLowGraphics, and Columns is measured using the chosen TileWidth: a width
    /// measure of 64 with a low width of 16 and rows 2 gives 8 cells.
    /// </summary>
    public TileSheet(int imageId, int tileWidth, int tileHeight, int lowTileWidth, int lowTileHeight, int rows)
    {
        this.imageId = imageId;
        if (GameClient.IsLowGraphics)
        {
            TileWidth = lowTileWidth;
            TileHeight = lowTileHeight;
            useLowResolution = true;
        }
        else
        {
            TileWidth = tileWidth;
            TileHeight = tileHeight;
        }

        this.Rows = rows;
        Image = LoadDefaultImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / TileWidth * rows;
        }
    }

    /// <summary>
    /// Frame path goes through DrawRotatedTexture with mode reduced to mode == 1. The strip path
    /// loads through LoadLeftImage and reads at x 1.
    /// </summary>
    public void DrawSpriteMirrored(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (frames != null)
        {
            if (index >= 0 && index < frames.Length && frames[index] != null)
            {
                renderer.DrawRotatedTexture(frames[index], PositionX, PositionY, mode == 1, anchor, TileWidth, TileHeight);
            }

            return;
        }

        if (Image == null)
        {
            Image = LoadLeftImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells8(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells4(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureHeightInCells7(Image.Picture) / TileHeight;
                    Rows = Columns;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, 1, index * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Sets the grid shape and loads at once through LoadDefaultImage; two constructors call it.
    /// Margin is left untouched, so the margin constructor's value set beforehand survives.
    /// </summary>
    public void InitializeGrid(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadDefaultImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// Reset that reloads through LoadPrimaryAlt and counts grid cells with MeasureWidthInCells7.
    /// </summary>
    public void ResetGrid(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadPrimaryAlt();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureWidthInCells7(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// rows and margin are sbyte, so each is limited to -128..127 before widening to int.
    /// </summary>
    public TileSheet(int imageId, int tileWidth, int tileHeight, sbyte rows, sbyte margin)
    {
        Margin = margin;
        InitializeGrid(imageId, tileWidth, tileHeight, rows);
    }

    /// <summary>
    /// Grid draw without Margin that loads through LoadAtlasImage.
    /// </summary>
    public void DrawGrid(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (Image == null)
        {
            Image = LoadAtlasImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells6(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells6(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, index / Rows * TileWidth, index % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Grid draw without Margin that loads through LoadAlternateImage.
    /// </summary>
    public void DrawGridAlt(int index, int PositionX, int PositionY, int mode, int anchor, CustomGuiRenderer renderer)
    {
        if (Image == null)
        {
            Image = LoadAlternateImage();
            if (Image != null && Image.Picture != null)
            {
                if (sizeFromImage)
                {
                    TileWidth = LoadedImage.MeasureWidthInCells2(Image.Picture);
                    TileHeight = LoadedImage.MeasureHeightInCells9(Image.Picture) / Columns;
                }
                else
                {
                    Columns = LoadedImage.MeasureWidthInCells3(Image.Picture) / TileWidth * Rows;
                }
            }
        }
        else
        {
            if (index >= 0 && index < Columns)
            {
                renderer.DrawHolderScaled(Image, index / Rows * TileWidth, index % Rows * TileHeight, TileWidth, TileHeight, mode, PositionX, PositionY, anchor);
            }
        }
    }

    /// <summary>
    /// Reset that reloads through LoadDefaultImage and counts grid cells with MeasureDepthInCells.
    /// </summary>
    public void ResetGridAlt(int imageId, int tileWidth, int tileHeight, int rows)
    {
        this.imageId = imageId;
        TileWidth = tileWidth;
        TileHeight = tileHeight;
        this.Rows = rows;
        Image = LoadDefaultImage();
        if (Image != null && Image.Picture != null)
        {
            Columns = LoadedImage.MeasureDepthInCells(Image.Picture) / tileWidth * rows;
        }
    }

    /// <summary>
    /// Count-based sheet whose picture comes from source.Series instead of a loader. Any exception
    /// in the body is caught and discarded, so the object may be left partly set: a null source
    /// leaves imageId, Columns and Rows assigned, Image null and the tile size 0.
    /// </summary>
    public TileSheet(SeriesAverager source, int imageId, int count)
    {
        try
        {
            this.imageId = imageId;
            Columns = count;
            Rows = Columns;
            Image = source.Series;
            sizeFromImage = true;
            if (Image != null && Image.Picture != null)
            {
                TileWidth = LoadedImage.MeasureWidthInCells3(Image.Picture);
                TileHeight = LoadedImage.MeasureHeightInCells2(Image.Picture) / count;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Other names callers use: every draw is DrawTile, FrameCount the cell count (Columns).
    /// </summary>
    public int FrameCount { get { return Columns; } }
    /// <summary>
    /// Width and Height repeat FrameWidth and FrameHeight; all four read the tile size fields
    /// directly, so they reflect any later reset or lazy measurement.
    /// </summary>
    public int FrameWidth { get { return TileWidth; } }
    public int FrameHeight { get { return TileHeight; } }
    public int Width { get { return TileWidth; } }
    public int Height { get { return TileHeight; } }
    /// <summary>
    /// Returns Image as held, without loading, so it is null until something has loaded or assigned
    /// the picture.
    /// </summary>
    public LoadedImage Texture { get { return Image; } }
}
