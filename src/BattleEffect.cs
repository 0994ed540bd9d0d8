/*
 * Attaches one timed visual status effect to a target actor and animates it from the effect type
 * stored in Priority. The constructor picks a tile sheet and a vertical offset from the target's
 * Size, and for some types it seeds a list of particle objects. AdvanceTicks updates counters and
 * particles once per tick, and DrawEffect renders the current state at the target's position. Both
 * methods branch on Priority, so a new effect type needs matching cases in the constructor,
 * AdvanceTicks and DrawEffect.
 */
using UnityEngine;

public class BattleEffect : ActorBase2 {
	public const sbyte Stun = 1;
	public const sbyte Bleed = 2;
	public const sbyte AttackDown = 3;
	public const sbyte DefenseDown = 4;
	public const sbyte Blind = 5;
	public const sbyte Shock = 6;
	public const sbyte Burn = 7;
	public const sbyte Root = 8;
	public const sbyte ManaDrain = 9;
	public const sbyte Poison = 10;
	public const sbyte Clone = 11;
	public const sbyte Whirlwind = 12;
	public const sbyte AuraSmall = -1;
	public const sbyte AuraLarge = -2;
	public const sbyte Spark = 15;
	public const sbyte Glow = 18;
	/// <summary>
	/// Vertical offset from the target's PositionY, mostly derived from -target.Size so the effect
	/// sits near the top of the target; Bleed also moves it downward each tick.
	/// </summary>
	private int offsetY;
	private int offsetX;
	private short duration;
	/// <summary>
	/// Row 0 holds the horizontal spread of the two clone copies per animation step, with -1
	/// meaning draw nothing; row 1 holds the matching tile frame.
	/// </summary>
	private int[][] cloneFrames;
	private int[] emitterFrames;
	private SpriteObject emitter;
	private int stepCounter;
	/// <summary>
	/// Per-effect particles whose X and Y are mostly offsets added to the target's position at draw
	/// time.
	/// </summary>
	private ObjectList particles = new ObjectList();
 
	public BattleEffect(Actor3 target, short effectType, short effectDuration) {
		Target = target;
		Priority = effectType;
		// Seed stores the server time at creation, and remaining life is measured from it in steps
		// of 100 server-time units.
		Seed = GameClient.LastServerTime;
		duration = effectDuration;
		switch (Priority) {
		case AuraSmall:
			Sprite = new TileSheet(155, 21, 28);
			offsetY = -target.Size + 12;
			Delay = -1;
			break;

		case AuraLarge:
			Sprite = new TileSheet(156, 26, 50);
			offsetY = -target.Size + 20;
			Delay = -1;
			break;

		case Blind:
			Sprite = new TileSheet(157, 10, 10);
			offsetY = -target.Size + 3;
			for (int i = 0; i < 2; i++) {
				SpriteObject particle = new SpriteObject();
				particle.X = -5;
				if (i == 1) {
					particle.X = 5;
				}
				particle.Y = offsetY;
				// Phases 0 and 2 start the two particles on different animation frames.
				particle.Phase = i * 2;
				particles.PushBack(particle);
			}
			break;

		case Stun:
			// Keeps the target's current Mode in SavedMode before the stun effect starts.
			Target.SavedMode = Target.Mode;
			Sprite = new TileSheet(158, 25, 12);
			offsetY = -target.Size + 3;
			break;

		case Spark:
			Sprite = new TileSheet(398, 19, 19);
			offsetY = -target.Size + 1;
			break;

		case Glow:
			Sprite = new TileSheet(400, 3);
			offsetY = -target.Size;
			break;

		case Bleed:
			Sprite = new TileSheet(162, 10, 20);
			offsetY = -target.Size + 35;
			offsetX = TrigLookup.RandomPositiveNonZeroB(8);
			DeltaY = 2;
			break;

		case AttackDown:
			InitAttackDown ();
			break;

		case DefenseDown:
			InitDefenseDown ();
			break;

		case Burn:
			Sprite = new TileSheet(160, 9, 14);
			offsetY = -target.Size / 2;
			// The count is drawn once, and each particle gets a frame strip start (Phase, a
			// multiple of 3), a lifetime (MaxAge) and a Size; particles with Size 0 are not drawn.
			for (int count = TrigLookup.RandomWithSign(2, 5), i = 0; i < count; i++) {
				SpriteObject particle = new SpriteObject(TrigLookup.RandomPositiveNonZeroB(10), offsetY + TrigLookup.RandomPositiveNonZeroB(15));
				particle.MaxAge = TrigLookup.RandomWithSign(6, 10);
				particle.Phase = TrigLookup.RandomWithSign(3) * 3;
				particle.Size = TrigLookup.RandomWithSign(3);
				particles.PushBack(particle);
			}
			break;

		case ManaDrain:
			Sprite = new TileSheet(163, 28, 31);
			break;

		case Poison:
			Sprite = new TileSheet(164, 19, 19);
			offsetY = -target.Size;
			break;

		case Root:
			Sprite = new TileSheet(170, 32, 24);
			Delay = -1;
			break;

		case Shock:
			Sprite = new TileSheet(122, 16, 12);
			for (int i = 0; i < 3; i++) {
				// These particles store absolute positions that include Target.PositionX and
				// PositionY.
				SpriteObject particle = new SpriteObject(Target.PositionX + TrigLookup.RandomPositiveNonZeroB(20), Target.PositionY - TrigLookup.RandomWithSign(Target.Size + 10));
				particle.Phase = TrigLookup.RandomWithSign(3);
				particles.PushBack(particle);
			}
			break;

		case Clone:
			Sprite = new TileSheet(350, 25, 44);
			cloneFrames = new int[][] {
				new[] {
					0,
					0,
					2,
					2,
					6,
					6,
					12,
					12,
					-1,
					-1,
					-1,
					-1
				},
				new[] {
					0,
					0,
					1,
					1,
					1,
					1,
					2,
					2,
					0,
					0,
					0,
					0
				}
			};
			break;

		case Whirlwind:
			// The emitter starts at the target's origin and moves upward at 15 per tick while
			// drifting left at 4.
			emitter = new SpriteObject(0, 0);
			emitter.VelocityX = -4;
			emitter.VelocityY = -15;
			Sprite = new TileSheet(220, 9, 9, 4);
			emitterFrames = new[] {
				4,
				7,
				5,
				7
			};
			break;

		default:
			break;
		}
	}
 
	public override void AdvanceTicks () {
		// Example: with duration 50 and Seed 1000, a LastServerTime of 6000 gives 5000 / 100 = 50,
		// so the effect is treated as expired, IsVisible is set and no further update runs.
		if ((GameClient.LastServerTime - Seed) / 100L >= duration) {
			IsVisible = true;
			return;
		}
		switch (Priority) {
		case Bleed:
			stepCounter++;
			// Once stepCounter reaches StepLimit, a new drop starts when RandomWithSign(20)
			// returns 0, or in any case once the counter passes StepLimit + 15; the reset picks a
			// new X offset and resets the height and the limit.
			if (stepCounter >= StepLimit) {
				if (TrigLookup.RandomWithSign(20) == 0 || stepCounter > StepLimit + 15) {
					offsetX = TrigLookup.RandomPositiveNonZeroB(8);
					offsetY = -Target.Size + 35;
					StepLimit = TrigLookup.RandomWithSign(8, 14);
					stepCounter = 0;
				}
			}
			// During the first 6 steps of a drop it stays in place and only its frame changes;
			// after that it slides down by DeltaY per tick.
			if (stepCounter < 6) {
				break;
			}
			offsetY += DeltaY;
			break;

		case Burn:
			// New flames spawn only while fewer than 4 particles exist, which limits how many
			// particles are present at a spawn.
			if (TrigLookup.RandomWithSign(3) == 0 && particles.CountNullSafe() < 4) {
				int count = TrigLookup.RandomWithSign(1, 4);
				for (int i = 0; i < count; i++) {
					SpriteObject particle = new SpriteObject(TrigLookup.RandomPositiveNonZeroB(10), offsetY + TrigLookup.RandomPositiveNonZeroB(15));
					particle.MaxAge = TrigLookup.RandomWithSign(6, 10);
					particle.Phase = TrigLookup.RandomWithSign(3) * 3;
					particle.VelocityY = -TrigLookup.RandomWithSign(2);
					particle.Size = TrigLookup.RandomWithSign(3);
					particles.PushBack(particle);
				}
			}
			for (int i = 0; i < particles.CountNullSafe(); i++) {
				SpriteObject particle = (SpriteObject)particles.LookupAt(i);
				particle.MoveByVelocity();
				if (particle.Age > particle.MaxAge) {
					// Unlinking shifts later items down one slot, so i is decremented to avoid
					// skipping the next particle.
					particles.UnlinkItem(particle);
					i--;
				}
			}
			break;

		case AttackDown:
		case DefenseDown:
			for (int i = 0; i < particles.CountNullSafe(); i++) {
				SpriteObject particle = (SpriteObject)particles.LookupAt(i);
				particle.MoveByVelocity();
				// A falling particle that reaches Y 0 is held there and its Phase is incremented
				// on each later tick; at Phase 2 a new particle is launched from offsetY, and once
				// Phase is 5 the next update removes it.
				if (particle.Y >= 0) {
					if (particle.Phase < 5) {
						particle.Y = 0;
						particle.Phase++;
						if (particle.Phase == 2) {
							SpriteObject next = new SpriteObject(0, offsetY);
							next.VelocityY = 2;
							particles.PushBack(next);
						}
					} else {
						particles.UnlinkItem(particle);
						i--;
					}
				}
			}
			break;

		case Shock:
			if (TrigLookup.RandomWithSign(3) != 0) {
				for (int i = 0; i < 2; i++) {
					SpriteObject particle = new SpriteObject(TrigLookup.RandomPositiveNonZeroB(15), TrigLookup.RandomWithSign(Target.Size + 1));
					particle.Phase = TrigLookup.RandomWithSign(3);
					particle.Size = TrigLookup.RandomWithSign(8);
					particles.PushBack(particle);
				}
			}
			for (int i = 0; i < particles.CountNullSafe(); i++) {
				SpriteObject particle = (SpriteObject)particles.LookupAt(i);
				// Shock particles do not move; they live for four ticks, with Age 0 through 3, and
				// are then removed.
				particle.Age++;
				if (particle.Age >= 4) {
					particles.UnlinkItem(particle);
					i--;
				}
			}
			break;

		case Clone:
			Ticks++;
			break;

		case Whirlwind:
			for (int i = 0; i < particles.CountNullSafe(); i++) {
				SpriteObject particle = (SpriteObject)particles.LookupAt(i);
				particle.MoveByVelocity();
				if (particle.Age >= 8) {
					particles.UnlinkItem(particle);
					i--;
				}
			}
			emitter.MoveByVelocity();
			// The emitter bounces horizontally between -16 and 16, and its Y returns to 0 after
			// rising past -500.
			if (emitter.X < -16) {
				emitter.VelocityX = 4;
			}
			if (emitter.X > 16) {
				emitter.VelocityX = -4;
			}
			if (emitter.Y < -500) {
				emitter.Y = 0;
			}
			// Each tick leaves one trail particle at the emitter's position with Age 1 and a
			// random downward speed.
			SpriteObject trail = new SpriteObject(emitter.X, emitter.Y);
			trail.VelocityY = TrigLookup.RandomWithSign(30);
			trail.Age = 1;
			particles.PushBack(trail);
			break;

		default:
			if (GameClient.FrameCounter % 20 == 0) {
				// Only types without their own case reach this line; it shows the name from
				// effectNames indexed by Priority about once every 20 frames.
				GameScreen.SendTextMessage(effectNames[Priority], Target.PositionX, Target.PositionY - Target.Size, 5);
			}
			break;

		case Blind:
			break;

		case Poison:
			break;

		case AuraLarge:
			break;

		case AuraSmall:
			break;

		case Stun:
			break;

		case ManaDrain:
			break;

		case Spark:
			break;

		case Glow:
			break;
		}
	}
 
	public void SetSlotIndex (int value) {
		offsetX = value;
	}
 
	public short GetRemainingLife() {
		// Returns duration minus the elapsed hundreds of server-time units; for example, duration
		// 50 and 2000 units elapsed leave 30, and expired effects give zero or less.
		return (short)(duration - (GameClient.LastServerTime - Seed) / 100L);
	}
 
	public short GetRemainingTime() {
		return (short)(duration - (GameClient.LastServerTime - Seed) / 100L);
	}
 
	public void SetTargetIndex (int value) {
		offsetX = value;
	}
 
	public override void DrawEffect (CustomGuiRenderer canvas) {
		switch (Priority) {
		case AuraSmall:
			// The frame cycles every 3 frames, and the Y offset bobs through 0, 1 and 2 pixels
			// upward; the large aura doubles this to 0, 2 and 4.
			Sprite.DrawTop(GameClient.FrameCounter / 3 % Sprite.Columns, Target.PositionX, Target.PositionY + offsetY - GameClient.FrameCounter / 3 % 3, Target.Mode, 3, canvas);
			break;

		case AuraLarge:
			Sprite.DrawTop(GameClient.FrameCounter / 3 % Sprite.Columns, Target.PositionX, Target.PositionY + offsetY - GameClient.FrameCounter / 3 % 3 * 2, Target.Mode, 3, canvas);
			break;

		case Blind:
			for (int i = 0; i < particles.CountNullSafe(); i++) {
				SpriteObject particle = (SpriteObject)particles.LookupAt(i);
				Sprite.DrawTop((GameClient.FrameCounter / 6 + particle.Phase) % Sprite.Columns, Target.PositionX + particle.X, Target.PositionY + particle.Y, 0, 3, canvas);
			}
			break;

		case Stun:
		case Poison:
			Sprite.DrawTop(GameClient.SecondCounter % Sprite.Columns, Target.PositionX, Target.PositionY + offsetY, 0, 3, canvas);
			break;

		case Bleed:
			// Drawn only up to StepLimit; frame = stepCounter / 2 capped at 2, so steps 0–1 show
			// frame 0, steps 2–3 show frame 1, and step 4 onward shows frame 2.
			if (stepCounter <= StepLimit) {
				int frame = stepCounter / 2;
				if (frame > 2) {
					frame = 2;
				}
				Sprite.DrawTop(frame, Target.PositionX + offsetX, Target.PositionY + offsetY, 0, 3, canvas);
			}
			break;

		case Burn:
			for (int i = 0; i < particles.CountNullSafe(); i++) {
				SpriteObject particle = (SpriteObject)particles.LookupAt(i);
				if (particle.Size != 0) {
					// Parsed as Phase + ((Age / 2) % 3), so each particle loops through three
					// frames inside its own strip; for example, Phase 3 and Age 5 give frame 3 + 2
					// = 5.
					Sprite.DrawTop(particle.Phase + particle.Age / 2 % 3, Target.PositionX + particle.X, Target.PositionY + particle.Y, 0, 3, canvas);
				}
			}
			break;

		case ManaDrain:
			Sprite.DrawTop(GameClient.SecondCounter % Sprite.Columns, Target.PositionX, Target.PositionY, 0, 33, canvas);
			break;

		case AttackDown:
		case DefenseDown:
			for (int i = 0; i < particles.CountNullSafe(); i++) {
				SpriteObject particle = (SpriteObject)particles.LookupAt(i);
				// Always selects an odd frame; for example, FrameCounter 10 with 4 columns gives 5
				// % 4 = 1, then 1 / 2 * 2 + 1 = 1.
				Sprite.DrawTop(GameClient.FrameCounter / 2 % Sprite.Columns / 2 * 2 + 1, Target.PositionX + particle.X, Target.PositionY + particle.Y + Sprite.TileHeight / 2, 0, 3, canvas);
			}
			break;

		case Shock:
			DrawShockParticles (canvas);
			break;

		case Clone:
			// Example: Ticks 5 gives index 5, spread 6 and frame 1; with Direction 0 the spread
			// becomes -6, so the copies are drawn at X + 6 with mode 2 and at X - 6 with mode 0.
			int frameIndex = Ticks % cloneFrames[0].Length;
			if (cloneFrames[0][frameIndex] >= 0) {
				int spread = cloneFrames[0][frameIndex];
				if (Target.Direction == 0) {
					spread = -spread;
				}
				Sprite.DrawTop(cloneFrames[1][frameIndex], Target.PositionX - spread, Target.PositionY, Target.Direction == 0 ? 2 : 0, 33, canvas);
				Sprite.DrawTop(cloneFrames[1][frameIndex], Target.PositionX + spread, Target.PositionY, Target.Direction, 33, canvas);
			}
			break;

		case Whirlwind:
			// Trail particles are shown only while the emitter moves left, so the swirl appears
			// for half of each horizontal sweep.
			if (emitter != null && emitter.VelocityX < 0) {
				for (int i = 0; i < particles.CountNullSafe(); i++) {
					SpriteObject particle = (SpriteObject)particles.LookupAt(i);
					// Age / 2 indexes the four emitterFrames entries, so this relies on
					// AdvanceTicks removing particles whose Age reaches 8; Y is scaled down by 10
					// to flatten the rising trail.
					Sprite.DrawSmall(emitterFrames[particle.Age / 2], Target.PositionX + particle.X, Target.PositionY + particle.Y / 10, 0, 3, canvas);
				}
			}
			break;

		case Spark:
			Sprite.DrawTop(GameClient.SecondCounter % Sprite.Columns, Target.PositionX + offsetX, Target.PositionY + offsetY, 0, 3, canvas);
			break;

		case Glow:
			Sprite.DrawTop(GameClient.FrameCounter / 2 % Sprite.Columns, Target.PositionX + offsetX, Target.PositionY + offsetY, 0, 3, canvas);
			break;

		default:
			break;
		}
	}
 
	private void DrawShockParticles (CustomGuiRenderer canvas) {
		for (int i = 0; i < particles.CountNullSafe(); i++) {
			SpriteObject particle = (SpriteObject)particles.LookupAt(i);
			// The frame is Phase * 2 + Age / 2, and particle.Size is passed as the draw mode; Y is
			// subtracted, so larger Y values place the spark higher.
			Sprite.DrawTop(particle.Phase * 2 + particle.Age / 2, Target.PositionX + particle.X, Target.PositionY - particle.Y, particle.Size, 3, canvas);
		}
	}
 
	private void InitAttackDown () {
		Sprite = new TileSheet(159, 45, 12);
		offsetY = -Target.Size + 5;
		// A single particle starts at offsetY and falls at 2 per tick; AdvanceTicks handles its
		// landing and launches the particles that follow it.
		SpriteObject particle = new SpriteObject(0, offsetY);
		particle.VelocityY = 2;
		particles.PushBack(particle);
	}
 
	private void InitDefenseDown () {
		Sprite = new TileSheet(161, 35, 13);
		offsetY = -Target.Size + 10;
		SpriteObject particle = new SpriteObject(0, offsetY);
		particle.VelocityY = 2;
		particles.PushBack(particle);
	}
	
	/// <summary>
	/// Names shown by the default case of AdvanceTicks, indexed directly by Priority starting at 0.
	/// </summary>
	private string[] effectNames = new [] {
		"0 co gi",
		"choang",
		"Chay Mau",
		"Giam tan cong",
		"giam phong thu",
		"Hoa Mat",
		"Điện giật",
		"Lửa cháy",
		"Trói chân",
		"hut mana",
		"Trúng độc"
	};
 
}
