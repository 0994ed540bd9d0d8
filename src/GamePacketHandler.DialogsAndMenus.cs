public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// Subtype 0 rebuilds the whole list and opens a new ItemListPanel2. Subtype 2 changes one
	/// entry of the panel already open. Other subtypes read nothing more. Any exception, whether
	/// from a short message or from case 2 running before any panel exists, is caught at the end
	/// and the packet is dropped.
	/// </summary>
	public void ReceiveMonsterList(CipherContext msg)
	{
		try
		{
			sbyte type = msg.GetScheduleAlt().ReadSByte();
			switch (type)
			{
			case 0:
			{
				// The count is a signed byte, so it is at most 127. A negative value skips the
				// loop and opens an empty list.
				sbyte count = msg.GetScheduleAlt().ReadSByte();
				ObjectList list = new ObjectList();
				for (int i = 0; i < count; i++)
				{
					ItemSlot slot = null;
					// Each chain's wire layout is a 16-bit id, a 32-bit spare index and an 8-bit
					// segment count, followed by that many segments.
					short chainId = msg.GetScheduleAlt().ReadInt16BigEndian();
					int spareIndex = msg.GetScheduleAlt().ReadInt32BigEndian();
					slot = new ItemSlot(i);
					// Every chain built here gets kind 1; the kind is not read from the message.
					sbyte chainKind = 1;
					sbyte segmentCount = msg.GetScheduleAlt().ReadSByte();
					slot.Payload = new SegmentChain(chainId, chainKind, segmentCount);
					slot.Payload.SpareIndex = spareIndex;
					ObjectList segments = new ObjectList();
					for (int j = 0; j < segmentCount; j++)
					{
						// C# evaluates arguments left to right, so the five reads consume the
						// segment fields in wire order: string, sbyte, two big-endian shorts,
						// sbyte.
						LinePanel line = new LinePanel(msg.GetScheduleAlt().ReadString(), msg.GetScheduleAlt().ReadSByte(), msg.GetScheduleAlt().ReadInt16BigEndian(), msg.GetScheduleAlt().ReadInt16BigEndian(), msg.GetScheduleAlt().ReadSByte());
						if (line != null)
						{
							segments.PushBack(line);
						}
					}
					slot.Payload.Segments = segments;
					if (slot != null)
					{
						list.PushBack(slot);
					}
				}
				// Replaces any earlier panel. Subtype 2 updates whatever instance this left
				// behind.
				ItemListPanel2.Instance = new ItemListPanel2(list);
				ItemListPanel2.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				break;
			}
			case 2:
			{
				short entryId = msg.GetScheduleAlt().ReadInt16BigEndian();
				int entryValue = msg.GetScheduleAlt().ReadInt32BigEndian();
				ItemListPanel2.Instance.UpdateEntry(entryId, entryValue);
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// On the idle screen, any overlay or pending dialog is dropped and the body is not read.
	/// Otherwise the dialog id, type, title, content and commands are read, and the type picks how
	/// the dialog is shown.
	/// </summary>
	public void ReceiveDialogResponse(CipherContext msg)
	{
		System.Console.WriteLine("Dialog server tra kq");
		if (GameClient.CurrentScreen == GameClient.IdleScreen)
		{
			GameClient.OverlayDialog = null;
			GameClient.PendingDialog = null;
			return;
		}
		try
		{
			// Kept in a static so later code can tell which server dialog the player is answering.
			DialogId = msg.GetScheduleAlt().ReadInt16BigEndian();
			sbyte dialogType = msg.GetScheduleAlt().ReadSByte();
			string title = msg.GetScheduleAlt().ReadString();
			string content = msg.GetScheduleAlt().ReadString();
			ObjectList commands = new ObjectList();
			sbyte commandCount = msg.GetScheduleAlt().ReadSByte();
			for (int i = 0; i < commandCount; i++)
			{
				string caption = msg.GetScheduleAlt().ReadString();
				sbyte actionId = msg.GetScheduleAlt().ReadSByte();
				Unit unit = new Unit(caption, 0, actionId, this);
				// The buff byte is read for every command, even a negative one, so the stream
				// stays aligned for the next command.
				sbyte buffId = msg.GetScheduleAlt().ReadSByte();
				if (buffId >= 0)
				{
					// The returned unit is the one added, so AddBuffToEntry may replace it.
					unit = AddBuffToEntry(unit, buffId);
				}
				commands.PushBack(unit);
			}
			// Types 0 and 2 differ only in the flag passed to ShowDialog. Type 1 shows a notice
			// with the title and ignores the commands. An unknown type shows nothing but still
			// reaches ResetScreen.
			switch (dialogType)
			{
			case 0:
				GameClient.ShowDialog(content, commands, true);
				break;
			case 1:
			{
				MessageWindow notice = new MessageWindow();
				notice.OpenNotice(content, title);
				GameClient.SetOverlayDialog(notice);
				break;
			}
			case 2:
				GameClient.ShowDialog(content, commands, false);
				break;
			case 3:
			{
				// The timeout comes after the command list, so it is the last field of a type 3
				// message.
				int timeout = msg.GetScheduleAlt().ReadInt32BigEndian();
				GameClient.ShowChoiceDialog(content, false, timeout, commands);
				break;
			}
			case 4:
			{
				sbyte actorCount = msg.GetScheduleAlt().ReadSByte();
				Actor2[] actors = new Actor2[actorCount];
				for (int j = 0; j < actorCount; j++)
				{
					sbyte actorType = msg.GetScheduleAlt().ReadSByte();
					string actorName = msg.GetScheduleAlt().ReadString();
					short imageId = msg.GetScheduleAlt().ReadInt16BigEndian();
					int lives = msg.GetScheduleAlt().ReadInt32BigEndian();
					sbyte actorLevel = msg.GetScheduleAlt().ReadSByte();
					// Each actor's id is its position in the array and its coordinates are 0,0.
					// Lives are set after construction.
					actors[j] = new Actor2((short)j, actorType, actorName, 0, 0, imageId, actorLevel);
					actors[j].Lives = lives;
				}
				OptionDialog optionDialog = new OptionDialog();
				optionDialog.Setup(1, title, content, actors, -1);
				optionDialog.SetCommands(commands);
				GameClient.SetOverlayDialog(optionDialog);
				break;
			}
			}
			// Runs for every type only when all reads succeed; a throw skips the reset.
			GameLauncher.Instance.ResetScreen();
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// A command byte selects the action. Commands 0–7 drive AutoUpgradePanel, and commands 15–17
	/// open or update ChatPanel.
	/// </summary>
	public void ReceiveUiCommand(CipherContext msg)
	{
		try
		{
			sbyte command = msg.GetScheduleAux().ReadSByte();
			// Every command except 6 makes sure a panel exists, chat commands included. Command 6
			// relies on one created earlier.
			if (command != 6 && AutoUpgradePanel.Instance == null)
			{
				AutoUpgradePanel.Instance = new AutoUpgradePanel(0, -1);
			}
			switch (command)
			{
			case 0:
			{
				string message = msg.GetScheduleStaged().ReadString();
				// Pending input is cleared while the panel is dragging, before the message
				// appears.
				if (AutoUpgradePanel.IsDragging)
				{
					AutoUpgradePanel.ClearInput();
				}
				GameClient.ShowMessage(message);
				break;
			}
			case 1:
			{
				string menuText = msg.GetScheduleSpare().ReadString();
				int rawAmount = msg.GetScheduleStaged().ReadInt32BigEndian();
				short eventAmount = msg.GetScheduleHandle().ReadInt16BigEndian();
				ActiveEventId = msg.GetScheduleAlt().ReadInt16BigEndian();
				ObjectList options = new ObjectList();
				// Only positive amounts get an option, and the close option is always added. For
				// example, rawAmount 0 and eventAmount 5 give two options: the event amount with
				// action 2, then close with action 0.
				if (rawAmount > 0)
				{
					Unit rawUnit = new Unit(rawAmount.ToString(), 1, 1, this);
					rawUnit.SetSprite(TextureFrame16, 1, 0, 1);
					options.QueueItem(rawUnit);
				}
				if (eventAmount > 0)
				{
					Unit eventUnit = new Unit(eventAmount.ToString(), 0, 2, this);
					eventUnit.SetSprite(TextureFrame16, 0, 0, 0);
					options.StackItem(eventUnit);
				}
				Unit closeUnit = new Unit(Strings.CloseText, 1, 0, this);
				options.AppendValue(closeUnit);
				GameClient.ShowDialog(menuText, options, false);
				break;
			}
			case 2:
			{
				string messageText = msg.GetScheduleAux().ReadString();
				AutoUpgradePanel.Instance.MessageText = messageText;
				// Command 2 moves to phase 1 and turns auto-restart off while dragging. Command 3
				// moves to phase 5 and turns it on.
				AutoUpgradePanel.Instance.Phase = 1;
				if (AutoUpgradePanel.IsDragging)
				{
					AutoUpgradePanel.AutoRestart = false;
				}
				break;
			}
			case 3:
			{
				string messageText2 = msg.GetKeySchedule().ReadString();
				AutoUpgradePanel.Instance.MessageText = messageText2;
				AutoUpgradePanel.Instance.Phase = 5;
				if (AutoUpgradePanel.IsDragging)
				{
					AutoUpgradePanel.AutoRestart = true;
				}
				break;
			}
			case 4:
			{
				short itemid = msg.GetScheduleAux().ReadInt16BigEndian();
				// The item is looked up among Actor.EventList entries of kind 8. A copy with kind
				// 2 and quantity 1 fills slot 0. ProcessSelection runs even when nothing is found.
				GameItem source = GameItem.FindItemByKindC(8, itemid, Actor.EventList);
				if (source != null)
				{
					GameItem item = new GameItem(2, source.ItemId2, source.ImageId, 1, source.Level, source.Enhancement);
					AutoUpgradePanel.ItemSlots[0] = item;
					AutoUpgradePanel.Instance.LoadWave();
				}
				AutoUpgradePanel.Instance.ProcessSelection();
				break;
			}
			case 5:
			{
				sbyte hasItem = msg.GetScheduleSpare().ReadSByte();
				// The material id is read even when hasItem is 0, which keeps the stream aligned.
				short materialId = msg.GetKeySchedule().ReadInt16BigEndian();
				if (hasItem == 0)
				{
					// With no item, slot 0 is emptied and PercentDivisor resets to 1. Otherwise
					// the divisor is 47 for category 1 and 125 for any other category.
					AutoUpgradePanel.ItemSlots[0] = null;
					AutoUpgradePanel.PercentDivisor = 1;
				}
				else
				{
					GameItem material = GameItem.FindItemByKind(1, materialId, Actor.EventList);
					if (material != null)
					{
						if (material.Category == 1)
						{
							AutoUpgradePanel.PercentDivisor = 47;
						}
						else
						{
							AutoUpgradePanel.PercentDivisor = 125;
						}
						GameItem materialItem = new GameItem(8, material.ItemId2, material.ImageId, 1, material.Level, material.Enhancement);
						AutoUpgradePanel.ItemSlots[1] = materialItem;
					}
				}
				AutoUpgradePanel.Instance.ProcessSelection();
				break;
			}
			case 6:
			{
				sbyte hasSupport = msg.GetScheduleSecondary().ReadSByte();
				short supportId = msg.GetScheduleReserve().ReadInt16BigEndian();
				// Zero empties support slot 2. Otherwise a kind-5 item found in Actor.EventList is
				// copied into that slot as kind 0 with quantity 1.
				if (hasSupport == 0)
				{
					AutoUpgradePanel.ItemSlots[2] = null;
				}
				else
				{
					GameItem support = GameItem.FindItemByKindC(5, supportId, Actor.EventList);
					if (support != null)
					{
						GameItem supportItem = new GameItem(0, support.ItemId2, support.ImageId, 1, support.Level, support.Enhancement);
						AutoUpgradePanel.ItemSlots[2] = supportItem;
					}
				}
				AutoUpgradePanel.Instance.ProcessSelection();
				break;
			}
			case 7:
				// Always replaces the panel, here constructed with 6 and -1, and enters it from
				// the current screen.
				AutoUpgradePanel.Instance = new AutoUpgradePanel(6, -1);
				AutoUpgradePanel.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				break;
			case 15:
				// Command 15 creates the chat panel when needed. Commands 16 and 17 pass their own
				// command code to UpdateEntry and need that panel to exist already.
				if (ChatPanel.Instance == null)
				{
					ChatPanel.Instance = new ChatPanel();
				}
				ChatPanel.Instance.EnterMoveFromState(GameClient.CurrentScreen);
				break;
			case 16:
			case 17:
			{
				string chatText = msg.GetScheduleStaged().ReadString();
				ChatPanel.Instance.UpdateEntry(command, chatText);
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	public static sbyte CurrentPhase = 0;

	public static bool AutoAttackEnabled = false;

	public static short LastRewardId = 0;

	/// <summary>
	/// Last server dialog id; -1 until a dialog has been received.
	/// </summary>
	public static short DialogId = -1;

	/// <summary>
	/// Set by menu command 1 in ReceiveUiCommand.
	/// </summary>
	public static short ActiveEventId = 0;

	public static int ElapsedTicks = 0;

	public static short CurrentMessageId = -1;

	public static short CursorX = -1;

	public static short CursorY = -1;

	public static sbyte DisplayMode = 0;

	public static int CurrentMapId = -1;

	public static sbyte AccountStatus = -1;

	public static string AccountName = "";

	/// <summary>
	/// Subtype 0 builds the tab screen and its combat tab. Subtypes 2 and 94 fill one tab with
	/// items read from the message. Subtype 8 opens a paged item menu.
	/// </summary>
	public void ReceiveMapUpdate(CipherContext msg)
	{
		try
		{
			switch (msg.GetScheduleHandle().ReadSByte())
			{
			case 0:
			{
				// Integer division. With ViewportWidth 300 and PanelWidth 200, the width is 300 -
				// 300/6 = 250. A negative result is raised to 1, but 0 stays 0.
				int width = InputRouter.ViewportWidth - (TextStyle.PanelWidth + 100) / 6;
				if (width < 0)
				{
					width = 1;
				}
				// The same width is used for the tab screen and the combat screen.
				GameClient.TertiaryTabs = new TabScreen(width, 0);
				ObjectList tabs = new ObjectList();
				ItemListPanel firstTab = new ItemListPanel(Strings.FirstTabTitle, null, GameClient.TertiaryTabs, 0);
				tabs.AppendItem(firstTab);
				// Binding happens after the first tab is added, and the remaining tabs and the
				// combat screen go into this same list object afterwards.
				GameClient.TertiaryTabs.BindTabListFirstAlt(tabs);
				ItemListPanel secondTab = new ItemListPanel(Strings.SecondTabTitle, null, GameClient.TertiaryTabs, 1);
				tabs.AppendItem(secondTab);
				ItemListPanel thirdTab = new ItemListPanel(Strings.ThirdTabTitle, null, GameClient.TertiaryTabs, 6);
				tabs.PutItem(thirdTab);
				ItemListPanel fourthTab = new ItemListPanel(Strings.FourthTabTitle, null, GameClient.TertiaryTabs, 3);
				tabs.EnqueueItem(fourthTab);
				ItemListPanel fifthTab = new ItemListPanel(Strings.FifthTabTitle, null, GameClient.TertiaryTabs, 6);
				tabs.PushItem(fifthTab);
				ItemListPanel sixthTab = new ItemListPanel(Strings.SixthTabTitle, null, GameClient.TertiaryTabs, 6);
				tabs.AddEndNode(sixthTab);
				GameClient.SecondaryCombatMenu = new CombatScreen(Strings.CombatTabTitle, Actor.EventList, 3, width);
				// The combat menu builds its items before it is added as the last tab.
				GameClient.SecondaryCombatMenu.BuildStageTwoItems();
				tabs.PushBack(GameClient.SecondaryCombatMenu);
				// The index is set before entering the screen so that SelectTabAtCurrentIndex
				// opens tab 0.
				GameClient.TertiaryTabs.SelectedIndex = 0;
				GameClient.TertiaryTabs.EnterMoveFromState(GameClient.CurrentScreen);
				GameClient.TertiaryTabs.SelectTabAtCurrentIndex();
				GameClient.TertiaryTabs.CanHoldOnInput(0);
				break;
			}
			case 2:
			{
				// Without a tab screen from subtype 0 the message is ignored and nothing more is
				// read.
				if (GameClient.TertiaryTabs == null)
				{
					break;
				}
				sbyte index = msg.GetKeySchedule().ReadSByte();
				short itemCount = msg.GetScheduleBase().ReadInt16BigEndian();
				ObjectList list = new ObjectList();
				for (int i = 0; i < itemCount; i++)
				{
					// After the character info come three fields per item: a 32-bit quantity, a
					// 32-bit selected value and a signed-byte stage.
					GameItem item = ReadCharacterInfo(msg, false);
					item.Quantity = msg.GetSchedulePrimary().ReadInt32BigEndian();
					item.SetSelectedValueAlt(msg.GetActiveSchedule().ReadInt32BigEndian());
					item.Stage = msg.GetScheduleSpare().ReadSByte();
					list.AttachItem(item);
				}
				GameClient.TertiaryTabs.ApplyToTabIdBeforeSelected(index, list);
				break;
			}
			case 8:
			{
				sbyte pageCount = msg.GetScheduleStaged().ReadSByte();
				// A negative count makes the allocation throw, and the catch absorbs it, so no
				// menu opens. Every page entry is set to 1.
				sbyte[] pages = new sbyte[pageCount];
				for (int i = 0; i < pageCount; i++)
				{
					pages[i] = 1;
				}
				ItemListMenu itemListMenu = new ItemListMenu();
				itemListMenu.ConfigureUntitledPage2(pages, 1);
				GameClient.SetOverlayDialog(itemListMenu);
				break;
			}
			case 94:
			{
				if (GameClient.TertiaryTabs == null)
				{
					break;
				}
				sbyte tabId = msg.GetActiveSchedule().ReadSByte();
				short itemCount = msg.GetScheduleAlt().ReadInt16BigEndian();
				ObjectList items = new ObjectList();
				for (int i = 0; i < itemCount; i++)
				{
					sbyte itemType = msg.GetKeySchedule().ReadSByte();
					GameItem item = null;
					// Type 1 entries are read as item data; any other type is passed to
					// ReadSpawnedEntity with that type.
					item = ((itemType != 1) ? ReadSpawnedEntity(msg, itemType) : ReadItemData(msg, false));
					item.Quantity = msg.GetSchedulePrimary().ReadInt32BigEndian();
					int selectedValue = msg.GetScheduleMirror().ReadInt32BigEndian();
					item.SetSelectedValue(selectedValue);
					item.Stage = msg.GetScheduleAux().ReadSByte();
					items.AppendItem(item);
				}
				GameClient.TertiaryTabs.ApplyToTabIdFromOneEnd(tabId, items);
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Type 1 appends a PartnerEntry for each id to QuickPotions and then returns at the next
	/// check. Type 2 grows PotionIds. Other types read only the type byte.
	/// </summary>
	public void ReceiveSkillIds(CipherContext msg)
	{
		try
		{
			sbyte type = msg.GetScheduleAlt().ReadSByte();
			if (type == 1)
			{
				short count = msg.GetScheduleAlt().ReadInt16BigEndian();
				for (int i = 0; i < count; i++)
				{
					PartnerEntry item = new PartnerEntry(msg.GetScheduleAlt().ReadInt16BigEndian());
					GameScreen.QuickPotions.PushBack(item);
				}
			}
			if (type != 2)
			{
				return;
			}
			short addCount = msg.GetScheduleAlt().ReadInt16BigEndian();
			// A zero or negative count leaves PotionIds unchanged.
			if (addCount <= 0)
			{
				return;
			}
			// The array is copied into a larger one. For example, 3 old ids with addCount 2 give a
			// total of 5: indices 0–2 are copied and 3–4 are read from the message.
			short[] oldIds = GameScreen.PotionIds;
			int total = oldIds.Length + addCount;
			GameScreen.PotionIds = new short[total];
			for (int i = 0; i < oldIds.Length; i++)
			{
				GameScreen.PotionIds[i] = oldIds[i];
			}
			for (int j = oldIds.Length; j < total; j++)
			{
				short potionId = msg.GetScheduleAlt().ReadInt16BigEndian();
				GameScreen.PotionIds[j] = potionId;
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Subtype 0 opens a buy menu, subtype 1 replaces the first item of that menu, and subtype 2
	/// shows a text message.
	/// </summary>
	public void ReceiveItemData(CipherContext msg)
	{
		try
		{
			switch (msg.GetScheduleMirror().ReadSByte())
			{
			case 0:
			{
				string title = msg.GetScheduleStaged().ReadString();
				sbyte count = msg.GetScheduleSecondary().ReadSByte();
				GameItem[] items = new GameItem[count];
				for (int i = 0; i < count; i++)
				{
					// Each slot starts as an empty GameItem and is replaced only when a cache
					// entry is found.
					items[i] = new GameItem();
					short entryId = msg.GetScheduleMirror().ReadInt16BigEndian();
					sbyte itemKind = msg.GetScheduleTail().ReadSByte();
					short amount = msg.GetScheduleMirror().ReadInt16BigEndian();
					SkillEntry entry = null;
					if (itemKind == 7)
					{
						// SkillCache is keyed by the id's decimal string, and the result is cast
						// to SkillEntry.
						entry = (SkillEntry)GameItem.SkillCache.GetValue(entryId.ToString());
					}
					if (entry != null)
					{
						sbyte level = entry.Level;
						if (itemKind != 2)
						{
							level = 2;
						}
						GameItem item = new GameItem(itemKind, entry.ItemId2, entry.ImageId, amount, level, entry.Enhancement);
						items[i] = item;
					}
				}
				// The dialog is created once and reused across messages.
				if (ChoiceDialog.Instance == null)
				{
					ChoiceDialog.Instance = new ChoiceDialog();
				}
				ChoiceDialog.Instance.BuildBuyMenu(title, items);
				ChoiceDialog.Instance.EnterFromState(GameClient.CurrentScreen);
				break;
			}
			case 1:
			{
				GameClient.ClearOverlayState();
				sbyte enable = 0;
				// This string is read only to move past it; its value is discarded.
				msg.GetScheduleHandle().ReadString();
				short entryId = msg.GetScheduleSpare().ReadInt16BigEndian();
				sbyte itemKind = msg.GetScheduleSecondary().ReadSByte();
				if (itemKind == 1 && entryId == 5)
				{
					enable = 1;
				}
				short amount = msg.GetScheduleBase().ReadInt16BigEndian();
				SkillEntry entry = null;
				GameItem item = null;
				if (itemKind == 3)
				{
					entry = (SkillEntry)GameItem.SkillCache.GetValue(entryId.ToString());
				}
				if (entry != null)
				{
					sbyte level = entry.Level;
					if (itemKind != 1)
					{
						level = 2;
					}
					item = new GameItem(itemKind, entry.ItemId2, entry.ImageId, amount, level, entry.Enhancement);
				}
				if (ChoiceDialog.Instance == null)
				{
					ChoiceDialog.Instance = new ChoiceDialog();
				}
				// When no entry was found the dialog is left unchanged.
				if (item != null)
				{
					ChoiceDialog.Instance.ReplaceFirstItem(item, enable);
				}
				break;
			}
			case 2:
				GameClient.ShowMessage(msg.GetSchedulePrimary().ReadString());
				break;
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Y is read before X on the wire. Null is returned if any read fails.
	/// </summary>
	public ObjectSprite ReadPlayerSummary(CipherContext msg)
	{
		ObjectSprite result = null;
		try
		{
			sbyte spriteType = msg.GetScheduleMirror().ReadSByte();
			string name = msg.GetScheduleAlt().ReadString();
			sbyte style = msg.GetScheduleReserve().ReadSByte();
			short y = msg.GetSchedulePrimary().ReadInt16BigEndian();
			short x = msg.GetScheduleSpare().ReadInt16BigEndian();
			return new ObjectSprite(spriteType, x, y, name, style);
		}
		catch (System.Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Reads a template id and a grade. Kind 2 takes its template from the icon cache and kind 6
	/// from ConfigCache; any other kind has none. A real template gives a full copy, which goes
	/// into PotionInfoList when its text flag does not load. Otherwise a bare potion goes into
	/// PotionDataList. Whatever was built before a failure is returned, or null.
	/// </summary>
	public PotionItem ReadMenuEntry(CipherContext msg, bool wrapped, sbyte kind)
	{
		PotionItem potion = null;
		try
		{
			short templateId = msg.GetScheduleView().ReadInt16BigEndian();
			short grade = msg.GetScheduleStaged().ReadInt16BigEndian();
			PotionItem template = null;
			switch (kind)
			{
			case 2:
				template = PotionItem.GetOrCreateIcon(templateId);
				break;
			case 6:
				template = (PotionItem)GameItem.ConfigCache.GetValue(templateId.ToString());
				break;
			}
			potion = null;
			if (template != null && template.IsTemplate)
			{
				potion = new PotionItem(kind, templateId, template.ImageId, template.ItemName, template.Rarity);
				// Stats are copied from the template, while grade and the wrapped flag come from
				// this message.
				potion.ApplyStatsBase(template.Price, template.RequiredLevel, template.RemainingTime, template.Rank, template.CooldownDuration, template.EffectType, template.Description);
				potion.Stars = grade;
				potion.Wrapped = wrapped;
				if (kind == 2)
				{
					potion.Text = template.Text;
				}
				if (!potion.TryLoadTextFlag(template.TextId))
				{
					PotionItem.PotionInfoList.AddLast(potion);
				}
			}
			else
			{
				potion = new PotionItem(kind, templateId, grade, wrapped);
				PotionItem.PotionDataList.PushBack(potion);
			}
			// Template ids -7 and -80 both hide the GameScreen2 hint.
			if (templateId == -7)
			{
				GameScreen2.HintVisible = false;
			}
			if (templateId == -80)
			{
				GameScreen2.HintVisible = false;
			}
			// Runs for both branches with the potion just built.
			Occupant.RebindAllTerminals(potion);
		}
		catch (System.Exception)
		{
		}
		return potion;
	}

	public void ClearDistantNpc(CipherContext msg)
	{
		try
		{
			Actor3 npc = Actor3.Find(msg.GetScheduleAlt().ReadInt16BigEndian(), 1);
			// Only an NPC outside the horizontal camera span, X to X + ScaledWidth, is
			// cleared. Vertical position is not checked.
			if (npc != null && (npc.PositionX < GameState.enterSignal.X || npc.PositionX > GameState.enterSignal.X + InputRouter.ScaledWidth))
			{
				// Resets the NPC's state to 0 and clears its target.
				npc.State = 0;
				npc.SetTarget(null);
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void ShowServerNotice(CipherContext msg)
	{
		try
		{
			string text = msg.GetScheduleAux().ReadString();
			short timeout = msg.GetScheduleMirror().ReadInt16BigEndian();
			// The 16-bit timeout is widened to int. Unlike dialog type 3, this passes true and no
			// commands.
			GameClient.ShowChoiceDialog(text, true, timeout, null);
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// The condition type chooses both the reader for each entry and the window that opens:
	/// ScoreRow for 2, SelectionMenu for 9, and ListPageDialog otherwise.
	/// </summary>
	public void ReceiveMenuWindow(CipherContext msg)
	{
		try
		{
			sbyte conditiontype = msg.GetScheduleAlt().ReadSByte();
			string title = msg.GetScheduleAlt().ReadString();
			// Page size comes before the entry count on the wire.
			sbyte pageSize = msg.GetScheduleAlt().ReadSByte();
			ObjectList entries = new ObjectList();
			sbyte count = msg.GetScheduleAlt().ReadSByte();
			for (int i = 0; i < count; i++)
			{
				ItemSlot item = null;
				// Types accepted by IsKeyCodeSetAj use ReadPlayerInfo, type 9 uses ReadPlayerData,
				// and the rest use ReadCharacter. A null result is skipped.
				item = ((!ListPageDialog.IsKeyCodeSetAj(conditiontype)) ? ((conditiontype != 9) ? ReadCharacter(msg) : ReadPlayerData(msg)) : ReadPlayerInfo(msg));
				if (item != null)
				{
					entries.PushBack(item);
				}
			}
			switch (conditiontype)
			{
			case 2:
				ScoreRow.Instance = new ScoreRow(conditiontype, entries, title, pageSize);
				ScoreRow.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				ScoreRow.Instance.ShowsIcon = false;
				break;
			case 9:
				// SelectionMenu receives neither the title nor the page size, although both were
				// read.
				SelectionMenu.ActiveMenu = new SelectionMenu(entries, 0, 0);
				SelectionMenu.ActiveMenu.EnterIdleFromState(GameClient.CurrentScreen);
				break;
			default:
				ListPageDialog.Instance = new ListPageDialog(conditiontype, entries, title, pageSize);
				ListPageDialog.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				ListPageDialog.Instance.ShowsIcon = false;
				break;
			}
		}
		catch (System.Exception)
		{
		}
	}
}
