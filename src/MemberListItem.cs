/*
 * Builds a popup for one member entry. The constructor picks buttons based on whether the entry is
 * the local player, lays them out, and tags each with a number that OnItemChanged matches.
 * OnItemChanged either opens submenus and confirmation dialogs whose buttons call back into it
 * with new numbers, or sends requests through GameActionSender and usually clears the overlay.
 * Initialize animates the popup open or closed, reads keys when full features are allowed, and
 * refreshes the child buttons. Render2 draws the frame, the title, the member's figure and text
 * lines, and then each child button at its own position.
 */
using System;

public class MemberListItem : MessageWindow {
    /// <summary>
    /// Entry being shown. Its Target is compared with the player's and used as the name in requests
    /// and dialogs.
    /// </summary>
    private ItemSlot member;
    private Unit optionsButton;
    private Unit kickButton;
    private Unit changeRoleButton;
    private Unit inviteButton;
    private Unit chatButton;
    private Unit clearInviteButton;
    private Unit inspectButton;
    private Unit leaveButton;
    /// <summary>
    /// Created the first time command 15 runs and reused after that with its field cleared. Command
    /// 16 reads its text.
    /// </summary>
    private SelectionPanel inputPanel;
    /// <summary>
    /// Refreshes the base state and then each child in order. The cast assumes every child is a
    /// Unit.
    /// </summary>
    public override void UpdateSlots() {
        base.UpdateSlots();
        if (Children != null) {
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                ((Unit) Children.LookupAt(i)).UpdateSlots();
            }
        }
    }
    /// <summary>
    /// Width of the title bar that Render2 centers above the frame.
    /// </summary>
    private int titleWidth = 120;
    public MemberListItem(ItemSlot member) {
        this.member = member;
        // A null member returns before the children are reset or any buttons are built.
        if (member == null) {
            return;
        }
        // Drops inherited children so that only the buttons added below are listed.
        Children.DropAll();
        DefaultItem = new Unit(Strings.Close, 1, this);
        RuntimeUtils.LogEntry("mem.name = " + member.Target + " GameScreen.player.name " + GameScreen.Player.Target);
        // For another member only Options is listed. The other buttons are built now so that
        // command 2's submenu can reuse them.
        if (member.Target.CompareTo(GameScreen.Player.Target) != 0) {
            optionsButton = new Unit(Strings.Options, 2, this);
            kickButton = new Unit(Strings.Kick, 10, this);
            inviteButton = new Unit(Strings.Invite, 4, this);
            chatButton = new Unit(Strings.Chat, 5, this);
            clearInviteButton = new Unit(Strings.ClearInvite, 6, this);
            inspectButton = new Unit(Strings.Inspect, 7, this);
            changeRoleButton = new Unit(Strings.ChangeRole, 8, this);
            Children.PushBack(optionsButton);
        }
        else {
            RuntimeUtils.LogEntry("Player.ChucInSudo " + Convert.ToString(Actor.SelectedTab) + " mem.chucInSudo " + Convert.ToString(member.Timeout));
            // Leave is offered only when SelectedTab is 2. The first test adds nothing once the
            // second one holds.
            if (Actor.SelectedTab != 1 && Actor.SelectedTab == 2) {
                leaveButton = new Unit(Strings.Leave, 11, this);
                Children.PushBack(leaveButton);
            }
        }
        // Without touch, Close joins the row before layout so it is placed with the other buttons.
        // In touch mode it is added after layout and positioned by hand.
        if (!GameClient.IsTouchMode) {
            Children.PushBack(DefaultItem);
        }
        // Value1 and Value2 serve as width and height. Value2 grows by one button height plus 10
        // when Close sits in the laid-out row.
        Value1 = 160;
        Value2 = 140;
        if (!GameClient.IsTouchMode) {
            Value2 += GameClient.ButtonHeight + 10;
        }
        // Value3 and Value4 are the left and top edges that Render2 draws from. For example, a
        // viewport width of 640 gives Value3 = 640 - 160/2 = 560.
        Value3 = InputRouter.ViewportWidth - Value1 / 2;
        Value4 = InputRouter.ViewportHeight - Value2 / 2;
        RowHeight = 27;
        LayoutButtonRow(15, false);
        if (GameClient.IsTouchMode) {
            Children.PushBack(DefaultItem);
            // With Value1 at 160, Close sits at the viewport width plus (160 - 50)/2 = 55.
            DefaultItem.Place(InputRouter.ViewportWidth + (Value1 - 50) / 2, Value4 - GameClient.ButtonHeight / 2, TextStyle.SheetA, "");
        }
        DownButton = DefaultItem;
    }
    /// <summary>
    /// Only command 13 reads value, which it sends as the role byte. Numbers with no case are
    /// ignored.
    /// </summary>
    public override void OnItemChanged(int commandId, int value) {
        switch (commandId) {
            default:
                return;
            case 1:
                GameClient.ClearOverlayState();
                return;
            case 2:
                // Builds the options submenu from the buttons made in the constructor. Kick is
                // added only when SelectedTab is 1.
                ObjectList menu = new ObjectList();
                menu.PushBack(inviteButton);
                menu.PushBack(chatButton);
                menu.PushBack(clearInviteButton);
                menu.PushBack(inspectButton);
                menu.PushBack(changeRoleButton);
                if (Actor.SelectedTab == 1) {
                    menu.PushBack(kickButton);
                }
                GameClient.DefaultMessageBox.OpenStandardMenu(menu, 2, member.Target);
                return;
            case 3:
                // Confirmed kick, reached through the dialog opened by command 10. Sends type 16
                // with the member's name and id, then closes the overlay.
                GameActionSender.GetInstance().SendTypedStringItem(16, member.Target, (short) member.MessageId, 0);
                GameClient.ClearOverlayState();
                return;
            case 4:
                GameActionSender.GetInstance().SendTypedStringItemB(2, member.Target, (short) member.MessageId, 0);
                return;
            case 5:
                GameClient.MainGameScreen.SendChatMessage(member.Target);
                return;
            case 6:
                GameClient.MainGameScreen.ClearPlayerInvite(member.Target);
                return;
            case 7:
                // Inspect sends the member's MessageId rather than the name.
                GameActionSender.GetInstance().SendByteAndInt(0, member.MessageId);
                return;
            case 8:
                ObjectList roleMenu = new ObjectList();
                // TradeLimit 0 lists three role choices and 1 lists the last two, so any other
                // value opens an empty menu. Each choice returns here as command 13 with the value
                // 1, 2 or 10.
                if (Actor.TradeLimit == 0) {
                    Unit firstRole = new Unit(Strings.RoleOption1, 13, 1, this);
                    Unit secondRole = new Unit(Strings.RoleOption2, 13, 2, this);
                    Unit thirdRole = new Unit(Strings.RoleOption3, 13, 10, this);
                    roleMenu.PushBack(firstRole);
                    roleMenu.PushBack(secondRole);
                    roleMenu.PushBack(thirdRole);
                }
                if (Actor.TradeLimit == 1) {
                    Unit secondOption = new Unit(Strings.RoleOption2, 13, 2, this);
                    Unit thirdOption = new Unit(Strings.RoleOption3, 13, 10, this);
                    roleMenu.PushBack(secondOption);
                    roleMenu.PushBack(thirdOption);
                }
                GameClient.DefaultMessageBox.OpenStandardMenu(roleMenu, 2, member.Target);
                return;
            case 9:
                // Confirmed leave from command 11. Sends type 17 with an empty name and the
                // member's id.
                GameActionSender.GetInstance().SendTypedStringItem(17, "", (short) member.MessageId, 0);
                GameClient.ClearOverlayState();
                return;
            case 10:
                // Kick and leave both go through a confirmation whose button calls back in with 3
                // or 9.
                GameClient.ShowDialog(Strings.ConfirmPrefix + member.Target + " " + Strings.ConfirmSuffix, new Unit(Strings.Kick, 3, this), true);
                return;
            case 11:
                GameClient.ShowDialog(Strings.ConfirmPrefix + Strings.ConfirmSuffix, new Unit(Strings.Leave, 9, this), true);
                return;
            case 12:
                GameActionSender.GetInstance().SendTypedStringItemB(15, "", 0, 0);
                GameClient.ClearOverlayState();
                return;
            case 13:
                // The role value is narrowed to sbyte, and the offered values 1, 2 and 10 all fit.
                GameActionSender.GetInstance().SendTypedStringItemB(3, member.Target, (short) member.MessageId, (sbyte) value);
                return;
            case 14: {
                // Closes this popup and opens a one-tab screen holding the clan inventory list.
                // The tab list is bound before index 0 is selected and entered.
                GameClient.ClearOverlayState();
                GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
                ObjectList tabs = new ObjectList();
                GameClient.SecondaryTabs.IsFocused = true;
                GameClient.TertiaryCombatMenu = new CombatScreen(Strings.ClanInventoryTitle, Actor.ClanInventoryList, 4, TextStyle.PanelLeft);
                GameClient.TertiaryCombatMenu.CreateControls();
                tabs.PushBack(GameClient.TertiaryCombatMenu);
                GameClient.SecondaryTabs.BindTabListFirstAlt(tabs);
                GameClient.SecondaryTabs.SelectedIndex = 0;
                GameClient.SecondaryTabs.EnterIdleFromState(GameClient.CurrentScreen);
                GameClient.SecondaryTabs.ActiveState = 1;
                GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
                return;
            }
            case 15:
                if (inputPanel == null) {
                    inputPanel = new SelectionPanel();
                    Unit sendButton = new Unit(Strings.Send, 16, this);
                    inputPanel.ShowTextMessage(Strings.InputTitle, sendButton, false, Strings.InputHint);
                }
                else {
                    inputPanel.InputField.SetText("");
                }
                GameClient.SetPendingDialog(inputPanel);
                return;
            case 16:
                // Reads the panel that command 15 builds, so command 15 must have run first.
                GameActionSender.GetInstance().SendSbyteString(1, inputPanel.InputField.GetText());
                GameClient.ClearOverlayState();
                return;
            case 17:
                GameActionSender.GetInstance().SendSbyteK(-95, 1);
                return;
        }
    }

    /// <summary>
    /// While closing, only the close animation runs. Otherwise the popup scrolls, reads keys if
    /// full features are allowed, and refreshes its children.
    /// </summary>
    public override void Initialize() {
        if (IsClosing) {
            AnimateClose();
            return;
        }
        AnimateScroll();
        if (GameClient.CanUseFullFeatures()) {
            HandleInput();
        }
        UpdateSlots();
    }

    public override void Render2(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        // The content origin is 4 below the top edge and three paddings in from the left.
        int top = Value4 + 4;
        int left = Value3 + Padding * 3;
        // The frame extends 5 past each side and 32 above the top to make room for the title.
        DrawFrame2(canvas, Value3 - 5, Value4 - 32, MaxWidth + 10, Value2 + 44, MaxWidth + 10);
        canvas.SetColorFromInt(ColorPrimary);
        // The bar is centered on Value1/2. With Value1 at 160 and titleWidth at 120, it starts 20
        // in from Value3.
        canvas.DrawPlainRect(Value3 + Value1 / 2 - titleWidth / 2, Value4 - 20, titleWidth, 16, 4, 4);
        FrameRenderer.DrawSurround(canvas, Strings.MemberTitle, Value3 + MaxWidth / 2, Value4 - 18, 2, 6, 5);
        // The figure is drawn from the member's Left, Top and Right values, 45 below the text
        // origin.
        Actor3.DrawFigure(canvas, member.Left, member.Top, member.Right, left + Padding * 2, top + Padding + 45, 2);
        FrameRenderer.DrawSurround(canvas, member.Target, left + Padding * 2 + 16, top + Padding / 2, 0, 0, 7);
        // Text lines step down by LineScale: the state text is on line one, and Slot and Tooltip
        // are on lines two and three.
        TextTheme.Preset06.DrawTextBlock(canvas, member.GetStateText(member.Timeout), left + Padding * 2 + 16, top + GameClient.LineScale - 1, 0);
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.SlotLabel + ": " + Convert.ToString(member.Slot), left, top + GameClient.LineScale * 2 - 1, 0);
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.TooltipLabel + ": " + Convert.ToString(member.Tooltip), left, top + GameClient.LineScale * 3 - 1, 0);
        if (Children != null) {
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                Unit item = (Unit) Children.LookupAt(i);
                item.Render2(canvas, item.X, item.Y);
            }
        }
    }

    /// <summary>
    /// Direction 0 steps the selection back and direction 2 steps it forward, each wrapping at the
    /// ends. For example, with 2 children, stepping back from 0 gives 1. Key 5 engages the selected
    /// child.
    /// </summary>
    public override void HandleInput() {
        if (GameClient.CheckDirectionKey(0)) {
            if (SelectedIndex > 0) {
                SelectedIndex--;
            }
            else {
                SelectedIndex = Children.CountNullSafe() - 1;
            }
            GameClient.ClearKeyGroupAlt(0);
        }
        else if (GameClient.CheckDirectionKey(2)) {
            if (SelectedIndex < Children.CountNullSafe() - 1) {
                SelectedIndex++;
            }
            else {
                SelectedIndex = 0;
            }
            GameClient.ClearKeyGroupAlt(2);
        }
        else if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            if (Children != null && SelectedIndex < Children.CountNullSafe()) {
                ((Unit) Children.LookupAt(SelectedIndex)).Engage();
            }
        }
        if (GameClient.CanUseFullFeatures()) {
            // A selection that lands on a child with an empty name resets to 0. After that, only
            // the selected child is marked as hovered.
            if (SelectedIndex >= 0 && SelectedIndex < Children.CountNullSafe() && ((Unit) Children.LookupAt(SelectedIndex)).Name.Length == 0) {
                SelectedIndex = 0;
            }
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                Unit item = (Unit) Children.LookupAt(i);
                if (i == SelectedIndex) {
                    item.IsHovered = true;
                } else {
                    item.IsHovered = false;
                }
            }
        }
        HandleMenuInput2();
    }
}
