/// <summary>
/// Holds a game actor's state and the integer routines that move it, animate another actor and test
/// points against the camera view. The Init methods pick Heading from a target's Mode, reset Speed,
/// Counter and DeltaX/DeltaY, and derive VelocityX/VelocityY from trig lookups. The steering steps
/// then read Heading, Speed, Counter, StepLimit and Tolerance, turn toward the target, shift the
/// remaining offset into X and Y, and end through empty virtual hooks. The fraction methods fill
/// StepLimit and DeltaX/DeltaY, which the Advance methods add to X and Y. Tolerance is a divisor in
/// them and must be nonzero first.
/// </summary>
public class ActorBase2
{
	public int Priority;
	public int Layer;
	/// <summary>
	/// Upper bound on Counter: every steering step ends through a hook once Counter exceeds it. A
	/// fraction method called without a SteeringAgent overwrites it with the reduced divisor.
	/// </summary>
	public int StepLimit;
	/// <summary>
	/// X and Y change in two ways: the Advance methods add DeltaX/DeltaY, and the steering methods
	/// add a shifted offset.
	/// </summary>
	public int X;
	public int Y;
	/// <summary>
	/// The SetSideState methods compare X with ClipLeft. The fraction methods that take no position
	/// arguments copy ClipLeft and ClipTop into SteeringAgent.TargetX/TargetY.
	/// </summary>
	public int ClipLeft;
	public int ClipTop;
	public int Ticks;
	public int Friction;
	public int Gravity;
	/// <summary>
	/// Tolerance divides the greatest common divisor in every fraction method and scales the
	/// closeness box in every steering method. It is also the Speed level below which those methods
	/// add to Speed. If it is zero, the fraction methods throw DivideByZeroException.
	/// </summary>
	public int Tolerance;
	/// <summary>
	/// Displacement added per call by the Advance methods. The Init methods set it to 0 or 1; a
	/// fraction method given a null agent sets it to the reduced pair.
	/// </summary>
	public int DeltaX;
	public int DeltaY;
	public int Size;
	public int Weight;
	public int Damage;
	public int Health;
	public int Lives;
	public int Score;
	public int Cooldown;
	public int Ammo;
	public int Energy;
	public int Shield;
	public int Armor;
	public int Color;
	public int Alpha;
	public int Frame;
	public int Tick;
	public sbyte Phase;
	public int Rotation;
	public int Scale;
	public short Index;
	/// <summary>
	/// This actor's own mode. The SetSideState methods write it, and the ApplyTargetState family
	/// reads it to pick a target's AnimSpeed. It is not the target's Mode, which the Init methods
	/// read.
	/// </summary>
	public sbyte Mode;
	public int Delay;
	public int Duration;
	public long Seed;
	public int[] Path;
	public int[] Waypoints;
	public bool IsVisible;
	public bool IsActive;
	public bool IsLocked;
	public TileSheet Sprite;
	public TileSheet Shadow;
	public TileSheet Icon;
	public TileSheet Overlay;
	public TileSheet Glyph;
	public bool IsHit;
	public bool IsDying;
	public bool IsPaused;
	public bool IsLooping;
	public long StartTime;
	public long EndTime;
	public long LastTime;
	public long Timestamp;
	public const sbyte StateIdle = 0;
	public const sbyte StateActive = 1;
	public const sbyte StateDone = 2;
	public Actor3 Target;
	public Actor3 Leader;
	public bool IsFlipped;
	public SpriteObject Animator;
	public ObjectList LastCollision;
	/// <summary>
	/// Step count compared with StepLimit. The Init methods reset it to 0 or 1. Some steering
	/// methods increment it before the comparison; the rest only read it.
	/// </summary>
	public int Counter;
	/// <summary>
	/// Heading is kept between calls, so steering turns build on the previous value. It is in the
	/// units passed to the TrigLookup degree functions.
	/// </summary>
	public int Heading;
	public int VelocityX;
	public int VelocityY;
	/// <summary>
	/// Speed multiplies both velocity components. The steering methods add a fixed amount to it
	/// only while it is below Tolerance.
	/// </summary>
	public int Speed;

	/// <summary>
	/// Sets up motion from a target's Mode. A null target gives Heading 1, and Modes 0 to 3 each
	/// pick a fixed heading. Any other Mode leaves Heading unchanged, because the switch has no
	/// default.
	/// </summary>
	public void InitFromSprite (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 1;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = -74;
				break;
			case 1:
				Heading = -2;
				break;
			case 0:
				Heading = -8;
				break;
			case 2:
				Heading = 0;
				break;
			}
		}
		Speed = -176;
		DeltaX = 1;
		DeltaY = 1;
		Counter = 0;
		// C# evaluates the multiplication before the shift. The two axes use different shifts, 17
		// and 14. Right-shifting a negative product, as with Speed -176, rounds toward negative
		// infinity.
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 17;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 14;
	}

	public sbyte Direction = 1;
	/// <summary>
	/// frameIndices and frameTransforms are parallel 24-entry tables. The QueueSpriteDraw methods
	/// index both with the same frame number, so frame must be 0 to 23.
	/// </summary>
	private int[] frameIndices = new int[] {0, 0, 2, 1, 1, 2, 0, 0, 2, 1, 1, 2, 0, 0, 2, 1, 1, 2, 0, 0, 2, 1, 1, 2};
	private int[] frameTransforms = new int[] {2, 2, 3, 3, 3, 4, 5, 5, 5, 5, 5, 1, 0, 0, 0, 0, 0, 7, 6, 6, 6, 6, 6, 2};
	/// <summary>
	/// The LookupSpriteIndex methods index this 24-entry table; each must produce an index from 0
	/// to 23.
	/// </summary>
	private int[] directionFrames = new int[] {12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 23, 22, 21, 20, 19, 18, 17, 16, 15, 14, 13};

	/// <summary>
	/// Mode becomes 1, or 0 when X is left of ClipLeft. The test is strict: with ClipLeft 100, X 99
	/// gives 0 and X 100 gives 1.
	/// </summary>
	public void SetSideStateByX ()
	{
		Mode = 1;
		if (X < ClipLeft) {
			Mode = 0;
		}
	}

	public virtual bool CanAdvance ()
	{
		return false;
	}

	public virtual void OnHitWall ()
	{
	}

	/// <summary>
	/// Divides muly and divy by their greatest common divisor over Tolerance. With an agent, it
	/// stores the pair, the given position and target, and the divisor as Stage; with null p, it
	/// writes StepLimit, DeltaX and DeltaY instead. It returns p unchanged, so null in gives null
	/// out.
	/// </summary>
	public SteeringAgent SetScaledVelocity (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		// Only divy is raised from 0 to 1, so muly may stay 0 and give mval 0.
		if (divy == 0) {
			divy = 1;
		}
		int mval = 0;
		int dval = 1;
		// gcd has no zero guard here. When the quotient truncates to 0, as with a divisor of 2 and
		// Tolerance 3, the next line throws. Example: if GreatestCommonDivisor(12, 8) returns 4
		// and Tolerance is 2, gcd is 2, mval 6 and dval 4.
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		// If the reduced value comes out larger in magnitude than the input, the raw input is
		// kept. So AbsoluteValueC(mval) never ends above AbsoluteValueC(muly).
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		// The agent's fields are written one by one. The actor's own StepLimit, DeltaX and DeltaY
		// change only on the null branch.
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Follows the InitFromSprite scheme with its own heading table: Speed -141, DeltaX 1, DeltaY
	/// 0, shifts 10 and 9. A null target gives Heading 0.
	/// </summary>
	public void InitFromSpriteAlt (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = -38;
				break;
			case 1:
				Heading = -6;
				break;
			case 0:
				Heading = -107;
				break;
			case 2:
				Heading = 1;
				break;
			}
		}
		Speed = -141;
		DeltaX = 1;
		DeltaY = 0;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 10;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 9;
	}

	/// <summary>
	/// One steering step. The offset runs from this actor to the target's position, moved in Y by
	/// half the target's Size plus ourWidth. Inside the Tolerance box, or with Counter past
	/// StepLimit, it calls OnReached and stops; otherwise it turns, raises Speed and moves. It
	/// never changes Counter, and every path returns false; a null target calls OnTimeout.
	/// </summary>
	public bool TrackTarget (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnTimeout ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		// Size >> 1 halves the size. With Size 32 and ourWidth 8, the aim point is 24 units off
		// the target's PositionY.
		int fy = argMobs.PositionY - (argMobs.Size >> 1) - ourWidth - Y;
		// && binds tighter than ||, so Counter > StepLimit alone ends the step at any distance.
		// Tolerance / -175 is integer division truncating toward zero.
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / -175 && TrigLookup.AbsoluteValueC (fy) < Tolerance / -73 || Counter > StepLimit) {
			OnReached ();
			return false;
		}
		// destDir comes from the arctangent lookup on the offset. The turn below runs only when
		// the heading difference or the squared distance passes its test.
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		// fx * fx + fy * fy is int arithmetic, so an offset beyond 46340 on one axis overflows
		// before the comparison.
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < -99 || fx * fx + fy * fy > -187) {
			// A small difference sets Heading straight to destDir. Larger ones turn by a fixed
			// step through NormalizeDegrees, chosen by the sign and size of the difference.
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 93) {
				Heading = destDir;
			} else if (destDir - Heading >= 1 && destDir - Heading < 91 || destDir - Heading < 175) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -8);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 121);
			}
		}
		if (Speed < Tolerance) {
			Speed += -199;
		}
		// Velocity is recomputed from the current Heading and Speed on each call, so the Init
		// values only seed the first step.
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 18;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 5;
		// Velocity is added to the remaining offset before the shift, so X moves by a fraction of
		// the distance left. Example: fx 131072 with VelocityX 0 moves X by 131072 >> 16 = 2.
		fx += VelocityX;
		int extraX = fx >> 16;
		X += extraX;
		fy += VelocityY;
		// Shifting an int by 30 keeps only its top bits, so Y changes by -2 to 1 per call.
		int extraY = fy >> 30;
		Y += extraY;
		return false;
	}

	/// <summary>
	/// Same step as TrackTarget but aimed at the target's full Size. It increments Counter before
	/// the limit test. A null target calls OnTimeout and returns true; reaching calls OnReached and
	/// returns false; a move returns true.
	/// </summary>
	public bool TrackTargetAndStep (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnTimeout ();
			return true;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - argMobs.Size - ourWidth - Y;
		// Incrementing first moves the exit earlier: with Counter 0 and StepLimit 5, the sixth
		// call sees 6 > 5 and ends.
		Counter++;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 176 && TrigLookup.AbsoluteValueC (fy) < Tolerance / -56 || Counter > StepLimit) {
			OnReached ();
			return false;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 122 || fx * fx + fy * fy > -5) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 94) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < -33 || destDir - Heading < -28) {
				Heading = TrigLookup.NormalizeDegrees (Heading + 95);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 115);
			}
		}
		if (Speed < Tolerance) {
			Speed += 18;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 15;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 20;
		fx += VelocityX;
		int extraX = fx >> 12;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 30;
		Y += extraY;
		return true;
	}

	public virtual void OnEnter (ObjectList cspr)
	{
	}

	/// <summary>
	/// Adds DeltaX/DeltaY once per call. Those come from an Init method or from a fraction method
	/// called with a null agent.
	/// </summary>
	public virtual void Advance ()
	{
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Sets Heading 270, Speed 4096 and zero DeltaX/DeltaY. Since 4096 is 2 to the 12th, shifting
	/// the product by 10 gives exactly 4 times each lookup value.
	/// </summary>
	public void ResetMotion (Actor3 argMobs)
	{
		Heading = 270;
		Speed = 4096;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 10;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 10;
	}

	/// <summary>
	/// Mode becomes 0, or 2 when X is left of ClipLeft.
	/// </summary>
	public void SetSideStateRight ()
	{
		Mode = 0;
		if (X < ClipLeft) {
			Mode = 2;
		}
	}

	public virtual void AdvanceFrame ()
	{
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Full-Size steering step that never changes Counter. A null target calls OnBlocked and
	/// reaching calls OnTimeout, both returning false; a completed move returns true.
	/// </summary>
	public bool SteerToward (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnBlocked ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - argMobs.Size - ourWidth - Y;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 156 && TrigLookup.AbsoluteValueC (fy) < Tolerance / -63 || Counter > StepLimit) {
			OnTimeout ();
			return false;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 84 || fx * fx + fy * fy > -116) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < -43) {
				Heading = destDir;
			} else if (destDir - Heading >= 1 && destDir - Heading < 93 || destDir - Heading < -30) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -123);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 106);
			}
		}
		if (Speed < Tolerance) {
			Speed += -100;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 15;
		// Shifting an int by 30 keeps VelocityY between -2 and 1 for any product.
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 30;
		fx += VelocityX;
		int extraX = fx >> 25;
		X += extraX;
		fy += VelocityY;
		// An int shifted by 31 is 0 when non-negative and -1 when negative, so Y moves at most one
		// unit per call.
		int extraY = fy >> 31;
		Y += extraY;
		return true;
	}

	public virtual void OnExit ()
	{
	}

	public virtual void OnLost ()
	{
	}

	/// <summary>
	/// Same Init scheme: Speed 195, DeltaX 0, DeltaY 1, shifts 9 and 28. Counter starts at 1, so
	/// the StepLimit exit comes one step sooner than from 0.
	/// </summary>
	public void InitChase (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 1;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = -73;
				break;
			case 1:
				Heading = 113;
				break;
			case 0:
				Heading = 120;
				break;
			case 2:
				Heading = 1;
				break;
			}
		}
		Speed = 195;
		DeltaX = 0;
		DeltaY = 1;
		Counter = 1;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 9;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 28;
	}

	/// <summary>
	/// Full-Size steering step that increments Counter. A null target calls OnLifeEnd and returns
	/// false. Reaching or running out calls OnLost and returns true, as does a completed move.
	/// </summary>
	public bool ChaseStep (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnLifeEnd ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - argMobs.Size - ourWidth - Y;
		Counter++;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 12 && TrigLookup.AbsoluteValueC (fy) < Tolerance / -24 || Counter > StepLimit) {
			OnLost ();
			return true;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 84 || fx * fx + fy * fy > -153) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < -118) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < -127 || destDir - Heading < 155) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -68);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 123);
			}
		}
		if (Speed < Tolerance) {
			Speed += -175;
		}
		// >> 0 leaves the product unscaled, so VelocityX is the whole Speed times the cosine
		// lookup.
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 0;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 22;
		fx += VelocityX;
		int extraX = fx >> 27;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 22;
		Y += extraY;
		return true;
	}

	/// <summary>
	/// Draws through TileSheet.DrawTop with frame indexing both frameIndices and frameTransforms. A
	/// frame outside 0 to 23 throws IndexOutOfRangeException.
	/// </summary>
	public void QueueSpriteDraw (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawTop (frameIndices [frame], x, y, frameTransforms [frame], 8, g);
	}

	/// <summary>
	/// Stores the position and both clip values. simtype goes to ClipLeft, which the SetSideState
	/// methods test X against; type goes to ClipTop.
	/// </summary>
	public void SetBounds (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Same DrawTop call as QueueSpriteDraw, with 3 in place of 8.
	/// </summary>
	public void QueueSpriteDrawAlt (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawTop (frameIndices [frame], x, y, frameTransforms [frame], 3, g);
	}

	/// <summary>
	/// Fraction reducer whose agent gets X, Y, ClipLeft and ClipTop from the actor itself. muly 0
	/// is raised to 1, and a gcd that truncates to 0 becomes 1. So dividing by gcd is never a
	/// division by zero; only a zero Tolerance can throw.
	/// </summary>
	public SteeringAgent ComputeFractionA (int muly, int divy, SteeringAgent p)
	{
		if (muly == 0) {
			muly = 1;
		}
		int mval = 1;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Mode becomes 1, or 6 when X is left of ClipLeft; SetSideStateLeftAlt has the same body.
	/// </summary>
	public void SetSideStateLeft ()
	{
		Mode = 1;
		if (X < ClipLeft) {
			Mode = 6;
		}
	}

	/// <summary>
	/// Half-Size steering step that never changes Counter. A null target calls OnReached, reaching
	/// calls OnLifeEnd, and every path returns false.
	/// </summary>
	public bool SeekTarget (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnReached ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - (argMobs.Size >> 1) - ourWidth - Y;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / -189 && TrigLookup.AbsoluteValueC (fy) < Tolerance / -5 || Counter > StepLimit) {
			OnLifeEnd ();
			return false;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		// A squared distance above 162, about 12.7 units, forces the turn branch even for a large
		// heading difference.
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 125 || fx * fx + fy * fy > 162) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 82) {
				Heading = destDir;
			} else if (destDir - Heading >= 1 && destDir - Heading < 97 || destDir - Heading < -158) {
				Heading = TrigLookup.NormalizeDegrees (Heading + 34);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - -66);
			}
		}
		if (Speed < Tolerance) {
			Speed += 125;
		}
		// Shifting by 27 leaves VelocityX between -16 and 15.
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 27;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 8;
		fx += VelocityX;
		int extraX = fx >> 15;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 15;
		Y += extraY;
		return false;
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsAlt (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Sets animation fields on mobs, not on this actor. STATE 0 only seeds a zero AnimTimer. STATE
	/// 1 and 2 choose AnimSpeed from this actor's Mode and seed the timer. Map type 7 and three
	/// type ids of Kind 1 then override AnimSpeed. The last test either restarts the animation in
	/// state 3 or overwrites speed and timer.
	/// </summary>
	public void ApplyTargetState (int STATE, Actor3 mobs)
	{
		if (mobs == null || mobs.IsRemoved) {
			return;
		}
		// -1 matches no case below, so zeroing AnimSpeed is its only effect before the overrides.
		if (STATE == -1) {
			mobs.AnimSpeed = 0;
		}
		switch (STATE) {
		case 0:
			// A running timer is left alone; only a zero timer is seeded.
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 100;
			}
			break;
		case 1:
			if (Mode == 0) {
				mobs.AnimSpeed = 54;
			} else {
				mobs.AnimSpeed = 6;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 22;
			}
			break;
		case 2:
			if (Mode == 0) {
				mobs.AnimSpeed = -13;
			} else {
				mobs.AnimSpeed = 2;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 127;
			}
			break;
		}
		// The overrides run after the switch, so they replace the speed chosen for STATE 1 or 2.
		if (TileMap.MapType == 7) {
			mobs.AnimSpeed = 1;
		}
		if (mobs.Kind == 1) {
			if (mobs.GetTypeId () == -25 || mobs.GetTypeId () == 8 || mobs.GetTypeId () == 96) {
				mobs.AnimSpeed = 0;
			}
		}
		// Example: STATE 1, Mode 0, AnimTimer 0 and AnimState 0 first give speed 54 and timer 22.
		// AnimState 0 fails this test, so the else branch leaves speed 0 and timer 1.
		if (mobs.AnimState != 0 && mobs.AnimState != 5 && mobs.AnimRange > 0) {
			mobs.AnimState = 3;
			mobs.Ticks = 0;
			mobs.ResetAnimation ();
		} else {
			mobs.AnimSpeed = 0;
			mobs.AnimTimer = 1;
		}
	}

	public virtual bool IsSolid ()
	{
		return false;
	}

	/// <summary>
	/// Same Init scheme: Speed 31, DeltaX 0, DeltaY 1, Counter 1, shifts 16 and 13. A null target
	/// gives Heading 0.
	/// </summary>
	public void InitWander (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = 45;
				break;
			case 1:
				Heading = -117;
				break;
			case 0:
				Heading = -43;
				break;
			case 2:
				Heading = 0;
				break;
			}
		}
		Speed = 31;
		DeltaX = 0;
		DeltaY = 1;
		Counter = 1;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 16;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 13;
	}

	/// <summary>
	/// Empty hook. PursueStep and TrackTargetC call it for a null target, and TrackTargetB calls it
	/// on its exit path.
	/// </summary>
	public virtual void OnArrive ()
	{
	}

	/// <summary>
	/// Argument-position reducer. divy 0 is raised to 1 and gcd is guarded against 0, so dividing
	/// by gcd is never a division by zero. muly 0 stays and gives mval 0.
	/// </summary>
	public SteeringAgent ComputeFractionB (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		if (divy == 0) {
			divy = 1;
		}
		int mval = 1;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Full-Size steering step that never changes Counter. A null target calls OnArrive and returns
	/// true. Reaching calls OnBlocked and returns false; a move returns true.
	/// </summary>
	public bool PursueStep (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnArrive ();
			return true;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - argMobs.Size - ourWidth - Y;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 43 && TrigLookup.AbsoluteValueC (fy) < Tolerance / 96 || Counter > StepLimit) {
			OnBlocked ();
			return false;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		// A squared distance above 44 takes the turn branch; an offset of (6, 3) gives 45 and
		// turns.
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < -90 || fx * fx + fy * fy > 44) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 22) {
				Heading = destDir;
			} else if (destDir - Heading >= 1 && destDir - Heading < -157 || destDir - Heading < 66) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -106);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 55);
			}
		}
		if (Speed < Tolerance) {
			Speed += -39;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 19;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 19;
		fx += VelocityX;
		int extraX = fx >> 14;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 15;
		Y += extraY;
		return true;
	}

	/// <summary>
	/// Same Init scheme: Speed -107, DeltaX and DeltaY 1, Counter 1. With &gt;&gt; 31, VelocityX is
	/// 0 or -1, set only by the product's sign.
	/// </summary>
	public void InitFlee (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = -78;
				break;
			case 1:
				Heading = -156;
				break;
			case 0:
				Heading = -95;
				break;
			case 2:
				Heading = 1;
				break;
			}
		}
		Speed = -107;
		DeltaX = 1;
		DeltaY = 1;
		Counter = 1;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 31;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 22;
	}

	/// <summary>
	/// True when the point lies in the camera rectangle grown by distx and disty on each side,
	/// edges included. The rectangle is built from GameState.enterSignal and
	/// InputRouter.ScaledWidth/ScaledHeight. Example: OffsetX 100, ScaledWidth 320 and distx 16
	/// accept x 84 to 436 but not 83 or 437.
	/// </summary>
	public static bool IsInsideView (int argx, int argy, int distx, int disty)
	{
		return !(argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty);
	}

	/// <summary>
	/// Argument-position reducer. divy 0 is raised to 1, but gcd has no guard, so a divisor that
	/// Tolerance truncates to 0 throws on the next division.
	/// </summary>
	public SteeringAgent ComputeFractionC (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		if (divy == 0) {
			divy = 1;
		}
		int mval = 1;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Mirrored draw with the same table lookups, using 8 as the constant argument.
	/// </summary>
	public void QueueSpriteDrawB (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawSpriteMirrored (frameIndices [frame], x, y, frameTransforms [frame], 8, g);
	}

	/// <summary>
	/// Exact negation of IsInsideView over the same rectangle, so a point on the edge counts as
	/// inside.
	/// </summary>
	public static bool IsOutsideView (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Empty by default. The ten alias methods below route here, so overriding it changes all ten.
	/// </summary>
	public virtual void OnReset ()
	{
	}

	// The other names the stage and attack scripts end themselves with: each is OnReset.
	public void Complete () { OnReset (); }
	public void Finish () { OnReset (); }
	public void EndMotion () { OnReset (); }
	public void OnComplete () { OnReset (); }
	public void Abort () { OnReset (); }
	public void FinishCharge () { OnReset (); }
	public void EndAttack () { OnReset (); }
	public void OnFinished () { OnReset (); }
	public void Expire () { OnReset (); }
	public void EndSweep () { OnReset (); }
	/// <summary>
	/// The six drawing names from DrawOverlay to Draw forward to DrawEffect, which does nothing
	/// unless a subclass overrides it.
	/// </summary>
	public void DrawOverlay (CustomGuiRenderer g) { DrawEffect (g); }
	public void DrawBack (CustomGuiRenderer g) { DrawEffect (g); }
	public void DrawFront (CustomGuiRenderer g) { DrawEffect (g); }
	public void DrawTrail (CustomGuiRenderer g) { DrawEffect (g); }
	public void Paint (CustomGuiRenderer g) { DrawEffect (g); }
	public void Draw (CustomGuiRenderer g) { DrawEffect (g); }
	/// <summary>
	/// These three names forward unchanged to ApplyTargetState, not to the ApplyAnimState variants.
	/// </summary>
	public void TriggerAnimState (int STATE, Actor3 mobs) { ApplyTargetState (STATE, mobs); }
	public void LinkTarget (int STATE, Actor3 mobs) { ApplyTargetState (STATE, mobs); }
	public void LockOnTarget (int STATE, Actor3 mobs) { ApplyTargetState (STATE, mobs); }

	/// <summary>
	/// Writes STATE into the target's AnimTimer. Unless the target is in state 1 or 3, it also
	/// moves it to AnimState 8 with Ticks 0. Null and removed targets are skipped.
	/// </summary>
	public void SetSpeedAndMode (int STATE, Actor3 mobs)
	{
		if (mobs != null && !mobs.IsRemoved) {
			mobs.AnimTimer = STATE;
			if (mobs.AnimState != 1 && mobs.AnimState != 3) {
				mobs.AnimState = 8;
				mobs.Ticks = 0;
			}
		}
	}

	/// <summary>
	/// Same Init scheme: Speed 67, DeltaX 0, DeltaY 1, Counter 0. With &gt;&gt; 31, VelocityY is 0
	/// or -1.
	/// </summary>
	public void InitPatrol (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = 40;
				break;
			case 1:
				Heading = 127;
				break;
			case 0:
				Heading = -176;
				break;
			case 2:
				Heading = 0;
				break;
			}
		}
		Speed = 67;
		DeltaX = 0;
		DeltaY = 1;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 13;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 31;
	}

	/// <summary>
	/// Moves like Advance and also counts one Tick per call; Counter is left alone.
	/// </summary>
	public virtual void AdvanceCount ()
	{
		Ticks += 1;
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Same test as IsOutsideView.
	/// </summary>
	public static bool IsOutsideViewB (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Argument-position reducer with no guards. Zero inputs reach GreatestCommonDivisor as given,
	/// and a gcd that truncates to 0 throws on division.
	/// </summary>
	public SteeringAgent ComputeFractionD (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		int mval = 1;
		int dval = 1;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Half-Size steering step that never changes Counter. A null target calls OnLifeEnd and
	/// reaching calls OnReached, both returning false; a move returns true.
	/// </summary>
	public bool ArriveStep (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnLifeEnd ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - (argMobs.Size >> 1) - ourWidth - Y;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 72 && TrigLookup.AbsoluteValueC (fy) < Tolerance / 138 || Counter > StepLimit) {
			OnReached ();
			return false;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		// A squared distance above 18, just over 4 units, forces the turn branch.
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 122 || fx * fx + fy * fy > 18) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 25) {
				Heading = destDir;
			} else if (destDir - Heading >= 1 && destDir - Heading < 173 || destDir - Heading < -62) {
				Heading = TrigLookup.NormalizeDegrees (Heading + 53);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - -41);
			}
		}
		if (Speed < Tolerance) {
			Speed += -156;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 24;
		// After a shift by 31, VelocityY is 0 or -1.
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 31;
		fx += VelocityX;
		int extraX = fx >> 26;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 19;
		Y += extraY;
		return true;
	}

	/// <summary>
	/// DrawFrameAlt variant of the table-driven draw, with constant 3.
	/// </summary>
	public void QueueSpriteDrawC (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawFrameAlt (frameIndices [frame], x, y, frameTransforms [frame], 3, g);
	}

	/// <summary>
	/// Same structure as ApplyTargetState with its own constants. STATE -1 sets AnimSpeed 1, and
	/// map type 3 and three type ids of Kind 1 force speed 1. The restart to AnimState 8 needs the
	/// target in neither state 8 nor 2.
	/// </summary>
	public void ApplyAnimState (int STATE, Actor3 mobs)
	{
		if (mobs == null || mobs.IsRemoved) {
			return;
		}
		if (STATE == -1) {
			mobs.AnimSpeed = 1;
		}
		switch (STATE) {
		case 0:
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = -77;
			}
			break;
		case 1:
			if (Mode == 0) {
				mobs.AnimSpeed = 34;
			} else {
				mobs.AnimSpeed = 5;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 126;
			}
			break;
		case 2:
			if (Mode == 0) {
				mobs.AnimSpeed = 103;
			} else {
				mobs.AnimSpeed = 5;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = -121;
			}
			break;
		}
		if (TileMap.MapType == 3) {
			mobs.AnimSpeed = 1;
		}
		if (mobs.Kind == 1) {
			if (mobs.GetTypeId () == 14 || mobs.GetTypeId () == 7 || mobs.GetTypeId () == -116) {
				mobs.AnimSpeed = 1;
			}
		}
		// AnimRange must exceed 1 here, so a range of exactly 1 takes the else branch with speed 1
		// and timer 0.
		if (mobs.AnimState != 8 && mobs.AnimState != 2 && mobs.AnimRange > 1) {
			mobs.AnimState = 8;
			mobs.Ticks = 0;
			mobs.ResetAnimation ();
		} else {
			mobs.AnimSpeed = 1;
			mobs.AnimTimer = 0;
		}
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsB (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Default true, while CanAdvance and IsSolid default to false.
	/// </summary>
	public virtual bool CanLeave ()
	{
		return true;
	}

	/// <summary>
	/// Mode becomes 0, or 3 when X is left of ClipLeft.
	/// </summary>
	public void SetSideStateDown ()
	{
		Mode = 0;
		if (X < ClipLeft) {
			Mode = 3;
		}
	}

	/// <summary>
	/// Argument-position reducer that never raises its inputs from 0 but guards gcd. Zero muly or
	/// divy reach GreatestCommonDivisor as they are, and dividing by gcd is never a division by
	/// zero.
	/// </summary>
	public SteeringAgent ComputeFractionE (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		int mval = 0;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Variant that tests Kind 0 instead of Kind 1, with map type 1 zeroing speed. It restarts in
	/// state 2 when AnimState is neither 3 nor 0 and AnimRange is positive; otherwise speed and
	/// timer become 1.
	/// </summary>
	public void ApplyAnimStateB (int STATE, Actor3 mobs)
	{
		if (mobs == null || mobs.IsRemoved) {
			return;
		}
		if (STATE == -1) {
			mobs.AnimSpeed = 1;
		}
		switch (STATE) {
		case 0:
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 34;
			}
			break;
		case 1:
			if (Mode == 0) {
				mobs.AnimSpeed = -113;
			} else {
				mobs.AnimSpeed = 1;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 103;
			}
			break;
		case 2:
			if (Mode == 0) {
				mobs.AnimSpeed = 46;
			} else {
				mobs.AnimSpeed = 7;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 29;
			}
			break;
		}
		if (TileMap.MapType == 1) {
			mobs.AnimSpeed = 0;
		}
		if (mobs.Kind == 0) {
			if (mobs.GetTypeId () == -89 || mobs.GetTypeId () == 4 || mobs.GetTypeId () == 25) {
				mobs.AnimSpeed = 0;
			}
		}
		if (mobs.AnimState != 3 && mobs.AnimState != 0 && mobs.AnimRange > 0) {
			mobs.AnimState = 2;
			mobs.Ticks = 0;
			mobs.ResetAnimation ();
		} else {
			mobs.AnimSpeed = 1;
			mobs.AnimTimer = 1;
		}
	}

	/// <summary>
	/// Zero DeltaX/DeltaY, so the Advance methods leave the actor in place. With &gt;&gt; 2,
	/// VelocityX is a quarter of the product, rounded toward negative infinity.
	/// </summary>
	public void InitIdle (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = 109;
				break;
			case 1:
				Heading = 12;
				break;
			case 0:
				Heading = -76;
				break;
			case 2:
				Heading = 1;
				break;
			}
		}
		Speed = -168;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 2;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 18;
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsC (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	public void SetBoundsD (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	public virtual void OnDraw (CustomGuiRenderer g)
	{
	}

	public void SetBoundsE (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Same inclusive test as IsInsideView.
	/// </summary>
	public static bool IsInsideRect (int argx, int argy, int distx, int disty)
	{
		return !(argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty);
	}

	public virtual void AdvanceTicks ()
	{
		Ticks += 1;
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Fully guarded argument-position reducer. Both inputs are raised from 0 to 1, and gcd becomes
	/// 1 if it truncates to 0. So zero inputs reach GreatestCommonDivisor as 1, and only a zero
	/// Tolerance can throw.
	/// </summary>
	public SteeringAgent ComputeFractionF (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		if (divy == 0) {
			divy = 1;
		}
		if (muly == 0) {
			muly = 1;
		}
		int mval = 0;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// With Speed 4096 and shifts of 10, each velocity is exactly 4 times its lookup value. For
	/// example, Mode 2 gives Heading 0 and VelocityX = 4 * CosineLookupDegrees(0). DeltaX and
	/// DeltaY are zero, so the Advance methods add nothing until a fraction method sets them.
	/// </summary>
	public void InitRun (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = 90;
				break;
			case 1:
				Heading = 270;
				break;
			case 0:
				Heading = 180;
				break;
			case 2:
				Heading = 0;
				break;
			}
		}
		Speed = 4096;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 10;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 10;
	}

	public virtual void OnUpdate ()
	{
	}

	/// <summary>
	/// Writes STATE into the target's AnimTimer. Unless the target is in state 6 or 3, it also
	/// switches it to AnimState 7 with Ticks 0.
	/// </summary>
	public void SetAnimTimer (int STATE, Actor3 mobs)
	{
		if (mobs != null && !mobs.IsRemoved) {
			mobs.AnimTimer = STATE;
			if (mobs.AnimState != 6 && mobs.AnimState != 3) {
				mobs.AnimState = 7;
				mobs.Ticks = 0;
			}
		}
	}

	/// <summary>
	/// Mirrored frame draw with the shared table lookups and constant 2.
	/// </summary>
	public void QueueSpriteDrawD (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawFrameMirrored (frameIndices [frame], x, y, frameTransforms [frame], 2, g);
	}

	/// <summary>
	/// Same test as IsOutsideView, written as an if with explicit returns.
	/// </summary>
	public static bool IsOutsideRect (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets state 3 unless the target is in 4 or 2. State 3 itself is not excluded, so a target
	/// already in 3 has its Ticks reset to 0.
	/// </summary>
	public void SetAnimTimerB (int STATE, Actor3 mobs)
	{
		if (mobs != null && !mobs.IsRemoved) {
			mobs.AnimTimer = STATE;
			if (mobs.AnimState != 4 && mobs.AnimState != 2) {
				mobs.AnimState = 3;
				mobs.Ticks = 0;
			}
		}
	}

	public virtual void OnHitTarget (CustomGuiRenderer g, int x, int y)
	{
	}

	/// <summary>
	/// Returns 23 outside (-55, 112]. Inside that range, dir - 40 runs from -94 to 72, and dividing
	/// by -109 truncates to 0. So index is 1 for every accepted dir; for example, dir 0 gives -40 /
	/// -109 = 0, plus 1.
	/// </summary>
	public int LookupSpriteIndex (int dir)
	{
		if (dir <= -55 || dir > 112) {
			return 23;
		}
		int index = (dir - 40) / -109 + 1;
		if (index > 126) {
			index = 94;
		}
		return directionFrames [index];
	}

	/// <summary>
	/// Same mirrored frame draw as QueueSpriteDrawD, with constant 3.
	/// </summary>
	public void QueueSpriteDrawE (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawFrameMirrored (frameIndices [frame], x, y, frameTransforms [frame], 3, g);
	}

	/// <summary>
	/// Half-Size steering step that never changes Counter. A null target calls OnLifeEnd, reaching
	/// calls OnArrive, and every path returns false.
	/// </summary>
	public bool TrackTargetB (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnLifeEnd ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - (argMobs.Size >> 1) - ourWidth - Y;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 124 && TrigLookup.AbsoluteValueC (fy) < Tolerance / -168 || Counter > StepLimit) {
			OnArrive ();
			return false;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 57 || fx * fx + fy * fy > 97) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < -91) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < -23 || destDir - Heading < 155) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -113);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - -1);
			}
		}
		if (Speed < Tolerance) {
			Speed += -27;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 12;
		// VelocityY uses >> 2 and VelocityX >> 12, so the two axes scale by factors 1024 apart.
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 2;
		fx += VelocityX;
		int extraX = fx >> 27;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 18;
		Y += extraY;
		return false;
	}

	/// <summary>
	/// Fixed Heading -88 and Speed -163, whatever the target. DeltaX and DeltaY of 1 move each
	/// Advance call one unit on both axes.
	/// </summary>
	public void InitDive (Actor3 argMobs)
	{
		Heading = -88;
		Speed = -163;
		DeltaX = 1;
		DeltaY = 1;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 20;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 22;
	}

	/// <summary>
	/// DrawDefault variant of the table-driven draw, with constant 2.
	/// </summary>
	public void QueueSpriteDrawF (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawDefault (frameIndices [frame], x, y, frameTransforms [frame], 2, g);
	}

	/// <summary>
	/// Buckets dir in steps of 15. Values up to 15 and above 345 return 12. Otherwise index is (dir
	/// - 15) / 15 + 1: dir 16 to 29 gives 1, 30 to 44 gives 2, and 345 gives 23, the table's last
	/// index.
	/// </summary>
	public int LookupSpriteIndexB (int dir)
	{
		if (dir <= 15 || dir > 345) {
			return 12;
		}
		int index = (dir - 15) / 15 + 1;
		if (index > 24) {
			index = 24;
		}
		return directionFrames [index];
	}

	/// <summary>
	/// Half-Size steering step that never changes Counter. A null target calls OnArrive, reaching
	/// calls OnReached, and every path returns true.
	/// </summary>
	public bool TrackTargetC (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnArrive ();
			return true;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - (argMobs.Size >> 1) - ourWidth - Y;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / -152 && TrigLookup.AbsoluteValueC (fy) < Tolerance / 171 || Counter > StepLimit) {
			OnReached ();
			return true;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < -24 || fx * fx + fy * fy > 124) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 83) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < 24 || destDir - Heading < -26) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -2);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 54);
			}
		}
		if (Speed < Tolerance) {
			Speed += -14;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 28;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 5;
		fx += VelocityX;
		int extraX = fx >> 19;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 13;
		Y += extraY;
		return true;
	}

	/// <summary>
	/// Fixed Heading 167 with zero DeltaX/DeltaY. After &gt;&gt; 26, VelocityY lies between -32 and
	/// 31.
	/// </summary>
	public void InitSpin (Actor3 argMobs)
	{
		Heading = 167;
		Speed = -30;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 2;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 26;
	}

	/// <summary>
	/// Mode becomes 1, or 4 when X is left of ClipLeft.
	/// </summary>
	public void SetSideStateUp ()
	{
		Mode = 1;
		if (X < ClipLeft) {
			Mode = 4;
		}
	}

	/// <summary>
	/// Same inclusive test as IsInsideView.
	/// </summary>
	public static bool IsInsideRectB (int argx, int argy, int distx, int disty)
	{
		return !(argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty);
	}

	public virtual void OnCollide (ObjectList cspr)
	{
	}

	/// <summary>
	/// Fixed Heading 11 and Speed 157. DeltaX 1 with DeltaY 0 makes each Advance call move one unit
	/// along X only.
	/// </summary>
	public void InitSlide (Actor3 argMobs)
	{
		Heading = 11;
		Speed = 157;
		DeltaX = 1;
		DeltaY = 0;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 15;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 7;
	}

	public virtual void OnLeaveState (ObjectList cspr)
	{
	}

	/// <summary>
	/// Argument-position reducer with no input or gcd guards, like ComputeFractionD and
	/// ComputeFractionI.
	/// </summary>
	public SteeringAgent ComputeFractionG (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		int mval = 0;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Own-field reducer. muly 0 is raised to 1, but gcd has no guard, so a divisor that Tolerance
	/// truncates to 0 throws.
	/// </summary>
	public SteeringAgent ComputeFractionH (int muly, int divy, SteeringAgent p)
	{
		if (muly == 0) {
			muly = 1;
		}
		int mval = 1;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	public virtual void OnCollideTarget (CustomGuiRenderer g, int x, int y)
	{
	}

	/// <summary>
	/// Moves by DeltaX/DeltaY and adds one Tick per call.
	/// </summary>
	public virtual void AdvanceTicksB ()
	{
		Ticks += 1;
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Uses &gt;= and &lt;= instead of a negated or-chain. By De Morgan's law it accepts the same
	/// points as IsInsideView.
	/// </summary>
	public static bool IsInsideRectC (int argx, int argy, int distx, int disty)
	{
		return argx >= GameState.enterSignal.OffsetX - distx && argx <= GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx && argy >= GameState.enterSignal.OffsetY - disty && argy <= GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty;
	}

	/// <summary>
	/// Variant keyed on map type 2 and type ids 104, 5 and 39 of Kind 1, all forcing speed 1. It
	/// restarts the target in state 4 with Ticks starting at 1, when AnimState is neither 8 nor 5
	/// and AnimRange exceeds 1.
	/// </summary>
	public void ApplyAnimStateC (int STATE, Actor3 mobs)
	{
		if (mobs == null || mobs.IsRemoved) {
			return;
		}
		if (STATE == -1) {
			mobs.AnimSpeed = 1;
		}
		switch (STATE) {
		case 0:
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = -25;
			}
			break;
		case 1:
			if (Mode == 0) {
				mobs.AnimSpeed = 41;
			} else {
				mobs.AnimSpeed = 5;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 29;
			}
			break;
		case 2:
			if (Mode == 0) {
				mobs.AnimSpeed = -44;
			} else {
				mobs.AnimSpeed = 1;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 77;
			}
			break;
		}
		if (TileMap.MapType == 2) {
			mobs.AnimSpeed = 1;
		}
		if (mobs.Kind == 1) {
			if (mobs.GetTypeId () == 104 || mobs.GetTypeId () == 5 || mobs.GetTypeId () == 39) {
				mobs.AnimSpeed = 1;
			}
		}
		if (mobs.AnimState != 8 && mobs.AnimState != 5 && mobs.AnimRange > 1) {
			mobs.AnimState = 4;
			mobs.Ticks = 1;
			mobs.ResetAnimation ();
		} else {
			mobs.AnimSpeed = 1;
			mobs.AnimTimer = 0;
		}
	}

	public virtual void OnIdle ()
	{
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsJ (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsK (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Mode 0 gives speed -4 or -6 for STATE 1 or 2, and any other Mode gives 4 or 6, so Mode sets
	/// the sign. Map type 4 and type ids 9, 8 and 19 of Kind 1 zero the speed.
	/// </summary>
	public void ApplyAnimStateF (int STATE, Actor3 mobs)
	{
		if (mobs == null || mobs.IsRemoved) {
			return;
		}
		if (STATE == -1) {
			mobs.AnimSpeed = 0;
		}
		switch (STATE) {
		case 0:
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 12;
			}
			break;
		case 1:
			if (Mode == 0) {
				mobs.AnimSpeed = -4;
			} else {
				mobs.AnimSpeed = 4;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 16;
			}
			break;
		case 2:
			if (Mode == 0) {
				mobs.AnimSpeed = -6;
			} else {
				mobs.AnimSpeed = 6;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 20;
			}
			break;
		}
		if (TileMap.MapType == 4) {
			mobs.AnimSpeed = 0;
		}
		if (mobs.Kind == 1) {
			if (mobs.GetTypeId () == 9 || mobs.GetTypeId () == 8 || mobs.GetTypeId () == 19) {
				mobs.AnimSpeed = 0;
			}
		}
		// Example: STATE 2, Mode 1, AnimTimer 0, AnimState 0, AnimRange 3, no override. This gives
		// speed 6 and timer 20. The test passes, so the target restarts in state 3 and keeps those
		// values.
		if (mobs.AnimState != 4 && mobs.AnimState != 2 && mobs.AnimRange > 0) {
			mobs.AnimState = 3;
			mobs.Ticks = 0;
			mobs.ResetAnimation ();
		} else {
			mobs.AnimSpeed = 0;
			mobs.AnimTimer = 0;
		}
	}

	public virtual void OnTouch (ObjectList cspr)
	{
	}

	public virtual void OnDrawOverlay (CustomGuiRenderer g)
	{
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsL (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Mode becomes 0, or 1 when X is left of ClipLeft; SetSideStateIdle has the same body.
	/// </summary>
	public void SetSideStateDefault ()
	{
		Mode = 0;
		if (X < ClipLeft) {
			Mode = 1;
		}
	}

	/// <summary>
	/// Mode becomes 0, or 8 when X is left of ClipLeft.
	/// </summary>
	public void SetSideStateBack ()
	{
		Mode = 0;
		if (X < ClipLeft) {
			Mode = 8;
		}
	}

	public void SetSideStateLeftAlt ()
	{
		Mode = 1;
		if (X < ClipLeft) {
			Mode = 6;
		}
	}

	/// <summary>
	/// Empty hook. TrackTarget, TrackTargetAndStep, ArriveStep and TrackTargetC call it on their
	/// exit path; SeekTarget and TrackTargetF call it for a null target.
	/// </summary>
	public virtual void OnReached ()
	{
	}

	public virtual void DrawEffect (CustomGuiRenderer g)
	{
	}

	/// <summary>
	/// DrawDefaultMirrored variant of the table-driven draw, with constant 6.
	/// </summary>
	public void QueueSpriteDrawH (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawDefaultMirrored (frameIndices [frame], x, y, frameTransforms [frame], 6, g);
	}

	public virtual bool CanInteract ()
	{
		return true;
	}

	public virtual bool IsBlocking ()
	{
		return false;
	}

	/// <summary>
	/// Same test as IsOutsideView.
	/// </summary>
	public static bool IsOutsideRectF (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return true;
		}
		return false;
	}

	public virtual void OnRemoved ()
	{
	}

	/// <summary>
	/// Argument-position reducer that guards only gcd. Zero inputs pass through, and dividing by
	/// gcd is never a division by zero.
	/// </summary>
	public SteeringAgent ComputeFractionR (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		int mval = 1;
		int dval = 1;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	public virtual void OnDrawShadow (CustomGuiRenderer g)
	{
	}

	/// <summary>
	/// Accepts only dir -62, -61 and -60. For those, dir + 69 is 7 to 9, which divided by 25 gives
	/// index 0. Any other dir returns 0.
	/// </summary>
	public int LookupSpriteIndexC (int dir)
	{
		if (dir <= -63 || dir > -60) {
			return 0;
		}
		int index = (dir - -69) / 25 + 0;
		if (index > 5) {
			index = 124;
		}
		return directionFrames [index];
	}

	/// <summary>
	/// Same Init scheme: Speed -131, zero DeltaX/DeltaY, shifts 17 and 26. A null target gives
	/// Heading 0.
	/// </summary>
	public void InitCircle (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = 78;
				break;
			case 1:
				Heading = 197;
				break;
			case 0:
				Heading = -161;
				break;
			case 2:
				Heading = 0;
				break;
			}
		}
		Speed = -131;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 17;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 26;
	}

	/// <summary>
	/// Variant with map type 1 forcing speed 1 and type ids -97, 6 and 87 of Kind 1 zeroing it. It
	/// restarts in state 5 only when the target is in neither 5 nor 3, so a target already in 5
	/// gets speed 0 and timer 1.
	/// </summary>
	public void ApplyAnimStateD (int STATE, Actor3 mobs)
	{
		if (mobs == null || mobs.IsRemoved) {
			return;
		}
		if (STATE == -1) {
			mobs.AnimSpeed = 1;
		}
		switch (STATE) {
		case 0:
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = -47;
			}
			break;
		case 1:
			if (Mode == 0) {
				mobs.AnimSpeed = -16;
			} else {
				mobs.AnimSpeed = 3;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = -113;
			}
			break;
		case 2:
			if (Mode == 0) {
				mobs.AnimSpeed = 14;
			} else {
				mobs.AnimSpeed = 2;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = -4;
			}
			break;
		}
		if (TileMap.MapType == 1) {
			mobs.AnimSpeed = 1;
		}
		if (mobs.Kind == 1) {
			if (mobs.GetTypeId () == -97 || mobs.GetTypeId () == 6 || mobs.GetTypeId () == 87) {
				mobs.AnimSpeed = 0;
			}
		}
		if (mobs.AnimState != 5 && mobs.AnimState != 3 && mobs.AnimRange > 1) {
			mobs.AnimState = 5;
			mobs.Ticks = 0;
			mobs.ResetAnimation ();
		} else {
			mobs.AnimSpeed = 0;
			mobs.AnimTimer = 1;
		}
	}

	/// <summary>
	/// Same Init scheme as InitFromSpriteAlt's shifts of 10 and 9, with Speed -65 and DeltaX/DeltaY
	/// of 1.
	/// </summary>
	public void InitArc (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = -76;
				break;
			case 1:
				Heading = -33;
				break;
			case 0:
				Heading = 86;
				break;
			case 2:
				Heading = 0;
				break;
			}
		}
		Speed = -65;
		DeltaX = 1;
		DeltaY = 1;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 10;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 9;
	}

	/// <summary>
	/// Argument-position reducer with no guards.
	/// </summary>
	public SteeringAgent ComputeFractionI (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		int mval = 0;
		int dval = 1;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Same test as IsOutsideView.
	/// </summary>
	public static bool IsOutsideRectB (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same direct form as IsInsideRectC.
	/// </summary>
	public static bool IsInsideRectD (int argx, int argy, int distx, int disty)
	{
		return argx >= GameState.enterSignal.OffsetX - distx && argx <= GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx && argy >= GameState.enterSignal.OffsetY - disty && argy <= GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty;
	}

	/// <summary>
	/// Sets state 3 with Ticks 0 unless the target is in 4 or 6.
	/// </summary>
	public void SetAnimTimerC (int STATE, Actor3 mobs)
	{
		if (mobs != null && !mobs.IsRemoved) {
			mobs.AnimTimer = STATE;
			if (mobs.AnimState != 4 && mobs.AnimState != 6) {
				mobs.AnimState = 3;
				mobs.Ticks = 0;
			}
		}
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsF (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Own-field reducer. divy 0 is raised to 1, but gcd has no guard.
	/// </summary>
	public SteeringAgent ComputeFractionJ (int muly, int divy, SteeringAgent p)
	{
		if (divy == 0) {
			divy = 1;
		}
		int mval = 1;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	public virtual bool HasExit ()
	{
		return false;
	}

	public virtual void OnCollideEnd (CustomGuiRenderer g, int x, int y)
	{
	}

	/// <summary>
	/// Half-Size steering step that increments Counter. A null target calls OnTimeout and returns
	/// false. Reaching or running out calls OnLost and returns true, as does a move.
	/// </summary>
	public bool TrackTargetD (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnTimeout ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - (argMobs.Size >> 1) - ourWidth - Y;
		Counter++;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / -181 && TrigLookup.AbsoluteValueC (fy) < Tolerance / 107 || Counter > StepLimit) {
			OnLost ();
			return true;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < -43 || fx * fx + fy * fy > -4) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < -102) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < -38 || destDir - Heading < 36) {
				Heading = TrigLookup.NormalizeDegrees (Heading + 50);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - -127);
			}
		}
		if (Speed < Tolerance) {
			Speed += -167;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 30;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 6;
		fx += VelocityX;
		// The small shifts move X by an eighth and Y by half of offset plus velocity. For example,
		// fx 80 with VelocityX 0 moves X by 10.
		int extraX = fx >> 3;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 1;
		Y += extraY;
		return true;
	}

	/// <summary>
	/// Empty hook. TrackTarget, TrackTargetAndStep and TrackTargetD call it for a null target,
	/// SteerToward and TrackTargetF on their exit path, and SeekStepB on both.
	/// </summary>
	public virtual void OnTimeout ()
	{
	}

	/// <summary>
	/// Speed 4 with &gt;&gt; 3 makes VelocityX half the cosine lookup, rounded toward negative
	/// infinity. After &gt;&gt; 29, VelocityY lies between -4 and 3.
	/// </summary>
	public void InitRetreat (Actor3 argMobs)
	{
		Heading = -44;
		Speed = 4;
		DeltaX = 1;
		DeltaY = 1;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 3;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 29;
	}

	/// <summary>
	/// Fixed Heading -82 and Speed 189, with DeltaY 1 so each Advance call moves one unit along Y.
	/// </summary>
	public void InitRetreatB (Actor3 argMobs)
	{
		Heading = -82;
		Speed = 189;
		DeltaX = 0;
		DeltaY = 1;
		Counter = 0;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 9;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 11;
	}

	public virtual void OnCollideSelf (CustomGuiRenderer g, int x, int y)
	{
	}

	/// <summary>
	/// Fully guarded own-field reducer. Both inputs are raised from 0 to 1 and gcd from 0 to 1, so
	/// only a zero Tolerance can throw.
	/// </summary>
	public SteeringAgent ComputeFractionK (int muly, int divy, SteeringAgent p)
	{
		if (divy == 0) {
			divy = 1;
		}
		if (muly == 0) {
			muly = 1;
		}
		int mval = 0;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Same test as IsOutsideView.
	/// </summary>
	public static bool IsOutsideRectC (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Empty hook. SteerToward calls it for a null target, and PursueStep and SeekStep on their
	/// exit path.
	/// </summary>
	public virtual void OnBlocked ()
	{
	}

	/// <summary>
	/// Same Init scheme with Counter 1. After &gt;&gt; 29, VelocityX lies between -4 and 3.
	/// </summary>
	public void InitHop (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 0;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = -66;
				break;
			case 1:
				Heading = 108;
				break;
			case 0:
				Heading = 107;
				break;
			case 2:
				Heading = 1;
				break;
			}
		}
		Speed = -84;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 1;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 29;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 2;
	}

	/// <summary>
	/// Fixed Heading 148 and Speed -62 with zero DeltaX/DeltaY and Counter 1.
	/// </summary>
	public void InitHopB (Actor3 argMobs)
	{
		Heading = 148;
		Speed = -62;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 1;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 19;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 18;
	}

	public virtual void OnAttach (ObjectList cspr)
	{
	}

	/// <summary>
	/// Same acceptance as IsInsideView, written as an if that returns false for outside points.
	/// </summary>
	public static bool IsInsideRectE (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return false;
		}
		return true;
	}

	public virtual void OnDetach (CustomGuiRenderer g, int x, int y)
	{
	}

	/// <summary>
	/// Fixed Heading 8 and Speed -33, with DeltaX and DeltaY of 1 and Counter 1.
	/// </summary>
	public void InitGlide (Actor3 argMobs)
	{
		Heading = 8;
		Speed = -33;
		DeltaX = 1;
		DeltaY = 1;
		Counter = 1;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 15;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 3;
	}

	/// <summary>
	/// Own-field reducer. muly 0 is raised to 1 and gcd is guarded, but divy 0 passes through.
	/// </summary>
	public SteeringAgent ComputeFractionL (int muly, int divy, SteeringAgent p)
	{
		if (muly == 0) {
			muly = 1;
		}
		int mval = 0;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Mode becomes 1, or 7 when X is left of ClipLeft.
	/// </summary>
	public void SetSideStateRightAlt ()
	{
		Mode = 1;
		if (X < ClipLeft) {
			Mode = 7;
		}
	}

	/// <summary>
	/// Same move as Advance, without counting Ticks.
	/// </summary>
	public virtual void AdvanceRaw ()
	{
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Variant with map type 4 zeroing speed and type ids -24, 5 and 102 of Kind 1 setting it to 1.
	/// It restarts in state 0 when AnimState is neither 3 nor 5 and AnimRange exceeds 1.
	/// </summary>
	public void ApplyAnimStateE (int STATE, Actor3 mobs)
	{
		if (mobs == null || mobs.IsRemoved) {
			return;
		}
		if (STATE == -1) {
			mobs.AnimSpeed = 1;
		}
		switch (STATE) {
		case 0:
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = -101;
			}
			break;
		case 1:
			if (Mode == 0) {
				mobs.AnimSpeed = 108;
			} else {
				mobs.AnimSpeed = 3;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 115;
			}
			break;
		case 2:
			if (Mode == 0) {
				mobs.AnimSpeed = 120;
			} else {
				mobs.AnimSpeed = 1;
			}
			if (mobs.AnimTimer == 0) {
				mobs.AnimTimer = 84;
			}
			break;
		}
		if (TileMap.MapType == 4) {
			mobs.AnimSpeed = 0;
		}
		if (mobs.Kind == 1) {
			if (mobs.GetTypeId () == -24 || mobs.GetTypeId () == 5 || mobs.GetTypeId () == 102) {
				mobs.AnimSpeed = 1;
			}
		}
		if (mobs.AnimState != 3 && mobs.AnimState != 5 && mobs.AnimRange > 1) {
			mobs.AnimState = 0;
			mobs.Ticks = 0;
			mobs.ResetAnimation ();
		} else {
			mobs.AnimSpeed = 1;
			mobs.AnimTimer = 1;
		}
	}

	/// <summary>
	/// Full-Size steering step that increments Counter. A null target calls OnLost, reaching calls
	/// OnLifeEnd, and every path returns false.
	/// </summary>
	public bool TrackTargetE (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnLost ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - argMobs.Size - ourWidth - Y;
		Counter++;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / -191 && TrigLookup.AbsoluteValueC (fy) < Tolerance / 59 || Counter > StepLimit) {
			OnLifeEnd ();
			return false;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < -94 || fx * fx + fy * fy > -96) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 50) {
				Heading = destDir;
			} else if (destDir - Heading >= 1 && destDir - Heading < 141 || destDir - Heading < 60) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -111);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 88);
			}
		}
		if (Speed < Tolerance) {
			Speed += -56;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 16;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 12;
		fx += VelocityX;
		int extraX = fx >> 11;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 23;
		Y += extraY;
		return false;
	}

	/// <summary>
	/// Full-Size steering step that increments Counter. A null target calls OnReached and returns
	/// false. Reaching calls OnTimeout and returns true, as does a move.
	/// </summary>
	public bool TrackTargetF (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnReached ();
			return false;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - argMobs.Size - ourWidth - Y;
		Counter++;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 143 && TrigLookup.AbsoluteValueC (fy) < Tolerance / 193 || Counter > StepLimit) {
			OnTimeout ();
			return true;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 44 || fx * fx + fy * fy > -41) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 17) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < 163 || destDir - Heading < 1) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -1);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 124);
			}
		}
		if (Speed < Tolerance) {
			Speed += -95;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 27;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 11;
		fx += VelocityX;
		int extraX = fx >> 15;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 26;
		Y += extraY;
		return true;
	}

	/// <summary>
	/// Same body as SetSideStateDefault.
	/// </summary>
	public void SetSideStateIdle ()
	{
		Mode = 0;
		if (X < ClipLeft) {
			Mode = 1;
		}
	}

	public virtual void OnPlayerCollide (ObjectList cspr)
	{
	}

	/// <summary>
	/// Own-field reducer. divy 0 is raised to 1, but gcd has no guard.
	/// </summary>
	public SteeringAgent ComputeFractionM (int muly, int divy, SteeringAgent p)
	{
		if (divy == 0) {
			divy = 1;
		}
		int mval = 0;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Empty hook taking the collided list; subclasses supply behaviour.
	/// </summary>
	public virtual void OnPlayerLeave (ObjectList cspr)
	{
	}

	/// <summary>
	/// Same Init scheme: Speed -14, zero DeltaX/DeltaY, Counter 1. A null target gives Heading 1.
	/// </summary>
	public void InitSpring (Actor3 argMobs)
	{
		if (argMobs == null) {
			Heading = 1;
		} else {
			switch (argMobs.Mode) {
			case 3:
				Heading = -124;
				break;
			case 1:
				Heading = 149;
				break;
			case 0:
				Heading = 124;
				break;
			case 2:
				Heading = 0;
				break;
			}
		}
		Speed = -14;
		DeltaX = 0;
		DeltaY = 0;
		Counter = 1;
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 16;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 24;
	}

	/// <summary>
	/// Full-Size steering step that increments Counter. A null target calls OnLifeEnd and reaching
	/// calls OnBlocked; every path returns true.
	/// </summary>
	public bool SeekStep (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnLifeEnd ();
			return true;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - argMobs.Size - ourWidth - Y;
		Counter++;
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 40 && TrigLookup.AbsoluteValueC (fy) < Tolerance / -3 || Counter > StepLimit) {
			OnBlocked ();
			return true;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < -4 || fx * fx + fy * fy > 136) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < -51) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < 161 || destDir - Heading < -35) {
				Heading = TrigLookup.NormalizeDegrees (Heading + -40);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - -49);
			}
		}
		if (Speed < Tolerance) {
			Speed += -197;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 26;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 21;
		fx += VelocityX;
		int extraX = fx >> 7;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 7;
		Y += extraY;
		return true;
	}

	/// <summary>
	/// Own-field reducer. Both inputs are raised from 0 to 1, but gcd has no guard, so a divisor
	/// that Tolerance truncates to 0 throws.
	/// </summary>
	public SteeringAgent ComputeFractionN (int muly, int divy, SteeringAgent p)
	{
		if (divy == 0) {
			divy = 1;
		}
		if (muly == 0) {
			muly = 1;
		}
		int mval = 0;
		int dval = 1;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Half-Size steering step that increments Counter. OnTimeout covers both a null target and the
	/// exit, and both return true. A completed move returns false.
	/// </summary>
	public bool SeekStepB (Actor3 argMobs, int ourWidth)
	{
		if (argMobs == null) {
			OnTimeout ();
			return true;
		}
		int fx = argMobs.PositionX - X;
		int fy = argMobs.PositionY - (argMobs.Size >> 1) - ourWidth - Y;
		Counter++;
		// Tolerance / 1000 sets the arrival box: with Tolerance 8000, both offsets must be under 8
		// units.
		if (TrigLookup.AbsoluteValueC (fx) < Tolerance / 1000 && TrigLookup.AbsoluteValueC (fy) < Tolerance / 1000 || Counter > StepLimit) {
			OnTimeout ();
			return true;
		}
		int destDir = TrigLookup.ArcTangentQuadrant10 (fx, fy);
		// The turn is skipped only when the target is within 64 units (4096 is 64 squared) and 90
		// or more away in heading.
		if (TrigLookup.AbsoluteValueC (destDir - Heading) < 90 || fx * fx + fy * fy > 4096) {
			if (TrigLookup.AbsoluteValueC (destDir - Heading) < 15) {
				Heading = destDir;
			} else if (destDir - Heading >= 0 && destDir - Heading < 180 || destDir - Heading < -180) {
				Heading = TrigLookup.NormalizeDegrees (Heading + 15);
			} else {
				Heading = TrigLookup.NormalizeDegrees (Heading - 15);
			}
		}
		if (Speed < Tolerance) {
			// Speed rises by 2048 per call while below Tolerance, so it can end up to 2047 above
			// it.
			Speed += 2048;
		}
		VelocityX = Speed * TrigLookup.CosineLookupDegrees (Heading) >> 10;
		VelocityY = Speed * TrigLookup.SineLookupDegrees (Heading) >> 10;
		// X moves by (fx + VelocityX) >> 10; for example, fx 2048 with VelocityX 0 moves X by 2.
		fx += VelocityX;
		int extraX = fx >> 10;
		X += extraX;
		fy += VelocityY;
		int extraY = fy >> 10;
		Y += extraY;
		return false;
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsG (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	/// <summary>
	/// Same move as Advance.
	/// </summary>
	public virtual void AdvanceRawB ()
	{
		X += DeltaX;
		Y += DeltaY;
	}

	public static bool IsOutsideRectD (int argx, int argy, int distx, int disty)
	{
		if (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the outside-test condition directly; it accepts the same points as IsOutsideView.
	/// </summary>
	public static bool IsOutsideRectE (int argx, int argy, int distx, int disty)
	{
		return (argx < GameState.enterSignal.OffsetX - distx || argx > GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + distx || argy < GameState.enterSignal.OffsetY - disty || argy > GameState.enterSignal.OffsetY + InputRouter.ScaledHeight + disty);
	}

	public virtual void OnHitPlayer (CustomGuiRenderer g, int x, int y)
	{
	}

	public virtual void OnStart ()
	{
	}

	/// <summary>
	/// Sets state 0 with Ticks 0 unless the target is in 3 or 4.
	/// </summary>
	public void SetAnimTimerD (int STATE, Actor3 mobs)
	{
		if (mobs != null && !mobs.IsRemoved) {
			mobs.AnimTimer = STATE;
			if (mobs.AnimState != 3 && mobs.AnimState != 4) {
				mobs.AnimState = 0;
				mobs.Ticks = 0;
			}
		}
	}

	/// <summary>
	/// Accepts dir from -120 to -85. (dir + 88) / 10 + 1 runs from -2 at -120 to 1 at -85, and
	/// negatives are raised to 0. So -120 to -98 use index 0 and -97 to -85 index 1; any other dir
	/// returns -2.
	/// </summary>
	public int LookupSpriteIndexD (int dir)
	{
		if (dir <= -121 || dir > -85) {
			return -2;
		}
		int index = (dir - -88) / 10 + 1;
		if (index > 110) {
			index = 0;
		}
		if (index < 0) {
			index = 0;
		}
		return directionFrames [index];
	}

	public virtual void OnHitBy (ObjectList cspr)
	{
	}

	public virtual void OnFinish ()
	{
	}

	/// <summary>
	/// Moves by DeltaX/DeltaY and adds one Tick per call.
	/// </summary>
	public virtual void AdvanceCounted ()
	{
		Ticks += 1;
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Argument-position reducer. divy 0 is raised to 1, but gcd has no guard.
	/// </summary>
	public SteeringAgent ComputeFractionO (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		if (divy == 0) {
			divy = 1;
		}
		int mval = 0;
		int dval = 1;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsH (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	public virtual bool IsFinished ()
	{
		return false;
	}

	public virtual void OnHitByPlayer (ObjectList cspr)
	{
	}

	public virtual void OnKilled ()
	{
	}

	/// <summary>
	/// DrawFrameFlipped variant of the table-driven draw, with constant 5.
	/// </summary>
	public void QueueSpriteDrawG (CustomGuiRenderer g, TileSheet graphics, int frame, int x, int y, bool trans, int cameraPosX)
	{
		graphics.DrawFrameFlipped (frameIndices [frame], x, y, frameTransforms [frame], 5, g);
	}

	/// <summary>
	/// Fully guarded argument-position reducer. Both inputs are raised from 0 to 1 and gcd from 0
	/// to 1, so only a zero Tolerance can throw.
	/// </summary>
	public SteeringAgent ComputeFractionP (int muly, int divy, SteeringAgent p, int argX, int argY, int width, int height)
	{
		if (divy == 0) {
			divy = 1;
		}
		if (muly == 0) {
			muly = 1;
		}
		int mval = 0;
		int dval = 1;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		if (gcd == 0) {
			gcd = 1;
		}
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = argX;
			p.PosY = argY;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = width;
			p.TargetY = height;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}

	/// <summary>
	/// Same body as SetSideStateByX: Mode 1, or 0 when X is left of ClipLeft.
	/// </summary>
	public void SetSideStateOff ()
	{
		Mode = 1;
		if (X < ClipLeft) {
			Mode = 0;
		}
	}

	/// <summary>
	/// Same four assignments as SetBounds.
	/// </summary>
	public void SetBoundsI (int x, int y, int simtype, int type)
	{
		X = x;
		Y = y;
		ClipLeft = simtype;
		ClipTop = type;
	}

	public virtual void OnRespawn (ObjectList cspr)
	{
	}

	/// <summary>
	/// Moves by DeltaX/DeltaY and adds one Tick per call.
	/// </summary>
	public virtual void AdvanceCountedB ()
	{
		Ticks += 1;
		X += DeltaX;
		Y += DeltaY;
	}

	/// <summary>
	/// Empty hook. ChaseStep, ArriveStep, TrackTargetB and SeekStep call it for a null target;
	/// SeekTarget and TrackTargetE call it on their exit path.
	/// </summary>
	public virtual void OnLifeEnd ()
	{
	}

	/// <summary>
	/// Sets state 3 with Ticks 1, not 0, unless the target is in 7 or 6.
	/// </summary>
	public void SetAnimTimerE (int STATE, Actor3 mobs)
	{
		if (mobs != null && !mobs.IsRemoved) {
			mobs.AnimTimer = STATE;
			if (mobs.AnimState != 7 && mobs.AnimState != 6) {
				mobs.AnimState = 3;
				mobs.Ticks = 1;
			}
		}
	}

	/// <summary>
	/// Own-field reducer. muly 0 is raised to 1, but gcd has no guard, so a divisor that Tolerance
	/// truncates to 0 throws.
	/// </summary>
	public SteeringAgent ComputeFractionQ (int muly, int divy, SteeringAgent p)
	{
		if (muly == 0) {
			muly = 1;
		}
		int mval = 0;
		int dval = 0;
		int gcd = Actor3.GreatestCommonDivisor (muly, divy) / Tolerance;
		mval = muly / gcd;
		dval = divy / gcd;
		if (TrigLookup.AbsoluteValueC (mval) > TrigLookup.AbsoluteValueC (muly)) {
			mval = muly;
		}
		if (TrigLookup.AbsoluteValueC (dval) > TrigLookup.AbsoluteValueC (divy)) {
			dval = divy;
		}
		if (p != null) {
			p.PosX = X;
			p.PosY = Y;
			p.VelocityX = mval;
			p.VelocityY = dval;
			p.TargetX = ClipLeft;
			p.TargetY = ClipTop;
			p.Stage = gcd;
		} else {
			StepLimit = gcd;
			DeltaX = mval;
			DeltaY = dval;
		}
		return p;
	}
}
