/*
 * Decodes server packets from a CipherContext and writes the results into static UI, player and
 * screen state. Each handler reads its fields in the exact order the sender wrote them, so adding,
 * dropping or reordering a read shifts every later field. Every handler except ApplyRowValues runs
 * inside a try whose catch discards the exception, so a short or malformed packet leaves any state
 * already assigned before the failure. HandleActionUpdate is the largest: an action byte selects
 * whether entries of one kind in the given ObjectList are replaced, upserted or removed, or
 * whether stats, currencies or ranges are refreshed; shared pending flags are then settled.
 */
using System;
using UnityEngine;

public partial class GamePacketHandler : FrameRenderer
{
		/// <summary>
		/// Builds an ItemSlot from the packet and opens a new OptionsMenu over the current screen;
		/// kind 4 and kind 5 carry extra trailing bytes.
		/// </summary>
		public void OpenBattleScreen(CipherContext packet, sbyte kind)
		{
			ItemSlot itemSlot = null;
			try
			{
				itemSlot = new ItemSlot(packet.GetScheduleAlt().ReadInt16Value());
				itemSlot.Layout = new Actor3();
				itemSlot.Layout.Label = packet.GetScheduleAlt().ReadString();
				itemSlot.Layout.Amount = packet.GetScheduleAlt().ReadInt32BigEndian();
				itemSlot.Layout.Slot = packet.GetScheduleAlt().ReadInt16Value();
				short placeX = packet.GetScheduleAlt().ReadInt16Value();
				short placeY = packet.GetScheduleAlt().ReadInt16Value();
				// The count comes from a signed byte, so a negative value throws when sizing the
				// array and the screen is never opened.
				sbyte count = packet.GetScheduleAlt().ReadRawSByte();
				short[] array = new short[count];
				for (sbyte b = 0; b < count; b += 1)
				{
					array[b] = packet.GetScheduleAlt().ReadInt16Value();
				}
				// Only indices 0, 1, 3 and 5 are used, so the packet must carry at least six
				// shorts or the index throws and the menu is abandoned; any extra shorts are read
				// and ignored.
				itemSlot.ApplyPlacementAlt4(placeX, placeY, array[1], array[3], array[5], array[0]);
				// Kind 4 and kind 5 both carry a tier byte, and kind 5 also carries a group byte
				// after it, so the tier read must stay first.
				if (kind == 4 || kind == 5)
				{
					itemSlot.Tier = packet.GetScheduleAlt().ReadRawSByte();
				}
				if (kind == 5)
				{
					itemSlot.Group = packet.GetScheduleAlt().ReadRawSByte();
				}
				// Replaces any earlier static instance and enters it from whatever screen is
				// current.
				OptionsMenu.Instance = new OptionsMenu(kind, itemSlot);
				OptionsMenu.Instance.EnterIdleFromState(GameClient.CurrentScreen);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Copies costs from row `row` of groupIdsSecond into the learned moves in list order,
		/// stopping after index 2, so at most three moves change; with two moves only two are set.
		/// There is no try here, so the caller must pass a valid row.
		/// </summary>
		private void ApplyRowValues(int row)
		{
			for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
			{
				((SkillInfo)Actor.LearnedMoves.LookupAt(i)).Cost = this.groupIdsSecond[row][i];
				if (i == 2)
				{
					break;
				}
			}
		}

		public void ReceiveCompressedData(CipherContext packet)
		{
			try
			{
				// The buffer is sized to the bytes still remaining in the packet, so the whole
				// tail of the packet is handed to the animation parser.
				sbyte[] data = new sbyte[packet.GetScheduleSecondary().RemainingLength()];
				packet.GetScheduleAux().FillBuffer(ref data);
				AnimatedSprite2.ParseAnimationData(data, false);
			}
			catch (Exception ex)
			{
			}
		}

		private void LoadDataNameMap(CipherContext packet)
		{
			try
			{
				// A length-prefixed blob: a big-endian 32-bit length followed by that many bytes.
				sbyte[] array = new sbyte[packet.GetScheduleAlt().ReadInt32BigEndian()];
				packet.GetScheduleAlt().FillBuffer(ref array);
				TileMap.ReadMapNamesV2(new AssetReader(new BytePayload(array)), true);
				// Saving comes after parsing, so a blob that fails to parse jumps to the catch and
				// is never written to "dataNameMap".
				ClientSession.SaveMainFile(array, "dataNameMap");
			}
			catch (Exception ex)
			{
			}
		}

		public void HandleEffectEvent(CipherContext packet, int target)
		{
			try
			{
				sbyte effectType = packet.GetScheduleAlt().ReadRawSByte();
				short x = packet.GetScheduleAlt().ReadInt16Value();
				short y = packet.GetScheduleAlt().ReadInt16Value();
				string text = packet.GetScheduleAlt().ReadString();
				string text2 = packet.GetScheduleAlt().ReadString();
				// The server timestamp is made relative to the last sync; for example, a timestamp
				// of 5000 with LastSyncTime 4200 gives 800.
				long num = packet.GetScheduleAlt().ReadInt64BigEndian() - GameClient.LastSyncTime;
				// Targets 0 and 1 reach the same chat call; any other target still consumes the
				// fields but shows nothing.
				switch (target)
				{
				case 0:
					GameClient.ListMenuScreen.ListPane.OnChatMessage(x, y, text, text2, effectType, num);
					break;
				case 1:
					GameClient.ListMenuScreen.ListPane.OnChatMessage(x, y, text, text2, effectType, num);
					break;
				}
			}
			catch (Exception ex)
			{
			}
		}

		public void HandleMailList(CipherContext packet)
		{
			try
			{
				ItemGridPanel panel = new ItemGridPanel();
				string text = packet.GetScheduleAlt().ReadString();
				string text2 = packet.GetScheduleAlt().ReadString();
				// Always empty; it fills the third argument of BuildPanelPageC.
				string text3 = "";
				int num = packet.GetScheduleAlt().ReadRawSByte();
				Actor2[] array = new Actor2[num];
				for (int i = 0; i < num; i++)
				{
					sbyte entryKind = packet.GetScheduleAlt().ReadRawSByte();
					string text4 = packet.GetScheduleAlt().ReadString();
					short icon = packet.GetScheduleAlt().ReadInt16Value();
					sbyte tier = packet.GetScheduleAlt().ReadRawSByte();
					// The loop index becomes the entry id, and the tier passed here is then
					// overwritten by the second tier byte read below.
					array[i] = new Actor2((short)i, entryKind, text4, 0, 0, icon, tier);
					array[i].Lives = packet.GetScheduleAlt().ReadInt16Value();
					array[i].Tier = packet.GetScheduleAlt().ReadRawSByte();
				}
				panel.BuildPanelPageC(0, text, text3, array, 0, text2, null);
				GameClient.SetOverlayDialog(panel);
			}
			catch (Exception ex)
			{
			}
		}

		public void HandleSkillGroups(CipherContext packet)
		{
			try
			{
				sbyte count = packet.GetScheduleAlt().ReadRawSByte();
				ElementNode[] array = new ElementNode[count];
				// Each group is laid out as name, two shorts, an entry count byte, and then that
				// many pairs of a byte and a big-endian int32.
				for (int i = 0; i < count; i++)
				{
					string text = packet.GetScheduleAlt().ReadString();
					short first = packet.GetScheduleAlt().ReadInt16Value();
					short second = packet.GetScheduleAlt().ReadInt16Value();
					ConfigEntry[] array2 = new ConfigEntry[(packet.GetScheduleAlt().ReadRawSByte())];
					for (int j = 0; j < array2.Length; j++)
					{
						array2[j] = new ConfigEntry(packet.GetScheduleAlt().ReadRawSByte(), packet.GetScheduleAlt().ReadInt32BigEndian());
					}
					array[i] = new ElementNode((sbyte)i, first, second, text, array2);
				}
				// The panel is reset only after every group has parsed, so a failure partway
				// leaves the previous entries in place.
				BackgroundSelectPanel.ResetEntries(array);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// `source` selects which player fields actions 3 and 6 touch (99 or 100), and with 100 it
		/// also enables slot cleanup and the cooldown check at the end.
		/// </summary>
		public void HandleActionUpdate(CipherContext packet, ObjectList items, sbyte source)
		{
			try
			{
				sbyte action = packet.GetScheduleAlt().ReadRawSByte();
				sbyte itemKind = packet.GetScheduleAlt().ReadRawSByte();
				switch (action)
				{
				case 0:
				{
					// Existing entries of this kind are removed before the count is read, so a
					// failure partway through the loop leaves a partly filled list.
					GameItem.RemoveItemsByKind(itemKind, items);
					sbyte count = packet.GetScheduleAlt().ReadRawSByte();
					bool flag = false;
					// Kinds 3, 4, 5, 7 and 8 have readers; any other kind is cleared and its count
					// consumed, but no entries are read.
					switch (itemKind)
					{
					case 3:
						for (int i = 0; i < count; i++)
						{
							BattleMoveAnimation moveItem = ReadItemData(packet, flag);
							// A null entry is skipped and the loop goes on to the next one.
							if (moveItem != null)
							{
								items.PushBack(moveItem);
							}
						}
						break;
					case 4:
					case 8:
						for (int j = 0; j < count; j++)
						{
							PotionItem potion = CreateItem(packet, flag, itemKind);
							if (potion != null)
							{
								items.PushBack(potion);
							}
						}
						break;
					case 5:
						for (int k = 0; k < count; k++)
						{
							ScriptCommand command = ReadCharacterStatus(packet);
							if (command != null)
							{
								items.PushBack(command);
							}
						}
						break;
					case 7:
						for (int l = 0; l < count; l++)
						{
							SkillEntry skillEntry = ReadSkillEntry(packet, flag);
							if (skillEntry != null)
							{
								items.PushBack(skillEntry);
							}
						}
						break;
					}
					break;
				}
				case 1:
				{
					bool flag2 = false;
					switch (itemKind)
					{
					case 4:
					case 8:
					{
						PotionItem potion2 = CreateItem(packet, flag2, itemKind);
						if (potion2 == null)
						{
							// Returning here skips the reload flag and all the post-processing
							// below.
							return;
						}
						GameItem existing = GameItem.FindItemByKindE(itemKind, potion2.ItemId2, items);
						if (existing == null)
						{
							items.PushBack(potion2);
						}
						else
						{
							// An entry with a matching kind and id is replaced in place, so it
							// keeps its position in the list.
							items.ModifyAt(potion2, items.FindIndexOf(existing));
						}
						break;
					}
					case 5:
					{
						ScriptCommand command2 = ReadCharacterStatus(packet);
						if (command2 == null)
						{
							return;
						}
						GameItem existing2 = GameItem.FindItemByKindE(itemKind, command2.ItemId2, items);
						if (existing2 == null)
						{
							items.PushBack(command2);
						}
						else
						{
							items.ModifyAt(command2, items.FindIndexOf(existing2));
						}
						break;
					}
					case 7:
					{
						SkillEntry skillEntry2 = ReadSkillEntry(packet, flag2);
						if (skillEntry2 == null)
						{
							return;
						}
						GameItem existing3 = GameItem.FindItemByKindE(itemKind, skillEntry2.ItemId2, items);
						if (existing3 == null)
						{
							items.PushBack(skillEntry2);
						}
						else
						{
							items.ModifyAt(skillEntry2, items.FindIndexOf(existing3));
						}
						break;
					}
					case 3:
					{
						BattleMoveAnimation moveItem2 = ReadItemData(packet, flag2);
						if (moveItem2 == null)
						{
							return;
						}
						GameItem existing4 = GameItem.FindItemByKindE(itemKind, moveItem2.ItemId2, items);
						if (existing4 == null)
						{
							items.PushBack(moveItem2);
						}
						else
						{
							items.ModifyAt(moveItem2, items.FindIndexOf(existing4));
						}
						break;
					}
					}
					// Set after every upsert, including kinds with no matching case.
					ShopInventoryPanel.ReloadPending = true;
					break;
				}
				case 2:
				{
					short itemId = packet.GetScheduleAlt().ReadInt16Value();
					GameItem removed = GameItem.FindItemByKindE(itemKind, itemId, items);
					if (removed != null)
					{
						// Stars and Enabled are reset on the removed object before it is unlinked.
						removed.Stars = 0;
						removed.Enabled = true;
						items.UnlinkItem(removed);
					}
					// Only a kind 4 removal with source 100 clears action slots that still point
					// at the removed id.
					if (source == 100 && itemKind == 4)
					{
						for (int m = 0; m < Actor.ActionSlots.Length; m++)
						{
							for (int n = 0; n < Actor.ActionSlots[m].Length; n++)
							{
								Occupant occupant = Actor.ActionSlots[m][n];
								if (occupant.Terminal != null && occupant.Terminal.ItemId2 == itemId)
								{
									occupant.Terminal = null;
								}
							}
						}
					}
					if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
					{
						GameClient.MainMenuTabs.RefreshCurrentTab();
					}
					break;
				}
				case 3:
				{
					// Layout: int64 and int32, then (for source 100 only) two shorts and four
					// signed bytes, then coins, gems and top-up points as int32s for every source.
					long expValue = packet.GetScheduleAlt().ReadInt64BigEndian();
					int expLevel = packet.GetScheduleAlt().ReadInt32BigEndian();
					if (source == 99)
					{
						Actor.ChaseTimer = expValue;
						Actor.RetreatCount = expLevel;
					}
					else if (source == 100)
					{
						bool flag3 = false;
						short healBonus = packet.GetScheduleAlt().ReadInt16Value();
						// Called before the player fields are overwritten, so Player still holds
						// the old values when ShowStatDeltas runs.
						this.ShowStatDeltas(expValue, expLevel, healBonus);
						GameScreen.Player.Exp = expValue;
						GameScreen.Player.ExpLevel = expLevel;
						Actor.HealBonus = healBonus;
						Actor.CritBonus = packet.GetScheduleAlt().ReadInt16Value();
						sbyte speed = packet.GetScheduleAlt().ReadRawSByte();
						// Speed is compared before it is stored; the resist byte sits between
						// speed and defense in the packet, so these reads must stay in this order.
						if (speed != Actor.SpeedBonus)
						{
							flag3 = true;
						}
						Actor.ResistBonus = packet.GetScheduleAlt().ReadRawSByte();
						Actor.SpeedBonus = speed;
						sbyte defense = packet.GetScheduleAlt().ReadRawSByte();
						if (defense != Actor.DefenseBonus)
						{
							flag3 = true;
						}
						Actor.DefenseBonus = defense;
						Actor.EvadeBonus = packet.GetScheduleAlt().ReadRawSByte();
						// A change in speed or defense sets ShakeDelay to 40 and HeaderY to 1.
						if (flag3)
						{
							GameScreen3.ShakeDelay = 40;
							GameScreen3.HeaderY = 1;
						}
					}
					int coins = packet.GetScheduleAlt().ReadInt32BigEndian();
					if (coins != GameScreen.Player.Coins && GameClient.StatusScreen != null && GameClient.CurrentScreen == GameClient.StatusScreen)
					{
						// The delta text carries its sign: old 120 and new 150 give "+30", while
						// old 150 and new 120 give "-30". It shows only while the status screen is
						// current.
						TabScreen.SendTabPing((GameScreen.Player.Coins <= coins) ? ("+" + (coins - GameScreen.Player.Coins).ToString()) : ("-" + (GameScreen.Player.Coins - coins).ToString()), TextStyle.StatsPanelX - 20, TextStyle.StatsPanelPadding + 36, 10, FrameRenderer.TextureFrame16, 7);
					}
					// Stored after the comparison, because the delta needs the old value.
					GameScreen.Player.Coins = coins;
					int gems = packet.GetScheduleAlt().ReadInt32BigEndian();
					// The gem delta shows only while the auction screen is current.
					if (gems != GameScreen.Player.Gems && GameClient.CurrentScreen == AuctionScreen2.Instance)
					{
						AuctionScreen2.QueueBuyRequest((GameScreen.Player.Gems <= gems) ? ("+" + (gems - GameScreen.Player.Gems).ToString()) : ("-" + (GameScreen.Player.Gems - gems).ToString()), TextStyle.StatsPanelX - 10, TextStyle.StatsPanelPadding + 36, 10, FrameRenderer.TextureFrame16, 8);
					}
					GameScreen.Player.Gems = gems;
					int topUpPoints = packet.GetScheduleAlt().ReadInt32BigEndian();
					// The top-up delta shows only on the auction screen, yet it is sent through
					// TabScreen.
					if (topUpPoints != GameScreen.Player.TopUpPoints && GameClient.CurrentScreen == AuctionScreen2.Instance)
					{
						string text = "";
						text = ((GameScreen.Player.TopUpPoints <= topUpPoints) ? ("+" + (topUpPoints - GameScreen.Player.TopUpPoints).ToString()) : ("-" + (GameScreen.Player.TopUpPoints - topUpPoints).ToString()));
						RuntimeUtils.LogEntry("Add effect num diemNap " + text);
						TabScreen.SendTabPing(text, TextStyle.StatsPanelX - 20, TextStyle.StatsPanelPadding + 36, 10, FrameRenderer.TextureFrame16, 9);
					}
					GameScreen.Player.TopUpPoints = topUpPoints;
					break;
				}
				case 6:
					if (source == 99)
					{
						// With source 99 the attack range is stored and pushed to every tab whose
						// StyleId is 7, but only while MainMenuTabs is the current screen.
						Actor.AttackRange = packet.GetScheduleAlt().ReadInt16Value();
						if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
						{
							for (int num = 0; num < GameClient.MainMenuTabs.TabsList.CountNullSafe(); num++)
							{
								TextStyle textStyle = (TextStyle)GameClient.MainMenuTabs.TabsList.LookupAt(num);
								if (textStyle.StyleId == 7)
								{
									textStyle.DisplayValue = Actor.AttackRange;
								}
							}
						}
					}
					else if (source == 100)
					{
						Actor.AggroRange = packet.GetScheduleAlt().ReadInt16Value();
						GameClient.MainMenuTabs.SelectedTab.SetPageCount(Actor.AggroRange);
					}
					break;
				}
				// Set for every action that gets here without returning early, including
				// unrecognised ones.
				TabScreen.RefreshPending = true;
				if (source == 100 && Actor.IsCoolingDown)
				{
					// Cooldown ends once the event list holds fewer entries than AggroRange; for
					// example, AggroRange 20 with 19 events clears it.
					if (Actor.EventList.CountNullSafe() < Actor.AggroRange)
					{
						Actor.IsCoolingDown = false;
					}
				}
				if (ShopInventoryPanel.ReloadPending)
				{
					// The pending reload is consumed only while MainMenuTabs is current; otherwise
					// the flag stays set.
					if (GameClient.CurrentScreen == GameClient.MainMenuTabs || GameClient.CurrentScreen == GameClient.MainMenuTabs)
					{
						items = GameItem.SortItemsByKind(items);
						ShopInventoryPanel.ReloadPending = false;
					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		public void HandleMapUpdate(CipherContext packet)
		{
			try
			{
				sbyte step = packet.GetScheduleReserve().ReadRawSByte();
				// Every step except 4 makes sure a BattleScene2 exists before the switch uses it.
				if (step != 4)
				{
					if (BattleScene2.Instance == null)
					{
						BattleScene2.Instance = new BattleScene2(0, -1);
					}
				}
				switch (step)
				{
				case 0:
				{
					short itemId = packet.GetKeySchedule().ReadInt16Value();
					sbyte kind = packet.GetScheduleSpare().ReadSByteValue();
					short amount = packet.GetScheduleView().ReadInt16BigEndian();
					GameItem found = GameItem.FindItemByKind(kind, itemId, Actor.EventList);
					if (found != null)
					{
						sbyte level = found.Level;
						// The stored level is kept only for kind 4; any other kind gets level 7.
						if (kind != 4)
						{
							level = 7;
						}
						GameItem copy = new GameItem(kind, found.ItemId2, found.ImageId, amount, level, found.Enhancement);
						AutoUpgradePanel.ItemSlots[0] = copy;
						// Choosing the first item clears the second slot.
						AutoUpgradePanel.ItemSlots[1] = null;
					}
					break;
				}
				case 1:
				{
					string messageText = packet.GetSchedulePrimary().ReadString();
					// The message is set even when the item is not found.
					BattleScene2.Instance.MessageText = messageText;
					short itemId2 = packet.GetSchedulePrimary().ReadInt16Value();
					sbyte kind2 = packet.GetActiveSchedule().ReadSByte();
					short amount2 = packet.GetScheduleHandle().ReadInt16BigEndian();
					GameItem found2 = GameItem.FindItemByKindC(kind2, itemId2, Actor.EventList);
					if (found2 != null)
					{
						sbyte level2 = found2.Level;
						// In this step the level is kept only when kind2 is 6; otherwise it is 7.
						if (kind2 != 6)
						{
							level2 = 7;
						}
						GameItem copy2 = new GameItem(found2.Kind, found2.ItemId2, found2.ImageId, amount2, level2, found2.Enhancement);
						AutoUpgradePanel.ItemSlots[1] = copy2;
						// Expects slot 0 to be already filled by step 0.
						AutoUpgradePanel.ItemSlots[0].Enabled = true;
						BattleScene2.Instance.Phase = 1;
					}
					break;
				}
				case 3:
					// Step 3 replaces any existing scene with mode 1 and enters it from the
					// current screen.
					BattleScene2.Instance = new BattleScene2(1, -1);
					BattleScene2.Instance.EnterAttackFromState(GameClient.CurrentScreen);
					break;
				case 2:
					GameClient.ShowMessage(packet.GetScheduleReserve().ReadString());
					break;
				}
			}
			catch (Exception ex)
			{
			}
		}

		public void HandleTipMessage(CipherContext packet)
		{
			try
			{
				// The string is passed on unchanged.
				GameLauncher.HandleEmptyMessage(packet.GetScheduleAlt().ReadString());
			}
			catch (Exception ex)
			{
			}
		}

		public void HandleLocalizedText(CipherContext packet)
		{
			try
			{
				string text = packet.GetScheduleAlt().ReadString();
				// TranslationPairs is scanned entry by entry; when an entry matches, the entry
				// after it replaces the text, and with no match the text stays as sent.
				for (int i = 0; i < Strings.TranslationPairs.Length; i++)
				{
					if (text.CompareTo(Strings.TranslationPairs[i]) == 0)
					{
						text = Strings.TranslationPairs[i + 1];
						break;
					}
				}
				LobbyPanel.SetStatusScene(Strings.LoadingPrefix + text);
				// The progress bar starts at 0, using the short that follows the string.
				LobbyPanel.SetProgressAndShowBar(0, packet.GetScheduleAlt().ReadInt16Value());
			}
			catch (Exception ex)
			{
			}
		}
}
