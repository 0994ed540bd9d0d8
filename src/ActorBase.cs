/*
 * Gives map actors a walk toward a target point, along with route, currency, stat and inventory
 * fields and empty drawing and behaviour hooks for subclasses. Each frame runs Actor3's Update,
 * then AdvanceTicks, then UpdateEntity, which leads here to UpdateLogic and then UpdateMovement,
 * where velocity is added to position. MoveTo only stores the target. FollowPath turns the gap to
 * the target into a velocity of at most MoveSpeed per axis and marks the actor as walking
 * (ActionState 1). StopMoving, ResetMotion and SnapToTarget each zero the velocity, but they
 * differ in what they do to ActionState and the target. Drawing reaches Render2 through DrawBody.
 */
using System;
using UnityEngine;

/// <summary>
/// The layer shared by the local player (Actor) and other players' ships (RemoteShip): movement
/// input and routes, currencies and inventory fields, and the per-frame logic, movement and drawing
/// hooks the two override.
/// </summary>
public class ActorBase : Actor3
{
	public bool IsWalkingToTarget;
	public bool IsBlocked;
	public short[] Route;
	public ObjectList GearBonuses = new ObjectList();
	public ObjectList StatDefinitions = new ObjectList();
	/// <summary>
	/// Reset nulls this sequence and zeroes InputIndex in the same step, so the two are always
	/// cleared together.
	/// </summary>
	public short[] InputSequence;
	/// <summary>
	/// An alias of ClanInfo with no storage of its own; writing Model writes ClanInfo.
	/// </summary>
	public ClanProfile2 Model { get { return ClanInfo; } set { ClanInfo = value; } }
	public int JDPLHFEJAMO;
	public int HadPath;
	public int Gems;
	public int Beans;
	public int Coins;
	public int TopUpPoints;
	public bool IsFarMove;
	/// <summary>Stands still; with resetTarget the target point becomes the current position.</summary>
	public virtual void StopMoving(bool resetTarget)
	{
		VelocityX = 0;
		VelocityY = 0;
		// Only the walking state 1 drops back to standing; any other action state is left as it
		// is, including 4, which Actor3.Reset also keeps.
		if (ActionState == 1)
		{
			ActionState = 0;
		}
		// Without resetTarget the old target stays, so the next FollowPath rebuilds a velocity
		// toward it and walking resumes. For example, at (100, 50) with target (140, 50),
		// VelocityX becomes 4 again. With resetTarget, the target equals the position, so the
		// computed velocity is zero.
		if (resetTarget)
		{
			TargetOffsetX = PositionX;
			TargetOffsetY = PositionY;
		}
	}
	public ObjectList Attributes = new ObjectList();
	public ObjectList ItemOptions = new ObjectList();
	/// <summary>
	/// An alias of Clan with no storage of its own.
	/// </summary>
	public ClanProfile Hero { get { return Clan; } set { Clan = value; } }
	public int RouteKind;
	public int RouteVariant;
	public bool IsMoving;
	public int ScoreBudget;
	public int LastSentX;
	public int LastSentY;
	public int SyncCountdown;
	public int SyncCounter;
	public int ExitMode;
	public int OptionsMode;
	public int Companion;
	public int AdvancedLevelPercent;
	public int LevelPercent;
	public string LastMessage;
	public int[] EquippedIds;
	public int[] EquippedSkins;
	public int[] Vitals;
	public int PendingCommand;
	public virtual void ResetAction(bool p0) { }
	public SkillEffect CurrentEffect;
	public long DeathTicks;
	public int Mana;
	public ObjectList Animations = new ObjectList();
	public Unit BottomOrnament;
	public SkillEffect CurrentSkillEffect;
	public int[] SubStats;
	public ObjectList ConfigEntries = new ObjectList();
	public int StatusCode;
	public int Source;
	public int ExpPercent;
	public int PendingExpPercent;
	public short AttackPower;
	public int Experience;
	public int UpgradeLevel;
	public int PrimaryStat;
	public int SecondaryStat;
	public int TertiaryStat;
	public ObjectList BaseAttributes = new ObjectList();
	public bool IsMovingToTarget;
	public ObjectList Entries = new ObjectList();
	public long MJPKEPNABCF;
	public BoatWakeEffect Boat;
	/// <summary>Walks toward the current route point (AdvanceRoute sets it).</summary>
	public virtual void FollowPath()
	{
		// ApplyVelocity clamps each axis to plus or minus MoveSpeed. With MoveSpeed 4, a target 10
		// pixels to the left gives VelocityX -4, and one 3 pixels away gives -3, so the actor
		// lands exactly on the target instead of overshooting.
		ApplyVelocity();
		// Reaching the target gives zero velocity but does not reset ActionState here;
		// Actor3.UpdateState or StopMoving returns a walking actor to 0.
		if (VelocityX != 0 || VelocityY != 0)
		{
			ActionState = 1;
		}
	}
	public Actor3 LFJLNOMCJMK;
	public int NNIKJPJNKBL;
	public bool HasFollower;
	public int JNOMMGLHHPK;
	public virtual void DrawLayer(CustomGuiRenderer p0, int p1) { }
	public virtual void DrawShadow(CustomGuiRenderer p0, int p1) { }
	public virtual void DrawBack(CustomGuiRenderer p0, int p1, int p2) { }
	public virtual void DrawEffectsBehind(CustomGuiRenderer p0) { }
	public virtual void DrawBodyParts(CustomGuiRenderer p0, int p1, int p2) { }
	public virtual void DrawFront(CustomGuiRenderer p0, int p1, int p2) { }
	public virtual void DrawEffectsFront(CustomGuiRenderer p0) { }
	public int Floor;
	public virtual bool IsNearTarget() { return false; }
	public int RouteStep;
	public int RouteId;
	public int InputIndex;
	public long Exp;
	public int ExpLevel;
	public int MainStat;
	public ObjectList Items = new ObjectList();
	public int Party;
	public int JobId;
	public int HpLoss;
	public int StatusId;
	public int HpFull;
	public int HpExtra;
	public int AdvancedLevel;
	public int HpBonus;
	public int HpShield;
	public int FocusId;
	public int PrimaryValue;
	public int PrimaryMax;
	public int PrimaryBonus;
	public int PrimaryStyle;
	public int SecondaryValue;
	public int SecondaryMax;
	public long AccountBalance;
	public int StartX;
	public int StartY;
	public int PathState;
	public virtual void ResetTouch() { }
	public virtual void OnPushedByMonster() { }
	public virtual void OnHitByMonster(int p0) { }
	public int ZoneType;
	public short[] MovePath;
	public short WakeSprite;
	public int Potential;
	public int ClassType;
	public virtual void SetOutfitHead(short p0) { }
	public virtual void SetOutfitBody(short p0) { }
	public virtual void SetOutfitLegs(short p0) { }
	public virtual void SetOutfitExtra(short p0) { }
	public int Season;
	public sbyte MainEnhancement;
	public long DKOLKBILEKF;
	public int Token;
	public long GJBPLJLBGLI;
	public int OutfitImageId;
	public int MountImageId;
	public short[] WakeFrames;
	public sbyte WakeFrameStep;
	public Actor3 FollowTarget;
	public int HopHeight;
	public string Caption;
	/// <summary>
	/// The field holds the same array object as EnemyShooter.FastWalkFrames[0], not a copy, so
	/// changing its elements changes that shared table for every holder.
	/// </summary>
	public int[] WalkFrames = EnemyShooter.FastWalkFrames[0];
	public SpeechBubble Emote;
	public sbyte Depth;
	public bool IsFlipped;
	public int AvatarLook;
	public int OMDHCECPDOF;
	/// <summary>The head and body part ids of a listed character, which its figure is drawn from.</summary>
	public virtual void SetHead(int head) { HeadId = head; }
	public virtual void SetBody(int body) { BodyId = body; }
	public virtual void SetEquipment(short[] p0) { }
	public int TimerFlag;
	public virtual void UpdateEffects(int p0) { }
	public virtual void UpdateEffects() { }
	public virtual void UpdateAttachments() { }
	/// <summary>A listed character at (x, y): its figure (DrawFigure).</summary>
	public virtual void DrawFrame(CustomGuiRenderer canvas, int x, int y, int direction, int frame) { DrawFigure(canvas, x, y, 0, false); }
	public virtual void DrawCaption(CustomGuiRenderer p0, sbyte p1) { }
	public bool IsBackground;
	public bool IsSpawned;
	public bool IsInteractive;
	public virtual void SetEquippedParts(short[] p0) { }
	public int Gender;
	public int ActionCooldown;
	public int AnimationId;
	public virtual void ApplyAnimation(int p0) { }
	public virtual void ApplyCommandMotion() { }
	public virtual void ApplyPose(int p0) { }
	public ObjectList BattleEffects = new ObjectList();
	public virtual void BeginBehavior() { }
	public virtual void CancelAction(bool p0) { }
	public virtual void CancelAutoActions(bool p0) { }
	public int Charges;
	public virtual void CheckCollision() { }
	public int ClimbSpeed;
	public sbyte DefaultPriority;
	public virtual void DrawAccessories(CustomGuiRenderer p0) { }
	public virtual void DrawActor(CustomGuiRenderer p0, int p1) { }
	public virtual void DrawBase(CustomGuiRenderer p0, int p1) { }
	public virtual void DrawBase(CustomGuiRenderer canvas) { }
	public virtual void DrawMiddle(CustomGuiRenderer canvas) { }
	public virtual void DrawTop(CustomGuiRenderer canvas) { }
	public virtual void DrawDeath(CustomGuiRenderer p0, int p1) { }
	public virtual void DrawDeathAlt(CustomGuiRenderer p0, int p1) { }
	public virtual void DrawDeathEffect(CustomGuiRenderer p0, int p1, int p2, int p3) { }
	public virtual void DrawDeathMarker(CustomGuiRenderer p0, int p1, int p2) { }
	public virtual void DrawEffects(CustomGuiRenderer p0) { }
	public virtual void DrawGroundShadow(CustomGuiRenderer p0, int p1) { }
	public int DrawOffsetX;
	public int DrawOffsetY;
	public virtual void DrawOverlay(CustomGuiRenderer p0, int p1, int p2) { }
	public int EffectKind;
	public int FallOffset;
	public int FallX;
	public int FallY;
	public int FlashTicks;
	public short[] FrameIds;
	public int GoalX;
	public int GoalY;
	public int HalfSize;
	public int HomeX;
	public int HomeY;
	public virtual void InitAnimation() { }
	public int InputRunCount;
	public int InputRunLength;
	/// <summary>Whether no blocking tile (1 or -1) lies under the corners of the height x width box centred on x, y.</summary>
	public virtual bool IsAreaFree(int x, int y, int height, int width)
	{
		// Samples the four corners in the order (-w, -h), (+w, -h), (-w, +h), (+w, +h). For x 100,
		// y 60, height 20 and width 30 these are (85, 50), (115, 50), (85, 70) and (115, 70). Only
		// these four cells are read. Note that height comes before width in the parameters.
		for (int i = 0; i < 4; i++)
		{
			// The sign is applied before halving, and C# integer division truncates toward zero,
			// so an odd width such as 31 gives -15 and +15, which is symmetric.
			int tile = GameClient.Map.GetCellValue(x + (i % 2 == 0 ? -width : width) / 2, y + (i < 2 ? -height : height) / 2);
			// Only the cell values 1 and -1 block; every other value, including 0, counts as free.
			if (tile == 1 || tile == -1)
			{
				return false;
			}
		}
		return true;
	}
	public bool IsRecovering;
	public long LastChargeTick;
	public int MaxBudget;
	public ObjectList Observers = new ObjectList();
	public int[] Offsets;
	public int PenaltyTimer;
	public int PendingRefresh;
	public virtual void ProcessCommand() { }
	public virtual void ProcessPendingCommand() { }
	public int RenderBounds;
	/// <summary>
	/// Stops motion but, unlike StopMoving, keeps ActionState and the target, so the next
	/// FollowPath starts walking again.
	/// </summary>
	public virtual void ResetMotion() { VelocityX = 0; VelocityY = 0; }
	public virtual void ResetSelection(bool p0) { }
	public int SavedState;
	public virtual void SetTileState(int p0, int p1) { }
	/// <summary>
	/// Jumps straight to the target and stops; ActionState is not touched, so a walking actor stays
	/// in state 1 until UpdateState sees the zero velocity.
	/// </summary>
	public virtual void SnapToTarget() { PositionX = TargetOffsetX; PositionY = TargetOffsetY; VelocityX = 0; VelocityY = 0; }
	public virtual void StartDefaultAction() { }
	public int StateId;
	public long TargetTicks;
	public virtual void UpdateBounds() { }
	public virtual void UpdateDeath() { }
	/// <summary>Faces the way the actor walks: 0 left, 2 right.</summary>
	public virtual void UpdateFacing() { if (VelocityX < 0) { FacingDirection = 0; } else if (VelocityX > 0) { FacingDirection = 2; } }
	public virtual void UpdateFrame() { }
	public virtual void UpdatePhysics(bool p0) { }
	public virtual void UpdateShadow() { }
	public int VerticalSpeed;
	public int actionMode;
	public short animationKey;
	public int arriveDistance;
	public UnitMovementController child;
	public int columns;
	public int deathEffectFrame;
	public int deathRise;
	public bool deathShown;
	public int deathX;
	public int deathY;
	public int frameDelay;
	public int frameHeight;
	public int frameIndex;
	public int[] frameSequence = EnemyShooter.IdleFrames[0];
	public int frameStep;
	public int[][] frameTable;
	public int frameWidth;
	public int hoverTimer;
	public int idleTicks;
	public int lastValidX;
	public int lastValidY;
	public int liftOffset;
	public ActorBase partner;
	public int variant;
	public virtual void DrawName(CustomGuiRenderer canvas, int x, int y) { }
	public virtual void DrawNameTag(CustomGuiRenderer canvas, int x, int y) { }
	/// <summary>Also drops the route being walked.</summary>
	public override void Reset()
	{
		// The base step zeroes velocity, resets ActionState unless it is 4, and drops both
		// behaviours. The input sequence is cleared only after that.
		base.Reset();
		InputSequence = null;
		InputIndex = 0;
	}
	/// <summary>Actors of this layer are stepped through UpdateLogic.</summary>
	public override void UpdateEntity() { UpdateLogic(); }
	/// <summary>Per-frame logic shared by the player and other ships; subclasses extend it.</summary>
	public virtual void UpdateLogic() { UpdateMovement(); }
	public virtual void ApplyPendingPacket() { }
	/// <summary>Makes (x, y) the point to walk to.</summary>
	public virtual void MoveTo(int x, int y) { TargetOffsetX = x; TargetOffsetY = y; }
	/// <summary>Moves to (x, y) of the given map area; the walk is the same as MoveTo(x, y).</summary>
	public void MoveTo(sbyte area, int x, int y) { MoveTo(x, y); }
	/// <summary>A ship walking to its dock, the map table's point for the boat it stands by (MoveTo).</summary>
	public override void MoveToDock(sbyte area, int x, short y) { MoveTo(area, x, y); }
	public virtual void DecayCharges() { }
	public virtual void UpdateAi() { }
	public virtual void Render2(CustomGuiRenderer canvas) { }
	/// <summary>The player layer draws through Render2.</summary>
	public override void DrawBody(CustomGuiRenderer canvas) { Render2(canvas); }
	public virtual void SnapToTunnel() { }
	public virtual void AdvanceAnimation() { }
	public virtual void BeginPath() { }
	public virtual void RunKindAction() { }
	public virtual void ReleaseHold() { }
	/// <summary>Moves by the current velocity.</summary>
	public virtual void UpdateMovement()
	{
		// Position changes by the full velocity with no tile check, for example from 100 to 104 at
		// velocity 4. Callers use IsAreaFree beforehand if blocking matters.
		PositionX += VelocityX;
		PositionY += VelocityY;
	}
	public virtual void HandleCommand(int remainingTime) { }
}
