/*
 * Decodes server messages from a CipherContext and applies them to client state: the upgrade panel
 * and its item slots, item records, actor states and death effects, level-up labels, frame
 * indices, timers, world settings, a dice minigame panel, the world-entry sequence and an NPC shop
 * panel. Each handler reads its fields in a fixed order, so the wire layout is set by the order of
 * the Read calls. AutoUpgradePanel.Instance, AutoUpgradePanel.ItemSlots and SicBoPanel.Instance
 * are static and carry over between messages. Most handlers catch and discard every exception, so
 * a short or malformed message can leave state partly updated.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// Reads a subtype byte and switches on it. Subtypes 2 to 6 and 14 dereference
	/// AutoUpgradePanel.Instance, which the check below makes non-null for every subtype except 7.
	/// </summary>
	public void HandleDialogPacket2(CipherContext message)
	{
		try
		{
			sbyte list = message.GetScheduleAlt().ReadSByte();
			RuntimeUtils.LogEntry("nhan type upgrade dial =" + list.ToString());
			// Creates the panel lazily for any subtype but 7. Subtype 7 builds its own instance
			// anyway.
			if (list != 7 && AutoUpgradePanel.Instance == null)
			{
				AutoUpgradePanel.Instance = new AutoUpgradePanel(18, -1);
			}
			switch (list)
			{
				case 0:
				{
					// Subtype 0 only shows a server string, but the panel above has still been
					// created.
					GameClient.ShowMessage(message.GetScheduleAlt().ReadString());
					break;
				}
				case 7:
				{
					// Subtype 7 always replaces any existing panel and its state, then opens the
					// new panel over the main game screen.
					AutoUpgradePanel.Instance = new AutoUpgradePanel(18, -1);
					AutoUpgradePanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
					break;
				}
				case 1:
				{
					string str = message.GetScheduleAlt().ReadString();
					// The id is stored in ActiveEventId. The Accept option carries code 18 with
					// this handler as its target, and Cancel carries code 1.
					ActiveEventId = message.GetScheduleAlt().ReadInt16BigEndian();
					ObjectList options = new ObjectList();
					options.PushBack(new Unit(Strings.Accept, 18, 0, this));
					options.PushBack(new Unit(Strings.Cancel, 1, 0, this));
					GameClient.ShowConfirmDialog(str, options, false);
					break;
				}
				case 2:
				{
					// Subtypes 2 and 3 differ only in the Phase they set: 1 or 2.
					AutoUpgradePanel.Instance.MessageText = message.GetScheduleAlt().ReadString();
					AutoUpgradePanel.Instance.Phase = 1;
					break;
				}
				case 3:
				{
					AutoUpgradePanel.Instance.MessageText = message.GetScheduleAlt().ReadString();
					AutoUpgradePanel.Instance.Phase = 2;
					break;
				}
				case 4:
				{
					// Slot 0 gets a quantity-1 copy of the inventory item of kind 3 with this id.
					// If no such item exists, slot 0 keeps its previous content.
					short num = message.GetScheduleAlt().ReadInt16BigEndian();
					GameItem item = GameItem.FindItemByKindE(3, num, Actor.EventList);
					if (item != null)
					{
						GameItem item1 = new GameItem(3, item.ItemId2, item.ImageId, 1, item.Level, item.Enhancement);
						AutoUpgradePanel.ItemSlots[0] = item1;
					}
					sbyte vuc = message.GetScheduleAlt().ReadSByte();
					// Entries fill from the end of ItemSlots backwards. With 6 slots and vuc = 2,
					// entry 1 goes to slot 5 and entry 2 to slot 4.
					for (int i = 1; i <= vuc; i++)
					{
						short kurado = message.GetScheduleAlt().ReadInt16BigEndian();
						short jiraya = message.GetScheduleAlt().ReadInt16BigEndian();
						SkillEntry skillEntry = (SkillEntry)GameItem.SkillCache.GetValue(kurado.ToString() ?? "");
						GameItem item2 = new GameItem(7, skillEntry.ImageId, kurado)
						{
							Stars = jiraya
						};
						AutoUpgradePanel.ItemSlots[AutoUpgradePanel.ItemSlots.Length - i] = item2;
					}
					// The three ints and the next byte are passed to ApplyLayout. The byte also
					// becomes Budget.
					int num1 = message.GetScheduleAlt().ReadInt32BigEndian();
					int num2 = message.GetScheduleAlt().ReadInt32BigEndian();
					int num3 = message.GetScheduleAlt().ReadInt32BigEndian();
					sbyte tokijin = message.GetScheduleAlt().ReadSByte();
					AutoUpgradePanel.Instance.Budget = tokijin;
					// BaseCost and ExtraOffsetY are zeroed so values set by earlier subtype 6 or 5
					// messages do not carry into the new layout.
					AutoUpgradePanel.Instance.BaseCost = 0;
					AutoUpgradePanel.Instance.ExtraOffsetY = 0;
					AutoUpgradePanel.Instance.ApplyLayout(tokijin, num1, num2, num3);
					// SelectPiece runs only after all slots and values are set.
					AutoUpgradePanel.Instance.SelectPiece();
					break;
				}
				case 5:
				{
					// All three fields are read whatever the flag is, which keeps the trailing
					// byte aligned.
					sbyte num4 = message.GetScheduleAlt().ReadSByte();
					short num5 = message.GetScheduleAlt().ReadInt16BigEndian();
					sbyte num6 = message.GetScheduleAlt().ReadSByte();
					// A zero flag empties slot 1 and sets PercentDivisor to 1. Otherwise slot 1
					// gets a quantity-1 copy of the matching kind-7 item, with its Stars taken
					// from the message.
					if (num4 == 0)
					{
						AutoUpgradePanel.ItemSlots[1] = null;
						AutoUpgradePanel.PercentDivisor = 1;
					}
					else
					{
						GameItem item3 = GameItem.FindItemByKindE(7, num5, Actor.EventList);
						if (item3 != null)
						{
							GameItem item4 = new GameItem(7, item3.ItemId2, item3.ImageId, 1, item3.Level, item3.Enhancement)
							{
								Stars = num6
							};
							AutoUpgradePanel.ItemSlots[1] = item4;
						}
					}
					// The trailing byte of subtype 5 goes to ExtraOffsetY.
					AutoUpgradePanel.Instance.ExtraOffsetY = message.GetScheduleAlt().ReadSByte();
					AutoUpgradePanel.Instance.SelectPiece();
					break;
				}
				case 6:
				{
					// Same layout as subtype 5 but for slot 2. Its trailing byte sets BaseCost
					// instead.
					sbyte num7 = message.GetScheduleAlt().ReadSByte();
					short num8 = message.GetScheduleAlt().ReadInt16BigEndian();
					sbyte num9 = message.GetScheduleAlt().ReadSByte();
					if (num7 == 0)
					{
						AutoUpgradePanel.ItemSlots[2] = null;
					}
					else
					{
						GameItem item5 = GameItem.FindItemByKindE(7, num8, Actor.EventList);
						if (item5 != null)
						{
							GameItem item6 = new GameItem(7, item5.ItemId2, item5.ImageId, 1, item5.Level, item5.Enhancement)
							{
								Stars = num9
							};
							AutoUpgradePanel.ItemSlots[2] = item6;
						}
					}
					AutoUpgradePanel.Instance.BaseCost = message.GetScheduleAlt().ReadSByte();
					AutoUpgradePanel.Instance.SelectPiece();
					RuntimeUtils.LogEntry(" valueBaoHiem = " + AutoUpgradePanel.Instance.BaseCost.ToString());
					break;
				}
				case 14:
				{
					// Subtype 14 fills slot 3. It has no stars field and no trailing byte.
					sbyte num10 = message.GetScheduleAlt().ReadSByte();
					short num11 = message.GetScheduleAlt().ReadInt16BigEndian();
					if (num10 == 0)
					{
						AutoUpgradePanel.ItemSlots[3] = null;
					}
					else
					{
						GameItem item7 = GameItem.FindItemByKindE(7, num11, Actor.EventList);
						if (item7 != null)
						{
							GameItem item8 = new GameItem(7, item7.ItemId2, item7.ImageId, 1, item7.Level, item7.Enhancement);
							AutoUpgradePanel.ItemSlots[3] = item8;
						}
					}
					AutoUpgradePanel.Instance.SelectPiece();
					break;
				}
			}
		}
		catch (Exception exception)
		{
		}
	}

	/// <summary>
	/// Reads index, id and stars as three shorts through three different schedule accessors. Only
	/// item types 4 and 3 produce an item. Any other type still consumes the three shorts and
	/// returns null, and any exception also yields null.
	/// </summary>
	public GameItem ReadItem(CipherContext message, sbyte itemType)
	{
		try
		{
			short keyHash = message.GetScheduleAux().ReadInt16BigEndian();
			short num = message.GetScheduleSpare().ReadInt16BigEndian();
			short kame = message.GetScheduleSecondary().ReadInt16BigEndian();
			GameItem item = null;
			if (itemType == 4)
			{
				PotionItem potion = PotionItem.GetOrCreateApprentice(num);
				item = new GameItem(itemType, potion.ImageId, num)
				{
					Index = keyHash,
					Stars = kame,
					ItemName = potion.ItemName,
					DisplayName = potion.ItemName
				};
				// For a template potion, the item is pushed onto PotionInfoList when
				// TryLoadTextFlag returns false. A non-template potion supplies its text lines
				// directly.
				if (potion.IsTemplate)
				{
					if (!item.TryLoadTextFlag(potion.TextId))
					{
						PotionItem.PotionInfoList.PushItem(item);
					}
				}
				else
				{
					item.AddLines(potion.Text);
				}
			}
			else if (itemType == 3)
			{
				SkillEntry skillEntry = (SkillEntry)GameItem.SkillCache.GetValue(num.ToString() ?? "your character is locked, will be openned after");
				item = new GameItem(itemType, skillEntry.ImageId, num)
				{
					Index = keyHash,
					Stars = kame,
					ItemName = skillEntry.ItemName,
					DisplayName = skillEntry.ItemName
				};
				item.AddLines(skillEntry.Text);
			}
			return item;
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	public void ShowItemEffect(LoadedImage image, sbyte kind, short id)
	{
		// Only kind 7 is handled: the image is wrapped in a SeriesAverager and stored under the
		// id's string form. Other kinds do nothing.
		if (kind == 7)
		{
			ImageResources.CharPartSmallPath.SetValue(id.ToString() ?? "", new SeriesAverager(image));
		}
	}

	public void UpdateObjectStates(CipherContext message)
	{
		try
		{
			// The count is signed, so a negative count skips the loop.
			sbyte num = message.GetScheduleAlt().ReadSByte();
			for (int i = 0; i < num; i++)
			{
				Actor3 actor = Actor3.Find(message.GetScheduleAlt().ReadInt16BigEndian(), 0);
				// Every field is read even when the actor is not found, so the next entry stays
				// aligned.
				short num1 = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte num2 = message.GetScheduleAlt().ReadSByte();
				short num3 = message.GetScheduleAlt().ReadInt16BigEndian();
				if (actor != null)
				{
					actor.ApplyState(num1, num2, num3);
				}
			}
		}
		catch (Exception exception)
		{
		}
	}

	public void ProcessMonsterHit(CipherContext message)
	{
		try
		{
			short num = message.GetScheduleAlt().ReadInt16BigEndian();
			// A zero flag ends handling before the kind byte is read.
			if (message.GetScheduleAlt().ReadSByte() == 0)
			{
				return;
			}
			sbyte num1 = message.GetScheduleAlt().ReadSByte();
			// The local player, a missing actor or one already dying is skipped.
			if (num == GameScreen.Player.Identifier)
			{
				return;
			}
			Actor3 actor = Actor3.Find(num, 0);
			if (actor == null || actor.IsDying)
			{
				return;
			}
			// IsDying is set before any effect, so a repeated message for the same actor is
			// ignored.
			actor.IsDying = true;
			// In low-graphics mode the death only marks triggers and plays no effect.
			if (GameClient.IsLowGraphics)
			{
				GameScreen.MarkTriggersFired(num, 0);
				return;
			}
			switch (num1)
			{
				case 1:
				{
					actor.State = 8;
					// Kind 1 fires shot 31 only while the status bar is shown. State 8 is set in
					// either case.
					if (GameScreen.ShowStatusBar)
					{
						GameScreen.FireAimedShot(31, 0, actor.PositionX, actor.PositionY, actor.Direction, null);
					}
					break;
				}
				case 2:
				{
					// An actor within 100 px of either map edge moves off that edge instead of
					// getting an effect. With PixelWidth 1000 and PositionX 950 (over 900), State
					// becomes 10 and TargetX becomes 1000.
					if (actor.PositionX >= 100)
					{
						if (actor.PositionX <= GameClient.Map.PixelWidth - 100)
						{
							GameScreen.FireAimedShot(80, 0, actor.PositionX, actor.PositionY - actor.Height / 2, actor.Direction, null);
						}
						else
						{
							actor.State = 10;
							actor.TargetX = GameClient.Map.PixelWidth;
						}
						break;
					}
					else
					{
						actor.State = 10;
						actor.TargetX = 0;
						break;
					}
				}
				case 3:
				{
					// Actors of kind 2 or 3 just enter state 80.
					if (actor.Kind == 2 || actor.Kind == 3)
					{
						actor.State = 80;
					}
					else
					{
						// For other kinds, the code looks for a boat with the actor's identifier,
						// then for the MapIdTable row whose column 0 is the active map. With both
						// found, the actor docks using column 2 minus 1 and column 4, and the
						// method returns.
						for (int i = 0; i < GameScreen.Boats.CountNullSafe(); i++)
						{
							BoatWakeEffect boat = (BoatWakeEffect)GameScreen.Boats.LookupAt(i);
							if (boat.Identifier == actor.Identifier)
							{
								for (int j = 0; j < TileMap.MapIdTable.Length; j++)
								{
									if (TileMap.MapIdTable[j][0] == GameClient.Map.Active)
									{
										actor.State = 80;
										actor.MoveToDock((sbyte)(TileMap.MapIdTable[j][2] - 1), boat.PositionX, TileMap.MapIdTable[j][4]);
										return;
									}
								}
								// A matching boat with no matching map row leaves the loop and
								// falls through to the shot below, as does a missing boat.
								break;
							}
						}
						GameScreen.FireAimedShot(80, 0, actor.PositionX, actor.PositionY - actor.Height / 2, actor.Direction, null);
					}
					break;
				}
				default:
				{
					GameScreen.FireAimedShot(80, 0, actor.PositionX, actor.PositionY - actor.Height / 2, actor.Direction, null);
					break;
				}
			}
		}
		catch (Exception exception)
		{
		}
	}

	public void ShowMaxLevelNotice(CipherContext message)
	{
		try
		{
			// The actor is found with type 1. The int is read only when that actor exists and is
			// visible.
			Actor3 mau = Actor3.Find(message.GetScheduleBase().ReadInt16BigEndian(), 1);
			if (mau != null && !mau.IsInvisible)
			{
				int num = message.GetKeySchedule().ReadInt32BigEndian();
				if (!GameClient.IsLowGraphics || mau == GameScreen.Player)
				{
					// The number is joined directly to the text, so 5 gives "5Max level". In
					// low-graphics mode only the local player's label is shown.
					GameScreen.EnqueueLabelDeferred(string.Concat(num.ToString(), "Max level"), mau.PositionX, mau.PositionY - mau.Height, 39);
				}
				// The chat message appears only for the local player while IsSlowMotion is set.
				if (mau == GameScreen.Player && GameScreen.IsSlowMotion)
				{
					GameClient.ChatPanel.AddTabMessageDefault(Strings.MaxLevelNotice, "", num.ToString() ?? "Off ", 1, false);
				}
			}
		}
		catch (Exception exception)
		{
		}
	}

	public void ApplyObjectData(CipherContext message)
	{
		try
		{
			short num = message.GetScheduleAlt().ReadInt16BigEndian();
			sbyte num1 = message.GetScheduleAlt().ReadSByte();
			Actor3 actor = Actor3.Find(num, num1);
			// A missing actor returns before the frame array is read.
			if (actor == null)
			{
				return;
			}
			// The length comes from a signed byte. A negative length throws, and the exception is
			// caught.
			short[] str = new short[(message.GetScheduleAlt().ReadSByte())];
			for (int i = 0; i < str.Length; i++)
			{
				str[i] = message.GetScheduleAlt().ReadInt16BigEndian();
			}
			actor.FrameIndices = str;
			// The renderer is updated only when its Id matches this actor.
			if (actor.Renderer != null && actor.Renderer.Id == actor.Identifier)
			{
				actor.Renderer.SetFrameIndicesFifth(str, actor.FacingDirection);
			}
			// While the main menu tabs are on screen, each tab refreshes its slot states so the
			// new frames show.
			if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
			{
				for (int j = 0; j < GameClient.MainMenuTabs.TabsList.CountNullSafe(); j++)
				{
					((TextStyle)GameClient.MainMenuTabs.TabsList.LookupAt(j)).RefreshSlotStates();
				}
			}
		}
		catch (Exception exception)
		{
		}
	}

	public void DispatchSkillCast(CipherContext message)
	{
		try
		{
			sbyte num = message.GetScheduleReserve().ReadSByte();
			int num1 = message.GetScheduleView().ReadInt32BigEndian();
			// Selectors 0, 1, 2 and 5 reset TimerA, TimerB, TimerC and TimerD. Any other selector
			// reads the int and does nothing.
			if (num == 0)
			{
				TextStyle.TimerA.ResetTimerA(num1);
			}
			if (num == 1)
			{
				TextStyle.TimerB.ResetTimerA(num1);
			}
			if (num == 2)
			{
				TextStyle.TimerC.ResetTimerA(num1);
			}
			if (num == 5)
			{
				TextStyle.TimerD.ResetTimerA(num1);
			}
		}
		catch (Exception exception)
		{
		}
	}

	public void ReadWorldSettings(CipherContext message)
	{
		try
		{
			TileMap.SettingPrimary = message.GetScheduleAlt().ReadSByte();
			TileMap.SettingSecondary = message.GetScheduleAlt().ReadSByte();
		}
		catch (Exception exception)
		{
		}
	}

	public void HandleSubCommand(CipherContext message)
	{
		try
		{
			// The selector byte is consumed here, so the called handler starts at the next field.
			switch (message.GetScheduleAlt().ReadSByte())
			{
				case 0:
				{
					this.HandleLoadInventory(message);
					break;
				}
				case 1:
				{
					this.ReadInventoryUpdate(message);
					break;
				}
			}
		}
		catch (Exception exception)
		{
		}
	}

	public void ReadPlayerStats(CipherContext message)
	{
		try
		{
			GameScreen.Player.MainStat = message.GetScheduleAlt().ReadInt32BigEndian();
			GameScreen.Player.SubStats[0] = message.GetScheduleAlt().ReadInt32BigEndian();
			GameScreen.Player.SubStats[1] = message.GetScheduleAlt().ReadInt32BigEndian();
		}
		catch (Exception exception)
		{
		}
	}

	public void HandleGameEvent(CipherContext message)
	{
		try
		{
			// A non-zero first byte only acts for the pair (1, 0), which activates the local
			// player. A zero first byte selects a panel action by the second byte.
			sbyte num = message.GetScheduleAlt().ReadSByte();
			sbyte num1 = message.GetScheduleAlt().ReadSByte();
			if (num != 0)
			{
				if (num == 1 && num1 == 0)
				{
					RuntimeUtils.LogEntry("nau banh");
					GameClient.MainGameScreen.SetLocalPlayerActive(true);
				}
				return;
			}
			else
			{
				switch (num1)
				{
					case 0:
					{
						string groupId = message.GetScheduleAlt().ReadString();
						short num2 = message.GetScheduleAlt().ReadInt16BigEndian();
						int num3 = message.GetScheduleAlt().ReadInt32BigEndian();
						int num4 = message.GetScheduleAlt().ReadInt32BigEndian();
						int num5 = message.GetScheduleAlt().ReadInt32BigEndian();
						sbyte num6 = message.GetScheduleAlt().ReadSByte();
						sbyte num7 = message.GetScheduleAlt().ReadSByte();
						sbyte num8 = message.GetScheduleAlt().ReadSByte();
						sbyte num9 = message.GetScheduleAlt().ReadSByte();
						sbyte num10 = message.GetScheduleAlt().ReadSByte();
						// The constructor receives the second int (num4) before the first (num3).
						SicBoPanel.Instance = new SicBoPanel(groupId, num4, num3, num5, num6, num2);
						SicBoPanel.Instance.SetDiceStateU(num7, num8, num9, num10, false);
						SicBoPanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
						return;
					}
					case 1:
					{
						// Subtypes 1 to 3 expect SicBoPanel.Instance to exist from an earlier
						// subtype 0 message. If it doesn't, the exception is caught.
						int num11 = message.GetScheduleAlt().ReadInt32BigEndian();
						int num12 = message.GetScheduleAlt().ReadInt32BigEndian();
						int num13 = message.GetScheduleAlt().ReadInt32BigEndian();
						sbyte num14 = message.GetScheduleAlt().ReadSByte();
						// The first two ints are passed in swapped order.
						SicBoPanel.Instance.SetBetSnapshotM(num12, num11, num13, num14);
						return;
					}
					case 2:
					{
						sbyte num15 = message.GetScheduleAlt().ReadSByte();
						sbyte num16 = message.GetScheduleAlt().ReadSByte();
						sbyte num17 = message.GetScheduleAlt().ReadSByte();
						sbyte num18 = message.GetScheduleAlt().ReadSByte();
						// Same dice call as subtype 0, but with true as the last argument.
						SicBoPanel.Instance.SetDiceStateU(num15, num16, num17, num18, true);
						return;
					}
					case 3:
					{
						int num19 = message.GetScheduleAlt().ReadInt32BigEndian();
						int num20 = message.GetScheduleAlt().ReadInt32BigEndian();
						// The two ints are passed in swapped order.
						SicBoPanel.Instance.SetPoolSnapshotP(num20, num19);
						return;
					}
					case 4:
					{
						sbyte num21 = message.GetScheduleAlt().ReadSByte();
						ObjectList options = new ObjectList();
						// Each string becomes a menu entry with code 100 and this handler as its
						// target.
						for (int i = 0; i < num21; i++)
						{
							string taiyoukatomat = message.GetScheduleAlt().ReadString();
							options.PushBack(new Unit(taiyoukatomat, 100, this));
						}
						GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, Strings.ResultListTitle);
						return;
					}
					default:
					{
						return;
					}
				}
			}
		}
		catch (Exception exception)
		{
		}
	}

	public void RefreshStatusLabels()
	{
		Actor.SlotLabels[1] = GameItem.FormatValue(Actor.SkillLevelTable[0][1], 0);
		Actor.SlotLabels[0] = GameItem.FormatValue(Actor.SkillLevelTable[1][1], 0);
		// Multiplication and division bind before the addition, and the division truncates. With
		// [1][5]=10, [0][7]=3 and [0][5]=50, the label is 10 + 150/86 = 11.
		Actor.SlotLabels[2] = (Actor.SkillLevelTable[1][5] + Actor.SkillLevelTable[0][7] * Actor.SkillLevelTable[0][5] / 86).ToString() ?? ">";
		Actor.SlotLabels[4] = GameItem.FormatBackText(Actor.SkillLevelTable[1][2], 0);
		Actor.SlotLabels[6] = GameItem.FormatValue(Actor.SkillLevelTable[0][1], 1);
		Actor.SlotLabels[4] = GameItem.FormatValue(Actor.SkillLevelTable[1][0], 1);
	}

	private void ApplyStatTable(int index)
	{
		// The break at i == 2 comes after the assignment, so at most the first three learned moves
		// get a cost from groupIdsThird[index].
		for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
		{
			((SkillInfo)Actor.LearnedMoves.LookupAt(i)).Cost = this.groupIdsThird[index][i];
			if (i == 2)
			{
				break;
			}
		}
	}

	public void HandleEnterWorld(CipherContext message)
	{
		try
		{
			// Auto mode is cleared and the current map saved as PreviousMapId before any field is
			// read.
			AutoPlayBot.AutoMode = 0;
			GameClient.ServerSelectScreen.StartJumping();
			GameClient.Map.PreviousMapId = GameClient.Map.Active;
			GameScreen.ResetEntityFlags();
			// The stage byte is read right after the state code and before the position, so the
			// read order matches the wire order.
			GameClient.ServerSelectScreen.LastStateCode = message.GetScheduleSecondary().ReadSByte();
			sbyte num = message.GetScheduleSecondary().ReadSByte();
			GameScreen.Player.CurrentTarget = null;
			// The target is cleared before the new position, HP and MP are applied.
			GameScreen.Player.PositionX = message.GetScheduleView().ReadInt16BigEndian();
			GameScreen.Player.PositionY = message.GetScheduleAlt().ReadInt16BigEndian();
			GameScreen.Player.HitPoints = message.GetSchedulePrimary().ReadInt32BigEndian();
			GameScreen.Player.MaxHp = message.GetKeySchedule().ReadInt32BigEndian();
			GameScreen.Player.Mp = message.GetKeySchedule().ReadInt32BigEndian();
			GameScreen.Player.MaxMp = message.GetScheduleHandle().ReadInt32BigEndian();
			AutoPlayBot.SelectedSlot = message.GetScheduleAux().ReadSByte();
			AutoPlayBot.SelectedIndex = message.GetScheduleView().ReadInt16BigEndian();
			// ApplyStage runs last, after the player fields and auto-play selection are in place.
			AutoPlayBot.IsAutoModeActive = true;
			GameClient.MainGameScreen.ApplyStage(num);
		}
		catch (Exception exception)
		{
		}
	}

	public void HandleNpcShopOpen(CipherContext message)
	{
		try
		{
			ItemGridPanel item = new ItemGridPanel();
			string str = message.GetScheduleAlt().ReadString();
			string str1 = message.GetScheduleAlt().ReadString();
			string emptyText = "";
			// The entry count is a signed byte. A negative count makes the array allocation throw.
			int num = message.GetScheduleAlt().ReadSByte();
			Actor2[] actors = new Actor2[num];
			for (int i = 0; i < num; i++)
			{
				sbyte num1 = message.GetScheduleAlt().ReadSByte();
				string str2 = message.GetScheduleAlt().ReadString();
				short num2 = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte num3 = message.GetScheduleAlt().ReadSByte();
				// The object initializer runs after the constructor arguments are read, so Lives
				// and Tier follow the first four fields on the wire. Each entry's id is its loop
				// index.
				actors[i] = new Actor2((short)i, num1, str2, 0, 0, num2, num3)
				{
					Lives = message.GetScheduleAlt().ReadInt16BigEndian(),
					Tier = message.GetScheduleAlt().ReadSByte()
				};
			}
			short num4 = message.GetScheduleAlt().ReadInt16BigEndian();
			// The option item has image -1, a kind byte read after its id, and the shop title as
			// its name.
			GameItem itemOption = new GameItem(message.GetScheduleAlt().ReadSByte(), -1, num4)
			{
				ItemName = str
			};
			// The panel is built with an empty text and handed to SetPendingDialog rather than
			// shown directly.
			item.BuildPanelPageC(1, str, emptyText, actors, 0, str1, itemOption);
			GameClient.SetPendingDialog(item);
		}
		catch (Exception exception)
		{
		}
	}
}
