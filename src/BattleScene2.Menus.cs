public partial class BattleScene2 : AutoUpgradePanel
{
    /// <summary>
    /// Draws the pending target in a cell above the first waypoint (Waypoints[0] holds x then y).
    /// Mode 19 takes priority over canHit, and the two cases differ only in vertical offset.
    /// Nothing is drawn when neither applies.
    /// </summary>
    public override void OnDrawOverlay2(CustomGuiRenderer canvas)
    {
        // Mode 19 lifts the cell 2*CellSize-5 above the waypoint. With CellSize 24 that is 43
        // pixels, against 27 (CellSize+3) in the canHit branch.
        if (this.Mode == 19)
        {
            FrameRenderer.DrawPortrait(canvas, this.Waypoints[0][0], this.Waypoints[0][1] - 2 * CellSize + 5, CellSize, CellSize, 1, 3);
            // The portrait frame is drawn even without a target; the item is then centred inside
            // it by adding CellSize/2 to both coordinates.
            if (this.PendingTarget != null)
            {
                this.PendingTarget.DrawItemHighlighted(canvas, this.Waypoints[0][0] + CellSize / 2, this.Waypoints[0][1] + CellSize / 2 - 2 * CellSize + 5, CellSize, 0, this.PendingTarget.Level, 1);
            }
        }
        else if (this.canHit)
        {
            FrameRenderer.DrawPortrait(canvas, this.Waypoints[0][0], this.Waypoints[0][1] - CellSize - 3, CellSize, CellSize, 1, 3);
            if (this.PendingTarget != null)
            {
                this.PendingTarget.DrawItemHighlighted(canvas, this.Waypoints[0][0] + CellSize / 2, this.Waypoints[0][1] + CellSize / 2 - CellSize - 3, CellSize, 0, this.PendingTarget.Level, 1);
            }
        }
    }

    /// <summary>
    /// Removes only the first item in TileList whose ItemId2 equals id, scanning from index 0. The
    /// break stops the loop right after DeleteSlot, so indices shifted by the removal are never
    /// read. Nothing happens when no item matches.
    /// </summary>
    public void RemoveEntityById(short id)
    {
        for (int index = 0; index < this.TileList.TotalCount(); index++)
        {
            if (((GameItem)this.TileList.ObtainAt(index)).ItemId2 == id)
            {
                this.TileList.DeleteSlot(index);
                break;
            }
        }
    }

    /// <summary>
    /// Steps one tick of a two-stage sequence when Phase is 1, or a delayed message when Phase is
    /// 7. Other phases do nothing. FrameCounter, NextActionFrame and Phase are shared with the
    /// other Update methods, so their values must be left consistent on exit.
    /// </summary>
    private void UpdateState4()
    {
        // divisor stays 0 throughout, so each term guarded by divisor != 0 contributes 0.
        int divisor = 0;
        if (this.Phase == 1)
        {
            this.FrameCounter++;
            // NextActionFrame 0 marks the first stage as not yet started; this branch starts it
            // and then sets a nonzero deadline.
            if (this.NextActionFrame == 0)
            {
                AudioManager.PlayEffectBounded(-3, AudioManager.MusicVolume);
                AudioManager.PlayEffectShiftedB(25, AudioManager.MusicVolume);
                int offset = 0;
                // In Mode 2 every queued coordinate shifts by CellSize/4 (6 pixels for CellSize
                // 24), and slot 1's Enhancement is set to 1 when that slot is filled.
                if (this.Mode == 2)
                {
                    if (AutoUpgradePanel.ItemSlots[1] != null)
                    {
                        AutoUpgradePanel.ItemSlots[1].Enhancement = 1;
                    }
                    offset = CellSize / 4;
                }
                else
                {
                    AutoUpgradePanel.ItemSlots[0].Enabled = true;
                }
                this.QueueSpawn(-66, 1, this.Waypoints[0][1] + CellSize / 3 + offset, this.Waypoints[1][1] + CellSize / 8 + offset, this.Waypoints[0][1] + CellSize / 1 + offset, this.Waypoints[1][0] + CellSize / 5 + offset);
                // The queued effect consumes the pending target. Clearing it here stops the effect
                // from being queued again on a later first stage.
                if (this.PendingTarget != null)
                {
                    this.QueueEffect(-44, 0, this.Waypoints[0][0] + CellSize / 4 + offset, this.Waypoints[1][0] + CellSize / 6 + offset - CellSize - 2, this.Waypoints[0][1] + (divisor != 0 ? CellSize / divisor : 0) + offset, this.Waypoints[0][0] + CellSize / 6 + offset);
                    this.PendingTarget = null;
                }
                // The width term is multiplied by 0, so the deadline is FrameCounter-64. At frame
                // 10 it becomes -54, and the next tick already satisfies FrameCounter >=
                // NextActionFrame. Only at frame 64 would it be 0, which would restart the first
                // stage.
                this.NextActionFrame = this.FrameCounter + -64 + (this.Width - offset * 0 - this.BorderWidth) / 3 * 0 / 7;
            }
            else if (this.FrameCounter >= this.NextActionFrame)
            {
                // Second stage: plays the looped sound, queues the draw command and hands over to
                // Phase 6 with the counters reset.
                AudioManager.PlayLoopedSlot(49, AudioManager.MusicVolume);
                int shift = 0;
                if (this.Mode == 3 && divisor != 0)
                {
                    shift = CellSize / divisor;
                }
                this.QueueDrawCommand(19, 1, this.Waypoints[1][1] + CellSize / 8 + shift, this.Waypoints[0][0] + CellSize / 7 + shift, this.Waypoints[0][1] + CellSize / 2 + shift, this.Waypoints[1][0] + CellSize / 7 + shift);
                this.Phase = 6;
                this.FrameCounter = 1;
                this.NextActionFrame = 0;
                // Slot changes happen only while slot 1 holds an item. Mode 8 copies
                // GamePacketHandler.DisplayMode into slot 0's Enhancement. Every other mode
                // empties slot 1 and drops the pending target.
                if (AutoUpgradePanel.ItemSlots[1] != null)
                {
                    if (this.Mode == 8)
                    {
                        AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
                    }
                    else
                    {
                        // Slot 1 is disabled before it is nulled. This runs only when slot 0 is
                        // also filled.
                        if (AutoUpgradePanel.ItemSlots[0] != null)
                        {
                            AutoUpgradePanel.ItemSlots[1].Enabled = false;
                        }
                        AutoUpgradePanel.ItemSlots[1] = null;
                        this.PendingTarget = null;
                    }
                }
                // Scans TileList from index 1 for kind-6 items whose ItemId2 equals ItemId. There
                // is no break, so with several matches the last one ends up in slot 1.
                if (this.Mode == -54)
                {
                    for (int i = 1; i < this.TileList.CountOrDefault(); i++)
                    {
                        GameItem item = (GameItem)this.TileList.SelectAt(i);
                        if (item.Kind == 6 && item.ItemId2 == ItemId)
                        {
                            // Slot 1 receives a new GameItem built from the match's id, image,
                            // level and enhancement, not the TileList item itself.
                            GameItem copy = new GameItem(8, item.ItemId2, item.ImageId, 1, item.Level, item.Enhancement);
                            AutoUpgradePanel.ItemSlots[1] = copy;
                        }
                    }
                }
            }
        }
        else if (this.Phase == 7)
        {
            // Phase 7 waits until FrameCounter reaches 81. It then returns to Phase 0 with both
            // counters at 1 and shows MessageText once.
            this.FrameCounter++;
            if (this.FrameCounter >= 81)
            {
                this.Phase = 0;
                this.FrameCounter = 1;
                this.NextActionFrame = 1;
                GameClient.ShowMessage(this.MessageText);
            }
        }
    }

    /// <summary>
    /// Sends a request for the selected item, but only when FindItemByKind locates a matching item
    /// in TileList. Without a match nothing is sent.
    /// </summary>
    private void TryApplyDamage(int amount)
    {
        GameItem item = GameItem.FindItemByKind(this.SelectedItem.Kind, this.SelectedItem.ItemId2, this.TileList);
        if (item != null)
        {
            // Caps the amount at the found item's Stars. Asking for 7 when it has 5 sends 5; the
            // value is then narrowed to short for SendMountAction.
            if (amount > item.Stars)
            {
                amount = item.Stars;
            }
            if (this.SelectedItem != null)
            {
                GameActionSender.GetInstance().SendMountAction(this.Mode, 1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, (short)amount);
            }
        }
    }

    /// <summary>
    /// Builds a menu and opens it. Each option is added only when Mode differs from that option's
    /// own excluded value, so Mode 6 loses two options. Several options share OptionLabel3 and
    /// differ only in their two numbers.
    /// </summary>
    private void ShowTopMenu()
    {
        ObjectList menu = new ObjectList();
        // The cancel button is added first and appears only outside touch mode.
        if (!GameClient.IsTouchMode)
        {
            menu.StackItem(this.CancelButton2);
        }
        if (this.Mode != 1)
        {
            Unit option1 = new Unit(Strings.OptionLabel1, -102, 55, this);
            menu.EnqueueItem(option1);
        }
        if (this.Mode != 6)
        {
            Unit option2 = new Unit(Strings.OptionLabel2, 8, 60, this);
            menu.QueueItem(option2);
        }
        if (this.Mode != 0)
        {
            Unit option3 = new Unit(Strings.OptionLabel3, 27, 87, this);
            menu.AppendValue(option3);
        }
        if (this.Mode != -44)
        {
            Unit option4 = new Unit(Strings.OptionLabel3, 28, 115, this);
            menu.SuffixItem(option4);
        }
        if (this.Mode != 2)
        {
            Unit option5 = new Unit(Strings.OptionLabel4, -66, -50, this);
            menu.AppendNode(option5);
        }
        if (this.Mode != 6)
        {
            Unit option6 = new Unit(Strings.OptionLabel5, 40, 49, this);
            menu.AttachItem(option6);
        }
        if (this.Mode != -77)
        {
            Unit option7 = new Unit(Strings.OptionLabel3, 94, 80, this);
            menu.AddLast(option7);
        }
        // This builder passes 0 to OpenStandardMenu. The other builders pass 3, 1, 4 and 6.
        GameClient.MessageBox.OpenStandardMenu(menu, 0, Strings.MenuTitle);
    }

    /// <summary>
    /// Returns false for every id and kind, so nothing is reported as blocked.
    /// </summary>
    public override bool IsBlocked(short id, sbyte kind)
    {
        return false;
    }

    /// <summary>
    /// Same pattern as ShowTopMenu with other exclusion modes, opened through OpenStandardMenu.
    /// </summary>
    private void ShowBottomMenu()
    {
        ObjectList menu = new ObjectList();
        if (!GameClient.IsTouchMode)
        {
            // In non-touch mode the cancel button goes in before any option, so it stays first in
            // the list.
            menu.QueueItem(this.CancelButton2);
        }
        if (this.Mode != 0)
        {
            Unit option1 = new Unit(Strings.OptionLabel1, 90, 60, this);
            menu.AppendNode(option1);
        }
        if (this.Mode != 8)
        {
            Unit option2 = new Unit(Strings.OptionLabel2, 126, -95, this);
            menu.AppendNode(option2);
        }
        if (this.Mode != 1)
        {
            Unit option3 = new Unit(Strings.OptionLabel3, 36, 76, this);
            menu.AddEndNode(option3);
        }
        if (this.Mode != 22)
        {
            Unit option4 = new Unit(Strings.OptionLabel3, 93, -10, this);
            menu.AppendValue(option4);
        }
        if (this.Mode != 3)
        {
            Unit option5 = new Unit(Strings.OptionLabel4, 41, 127, this);
            menu.AppendItem(option5);
        }
        if (this.Mode != 5)
        {
            Unit option6 = new Unit(Strings.OptionLabel5, -112, 28, this);
            menu.AppendNode(option6);
        }
        if (this.Mode != -75)
        {
            Unit option7 = new Unit(Strings.OptionLabel3, -123, -34, this);
            menu.AppendValue(option7);
        }
        // Passes 3 as OpenStandardMenu's second argument, with the shared MenuTitle.
        GameClient.MessageBox.OpenStandardMenu(menu, 3, Strings.MenuTitle);
    }

    /// <summary>
    /// Runs only in Phase 0 and leaves Phase at 0, so the sequence repeats for as long as this is
    /// called.
    /// </summary>
    private void UpdateOpening()
    {
        int divisor = 2;
        if (this.Phase == 0)
        {
            this.FrameCounter++;
            // On frame 7 it plays the sound and queues two effects at positions offset by
            // CellSize/divisor from the waypoints (12 pixels for CellSize 24).
            if (this.FrameCounter == 7)
            {
                AudioManager.PlaySfxShifted(-65, AudioManager.MusicVolume);
                this.QueueTimedEffect(-85, 1, this.Waypoints[0][1] + CellSize / divisor, this.Waypoints[0][1] + CellSize / 7, this.Waypoints[0][0] + CellSize / 1, this.Waypoints[1][1] + CellSize / divisor);
                this.QueueCommand2(-87, 1, this.Waypoints[1][0] + CellSize / divisor, this.Waypoints[1][1] + CellSize / 1, this.Waypoints[0][0] + CellSize / 3, this.Waypoints[0][1] + CellSize / 3);
            }
            // At frame 47 the counter resets to 0 and MessageText is shown. The next call starts
            // again from 1, so the effects recur every 47 calls.
            if (this.FrameCounter >= 47)
            {
                this.Phase = 0;
                this.FrameCounter = 0;
                GameClient.ShowMessage(this.MessageText);
            }
        }
    }

    /// <summary>
    /// Like RemoveEntityById, but the scan starts at index 1, so the item at index 0 is never
    /// examined or removed.
    /// </summary>
    public void RemoveEntityByIdSkipFirst(short id)
    {
        for (int index = 1; index < this.TileList.CountOrSentinel(); index++)
        {
            if (((GameItem)this.TileList.GetItemAt(index)).ItemId2 == id)
            {
                this.TileList.ClipAt(index);
                break;
            }
        }
    }

    /// <summary>
    /// Sets BackButton's label and Faction from slot 1: the empty label with 85, or the filled
    /// label with -51.
    /// </summary>
    public void RefreshCarriedStatus()
    {
        if (AutoUpgradePanel.ItemSlots[1] == null)
        {
            this.BackButton.Name = Strings.EmptySlotLabel;
            this.BackButton.Faction = 85;
        }
        else
        {
            this.BackButton.Name = Strings.FilledSlotLabel;
            this.BackButton.Faction = -51;
        }
    }

    /// <summary>
    /// Same option pattern as ShowTopMenu with its own excluded modes. Mode 7 drops both the third
    /// and sixth options, and 1 is passed to OpenStandardMenu.
    /// </summary>
    private void ShowInventoryMenu()
    {
        ObjectList menu = new ObjectList();
        if (!GameClient.IsTouchMode)
        {
            // The cancel button is pushed before the options and only outside touch mode.
            menu.PushItem(this.CancelButton2);
        }
        if (this.Mode != 0)
        {
            Unit option1 = new Unit(Strings.OptionLabel1, 111, 71, this);
            menu.AddEndNode(option1);
        }
        if (this.Mode != 2)
        {
            Unit option2 = new Unit(Strings.OptionLabel2, 19, -3, this);
            menu.AddLast(option2);
        }
        if (this.Mode != 7)
        {
            Unit option3 = new Unit(Strings.OptionLabel3, 106, 24, this);
            menu.IncludeItem(option3);
        }
        if (this.Mode != -118)
        {
            Unit option4 = new Unit(Strings.OptionLabel3, 66, -66, this);
            menu.EnqueueItem(option4);
        }
        if (this.Mode != 3)
        {
            Unit option5 = new Unit(Strings.OptionLabel4, 126, 31, this);
            menu.AddTrailing(option5);
        }
        if (this.Mode != 7)
        {
            Unit option6 = new Unit(Strings.OptionLabel5, -42, 0, this);
            menu.EnqueueItem(option6);
        }
        if (this.Mode != 1)
        {
            Unit option7 = new Unit(Strings.OptionLabel3, 115, -40, this);
            menu.PutItem(option7);
        }
        GameClient.MessageBox.OpenStandardMenu(menu, 1, Strings.MenuTitle);
    }

    /// <summary>
    /// Same cap as TryApplyDamage, but the request goes out through SendSixFieldsE.
    /// </summary>
    private void TryApplyHeal(int amount)
    {
        // Sends nothing when the selected item has no counterpart in TileList.
        GameItem item = GameItem.FindItemByKind(this.SelectedItem.Kind, this.SelectedItem.ItemId2, this.TileList);
        if (item != null)
        {
            if (amount > item.Stars)
            {
                amount = item.Stars;
            }
            if (this.SelectedItem != null)
            {
                // Unlike TryApplyDamage, the second argument here is 0 rather than 1.
                GameActionSender.GetInstance().SendSixFieldsE(this.Mode, 0, this.SelectedItem.ItemId2, this.SelectedItem.Kind, (short)amount);
            }
        }
    }

    /// <summary>
    /// In Phase 1 it plays the sound and queues two effects on frame 2, then shows MessageText once
    /// the counter reaches 30.
    /// </summary>
    private void UpdateAnimation2()
    {
        if (this.Phase == 1)
        {
            this.FrameCounter++;
            if (this.FrameCounter == 2)
            {
                AudioManager.PlayEffectShifted(23, AudioManager.MusicVolume);
                this.QueueCommand(-104, 0, this.Waypoints[0][1] + CellSize / 2, this.Waypoints[1][0] + CellSize / 1, this.Waypoints[1][1] + CellSize / 8, this.Waypoints[1][0] + CellSize / 5);
                this.QueueEffect(-3, 1, this.Waypoints[1][0] + CellSize / 3, this.Waypoints[1][1] + CellSize / 5, this.Waypoints[0][0] + CellSize / 4, this.Waypoints[1][1] + CellSize / 6);
            }
            // Phase stays 1 and the counter resets to 1, so the very next call increments it to 2
            // and fires the effects again. The cycle is 29 calls.
            if (this.FrameCounter >= 30)
            {
                this.Phase = 1;
                this.FrameCounter = 1;
                GameClient.ShowMessage(this.MessageText);
            }
        }
    }

    /// <summary>
    /// Marks the drawn item when it matches slot 0 by both ItemId2 and Kind. A match on id alone is
    /// not enough.
    /// </summary>
    public override void DrawMatchingSlots(CustomGuiRenderer canvas, int x, int y, GameItem item)
    {
        if (AutoUpgradePanel.ItemSlots[0] != null && AutoUpgradePanel.ItemSlots[0].ItemId2 == item.ItemId2 && AutoUpgradePanel.ItemSlots[0].Kind == item.Kind)
        {
            // The sprite is anchored bottom-right, CellSize/2-2 pixels above y, which is 10 pixels
            // for CellSize 24.
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite07, x, y - CellSize / 2 + 2, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
        }
    }

    /// <summary>
    /// Dispatches the per-tick update by Mode. Modes outside the listed sets update nothing.
    /// </summary>
    public override void UpdateWave()
    {
        if (this.Mode == 0)
        {
            this.UpdateStageTimer();
        }
        else if (this.Mode == 1 || this.Mode == 10 || this.Mode == 11 || this.Mode == 13 || this.Mode == 8 || this.Mode == 21)
        {
            // These six modes all share the defense-phase update.
            this.UpdateDefensePhase();
        }
        else if (this.Mode == 2 || this.Mode == 19 || this.Mode == 3 || this.Mode == 4 || this.Mode == 7 || this.Mode == 14 || this.Mode == 15)
        {
            // These seven modes, including 19, share the cooldown-phase update.
            this.UpdateCooldownPhase();
        }
        else if (this.Mode == 12)
        {
            this.UpdateEffectPhase();
        }
    }

    /// <summary>
    /// Same pattern as ShowTopMenu, opened through OpenStandardMenu.
    /// </summary>
    private void ShowUpgradeMenu()
    {
        ObjectList menu = new ObjectList();
        if (!GameClient.IsTouchMode)
        {
            // The cancel button is appended first and only when touch mode is off.
            menu.AppendItem(this.CancelButton2);
        }
        if (this.Mode != 0)
        {
            Unit option1 = new Unit(Strings.OptionLabel1, 72, -14, this);
            menu.PushItem(option1);
        }
        if (this.Mode != 1)
        {
            Unit option2 = new Unit(Strings.OptionLabel2, -85, 46, this);
            menu.PutItem(option2);
        }
        if (this.Mode != 4)
        {
            Unit option3 = new Unit(Strings.OptionLabel3, -78, -96, this);
            menu.PushBack(option3);
        }
        if (this.Mode != 80)
        {
            Unit option4 = new Unit(Strings.OptionLabel3, 27, 40, this);
            menu.PushItem(option4);
        }
        if (this.Mode != 2)
        {
            Unit option5 = new Unit(Strings.OptionLabel4, 119, -95, this);
            menu.SuffixItem(option5);
        }
        if (this.Mode != 6)
        {
            Unit option6 = new Unit(Strings.OptionLabel5, 6, -94, this);
            menu.PushItem(option6);
        }
        if (this.Mode != 1)
        {
            Unit option7 = new Unit(Strings.OptionLabel3, 125, -14, this);
            menu.PushItem(option7);
        }
        // Mode 1 excludes both the second and seventh options. The menu opens with 4 as the second
        // argument.
        GameClient.MessageBox.OpenStandardMenu(menu, 4, Strings.MenuTitle);
    }

    /// <summary>
    /// Reads slot 0, not slot 1. Empty gives the empty label with Faction -64, filled gives the
    /// filled label with -86.
    /// </summary>
    public void UpdateFirstSlotStatus()
    {
        if (AutoUpgradePanel.ItemSlots[0] == null)
        {
            this.BackButton.Name = Strings.EmptySlotLabel;
            this.BackButton.Faction = -64;
        }
        else
        {
            this.BackButton.Name = Strings.FilledSlotLabel;
            this.BackButton.Faction = -86;
        }
    }

    /// <summary>
    /// Same option pattern as ShowTopMenu. Mode 2 drops both the second and sixth options, and 6 is
    /// passed to OpenStandardMenu.
    /// </summary>
    private void ShowOptionsMenu()
    {
        ObjectList menu = new ObjectList();
        if (!GameClient.IsTouchMode)
        {
            menu.EnlistItem(this.CancelButton2);
        }
        if (this.Mode != 1)
        {
            Unit option1 = new Unit(Strings.OptionLabel1, 33, 81, this);
            menu.PutItem(option1);
        }
        if (this.Mode != 2)
        {
            Unit option2 = new Unit(Strings.OptionLabel2, 118, 21, this);
            menu.QueueItem(option2);
        }
        if (this.Mode != 4)
        {
            Unit option3 = new Unit(Strings.OptionLabel3, -102, -70, this);
            menu.QueueItem(option3);
        }
        if (this.Mode != 39)
        {
            Unit option4 = new Unit(Strings.OptionLabel3, -75, -127, this);
            menu.EnqueueItem(option4);
        }
        if (this.Mode != 8)
        {
            Unit option5 = new Unit(Strings.OptionLabel4, 102, -34, this);
            menu.PushBack(option5);
        }
        if (this.Mode != 2)
        {
            Unit option6 = new Unit(Strings.OptionLabel5, 9, 43, this);
            menu.AppendItem(option6);
        }
        if (this.Mode != 31)
        {
            Unit option7 = new Unit(Strings.OptionLabel3, -10, -54, this);
            menu.PushItem(option7);
        }
        GameClient.MessageBox.OpenStandardMenu(menu, 6, Strings.MenuTitle);
    }

    /// <summary>
    /// Scans TileList from index 0 upward and deletes the first item whose ItemId2 equals id, then
    /// stops.
    /// </summary>
    public void RemoveEntityByIdFromEnd(short id)
    {
        for (int index = 0; index < this.TileList.CountSafe(); index++)
        {
            if (((GameItem)this.TileList.ReadItemAt(index)).ItemId2 == id)
            {
                this.TileList.DeleteItemAt(index);
                break;
            }
        }
    }

    /// <summary>
    /// Also reads slot 0, like UpdateFirstSlotStatus, but writes Faction -62 for empty and -6 for
    /// filled.
    /// </summary>
    public void UpdateSecondStatus()
    {
        if (AutoUpgradePanel.ItemSlots[0] == null)
        {
            this.BackButton.Name = Strings.EmptySlotLabel;
            this.BackButton.Faction = -62;
        }
        else
        {
            this.BackButton.Name = Strings.FilledSlotLabel;
            this.BackButton.Faction = -6;
        }
    }

    /// <summary>
    /// Recomputes canHit, which OnDrawOverlay2 reads to decide whether to draw the target. Modes
    /// other than 0, -112 and -74 leave canHit and PendingTarget unchanged.
    /// </summary>
    public void UpdateHighlight()
    {
        if (this.Mode == 0)
        {
            this.canHit = false;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                // In Mode 0, canHit becomes true only when slot 1 holds at least 2. A filled slot
                // with less also drops the pending target, so no stale target is drawn.
                if (AutoUpgradePanel.ItemSlots[1].Quantity >= 2)
                {
                    this.canHit = true;
                }
                else
                {
                    this.PendingTarget = null;
                }
            }
        }
        else if (this.Mode == -112)
        {
            // In these two modes canHit ends false whether or not slot 1 is filled.
            this.canHit = false;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                this.canHit = false;
            }
        }
        else if (this.Mode == -74)
        {
            this.canHit = false;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                this.canHit = false;
            }
        }
    }

    /// <summary>
    /// Reads slot 1 like RefreshCarriedStatus but uses Faction -13 for empty and 31 for filled.
    /// </summary>
    public void UpdatePrimaryStatus()
    {
        if (AutoUpgradePanel.ItemSlots[1] == null)
        {
            this.BackButton.Name = Strings.EmptySlotLabel;
            this.BackButton.Faction = -13;
        }
        else
        {
            this.BackButton.Name = Strings.FilledSlotLabel;
            this.BackButton.Faction = 31;
        }
    }
}
