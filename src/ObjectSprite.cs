using UnityEngine;
public class ObjectSprite : GameItem
{
    public ObjectSprite(short itemId2, short imageIndex, short itemValue, string itemName, sbyte level)
    {
        this.ItemId2 = itemId2;
        // Index 3 is stored as 503; sums above 32767 wrap when cast to short.
        ImageId = (short)(imageIndex + 500);
        ItemValue = itemValue;
        Kind = 102;
        this.ItemName = itemName;
        DisplayName = itemName;
        Level = level;
    }

    public override ObjectList CreateCopiedList(sbyte mode)
    {
        ObjectList list = new ObjectList();
        // Any nonzero upgrade count or progress shows the upgrade button instead of help.
        if (UpgradeCount == 0 && UpgradeProgress == 0)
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
        return(ImageResources.LoadImageById(ImageId, ImageResources.DefaultPath, (short)(8000)));
    }
}
