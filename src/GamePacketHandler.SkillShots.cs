/*
 * Decodes server packets into client state: trade-style selection panels, a spawned actor shown in
 * an equipment panel, per-entity visual effects and buffs, skill notices, status values, kills and
 * pet resets. Every packet-reading method pulls its fields in a fixed order through the packet's
 * accessor calls, so each read must match the server's layout or later fields come out wrong. Each
 * of these methods wraps its body in a try/catch that discards the exception, so a failed read
 * quietly ends the rest of that handler. The shared state they touch is SelectionScreen.Current,
 * GameScreen.ActorList, GameScreen.Player and the GameClient screens.
 */
using System;
using UnityEngine;

public partial class GamePacketHandler : FrameRenderer {

	/// <summary>
	/// Reads an action byte and a side byte, then acts on SelectionScreen.Current. Side 0 addresses
	/// LeftPanel and side 1 addresses RightPanel. Any other side value still consumes the payload
	/// but changes no panel.
	/// </summary>
	public void HandleCharacterUpdate(CipherContext packet) {
		try {
			sbyte action = packet.GetScheduleMirror ().ReadByte ();
			sbyte side = packet.GetScheduleMirror ().ReadSByte ();
			// Action 0 builds its own screen below. Every other action writes into the current
			// screen, so one with arguments (7, 0) is created first if none exists.
			if (action != 0) {
				if (SelectionScreen.Current == null) {
					SelectionScreen.Current = new SelectionScreen (7, 0);
				}
			}

			switch (action) {
			case 0: {
					// The name is read before the new (7, 1) screen replaces any existing one,
					// which drops all earlier panel state.
					string partnerName = packet.GetScheduleAlt ().ReadString ();
					SelectionScreen.Current = new SelectionScreen (7, 1);
					SelectionScreen.Current.SetRightName (partnerName);
					SelectionScreen.Current.EnterAttackFromState (GameClient.MainGameScreen);
					break;
				}
			case 1: {
					// Item type 2 carries a 32-bit amount that is stored as the side's Money
					// instead of an item. Every other type carries a source byte next.
					sbyte itemType = packet.GetScheduleStaged ().ReadByte ();
					if (itemType == 2) {
						int skillID = packet.GetScheduleAlt ().ReadInt32BigEndian ();
						switch (side) {
						case 0: {
								SelectionScreen.Current.LeftPanel.Money = skillID;
								break;
							}
						case 1: {
								SelectionScreen.Current.RightPanel.Money = skillID;
								break;
							}
						}
					} else {
						sbyte source = packet.GetScheduleTail ().ReadSByte ();
						GameItem khoBanHang = null;
						// A nonzero source carries a full record parsed by type: 7 through
						// ReadItemData, 6 through ReadCharacterInfo and 4 through CreateItem. Any
						// other type leaves khoBanHang null, so no panel is updated.
						if (source != 0) {
							if (itemType == 7) {
								khoBanHang = this.ReadItemData (packet, false);
							}
							if (itemType == 6) {
								khoBanHang = this.ReadCharacterInfo (packet, true);
							}
							if (itemType == 4) {
								khoBanHang = this.CreateItem (packet, true, itemType);
							}
						} else {
							// Source 0 sends only a 16-bit id. The item is built from it with
							// fixed values for the remaining constructor arguments.
							short itemId = packet.GetSchedulePrimary ().ReadInt16BigEndian ();
							khoBanHang = new GameItem (itemType,itemId, 0, 1, 0, 0);
						}
						if (khoBanHang != null) {
							SelectionScreen.Current.UpdatePanelItems (side, source, khoBanHang);
						}
					}
					break;
				}
			case 3: {
					// Action 3 sets the left panel to State 0 and re-runs LayoutLeftPair. The
					// right panel only gets State 1, with no layout call. Action 4 follows the
					// same pattern with States 6 and 3.
					switch (side) {
					case 0: {
							SelectionScreen.Current.LeftPanel.State = 0;
							SelectionScreen.Current.LayoutLeftPair ();
							break;
						}
					case 1: {
							SelectionScreen.Current.RightPanel.State = 1;
							break;
						}
					}
					break;
				}
			case 4: {
					switch (side) {
					case 0: {
							SelectionScreen.Current.LeftPanel.State = 6;
							SelectionScreen.Current.LayoutLeftPair ();
							break;
						}
					case 1: {
							SelectionScreen.Current.RightPanel.State = 3;
							break;
						}
					}
					break;
				}
			case 2: {
					// Action 2 stores the string as the chosen panel's PendingChatText.
					string name = packet.GetKeySchedule ().ReadString ();
					switch (side) {
					case 0: {
							SelectionScreen.Current.LeftPanel.PendingChatText = name;
							break;
						}
					case 1: {
							SelectionScreen.Current.RightPanel.PendingChatText = name;
							break;
						}
					}
					break;
				}
			case 5: {
					// Action 5 calls StartMoving on the main screen, then shows the received text
					// as a message.
					string text = packet.GetScheduleReserve ().ReadString ();
					GameClient.MainGameScreen.StartMoving ();
					GameClient.ShowMessage (text);
					break;
				}
			case 6: {
					// Action 6 reads an id and a text and passes them to ItemSlot.AddOrUpdateGuild
					// with the TradeCaption string and fixed values.
					short feedId = packet.GetScheduleSpare ().ReadInt16BigEndian ();
					string feedText = packet.GetScheduleTail ().ReadString ();
					ItemSlot.AddOrUpdateGuild (feedId, 4, feedText, Strings.TradeCaption, 0, 1);
					break;
				}
			}
		} catch (Exception exception) {
		}
		
	}

	/// <summary>
	/// Builds a fresh Actor3 from one record, read entirely through GetScheduleAlt, and hands it
	/// only to a new EquipmentPanel set as the overlay dialog.
	/// </summary>
	public void HandleEntitySpawn(CipherContext packet) {
		try {
			Actor3 actor = new Actor3 ();
			actor.Name = packet.GetScheduleAlt ().ReadString();
			actor.BaseValue = packet.GetScheduleAlt ().ReadInt32BigEndian();
			actor.BonusValue = packet.GetScheduleAlt ().ReadInt32BigEndian();
			actor.HitPoints = packet.GetScheduleAlt ().ReadInt32BigEndian();
			actor.MaxHp = packet.GetScheduleAlt ().ReadInt32BigEndian();
			actor.Slot = packet.GetScheduleAlt ().ReadInt16BigEndian();
			actor.Look = packet.GetScheduleAlt ().ReadInt16BigEndian();
			short outfit = packet.GetScheduleAlt ().ReadInt16BigEndian();
			actor.SetOutfit(outfit);
			actor.SetAccessory(packet.GetScheduleAlt ().ReadInt16BigEndian());

			// The clan fields follow only when this kind is zero or greater. A negative kind such
			// as -1 means the stream goes straight on to the slot count and Clan is left unset.
			short clanKind = packet.GetScheduleAlt ().ReadInt16BigEndian();
			if (clanKind >= 0) {
				actor.Clan = new ClanProfile ();
				actor.Clan.Kind =clanKind;
				actor.Clan.ItemId =packet.GetScheduleAlt ().ReadInt16BigEndian();
				string text = packet.GetScheduleAlt ().ReadString();
				// The clan title passes through GameLauncher.PassThrough before it is stored.
				text = GameLauncher.PassThrough (text);
				actor.Clan.Title = text;
			}
			sbyte slotCount = packet.GetScheduleAlt ().ReadByte();
			// Every slot starts at -1, so slots without an item keep -1 in the id array given to
			// SetEquipmentIds.
			short[] array = new short[slotCount];
			for (int i = 0; i < array.Length; i++) {
				array [i] = -1;
			}
			// Each slot is prefixed by a byte. Only the value 1 is followed by an item record and
			// a 16-bit id. For example, 3 slots flagged 0, 1, 0 give the ids {-1, id, -1} and one
			// item stored under the key "1".
			for (int j = 0; j < slotCount; j++) {
				if (packet.GetScheduleAlt ().ReadByte() == 1) {
					GameItem o = this.ReadItemData (packet, false);
					actor.EquippedItems.SetValue (Convert.ToString (j), o);
					array [j] = packet.GetScheduleAlt ().ReadInt16BigEndian();
				}
			}
			actor.SetEquipmentIds(array);
			// The mount id is always read so the rank that follows stays aligned, but it is
			// applied only when the flag is 0.
			sbyte mountFlag = packet.GetScheduleAlt ().ReadByte();
			short mountId = packet.GetScheduleAlt ().ReadInt16BigEndian();
			if (mountFlag == 0) {
				actor.MountId = mountId;
			}
			actor.Rank = packet.GetScheduleAlt ().ReadByte();
			GameClient.SetOverlayDialog (new EquipmentPanel (actor));
		} catch (Exception) {
		}
	}

	/// <summary>
	/// The header is an action, the actor id and kind, and a 16-bit duration. Some actions then
	/// read target or extra fields. Most actions draw an effect at the actor's position through
	/// GameScreen, passing a fixed effect number.
	/// </summary>
	public void HandleEntityAction2(CipherContext packet) {
		try {
			sbyte action = packet.GetScheduleAlt ().ReadByte();
			short actorId = packet.GetScheduleAlt ().ReadInt16BigEndian();
			sbyte actorKind = packet.GetScheduleAlt ().ReadByte();
			short duration = packet.GetScheduleAlt ().ReadInt16BigEndian();

			short targetId = 0;
			sbyte targetKind = 0;
			short clanKind = -1;

			Actor3 actor = Actor3.Find(actorId, actorKind);
			// A missing or removed actor ends the method unless the action is 16, 17 or 18. Those
			// three loop over ActorList and never use the header actor, so every other case can
			// assume the actor is present.
			if (actor == null || actor.IsRemoved) {
				if (action < 16 || action > 18) {
					return;
				}
			}
			switch (action) {
			case 25: {
					if (GameClient.CurrentScreen == GameClient.MainGameScreen || GameClient.CurrentScreen == GameClient.ArenaScreen) {
						GameClient.MainGameScreen.StartIdle ();
					}

					GameScreen.FireSkillShot (178, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 0: {
					// When the acting entity is the local player, its displayed values and skill
					// states are refreshed before the effect fires.
					if (actor == GameScreen.Player) {
						this.RefreshDisplayValues ();
						this.RefreshSkillStates ();
					}

					GameScreen.FireSkillShot (28, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, actor.Direction, actor);
					break;
				}
			case 1: {
					if (actor == GameScreen.Player && (GameClient.CurrentScreen == GameClient.MainGameScreen || GameClient.CurrentScreen == GameClient.ArenaScreen)) {
						GameClient.MainGameScreen.StartIdle ();
					}
					actor.PlayAnimation (3, 165, 0);
					break;
				}
			case 2: {
					// Both coordinates are multiplied by 24 and truncated to short, so 10 becomes
					// 240. Inputs above 1365 wrap, because 1366 * 24 = 32784 exceeds 32767.
					short i = (short)(packet.GetScheduleAlt ().ReadInt16BigEndian() * 24);
					short j = (short)(packet.GetScheduleAlt ().ReadInt16BigEndian() * 24);
					actor.PositionX = i;
					actor.PositionY = j;
					actor.PlayAnimation (3, 17, duration);
					break;
				}
			case 3: {
					if (actor != null) {
						GameScreen.FireSkillShot (46, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, actor.Direction, actor);
					}
					break;
				}
			case 4: {
					targetId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					targetKind =packet.GetScheduleAlt ().ReadByte();
					GameScreen.SpawnShot (96, 0, actor.PositionX, actor.PositionY, targetId, targetKind, actor.Direction, actor, duration);
					break;
				}
			case 5: {
					targetId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					targetKind = packet.GetScheduleAlt ().ReadByte();
					GameScreen.SpawnShot (97, 0, actor.PositionX, actor.PositionY, targetId, targetKind, actor.Direction, actor, duration);
					break;
				}
			case 6: {
					targetId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					targetKind = packet.GetScheduleAlt ().ReadByte();
					// The effect is drawn on the target only when the target is found. StopAction
					// runs on the actor either way.
					Actor3 target = Actor3.Find(targetId, targetKind);
					if (target != null) {
						GameScreen.FireSkillShot (101, 0, target.PositionX, target.PositionY, target.Identifier, target.Kind, 0, actor);
					}
					actor.StopAction ();
					break;
				}
			case 7: {
					GameScreen.FireSkillShot (101, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 8: {
					// Actions 8 and 9 pass the extra byte as the effect's second argument.
					sbyte effectLevel = packet.GetScheduleAlt ().ReadByte();
					GameScreen.FireSkillShot (104, effectLevel, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 9: {
					sbyte level = packet.GetScheduleAlt ().ReadByte();
					GameScreen.FireSkillShot (105, level, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 10: {
					GameScreen.FireSkillShot (106, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 11: {
					GameScreen.FireAimedShot (115, 0, actor.PositionX, actor.PositionY, 0, 0, actor);
					break;
				}
			case 13: {
					targetId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					targetKind = packet.GetScheduleAlt ().ReadByte();
					short skillId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					// This case maps skill ids 180, 181, 182, 193, 233, 234, 235 and 577 to
					// indices 10 through 17, and 611 to 24. Unlisted ids keep the default 10. For
					// example, 193 gives 13.
					int effectIndex = 10;
					switch (skillId) {
					case 180: {
							effectIndex = 10;
							break;
						}
					case 181: {
							effectIndex = 11;
							break;
						}
					case 182: {
							effectIndex = 12;
							break;
						}
					case 193: {
							effectIndex = 13;
							break;
						}
					case 233: {
							effectIndex = 14;
							break;
						}
					case 234: {
							effectIndex = 15;
							break;
						}
					case 235: {
							effectIndex = 16;
							break;
						}
					case 577: {
							effectIndex = 17;
							break;
						}
					case 611: {
							effectIndex = 24;
							break;
						}
					}
					GameScreen.FireSkillShot (127, effectIndex, actor.PositionX, actor.PositionY, targetId, targetKind, 0, actor);
					break;
				}
			case 12: {
					targetId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					targetKind = packet.GetScheduleAlt ().ReadByte();
					short skillId2 = packet.GetScheduleAlt ().ReadInt16BigEndian();
					// This case uses the same skill ids mapped to indices 0 through 7, with 611
					// still mapped to 24 and unlisted ids defaulting to 0. For example, 193 gives
					// 3 here but 13 in action 13.
					int effectIndex2 = 0;
					switch (skillId2) {
					case 180: {
							effectIndex2 = 0;
							break;
						}
					case 181: {
							effectIndex2 = 1;
							break;
						}
					case 182: {
							effectIndex2 = 2;
							break;
						}
					case 193: {
							effectIndex2 = 3;
							break;
						}
					case 233: {
							effectIndex2 = 4;
							break;
						}
					case 234: {
							effectIndex2 = 5;
							break;
						}
					case 235: {
							effectIndex2 = 6;
							break;
						}
					case 577: {
							effectIndex2 = 7;
							break;
						}
					case 611: {
							effectIndex2 = 24;
							break;
						}
					}
					GameScreen.FireSkillShot (127, effectIndex2, actor.PositionX, actor.PositionY, targetId, targetKind, 0, actor);
					break;
				}
			case 14: {
					GameScreen.SpawnShot (130, 0, actor.PositionX, actor.PositionY, actorId, actorKind, 0, actor, duration);
					break;
				}
			case 15: {
					GameScreen.SpawnShot (131, 0, actor.PositionX, actor.PositionY, actorId, actorKind, 0, actor, duration);
					break;
				}
			case 16: {
					// Targets every actor of Kind 0 that has no clan or a clan of a different
					// kind. Each one gets effect 1 and shot 149 for the full duration.
					clanKind = packet.GetScheduleAlt ().ReadInt16BigEndian();
					for (int k = 0; k < GameScreen.ActorList.Size(); k++) {
						Actor3 member = (Actor3)GameScreen.ActorList.Get(k);
						if (member.Kind == 0 && (member.Clan == null || clanKind != member.Clan.Kind)) {
							member.AddEffect (1, duration);
							GameScreen.SpawnShot (149, 0, member.PositionX, member.PositionY, member.Identifier, member.Kind, 0, member, duration);
						}
					}
					break;
				}
			case 17: {
					// Uses the same filter as action 16, but spawns shot 151 for the duration and
					// shot 150 for duration / 10. The division is integer division, so 35 gives 3.
					clanKind = packet.GetScheduleAlt ().ReadInt16BigEndian();
					for (int l = 0; l < GameScreen.ActorList.Size(); l++) {
						Actor3 member = (Actor3)GameScreen.ActorList.Get(l);
						if (member.Kind == 0 && (member.Clan == null || member.Clan.Kind != clanKind)) {
							GameScreen.SpawnShot (151, 0, member.PositionX, member.PositionY, member.Identifier, member.Kind, 0, member, duration);
							GameScreen.SpawnShot (150, 0, member.PositionX, member.PositionY, member.Identifier, member.Kind, 0, member, duration / 10);
						}
					}
					break;
				}
			case 18: {
					// Reverses the filter: only Kind 0 actors whose clan kind equals the received
					// value get variant 1 of shot 151 and effect 11.
					clanKind = packet.GetScheduleAlt ().ReadInt16BigEndian();
					for (int m = 0; m < GameScreen.ActorList.Size(); m++) {
						Actor3 member = (Actor3)GameScreen.ActorList.Get(m);
						if (member.Kind == 0 && member.Clan != null && member.Clan.Kind == clanKind) {
							GameScreen.SpawnShot (151, 1, member.PositionX, member.PositionY, member.Identifier, member.Kind, 0, member, duration);
							member.AddEffect (11, duration);
						}
					}
					break;
				}
			case 19: {
					// The aimed shot starts half the actor's height above its position. Shot 152
					// lasts duration / 10.
					GameScreen.FireAimedShot (80, 0, actor.PositionX, actor.PositionY - actor.Height / 2, 0, null);
					GameScreen.SpawnShot (152, 0, actor.PositionX, actor.PositionY, actorId, actorKind, 0, actor, duration / 10);
					break;
				}
			case 20: {
					// Actions 20, 23 and 25 idle the main screen whenever the main or arena screen
					// is current, whichever actor acts. Actions 1 and 29 do so only for the local
					// player.
					if (GameClient.CurrentScreen == GameClient.MainGameScreen || GameClient.CurrentScreen == GameClient.ArenaScreen) {
						GameClient.MainGameScreen.StartIdle ();
					}
					GameScreen.FireSkillShot (153, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 21: {
					GameScreen.SpawnShot (156, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor, duration);
					break;
				}
			case 23: {
					if (GameClient.CurrentScreen == GameClient.MainGameScreen || GameClient.CurrentScreen == GameClient.ArenaScreen) {
						GameClient.MainGameScreen.StartIdle ();
					}
					GameScreen.FireSkillShot (158, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 22: {
					GameScreen.FireSkillShot (159, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, actor.Direction, actor);
					break;
				}
			case 24: {
					GameScreen.FireSkillShot (162, 0, actor.PositionX, actor.PositionY - 2, actor.Identifier, actor.Kind, 0, actor);
					break;
				}
			case 26: {
					if (actor != null) {
						// The duration is scaled by 100 and truncated to short, so 50 becomes
						// 5000. Values above 327 wrap.
						short effectTime = (short)(duration * 100);
						GameScreen.QueueHitEffect (actor, 2060, effectTime);
					}
					break;
				}
			case 27: {
					// Spawns missile 179 with type 10 toward the received target and missile id,
					// then fires the same 159 effect as action 22.
					int missileType = 10;
					targetId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					targetKind = packet.GetScheduleAlt ().ReadByte();
					short missileId = packet.GetScheduleAlt ().ReadInt16BigEndian();
					GameScreen.SpawnMissile (179, missileType,actor.PositionX,actor.PositionY, targetId, targetKind, missileId, 0, actor);
					GameScreen.FireSkillShot (159, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Kind, actor.Direction, actor);
					break;
				}
			case 28: {
					if (actor != null) {
						// A count is followed by that many pairs of a 16-bit buff id and a 32-bit
						// amount. A count of zero or less reads no pairs.
						short buffCount = packet.GetScheduleAlt ().ReadInt16BigEndian();
						for (short num = 0; num < buffCount; num+=1) {
							short buffId = packet.GetScheduleAlt ().ReadInt16BigEndian();
							int amount = packet.GetScheduleAlt ().ReadInt32BigEndian();
							actor.SetBuff(buffId,amount);
						}
					}
					break;
				}
			case 29: {
					if (actor == GameScreen.Player && (GameClient.CurrentScreen == GameClient.MainGameScreen || GameClient.CurrentScreen == GameClient.ArenaScreen)) {
						GameClient.MainGameScreen.StartIdle ();
					}
					break;
				}
			case 30: {
					if (actor != null) {
						// Action 30 sets buffs 13 through 16 to 5000, and action 31 sets buffs 17
						// and 18 to 5000.
						int num2 = 5000;
						for (int num3 = 13; num3 < 17; num3+=1) {
							actor.SetBuff((short)num3,num2);
						}
					}
					break;
				}
			case 31: {
					if (actor != null) {
						int num4 = 5000;
						for (int num5 = 17; num5 < 19; num5+=1) {
							actor.SetBuff((short)num5,num4);
						}
					}
					break;
				}

			}
		} catch (Exception exception) {
		}
	}

	/// <summary>
	/// Builds a QuestNode with Kind 1, reading fields in this order: id, rank, tier, title, target
	/// id, description, display byte, label, note, level. If the first read fails the result is
	/// null. If a later read fails, a partly filled node is returned.
	/// </summary>
	private QuestNode ReadNpcRecord(CipherContext packet) {
		QuestNode node = null;
		try {
			node = new QuestNode (packet.GetScheduleMirror ().ReadInt16BigEndian());
			node.Kind = 1;
			node.Rank = packet.GetScheduleAux ().ReadSByte();
			node.Tier = packet.GetScheduleSecondary ().ReadSByte();
			node.Title = packet.GetScheduleAux ().ReadString();
			node.TargetId = packet.GetScheduleView ().ReadInt32BigEndian();
			node.Description = packet.GetScheduleAux ().ReadString();
			// The display byte is read before the label, though the ValueDisplay is created
			// afterwards. Only the read order has to match the packet.
			sbyte displayValue = packet.GetScheduleMirror ().ReadSByte();
			node.Label = packet.GetScheduleHandle ().ReadString();
			ValueDisplay display = new ValueDisplay (displayValue);
			node.Conditions.Add(display);
			node.Note = packet.GetKeySchedule ().ReadString();
			node.Level = packet.GetScheduleMirror ().ReadInt16BigEndian();
		} catch (Exception exception) {
		}
		return node;
	}

	/// <summary>
	/// Reads the actor id and kind, a power value and a text, then updates the actor if it is
	/// found. All four fields are read before the lookup result is checked.
	/// </summary>
	public void HandleSkillNotice(CipherContext packet) {
		try {
			short actorId = packet.GetScheduleTail ().ReadInt16BigEndian();
			sbyte actorKind = packet.GetActiveSchedule ().ReadSByte();
			Actor3 actor = Actor3.Find(actorId, actorKind);
			short power = packet.GetSchedulePrimary ().ReadInt16BigEndian();
			string text = packet.GetActiveSchedule ().ReadString();
			if (actor != null) {
				actor.LastPower = power;
				// A power of -1 is recorded in LastPower but leaves Power unchanged.
				if (power != -1) {
					actor.Power = power;
				}
				// The notice is stamped with GameClient.LastServerTime, and NoticePending is
				// cleared only after the time and text are set.
				actor.NoticeTime = GameClient.LastServerTime;
				actor.NoticeText = text;
				RuntimeUtils.LogError (string.Concat (new object[]{
					actorId,
					"All Skills",
					"Đánh: ",
					"\nPORT:",
					actorKind,
					text
				}));
				actor.NoticePending =false;
			}
		} catch (Exception ex) {
		}
	}

	/// <summary>
	/// Sets frame value on the unit's sprite only when the flag is 1 and the value is zero or
	/// greater, then returns the same unit.
	/// </summary>
	public Unit AppendOptionalShort(sbyte flag, short value, Unit unit) {
		if (flag == 1 && value >= 0) {
			unit.SetSprite (FrameRenderer.TextureFrame09, 1, value, 0);
		}
		return unit;
	}

	/// <summary>
	/// Matches the id against CharacterSelectScreen.characters. Each matching entry reads a flag
	/// byte and, when the flag is nonzero, a 32-bit value. A zero flag resets the value to 0.
	/// </summary>
	public void HandleEntityStatusUpdate(CipherContext packet) {
		try {


			short characterId = packet.GetScheduleAlt ().ReadInt16BigEndian();
			for (int i = 0; i < CharacterSelectScreen.characters.Size(); i++) {
				Actor3 character = (Actor3)CharacterSelectScreen.characters.Get(i);
				if (character.Identifier ==characterId) {
					// The reads happen inside the match. With no matching character the remaining
					// fields are never read, and every further match reads the next set of fields.
					character.StatusFlag = packet.GetScheduleAlt ().ReadByte();
					if (character.StatusFlag != 0) {
						character.StatusValue = packet.GetScheduleAlt ().ReadInt32BigEndian();
					} else {
						character.StatusValue = 0;
					}
				}
			}
		} catch (Exception exception) {
		}
	}

	/// <summary>
	/// Reads the attacker, the victim and a skill id. It then records the skill on the attacker and
	/// marks a live victim as dead.
	/// </summary>
	public void HandleEntityAttack(CipherContext packet) {
		try {

			short attackerId = packet.GetScheduleAlt ().ReadInt16BigEndian();
			sbyte attackerKind =packet.GetScheduleAlt ().ReadByte();
			short victimId =packet.GetScheduleAlt ().ReadInt16BigEndian();
			sbyte victimKind =packet.GetScheduleAlt ().ReadByte();
			short skillId =packet.GetScheduleAlt ().ReadInt16BigEndian();
			Actor3 victim = Actor3.Find(victimId, victimKind);
			Actor3 attacker = Actor3.Find(attackerId, attackerKind);
			// Only a present, unremoved attacker of Kind 0 records the skill id. This happens
			// before the victim check, so it applies even when the victim is absent or already
			// dead.
			if (attackerKind == 0 && attacker != null && !attacker.IsRemoved) {
				attacker.LastSkillId = skillId;
			}
			if (victim == null || victim.IsRemoved || victim.HitPoints <= 0) {
				return;
			}
			// HitPoints is set to 0 before OnStruckBy runs. The attacker passed in may be null
			// when it was not found.
			victim.HitPoints = 0;
			victim.OnStruckBy (attacker);
			// The hit sound always plays for the local player. For other Kind 0 victims it plays
			// only when TrigLookup.RandomWithSign(3) returns 0. BodyType 4 plays effect slot 36,
			// and every other body type plays slot 35.
			if (victim == GameScreen.Player || (victim.Kind == 0 && TrigLookup.RandomWithSign(3) == 0)) {
				if (victim.BodyType == 4) {
					AudioManager.PlayEffectSlotShifted (36, AudioManager.MusicVolume);
				} else {
					AudioManager.PlayEffectSlotShifted (35, AudioManager.MusicVolume);
				}
			}
		} catch (Exception exception) {
		}
	}


	public void HandlePetCommand(CipherContext packet) {
		try {

			short monsterId =  packet.GetScheduleAlt ().ReadInt16BigEndian();
			// The kind-1 actor is cast through object to Monster. A null result passes the cast
			// and returns below, while a non-Monster object throws and is swallowed by the catch.
			Monster monster = (Monster)(object)Actor3.Find(monsterId, 1);
			if (monster == null || monster.IsRemoved) {
				return;
			}
			// A monster in State 4 with a negative StateTimer ends the method untouched. Otherwise
			// State 4 is reset before the retreat and the pending fields are cleared.
			if (monster.State == 4) {
				if (monster.StateTimer < 0) {
					return;
				}
				monster.ResetState ();
			}
			// Only a monster with an Owner enters retreat. Every monster that gets this far is
			// unsuspended and loses its pending target and path.
			if (monster.Owner != null) {
				monster.EnterRetreat ();
			}
			monster.Suspended= false;
			monster.PendingTarget= null;
			monster.PendingPath= null;
		} catch (Exception exception) {
		}
	}
}
