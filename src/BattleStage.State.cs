/*
 * Holds a battle stage's shared state and the per-tick routines that drive its attacks. Setup
 * methods such as StartBossPhase, InitializeAttackPhase and FireProjectile set StepLimit, sprites
 * and starting agents. A matching Update method then reads Ticks each frame, advances the agents
 * in the Bullets and Effects lists, and fires effects through GameScreen.FireAimedShot. Most
 * update routines call OnReset only when Ticks has reached StepLimit and their lists are empty, so
 * a stage can outlive its StepLimit while agents finish. Target is the actor that acts and Target2
 * is the actor acted on; IsDead guards every use of them.
 */
using System;
using UnityEngine;

public partial class BattleStage : ActorBase2
{
    /// <summary>
    /// Four groups of three-value entries, with two to five entries per group.
    /// </summary>
    public int[][][] SpawnTable = { new int[][]
    {
      new int[] { 4, -26, -23 },
      new int[] { 1, -10, 20 }
    }, new int[][]
    {
      new int[] { 3, -15, -43 },
      new int[] { 1, 5, -26 },
      new int[] { 3, -28, -4 },
      new int[] { 4, -28, 10 }
    }, new int[][]
    {
      new int[] { 0, -27, -90 },
      new int[] { 3, -27, -76 },
      new int[] { 4, -22, -58 },
      new int[] { 2, -10, -30 },
      new int[] { 1, 0, -14 }
    }, new int[][]
    {
      new int[] { 3, -44, -70 },
      new int[] { 0, -44, -45 },
      new int[] { 4, -36, -21 },
      new int[] { 3, -24, 0 }
    } };

    /// <summary>
    /// Six three-value entries; the last three share the same second and third values.
    /// </summary>
    public int[][] WaveTable = { new int[]
    {
      3,
      -15,
      -35
    }, new int[]
    {
      4,
      -25,
      -32
    }, new int[]
    {
      5,
      -25,
      -27
    }, new int[]
    {
      0,
      -30,
      -20
    }, new int[]
    {
      1,
      -30,
      -20
    }, new int[]
    {
      2,
      -30,
      -20
    } };

    /// <summary>
    /// Holds SteeringAgent items in UpdateFrame9 and UpdateBossAttack but SpriteObject items in
    /// UpdatePlayerState and UpdateTimers, so each routine casts to its own type and only one of
    /// them should fill the list.
    /// </summary>
    public ObjectList Bullets = new ObjectList();

    /// <summary>
    /// SteeringAgent items in UpdateFrame9 and StartBossPhase; DrawSprites6 casts the same entries
    /// to SpriteObject.
    /// </summary>
    public ObjectList Effects = new ObjectList();

    public ObjectList Debris2 = new ObjectList();

    public ObjectList Debris = new ObjectList();

    public short[] FrameIndices = { 0, 50, 75, 100, 20, 110, 30 };

    /// <summary>
    /// Twelve angles 30 degrees apart, covering the full circle from 0 to 330.
    /// </summary>
    public int[] OrbitAngles = { 0, 30, 60, 90, 120, 150, 180, 210, 240, 270, 300, 330 };

    public int Scale3 = 15;

    /// <summary>The actor the stage acts on (first collision entry); Target is the one that acts.</summary>
    public Actor3 Target2;
    /// <summary>
    /// ResetTargets clears this field and the next two, and also sets ComboCount to zero.
    /// </summary>
    public Actor3 FirstAnchor;
    public Actor3 SecondAnchor;
    public Actor3 TertiaryTarget;
    public SpawnInfo Arena;
    public BattleAnimationScript AnimationScript;
    /// <summary>
    /// Read-only alias for AnimationScript.
    /// </summary>
    public BattleAnimationScript Callbacks { get { return AnimationScript; } }
    public bool SoundEnabled;
    public bool HasSpawned;
    public bool Defeated;
    public int StageNumber;
    public int SpawnIndex;
    /// <summary>
    /// The boss routines set this to X + 30 * Score, and DrawSprites6 draws the shadow at anchorX,
    /// anchorY + 5.
    /// </summary>
    public int anchorX;
    public int anchorY;
    public int BaseX;
    public int BaseX2;
    /// <summary>
    /// FireProjectile stores Target's position here, and UpdateFrame9 adds anchorX to it on tick 2.
    /// </summary>
    public int SavedX;
    public int SavedY;
    public int SavedDuration;
    public int CenterX;
    public int CenterY;
    public int TargetX;
    public int TargetY;
    public int Corner2X;
    public int Corner2Y;
    public int Corner3X;
    public int Corner3Y;
    public int OffsetX;
    public int OffsetY;
    public int Angle;
    /// <summary>
    /// Set to 8 on tick 17 and halved after each use, so ticks 17–19 add 8, 4 and 2 to
    /// Target2.Lift.
    /// </summary>
    public int BounceSpeed;
    public int FrameCounter;
    public int FrameCounter2;
    public int VolleyCounter;
    public int ShotCounter;
    public int ComboCount;
    public int spawnCount;
    public int PatternPeriod = 12;
    public int MaxActiveSprites;
    public long SpawnTicks;
    public int[][] Offsets;
    public int[][] AimOffsets;
    public int[][] GridCells;
    public int[] OffsetsX = new int[4];
    public int[] PartOffsetY = new int[4];
    public SteeringAgent LeftWing;
    public SteeringAgent RightWing;
    public int LeftWingAngle;
    public int RightWingAngle;
    public TileSheet[] Shapes;
    /// <summary>
    /// Static, so this and the sprite sheets below are shared by every stage instance.
    /// </summary>
    public static TileSheet[] FrameTable;
    public static int PendingIndex;
    public static int loadQueueIndex;
    public static bool skipIntro;
    public static bool Halted;
    public static TileSheet CachedFrameFirst, CachedFrameSecond, CachedFrameThird, BossSprites, BulletSprites, BoatFrames, CachedFrameSeventh,
        CachedFrameEighth, CachedFrameNinth, CachedFrameTenth, BonusSprites, CachedFrameTwelfth, CachedFrameThirteenth, CachedFrameFourteenth,
        ArrowFrames, ExplosionFrames, PlaneSheet, BombSheet, FlameFrames, SmokeSheet, CloudSheet, BlinkFrames, EnemySprites, CoinSprites,
        BulletSprite, EnemySprite, FrameSetE;

    /// <summary>
    /// Both this helper and BindOwner only forward to Setup.
    /// </summary>
    private void BuildStage() { Setup(this); }
    private void BindOwner(BattleStage stage) { Setup(stage); }

    /// <summary>A homing shot starts at rest, heading the way it faces (Mode 0 is left).</summary>
    private void InitVelocity()
    {
        // Any Mode other than 0 gets angle 0.
        this.Angle = this.Mode == 0 ? 180 : 0;
        this.Speed = 0;
        this.Counter = 0;
    }

    /// <summary>A stage that starts where its acting actor stands.</summary>
    public BattleStage(int priority, int stageNumber, Actor3 target, ObjectList collisions)
        : this(priority, stageNumber, target, collisions, target == null ? 0 : target.X, target == null ? 0 : target.Y)
    {
    }

    /// <summary>
    /// True when any actor chosen by the mask is missing or dead: bit 1 Target, bit 2 Target2,
    /// bit 4 Leader.
    /// </summary>
    public bool IsDead(int mask)
    {
        // Bits are checked independently, so IsDead(3) is true when either Target or Target2 is
        // gone, and IsDead(0) is always false.
        return (mask & 1) != 0 && (this.Target == null || this.Target.IsDead)
            || (mask & 2) != 0 && (this.Target2 == null || this.Target2.IsDead)
            || (mask & 4) != 0 && (this.Leader == null || this.Leader.IsDead);
    }

    /// <summary>
    /// On tick 10 it launches one agent toward Target2. When that agent arrives, the stage jumps to
    /// its point and spawns a homing effect per collided enemy plus random strays. Each homing
    /// effect applies state to its enemy on arrival.
    /// </summary>
    public void UpdateFrame9()
    {
    if (this.Ticks == 2)
    this.SavedX += this.anchorX;

    if (this.Ticks == 10) {
      this.PlaySound(32);
      if (!this.IsDead(2)) {
        this.SetRandomFlag(3, 5, 10, false);
        SteeringAgent shot = new SteeringAgent();
        int dx = this.Target2.PositionX - this.X;
        // Aims at Target2's mid-height: its Y minus half its Size.
        int dy = this.Target2.PositionY - this.Target2.Size / 2 - this.Y;
        shot = this.ComputeFractionK(dx, dy, shot);
        GameScreen.FireAimedShot(12, 1, this.X, this.Y, this.Mode, this.Leader);
        this.Bullets.PushBack(shot);
      }
    }

    // After an unlink the index is stepped back, so the item that slides into slot i is not
    // skipped.
    for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
    {
      SteeringAgent agent = (SteeringAgent) this.Bullets.LookupAt(i);
      agent.CountAndAdvanceThird();
      // When the agent arrives, the stage moves to the agent's position, and every effect below is
      // aimed from there.
      if (agent.StepCount >= agent.Stage) {
        this.X = agent.PosX;
        this.Y = agent.PosY;
        for (int j = 0; j < this.LastCollision.CountNullSafe(); j++) {
          Point3D point = (Point3D) this.LastCollision.LookupAt(j);
          if (point != null) {
          Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
          if (enemy != null) {
            // Tolerance is re-rolled as 8 plus a signed random offset before each agent is built,
            // so each homing shot gets its own value.
            this.Tolerance = 8 + TrigLookup.RandomWithSign(5);
            SteeringAgent hit = new SteeringAgent();
            int hitDx = enemy.PositionX - this.X;
            int hitDy = enemy.PositionY - enemy.Size / 2 - this.Y;
            hit = this.ComputeFractionK(hitDx, hitDy, hit);
            // Behavior records the enemy so the effect loop below knows whom to hit on arrival.
            hit.Behavior = enemy;
            this.Effects.PushBack(hit);
          }
          }
        }
        GameScreen.FireAimedShot(57, 0, this.X, this.Y, this.Mode, this.Leader);
          // The stray count is 8 minus the current bullet count, and the arriving agent is still
          // in the list; with one bullet, 7 strays are added.
          if (this.Effects.CountNullSafe() < 8) {
          for (int k = 0; k < 8 - this.Bullets.CountNullSafe(); k++) {
            this.Tolerance = 8 + TrigLookup.RandomWithSign(5);
            SteeringAgent stray = new SteeringAgent();
            int strayDx = TrigLookup.RandomPositiveNonZeroB(120);
            int strayDy = TrigLookup.RandomPositiveNonZeroB(50);
              stray = this.ComputeFractionK(strayDx, strayDy, stray);
              this.Effects.PushBack(stray);
            }
        }
        // The agent is removed once it arrives, and `continue` skips the rest of this iteration.
        this.Bullets.UnlinkItem(agent);
          i--;
          continue;
        }
    }

    for (int i2 = 0; i2 < this.Effects.CountNullSafe(); i2++)
    {
      SteeringAgent effect = (SteeringAgent) this.Effects.LookupAt(i2);
      effect.CountAndAdvanceThird();
      // The exact-equality check fires only on the arrival step. Strays have no Behavior, so only
      // homing effects apply state.
      if (effect.StepCount == effect.Stage && effect.Behavior != null) {
        GameScreen.FireAimedShot(1, 0, effect.PosX + TrigLookup.RandomPositiveNonZeroB(5), effect.PosY + TrigLookup.RandomPositiveNonZeroB(5), this.Mode, this.Leader);
        this.ApplyTargetState(0, effect.Behavior);
      }

      // An effect lingers 8 steps past arrival and is removed on step Stage + 9.
      if (effect.StepCount > effect.Stage + 8) {
        this.Effects.UnlinkItem(effect);
        i2--;
      }
    }

    // Reaching StepLimit alone does not end the stage; both lists must also be empty.
    if (this.Ticks >= this.StepLimit)
    {
      if (this.Effects.CountNullSafe() == 0 && this.Bullets.CountNullSafe() == 0)
        this.OnReset();
    }
  }

    /// <summary>
    /// Most fields are set only while auto mode is active; otherwise just Arena, SpawnIndex and
    /// Layer are set. The aim point ClipLeft/ClipTop comes from the first waypoint, or from (x, y)
    /// if there are no waypoints. Target and Target2 are both set to owner.
    /// </summary>
    public BattleStage(SpawnInfo spawnInfo, Actor3 owner, int x, int y, ObjectList waypoints)
    {
    this.Arena = spawnInfo;
    this.SpawnIndex = 0;
    this.Layer = 0;
    if (AutoPlayBot.IsAutoModeActive) {
      this.X = x;
      this.Y = y;
      this.Debris2 = waypoints;
      this.Mode = spawnInfo.Facing;
      if (this.Debris2 != null && this.Debris2.CountNullSafe() > 0) {
        SteeringAgent first = (SteeringAgent) this.Debris2.LookupAt(0);
        this.ClipLeft = first.PosX;
        this.ClipTop = first.PosY;
      }
      else {
        this.ClipLeft = x;
        this.ClipTop = y;
      }
      this.Weight = -1;
      this.Target2 = owner;
      this.IsActive = false;
      this.IsVisible = false;
      this.Ticks = -1;
      this.Gravity = 0;
      this.Priority = spawnInfo.Cost;
      this.StageNumber = spawnInfo.Stage;
      this.Seed = spawnInfo.Seed;
      this.Index = spawnInfo.SlotIndex;
      this.Target = owner;
      this.IsFlipped = true;
      this.Direction = 1;
    }
  }

    public void UpdatePlayerState()
    {
    // Ends at StepLimit, or earlier if either Target or Target2 is gone (mask 3).
    if (this.Ticks >= this.StepLimit || this.IsDead(3)) {
      if (this.SoundEnabled)
        AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
      
        // The effect is raised to the top of Target2's lifted sprite: PositionY - Lift - Size / 2.
        if (!this.IsDead(2)) {
        this.ApplyTargetState(2, this.Target2);
        GameScreen.FireAimedShot(19, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Lift - this.Target2.Size / 2, this.Mode, this.Leader);
      }

      // Stops Target by zeroing its velocity and pointing its goal at its own position, then
      // releases the hold.
      if (!this.IsDead(1)) {
        int effectLevel = 0;
        effectLevel = 4;
        GameScreen.FireAimedShot(26, effectLevel, this.Target2.PositionX, this.Target2.PositionY, this.Mode, this.Leader);
        this.Target.VelocityX = 0;
        this.Target.VelocityY = 0;
        this.Target.TargetX = this.Target.PositionX;
        this.Target.TargetY = this.Target.PositionY;
        this.Target.IsHeld = false;
      }

      // The reset runs whichever of the guarded branches above were taken.
      this.OnReset();
    }
    else
    {
      // Target is held on ticks 13–19, 23–25, 29–31 and 35–37, and released in the gaps between
      // them.
      if (this.Ticks > 12 && this.Ticks < 20 || this.Ticks > 22 && this.Ticks < 26 || (this.Ticks > 28 && this.Ticks < 32 || this.Ticks > 34 && this.Ticks < 38))
        this.Target.IsHeld = true;
      else
        this.Target.IsHeld = false;
      if (this.Ticks == 17) {
        this.Target.PositionY = this.Target2.PositionY;
        this.BounceSpeed = 8;
      }

      if (this.Ticks < 20 && this.Ticks >= 17) {
        this.Target2.Lift += this.BounceSpeed;
        this.BounceSpeed /= 2;
      }

      // Runs before the 16–21 block below, so on ticks 20 and 21 that block's 30/25 wins, and tick
      // 22 sets 40/35 further down.
      if (this.Ticks >= 20 && this.Ticks < 26) {
        this.BounceSpeed = 0;
        this.Target2.Lift = 20;
        this.Target.Lift = 15;
      }

      // First hit. Target stands 20 px beside the aim point: with Mode 0 the offset is -20, so
      // PositionX = ClipLeft + 20.
      if (this.Ticks == 10) {
        if (this.SoundEnabled)
          AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
        
        this.SetRandomFlag(5, 5, 10, true);
        int offset = 20;
        if (this.Mode == 0)
          offset = -20;

        this.Target.PositionX = this.ClipLeft - offset;
        this.Target.PositionY = this.ClipTop + this.Target2.Size / 2;
        this.ApplyTargetState(0, this.Target2);
        GameScreen.FireAimedShot(10, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Lift - this.Target2.Size / 2, this.Mode, this.Leader);
        this.SpawnBullets(1, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), this.ClipTop - 20, 2);
      }

      // Runs after the bounce and 20–25 blocks, so on ticks 16–21 these values replace theirs.
      if (this.Ticks >= 16 && this.Ticks < 22) {
        this.Target2.Lift = 30;
        this.Target.Lift = 25;
      }

      // Second hit. ToggleDirection runs first, so the offset sign and Target.Mode follow the new
      // facing.
      if (this.Ticks == 16) {
        if (this.SoundEnabled)
          AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
        
        this.SetRandomFlag(5, 5, 10, true);
        this.ToggleDirection();
        this.Target.Mode = this.Mode;
        int offset = 30;
        if (this.Mode == 0)
          offset = -30;

        this.Target.PositionX = this.ClipLeft - offset;
        this.Target.PositionY = this.ClipTop + this.Target2.Size / 2;
        this.ApplyTargetState(0, this.Target2);
        GameScreen.FireAimedShot(10, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Lift - this.Target2.Size / 2, this.Mode, this.Leader);
        this.SpawnBullets(0, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), this.ClipTop - 20, 2);
      }

      // Third hit. Unlike ticks 10 and 16, there is no SetRandomFlag call here.
      if (this.Ticks == 22) {
        if (this.SoundEnabled)
          AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
        
        this.ToggleDirection();
        this.Target.Mode = this.Mode;
        int offset = 20;
        if (this.Mode == 0)
          offset = -20;

        this.Target.PositionX = this.ClipLeft - offset;
        this.Target.PositionY = this.ClipTop + this.Target2.Size / 2;
        this.ApplyTargetState(0, this.Target2);
        this.Target2.Lift = 40;
        this.Target.Lift = 35;
        GameScreen.FireAimedShot(19, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Lift - this.Target2.Size / 2, this.Mode, this.Leader);
        this.SpawnBullets(1, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), this.ClipTop - 20, 2);
      }

      // Throw. The stage swaps its position with ClipLeft/ClipTop and then launches Target from
      // beside its new spot back toward the old one.
      if (this.Ticks == 28) {
        this.ToggleDirection();
        this.Target.Mode = this.Mode;
        SteeringAgent throwPath = new SteeringAgent();
        int offset = 20;
        if (this.Mode == 0)
          offset = -20;

        int savedTargetX = this.ClipLeft;
        int savedTargetY = this.ClipTop;
        this.ClipLeft = this.X;
        this.ClipTop = this.Y;
        this.X = savedTargetX;
        this.Y = savedTargetY;
        // Example: old X = 100, ClipLeft = 40, Mode 0 (offset -20). After the swap X = 40 and
        // ClipLeft = 100, so throwDx = 100 - 60 = 40.
        int throwDx = this.ClipLeft - (this.X - offset);
        int throwDy = this.ClipTop - this.Y;
        this.Target.PositionX = this.X - offset;
        this.Target.PositionY = this.Y;
        this.Target.Lift = 0;
        this.Target2.Lift = 0;
        // Velocity and goal are read back from throwPath, and the Y velocity is negated.
        this.ComputeFractionK(throwDx, throwDy, throwPath);
        this.Target.VelocityX = throwPath.VelocityX;
        this.Target.VelocityY = -throwPath.VelocityY;
        this.Target.TargetX = throwPath.TargetX;
        this.Target.TargetY = throwPath.TargetY;
      }

      // After the throw, Target is stopped once it comes within Tolerance of its goal.
      if (this.Ticks > 28) {
        int distance = Actor3.Distance(this.Target.PositionX, this.Target.PositionY, this.Target.TargetX, this.Target.TargetY);
        if (distance < this.Tolerance) {
          this.Target.VelocityX = 0;
          this.Target.VelocityY = 0;
          this.Target.TargetX = this.Target.PositionX;
          this.Target.TargetY = this.Target.PositionY;
        }
      }

      for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
      {
        SpriteObject sprite = (SpriteObject) this.Bullets.LookupAt(i);
        sprite.MoveByVelocity();
        if (sprite.Age >= sprite.MaxAge) {
          this.Bullets.UnlinkItem(sprite);
          i--;
        }
      }
    }
  }

  /// <summary>
  /// Each tick ages the trail sprites, drops expired ones, and adds a new 5-tick trail at the
  /// stage's position while Ticks &lt; StepLimit. A trail added at age 0 is deleted on the tick it
  /// reaches age 5, so about five trails exist at once.
  /// </summary>
  private void UpdateTimers() {
    for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
          SpriteObject trail = (SpriteObject) this.Bullets.LookupAt(i);
          trail.Age++;
          if (trail.Age >= trail.MaxAge) {
            this.Bullets.DeleteSlot(i);
            i--;
          }
        }
        if (this.Ticks < this.StepLimit) {
          SpriteObject trail = new SpriteObject(this.X, this.Y);
          trail.MaxAge = 5;
          this.Bullets.PushBack(trail);
        }
        // A single burst at ClipLeft/ClipTop, only on the tick that equals StepLimit.
        if (this.Ticks == this.StepLimit)
        GameScreen.FireAimedShot(25, 4, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
    if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
    this.OnReset();
  }

  /// <summary>
  /// Example: with Score 2, anchorX is 60 px right of X. Both effect agents start above Target, 20
  /// and 15 px higher than its Size.
  /// </summary>
  public void StartBossPhase()
  {
    this.StepLimit = 32;
    this.Tolerance = 18;
    this.Sprite = new TileSheet(467, 3);
    this.Y = this.Target.PositionY;
    this.anchorX = this.X + 30 * this.Score;
    this.BaseX = this.anchorX;
    this.BaseX2 = this.anchorX;
    this.Icon = new TileSheet(441, 7);
    this.Direction = 3;
    int dx = this.anchorX - this.X;
    int dy = 0;
    this.Effects.PushBack(this.ComputeFractionF(dx, dy, new SteeringAgent(), this.X, this.Y - this.Target.Size - 20, this.ClipLeft, this.ClipTop));
    this.Effects.PushBack(this.ComputeFractionF(dx, dy, new SteeringAgent(), this.X, this.Y - this.Target.Size - 15, this.ClipLeft, this.ClipTop));
  }

  public void UpdateBossAttack() {
    // The sound repeats every tick from tick 2 onward while sound is enabled.
    if (this.Ticks >= 2 && this.SoundEnabled)
    AudioManager.PlayEffectSlotShifted(13, AudioManager.MusicVolume);
    // Recomputed each tick, so the anchor follows X and Score.
    this.anchorX = this.X + 30 * this.Score;
    int dx = this.anchorX - this.X;
    // Tick 2 adds two agents offset 8 px up and down; tick 4 adds a centred one.
    if (this.Ticks == 2) {
      this.Bullets.PushBack(this.ComputeFractionF(dx, -8, new SteeringAgent(), this.anchorX, this.Y, this.ClipLeft, this.ClipTop));
      this.Bullets.PushBack(this.ComputeFractionF(dx, 8, new SteeringAgent(), this.anchorX, this.Y, this.ClipLeft, this.ClipTop));
    }

    if (this.Ticks == 4)
    this.Bullets.PushBack(this.ComputeFractionF(dx, 0, new SteeringAgent(), this.anchorX, this.Y, this.ClipLeft, this.ClipTop));

    for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
      SteeringAgent agent = (SteeringAgent) this.Bullets.LookupAt(i);
      agent.CountAndAdvanceThird();
      // Only the first agent in the list triggers the impact effects, and only on its arrival
      // step.
      if (i == 0 & agent.StepCount == agent.Stage) {
        GameScreen.FireAimedShot(123, 3, agent.TargetX, agent.TargetY, this.Mode, this.Leader);
        GameScreen.FireAimedShot(108, 3, agent.TargetX, agent.TargetY, this.Mode, this.Leader);
      }

      // Agents linger 25 steps past arrival before deletion.
      if (agent.StepCount >= agent.Stage + 25) {
        this.Bullets.DeleteSlot(i);
        i--;
      }
    }

    if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
      GameScreen.FireAimedShot(1, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
      this.OnReset();
    }
  }

  public override void OnTimeout()
  {
    this.OnReset();
  }

  /// <summary>
  /// Locks input when the acting actor is the player. It then places Target 30 px right of Target2,
  /// or left when Mode is 2; this routine tests Mode 2, not Mode 0.
  /// </summary>
  public void InitializeAttackPhase()
  {
    if (this.Target == GameScreen.Player)
      GameScreen.SetInputLocked(true);
    
    if (!this.IsDead(3)) {
      this.Target.PositionX = this.Target2.PositionX + 30;
      if (this.Mode == 2)
      this.Target.PositionX = this.Target2.PositionX - 30;
      this.Target.PositionY = this.Target2.PositionY;
    }

    this.Sprite = new TileSheet(4, 20, 20);
    this.Shadow = new TileSheet(8, 40, 47, 40, 47);
    this.Icon = new TileSheet(11, 40, 50);
    // The overlay sheet is assigned only for these two Priority values.
    if (this.Priority == 213 || this.Priority == 272)
    this.Overlay = new TileSheet(316, 44, 47);

    this.StepLimit = 24;
  }

  /// <summary>
  /// Tick 18 fires one effect 45 px ahead. Odd ticks 19–27 then step effects outward: t = 19 gives
  /// -70, t = 21 gives -100, and t = 27 gives (9/2 + 1) * 30 + 40 = -190, mirrored when Mode is 2.
  /// </summary>
  public void UpdateIntroPhase()
  {
    if (this.Ticks == 18) {
      this.PlaySound(15);
      int offset = -45;
      if (this.Mode == 2)
        offset = 45;
      
      GameScreen.FireAimedShot(57, 0, this.X + offset, this.Y + 12, this.Mode, this.Leader);
    }

    if (this.Ticks > 18 && this.Ticks < 28)
    {
      if (this.Ticks == 20 || this.Ticks == 26)
        this.PlaySound(14);
      
      if (this.Ticks % 2 == 1) {
        int offsetX = -40 - ((this.Ticks - 18) / 2 + 1) * 30;
        if (this.Mode == 2)
        offsetX = 40 + ((this.Ticks - 18) / 2 + 1) * 30;
        GameScreen.FireAimedShot(58, 0, this.X + offsetX, this.Y + 30, this.Mode, this.Leader);
        GameScreen.FireAimedShot(59, 0, this.X + offsetX, this.Y + 30, this.Mode, this.Leader);
        this.SetRandomFlag(2, 5, 10, false);
      }
    }

    if (this.Ticks >= this.StepLimit)
    this.OnReset();
  }

  /// <summary>
  /// Waits for StepLimit, calls OnReset, then fires an effect at and applies state 1 to each
  /// collided enemy still found.
  /// </summary>
  private void PlayDefeatEffects() {
    if (this.Ticks < this.StepLimit)
    return;
    
    this.OnReset();
    for (int i = 0; i < this.LastCollision.CountNullSafe(); i++) {
      Point3D point = (Point3D) this.LastCollision.LookupAt(i);
      if (point != null) {
        Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
        if (enemy != null) {
          // Size / 4 * 3 divides first, so Size 10 gives 2 * 3 = 6 as the upper bound of the
          // vertical jitter.
          GameScreen.FireAimedShot(4, 0, enemy.PositionX + TrigLookup.RandomPositiveNonZeroB(15), enemy.PositionY - TrigLookup.RandomWithSign(0, enemy.Size / 4 * 3) - 10, this.Mode, this.Leader);
          this.ApplyTargetState(1, enemy);
        }
      }
    }
  }

  /// <summary>
  /// Moves the stage 30 px toward its facing and 6 px up, then aims one agent (Phase 1) at
  /// ClipLeft/ClipTop. It also remembers where Target stood.
  /// </summary>
  public void FireProjectile()
  {
    this.Sprite = new TileSheet(53, 9, 9);
    this.Shadow = new TileSheet(183, 20, 54);
    this.Tolerance = 24;
    this.StepLimit = 25;
    this.Y -= 6;
    if (this.Mode == 0)
    this.X -= 30;
    else
    this.X += 30;
    int dx = this.ClipLeft - this.X;
    int dy = this.ClipTop - this.Y;
    SteeringAgent projectile = new SteeringAgent();
    projectile = this.ComputeFractionK(dx, dy, projectile);
    projectile.Phase = 1;
    GameScreen.FireAimedShot(1, 0, this.X, this.Y, this.Mode, this.Leader);
    this.Bullets.PushBack(projectile);
    this.SavedX = this.Target.PositionX;
    this.SavedY = this.Target.PositionY;
  }

  /// <summary>
  /// The sprite starts on tick 4 and advances one frame every Direction ticks; with Direction 3
  /// from StartBossPhase, each frame shows for 3 ticks.
  /// </summary>
  public void DrawSprites6(CustomGuiRenderer renderer) {
    if (this.Ticks >= 4 && this.Ticks < this.StepLimit)
    this.Sprite.DrawTop((this.Ticks - 4) / this.Direction % this.Sprite.Columns, this.X - this.Rotation, this.Y, this.Mode, 3, renderer);
    
    if (this.Ticks > 1 && this.Ticks < this.StepLimit - 1 && this.Shadow != null)
    {
      // The shadow changes frame every 2 ticks and is drawn only between tick 2 and StepLimit - 2.
      this.Shadow.DrawTop(this.Ticks / 2 % this.Shadow.Columns, this.anchorX, this.anchorY + 5, this.Mode, 33, renderer);
    }

    for (int i = 0; i < this.Effects.CountNullSafe(); i++)
    {
      SpriteObject marker = (SpriteObject) this.Effects.LookupAt(i);
      // An entry of age 0 draws the Icon, using Phase as the frame and Size as the mode. Older
      // entries draw Overlay when Phase is 0, and Glyph otherwise.
      if (marker.Age == 0)
        this.Icon.DrawTop(marker.Phase, marker.X + this.Score * 5, marker.Y + 4, marker.Size, 3, renderer);
      else if (marker.Phase == 0)
        this.Overlay.DrawTop(marker.Age, marker.X, marker.Y, this.Mode, 3, renderer);
      else
        this.Glyph.DrawTop(marker.Age, marker.X, marker.Y, this.Mode, 3, renderer);
    }
  }

  /// <summary>
  /// Releases Target: clears its hold and lift, unpauses if it is the player, and drops a running
  /// skill. A skill in SkillState 2 also resets the actor. The stage then becomes visible and
  /// active before OnReset.
  /// </summary>
  private void ResetTargets()
  {
    this.FirstAnchor = null;
    this.SecondAnchor = null;
    this.TertiaryTarget = null;
    this.ComboCount = 0;
    if (this.Target != null) {
      this.Target.IsHeld = false;
      this.Target.Lift = 0;
      if (this.Target == GameScreen.Player)
      Actor.IsPaused = false;
      
      if (this.Target.ActiveSkill != null && this.Target.ActiveSkill.IsRunning()) {
        this.Target.ActiveSkill = null;
        if (this.Target.SkillState == 2) {
          this.Target.SkillState = 0;
          this.Target.Reset();
        }
      }
    }

    this.IsVisible = true;
    this.IsActive = true;
    this.OnReset();
  }
}
