public partial class FrameRenderer
{
    /// <summary>
    /// These six per-instance Unit references are the only instance fields here; every sprite,
    /// sheet and constant below is static and shared by all FrameRenderer objects.
    /// </summary>
    public Unit LeftOrnament;
    public Unit RightOrnament;
    public Unit BottomOrnament;
    public Unit DownButton;
    public Unit CancelCommand;
    public Unit AttackButton;
    public static int FrameStyleId;
    /// <summary>
    /// Static images are shared process-wide, so loading them once serves every renderer, and they
    /// stay null until something assigns them.
    /// </summary>
    public static LoadedImage CornerTopLeftSprite;
    public static LoadedImage CornerTopRightSprite;
    public static LoadedImage CornerBottomLeftSprite;
    public static LoadedImage CornerBottomRightSprite;
    public static LoadedImage EdgeTopSprite;
    public static LoadedImage EdgeBottomSprite;
    public static LoadedImage EdgeLeftSprite;
    public static LoadedImage EdgeRightSprite;
    public static LoadedImage FillSprite01;
    public static LoadedImage FillSprite02;
    public static LoadedImage FillSprite03;
    public static LoadedImage FillSprite04;
    public static LoadedImage FillSprite05;
    public static LoadedImage FillSprite06;
    public static LoadedImage FillSprite07;
    public static LoadedImage FillSprite08;
    public static LoadedImage FillSprite09;
    public static LoadedImage FillSprite10;
    public static LoadedImage FillSprite11;
    public static LoadedImage FillSprite12;
    public static LoadedImage FillSprite13;
    public static LoadedImage FillSprite14;
    public static LoadedImage FillSprite15;
    public static LoadedImage FillSprite16;
    public static LoadedImage FillSprite17;
    public static LoadedImage FillSprite18;
    public static LoadedImage FillSprite19;
    public static LoadedImage Backdrop;
    public static LoadedImage FillSprite21;
    public static LoadedImage FillSprite22;
    public static LoadedImage FillSprite23;
    public static LoadedImage FillSprite24;
    public static LoadedImage FillSprite25;
    public static LoadedImage FillSprite26;
    public static LoadedImage FillSprite27;
    public static LoadedImage FillSprite28;
    public static LoadedImage FillSprite29;
    public static LoadedImage FillSprite30;
    public static LoadedImage FillSprite31;
    public static LoadedImage FillSprite32;
    public static LoadedImage FillSprite33;
    public static LoadedImage FillSprite34;
    public static LoadedImage FillSprite35;
    public static LoadedImage OverlaySprite;
    public static LoadedImage FillSprite37;
    public static LoadedImage FillSprite38;
    public static LoadedImage FillSprite39;
    public static LoadedImage CursorImage;
    public static LoadedImage FillSprite41;
    public static LoadedImage FillSprite42;
    public static LoadedImage FillSprite43;
    public static LoadedImage FillSprite44;
    public static LoadedImage FillSprite45;
    public static LoadedImage HighlightSprite;
    /// <summary>
    /// DrawFrame reads indices 0 through 7 of DefaultSpriteSet01 and AltSpriteSet01 without bounds
    /// checks, so whichever set it uses must hold at least eight images.
    /// </summary>
    public static LoadedImage[] DefaultSpriteSet01;
    public static LoadedImage[] BlockImages;
    public static LoadedImage[] BodySprites;
    public static LoadedImage[] BorderSheet;
    public static LoadedImage[] PanelSprites;
    public static LoadedImage[] DefaultSpriteSet06;
    public static LoadedImage[] BorderSprites;
    public static LoadedImage[] DefaultSpriteSet08;
    public static LoadedImage[] DefaultSpriteSet09;
    public static LoadedImage[] DefaultSpriteSet10;
    public static LoadedImage[] AltSpriteSet01;
    public static LoadedImage[] AltSpriteSet02;
    public static LoadedImage[] AltSpriteSet03;
    public static TileSheet TextureFrame01;
    public static TileSheet TextureFrame02;
    public static TileSheet TextureFrame03;
    public static TileSheet TextureFrame04;
    public static TileSheet LeftSpriteSet;
    public static TileSheet RightSpriteSet;
    public static TileSheet TextureFrame07;
    public static TileSheet TextureFrame08;
    public static TileSheet TextureFrame09;
    public static TileSheet TextureFrame10;
    public static TileSheet TextureFrame11;
    public static TileSheet TextureFrame12;
    public static TileSheet TextureFrame13;
    public static TileSheet TextureFrame14;
    public static TileSheet TextureFrame15;
    public static TileSheet TextureFrame16;
    public static TileSheet TextureFrame17;
    public static TileSheet TextureFrame18;
    public static TileSheet TextureFrame19;
    public static TileSheet TextureFrame20;
    public static TileSheet TextureFrame21;
    public static TileSheet TextureFrame22;
    public static TileSheet TextureFrame23;
    public static TileSheet TextureFrame24;
    public static TileSheet TextureFrame25;
    public static TileSheet TextureFrame26;
    public static TileSheet TextureFrame27;
    public static TileSheet TextureFrame28;
    public static TileSheet TextureFrame29;
    public static TileSheet TextureFrame30;
    public static TileSheet TextureFrame31;
    public static TileSheet TextureFrame32;
    public static TileSheet TextureFrame33;
    public static TileSheet TextureFrame34;
    public static TileSheet TextureFrame35;
    public static TileSheet TextureFrame36;
    public static TileSheet TextureFrame37;
    public static TileSheet TextureFrame38;
    public static TileSheet TextureFrame39;
    public static TileSheet TextureFrame40;
    public static TileSheet TextureFrame41;
    public static TileSheet TextureFrame42;
    public static TileSheet TextureFrame43;
    public static TileSheet TextureFrame44;
    public static TileSheet TextureFrame45;
    public static TileSheet TextureFrame46;
    public static TileSheet TextureFrame47;
    public static TileSheet TextureFrame48;
    public static TileSheet TextureFrame49;
    public static TileSheet TextureFrame50;
    public static TileSheet TextureFrame51;
    public static TileSheet TextureFrame52;
    public static TileSheet TextureFrame53;
    public static TileSheet TextureFrame54;
    public static TileSheet TextureFrame55;
    public static TileSheet TextureFrame56;
    public static LoadedImage[] BottomEdgeTiles;
    public static LoadedImage[] CornerTiles;
    public static LoadedImage[] ExtraSpriteSet03;
    public static LoadedImage[] ExtraSpriteSet04;
    public static LoadedImage[] ExtraSpriteSet05;
    public static LoadedImage[] ExtraSpriteSet06;
    public static LoadedImage[] BoxParts;
    public static LoadedImage[] BackgroundSprites;
    public static LoadedImage AccentSprite01;
    public static LoadedImage AccentSprite02;
    public static LoadedImage AccentSprite03;
    public static LoadedImage AccentSprite04;
    public static LoadedImage AccentSprite05;
    /// <summary>
    /// The PartKind, State, Mode, Align and Size constants are plain sbyte codes; nothing in this
    /// code reads them, so their meaning lies with their callers.
    /// </summary>
    public const sbyte PartKindNone = 0;
    public const sbyte PartKindFour = 4;
    public const sbyte PartKindFive = 5;
    public const sbyte PartKindTwo = 2;
    public const sbyte PartKindThree = 3;
    public const sbyte PartKindOne = 1;
    public const sbyte PartKindSix = 6;
    public const sbyte PartKindSeven = 7;
    public const sbyte PartKindEight = 8;
    public const sbyte PartKindNine = 9;
    public const int ColorPrimary = 15972174;
    public const int ColorSecondary = 16774758;
    public const int ColorShadow = 5408452;
    public const sbyte StateOne = 1;
    public const sbyte StateZero = 0;
    public const sbyte StateTwo = 2;
    public const sbyte StateThree = 3;
    public const sbyte ModeZero = 0;
    public const sbyte ModeOne = 1;
    public const sbyte ModeTwo = 2;
    public const sbyte AlignZero = 0;
    public const sbyte AlignOne = 1;
    public const sbyte AlignTwo = 2;
    public const sbyte AlignThree = 3;
    public const sbyte SizeOne = 1;
    public const sbyte SizeTwo = 2;
    public const sbyte SizeZero = 0;
    /// <summary>
    /// Positions the given unit relative to the scaled screen for side 1 or 2 via Place, or for
    /// side 0 via Spawn at the viewport width; any other side value leaves the unit untouched. The
    /// same unit is returned so calls can be chained.
    /// </summary>
    public static Unit PlaceIndicator(Unit unit, int side)
    {
        // Used only by the non-compact side 2 branch; its value of 8 matches the literal divisor
        // in the other branches.
        int divisor = 8;
        switch (side)
        {
            case 1:
                // Compact layout shifts x by a net +1 (−4 + 5) and lifts y by half of
                // DefaultHeight. Normal layout uses an eighth of DefaultHeight instead, so with
                // DefaultHeight 80 the y offsets are −40 + 4 versus −10 + 8.
                if (GameClient.IsCompactLayout)
                {
                    unit.Place(GameClient.ButtonWidth - 4 + 5, InputRouter.ScaledHeight - Unit.DefaultHeight / 2 + 4, null, unit.Name);
                }
                else
                {
                    unit.Place(GameClient.ButtonWidth - 4, InputRouter.ScaledHeight - Unit.DefaultHeight / 8 + 8, null, unit.Name);
                }
                break;
            case 2:
                // Mirrors side 1 from the right edge. With compact layout, x is ScaledWidth −
                // ButtonWidth − 5, and y subtracts a quarter of DefaultHeight, using integer
                // division.
                if (GameClient.IsCompactLayout)
                {
                    unit.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 3 - 8, InputRouter.ScaledHeight - Unit.DefaultHeight / 4 + 5, null, unit.Name);
                }
                else
                {
                    unit.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 0, InputRouter.ScaledHeight - Unit.DefaultHeight / divisor + 4, null, unit.Name);
                }
                break;
            case 0:
                // Side 0 uses Spawn rather than Place, and its x is ViewportWidth, not a
                // ScaledWidth-based value.
                unit.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 8 + 0, null, unit.Name);
                break;
        }
        return unit;
    }
    /// <summary>
    /// Draws a framed box whose inner rectangle is (PositionX, PositionY, width, height); the outer
    /// side columns extend 14 px beyond it on both sides. Parameter style is not read here.
    /// </summary>
    public void DrawFrame(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height, int style, int variant)
    {
        // In low-graphics mode the whole frame is replaced by DrawPortrait, inset 4 px on every
        // side, and no sprites are touched.
        if (GameClient.IsLowGraphics)
        {
            DrawPortrait(canvas, PositionX + 4, PositionY + 4, width - 8, height - 8, 1, 3);
            return;
        }
        int color = 16312512;
        LoadedImage[] sprites;
        // If the alternate set is not loaded yet, LoadImages2 is called and nothing is drawn on
        // this call.
        if (variant == AlternateVariant)
        {
            if (AltSpriteSet01 == null)
            {
                LoadImages2();
                return;
            }
            sprites = AltSpriteSet01;
            color = 10009570;
        }
        else
        {
            sprites = DefaultSpriteSet01;
        }
        // Forces an odd height, so 40 becomes 41; every later y coordinate uses the adjusted
        // value.
        if (height % 2 == 0)
        {
            height++;
        }
        canvas.SetColorFromInt(color);
        // The fill starts 5 px below the top and stops 5 px above the bottom, leaving room for the
        // top and bottom edge strips drawn over it.
        canvas.DrawRect(PositionX, PositionY + 5, width, height - 10);
        int lastOffset = 15;
        // Edge tiles are 30 px wide and centred on width / 2, each drawn 15 px left of its offset.
        // A negative half-span, when width is under 30, is clamped so at least the centre tile is
        // drawn.
        int halfSpan = width / 2 - 15;
        if (halfSpan < 0)
        {
            halfSpan = 0;
        }
        // Offset 0 draws one centre tile on top and bottom; each later offset draws a mirrored
        // pair. For width 100, halfSpan is 35, so offsets 0 and 30 run and lastOffset ends at 45.
        for (int offset = 0; offset <= halfSpan; offset += 30)
        {
            canvas.DrawSpriteScaled(sprites[5], PositionX + width / 2 + offset - 15, PositionY + 3, 0);
            canvas.DrawSpriteScaled(sprites[6], PositionX + width / 2 + offset - 15, PositionY + height - 1 - 8, 0);
            if (offset != 0)
            {
                canvas.DrawSpriteScaled(sprites[5], PositionX + width / 2 - offset - 15, PositionY + 3, 0);
                canvas.DrawSpriteScaled(sprites[6], PositionX + width / 2 - offset - 15, PositionY + height - 1 - 8, 0);
            }
            lastOffset = offset + 15;
        }
        // The leftover width not covered by whole tiles is drawn as partial strips. For width 100
        // the remainder is 35 % 30 = 5, giving 5 px strips at centre + 45 and at centre − 45 − 5.
        // When width / 2 is below 15 the C# remainder is negative, so the positive check skips
        // this.
        int remainder = (width / 2 - 15) % 30;
        if (remainder != 0 && remainder > 0)
        {
            canvas.DrawHolderScaled(sprites[5], 0, 0, remainder, 8, 0, PositionX + width / 2 + lastOffset, PositionY + 3, 0);
            canvas.DrawHolderScaled(sprites[6], 0, 0, remainder, 8, 0, PositionX + width / 2 + lastOffset, PositionY + height - 1 - 8, 0);
            canvas.DrawHolderScaled(sprites[5], 0, 0, remainder, 8, 0, PositionX + width / 2 - lastOffset - remainder, PositionY + 3, 0);
            canvas.DrawHolderScaled(sprites[6], 0, 0, remainder, 8, 0, PositionX + width / 2 - lastOffset - remainder, PositionY + height - 1 - 8, 0);
        }
        // The inner side columns (sprites 7, 3 and 4) are drawn only when the box is at least 20
        // px wide.
        if (width >= 20)
        {
            // The right inner column is anchored by its right edge at PositionX + width through
            // DrawHolderScaled with a source rectangle. Middle tiles are 10 px tall starting at y
            // + 19, with a 16 px top cap and a 17 px bottom cap.
            for (int i = 0; i < height - 38; i += 10)
            {
                canvas.DrawHolderScaled(sprites[7], 0, 0, 8, 10, 2, PositionX + (float)width, PositionY + (float)(19 + i), CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
            }
            canvas.DrawHolderScaled(sprites[3], 0, 0, 8, 16, 2, PositionX + (float)width, PositionY + 3, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
            canvas.DrawHolderScaled(sprites[4], 0, 0, 8, 17, 2, PositionX + (float)width, PositionY + (float)(height - 2 - 16), CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        }
        if (width >= 20)
        {
            // The left inner column uses the same sprites at PositionX with plain
            // DrawSpriteScaled. Its loop bound is height − 37, so for height 61 it runs j = 0, 10,
            // 20.
            for (int j = 0; j < height - 37; j += 10)
            {
                canvas.DrawSpriteScaled(sprites[7], PositionX, PositionY + 19 + j, 0);
            }
            canvas.DrawSpriteScaled(sprites[3], PositionX, PositionY + 3, 0);
            canvas.DrawSpriteScaled(sprites[4], PositionX, PositionY + height - 2 - 16, 0);
        }
        // The outer columns (sprites 0, 1 and 2) are drawn regardless of width. The right one is
        // anchored 14 px past the right edge, with 19 px corner pieces at the top and at height −
        // 19.
        for (int k = 0; k < height - 37; k += 10)
        {
            canvas.DrawHolderScaled(sprites[1], 0, 0, 14, 10, 2, PositionX + (float)width + 14, PositionY + (float)(19 + k), CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        }
        canvas.DrawHolderScaled(sprites[0], 0, 0, 14, 19, 2, PositionX + (float)width + 14, PositionY, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        canvas.DrawHolderScaled(sprites[2], 0, 0, 14, 19, 2, PositionX + (float)width + 14, PositionY + height - 19, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        // The left outer column sits 14 px left of PositionX. Its middle tiles fill the span
        // between the two 19 px corner pieces in 10 px steps.
        for (int l = 0; l < height - 38; l += 10)
        {
            canvas.DrawSpriteScaled(sprites[1], PositionX - 14, PositionY + 19 + l, 0);
        }
        canvas.DrawSpriteScaled(sprites[0], PositionX - 14, PositionY, 0);
        canvas.DrawSpriteScaled(sprites[2], PositionX - 14, PositionY + height - 19, 0);
    }
}
