/*
 * Handles server messages that set a battle target, open or drive an encounter item panel, and
 * add, reprice or remove learned skills, and it also lays out a fresh battle stage. Each handler
 * reads packet fields in a fixed order, so the reads must stay in exactly that sequence. Any
 * exception is caught and dropped, so work done before the failure stays applied. Skill changes
 * keep Actor.LearnedMoves, the action-slot grid and the skill bar in step.
 */
using System;
public partial class GamePacketHandler : FrameRenderer
{
	public void HandleTargetUpdate(CipherContext packet)
	{
		try
		{
			// Returns before reading any field unless the map type is 7.
			if (TileMap.MapType != 7)
			{
				return;
			}
			short actorId = packet.GetScheduleAlt().ReadInt16BigEndian();
			sbyte actorType = packet.GetScheduleAlt().ReadByte();
			sbyte bossId = packet.GetScheduleAlt().ReadByte();
			// If the found object is not an Actor2, the cast throws and the empty catch ends the
			// handler.
			Actor2 actor = (Actor2)Actor3.Find(actorId, actorType);
			if (actor == null || actor.IsDead)
			{
				return;
			}
			Boss target = null;
			// Linear scan that keeps the first background whose Kind equals bossId.
			for (int i = 0; i < GameScreen.Backgrounds.CountNullSafe(); i++)
			{
				Boss candidate = (Boss)GameScreen.Backgrounds.LookupAt(i);
				if (candidate.Kind == bossId)
				{
					target = candidate;
					break;
				}
			}
			if (target != null)
			{
				actor.TargetBoss = target;
			}
			else
			{
				actor.Enabled = true;
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void SetupStage(bool useAlternateView)
	{
		BattleScene.Reset(0);
		GameClient.ServerSelectScreen.PendingPayload = null;
		GameState.enterSignal.OffsetX = 0;
		GameState.enterSignal.OffsetY = 0;
		// Integer division, so a scaled width of 480 gives 160.
		BattleScene.ThirdWidth = InputRouter.ScaledWidth / 3;
		if (useAlternateView)
		{
			BattleScene.UseAlternateView = true;
			// Divides before multiplying: a height of 320 gives 320/5*3 = 192 here and 256 in the
			// default branch, with the player 20 px below it in this view.
			BattleScene.RightSpawnX = InputRouter.ScaledHeight / 5 * 3;
			BattleScene.ScrollSpeed = 8;
			GameScreen.Player.PositionX = 0;
			GameScreen.Player.PositionY = BattleScene.RightSpawnX + 20;
		}
		else
		{
			BattleScene.UseAlternateView = false;
			BattleScene.RightSpawnX = InputRouter.ScaledHeight / 5 * 4;
			BattleScene.ScrollSpeed = 6;
			GameScreen.Player.PositionX = BattleScene.ThirdWidth;
			GameScreen.Player.PositionY = BattleScene.RightSpawnX;
		}
		GameScreen.Player.MoveState = 2;
		GameScreen.Player.WakeType = 2;
		GameScreen.Player.Renderer = new BoatWakeEffect(GameScreen.Player.ItemId2, GameScreen.Player.PositionX, GameScreen.Player.PositionY, 0, GameScreen.Player.WakeType);
		GameScreen.Player.Renderer.SetFrameIndicesFifth(GameScreen.Player.WakeFrames, GameScreen.Player.WakeFrameStep);
		Actor.IsCasting = false;
		Actor.CastFrames = 0;
		GameScreen.Player.PreviousDirection = 2;
		GameScreen.Player.CurrentDirection = 2;
		BattleScene.OriginX = 0;
		// The stage origin sits 40 px above the spawn line.
		BattleScene.OriginY = BattleScene.RightSpawnX - 40;
		// All five lists are emptied first so a repeated setup does not stack old sprites onto the
		// new ones.
		BattleScene.SideMarkers.DropAll();
		BattleScene.GroundObjects.DropAll();
		BattleScene.FallingObjects.DropAll();
		BattleScene.DeadEffects.DropAll();
		BattleScene.EffectObjects.DropAll();
		// One marker every 24 px plus four extra, so a width of 480 gives 24 markers.
		int markerCount = InputRouter.ScaledWidth / 24 + 4;
		for (int i = 0; i < markerCount; i++)
		{
			SpriteObject marker = new SpriteObject();
			marker.X = i * 24;
			// The alternate view steps each column 5 px down, and the default view steps it 5 px
			// up.
			if (useAlternateView)
			{
				marker.Y = i * 5;
			}
			else
			{
				marker.Y = -(i * 5);
			}
			marker.Phase = TrigLookup.RandomWithSign(7);
			BattleScene.SideMarkers.PushBack(marker);
		}
		for (int j = 0; j < InputRouter.ScaledWidth / 24 + 2; j++)
		{
			// Each column fills down from the origin to the bottom edge, with 10 px more per
			// column. For a height of 320, an origin of 216 and j = 0, (104 + 6) / 24 = 4, so k
			// runs 0..4.
			for (int k = 0; k <= (InputRouter.ScaledHeight - BattleScene.OriginY + j * 10 + 6) / 24; k++)
			{
				SpriteObject tile = new SpriteObject();
				tile.X = j * 24;
				if (useAlternateView)
				{
					tile.Y = j * 5 - 6 + k * 24;
				}
				else
				{
					tile.Y = -j * 5 - 6 + k * 24;
				}
				tile.Phase = TrigLookup.RandomWithSign(7);
				if (TrigLookup.RandomWithSign(10) == 0)
				{
					tile.IsBoosted = true;
				}
				BattleScene.GroundObjects.PushBack(tile);
			}
		}
	}

	public void HandleEncounterPacket(CipherContext packet)
	{
		try
		{
			sbyte action = packet.GetScheduleAlt().ReadByte();
			// Action 0 builds a new panel, action 2 acts on the existing one, and other values are
			// ignored.
			switch (action)
			{
			case 0:
			{
				int panelId = packet.GetScheduleAlt().ReadInt32BigEndian();
				sbyte slotCount = packet.GetScheduleAlt().ReadByte();
				ObjectList slots = new ObjectList();
				for (int i = 0; i < slotCount; i++)
				{
					ItemSlot slot = null;
					slot = new ItemSlot(packet.GetScheduleAlt().ReadByte());
					int chainId = packet.GetScheduleAlt().ReadInt32BigEndian();
					sbyte chainType = packet.GetScheduleAlt().ReadByte();
					short lineCount = packet.GetScheduleAlt().ReadInt16BigEndian();
					slot.Payload = new SegmentChain(chainId, chainType, lineCount);
					ObjectList lines = new ObjectList();
					for (int j = 0; j < lineCount; j++)
					{
						// C# evaluates arguments left to right, so the string, sbyte, two shorts
						// and sbyte are read in record order.
						LinePanel line = new LinePanel(packet.GetScheduleAlt().ReadString(), packet.GetScheduleAlt().ReadSByte(), packet.GetScheduleAlt().ReadInt16BigEndian(), packet.GetScheduleAlt().ReadInt16BigEndian(), packet.GetScheduleAlt().ReadSByte());
						if (line != null)
						{
							lines.PushBack(line);
						}
					}
					slot.Payload.Segments = lines;
					if (slot != null)
					{
						slots.PushBack(slot);
					}
				}
				// Replaces any panel already open.
				InventoryPanel.Instance = new InventoryPanel(slots, panelId);
				InventoryPanel.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				break;
			}
			case 2:
			{
				sbyte slotIndex = packet.GetScheduleAlt().ReadByte();
				// Relies on an earlier action 0; if no panel exists, the exception is caught and
				// nothing happens.
				InventoryPanel.Instance.TriggerSlotAction07(slotIndex);
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleCardAction(CipherContext packet)
	{
		try
		{
			sbyte action = packet.GetScheduleAlt().ReadByte();
			// Actions 0 and 1 both read a skill record, then 0 shows it in a dialog and 1 learns
			// it.
			if (action == 0 || action == 1)
			{
				SkillInfo skill = ReadMountData(packet);
				if (skill == null)
				{
					return;
				}
				switch (action)
				{
				case 0:
				{
					MessageWindow dialog = new MessageWindow();
					dialog.OpenQuestDialog(skill);
					GameClient.SetOverlayDialog(dialog);
					break;
				}
				case 1:
				{
					// A skill with the same key replaces the known entry in place and keeps its
					// SerialId. Otherwise it takes the next value of the LastRewardId counter.
					SkillInfo known = SkillInfo.FindSkillByKeyIndex(skill.ItemId2);
					if (known != null)
					{
						skill.SerialId = known.SerialId;
						Actor.LearnedMoves.ModifyAt(skill, Actor.LearnedMoves.FindIndexOf(known));
					}
					else
					{
						skill.SerialId = GamePacketHandler.LastRewardId;
						GamePacketHandler.LastRewardId += 1;
						Actor.LearnedMoves.PushBack(skill);
					}
					// The list is re-sorted by kind after every addition or replacement.
					Actor.LearnedMoves = GameItem.SortItemsByKind(Actor.LearnedMoves);
					break;
				}
				}
				if (action == 1)
				{
					if (skill.Level5 == 1)
					{
						if (skill.Charges == 1)
						{
							bool placed = false;
							// Loops over the length of row 0 but checks the active group. The
							// placed flag stops the loop after the first empty slot is filled.
							for (int i = 0; i < Actor.ActionSlots[0].Length; i++)
							{
								if (placed)
								{
									break;
								}
								if (Actor.ActionSlots[Actor.ActiveGroup][i].Link == null)
								{
									SpawnInfo spawn = new SpawnInfo(skill.ItemId2, -1);
									spawn.SerialId = skill.SerialId;
									spawn.ImageId = skill.ImageId;
									spawn.IsSpecial = (skill.Level5 == 2);
									Actor.SetPickupSprite(i, spawn, null);
									placed = true;
								}
							}
						}
						else if (skill.Charges > 1)
						{
							// For multi-charge skills, a notice is shown above the player's head,
							// with an icon only when the image record has a series.
							SeriesAverager iconRecord = SkillInfo.FindIconRecord(skill.ImageId);
							TileSheet icon = null;
							if (iconRecord != null && iconRecord.Series != null)
							{
								icon = new TileSheet(iconRecord.Series, LoadedImage.MeasureWidthInCells3(iconRecord.Series.Picture), LoadedImage.MeasureHeightInCells2(iconRecord.Series.Picture));
							}
							GameScreen.QueueTargetedTextMessage(Strings.LearnedNotice, GameScreen.Player.PositionX, GameScreen.Player.PositionY - GameScreen.Player.BodyHeight, 2, icon, 0);
						}
					}
					Actor.BuildSkillBar();
				}
				// If the flag is clear, only the new skill can set it. If it is already set, it is
				// recomputed from every learned skill with Charges of -1.
				if (!Actor.IsDialogOpen)
				{
					if (skill.Charges == -1)
					{
						Actor.IsDialogOpen = true;
					}
				}
				else
				{
					Actor.IsDialogOpen = false;
					for (int j = 0; j < Actor.LearnedMoves.CountNullSafe(); j++)
					{
						SkillInfo learned = (SkillInfo)Actor.LearnedMoves.LookupAt(j);
						if (learned.Charges == -1)
						{
							if (learned.Level5 != 3 || Clock.FifthGroupCount < Actor.PrevShopMode)
							{
								Actor.IsDialogOpen = true;
								break;
							}
						}
					}
				}
			}
			if (action == 2)
			{
				// The price is read only when the key matches a known skill.
				SkillInfo priced = SkillInfo.FindSkillByKeyIndex(packet.GetScheduleAlt().ReadInt16BigEndian());
				if (priced != null)
				{
					priced.Price = packet.GetScheduleAlt().ReadInt16BigEndian();
				}
			}
			if (action != 3)
			{
				return;
			}
			short skillId = packet.GetScheduleAlt().ReadInt16BigEndian();
			SkillInfo removed = SkillInfo.FindSkillByKeyIndex(skillId);
			// Clears every slot in every group that links the removed id before the skill leaves
			// the list and the bar is rebuilt.
			for (int k = 0; k < Actor.ActionSlots.Length; k++)
			{
				for (int l = 0; l < Actor.ActionSlots[k].Length; l++)
				{
					Occupant occupant = Actor.ActionSlots[k][l];
					if (occupant.Link != null && occupant.Link.Id == skillId)
					{
						occupant.Link = null;
					}
				}
			}
			Actor.LearnedMoves.UnlinkItem(removed);
			Actor.BuildSkillBar();
		}
		catch (System.Exception)
		{
		}
	}
}
