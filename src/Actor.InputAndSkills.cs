/*
 * Runs the per-frame logic of the player-controlled actor: reading movement and shortcut keys,
 * automatic combat, position syncing, death and respawn, and building target lists for skills.
 * Most of the state is static and shared between methods. SetAutoAttack records DestinationX/Y as
 * a home point, and UpdateTargetPath measures the chase against it to raise or clear IsRetreating,
 * which UpdateAutoSkill also reads. HandleInput only sets velocity and IdleTicks. UpdateRespawn
 * then follows any route held in InputSequence and sends the position when it has drifted, idled
 * or counted down. Skill slots are read from ActionSlots in the row chosen by ActiveGroup.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class Actor : ActorBase
{
    /// <summary>
    /// HandleInput reads direction keys only while this is true, and UpdateRespawn sends positions
    /// only while it is true. UpdateRespawn sets it back to true once no route is being followed.
    /// </summary>
    public static bool CanMove = true;
    public static bool IsFrozen = false;
    public static bool IsPaused = false;
    /// <summary>
    /// Auto-attack state. SetAutoAttack sets it to AttackStateOn (1) or back to 0, and
    /// UpdateAutoSkill clears it when the target cannot be reached.
    /// </summary>
    public static sbyte Attempts = 0;
    /// <summary>
    /// Row of ActionSlots that UpdateAutoSkill reads from and SetSlotAction writes to.
    /// </summary>
    public static sbyte ActiveGroup = 0;
    public static sbyte RoutineState = 0;
    public static sbyte AttackStateOn = 1;
    public static sbyte LastRoutine = 0;
    public static sbyte NoneState = -1;
    public static int AlertDistance = 140;
    public static int ScanStep = 10;
    public static int PathStep = 0;
    /// <summary>
    /// Item list that FindBestTrap scans; GetItemList hands out this same shared instance.
    /// </summary>
    public static ObjectList EventList = new ObjectList("Player.vecInventory");
    public ObjectList GetItemList() { return EventList; }
    /// <summary>Frames without movement input (-1 once an idle player has been synced). Not the
    /// Actor3.IdleTicks that GameScreen counts for actors that are not interactable.</summary>
    public new int IdleTicks;
    public static ObjectList ChestList = new ObjectList("Player.vecChest");
    public static ObjectList ClanInventoryList = new ObjectList("Player.vecInvenClan");
    public static ObjectList MaxLevelAttributeList = new ObjectList("Player.vecMaxLevelAttri");
    /// <summary>
    /// UpdateRespawn replaces this with an element-by-element copy of PendingInventory whenever one
    /// is waiting.
    /// </summary>
    public static short[] AllowedKinds = new short[5];
    public static sbyte[] ButtonStates = new sbyte[4];
    public static sbyte[] PrevButtonStates = new sbyte[4];
    public static NamedTable SpriteTable = new NamedTable();
    public static ElementNode[] Hotbar = new ElementNode[5];
    public static ObjectList LearnedMoves = new ObjectList("Player.vecListSkill");
    public static ObjectList QuestList = new ObjectList("Player.vecQuest");
    public static ObjectList EventQueue = new ObjectList("Player.vecGhostInput");
    public static ObjectList UniformList = new ObjectList("Player.vecUniform");
    public static sbyte ShopMode = 0;
    public static sbyte PrevShopMode = 0;
    public static sbyte TradeLimit = 10;
    public static sbyte SelectedTab = 0;
    public static string PlayerName = "";
    public static string GuildName = "";
    public static bool IsDialogOpen = false;
    public static bool IsMenuOpen = false;
    public static short CurrentSelection = 0;
    public static short HoverIndex = -1;
    public static QuestNode ActiveParty = null;
    public static int LastPatrolIndex = 0;
    public static int AggroRange = 40;
    public static int AttackRange = 10;
    public static int LastTargetIndex = -1;
    public static int LastSkillIndex = -1;
    public static int RetreatCount = 0;
    public static long ChaseTimer = 0L;
    public static BattleMoveAnimation[] ShopStock = new BattleMoveAnimation[2];
    public static ObjectList ActiveObjects = new ObjectList("Player.vecParty");
    public static ObjectList FriendList = new ObjectList("Player.vecFriendList");
    public static ObjectList EventList2 = new ObjectList("Player.vecEvent");
    public static short HealBonus = 0;
    public static short DefenseBonus = 0;
    public static short SpeedBonus = 0;
    public static short CritBonus = 0;
    public static short EvadeBonus = 0;
    public static short ResistBonus = 0;
    public static QuestNode SecondaryTarget = null;
    /// <summary>
    /// Two rows of seven entries; the second row starts as all zeros.
    /// </summary>
    public static int[][] SkillLevelTable = new int[][]
        {
            new int[]
              {
                  0,
                  2,
                  3,
                  4,
                  10,
                  11,
                  14
              },
            new int[7]
        };
    public static string[] SlotLabels = new string[]
        {
            "",
            "",
            "",
            "",
            "",
            ""
        };
    public static bool AllowAutoPath = true;
    public static bool AllowAutoSkill = true;
    public static bool IsRetreating = false;
    /// <summary>
    /// Leash radius for UpdateTargetPath, measured from the home point DestinationX/Y.
    /// </summary>
    public static int AlertDistance2 = 200;
    public static short BaseBonus = 0;
    public static short BonusSpeed = 0;
    public static short TotalBonus = 0;
    public static short MaxBonus = 100;
    public static short BonusCooldown = 0;
    public static BoatWakeEffect Aura = null;
    public static int[] DirectionCosts = new int[]
        {
            0,
            0,
            1,
            1,
            2,
            2,
            2,
            2,
            1,
            1
        };
    public static bool IsCasting = false;
    public static int CastFrames = 0;
    public static bool IsCoolingDown = false;
    /// <summary>
    /// Slot index where the next UpdateAutoSkill scan starts, so successive casts rotate through
    /// the slots.
    /// </summary>
    public static int LastAttemptIndex = 0;
    public static Actor3 LastTarget = null;
    /// <summary>
    /// Distance from the home point, cached by UpdateTargetPath on each check while not retreating.
    /// </summary>
    public static int CurrentDistance = 0;
    public static bool IsFleeing = false;
    public static sbyte ActiveLane = 0;
    public static int PendingAttackCount = 0;

    /// <summary>
    /// Keeps auto-combat near its home point DestinationX/Y. While retreating, it plans a short
    /// route back and ends the retreat within three tiles of home. Otherwise, unless the last
    /// target is the current active boss, it measures the distance from home and raises
    /// IsRetreating when the leash is exceeded.
    /// </summary>
    private void UpdateTargetPath()
    {
        if (Actor.IsRetreating)
        {
            // Arrival test: the retreat ends once the actor is within three tiles of home.
            if (Actor3.Distance(this.PositionX, this.PositionY, Actor.DestinationX, Actor.DestinationY) <= TileMap.TileSize * 3)
            {
                Actor.IsRetreating = false;
            }
            // A new route is planned only when none is in progress and the actor is in action
            // state 0, so an existing route is never replaced mid-walk.
            if (this.InputSequence == null && this.ActionState == 0)
            {
                // Records the starting point of the new route in the player's TargetOffset fields,
                // as MoveTo does before it plans a path.
                GameScreen.Player.TargetOffsetX = GameScreen.Player.PositionX;
                GameScreen.Player.TargetOffsetY = GameScreen.Player.PositionY;
                this.InputSequence = GameClient.Map.FindWay(Actor.DestinationX / TileMap.TileSize, Actor.DestinationY / TileMap.TileSize, this.PositionX / TileMap.TileSize, this.PositionY / TileMap.TileSize, 14, this);
                // Routes longer than 14 steps are discarded, so retreat only walks short paths;
                // the next call tries again.
                if (this.InputSequence != null && this.InputSequence.Length > 14)
                {
                    this.InputSequence = null;
                    return;
                }
            }
        }
        else if (Actor.LastTarget == null || GameScreen.ActiveBoss == null || Actor.LastTarget != GameScreen.ActiveBoss)
        {
            Actor.CurrentDistance = Actor3.Distance(this.PositionX, this.PositionY, Actor.DestinationX, Actor.DestinationY);
            // With the default AlertDistance2 of 200 the threshold is 131, so a distance of 140
            // starts a retreat and returns at once.
            if (Actor.CurrentDistance > Actor.AlertDistance2 - 69)
            {
                Actor.IsRetreating = true;
                return;
            }
            if (Actor.CurrentDistance > Actor.AlertDistance2 + 98)
            {
                if (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.HitPoints > GameScreen.ActiveBoss.MaxHp / 7 || GameScreen.ActiveBoss.Aggro == 0)
                {
                    Actor.IsRetreating = true;
                    return;
                }
            }
            if (Actor.CurrentDistance > Actor.AlertDistance2)
            {
                if (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.HitPoints > GameScreen.ActiveBoss.MaxHp - GameScreen.ActiveBoss.MaxHp / -114 || GameScreen.ActiveBoss.Aggro == 0)
                {
                    Actor.IsRetreating = true;
                }
            }
        }
    }

    /// <summary>
    /// With no party members BonusSpeed is forced to 1; otherwise it keeps its value. TotalBonus is
    /// then the short-truncated sum, for example BaseBonus 5 with an empty party gives 6.
    /// </summary>
    public static void UpdatePartyBonus()
    {
        if (Actor.ActiveObjects.CountNullSafe() == 0)
        {
            Actor.BonusSpeed = 1;
        }
        Actor.TotalBonus = (short)(Actor.BonusSpeed + Actor.BaseBonus);
    }

    /// <summary>
    /// Subtracts the speed-scaled cost from ScoreBudget. UpdateAutoSkill compares the same
    /// ScaleForSpeed value against ScoreBudget before it casts.
    /// </summary>
    public void ConsumeMana(int amount)
    {
        this.ScoreBudget -= this.ScaleForSpeed(amount);
    }

    /// <summary>
    /// Returns the targets of a skill as identifier/kind points. When Level5 is 2, the list can
    /// hold the caster and, depending on PkMode, the active boss. For other skills the active boss
    /// must be non-null: it comes first, and then other actors of its kind are added until the
    /// count reaches BarIndex.
    /// </summary>
    public ObjectList BuildSkillTargets(SkillInfo skill)
    {
        ObjectList targets = new ObjectList();
        if (skill.Level5 == 2)
        {
            // Self-targeting modes add the caster first.
            if (skill.PkMode == 1 || skill.PkMode == 2 || skill.PkMode == 2)
            {
                Point3D selfPoint = new Point3D(this.Identifier, this.Kind);
                targets.PushBack(selfPoint);
            }
            // The boss is added for PkMode 3, or for PkMode 2 when the boss is of kind 0.
            if (GameScreen.ActiveBoss != null && (skill.PkMode == 2 && GameScreen.ActiveBoss.Kind == 0 || skill.PkMode == 3))
            {
                Point3D bossPoint = new Point3D(GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind);
                targets.PushBack(bossPoint);
            }
        }
        else
        {
            Point3D leaderPoint = new Point3D(GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind);
            targets.PushBack(leaderPoint);
            sbyte kind = GameScreen.ActiveBoss.Kind;
            for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); ++i)
            {
                // The boss already counts toward BarIndex, so BarIndex 3 allows the boss plus at
                // most two more; BarIndex 0 or 1 still yields the boss alone.
                if (targets.CountNullSafe() >= skill.BarIndex)
                {
                    break;
                }
                Actor3 member = (Actor3) GameScreen.ActorList.LookupAt(i);
                // A member qualifies only if it has the boss's kind, is not the boss, passes
                // CanEnterTile and the follower's CanTarget, and stands within 180 of the boss.
                if (member.Kind == kind && member != GameScreen.ActiveBoss && CanEnterTile(member) && AutomationController.GetSharedInstance().FollowerUnit.CanTarget(member) && Actor3.Distance(GameScreen.ActiveBoss.PositionX, GameScreen.ActiveBoss.PositionY, member.PositionX, member.PositionY) <= 180)
                {
                    Point3D memberPoint = new Point3D(member.Identifier, kind);
                    targets.PushBack(memberPoint);
                }
            }
        }
        return targets;
    }

    /// <summary>
    /// Only Level5 2 skills can pass. PkMode 1 or 2 always passes, PkMode 3 depends on whether the
    /// active boss's tile can be entered, and every other case returns false.
    /// </summary>
    private bool CanUseSkill(int slotIndex, Occupant slot)
    {
        SkillInfo skillInfo = SkillInfo.FindSkillByKeyIndex(slot.Link.Id);
        if (skillInfo.Level5 == 2)
        {
            if (skillInfo.PkMode == 1 || skillInfo.PkMode == 2)
            {
                return true;
            }
            if (skillInfo.PkMode == 3)
            {
                return this.CanEnterTile(GameScreen.ActiveBoss);
            }
        }
        return false;
    }

    /// <summary>
    /// Handles one frame of player input. It returns at once on map type 3, with a pending command,
    /// or while paused. Movement and the key 6 and key 8 shortcuts are skipped while frozen, but
    /// hotkeys and panel keys are still read.
    /// </summary>
    public void HandleInput()
    {
        if (TileMap.MapType == 3 || this.PendingCommand != 0 || Actor.IsPaused)
        {
            return;
        }
        if (!Actor.IsFrozen)
        {
            bool moved = false;
            // Direction keys are ignored in action states 2, 3 and 4, while a route is active,
            // when movement is blocked, or when the actor is dead.
            if (this.ActionState != 4 && this.ActionState != 2 && this.ActionState != 3 && Actor.CanMove && this.InputSequence == null && this.HitPoints > 0)
            {
                // Velocity is zeroed before the keys are read, so releasing every key stops the
                // actor in this same frame.
                this.VelocityX = 0;
                this.VelocityY = 0;
                this.ReadDirectionKeys();
                if (this.VelocityX == 0 && this.VelocityY == 0)
                {
                    // IdleTicks stays at -1 after UpdateRespawn has sent an idle sync, so an idle
                    // player is synced only once until movement resets the count to 0.
                    if (this.IdleTicks != -1)
                    {
                        ++this.IdleTicks;
                    }
                }
                else
                {
                    moved = true;
                    this.IdleTicks = 0;
                    this.ResetAction(false);
                }
            }
            if (moved)
            {
                // Manual movement drops any behavior that was running, such as automatic actions.
                this.ActiveBehavior = null;
            }
            if (GameClient.IsSkillKeyPressed(6) && GameScreen.ActiveBoss != null)
            {
                GameClient.ResetKeyGroup(6);
                if (!GameClient.Map.IsMapListed())
                {
                    GameScreen.ActionQueueRef.HandleShortcut(2);
                }
            }
            if (GameClient.IsSkillKeyPressed(8))
            {
                GameClient.ResetKeyGroup(8);
                GameClient.MainGameScreen.Pause.Engage();
            }
        }
        // The else-if chain handles only the first pressed key among 1, 3, 5, 7 and 9 in a frame.
        // Keys 1, 3, 5 and 7 map to hotkey slots 0 to 3, and key 9 passes 999.
        if (GameClient.IsSkillKeyPressed(1))
        {
            this.HandleHotkey(0);
        }
        else if (GameClient.IsSkillKeyPressed(3))
        {
            this.HandleHotkey(1);
        }
        else if (GameClient.IsSkillKeyPressed(5))
        {
            this.HandleHotkey(2);
        }
        else if (GameClient.IsSkillKeyPressed(7))
        {
            this.HandleHotkey(3);
        }
        else if (GameClient.IsSkillKeyPressed(9))
        {
            this.HandleHotkey(999);
        }
        if (GameClient.IsSkillKeyPressed(10))
        {
            GameClient.ResetKeyGroup(10);
            GameClient.MainGameScreen.Legend.Engage();
        }
        // In touch mode codes 12 and 13 act as aliases for 40 and 41. Both codes of a pair are
        // cleared so one press does not fire twice.
        if (GameClient.KeyDownBuffer[40] || (GameClient.IsTouchMode && GameClient.KeyDownBuffer[12]))
        {
            GameClient.ClearKeyDown(40);
            GameClient.ClearKeyDown(12);
            GameClient.MainGameScreen.Cursor.Engage();
        }
        if (GameClient.KeyDownBuffer[41] || (GameClient.IsTouchMode && GameClient.KeyDownBuffer[13]))
        {
            GameClient.ClearKeyDown(41);
            GameClient.ClearKeyDown(13);
            GameClient.MainGameScreen.Background.Engage();
        }
        // Key 4 opens the main menu in touch mode and panel 4 otherwise.
        if (GameClient.IsSkillKeyPressed(4))
        {
            GameClient.ResetKeyGroup(4);
            if (GameClient.IsTouchMode)
            {
                GameScreen3.OpenMainMenu();
            }
            else
            {
                this.OpenPanel(4);
            }
        }
        if (GameClient.CanUseFullFeatures())
        {
            // Each panel key returns right after opening its panel, so at most one panel opens per
            // frame and chat (key 15) is checked last.
            if (GameClient.IsSkillKeyPressed(11))
            {
                GameClient.ResetKeyGroup(11);
                this.OpenPanel(11);
                return;
            }
            if (GameClient.IsSkillKeyPressed(12))
            {
                GameClient.ResetKeyGroup(12);
                this.OpenPanel(12);
                return;
            }
            if (GameClient.IsSkillKeyPressed(13))
            {
                GameClient.ResetKeyGroup(13);
                this.OpenPanel(13);
                return;
            }
            if (GameClient.IsSkillKeyPressed(14))
            {
                GameClient.ResetKeyGroup(14);
                this.OpenPanel(14);
                return;
            }
            if (GameClient.IsSkillKeyPressed(16))
            {
                GameClient.ResetKeyGroup(16);
                this.OpenPanel(16);
                return;
            }
            if (GameClient.IsSkillKeyPressed(15))
            {
                GameClient.ResetKeyGroup(15);
                GameClient.MainGameScreen.Chat.Engage();
            }
        }
    }

    /// <summary>
    /// Counts each sprite's Progress down by the server time elapsed since its Timestamp. For
    /// example, Progress 500 with Timestamp 1000 and LastServerTime 1300 becomes 200 with Timestamp
    /// 1300. Sprites at or below -150 are no longer updated.
    /// </summary>
    private void UpdateStatusEffects()
    {
        IDictionaryEnumerator dictionaryEnumerator = Actor.SpriteTable.EnumerateEntries();
        while (dictionaryEnumerator.MoveNext())
        {
            FrameSprite sprite = (FrameSprite) dictionaryEnumerator.Value;
            if (sprite.Progress > -150)
            {
                sprite.Progress -= (int) (GameClient.LastServerTime - sprite.Timestamp);
                sprite.Timestamp = GameClient.LastServerTime;
            }
        }
    }

    /// <summary>
    /// Empty slots are ignored; a linked slot starts the move of the skill its link identifies.
    /// </summary>
    public void RefreshSlot(int slotIndex, Occupant slot)
    {
        if (slot.Link != null)
        {
            SkillInfo skillInfo = SkillInfo.FindSkillByKeyIndex(slot.Link.Id);
            this.TryStartMove(skillInfo);
        }
    }

    /// <summary>
    /// Brings ElapsedTicks2 back down to TargetTicks over several calls instead of at once. The
    /// first call above target only picks the step size: one tenth of the excess, at least 100. For
    /// example, an excess of 3000 gives steps of 300 and an excess of 500 gives 100. Later calls
    /// subtract that step until the value reaches or passes TargetTicks, then clamp it and clear
    /// the step. At or below target, everything snaps to the target at once.
    /// </summary>
    public void UpdateRegenTimer()
    {
        if (Actor.ElapsedTicks2 > TargetTicks)
        {
            GameScreen3.ShakeDelay = 60;
            GameScreen3.HeaderY = 0;
            if (Actor.ChaseBaseTime == 0L)
            {
                Actor.CarryTime = 0L;
                Actor.ChaseBaseTime = (Actor.ElapsedTicks2 - TargetTicks) / 10L;
                if (Actor.ChaseBaseTime < 100L)
                {
                    Actor.ChaseBaseTime = 100L;
                    return;
                }
            }
            else
            {
                Actor.ElapsedTicks2 -= Actor.ChaseBaseTime;
                if (Actor.ElapsedTicks2 <= TargetTicks)
                {
                    Actor.ElapsedTicks2 = TargetTicks;
                    Actor.ChaseBaseTime = 0L;
                    Actor.CarryTime = 0L;
                    return;
                }
            }
        }
        else
        {
            Actor.ElapsedTicks2 = TargetTicks;
            Actor.ChaseBaseTime = 0L;
            Actor.CarryTime = 0L;
        }
    }

    /// <summary>
    /// Picks among owned items of kind 4 with the requested SubType and at least one star. With
    /// SubPageIndex 0 the lowest Value wins, with 1 the highest Value wins, and for any other page
    /// the first match is kept. Returns null when nothing matches.
    /// </summary>
    public GameItem FindBestTrap(sbyte trapType)
    {
        GameItem best = null;
        for (int i = 0; i < Actor.EventList.CountNullSafe(); ++i)
        {
            GameItem item = (GameItem) Actor.EventList.LookupAt(i);
            if (item.Kind == 4 && trapType == item.SubType && item.Stars > 0 && (best == null || (GameMenuPanel.SubPageIndex == 0 && item.Value < best.Value) || (GameMenuPanel.SubPageIndex == 1 && item.Value > best.Value)))
            {
                best = item;
            }
        }
        return best;
    }

    /// <summary>
    /// Builds targets in the same way as BuildSkillTargets but with different PkMode rules. The
    /// caster is added for PkMode 1, 3 or 6, and the boss for PkMode 4 with a kind 0 boss or for
    /// PkMode 7. The other branch again requires a non-null active boss and stops adding members at
    /// BarIndex.
    /// </summary>
    public ObjectList BuildAreaTargets(SkillInfo skill)
    {
        ObjectList targets = new ObjectList();
        if (skill.Level5 == 2)
        {
            if (skill.PkMode == 1 || skill.PkMode == 6 || skill.PkMode == 3)
            {
                Point3D selfPoint = new Point3D(this.Identifier, this.Kind);
                targets.SuffixItem(selfPoint);
            }
            if (GameScreen.ActiveBoss != null && (skill.PkMode == 4 && GameScreen.ActiveBoss.Kind == 0 || skill.PkMode == 7))
            {
                Point3D bossPoint = new Point3D(GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind);
                targets.PutItem(bossPoint);
            }
        }
        else
        {
            Point3D leaderPoint = new Point3D(GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind);
            targets.AddLast(leaderPoint);
            sbyte kind = GameScreen.ActiveBoss.Kind;
            for (int i = 1; i < GameScreen.ActorList.CountWithFallback(); ++i)
            {
                if (targets.CountEntries() >= skill.BarIndex)
                {
                    break;
                }
                Actor3 member = (Actor3) GameScreen.ActorList.ReadItemAt(i);
                if (member.Kind == kind && member != GameScreen.ActiveBoss && CanEnterTile(member) && AutomationController.GetSharedInstance().FollowerUnit.CanTarget(member) && Actor3.Distance(GameScreen.ActiveBoss.PositionX, GameScreen.ActiveBoss.PositionY, member.PositionX, member.PositionY) <= -19)
                {
                    Point3D memberPoint = new Point3D(member.Identifier, kind);
                    targets.AddEntry(memberPoint);
                }
            }
        }
        return targets;
    }

    /// <summary>
    /// Per-frame upkeep: death handling, route following, position sync, applying pending inventory
    /// kinds, and overlap resolution on map type 4.
    /// </summary>
    public void UpdateRespawn()
    {
        if (TileMap.MapType == 3)
        {
            this.UpdateAi();
        }
        // While dead, HitPoints and ScoreBudget are pinned at 0. Unless the actor is in action
        // state 4, all activity is torn down and DeathTicks is counted; respawn happens after 40
        // such frames.
        if (this.HitPoints <= 0)
        {
            this.HitPoints = 0;
            this.ScoreBudget = 0;
            if (this.ActionState != 4)
            {
                if (this.CurrentEffect != null)
                {
                    this.CurrentEffect = null;
                }
                if (this.ActiveBehavior != null)
                {
                    this.ActiveBehavior.IsDone = true;
                }
                if (this.InputSequence != null)
                {
                    this.InputSequence = null;
                }
                this.ResetAction(false);
                GameScreen3.EffectList.DropAll();
                this.UpdateTargetSelection();
                ++this.DeathTicks;
                if (this.DeathTicks >= 40L)
                {
                    this.Respawn(null);
                }
            }
            // The power timer keeps ticking in every dead frame, including action state 4.
            this.TickPowerTimer();
        }
        if (this.InputSequence != null)
        {
            this.AdvanceRoute();
            this.FollowPath();
        }
        else if (!Actor.CanMove)
        {
            Actor.CanMove = true;
            this.LastSentX = this.PositionX;
            this.LastSentY = this.PositionY;
        }
        // A sync is triggered by moving at least 50 from the last sent point, by idling more than
        // 20 frames, or by SyncCountdown reaching 0. The idle counter and countdown are set to -1
        // afterward, which makes those two triggers fire once each.
        if (Actor3.Distance(this.LastSentX, this.LastSentY, this.PositionX, this.PositionY) >= 50 || this.IdleTicks > 20 || this.SyncCountdown == 0)
        {
            // The last-sent point is updated even when the conditions below stop the send.
            this.LastSentX = this.PositionX;
            this.LastSentY = this.PositionY;
            if (this.IdleTicks > 20)
            {
                this.IdleTicks = -1;
            }
            if (this.SyncCountdown == 0)
            {
                this.SyncCountdown = -1;
            }
            if (Actor.CanMove && !this.AnyPowerActive() && TileMap.MapType != 3 && this.PendingCommand == 0)
            {
                // Coordinates are truncated to short before they are sent.
                GameActionSender.GetInstance().SendTwoShorts((short)this.PositionX, (short)this.PositionY);
            }
        }
        if (Actor.PendingInventory != null)
        {
            // A new array is allocated, so any copy of the old AllowedKinds keeps its contents.
            // Clearing PendingInventory afterward means a pending set is applied only once.
            Actor.AllowedKinds = new short[Actor.PendingInventory.Length];
            for (int i = 0; i < Actor.PendingInventory.Length; ++i)
            {
                Actor.AllowedKinds[i] = Actor.PendingInventory[i];
            }
            Actor.PendingInventory = null;
        }
        // Overlap resolution runs only on every 20th frame, and only when this actor is the one
        // held in Renderer.
        if (TileMap.MapType == 4 && Renderer != null && Renderer.Identifier == this.Identifier && GameClient.FrameCounter % 20 == 0)
        {
            this.ResolveOverlaps();
        }
    }

    /// <summary>
    /// Enabling auto-attack when it is not already on records the player's current position as the
    /// home point for UpdateTargetPath. Enabling it again leaves that home point unchanged.
    /// Disabling it sets the state to 0 only if it was 1 or above.
    /// </summary>
    public static void SetAutoAttack(bool enabled)
    {
        if (enabled)
        {
            if (Actor.Attempts != Actor.AttackStateOn)
            {
                Actor.Attempts = Actor.AttackStateOn;
                Actor.DestinationX = GameScreen.Player.PositionX;
                Actor.DestinationY = GameScreen.Player.PositionY;
                return;
            }
        }
        else if (Actor.Attempts >= 1)
        {
            Actor.Attempts = 0;
        }
    }

    /// <summary>
    /// Automatic combat step, throttled to every fifth frame. It runs only when more than 1000
    /// server-time units have passed since the last cast and no behavior is active. It keeps or
    /// chooses a target and then casts the first affordable, ready slot skill.
    /// </summary>
    public void UpdateAutoSkill(bool single)
    {
        if (GameClient.FrameCounter % 5 != 0 || GameClient.LastServerTime - this.lastRetargetTick <= 1000L || this.ActiveBehavior != null)
        {
            return;
        }
        this.UpdateChaseState();
        if (Actor.IsRetreating)
        {
            // While retreating, calls that pass the throttle are counted. After more than 200 the
            // retreat is abandoned and combat resumes on a later call.
            this.HomeCorner++;
            if (this.HomeCorner > 200)
            {
                Actor.IsRetreating = false;
            }
            return;
        }
        this.HomeCorner = 0;
        // A pending purchase or an open info panel suspends auto-combat unless a boss is already
        // targeted; otherwise auto-attack is switched off in the else branch.
        if ((!GameScreen.BuyPending || GameScreen.ActiveBoss != null) && (!GameScreen.HasInfoPanel || GameScreen.ActiveBoss != null))
        {
            Actor3 target = GameScreen.ActiveBoss;
            if (!GameScreen.HasCutscene)
            {
                // A kind 0 target, with no last target or a kind 0 last target, must have an
                // enterable tile, or auto-attack stops.
                if (target != null && target.Kind == 0 && (Actor.LastTarget == null || Actor.LastTarget.Kind == 0))
                {
                    if (!this.CanEnterTile(target))
                    {
                        Actor.Attempts = 0;
                        return;
                    }
                }
                else
                {
                    // A missing, hidden, dying or dead target, or one not of kind 1, triggers a
                    // retarget. A new kind 1 boss gets skill shot 24 and sets the hint flag; any
                    // other new boss ends this call.
                    if (target == null || target.IsHidden || target.Kind != 1 || target.IsDying || target.HitPoints <= 0)
                    {
                        this.RetargetNearest();
                        if (GameScreen.ActiveBoss != null) {
                            if (GameScreen.ActiveBoss.Kind == 1) {
                                GameScreen.FireSkillShot(24, 0, GameScreen.ActiveBoss.PositionX, GameScreen.ActiveBoss.PositionY, GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind, 0, null);
                                GameScreen3.HasPendingHint = true;
                            } else {
                                return;
                            }
                        }
                    }
                    target = GameScreen.ActiveBoss;
                    if (target == null || target.Kind != 1)
                    {
                        return;
                    }
                }
            }
            else
            {
                // During a cutscene, an invalid target only sets the search flag, and casting goes
                // on only if a boss exists.
                if (target == null || target.IsRemoved || target.IsInvisible || target.IsDying || target.HitPoints <= 0)
                {
                    ActorSearch.SearchActive = true;
                }
                if (GameScreen.ActiveBoss == null)
                {
                    return;
                }
            }
            int length = Actor.ActionSlots[0].Length;
            for (int i = 0; i < length; ++i)
            {
                // The scan rotates from LastAttemptIndex. For example, with 5 slots and
                // LastAttemptIndex 3 the order is 3, 4, 0, 1, 2.
                int index = (i + Actor.LastAttemptIndex) % length;
                if (single)
                {
                    // Single mode tries only the slot at LastAttemptIndex and then sets
                    // LastAttemptIndex to 2, so each call examines one slot.
                    index = Actor.LastAttemptIndex % length;
                    Actor.LastAttemptIndex = 2;
                }
                Occupant slot = Actor.ActionSlots[ActiveGroup][index];
                // A slot is eligible when it is linked, its cooldown sprite is inactive, its skill
                // is not a Level5 2 skill, and the scaled attack cost fits in ScoreBudget.
                if (slot.Link != null && FrameSprite.GetOrCreateSprite16(slot.Link.CooldownId).IsInactive())
                {
                    SkillInfo skillInfo = SkillInfo.FindSkillByKeyIndex(slot.Link.Id);
                    if (skillInfo.Level5 != 2 && skillInfo != null && this.ScaleForSpeed(skillInfo.Attack) <= this.ScoreBudget)
                    {
                        GameScreen.ActiveBoss.UseSlot(index);
                        this.lastRetargetTick = GameClient.LastServerTime;
                        if (single)
                        {
                            break;
                        }
                        // The next scan starts just after the slot that was used.
                        Actor.LastAttemptIndex = index + 1;
                        return;
                    }
                }
                if (single)
                {
                    break;
                }
            }
        }
        else
        {
            Actor.Attempts = 0;
        }
    }

    /// <summary>
    /// Plans a path of at most 30 steps from the current tile to the pixel target converted to
    /// tiles. If TileSize were 24, x 100 would become tile 4. The start point is kept in
    /// TargetOffset, and the player is switched to move mode 1.
    /// </summary>
    public override void MoveTo(int x, int y)
    {
        this.TargetOffsetX = this.PositionX;
        this.TargetOffsetY = this.PositionY;
        this.InputSequence = GameClient.Map.FindPath(x / TileMap.TileSize, y / TileMap.TileSize, this.PositionX / TileMap.TileSize, this.PositionY / TileMap.TileSize, 30, this);
        GameScreen.Player.MoveMode = 1;
    }

    /// <summary>
    /// A SpawnInfo takes precedence over an item, and with both null the slot is left as it was.
    /// The slot is in the ActiveGroup row, and the main screen is refreshed except on map type 2.
    /// </summary>
    public static void SetSlotAction(int slotIndex, SpawnInfo spawnInfo, GameItem item)
    {
        if (spawnInfo != null)
        {
            Actor.ActionSlots[ActiveGroup][slotIndex].AttachLinkWithCode(spawnInfo, spawnInfo.Id);
        }
        else if (item != null)
        {
            Actor.ActionSlots[ActiveGroup][slotIndex].AttachTerminal(item);
        }
        if (TileMap.MapType != 2)
        {
            GameClient.MainGameScreen.Refresh();
        }
    }
}
