using UnityEngine;

public class LinePanel : GameItem {
    public string[] Lines2;
    public int CellX;
    public int CellY;
    public int Layer;

    /// <summary>
    /// Draw order sets layering: the accent sits beneath the base overlay, and frame details land
    /// on top of both.
    /// </summary>
    public override void DrawOverlay(CustomGuiRenderer renderer,
                                     int PositionX, int PositionY,
                                     int count) {
        renderer.DrawSpriteScaled(FrameRenderer.AccentSprite04, PositionX, PositionY, 3);
        base.DrawOverlay(renderer, PositionX, PositionY, count);
        DrawFrameDetails(renderer, PositionX, PositionY, 3);
    }

    /// <summary>
    /// Lines2 stays null and CellX, CellY and Layer stay 0 until set elsewhere.
    /// </summary>
    public LinePanel(string itemName, sbyte kind, short imageId,
                        short stars, sbyte level) {
        this.ItemName = itemName;
        Kind = kind;
        ImageId = imageId;
        Stars = stars;
        Level = level;
    }
}
