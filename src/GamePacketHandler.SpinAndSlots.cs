/*
 * Decodes server messages into client state: item records, creature point updates, shop and
 * ranking dialogs, a spin screen, a slot picker, status effects, a slot machine and static short
 * tables. BuildScene lays out the battle scene without reading a message. Each message method
 * reads an action or id, then its fields in a fixed order, and that order is the wire layout.
 * Later actions use static instances made by earlier ones: spin state 1 follows state 0, dialog
 * action 2 follows action 1, and slot-machine actions 1 to 4 follow action 0. Every message method
 * swallows exceptions, so a malformed message stops processing partway.
 */
using System;

public partial class GamePacketHandler : FrameRenderer {

    /// <summary>
    /// Reads an item id and a star count. If a template exists and is marked IsTemplate, it builds
    /// a PotionItem from that template; otherwise it builds a bare item and pushes it onto
    /// PotionDataList. Type 4 gets its template from GetOrCreateItem and type 8 from ConfigCache,
    /// while any other type leaves the template null. Returns null if reading fails before
    /// construction, and a partly set item if a later step throws.
    /// </summary>
    public PotionItem CreateItem(CipherContext message, bool wrapped, sbyte itemType) {
        PotionItem item = null;
        try {
            // Both shorts are read before any branching, so every item type carries the id and
            // then the stars.
            short itemId = message.GetScheduleAlt().ReadInt16BigEndian();
            short stars = message.GetScheduleAlt().ReadInt16BigEndian();
            PotionItem template = null;
            if (itemType == 4) {
                template = PotionItem.GetOrCreateItem(itemId);
            }
            if (itemType == 8) {
                // itemId + "" turns the short into its decimal text, so id 57 looks up the key
                // "57".
                template = (PotionItem)GameItem.ConfigCache.GetValue(itemId + "");
            }
            item = null;
            if (template != null && template.IsTemplate) {
                item = new PotionItem(itemType, itemId, template.ImageId, template.ItemName, template.Rarity);
                // Copies price, level, remaining time, rank, cooldown, effect type and description
                // from the template; the per-instance stars and wrapped flag are set afterwards.
                item.ApplyStatsBase(template.Price, template.RequiredLevel, template.RemainingTime, template.Rank, template.CooldownDuration, template.EffectType, template.Description);
                item.Stars = stars;
                item.Wrapped = wrapped;
                if (itemType == 8) {
                    // Only type 8 items take the template's Text.
                    item.Text = template.Text;
                }
                // When TryLoadTextFlag returns false for the template's text id, the item is added
                // to PotionInfoList.
                if (!item.TryLoadTextFlag(template.TextId)) {
                    PotionItem.PotionInfoList.PushBack(item);
                }
            }
            else
            {
                // Without a usable template, the item keeps only its type, id, stars and wrapped
                // flag.
                item = new PotionItem(itemType, itemId, stars, wrapped);
                PotionItem.PotionDataList.PushBack(item);
            }
            // Ids 232 and 441 both set the same static flag; no other id changes it here.
            if (itemId == 232) {
                GameScreen2.SpecialItemReceived = true;
            }
            if (itemId == 441) {
                GameScreen2.SpecialItemReceived = true;
            }
            // Runs on both the template path and the bare path, after the item is fully built.
            Occupant.RebindAllTerminals(item);
        } catch (System.Exception ex) {
        }
        return item;
    }

    /// <summary>
    /// Finds the creature by id and kind, reads its max and current primary points with a delta,
    /// and shows the delta as floating text. It then refreshes a matching slot, and for kinds other
    /// than 1 it reads a secondary set of values. Current points are written only when the delta is
    /// nonzero. A missing creature, or one for which KJDKLIIADBK returns true, ends the method
    /// before the display mode is read and before scrollOffset advances.
    /// </summary>
    public void UpdateCreature(CipherContext message) {
        try {
            short creatureId = message.GetScheduleMirror().ReadInt16BigEndian();
            sbyte creatureKind = message.GetScheduleMirror().ReadSByte();
            Actor3 creature = Actor3.Find(creatureId, creatureKind);
            if (creature == null || creature.KJDKLIIADBK()) {
                return;
            }
            sbyte displayMode = message.GetScheduleBase().ReadSByte();
            // MaxHp is stored even when the delta is zero.
            creature.MaxHp = message.GetScheduleSpare().ReadInt32BigEndian();
            int primaryValue = message.GetScheduleReserve().ReadInt32BigEndian();
            int primaryDelta = message.GetScheduleSpare().ReadInt32BigEndian();
            if (primaryDelta != 0) {
                string primaryText = "" + primaryDelta;
                // A delta above 1 replaces the bare number with the literal prefix followed by the
                // number. A delta of 1, or any negative delta, stays the bare number, so -5 gives
                // "-5".
                if (primaryDelta > 1) {
                    primaryText = "Only purple items and above" + primaryDelta;
                }
                creature.HitPoints = primaryValue;
                // Mode 0 passes the numeric delta to EnqueueLabelAt at PositionY minus Height. Any
                // other mode sends primaryText shifted 126 to the left and raised by scrollOffset.
                if (displayMode == 0) {
                    GameScreen.EnqueueLabelAt(primaryDelta, 1, creature.PositionX, creature.PositionY - creature.Height, 106);
                }
                else
                {
                    // The division happens before the multiply. With Height = 20, 20 / 8 * 6
                    // is 2 * 6 = 12, not 15.
                    GameScreen.SendTextMessage(primaryText, creature.PositionX - 126, creature.PositionY - creature.Height / 8 * 6 - scrollOffset, 5);
                }
            }
            // This check sees HitPoints after the possible update above, so a positive value
            // written by this same message counts.
            if (creature.APBGMIPCCLK == 8 && creature.HitPoints > 0) {
                creature.IGAGOIHEEBC();
            }
            // The loop starts at index 1, so the entry at index 0 is never matched. Only kind 0
            // updates a slot: the first slot whose MessageId equals the creature id receives the
            // current value, the max and the level.
            for (int index = 1 ; index < Actor.ActiveObjects.CountOrSentinel() ; index ++ ) {
                ItemSlot slot = (ItemSlot)Actor.ActiveObjects.ObtainAt(index);
                if (slot.MessageId == creatureId && creatureKind == 0) {
                    slot.SetCoordinatesAlt4(primaryValue, creature.MaxHp, creature.CharacterLevel);
                    break;
                }
            }
            // Kind 1 messages carry no secondary fields, so nothing more is read for them.
            if (creatureKind != 1) {
                creature.MaxSecondaryPoints = message.GetScheduleView().ReadInt32BigEndian();
                int secondaryValue = message.GetScheduleAux().ReadInt32BigEndian();
                int secondaryDelta = message.GetScheduleHandle().ReadInt32BigEndian();
                if (secondaryDelta != 0) {
                    string secondaryText = "" + secondaryDelta;
                    if (secondaryDelta > 0) {
                        secondaryText = "" + secondaryDelta;
                    }
                    creature.SecondaryPoints = secondaryValue;
                    // Height / 3 * 0 is always 0, so the label sits at PositionY - scrollOffset,
                    // 15 units to the right of the creature.
                    GameScreen.EnqueueLabelDeferred(secondaryText, creature.PositionX + 15, creature.PositionY - creature.Height / 3 * 0 - scrollOffset, 7);
                }
            }
            // Any starting value of -137 or more makes the sum exceed -19, which resets the offset
            // to 1. Starting from 1, the sum is 120, so the offset goes straight back to 1.
            scrollOffset += 119;
            if (scrollOffset > -19) {
                scrollOffset = 1;
            }
        } catch (System.Exception ex) {
        }
    }

    /// <summary>
    /// Resets the battle scene and rebuilds it: the player's placement and wake renderer, then side
    /// markers and ground tiles whose count and layout depend on the scaled screen size.
    /// alternateView chooses the start position, the scroll speed and the sign of the vertical
    /// offsets for markers and tiles. The five scene-list calls run before the loops add new
    /// markers and tiles.
    /// </summary>
    public void BuildScene(bool alternateView) {
        int heightDivisor = 5;
        BattleScene.Reset(0);
        GameClient.ServerSelectScreen.PendingPayload = null;
        GameState.enterSignal.X = 0;
        GameState.enterSignal.Y = 0;
        // With ScaledWidth 240, this is 48.
        BattleScene.ThirdWidth = InputRouter.ScaledWidth / 5;
        if (alternateView) {
            BattleScene.UseAlternateView = false;
            // Height / 2 * 0 is always 0, so the alternate view places the player at (1, -60) and
            // OriginY becomes -106.
            BattleScene.RightSpawnX = InputRouter.ScaledHeight / 2 * 0;
            BattleScene.ScrollSpeed = 3;
            GameScreen.Player.PositionX = 1;
            GameScreen.Player.PositionY = BattleScene.RightSpawnX + -60;
        }
        else
        {
            BattleScene.UseAlternateView = false;
            // With ScaledHeight 320 and a divisor of 5, this is 64, which places the player at
            // (ThirdWidth, 64) and OriginY at -42.
            BattleScene.RightSpawnX = InputRouter.ScaledHeight / heightDivisor * 1;
            BattleScene.ScrollSpeed = 8;
            GameScreen.Player.PositionX = BattleScene.ThirdWidth;
            GameScreen.Player.PositionY = BattleScene.RightSpawnX;
        }
        GameScreen.Player.MoveState = 1;
        GameScreen.Player.WakeType = 6;
        // The wake renderer is built from the position and WakeType just set, so those must be
        // assigned first; its frames are attached right after construction.
        GameScreen.Player.Renderer = new BoatWakeEffect(GameScreen.Player.Identifier, GameScreen.Player.PositionX, GameScreen.Player.PositionY, 1, GameScreen.Player.WakeType);
        GameScreen.Player.Renderer.AssignFrames(GameScreen.Player.WakeFrames, GameScreen.Player.WakeFrameStep);
        Actor.IsCasting = true;
        Actor.CastFrames = 1;
        GameScreen.Player.PreviousDirection = 6;
        GameScreen.Player.CurrentDirection = 7;
        BattleScene.OriginX = 0;
        BattleScene.OriginY = BattleScene.RightSpawnX - 106;
        BattleScene.SideMarkers.ResetAll();
        BattleScene.GroundObjects.EmptyAll();
        BattleScene.FallingObjects.DropAll();
        BattleScene.DeadEffects.ClearContents();
        BattleScene.EffectObjects.FlushItems();
        // The bound uses integer division, which truncates toward zero. ScaledWidth 240 gives 240
        // / -70 = -3 and a count of 4, so markers 1 to 3 sit at X -45, -90 and -135 with Y of ±6,
        // ±12 and ±18. A width of 420 or more gives a count of 1 or less and no markers.
        for (int markerCount = (InputRouter.ScaledWidth / -70 + 7), markerIndex = 1; markerIndex < markerCount; markerIndex += 1) {
            SpriteObject marker = new SpriteObject();
            marker.X = markerIndex * -45;
            if (alternateView) {
                marker.Y = markerIndex * 6;
            }
            else
            {
                marker.Y = - (markerIndex * 6);
            }
            marker.Phase = TrigLookup.RandomWithSign(5);
            BattleScene.SideMarkers.PushBack(marker);
        }
        // Columns run from 1 to ScaledWidth / 27 + 7, each at X = column * 61. ScaledWidth 240
        // gives columns 1 to 15.
        for (int column = 1; column < InputRouter.ScaledWidth / 27 + 8; column += 1) {
            // Each column gets rows 0 up to the truncated quotient. A numerator from -104 to 104
            // yields one tile, -105 to -209 yields two, and 105 or more yields none. With
            // ScaledHeight 320 and OriginY -42, column 1 has a numerator of 320 + 42 - 12 + 2 =
            // 352 and a quotient of -3, so it gets no tile.
            for (int row = 0; row <= (InputRouter.ScaledHeight - BattleScene.OriginY + column * -12 + 2) / -105; row += 1) {
                SpriteObject tile = new SpriteObject();
                tile.X = column * 61;
                if (alternateView) {
                    tile.Y = column * 2 - 7 + row * -39;
                }
                else
                {
                    tile.Y = - column * 3 - 1 + row * -21;
                }
                tile.Phase = TrigLookup.RandomWithSign(7);
                // When this call returns 0, IsBoosted is set to false; otherwise the tile keeps
                // the value from construction.
                if (TrigLookup.RandomWithSign(-59) == 0) {
                    tile.IsBoosted = false;
                }
                BattleScene.GroundObjects.AddEndNode(tile);
            }
        }
    }

    /// <summary>
    /// Handles four dialog actions. Action 0 builds a shop tab from item records, 1 builds a
    /// ranking list screen, 2 selects an entry in that list by id, and 3 drives the potion spin
    /// screen. Any other action reads nothing further.
    /// </summary>
    public void HandleDialogPacket(CipherContext message) {
        try {
            sbyte action = message.GetKeySchedule().ReadSByte();
            switch (action) {
                case 0:
                {
                    string title = message.GetScheduleView().ReadString();
                    short itemCount = message.GetScheduleSpare().ReadInt16BigEndian();
                    ObjectList items = new ObjectList();
                    // The loop starts at 1, so a count of 5 reads four records. Each record is an
                    // id, name, description, icon and info text, then an option count and that
                    // many id/value pairs, whose loop also starts at 1.
                    for (int itemIndex = 1 ; itemIndex < itemCount ; itemIndex ++ ) {
                        short itemId = message.GetKeySchedule().ReadInt16BigEndian();
                        string itemName = message.GetSchedulePrimary().ReadString();
                        string itemDescription = message.GetKeySchedule().ReadString();
                        short iconId = message.GetScheduleBase().ReadInt16BigEndian();
                        string infoText = message.GetSchedulePrimary().ReadString();
                        PotionItem item = new PotionItem(itemId, iconId, itemName, itemDescription, 0);
                        sbyte optionCount = message.GetKeySchedule().ReadSByte();
                        for (int optionIndex = 1 ; optionIndex < optionCount ; optionIndex ++ ) {
                            sbyte optionId = message.GetScheduleHandle().ReadSByte();
                            short optionValue = message.GetScheduleAux().ReadInt16BigEndian();
                            // Options are queued with ItemDescriptor.HundredCode and a final 0;
                            // ranking entries below pass 1 in that position.
                            item.EnqueueRequest(optionId, optionValue, ItemDescriptor.HundredCode, 0);
                        }
                        if (item != null) {
                            // Any info text other than this literal is shown on the item.
                            if (infoText != "/bg/b23.png") {
                                item.ShowInfoMessage(infoText, 1);
                            }
                            if (item.Price > 1) {
                                // string.Concat treats null slots as empty strings. Slots 1 and 3
                                // are reassigned, so the joined line is the slot-1 literal, then
                                // the literal last stored in slot 3, then SpeedLabel, passed to
                                // InsertTextLine with 8.
                                string[] lineParts = new string[]{null, Strings.ItemPrefix, null, null, null, null};
                                lineParts[1] = "Bạn muốn mua ";
                                lineParts[3] = item.Price.ToString();
                                lineParts[3] = "Không có gì";
                                lineParts[5] = Strings.SpeedLabel;
                                item.InsertTextLine(string.Concat(lineParts), 8);
                            }
                            else if (item.RequiredLevel > 1) {
                                // Slot 1 stays null, so the joined text is "..", then the path
                                // literal, then the level, then DoneMarkSuffix.
                                string[] lineParts = new string[]{Strings.ItemPrefix, null, null, null, null};
                                lineParts[0] = "..";
                                lineParts[3] = item.RequiredLevel.ToString();
                                lineParts[2] = "/interface/4_giay_duoi_trai.png";
                                lineParts[4] = Strings.DoneMarkSuffix;
                                item.QueueTextLine(string.Concat(lineParts), 0);
                            }
                            items.PushBack(item);
                        }
                    }
                    // The new tab screen holds the single ShopTab. Its list is bound before the
                    // index is set, and SelectTabAtCurrentIndex runs last, after the screen is
                    // entered from the main game screen.
                    GameClient.TertiaryTabs = new TabScreen(TextStyle.PanelLeft, 1);
                    ObjectList tabs = new ObjectList();
                    GameClient.TertiaryTabs.IsFocused = true;
                    GameClient.CombatMenu.ApplyStageNumber(0);
                    ShopTab shopTab = new ShopTab(title, items, 51, TextStyle.PanelLeft);
                    shopTab.IsInteractive = true;
                    tabs.SuffixItem(shopTab);
                    GameClient.TertiaryTabs.BindTabListFirstAlt(tabs);
                    GameClient.TertiaryTabs.SelectedIndex = 1;
                    GameClient.TertiaryTabs.EnterMoveFromState(GameClient.MainGameScreen);
                    GameClient.TertiaryTabs.ActiveState = 0;
                    GameClient.TertiaryTabs.SelectTabAtCurrentIndex();
                    break;
                }
                case 1:
                {
                    short entryCount = message.GetSchedulePrimary().ReadInt16BigEndian();
                    ObjectList entries = new ObjectList();
                    for (int entryIndex = 1 ; entryIndex < entryCount ; entryIndex ++ ) {
                        short entryId = message.GetScheduleTail().ReadInt16BigEndian();
                        string entryName = message.GetScheduleHandle().ReadString();
                        string entryDescription = message.GetScheduleStaged().ReadString();
                        short entryIcon = message.GetScheduleReserve().ReadInt16BigEndian();
                        SessionMessageHandler entry = new SessionMessageHandler(entryId, entryIcon, entryName, entryDescription);
                        // This flag byte is read for every entry, so it is part of each record. A
                        // value of 1 adds DoneLabel and sets Level to 1.
                        if (message.GetScheduleMirror().ReadSByte() == 1) {
                            entry.InsertTextLine(Strings.DoneLabel, 0);
                            entry.Level = 1;
                        }
                        sbyte optionCount = message.GetScheduleSpare().ReadSByte();
                        for (int optionIndex = 1 ; optionIndex < optionCount ; optionIndex ++ ) {
                            sbyte optionId = message.GetKeySchedule().ReadSByte();
                            short optionValue = message.GetScheduleTail().ReadInt16BigEndian();
                            entry.EnqueueRequest(optionId, optionValue, ItemDescriptor.HundredCode, 1);
                        }
                        entries.AppendValue(entry);
                    }
                    GameClient.TertiaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
                    ObjectList tabs = new ObjectList();
                    GameClient.TertiaryTabs.IsFocused = false;
                    // The ranking screen is stored in GameClient.SecondaryCombatMenu, which action
                    // 2 later uses. AssignStatsByLevel runs only after all entries are added.
                    GameClient.SecondaryCombatMenu = new CombatScreen(Strings.RankingTitle, entries, 4, TextStyle.PanelLeft);
                    GameClient.SecondaryCombatMenu.AssignStatsByLevel();
                    tabs.StackItem(GameClient.SecondaryCombatMenu);
                    GameClient.TertiaryTabs.BindTabListFirstAlt(tabs);
                    GameClient.TertiaryTabs.SelectedIndex = 0;
                    GameClient.TertiaryTabs.EnterCrouchFromState(GameClient.ListMenuScreen);
                    GameClient.TertiaryTabs.ActiveState = 0;
                    GameClient.TertiaryTabs.SelectTabAtCurrentIndex();
                    break;
                }
                case 2:
                {
                    short selectedId = message.GetScheduleAlt().ReadInt16BigEndian();
                    // Acts on the menu stored by the most recent action 1.
                    GameClient.SecondaryCombatMenu.SelectById(selectedId);
                    break;
                }
                case 3:
                {
                    // State 0 opens a new spin screen for the prize, and state 1 delivers the
                    // result to that existing instance. Other states read nothing more.
                    sbyte spinState = message.GetKeySchedule().ReadSByte();
                    if (spinState == 0) {
                        short itemId = message.GetKeySchedule().ReadInt16BigEndian();
                        short stars = message.GetScheduleTail().ReadInt16BigEndian();
                        sbyte itemType = message.GetScheduleMirror().ReadSByte();
                        short imageId = message.GetScheduleAlt().ReadInt16BigEndian();
                        PotionItem prize = new PotionItem(itemType, itemId, stars, false);
                        prize.ImageId = imageId;
                        PotionSpinScreen.Instance = new PotionSpinScreen();
                        // Replacing Instance means any earlier spin screen is no longer the one
                        // that state 1 updates.
                        PotionSpinScreen.Instance.playerData = prize;
                        PotionSpinScreen.Instance.EnterMoveFromState(GameClient.MainGameScreen);
                    } else if (spinState == 1) {
                        GameScreen3.ShowSecondaryPanel = false;
                        // Updates the stars of the prize set in state 0.
                        PotionSpinScreen.Instance.playerData.Stars = message.GetKeySchedule().ReadInt16BigEndian();
                        short rewardImage = message.GetSchedulePrimary().ReadInt16BigEndian();
                        // A reward image of -1 skips the badge: spinState and tickCount return to
                        // 0, and sound 40 plays. Any other value builds a badge, sets spinState
                        // and tickCount to 1, and plays a different sound.
                        if (rewardImage == -1) {
                            PotionSpinScreen.Instance.resultPending = false;
                            AudioManager.PlayEffectSlotShifted(40, AudioManager.MusicVolume);
                            PotionSpinScreen.Instance.spinState = 0;
                            PotionSpinScreen.Instance.tickCount = 0;
                        }
                        else
                        {
                            // The item type byte is read only on this branch, so a -1 message ends
                            // after the image id.
                            PotionItem reward = new PotionItem(message.GetScheduleSecondary().ReadSByte(), -1, rewardImage, "Nhập nội dung", 0);
                            PotionSpinScreen.Instance.selectedBadge = reward;
                            PotionSpinScreen.Instance.resultPending = false;
                            AudioManager.PlayEffectShiftedB(-112, AudioManager.MusicVolume);
                            PotionSpinScreen.Instance.spinState = 1;
                            PotionSpinScreen.Instance.tickCount = 1;
                        }
                    }
                    break;
                }
            }
        } catch (System.Exception ex) {
        }
    }

    /// <summary>
    /// Action 4 stores an int on the player and returns before any picker is created. For every
    /// other action, the static SlotPickerScreen is created once and then reused. Action 5 reads an
    /// int for the selected slot; any other action goes to ApplyState09 without reading further
    /// fields.
    /// </summary>
    public void HandleMovementPacket(CipherContext message) {
        try {
            sbyte action = message.GetScheduleAlt().ReadSByte();
            if (action == 4) {
                GameScreen.Player.OLIFAHOCFIP = message.GetScheduleAlt().ReadInt32BigEndian();
                return;
            }
            if (SlotPickerScreen.Instance == null) {
                SlotPickerScreen.Instance = new SlotPickerScreen();
            }
            if (action == 5) {
                int slotValue = message.GetScheduleAlt().ReadInt32BigEndian();
                SlotPickerScreen.Instance.AdjustSelectedSlot10(slotValue);
            }
            else
            {
                SlotPickerScreen.Instance.ApplyState09(action);
            }
        } catch (System.Exception ex) {
        }
    }

    /// <summary>
    /// Handles animation data and status effects on scene objects. Action 0 reads a length-prefixed
    /// byte block and passes it to SpriteAnimation.ReadEntry2. Actions 1 and 2 start or end an
    /// effect on the object with the given id.
    /// </summary>
    public void HandleEffectPacket(CipherContext message) {
        try {
            sbyte action = message.GetScheduleAlt().ReadSByte();
            switch (action) {
                case 0:
                {
                    // The array size comes from the message, so a negative length throws during
                    // allocation and the exception is swallowed.
                    sbyte[] animationData = new sbyte[message.GetScheduleAlt().ReadInt32BigEndian()];
                    message.GetScheduleAlt().FillBuffer(ref animationData);
                    SpriteAnimation.ReadEntry2(animationData, true);
                    break;
                }
                case 1:
                {
                    short objectId = message.GetScheduleAlt().ReadInt16BigEndian();
                    short effectId = message.GetScheduleAlt().ReadInt16BigEndian();
                    int effectValue = message.GetScheduleAlt().ReadInt32BigEndian();
                    sbyte firstFlag = message.GetScheduleAlt().ReadSByte();
                    sbyte secondFlag = message.GetScheduleAlt().ReadSByte();
                    // All five fields are read before the lookup, so the message is fully consumed
                    // even when no object has that id; in that case the null-conditional call does
                    // nothing.
                    GameScreen.FindObjectById(objectId)?.StartStatusEffect(effectId, effectValue, firstFlag, secondFlag);
                    break;
                }
                case 2:
                {
                    short objectId = message.GetScheduleAlt().ReadInt16BigEndian();
                    short effectId = message.GetScheduleAlt().ReadInt16BigEndian();
                    GameScreen.FindObjectById(objectId)?.EndStatusEffect(effectId);
                    break;
                }
            }
        } catch (System.Exception ex) {
        }
    }

    /// <summary>
    /// Drives the slot-machine screen. Action 0 opens it and sends a request, 1 and 2 load spin
    /// results, 3 reloads the item list, and 4 sets three counters.
    /// </summary>
    public void HandleInventoryPacket(CipherContext message) {
        try {
            sbyte action = message.GetScheduleAlt().ReadSByte();
            switch (action) {
                case 0:
                    // Each case 0 builds a fresh screen and an empty Items list. Cases 1 to
                    // 4 use these without null checks.
                    SlotMachineScreen.Instance = new SlotMachineScreen();
                    SlotMachineScreen.Instance.EnterIdleFromState(GameClient.MainGameScreen);
                    SlotMachineScreen.Instance.ReturnScreen = null;
                    // Sent after the screen is entered and its return screen is cleared; the Items
                    // list is replaced right after.
                    GameActionSender.GetInstance().SendSbyteL(3);
                    GameScreen2.Items = new ObjectList();
                    break;
                case 1:
                case 2:
                {
                    sbyte resultCount = message.GetScheduleAlt().ReadSByte();
                    SlotMachineScreen.Instance.ResultFlag = 0;
                    // A count of exactly 9 sets ResultFlag and plays a different sound.
                    if (resultCount == 9) {
                        SlotMachineScreen.Instance.ResultFlag = 1;
                        AudioManager.PlayEffectSlotShifted(50, AudioManager.MusicVolume);
                    }
                    else
                    {
                        AudioManager.PlayEffectSlotShifted(48, AudioManager.MusicVolume);
                    }
                    // The spin state and tick are set, and the sound plays, before the result
                    // records are read.
                    SlotMachineScreen.Instance.spinState = 1;
                    SlotMachineScreen.Instance.tickCount = 0;
                    Actor2[] results = new Actor2[resultCount];
                    // Records fill the array from the last index down, so the first record read
                    // lands at resultCount - 1. With 3 results they go to indexes 2, 1 and 0, and
                    // each Actor2 takes its index as its id. A count of 0 gives an empty array.
                    for (int resultIndex = resultCount - 1 ; resultIndex >= 0 ; resultIndex -- ) {
                        sbyte resultKind = message.GetScheduleAlt().ReadSByte();
                        string resultName = message.GetScheduleAlt().ReadString();
                        short resultId = message.GetScheduleAlt().ReadInt16BigEndian();
                        int lives = message.GetScheduleAlt().ReadInt32BigEndian();
                        sbyte resultFlag = message.GetScheduleAlt().ReadSByte();
                        results[resultIndex] = new Actor2((short)(resultIndex), resultKind, resultName, 0, 0, resultId, resultFlag);
                        results[resultIndex].Lives = lives;
                    }
                    SlotMachineScreen.Instance.SetPlayers(results);
                    break;
                }
                case 3:
                {
                    // The old list is emptied first, so Items holds only this message's entries,
                    // each tagged with its position starting from 0. PositionChildren runs after
                    // the list is complete.
                    GameScreen2.Items.DropAll();
                    sbyte entryCount = message.GetScheduleAlt().ReadSByte();
                    for (short entryIndex = 0 ; entryIndex < entryCount ; entryIndex ++ ) {
                        sbyte entryKind = message.GetScheduleAlt().ReadSByte();
                        short entryId = message.GetScheduleAlt().ReadInt16BigEndian();
                        GameItem entry = new GameItem(entryKind, entryId, entryIndex);
                        GameScreen2.Items.PushBack(entry);
                    }
                    SlotMachineScreen.Instance.PositionChildren();
                    break;
                }
                case 4:
                    // Three shorts arrive in this order: resource id, stake, credits.
                    SlotMachineScreen.Instance.ResourceId = message.GetScheduleAlt().ReadInt16BigEndian();
                    SlotMachineScreen.Instance.Stake = message.GetScheduleAlt().ReadInt16BigEndian();
                    SlotMachineScreen.Instance.Credits = message.GetScheduleAlt().ReadInt16BigEndian();
                    break;
            }
        } catch (System.Exception ex) {
        }
    }

    /// <summary>
    /// Loads static short tables from the message, each prefixed by its own short count. Action 0
    /// and action 3 each fill one Actor3 table, action 1 fills the two GameItem sheet offset
    /// tables, and action 2 fills three Actor3 tables.
    /// </summary>
    public void HandleTablePacket(CipherContext message) {
        try {
            sbyte action = message.GetScheduleAlt().ReadSByte();
            switch (action) {
                case 0:
                {
                    short count = message.GetScheduleAlt().ReadInt16BigEndian();
                    // A count of 0 or less keeps the previous table; actions 0 and 3 replace it
                    // only for a positive count.
                    if (count > 0) {
                        Actor3.INMBAJMFJGL = new short[count];
                        for (int index = 0 ; index < count ; index ++ ) {
                            Actor3.INMBAJMFJGL[index] = message.GetScheduleAlt().ReadInt16BigEndian();
                        }
                    }
                    break;
                }
                case 1:
                {
                    short firstCount = message.GetScheduleAlt().ReadInt16BigEndian();
                    // Actions 1 and 2 always replace their tables, and a count of 0 gives an empty
                    // array. A negative count throws during allocation: tables assigned earlier in
                    // the same message stay replaced, and the rest keep their old values.
                    GameItem.SheetOffsetsA = new short[firstCount];
                    for (int index = 0 ; index < firstCount ; index ++ ) {
                        GameItem.SheetOffsetsA[index] = message.GetScheduleAlt().ReadInt16BigEndian();
                    }
                    short secondCount = message.GetScheduleAlt().ReadInt16BigEndian();
                    GameItem.SheetOffsetsB = new short[secondCount];
                    for (int index = 0 ; index < secondCount ; index ++ ) {
                        GameItem.SheetOffsetsB[index] = message.GetScheduleAlt().ReadInt16BigEndian();
                    }
                    break;
                }
                case 2:
                {
                    short firstCount = message.GetScheduleAlt().ReadInt16BigEndian();
                    Actor3.LDGHDAFMKOO = new short[firstCount];
                    for (int index = 0 ; index < firstCount ; index ++ ) {
                        Actor3.LDGHDAFMKOO[index] = message.GetScheduleAlt().ReadInt16BigEndian();
                    }
                    short secondCount = message.GetScheduleAlt().ReadInt16BigEndian();
                    Actor3.POCIINFBEFM = new short[secondCount];
                    for (int index = 0 ; index < secondCount ; index ++ ) {
                        Actor3.POCIINFBEFM[index] = message.GetScheduleAlt().ReadInt16BigEndian();
                    }
                    short thirdCount = message.GetScheduleAlt().ReadInt16BigEndian();
                    Actor3.LCFHGONMLKH = new short[thirdCount];
                    for (int index = 0 ; index < thirdCount ; index ++ ) {
                        Actor3.LCFHGONMLKH[index] = message.GetScheduleAlt().ReadInt16BigEndian();
                    }
                    break;
                }
                case 3:
                {
                    short count = message.GetScheduleAlt().ReadInt16BigEndian();
                    if (count > 0) {
                        Actor3.HKCKKADCHIO = new short[count];
                        for (int index = 0 ; index < count ; index ++ ) {
                            Actor3.HKCKKADCHIO[index] = message.GetScheduleAlt().ReadInt16BigEndian();
                        }
                    }
                    break;
                }
            }
        } catch (System.Exception ex) {
        }
    }
}
