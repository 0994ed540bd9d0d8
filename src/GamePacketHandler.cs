/*
 * Turns server messages into client state and UI. Each Handle method reads its fields in a fixed
 * order from readers taken off a CipherContext, looks up actors or cached templates, and then
 * updates actors, shared static tables or screens, or opens a dialog. Every handler catches and
 * ignores any exception, so a short or malformed message keeps whatever was applied before the
 * failing read. AssignTeamSlots numbers actors within their team. ReadSkillEntry rebuilds a skill
 * from the template cache and returns null on any failure.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{
	public CipherContext PendingPacket;

	public short PendingOpcode;

	private int scrollOffset;

	public static sbyte[] SharedBuffer;

	public static LoadedImage[] MapChunks;

	/// <summary>
	/// Entries of the admin and mod menus that GameActionSender builds.
	/// </summary>
	public static Unit ModMenuEntry1, ModMenuEntry2, ModMenuEntry3, ModMenuEntry4, ModMenuEntry5, ModMenuEntry6, ModMenuEntry7, ModMenuEntry8, ModMenuEntry9, ModMenuEntry10;

	/// <summary>
	/// Gives each team 1 and team 2 actor a zero-based slot in list order, counted per team, so
	/// teams 1, 2, 1 get slots 0, 0, 1. Actors on other teams keep their slot. The counters are
	/// sbyte, so a 129th actor on one team wraps to -128.
	/// </summary>
	public void AssignTeamSlots()
	{
		sbyte firstTeamSlot = 0;
		sbyte secondTeamSlot = 0;
		// The cast assumes every entry is an Actor3; nothing here catches a failed cast.
		for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
			if (actor.Team == 1)
			{
				actor.TeamSlot = firstTeamSlot;
				firstTeamSlot += 1;
			}
			else if (actor.Team == 2)
			{
				actor.TeamSlot = secondTeamSlot;
				secondTeamSlot += 1;
			}
		}
	}

	public void HandleServerDialog(CipherContext message)
	{
		try
		{
			// The type and text are read before the switch, so they are consumed for every type,
			// and an unknown type shows nothing.
			sbyte dialogType = message.GetScheduleAlt().ReadSByte();
			string text = message.GetScheduleAlt().ReadString();
			switch (dialogType)
			{
			case 0:
			{
				ObjectList options = new ObjectList();
				options.PushBack(CombatScreen.CancelOption);
				options.PushBack(CombatScreen.CloseButton);
				GameClient.ShowDialog(text, options, true);
				break;
			}
			case 1:
			{
				ObjectList items = new ObjectList();
				sbyte count = message.GetScheduleAlt().ReadSByte();
				// A zero or negative count gives an empty grid; each item's index is its loop
				// position.
				for (int i = 0; i < count; i++)
				{
					sbyte itemType = message.GetScheduleAlt().ReadSByte();
					string itemName = message.GetScheduleAlt().ReadString();
					short templateId = message.GetScheduleAlt().ReadInt16BigEndian();
					GameItem item = new GameItem(itemType, (short)i, templateId, 0, 0, 0);
					item.ItemName = itemName;
					items.PushBack(item);
				}
				MessageWindow window = new MessageWindow();
				window.OpenItemGrid(text, items, null, true);
				GameClient.SetOverlayDialog(window);
				break;
			}
			case 2:
				// Puts the main game screen into idle first whenever another screen is current,
				// then shows the text.
				if (GameClient.CurrentScreen != GameClient.MainGameScreen)
				{
					GameClient.MainGameScreen.StartIdle();
				}
				GameClient.ShowMessage(text);
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleAuction(CipherContext message)
	{
		try
		{
			sbyte action = message.GetScheduleAlt().ReadSByte();
			switch (action)
			{
			case 0:
			{
				// Each slot record is a slot byte, three ints for grid position, kind, text,
				// index, id, style and status; reading them in another order misaligns every later
				// field.
				sbyte count = message.GetScheduleAlt().ReadSByte();
				ObjectList slots = new ObjectList();
				for (int i = 0; i < count; i++)
				{
					ItemSlot slot = null;
					slot = new ItemSlot(message.GetScheduleAlt().ReadSByte());
					int gridX = message.GetScheduleAlt().ReadInt32BigEndian();
					int gridY = message.GetScheduleAlt().ReadInt32BigEndian();
					int gridIndex = message.GetScheduleAlt().ReadInt32BigEndian();
					sbyte kind = message.GetScheduleAlt().ReadSByte();
					string text = message.GetScheduleAlt().ReadString();
					short index = message.GetScheduleAlt().ReadInt16BigEndian();
					short id = message.GetScheduleAlt().ReadInt16BigEndian();
					sbyte style = message.GetScheduleAlt().ReadSByte();
					sbyte status = message.GetScheduleAlt().ReadSByte();
					slot.Sound = new LinePanel(text, kind, index, id, style);
					slot.Sound.SetGridPosition(gridX, gridY, gridIndex);
					slot.Status = status;
					if (slot != null)
					{
						slots.PushBack(slot);
					}
				}
				// Replaces any earlier auction screen, so later bid updates go to this one.
				AuctionScreen2.Instance = new AuctionScreen2(slots);
				AuctionScreen2.Instance.EnterIdleFromState(GameClient.MainGameScreen);
				break;
			}
			case 1:
				// Needs an instance from an earlier action 0, or the null access is swallowed.
				// Arguments are read left to right, so the wire order is sbyte, short, int, int.
				AuctionScreen2.Instance.OnBidUpdateResult(message.GetScheduleAlt().ReadSByte(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt32BigEndian(), message.GetScheduleAlt().ReadInt32BigEndian());
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleSkillEffect(CipherContext message)
	{
		try
		{
			sbyte effectType = message.GetScheduleAlt().ReadSByte();
			short durationSeconds = message.GetScheduleAlt().ReadInt16BigEndian();
			short casterId = message.GetScheduleAlt().ReadInt16BigEndian();
			sbyte casterKind = message.GetScheduleAlt().ReadSByte();
			// This byte is unused but must be read to keep later fields aligned.
			message.GetScheduleAlt().ReadSByte();
			int value = message.GetScheduleAlt().ReadInt32BigEndian();
			Actor3 caster = Actor3.Find(casterId, casterKind);
			// Type 11 skips the shot and cooldown but still reaches its own case below.
			if (caster != null && effectType != 11)
			{
				GameScreen.FireAimedShot(143, effectType, caster.PositionX, caster.PositionY - 50, 0, caster);
				if (caster == GameScreen.Player)
				{
					// The cooldown key is the effect type plus 1500, so type 5 gives 1505. The
					// duration arrives in seconds, so 3 becomes 3000 ms.
					PacketRouter cooldown = new PacketRouter((short)(400 + effectType), effectType, 1500);
					GameScreen.ActionQueueRef.Add(cooldown);
					Actor.SetSpeciesStats(cooldown.TemplateId, durationSeconds * 1000, true, 0);
				}
			}
			// The target fields are read whether or not the caster was found, so the reader stays
			// aligned for every effect type.
			short targetId = message.GetScheduleAlt().ReadInt16BigEndian();
			sbyte targetKind = message.GetScheduleAlt().ReadSByte();
			sbyte targetState = message.GetScheduleAlt().ReadSByte();
			int targetValue = message.GetScheduleAlt().ReadInt32BigEndian();
			Actor3 target = Actor3.Find(targetId, targetKind);
			switch (effectType)
			{
			case 0:
				if (caster != null)
				{
					// Casts value to short, so values beyond 32767 wrap.
					BattleEffect shieldEffect = new BattleEffect(caster, 11, (short)value);
					caster.Effects.PushBack(shieldEffect);
				}
				break;
			case 8:
			case 9:
				if (caster != null && caster == GameScreen.Player)
				{
					// For types 8 and 9 cast by the local player, every sprite whose Opacity is
					// exactly 1 gets its Progress reset to 0.
					System.Collections.IDictionaryEnumerator enumerator = Actor.SpriteTable.GetEntryEnumerator();
					while (enumerator.MoveNext())
					{
						string key = (string)enumerator.Key;
						FrameSprite sprite = (FrameSprite)Actor.SpriteTable.GetValue(key);
						if (sprite.Opacity == 1)
						{
							sprite.Progress = 0;
						}
					}
				}
				break;
			case 2:
			case 10:
			{
				Actor3 affected = target;
				if (affected != null)
				{
					// targetValue is cast to short before being applied.
					affected.ApplyState(targetState, (short)targetValue);
				}
				break;
			}
			case 1:
				if (caster != null)
				{
					// Types 1, 6 and 11 show the caster's value above its head in style 21; types
					// 3 and 4 show the negated target value, so 40 shows as -40, in styles 22 and
					// 21.
					GameScreen.EnqueueLabelAt(value, 0, caster.PositionX, caster.PositionY - caster.Size, 21);
				}
				break;
			case 3:
				if (target != null)
				{
					GameScreen.EnqueueLabelAt(-targetValue, 0, target.PositionX, target.PositionY - target.Size, 22);
				}
				break;
			case 4:
				if (target != null)
				{
					GameScreen.EnqueueLabelAt(-targetValue, 0, target.PositionX, target.PositionY - target.Size, 21);
				}
				break;
			case 5:
				if (caster != null)
				{
					BattleEffect boostEffect = new BattleEffect(caster, 12, (short)value);
					caster.Effects.PushBack(boostEffect);
				}
				break;
			case 6:
				if (caster != null)
				{
					GameScreen.EnqueueLabelAt(value, 0, caster.PositionX, caster.PositionY - caster.Size, 21);
				}
				break;
			case 11:
				if (caster != null)
				{
					GameScreen.EnqueueLabelAt(value, 0, caster.PositionX, caster.PositionY - caster.Size, 21);
				}
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleStartMenu(CipherContext message)
	{
		try
		{
			sbyte mode = message.GetScheduleAlt().ReadSByte();
			// Builds the start menu with a fresh item and panel, swaps in alternate labels when
			// mode is 1, then queues it as the pending dialog.
			ChoiceMenuScreen.CurrentItem = new Unit(Strings.StartLabel, 3, GameClient.PacketHandler);
			ChoiceMenuScreen.Arguments = new SelectionPanel();
			ChoiceMenuScreen.Arguments.ShowStartList(Strings.StartOptions, Strings.StartTitle, 0, ChoiceMenuScreen.CurrentItem, Strings.StartHint);
			if (mode == 1)
			{
				ChoiceMenuScreen.Arguments.SetLabelTexts(Strings.StartOptionsAlt);
			}
			GameClient.SetPendingDialog(ChoiceMenuScreen.Arguments);
		}
		catch (Exception)
		{
		}
	}

	public SkillEntry ReadSkillEntry(CipherContext message, bool wrapped)
	{
		SkillEntry skillEntry = null;
		try
		{
			sbyte skillId = message.GetScheduleAlt().ReadSByte();
			short index = message.GetScheduleAlt().ReadInt16BigEndian();
			// The cache is keyed by the id as a string, so id 7 looks up "7". A missing template
			// throws, the exception is swallowed and null is returned, so callers must check.
			SkillEntry template = (SkillEntry)GameItem.SkillCache.GetValue(skillId + "");
			skillEntry = new SkillEntry(7, skillId, template.ItemName, template.Info, (sbyte)template.ImageId, index, template.Price, template.Amount, template.Rarity);
			skillEntry.Wrapped = wrapped;
			skillEntry.AddLines(template.Text);
		}
		catch (Exception)
		{
		}
		return skillEntry;
	}

	public void HandleActorUpdate(CipherContext message)
	{
		try
		{
			// Each field comes from a different accessor on the message, and the reads must stay
			// in this order.
			short actorId = message.GetScheduleMirror().ReadInt16BigEndian();
			sbyte actorKind = message.GetScheduleView().ReadSByte();
			int points = message.GetScheduleBase().ReadInt32BigEndian();
			int statValue = message.GetKeySchedule().ReadInt32BigEndian();
			short state = message.GetScheduleSpare().ReadInt16BigEndian();
			short stateValue = message.GetScheduleSpare().ReadInt16BigEndian();
			Actor3 actor = Actor3.Find(actorId, actorKind);
			if (actor != null && !actor.IsDead)
			{
				actor.StatValue = statValue;
				// The change is new points minus stored points: a gain of 30 becomes "Trade30", a
				// loss of 30 stays "-30", and no change shows nothing. The Y offset uses integer
				// division, so Size 9 gives 9/2*5 = 20.
				string text = (points - actor.Points).ToString();
				if (points > actor.Points)
				{
					text = "Trade" + (points - actor.Points);
				}
				if (points - actor.Points != 0)
				{
					GameScreen.AddFloatingText(text, actor.PositionX, actor.PositionY - actor.Size / 2 * 5, 0);
				}
				actor.Points = points;
				// A state of -1 leaves the actor's state unchanged.
				if (state != -1)
				{
					actor.ApplyState((sbyte)state, stateValue);
				}
				if (actor == GameScreen.Player)
				{
					// After the local player updates, its position goes back to the server as two
					// shorts, truncating coordinates beyond the short range.
					GameActionSender.GetInstance().SendTwoShorts((short)actor.PositionX, (short)actor.PositionY);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleShopStock(CipherContext message)
	{
		try
		{
			// Action 0 stores a stock entry at the given index, action 1 clears one, and other
			// values do nothing. An index outside ShopStock throws and is swallowed.
			sbyte action = message.GetScheduleAlt().ReadSByte();
			if (action == 0)
			{
				sbyte slotIndex = message.GetScheduleAlt().ReadSByte();
				short firstId = message.GetScheduleAlt().ReadInt16BigEndian();
				short secondId = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte kind = message.GetScheduleAlt().ReadSByte();
				string item = message.GetScheduleAlt().ReadString();
				short num = message.GetScheduleAlt().ReadInt16BigEndian();
				short num2 = message.GetScheduleAlt().ReadInt16BigEndian();
				short num3 = message.GetScheduleAlt().ReadInt16BigEndian();
				// The first two trailing shorts are passed in the order second, first, with the
				// third last.
				BattleMoveAnimation stockEntry = new BattleMoveAnimation(kind, firstId, secondId, item, num2, num, num3);
				Actor.ShopStock[slotIndex] = stockEntry;
			}
			if (action == 1)
			{
				sbyte removedIndex = message.GetScheduleAlt().ReadSByte();
				Actor.ShopStock[removedIndex] = null;
			}
		}
		catch (Exception)
		{
		}
	}
}
