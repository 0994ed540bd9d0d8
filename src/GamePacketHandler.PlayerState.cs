/*
 * Reads fields in a fixed order from the readers a CipherContext hands out and writes them into
 * shared static state on GameScreen, GameScreen3, Actor, Actor3 and GameClient, plus a few
 * instance fields of this handler. Since every value is consumed sequentially, the order of reads
 * in each method is the message layout: moving, adding or dropping a read shifts every field after
 * it. Most methods wrap their body in a try/catch that discards any exception, so a short or
 * malformed message keeps whatever was assigned before the failure and silently skips the rest.
 * ApplyDamageUpdate keeps scrollOffset between calls to stagger the numbers it shows.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// Builds an ItemSlot from a leading id, a target name, a Layout actor (avatar, name, slot) and
	/// three shorts passed to SetBoundsAlt3; on any exception it returns what was built so far,
	/// which is null when the first read fails and a partly filled slot otherwise.
	/// </summary>
	public ItemSlot ReadUnitSnapshot(CipherContext context)
	{
		ItemSlot slot = null;
		try
		{
			slot = new ItemSlot(context.GetScheduleAlt().ReadInt16Value());
			slot.Target = context.GetScheduleAlt().ReadString();
			// CompareTo returns 0 only for equal strings; if GameScreen.Player is null this throws
			// and the slot comes back with just its id and Target set.
			if (slot.Target.CompareTo(GameScreen.Player.Name) == 0)
			{
				slot.IsLocked = true;
			}
			// The Layout is created only when the ItemSlot constructor left it null; otherwise the
			// existing one is filled in place.
			if (slot.Layout == null)
			{
				slot.Layout = new Actor3();
			}
			slot.Layout.Avatar = context.GetScheduleAlt().ReadInt32BigEndian();
			slot.Layout.Name = context.GetScheduleAlt().ReadString();
			slot.Layout.Slot = context.GetScheduleAlt().ReadInt16Value();
			slot.SetBoundsAlt3(context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadInt16Value());
		}
		catch (Exception)
		{
		}
		return slot;
	}

	public void HandleUnitCommand2(CipherContext context)
	{
		try
		{
			// The first signed byte picks the sub-command: 0 builds a list dialog, 1 changes one
			// entry of the open menu, and any other value reads nothing more.
			sbyte command = context.GetScheduleSecondary().ReadSByte();
			switch (command)
			{
			case 0:
			{
				string title = context.GetScheduleSpare().ReadString();
				sbyte count = context.GetScheduleMirror().ReadSByte();
				ObjectList entries = new ObjectList();
				// A zero or negative count runs the loop zero times, so the dialog is built from
				// an empty list.
				for (int i = 0; i < count; i++)
				{
					// C# evaluates arguments left to right, so the six reads happen in the order
					// written, which is the order the entry's fields arrive in.
					LabelEntry item = new LabelEntry(context.GetScheduleSecondary().ReadString(), context.GetScheduleAlt().ReadString(), context.GetKeySchedule().ReadInt32BigEndian(), context.GetScheduleMirror().ReadInt32BigEndian(), context.GetScheduleTail().ReadInt16Value(), context.GetScheduleSecondary().ReadRawSByte());
					entries.AddEndNode(item);
				}
				GameClient.SetPendingDialog(GameClient.CreateStringTable(title, entries));
				break;
			}
			case 1:
			{
				sbyte index = context.GetScheduleBase().ReadSByte();
				// The null and range checks protect SelectAt; when they fail the trailing Kind
				// byte is simply left unread.
				if (ListPanel.MenuData != null && index >= 0 && index < ListPanel.MenuData.CountFallback())
				{
					((LabelEntry)ListPanel.MenuData.SelectAt(index)).Kind = context.GetScheduleStaged().ReadSByte();
				}
				break;
			}
			}
		}
		catch (Exception)
		{
		}
	}

	public void ApplyPlayerStatus(CipherContext context)
	{
		try
		{
			short actorId = context.GetScheduleMirror().ReadInt16Value();
			sbyte statusType = context.GetSchedulePrimary().ReadRawSByte();
			sbyte statusFlag = context.GetScheduleAlt().ReadSByte();
			sbyte statusLevel = context.GetScheduleStaged().ReadSByte();
			// The lookup always uses kind 1; a missing or removed actor ends the method before the
			// trailing short and two bytes are read.
			Actor3 actor = Actor3.Find(actorId, 1);
			if (actor == null || actor.IsRemoved)
			{
				return;
			}
			// The old type is kept so the messages below can tell a start from an end: 0 to 3
			// shows the started text, 3 to 0 the ended text, 3 to 5 shows neither.
			sbyte previousStatusType = actor.StatusType;
			actor.StatusType = statusType;
			actor.StatusFlag = statusFlag;
			actor.StatusLevel = statusLevel;
			if (actor == GameScreen.Player)
			{
				// The right-option caption is set to the "on" text first and switched to the "off"
				// text only when the new type is 0.
				GameClient.MainGameScreen.RightOption.Name = Strings.StatusOnCaption;
				if (statusType == 0)
				{
					GameClient.MainGameScreen.RightOption.Name = Strings.StatusOffCaption;
				}
				if (TileMap.MapType == 1)
				{
					GameActionSender.GetInstance().SendTwoSbyteAlt(statusType, 1);
				}
				if (previousStatusType == 0)
				{
					GameScreen3.ShowMessage(Strings.StatusStartedText, TextTheme.Preset11);
				}
				else if (statusType == 0)
				{
					GameScreen3.ShowMessage(Strings.StatusEndedText, TextTheme.Preset11);
				}
			}
			// This short is read and discarded so the two bytes after it line up.
			context.GetScheduleSpare().ReadInt16Value();
			sbyte statusExtra = context.GetScheduleStaged().ReadRawSByte();
			actor.StatusExtra = statusExtra;
			sbyte statusAux = context.GetScheduleTail().ReadRawSByte();
			actor.StatusAux = statusAux;
		}
		catch (Exception)
		{
		}
	}

	public void SetPlayerSlot(CipherContext context)
	{
		try
		{
			// The 20-element table is created lazily on first use and reused afterwards.
			if (GameScreen3.ItemEntries == null)
			{
				GameScreen3.ItemEntries = new PacketRouter[20];
			}
			sbyte entryId = context.GetScheduleAlt().ReadRawSByte();
			sbyte count = context.GetScheduleAlt().ReadRawSByte();
			// The scan stops at the first empty element or the first entry whose ItemId2 matches;
			// when all 20 are filled and none matches, the count is dropped.
			for (int i = 0; i < GameScreen3.ItemEntries.Length; i++)
			{
				if (GameScreen3.ItemEntries[i] == null)
				{
					// New entries get the id 400 plus entryId, so entryId 7 gives 407.
					GameScreen3.ItemEntries[i] = new PacketRouter((short)(400 + entryId), entryId, 1500);
					GameScreen3.ItemEntries[i].Count = count;
					// (The sources also called ItemEntries[i].SetStateForCodes9Or10() here, a member declared nowhere and with no body to recover.)
					break;
				}
				if (GameScreen3.ItemEntries[i].ItemId2 == entryId)
				{
					GameScreen3.ItemEntries[i].Count = count;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public void SetServerState(CipherContext context)
	{
		try
		{
			// Both values land in fields of this handler, replacing what the previous message set.
			AccountStatus = context.GetScheduleAlt().ReadRawSByte();
			AccountName = context.GetScheduleAlt().ReadString();
		}
		catch (Exception)
		{
		}
	}

	public void SpawnEffect(CipherContext context)
	{
		try
		{
			// When auto mode is off the method returns before reading anything.
			if (!AutoPlayBot.IsAutoModeActive)
			{
				return;
			}
			short actorId = context.GetScheduleAlt().ReadInt16Value();
			short monsterId = context.GetScheduleAlt().ReadInt16Value();
			Actor3 previous = Actor3.Find(actorId, 1);
			// An actor already registered under this id is re-enabled before the new monster is
			// built.
			if (previous != null)
			{
				previous.Enabled = true;
			}
			short x = context.GetScheduleAlt().ReadInt16Value();
			short y = context.GetScheduleAlt().ReadInt16Value();
			// A null from CreateMonster ends the method and leaves the remaining fields unread.
			Monster monster = Monster.CreateMonster(actorId, x, y, monsterId);
			if (monster == null)
			{
				return;
			}
			monster.Slot = context.GetScheduleAlt().ReadInt16Value();
			monster.HitPoints = context.GetScheduleAlt().ReadInt32BigEndian();
			monster.MaxHp = context.GetScheduleAlt().ReadInt32BigEndian();
			short spawnId = context.GetScheduleAlt().ReadInt16Value();
			SpawnInfo spawnInfo = new SpawnInfo(-1, spawnId);
			monster.Spawn = spawnInfo;
			monster.Level = context.GetScheduleAlt().ReadInt16Value();
			monster.Rank = context.GetScheduleAlt().ReadRawSByte();
			monster.IsActive = true;
			// Grade is optional and read only when bytes remain; grade 2 turns the name into the
			// old name, GradeSeparator and "2", and UpdateName is then called.
			if (context.GetScheduleAlt().RemainingLength() > 0)
			{
				monster.Grade = context.GetScheduleAlt().ReadRawSByte();
				if (monster.Grade > 0)
				{
					monster.Name = monster.Name + Strings.GradeSeparator + monster.Grade;
					monster.UpdateName();
				}
			}
			monster.MonsterId = monsterId;
			GameScreen.RegisterActor(monster);
			if (monster.SpawnEffectId > 0)
			{
				GameScreen.FireSkillShot(32, 0, monster.PositionX, monster.PositionY, monster.Identifier, monster.Kind, monster.Direction, null);
			}
			// A monster that can die and arrives with 0 or fewer hit points is marked dead at
			// once, with DeathTime reset to 0.
			if (monster.CanDie() && monster.HitPoints <= 0)
			{
				monster.IsDead = true;
				monster.DeathTime = 0L;
			}
		}
		catch (Exception)
		{
		}
	}

	public void ReceiveFileChunk(CipherContext context)
	{
		try
		{
			sbyte effectType = context.GetScheduleAlt().ReadRawSByte();
			short imageId = context.GetScheduleAlt().ReadInt16Value();
			// The data is length-prefixed; a negative length throws while creating the array, and
			// the catch swallows it.
			sbyte[] data = new sbyte[context.GetScheduleAlt().ReadInt32BigEndian()];
			context.GetScheduleAlt().FillBuffer(ref data);
			// The bytes are queued only while the mode for this image id is active, but they are
			// decoded and shown either way.
			if (ImageResources.IsModeActive(imageId))
			{
				ImageQueueDrainer.ImageQueue.PushBack(new DataRecord(imageId, data));
			}
			LoadedImage image = LoadedImage.FromEncodedBytes2(data, 0, data.Length);
			ShowItemEffect(image, effectType, imageId);
		}
		catch (Exception)
		{
		}
	}

	public void ResetClientPhase(CipherContext context)
	{
		// Sets ActiveLane to 6 without reading anything from the context.
		Actor.ActiveLane = 6;
	}

	private void StoreSaveBlob(CipherContext context, sbyte blobType)
	{
		try
		{
			// The blob is length-prefixed and parsed before it is saved, so a parse failure skips
			// the save.
			sbyte[] data = new sbyte[context.GetScheduleAlt().ReadInt32BigEndian()];
			context.GetScheduleAlt().FillBuffer(ref data);
			PotionItem.ReadClanEntries(new AssetReader(new BytePayload(data)), true, blobType);
			// Only types 4 and 8 are written to disk, each under its own file name; any other type
			// is only parsed.
			if (blobType == 4)
			{
				ClientSession.SaveMainFile(data, "dataPotion");
			}
			if (blobType == 8)
			{
				ClientSession.SaveMainFile(data, "dataPotionClan");
			}
		}
		catch (Exception)
		{
		}
	}

	public void ApplyWorldUpdate(CipherContext context)
	{
		try
		{
			// The count before the change decides whether the open menu's selection needs clamping
			// afterwards.
			int previousCount = Actor.ActiveObjects.CountNullSafe();
			switch (context.GetScheduleAlt().ReadRawSByte())
			{
			case 5:
			{
				// Case 5 replaces the whole list, then copies HP, max HP and slot from every
				// kind-0 actor whose Identifier matches a member's MessageId.
				Actor.ActiveObjects.DropAll();
				sbyte count = context.GetScheduleAlt().ReadRawSByte();
				for (int i = 0; i < count; i++)
				{
					ItemSlot slot = new ItemSlot(context.GetScheduleAlt().ReadInt16Value());
					slot.SetTextAlt(context.GetScheduleAlt().ReadString(), context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadRawSByte(), context.GetScheduleAlt().ReadRawSByte());
					Actor.ActiveObjects.PushBack(slot);
				}
				for (int j = 0; j < GameScreen.ActorList.CountNullSafe(); j++)
				{
					Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(j);
					for (int k = 0; k < Actor.ActiveObjects.CountNullSafe(); k++)
					{
						ItemSlot member = (ItemSlot)Actor.ActiveObjects.LookupAt(k);
						if (member.MessageId == actor.Identifier && actor.Kind == 0)
						{
							member.SetCoordinatesAlt6(actor.HitPoints, actor.MaxHp, actor.Slot);
						}
					}
				}
				break;
			}
			case 1:
			{
				// Case 1 updates the member with this id, appending a new one first if none
				// exists.
				short memberId = context.GetScheduleAlt().ReadInt16Value();
				ItemSlot member = ItemSlot.FindByIdInIndex(memberId, Actor.ActiveObjects);
				if (member == null)
				{
					member = new ItemSlot(memberId);
					Actor.ActiveObjects.PushBack(member);
				}
				member.SetTextAlt(context.GetScheduleAlt().ReadString(), context.GetScheduleAlt().ReadInt16Value(), context.GetScheduleAlt().ReadRawSByte(), context.GetScheduleAlt().ReadRawSByte());
				for (int l = 0; l < GameScreen.ActorList.CountNullSafe(); l++)
				{
					Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(l);
					if (memberId == actor.Identifier && actor.Kind == 0)
					{
						member.SetCoordinatesAlt6(actor.HitPoints, actor.MaxHp, actor.Slot);
					}
				}
				break;
			}
			case 2:
			{
				ItemSlot member = ItemSlot.FindByIdInIndex(context.GetScheduleAlt().ReadInt16Value(), Actor.ActiveObjects);
				if (member != null)
				{
					Actor.ActiveObjects.UnlinkItem(member);
				}
				break;
			}
			case 3:
				Actor.ActiveObjects.DropAll();
				break;
			case 0:
			{
				short memberId = context.GetScheduleAlt().ReadInt16Value();
				string memberName = context.GetScheduleAlt().ReadString();
				// Cases 0 and 7 read an id and a name and pass them to AddOrUpdateGuild with codes
				// 1 and 5 and their own notice strings.
				ItemSlot.AddOrUpdateGuild(memberId, 1, memberName, Strings.RequestNotice, 0, 0);
				break;
			}
			case 7:
			{
				short memberId = context.GetScheduleAlt().ReadInt16Value();
				string memberName = context.GetScheduleAlt().ReadString();
				ItemSlot.AddOrUpdateGuild(memberId, 5, memberName, Strings.InviteNotice, 0, 0);
				break;
			}
			}
			// Clamping happens only when the count changed and that menu is the current screen; a
			// 4-member list that drops to 3 gets clamped.
			if (Actor.ActiveObjects.CountNullSafe() != previousCount && GameClient.CurrentScreen == ItemActionMenu.GetSharedInstance25())
			{
				ItemActionMenu.GetSharedInstance25().ClampSelectionAfterRefresh();
			}
		}
		catch (Exception)
		{
		}
	}

	public void LogEntityInfo(CipherContext context)
	{
		try
		{
			short actorId = context.GetScheduleAlt().ReadInt16Value();
			sbyte kind = context.GetScheduleAlt().ReadRawSByte();
			// A null lookup result makes the assignment below throw, so nothing is logged and the
			// rest of the message is skipped.
			Actor3 actor = Actor3.Find(actorId, kind);
			actor.Timer = context.GetScheduleAlt().ReadInt16Value();
			actor.State = context.GetScheduleAlt().ReadRawSByte();
			actor.UpdatedAt = RuntimeUtils.UnixTimeMilliseconds();
			RuntimeUtils.LogEntry("id " + actorId + " cat " + kind + " time " + actor.Timer + " state" + actor.State);
		}
		catch (Exception)
		{
		}
	}

	public void LoadPlayerState(CipherContext context)
	{
		try
		{
			// A missing player is created and ResetGameState runs before any fields are filled.
			if (GameScreen.Player == null)
			{
				GameScreen.Player = new Actor();
				ResetGameState();
			}
			GameScreen.Player.Identifier = context.GetScheduleAlt().ReadInt16BigEndian();
			GameScreen.Player.Name = context.GetScheduleAlt().ReadString();
			GameClient.Session.SaveLastUser(GameScreen.Player.Name);
			GameScreen.Player.MaxHp = context.GetScheduleAlt().ReadInt32BigEndian();
			GameScreen.Player.MaxMp = context.GetScheduleAlt().ReadInt32BigEndian();
			GameScreen.Player.HitPoints = context.GetScheduleAlt().ReadInt32BigEndian();
			GameScreen.Player.Mp = context.GetScheduleAlt().ReadInt32BigEndian();
			GameScreen.Player.Slot = context.GetScheduleAlt().ReadInt16Value();
			GameScreen.Player.Power = context.GetScheduleAlt().ReadInt16Value();
			GameScreen.Player.Grade = context.GetScheduleAlt().ReadInt16Value();
			GameScreen.Player.Potential = context.GetScheduleAlt().ReadInt16Value();
			GameScreen.Player.Experience = context.GetScheduleAlt().ReadInt32BigEndian();
			GameScreen.Player.Faction = context.GetScheduleAlt().ReadRawSByte();
			GameScreen.Player.IsActive = true;
			GameScreen.Player.Gold = context.GetScheduleAlt().ReadInt32BigEndian();
			Actor.ScanStep = context.GetScheduleAlt().ReadInt16Value();
			GameScreen.Player.StatusFlag = context.GetScheduleAlt().ReadRawSByte();
			Actor.ShopMode = context.GetScheduleAlt().ReadRawSByte();
			Actor.PrevShopMode = context.GetScheduleAlt().ReadRawSByte();
			GameScreen.Player.ClassType = context.GetScheduleAlt().ReadRawSByte();
			// BaseBonus is cleared first, so it stays 0 unless a category-25 entry appears below.
			Actor.BaseBonus = 0;
			// HandleSkillGroups reads its part of the same stream, so it has to stay between
			// ClassType and BonusPoints.
			HandleSkillGroups(context);
			Actor.BonusPoints = context.GetScheduleAlt().ReadInt16Value();
			sbyte buttonCount = context.GetScheduleAlt().ReadRawSByte();
			// Both arrays share one count; the current states come first, followed by the same
			// number of previous states.
			Actor.ButtonStates = new sbyte[buttonCount];
			Actor.PrevButtonStates = new sbyte[buttonCount];
			for (int i = 0; i < Actor.ButtonStates.Length; i++)
			{
				Actor.ButtonStates[i] = context.GetScheduleAlt().ReadRawSByte();
			}
			for (int j = 0; j < Actor.PrevButtonStates.Length; j++)
			{
				Actor.PrevButtonStates[j] = context.GetScheduleAlt().ReadRawSByte();
			}
			GameScreen.Player.Entries.DropAll();
			sbyte entryCount = context.GetScheduleAlt().ReadRawSByte();
			for (int k = 0; k < entryCount; k++)
			{
				ConfigEntry entry = new ConfigEntry(context.GetScheduleAlt().ReadRawSByte(), context.GetScheduleAlt().ReadInt32BigEndian());
				// Categories 5 to 9 are left out of Entries but are still checked against the
				// table and for 25; category 3 and category 25 are kept.
				if (entry.Category <= 4 || entry.Category >= 10)
				{
					GameScreen.Player.Entries.PushBack(entry);
				}
				// Row 0 of SkillLevelTable holds category codes, and a match stores the entry's Id
				// in the same column of row 1.
				for (int l = 0; l < Actor.SkillLevelTable[0].Length; l++)
				{
					if (entry.Category == Actor.SkillLevelTable[0][l])
					{
						Actor.SkillLevelTable[1][l] = entry.Id;
					}
				}
				if (entry.Category == 25)
				{
					Actor.BaseBonus = (short)entry.Id;
				}
			}
			Actor.UpdateBonusTotal();
			RefreshDisplayValues();
			// Each outfit part is read on its own with a fallback of -1, so a message that ends
			// early still sets the missing parts to -1.
			short headId = -1;
			try
			{
				headId = context.GetScheduleAlt().ReadInt16Value();
			}
			catch (Exception)
			{
				headId = -1;
			}
			GameScreen.Player.SetOutfitHead(headId);
			short bodyId = -1;
			try
			{
				bodyId = context.GetScheduleAlt().ReadInt16Value();
			}
			catch (Exception)
			{
				bodyId = -1;
			}
			GameScreen.Player.SetOutfitBody(bodyId);
			short legsId = -1;
			try
			{
				legsId = context.GetScheduleAlt().ReadInt16Value();
			}
			catch (Exception)
			{
				legsId = -1;
			}
			GameScreen.Player.SetOutfitLegs(legsId);
			short extraId = -1;
			try
			{
				extraId = context.GetScheduleAlt().ReadInt16Value();
			}
			catch (Exception)
			{
				extraId = -1;
			}
			GameScreen.Player.SetOutfitExtra(extraId);
		}
		catch (Exception)
		{
		}
	}

	public void ApplyDamageUpdate(CipherContext context)
	{
		try
		{
			short actorId = context.GetScheduleAlt().ReadInt16Value();
			sbyte kind = context.GetScheduleAlt().ReadRawSByte();
			Actor3 actor = Actor3.Find(actorId, kind);
			// A missing or removed actor ends the method before any HP or MP fields are read.
			if (actor == null || actor.IsRemoved)
			{
				return;
			}
			sbyte displayMode = context.GetScheduleAlt().ReadRawSByte();
			actor.MaxHp = context.GetScheduleAlt().ReadInt32BigEndian();
			int hp = context.GetScheduleAlt().ReadInt32BigEndian();
			int hpChange = context.GetScheduleAlt().ReadInt32BigEndian();
			// MaxHp is always replaced, but HitPoints only when the change is nonzero; the text
			// gets a plus sign for gains, so 15 shows "+15" and -15 shows "-15".
			if (hpChange != 0)
			{
				string text = hpChange.ToString();
				if (hpChange > 0)
				{
					text = "+" + hpChange;
				}
				actor.HitPoints = hp;
				// Mode 1 queues the raw number as a label above the actor; any other mode draws
				// the signed text to its left.
				if (displayMode == 1)
				{
					GameScreen.EnqueueLabelAt(hpChange, 0, actor.PositionX, actor.PositionY - actor.Height, 20);
				}
				else
				{
					// Height / 4 * 3 uses integer division first: a height of 40 gives 30, and a
					// height of 10 gives 6.
					GameScreen.SendTextMessage(text, actor.PositionX - 12, actor.PositionY - actor.Height / 4 * 3 - scrollOffset, 3);
				}
			}
			if (actor.ActionState == 4 && actor.HitPoints > 0)
			{
				actor.ResetState();
			}
			for (int i = 0; i < Actor.ActiveObjects.CountNullSafe(); i++)
			{
				ItemSlot member = (ItemSlot)Actor.ActiveObjects.LookupAt(i);
				// Only kind-0 updates reach a member with a matching MessageId, which is given the
				// received hp even when the change was 0.
				if (member.MessageId == actorId && kind == 0)
				{
					member.SetCoordinatesAlt6(hp, actor.MaxHp, actor.Slot);
					break;
				}
			}
			// MP fields follow only when kind is not 1, so the layout of the message depends on
			// kind.
			if (kind != 1)
			{
				actor.MaxMp = context.GetScheduleAlt().ReadInt32BigEndian();
				int mp = context.GetScheduleAlt().ReadInt32BigEndian();
				int mpChange = context.GetScheduleAlt().ReadInt32BigEndian();
				if (mpChange != 0)
				{
					string mpText = mpChange.ToString();
					if (mpChange > 0)
					{
						mpText = "+" + mpChange;
					}
					actor.Mp = mp;
					GameScreen.SendTextMessage(mpText, actor.PositionX + 12, actor.PositionY - actor.Height / 4 * 3 - scrollOffset, 4);
				}
			}
			// The offset steps 0, 10, 20 and then back to 0, because 30 is over 20; successive
			// numbers therefore stack at three heights.
			scrollOffset += 10;
			if (scrollOffset > 20)
			{
				scrollOffset = 0;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// For each event of kind 3 whose OwnerSlot equals the player's slot, sets Quality to 4 on
	/// every descriptor whose Priority equals MinusHundredCode; there is no try/catch here, so a
	/// null player or list throws to the caller.
	/// </summary>
	private void RefreshSkillStates()
	{
		for (int i = 0; i < Actor.EventList.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)Actor.EventList.LookupAt(i);
			if (item.Kind != 3 || item.OwnerSlot != GameScreen.Player.Slot)
			{
				continue;
			}
			for (int j = 0; j < item.Lines.CountNullSafe(); j++)
			{
				ItemDescriptor descriptor = (ItemDescriptor)item.Lines.LookupAt(j);
				if (descriptor.Priority == ItemDescriptor.MinusHundredCode)
				{
					descriptor.Quality = 4;
				}
			}
		}
	}
}
