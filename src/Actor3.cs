using System;
using UnityEngine;

/// <summary>
/// The base of every object on the map (GameScreen.ActorList): the player, other ships, monsters,
/// creatures and dropped items. It holds position and velocity, id and kind, hit points, body-part
/// ids, animation and drawing state, and the per-frame, draw and hit hooks that subclasses override.
/// Its statics look actors up by (id, kind) and measure distances.
/// </summary>
public class Actor3
{
	public string ItemName;
	public sbyte Kind;
	public int Level;
	public Actor2[] Options;
	public bool IsDead;
	public Boss TargetBoss;
	public bool Enabled;
	public int IconId;
	public string Name;
	public bool IsActive;
	public bool IsRemoved;
	public string Target { get { return Name; } set { Name = value; } }
	public short TemplateId;
	public int Size;
	public int PositionY;
	public int PositionX;
	public sbyte Mode;
	public int Height;
	public sbyte State;
	public Actor3 Leader;
	public int Elevation;
	public int ShakeOffsetY;
	public int HeadId;
	public int BodyId;
	public int HatId;
	public int LegId;
	public int EffectId;
	public int AnimSpeed;
	public int OffsetY;
	public int AnimTimer;
	public int DeltaX;
	public bool IsHeld;
	public bool IsHidden;
	public bool IsLocked;
	public short Identifier;
	public int AnimState;
	public int VelocityX;
	public sbyte Group;
	public bool IsProtected;
	public bool IsVisible;
	public int MaxHp;
	public int TargetOffsetX;
	public int TargetOffsetY;
	public virtual int GetTypeId() { return 0; }
	public short Right;
	public int Lift;
	public ClanProfile Clan;
	public int ActionState;
	public sbyte Direction;
	public static int GreatestCommonDivisor(int a, int b)
	{
		while (b != 0)
		{
			int rest = a % b;
			a = b;
			b = rest;
		}
		return a;
	}
	public int CharacterType;
	public int TargetX { get { return TargetOffsetX; } set { TargetOffsetX = value; } }
	public sbyte Faction;
	public sbyte Team;
	public short Flags;
	public Boss Controller;
	public short Bottom;
	public short Pivot;
	public int TargetY { get { return TargetOffsetY; } set { TargetOffsetY = value; } }
	public sbyte Variant;
	public int Ticks;
	public int Tolerance;
	public int NextState;
	public virtual void SetTop(short top) { Top = top; }
	public ObjectList TradeItems = new ObjectList();
	public short[] PathNodes;
	public sbyte NetworkId;
	public int Duration;
	public int Altitude;
	public virtual void SetLeft(short left) { Left = left; }
	public int VelocityY;
	public bool IsBusy;
	public bool CanMove;
	public bool IsGrabbed;
	public SpawnInfo EquippedItem;
	public bool IsInvisible;
	public int Rank;
	public bool IsFrozen;
	public int Friction;
	public int Slot;
	public int RowIndex;
	public short Left;
	public short Top;
	public int TradeState;
	public int Mp;
	public int MaxMp;
	public bool IsLifted;
	public int WeaponType;
	public int EffectVariant;
	public int ClipLeft;
	public bool Locked;
	public ObjectList ActiveEffects = new ObjectList();
	public virtual void StartAnimation(short p0, int p1) { }
	public ClanProfile2 ClanInfo;
	public int AnimRange;
	public virtual void ResetAnimation() { AnimState = 0; AnimTimer = 0; }
	public int CombatMode;
	public int PkMode;
	public bool IsFlickering;
	public virtual void ApplyEffect(int p0, short p1) { }
	public virtual void ApplyEffect(int p0, short p1, int p2, int p3) { }
	public int APBGMIPCCLK;
	public bool HideAura;
	public bool IsStanceActive;
	public int StanceMode;
	public int EngageState;
	public short OwnerId;
	public int LastY;
	public int Frame;
	public bool IsStopped;
	public int Pose;
	public int Speed;
	public string StatusText;
	public static string[] Pages;
	public string PendingChatText;
	public sbyte StatusType;
	public bool IsDying;
	public int HeightOffset;
	public int PositionIndex;
	public virtual int StartStatusEffect(int p0, int p1) { return 0; }
	public virtual int StartStatusEffect(int p0, int p1, int p2, int p3) { return 0; }
	public int OffsetX;
	public short SkillLevel;
	public int ClipTop;
	public int MenuChoice;
	/// <summary>Starts animation state with the given speed from its first tick.</summary>
	public virtual void SetAnimation(int state, int speed) { AnimState = state; AnimSpeed = speed; AnimTimer = 0; }
	public int TeamId;
	public int SortKey;
	public int EntityType;
	public int Points;
	public sbyte FacingDirection;
	public int BodyHeight;
	public bool IsLeaving;
	public bool IsNotified;
	public int Owner;
	public int Power;
	public string Label;
	public bool IsActing;
	public BoatWakeEffect Renderer;
	public int LastX;
	public bool IsFinished;
	public short ItemId2;
	public int HitPoints;
	public sbyte WakeType;
	public bool CanAct;
	public int CharacterLevel;
	public bool HitFlash;
	public int Amount;
	/// <summary>The speech bubble drawn over the actor.</summary>
	public SpeechBubble ChatBubble;
	/// <summary>The target's own command: another player's actions (chat, friend, party, trade, clan), or an NPC's quest talk.</summary>
	public virtual void OpenInteraction()
	{
		if (Kind == 0 && this != GameScreen.Player)
		{
			GameScreen screen = GameClient.MainGameScreen;
			ObjectList commands = new ObjectList();
			commands.PushBack(screen.Logo);
			commands.PushBack(screen.Minimap);
			commands.PushBack(screen.Lives);
			commands.PushBack(screen.Options);
			commands.PushBack(screen.Dialog);
			GameClient.DefaultMessageBox.OpenStandardMenu(commands, 2, Name);
		}
		else if (Kind == 2)
		{
			for (int i = 0; i < Actor.QuestList.CountNullSafe(); i++)
			{
				((QuestNode)Actor.QuestList.LookupAt(i)).ChooseThirdOption(Identifier);
			}
		}
	}
	public int Shield;
	public int SeaState;
	/// <summary>The actor's portrait in the battle HUD and the info panel: its figure, as DrawFigure draws it.</summary>
	public virtual void DrawAvatar(CustomGuiRenderer canvas, int x, int y, int anchor) { DrawFigure(canvas, x, y, anchor, false); }
	public int ControlType;
	public int StatusFlag;
	public bool IsMarked;
	public static int PageIndex;
	public bool IsDestroyed;
	public virtual void SetBuff(short p0, int p1) { }
	public long StatusValue;
	public static ItemSlot[] Descriptions;
	public int DeltaY;
	public bool IsFalling;
	public static ShipPartInfo[] ItemTexts;
	public int Rarity;
	public static ShipPartInfo[] ShipParts;
	public static ShipPartInfo[] ShipPartTexts;
	public string DisplayName;
	public short[] FrameIndices;
	public virtual void DrawFollower(CustomGuiRenderer p0, int p1, int p2) { }
	public static short[][] PatrolPoints;
	public string Title;
	public int GroupId;
	public BoatWakeEffect Mount;
	public int Stance;
	public virtual void ApplyStatus(int p0, int p1) { }
	public virtual void ApplyStatus(int p0, int p1, int p2, int p3) { }
	public UnitMovementController ActiveSkill;
	public int MonsterCategory;
	public int BOFMJBLFABP;
	public int DJNGHMPFMHG;
	public int FLFLAHCCCGE;
	public int PostCapProgress;
	public int LevelProgress;
	public virtual void DrawAt(CustomGuiRenderer p0, int p1, int p2, int p3, int p4, bool p5) { }
	public bool IsOnScreen() { return IsOnScreen(this); }
	/// <summary>True when the actor's position lies inside the scrolled view.</summary>
	public static bool IsOnScreen(Actor3 actor)
	{
		return actor.PositionX >= GameState.ScrollOrigin.X && actor.PositionX <= GameState.ScrollOrigin.X + InputRouter.ScaledWidth && actor.PositionY >= GameState.ScrollOrigin.Y && actor.PositionY <= GameState.ScrollOrigin.Y + InputRouter.ScaledHeight;
	}
	public GameState Attachment;
	/// <summary>Draws the actor, as GameScreen's actor pass does (Render).</summary>
	public virtual void DrawEffect(CustomGuiRenderer canvas) { Render(canvas); }
	public sbyte Side;
	public virtual void ApplyState(sbyte p0, short p1) { }
	public virtual void ApplyState(short p0, sbyte p1, short p2) { }
	public int ShakeX;
	public int IdleTicks;
	public ObjectList Skills = new ObjectList();
	public int MarkerX;
	public sbyte MarkerY;
	public int Status;
	public int IEJJDLGDDPK;
	public int FarTicks;
	public virtual void SetLeftAlt(short left) { Left = left; }
	public int FocusPriority;
	public int PreviousY;
	public virtual void DrawIcon(CustomGuiRenderer p0, int p1, int p2, int p3) { }
	public virtual void DrawIcon(CustomGuiRenderer p0, int p1, int p2, int p3, int p4) { }
	/// <summary>Draws the figure whose head, body and leg part ids this layout holds in Left, Top and Right.</summary>
	public void DrawIcon(CustomGuiRenderer renderer, int x, int y, int anchor, bool flip) { DrawFigure(renderer, Left, Top, Right, x, y, anchor); }
	/// <summary>The per-frame step (AdvanceTicks).</summary>
	public virtual void Update() { AdvanceTicks(); }
	public int ImageHeight;
	public static LoadedImage ShadowSprite;
	public int PendingAction;
	public UnitMovementController ActiveEffect;
	public int Aggro;
	/// <summary>Auto-fight on this target: the player uses the skill of that hotkey slot.</summary>
	public virtual void UseSlot(int slot) { GameScreen.Player.RefreshSlot(slot, Actor.ActionSlots[Actor.ActiveGroup][slot]); }
	public int AttackMode;
	public bool PNPEFOPHHLG;
	public int AliveState;
	public MenuEntry Species;
	public bool IsRequested;
	public bool IsTriggered;
	public int Role;
	public short CharacterId;
	public short[] Frames;
	public int SkillState;
	public bool IsInvulnerable;
	public int ControlState;
	public int Action;
	public virtual void StartEffect(short p0, int p1, int p2, int p3) { }
	public int MoveState;
	public bool Held;
	public int OKKNEMMJMAC;
	public int SecondaryPoints;
	public int MaxSecondaryPoints;
	public int SpriteIndex;
	public Actor3 Shadow;
	public int ActionTimer;
	public int ScreenX;
	public int ScreenY;
	public virtual void DrawHealthBar(CustomGuiRenderer p0, int p1, int p2) { }
	public virtual void DrawHealthBar(CustomGuiRenderer p0, int p1, int p2, int p3) { }
	public int SyncTimer;
	public virtual bool KJDKLIIADBK() { return false; }
	public int RemoveDelay;
	/// <summary>The per-frame step of every actor on the map (GameScreen calls it for each one).</summary>
	public virtual void AdvanceTicks() { UpdateEntity(); }
	public int DepthY;
	public int Gravity;
	public int X { get { return PositionX; } set { PositionX = value; } }
	public int Y { get { return PositionY; } set { PositionY = value; } }
	public Behavior Behavior { get { return CurrentBehavior; } set { CurrentBehavior = value; } }
	public int SpriteHeight;
	/// <summary>The three ways GameScreen draws an actor: plain, as another player, in full.</summary>
	public void RenderBasic(CustomGuiRenderer canvas) { DrawShadowLayers(canvas); }
	public virtual void Render(CustomGuiRenderer canvas) { DrawBody(canvas); }
	public virtual void DrawShadowLayers(CustomGuiRenderer canvas) { DrawBody(canvas); }
	public virtual void DrawBodyAlt(CustomGuiRenderer canvas) { DrawBody(canvas); }
	public bool MFANHIFMELD;
	public long Gold;
	public int StateCode;
	public int HeadOffset;
	public int BonusHp;
	/// <summary>Draws the actor's head part at (x, y).</summary>
	public virtual void DrawHead(CustomGuiRenderer canvas, int x, int y, int anchor) { DrawPart(canvas, (short)HeadId, x, y, anchor); }
	public virtual void DrawHead(CustomGuiRenderer p0, int p1, int p2) { }
	public int RebirthCount;
	public int OLIFAHOCFIP;
	public virtual void SetTopAlt(short top) { Top = top; }
	public static int[][] TeamSlots;
	/// <summary>A walking actor whose velocity has dropped to zero stands again.</summary>
	public virtual void UpdateState() { if (ActionState == 1 && VelocityX == 0 && VelocityY == 0) { ActionState = 0; } }
	public virtual int GetCategory() { return 0; }
	public int CurrentState;
	public int Money;
	public int LiftY;
	/// <summary>Draws the actor (Render).</summary>
	public virtual void Draw(CustomGuiRenderer canvas) { Render(canvas); }
	public virtual void PlayAnimation(int p0, int p1, int p2) { }
	public virtual void PlayAnimation(int[] frames) { }
	public virtual ObjectList GetSiteQuests() { return null; }
	public static int[][] FormationSlots;
	public long Diamonds { get { return Money; } set { Money = (int)value; } }
	public short Timer;
	public int PushX;
	public int LDEMHGJPFAC;
	public short PartnerId;
	public int InviteState;
	public static short[] LookupTableA;
	public static short[] LookupTableB;
	public static short[] LookupTableC;
	public static short[] LookupTableD;
	public static short[] LookupTableE;
	public virtual void SetAction(int p0, int p1, int p2) { }
	public static string[] RegionNames;
	public int StatValue;
	public sbyte Flag;
	public virtual void RefreshFlag() { }
	public sbyte PvpMode;
	public string Password;
	public virtual void SetTarget(Actor3 target) { CurrentTarget = target; }
	public int MoveMode;
	public virtual void UpdateInfo(short p0, short p1, sbyte p2) { }
	public SpriteAnimation ClanIcon;
	public static short[] INMBAJMFJGL;
	public static short[] LDGHDAFMKOO;
	public static short[] POCIINFBEFM;
	public static short[] LCFHGONMLKH;
	public static short[] HKCKKADCHIO;
	public sbyte TeamSlot;
	public ObjectList Effects = new ObjectList();
	public sbyte FrameSet;
	public int BodyY;
	public virtual bool IsOutOfRange() { return false; }
	/// <summary>The actor owned by the given owner id, or null.</summary>
	public static Actor3 FindByOwnerId(short ownerId) { for (int i = 0; i < GameScreen.ActorList.CountItems(); i++) { Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i); if (actor != null && actor.OwnerId == ownerId) { return actor; } } return null; }
	/// <summary>Puts the actor at (x, y) and makes that its target too.</summary>
	public void SetPositionAndTarget(int x, int y) { PositionX = x; PositionY = y; TargetOffsetX = x; TargetOffsetY = y; }
	public virtual bool IsInParty() { return false; }
	public int SavedMode;
	public virtual void ReceiveHotkey(int p0) { }
	public static LoadedImage DeathSprite;
	public int LeaderId;
	public int Score;
	public virtual bool IsImmune() { return false; }
	public virtual bool IsAttackable() { return false; }
	public static void DrawImage(CustomGuiRenderer p0, int p1, int p2, int p3, int p4, int p5) { }
	public static LoadedImage EmptySlotImage;
	public sbyte FacingMode;
	public sbyte ObjectId;
	/// <summary>Sets the velocity toward the target offset, at most MoveSpeed per axis.</summary>
	public virtual void ApplyVelocity()
	{
		VelocityX = Math.Max(-MoveSpeed, Math.Min(MoveSpeed, TargetOffsetX - PositionX));
		VelocityY = Math.Max(-MoveSpeed, Math.Min(MoveSpeed, TargetOffsetY - PositionY));
	}
	public bool IsDefeated;
	public bool IsControllable;
	public int HpBarPercent;
	public int PostCapLevel;
	public virtual void DrawPanelExtras(CustomGuiRenderer p0, int p1, int p2) { }
	/// <summary>Sets both speeds from their unscaled values, scaled up by the game speed (GameClient.UpdateScrollOffset
	/// divides the old scale out before it calls this).</summary>
	public virtual void SetScaledSpeeds(int moveSpeed, int speed) { SetSpeeds(moveSpeed * (100 + GameClient.ScrollOffset) / 100, speed * (100 + GameClient.ScrollOffset) / 100); }
	public Behavior CurrentBehavior;
	public short FrameId;
	public sbyte FrameVariant;
	public bool HasSyncData;
	public short SyncX;
	public short SyncY;
	public bool IsMuted;
	public virtual void DrawStatusIcons(CustomGuiRenderer p0) { }
	public int FadeTimer;
	public int ServerX;
	public int ServerY;
	public bool IsRevealed;
	public virtual void MoveToDock(sbyte p0, int p1, short p2) { }
	public sbyte SubState;
	public sbyte StateFlag;
	public sbyte ExtraState;
	public sbyte ExtraFlag;
	public virtual bool IsExpired() { return false; }
	public int ChaseDuration;
	public virtual bool IsTeammate() { return false; }
	public virtual void DrawStatusBar(CustomGuiRenderer p0, int p1, int p2) { }
	public virtual void DrawTitle(CustomGuiRenderer p0) { }
	public bool PositionChanged;
	public Actor3 MoveTarget;
	public virtual bool IsInvalid() { return false; }
	public sbyte ModeLevel;
	public sbyte ModeExtra;
	public int ActorName;
	public short AttributeValue;
	public virtual void ApplyAttributeValue(short p0) { }
	public virtual void DrawInfoPanel(CustomGuiRenderer p0, int p1, int p2) { }
	public int FollowTimer;
	public bool KnockedDown;
	public sbyte TeamIndex;
	public virtual void PlayEffect(short p0, short p1) { }
	public int BaseValue;
	public int BonusValue;
	public short Look;
	public virtual void SetOutfit(short p0) { }
	public virtual void SetAccessory(int p0) { }
	/// <summary>The equipped items keyed by slot.</summary>
	public NamedTable EquippedItems = new NamedTable();
	public virtual void SetEquipmentIds(short[] p0) { }
	public short MountId;
	/// <summary>A press on the target in the world: an NPC's talk opens at once, while another player only becomes the target; its actions open on a release (the target frame, the enemy list), as a menu opened on the press would be shut by the release that follows.</summary>
	public virtual void OnTargeted() { if (Kind != 0) OpenInteraction(); }
	public bool IsKnockedDown;
	public virtual void DrawInfo(CustomGuiRenderer p0, int p1, int p2) { }
	public virtual void StopAction() { }
	/// <summary>Draws the actor (Render).</summary>
	public virtual void Paint(CustomGuiRenderer canvas) { Render(canvas); }
	public short LastPower;
	public long NoticeTime;
	public string NoticeText;
	public bool NoticePending;
	public short LastSkillId;
	public int BodyType;
	public static LoadedImage MonsterBodySprite;
	public virtual void LoadImage() { }
	public Actor3 FocusTarget;
	public virtual void DrawStatus(CustomGuiRenderer p0) { }
	public int Type;
	public int BossHp;
	public virtual void RefreshQuestMarker() { }
	public int Avatar { get { return OLIFAHOCFIP; } set { OLIFAHOCFIP = value; } }
	public sbyte StatusLevel;
	public sbyte StatusExtra;
	public sbyte StatusAux;
	public virtual ObjectList GetSiteQuestsB() { return null; }
	public long UpdatedAt;
	public int Width;
	public bool WasHit;
	public virtual void ApplyKnockback() { }
	public int PushY;
	public int TradeId;
	public string TradeName;
	public virtual void SetCurrentValue(short p0) { }
	public virtual void SetMaxValue(int p0) { }
	public virtual void SetGemSlots(short[] p0) { }
	public virtual void SetGemSlotsAlt(short[] p0) { }
	public virtual void SetExtraValue1(short p0) { }
	public virtual void SetExtraValue2(short p0) { }
	public virtual void SetExtraValue3(short p0) { }
	public virtual void SetExtraValue4(short p0) { }
	/// <summary>The server placed the actor: it stays at its new position instead of walking back to its old target.</summary>
	public virtual void ApplyPosition() { SetPositionAndTarget(PositionX, PositionY); }
	public long Seed;
	public virtual void OnEffectAnchored() { }
	public bool Active;
	public int GEAJAOBBKPA;
	public string JEMJKBBNBAN;
	public static void DrawTerrainImage(CustomGuiRenderer p0, int p1, sbyte p2, int p3, int p4, int p5) { }
	public virtual void StopAttack() { }
	public virtual void SetStat(short p0, int p1) { }
	public sbyte StatPrimary;
	public sbyte StatSecondary;
	public int StatTertiary;
	public int FlagParam1;
	public int FlagParam2;
	public virtual void RefreshEffects() { }
	public int PassThrough;
	public long StatusTime;
	public int StatType;
	public int StatLevel;
	public int StatAmount;
	public static int RegionIndex;
	public SpriteAnimation Animation;
	public virtual void UpdateStat(short p0) { }
	public sbyte PositionState;
	public sbyte PvpSubMode;
	public sbyte PvpLevel;
	public sbyte PvpFlag;
	public sbyte PvpRank;
	public virtual void ApplyStat(short p0, short p1) { }
	public int Capacity;
	public int MaxEnergy;
	public int Energy;
	public short PlayerId;
	public short LastPlayerId;
	public long DropTime;
	public string PlayerName;
	public bool IsPickedUp;
	public int ClassId;
	public int DeathTimer;
	public short ShipId;
	public virtual void SetShipType(sbyte p0) { }
	public int CostumeId;
	public int CostumeColor;
	public string GuildName;
	public string GuildRole;
	public int VipLevel;
	public virtual void ResetPosition() { }
	public bool IsInfoLoaded;
	public virtual void UpdateSprite() { }
	public virtual void SetHatPart(short hat) { HatId = hat; }
	public virtual void SetArmorPart(short p0) { }
	public virtual void SetWingPart(short p0) { }
	public virtual void SetMountPart(short mount) { MountId = mount; }
	public sbyte Layer;
	public int PrimaryIndex;
	public int SecondaryIndex;
	public virtual void IGAGOIHEEBC() { }
	public virtual int EndStatusEffect(short p0) { return 0; }
	public int BobOffset;
	public virtual void DrawHull(CustomGuiRenderer p0) { }
	public int Grade;
	public long LastUpdateTime;
	public Actor3 PendingTarget;
	public short[] PendingPath;
	/// <summary>The skill instance this actor uses.</summary>
	public SpawnInfo Spawn;
	public virtual void UpdateName() { }
	public int SpawnEffectId;
	public virtual bool CanDie() { return false; }
	public long DeathTime;
	public sbyte Tier;
	public bool IsReady;
	public virtual void RefreshName() { }
	public int AuraLevel;
	public virtual bool IsBoss() { return false; }
	public bool IsTimerActive;
	public long TimerEnd;
	public short EntityId;
	public int[] ActionFrames;
	public UnitMovementController ActiveBehavior;
	public Actor3 AimView;
	public virtual void ApplyOptions(short[] p0) { }
	public virtual void ApplyTileEffect(int p0, int p1) { }
	public int AttackCooldown;
	public int AttackCounter;
	public virtual void OnMoveDequeued() { }
	public virtual void BNDBJLLCCBO() { }
	public virtual void BeginAttackAnimation() { }
	public int BobPhase;
	public int BobSpeed;
	public int BoundsHeight;
	public int BoundsWidth;
	public long CCFLAPFDHDJ;
	public string ConfirmText;
	public int CurrentFrame;
	public UnitMovementController CurrentMove;
	public Actor3 CurrentTarget;
	public int RespawnSeconds;
	public int DOJIFPPFJIO;
	public virtual void DrawDyingBody(CustomGuiRenderer p0, int p1, int p2, int p3) { }
	public virtual void DrawDyingEffect(CustomGuiRenderer p0, int p1, int p2) { }
	public int DrawOffset;
	public int ECEIPBEDPHJ;
	public int AnimStep;
	public ObjectList FCAOKEAHBHH = new ObjectList();
	public virtual SeriesAverager FindRangedTarget() { return null; }
	public int FrameIndex;
	public int PeriodicShotMode;
	public int DrawnCellHeight;
	public virtual bool HCDKPGKJLLC() { return false; }
	public int FrameRowCount;
	public virtual void HGICEJCPNNB() { }
	public virtual void IHEDEGGBCNH() { }
	public int[] IdleFrames = EnemyShooter.IdleFrames[0];
	public bool IsConfigured;
	/// <summary>True when a box of the given size centred on x and standing on y overlaps the scrolled view.</summary>
	public virtual bool IsInView(int x, int y, int width, int height)
	{
		return x + width / 2 >= GameState.ScrollOrigin.X && x - width / 2 <= GameState.ScrollOrigin.X + InputRouter.ScaledWidth && y >= GameState.ScrollOrigin.Y && y - height <= GameState.ScrollOrigin.Y + InputRouter.ScaledHeight;
	}
	public bool IsPickingUp;
	public sbyte ItemType;
	public int DrawnCellWidth;
	public virtual void OnResetState() { }
	public int MonsterKind;
	public int InitialY;
	public int LastPositionY;
	public virtual void LoadSprites() { }
	public virtual void MCDNJHJJCAC(int p0) { }
	public int MECGGIHIINI;
	public int MaxAmount;
	public ObjectList MoveQueue = new ObjectList();
	/// <summary>Distance moved per frame while walking.</summary>
	public int MoveSpeed = 4;
	public bool NCBKEBPAOMJ;
	public int MoveDelay;
	public int NIPDAHLNEGN;
	public int BehaviorFrame;
	public virtual void OnUnusedE() { }
	public int OriginX;
	public int OriginY;
	public string OwnerName;
	public ObjectList AppliedEffects = new ObjectList();
	public Actor3 PlayerState;
	public short Quantity;
	public int ReturnX;
	public int ReturnY;
	public virtual void SetOffsetX(short offset) { OffsetX = offset; }
	public virtual void SetOffsetY(short offset) { OffsetY = offset; }
	/// <summary>Sets the walking step and the second speed value.</summary>
	public virtual void SetSpeeds(int moveSpeed, int speed) { MoveSpeed = moveSpeed; Speed = speed; }
	public virtual void SetupTrail(SeriesAverager p0) { }
	public int ShakeOffsetX;
	public int SortOffset;
	public int SortY;
	public long SpawnTime;
	public int SpriteId;
	public int StunTicks;
	public int TileMode;
	public virtual void UpdateAnimation() { }
	public virtual void UpdateHealthBar() { }
	public virtual void UpdateTimers() { }
	public int ViewRange;
	/// <summary>Draws this actor's figure (head, body and leg parts) at (x, y).</summary>
	public void DrawFigure(CustomGuiRenderer renderer, int x, int y, int anchor, bool flip) { DrawFigure(renderer, (short)HeadId, (short)BodyId, (short)LegId, x, y, anchor); }
	/// <summary>Draws a figure from its leg, body and head part ids, back to front. Each part's first
	/// frame gives the image id and its offset from (x, y); parts not loaded yet are skipped.</summary>
	public static void DrawFigure(CustomGuiRenderer renderer, short head, short body, short leg, int x, int y, int anchor)
	{
		DrawPart(renderer, leg, x, y, anchor);
		DrawPart(renderer, body, x, y, anchor);
		DrawPart(renderer, head, x, y, anchor);
	}

	private static void DrawPart(CustomGuiRenderer renderer, short partId, int x, int y, int anchor)
	{
		SlotTable part = StaticDataTables.GetOrCreateEntry12(partId);
		if (part.Slots == null || part.Slots.Length == 0)
		{
			return;
		}
		NumericRecord frame = part.Slots[0];
		SeriesAverager image = ImageResources.LoadImageById(frame.ShortValue, ImageResources.CharPartSmallPath, 10000);
		if (image.Series != null)
		{
			renderer.DrawSpriteScaled(image.Series, x + frame.FirstSbyteValue, y + frame.SecondSbyteValue, anchor);
		}
	}
	public virtual void DrawBody(CustomGuiRenderer renderer, int x, int y) { }
	public virtual void DrawBody(CustomGuiRenderer renderer, int offset) { }
	public virtual void AddEffect(int kind, short duration) { }
	/// <summary>The actor on the map with this id and kind, or null.</summary>
	public static Actor3 Find(short id, sbyte kind) { for (int i = 0; i < GameScreen.ActorList.CountItems(); i++) { Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i); if (actor != null && actor.Identifier == id && actor.Kind == kind) { return actor; } } return null; }
	/// <summary>The first actor on the map with this id, of any kind, or null.</summary>
	public static Actor3 Find(short id) { for (int i = 0; i < GameScreen.ActorList.CountItems(); i++) { Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i); if (actor != null && actor.Identifier == id) { return actor; } } return null; }
	/// <summary>Length of the vector (dx, dy), by integer square root.</summary>
	public static int Distance(int dx, int dy) { return GeometryStringUtilities.IntegerSqrtHalf(dx * dx + dy * dy); }
	public static int Distance(int x1, int y1, int x2, int y2) { return Distance(x1 - x2, y1 - y2); }
	public virtual Unit GetInfoText() { return null; }
	public virtual Unit GetPortrait() { return null; }
	public virtual Unit PrimaryCommand() { return SharedState.PrimarySlot; }
	public virtual Unit SecondaryCommand() { return null; }
	/// <summary>Shows the text in the speech bubble over the actor's head (GameScreen draws each actor's
	/// ChatBubble), set up as SelectionScreen.ShowLeftText sets a side's bubble.</summary>
	public virtual void Say(string text, bool autoClose)
	{
		if (ChatBubble == null)
		{
			ChatBubble = new SpeechBubble();
		}
		ChatBubble.SetLongText(text, autoClose);
		ChatBubble.SetPivot(PositionX, PositionY - Size);
	}
	public virtual void Respawn(Actor3 killer) { }
	public virtual void OnLaunch(int remainingTime) { }
	public virtual void ResetState() { }
	public virtual void OnAttach(CustomGuiRenderer renderer) { }
	public virtual void ApplyPush() { }
	public virtual void UpdateBeingHeld() { }
	public virtual void QueueMove(SpawnInfo order, ObjectList route) { }
	public virtual int GetKind() { return 0; }
	public virtual void BeginAttack(SpawnInfo order, ObjectList route) { }
	public virtual void NotifyHit(int remainingTime) { }
	public virtual void OnStruckBy(Actor3 attacker) { }
	public virtual void DrawBody(CustomGuiRenderer renderer) { }
	public virtual void UpdateEntity() { }
	public virtual void UpdateSway() { }
	/// <summary>Whether the actor is to be drawn this frame; by default, whether it is on screen.</summary>
	public virtual bool IsInsideFitShortZeroAlt() { return IsOnScreen(this); }
	public virtual void ApplySpawnSettings(MenuEntry entry) { }
	public virtual void AdvanceAnimationFrame() { }
	public virtual void DrawCreature(CustomGuiRenderer canvas) { }
	public virtual void AddEffect(SkillEffect effect) { }
	public virtual void ApplyMove(SpawnInfo move, ObjectList targets) { BeginAttack(move, targets); }
	public virtual void AttachToTrack(SkillEffect effect) { }
	public virtual void SpawnHitEffect(sbyte effectKind, short effectId, short duration) { }
	/// <summary>Stops the actor: no motion, no action (a dead actor stays dead) and no running behaviour.</summary>
	public virtual void Reset()
	{
		VelocityX = 0;
		VelocityY = 0;
		if (ActionState != 4)
		{
			ActionState = 0;
		}
		ActiveBehavior = null;
		CurrentBehavior = null;
	}
	public virtual void SetState(sbyte state) { }
}
