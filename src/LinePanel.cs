/*
 * Represents a game item that records a grid cell and layer, exposes two of its stored values
 * under other names, and draws itself either as an icon or as wrapped text. The icon overlay
 * layers an accent sprite, the base overlay and the status. The text lines are wrapped once and
 * cached.
 */
using UnityEngine;

public class LinePanel : GameItem {
    public string[] Lines2;
    public int CellX;
    public int CellY;
    public int Layer;

    public override void DrawOverlay(CustomGuiRenderer renderer,
                                     int PositionX, int PositionY,
                                     int count) {
        // Drawn first so the base overlay and status appear on top of the accent sprite.
        renderer.DrawSpriteScaled(FrameRenderer.AccentSprite04, PositionX, PositionY, 3);
        base.DrawOverlay(renderer, PositionX, PositionY, count);
        DrawStatus(renderer, PositionX, PositionY, 3);
    }

    public LinePanel(string itemName, sbyte kind, short imageId,
                        short stars, sbyte level) {
        this.ItemName = itemName;
        Kind = kind;
        ImageId = imageId;
        Stars = stars;
        Level = level;
    }

    public void SetGridPosition(int cellX, int cellY, int layer) {
        CellX = cellX;
        CellY = cellY;
        Layer = layer;
    }
    // Names other code uses for the item values.
    public int TimeLeft { get { return ImageId; } set { ImageId = (short)value; } }
    /// <summary>
    /// The cast to short wraps values outside its range, as TimeLeft does with ImageId.
    /// </summary>
    public int BidPrice { get { return Stars; } set { Stars = (short)value; } }
    public void DrawIcon(CustomGuiRenderer canvas, int x, int y) { DrawOverlay(canvas, x, y, 20); }
    /// <summary>
    /// The item's text, wrapped once into Lines2, one line every 12 pixels from (x, y).
    /// </summary>
    public void DrawInsetLines(CustomGuiRenderer canvas, int x, int y) {
        // Lines2 is filled only once, so a later ItemName change shows only after Lines2 is reset
        // to null.
        if (Lines2 == null) {
            Lines2 = TextTheme.Preset15.WrapTextArrayG(ItemName, 160);
        }
        for (int i = 0; i < Lines2.Length; i++) {
            // For example, the third line (i = 2) is drawn at y + 24.
            FrameRenderer.DrawTileWithShadow(canvas, Lines2[i], x, y + i * 12, 0, 0);
        }
    }
}
