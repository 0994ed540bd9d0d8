/*
 * Turns an attack object's Priority value into its starting setup. UpdateState is one large
 * switch: each case either writes fixed values straight onto the object or hands the work to a
 * helper method of the class. The values it writes are sprite sheets (Sprite, Shadow, Icon,
 * Overlay), the frame count StepLimit, the frame step Direction, per-frame offsets DeltaX/DeltaY,
 * and sometimes a child SpriteObject pushed onto bullets or a shot fired through
 * GameScreen.FireAimedShot. Two inputs steer most cases: the lowercase mode field and the
 * capitalised Mode property, which are different members and are read separately. Many cases also
 * read this.target or this.Leader, or move X and Y before anything is drawn.
 */
using System;

public partial class BossAttack : ActorBase2
{
	/// <summary>
	/// Reads X, Y, ClipLeft, ClipTop, mode, Mode, target and Leader, and writes the animation and
	/// motion fields that later per-frame code uses. A Priority value with no matching case leaves
	/// the object unchanged.
	/// </summary>
	public void UpdateState()
	{
		// These offsets point from the current position to the clip point and are taken once, at
		// entry. Cases that move ClipLeft, ClipTop, X or Y must work them out again before they
		// use them, as cases 13, 27 and 178 do.
		int dx = this.ClipLeft - this.X;
		int dy = this.ClipTop - this.Y;
		// Many cases follow one pattern: choose a TileSheet, then set StepLimit as the frame count
		// and Direction as the frame step. Cases that only call a helper leave all of that to the
		// helper.
		switch (this.Priority)
		{
		case 164:
			this.SpawnRadial();
			// Delay is set to -1 only after SpawnRadial returns, so the helper still sees the
			// earlier Delay value. Many other cases below also set Delay to -1.
			this.Delay = -1;
			break;
		case 0:
			this.Direction = 2;
			this.StepLimit = 6;
			this.Sprite = new TileSheet(3, 30, 50);
			if (this.mode == 1)
			{
				this.StepLimit = 5;
				this.Sprite = new TileSheet(449, 5);
			}
			break;
		case 1:
			this.Direction = 1;
			this.StepLimit = 4;
			this.Sprite = new TileSheet(6, 38, 38);
			break;
		case 86:
			this.Direction = 2;
			this.StepLimit = 6;
			this.Sprite = new TileSheet(84, 64, 40);
			break;
		case 3:
			this.Sprite = new TileSheet(18, 20, 21);
			this.Direction = 1;
			this.StepLimit = 4;
			break;
		case 4:
			this.Sprite = new TileSheet(19, 50, 54, 35, 38);
			if (this.mode > 0)
			{
				this.Sprite = new TileSheet(107, 50, 54, 38, 41);
				// The shot's second argument is mode minus one, cast to sbyte, so mode 1 passes 0
				// and mode 3 passes 2.
				GameScreen.FireAimedShot(47, (sbyte)(this.mode - 1), this.X, this.Y, this.Mode, this.Leader);
			}
			this.Direction = 1;
			this.StepLimit = 5;
			break;
		case 5:
			this.Sprite = new TileSheet(21, 20, 21);
			this.Direction = 1;
			this.StepLimit = 4;
			break;
		case 6:
			this.Tolerance = 100;
			this.Sprite = new TileSheet(298, 24, 24, 6);
			// Modes 1 to 3 add a Shadow. Modes 2 and 3 also swap the Sprite, and mode 3 alone adds
			// an Icon. Every other mode keeps the single base sheet.
			if (this.mode == 1 || this.mode == 2 || this.mode == 3)
			{
				if (this.mode == 2 || this.mode == 3)
				{
					this.Sprite = new TileSheet(299, 26, 26, 2);
				}
				this.Shadow = new TileSheet(27, 24, 24);
				if (this.mode == 3)
				{
					this.Icon = new TileSheet(326, 26, 26, 3);
				}
			}
			if (this.Leader != null)
			{
				// Copying the Leader's Duration ties this object's timing to the object that
				// spawned it. With no Leader, Duration keeps whatever value it already had.
				this.Duration = this.Leader.Duration;
			}
			this.Direction = 1;
			this.StepLimit = TrigLookup.RandomWithSign(12, 20);
			// Position is multiplied by 100 before ChooseRandomVelocity runs, so that method and
			// any later motion for this kind work in units of a hundredth of a pixel. For example,
			// X = 37 becomes 3700.
			this.X *= 100;
			this.Y *= 100;
			this.ChooseRandomVelocity();
			break;
		case 90:
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(195, 40, 27, 40, 27);
			}
			else
			{
				this.Sprite = new TileSheet(26, 40, 20);
			}
			this.Direction = 2;
			this.StepLimit = 4;
			break;
		case 8:
			this.Sprite = new TileSheet(30, 38, 38);
			this.Direction = 2;
			this.StepLimit = 6;
			break;
		case 9:
			this.Sprite = new TileSheet(34, 62, 64, 45, 46);
			this.Direction = 2;
			this.StepLimit = 6;
			break;
		case 10:
			this.Sprite = new TileSheet(15 + TrigLookup.RandomWithSign(3), 55, 55, 40, 40);
			this.Direction = 2;
			this.StepLimit = 6;
			break;
		case 11:
		{
			// mode is overwritten with 14 plus twice the random value and is then used as the tile
			// index. Only when it equals 14 is the sheet built without the last two size
			// arguments.
			this.mode = (sbyte)(14 + TrigLookup.RandomWithSign(2) * 2);
			SpriteObject spriteObject = new SpriteObject();
			spriteObject.X = this.X;
			spriteObject.Y = this.Y;
			spriteObject.MaxAge = 6;
			if (this.mode == 14)
			{
				// The child SpriteObject gets MaxAge 6, which matches this object's StepLimit of
				// 6.
				spriteObject.Sprite = new TileSheet(mode, 55, 55);
			}
			else
			{
				spriteObject.Sprite = new TileSheet(mode, 55, 55, 40, 40);
			}
			this.bullets.PushBack(spriteObject);
			this.Direction = 2;
			this.StepLimit = 6;
			GameScreen.FireAimedShot(93, 0, this.X, this.Y, this.Mode, this.Leader);
			break;
		}
		case 12:
			this.Sprite = new TileSheet(36, 28, 28);
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(106, 28, 28);
				GameScreen.FireAimedShot(36, 0, this.X, this.Y, this.Mode, this.Leader);
			}
			this.Direction = 2;
			this.StepLimit = 6;
			break;
		case 13:
			if (this.target != null)
			{
				// When a target exists, the aim point is moved to the target's horizontal position
				// and halfway up its height. dx and dy are then worked out again because the entry
				// values used the old clip point.
				this.ClipLeft = this.target.PositionX;
				this.ClipTop = this.target.PositionY - this.target.Height / 2;
			}
			dx = this.ClipLeft - this.X;
			dy = this.ClipTop - this.Y;
			if (this.mode == 3 || this.mode == 4 || this.mode == 5)
			{
				this.Shadow = new TileSheet(69, 14, 48);
				this.Icon = new TileSheet(27, 24, 32);
				this.Sprite = new TileSheet(275, 35, 25);
				if (this.mode == 4 || this.mode == 5)
				{
					this.Sprite = new TileSheet(318, 35, 25);
				}
				if (this.mode == 5)
				{
					this.Shadow = new TileSheet(410, 3);
				}
			}
			else if (this.mode == 1 || this.mode == 2)
			{
				this.Shadow = new TileSheet(69, 14, 48);
				if (this.mode == 2)
				{
					this.Icon = new TileSheet(27, 24, 32);
				}
				this.Sprite = new TileSheet(44, 25, 15);
			}
			else
			{
				this.Sprite = new TileSheet(44, 25, 15);
			}
			this.Direction = 1;
			this.Tolerance = 12;
			// ComputeFractionK receives the fresh offsets, and Tolerance is set just before the
			// call, so that call sees the value 12.
			this.ComputeFractionK(dx, dy, null);
			// The random spawn offset is bounded by the column count of the sheet chosen just
			// above, so the Sprite must be assigned first.
			this.SpawnOffset = TrigLookup.RandomWithSign(Sprite.Columns);
			break;
		case 16:
			this.StepLimit = 3;
			// A negative mode selects the 80x32 sheet. Zero or positive selects the 80x25 sheet.
			if (this.mode < 0)
			{
				this.Sprite = new TileSheet(301, 80, 32, 3);
			}
			else
			{
				this.Sprite = new TileSheet(300, 80, 25, 3);
			}
			if (this.Leader != null)
			{
				this.Duration = this.Leader.Duration;
			}
			this.Direction = 2;
			this.DeltaX = -4;
			// Only Mode 2 turns the motion positive. Mode 0 and Mode 1 both move at -4.
			if (this.Mode == 2)
			{
				this.DeltaX = 4;
			}
			break;
		case 19:
			if (this.mode == 0)
			{
				this.Sprite = new TileSheet(14, 55, 55);
				this.Shadow = new TileSheet(15, 55, 55, 40, 40);
			}
			else if (this.mode == 1)
			{
				this.Sprite = new TileSheet(16, 55, 55, 40, 40);
				this.Shadow = new TileSheet(17, 55, 55, 40, 40);
			}
			this.StepLimit = 8;
			this.Direction = 2;
			break;
		case 20:
			this.Sprite = new TileSheet(49, 70, 70, 50, 50);
			this.Direction = 2;
			this.StepLimit = 6;
			this.SpawnOffset = TrigLookup.RandomWithSign(8);
			break;
		case 21:
			this.SpawnRandomBullets();
			break;
		case 22:
			this.InitSpeedByKind();
			break;
		case 23:
			this.Tolerance = 14;
			this.ConfigureShapes();
			this.ComputeFractionK(dx, dy, null);
			break;
		case 24:
			this.ApplyKindSettings();
			break;
		case 25:
			if (this.mode == 4)
			{
				this.Sprite = new TileSheet(281, 29, 50);
			}
			else
			{
				this.Sprite = new TileSheet(68, 28, 44);
				if (this.mode == 1 || this.mode == 2 || this.mode == 3)
				{
					this.Shadow = new TileSheet(69, 14, 48);
					if (this.mode == 2 || this.mode == 3)
					{
						this.Icon = new TileSheet(27, 24, 32);
					}
				}
			}
			// Damage stores an x coordinate 5 pixels from the spawn point: to the left for any
			// Mode except 0, and to the right for Mode 0.
			this.Damage = this.X - 5;
			if (this.Mode == 0)
			{
				this.Damage = this.X + 5;
			}
			this.Direction = 2;
			this.StepLimit = 6;
			if (this.mode == 3)
			{
				this.StepLimit = 4;
			}
			break;
		case 26:
			if (this.mode == 2)
			{
				this.Sprite = new TileSheet(278, 70, 70);
			}
			else if (this.mode == 3)
			{
				this.Sprite = new TileSheet(279, 70, 70);
			}
			else if (this.mode == 4)
			{
				this.Sprite = new TileSheet(420, 70, 70);
			}
			else if (this.mode == 5)
			{
				this.Sprite = new TileSheet(466, 4);
			}
			else
			{
				this.Sprite = new TileSheet(70, 52, 60, 36, 41);
			}
			this.Direction = 1;
			this.StepLimit = 6;
			// LaneOffsets has five entries here and three for mode 1, while StepLimit is set on
			// its own to 6 and 4 rather than taken from the array length.
			this.LaneOffsets = new int[]
			{
				0,
				1,
				2,
				0,
				3
			};
			if (this.mode == 1)
			{
				this.StepLimit = 4;
				this.LaneOffsets = new int[]
				{
					0,
					2,
					0
				};
			}
			break;
		case 27:
			if (this.target != null)
			{
				this.ClipLeft = this.target.PositionX;
				this.ClipTop = this.target.PositionY;
			}
			dx = this.ClipLeft - this.X;
			dy = this.ClipTop - this.Y;
			this.Sprite = new TileSheet(72, 32, 60);
			this.Shadow = new TileSheet(27, 24, 32);
			this.Direction = 2;
			this.Tolerance = 12;
			this.ComputeFractionK(dx, dy, null);
			break;
		case 29:
			// Damage and Health hold the spawn X and Y here, not combat values, so the spawn point
			// is kept while the object moves.
			this.Damage = this.X;
			this.Health = this.Y;
			this.StepLimit = 20;
			this.Sprite = new TileSheet(74, 60, 74);
			this.Shadow = new TileSheet(75, 82, 25);
			this.Icon = new TileSheet(18, 20, 21);
			break;
		case 30:
			// FireInterval takes mode. Damage and Health store the spawn point times 1000, for
			// example X = 12 gives 12000. SpawnSpokes then receives Tolerance 5, ReadyDelay 10,
			// Lifetime 20, a fourth argument of 0 and BulletLimit 4.
			this.FireInterval = this.mode;
			this.Damage = this.X * 1000;
			this.Health = this.Y * 1000;
			this.StepLimit = TrigLookup.RandomWithSign(4, 6);
			this.Tolerance = 5;
			this.ReadyDelay = 10;
			this.Lifetime = 20;
			this.BulletLimit = 4;
			this.SpawnSpokes(this.Tolerance, this.ReadyDelay, this.Lifetime, 0, this.BulletLimit);
			break;
		case 35:
			this.Sprite = new TileSheet(89, 28, 44);
			this.Direction = 2;
			this.StepLimit = 6;
			break;
		case 36:
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(283, 22, 28);
			}
			else
			{
				this.Sprite = new TileSheet(78, 22, 28);
			}
			// DeltaY of -3 moves the object upward each step, and DeltaX comes from
			// RandomPositiveNonZeroB(2).
			this.DeltaX = TrigLookup.RandomPositiveNonZeroB(2);
			this.DeltaY = -3;
			this.StepLimit = TrigLookup.RandomWithSign(7, 12);
			break;
		case 47:
			this.SpawnSidePair();
			break;
		case 37:
			this.Damage = this.X;
			this.Health = this.Y;
			this.StepLimit = 20;
			this.Sprite = new TileSheet(69, 14, 48);
			if (this.mode == 1)
			{
				this.Shadow = new TileSheet(103, 35, 19, 35, 19);
				this.Icon = new TileSheet(18, 20, 21);
			}
			else
			{
				this.Shadow = new TileSheet(102, 35, 19);
			}
			break;
		case 38:
			this.StepLimit = 5;
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(104, 30, 30);
			}
			else if (this.mode == 2)
			{
				this.Sprite = new TileSheet(243, 36, 36);
			}
			else if (this.mode == 3)
			{
				this.Sprite = new TileSheet(82, 30, 30);
			}
			else
			{
				this.Sprite = new TileSheet(82, 30, 30);
			}
			break;
		case 138:
			this.StepLimit = 5;
			this.Sprite = new TileSheet(243, 36, 36, 4);
			break;
		case 39:
			this.StepLimit = 8;
			if (this.target != null)
			{
				// The object is placed over the target, 20 pixels above the top of its height.
				// Cases 40, 175 and 185 use the same placement. With no target, the spawn position
				// stays.
				this.X = this.target.PositionX;
				this.Y = this.target.PositionY - this.target.Height - 20;
			}
			if (this.mode == 3)
			{
				this.Sprite = new TileSheet(25, 80, 40);
			}
			else if (this.mode == 2)
			{
				this.Sprite = new TileSheet(328, 38, 27);
			}
			else
			{
				this.Sprite = new TileSheet(95, 32, 27);
			}
			break;
		case 40:
			this.StepLimit = 6;
			if (this.target != null)
			{
				this.X = this.target.PositionX;
				this.Y = this.target.PositionY - this.target.Height - 20;
			}
			if (this.mode == 2)
			{
				this.Sprite = new TileSheet(328, 38, 27);
				this.Shadow = new TileSheet(329, 56, 31);
			}
			else if (this.mode == 4)
			{
				this.Sprite = new TileSheet(462, 4);
				this.Shadow = new TileSheet(329, 56, 31);
			}
			else
			{
				this.Sprite = new TileSheet(95, 32, 27);
				this.Shadow = new TileSheet(97, 56, 31);
			}
			this.Icon = new TileSheet(96, 28, 79, 1);
			break;
		case 175:
			this.StepLimit = 15;
			if (this.target != null)
			{
				this.X = this.target.PositionX;
				this.Y = this.target.PositionY - this.target.Height - 20;
			}
			this.Sprite = new TileSheet(25, 80, 40);
			this.Shadow = new TileSheet(329, 56, 31);
			this.Icon = new TileSheet(238, 30, 73);
			this.Overlay = new TileSheet(195, 2);
			break;
		case 185:
			this.StepLimit = 8;
			if (this.target != null)
			{
				this.X = this.target.PositionX;
				this.Y = this.target.PositionY - this.target.Height - 20;
			}
			if (this.mode == 3)
			{
				this.Sprite = new TileSheet(25, 80, 40);
			}
			else if (this.mode == 2)
			{
				this.Sprite = new TileSheet(462, 4);
			}
			else
			{
				this.Sprite = new TileSheet(95, 32, 27);
			}
			break;
		case 41:
			this.StepLimit = 4;
			this.Sprite = new TileSheet(93, 64, 48, 41, 31);
			break;
		case 42:
			this.StepLimit = 4;
			this.Sprite = new TileSheet(98, 78, 70, 56, 50);
			break;
		case 48:
			this.SpawnRainBullets2();
			break;
		case 120:
			this.SpawnScatterBullets();
			break;
		case 168:
			this.SpawnBurst2();
			break;
		case 183:
			this.SpawnDebris2();
			break;
		case 169:
			this.ConfigureByKind();
			break;
		case 49:
			this.AimAtTarget2();
			break;
		case 50:
			this.SpawnRingShots();
			break;
		case 89:
			this.Sprite = new TileSheet(34, 62, 64, 45, 46);
			this.StepLimit = 6;
			this.Direction = 2;
			break;
		case 52:
			this.Sprite = new TileSheet(118, 62, 64, 47, 48);
			this.StepLimit = 8;
			this.Direction = 2;
			GameScreen.FireAimedShot(63, 0, this.X, this.Y, this.Mode, this.Leader);
			break;
		case 53:
		{
			this.Sprite = new TileSheet(121, 32, 32);
			// The step count shrinks as the scroll offset plus scroll velocity grows. A sum of 0
			// gives 12 steps, 100 gives 12 / 2 = 6, and 1100 gives 12 / 12 = 1.
			int steps = (int)(12.0 / (1.0 + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100.0));
			// A large sum such as 1300 gives 12 / 14 ≈ 0.86, which the int cast truncates to 0.
			// This clamp raises it to 1 so the animation still runs at least one step.
			if (steps <= 0)
			{
				steps = 1;
			}
			this.StepLimit = steps;
			this.Direction = 2;
			break;
		}
		case 54:
			this.InitPatternByKind();
			break;
		case 55:
			this.Sprite = new TileSheet(100, 15, 20);
			this.StepLimit = 10;
			this.Direction = 2;
			if (this.target != null)
			{
				this.X = this.target.PositionX;
				this.Y = this.target.PositionY;
			}
			break;
		case 56:
			this.Sprite = new TileSheet(8, 40, 47, 40, 47);
			this.StepLimit = 4;
			// The target's aura is hidden unless its APBGMIPCCLK value is 4. With no target,
			// nothing is touched.
			if (this.target != null && this.target.APBGMIPCCLK != 4)
			{
				this.target.HideAura = true;
			}
			break;
		case 57:
			this.Sprite = new TileSheet(107, 50, 54, 38, 41);
			this.StepLimit = 10;
			this.Direction = 2;
			break;
		case 58:
			this.Sprite = new TileSheet(138, 62, 64, 47, 48);
			this.StepLimit = 8;
			this.Direction = 2;
			GameScreen.FireAimedShot(63, 0, this.X, this.Y, this.Mode, this.Leader);
			break;
		case 59:
			this.ConfigurePattern();
			break;
		case 60:
			this.SpawnBurst3();
			break;
		case 61:
			this.Direction = 1;
			this.StepLimit = 4;
			this.Sprite = new TileSheet(143, 38, 38);
			break;
		case 62:
			this.Delay = -1;
			// The sprite sheet depends on the current map: map index 2 uses tile 154, and every
			// other map uses 151.
			if (TileMap.CurrentMapIndex == 2)
			{
				this.Sprite = new TileSheet(154, 20, 15);
			}
			else
			{
				this.Sprite = new TileSheet(151, 20, 15);
			}
			// The step count grows with the horizontal distance to ClipLeft, one step per 10
			// pixels plus 20. A distance of 95 gives 9 + 20 = 29.
			this.StepLimit = TrigLookup.AbsoluteValueC(this.ClipLeft - this.X) / 10 + 20;
			// An even count is bumped to the next odd number. A distance of 100 gives 30, which
			// becomes 31.
			if (this.StepLimit % 2 == 0)
			{
				this.StepLimit++;
			}
			// The step is 10 pixels toward ClipLeft. When ClipLeft equals X, the object still
			// moves right at +10.
			this.DeltaX = 10;
			if (this.ClipLeft < this.X)
			{
				this.DeltaX = -10;
			}
			break;
		case 63:
			this.Delay = -1;
			// Modes up to 2, including negative ones, take a random Friction. Higher modes use the
			// mode number itself.
			if (this.mode <= 2)
			{
				this.Friction = TrigLookup.RandomWithSign(3);
			}
			else
			{
				this.Friction = this.mode;
			}
			this.Sprite = new TileSheet(245, 25, 21, 3);
			this.StepLimit = TrigLookup.RandomWithSign(30, 50);
			break;
		case 64:
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(279, 70, 70);
			}
			else if (this.mode == 2)
			{
				this.Sprite = new TileSheet(420, 70, 70);
			}
			else if (this.mode == 3)
			{
				this.Sprite = new TileSheet(466, 4);
			}
			else
			{
				this.Sprite = new TileSheet(169, 52, 60, 40, 46);
			}
			this.Direction = 1;
			this.StepLimit = 4;
			break;
		case 65:
			this.Sprite = new TileSheet(171, 153, 84, 100, 54);
			this.Direction = 2;
			this.StepLimit = 8;
			this.Delay = -1;
			break;
		case 170:
			this.Sprite = new TileSheet(414, 8);
			this.StepLimit = 16;
			this.Delay = -1;
			break;
		case 181:
			this.Sprite = new TileSheet(443, 5);
			this.StepLimit = 30;
			this.Direction = 2;
			this.Delay = -1;
			break;
		case 171:
			this.Sprite = new TileSheet(408, 4);
			this.StepLimit = 8;
			this.Direction = 2;
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(448, 10);
				this.StepLimit = 10;
				this.Direction = 1;
			}
			break;
		case 66:
			this.Delay = -1;
			this.Sprite = new TileSheet(226, 13, 11, 3);
			this.StepLimit = TrigLookup.RandomWithSign(15, 20);
			break;
		case 68:
			this.Sprite = new TileSheet(177, 48, 56, 40, 47);
			this.StepLimit = 8;
			this.Direction = 2;
			GameScreen.FireAimedShot(59, 0, this.X, this.Y - 10, this.Mode, this.Leader);
			break;
		case 69:
			// Seed records the last server time before PrepareCharge(2) runs. Index is set to 3000
			// only after that call, so the helper sees the earlier Index.
			this.Seed = GameClient.LastServerTime;
			this.PrepareCharge(2);
			this.Index = 3000;
			break;
		case 70:
			this.StepLimit = 40;
			this.PrepareCharge(5);
			break;
		case 71:
			this.Sprite = new TileSheet(190, 30, 30);
			this.StepLimit = 6;
			this.Direction = 2;
			break;
		case 72:
			this.StepLimit = 3;
			this.Sprite = new TileSheet(191, 60, 17);
			this.Direction = 2;
			this.DeltaX = -3;
			if (this.Mode == 2)
			{
				this.DeltaX = 3;
			}
			break;
		case 73:
			this.Tolerance = 2;
			// StepLimit is the horizontal distance divided by Tolerance (2), plus one. A distance
			// of 41 gives 20 + 1 = 21, and zero distance still gives 1 step.
			this.StepLimit = TrigLookup.AbsoluteValueC(this.ClipLeft - this.X) / this.Tolerance + 1;
			break;
		case 74:
			this.Tolerance = 2;
			this.StepLimit = TrigLookup.AbsoluteValueC(this.ClipLeft - this.X) / this.Tolerance + 1;
			this.Delay = -1;
			break;
		case 154:
		case 155:
			this.SpawnRadialBurst();
			break;
		case 75:
			this.Tolerance = 5;
			this.Sprite = new TileSheet(192, 25, 25);
			this.Shadow = new TileSheet(51, 9, 9);
			this.Icon = new TileSheet(52, 5, 5);
			// Nothing above changes X, Y or the clip point in this case, so these offsets equal
			// the ones taken at entry.
			dx = this.ClipLeft - this.X;
			dy = this.ClipTop - this.Y;
			this.ComputeFractionK(dx, dy, null);
			break;
		case 76:
			this.SpawnParticles();
			break;
		case 77:
		{
			this.Direction = 2;
			this.Sprite = new TileSheet(85, 34, 34, 28, 28);
			int steps = (int)(12.0 / (1.0 + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100.0));
			if (steps <= 0)
			{
				steps = 1;
			}
			this.StepLimit = steps;
			break;
		}
		case 78:
			this.Tolerance = 8;
			this.Sprite = new TileSheet(192, 25, 25);
			this.Shadow = new TileSheet(51, 9, 9);
			this.Icon = new TileSheet(52, 5, 5);
			dx = this.ClipLeft - this.X;
			dy = this.ClipTop - this.Y;
			this.ComputeFractionK(dx, dy, null);
			break;
		case 79:
			// The level-up sheet is loaded only on first use and stored in the static
			// FrameRenderer.TextureFrame17. Later objects of this kind share that same sheet
			// instance.
			if (FrameRenderer.TextureFrame17 == null)
			{
				FrameRenderer.TextureFrame17 = new TileSheet(LoadedImage.LoadImageFromText("/interface/levelup.png"), 115, 35);
			}
			this.Sprite = FrameRenderer.TextureFrame17;
			this.DeltaY = -3;
			// Odd modes rise more slowly, at -2 instead of -3. In C#, a negative odd mode gives a
			// remainder of -1, so it keeps the faster -3.
			if (this.mode % 2 == 1)
			{
				this.DeltaY = -2;
			}
			this.StepLimit = 18;
			this.Friction = this.mode;
			break;
		case 177:
			if (this.mode == 0)
			{
				// Modes other than 0 and 1 load no image here and keep whatever Sprite the object
				// already had.
				this.Sprite = new TileSheet(LoadedImage.LoadImageFromText("/interface/pvp3_e.png"), 1);
			}
			else if (this.mode == 1)
			{
				this.Sprite = new TileSheet(LoadedImage.LoadImageFromText("/interface/pvp4_e.png"), 1);
			}
			this.DeltaY = -3;
			if (this.mode % 2 == 1)
			{
				this.DeltaY = -2;
			}
			this.StepLimit = 18;
			this.Friction = 0;
			break;
		case 80:
			this.Sprite = new TileSheet(11, 40, 50);
			this.StepLimit = 4;
			this.Direction = 2;
			break;
		case 81:
			this.Sprite = new TileSheet(106, 28, 28);
			this.StepLimit = 6;
			this.Direction = 2;
			break;
		case 82:
			this.Sprite = new TileSheet(198, 40, 40);
			this.Shadow = new TileSheet(85, 34, 34, 28, 28);
			this.StepLimit = 6;
			this.Direction = 2;
			break;
		case 83:
			this.InitializeCharges();
			break;
		case 84:
			this.SpawnShards();
			break;
		case 85:
			this.FireInterval = this.mode;
			this.Damage = this.X * 1000;
			this.Health = this.Y * 1000;
			this.StepLimit = TrigLookup.RandomWithSign(4, 6);
			this.Tolerance = 5;
			this.ReadyDelay = 10;
			this.Lifetime = 20;
			this.BulletLimit = 4;
			// This variant matches case 30 except that it passes 10 as the fourth SpawnSpokes
			// argument and then assigns its own Sprite and Shadow after the spokes are created.
			this.SpawnSpokes(this.Tolerance, this.ReadyDelay, this.Lifetime, 10, this.BulletLimit);
			this.Sprite = new TileSheet(51, 9, 9);
			this.Shadow = new TileSheet(52, 5, 5);
			break;
		case 2:
			this.Sprite = new TileSheet(195, 40, 27, 40, 27);
			this.Shadow = new TileSheet(32, 45, 45, 34, 34);
			this.StepLimit = 5;
			break;
		case 14:
			this.Sprite = new TileSheet(42, 53, 48);
			this.DeltaY = 4;
			this.StepLimit = 4;
			this.Direction = 2;
			break;
		case 88:
			this.Sprite = new TileSheet(46, 70, 100, 49, 70);
			this.LaneOffsets = new int[]
			{
				0,
				0,
				0,
				1,
				1,
				1,
				2,
				2,
				2,
				2,
				2,
				2,
				2,
				3,
				3,
				3,
				4,
				4,
				4,
				4,
				4
			};
			// StepLimit follows the table length, 21 entries here, so each step reads exactly one
			// lane offset. Cases 124, 125, 139 and 142 size StepLimit the same way.
			this.StepLimit = this.LaneOffsets.Length;
			GameScreen.FireAimedShot(17, TrigLookup.RandomWithSign(20, 30), this.X, this.Y, this.Mode, this.Leader);
			break;
		case 142:
			this.Sprite = new TileSheet(46, 70, 100, 49, 70);
			if (this.mode == 1)
			{
				this.LaneOffsets = new int[]
				{
					0,
					0,
					1,
					1,
					1,
					1,
					1,
					1,
					1,
					1,
					1,
					1,
					1,
					4,
					4
				};
			}
			else
			{
				this.LaneOffsets = new int[]
				{
					0,
					0,
					0,
					0,
					0,
					0,
					0,
					0,
					0,
					4,
					4
				};
			}
			// With mode 1 the table holds 15 entries, and otherwise 11, so the animation length
			// changes with mode.
			this.StepLimit = this.LaneOffsets.Length;
			GameScreen.FireAimedShot(17, TrigLookup.RandomWithSign(20, 30), this.X, this.Y, this.Mode, this.Leader);
			break;
		case 17:
			this.Sprite = new TileSheet(39, 53, 28);
			// The step count is mode itself, so a mode of 0 or below gives no steps.
			this.StepLimit = mode;
			this.Delay = -1;
			break;
		case 18:
			this.Sprite = new TileSheet(33, 62, 42, 40, 27);
			this.StepLimit = 10;
			this.Direction = 2;
			this.DeltaY = -2;
			break;
		case 28:
			this.Direction = 1;
			this.Sprite = new TileSheet(9, 63, 21);
			this.StepLimit = 24;
			this.DeltaY = -3;
			if (this.Target != null)
			{
				this.X = this.Target.PositionX;
				this.Y = this.Target.PositionY - this.Target.Size / 2;
			}
			GameScreen.FireAimedShot(50, 0, this.X, this.Y, this.Mode, this.Leader);
			break;
		case 31:
			this.SpawnScatter();
			break;
		case 32:
			this.SpawnMarker();
			break;
		case 87:
			this.Tolerance = 100;
			this.Sprite = new TileSheet(80, 30, 15);
			this.Direction = 2;
			this.StepLimit = TrigLookup.RandomWithSign(6, 12);
			this.X *= 100;
			this.Y *= 100;
			this.ChooseRandomVelocity();
			break;
		case 34:
			this.Sprite = new TileSheet(104, 30, 30);
			this.Direction = 2;
			this.StepLimit = 6;
			break;
		case 33:
			this.StepLimit = 8;
			// Cases 33, 15, 44, 51 and 7 make the Leader the Target. Cases 51 and 7 then read
			// Target's position straight away.
			this.Target = this.Leader;
			break;
		case 15:
			this.Target = this.Leader;
			this.StepLimit = 15;
			break;
		case 44:
			this.StepLimit = 9;
			this.Target = this.Leader;
			break;
		case 51:
			this.Target = this.Leader;
			this.StepLimit = 16;
			if (this.Mode == 0)
			{
				this.X -= 20;
			}
			else
			{
				this.X += 20;
			}
			// The horizontal shift of 20 is to the left for Mode 0 and to the right for any other
			// Mode. Y then moves to half the Target's Size above its PositionY.
			this.Y = this.Target.PositionY - this.Target.Size / 2;
			this.Shadow = new TileSheet(23, 24, 24);
			this.Sprite = new TileSheet(27, 24, 24);
			break;
		case 7:
			this.Target = this.Leader;
			this.Sprite = new TileSheet(12, 15, 15);
			this.Tolerance = 24;
			this.StepLimit = 20;
			this.Y -= 6;
			if (this.Mode == 0)
			{
				this.X -= 20;
			}
			else
			{
				this.X += 20;
			}
			this.Y = this.Target.PositionY - this.Target.Size / 2;
			break;
		case 91:
			this.StepLimit = 4;
			this.LaneOffsets = new int[]
			{
				4,
				3,
				2,
				0
			};
			this.Sprite = new TileSheet(121, 32, 32);
			break;
		case 92:
			this.StepLimit = 4;
			this.LaneOffsets = new int[]
			{
				4,
				4,
				5,
				5
			};
			this.Sprite = new TileSheet(85, 34, 34, 28, 28);
			break;
		case 93:
			this.SpawnSparks3();
			break;
		case 95:
			for (int count = TrigLookup.RandomWithSign(5, 8), n = 0; n < count; n++)
			{
				SpriteObject spriteObject = new SpriteObject(TrigLookup.RandomPositiveNonZeroB(20), TrigLookup.RandomWithSign(10));
				// Each particle's Rotation copies its starting Y, and VelocityY is negated so
				// every particle starts moving upward.
				spriteObject.Rotation = spriteObject.Y;
				spriteObject.VelocityY = -TrigLookup.RandomWithSign(2, 4);
				this.bullets.PushBack(spriteObject);
			}
			break;
		case 45:
			this.Delay = -1;
			this.Sprite = new TileSheet(168, 112, 69, 89, 55);
			this.StepLimit = 8;
			this.Direction = 2;
			break;
		case 46:
		case 159:
			this.ShowIntro();
			break;
		case 96:
			this.FireAtTarget();
			break;
		case 97:
			this.SetupTargeting();
			break;
		case 98:
			this.Sprite = new TileSheet(92, 64, 126, 45, 89, 1);
			this.Shadow = new TileSheet(99, 32, 32);
			this.StepLimit = 16;
			break;
		case 99:
			this.Sprite = new TileSheet(201, 64, 50, 45, 35);
			this.Shadow = new TileSheet(202, 40, 92, 30, 69, 1);
			this.Icon = new TileSheet(99, 32, 32);
			this.StepLimit = 12;
			break;
		case 172:
			this.Sprite = new TileSheet(402, 4);
			this.StepLimit = 12;
			if (this.mode == 1)
			{
				this.Shadow = new TileSheet(468, 6);
				this.StepLimit = 18;
			}
			break;
		case 173:
			this.Sprite = new TileSheet(403, 2);
			this.StepLimit = 4;
			this.Direction = 2;
			if (this.mode == 1)
			{
				this.StepLimit = 8;
				this.Direction = 4;
			}
			break;
		case 176:
			this.Sprite = new TileSheet(71, 5);
			this.StepLimit = 5;
			break;
		case 174:
			this.Sprite = new TileSheet(411, 3);
			this.StepLimit = 12;
			break;
		case 180:
		{
			this.Sprite = new TileSheet(446, 10);
			this.Shadow = new TileSheet(411, 3);
			this.Direction = 2;
			this.StepLimit = 20;
			SpriteObject spriteObject = new SpriteObject();
			spriteObject.X = this.X;
			// The child starts 20 pixels above this object and drifts 6 pixels per step: left for
			// Mode 0 and right for any other Mode.
			spriteObject.Y = this.Y - 20;
			if (this.Mode == 0)
			{
				spriteObject.VelocityX = -6;
			}
			else
			{
				spriteObject.VelocityX = 6;
			}
			// MaxAge of 20 matches the StepLimit of 20 set above.
			spriteObject.MaxAge = 20;
			this.bullets.PushBack(spriteObject);
			break;
		}
		case 100:
			this.Sprite = new TileSheet(144, 37, 55);
			this.Direction = 3;
			this.StepLimit = 6;
			break;
		case 101:
			this.SpawnBurst();
			break;
		case 102:
			this.InitFollowTarget();
			break;
		case 103:
			this.LoadLayout();
			break;
		case 104:
			this.InitRainBullets();
			break;
		case 105:
			this.SpawnScatterBullets2();
			break;
		case 106:
			this.StepLimit = 10;
			this.Sprite = new TileSheet(101, 40, 47);
			break;
		case 107:
			this.ConfigurePattern();
			break;
		case 108:
			// Cases 108, 109, 110 and 115 set IsActive when the client reports a frozen state, and
			// then continue with their normal setup anyway.
			if (GameClient.IsInFrozenState())
			{
				this.IsActive = true;
			}
			this.SpawnSparks2();
			break;
		case 109:
			if (GameClient.IsInFrozenState())
			{
				this.IsActive = true;
			}
			this.Sprite = new TileSheet(223, 19, 15);
			this.Direction = 2;
			// StepLimit is the sheet's column count times Direction (2), so it can only be worked
			// out after the Sprite is assigned.
			this.StepLimit = this.Sprite.Columns * this.Direction;
			// The object is lifted by one tile height. For Mode 2 it is also shifted left by one
			// tile width.
			this.Y -= this.Sprite.TileHeight;
			if (this.Mode == 2)
			{
				this.X -= this.Sprite.TileWidth;
			}
			break;
		case 110:
		case 115:
			if (GameClient.IsInFrozenState())
			{
				this.IsActive = true;
			}
			this.ConfigurePattern();
			break;
		case 111:
			this.StepLimit = 60;
			this.Sprite = new TileSheet(238, 30, 73);
			this.Shadow = new TileSheet(67, 3, 25, 1);
			this.Icon = new TileSheet(239, 38, 22, 38, 22);
			for (int i = 0; i < 3; i++)
			{
				SpriteObject spriteObject = new SpriteObject(TrigLookup.RandomPositiveNonZeroB(20), -5 + TrigLookup.RandomWithSign(10));
				spriteObject.VelocityY = -TrigLookup.RandomWithSign(12, 20);
				// Phase is drawn against Shadow.Columns, which reads the Shadow sheet assigned a
				// few lines above. Without that assignment the column count would not come from
				// this kind's sheet.
				spriteObject.Phase = TrigLookup.RandomWithSign(Shadow.Columns);
				this.bullets.PushBack(spriteObject);
			}
			break;
		case 112:
			this.Delay = -1;
			this.Sprite = new TileSheet(246, 49, 21, 35, 15, 4);
			this.StepLimit = 40;
			break;
		case 113:
			this.Sprite = new TileSheet(252, 62, 64, 40, 41);
			this.Shadow = new TileSheet(174, 40, 40, 4);
			this.Tolerance = 12;
			// Mode 2 widens Tolerance from 12 to 14. Heading takes a random value from
			// RandomWithSign(90).
			if (this.mode == 2)
			{
				this.Tolerance = 14;
			}
			this.StepLimit = 10;
			this.Heading = TrigLookup.RandomWithSign(90);
			break;
		case 114:
			this.DeltaX = 3;
			if (this.Mode == 0)
			{
				this.DeltaX = -3;
			}
			this.Sprite = new TileSheet(259, 30, 14);
			this.StepLimit = 4;
			this.Direction = 2;
			break;
		case 116:
			if (this.mode == 1)
			{
				this.Delay = -1;
			}
			this.Sprite = new TileSheet(268, 24, 32);
			this.StepLimit = 20;
			break;
		case 117:
			this.Delay = -1;
			this.Sprite = new TileSheet(269, 24, 10);
			// Friction is set to 1 only when the random draw returns 0, and otherwise keeps its
			// earlier value.
			if (TrigLookup.RandomWithSign(3) == 0)
			{
				this.Friction = 1;
			}
			this.StepLimit = TrigLookup.RandomWithSign(16, 30);
			break;
		case 118:
			this.Sprite = new TileSheet(144, 37, 55);
			this.Direction = 3;
			this.StepLimit = 6;
			break;
		case 119:
			this.BuildShape();
			break;
		case 182:
			this.SetupRingPattern();
			break;
		case 121:
			this.LaneOffsets = new int[]
			{
				15328484,
				16118000,
				16578808,
				16777215,
				16777215
			};
			this.StepLimit = 16;
			break;
		case 122:
			this.StepLimit = 10;
			this.Direction = 2;
			this.Sprite = new TileSheet(289, 60, 60, 3);
			break;
		case 123:
			this.StepLimit = 8;
			this.Direction = 2;
			this.Sprite = new TileSheet(290, 60, 60, 4);
			// mode is capped at 3 for this kind. Values of 3 or below, negatives included, pass
			// through unchanged.
			if (this.mode > 3)
			{
				this.mode = 3;
			}
			break;
		case 124:
			this.Sprite = new TileSheet(246, 49, 21, 4);
			this.LaneOffsets = new int[]
			{
				3,
				1,
				0,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				5,
				0,
				1,
				2,
				3
			};
			// The table has 28 entries: 3, 1, 0, then twenty-one 5s, then 0, 1, 2, 3. So this
			// animation lasts 28 steps.
			this.StepLimit = this.LaneOffsets.Length;
			this.Delay = -1;
			break;
		case 125:
			this.LaneOffsets = new int[]
			{
				0,
				1,
				2,
				3,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				3,
				2,
				1,
				0
			};
			this.StepLimit = this.LaneOffsets.Length;
			this.Sprite = new TileSheet(294, 57, 57, 3);
			break;
		case 127:
			this.InitializeAimedShot();
			break;
		case 128:
			this.RandomizeSetup();
			break;
		case 126:
			this.InitHardMode();
			break;
		case 129:
			this.DoNothing();
			break;
		case 130:
			this.SpawnRainBullets();
			break;
		case 131:
			this.Sprite = new TileSheet(306, 38, 22, 3);
			break;
		case 132:
			this.Sprite = new TileSheet(309, 78, 70, 4);
			if (this.mode == 0)
			{
				this.StepLimit = 4;
				this.Direction = 1;
				this.DeltaX = -6;
				if (this.Mode == 2)
				{
					this.DeltaX = 6;
				}
			}
			else
			{
				this.StepLimit = 16;
				this.Direction = 1;
				this.DeltaX = -16;
				if (this.Mode == 2)
				{
					this.DeltaX = 16;
				}
			}
			break;
		case 133:
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(314, 96, 39);
			}
			else
			{
				this.Sprite = new TileSheet(312, 121, 77);
			}
			this.StepLimit = 30;
			this.Delay = -1;
			break;
		case 134:
			this.Sprite = new TileSheet(314, 96, 39);
			this.Shadow = new TileSheet(315, 77, 54, 3);
			this.StepLimit = 30;
			this.Delay = -1;
			break;
		case 135:
			this.Sprite = new TileSheet(320, 62, 44);
			this.StepLimit = 4;
			this.Direction = 2;
			this.DeltaX = -20;
			if (this.Mode == 2)
			{
				this.DeltaX = 20;
			}
			break;
		case 136:
			this.Sprite = new TileSheet(321, 52, 70, 3);
			this.Direction = 1;
			// The pattern table holds 20 rows, one per step, as StepLimit below shows. Empty rows
			// hold nothing, the first row is a single 0, and other rows list up to three values.
			this.PatternTable = new int[][]
			{
				new int[1],
				new int[]
				{
					3
				},
				new int[0],
				new int[0],
				new int[0],
				new int[]
				{
					1
				},
				new int[]
				{
					4
				},
				new int[0],
				new int[0],
				new int[0],
				new int[]
				{
					2
				},
				new int[]
				{
					5
				},
				new int[0],
				new int[]
				{
					3,
					2,
					1
				},
				new int[]
				{
					0,
					2,
					4
				},
				new int[]
				{
					3,
					5,
					4
				},
				new int[0],
				new int[]
				{
					3,
					2,
					1
				},
				new int[]
				{
					0,
					2,
					4
				},
				new int[]
				{
					3,
					5,
					4
				}
			};
			this.StepLimit = this.PatternTable.Length;
			break;
		case 137:
			this.SpawnBulletWall();
			break;
		case 139:
			if (this.mode == 1)
			{
				this.Sprite = new TileSheet(407, 52, 199, 1);
			}
			else
			{
				this.Sprite = new TileSheet(327, 38, 198, 1);
			}
			if (this.mode == 1)
			{
				this.LaneOffsets = new int[]
				{
					0,
					0,
					-1,
					1,
					-1,
					0,
					0,
					-1,
					1,
					1
				};
			}
			else
			{
				this.LaneOffsets = new int[]
				{
					0,
					0,
					-1,
					1,
					-1,
					2,
					2,
					-1,
					3
				};
			}
			// The table holds 10 entries for mode 1 and 9 otherwise, and StepLimit follows
			// whichever was chosen.
			this.StepLimit = this.LaneOffsets.Length;
			break;
		case 184:
			this.Sprite = new TileSheet(464, 6);
			this.Direction = 4;
			this.StepLimit = 24;
			break;
		case 140:
		case 167:
			this.SpawnPairShots();
			break;
		case 141:
			this.Phase = this.mode;
			// Phase copies mode before the sheet is built, so the sheet receives it as its last
			// argument.
			this.Sprite = new TileSheet(335, 80, 80, (sbyte)2, this.Phase);
			this.StepLimit = 8;
			this.Direction = 2;
			break;
		case 143:
			// Only modes 0 to 11 select a sheet, at tile 338 plus mode, so mode 5 uses tile 343.
			// Any other mode only sets IsActive.
			if (this.mode >= 0 && this.mode <= 11)
			{
				this.Sprite = new TileSheet(338 + mode, 1);
				this.StepLimit = 30;
				this.DeltaY = -9 + TrigLookup.RandomPositiveNonZeroB(3);
			}
			else
			{
				this.IsActive = true;
			}
			break;
		case 144:
			this.FireInterval = this.mode;
			this.Delay = -1;
			// Cases 144 and 145 repeat the case 30 setup with Delay -1 added. Case 144 uses
			// Tolerance 7, ReadyDelay 15 and BulletLimit 8. Case 145 uses Lifetime 15.
			this.Damage = this.X * 1000;
			this.Health = this.Y * 1000;
			this.StepLimit = TrigLookup.RandomWithSign(4, 6);
			this.Tolerance = 7;
			this.ReadyDelay = 15;
			this.Lifetime = 20;
			this.BulletLimit = 8;
			this.SpawnSpokes(this.Tolerance, this.ReadyDelay, this.Lifetime, 0, this.BulletLimit);
			break;
		case 145:
			this.FireInterval = this.mode;
			this.Delay = -1;
			this.Damage = this.X * 1000;
			this.Health = this.Y * 1000;
			this.StepLimit = TrigLookup.RandomWithSign(4, 6);
			this.Tolerance = 5;
			this.ReadyDelay = 10;
			this.Lifetime = 15;
			this.BulletLimit = 4;
			this.SpawnSpokes(this.Tolerance, this.ReadyDelay, this.Lifetime, 0, this.BulletLimit);
			break;
		case 146:
		{
			this.Sprite = new TileSheet(85, 34, 34, 28, 28);
			// The first ring fires 4 bullets at speed 7. The angle starts at 30 and adds 120, 60,
			// 120, giving 30, 150, 210 and 330 degrees. The final 60 added after the fourth bullet
			// is never used.
			int angle = 30;
			for (int j = 0; j < 4; j++)
			{
				// Children start at the position times 1000, and their velocities are the trig
				// lookup results scaled by the speed factor.
				SpriteObject spriteObject = new SpriteObject(this.X * 1000, this.Y * 1000);
				spriteObject.VelocityX = TrigLookup.CosineLookupDegrees(angle) * 7;
				spriteObject.VelocityY = TrigLookup.SineLookupDegrees(angle) * 7;
				this.bullets.PushBack(spriteObject);
				if (j == 0 || j == 2)
				{
					angle += 120;
				}
				else
				{
					angle += 60;
				}
			}
			// The second ring resets the angle and fires 4 faster bullets at speed 12, at 0, 90,
			// 180 and 270 degrees.
			angle = 0;
			for (int k = 0; k < 4; k++)
			{
				SpriteObject spriteObject = new SpriteObject(this.X * 1000, this.Y * 1000);
				spriteObject.VelocityX = TrigLookup.CosineLookupDegrees(angle) * 12;
				spriteObject.VelocityY = TrigLookup.SineLookupDegrees(angle) * 12;
				this.bullets.PushBack(spriteObject);
				angle += 90;
			}
			this.StepLimit = 10;
			break;
		}
		case 147:
			this.InitializeFormation();
			break;
		case 148:
			this.Sprite = new TileSheet(312, 121, 77);
			this.StepLimit = 20;
			this.Delay = -1;
			break;
		case 149:
			this.Sprite = new TileSheet(327, 38, 198, 1);
			this.StepLimit = 4;
			this.Direction = 1;
			this.Y = this.target.PositionY;
			break;
		case 150:
			this.Sprite = new TileSheet(367, 35, 14);
			this.StepLimit = 1000;
			this.Direction = 2;
			this.Y = this.target.PositionY - this.target.Height;
			break;
		case 178:
		{
			this.Sprite = new TileSheet(LoadedImage.LoadImageFromText("/eff/goal.png"), 4);
			this.StepLimit = 30;
			this.Icon = new TileSheet(LoadedImage.LoadImageFromText("/eff/khungthanh.png"), 1);
			this.Shadow = new TileSheet(LoadedImage.LoadImageFromText("/eff/ball.png"), 4);
			this.X = this.target.PositionX;
			this.Y = this.target.PositionY;
			// The aim point is set 200 pixels right of and 30 pixels above the target. dy is then
			// reduced by a random amount, so the path varies a little each time.
			this.ClipLeft = this.X + 200;
			this.ClipTop = this.Y - 30;
			this.DeltaX = 5;
			this.DeltaY = -1;
			this.Tolerance = 10;
			dx = this.ClipLeft - this.X;
			dy = this.ClipTop - this.Y - TrigLookup.RandomWithSign(20);
			this.ComputeFractionK(dx, dy, null);
			// The later assignment sets StepLimit to 40, replacing the 30 written at the top of
			// this case.
			this.StepLimit = 40;
			// The target's NextState and APBGMIPCCLK are set to 2, and its CurrentBehavior is
			// replaced with a new Behavior built from SpawnInfo(9999, 280). Cases 153 and 158 do
			// the same with 256 and 257.
			this.target.NextState = 2;
			this.target.APBGMIPCCLK = 2;
			SpawnInfo spawnInfo = new SpawnInfo(9999, 280);
			this.target.CurrentBehavior = new Behavior(spawnInfo, this.target, null);
			break;
		}
		case 151:
			this.Sprite = new TileSheet(87, 35, 35, 5);
			this.StepLimit = 5;
			this.Direction = 1;
			this.Y = this.target.PositionY - this.target.Height / 2;
			break;
		case 152:
			this.Sprite = new TileSheet(368, 56, 92);
			this.StepLimit = 1000;
			this.LaneOffsets = new int[]
			{
				-1,
				-1,
				0,
				0,
				0,
				0,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1
			};
			this.Y = this.target.PositionY + 4;
			break;
		case 153:
		{
			this.Sprite = new TileSheet(369, 37, 59);
			this.Shadow = new TileSheet(370, 14, 16);
			this.Icon = new TileSheet(221, 5, 5, 4);
			this.StepLimit = 250;
			this.target.APBGMIPCCLK = 2;
			SpawnInfo spawnInfo = new SpawnInfo(9999, 256);
			this.target.CurrentBehavior = new Behavior(spawnInfo, this.target, null);
			// The object sits 3 pixels right of the target, or 3 pixels left when the target's
			// WakeType is 0.
			this.X = this.target.PositionX + 3;
			if (this.target.WakeType == 0)
			{
				this.X = this.target.PositionX - 3;
			}
			break;
		}
		case 156:
			this.Sprite = new TileSheet(381, 64, 35);
			this.DeltaY = -6;
			this.Y = this.target.PositionY - this.target.Height;
			this.Health = 0;
			this.StepLimit = 1000;
			break;
		case 157:
			this.Sprite = new TileSheet(382, 58, 80, 3);
			this.DeltaX = TrigLookup.RandomWithSign(3);
			if (this.Mode == 0)
			{
				this.DeltaX *= -1;
			}
			// The object is lifted by twice the last digit of the frame counter, between 0 and 18
			// pixels. A FrameCounter of 37 gives 7 × 2 = 14.
			this.Y -= GameClient.FrameCounter % 10 * 2;
			this.StepLimit = 15;
			this.Ticks = TrigLookup.RandomWithSign(4);
			this.Delay = -1;
			break;
		case 158:
		{
			// Mode is copied from the target's WakeType, and every Mode check below uses that
			// copied value.
			this.Mode = target.WakeType;
			this.Sprite = new TileSheet(385, 15, 27);
			this.Shadow = new TileSheet(386, 12, 22);
			this.Icon = new TileSheet(221, 5, 5, 4);
			this.Overlay = new TileSheet(18, 20, 21);
			this.StepLimit = 130;
			this.target.APBGMIPCCLK = 2;
			SpawnInfo spawnInfo = new SpawnInfo(9999, 257);
			// Y is lifted 15 pixels before Health records it, so Health holds the raised value.
			this.Y -= 15;
			this.target.CurrentBehavior = new Behavior(spawnInfo, this.target, null);
			this.X = this.target.PositionX + 25;
			// With a WakeType other than 0 the object sits 25 pixels right of the target and
			// Damage records a point 14 pixels back toward it. Mode 0 mirrors both to the left.
			this.Damage = this.X - 14;
			if (this.Mode == 0)
			{
				this.X = this.target.PositionX - 25;
				this.Damage = this.X + 14;
			}
			this.Health = this.Y;
			// Score is 1 except for Mode 2, which gives -1.
			this.Score = 1;
			if (this.Mode == 2)
			{
				this.Score = -1;
			}
			break;
		}
		case 160:
			this.SpawnSpread();
			break;
		case 161:
			this.InitializePattern();
			break;
		case 162:
			this.EnterCaptureState();
			break;
		case 163:
			this.Sprite = new TileSheet(392, 101, 44);
			this.Delay = -1;
			this.StepLimit = 190;
			this.Damage = this.X;
			this.Health = this.Y + 24;
			this.Seed = GameClient.LastServerTime;
			break;
		case 179:
			this.InitPlacement();
			break;
		}
	}
}
