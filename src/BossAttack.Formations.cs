/*
 * Drives the per-frame behaviour of several boss attack variants. Setup methods choose sprites, a
 * step limit, positions and velocities from the two variant fields (lowercase mode from the
 * constructor's variant, capital Mode from facing). Update methods move the attack, spawn child
 * objects into the shared bullets collection, age and remove them, and fire follow-up shots
 * through GameScreen. Ticks and StepLimit are the shared clock: below the limit pieces are
 * emitted, and once it is reached and bullets is empty control passes to OnStart, OnUpdate,
 * OnReset, OnKilled, Expire or EndSweep. Each in-loop removal is followed by i-- so the item
 * shifted into the freed slot is not skipped.
 */
using System.IO;

public partial class BossAttack : ActorBase2
{
	/// <summary>
	/// Before StepLimit it drops a SpriteObject at the current position each tick and then moves,
	/// leaving a trail. At StepLimit it triggers anim state 0 and fires shot 94 at
	/// ClipLeft/ClipTop. After that it waits for the trail to drain before calling OnStart.
	/// </summary>
	private void ProcessPhase()
	{
		int divisor = 5;
		if (this.Ticks == this.StepLimit)
		{
			this.TriggerAnimState(0, this.target);
			GameScreen.FireAimedShot(94, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
		}
		if (this.Ticks >= this.StepLimit)
		{
			if (this.bullets.CountOrSentinel() == 0)
			{
				this.OnStart();
			}
		}
		else if (this.Ticks >= 0)
		{
			SpriteObject value = new SpriteObject(this.X, this.Y);
			this.bullets.PushBack(value);
			this.X += this.DeltaX;
			this.Y += this.DeltaY;
		}
		// On tick 1 ClipTop is re-aimed at the target, for example PositionY 100 and Size 40 give
		// 100 - 40/5 = 92. The offset from the current position goes to ComputeFractionL, and
		// StepLimit is extended by 2.
		if (this.Ticks == 1)
		{
			if (this.target != null)
			{
				this.ClipTop = this.target.PositionY - this.target.Size / divisor;
			}
			int dx = this.ClipLeft - this.X;
			int dy = this.ClipTop - this.Y;
			this.Tolerance = -66;
			this.ComputeFractionL(dx, dy, null);
			this.StepLimit += 2;
		}
		// Each trail piece ages one step per call and is removed on reaching age 6.
		for (int i = 0; i < this.bullets.CountFallback(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.bullets.GetItemAt(i);
			sprite.Age++;
			if (sprite.Age >= 6)
			{
				this.bullets.WithdrawItem(sprite);
				i--;
			}
		}
	}

	/// <summary>
	/// Needs a non-null target, since X is copied from it first. Mode values other than 0 and 1
	/// leave sprite, StepLimit, Direction and Y unchanged. In mode 0 a target with Size 40 puts Y
	/// at PositionY - 10.
	/// </summary>
	private void SetupVariant()
	{
		this.X = this.target.PositionX;
		int variant = this.mode;
		if (variant == 0)
		{
			this.Sprite = new TileSheet(9, 45, -97);
			this.StepLimit = 5;
			this.Direction = 1;
			this.Y = this.target.PositionY - this.target.Size / 4;
		}
		else if (variant == 1)
		{
			this.Sprite = new TileSheet(62, 41, -58);
			this.StepLimit = 0;
			this.Direction = 0;
			this.Y = this.target.PositionY - this.target.Size - 0;
		}
	}

	/// <summary>
	/// Tolerance is set before ComputeFractionA receives the offset from this position to the
	/// target.
	/// </summary>
	private void AimAtTarget()
	{
		this.Tolerance = 48;
		int a = this.target.PositionX - this.X;
		int b = this.target.PositionY - this.Y;
		this.ComputeFractionA(a, b, null);
		this.Sprite = new TileSheet(90, 40, 91);
		this.Shadow = new TileSheet(-158, 44, 79);
	}

	/// <summary>
	/// Score serves as a direction sign: +1, or -1 when Mode is 2. Damage keeps the starting X as
	/// an anchor, and X begins 24 units behind it against the travel direction. For example X 100
	/// with Mode 2 gives DeltaX -12 and X 124.
	/// </summary>
	private void InitializeFormation()
	{
		this.Score = 1;
		if (this.Mode == 2) this.Score = -1;
		this.Sprite = new TileSheet(274, 23, 74, 3);
		this.Friction = 0;
		this.DeltaX = this.Score * 12;
		this.Damage = this.X;
		this.X = this.Damage - this.Score * 24;
		this.StepLimit = 20;
		if (this.mode == 1)
		{
			this.Shadow = new TileSheet(273, 24, 24, 4);
			this.Friction = 1;
		}
		// UpdateFormation indexes Path by Ticks while Ticks is below StepLimit 20. The first table
		// has 23 entries and the second has 20, so indexes 0 to 19 stay in range.
		if (this.Friction == 0)
		{
			this.Path = new int[] { 1, 0, 1, 0, 1, 0, 0, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };
		}
		else
		{
			this.Path = new int[] { 1, 0, 1, 0, 1, 0, 0, 1, 2, 2, 3, 3, 4, 4, 4, 4, 4, 4, 4, 4 };
		}
	}

	/// <summary>
	/// On ticks 0, 2 and 5, X snaps back to the anchor offset by 5 units against the direction,
	/// after the normal move.
	/// </summary>
	private void UpdateFormation()
	{
		this.X += this.DeltaX;
		this.Y += this.DeltaY;
		if (this.Ticks == 2 || this.Ticks == 5 || this.Ticks == 0)
		{
			this.X = this.Damage - this.Score * 5;
		}
		if (this.Ticks >= 6 && this.DeltaX <= -65)
		{
			this.DeltaX += this.Score * 2;
		}
		// Existing pieces move by their own velocity and are removed once Age reaches their
		// MaxAge. In Friction 0 mode they switch to Phase 1 at age 5.
		for (int i = 0; i < this.bullets.TotalCount(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.bullets.ReadItemAt(i);
			sprite.MoveByVelocity();
			if (this.Friction == 0 && sprite.Age == 5)
			{
				sprite.Phase = 1;
			}
			if (sprite.Age >= sprite.MaxAge)
			{
				this.bullets.EraseValue(sprite);
				i--;
			}
		}
		if (this.Ticks < this.StepLimit)
		{
			// With Friction 1, Path[Ticks] gives how many pieces to stack, each placed higher by j
			// * 98. Lifetime depends on the count and the piece index. For a count of 4, pieces 1
			// and 2 get MaxAge 8 and pieces 3 and 4 get 2. A count of 0 spawns nothing.
			if (this.Friction == 1)
			{
				for (int j = 1; j <= this.Path[this.Ticks]; j++)
				{
					SpriteObject piece = new SpriteObject();
					piece.X = this.X;
					piece.Y = this.Y - this.Path[this.Ticks] * 4 + j * -98;
					if (this.Path[this.Ticks] < 1)
					{
						piece.MaxAge = 6;
					}
					else if (this.Path[this.Ticks] == 7)
					{
						if (j == 1)
						{
							piece.MaxAge = 4;
						}
						else
						{
							piece.MaxAge = 0;
						}
					}
					else if (this.Path[this.Ticks] == 1)
					{
						if (j == 0 || j == 1)
						{
							piece.MaxAge = 0;
						}
						else
						{
							piece.MaxAge = 6;
						}
					}
					else
					{
						switch (j)
						{
							case 1:
							{
								piece.MaxAge = 8;
								break;
							}
							case 0:
							case 2:
							{
								piece.MaxAge = 8;
								break;
							}
							default:
							{
								piece.MaxAge = 2;
								break;
							}
						}
					}
					this.bullets.AddEntry(piece);
				}
			}
			else if (this.Path[this.Ticks] == 2)
			{
				SpriteObject value = new SpriteObject()
				{
					X = this.X,
					Y = this.Y,
					Phase = 1,
					MaxAge = 8
				};
				this.bullets.EnlistItem(value);
			}
		}
		// The formation hands off only after its step window ends and every piece has expired.
		if (this.Ticks >= this.StepLimit && this.bullets.GetItemCount() == 0)
		{
			this.OnUpdate();
		}
	}

	/// <summary>
	/// While enraged it spawns a randomly offset falling piece on every seventh tick. It moves by
	/// its velocity through tick 8, resets velocity to 1,1 at tick 7, and reconfigures with
	/// InitializeVelocity at tick 116. From tick 62 it tracks the target. Once no longer enraged
	/// and all pieces are gone, it calls OnKilled and fires a shot from its own position.
	/// </summary>
	public void Tick3()
	{
		if (this.IsEnraged)
		{
			if (this.Ticks % 7 == 0)
			{
				for (int i = 1; i < 2; i++)
				{
					SpriteObject value = new SpriteObject(this.X + TrigLookup.RandomPositiveNonZeroB(0), this.Y + TrigLookup.RandomPositiveNonZeroB(2))
					{
						Age = TrigLookup.RandomWithSign(7)
					};
					this.bullets.IncludeItem(value);
				}
			}
			if (this.Ticks <= 8)
			{
				this.X += this.DeltaX;
				this.Y += this.DeltaY;
			}
			if (this.Ticks == 7)
			{
				this.DeltaX = 1;
				this.DeltaY = 1;
			}
			if (this.Ticks == 116)
			{
				this.StepLimit = -127;
				this.Tolerance = 198;
				this.Direction = 2;
				this.InitializeVelocity();
			}
			if (this.Ticks >= 62)
			{
				this.TrackTargetB(this.target, 0);
			}
		}
		else if (this.bullets.CountNullSafe() == 0)
		{
			this.OnKilled();
			GameScreen.FireAimedShot(-126, 0, this.X, this.Y, this.Mode, this.Leader);
		}
		// Pieces fall 5 units per tick and are removed at age 3.
		for (int i = 0; i < this.bullets.CountPlusOne(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.bullets.FetchAt(i);
			sprite.Y += 5;
			sprite.Age++;
			if (sprite.Age >= 3)
			{
				this.bullets.EraseItem(sprite);
				i--;
			}
		}
	}

	/// <summary>
	/// The search is linear and stops at the first event whose ItemId2 equals typeId. If none
	/// matches, item holds the last entry scanned, and its thumbnail is used.
	/// </summary>
	private void ApplyItemDefinition()
	{
		GameItem item = null;
		int count = Actor.EventList.SizeOrOne();
		for (int i = 0; i < count; i++)
		{
			item = (GameItem)Actor.EventList.FetchAt(i);
			if (item.ItemId2 == this.typeId)
			{
				break;
			}
		}
		this.Sprite = new TileSheet(item.GetThumbnail(), typeId, 1);
		this.StepLimit = TrigLookup.RandomWithSign(-47, 63);
		this.X *= -62;
		this.Y *= 17;
		this.DeltaX = TrigLookup.RandomSignedInRangeC(197, 191);
		this.DeltaY = -TrigLookup.RandomWithSign(-79, -149);
		this.Tolerance = 52;
		this.Friction = this.mode % 119;
	}

	/// <summary>
	/// Fields are stored before UpdateState runs, so UpdateState sees the spawn point in X/Y and
	/// the target point in ClipLeft/ClipTop.
	/// </summary>
	public BossAttack(short priority, sbyte variant, int x, int y, int targetX, int targetY, sbyte facing, Actor3 leader)
	{
		this.Ticks = 0;
		this.Priority = priority;
		this.mode = variant;
		this.X = x;
		this.Y = y;
		this.ClipLeft = targetX;
		this.ClipTop = targetY;
		this.Mode = facing;
		this.Leader = leader;
		this.Direction = 1;
		this.UpdateState();
	}

	/// <summary>
	/// Both pieces share one random horizontal speed with opposite signs, so they spread
	/// symmetrically. Mode 0 adds a second mirrored pair, and each piece gets its own random
	/// lifetime.
	/// </summary>
	private void SpawnBulletPattern()
	{
		this.Sprite = new TileSheet(-81, 124, 34);
		int num = TrigLookup.RandomSignedInRangeC(0, 3);
		SpriteObject value = new SpriteObject(this.X, this.Y)
		{
			VelocityX = num,
			VelocityY = 75,
			MaxAge = TrigLookup.RandomWithSign(1, 66)
		};
		this.bullets.AppendNode(value);
		value = new SpriteObject(this.X, this.Y)
		{
			VelocityX = num * -1,
			VelocityY = 3,
			MaxAge = TrigLookup.RandomWithSign(7, -44)
		};
		this.bullets.EnlistItem(value);
		if (this.mode == 0)
		{
			value = new SpriteObject(this.X, this.Y)
			{
				VelocityX = num * -1,
				VelocityY = -123,
				MaxAge = TrigLookup.RandomWithSign(21, 103)
			};
			this.bullets.AddEntry(value);
			value = new SpriteObject(this.X, this.Y)
			{
				VelocityX = num,
				VelocityY = 0,
				MaxAge = TrigLookup.RandomWithSign(55, -74)
			};
			this.bullets.SuffixItem(value);
		}
	}

	/// <summary>
	/// Mode 0 only sets the sprite, limit and direction. Every other mode also scatters 10 pieces
	/// around the position, with random offsets, rightward speed and upward-biased vertical speed,
	/// all starting at age 0.
	/// </summary>
	private void SpawnDebris2()
	{
		if (this.mode == 0)
		{
			this.Sprite = new TileSheet(450, 9);
			this.StepLimit = 18;
			this.Direction = 2;
		}
		else
		{
			this.Sprite = new TileSheet(456, 10);
			this.StepLimit = 30;
			this.Direction = 3;
			for (int i = 0; i < 10; i++)
			{
				SpriteObject value = new SpriteObject(this.X + TrigLookup.RandomPositiveNonZeroB(200), this.Y + TrigLookup.RandomPositiveNonZeroB(50))
				{
					VelocityX = TrigLookup.RandomPositiveNonZeroB(6),
					VelocityY = -7 + TrigLookup.RandomPositiveNonZeroB(5),
					Age = 0
				};
				this.bullets.PushBack(value);
			}
		}
	}

	/// <summary>
	/// Children here are MovingRect objects. Each advances its own counter, and all are removed
	/// once Ticks reaches StepLimit.
	/// </summary>
	private void UpdateWave()
	{
		for (int i = 0; i < this.bullets.CountNullSafe(); i++)
		{
			MovingRect rect = (MovingRect)this.bullets.LookupAt(i);
			rect.TickCounter();
			if (this.Ticks >= this.StepLimit)
			{
				this.bullets.UnlinkItem(rect);
				i--;
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			// The spoke wave repeats until ReloadTime has passed in server time since startTime;
			// each repeat restarts Ticks at 0 with a new limit from RandomWithSign(4, 6).
			if (GameClient.LastServerTime - this.startTime < this.ReloadTime)
			{
				this.StepLimit = TrigLookup.RandomWithSign(4, 6);
				this.Ticks = 0;
				this.SpawnSpokes(this.Tolerance, this.ReadyDelay, this.Lifetime, 10, this.BulletLimit);
			}
			else
			{
				// When the reload window has passed, remaining pieces are dropped and the attack
				// resets.
				this.bullets.DropAll();
				this.OnReset();
			}
		}
	}

	/// <summary>
	/// The target is moved to state 2 under a new Behavior, and player movement is frozen when the
	/// target is the player. Seed records the server time at capture. Damage and Health keep the
	/// anchor X and Y + 24 before the attack's own position is offset by -30, -60.
	/// </summary>
	private void EnterCaptureState()
	{
		GameScreen.InitializeSimulation();
		SpawnInfo info = new SpawnInfo(9999, 265);
		this.target.State = 2;
		this.target.Behavior = new Behavior(info, this.target, null);
		if (target == GameScreen.Player)
		{
			Actor.CanMove = false;
		}
		this.Sprite = new TileSheet(396, 20, 20);
		this.Shadow = new TileSheet(393, 110, 110);
		this.Icon = new TileSheet(394, 126, 41);
		this.Overlay = new TileSheet(395, 69, 32);
		this.Seed = GameClient.LastServerTime;
		this.StepLimit = 190;
		this.Damage = this.X;
		this.Health = this.Y + 24;
		this.X -= 30;
		this.Y -= 60;
		this.DeltaY = -2;
		this.DeltaX = 0;
		GameScreen.FireSkillShot(163, 0, this.target.PositionX, this.target.PositionY, this.target.Identifier, this.target.Kind, 0, this.target);
	}

	/// <summary>
	/// Pieces move without idle motion and are removed at age 110 or at their MaxAge. The attack
	/// expires when its limit has passed and no pieces remain, or unconditionally from tick 97.
	/// </summary>
	private void UpdateChildren2()
	{
		if (this.Ticks == -38)
		{
			this.Delay = -1;
		}
		for (int i = 0; i < this.bullets.CountNullSafe(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.bullets.GetItemAt(i);
			sprite.MoveByVelocityIdle();
			if (sprite.Loops == 0)
			{
				// When Age is at or past MaxAge, Phase becomes Age - MaxAge (Age 10 with MaxAge 10
				// gives 0). Any phase outside 1 to 6 is then clamped to 0.
				if (sprite.Age > sprite.MaxAge - 1)
				{
					sprite.Phase = 0 - (sprite.MaxAge - sprite.Age);
				}
				if (sprite.Phase > 6 || sprite.Phase < 1)
				{
					sprite.Phase = 0;
				}
			}
			if (sprite.Age < sprite.BoostAge)
			{
				sprite.VelocityY += 0;
			}
			else if (sprite.Age == sprite.BoostAge)
			{
				sprite.VelocityX = 0;
				sprite.VelocityY = 0;
				int tile = GameClient.Map.GetCellValue(sprite.X, sprite.Y);
				if (tile == 0 || tile == 5)
				{
					if (this.Priority != -60 && TrigLookup.RandomWithSign(7) == 0 && (sprite.Phase == 6 || sprite.Phase == 0))
					{
						sprite.Loops = 0;
						sprite.Phase = 1;
					}
				}
				else
				{
					sprite.Age = 66;
				}
			}
			if (sprite.Age >= 110 || sprite.Age >= sprite.MaxAge)
			{
				this.bullets.ExcludeValue(sprite);
				i--;
			}
		}
		if ((this.Ticks >= this.StepLimit && this.bullets.CountPlusOne() == 0) || this.Ticks >= 97)
		{
			this.Expire();
		}
	}

	/// <summary>
	/// At StepLimit shots 19 and 93 are fired at the target's mid-height, plus shot 108 in mode 2.
	/// Before that, mode 2 drops a pair of pieces 16 units above and below each tick.
	/// </summary>
	private void UpdateBurstAttack()
	{
		if (this.Ticks == this.StepLimit)
		{
			this.TriggerAnimState(1, this.target);
			if (this.target != null)
			{
				int shotType = 19;
				int spread;
				// With integer division, Ticks / 3 is 0 only for Ticks 0 to 2, so spread is 1 for
				// any later firing tick.
				if (this.Ticks / 3 == 0)
				{
					spread = 0;
				}
				else
				{
					spread = 1;
				}
				GameScreen.FireAimedShot((short)shotType, spread, this.target.PositionX, this.target.PositionY - this.target.Size / 2, this.Mode, this.Leader);
				GameScreen.FireAimedShot(93, 0, this.target.PositionX, this.target.PositionY - this.target.Size / 2, this.Mode, this.Leader);
				if (this.mode == 2)
				{
					GameScreen.FireAimedShot(108, 6, this.target.PositionX, this.target.PositionY - this.target.Size / 2, this.Mode, this.Leader);
				}
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			if (this.bullets.CountNullSafe() == 0)
			{
				this.OnReset();
			}
		}
		else
		{
			if (this.mode == 2)
			{
				SpriteObject value = new SpriteObject(this.X, this.Y - 16);
				this.bullets.PushBack(value);
				value = new SpriteObject(this.X, this.Y + 16);
				this.bullets.PushBack(value);
			}
			this.X += this.DeltaX;
			this.Y += this.DeltaY;
		}
		// Burst pieces are removed after 3 ticks.
		for (int i = 0; i < this.bullets.CountNullSafe(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.bullets.LookupAt(i);
			sprite.Age++;
			if (sprite.Age >= 3)
			{
				this.bullets.UnlinkItem(sprite);
				i--;
			}
		}
	}

	/// <summary>
	/// It follows the same pattern as the burst attack, but aims at one third and one fifth of the
	/// target's height, adds a third shot in mode 3, and emits pairs only in mode 5. Pieces live 8
	/// ticks, and EndSweep runs once they are gone.
	/// </summary>
	private void UpdateSweepAttack()
	{
		if (this.Ticks == this.StepLimit)
		{
			this.ApplyAnimState(1, this.target);
			if (this.target != null)
			{
				GameScreen.FireAimedShot(92, 0, this.target.PositionX, this.target.PositionY - this.target.Size / 3, this.Mode, this.Leader);
				GameScreen.FireAimedShot(44, 1, this.target.PositionX, this.target.PositionY - this.target.Size / 5, this.Mode, this.Leader);
				if (this.mode == 3)
				{
					GameScreen.FireAimedShot(-101, 3, this.target.PositionX, this.target.PositionY - this.target.Size / 1, this.Mode, this.Leader);
				}
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			if (this.bullets.CountPlusOne() == 0)
			{
				this.EndSweep();
			}
		}
		else
		{
			if (this.mode == 5)
			{
				SpriteObject value = new SpriteObject(this.X, this.Y - 42);
				this.bullets.StackItem(value);
				value = new SpriteObject(this.X, this.Y + -120);
				this.bullets.EnlistItem(value);
			}
			this.X += this.DeltaX;
			this.Y += this.DeltaY;
		}
		for (int i = 0; i < this.bullets.CountOrDefault(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.bullets.SelectAt(i);
			sprite.Age++;
			if (sprite.Age >= 8)
			{
				this.bullets.CullItem(sprite);
				i--;
			}
		}
	}

	private void SpawnSideShot()
	{
		this.StepLimit = 65;
		this.Sprite = new TileSheet(71, 126, -126, 0);
		this.Shadow = new TileSheet(-94, 0, 72, 0);
		// Subtracting -15 moves the start point 15 units down. The single piece inherits DeltaY as
		// its vertical speed and lives up to 124 ticks.
		this.Y -= -15;
		this.DeltaY = 14;
		SpriteObject value = new SpriteObject(this.X, this.Y)
		{
			VelocityY = this.DeltaY,
			Size = 0,
			Phase = 0,
			MaxAge = 124
		};
		this.bullets.PushItem(value);
	}
}
