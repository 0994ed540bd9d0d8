/*
 * Partial packet-handler methods, each taking one CipherContext, reading its fields in a fixed
 * order and applying them to static client state. That state includes the shop tab screen, loaded
 * images, actor moves, stats, flags, positions and PvP settings, the upgrade panels' item slots
 * and the command queue. Actors are looked up through Actor3.Find by id and a kind byte, and UI
 * objects are reached through GameClient, GameScreen and panel Instance fields. Each handler's
 * body sits in a try with an empty catch, so a short or malformed message ends the handler
 * silently, possibly after some fields were already applied.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// Reads a shop header (shop type, title, item type, count), then count entries whose layout
	/// depends on the item type, labels each entry with its price or use state, and rebuilds
	/// GameClient.SecondaryTabs around the resulting list. An item type not listed leaves the list
	/// empty, but the tabs are still rebuilt.
	/// </summary>
	public void HandleActionResult(CipherContext context)
	{
		try
		{
			sbyte shopType = context.GetScheduleAlt().ReadSByte();
			string title = context.GetScheduleAlt().ReadString();
			sbyte itemType = context.GetScheduleAlt().ReadSByte();
			short count = context.GetScheduleAlt().ReadInt16BigEndian();
			ObjectList items = new ObjectList();
			switch (itemType)
			{
			case 4:
			case 8:
				for (int i = 0; i < count; i++)
				{
					// A null item is skipped, but the loop still advances, so count entries are
					// always attempted.
					PotionItem potion = CreateItem(context, true, itemType);
					if (potion != null)
					{
						// Gold wins over gems; with Price 0 and GemPrice 50 the queued line is the
						// Price text, "50" and the Gem text. With both zero, no price line is
						// added.
						if (potion.Price > 0)
						{
							potion.QueueTextLine(Strings.Price + " " + potion.Price.ToString() + " " + Strings.Gold, 5);
						}
						else if (potion.GemPrice > 0)
						{
							potion.QueueTextLine(Strings.Price + " " + potion.GemPrice.ToString() + " " + Strings.Gem, 5);
						}
						items.PushBack(potion);
					}
				}
				break;
			case 3:
				for (int j = 0; j < count; j++)
				{
					BattleMoveAnimation animation = ReadItemData(context, true);
					// Currency and price are read before the null check, so every entry consumes
					// the same fields and the next entry starts in the right place even when this
					// one is dropped. Currency 0 labels the price in gold, any other value in
					// gems.
					sbyte currency = context.GetScheduleAlt().ReadSByte();
					int price = context.GetScheduleAlt().ReadInt32BigEndian();
					if (animation != null)
					{
						animation.Price = price;
						animation.QueueTextLine(Strings.Price + " " + animation.Price.ToString() + " " + ((currency == 0) ? Strings.Gold : Strings.Gem), 5);
						items.PushBack(animation);
					}
				}
				break;
			case 7:
				for (int k = 0; k < count; k++)
				{
					SkillEntry skillEntry = ReadSkillEntry(context, true);
					if (skillEntry != null)
					{
						// A Price of 0 or below falls to the gem label, even when GemPrice is also
						// 0.
						if (skillEntry.Price > 0)
						{
							skillEntry.QueueTextLine(Strings.Price + " " + skillEntry.Price.ToString() + " " + Strings.Gold, 5);
						}
						else
						{
							skillEntry.QueueTextLine(Strings.Price + " " + skillEntry.GemPrice.ToString() + " " + Strings.Gem, 5);
						}
						items.PushBack(skillEntry);
					}
				}
				break;
			case 102:
				for (int l = 0; l < count; l++)
				{
					ObjectSprite sprite = ReadEntityInfo(context);
					int skinPrice = context.GetScheduleAlt().ReadInt32BigEndian();
					short skinGemPrice = context.GetScheduleAlt().ReadInt16BigEndian();
					if (sprite != null)
					{
						sprite.Price = skinPrice;
						sprite.GemPrice = skinGemPrice;
						if (sprite.Price > 0)
						{
							sprite.QueueTextLine(Strings.Price + " " + sprite.Price.ToString() + " " + Strings.Gold, 5);
						}
						else if (sprite.GemPrice > 0)
						{
							sprite.QueueTextLine(Strings.Price + " " + sprite.GemPrice.ToString() + " " + Strings.Gem, 5);
						}
						else
						{
							// A free skin counts as in use when the player's equipped-skin slot
							// indexed by ItemId2 holds this SkinId; with EquippedSkins {5, 12},
							// ItemId2 1 and SkinId 12, the skin is marked in use. Both outcomes
							// set Level to 1.
							bool equipped = false;
							if (GameScreen.Player.EquippedSkins != null)
							{
								for (int m = 0; m < GameScreen.Player.EquippedSkins.Length; m++)
								{
									if (m == sprite.ItemId2 && sprite.SkinId == GameScreen.Player.EquippedSkins[m])
									{
										sprite.QueueTextLine(Strings.InUse, 4);
										sprite.Level = 1;
										equipped = true;
									}
								}
							}
							if (!equipped)
							{
								sprite.QueueTextLine(Strings.NotInUse, 1);
								sprite.Level = 1;
							}
						}
						items.PushBack(sprite);
					}
				}
				// Sent once after all skin entries are read, not once per entry.
				GameActionSender.GetInstance().SendEmptyC();
				break;
			case 103:
			case 108:
				for (int n = 0; n < count; n++)
				{
					// Item type 108 compares against the mount image, 103 against the outfit
					// image.
					int currentImageId = GameScreen.Player.OutfitImageId;
					if (itemType == 108)
					{
						currentImageId = GameScreen.Player.MountImageId;
					}
					TerrainTile tile = ReadChatMessage(context, itemType);
					// Appends the text of the first ItemTexts entry whose Id matches; the break
					// stops at that first match.
					if (tile != null && Actor3.ItemTexts != null)
					{
						for (int textIndex = 0; textIndex < Actor3.ItemTexts.Length; textIndex++)
						{
							if (tile.ItemId2 == Actor3.ItemTexts[textIndex].Id)
							{
								tile.AddLines(Actor3.ItemTexts[textIndex].Text);
								break;
							}
						}
					}
					// These prices follow the data ReadChatMessage consumed, so they must be read
					// after it and whether or not the tile is null.
					int tilePrice = context.GetScheduleAlt().ReadInt32BigEndian();
					short tileGemPrice = context.GetScheduleAlt().ReadInt16BigEndian();
					if (tile != null)
					{
						tile.Price = tilePrice;
						tile.GemPrice = tileGemPrice;
						if (tile.Price > 0)
						{
							tile.QueueTextLine(Strings.Price + " " + tile.Price.ToString() + " " + Strings.Gold, 5);
						}
						else if (tile.GemPrice > 0)
						{
							tile.QueueTextLine(Strings.Price + " " + tile.GemPrice.ToString() + " " + Strings.Gem, 5);
						}
						else if (tile.ImageId == currentImageId)
						{
							tile.QueueTextLine(Strings.InUse, 4);
							tile.Level = 4;
						}
						else
						{
							tile.QueueTextLine(Strings.NotInUse, 1);
							tile.Level = 1;
						}
						items.PushBack(tile);
					}
				}
				break;
			case 105:
				for (int requestIndex = 0; requestIndex < count; requestIndex++)
				{
					DamageFloater floater = ReadRequest(context);
					int floaterPrice = context.GetScheduleAlt().ReadInt32BigEndian();
					short floaterGemPrice = context.GetScheduleAlt().ReadInt16BigEndian();
					sbyte floaterEnhancement = context.GetScheduleAlt().ReadSByte();
					if (floater != null)
					{
						floater.Price = floaterPrice;
						floater.GemPrice = floaterGemPrice;
						floater.Enhancement = floaterEnhancement;
						// Checks run in order, so a positive price always shows as a price; only a
						// Price of 0 or below reaches the -2 (sold out) and -1 (locked) cases. For
						// example, Price -1 with GemPrice 0 gives the Locked line and Level 6.
						// Otherwise the entry matching Actor.HoverIndex is in use, except when
						// shopType is 114.
						if (floater.Price > 0)
						{
							floater.QueueTextLine(Strings.Price + " " + floater.Price.ToString() + " " + Strings.Gold, 5);
						}
						else if (floater.GemPrice > 0)
						{
							floater.QueueTextLine(Strings.Price + " " + floater.GemPrice.ToString() + " " + Strings.Gem, 5);
						}
						else if (floater.Price == -2)
						{
							floater.QueueTextLine(Strings.SoldOut, 5);
						}
						else if (floater.Price == -1)
						{
							floater.QueueTextLine(Strings.Locked, 6);
							floater.Level = 6;
						}
						else if (floater.ItemId2 == Actor.HoverIndex && shopType != 114)
						{
							floater.QueueTextLine(Strings.InUse, 4);
							floater.Level = 4;
						}
						else
						{
							floater.QueueTextLine(Strings.NotInUse, 1);
							floater.Level = 1;
						}
						items.PushBack(floater);
					}
				}
				break;
			case 107:
				for (int potionIndex = 0; potionIndex < count; potionIndex++)
				{
					// Each entry's fields come straight from the message in this order; the price
					// labels depend on what the PotionItem constructor sets.
					short firstValue = context.GetScheduleAlt().ReadInt16BigEndian();
					short secondValue = context.GetScheduleAlt().ReadInt16BigEndian();
					string name = context.GetScheduleAlt().ReadString();
					string description = context.GetScheduleAlt().ReadString();
					short imageId = context.GetScheduleAlt().ReadInt16BigEndian();
					PotionItem potion2 = new PotionItem(firstValue, secondValue, name, description, imageId);
					if (potion2 != null)
					{
						if (potion2.Price > 0)
						{
							potion2.QueueTextLine(Strings.Price + " " + potion2.Price.ToString() + " " + Strings.Gold, 5);
						}
						else if (potion2.GemPrice > 0)
						{
							potion2.QueueTextLine(Strings.Price + " " + potion2.GemPrice.ToString() + " " + Strings.Gem, 5);
						}
						items.PushBack(potion2);
					}
				}
				break;
			case 11:
				for (int itemIndex = 0; itemIndex < count; itemIndex++)
				{
					GameItem gameItem = new GameItem();
					gameItem.ItemId2 = context.GetScheduleAlt().ReadInt16BigEndian();
					gameItem.Kind = context.GetScheduleAlt().ReadSByte();
					gameItem.Description = context.GetScheduleAlt().ReadString();
					gameItem.ImageId = context.GetScheduleAlt().ReadInt16BigEndian();
					string lines = context.GetScheduleAlt().ReadString();
					// Wrapped is set before AddLines so the added lines are handled as wrapped
					// text.
					gameItem.Wrapped = true;
					gameItem.AddLines(lines);
					items.PushBack(gameItem);
				}
				break;
			}
			ShopTab shopTab = null;
			// A new tab screen replaces the previous one on every call.
			GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
			ObjectList tabs = new ObjectList();
			// The first tab is a fresh clan-inventory menu for shop type 110, the shared
			// CombatMenu for other shops unless the item type is 107, and nothing otherwise,
			// leaving the shop as the only tab.
			if (shopType == 110)
			{
				GameClient.SecondaryTabs.IsFocused = true;
				GameClient.TertiaryCombatMenu = new CombatScreen(Strings.InventoryTitle, Actor.ClanInventoryList, 4, TextStyle.PanelLeft);
				GameClient.TertiaryCombatMenu.CreateControls();
				tabs.PushBack(GameClient.TertiaryCombatMenu);
			}
			else if (itemType != 107)
			{
				tabs.PushBack(GameClient.CombatMenu);
			}
			else
			{
				GameClient.SecondaryTabs.IsFocused = true;
			}
			// Shop type 99 shows a chest list instead of the item list built above, so shopTab
			// stays null on that path.
			if (shopType == 99)
			{
				GameClient.CombatMenu.ApplyStageCode(2);
				SkillBehavior skillBehavior = new SkillBehavior(title, Actor.ChestList, TextStyle.PanelLeft);
				skillBehavior.ApplyLoadout10();
				tabs.PushBack(skillBehavior);
			}
			else
			{
				GameClient.CombatMenu.ApplyStageCode(1);
				shopTab = new ShopTab(title, items, shopType, TextStyle.PanelLeft);
				tabs.PushBack(shopTab);
			}
			GameClient.SecondaryTabs.BindTabListFirstAlt(tabs);
			// With item type 107 and no leading tab, index 0 selects the shop itself; otherwise
			// index 1 selects the tab after the leading one.
			if (itemType == 107)
			{
				GameClient.SecondaryTabs.SelectedIndex = 0;
			}
			else
			{
				GameClient.SecondaryTabs.SelectedIndex = 1;
			}
			GameClient.SecondaryTabs.EnterIdleFromState(GameClient.MainGameScreen);
			if (shopType == 99)
			{
				GameClient.SecondaryTabs.ActiveState = 0;
			}
			else
			{
				GameClient.SecondaryTabs.ActiveState = 1;
			}
			GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
			// shopTab is only non-null on the non-99 path, so the check guards against a 99
			// header.
			if (shopType == 101 && shopTab != null)
			{
				shopTab.ResetSelection();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Reads an image id and the rest of the message as bytes. The data is queued only when its mode is
	/// active, but it is decoded and shown either way.
	/// </summary>
	public void HandleRawPacket2(CipherContext context)
	{
		try
		{
			short imageId = context.GetScheduleAlt().ReadInt16BigEndian();
			// The buffer is sized to whatever remains, so the image consumes the rest of the
			// message.
			sbyte[] array = new sbyte[context.GetScheduleAlt().RemainingLength()];
			context.GetScheduleAlt().FillBuffer(ref array);
			if (ImageResources.IsModeActive(imageId))
			{
				ImageQueueDrainer.ImageQueue.PushBack(new DataRecord(imageId, array));
			}
			LoadedImage image = LoadedImage.FromEncodedBytes2(array, 0, array.Length);
			LoadImageById(image, imageId);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Reads an actor's skill use and either fires a special skill shot or builds a SpawnInfo with
	/// a path and applies it to the actor as a move.
	/// </summary>
	public void HandleSkillUse2(CipherContext context)
	{
		try
		{
			short actorId = context.GetScheduleAlt().ReadInt16BigEndian();
			sbyte actorKind = context.GetScheduleAlt().ReadSByte();
			short skillId = 0;
			ObjectList targets = new ObjectList();
			ObjectList path = new ObjectList();
			Actor3 actor = Actor3.Find(actorId, actorKind);
			// A missing or dead actor ends the handler before the skill fields are read.
			if (actor == null || actor.IsDead)
			{
				return;
			}
			skillId = context.GetScheduleAlt().ReadInt16BigEndian();
			// The target list holds a point built from the acting actor's own identifier and kind.
			Point3D target = new Point3D(actor.Identifier, actor.Kind);
			// These two fields are read before the skill switch, so the special cases below also
			// consume them.
			short effectValue = context.GetScheduleAlt().ReadInt16BigEndian();
			sbyte moveType = context.GetScheduleAlt().ReadSByte();
			SpawnInfo spawnInfo;
			switch (skillId)
			{
			case 10014:
				GameScreen.FireSkillShot(69, 0, 0, 0, actorId, actorKind, actor.Mode, actor);
				return;
			case 10016:
			{
				// Two shorts are skipped; then shotCount coordinate pairs each fire shot 69's
				// sibling type 70 at that position.
				context.GetScheduleAlt().ReadInt16BigEndian();
				context.GetScheduleAlt().ReadInt16BigEndian();
				sbyte shotCount = context.GetScheduleAlt().ReadSByte();
				for (int j = 0; j < shotCount; j++)
				{
					SteeringAgent agent = new SteeringAgent(context.GetScheduleAlt().ReadInt16BigEndian(), context.GetScheduleAlt().ReadInt16BigEndian());
					GameScreen.FireSkillShot(70, 0, agent.PosX, agent.PosY, actorId, actorKind, actor.Mode, actor);
				}
				return;
			}
			}
			// Only move types 0 and 2 pass through; any other value, for example 1, becomes 0.
			switch (moveType)
			{
			case 0:
			case 2:
				break;
			default:
				moveType = 0;
				break;
			}
			spawnInfo = new SpawnInfo(-1, skillId);
			spawnInfo.ApplyStatus(2, 0, effectValue);
			short startX = context.GetScheduleAlt().ReadInt16BigEndian();
			short startY = context.GetScheduleAlt().ReadInt16BigEndian();
			sbyte pointCount = context.GetScheduleAlt().ReadSByte();
			// Each path point is a pair of shorts; a count of 0 or below leaves the path empty.
			for (int i = 0; i < pointCount; i++)
			{
				SteeringAgent value = new SteeringAgent(context.GetScheduleAlt().ReadInt16BigEndian(), context.GetScheduleAlt().ReadInt16BigEndian());
				path.PushBack(value);
			}
			spawnInfo.SetTargets(startX, startY, path, moveType);
			targets.PushBack(target);
			actor.ApplyMove(spawnInfo, targets);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Applies a stat byte and value to an actor. Stat type 0 is stored only when the actor's name
	/// matches the player's, stat type 6 goes through UpdateStat, and other types are read and
	/// ignored.
	/// </summary>
	public void HandleUnitStatUpdate(CipherContext context)
	{
		try
		{
			short actorId = context.GetScheduleAlt().ReadInt16BigEndian();
			sbyte actorKind = context.GetScheduleAlt().ReadSByte();
			Actor3 actor = Actor3.Find(actorId, actorKind);
			if (actor != null)
			{
				sbyte statType = context.GetScheduleAlt().ReadSByte();
				short statValue = context.GetScheduleAlt().ReadInt16BigEndian();
				if (actor.Name == GameScreen.Player.Name && statType == 0)
				{
					actor.StatValue = statValue;
				}
				if (statType == 6)
				{
					actor.UpdateStat(statValue);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Dispatches on a command byte to the upgrade and skill-upgrade screens and their item slots.
	/// </summary>
	public void HandleServerCommand(CipherContext context)
	{
		try
		{
			sbyte command = context.GetScheduleHandle().ReadSByte();
			switch (command)
			{
			case 17:
				HandleLoadInventory(context);
				break;
			case 18:
			{
				sbyte result = context.GetScheduleView().ReadSByte();
				string message = context.GetScheduleView().ReadString();
				AutoUpgradePanel.Instance.MessageText = message;
				// Result 1 sets Phase 1; any other result sets Phase 5.
				if (result == 1)
				{
					AutoUpgradePanel.Instance.Phase = 1;
				}
				else
				{
					AutoUpgradePanel.Instance.Phase = 5;
				}
				break;
			}
			case 10:
				// Commands 14 and 16 write to the instance created here; if it is still null, the
				// exception is caught and the update is lost.
				BattleScene2.Instance = new BattleScene2(7, -1);
				BattleScene2.Instance.EnterFromState(GameClient.MainGameScreen);
				break;
			case 11:
			{
				sbyte slotIndex = context.GetActiveSchedule().ReadSByte();
				short itemKey = context.GetScheduleSecondary().ReadInt16BigEndian();
				sbyte itemKind = context.GetScheduleTail().ReadSByte();
				short quantity = context.GetScheduleAux().ReadInt16BigEndian();
				GameItem foundItem = GameItem.FindItemByKind(itemKind, itemKey, Actor.EventList);
				if (foundItem != null)
				{
					sbyte level = foundItem.Level;
					// Items of kind 5 keep their found level; every other kind is shown at level
					// 2.
					if (itemKind != 5)
					{
						level = 2;
					}
					GameItem slotItem = new GameItem(itemKind, foundItem.ItemId2, foundItem.ImageId, quantity, level, foundItem.Enhancement);
					AutoUpgradePanel.ItemSlots[slotIndex] = slotItem;
				}
				break;
			}
			case 12:
			{
				// Starts at 1, so slot 0 keeps its item; command 7 clears every slot.
				for (int slot = 1; slot < AutoUpgradePanel.ItemSlots.Length; slot++)
				{
					AutoUpgradePanel.ItemSlots[slot] = null;
				}
				break;
			}
			case 13:
				GameClient.ShowMessage(context.GetScheduleTail().ReadString());
				break;
			case 14:
			{
				sbyte result2 = context.GetScheduleStaged().ReadSByte();
				string message2 = context.GetScheduleHandle().ReadString();
				BattleScene2.Instance.MessageText = message2;
				if (result2 == 0)
				{
					BattleScene2.Instance.Phase = 0;
				}
				else
				{
					BattleScene2.Instance.Phase = 5;
				}
				break;
			}
			case 16:
			{
				sbyte percent = context.GetActiveSchedule().ReadSByte();
				BattleScene2.Instance.Percent = percent;
				break;
			}
			case 5:
				SkillUpgradeScreen.Instance = new SkillUpgradeScreen();
				SkillUpgradeScreen.Instance.ResetSlotsOnLayout();
				SkillUpgradeScreen.Instance.EnterGuardFromState(GameClient.MainGameScreen);
				break;
			case 6:
			{
				sbyte slotIndex2 = context.GetKeySchedule().ReadSByte();
				short itemKey2 = context.GetScheduleReserve().ReadInt16BigEndian();
				sbyte itemKind2 = context.GetSchedulePrimary().ReadSByte();
				short quantity2 = context.GetSchedulePrimary().ReadInt16BigEndian();
				// Kind -21 is looked up as a skill by key and shown at level 1; other kinds are
				// looked up as items and shown at level 3 unless the kind is 2.
				if (itemKind2 == -21)
				{
					SkillInfo skillInfo = SkillInfo.FindSkillByKeyIndex(itemKey2);
					GameItem value = new GameItem(itemKind2, skillInfo.ItemId2, skillInfo.ImageId, quantity2, 1, skillInfo.Enhancement);
					AutoUpgradePanel.ItemSlots[slotIndex2] = value;
				}
				else
				{
					GameItem foundItem2 = GameItem.FindItemByKind(itemKind2, itemKey2, Actor.EventList);
					if (foundItem2 != null)
					{
						sbyte level2 = foundItem2.Level;
						if (itemKind2 != 2)
						{
							level2 = 3;
						}
						GameItem slotItem2 = new GameItem(itemKind2, foundItem2.ItemId2, foundItem2.ImageId, quantity2, level2, foundItem2.Enhancement);
						AutoUpgradePanel.ItemSlots[slotIndex2] = slotItem2;
					}
				}
				break;
			}
			case 7:
			{
				for (short num = 0; num < AutoUpgradePanel.ItemSlots.Length; num = (short)(num + 1))
				{
					AutoUpgradePanel.ItemSlots[num] = null;
				}
				break;
			}
			case 8:
				GameClient.ShowMessage(context.GetScheduleSpare().ReadString());
				break;
			case 9:
			{
				sbyte result3 = context.GetKeySchedule().ReadSByte();
				string message3 = context.GetScheduleAlt().ReadString();
				// Relies on SkillUpgradeScreen.Instance from command 5. Result 0 sets Phase 1;
				// anything else sets Phase 4.
				SkillUpgradeScreen.Instance.MessageText = message3;
				if (result3 == 0)
				{
					SkillUpgradeScreen.Instance.Phase = 1;
				}
				else
				{
					SkillUpgradeScreen.Instance.Phase = 4;
				}
				break;
			}
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleUnitFlag(CipherContext context)
	{
		try
		{
			// Looks up the actor with kind 2. The flag is read even when no actor is found, and
			// RefreshFlag runs after each change.
			Actor3 actor = Actor3.Find(context.GetScheduleAlt().ReadInt16BigEndian(), 2);
			sbyte flag = context.GetScheduleAlt().ReadSByte();
			if (actor != null)
			{
				actor.Flag = flag;
				actor.RefreshFlag();
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleUnitPosition(CipherContext context)
	{
		try
		{
			// Looks up the actor with kind 1 and, when found, stores its position state and target
			// coordinates.
			Actor3 actor = Actor3.Find(context.GetScheduleSpare().ReadInt16BigEndian(), 1);
			if (actor != null)
			{
				actor.PositionState = context.GetScheduleAlt().ReadSByte();
				actor.TargetX = context.GetScheduleView().ReadInt16BigEndian();
				actor.TargetY = context.GetScheduleStaged().ReadInt16BigEndian();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Queues the whole context for later processing, but only while auto mode is active; otherwise
	/// the message is dropped.
	/// </summary>
	public void HandleQueuedPacket(CipherContext context)
	{
		try
		{
			if (AutoPlayBot.IsAutoModeActive)
			{
				// On low graphics with more than 20 entries, the entry at slot 1 is removed before
				// the push, so the queue stops growing. With 21 entries, one is removed and one
				// added, leaving 21.
				if (GameClient.IsLowGraphics && GameScreen.CommandQueue.CountNullSafe() > 20)
				{
					GameScreen.CommandQueue.DeleteSlot(1);
				}
				context.Flags = 1;
				GameScreen.CommandQueue.PushBack(context);
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleUnitMode(CipherContext context)
	{
		try
		{
			// Same flag update as HandleUnitFlag, but for actors of kind 4.
			Actor3 actor = Actor3.Find(context.GetSchedulePrimary().ReadInt16BigEndian(), 4);
			sbyte flag = context.GetScheduleHandle().ReadSByte();
			if (actor != null)
			{
				actor.Flag = flag;
				actor.RefreshFlag();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Updates the PvP mode, sub mode, level, flag and rank of an actor of kind 0. For the player
	/// it also updates the right option caption, may echo the mode back, and shows a notice on a
	/// change.
	/// </summary>
	public void HandleUnitMove(CipherContext context)
	{
		try
		{
			short actorId = context.GetScheduleSecondary().ReadInt16BigEndian();
			sbyte pvpMode = context.GetScheduleSecondary().ReadSByte();
			sbyte pvpSubMode = context.GetScheduleBase().ReadSByte();
			sbyte pvpLevel = context.GetScheduleTail().ReadSByte();
			Actor3 actor = Actor3.Find(actorId, 0);
			if (actor == null || actor.IsDead)
			{
				return;
			}
			// The old mode is kept so the notice below can tell enabling from disabling.
			sbyte previousMode = actor.PvpMode;
			actor.PvpMode = pvpMode;
			actor.PvpSubMode = pvpSubMode;
			actor.PvpLevel = pvpLevel;
			if (actor == GameScreen.Player)
			{
				GameClient.MainGameScreen.RightOption.Name = Strings.ModeCaption;
				if (pvpMode == 0)
				{
					GameClient.MainGameScreen.RightOption.Name = Strings.DefaultModeCaption;
				}
				// The new mode is sent back only on map type 0.
				if (TileMap.MapType == 0)
				{
					GameActionSender.GetInstance().SendTwoSbyteAlt(pvpMode, 0);
				}
				// A previous mode of 0 always shows the enabled notice, and a change from a
				// nonzero mode to 0 shows the disabled notice. A change between two nonzero modes
				// shows nothing.
				if (previousMode == 0)
				{
					GameScreen3.ShowMessage(Strings.ModeEnabledNotice, TextTheme.Preset11);
				}
				else if (pvpMode == 0)
				{
					GameScreen3.ShowMessage(Strings.ModeDisabledNotice, TextTheme.Preset11);
				}
			}
			// One short is skipped; the flag and rank that follow apply to any live actor, not
			// just the player.
			context.GetActiveSchedule().ReadInt16BigEndian();
			sbyte pvpFlag = context.GetScheduleView().ReadSByte();
			actor.PvpFlag = pvpFlag;
			sbyte pvpRank = context.GetScheduleSpare().ReadSByte();
			actor.PvpRank = pvpRank;
		}
		catch (Exception)
		{
		}
	}
}
