public partial class FrameRenderer {

    /// <summary>
    /// Draws the text twice: first in shadowStyle shifted one unit right, then in textStyle at the
    /// given position, so the second pass covers the first and only the shifted edge shows.
    /// </summary>
    public static void DrawLayerPair(CustomGuiRenderer canvas, string text, int PositionX, int PositionY, int anchor, sbyte shadowStyle, sbyte textStyle) {
        ToTile(shadowStyle).DrawTextBlock(canvas, text, PositionX + 1, PositionY + 0, anchor);
        ToTile(textStyle).DrawTextBlock(canvas, text, PositionX, PositionY, anchor);
    }

    /// <summary>
    /// Draws the same two-pass layering as DrawLayerPair, but with fixed presets: Preset06 under,
    /// Preset04 on top.
    /// </summary>
    public static void DrawOverlayPair(CustomGuiRenderer canvas, string text, int PositionX, int PositionY, int anchor) {
        TextTheme.Preset06.DrawTextBlock(canvas, text, PositionX + 1, PositionY + 0, anchor);
        TextTheme.Preset04.DrawTextBlock(canvas, text, PositionX, PositionY, anchor);
    }
}
