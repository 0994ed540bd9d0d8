using UnityEngine;
public class ObjectSprite : GameItem
{
    public ObjectSprite(short itemId2, short imageIndex, short itemValue, string itemName, sbyte level)
    {
        this.ItemId2 = itemId2;
        // Index 3 is stored as 503; sums above 32767 wrap when cast to short.
        ImageId = (short)(imageIndex + 500);
        Value = itemValue;
        Kind = 102;
        this.ItemName = itemName;
        DisplayName = itemName;
        Level = level;
    }

    public override ObjectList CreateCopiedList(sbyte mode)
    {
        ObjectList list = new ObjectList();
        // Any nonzero upgrade count or progress shows the upgrade button instead of help.
        if (Price == 0 && RequiredLevel == 0)
        {
            list.PushBack(ShopTab.HelpButton);
        }
        else
        {
            list.PushBack(ShopTab.UpgradeButton);
        }
        return(list);
    }

    public override SeriesAverager GetThumbnail()
    {
        return(ImageResources.LoadImageById(ImageId, ImageResources.DefaultPath, 8000));
    }

    /// <summary>
    /// Draws one part of a boat: the boat-part picture imageId (category 8000, cached in
    /// DefaultPath like GetThumbnail), bottom-centred at x and y raised by the bob offset. Callers
    /// draw the parts in layer order; facing 1 mirrors the picture. Nothing is drawn until the
    /// picture has arrived.
    /// </summary>
    public static void DrawAnimationSet13(CustomGuiRenderer renderer, int imageId, int layer, int x, int y, int bobOffset, int facing)
    {
        SeriesAverager holder = ImageResources.LoadImageById((short)imageId, ImageResources.DefaultPath, 8000);
        if (holder != null && holder.Series != null)
        {
            renderer.DrawHolderScaled(holder.Series, 0, 0, holder.Count, holder.Sum, facing == 1 ? 2 : 0, x, y - bobOffset, 33);
        }
    }
}
