/*
 * Decodes server packets about armies, upgrade and menu dialogs, battle-scene item lists, attacks,
 * special events and effect records, and writes the results into static client state such as
 * GameClient, GameScreen, BattleScene2, Actor and AutoUpgradePanel. Each handler reads its fields
 * from the CipherContext through one of several schedule accessors, in a fixed order that is the
 * wire layout, so reordering or skipping a read shifts every later field. Most handlers catch and
 * discard any exception, so a short or malformed packet keeps whatever updates were already
 * applied and then stops. ResetGameState stores the login text, clears cached session state,
 * restores defaults and sends ten requests through GameActionSender.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{

	/// <summary>
	/// The first signed byte picks the action. The switch handles 0 (create or update an army
	/// actor) and 1 (disable one), and separate checks handle 8 (build the army list screen) and 4
	/// (select an entry). Any other value reads nothing more.
	/// </summary>
	public void HandleArmyOrder(CipherContext context)
	{
		try
		{
			sbyte action = context.GetScheduleStaged().ReadRawSByte();
			switch (action)
			{
				case 0:
				{
					// The wire order is type, id, clan, point, and it must match these reads
					// exactly.
					short armyType = context.GetScheduleBase().ReadInt16Value();
					short armyId = context.GetActiveSchedule().ReadInt16Value();
					short clanId = context.GetScheduleSecondary().ReadInt16BigEndian();
					sbyte point = context.GetSchedulePrimary().ReadSByte();
					// An actor already known by this id is updated in place. Only a newly built
					// one is registered with GameScreen, so repeated packets do not register
					// duplicates.
					Actor3 actor = Actor3.Find(armyId);
					if (actor == null)
					{
						actor = new AnimationData(armyType, armyId, clanId, point);
						GameScreen.RegisterActor(actor);
					}
					else
					{
						actor.UpdateInfo(armyType, clanId, point);
					}
					break;
				}
				case 1:
				{
					// The first short is read and thrown away; only the second one is used, as the
					// actor id.
					context.GetScheduleAlt().ReadInt16BigEndian();
					Actor3 actor = Actor3.Find(context.GetScheduleTail().ReadInt16BigEndian());
					if (actor != null)
					{
						// The actor is only disabled, so Actor3.Find can still return it later.
						actor.Enabled = false;
					}
					break;
				}
			}
			// Each entry holds a clan id, name, description, tower type, a signed byte passed as
			// the item's first constructor argument, an availability flag, an option count and
			// then that many options.
			if (action == 8)
			{
				short count = context.GetScheduleAux().ReadInt16Value();
				ObjectList items = new ObjectList();
				for (int i = 0; i < count; i++)
				{
					short clanId = context.GetScheduleView().ReadInt16BigEndian();
					string clanName = context.GetScheduleTail().ReadString();
					string description = context.GetScheduleSpare().ReadString();
					short towerType = context.GetScheduleStaged().ReadInt16Value();
					GameItem item = new GameItem(context.GetScheduleTail().ReadSByte(), clanId, towerType, clanName, 1);
					item.ItemName = clanName;
					item.Text = description;
					// A zero flag marks the entry unavailable: it shows the message and forces
					// Level to 0.
					if (context.GetScheduleTail().ReadSByte() == 0)
					{
						item.ShowMessage(Strings.Unavailable, 0);
						item.Level = 0;
					}
					// Each option is a signed byte type followed by a short level, queued onto the
					// item.
					sbyte optionCount = context.GetSchedulePrimary().ReadSByte();
					for (int j = 0; j < optionCount; j++)
					{
						sbyte optionType = context.GetScheduleStaged().ReadSByte();
						short optionLevel = context.GetScheduleMirror().ReadInt16Value();
						item.EnqueueRequest(optionType, optionLevel, ItemDescriptor.HundredCode, 0);
					}
					items.EnqueueItem(item);
				}
				// The combat menu must be built and filled before it is wrapped in the tab list.
				// SelectedIndex is set to 0 before SelectTabAtCurrentIndex, because that call uses
				// the index.
				GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 1);
				ObjectList tabs = new ObjectList();
				GameClient.SecondaryTabs.IsFocused = false;
				GameClient.SecondaryCombatMenu = new CombatScreen(Strings.ArmyTitle, items, 5, TextStyle.PanelLeft);
				GameClient.SecondaryCombatMenu.BuildStageTwoItems();
				tabs.AddTrailing(GameClient.SecondaryCombatMenu);
				GameClient.SecondaryTabs.BindTabListFirstAlt(tabs);
				GameClient.SecondaryTabs.SelectedIndex = 0;
				GameClient.SecondaryTabs.EnterFromState(GameClient.CurrentScreen);
				GameClient.SecondaryTabs.ActiveState = 1;
				GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
			}
			// This action relies on SecondaryCombatMenu having been created by an earlier action
			// 8. If it was not, the exception is swallowed by the catch below.
			if (action == 4)
			{
				short id = context.GetScheduleAlt().ReadInt16BigEndian();
				RuntimeUtils.LogWarning("Attack Top Tower" + id.ToString());
				GameClient.SecondaryCombatMenu.SelectOption(id);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// For any nonzero action, a BattleScene2 is created if none exists, so cases 1 to 3 always
	/// have an instance. Action 0 always replaces the instance with a new one and enters it from
	/// the current screen.
	/// </summary>
	public void HandleMenuRequest(CipherContext context)
	{
		try
		{
			sbyte action = context.GetScheduleAlt().ReadRawSByte();
			if (action != 0)
			{
				if (BattleScene2.Instance == null)
				{
					BattleScene2.Instance = new BattleScene2(7, -1);
				}
			}
			switch (action)
			{
				case 0:
				{
					BattleScene2.Instance = new BattleScene2(7, -1);
					BattleScene2.Instance.EnterIdleFromState(GameClient.CurrentScreen);
					break;
				}
				case 1:
				{
					// Slot 0 also sets CursorX and slot 1 sets CursorY. In both cases the slot
					// number indexes AutoUpgradePanel.ItemSlots.
					sbyte slot = context.GetScheduleAlt().ReadRawSByte();
					short itemId = context.GetScheduleAlt().ReadInt16Value();
					// The item is looked up as kind 3 in Actor.EventList. If it is not found, the
					// packet changes nothing.
					GameItem found = GameItem.FindItemByKindE(3, itemId, Actor.EventList);
					if (found != null)
					{
						if (slot == 0)
						{
							CursorX = itemId;
						}
						else if (slot == 1)
						{
							CursorY = itemId;
						}
						// The slot gets a new kind-3 item built from the found item's fields, with
						// 1 as its fourth argument, rather than the found instance itself.
						GameItem copy = new GameItem(3, found.ItemId2, found.ImageId, 1, found.Level, found.Enhancement);
						AutoUpgradePanel.ItemSlots[slot] = copy;
						break;
					}
					break;
				}
				case 3:
				{
					// The message text is read before the display-mode byte, and Phase is set to 1
					// only after both reads succeed.
					string text = context.GetScheduleAlt().ReadString();
					BattleScene2.Instance.MessageText = text;
					DisplayMode = context.GetScheduleAlt().ReadRawSByte();
					BattleScene2.Instance.Phase = 1;
					break;
				}
				case 2:
				{
					// The price is read into Points and shown twice: as the confirm button's label
					// and in the prompt. For example, 50 gives PayPrompt + "50 " + CurrencyName +
					// "?", with buttons "50" and No.
					BattleScene2.Instance.Points = context.GetScheduleAlt().ReadInt16Value();
					ObjectList buttons = new ObjectList();
					Unit confirm = new Unit(BattleScene2.Instance.Points.ToString(), 4, this);
					confirm.SetSprite(FrameRenderer.TextureFrame16, 1, 1, 0);
					buttons.PushBack(confirm);
					Unit cancel = new Unit(Strings.No, 1, 0, this);
					buttons.PushBack(cancel);
					GameClient.ShowConfirmDialog(Strings.PayPrompt + BattleScene2.Instance.Points.ToString() + " " + Strings.CurrencyName + "?", buttons, false);
					break;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleMapData(CipherContext context)
	{
		try
		{
			// The mode byte comes before the action byte and is always read, even for action 0,
			// which does not use it.
			sbyte mode = context.GetScheduleBase().ReadSByte();
			sbyte action = context.GetScheduleMirror().ReadRawSByte();
			switch (action)
			{
				case 1:
					// The amount prompt is shown only when the dialog is newly created here. The
					// body is a count followed by that many (short id, signed byte amount) pairs.
					// A negative count makes the array allocation throw, and the catch drops the
					// packet.
					if (GameClient.EnhanceScreen == null)
					{
						GameClient.EnhanceScreen = new EnhanceDialog(mode);
						GameClient.EnhanceScreen.ShowAmountPrompt(null);
					}
					sbyte count = context.GetSchedulePrimary().ReadSByte();
					short[] ids = new short[count];
					sbyte[] amounts = new sbyte[count];
					for (int i = 0; i < count; i++)
					{
						ids[i] = context.GetScheduleHandle().ReadInt16BigEndian();
						amounts[i] = context.GetScheduleView().ReadSByte();
					}
					GameClient.EnhanceScreen.AllocateExact(ids, amounts);
					break;
				case 2:
				{
					if (GameClient.EnhanceScreen == null)
					{
						GameClient.EnhanceScreen = new EnhanceDialog(mode);
					}
					// This builds a jagged table: a row count, then for each row a length followed
					// by that many shorts. For example, a row count of 2 with lengths 3 and 1
					// gives rows[0] three entries and rows[1] one.
					short rowCount = context.GetScheduleMirror().ReadInt16Value();
					short[][] rows = new short[rowCount][];
					for (int j = 0; j < rowCount; j++)
					{
						short length = context.GetScheduleAlt().ReadInt16Value();
						rows[j] = new short[length];
						for (int k = 0; k < length; k++)
						{
							rows[j][k] = context.GetScheduleMirror().ReadInt16BigEndian();
						}
					}
					GameClient.EnhanceScreen.InitializeEmptyLabel(rows);
					// Only this action queues the dialog for display.
					GameClient.SetPendingDialog(GameClient.EnhanceScreen);
					break;
				}
				case 0:
					// Action 0 clears the overlay but leaves GameClient.EnhanceScreen set, so a
					// later action reuses that dialog.
					GameClient.ClearOverlayState();
					break;
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleSessionState(CipherContext context)
	{
		try
		{
			// The single byte is stored as it is, and there is no further payload.
			GameScreen3.ModeNone2 = context.GetScheduleAlt().ReadRawSByte();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Every field here is read through GetScheduleAlt. The first byte picks the case.
	/// </summary>
	public void HandleEntityUpdate2(CipherContext context)
	{
		try
		{
			switch (context.GetScheduleAlt().ReadRawSByte())
			{
				case 0:
				{
					// The layout is target id, label, count, then for each entry: icon name, kind,
					// item id, one ignored byte, amount and text.
					short targetId = context.GetScheduleAlt().ReadInt16Value();
					string label = context.GetScheduleAlt().ReadString();
					sbyte count = context.GetScheduleAlt().ReadRawSByte();
					ObjectList potions = new ObjectList();
					for (sbyte i = 0; i < count; i = (sbyte)(i + 1))
					{
						string iconName = context.GetScheduleAlt().ReadString();
						sbyte kind = context.GetScheduleAlt().ReadRawSByte();
						short itemId = context.GetScheduleAlt().ReadInt16Value();
						// This byte is discarded. The case 1 entries have no such byte, so the two
						// record layouts differ.
						context.GetScheduleAlt().ReadRawSByte();
						short amount = context.GetScheduleAlt().ReadInt16Value();
						PotionItem potion = new PotionItem(kind, itemId, amount, "", 0);
						potion.IconName = iconName;
						potion.Text = context.GetScheduleAlt().ReadString();
						potion.AddLines(potion.Text);
						potions.PushBack(potion);
					}
					// Any earlier BattleScene2 and its lists are replaced. StepBack runs after
					// TileList is assigned.
					BattleScene2.Instance = new BattleScene2(21, -1);
					BattleScene2.Instance.TileList = potions;
					BattleScene2.Instance.StepBack();
					BattleScene2.Instance.TargetId = targetId;
					BattleScene2.Instance.Label = label;
					BattleScene2.Instance.EnterIdleFromState(GameClient.CurrentScreen);
					break;
				}
				case 1:
				{
					sbyte count = context.GetScheduleAlt().ReadRawSByte();
					ObjectList effects = new ObjectList();
					for (sbyte i = 0; i < count; i = (sbyte)(i + 1))
					{
						string iconName = context.GetScheduleAlt().ReadString();
						sbyte kind = context.GetScheduleAlt().ReadRawSByte();
						short itemId = context.GetScheduleAlt().ReadInt16Value();
						short amount = context.GetScheduleAlt().ReadInt16Value();
						PotionItem effect = new PotionItem(kind, itemId, amount, "", 0);
						effect.IconName = iconName;
						effect.Text = context.GetScheduleAlt().ReadString();
						effect.AddLines(effect.Text);
						effects.PushBack(effect);
					}
					// This case uses the existing instance from case 0 or HandleMenuRequest. Slot
					// 0 takes the first effect, or null when the count is zero.
					BattleScene2.Instance.EffectList = effects;
					if (count == 0)
					{
						AutoUpgradePanel.ItemSlots[0] = null;
					}
					else
					{
						AutoUpgradePanel.ItemSlots[0] = (GameItem)effects.LookupAt(0);
					}
					BattleScene2.Instance.UpdatePanelForFirstUnit();
					break;
				}
				case 2:
				{
					short id = context.GetScheduleAlt().ReadInt16Value();
					// Removes one entry by the id read from the packet.
					BattleScene2.Instance.RemoveEntryById(id);
					break;
				}
				case 3:
				{
					// A single entry in the case 0 layout is appended to TileList. Slot 0 is then
					// cleared before the panel is refreshed.
					string iconName = context.GetScheduleAlt().ReadString();
					sbyte kind = context.GetScheduleAlt().ReadRawSByte();
					short itemId = context.GetScheduleAlt().ReadInt16Value();
					context.GetScheduleAlt().ReadRawSByte();
					short amount = context.GetScheduleAlt().ReadInt16Value();
					PotionItem potion = new PotionItem(kind, itemId, amount, "", 0);
					potion.IconName = iconName;
					potion.Text = context.GetScheduleAlt().ReadString();
					potion.AddLines(potion.Text);
					BattleScene2.Instance.TileList.PushBack(potion);
					AutoUpgradePanel.ItemSlots[0] = null;
					BattleScene2.Instance.UpdatePanelForFirstUnit();
					break;
				}
				case 4:
				{
					// A new RouteMap replaces any earlier one. Its Labels and IconIds arrays are
					// parallel, both of length count, and filled as pairs of label and icon id.
					RouteMap.Instance = new RouteMap();
					RouteMap.Instance.Title = context.GetScheduleAlt().ReadString();
					sbyte count = context.GetScheduleAlt().ReadRawSByte();
					RouteMap.Instance.Labels = new string[count];
					RouteMap.Instance.IconIds = new short[count];
					for (sbyte i = 0; i < count; i = (sbyte)(i + 1))
					{
						RouteMap.Instance.Labels[i] = context.GetScheduleAlt().ReadString();
						RouteMap.Instance.IconIds[i] = context.GetScheduleAlt().ReadInt16Value();
					}
					RouteMap.Instance.EnterIdleFromState(GameClient.CurrentScreen);
					break;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// The attacker is looked up by id and type and cast to Actor2, which throws into the catch if
	/// the found actor is not an Actor2. The target is always looked up with type 0.
	/// </summary>
	public void HandleAttack(CipherContext context)
	{
		try
		{
			short attackerId = context.GetScheduleAlt().ReadInt16Value();
			sbyte attackerType = context.GetScheduleAlt().ReadRawSByte();
			short targetId = context.GetScheduleAlt().ReadInt16Value();
			Actor2 attacker = (Actor2)Actor3.Find(attackerId, attackerType);
			if (attacker == null || attacker.IsRemoved)
			{
				return;
			}
			Actor3 target = Actor3.Find(targetId, 0);
			if (target != null && !target.IsRemoved)
			{
				// When the target is the player, story steps advance (only when LastSelectedIndex
				// is 9) and steps with id 8 are removed.
				if (target == GameScreen.Player)
				{
					if (GameScreen.LastSelectedIndex == 9)
					{
						StoryStep.ProcessStepTransition(false);
					}
					StoryStep.RemoveStepsById(8);
				}
				// In low-graphics mode, floating text is shown only for attacks on the player.
				if (!GameClient.IsLowGraphics || target == GameScreen.Player)
				{
					// Text is placed half the target's height above its position. Kind 4 at level
					// 5 uses the queued textured message. Kind 3 or 4 with a positive level uses
					// style -Level, so level 2 gives -2. Every other attacker uses style 5.
					if (attacker.Kind == 4 && attacker.Level == 5)
					{
						GameScreen.QueueTargetedTextMessage(attacker.ItemName, target.PositionX, target.PositionY - target.Height / 2, 10, FrameRenderer.TextureFrame16, 0);
					}
					else if (attacker.Kind == 3 || attacker.Kind == 4)
					{
						if (attacker.Level > 0)
						{
							GameScreen.SendTextMessage(attacker.ItemName, target.PositionX, target.PositionY - target.Height / 2, (sbyte)(-attacker.Level));
						}
						else
						{
							GameScreen.SendTextMessage(attacker.ItemName, target.PositionX, target.PositionY - target.Height / 2, 5);
						}
					}
					else
					{
						GameScreen.SendTextMessage(attacker.ItemName, target.PositionX, target.PositionY - target.Height / 2, 5);
					}
				}
				// The attacker's target is set even when no text was shown.
				attacker.CurrentTarget = target;
				if (target == GameScreen.Player)
				{
					// An attacker of type 5 hitting the player triggers the train bonus for its
					// template id.
					if (attackerType == 5)
					{
						QuestNode.CompleteTrainBonus(attacker.TemplateId);
					}
				}
			}
			else
			{
				// If the target is missing or removed, the attacker is re-enabled instead.
				attacker.Enabled = true;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Has no try/catch, so any exception reaches the caller. The login text is saved first, while
	/// LoginScreen still holds it, and Player is pushed back onto ActorList.
	/// </summary>
	public static void ResetGameState()
	{
		GameClient.Session.SaveLogin(GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		GameScreen.ActorList.PushBack(GameScreen.Player);
		GameClient.ChatTabs.Messages.DropAll();
		Actor.ActiveObjects.DropAll();
		// Set to an empty array rather than null.
		Actor.AllowedKinds = new short[0];
		GameClient.MainMenuTabs.SelectedIndex = 0;
		GameClient.MainMenuTabs.SelectTabAtCurrentIndex();
		GameClient.MainMenuTabs.SelectedTab.ResetSelection();
		GameScreen3.EventList.DropAll();
		GameScreen3.ActiveEffects.DropAll();
		GameScreen3.HeadNotice = null;
		GameScreen3.CurrentNotice = null;
		GameScreen3.ClaimedEffect = null;
		GameScreen3.ItemEntries = null;
		SlotPickerScreen.Instance = null;
		TileMap.ObjectTemplateTable.ClearAll();
		TileMap.NewObjectCounter = 0;
		Actor.EventList2.DropAll();
		Actor.ChestList.DropAll();
		Actor.EventList.DropAll();
		Actor.ClanInventoryList.DropAll();
		Actor.TileCodes = null;
		Actor.PhaseLevel = 0;
		Actor.IsFrozen = false;
		Actor.ElapsedTicks2 = 0L;
		TextStyle.TimerA.ResetTimerA(0);
		TextStyle.TimerB.ResetTimerA(0);
		TextStyle.TimerC.ResetTimerA(0);
		TextStyle.TimerD.ResetTimerA(0);
		TileMap.ActiveLayer = 0;
		GameScreen.LastSelectedIndex = -1;
		GameScreen.hudElements = null;
		// The default chat tab is added only after the earlier DropAll of messages, then selected
		// and refreshed.
		GameClient.ChatTabs.AddTabMessageDefault(Strings.ChatTabTitle, "", Strings.ChatTabText, 1, false);
		GameClient.ChatTabs.SelectTab(0);
		GameClient.ChatTabs.Refresh();
		GameScreen.TickCounter = 0;
		ItemSelectorMenu.IsInitialized = false;
		Actor.AllowAutoSkill = true;
		Actor.AllowAutoPath = true;
		Actor.AttackStateOn = 1;
		Actor.Attempts = 0;
		Actor.NoneState = -1;
		// Only the entries are cleared; the ShopStock array keeps its length.
		for (int i = 0; i < Actor.ShopStock.Length; i++)
		{
			Actor.ShopStock[i] = null;
		}
		GameScreen.Player.FollowTarget = null;
		GameClient.PendingRequest = null;
		PageMenuScreen.ItemRows = null;
		SkillUpgradeScreen.Instance = null;
		Actor.SetAttackState(false);
		// Ten requests go out with first argument 0 and a null payload. The second argument runs
		// 1, 8, 2 to 7, 9, 10.
		GameActionSender.GetInstance().SendSbyteArrayC(0, 1, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 8, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 2, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 3, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 4, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 5, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 6, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 7, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 9, null);
		GameActionSender.GetInstance().SendSbyteArrayC(0, 10, null);
		// The reconnect notice appears only when LastRoutine is 1.
		if (Actor.LastRoutine == 1)
		{
			GameScreen3.ShowMessage(Strings.ReconnectedNotice, TextTheme.Preset15);
		}
	}

	/// <summary>
	/// Nothing is read when graphics are low or a refresh is pending, so the whole packet is
	/// ignored. A negative event type clears the overlay, and any other type installs a new
	/// SpriteWorld overlay.
	/// </summary>
	public void HandleSpecialEvent(CipherContext context)
	{
		if (GameClient.IsLowGraphics || AutoPlayBot.IsPendingRefresh)
		{
			return;
		}
		try
		{
			sbyte eventType = context.GetScheduleAlt().ReadRawSByte();
			sbyte eventValue = context.GetScheduleAlt().ReadRawSByte();
			if (eventType < 0)
			{
				GameScreen.OverlayHook = null;
				return;
			}
			GameScreen.OverlayHook = new SpriteWorld(eventType, eventValue);
			switch (eventType)
			{
				case 8:
					GameClient.Callbacks?.OnEventStarted();
					break;
				case 1:
					GameClient.Callbacks?.OnEventNotice();
					break;
				// Type 9 sets IsPendingRefresh. Because of the check at the top, every later
				// special event is then skipped until that flag is cleared somewhere else.
				case 9:
					GameClient.Callbacks.OnEventFinished();
					AutoPlayBot.IsPendingRefresh = true;
					break;
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleEffectQueue(CipherContext context)
	{
		try
		{
			// Records are a signed byte followed by three shorts, read until the buffer is empty
			// or auto mode turns off.
			while (AutoPlayBot.IsAutoModeActive && context.GetScheduleAlt().RemainingLength() > 0)
			{
				sbyte recordType = context.GetScheduleAlt().ReadRawSByte();
				short itemId = context.GetScheduleAlt().ReadInt16Value();
				short amount = context.GetScheduleAlt().ReadInt16Value();
				short quantity = context.GetScheduleAlt().ReadInt16Value();
				// Records are still read when the list is full, which keeps the stream aligned;
				// they are just not stored. The check runs before the push, so the list can reach
				// 51: at 50 one more is added, and at 51 the rest are skipped.
				if (GameScreen.Coins.CountNullSafe() <= 50)
				{
					ItemRecord record = new ItemRecord(recordType, itemId, amount, quantity);
					GameScreen.Coins.PushBack(record);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleRefresh(CipherContext context)
	{
		GameLauncher.Instance.RunServiceTask();
	}

	/// <summary>
	/// The payload is a big-endian 32-bit length followed by that many bytes. It is parsed first
	/// and saved only if parsing did not throw. A negative length throws at allocation and is
	/// caught.
	/// </summary>
	private void LoadDataArchive(CipherContext context)
	{
		try
		{
			sbyte[] data = new sbyte[context.GetScheduleAlt().ReadInt32BigEndian()];
			context.GetScheduleAlt().FillBuffer(ref data);
			QuestNode.ReadPotionEntries(new AssetReader(new BytePayload(data)), true);
			ClientSession.SaveMainFile(data, "dataNamePotionquest");
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns null if the first read fails, or a partly filled slot if a later read fails.
	/// IsLocked is set when the target name compares equal to the player's name. C# evaluates
	/// arguments left to right, so the six shorts reach ApplyStyle in wire order.
	/// </summary>
	public ItemSlot ReadPlayerData(CipherContext context)
	{
		ItemSlot result = null;
		try
		{
			result = new ItemSlot(context.GetScheduleAlt().ReadInt32BigEndian());
			result.Target = context.GetScheduleAlt().ReadString();
			if (result.Target.CompareTo(GameScreen.Player.Name) == 0)
			{
				result.IsLocked = true;
			}
			result.ApplyStyle(context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadInt16Value());
			result.Layout.PrimaryIndex = context.GetScheduleAlt().ReadInt32BigEndian();
			result.Layout.SecondaryIndex = context.GetScheduleAlt().ReadInt32BigEndian();
		}
		catch (Exception)
		{
		}
		return result;
	}
}
