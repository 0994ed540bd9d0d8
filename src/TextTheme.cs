/*
 * Styles, measures, wraps and draws text for Unity IMGUI. Each instance pairs a font loaded from
 * Resources with a size, a shadow offset and fill and stroke colors, all chosen from its level and
 * color index, and InitializeLevelPresets builds the shared static presets from those pairs.
 * Drawing runs DrawTextBlock, then DrawLevelHalo, then DrawTextWithAnchor, then
 * renderer.DrawLabel2; DrawLevelHalo rewrites FillColor right before each draw, so an instance's
 * colors are mutable state shared by every caller of that preset. Sizes are measured at fontSize
 * times CustomGuiRenderer.Scale and divided back by Scale, so callers work in unscaled units.
 * Palette entries are 0xRRGGBB integers unpacked into Color.
 */
using System;
using UnityEngine;

public class TextTheme
{
    public const sbyte AlignLeft = 0;
    public const sbyte AlignCenter = 1;
    public const sbyte AlignRight = 2;
    public const sbyte TierNone = 0;
    public const sbyte TierOne = 1;
    public const sbyte TierTwo = 2;
    public const sbyte TierThree = 3;
    public const sbyte TierFour = 4;
    public const sbyte TierFive = 5;
    public const sbyte TierSix = 6;
    public const sbyte TierSeven = 7;
    public const sbyte TierEight = 8;
    public const sbyte TierEightShort = 8;
    public const sbyte TierNine = 9;
    public const sbyte TierTen = 10;
    /// <summary>
    /// Added to every y coordinate in DrawTextWithAnchor; InitializeLevelPresets sets it to 1, or
    /// to -3 when CustomGuiRenderer.Scale is 1.
    /// </summary>
    public static int VerticalOffset;
    public static TextTheme Preset01;
    public static TextTheme Preset02;
    public static TextTheme Preset03;
    public static TextTheme Preset04;
    public static TextTheme Preset05;
    public static TextTheme Preset06;
    public static TextTheme Preset07;
    public static TextTheme Preset08;
    public static TextTheme Preset09;
    public static TextTheme Preset10;

    public static TextTheme Preset12;
    public static TextTheme Preset13;
    public static TextTheme Preset15;
    public static TextTheme Preset11;
    public static TextTheme Preset16;
    public static TextTheme Preset17;
    public static TextTheme Preset18;
    public static TextTheme Preset14;
    public static TextTheme Preset19;
    public static TextTheme Preset20;

    public static TextTheme Preset21;
    public static TextTheme Preset22;
    public static TextTheme Preset23;
    public static TextTheme Preset24;
    public static TextTheme Preset25;
    public static TextTheme Preset26;
    public static TextTheme Preset27;
    public static TextTheme Preset28;
    public static TextTheme Preset29;
    public static TextTheme Preset30;

    public static TextTheme Preset31;
    public static TextTheme Preset32;
    public static TextTheme Preset33;
    /// <summary>
    /// Aliases assigned at the end of InitializeLevelPresets; they stay null until it has run.
    /// </summary>
    public static TextTheme ActivePreset;
    public static TextTheme HoverPreset;
    public static TextTheme PressedPreset;
    public Font FontAsset;
    /// <summary>
    /// Cached line height in scaled pixels; 0 means not measured yet, and GetRowLineHeight fills it
    /// on first use and divides by Scale on every read.
    /// </summary>
    private int lineHeight;
    /// <summary>
    /// Unscaled width of "o", measured once at the end of the constructor and used by every
    /// EstimateWidth method as a fixed per-character width.
    /// </summary>
    private int charWidth;
    /// <summary>
    /// Level picks the font, size and shadow offset in the constructor and, above 24, the halo
    /// colors; DefaultAlpha is used as an index into ColorPalette, not as an alpha value.
    /// </summary>
    public sbyte Level;
    public sbyte DefaultAlpha;
    public int Tier;
    /// <summary>
    /// Pixels the final text is lifted above positionY in DrawLevelHalo; it stays 0 for levels that
    /// fall through to the default font.
    /// </summary>
    private int shadowOffset;
    /// <summary>
    /// Estimates width without layout as length times charWidth, divided by Scale after the
    /// multiply; for example, 5 characters with charWidth 6 at Scale 2 give 5*6/2 = 15.
    /// </summary>
    public int EstimateWidthOfText(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    /// <summary>
    /// Indexes ColorPalette, which has 9 entries, so level must be 0 to 8 or the array access
    /// throws.
    /// </summary>
    public Color ColorForLevel(sbyte level)
    {
        return UnpackColorRgb(ColorPalette[level]);
    }
    /// <summary>
    /// Sets both colors from one SecondaryPalette entry, which has 31 entries; the two unpackers
    /// compute the same value, so fill and stroke end up equal. The same holds for each Set...At
    /// method below.
    /// </summary>
    public void SetColorsFromPalette(int index)
    {
        this.FillColor = UnpackColorRgb(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorVariantThree(SecondaryPalette[index]);
    }
    public void SetDefaultColorsAt(int index)
    {
        this.FillColor = UnpackColorRgb(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorRgb(SecondaryPalette[index]);
    }
    public Color GetPaletteColor(sbyte level)
    {
        return UnpackColorRgb(SecondaryPalette[level]);
    }
    public Color ColorForTier(sbyte level)
    {
        return UnpackColorRgb(ColorPalette[level]);
    }
    /// <summary>
    /// Only FillColor is read when drawing; StrokeColor is stored but DrawTextWithAnchor does not
    /// use it.
    /// </summary>
    public void SetFallbackColors(int index)
    {
        this.FillColor = UnpackColorVariantFour(ColorPalette[index]);
        this.StrokeColor = UnpackColorVariantOne(ColorPalette[index]);
    }
    /// <summary>
    /// Same formula as EstimateWidthOfText, so any EstimateWidth method gives the same result for
    /// the same text.
    /// </summary>
    public int EstimateWidthByLength(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    public int EstimateWidthByLengthE(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    public int EstimateWidthByLengthF(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    /// <summary>
    /// Measures real layout width. A fresh GUIStyle gets this font at the scaled size, and
    /// CalcSize's width is divided by Scale. If the measure throws, the error is logged and the
    /// width is estimated from the string length instead.
    /// </summary>
    public int MeasureTextWidthWithLog(String text)
    {
        try
        {
            GUIStyle style = new GUIStyle();
            style.font = this.FontAsset;
            style.fontSize = this.fontSize * CustomGuiRenderer.Scale;
            // The cast binds before the division, so the width is truncated and then
            // integer-divided; for example, 37.6 at Scale 2 becomes 37/2 = 18.
            return (int)style.CalcSize(new GUIContent(text)).x / CustomGuiRenderer.Scale;
        }
        catch (Exception e)
        {
            // The fallback uses charWidth. While the constructor is measuring "o", charWidth is
            // still 0, so a failure there makes charWidth 0 and every later estimate returns 0.
            ErrorReporter.RemoveConfig("GET WIDTH OF " + text + " FAIL.\n" + e.Message + "\n" + e.StackTrace);
            return this.EstimateWidthByLengthE(text);
        }
    }
    public Color GetPaletteColorF(sbyte level)
    {
        return UnpackColorVariantTwo(ColorPalette[level]);
    }
    /// <summary>
    /// Splits the low 24 bits into red, green and blue bytes and divides each by 256. For 0x102030,
    /// blue 48 gives 0.1875, green 32 gives 0.125 and red 16 gives 0.0625; a byte of 255 gives
    /// about 0.996. The top byte is ignored and alpha keeps Color's default.
    /// </summary>
    public Color UnpackColorRgb(int rgb)
    {
        int blue = (rgb & 0x0000ff);
        int green = (rgb >> 8 & 0x0000ff);
        int red = (rgb >> 16 & 0x0000ff);
        float blueValue = (float)blue / 256;
        float greenValue = (float)green / 256;
        return new Color((float)red / 256, greenValue, blueValue);
    }
    public Color GetBackgroundColor(sbyte level)
    {
        return UnpackColorVariantFour(SecondaryPalette[level]);
    }
    /// <summary>
    /// Draws one label in FillColor with a style copied from the current GUI skin's label, at the
    /// scaled font size. The anchor chooses both the x origin and the alignment, and y is first
    /// shifted by VerticalOffset.
    /// </summary>
    public void DrawTextWithAnchor(CustomGuiRenderer renderer, String text, int positionX, int positionY, int anchor)
    {
        positionY += VerticalOffset;
        // Copying GUI.skin.label ties this call to IMGUI, so it can only run during OnGUI.
        GUIStyle style = new GUIStyle(UnityEngine.GUI.skin.label);
        style.font = this.FontAsset;
        style.fontSize = this.fontSize * CustomGuiRenderer.Scale;
        float drawX = 0;
        float drawY = 0;
        switch (anchor)
        {
            // Anchor 0 draws from positionX, left-aligned. Any anchor other than 0 to 3 leaves the
            // origin at (0,0) with the skin's own alignment.
            case 0:
                {
                    drawX = positionX;
                    drawY = positionY;
                    style.alignment = TextAnchor.UpperLeft;
                    break;
                }
            case 1:
                {
                    // Anchor 1 moves the origin left by InputRouter.ScaledWidth and right-aligns
                    // within the style.
                    drawX = positionX - InputRouter.ScaledWidth;
                    drawY = positionY;
                    style.alignment = TextAnchor.UpperRight;
                    break;
                }
            // Anchors 2 and 3 both center the text around positionX by moving left half of
            // InputRouter.ScaledWidth; for example, a ScaledWidth of 800 moves it 400 left.
            case 2:
            case 3:
                {
                    drawX = positionX - InputRouter.ScaledWidth / 2;
                    drawY = positionY;
                    style.alignment = TextAnchor.UpperCenter;
                    break;
                }
        }
        style.normal.textColor = this.FillColor;
        renderer.DrawLabel2(text, (int)drawX, (int)drawY, style);
    }
    /// <summary>
    /// Copies WrapTextLines' result into an array sized by TotalCount and filled by index up to
    /// CountNullSafe.
    /// </summary>
    public String[] WrapTextArrayD(String text, int maxWidth)
    {
        ObjectList lines = this.WrapTextLines(text, maxWidth);
        String[] result = new String[lines.TotalCount()];
        for (int i = 0; i < lines.CountNullSafe(); i++)
        {
            result[i] = (String)lines.ReadItemAt(i);
        }
        return result;
    }
    public void SetFillColorsAt(int index)
    {
        this.FillColor = UnpackColorVariantOne(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorRgb(SecondaryPalette[index]);
    }
    /// <summary>
    /// Computes exactly as UnpackColorRgb; the Variant methods below all do the same.
    /// </summary>
    public Color UnpackColorVariantFive(int rgb)
    {
        int blue = (rgb & 0x0000ff);
        int green = (rgb >> 8 & 0x0000ff);
        int red = (rgb >> 16 & 0x0000ff);
        float blueValue = (float)blue / 256;
        float greenValue = (float)green / 256;
        return new Color((float)red / 256, greenValue, blueValue);
    }
    public Color GetLightColor(sbyte level)
    {
        return UnpackColorVariantThree(ColorPalette[level]);
    }
    public void SetHighlightColorsAt(int index)
    {
        this.FillColor = UnpackColorVariantFive(ColorPalette[index]);
        this.StrokeColor = UnpackColorRgb(ColorPalette[index]);
    }
    /// <summary>
    /// The measure WrapTextLines uses for each candidate line, so every added character costs one
    /// CalcSize call.
    /// </summary>
    public int MeasureTextWidthWrap(String text)
    {
        return this.MeasureTextWidthWithLog(text);
    }
    public void SetFallbackPaletteAt(int index)
    {
        this.FillColor = UnpackColorVariantTwo(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorVariantTwo(SecondaryPalette[index]);
    }
    public void SetTierColorsAt(int index)
    {
        this.FillColor = UnpackColorVariantOne(ColorPalette[index]);
        this.StrokeColor = UnpackColorRgb(ColorPalette[index]);
    }
    public UnityEngine.Color UnpackColorVariantFour(int rgb)
    {
        int blue = (rgb & 0x0000ff);
        int green = (rgb >> 8 & 0x0000ff);
        int red = (rgb >> 16 & 0x0000ff);
        float blueValue = (float)blue / 256;
        float greenValue = (float)green / 256;
        return new UnityEngine.Color((float)red / 256, greenValue, blueValue);
    }
    /// <summary>
    /// The main color table, indexed by a theme's color index (DefaultAlpha); valid indices are 0
    /// to 8.
    /// </summary>
    public static int[] ColorPalette = new int[9] { 16777215, 6741809, 11830015, 16686378, 7511551, 16580155, 16711680, 1250067, 11957553 };
    /// <summary>
    /// Second 31-entry color table, read only through index arguments passed to the getters and
    /// setters; an out-of-range index throws.
    /// </summary>
    public static int[] SecondaryPalette = new int[31] { 0, 16711680, 6520319, 16777215, 16755200, 5449989, 21285, 52224, 7386228, 16771788, 0, 65535, 21285, 16776960, 5592405, 16742263, 33023, 8701737, 15723503, 7999781, 16768815, 14961237, 4124899, 4671303, 16096312, 16711680, 16755200, 52224, 16777215, 6520319, 16096312 };
    /// <summary>
    /// Separator characters, each kept in both char form and one-character string form so they can
    /// be used with char or string split methods.
    /// </summary>
    public static char BacktickSeparator = (char)0x0060;
    public static char TildeSeparator = (char)0x007e;
    public static char CentSeparator = (char)0x00a2;
    public static String BacktickSeparatorText = "\x0060";
    public static String TildeSeparatorText = "\x007e";
    public static String CentSeparatorText = "\x00a2";
    /// <summary>
    /// A pair of separator characters, again matched by an equal pair of one-character strings.
    /// </summary>
    public static char[] SplitCharPair = new char[2]{(char)0x00a4,(char)0x00a5};
    public static String[] SplitTextPair ={"\x00a4","\x00a5"};
    /// <summary>
    /// Default colors, kept only when the constructor's palette lookup is replaced later; the
    /// constructor always overwrites both.
    /// </summary>
    public UnityEngine.Color FillColor = UnityEngine.Color.white;
    public UnityEngine.Color StrokeColor = UnityEngine.Color.gray;
    public String VietnameseCharset = "áàảãạăắằẳẵặâấầẩẫậéèẻẽẹêếềểễệíìỉĩịóòỏõọôốồổỗộơớờởỡợúùủũụưứừửữựýỳỷỹỵđÁÀẢÃẠĂẮẰẲẴẶÂẤẦẨẪẬÉÈẺẼẸÊẾỀỂỄỆÍÌỈĨỊÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢÚÙỦŨỤƯỨỪỬỮỰÝỲỶỸỴĐ";
    public String LatinAccentCharset = "¸µ¶·¹¨¾»¼½Æ©ÊÇÈÉËÐÌÎÏÑªÕÒÓÔÖÝ×ØÜÞãßáâä«èåæçé¬íêëìîóïñòô\u00ADøõö÷ùýúûüþ®¸µ¶·¹¡¾»¼½Æ¢ÊÇÈÉËÐÌÎÏÑ£ÕÒÓÔÖÝ×ØÜÞãßáâä¤èåæçé¥íêëìîóïñòô¦øõö÷ùýúûüþ§";
    /// <summary>
    /// Default font size, left unchanged when a level falls into none of the constructor's ranges.
    /// </summary>
    private int fontSize = 10;
    /// <summary>
    /// Chooses font, size and shadow by level range, loads the font, sets colors, then measures
    /// charWidth. That last step must come after the font and size are set. For example, level 13
    /// at Scale 2 loads FontSys/fontnho at size 9 with shadow 4 and ColorPalette[5] colors.
    /// </summary>
    public TextTheme(sbyte level, sbyte colorIndex)
    {
        String fontName = "chelthm";
        // Levels 1 to 9, plus 19 and 31, take this branch first. Level 31 therefore never reaches
        // the above-24 branch, and level 19 is not handled by the 10 to 18 branch.
        if ((level > 0 && level < 10) || (level == 19 || level == 31))
        {
            fontName = "fontbu";
            this.fontSize = 8;
            this.shadowOffset = 3;
            if (CustomGuiRenderer.Scale == 1)
            {
                fontName = "fontx1";
                this.fontSize = 11;
                this.shadowOffset = 2;
            }
        }
        else
            if (level >= 10 && level <= 18)
        {
            // Levels 10 to 18 use the smaller font. At Scale 1 every branch switches to fontx1
            // with shadow 2.
            fontName = "fontnho";
            this.shadowOffset = 4;
            this.fontSize = 9;
            if (CustomGuiRenderer.Scale == 1)
            {
                fontName = "fontx1";
                this.fontSize = 9;
                this.shadowOffset = 2;
            }
        }
        else
            if (level > 24)
        {
            // Levels 25 and up except 31. Levels 0, 20 to 24 and negatives keep chelthm at size 10
            // with shadow 0.
            fontName = "fontbu";
            this.fontSize = 10;
            this.shadowOffset = 5;
            if (CustomGuiRenderer.Scale == 1)
            {
                fontName = "fontx1";
                this.fontSize = 11;
                this.shadowOffset = 2;
            }
        }
        this.Level = level;
        this.DefaultAlpha = colorIndex;
        // Fonts load from a Resources folder named FontSys; a missing asset leaves FontAsset null,
        // and GUIStyle then uses its default font.
        fontName = "FontSys/" + fontName;
        this.FontAsset = (Font)UnityEngine.Resources.Load(fontName);
        // Levels below 25 take both colors from ColorPalette[colorIndex]. Higher levels use
        // ColorFromTableE, which only covers 25 to 34.
        if (level < 25)
        {
            this.FillColor = ColorForTier(colorIndex);
            this.StrokeColor = ColorForTier(colorIndex);
        }
        else
        {
            this.FillColor = ColorFromTableE(level);
            this.StrokeColor = ColorFromTableE(level);
        }
        // Measured here because it needs FontAsset and fontSize, both set above.
        this.charWidth = this.MeasureTextWidthWithLog("o");
    }
    /// <summary>
    /// Draws text in the theme's color. For levels above 24 it first stamps eight outline copies
    /// one pixel around the origin. A positive colorOverride replaces DefaultAlpha as the
    /// ColorPalette index for lower levels.
    /// </summary>
    public void DrawLevelHalo(CustomGuiRenderer renderer, String text, int positionX, int positionY, int anchor, sbyte colorOverride)
    {
        sbyte colorIndex = this.DefaultAlpha;
        // Zero or negative overrides are ignored, so an override of 0 can never select
        // ColorPalette[0].
        if (colorOverride > 0)
        {
            colorIndex = colorOverride;
        }
        // Every copy, outline and final text alike, is drawn one pixel left of the caller's x.
        positionX--;
        // Outline colors come from a 10-entry local table indexed by Level - 25, so levels above
        // 34 throw.
        if (this.Level > 24)
        {
            Color[] outlineColors = new Color[10] { UnpackColorRgb(6029312), UnpackColorRgb(7169025), UnpackColorRgb(7680), UnpackColorRgb(0), UnpackColorRgb(9264), UnpackColorRgb(6029312), UnpackColorRgb(5127485), UnpackColorRgb(5127485), UnpackColorRgb(6029312), UnpackColorRgb(6029312) };
            this.FillColor = outlineColors[this.Level - 25];
            this.StrokeColor = outlineColors[this.Level - 25];
            // The eight outline copies sit at positionY, while the final text below is drawn at
            // positionY - shadowOffset, so for these levels the outline ring is centered
            // shadowOffset pixels below the final text.
            this.DrawTextWithAnchor(renderer, text, positionX + 1, positionY, anchor);
            this.DrawTextWithAnchor(renderer, text, positionX - 1, positionY, anchor);
            this.DrawTextWithAnchor(renderer, text, positionX, positionY - 1, anchor);
            this.DrawTextWithAnchor(renderer, text, positionX, positionY + 1, anchor);
            this.DrawTextWithAnchor(renderer, text, positionX + 1, positionY + 1, anchor);
            this.DrawTextWithAnchor(renderer, text, positionX + 1, positionY - 1, anchor);
            this.DrawTextWithAnchor(renderer, text, positionX - 1, positionY - 1, anchor);
            this.DrawTextWithAnchor(renderer, text, positionX - 1, positionY + 1, anchor);
            // Restores the level's own color after the outline pass, because FillColor was
            // overwritten on this shared instance.
            this.FillColor = ColorFromTableE(this.Level);
            this.StrokeColor = ColorFromTableE(this.Level);
        }
        else
        {
            // Permanently sets this instance's colors to ColorPalette[colorIndex], so an override
            // stays in effect for later callers of the same preset.
            this.SetDefaultColorsB(colorIndex);
        }
        // The final draw is raised by shadowOffset; with level 13's shadow of 4, text asked for at
        // y = 50 is drawn at 46, before VerticalOffset is added.
        this.DrawTextWithAnchor(renderer, text, positionX, positionY - this.shadowOffset, anchor);
    }
    public Color UnpackColorVariantOne(int rgb)
    {
        int blue = (rgb & 0x0000ff);
        int green = (rgb >> 8 & 0x0000ff);
        int red = (rgb >> 16 & 0x0000ff);
        float blueValue = (float)blue / 256;
        float greenValue = (float)green / 256;
        return new Color((float)red / 256, greenValue, blueValue);
    }
    public int EstimateWidthFromLength(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    /// <summary>
    /// Builds all shared presets and sets VerticalOffset. Each constructor reads
    /// CustomGuiRenderer.Scale and loads fonts, so this must run after Scale is set; calling it
    /// again replaces every preset with new instances.
    /// </summary>
    public static void InitializeLevelPresets()
    {
        Preset01 = new TextTheme(0, 0);
        Preset02 = new TextTheme(1, 6);
        Preset03 = new TextTheme(2, 4);
        Preset04 = new TextTheme(3, 0);
        Preset05 = new TextTheme(4, 5);
        Preset06 = new TextTheme(5, 7);
        // Preset09, Preset07 and Preset08 share level 7 and differ only in color index. Presets
        // are not numbered in level order.
        Preset09 = new TextTheme(7, 1);
        Preset07 = new TextTheme(7, 2);
        Preset08 = new TextTheme(7, 3);
        Preset10 = new TextTheme(8, 8);
        Preset11 = new TextTheme(13, 5);
        Preset12 = new TextTheme(15, 6);
        Preset13 = new TextTheme(16, 4);
        Preset14 = new TextTheme(17, 1);
        Preset15 = new TextTheme(18, 0);
        Preset16 = new TextTheme(18, 7);
        Preset17 = new TextTheme(18, 2);
        Preset18 = new TextTheme(18, 3);
        Preset19 = new TextTheme(18, 8);
        Preset20 = new TextTheme(20, 5);
        Preset21 = new TextTheme(21, 6);
        Preset22 = new TextTheme(22, 1);
        Preset23 = new TextTheme(24, 3);
        // Levels 25 to 34 take their colors from ColorFromTableE, so the color index 0 passed here
        // has no effect on them.
        Preset24 = new TextTheme(25, 0);
        Preset26 = new TextTheme(26, 0);
        Preset27 = new TextTheme(27, 0);
        Preset25 = new TextTheme(28, 0);
        Preset29 = new TextTheme(29, 0);
        Preset28 = new TextTheme(30, 0);
        Preset30 = new TextTheme(31, 0);
        Preset31 = new TextTheme(32, 0);
        Preset32 = new TextTheme(33, 0);
        Preset33 = new TextTheme(34, 0);
        // The aliases point at the same instances as the presets, so color changes made through
        // one are seen through the other.
        ActivePreset = Preset02;
        HoverPreset = Preset11;
        PressedPreset = Preset14;
        VerticalOffset = 1;
        // Scale 1 lifts all drawn text by 3 pixels instead of lowering it by 1.
        if (CustomGuiRenderer.Scale == 1)
        {
            VerticalOffset = -3;
        }
    }
    public void SetPaletteColorsAt(int index)
    {
        this.FillColor = UnpackColorRgb(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorVariantTwo(SecondaryPalette[index]);
    }
    public Color UnpackColorVariantTwo(int rgb)
    {
        int blue = (rgb & 0x0000ff);
        int green = (rgb >> 8 & 0x0000ff);
        int red = (rgb >> 16 & 0x0000ff);
        float blueValue = (float)blue / 256;
        float greenValue = (float)green / 256;
        return new Color((float)red / 256, greenValue, blueValue);
    }
    /// <summary>
    /// Compares each character, as a one-character string, to character; a character string of any
    /// other length never matches, so the result is then true.
    /// </summary>
    public bool HasNoChar(String text, String character)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if ((text[i] + "").Equals(character))
            {
                return false;
            }
        }
        return true;
    }
    public void SetSecondaryColorsAt(int index)
    {
        this.FillColor = UnpackColorVariantFive(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorVariantFour(SecondaryPalette[index]);
    }
    /// <summary>
    /// Inverse of HasNoChar: true on the first one-character match, and always false when character
    /// is not exactly one character long.
    /// </summary>
    public bool ContainsCharIgnoreNull(String text, String character)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if ((text[i] + "").Equals(character))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Shortens every word except the last to its first character plus a hyphen. At each word start
    /// it looks ahead for a space; if there is one it emits the initial and skips to the next
    /// space, otherwise it appends the rest unchanged. For example, "John Ray Smith" becomes
    /// "J-R-Smith".
    /// </summary>
    public String HyphenateSpaces(String text)
    {
        String result = "";
        bool skipping = false;
        for (int i = 0; i < text.Length; i++)
        {
            if (!skipping)
            {
                String rest = text.Substring(i);
                // Leading or repeated spaces also count as word starts: a space met while not
                // skipping is emitted as " -".
                result = !this.ContainsCharIgnoreNull(rest, " ") ? result + rest : result + text[i] + "-";
                skipping = true;
            }
            else if (text[i] == ' ')
            {
                skipping = false;
            }
        }
        return result;
    }
    public Color GetColorForPalette(sbyte level)
    {
        return UnpackColorRgb(ColorPalette[level]);
    }
    public Color GetSecondaryColor(sbyte level)
    {
        return UnpackColorRgb(SecondaryPalette[level]);
    }
    /// <summary>
    /// Wraps by measured width. Characters are appended one at a time; when the line gets too wide
    /// it is cut at its last space, and reading resumes after that space. '\n' and '\b' force a
    /// break, and '\r' is dropped.
    /// </summary>
    public ObjectList WrapTextLines(String text, int maxWidth)
    {
        ObjectList lines = new ObjectList();
        String current = "";
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != '\r')
            {
                // A forced break pushes the current line even when it is empty, so "a\n\nb" gives
                // "a", "" and "b".
                if (text[i] == '\n' || text[i] == '\b')
                {
                    lines.PushBack(current);
                    current = "";
                }
                else
                {
                    current += text[i] + "";
                    // Measuring is real layout through CalcSize, so maxWidth is in unscaled
                    // pixels, the same units MeasureTextWidthWithLog returns.
                    if (this.MeasureTextWidthWrap(current) > maxWidth)
                    {
                        // Searches back for the last space; with none, the cut falls before the
                        // final character.
                        int breakAt = current.Length - 1;
                        while (breakAt >= 0 && current[breakAt] != ' ')
                        {
                            breakAt--;
                        }
                        if (breakAt < 0)
                        {
                            breakAt = current.Length - 1;
                        }
                        lines.PushBack(current.Substring(0, breakAt));
                        // Moves i back so the loop's i++ lands just past the break point. For
                        // example, if "hello worl" overflows, the break is at index 5, "hello" is
                        // pushed, and reading restarts at 'w'.
                        i = i - (current.Length - breakAt) + 1;
                        current = "";
                    }
                    // The last line is only pushed when the final character is reached outside a
                    // forced break and the line is not blank, so trailing whitespace produces no
                    // extra line.
                    if (i == text.Length - 1 && !current.Trim().Equals(""))
                    {
                        lines.PushBack(current);
                    }
                }
            }
        }
        return lines;
    }
    /// <summary>
    /// Single draw with no color override, which uses DefaultAlpha for levels below 25.
    /// </summary>
    public void DrawTextBlock(CustomGuiRenderer renderer, String text, int positionX, int positionY, int anchor)
    {
        this.DrawLevelHalo(renderer, text, positionX, positionY, anchor, 0);
    }
    public Color GetPaletteColorB(sbyte level)
    {
        return UnpackColorVariantThree(SecondaryPalette[level]);
    }
    /// <summary>
    /// Splits by estimated width rather than layout. It grows a window from start until the
    /// estimate reaches maxWidth, moves the end back to a word boundary when it falls mid-word,
    /// strips one '\n' from each edge, and skips spaces before the next line. Text shorter than 5
    /// characters is returned as a single line.
    /// </summary>
    public System.Collections.ArrayList SplitTextAtWidth(String text, int maxWidth)
    {
        System.Collections.ArrayList lines = new System.Collections.ArrayList();
        int start = 0;
        int end = 0;
        int length = text.Length;
        if (length < 5)
        {
            lines.Add(text);
            return lines;
        }
        String current = "";
        try
        {
            while (true)
            {
                // The estimate is checked before each new character is added, so a line can go one
                // character past maxWidth. A '\n' stops growth at once, so the line ends there.
                if (this.EstimateWidthByLengthE(current) < maxWidth)
                {
                    current += text[end];
                    end++;
                    if (text[end] != '\n')
                    {
                        if (end < length - 1)
                        {
                            continue;
                        }
                        end = length - 1;
                    }
                }
                // Moves end back until text[end] is a non-space character followed by a space. If
                // that search reaches start, the word has no earlier space and the hard cut at
                // savedEnd is kept.
                if (end != length - 1 && text[end + 1] != ' ')
                {
                    int savedEnd = end;
                    while (text[end + 1] != '\n' && ((text[end + 1] != ' ' || text[end] == ' ') && end != start))
                    {
                        end--;
                    }
                    if (end == start)
                    {
                        end = savedEnd;
                    }
                }
                // The line covers start through end inclusive.
                String line = text.Substring(start, end + 1 - start);
                if (line[0] == '\n')
                {
                    line = line.Substring(1, line.Length - 1);
                }
                if (line[line.Length - 1] == '\n')
                {
                    line = line.Substring(0, line.Length - 1);
                }
                lines.Add(line);
                if (end == length - 1)
                {
                    break;
                }
                // Leading spaces of the next line are skipped; if this reaches the final index,
                // the loop stops without adding that position.
                start = end + 1;
                while (start != length - 1 && text[start] == ' ')
                {
                    start++;
                }
                if (start == length - 1)
                {
                    break;
                }
                end = start;
                current = "";
            }
        }
        catch (Exception e)
        {
            // Any exception, such as an index error on unusual input, is logged and the whole text
            // is added as one more line after the lines already collected.
            ErrorReporter.PublishBatch("EXCEPTION WHEN REAL SPLIT " + text + "\nend=" + end + "\n" + e.Message + "\n" + e.StackTrace);
            lines.Add(text);
        }
        return lines;
    }
    public int EstimateWidthByLengthB(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    public Color GetPaletteColorC(sbyte level)
    {
        return UnpackColorVariantTwo(ColorPalette[level]);
    }
    public Color UnpackColorVariantThree(int rgb)
    {
        int blue = (rgb & 0x0000ff);
        int green = (rgb >> 8 & 0x0000ff);
        int red = (rgb >> 16 & 0x0000ff);
        float blueValue = (float)blue / 256;
        float greenValue = (float)green / 256;
        return new Color((float)red / 256, greenValue, blueValue);
    }
    public int EstimateWidthByLengthC(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    /// <summary>
    /// Array form of SplitTextAtWidth, in the same order.
    /// </summary>
    public String[] SplitArrayFromList(String text, int maxWidth)
    {
        System.Collections.ArrayList lines = this.SplitTextAtWidth(text, maxWidth);
        String[] result = new String[lines.Count];
        for (int i = 0; i < lines.Count; i++)
        {
            result[i] = (String)lines[i];
        }
        return result;
    }
    public int EstimateWidthByLengthD(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    public Color GetAlternateColor(sbyte level)
    {
        return UnpackColorVariantOne(ColorPalette[level]);
    }
    public Color GetPaletteColorD(sbyte level)
    {
        return UnpackColorVariantThree(SecondaryPalette[level]);
    }
    public Color GetPaletteColorE(sbyte level)
    {
        return UnpackColorVariantThree(SecondaryPalette[level]);
    }
    public Color GetAccentColor(sbyte level)
    {
        return UnpackColorVariantOne(ColorPalette[level]);
    }
    public Color GetPaletteColorG(sbyte level)
    {
        return UnpackColorRgb(SecondaryPalette[level]);
    }
    public int EstimateWidthByLengthG(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    public Color GetPaletteColorH(sbyte level)
    {
        return UnpackColorRgb(ColorPalette[level]);
    }
    public int EstimateWidthByLengthH(String text)
    {
        return text.Length * this.charWidth / CustomGuiRenderer.Scale;
    }
    /// <summary>
    /// Returns unscaled line height. It measures "Adg" once at the scaled font size, adds 2, and
    /// caches the result in scaled pixels. For example, a height of 28 at Scale 2 stores 30 and
    /// returns 15. The cache is not cleared if Scale changes later.
    /// </summary>
    public int GetRowLineHeight()
    {
        if (this.lineHeight > 0)
        {
            return this.lineHeight / CustomGuiRenderer.Scale;
        }
        GUIStyle style = new GUIStyle();
        style.font = this.FontAsset;
        style.fontSize = this.fontSize * CustomGuiRenderer.Scale;
        try
        {
            this.lineHeight = (int)style.CalcSize(new GUIContent("Adg")).y + 2;
        }
        catch (Exception e)
        {
            ErrorReporter.RemoveConfig("FAIL GET HEIGHT " + e.StackTrace);
            // Fallback height in scaled pixels, so it reads as 10 at Scale 2.
            this.lineHeight = 20;
        }
        return this.lineHeight / CustomGuiRenderer.Scale;
    }
    public Color GetPaletteColorI(sbyte level)
    {
        return UnpackColorRgb(SecondaryPalette[level]);
    }
    /// <summary>
    /// The setter DrawLevelHalo uses for levels below 25: both colors come from
    /// ColorPalette[index].
    /// </summary>
    public void SetDefaultColorsB(int index)
    {
        this.FillColor = UnpackColorRgb(ColorPalette[index]);
        this.StrokeColor = UnpackColorRgb(ColorPalette[index]);
    }
    /// <summary>
    /// Draws the text twice: first one pixel lower in outlineTheme's color index, then on top in
    /// this theme's own colors. If outlineTheme.DefaultAlpha is 0, both passes use this theme's
    /// color.
    /// </summary>
    public void DrawTextBlock(CustomGuiRenderer renderer, String text, int positionX, int positionY, int anchor, TextTheme outlineTheme)
    {
        this.DrawLevelHalo(renderer, text, positionX, positionY + 1, anchor, outlineTheme.DefaultAlpha);
        this.DrawLevelHalo(renderer, text, positionX, positionY, anchor, 0);
    }
    /// <summary>
    /// Splits on one character. Consecutive separators give empty entries, and a trailing separator
    /// adds no empty final entry. The last segment is kept only if it is not blank; for example,
    /// "a,,b," on ',' gives "a", "" and "b".
    /// </summary>
    public static ObjectList SplitByCharLines(String text, char separator)
    {
        ObjectList parts = new ObjectList();
        String current = "";
        char[] chars = text.ToCharArray();
        for (int i = 0; i < text.Length; i++)
        {
            if (chars[i] == separator)
            {
                parts.PushBack(current);
                current = "";
            }
            else
            {
                current += chars[i] + "";
                if (i == text.Length - 1 && !current.Trim().Equals(""))
                {
                    parts.PushBack(current);
                }
            }
        }
        return parts;
    }
    /// <summary>
    /// Maps levels 25 to 34 to fixed colors through index level - 25; other levels throw. A new
    /// array is built on every call.
    /// </summary>
    public Color ColorFromTableE(int level)
    {
        return (new Color[] {
            UnityEngine.Color.red,
            UnityEngine.Color.yellow,
            UnityEngine.Color.green,
            UnityEngine.Color.white,
            UnpackColorRgb(40404),
            UnityEngine.Color.red,
            UnityEngine.Color.white,
            UnityEngine.Color.white,
            UnityEngine.Color.red,
            UnityEngine.Color.red,
        })[level - 25];
    }
    public void SetAccentColorsAt(int index)
    {
        this.FillColor = UnpackColorVariantThree(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorVariantOne(SecondaryPalette[index]);
    }
    /// <summary>
    /// Counts delimiter matches in a first pass, sizes the array to count + 1, then slices between
    /// matches in a second pass. Matches do not overlap, so "a::b::" on "::" gives "a", "b" and "".
    /// </summary>
    public static String[] SplitByDelimiterD(String source, String delimiter)
    {
        int count = 0;
        int searchFrom = 0;
        int delimiterLength = delimiter.Length;
        int found = source.IndexOf(delimiter, searchFrom);
        while (found != -1)
        {
            searchFrom = found + delimiterLength;
            found = source.IndexOf(delimiter, searchFrom);
            count += 1;
        }
        String[] parts = new String[count + 1];
        int next = source.IndexOf(delimiter);
        int start = 0;
        int index = 0;
        while (next != -1)
        {
            parts[index] = source.Substring(start, next - start);
            start = next + delimiterLength;
            next = source.IndexOf(delimiter, start);
            index += 1;
        }
        // The text after the last delimiter is always stored, even when it is empty.
        parts[index] = source.Substring(start, source.Length - start);
        return parts;
    }
    /// <summary>
    /// Gives the same pieces as SplitByDelimiterD. It repeatedly cuts the prefix before the first
    /// match and shortens source, then adds the remainder as the last entry.
    /// </summary>
    public static String[] SplitStringArray(String source, String delimiter)
    {
        ObjectList parts = new ObjectList();
        for (int found = source.IndexOf(delimiter); found >= 0; found = source.IndexOf(delimiter))
        {
            parts.PushBack(source.Substring(0, found));
            source = source.Substring(found + delimiter.Length);
        }
        parts.PushBack(source);
        String[] result = new String[parts.CountNullSafe()];
        if (parts.CountNullSafe() > 0)
        {
            for (int i = 0; i < parts.CountNullSafe(); i++)
            {
                result[i] = (String)parts.LookupAt(i);
            }
        }
        return result;
    }
    /// <summary>
    /// Like WrapTextArrayD, but sizes and reads the list through CountNullSafe and LookupAt.
    /// </summary>
    public String[] WrapTextArrayG(String text, int maxWidth)
    {
        ObjectList lines = this.WrapTextLines(text, maxWidth);
        String[] result = new String[lines.CountNullSafe()];
        for (int i = 0; i < lines.CountNullSafe(); i++)
        {
            result[i] = (String)lines.LookupAt(i);
        }
        return result;
    }
    public void SetBaseColorsAt(int index)
    {
        this.FillColor = UnpackColorVariantFour(ColorPalette[index]);
        this.StrokeColor = UnpackColorVariantOne(ColorPalette[index]);
    }
    public void SetSecondaryColorsB(int index)
    {
        this.FillColor = UnpackColorRgb(SecondaryPalette[index]);
        this.StrokeColor = UnpackColorVariantThree(SecondaryPalette[index]);
    }
    /// <summary>
    /// Named shortcuts to presets, read at call time, so they return null until
    /// InitializeLevelPresets has run.
    /// </summary>
    public static TextTheme Flat { get { return Preset01; } }
    public static TextTheme IconRenderer { get { return Preset08; } }
    public static TextTheme TextRenderer { get { return Preset09; } }
    public static TextTheme Single { get { return Preset02; } }
    public static TextTheme Double { get { return Preset03; } }
    public static TextTheme Style3 { get { return Preset04; } }
    public static TextTheme Raised { get { return Preset05; } }
    public static TextTheme Style5 { get { return Preset06; } }
    public static TextTheme Dotted { get { return Preset07; } }
}
