/// <summary>
/// A game item whose template id is its item code plus an offset; it draws its small skill image
/// scaled as the stack icon, or an animated frame chosen by the client frame counter when no image
/// loads.
/// </summary>
public class PacketRouter : GameItem
{
    public PacketRouter(short imageId, short itemCode, int offset)
    {
        TemplateId = (short)(itemCode + offset);
        ImageId = imageId;
        ItemId2 = itemCode;
        Kind = 9;
        // Only an offset of exactly 1500 gives level 6; every other offset leaves level 0.
        if (offset == 1500) Level = 6;
        else Level = 0;
    }
    public override void DrawStackCount(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height)
    {
        SeriesAverager dtex = null;
        dtex = GetThumbnail();
        // The modulo keeps the frame index within the frame count as the counter grows.
        if (dtex != null && dtex.Series != null) canvas.DrawSpriteScaled(dtex.Series, PositionX, PositionY, 3);
        else FrameRenderer.TextureFrame11.DrawFrame(GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, PositionX, PositionY, 0, 3, canvas);
    }
    public override SeriesAverager GetThumbnail()
    {
        return ImageResources.LoadImageById(ImageId, ImageResources.SmallSkillPath, 4500);
    }
}
