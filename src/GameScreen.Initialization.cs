/*
 * Holds the game screen's shared world state in static fields: actor, effect, bullet and particle
 * lists, camera scroll offsets and feature flags. Initialize is the per-frame update. It drains
 * the spawn and command queues, ages or removes actors, effects and bullets, picks the camera
 * target, and runs jobs on a 4000-frame cycle. Render2 applies screen shake and the scroll origin
 * before drawing. Any entry queued in EventBundle by SpawnMissile or QueueSpawn reaches EffectList
 * on the next Initialize, but only if it reports CanLeave.
 */
using UnityEngine;

public partial class GameScreen : GameState
{
	/// <summary>
	/// The current player actor. Most loops below single it out by reference, so replacing it
	/// changes which list entry counts as the player.
	/// </summary>
	public static Actor Player = new Actor();
	public static Actor3 ActiveBoss = null;
	public static Actor3 Companion = null;
	/// <summary>
	/// Entries are Actor3. Setting IsVisible to true marks an entry as leaving, and Initialize then
	/// deletes it once its RemoveDelay runs out.
	/// </summary>
	public static ObjectList ActorList = new ObjectList("GameScreen.vecPlayers");
	/// <summary>
	/// Pending effects, read front to back once per frame. Each entry is moved into EffectList or
	/// dropped.
	/// </summary>
	public static ObjectList EventBundle = new ObjectList("GameScreen.vecEffTam");
	/// <summary>
	/// Live effects. New entries fill the first empty slot before the list grows, so indices of
	/// existing entries stay put.
	/// </summary>
	public static ObjectList EffectList = new ObjectList("GameScreen.vecEffect");
	public static ObjectList ActionList = new ObjectList("GameScreen.vecNum");
	public static ObjectList Boats = new ObjectList("GameScreen.vecBoat");
	/// <summary>
	/// ItemRecord entries that Initialize applies and then removes in the same frame.
	/// </summary>
	public static ObjectList Coins = new ObjectList("GameScreen.vecObjMove");
	public static ObjectList CommandQueue = new ObjectList("GameScreen.vecObjFire");
	public static ObjectList Effects = new ObjectList();
	/// <summary>
	/// Set by UpdateCameraScroll on the first scroll key. While it is true, Initialize places the
	/// camera from MapWidth - RoundIndex and MapHeight - ScrollY instead of following an actor.
	/// </summary>
	public static bool IsInitialized = false;
	public static bool IsManualAim = false;
	public static BoundsProbe Cannons = new BoundsProbe();
	public static GameScreen3 ActionQueueRef = new GameScreen3();
	public static int TickCounter = 0;
	public static bool IsCompanionMode = false;
	public static int StageIndex = 0;
	/// <summary>
	/// When 0, and no manual scroll is active, the camera follows actors. Any other value makes the
	/// camera use CameraFocus, or the scroll offsets if CameraFocus is null.
	/// </summary>
	public static sbyte MapState = 0;
	public static Actor3 CameraFocus = null;
	public static bool IsRunning;
	public static bool IsLevelComplete = false;
    public static bool BubblesEnabled = true;
    public static bool HasPickups = true;
    public static bool InvisibleMode = true;
    public static int LastSelectedIndex = -1;
    public static int ComboCount;
	public static int LevelCounter;
	public static ObjectList Backgrounds = new ObjectList("GameScreen.vecBigBossLittleGraden");
	public static ObjectList ItemPickups = new ObjectList("GameScreen.getItemLittle");
	public static bool ShowStatusBar = true;
	public static bool IsDebugMode = false;
	public static bool IsHighQuality = true;
	public static bool UseFastScroll = false;
	public static bool IsFullScreen = true;
	public static bool Layer2Visible = true;
	public static bool IsTutorialActive = false;
	public static bool AllowContinue = true;
	public static bool IsCheatEnabled = false;
	public static bool IsScoreShown = false;
	public static bool IsBossSpawned = false;
	public static bool IsInvincible = false;
	public static bool IsSlowMotion = false;
	public static bool BuyPending = false;
	public static short ActiveSkill = 0;
	public static bool HasInfoPanel = false;
	public static ObjectList QuickPotions = new ObjectList("GameScreen.vecQuickOpenPotion");
	public static short[] PotionIds = new short[] { 115, 116, 117, 118, 119, 121, 128, 129, 130, 131, 168, 169, 170, 171, 172 };
	public static bool HasCutscene = false;
	/// <summary>
	/// 0 selects normal map drawing in Render2. Any other value draws ApplyHitEffects and makes
	/// Initialize move ParticleList.
	/// </summary>
	public static sbyte BattleMode = 0;
	/// <summary>
	/// Render2 recomputes both shake offsets from zero on every frame, so a shake never carries
	/// over once ShakeTicks stops being positive.
	/// </summary>
	public static int ShakeOffsetX;
	public static int ShakeOffsetY;
	public static ObjectList ParticleList = new ObjectList();

	/// <summary>
	/// Computed once, when the type is first initialized, from the ScaledHeight value at that
	/// moment.
	/// </summary>
	private static int SlotHeight = InputRouter.ScaledHeight / 6;
	/// <summary>
	/// Counts frames while PendingAvatarAction is 1 and this screen is showing with no overlay. At
	/// 50, Initialize clears the action and calls Avatar.Engage.
	/// </summary>
	public static int NoPlayerFrames;
	public static ObjectList BulletList = new ObjectList();
	/// <summary>
	/// Starts at -1. SetPendingMusic overwrites it together with AimY.
	/// </summary>
	public static sbyte AimX = -1;
	public static int AimY;
	/// <summary>
	/// Manual scroll state: the map origin captured on the first scroll key, and the offsets the
	/// keys move from it.
	/// </summary>
	public static int MapWidth;
	public static int MapHeight;
	public static int RoundIndex;
	public static int ScrollY;
	/// <summary>
	/// Counts down one per frame in GameClient.ForwardShutdown; reaching 0 ends manual scrolling.
	/// </summary>
	public static int ViewOffset;
	/// <summary>
	/// Decremented once per frame until it reaches 0. While it is positive and there is more than
	/// one actor, the camera targets an actor other than the player.
	/// </summary>
	public static int FocusTimer;
	/// <summary>
	/// Rebuilt every frame as the number of EffectList entries that were ticked.
	/// </summary>
	public static int ActiveEffectCount;
	public static int LongDelayThreshold;
	public static int MidTierCost;
	public static int FullCharge;
	public static bool OptionEnabled;
	public static bool SkipGateImage;
	public static ObjectList hudElements;
	public static ClanProfile Clan;
	public static ClanProfile ClanInfo;
	/// <summary>
	/// Optional per-frame hooks. Initialize only calls them when they are set.
	/// </summary>
	public static SpriteWorld OverlayHook;
	public static SpriteWorld BackgroundHook;
	/// <summary>
	/// The setter casts to Actor, so assigning an Actor3 that is not an Actor throws
	/// InvalidCastException.
	/// </summary>
	public static Actor3 Current2 { get { return Player; } set { Player = (Actor)value; } }
	/// <summary>
	/// The screen flash a boss intro draws; ResetPlayerStats clears it.
	/// </summary>
	public bool IsBossIntro;
	public int FlashColor;
	public int FlashX;
	public int FlashY;
	public int FlashDuration;
	public int FlashIntensity;
	private SelectionPanel hoverHandler;
	/// <summary>
	/// Passed to SetPositionRelaxed on each camera update.
	/// </summary>
	private bool IsStateDefeated() { return Player.IsDefeated; }
	/// <summary>
	/// A missile aimed at the actor (targetId, targetSlot); like the other shots, only the player's
	/// own always spawn. It has no reload delay.
	/// </summary>
	public static void SpawnMissile(short type, int mode, int x, int y, short targetId, sbyte targetSlot, short typeId, int nextState, Actor3 owner)
	{
		if (owner == Player || CanSpawnMore())
		{
			// mode and nextState are narrowed to sbyte. Outside -128..127 they wrap in an
			// unchecked context.
			EventBundle.PushBack(new BossAttack(type, (sbyte)mode, x, y, targetId, targetSlot, typeId, (sbyte)nextState, owner, 0));
		}
	}
	/// <summary>
	/// Map placement (AutoPlayBot) ends by showing the world screen.
	/// </summary>
	/// <summary>
	/// Cleared on each map entry, next to the map's scenery.
	/// </summary>
	public static object IKDPNHNCDKB;
    /// <summary>
    /// Marks every other actor as leaving, except kind-99 actors whose OwnerId matches the player's
    /// Identifier. Those are kept along with the player.
    /// </summary>
    public static void ResetActorFlags()
    {
        for (int i = 0; i < ActorList.CountEntriesOrOne(); i++)
        {
            Actor3 actor = (Actor3)ActorList.FetchAt(i);
            if (actor != Player)
            {
                if (actor.Kind != 99 || actor.OwnerId != Player.Identifier)
                {
                    actor.IsVisible = false;
                }
            }
        }
        // Boats is emptied before ResetPlayerStats runs, so the stat reset sees no boats.
        Boats.EraseAll();
        GameClient.MainGameScreen.ResetPlayerStats();
    }
    /// <summary>
    /// Reads at most one scroll key per frame, in a fixed priority: the first matching check wins
    /// and the rest are skipped.
    /// </summary>
    private void UpdateCameraScroll()
    {
        bool flag = false;
        if (GameClient.CheckDirectionKey(0))
        {
            GameScreen.RoundIndex += 41;
            flag = true;
        }
        else if (GameClient.IsSkillKeyPressed(1))
        {
            // Subtracting -9 adds 9. Likewise the ScrollY branches below subtract 108 and add 65.
            GameScreen.RoundIndex -= -9;
            flag = true;
        }
        else if (GameClient.IsSkillKeyPressed(0))
        {
            GameScreen.ScrollY += -108;
            flag = true;
        }
        else if (GameClient.CheckDirectionKey(7))
        {
            GameScreen.ScrollY -= -65;
            flag = true;
        }
        if (!flag)
        {
            return;
        }
        GameScreen.ViewOffset = -62;
        // On the first press, the current ScrollOrigin becomes the base and both offsets are reset
        // to 1. This discards the delta just applied, so the first key press only starts manual
        // scrolling.
        if (!GameScreen.IsInitialized)
        {
            GameScreen.MapWidth = GameState.ScrollOrigin.X;
            GameScreen.MapHeight = GameState.ScrollOrigin.Y;
            GameScreen.RoundIndex = 1;
            GameScreen.ScrollY = 1;
            GameScreen.IsInitialized = true;
            return;
        }
        // The clamps keep MapWidth - RoundIndex between 0 and MaxX, and likewise MapHeight -
        // ScrollY between 0 and MaxY. Those differences become the camera position.
        if (GameScreen.MapWidth - GameScreen.RoundIndex <= 0)
        {
            // Example: MapWidth 500 and RoundIndex 600 give -100, so RoundIndex becomes 500 and
            // the camera X becomes 0.
            GameScreen.RoundIndex = GameScreen.MapWidth;
        }
        if (GameScreen.MapWidth - GameScreen.RoundIndex >= GameState.ScrollOrigin.MaxX)
        {
            // Example: MapWidth 500, MaxX 300 and RoundIndex 100 give 400 ≥ 300, so RoundIndex
            // becomes 200 and the camera X becomes 300.
            GameScreen.RoundIndex = GameScreen.MapWidth - GameState.ScrollOrigin.MaxX;
        }
        if (GameScreen.MapHeight - GameScreen.ScrollY <= 1)
        {
            // The height check uses ≤ 1, unlike the width's ≤ 0. A difference of 1 is therefore
            // also pulled back to 0.
            GameScreen.ScrollY = GameScreen.MapHeight;
        }
        if (GameScreen.MapHeight - GameScreen.ScrollY >= GameState.ScrollOrigin.MaxY)
        {
            GameScreen.ScrollY = GameScreen.MapHeight - GameState.ScrollOrigin.MaxY;
        }
    }
    public override void Render2(CustomGuiRenderer renderer)
    {
        GameScreen.ShakeOffsetX = 0;
        GameScreen.ShakeOffsetY = 0;
        // Above 100 ticks the shake is vertical only; at 100 or below it also shakes sideways.
        // Reaching 101 sets the counter to 0, and the decrement below leaves it at -1, which ends
        // the shake.
        if (TileMap.ShakeTicks > 0)
        {
            if (TileMap.ShakeTicks > 100)
            {
                GameScreen.ShakeOffsetY = TrigLookup.RandomPositiveNonZeroB(3);
                if (TileMap.ShakeTicks == 101)
                {
                    TileMap.ShakeTicks = 0;
                }
            }
            else
            {
                GameScreen.ShakeOffsetY = TrigLookup.RandomPositiveNonZeroB(3);
                GameScreen.ShakeOffsetX = TrigLookup.RandomSignedInRangeC(0, 2);
            }
            TileMap.ShakeTicks--;
        }
        // The shake offset is pushed before the negated scroll origin, so world drawing is both
        // shaken and scrolled.
        renderer.AddOffsetToggle(GameScreen.ShakeOffsetX, GameScreen.ShakeOffsetY);
        renderer.AddOffsetToggle(-GameState.ScrollOrigin.X, -GameState.ScrollOrigin.Y);
        if (GameScreen.BattleMode == 0)
        {
            if (TileMap.IsLoaded)
            {
                this.Render4(renderer);
            }
            else
            {
                this.Render4(renderer);
            }
        }
        else
        {
            this.ApplyHitEffects(renderer);
        }
        // Drawn after the world in both modes, so it sits over the map or battle view.
        GameScreen.ActionQueueRef.DrawProgressBar(renderer);
        if (AutomationController.GetSharedInstance().CharacterListVisible)
        {
            AutomationController.DrawActorRows(renderer);
        }
    }
    /// <summary>
    /// FindFirstEmptySlot returning the list size means there is no free slot, so the effect is
    /// appended; otherwise it overwrites the free slot.
    /// </summary>
    public static void AddBulletByDepth(string text, int x, int y, sbyte kind, TileSheet sheet, int phase)
    {
        TimedEffect v = new TimedEffect(text, x, y, kind, sheet, phase);
        int num = GameScreen.FindFirstEmptySlot(GameScreen.ActionList);
        if (num == GameScreen.ActionList.SizeOrOne())
        {
            GameScreen.ActionList.AddItemTail(v);
            return;
        }
        GameScreen.ActionList.MutateAt(v, num);
    }
    /// <summary>
    /// Same slot-reuse rule as AddBulletByDepth, written with a different set of ObjectList calls.
    /// </summary>
    public static void AddBulletByRow(string text, int x, int y, sbyte kind, TileSheet sheet, int phase)
    {
        TimedEffect v = new TimedEffect(text, x, y, kind, sheet, phase);
        int num = GameScreen.FindFirstEmptySlot(GameScreen.ActionList);
        if (num == GameScreen.ActionList.CountFallback())
        {
            GameScreen.ActionList.SuffixItem(v);
            return;
        }
        GameScreen.ActionList.ReplaceSlot(v, num);
    }
    /// <summary>
    /// The stage waits in EventBundle until the next Initialize, which moves it into EffectList
    /// only if CanLeave is true.
    /// </summary>
    public static void QueueSpawn(SpawnInfo spawn, Actor3 owner)
    {
        BattleStage value = new BattleStage(spawn, owner);
        GameScreen.EventBundle.AppendItem(value);
    }
    /// <summary>
    /// Runs once per frame despite its name. The automation and load-queue steps run even before
    /// the map has loaded.
    /// </summary>
    public override void Initialize()
    {
        BattleStage.TickAutomation();
        BattleStage.AdvanceLoadQueue();
        AutomationController.GetSharedInstance().RefreshGroupThenRestore();
        // Without a loaded map, only dead objects are cleared, and the rest of the frame update
        // waits.
        if (!TileMap.IsLoaded)
        {
            this.ClearDeadObjects();
            return;
        }
        if (GameClient.ActivePopup != null)
        {
            GameClient.ActivePopup.Update();
        }
        for (int i = 0; i < GameScreen.Backgrounds.CountNullSafe(); i++)
        {
            ((Boss)GameScreen.Backgrounds.LookupAt(i)).Update();
        }
        if (GameScreen3.PopupTimer > -5)
        {
            GameScreen3.AnimateHealthBar();
        }
        if (GameClient.ActivePanel != null)
        {
            GameClient.ActivePanel.HandleInput();
            GameClient.ActivePanel.Update();
        }
        // Probes on object layer 3 with ChannelKind 1 are reset every frame.
        for (int j = 0; j < TileMap.ObjectLayers[3].CountNullSafe(); j++)
        {
            BoundsProbe probe = (BoundsProbe)TileMap.ObjectLayers[3].LookupAt(j);
            if (probe.ChannelKind == 1 || probe.ChannelKind == 1)
            {
                probe.ResetState();
            }
        }

        // Each record is applied unless IsEquipped is set, then deleted. k-- keeps the index on
        // the slot that shifted down, so the loop empties Coins.
        for (int k = 0; k < Coins.CountNullSafe(); k++)
        {
            ItemRecord record = (ItemRecord)Coins.LookupAt(k);
            if (!record.IsEquipped)
            {
                ApplySpawnRecord(record);
            }
            Coins.DeleteSlot(k);
            k--;
        }
        ReadCommandsReverse();
        for (int l = 0; l < GameScreen.ActorList.CountNullSafe(); l++)
        {
            Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(l);
            // A null or leaving actor is removed at once in low-graphics mode. Otherwise it keeps
            // ticking for RemoveDelay frames. Example: RemoveDelay 3 ticks three more frames and
            // is deleted on the fourth.
            if (actor == null || actor.IsVisible)
            {
                if (GameClient.IsLowGraphics)
                {
                    GameScreen.ActorList.DeleteSlot(l);
                    l--;
                }
                else if (actor == null || actor.RemoveDelay <= 0)
                {
                    GameScreen.ActorList.DeleteSlot(l);
                    l--;
                }
                else
                {
                    actor.RemoveDelay--;
                    actor.AdvanceTicks();
                    // DepthY is refreshed after every tick from the new PositionY plus Gravity.
                    actor.DepthY = actor.PositionY + actor.Gravity;
                }
            }
            else
            {
                actor.AdvanceTicks();
                actor.DepthY = actor.PositionY + actor.Gravity;
                if (actor.Kind == 0)
                {
                    // IdleTicks counts consecutive frames in which a kind-0 actor is not
                    // interactable. At 1000 the actor is marked leaving and removed in later
                    // frames.
                    if (this.IsInteractable(actor))
                    {
                        actor.IdleTicks = 0;
                    }
                    else
                    {
                        actor.IdleTicks++;
                        if (actor.IdleTicks >= 1000)
                        {
                            actor.IsVisible = true;
                        }
                    }
                    // In companion mode, the first non-player kind-0 actor in list order becomes
                    // Companion, and it stays until something else clears it.
                    if (GameScreen.IsCompanionMode && actor != GameScreen.Player && GameScreen.Companion == null)
                    {
                        GameScreen.Companion = actor;
                    }
                }
            }
        }
        for (int m = 0; m < GameScreen.Effects.CountNullSafe(); m++)
        {
            SpriteAnimation animation = (SpriteAnimation)GameScreen.Effects.LookupAt(m);
            if (animation != null)
            {
                animation.AdvanceFrame();
                if (animation.IsFinished)
                {
                    GameScreen.Effects.DeleteSlot(m);
                }
            }
        }
        // Counts only effects that are present, not leaving and not IsActive, which are also the
        // only ones ticked.
        GameScreen.ActiveEffectCount = 0;
        for (int n = 0; n < GameScreen.EffectList.CountNullSafe(); n++)
        {
            ActorBase2 effect = (ActorBase2)GameScreen.EffectList.LookupAt(n);
            // Null or leaving effects are deleted, and n-- revisits the slot that shifted into
            // place.
            if (effect == null || effect.IsVisible)
            {
                GameScreen.EffectList.DeleteSlot(n);
                n--;
            }
            else if (!effect.IsActive)
            {
                GameScreen.ActiveEffectCount++;
                effect.AdvanceTicks();
            }
        }
        // ActionList entries are ticked under the same conditions, but this loop never deletes
        // them.
        for (int num2 = 0; num2 < GameScreen.ActionList.CountNullSafe(); num2++)
        {
            ActorBase2 action = (ActorBase2)GameScreen.ActionList.LookupAt(num2);
            if (action != null && !action.IsVisible && !action.IsActive)
            {
                action.AdvanceTicks();
            }
        }
        if (GameScreen.FocusTimer > 0)
        {
            GameScreen.FocusTimer--;
            // The arrow is cleared only if it is still the bottom ornament, so an ornament set by
            // other code survives.
            if (GameScreen.FocusTimer == 0 && this.BottomOrnament == this.ArrowButton)
            {
                this.BottomOrnament = null;
            }
        }
        // Camera source, in order: manual scroll offsets; actor following when MapState is 0;
        // otherwise the offsets when CameraFocus is null, or else CameraFocus.
        if (GameScreen.IsInitialized)
        {
            GameState.ScrollOrigin.SetPositionRelaxed(GameScreen.MapWidth - GameScreen.RoundIndex, GameScreen.MapHeight - GameScreen.ScrollY, this.IsStateDefeated());
        }
        else if (GameScreen.MapState == 0)
        {
            if (!GameScreen.IsManualAim)
            {
                bool flag = false;
                // Follows the first non-player actor in list order. On map 59 it follows the first
                // kind-1 actor instead, and if there is none, the camera falls back to the player.
                if (GameScreen.FocusTimer > 0 && GameScreen.ActorList.CountNullSafe() > 1)
                {
                    for (int num3 = 0; num3 < GameScreen.ActorList.CountNullSafe(); num3++)
                    {
                        Actor3 candidate = (Actor3)GameScreen.ActorList.LookupAt(num3);
                        if (GameClient.Map.CurrentMapId == 59)
                        {
                            if (candidate.Kind != 1)
                            {
                                continue;
                            }
                            // Places the target at the horizontal centre and about two thirds down
                            // the screen. Example: 480x320 gives X - 240 and Y - 212, since 320 /
                            // 3 is 106 in integer division.
                            GameState.enterSignal.SetTarget(candidate.PositionX - InputRouter.ScaledWidth / 2, candidate.PositionY - InputRouter.ScaledHeight / 3 * 2);
                            flag = true;
                            break;
                        }
                        if (candidate != GameScreen.Player)
                        {
                            GameState.enterSignal.SetTarget(candidate.PositionX - InputRouter.ScaledWidth / 2, candidate.PositionY - InputRouter.ScaledHeight / 3 * 2);
                            flag = true;
                            break;
                        }
                    }
                    // The arrow button is created once, while FocusTimer runs, and becomes the
                    // bottom ornament. Map 59 never gets one.
                    if (this.ArrowButton == null && GameClient.Map.CurrentMapId != 59)
                    {
                        this.ArrowButton = new Unit(Strings.ArrowLabel, 47, this);
                        GameClient.MainGameScreen.BottomOrnament = GameClient.MainGameScreen.ArrowButton;
                        GameClient.MainGameScreen.ArrowButton = FrameRenderer.AlignPosition(GameClient.MainGameScreen.ArrowButton, 0);
                    }
                }
                if (!flag)
                {
                    if (TileMap.MapType == 7)
                    {
                        // Map type 7 puts the player four fifths down the screen instead of two
                        // thirds.
                        GameState.enterSignal.SetTarget(GameScreen.Player.PositionX - InputRouter.ScaledWidth / 2, GameScreen.Player.PositionY - InputRouter.ScaledHeight / 5 * 4);
                    }
                    else
                    {
                        GameState.enterSignal.SetTarget(GameScreen.Player.PositionX - InputRouter.ScaledWidth / 2, GameScreen.Player.PositionY - InputRouter.ScaledHeight / 3 * 2);
                    }
                }
            }
        }
        else if (GameScreen.CameraFocus == null)
        {
            GameState.ScrollOrigin.SetPositionRelaxed(GameScreen.MapWidth - GameScreen.RoundIndex, GameScreen.MapHeight - GameScreen.ScrollY, this.IsStateDefeated());
        }
        else
        {
            GameState.enterSignal.SetTarget(GameScreen.CameraFocus.PositionX - InputRouter.ScaledWidth / 2, GameScreen.CameraFocus.PositionY - InputRouter.ScaledHeight / 3 * 2);
        }
        // Runs on every frame whatever the branch, so the camera keeps easing toward the last
        // target set.
        GameState.ScrollOrigin.AdvanceSettle();
        // An expired boss is cleared along with the bottom ornament.
        if (GameScreen.ActiveBoss != null && GameScreen.ActiveBoss.IsExpired())
        {
            GameScreen.ActiveBoss = null;
            this.BottomOrnament = null;
        }
        // The count is taken before the loop, so entries appended while it runs wait for the next
        // frame. Slot 0 is read and deleted each pass, giving first-in-first-out order, and
        // entries that cannot leave are dropped.
        int pendingCount = GameScreen.EventBundle.CountNullSafe();
        int processed = 0;
        while (processed < pendingCount)
        {
            ActorBase2 pending = (ActorBase2)GameScreen.EventBundle.LookupAt(0);
            if (pending.CanLeave())
            {
                int slot = GameScreen.FindFirstEmptySlot(GameScreen.EffectList);
                if (slot == GameScreen.EffectList.CountNullSafe())
                {
                    GameScreen.EffectList.PushBack(pending);
                }
                else
                {
                    GameScreen.EffectList.ModifyAt(pending, slot);
                }
            }
            GameScreen.EventBundle.DeleteSlot(0);
            processed++;
        }
        GameScreen3.UpdateCounters();
        GameScreen3.IncrementCombo();
        GameScreen.ActionQueueRef.UpdateFrame();
        if (GameScreen.OverlayHook != null)
        {
            GameScreen.OverlayHook.Update();
        }
        if (GameScreen.BackgroundHook != null)
        {
            GameScreen.BackgroundHook.UpdateParticlesAndTiles();
        }
        for (int num7 = 0; num7 < GameScreen.BulletList.CountNullSafe(); num7++)
        {
            SpriteObject bullet = (SpriteObject)GameScreen.BulletList.LookupAt(num7);
            bullet.Age++;
            // Only bullets with BoostAge 0 change phase or expire here. The phase checks need
            // exact equality. Example: MaxAge 60 switches to phase 1 at age 40 and phase 2 at age
            // 50.
            if (bullet.BoostAge == 0)
            {
                if (bullet.Age == bullet.MaxAge / 6 * 4)
                {
                    bullet.Phase = 1;
                }
                if (bullet.Age == bullet.MaxAge / 6 * 5)
                {
                    bullet.Phase = 2;
                }
                // Removed once past MaxAge if more than 20 bullets exist, past 1.5 × MaxAge (90
                // for 60), or at age 100 regardless.
                if ((bullet.Age >= bullet.MaxAge && GameScreen.BulletList.CountNullSafe() > 20) || bullet.Age > bullet.MaxAge + bullet.MaxAge / 2 || bullet.Age >= 100)
                {
                    GameScreen.BulletList.UnlinkItem(bullet);
                    num7--;
                }
            }
        }
        if (GameScreen.BattleMode != 0)
        {
            for (int num8 = 0; num8 < GameScreen.ParticleList.CountNullSafe(); num8++)
            {
                SpriteObject particle = (SpriteObject)GameScreen.ParticleList.LookupAt(num8);
                particle.MoveByVelocity();
                // A particle that drifts past X -10 re-enters near the right edge. Its row is
                // spaced 10 pixels by index plus up to 4 random pixels, and it is then
                // re-randomized.
                if (particle.X < -10)
                {
                    particle.X = InputRouter.ScaledWidth + TrigLookup.RandomWithSign(InputRouter.ScaledWidth / 4);
                    particle.Y = 5 + num8 * 10 + TrigLookup.RandomPositiveNonZeroB(4);
                    particle = GameScreen.RandomizeParticle2(particle);
                }
            }
        }
        if (GameClient.PendingAvatarAction == 1)
        {
            if (GameClient.OverlayDialog == null && GameClient.CurrentScreen == this)
            {
                GameScreen.NoPlayerFrames++;
            }
            if (GameScreen.NoPlayerFrames >= 50)
            {
                GameClient.PendingAvatarAction = 0;
                GameClient.MainGameScreen.Avatar.Engage();
            }
        }
        // Each case fires once per 4000-frame cycle: layers 2, 3, 4 and 1 are switched off at
        // 1000, 2000, 3000 and 3999, and owned items are sent at 2100.
        switch (GameClient.FrameCounter % 4000)
        {
            case 1000:
                SetLayerState(2, false);
                break;
            case 2000:
                SetLayerState(3, false);
                break;
            case 2100:
                GameActionSender.GetInstance().SendOwnedItems(GameScreen.ActorList);
                break;
            case 3000:
                SetLayerState(4, false);
                break;
            case 3999:
                SetLayerState(1, false);
                break;
        }
        // CurrentMapId is used here as a countdown that stops at 0. When it reaches 10, objects
        // are applied and every object layer is sorted.
        if (GamePacketHandler.CurrentMapId > 0)
        {
            // A NewObjectCounter of exactly 1000 also forces objects to be applied, and resets the
            // counter.
            if (TileMap.NewObjectCounter == 1000)
            {
                TileMap.NewObjectCounter = 0;
                GameClient.Map.ApplyObjectsForward();
            }
            GamePacketHandler.CurrentMapId--;
            if (GamePacketHandler.CurrentMapId == 10)
            {
                GameClient.Map.ApplyObjectsForward();
                for (int num9 = 0; num9 < TileMap.ObjectLayers.Length; num9++)
                {
                    TrigLookup.SortRankedAll(TileMap.ObjectLayers[num9]);
                }
            }
        }
        // These flags are the same toggles BuildMenu shows, and each one drives a step on every
        // frame while it is on.
        if (GameScreen.BuyPending)
        {
            this.scoreKeeper.TickTradeFlowA();
        }
        if (GameScreen.HasInfoPanel)
        {
            this.infoPanel.TickHealPhase();
        }
        if (GameScreen.HasCutscene)
        {
            ActorSearch.RunQuaternarySearchStep();
        }
    }
    /// <summary>
    /// Toggle labels use DisablePrefix while a feature is on, so each item names the action it
    /// would take. ModeButton, Slot46, MusicToggle and Slot51 are existing fields that are only
    /// renamed here, so they must be created before this runs.
    /// </summary>
    private ObjectList BuildMenu()
    {
        ObjectList menu = new ObjectList();
        this.ResumeButton = new Unit(Strings.EnablePrefix + Strings.AutoSkillLabel, -36, this);
        if (Actor.AllowAutoSkill)
        {
            this.ResumeButton.Name = Strings.DisablePrefix + Strings.AutoSkillLabel;
            this.ResumeButton.IsChecked = true;
        }
        this.HelpButton = new Unit(Strings.EnablePrefix + Strings.AutoPathLabel, -54, this);
        if (Actor.AllowAutoPath)
        {
            this.HelpButton.Name = Strings.DisablePrefix + Strings.AutoPathLabel;
            this.HelpButton.IsChecked = false;
        }
        if (GameScreen.IsHighQuality)
        {
            this.ModeButton.Name = Strings.DisablePrefix + Strings.HighQualityLabel;
        }
        else
        {
            this.ModeButton.Name = Strings.EnablePrefix + Strings.HighQualityLabel;
        }
        Unit menuItem = new Unit(Strings.MenuLabel, 82, this);
        Unit tradeItem = new Unit(GameScreen.BuyPending ? (Strings.DisablePrefix + Strings.AutoTradeLabel) : (Strings.EnablePrefix + Strings.AutoTradeLabel), 73, this);
        menu.AddEntry(tradeItem);
        Unit playItem = new Unit(GameScreen.HasInfoPanel ? (Strings.DisablePrefix + Strings.AutoPlayLabel) : (Strings.EnablePrefix + Strings.AutoPlayLabel), -121, this);
        menu.SuffixItem(playItem);
        Unit searchItem = new Unit(GameScreen.HasCutscene ? (Strings.DisablePrefix + Strings.ActorSearchLabel) : (Strings.EnablePrefix + Strings.ActorSearchLabel), 4, this);
        menu.AppendNode(searchItem);
        Unit extraItem = new Unit(Strings.ExtraOptionLabel, 47, this);
        menu.IncludeItem(extraItem);
        menu.AddEndNode(menuItem);
        menu.PutItem(this.HelpButton);
        menu.SuffixItem(this.ResumeButton);
        menu.EnlistItem(this.Avatar);
        menu.AddEndNode(this.ModeButton);
        // The exit item defaults to mode 0 and is replaced when the player's ExitMode is nonzero.
        this.ExitButton = new Unit(Strings.DisablePrefix + Strings.ExitLabel, -116, 0, this);
        if (GameScreen.Player.ExitMode != 0)
        {
            this.ExitButton = new Unit(Strings.EnablePrefix + Strings.ExitLabel, -54, 1, this);
        }
        // The options item is added only when HoverIndex is non-negative, and its label follows
        // the player's OptionsMode.
        if (Actor.HoverIndex >= 0)
        {
            this.OptionsButton = new Unit(Strings.DisablePrefix + Strings.OptionsLabel, -118, 1, this);
            if (GameScreen.Player.OptionsMode != 0)
            {
                this.OptionsButton = new Unit(Strings.EnablePrefix + Strings.OptionsLabel, -113, 1, this);
            }
            menu.EnqueueItem(this.OptionsButton);
        }
        menu.AppendNode(this.ExitButton);
        if (GameScreen.BubblesEnabled)
        {
            this.Slot46.Name = Strings.DisablePrefix + Strings.BubblesLabel;
        }
        else
        {
            this.Slot46.Name = Strings.EnablePrefix + Strings.BubblesLabel;
        }
        menu.AppendItem(this.Slot46);
        if (GameScreen.HasPickups)
        {
            this.MusicToggle.Name = Strings.DisablePrefix + Strings.PickupsLabel;
        }
        else
        {
            this.MusicToggle.Name = Strings.EnablePrefix + Strings.PickupsLabel;
        }
        menu.SuffixItem(this.MusicToggle);
        if (GameScreen.InvisibleMode)
        {
            this.Slot51.Name = Strings.DisablePrefix + Strings.InvisibleLabel;
        }
        else
        {
            this.Slot51.Name = Strings.EnablePrefix + Strings.InvisibleLabel;
        }
        menu.AddLast(this.Slot51);
        // The confirm button is appended last, and only when DefaultChannel is nonzero.
        if (GameLauncher.DefaultChannel != 0)
        {
            menu.PushItem(MainMenuScreen.ConfirmButton);
        }
        return menu;
    }
    /// <summary>
    /// Stores both values, with y widened from sbyte to int in AimY.
    /// </summary>
    public static void SetPendingMusic(sbyte x, sbyte y)
    {
        GameScreen.AimX = x;
        GameScreen.AimY = y;
    }
}
