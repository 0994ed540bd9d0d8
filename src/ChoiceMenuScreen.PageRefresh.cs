/*
 * Rebuilds a choice menu page, holds platform-wide startup flags, and defines an item that draws
 * its own overlay and picks shop buttons. RefreshPage clears menuItems and clamps the server
 * region and index into GameClient.ServerGroups. It then adds a header, two buttons and a server
 * label when ClientSession.StatusText is non-empty, or only the buttons and label otherwise, and
 * hovers one entry. PlatformFlags fields initialise in declaration order, so later flags read
 * earlier ones. DamageFloater draws an icon, then an animation or fallback frame, then an
 * enhancement badge.
 */
using UnityEngine;

public partial class ChoiceMenuScreen : GameState {

  private void RefreshPage ()
  {
   menuItems.DropAll ();
   // A region past the last group falls back to the first group.
   if (GameClient.ServerRegion > (GameClient.ServerGroups.Length - 1)) {
    GameClient.ServerRegion = 0;
   }
   // An index past the end is clamped to the group's last entry; with 3 servers in the region,
   // index 5 becomes 2, so the label lookups below stay in range.
   if (GameClient.ServerIndex > (GameClient.ServerGroups [GameClient.ServerRegion].Length - 1)) {
    GameClient.ServerIndex = GameClient.ServerGroups [GameClient.ServerRegion].Length - 1;
   }
   if (ClientSession.StatusText.Length > 0) {
    // The header text joins a fixed prefix, a literal message and the status text.
    HeaderLabel.Name = Strings.HeaderPrefix + "Ra ngoài thử xem kỹ năng chúng ta tới đâu rồi nào." + ClientSession.StatusText;
    // Subtracting a negative offset adds it, so the header sits 48 units right of ViewportWidth.
    HeaderLabel.Place ((InputRouter.ViewportWidth - -48), (InputRouter.ScaledHeight - 56), null, HeaderLabel.Name);
    HeaderLabel.LoadLines ();
    menuItems.QueueItem (HeaderLabel);
    PrimaryButton = new Unit (Strings.PrimaryButtonText, 2, 1, this);
    PrimaryButton.Spawn ((InputRouter.ViewportWidth - 109), (InputRouter.ScaledHeight - 30), null, PrimaryButton.Name);
    PrimaryButton.LoadLines ();
    menuItems.AttachItem (PrimaryButton);
    ActionButton = new Unit (Strings.ActionButtonText, 1, 1, this);
    ActionButton.Place ((InputRouter.ViewportWidth - -114), (InputRouter.ScaledHeight - -25), null, ActionButton.Name);
    ActionButton.LoadLines ();
    menuItems.EnqueueItem (ActionButton);
    DetailLabel.Name = (Strings.ServerPrefix + "" + GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex]);
    DetailLabel.Spawn ((InputRouter.ViewportWidth - -42), (InputRouter.ScaledHeight - -119), null, DetailLabel.Name);
    DetailLabel.LoadLines ();
    menuItems.IncludeItem (DetailLabel);
   }
   else {
    PrimaryButton = new Unit (Strings.PrimaryButtonText, 0, 1, this);
    PrimaryButton.Place ((InputRouter.ViewportWidth - 94), (InputRouter.ScaledHeight - -84), null, PrimaryButton.Name);
    PrimaryButton.LoadLines ();
    menuItems.AddItemTail (PrimaryButton);
    ActionButton = new Unit (Strings.ActionButtonText, 1, 0, this);
    ActionButton.Spawn ((InputRouter.ViewportWidth - 0), (InputRouter.ScaledHeight - -102), null, ActionButton.Name);
    ActionButton.LoadLines ();
    menuItems.AppendValue (ActionButton);
    DetailLabel.Name = (Strings.ServerPrefix + "" + GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex]);
    DetailLabel.Place ((InputRouter.ViewportWidth - -103), (InputRouter.ScaledHeight - -66), null, DetailLabel.Name);
    DetailLabel.LoadLines ();
    menuItems.QueueItem (DetailLabel);
   }
   // The loop below sets IsHovered on the entry at position 1 of menuItems and clears it on every
   // other entry.
   selectedIndex = 1;
   // With touch input, unless HasFullAccess() holds, hover flags are left as they are and
   // nothing is highlighted here.
   if (GameClient.IsTouchMode && !GameClient.HasFullAccess()) {
    return;
   }
   for (int i = 0; i < menuItems.CountSize(); i++) {
    Unit item = (Unit)menuItems.GetItemAt(i);
    if (i == selectedIndex) {
     item.IsHovered = true;
    }
    else {
     item.IsHovered = false;
    }
   }
  }
}

public static class PlatformFlags
{
    public static readonly bool IsEditor;

    public static readonly bool IsDevelopment;

    public static readonly bool IsReady = true;

    /// <summary>
    /// Static initialisers run in textual order, so this reads IsEditor and IsDevelopment after
    /// their defaults are set, and TargetFrameRate and DetectSafeAreaInset depend on it in turn.
    /// </summary>
    public static readonly bool IsMobile = IsEditor || IsDevelopment;

    public static readonly DeviceType Platform = DeviceType.PC;

    public static readonly bool IsFullScreen;

    public static readonly int TargetFrameRate = IsMobile ? 60 : 120;

    public static readonly bool HasSafeAreaInset = DetectSafeAreaInset();

    private static bool DetectSafeAreaInset()
    {
        if (!IsMobile)
        {
            return false;
        }
        Rect safeArea = Screen.safeArea;
        // An inset is reported when the safe area starts away from the origin or is narrower or
        // shorter than the screen; a safe area of (0, 34, 1170, 2498) on a 1170x2532 screen
        // returns true through the y test.
        if (!(safeArea.x > 0f) && !(safeArea.y > 0f) && !(safeArea.width < Screen.width))
        {
            return safeArea.height < Screen.height;
        }
        return true;
    }
}

public class DamageFloater : GameItem
{
    public override void DrawOverlay(CustomGuiRenderer canvas, int x, int y, int size)
    {
        SeriesAverager averager = ResolveDefaultSprite();
        DrawLevelIcon(canvas, x, y, size);
        if (averager != null && averager.Series != null)
        {
            DrawAnimation(canvas, averager, x, y);
        }
        else
        {
            // Without an animated series, a frame of TextureFrame11 is chosen by FrameCounter
            // modulo its column count, so the fallback cycles as frames advance.
            FrameRenderer.TextureFrame11.DrawTop(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 3, canvas);
        }
        if (Enhancement > 0)
        {
            // A positive enhancement draws a "+N" badge offset from the slot by half of
            // TextStyle.ScreenHeight.
            FrameRenderer.DrawSurround(canvas, "+" + Enhancement, x + TextStyle.ScreenHeight / 2 - 2, y + TextStyle.ScreenHeight / 2 - 9 - 2, 1, 6, 0);
        }
    }

    public DamageFloater(short itemId2, short imageId, string itemName, string text, short[] extraSocketIds)
    {
        this.ItemId2 = itemId2;
        ImageId = imageId;
        Kind = 105;
        this.ItemName = itemName;
        this.Text = text;
        DisplayName = itemName;
        ExtraSocketIds = extraSocketIds;
    }

    public override ObjectList CreateCopiedList(sbyte mode)
    {
        ObjectList result = new ObjectList();
        // Mode 114 with both prices zero returns an empty list. Otherwise a priced item gets
        // BuyButton, and a free one gets InfoButton at Level 4 or HelpButton at any other level.
        if (mode != 114 || Price != 0 || GemPrice != 0)
        {
            if (Price == 0 && GemPrice == 0)
            {
                if (Level == 4)
                {
                    result.PushBack(ShopTab.InfoButton);
                }
                else
                {
                    result.PushBack(ShopTab.HelpButton);
                }
            }
            else
            {
                result.PushBack(ShopTab.BuyButton);
            }
        }
        return result;
    }
}
