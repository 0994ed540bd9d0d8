/// <summary>
/// Shows a list of ItemSlot entries with a row cursor, and turns menu choices on the selected entry
/// into outgoing actions. The constructor creates one command Unit per action id from 15 to 26,
/// owned by this panel, and ShiftUp and ShiftDown share id 25, told apart by index 0 or 1.
/// OnConfirm opens a context menu for the row under the cursor and stores that row in
/// SelectedEntry. OnItemChanged later reads SelectedEntry, sends the action through
/// GameActionSender, and for most ids unlinks the entry and clamps the selection. GiveItemCommand,
/// Sprites, HeldItemIcon and the slot sizes are static, so every instance shares them.
/// </summary>
public class PartyMenuPanel : MenuPanel2
{
    public Unit SelectCommand;
    public Unit ViewCommand;
    public Unit ReleaseCommand;
    public Unit RemoveCommand;
    public Unit NicknameCommand;
    public Unit MarkCommand;
    public Unit ReferCommand;
    public Unit RenameCommand;
    public Unit ShowInfoCommand;
    public Unit ShiftUpCommand;
    public Unit ShiftDownCommand;
    public Unit CheckCommand;
    /// <summary>
    /// Static, so each new panel replaces the GiveItemCommand built by the one before.
    /// </summary>
    public static Unit GiveItemCommand;
    public static TileSheet Sprites;
    public static LoadedImage HeldItemIcon;
    public static int SlotWidth = 120;
    /// <summary>
    /// Read by DrawItemInfo for the box height and for the vertical placement of the item name.
    /// </summary>
    public static int SlotHeight = 40;

    public PartyMenuPanel(sbyte layoutKind, ObjectList entries)
        : base(layoutKind, entries, Strings.PartyTitle, 180, 180)
    {
        // The usable height loses the button row and a 10 pixel margin, and outside touch mode
        // also one Unit height. For example, AreaHeight 180 and ButtonHeight 30 give 140.
        ContentWidth = AreaHeight - GameClient.ButtonHeight - 10;
        if (!GameClient.IsTouchMode)
        {
            ContentWidth -= Unit.DefaultHeight;
        }
        CreateCursorForRows();
        SelectCommand = new Unit(Strings.SelectLabel, 15, this);
        ViewCommand = new Unit(Strings.ViewLabel, 16, this);
        ReleaseCommand = new Unit(Strings.ConfirmLabel, 17, this);
        RemoveCommand = new Unit(Strings.RemoveLabel, 18, this);
        GiveItemCommand = new Unit(Strings.ConfirmLabel, 19, this);
        NicknameCommand = new Unit(Strings.ConfirmLabel, 20, this);
        MarkCommand = new Unit(Strings.ConfirmLabel, 21, this);
        ReferCommand = new Unit(Strings.ReplyLabel, 22, this);
        RenameCommand = new Unit(Strings.SelectLabel, 23, this);
        ShowInfoCommand = new Unit(Strings.ConfirmLabel, 24, this);
        ShiftUpCommand = new Unit(Strings.ConfirmLabel, 25, 0, this);
        ShiftDownCommand = new Unit(Strings.ShiftDownLabel, 25, 1, this);
        CheckCommand = new Unit(Strings.ConfirmLabel, 26, this);
        // Clears whatever the base constructor added, so only the buttons chosen below stay in the
        // row. In touch mode nothing is pushed, because the back button goes to RightOrnament.
        Children.DropAll();
        if (!GameClient.IsTouchMode)
        {
            Children.PushBack(SelectCommand);
        }
        if (GameClient.IsTouchMode)
        {
            RightOrnament = BackButton;
        }
        else
        {
            Children.PushBack(BackButton);
        }
        DownButton = BackButton;
        // SelectCommand is bound here even in touch mode, where it is not among Children.
        AttackButton = SelectCommand;
        FocusIndex = 0;
        IsPointerHeld = true;
        ArrangeItemsMirrored(0, Children);
    }

    public void DrawSeparator(CustomGuiRenderer renderer, int x, int y, int width)
    {
        // Both rectangles share the accent colour set here. With x 0 and width 120, the first is
        // 112 by 2 at x 4 and the second is 110 by 4 at x 5, one pixel higher, which gives a bar
        // with trimmed ends.
        renderer.SetColorFromInt(FrameRenderer.AccentColors[4]);
        renderer.DrawRect(x + 4, y + 3 + Padding - 1, width - 8, 2);
        renderer.DrawRect(x + 4 + 1, y + 3 + Padding - 2, width - 8 - 2, 4);
    }

    public override void OnConfirm()
    {
        // Any cursor outside the current list, or an empty list, does nothing.
        if (Entries.CountNullSafe() == 0 || SelectedIndex < 0 || SelectedIndex >= Entries.CountNullSafe())
        {
            return;
        }
        SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
        // The context menu opens only for entries whose MessageId differs from the current
        // player's id.
        if (SelectedEntry != null && SelectedEntry.MessageId != GameScreen.Current2.PlayerId)
        {
            ObjectList menu = new ObjectList();
            menu.PushBack(SelectCommand);
            // The first row is offered Select only, never Remove.
            if (SelectedIndex != 0)
            {
                menu.PushBack(RemoveCommand);
            }
            GameClient.DefaultMessageBox.OpenStandardMenu(menu, 2, SelectedEntry.Target);
        }
    }

    public override void OnSelectionActivated()
    {
        SelectCommand.Engage();
    }

    public override void OnItemChanged(int itemId, int index)
    {
        switch (itemId)
        {
            // Returns without calling the base handler. It recounts broadcasts and goes back to
            // nextState if one is set, and otherwise puts the main screen into idle.
            case 2:
                GameScreen.CountBroadcasts();
                if (nextState != null)
                {
                    nextState.EnterIdleFromState(nextState.nextState);
                    return;
                }
                GameClient.MainGameScreen.StartIdle();
                return;
            case 15:
                // Refreshes SelectedEntry from the cursor when it is in range. Otherwise it keeps
                // the entry stored by OnConfirm.
                if (SelectedIndex >= 0 && SelectedIndex < Entries.CountNullSafe())
                {
                    SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
                }
                if (SelectedEntry != null)
                {
                    SelectedEntry.SendTeamAction();
                }
                return;
            case 16:
                if (SelectedEntry != null)
                {
                    // Sends before unlinking, because the message needs the entry's MessageId.
                    // Unlike the cases below, this one sends the full int rather than a short.
                    GameActionSender.GetInstance().SendByteAndInt(3, SelectedEntry.MessageId);
                    Entries.UnlinkItem(SelectedEntry);
                    ClampSelectionAfterRefresh();
                    GameClient.ClearOverlayState();
                }
                return;
            case 17:
                if (SelectedEntry != null)
                {
                    GameActionSender.GetInstance().SendSwitchSbyte(4, (short)SelectedEntry.MessageId);
                    Entries.UnlinkItem(SelectedEntry);
                    ClampSelectionAfterRefresh();
                    GameClient.ClearOverlayState();
                }
                return;
            case 18:
                // ActivateEntry does its own null check, so none is needed here.
                ActivateEntry(SelectedEntry);
                GameClient.ClearOverlayState();
                return;
            case 19:
                if (SelectedEntry != null)
                {
                    GameActionSender.GetInstance().SendWithDelay(1, (short)SelectedEntry.MessageId, SelectedEntry.Extra);
                    Entries.UnlinkItem(SelectedEntry);
                    ClampSelectionAfterRefresh();
                    GameClient.ClearOverlayState();
                }
                return;
            case 20:
                if (SelectedEntry != null)
                {
                    GameActionSender.GetInstance().SendSwitchItem(6, (short)SelectedEntry.MessageId, 0, 1, "");
                    Entries.UnlinkItem(SelectedEntry);
                    ClampSelectionAfterRefresh();
                    GameClient.ClearOverlayState();
                }
                return;
            case 21:
                if (SelectedEntry != null)
                {
                    GameActionSender.GetInstance().SendSwitchSbyte(6, (short)SelectedEntry.MessageId);
                    Entries.UnlinkItem(SelectedEntry);
                    ClampSelectionAfterRefresh();
                    GameClient.ClearOverlayState();
                }
                return;
            case 22:
                if (SelectedEntry != null)
                {
                    GameClient.MainGameScreen.SendChatMessage(SelectedEntry.Target);
                    EquipmentPanel.dragItem = SelectedEntry;
                }
                // Cases 22, 24, 25 and 26 break instead of returning, so they also run
                // base.OnItemChanged, as do ids not listed.
                break;
            case 23:
                if (SelectedEntry != null && GameClient.CurrentScreen != GameClient.ChatTabs)
                {
                    GameClient.ChatTabs.AddTabMessageDefault(SelectedEntry.Target, "", "", 0, true);
                    GameClient.ChatTabs.EnterIdleFromState(GameClient.CurrentScreen);
                }
                return;
            case 24:
                if (SelectedEntry != null)
                {
                    GameActionSender.GetInstance().SendTypedStringItemB(12, "", (short)SelectedEntry.MessageId, 0);
                }
                break;
            case 25:
                if (SelectedEntry != null)
                {
                    // ShiftUpCommand, index 0, sends 1. ShiftDownCommand, index 1, sends 2. The
                    // entry stays in the list.
                    GameActionSender.GetInstance().SendSbyteShortC((sbyte)(index == 0 ? 1 : 2), (short)SelectedEntry.MessageId, SelectedEntry.Extra);
                    GameClient.ClearOverlayState();
                }
                break;
            case 26:
                if (SelectedEntry != null)
                {
                    GameActionSender.GetInstance().SendTypedStringItem(18, SelectedEntry.Target, (short)SelectedEntry.MessageId, 0);
                }
                break;
        }
        base.OnItemChanged(itemId, index);
    }

    public override void OnRefresh()
    {
        if (!GameClient.IsTouchMode)
        {
            // Outside touch mode, focus goes back to the first child, which is SelectCommand.
            FocusIndex = 0;
        }
        ArrangeItemsMirrored(0, Children);
    }

    public override void ActivateEntry(ItemSlot slot)
    {
        if (slot != null)
        {
            if (slot.IsBroadcast)
            {
                // The flag is cleared before CountBroadcasts runs at the end, so this slot no
                // longer counts as a broadcast.
                slot.IsBroadcast = false;
            }
            // Only channel 2 entries open a private chat, with the slot's Target.
            if (slot.Channel == 2)
            {
                GameClient.ChatTabs.OpenPrivateChat(slot.Target);
            }
            Entries.UnlinkItem(slot);
            ClampSelectionAfterRefresh();
            if (GameClient.CanUseFullFeatures())
            {
                // After removal, the index is limited by the new last index. On an empty list that
                // bound is -1.
                SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, Entries.CountNullSafe() - 1, false);
            }
            GameScreen.CountBroadcasts();
        }
    }

    public override void DrawEntryRow(CustomGuiRenderer renderer, ItemSlot slot, int x, int y, int rowIndex, int width)
    {
        if (slot != null)
        {
            string title = slot.Target;
            // The title is indented 25 pixels and the body 30, one LineScale lower, which leaves
            // room for the style sprite drawn at x + 10.
            TextTheme.TextRenderer.DrawTextBlock(renderer, title, x + 25, y, 0);
            TextTheme.Preset08.DrawTextBlock(renderer, slot.Body, x + 30, y + GameClient.LineScale, 0);
            Sprites.DrawTop(slot.Style, x + 10, y + Padding / 2, 0, 3, renderer);
            if (slot.IsBroadcast)
            {
                // The icon sits 8 pixels right of and 8 pixels above the style sprite's anchor.
                renderer.DrawSpriteScaled(HeldItemIcon, x + 10 + 8, y + Padding / 2 - 8, 3);
            }
            // Every row except the last gets a separator, drawn 6 pixels above the row's y.
            if (rowIndex < Entries.CountNullSafe() - 1)
            {
                DrawSeparator(renderer, x, y - 6, width);
            }
            // In touch mode, every row except the first gets a corner sprite at its right edge.
            if (rowIndex != 0 && GameClient.IsTouchMode)
            {
                renderer.DrawSpriteScaled(FrameRenderer.CornerBottomLeftSprite, x + width, y + Padding / 2, 3);
            }
        }
    }
    /// <summary>
    /// A box centred on x with the name of the dropped item.
    /// </summary>
    public static void DrawItemInfo(CustomGuiRenderer canvas, int x, int y, ItemSlot slot) {
        // The box is 120 wide starting at x - 60, and SlotHeight tall.
        FrameRenderer.DrawPortrait(canvas, x - 60, y, 120, SlotHeight, 0, 4);
        // With no Sound, only the empty box is drawn. The name is centred vertically, so
        // SlotHeight 40 puts it at y + 14.
        if (slot.Sound != null) {
            FrameRenderer.DrawTileWithShadow(canvas, slot.Sound.ItemName, x, y + SlotHeight / 2 - 6, 2, 0);
        }
    }
}
