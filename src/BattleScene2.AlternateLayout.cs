/*
 * Lays out the panel for a numeric mode and updates the selection state behind its action button.
 * BuildAlternateLayout computes one or two slot positions, a scroll tracker and the buttons, then
 * picks filter, back button and title per mode. It sizes ItemSlots to match the slot count.
 * SelectPiece reads the item at SelectedIndex and relabels ActionButton by whether that item is
 * blocked.
 */
using System;

public partial class BattleScene2 : AutoUpgradePanel {

    public override void BuildAlternateLayout(sbyte mode, int unused)
    {
        this.Mode = mode;
        // Example: OriginX 0, BorderWidth 100, Width 400, Spacing 20 gives (400 - 60 - 100) / 6 =
        // 40, so startX = 0 + 100 + 40 + 4 = 144.
        int startX = OriginX + BorderWidth + (Width - Spacing * 3 - BorderWidth) / 6 + 4;
        int centerY = OriginY + Height / 2 - CellSize / 2;
        // Clears any pending target and hit flag left from an earlier layout; only mode 19 sets
        // canHit back to true below.
        PendingTarget = null;
        canHit = false;
        // Mode 21 gets a single slot, offset 1.5 cells right and two thirds of a cell down from
        // the base point.
        if (mode == 21) {
            Waypoints = RuntimeUtils.CreateJaggedInt(1, 2);
            Waypoints[0][0] = startX + CellSize * 3 / 2;
            Waypoints[0][1] = centerY + CellSize * 2 / 3;
        } else {
            Waypoints = RuntimeUtils.CreateJaggedInt(2, 2);
            Waypoints[0][0] = startX;
            Waypoints[0][1] = centerY;
            // The second slot sits four sixths of the inner span to the right of the first.
            Waypoints[1][0] = startX + (Width - Spacing * 3 - BorderWidth) / 6 * 4;
            Waypoints[1][1] = centerY;
            if (mode == 19) {
                // Mode 19 drops the first slot by CellSize - 5 while the second stays on centerY.
                Waypoints[0][1] = centerY + CellSize - 5;
            }
        }
        // Columns must be nonzero for the next line, so BorderWidth has to be at least CellSize.
        Columns = BorderWidth / CellSize;
        // Rows needed for AggroRange entries, times CellSize, minus the visible height; e.g.
        // AggroRange 10, Columns 4, CellSize 25, PanelHeight 50 gives 3 * 25 - 50 = 25.
        int scrollHeight = ((Actor.AggroRange - 1) / Columns + 1) * CellSize - PanelHeight;
        Camera = new LevelTracker(PanelX, PanelY, BorderWidth, PanelHeight, 0, 0, scrollHeight, true);
        ActionButton = new Unit(Strings.SelectText, 0, this);
        BackButton = new Unit(Strings.DefaultActionText, 1, this);
        CancelButton3 = new Unit(Strings.CloseText, 10, this);
        TitleText = Strings.DefaultTitle;
        // Modes not listed, and modes 8 and 14, leave FilterMode at whatever value it already
        // held.
        switch (mode) {
        case 1:
            FilterMode = 2;
            BackButton = new Unit(Strings.Mode1ActionText, 2, this);
            TitleText = Strings.Mode1Title;
            break;

        case 21:
            FilterMode = 1;
            BackButton = new Unit(Strings.Mode1ActionText, 22, this);
            TitleText = Strings.Mode1Title;
            break;

        case 2:
            FilterMode = 4;
            BackButton = new Unit(Strings.Mode2ActionText, 3, this);
            TitleText = Strings.Mode2Title;
            break;

        case 3:
            FilterMode = 2;
            BackButton = new Unit(Strings.Mode3ActionText, 4, this);
            TitleText = Strings.Mode3Title;
            break;

        case 4:
            FilterMode = 1;
            BackButton = new Unit(Strings.Mode4ActionText, 5, this);
            NextButton = new Unit(Strings.Mode4NextText, 8, this);
            TitleText = Strings.Mode4Title;
            break;

        case 7:
            FilterMode = 3;
            BackButton = new Unit(Strings.Mode7ActionText, 7, this);
            TitleText = Strings.Mode7Title;
            break;

        case 8:
            BackButton = new Unit(Strings.Mode8ActionText, 12, this);
            TitleText = Strings.Mode8Title;
            break;

        case 10:
            FilterMode = 2;
            BackButton = new Unit(Strings.Mode10ActionText, 13, this);
            TitleText = Strings.Mode10Title;
            break;

        case 11:
            FilterMode = 2;
            BackButton = new Unit(Strings.Mode11ActionText, 14, this);
            TitleText = Strings.Mode11Title;
            RuntimeUtils.LogEntry("Kich annnnn split screen");
            break;

        case 12:
            FilterMode = 3;
            BackButton = new Unit(Strings.Mode12ActionText, 15, this);
            TitleText = Strings.Mode12Title;
            // Mode 12 replaces the two slots with one centred slot, so ItemSlots gets length 1.
            Waypoints = RuntimeUtils.CreateJaggedInt(1, 2);
            Waypoints[0][0] = OriginX + BorderWidth + (Width - Spacing * 3 - BorderWidth) / 2;
            Waypoints[0][1] = centerY;
            break;

        case 13:
            FilterMode = 1;
            BackButton = new Unit(Strings.Mode12ActionText, 18, this);
            TitleText = Strings.Mode13Title;
            break;

        case 14:
            BackButton = new Unit(Strings.Mode14ActionText, 19, this);
            TitleText = Strings.Mode14Title;
            break;

        case 15:
            FilterMode = 5;
            BackButton = new Unit(Strings.Mode2ActionText, 20, this);
            TitleText = Strings.Mode2Title;
            break;

        case 19:
            FilterMode = 5;
            BackButton = new Unit(Strings.Mode2ActionText, 3, this);
            TitleText = Strings.Mode2Title;
            canHit = true;
            break;

        }
        FrameRenderer.AlignPosition(CancelButton3, 2);
        // Modes 19 and 21 keep CancelButton3 out of ButtonGroup; every other mode registers it.
        switch (mode) {
        case 19:
            break;

        case 21:
            break;

        default:
            ButtonGroup.PushBack(CancelButton3);
            break;

        }
        if (GameClient.IsTouchMode)
        {
            // In touch mode the back button is placed near the bottom, right of centre, and added
            // to ButtonGroup; otherwise it is only aligned and used as the left ornament.
            BackButton.Place(OriginX + BorderWidth + (Width - Spacing * 3 - BorderWidth) / 2 + CellSize * 3 / 4, OriginY + Height - Unit.DefaultHeight / 2 - 10, null, BackButton.Name);
            ButtonGroup.PushBack(BackButton);
        }
        // One item slot per waypoint: 1 for modes 12 and 21, 2 otherwise.
        AutoUpgradePanel.ItemSlots = new GameItem[Waypoints.Length];
        if (!GameClient.IsTouchMode)
        {
            FrameRenderer.AlignPosition(BackButton, 1);
            CancelButton2.Name = Strings.MenuText + " " + Strings.BackText;
            switch (mode) {
            case 19:
                break;

            case 21:
                break;

            default:
                RightOrnament = CancelButton3;
                break;

            }
            LeftOrnament = BackButton;
        }
        if (GameClient.CanUseFullFeatures())
        {
            // With full features, the down and attack inputs map onto CancelButton2 and the back
            // button.
            DownButton = CancelButton2;
            AttackButton = BackButton;
        }
        if (SelectedIndex >= 0 && mode != 21)
        {
            // An existing selection is stepped back, except in mode 21.
            StepBack();
        }
    }

    public override ObjectList SelectPiece()
    {
        ObjectList frames = null;
        // A null lookup leaves SelectedItem as it was, so frames can still come from the earlier
        // selection.
        GameItem item = (GameItem)TileList.LookupAt(SelectedIndex);
        if (item != null)
        {
            SelectedItem = item;
            ActionButton.Name = Strings.SelectText;
            ActionButton.Index = 1;
            // A blocked item shows the locked label with index 0 instead of the select label with
            // index 1.
            if (IsBlocked(SelectedItem.ItemId2, SelectedItem.Kind))
            {
                ActionButton.Name = Strings.LockedText;
                ActionButton.Index = 0;
            }
        }
        if (SelectedItem != null) {
            frames = SelectedItem.CreateNullFrames();
        }
        // Null only when the lookup failed and no item was selected before.
        return frames;
    }
}
