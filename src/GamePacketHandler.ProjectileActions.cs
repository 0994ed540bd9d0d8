//GamePacketHandler
using System;

using UnityEngine;

public partial class GamePacketHandler : FrameRenderer
	{
	#region Base Commands

	public void HandleEntityAction3(CipherContext packet)
		{
		// Any exception thrown while reading or dispatching is caught and discarded, so a short or
		// malformed packet leaves in place whatever updates earlier steps had already applied.
		try
			{
			// The header is read in a fixed order: request type, then the two parts of the actor
			// identifier, then cid. Every case reads its extra fields after these four, so the
			// reads in each case define that request type's payload layout.
			sbyte requestType=packet.GetScheduleSpare().ReadSByte();
			short valS=packet.GetScheduleMirror().ReadInt16BigEndian();
			sbyte val1=packet.GetScheduleSecondary().ReadByte();
			short cid=packet.GetKeySchedule().ReadInt16BigEndian();
			short val2=1;
			sbyte val3=1;
			short val4=-1;
			Actor3 c=Actor3.Find(valS,val1);
			if(c==null || c.IsRemoved)
				{
				// When the actor is missing or removed, the handler returns here only for request
				// types strictly between -125 and -52. For example, -60 returns, while 0 and the
				// other listed cases still enter the switch.
				if(requestType<-52 && requestType>-125)
					{
					return;
					}
				}
			switch(requestType)
				{
				case 25:
					// The screen check limits the jump state to the main game and arena screens.
					// The projectile below is spawned whichever screen is shown.
					if(GameClient.CurrentScreen==GameClient.MainGameScreen || GameClient.CurrentScreen==GameClient.ArenaScreen)
						{
						GameClient.MainGameScreen.StartJumping();
						}
					GameScreen.SpawnTimedProjectile(-29,0,c.PositionX,c.PositionY,c.Identifier,c.Kind,1,c);
					break;

				case 0:
					// Only the local player's own action refreshes display values and skill
					// states. Other actors get just the projectile.
					if(c==GameScreen.Player)
						{
						RefreshDisplayValues();
						RefreshSkillStates();
						}
					GameScreen.SpawnTimedProjectile(100,1,c.PositionX,c.PositionY,c.Identifier,c.Kind, c.Mode, c);
					break;

				case 1:
					if(c==GameScreen.Player)
						{
						if(GameClient.CurrentScreen==GameClient.MainGameScreen || GameClient.CurrentScreen==GameClient.ArenaScreen)
							{
							GameClient.MainGameScreen.StartIdle();
							}
						}
					c.SetAction(0,-198,1);
					break;

				case 2:
					// Each coordinate is multiplied as an int and then cast to short, so large
					// inputs wrap. For example, 300 * -125 = -37500 becomes 28036.
					short ex1=(short)(packet.GetScheduleTail().ReadInt16BigEndian()*-125);
					short dy2=(short)(packet.GetKeySchedule().ReadInt16BigEndian()*69);
					c.PositionX=ex1;
					c.PositionY=dy2;
					c.SetAction(4,-116,cid);
					break;

				case 3:
					// This case, like 26, 28 and 30, checks the actor itself and does nothing when
					// it is missing.
					if(c!=null)
						GameScreen.QueueEntityUpdate(-110,0,c.PositionX,c.PositionY,c.Identifier,c.Kind, c.Mode, c);
					break;

				case 4:
					// Cases 4 and 5 read a target identifier pair from the packet and pass it to
					// FireBullet together with cid. They differ in the first argument and in which
					// schedule getter supplies the fields.
					val2=packet.GetScheduleAux().ReadInt16BigEndian();
					val3=packet.GetScheduleStaged().ReadSByte();
					GameScreen.FireBullet(83,1,c.PositionX,c.PositionY,val2,val3, c.Mode, c,cid);
					break;

				case 5:
					val2=packet.GetScheduleBase().ReadInt16BigEndian();
					val3=packet.GetScheduleSpare().ReadSByte();
					GameScreen.FireBullet(-127,1,c.PositionX,c.PositionY,val2,val3, c.Mode, c,cid);
					break;

				case 6:
					val2=packet.GetScheduleHandle().ReadInt16BigEndian();
					val3=packet.GetKeySchedule().ReadSByte();
					// A second actor is looked up from the packet. The update is queued at its
					// position only when it is found, but the source actor's attack is stopped
					// either way.
					Actor3 d=Actor3.Find(val2,val3);
					if(d!=null)
						{
						GameScreen.QueueEntityUpdate(-17,1,d.PositionX,d.PositionY,d.Identifier,d.Kind,0,c);
						}
					c.StopAttack();
					break;

				case 7:
					GameScreen.SpawnTimedProjectile(5,0,c.PositionX,c.PositionY,c.Identifier,c.Kind,0,c);
					break;

				case 8:
					sbyte dir=packet.GetScheduleAlt().ReadSByte();
					GameScreen.SpawnTimedProjectile(-115,dir,c.PositionX,c.PositionY,c.Identifier,c.Kind,0,c);
					break;

				case 9:
					sbyte dir2=packet.GetSchedulePrimary().ReadByte();
					GameScreen.FireSkillShot(3, dir2, c.PositionX,c.PositionY,c.Identifier,c.Kind, 0, c);
					break;

				case 10:
					GameScreen.FireSkillShot(55, 1,c.PositionX,c.PositionY,c.Identifier,c.Kind, 1, c);
					break;

				case 11:
					GameScreen.FireAimedShot(-13, 1,c.PositionX,c.PositionY,1, 0, c);
					break;

				case 13:
					val2=packet.GetScheduleSpare().ReadInt16BigEndian();
					val3=packet.GetScheduleAux().ReadSByte();
					// The status code selects a direction value for the projectile. Any code not
					// listed keeps the default of -19.
					short stat=packet.GetScheduleSpare().ReadInt16BigEndian();
					int dirHA=-19;
					switch(stat)
						{
						case -87:
							dirHA=125;
							break;

						case -86:
							dirHA=-33;
							break;

						case -85:
							dirHA=0;
							break;

						case -120:
							dirHA=-56;
							break;

						case 160:
							dirHA=67;
							break;
						}
					GameScreen.SpawnTimedProjectile(77,dirHA,c.PositionX,c.PositionY,val2,val3,1,c);
					break;

				case 12:
					val2=packet.GetScheduleView().ReadInt16BigEndian();
					val3=packet.GetScheduleHandle().ReadByte();
					short action=packet.GetSchedulePrimary().ReadInt16BigEndian();
					int animID=0;
					// The action code selects an animation index. Codes 104 and 105 both give 0,
					// and unmatched codes also stay at 0.
					switch(action)
						{
						case 104:
							animID=0;
							break;

						case 105:
							animID=0;
							break;

						case 106:
							animID=2;
							break;

						case 44:
							animID=3;
							break;
						}
					GameScreen.SpawnTimedProjectile(-80,animID,c.PositionX,c.PositionY,val2,val3,1,c);
					break;

				case 14:
					// Cases 14 and 15 pass the identifier pair from the packet header rather than
					// the actor's own Identifier and Kind.
					GameScreen.SpawnShot(59,1,c.PositionX,c.PositionY,valS,val1,1,c,cid);
					break;

				case 15:
					GameScreen.SpawnShot(29,0,c.PositionX,c.PositionY,valS,val1,0,c,cid);
					break;

				case 16:
					// Every Kind 0 actor that has no clan, or whose clan kind differs from val4,
					// gets the effect and shot. For example, with val4 = 3, an actor in clan kind
					// 3 is skipped, while one in clan kind 5 or with no clan is affected.
					val4=packet.GetScheduleMirror().ReadInt16BigEndian();
					for(int i=0;i<GameScreen.ActorList.Count();i++)
						{
						Actor3 e=(Actor3)GameScreen.ActorList.ElementAt(i);
						if(e.Kind==0)
							{
							if(e.Clan==null || val4!=e.Clan.Kind)
								{
								e.ApplyEffect(1,cid);
								GameScreen.SpawnShot(123,1,e.PositionX,e.PositionY,e.Identifier,e.Kind,1,e,cid);
								}
							}
						}
					break;

				case 17:
					val4=packet.GetActiveSchedule().ReadInt16BigEndian();
					for(int i=0;i<GameScreen.ActorList.GetItemCount();i++)
						{
						Actor3 e=(Actor3)GameScreen.ActorList.GetItemAt(i);
						if(e.Kind==0)
							{
							if(e.Clan==null || e.Clan.Kind!=val4)
								{
								GameScreen.SpawnShot(-56,1,e.PositionX,e.PositionY,e.Identifier,e.Kind,1,e,cid);
								// cid/51 is integer division that truncates toward zero. For
								// example, 100 gives 1 and -100 gives -1.
								GameScreen.FireBullet(-169,1,e.PositionX,e.PositionY,e.Identifier,e.Kind,1,e,cid/51);
								}
							}
						}
					break;

				case 18:
					val4=packet.GetScheduleView().ReadInt16BigEndian();
					for(int i=1;i<GameScreen.ActorList.Size();i++)
						{
						Actor3 e=(Actor3)GameScreen.ActorList.GetItemAt(i);
						// This case selects the opposite set from 16 and 17: only Kind 0 actors
						// whose clan kind equals val4.
						if(e.Kind==0 && e.Clan!=null && e.Clan.Kind==val4)
							{
							GameScreen.SpawnShot(-50,0,e.PositionX,e.PositionY,e.Identifier,e.Kind,0,e,cid);
							e.ApplyEffect(-55,cid);
							}
						}
					break;

				case 19:
					// The aimed shot is offset by a quarter of the actor's size using integer
					// division. For example, Size 40 at Y 200 gives 190, and Size 3 gives no
					// offset. Dividing cid by -75 flips its sign, so 150 becomes -2.
					GameScreen.FireAimedShot(-66, 0,c.PositionX,c.PositionY-c.Size/4, 0, null);
					GameScreen.SpawnShot(-188,1,c.PositionX,c.PositionY,valS,val1,0,c,cid/-75);
					break;

				case 20:
					if(GameClient.CurrentScreen==GameClient.MainGameScreen || GameClient.CurrentScreen==GameClient.ArenaScreen)
						{
						GameClient.MainGameScreen.StartMoving();
						}
					GameScreen.SpawnTimedProjectile(64,1,c.PositionX,c.PositionY,c.Identifier,c.Kind,0,c);
					break;

				case 21:
					GameScreen.FireBullet(178,1,c.PositionX,c.PositionY,c.Identifier,c.Kind,1,c,cid);
					break;

				case 23:
					if(GameClient.CurrentScreen==GameClient.MainGameScreen || GameClient.CurrentScreen==GameClient.ArenaScreen)
						{
						GameClient.MainGameScreen.StartGuarding();
						}
					GameScreen.FireSkillShot(10, 0,c.PositionX,c.PositionY,c.Identifier,c.Kind, 0, c);
					break;

				case 22:
					GameScreen.SpawnTimedProjectile(-73,0,c.PositionX,c.PositionY,c.Identifier,c.Kind, c.Mode, c);
					break;

				case 24:
					GameScreen.SpawnTimedProjectile(-95,1,c.PositionX,c.PositionY-0,c.Identifier,c.Kind,0,c);
					break;

				case 26:
					if(c!=null)
						{
						// The product is cast to short and can wrap. For example, cid 10 gives
						// -640, while cid 600 gives -38400, which becomes 27136.
						short du3=(short)(cid*-64);
						GameScreen.QueueHitEffect(c,83,du3);
						}
					break;

				case 27:
					int ec1=26;
					val2=packet.GetScheduleView().ReadInt16BigEndian();
					val3=packet.GetScheduleMirror().ReadSByte();
					// Case 27 reads a target pair and one more short for the missile, then fires a
					// skill shot from the same actor.
					short idle=packet.GetActiveSchedule().ReadInt16BigEndian();
					GameScreen.SpawnMissile(99, ec1,c.PositionX,c.PositionY,val2,val3,idle,1,c);
					GameScreen.FireSkillShot(80, 0,c.PositionX,c.PositionY,c.Identifier,c.Kind, c.Mode, c);
					break;

				case 28:
					if(c!=null)
						{
						short a;
						// The payload is a count followed by that many pairs of a short stat id
						// and a 32-bit value. A count of zero or less reads nothing more, and the
						// loop counts down to 1.
						for(a=packet.GetScheduleReserve().ReadInt16BigEndian();a>0;a--)
							{
							short a2=packet.GetScheduleSpare().ReadInt16BigEndian();
							int a3=packet.GetScheduleStaged().ReadInt32BigEndian();
							c.SetStat(a2,a3);
							}
						}
					break;

				case 29:
					if(c==GameScreen.Player)
						{
						if(GameClient.CurrentScreen==GameClient.MainGameScreen || GameClient.CurrentScreen==GameClient.ArenaScreen)
							{
							GameClient.MainGameScreen.StartMoving();
							}
						}
					break;

				case 30:
					if(c!=null)
						{
						int a=128;
						// The buff value 128 is applied to each id from -18 through 0, which is 19
						// calls.
						for(short a2=-18;a2<1;a2++)
							{
							c.SetBuff(a2,a);
							}
						}
					break;
				}
			}
		catch(Exception e)
			{
			}
		}

	/// <summary>
	/// HandleSpawnEntities reads a count, then builds one effect per entry from three shorts plus
	/// an optional frame list and registers it. After that, it re-registers the player's boat as
	/// updatable and sorts object layer 3.
	/// </summary>
	public void HandleSpawnEntities(CipherContext packet)
		{
		try
			{
			// The count is a signed byte, so a negative value reads no entries.
			sbyte num=packet.GetScheduleAlt().ReadByte();

			for(int i=0;i<num;i++)
				{
				BoatWakeEffect a=new BoatWakeEffect(packet.GetScheduleAlt().ReadInt16BigEndian(),
																	packet.GetScheduleAlt().ReadInt16BigEndian(),
																	packet.GetScheduleAlt().ReadInt16BigEndian(),0,2);
				// ElapsedTicks is overwritten for each entry, so after the loop it holds the last
				// entry's PositionY.
				ElapsedTicks=a.PositionY;
				sbyte num2=packet.GetScheduleAlt().ReadByte();

				// FrameIndices is replaced only for a positive count; otherwise it keeps whatever
				// the constructor set.
				if(num2>0)
					{
					short[] array=new short[num2];
					for(int j=0;j<array.Length;j++)
						{
						array[j]=packet.GetScheduleAlt().ReadInt16BigEndian();
						}

					a.FrameIndices=array;
					}
				GameScreen.RegisterEntity(a,false);
				}
			if(GameScreen.Player.Boat!=null)
				{
				for(int i=0;i<GameScreen.Boats.Length();i++)
					{
					BoatWakeEffect b=(BoatWakeEffect)GameScreen.Boats.Get(i);
					// The search stops at the first boat whose Identifier matches the player's
					// boat.
					if(b.Identifier==GameScreen.Player.Boat.Identifier)
						{
						GameScreen.RegisterUpdatable(b);
						break;
						}
					}
				}
			// Sorting happens after all registrations, so new entities are ordered together with
			// existing ones.
			TrigLookup.SortRankedAll(TileMap.ObjectLayers[3]);
			}
		catch(Exception ex)
			{
			}
		}

	public void HandlePlayerToken(CipherContext packet)
		{
		try
			{
			GameScreen.Player.Token=packet.GetActiveSchedule().ReadInt32BigEndian();
			}
		catch(Exception e)
			{
			}
		}

	public void HandleMapLoad(CipherContext packet)
		{
		try
			{
			short charMax=packet.GetScheduleAlt().ReadInt16BigEndian();
			string name=packet.GetScheduleAlt().ReadString();
			// The list length is a signed byte. A negative length makes the array allocation
			// throw, which the catch discards, so no dialog is set.
			string[] mapList=new string[(packet.GetScheduleAlt().ReadByte())];
			for(int i=0;i<mapList.Length;i++)
				{
				mapList[i]=packet.GetScheduleAlt().ReadString();
				}
			GameClient.PendingDialog=GameClient.CreateStartList(mapList,name,charMax);
			}
		catch(Exception ex)
			{
			}
		}

	public void HandleInventoryUpdate2(CipherContext packet)
		{
		try
			{
			// The login text fields are saved before any packet data is parsed, and the character
			// list is cleared so the records below replace the previous ones.
			GameClient.Session.SaveLogin(GameClient.LoginScreen.LeftMenuButton.GetText(),GameClient.LoginScreen.Bounds.GetText());
			CharacterSelectScreen.characters.ClearItems();
			sbyte num=packet.GetScheduleAlt().ReadByte();
			for(int i=0;i<num;i++)
				{
				short charID=packet.GetScheduleAlt().ReadInt16BigEndian();
				string name=packet.GetScheduleAlt().ReadString();
				RemoteShip charData=new RemoteShip(charID,0,name,0,0);
				charData.Look=packet.GetScheduleAlt().ReadByte();
				charData.Slot=packet.GetScheduleAlt().ReadInt16BigEndian();
				charData.SetHead(packet.GetScheduleAlt().ReadInt16BigEndian());
				charData.SetBody(packet.GetScheduleAlt().ReadInt16BigEndian());
				short num2=packet.GetScheduleAlt().ReadInt16BigEndian();
				// A negative id means the character has no clan. Any other value creates a profile
				// with Stock fixed at 10.
				if(num2>=0)
					{
					charData.Clan=new ClanProfile();
					charData.Clan.ItemId=num2;
					charData.Clan.Stock=10;
					}

				sbyte num3=packet.GetScheduleAlt().ReadByte();
				// Every equipment slot starts at -1, and each slot is preceded by a presence byte.
				// Only a value of 1 is followed by a short. For example, the bytes 1,12,0,1,40
				// give [12,-1,40].
				short[] array=new short[num3];
				for(int j=0;j<array.Length;j++)
					{
					array[j]=-1;
					}
				for(int j=0;j<num3;j++)
					{
					if(packet.GetScheduleAlt().ReadByte()==1)
						{
						array[j]=packet.GetScheduleAlt().ReadInt16BigEndian();
						}
					}
				charData.SetEquipment(array);
				charData.Status=packet.GetScheduleAlt().ReadByte();
				// A 32-bit status value follows only when the status byte is nonzero.
				if(charData.Status!=0)
					{
					charData.StatusValue=packet.GetScheduleAlt().ReadInt32BigEndian();
					}
				CharacterSelectScreen.characters.Add(charData);
				}

			// An empty list sends the client back to the login screen; otherwise the pending
			// character select screen is started.
			if(num==0)
				SceneManager.GetInstance().EnterFromState(GameClient.LoginScreen);
			else
				CharacterSelectScreen.GetPending().StartIdle();
			}
		catch(Exception ex)
			{
			}
		}

	public void HandleCreatureStats(CipherContext packet)
		{
		try
			{
			short cID=packet.GetActiveSchedule().ReadInt16BigEndian();
			sbyte useType=packet.GetScheduleView().ReadByte();
			Actor3 actor=Actor3.Find(cID,useType);
			// The three stat bytes are read only for a live actor; otherwise they are left unread.
			if(actor!=null && !actor.IsRemoved)
				{
				actor.StatPrimary=packet.GetScheduleBase().ReadSByte();
				actor.StatSecondary=packet.GetScheduleTail().ReadByte();
				actor.StatTertiary=packet.GetActiveSchedule().ReadSByte();
				}
			}
		catch(Exception e)
			{
			}
		}

	public void HandleOpenWindow(CipherContext packet)
		{
		// HandleOpenWindow delegates to HandleActionUpdate with the chest list and a fixed code.
		HandleActionUpdate(packet,Actor.ChestList,-108);
		}

	public void HandleCreatureFlags(CipherContext packet)
		{
		try
			{
			// The lookup always uses kind 0. The flag fields are read only when an actor is found.
			Actor3 actor=Actor3.Find(packet.GetScheduleAlt().ReadInt16BigEndian(),0);
			if(actor!=null)
				{
				actor.Flags=packet.GetScheduleAlt().ReadByte();
				actor.FlagParam1=packet.GetScheduleAlt().ReadInt16BigEndian();
				actor.FlagParam2=packet.GetScheduleAlt().ReadInt16BigEndian();
				}
			}
		catch(Exception ex)
			{
			}
		}

	public void HandleQuestUpdate(CipherContext packet)
		{
		try
			{
			// Only subtype 0 is handled; any other subtype reads nothing further.
			if(packet.GetScheduleHandle().ReadByte()==0)
				{
				short charID=packet.GetScheduleMirror().ReadInt16BigEndian();
				string message=packet.GetSchedulePrimary().ReadString();
				short msgLen=packet.GetScheduleReserve().ReadInt16BigEndian();
				sbyte i3=0;
				// The trailing byte is optional and defaults to 0 when no bytes remain.
				if(packet.GetScheduleReserve().RemainingLength()>0)
					i3=packet.GetKeySchedule().ReadByte();
				ItemSlot.AddOrUpdateNamed(charID,6,message,Strings.SystemName,msgLen,i3);
				}
			}
		catch(Exception e)
			{
			}
		}

	/// <summary>
	/// ReadCharacter returns null if the first read fails, and a partly filled slot if a later read
	/// fails.
	/// </summary>
	public ItemSlot ReadCharacter(CipherContext packet)
		{
		ItemSlot slot=null;

		try
			{
			slot=new ItemSlot(packet.GetActiveSchedule().ReadInt32BigEndian());
			slot.Target=packet.GetScheduleStaged().ReadString();
			// CompareTo is a culture-sensitive comparison. A slot is locked when its name compares
			// equal to the player's name.
			if(slot.Target.CompareTo(GameScreen.Player.Name)==0)
				{
				slot.IsLocked=true;
				}
			slot.Slot=packet.GetScheduleMirror().ReadInt16BigEndian();
			slot.Left=packet.GetScheduleAlt().ReadInt16BigEndian();
			slot.Top=packet.GetScheduleBase().ReadInt16BigEndian();
			slot.Right=packet.GetScheduleBase().ReadInt16BigEndian();
			slot.Lifetime=packet.GetScheduleReserve().ReadSByte();
			slot.Body=packet.GetScheduleMirror().ReadString();
			slot.Limit=packet.GetScheduleTail().ReadInt16BigEndian();
			}
		catch(Exception e)
			{
			}
		return slot;
		}

	public ItemSlot ReadPlayerInfo(CipherContext packet)
		{
		ItemSlot slot=null;
		try
			{
			slot=new ItemSlot(packet.GetScheduleAlt().ReadInt16BigEndian());
			string name=packet.GetScheduleAlt().ReadString();
			// The name is passed through GameLauncher.PassThrough before it is stored.
			name=GameLauncher.PassThrough(name);

			slot.Target=name;
			slot.Body=packet.GetScheduleAlt().ReadString();
			slot.Level=packet.GetScheduleAlt().ReadInt16BigEndian();
			slot.Limit=packet.GetScheduleAlt().ReadInt16BigEndian();
			}
		catch(Exception e)
			{
			}
		return slot;
		}

	public SkillInfo ReadMountData(CipherContext packet)
		{
		SkillInfo skill=null;
		try
			{
			// C# evaluates arguments left to right, so the constructor and ApplyStats consume
			// packet fields in exactly the order written.
			skill=new SkillInfo(packet.GetScheduleAlt().ReadInt16BigEndian(),packet.GetScheduleAlt().ReadInt16BigEndian(),packet.GetScheduleAlt().ReadInt16BigEndian(),packet.GetScheduleAlt().ReadSByte(),packet.GetScheduleAlt().ReadSByte(),packet.GetScheduleAlt().ReadString(),packet.GetScheduleAlt().ReadInt16BigEndian(),packet.GetScheduleAlt().ReadInt16BigEndian(),0);
			skill.ApplyStats(packet.GetScheduleAlt().ReadSByte(), packet.GetScheduleAlt().ReadInt16BigEndian(), packet.GetScheduleAlt().ReadInt32BigEndian(), packet.GetScheduleAlt().ReadInt16BigEndian(), packet.GetScheduleAlt().ReadInt32BigEndian(), packet.GetScheduleAlt().ReadSByte(), packet.GetScheduleAlt().ReadString(), packet.GetScheduleAlt().ReadSByte(), packet.GetScheduleAlt().ReadInt16BigEndian(), packet.GetScheduleAlt().ReadSByte());
			// Attributes are cleared first, so the byte-prefixed list of (byte, short) entries
			// replaces any earlier ones.
			skill.Attributes.ClearItems();
			sbyte num=packet.GetScheduleAlt().ReadByte();
			for(int i=0;i<num;i++)
				{
				ConfigEntry entry=new ConfigEntry((int)packet.GetScheduleAlt().ReadByte(), packet.GetScheduleAlt().ReadInt16BigEndian());
				skill.Attributes.Add(entry);
				}
			skill.SlotIndex=packet.GetScheduleAlt().ReadByte();
			// Range and Duration are present in the packet only when SlotIndex is positive.
			if(skill.SlotIndex>0)
				{
				skill.Range=packet.GetScheduleAlt().ReadInt16BigEndian();
				skill.Duration=packet.GetScheduleAlt().ReadInt16BigEndian();
				}
			skill.Tier=packet.GetScheduleAlt().ReadByte();
			skill.Grade=packet.GetScheduleAlt().ReadByte();
			// The two cost ranges do not overlap, so at most one of the BattleStage calls runs for
			// a given skill.
			if(skill.Cost>=4024 && skill.Cost<=4029)
				{
				BattleStage.Halt();
				}
			if(skill.Cost>=4017 && skill.Cost<=4020)
				{
				BattleStage.SetSkipIntro();
				}
			}
		catch(Exception e)
			{
			}
		return skill;
		}

	#endregion
	}
