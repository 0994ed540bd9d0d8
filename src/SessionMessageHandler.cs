/// <summary>
/// Game item that offers a combat-menu button chosen by its level, draws its level icon plus either
/// its sprite animation or a cycling fallback frame, and is built from id, image, name and text,
/// with Kind fixed at 107.
/// </summary>
public class SessionMessageHandler : GameItem {
  public override ObjectList CreateMarkedList(sbyte marker) {
    ObjectList list = new ObjectList();
    // Only level 1 gets the confirm button; every other level gets cancel.
    if (Level == 1) {
      list.PushBack(GameClient.SecondaryCombatMenu.ConfirmButton);
    } else {
      list.PushBack(GameClient.SecondaryCombatMenu.CancelButton);
    }

    return list;
  }

  public override void DrawOverlay(CustomGuiRenderer canvas, int posX, int posY, int size) {
    DrawLevelIcon(canvas, posX, posY, size);
    SeriesAverager averager = PotionItem.LoadSpriteById(ImageId);
    // Without a loaded series, the fallback frame's column cycles with the frame counter, e.g.
    // counter 7 with 3 columns draws column 1.
    if (averager != null && averager.Series != null) {
      DrawAnimation(canvas, averager, posX, posY);
    } else
      FrameRenderer.TextureFrame11.DrawTop(GameClient.FrameCounter %
                                                   FrameRenderer.TextureFrame11.Columns,
                                               posX, posY, 0, 3,
                                               canvas);

    return;
  }

  public SessionMessageHandler(short itemId2, short imageId, string itemName,
                               string text) {
    this.ItemId2 = itemId2;
    ImageId = imageId;
    Kind = 107;
    this.ItemName = itemName;
    this.Text = text;
    DisplayName = itemName;
  }
}
