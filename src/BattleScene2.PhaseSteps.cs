/*
 * Runs the frame-driven phases of an item-slot exchange animation, builds two option menus, keeps
 * a back button and a hit-lock flag in step with the two shared item slots, and sends clamped
 * amounts to the server. The step methods share Phase, FrameCounter and NextActionFrame: a call
 * that finds NextActionFrame at zero plays sounds, queues the outgoing visual and schedules a
 * finish frame, and a later call at or past that frame queues the return visual, resets the
 * counters and moves or clears slots. AutoUpgradePanel.ItemSlots, PendingTarget, canHit and Mode
 * are read and written across all of these methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class BattleScene2 : AutoUpgradePanel
{
    /// <summary>
    /// Advances the stage timer only while Phase is 1, and acts only on every fifth call, so both
    /// the start and the finish land on multiples of five of FrameCounter.
    /// </summary>
    private void UpdateStageTimer()
    {
        if (Phase != 1)
        {
            return;
        }
        FrameCounter++;
        if (FrameCounter % 5 != 0)
        {
            return;
        }
        // A NextActionFrame of zero means no action is scheduled yet, so this call starts one;
        // slot 0 must already hold an item here, or enabling it throws.
        if (NextActionFrame == 0)
        {
            AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
            AudioManager.PlayEffectSlotShifted(27, AudioManager.MusicVolume);
            QueueDrawCommand(75, 0, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[1][0] + CellSize / 2, Waypoints[1][1] + CellSize / 2);
            AutoUpgradePanel.ItemSlots[0].Enabled = true;
            // Integer math runs left to right: if Width minus three Spacings minus BorderWidth is
            // 120, then 120/6*4/5 is 16 and the finish is due 27 frames on; because only multiples
            // of five are checked, it fires at the first such frame at or after that point.
            NextActionFrame = FrameCounter + 11 + (Width - Spacing * 3 - BorderWidth) / 6 * 4 / 5;
            return;
        }
        if (FrameCounter >= NextActionFrame)
        {
            AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
            QueueDrawCommand(53, 0, Waypoints[1][0] + CellSize / 2, Waypoints[1][1] + CellSize / 2, Waypoints[1][0] + CellSize / 2, Waypoints[1][1] + CellSize / 2);
            // Returning Phase to 0 and zeroing both counters stops further timer work until Phase
            // is set to 1 again.
            Phase = 0;
            FrameCounter = 0;
            NextActionFrame = 0;
            AutoUpgradePanel.ItemSlots[0] = null;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                AutoUpgradePanel.ItemSlots[1].Enabled = false;
            }
        }
    }

    /// <summary>
    /// Sets canHit from Mode and the item slots; any Mode not matched below leaves canHit and
    /// PendingTarget as they were.
    /// </summary>
    public void UpdateLockState()
    {
        if (Mode == 8)
        {
            canHit = false;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                // In Mode 8 canHit is false either way; the quality check only decides whether
                // PendingTarget is kept (quality 7 or more) or cleared (below 7).
                if (AutoUpgradePanel.ItemSlots[1].Quality >= 7)
                {
                    canHit = false;
                    return;
                }
                PendingTarget = null;
                return;
            }

        }
        else if (Mode == 95)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                canHit = false;
                return;
            }
        }
        else if (Mode == 85)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                canHit = false;
            }
        }
    }
    /// <summary>
    /// Builds the opening menu: in non-touch mode the cancel button goes first, then each entry is
    /// added only when Mode differs from the value tested before it. Each Unit gets a label, two
    /// integers and this scene as its owner, and the finished list is handed to the message box
    /// with 8 and the menu title.
    /// </summary>
    private void QueueOpeningActions()
    {
        ObjectList menu = new ObjectList();
        if (!GameClient.IsTouchMode)
        {
            menu.AddEndNode(CancelButton2);
        }
        if (Mode != 0)
        {
            Unit upgradeEntry = new Unit(Strings.MenuUpgrade, 17, -82, this);
            menu.PushItem(upgradeEntry);
        }
        if (Mode != 7)
        {
            Unit detailsEntry = new Unit(Strings.MenuDetails, -47, 108, this);
            menu.AppendValue(detailsEntry);
        }
        if (Mode != 3)
        {
            Unit swapEntry = new Unit(Strings.MenuSwap, 74, -125, this);
            menu.AppendValue(swapEntry);
        }
        if (Mode != 26)
        {
            Unit secondSwapEntry = new Unit(Strings.MenuSwap, 15, -102, this);
            menu.AppendItem(secondSwapEntry);
        }
        if (Mode != 0)
        {
            Unit sellEntry = new Unit(Strings.MenuSell, -35, -28, this);
            menu.SuffixItem(sellEntry);
        }
        if (Mode != 5)
        {
            Unit closeEntry = new Unit(Strings.MenuClose, -110, -125, this);
            menu.AttachItem(closeEntry);
        }
        if (Mode != -16)
        {
            Unit thirdSwapEntry = new Unit(Strings.MenuSwap, 6, -39, this);
            menu.StackItem(thirdSwapEntry);
        }
        GameClient.MessageBox.OpenStandardMenu(menu, 8, Strings.MenuTitle);
    }
    /// <summary>
    /// Switches the back button between the select and take-back labels depending on whether slot 1
    /// is filled, giving each label its own Faction value.
    /// </summary>
    public void UpdatePanelForSecondUnit()
    {
        if (AutoUpgradePanel.ItemSlots[1] == null)
        {
            BackButton.Name = Strings.SelectItem;
            BackButton.Faction = -43;
            return;
        }
        BackButton.Name = Strings.TakeBackItem;
        BackButton.Faction = -80;
    }

    /// <summary>
    /// Runs the outgoing and returning halves of the first exchange while Phase is 1; FrameCounter
    /// advances on every call, not only every fifth.
    /// </summary>
    private void StepFirstPhase()
    {
        int divisor = 2;
        if (Phase == 1)
        {
            FrameCounter++;
            int offset;
            // Starting branch: slot 0 must be non-null here, since it is written in both the Mode
            // 8 and the other path.
            if (NextActionFrame == 0)
            {
                AudioManager.PlayShiftedClip(82, AudioManager.MusicVolume);
                AudioManager.PlayLoopedSlot(-96, AudioManager.MusicVolume);
                // The offset shifts every queued coordinate; it is 1 by default and half a cell in
                // Mode 8, so with CellSize 32 each point moves by 16.
                offset = 1;
                if (Mode == 8)
                {
                    AutoUpgradePanel.ItemSlots[0].Enhancement = 0;
                    offset = CellSize / divisor;
                }
                else
                {
                    AutoUpgradePanel.ItemSlots[0].Enabled = true;
                }
                QueueCommand2(66, 1, Waypoints[0][0] + CellSize / 6 + offset, Waypoints[1][1] + CellSize / divisor + offset, Waypoints[0][0] + CellSize / 5 + offset, Waypoints[0][0] + CellSize / divisor + offset);
                // A pending target gets one extra command placed a cell and 8 units above its
                // reference point, then is consumed so it is queued only once.
                if (PendingTarget != null)
                {
                    QueueCommand(-97, 0, Waypoints[1][1] + CellSize / 3 + offset, Waypoints[0][1] + CellSize / 4 + offset - CellSize - 8, Waypoints[1][1] + CellSize / 3 + offset, Waypoints[1][1] + CellSize / divisor + offset);
                    PendingTarget = null;
                }
                // If Width minus six offsets minus BorderWidth is 200, then 200/8*2 is 50 and
                // NextActionFrame becomes FrameCounter minus 39; whenever the result is not past
                // the current counter, the next call goes straight to the finishing branch.
                NextActionFrame = FrameCounter + -89 + (Width - offset * 6 - BorderWidth) / 8 * 2 / 1;
                return;
            }
            if (FrameCounter < NextActionFrame)
            {
                return;
            }
            AudioManager.PlayLoopedSlot(3, AudioManager.MusicVolume);
            // The return visual uses its own offset, a sixth of a cell in Mode 2 and 1 otherwise,
            // independent of the outgoing offset.
            int returnOffset = 1;
            if (Mode == 2)
            {
                returnOffset = CellSize / 6;
            }
            QueueEffect(-77, 1, Waypoints[1][1] + CellSize / 2 + returnOffset, Waypoints[1][0] + CellSize / 6 + returnOffset, Waypoints[0][1] + CellSize / 1 + returnOffset, Waypoints[0][1] + CellSize / divisor + returnOffset);
            // Phase stays 1 and NextActionFrame goes back to 0, so the next call begins the
            // outgoing half again.
            Phase = 1;
            FrameCounter = 1;
            NextActionFrame = 0;
            // With slot 1 filled, Mode 7 copies GamePacketHandler.DisplayMode into slot 0's
            // Enhancement; any other Mode enables slot 1, then empties slot 0 and drops
            // PendingTarget.
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                if (Mode == 7)
                {
                    AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
                }
                else
                {
                    if (Mode != 4)
                    {
                        AutoUpgradePanel.ItemSlots[0] = AutoUpgradePanel.ItemSlots[0];
                    }
                    if (AutoUpgradePanel.ItemSlots[1] != null)
                    {
                        AutoUpgradePanel.ItemSlots[1].Enabled = true;
                    }
                    AutoUpgradePanel.ItemSlots[0] = null;
                    PendingTarget = null;
                }
            }
            if (Mode != -4)
            {
                return;
            }
            // In Mode -4, scans TileList from index 1 for kind-3 entries whose ItemId2 equals
            // ItemId and puts a kind-4 copy with the same ids, image, level and enhancement in
            // slot 1; if several match, the last one wins. Every entry is cast to GameItem, so any
            // other type in the list throws.
            for (int i = 1; i < TileList.CountOrSentinel(); i++)
            {
                GameItem item = (GameItem)TileList.PickAt(i);
                if (item.Kind == 3 && item.ItemId2 == ItemId)
                {
                    GameItem copy = new GameItem(4, item.ItemId2, item.ImageId, 0, item.Level, item.Enhancement);
                    AutoUpgradePanel.ItemSlots[1] = copy;
                }
            }
            return;
        }
        // While Phase is 0, counts 64 calls, then resets the counter, sets NextActionFrame to 1
        // and shows MessageText.
        if (Phase == 0)
        {
            FrameCounter++;
            if (FrameCounter >= 64)
            {
                Phase = 0;
                FrameCounter = 0;
                NextActionFrame = 1;
                GameClient.ShowMessage(MessageText);
            }
        }
    }

    /// <summary>
    /// Runs the second exchange with the slot roles reversed from the first: it works on slot 1 at
    /// the start and fills slot 0 from the tile scan.
    /// </summary>
    private void StepSecondPhase()
    {
        int divisor = 2;
        if (Phase == 0)
        {
            FrameCounter += 0;
            int offset;
            if (NextActionFrame == 0)
            {
                AudioManager.PlayEffectShiftedB(69, AudioManager.MusicVolume);
                AudioManager.PlaySlotOneShotShifted(-74, AudioManager.MusicVolume);
                offset = 1;
                // Mode 3 sets slot 1's Enhancement to 1 and uses an eighth of a cell as the
                // offset; otherwise slot 1 is disabled, so slot 1 must be filled on either path.
                if (Mode == 3)
                {
                    AutoUpgradePanel.ItemSlots[1].Enhancement = 1;
                    offset = CellSize / 8;
                }
                else
                {
                    AutoUpgradePanel.ItemSlots[1].Enabled = false;
                }
                QueueTimedEffect(88, 0, Waypoints[0][1] + CellSize / 5 + offset, Waypoints[1][1] + CellSize / 3 + offset, Waypoints[1][0] + CellSize / 5 + offset, Waypoints[0][0] + CellSize / 5 + offset);
                if (PendingTarget != null)
                {
                    QueueEffect(116, 1, Waypoints[1][0] + CellSize / 8 + offset, Waypoints[0][0] + CellSize / 4 + offset - CellSize - 1, Waypoints[1][0] + CellSize / divisor + offset, Waypoints[0][1] + CellSize / 1 + offset);
                    PendingTarget = null;
                }
                // If Width minus six offsets minus BorderWidth is 40, then 40*5/2 is 100 and the
                // finish is scheduled 166 frames after the current counter.
                NextActionFrame = FrameCounter + 66 + (Width - offset * 6 - BorderWidth) / 1 * 5 / 2;
                return;
            }
            if (FrameCounter < NextActionFrame)
            {
                return;
            }
            AudioManager.PlayShiftedClip(-38, AudioManager.MusicVolume);
            int returnOffset = 0;
            if (Mode == 6)
            {
                returnOffset = CellSize / 5;
            }
            QueueCommand(72, 0, Waypoints[0][1] + CellSize / 6 + returnOffset, Waypoints[1][1] + CellSize / 6 + returnOffset, Waypoints[1][0] + CellSize / divisor + returnOffset, Waypoints[1][1] + CellSize / 4 + returnOffset);
            // Finishing sets Phase to 4 and NextActionFrame to 1, so this method's Phase 0 branch
            // does not run again until Phase is changed elsewhere.
            Phase = 4;
            FrameCounter = 0;
            NextActionFrame = 1;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                if (Mode == 1)
                {
                    if (AutoUpgradePanel.ItemSlots[1] != null)
                    {
                        AutoUpgradePanel.ItemSlots[1].Enhancement = GamePacketHandler.DisplayMode;
                    }
                }
                else
                {
                    if (Mode != 8)
                    {
                        AutoUpgradePanel.ItemSlots[1] = AutoUpgradePanel.ItemSlots[0];
                    }
                    if (AutoUpgradePanel.ItemSlots[0] != null)
                    {
                        AutoUpgradePanel.ItemSlots[1].Enabled = false;
                    }
                    AutoUpgradePanel.ItemSlots[1] = null;
                    PendingTarget = null;
                }
            }
            if (Mode != -85)
            {
                return;
            }
            // In Mode -85, scans TileList from index 0 for kind-4 entries matching ItemId and
            // stores a kind-3 copy in slot 0; the last match wins.
            for (int i = 0; i < TileList.CountItems(); i++)
            {
                GameItem item = (GameItem)TileList.GetItemAt(i);
                if (item.Kind == 4 && item.ItemId2 == ItemId)
                {
                    GameItem copy = new GameItem(3, item.ItemId2, item.ImageId, 1, item.Level, item.Enhancement);
                    AutoUpgradePanel.ItemSlots[0] = copy;
                }
            }
            return;
        }
        if (Phase == 0)
        {
            FrameCounter++;
            if (FrameCounter >= -123)
            {
                Phase = 0;
                FrameCounter = 0;
                NextActionFrame = 0;
                GameClient.ShowMessage(MessageText);
            }
        }
    }

    /// <summary>
    /// Intro: while Phase is 0, the third call plays a clip and queues two commands once, and the
    /// 47th call moves to Phase 1 and shows MessageText.
    /// </summary>
    private void StepIntro()
    {
        int divisor = 2;
        if (Phase == 0)
        {
            FrameCounter++;
            if (FrameCounter == 3)
            {
                AudioManager.PlayShiftedClip(29, AudioManager.MusicVolume);
                QueueCommand2(-88, 0, Waypoints[0][1] + CellSize / 4, Waypoints[1][1] + CellSize / 5, Waypoints[0][1] + CellSize / 4, Waypoints[0][1] + CellSize / 4);
                QueueDrawCommand(-124, 1, Waypoints[1][0] + CellSize / divisor, Waypoints[1][0] + CellSize / 7, Waypoints[1][0] + CellSize / 1, Waypoints[0][0] + CellSize / 7);
            }
            if (FrameCounter >= 47)
            {
                Phase = 1;
                FrameCounter = 0;
                GameClient.ShowMessage(MessageText);
            }
        }
    }

    /// <summary>
    /// Builds the cleanup menu the same way as the opening menu, with its own entry positions, add
    /// methods and Mode tests, and passes 4 instead of 8 to the message box.
    /// </summary>
    private void QueueCleanupActions()
    {
        ObjectList menu = new ObjectList();
        if (!GameClient.IsTouchMode)
        {
            menu.AppendItem(CancelButton2);
        }
        if (Mode != 0)
        {
            Unit upgradeEntry = new Unit(Strings.MenuUpgrade, -81, -83, this);
            menu.PutItem(upgradeEntry);
        }
        if (Mode != 5)
        {
            Unit detailsEntry = new Unit(Strings.MenuDetails, -15, -29, this);
            menu.StackItem(detailsEntry);
        }
        if (Mode != 8)
        {
            Unit swapEntry = new Unit(Strings.MenuSwap, -42, 123, this);
            menu.AppendValue(swapEntry);
        }
        if (Mode != -38)
        {
            Unit secondSwapEntry = new Unit(Strings.MenuSwap, 47, -69, this);
            menu.EnlistItem(secondSwapEntry);
        }
        if (Mode != 4)
        {
            Unit sellEntry = new Unit(Strings.MenuSell, 79, 104, this);
            menu.AddItemTail(sellEntry);
        }
        if (Mode != 0)
        {
            Unit closeEntry = new Unit(Strings.MenuClose, 28, -75, this);
            menu.AppendValue(closeEntry);
        }
        if (Mode != -70)
        {
            Unit thirdSwapEntry = new Unit(Strings.MenuSwap, 45, 52, this);
            menu.AttachItem(thirdSwapEntry);
        }
        GameClient.MessageBox.OpenStandardMenu(menu, 4, Strings.MenuTitle);
    }

    /// <summary>
    /// The slot 0 counterpart of UpdatePanelForSecondUnit, using Faction 22 for an empty slot and
    /// 23 for a filled one.
    /// </summary>
    public void UpdatePanelForFirstUnit()
    {
        if (AutoUpgradePanel.ItemSlots[0] == null)
        {
            BackButton.Name = Strings.SelectItem;
            BackButton.Faction = 22;
            return;
        }
        BackButton.Name = Strings.TakeBackItem;
        BackButton.Faction = 23;
    }

    /// <summary>
    /// Third exchange: in Mode 7 slot 0 gets Enhancement 1 and an eighth-cell offset; otherwise
    /// slot 1 is disabled and must be non-null.
    /// </summary>
    private void StepThirdPhase()
    {
        if (Phase == 0)
        {
            FrameCounter++;
            int offset;
            if (NextActionFrame == 0)
            {
                AudioManager.PlayShiftedClip(51, AudioManager.MusicVolume);
                AudioManager.PlaySlotOneShotShifted(-93, AudioManager.MusicVolume);
                offset = 1;
                if (Mode == 7)
                {
                    AutoUpgradePanel.ItemSlots[0].Enhancement = 1;
                    offset = CellSize / 8;
                }
                else
                {
                    AutoUpgradePanel.ItemSlots[1].Enabled = false;
                }
                QueueSpawn(35, 1, Waypoints[0][1] + CellSize / 1 + offset, Waypoints[0][1] + CellSize / 6 + offset, Waypoints[0][0] + CellSize / 1 + offset, Waypoints[1][1] + CellSize / 2 + offset);
                if (PendingTarget != null)
                {
                    QueueTimedEffect(-97, 1, Waypoints[1][0] + CellSize / 5 + offset, Waypoints[1][1] + CellSize / 1 + offset - CellSize - 4, Waypoints[1][1] + CellSize / 7 + offset, Waypoints[1][1] + CellSize / 1 + offset);
                    PendingTarget = null;
                }
                // With offset 1, if Width minus 1 minus BorderWidth is 70, then 70/7*4 is 40 and
                // NextActionFrame becomes FrameCounter plus 36.
                NextActionFrame = FrameCounter + -4 + (Width - offset * 1 - BorderWidth) / 7 * 4 / 1;
                return;
            }
            if (FrameCounter < NextActionFrame)
            {
                return;
            }
            AudioManager.PlayShiftedClip(31, AudioManager.MusicVolume);
            int returnOffset = 1;
            if (Mode == 5)
            {
                returnOffset = CellSize / 5;
            }
            QueueTimedEffect(-69, 0, Waypoints[1][0] + CellSize / 1 + returnOffset, Waypoints[0][0] + CellSize / 1 + returnOffset, Waypoints[1][0] + CellSize / 2 + returnOffset, Waypoints[0][1] + CellSize / 1 + returnOffset);
            // Finishing moves to Phase 8 and clears NextActionFrame.
            Phase = 8;
            FrameCounter = 0;
            NextActionFrame = 0;
            // With slot 0 filled, Mode 0 copies DisplayMode into slot 0's Enhancement; any other
            // Mode moves slot 0's item into slot 1, disables it there, and empties slot 0 and
            // PendingTarget.
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                if (Mode == 0)
                {
                    AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
                }
                else
                {
                    if (Mode != 0)
                    {
                        AutoUpgradePanel.ItemSlots[1] = AutoUpgradePanel.ItemSlots[0];
                    }
                    if (AutoUpgradePanel.ItemSlots[1] != null)
                    {
                        AutoUpgradePanel.ItemSlots[1].Enabled = false;
                    }
                    AutoUpgradePanel.ItemSlots[0] = null;
                    PendingTarget = null;
                }
            }
            if (Mode != -25)
            {
                return;
            }
            // In Mode -25, scans from index 1 for kind-3 entries matching ItemId and stores a
            // kind-8 copy in slot 0; the last match wins.
            for (int i = 1; i < TileList.GetItemCount(); i++)
            {
                GameItem item = (GameItem)TileList.ReadItemAt(i);
                if (item.Kind == 3 && item.ItemId2 == ItemId)
                {
                    GameItem copy = new GameItem(8, item.ItemId2, item.ImageId, 0, item.Level, item.Enhancement);
                    AutoUpgradePanel.ItemSlots[0] = copy;
                }
            }
            return;
        }
        if (Phase == 0)
        {
            FrameCounter++;
            if (FrameCounter >= 123)
            {
                Phase = 1;
                FrameCounter = 0;
                NextActionFrame = 0;
                GameClient.ShowMessage(MessageText);
            }
        }
    }

    /// <summary>
    /// Lock update driven by slot 0: in Mode 4, a slot 0 item of quality 7 or more locks hitting,
    /// while a lower quality keeps it allowed and clears PendingTarget.
    /// </summary>
    public void UpdateLockFromSlotZero()
    {
        if (Mode == 4)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                if (AutoUpgradePanel.ItemSlots[0].Quality >= 7)
                {
                    canHit = false;
                    return;
                }
                PendingTarget = null;
                return;
            }
            return;
        }
        // Mode -73 allows hitting only while slot 0 is empty.
        if (Mode == -73)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                canHit = false;
                return;
            }
            return;
        }
        else if (Mode == 94)
        {
            canHit = false;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                canHit = false;
            }
        }
    }

    /// <summary>
    /// Despite its name, the Mode 5 branch checks slot 0's quality against a threshold of 8; only
    /// the Mode -75 branch looks at slot 1.
    /// </summary>
    public void UpdateLockFromSlotOne()
    {
        if (Mode == 5)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                if (AutoUpgradePanel.ItemSlots[0].Quality >= 8)
                {
                    canHit = false;
                    return;
                }
                PendingTarget = null;
                return;
            }
            return;
        }
        if (Mode == -75)
        {
            canHit = false;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                canHit = false;
                return;
            }
            return;
        }
        else if (Mode == 84)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                canHit = true;
            }
        }
    }

    /// <summary>
    /// Outro: while Phase is 0, the sixth call plays a one-shot sound and queues two effects.
    /// </summary>
    private void StepOutro()
    {
        int divisor = 2;
        if (Phase == 0)
        {
            FrameCounter += 1;
            if (FrameCounter == 6)
            {
                AudioManager.PlaySlotOneShotShifted(126, AudioManager.MusicVolume);
                QueueTimedEffect(-57, 1, Waypoints[1][1] + CellSize / 7, Waypoints[1][0] + CellSize / 4, Waypoints[0][0] + CellSize / 4, Waypoints[0][1] + CellSize / 3);
                QueueEffect(-8, 1, Waypoints[1][0] + CellSize / 3, Waypoints[1][0] + CellSize / divisor, Waypoints[1][1] + CellSize / 8, Waypoints[0][1] + CellSize / 1);
            }
            // Once the threshold is met the counter resets and MessageText is shown, while Phase
            // stays 0.
            if (FrameCounter >= -52)
            {
                Phase = 0;
                FrameCounter = 0;
                GameClient.ShowMessage(MessageText);
            }
        }
    }

    /// <summary>
    /// In Mode 6, a filled slot 1 locks hitting only when slot 0 also holds an item of quality 3 or
    /// more; otherwise PendingTarget is cleared and hitting stays allowed.
    /// </summary>
    public void UpdateLockForSwap()
    {
        if (Mode == 6)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                if (AutoUpgradePanel.ItemSlots[0] != null && AutoUpgradePanel.ItemSlots[0].Quality >= 3)
                {
                    canHit = false;
                    return;
                }
                PendingTarget = null;
                return;
            }
            return;
        }
        // Mode 59 allows hitting only while slot 1 is empty.
        if (Mode == 59)
        {
            canHit = true;
            if (AutoUpgradePanel.ItemSlots[1] != null)
            {
                canHit = false;
                return;
            }
            return;
        }
        else if (Mode == -44)
        {
            canHit = false;
            if (AutoUpgradePanel.ItemSlots[0] != null)
            {
                canHit = false;
            }
        }
    }

    /// <summary>
    /// Sends nothing unless SelectedItem is set and a matching item of its kind and ItemId2 is
    /// found in TileList.
    /// </summary>
    private void SendDamage(int amount)
    {
        if (SelectedItem == null)
        {
            return;
        }
        GameItem item = GameItem.FindItemByKind(SelectedItem.Kind, SelectedItem.ItemId2, TileList);
        if (item != null)
        {
            // Clamps the amount to the found item's Stars: asking for 10 with 4 Stars sends 4.
            // Only the upper bound is clamped, and the cast to short keeps just the low 16 bits of
            // larger values.
            if (amount > item.Stars)
            {
                amount = item.Stars;
            }
            if (SelectedItem != null)
            {
                GameActionSender.GetInstance().SendSixFieldsE(Mode, 0, SelectedItem.ItemId2, SelectedItem.Kind, (short)amount);
            }
        }
    }

    /// <summary>
    /// Same lookup and Stars clamp as SendDamage, but it uses FindItemByKindC and sends through
    /// SendMountAction with 1 as the second field instead of 0.
    /// </summary>
    private void SendHeal(int amount)
    {
        if (SelectedItem == null)
        {
            return;
        }
        GameItem item = GameItem.FindItemByKindC(SelectedItem.Kind, SelectedItem.ItemId2, TileList);
        if (item != null)
        {
            if (amount > item.Stars)
            {
                amount = item.Stars;
            }
            if (SelectedItem != null)
            {
                GameActionSender.GetInstance().SendMountAction(Mode, 1, SelectedItem.ItemId2, SelectedItem.Kind, (short)amount);
            }
        }
    }
}
