/// <summary>
/// Represents a game item that shows a help button when its channel has no pending or active
/// entries and a buy button otherwise, and draws its image as an overlay.
/// </summary>
public class ChannelBinding : GameItem {
    public ChannelBinding(short itemId, short imageId, string name) {
        this.ItemId2 = itemId;
        this.ImageId = imageId;
        this.Kind = 103;
        this.ItemName = name;
        this.DisplayName = name;
    }

    public override ObjectList CreateCopiedList(sbyte mode) {
        ObjectList list = new ObjectList();
        // Help appears only when both counts are zero; for example PendingCount 0 and ActiveCount
        // 2 gives the buy button.
        if (this.PendingCount == 0 && this.ActiveCount == 0) {
            list.PushBack(ShopTab.HelpButton);
        } else {
            list.PushBack(ShopTab.BuyButton);
        }
        return list;
    }

    public override void DrawOverlay(CustomGuiRenderer renderer, int PositionX, int PositionY, int layer) {
        // Any earlier RemainingTime value is overwritten here on every draw.
        this.RemainingTime = this.ImageId;
        // An ImageId of -1 is drawn as image 0.
        if (this.ImageId == -1) {
            this.RemainingTime = 0;
        }
        Actor3.DrawImage(renderer, this.RemainingTime, 5, PositionX, PositionY, 2);
    }

    // Counts of the channel's pending and active entries, and the value drawn as the image id.
    public short PendingCount;
    public short ActiveCount;
    public int RemainingTime;
}
