public partial class GamePacketHandler : FrameRenderer {
    /// <summary>
    /// Dispatches on the leading signed byte: 0 builds a shop tab, 1 an option list, 2 selects in
    /// that list, 3 drives the potion spin. Other values do nothing. Any failed read is swallowed,
    /// so a short message can leave screens half built.
    /// </summary>
    public void HandleRoomCommand(CipherContext CMNAHNEEPNF) {
        try {
            sbyte command = CMNAHNEEPNF.GetScheduleAlt().ReadSByte();
            switch (command) {
                case 0: {
                    string title = CMNAHNEEPNF.GetScheduleAlt().ReadString();
                    short count = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                    ObjectList items = new ObjectList();
                    // A negative count skips the loop, which leaves an empty shop tab.
                    for (int i = 0; i < (int)count; i++) {
                        short itemId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        string name = CMNAHNEEPNF.GetScheduleAlt().ReadString();
                        string description = CMNAHNEEPNF.GetScheduleAlt().ReadString();
                        short icon = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        string extraText = CMNAHNEEPNF.GetScheduleAlt().ReadString();
                        PotionItem potion = new PotionItem(itemId, icon, name, description, 0);
                        sbyte optionCount = CMNAHNEEPNF.GetScheduleAlt().ReadSByte();
                        for (int j = 0; j < (int)optionCount; j++) {
                            sbyte stat = CMNAHNEEPNF.GetScheduleAlt().ReadSByte();
                            short value = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                            // The signed stat byte is widened to short. Negative codes keep their
                            // sign.
                            potion.AddOption((short)stat, (int) value, ItemDescriptor.HundredCode, (sbyte)1);
                        }
                        if (potion != null) {
                            if (extraText != "") {
                                potion.EnqueueRequest(extraText, (sbyte)5);
                            }
                            // Days take priority over hours; at most one time-left line is added.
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
                    // Each message replaces the active tab screen with a new one holding a single
                    // tab.
                    GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
                    ObjectList tabs = new ObjectList();
                    GameClient.ActiveTabScreen.IsFocused = true;
                    GameClient.MainCombatScreen.ApplyStageCode(1);
                    shopTab = new ShopTab(title, items, 107, TextStyle.Normal);
                    shopTab.IsInteractive = false;
                    tabs.PushBack(shopTab);
                    GameClient.ActiveTabScreen.BindTabListFirstAlt(tabs);
                    // The index is set to 0 before selection so the only tab is the one shown.
                    GameClient.ActiveTabScreen.SelectedIndex = 0;
                    GameClient.ActiveTabScreen.EnterIdleFromState(GameClient.HomeScreen);
                    GameClient.ActiveTabScreen.ActiveState = 1;
                    GameClient.ActiveTabScreen.SelectTabAtCurrentIndex();
                    return;
                }
                case 1: {
                    short entryCount = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                    ObjectList entries = new ObjectList();
                    for (int k = 0; k < (int)entryCount; k++) {
                        short entryId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        string name2 = CMNAHNEEPNF.GetScheduleAlt().ReadString();
                        string description2 = CMNAHNEEPNF.GetScheduleAlt().ReadString();
                        short entryIcon = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        SessionMessageHandler entry = new SessionMessageHandler(entryId, entryIcon, name2, description2);
                        // Only the value 1 marks an entry; any other byte leaves it unmarked.
                        if (CMNAHNEEPNF.GetScheduleAlt().ReadSByte() == 1) {
                            entry.QueueTextLine(Strings.MarkedLabel, 1);
                            entry.Level = 1;
                        }
                        sbyte statCount = CMNAHNEEPNF.GetScheduleAlt().ReadSByte();
                        for (int l = 0; l < (int)statCount; l++) {
                            sbyte stat2 = CMNAHNEEPNF.GetScheduleAlt().ReadSByte();
                            short value2 = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                            entry.AddOption((short)stat2, (int) value2, ItemDescriptor.HundredCode, (sbyte)1);
                        }
                        entries.PushBack(entry);
                    }
                    GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
                    ObjectList screens = new ObjectList();
                    GameClient.ActiveTabScreen.IsFocused = true;
                    // Stored on the client so a later case 2 message can select in this same
                    // screen.
                    GameClient.SecondaryCombatMenu = new CombatScreen(Strings.ListTitle, entries, 6, TextStyle.PanelLeft);
                    GameClient.OptionScreen.CreateControls();
                    screens.PushBack(GameClient.OptionScreen);
                    GameClient.ActiveTabScreen.BindTabListFirstAlt(screens);
                    GameClient.ActiveTabScreen.SelectedIndex = 0;
                    GameClient.ActiveTabScreen.EnterIdleFromState(GameClient.ShopScreen);
                    GameClient.ActiveTabScreen.ActiveState = 1;
                    GameClient.ActiveTabScreen.SelectTabAtCurrentIndex();
                    return;
                }
                case 2: {
                    short vendorId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                    // This relies on case 1 having created the option screen first. Without it the
                    // call fails inside the catch and nothing happens.
                    GameClient.OptionScreen.SelectOption(vendorId);
                    return;
                }
                case 3: {
                    // Step 0 opens a fresh spin screen; step 1 delivers the result and assumes
                    // step 0 already created the instance. Any other step is ignored.
                    sbyte step = CMNAHNEEPNF.GetScheduleAlt().ReadSByte();
                    if (step != 0) {
                        if (step != 1) {
                            return;
                        }
                        GameScreen3.ShowSecondaryPanel = false;
                        // The star count comes before the result id in the message, so these two
                        // reads must stay in this order.
                        PotionSpinScreen.Instance.playerData.Stars = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        short resultId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        // -1 means no badge. Both branches restart the spin animation from step 1
                        // with the timer at zero.
                        if (resultId == -1) {
                            PotionSpinScreen.Instance.resultPending = false;
                            AudioManager.PlayEffectSlotShifted(48, AudioManager.MusicVolume);
                            PotionSpinScreen.Instance.spinStep = 1;
                            PotionSpinScreen.Instance.spinTimer = 0;
                        }
                        else {
                            // The extra signed byte is present only when a badge id follows, so it
                            // is read inside this branch and never for -1.
                            PotionItem badge = new PotionItem(CMNAHNEEPNF.GetScheduleAlt().ReadSByte(),(short)-1, resultId, "", 0);
                            PotionSpinScreen.Instance.selectedBadge = badge;
                            PotionSpinScreen.Instance.resultPending = true;
                            AudioManager.PlayEffectSlotShifted(48, AudioManager.MusicVolume);
                            PotionSpinScreen.Instance.spinStep = 1;
                            PotionSpinScreen.Instance.spinTimer = 0;
                        }
                    }
                    else {
                        short potionId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        short level = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        sbyte position = CMNAHNEEPNF.GetScheduleAlt().ReadSByte();
                        short imageId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
                        PotionItem spinPotion = new PotionItem(position, potionId, level, false);
                        spinPotion.ImageId = imageId;
                        // A new spin screen replaces any previous one on every step 0.
                        PotionSpinScreen.Instance = new PotionSpinScreen();
                        PotionSpinScreen.Instance.playerData = spinPotion;
                        PotionSpinScreen.Instance.EnterIdleFromState(GameClient.HomeScreen);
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
    /// Returns null when any read fails, so callers must check the result.
    /// </summary>
    public DamageFloater ReadRequest(CipherContext CMNAHNEEPNF) {
        DamageFloater result = null;
        try {
            short firstId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
            string name = CMNAHNEEPNF.GetScheduleAlt().ReadString();
            string name2 = CMNAHNEEPNF.GetScheduleAlt().ReadString();
            short secondId = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
            // The length comes from an unsigned byte, so it ranges from 0 to 255 and is never
            // negative.
            short[] array = new short[CMNAHNEEPNF.GetScheduleAlt().ReadByte()];
            for (int i = 0; i < array.Length; i++) {
                array[i] = CMNAHNEEPNF.GetScheduleAlt().ReadShort();
            }
            result = new DamageFloater(firstId, secondId, name, name2, array);
            // Wrapping is set before the text is split into lines.
            result.Wrapped = true;
            result.AddLines(result.Text);
        }
        catch (System.Exception) {
        }
        return result;
    }

    public void ApplyNameList(CipherContext CMNAHNEEPNF) {
        try {
            short vendorId = CMNAHNEEPNF.GetActiveSchedule().ReadInt16();
            string description = CMNAHNEEPNF.GetScheduleMirror().ReadText();
            // The count is signed. A negative value makes the array allocation throw, and the
            // catch skips the dialog.
            string[] array = new string[(int)CMNAHNEEPNF.GetScheduleStaged().ReadSByte()];
            for (int i = 0; i < array.Length; i++) {
                array[i] = CMNAHNEEPNF.GetScheduleAux().ReadText();
            }
            GameClient.PendingDialog = GameClient.CreateChoiceDialog(array, description, vendorId);
        }
        catch (System.Exception) {
        }
    }

    public void HandleNotice(CipherContext CMNAHNEEPNF) {
        try {
            // Only subtype 0 shows a notice. Other subtypes are read and ignored.
            if (CMNAHNEEPNF.GetActiveSchedule().ReadSByte() == 0) {
                short iconId = CMNAHNEEPNF.GetActiveSchedule().ReadShort();
                string msg = CMNAHNEEPNF.GetScheduleTail().ReadUtf();
                short maxSec = CMNAHNEEPNF.GetActiveSchedule().ReadInt16();
                sbyte type = 1;
                // If the message ends after the seconds field, type stays 1. A trailing byte, when
                // present, overrides it.
                if (CMNAHNEEPNF.GetScheduleTail().Available() > 0)
                {
                    type = CMNAHNEEPNF.GetScheduleMirror().ReadKind();
                }
                ItemSlot.AddOrUpdateSystem((int) iconId, 2, msg, Strings.NoticeTitle, maxSec, type);
            }
        }
        catch (System.Exception) {
        }
    }

	/// <summary>
	/// Messages are queued only while auto mode is on; otherwise they are dropped. In low graphics,
	/// once more than 20 are queued, the entry at index 1 is removed before the push. For example,
	/// 21 queued becomes 20 and then 21 again, so the first entry survives and the queue stays at
	/// 21.
	/// </summary>
	public void QueueIncomingPacket(CipherContext CMNAHNEEPNF) {
		try {
			if (AutoPlayBot.IsAutoModeActive) {
				if (GameClient.IsLowGraphics && GameScreen.CommandQueue.CountNullSafe() > 20) {
					GameScreen.CommandQueue.DeleteSlot(1);
				}
                GameScreen.CommandQueue.PushBack(CMNAHNEEPNF);
			}
		} catch (System.Exception){}
	}

	public void HandleWorldUpdate(CipherContext CMNAHNEEPNF) {
		try {
			// The count is taken before the update so the menu check at the end can tell whether
			// the list changed size.
			int previousCount = Actor.ActiveObjects.CountWithFallback();
			sbyte command = CMNAHNEEPNF.GetSchedulePrimary().ReadCode();
			switch (command) {
				case 5: {
					// A full replace: the list is cleared, refilled, and then entries whose id
					// matches a kind-0 actor get that actor's position.
					Actor.ActiveObjects.ClearAllEntries();
					sbyte count = CMNAHNEEPNF.GetScheduleTail().ReadSByte();
					for (int i = 0; i < (int)count; i++) {
						ItemSlot slot = new ItemSlot(CMNAHNEEPNF.GetScheduleSpare().ReadShort());
						// C# evaluates arguments left to right, so the fields are read in the
						// order written: text, short, sbyte, sbyte. Reordering the arguments
						// changes the wire layout.
						slot.SetTextAlt4(CMNAHNEEPNF.GetScheduleBase().ReadUtf(), CMNAHNEEPNF.GetScheduleView().ReadInt16(), CMNAHNEEPNF.GetScheduleStaged().ReadSByte(), CMNAHNEEPNF.GetScheduleTail().ReadSByte());
						Actor.ActiveObjects.EnqueueItem(slot);
                    }
                    for (int j = 0; j < GameScreen.ActorList.CountSafe(); j++) {
                        Actor3 actor = (Actor3)GameScreen.ActorList.GetEntryAt(j);
                        for (int k = 0; k < Actor.ActiveObjects.CountNodes(); k++) {
                            ItemSlot entry = (ItemSlot)Actor.ActiveObjects.GetItemAt(k);
                            if (entry.MessageId == (int)actor.ItemId2 && (int)actor.Kind == 0) {
                                entry.SetCoordinatesAlt4((int)actor.PositionX, (int)actor.PositionY, (int)actor.Slot);
                            }
                        }
                    }
					break;
                }
				case 1: {
					short vendorId = CMNAHNEEPNF.GetScheduleView().ReadInt16();
					// If an entry with this id exists it is updated in place. Otherwise a new one
					// is appended.
					ItemSlot slot = ItemSlot.FindByIdAt((int)vendorId, Actor.ActiveObjects);
					if (slot == null) {
						slot = new ItemSlot(vendorId);
						Actor.ActiveObjects.PushBack(slot);
					}
                    slot.SetTextAlt4(CMNAHNEEPNF.GetScheduleAlt().ReadText(), CMNAHNEEPNF.GetScheduleMirror().ReadShort(), CMNAHNEEPNF.GetScheduleSecondary().ReadSByte(), CMNAHNEEPNF.GetScheduleView().ReadCode());
					for (int i = 0; i < GameScreen.ActorList.TotalCount (); i++) {
						Actor3 actor = (Actor3)GameScreen.ActorList.SelectAt (i);
						if (vendorId == actor.ItemId2 && (int)actor.Kind == 0) {
                            slot.SetCoordinatesAlt5 ((int)actor.PositionX, (int)actor.PositionY, (int)actor.Slot);
						}
					}
					break;
				}
				case 2: {
					// An id that is not in the list is ignored.
					ItemSlot removed = ItemSlot.FindByIdInSlot((int)CMNAHNEEPNF.GetScheduleReserve().ReadShort(), Actor.ActiveObjects);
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
					short vendorId2 = CMNAHNEEPNF.GetScheduleBase().ReadInt16();
					string description = CMNAHNEEPNF.GetScheduleAlt().ReadString();
					ItemSlot.AddOrUpdateGuild ((int)vendorId2, 0, description, Strings.GuildTitle, 1, (sbyte)0);
                    break;
				}
				case 7: {
					short questId = CMNAHNEEPNF.GetScheduleSpare().ReadShort();
					string description2 = CMNAHNEEPNF.GetActiveSchedule().ReadString();
					ItemSlot.AddOrUpdateQuest ((int)questId, 0, description2, Strings.QuestTitle, (sbyte)0, (sbyte)0);
					break;
				}
				default:
					break;
			}
			// When the list grows or shrinks while the item action menu is the current screen, the
			// menu's selection is adjusted to the new size.
			if (Actor.ActiveObjects.CountDefault() != previousCount && object.ReferenceEquals(GameClient.CurrentScreen, ItemActionMenu.GetSharedInstance36())) {
				ItemActionMenu.GetSharedInstance19().ClampSelectionAfterSort();
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleDefaultPacket(CipherContext CMNAHNEEPNF) {
		HandleActionUpdate(CMNAHNEEPNF, Actor.EventList, 100);
	}
}
