public partial class GamePacketHandler : FrameRenderer {
    /// <summary>
    /// Reads a signed-byte command and then that command's payload in a fixed field order. 0 builds
    /// a one-tab shop of potion items, 1 builds a list screen, 2 selects an option in the stored
    /// list screen, and 3 drives the potion spin screen. Any exception while reading or building is
    /// caught and discarded, so state assigned before the failure stays assigned.
    /// </summary>
    public void HandleRoomCommand(CipherContext incoming) {
        try {
            sbyte command = incoming.GetScheduleAlt().ReadSByte();
            switch (command) {
                case 0: {
                    string title = incoming.GetScheduleAlt().ReadString();
                    // The count is a signed short. Zero or a negative value skips the loop, and an
                    // empty shop tab is still shown.
                    short count = incoming.GetScheduleAlt().ReadInt16BigEndian();
                    ObjectList items = new ObjectList();
                    // Each item is read as id, name, description, icon and extra text, then an
                    // option count and that many (stat, value) pairs. Reading any field out of
                    // order misaligns every later field and item.
                    for (int i = 0; i < count; i++) {
                        short itemId = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        string name = incoming.GetScheduleAlt().ReadString();
                        string description = incoming.GetScheduleAlt().ReadString();
                        short icon = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        string extraText = incoming.GetScheduleAlt().ReadString();
                        PotionItem potion = new PotionItem(itemId, icon, name, description, 0);
                        sbyte optionCount = incoming.GetScheduleAlt().ReadSByte();
                        for (int j = 0; j < optionCount; j++) {
                            sbyte stat = incoming.GetScheduleAlt().ReadSByte();
                            short value = incoming.GetScheduleAlt().ReadInt16BigEndian();
                            // Each option becomes a stat line tagged with
                            // ItemDescriptor.HundredCode and 1. A negative optionCount reads no
                            // pairs.
                            potion.EnqueueRequest(stat, value, ItemDescriptor.HundredCode, 1);
                        }
                        if (potion != null) {
                            // Empty extra text adds no line. The comparison is by value, so text
                            // made only of spaces still adds one.
                            if (extraText != "") {
                                potion.EnqueueRequest(extraText, 5);
                            }
                            // Days take precedence. With DaysLeft 3 and HoursLeft 5, only the "3
                            // days" line is added. Hours show only when DaysLeft is zero or less,
                            // and if both are zero no time line is added.
                            if (potion.DaysLeft > 0) {
                                potion.QueueTextLine(Strings.TimeLeftLabel + " " +
                                                        potion.DaysLeft.ToString() + " " +
                                                        Strings.DaysLabel, 5);
                            }
                            else if (potion.HoursLeft > 0) {
                                potion.QueueTextLine(Strings.TimeLeftLabel + " " +
                                                        potion.HoursLeft.ToString() + " " +
                                                        Strings.HoursLabel, 5);
                            }
                            items.PushBack(potion);
                        }
                    }
                    ShopTab shopTab = null;
                    // A new TabScreen replaces whatever SecondaryTabs held before, so any earlier
                    // secondary panel is dropped.
                    GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
                    ObjectList tabs = new ObjectList();
                    GameClient.SecondaryTabs.IsFocused = true;
                    GameClient.CombatMenu.ApplyStageCode(1);
                    shopTab = new ShopTab(title, items, 107, TextStyle.PanelLeft);
                    shopTab.IsInteractive = false;
                    tabs.PushBack(shopTab);
                    // The list is bound before SelectedIndex is set to 0, so index 0 refers to the
                    // single shop tab when SelectTabAtCurrentIndex runs last.
                    GameClient.SecondaryTabs.BindTabListFirstAlt(tabs);
                    GameClient.SecondaryTabs.SelectedIndex = 0;
                    GameClient.SecondaryTabs.EnterIdleFromState(GameClient.MainGameScreen);
                    GameClient.SecondaryTabs.ActiveState = 1;
                    GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
                    return;
                }
                case 1: {
                    short entryCount = incoming.GetScheduleAlt().ReadInt16BigEndian();
                    ObjectList entries = new ObjectList();
                    for (int k = 0; k < entryCount; k++) {
                        short entryId = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        string name2 = incoming.GetScheduleAlt().ReadString();
                        string description2 = incoming.GetScheduleAlt().ReadString();
                        short entryIcon = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        SessionMessageHandler entry = new SessionMessageHandler(entryId, entryIcon, name2, description2);
                        // The marker byte is always consumed. Only a value of exactly 1 adds the
                        // marked line and sets Level to 1.
                        if (incoming.GetScheduleAlt().ReadSByte() == 1) {
                            entry.QueueTextLine(Strings.MarkedLabel, 1);
                            entry.Level = 1;
                        }
                        sbyte statCount = incoming.GetScheduleAlt().ReadSByte();
                        // A negative statCount reads no pairs, matching the option loop in case 0.
                        for (int l = 0; l < statCount; l++) {
                            sbyte stat2 = incoming.GetScheduleAlt().ReadSByte();
                            short value2 = incoming.GetScheduleAlt().ReadInt16BigEndian();
                            entry.EnqueueRequest(stat2, value2, ItemDescriptor.HundredCode, 1);
                        }
                        entries.PushBack(entry);
                    }
                    GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
                    ObjectList screens = new ObjectList();
                    GameClient.SecondaryTabs.IsFocused = true;
                    // The new screen is stored in SecondaryCombatMenu, and case 2 later acts on
                    // whatever this case last stored there.
                    GameClient.SecondaryCombatMenu = new CombatScreen(Strings.ListTitle, entries, 6, TextStyle.PanelLeft);
                    GameClient.SecondaryCombatMenu.CreateControls();
                    screens.PushBack(GameClient.SecondaryCombatMenu);
                    GameClient.SecondaryTabs.BindTabListFirstAlt(screens);
                    GameClient.SecondaryTabs.SelectedIndex = 0;
                    // Unlike the shop in case 0, this panel enters idle from ShopScreen rather
                    // than MainGameScreen.
                    GameClient.SecondaryTabs.EnterIdleFromState(GameClient.ShopScreen);
                    GameClient.SecondaryTabs.ActiveState = 1;
                    GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
                    return;
                }
                case 2: {
                    short vendorId = incoming.GetScheduleAlt().ReadInt16BigEndian();
                    // If SecondaryCombatMenu is null, this call throws and the catch below
                    // discards the packet.
                    GameClient.SecondaryCombatMenu.SelectOption(vendorId);
                    return;
                }
                case 3: {
                    // Step 0 opens a fresh spin screen and step 1 reports a spin result. Any other
                    // step returns without reading further.
                    sbyte step = incoming.GetScheduleAlt().ReadSByte();
                    if (step != 0) {
                        if (step != 1) {
                            return;
                        }
                        GameScreen3.ShowSecondaryPanel = false;
                        // Stars are read before the result id. The step 1 branch writes into
                        // playerData, which step 0 assigns, so a result arriving with no earlier
                        // step 0 throws and is discarded.
                        PotionSpinScreen.Instance.playerData.Stars = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        short resultId = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        // A result id of -1 means no badge: resultPending is cleared and no
                        // further byte is read. Otherwise one more signed byte is read for the
                        // badge. Both branches play the same effect and restart the spin with
                        // spinState 1 and tickCount 0.
                        if (resultId == -1) {
                            PotionSpinScreen.Instance.resultPending = false;
                            AudioManager.PlayEffectSlotShifted(48, AudioManager.MusicVolume);
                            PotionSpinScreen.Instance.spinState = 1;
                            PotionSpinScreen.Instance.tickCount = 0;
                        }
                        else {
                            PotionItem badge = new PotionItem(incoming.GetScheduleAlt().ReadSByte(), -1, resultId, "", 0);
                            PotionSpinScreen.Instance.selectedBadge = badge;
                            PotionSpinScreen.Instance.resultPending = true;
                            AudioManager.PlayEffectSlotShifted(48, AudioManager.MusicVolume);
                            PotionSpinScreen.Instance.spinState = 1;
                            PotionSpinScreen.Instance.tickCount = 0;
                        }
                    }
                    else {
                        short potionId = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        short level = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        sbyte position = incoming.GetScheduleAlt().ReadSByte();
                        short imageId = incoming.GetScheduleAlt().ReadInt16BigEndian();
                        // Step 0 reads potionId, level, position and imageId in that order, but
                        // the constructor takes position first.
                        PotionItem spinPotion = new PotionItem(position, potionId, level, false);
                        spinPotion.ImageId = imageId;
                        // Replacing Instance discards any spin in progress. playerData is set
                        // before EnterIdleFromState so the new screen has its data when shown.
                        PotionSpinScreen.Instance = new PotionSpinScreen();
                        PotionSpinScreen.Instance.playerData = spinPotion;
                        PotionSpinScreen.Instance.EnterIdleFromState(GameClient.MainGameScreen);
                        return;
                    }
                    break;
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Parses a DamageFloater from two ids, two strings and a list of shorts. It returns null if a
    /// read or the constructor throws. If AddLines throws after construction, the partly set-up
    /// object is still returned.
    /// </summary>
    public DamageFloater ReadRequest(CipherContext incoming) {
        DamageFloater result = null;
        try {
            short firstId = incoming.GetScheduleAlt().ReadInt16BigEndian();
            string name = incoming.GetScheduleAlt().ReadString();
            string name2 = incoming.GetScheduleAlt().ReadString();
            short secondId = incoming.GetScheduleAlt().ReadInt16BigEndian();
            // The count is an unsigned byte, so it runs 0 to 255. For example, a byte of 3 reads
            // three big-endian shorts, six bytes in all.
            short[] array = new short[incoming.GetScheduleAlt().ReadByte()];
            for (int i = 0; i < array.Length; i++) {
                array[i] = incoming.GetScheduleAlt().ReadInt16BigEndian();
            }
            result = new DamageFloater(firstId, secondId, name, name2, array);
            // Wrapped is set before AddLines, which is fed the floater's own Text.
            result.Wrapped = true;
            result.AddLines(result.Text);
        }
        catch (System.Exception) {
        }
        return result;
    }

    /// <summary>
    /// Reads a vendor id, a description and a signed-byte count of names, then stores the built
    /// start list as PendingDialog for later display.
    /// </summary>
    public void ApplyNameList(CipherContext incoming) {
        try {
            short vendorId = incoming.GetActiveSchedule().ReadInt16BigEndian();
            string description = incoming.GetScheduleMirror().ReadString();
            // A negative count makes the array constructor throw OverflowException. The catch then
            // leaves PendingDialog unchanged.
            string[] array = new string[(incoming.GetScheduleStaged().ReadSByte())];
            for (int i = 0; i < array.Length; i++) {
                array[i] = incoming.GetScheduleAux().ReadString();
            }
            GameClient.PendingDialog = GameClient.CreateStartList(array, description, vendorId);
        }
        catch (System.Exception) {
        }
    }

    /// <summary>
    /// Only subtype 0 is handled; other values are read and ignored. The notice is added or updated
    /// through AddOrUpdateSystem with the notice title.
    /// </summary>
    public void HandleNotice(CipherContext incoming) {
        try {
            if (incoming.GetActiveSchedule().ReadSByte() == 0) {
                short iconId = incoming.GetActiveSchedule().ReadInt16BigEndian();
                string msg = incoming.GetScheduleTail().ReadString();
                short maxSec = incoming.GetActiveSchedule().ReadInt16BigEndian();
                // The type defaults to 1 when nothing follows the duration, so shorter packets
                // without a type field still work.
                sbyte type = 1;
                if (incoming.GetScheduleTail().RemainingLength() > 0)
                {
                    type = incoming.GetScheduleMirror().ReadSByte();
                }
                ItemSlot.AddOrUpdateSystem(iconId, 2, msg, Strings.NoticeTitle, maxSec, type);
            }
        }
        catch (System.Exception) {
        }
    }

	/// <summary>
	/// Queues packets for later processing only while auto mode is active; otherwise they are
	/// dropped.
	/// </summary>
	public void QueueIncomingPacket(CipherContext incoming) {
		try {
			if (AutoPlayBot.IsAutoModeActive) {
				// In low-graphics mode, once more than 20 packets are queued, the entry at slot 1
				// is deleted before pushing. For example, 21 entries drop to 20 and the push
				// brings the queue back to 21.
				if (GameClient.IsLowGraphics && GameScreen.CommandQueue.CountNullSafe() > 20) {
					GameScreen.CommandQueue.DeleteSlot(1);
				}
                GameScreen.CommandQueue.PushBack(incoming);
			}
		} catch (System.Exception){}
	}

	/// <summary>
	/// The object count is captured before the command runs. If the command changes it while the
	/// item action menu is current, that menu's selection is clamped at the end.
	/// </summary>
	public void HandleWorldUpdate(CipherContext incoming) {
		try {
			int previousCount = Actor.ActiveObjects.CountWithFallback();
			sbyte command = incoming.GetSchedulePrimary().ReadSByte();
			switch (command) {
				case 5: {
					// Command 5 is a full refresh: the list is cleared and rebuilt. A negative
					// count leaves it empty.
					Actor.ActiveObjects.ClearAllEntries();
					sbyte count = incoming.GetScheduleTail().ReadSByte();
					for (int i = 0; i < count; i++) {
						ItemSlot slot = new ItemSlot(incoming.GetScheduleSpare().ReadInt16BigEndian());
						slot.SetTextAlt4(incoming.GetScheduleBase().ReadString(), incoming.GetScheduleView().ReadInt16BigEndian(), incoming.GetScheduleStaged().ReadSByte(), incoming.GetScheduleTail().ReadSByte());
						Actor.ActiveObjects.EnqueueItem(slot);
                    }
                    // Every actor of Kind 0 is checked against every slot. A slot whose MessageId
                    // equals the actor's ItemId2 takes that actor's position and slot.
                    for (int j = 0; j < GameScreen.ActorList.CountSafe(); j++) {
                        Actor3 actor = (Actor3)GameScreen.ActorList.GetEntryAt(j);
                        for (int k = 0; k < Actor.ActiveObjects.CountNodes(); k++) {
                            ItemSlot entry = (ItemSlot)Actor.ActiveObjects.GetItemAt(k);
                            if (entry.MessageId == actor.ItemId2 && actor.Kind == 0) {
                                entry.SetCoordinatesAlt4(actor.PositionX, actor.PositionY, actor.Slot);
                            }
                        }
                    }
					break;
                }
				case 1: {
					short vendorId = incoming.GetScheduleView().ReadInt16BigEndian();
					// Command 1 updates a slot in place or creates it. For example, vendor id 12
					// with no match appends a new slot, which raises the count and triggers the
					// clamp check below.
					ItemSlot slot = ItemSlot.FindByIdAt(vendorId, Actor.ActiveObjects);
					if (slot == null) {
						slot = new ItemSlot(vendorId);
						Actor.ActiveObjects.PushBack(slot);
					}
                    slot.SetTextAlt4(incoming.GetScheduleAlt().ReadString(), incoming.GetScheduleMirror().ReadInt16BigEndian(), incoming.GetScheduleSecondary().ReadSByte(), incoming.GetScheduleView().ReadSByte());
					// Only actors of Kind 0 with a matching ItemId2 give the slot coordinates.
					// With no match, the slot keeps its previous coordinates.
					for (int i = 0; i < GameScreen.ActorList.TotalCount (); i++) {
						Actor3 actor = (Actor3)GameScreen.ActorList.SelectAt (i);
						if (vendorId == actor.ItemId2 && actor.Kind == 0) {
                            slot.SetCoordinatesAlt5 (actor.PositionX, actor.PositionY, actor.Slot);
						}
					}
					break;
				}
				case 2: {
					// Command 2 removes the first slot with the given id. An unknown id changes
					// nothing.
					ItemSlot removed = ItemSlot.FindByIdInSlot(incoming.GetScheduleReserve().ReadInt16BigEndian(), Actor.ActiveObjects);
					if (removed != null) {
						Actor.ActiveObjects.RemoveFirstMatch(removed);
                    }
                    break;
				}
				case 3: {
					Actor.ActiveObjects.EmptyCollection();
					break;
				}
				case 0: {
					// Commands 0 and 7 leave ActiveObjects alone. They add or update a guild or
					// quest entry with its own title and fixed arguments.
					short vendorId2 = incoming.GetScheduleBase().ReadInt16BigEndian();
					string description = incoming.GetScheduleAlt().ReadString();
					ItemSlot.AddOrUpdateGuild (vendorId2, 0, description, Strings.GuildTitle, 1, 0);
                    break;
				}
				case 7: {
					short questId = incoming.GetScheduleSpare().ReadInt16BigEndian();
					string description2 = incoming.GetActiveSchedule().ReadString();
					ItemSlot.AddOrUpdateQuest (questId, 0, description2, Strings.QuestTitle, 0, 0);
					break;
				}
				// Unknown commands read nothing further and go straight to the count check.
				default:
					break;
			}
			// ReferenceEquals matches the current screen only when it is that exact shared
			// instance.
			if (Actor.ActiveObjects.CountDefault() != previousCount && object.ReferenceEquals(GameClient.CurrentScreen, ItemActionMenu.GetSharedInstance36())) {
				ItemActionMenu.GetSharedInstance19().ClampSelectionAfterRefresh();
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleDefaultPacket(CipherContext incoming) {
		// Packets without a dedicated handler are passed on as action updates against
		// Actor.EventList with the value 100.
		HandleActionUpdate(incoming, Actor.EventList, 100);
	}
}
