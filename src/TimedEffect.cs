/// <summary>
/// Floating text and number popups that move each tick and draw in a style picked by an integer
/// effect code. The numeric constructor goes through InitHomingMotion and the text constructors go
/// through InitTextEffectG; both set the position, the velocity and a StepLimit tick budget, and
/// DrawEffect later switches on the same code to choose a renderer. AdvanceTicks moves the effect
/// by DeltaX and DeltaY, and sets IsActive once Ticks reaches StepLimit. For codes 16 and 25 with
/// large values, it also steps displayedValue up toward targetValue. The static CreatedCount is
/// shared by all instances and varies the sideways motion and the slowdown of each numeric popup.
/// </summary>
public class TimedEffect : ActorBase2
{
	/// <summary>
	/// Effect codes. The methods below compare effectType against the bare numbers, and there is no
	/// constant for 12.
	/// </summary>
	public const sbyte Empty = 0;

	public const sbyte Bolt = 1;

	public const sbyte Arc = 2;

	public const sbyte Blast = 3;

	public const sbyte Shard = 4;

	public const sbyte Spike = 5;

	public const sbyte Orb = 6;

	public const sbyte Wave = 7;

	public const sbyte Pulse = 8;

	public const sbyte Beam = 9;

	public const sbyte Nova = 10;

	public const sbyte Ring = 11;

	public const sbyte Dart = 13;

	public const sbyte Flame = 14;

	public const sbyte Spark = 15;

	public const sbyte Chain = 16;

	public const sbyte Cloud = 17;

	public const sbyte Drop = 18;

	public const sbyte Glow = 19;

	public const sbyte Bloom = 20;

	public const sbyte Rift = 21;

	public const sbyte Surge = 22;

	public const sbyte Comet = 23;

	public const sbyte Halo = 24;

	public const sbyte Vortex = 25;

	private string text;

	/// <summary>
	/// Effect code chosen at construction. In InitTextEffectG, a negative value selects a tile
	/// theme by its negation instead of a preset.
	/// </summary>
	private int effectType;

	/// <summary>
	/// Ticks left in a pause that AdvanceTicks starts when a text effect's vertical speed reaches
	/// zero; it counts down by one per tick.
	/// </summary>
	private int holdTicks;

	private int targetValue;

	private int secondaryValue;

	/// <summary>
	/// Age in ticks after which numeric effects begin braking their upward speed: 6 to 8, or always
	/// 8 for codes 16 and 25.
	/// </summary>
	private int slowdownStart;

	private int ageTicks;

	private int displayedValue;

	/// <summary>
	/// Ticks spent with the count settled at its target; from 6 onward the popup drifts upward.
	/// </summary>
	private int settledTicks;

	private int countStep;

	private TextTheme textTheme;

	private bool hasGravity;

	private bool isCounting;

	/// <summary>
	/// Incremented only by InitHomingMotion and never reset. Its residues pick each numeric popup's
	/// sideways direction and slowdown start.
	/// </summary>
	public static int CreatedCount;

	public void InitHomingMotion(int RemainingTime, int secondaryValue, int PositionX, int PositionY, int effectType)
	{
		TimedEffect.CreatedCount++;
		this.Layer = 1;
		this.hasGravity = false;
		this.holdTicks = 0;
		this.ageTicks = 0;
		this.X = PositionX;
		this.Y = PositionY;
		this.effectType = effectType;
		this.targetValue = RemainingTime;
		this.secondaryValue = secondaryValue;
		this.DeltaY = -TrigLookup.RandomWithSign(7, 9);
		this.StepLimit = TrigLookup.RandomWithSign(26, 30);
		// Creations run in a cycle of 9. When num is 0, 3 or 6, DeltaX is left untouched;
		// otherwise it is plus or minus 3 by the parity of CreatedCount % 5. Example: CreatedCount
		// 14 gives num 5, so DeltaX is -3 because 14 % 5 = 4 is even, and slowdownStart is 6 + 5/3
		// = 7.
		int num = TimedEffect.CreatedCount % 9;
		bool flag = num % 3 != 0;
		if (flag)
		{
			bool flag2 = TimedEffect.CreatedCount % 5 % 2 == 1;
			if (flag2)
			{
				this.DeltaX = 3;
			}
			else
			{
				this.DeltaX = -3;
			}
		}
		this.slowdownStart = 6 + num / 3;
		// Only codes 16 and 25 take the else branch, where the displayed value equals the target
		// unless that target is at least one million.
		bool flag3 = this.effectType != 16 && this.effectType != 25;
		if (flag3)
		{
		}
		else
		{
			this.displayedValue = this.targetValue = RemainingTime;
			this.slowdownStart = 8;
			bool flag4 = RemainingTime >= 1000000;
			if (flag4)
			{
				this.isCounting = true;
				// Large values count up from 500000 in steps of a tenth of the remaining gap,
				// capped at 300000. For example, 2000000 gives steps of 150000, while 5000000
				// would give 450000 and is capped. StepLimit grows by 20 to leave time for the
				// count.
				this.displayedValue = 500000;
				this.countStep = (RemainingTime - this.displayedValue) / 10;
				bool flag5 = this.countStep > 300000;
				if (flag5)
				{
					this.countStep = 300000;
				}
				this.Delay = 1;
				this.StepLimit += 20;
			}
		}
	}

	public override void DrawEffect(CustomGuiRenderer renderer)
	{
		// num shifts the text right by half the sprite tile width and stays 0 when no sprite is
		// attached. The sprite is placed left of X by half the text width, measured with Preset04
		// whatever theme is used below.
		int num = 0;
		bool flag = this.Sprite != null;
		if (flag)
		{
			num = this.Sprite.TileWidth / 2;
			int num2 = TextTheme.Preset04.MeasureTextWidthWrap(this.text) / 2;
			this.Sprite.DrawTop(this.Friction, this.X - num2, this.Y + 5, 0, 3, renderer);
		}
		switch (this.effectType)
		{
		case 2:
			FrameRenderer.DrawTextWithShadow(renderer, this.text, this.X + num, this.Y, 2);
			return;
		case 6:
			TextTheme.Preset02.DrawTextBlock(renderer, this.text, this.X + num, this.Y, 2);
			return;
		case 7:
			FrameRenderer.DrawTileWithShadow(renderer, this.text, this.X + num, this.Y, 2, 5);
			return;
		case 3:
		case 4:
			FrameRenderer.DrawSurround(renderer, this.text, this.X + num, this.Y, 2, (this.effectType == 4) ? 4 : 1, 7);
			return;
		case 5:
			FrameRenderer.DrawTileWithShadow(renderer, this.text, this.X + num, this.Y, 2, 1);
			return;
		// Codes 1 and 24 draw the text twice: a Preset06 copy one pixel right and down, under the
		// effect's own theme.
		case 1:
		case 24:
			TextTheme.Preset06.DrawTextBlock(renderer, this.text, this.X + num + 1, this.Y + 1, 2);
			this.textTheme.DrawTextBlock(renderer, this.text, this.X + num, this.Y, 2);
			return;
		case 9:
			FrameRenderer.DrawTileWithShadow(renderer, this.text, this.X + num, this.Y, 2, 6);
			return;
		case 10:
			TextTheme.Preset05.DrawTextBlock(renderer, this.text, this.X + num, this.Y, 2);
			return;
		// Numeric codes pass effectType through as the number style. A positive secondaryValue is
		// drawn 12 right and 12 down with style 19.
		case 13:
		case 14:
		case 15:
		case 20:
			NumberPainter.DrawNumberByCode(renderer, this.targetValue, this.X + num, this.Y, this.effectType);
			bool flag2 = this.secondaryValue > 0;
			if (flag2)
			{
				NumberPainter.DrawNumberByCode(renderer, this.secondaryValue, this.X + num + 12, this.Y + 12, 19);
				return;
			}
			break;
		case 16:
			// Once counting has reached its target, the value is drawn with style 23; otherwise it
			// uses style 16.
			bool flag3 = this.isCounting && this.displayedValue == this.targetValue;
			if (flag3)
			{
				int num3 = this.settledTicks % 4;
				bool flag4 = num3 <= 3 || this.settledTicks >= 8;
				if (flag4)
				{
					NumberPainter.DrawNumberByCode(renderer, this.displayedValue, this.X + num, this.Y, 23);
				}
			}
			else
			{
				NumberPainter.DrawNumberByCode(renderer, this.displayedValue, this.X + num, this.Y, this.effectType);
			}
			bool flag5 = this.secondaryValue > 0;
			if (flag5)
			{
				NumberPainter.DrawNumberByCode(renderer, this.secondaryValue, this.X + num + 12, this.Y + 16, 19);
				return;
			}
			break;
		case 17:
			NumberPainter.DrawSeventeenOverlay(renderer, this.targetValue, this.X + num, this.Y, this.effectType);
			bool flag6 = this.secondaryValue > 0;
			if (flag6)
			{
				NumberPainter.DrawNumberByCode(renderer, this.secondaryValue, this.X + num + 12, this.Y + 14, 19);
				return;
			}
			break;
		// These codes draw only targetValue, so for code 25 the counting state is not shown.
		case 21:
		case 22:
		case 25:
			NumberPainter.DrawNumberByCode(renderer, this.targetValue, this.X + num, this.Y, this.effectType);
			return;
		// Codes without a case, such as 8 and 11, and all negative codes use the theme set by
		// InitTextEffectG.
		default:
			this.textTheme.DrawTextBlock(renderer, this.text, this.X + num, this.Y, 2);
			break;
		}
	}

	public void InitTextEffectG(string text, int PositionX, int PositionY, int effectType)
	{
		// Unlike InitHomingMotion, this does not change CreatedCount.
		this.Layer = 1;
		this.hasGravity = false;
		this.holdTicks = 0;
		this.text = text;
		this.X = PositionX;
		this.Y = PositionY;
		this.effectType = effectType;
		this.textTheme = TextTheme.Preset04;
		bool flag = this.effectType < 0;
		if (flag)
		{
			this.textTheme = FrameRenderer.ToTile(-effectType);
		}
		else
		{
			switch (effectType)
			{
			// Codes 1, 24 and 10 return with their own motion. Codes 5 and 8 only change the theme
			// and then fall through to the shared motion below.
			case 1:
				this.DeltaY = -2;
				this.StepLimit = 16;
				this.textTheme = TextTheme.Preset05;
				return;
			case 24:
				this.DeltaY = -2;
				this.StepLimit = 16;
				this.textTheme = TextTheme.Preset07;
				return;
			case 5:
				this.textTheme = TextTheme.Preset15;
				break;
			case 8:
				this.textTheme = FrameRenderer.ToElementType(effectType);
				break;
			case 10:
				this.DeltaY = -1;
				this.StepLimit = TrigLookup.RandomWithSign(25, 35);
				return;
			}
		}
		// hasGravity was cleared at the top of this method, so this sets the default rise of 2 per
		// tick for 20 ticks.
		bool applyGravity = this.hasGravity;
		if (applyGravity)
		{
			this.DeltaY = -TrigLookup.RandomWithSign(8, 12);
			this.StepLimit = TrigLookup.RandomWithSign(24, 30);
		}
		else
		{
			this.DeltaY = -2;
			this.StepLimit = 20;
		}
	}

	public override void AdvanceTicks()
	{
		this.Ticks++;
		this.X += this.DeltaX;
		this.Y += this.DeltaY;
		// IsActive is set when Ticks reaches StepLimit and is never cleared here.
		bool flag = this.Ticks >= this.StepLimit;
		if (flag)
		{
			this.IsActive = true;
		}
		bool flag2 = this.isCounting;
		if (flag2)
		{
			bool flag3 = this.displayedValue < this.targetValue;
			if (flag3)
			{
				// Each step adds countStep plus RandomWithSign(10) times 100. Any overshoot is
				// clamped below, so the count lands exactly on targetValue, after which
				// settledTicks counts up.
				this.displayedValue += this.countStep + TrigLookup.RandomWithSign(10) * 100;
			}
			else
			{
				this.settledTicks++;
			}
			bool flag4 = this.displayedValue > this.targetValue;
			if (flag4)
			{
				this.displayedValue = this.targetValue;
			}
		}
		bool flag5 = this.holdTicks > 0;
		if (flag5)
		{
			this.holdTicks--;
		}
		this.ageTicks++;
		// Text-style codes take the first branch; the listed numeric codes take the braking path.
		bool flag6 = this.effectType != 14 && this.effectType != 13 && this.effectType != 15 && this.effectType != 20 && this.effectType != 21 && this.effectType != 22 && this.effectType != 17 && this.effectType != 16 && this.effectType != 25;
		if (flag6)
		{
			bool flag7 = this.hasGravity && this.holdTicks <= 0;
			if (flag7)
			{
				this.DeltaY++;
			}
			// When vertical speed reaches zero with no pause running, a 5-tick pause starts, and
			// gravity is not applied during it.
			bool flag8 = this.DeltaY == 0 && this.holdTicks == 0;
			if (flag8)
			{
				this.holdTicks = 5;
			}
		}
		else
		{
			// Except for code 16, numeric popups fall at 3 per tick from Ticks = StepLimit - 5
			// onward.
			bool flag9 = this.effectType != 16 && this.Ticks > this.StepLimit - 6;
			if (flag9)
			{
				this.DeltaY = 3;
			}
			else
			{
				// After slowdownStart, upward speed is reduced by half of AbsoluteValueC(DeltaY),
				// at least 2, and both axes stop once it reaches zero. If that is the magnitude,
				// -8 goes to -4, then -2, then 0.
				bool flag10 = this.ageTicks >= this.slowdownStart && this.DeltaY < 0;
				if (flag10)
				{
					int num = TrigLookup.AbsoluteValueC(this.DeltaY) / 2;
					bool flag11 = num < 2;
					if (flag11)
					{
						num = 2;
					}
					this.DeltaY += num;
					bool flag12 = this.DeltaY >= 0;
					if (flag12)
					{
						this.DeltaY = 0;
						this.DeltaX = 0;
					}
				}
			}
		}
		// Runs last so it overrides the branches above: from six settled ticks on, the popup rises
		// by 1 per tick. settledTicks grows only while counting.
		bool flag13 = this.settledTicks >= 6;
		if (flag13)
		{
			this.DeltaY = -1;
		}
	}

	/// <summary>
	/// Numeric popup; the first argument becomes targetValue.
	/// </summary>
	public TimedEffect(int RemainingTime, int secondaryValue, int PositionX, int PositionY, int effectType)
	{
		this.InitHomingMotion(RemainingTime, secondaryValue, PositionX, PositionY, effectType);
	}

	public TimedEffect(string text, int PositionX, int PositionY, int effectType)
	{
		this.InitTextEffectG(text, PositionX, PositionY, effectType);
	}

	/// <summary>
	/// Sprite and Friction are set only for a non-null sheet. Without them, DrawEffect draws no
	/// sprite and applies no offset.
	/// </summary>
	public TimedEffect(string text, int PositionX, int PositionY, int effectType, TileSheet tileSheet, int friction)
	{
		bool flag = tileSheet != null;
		if (flag)
		{
			this.Sprite = tileSheet;
			this.Friction = friction;
		}
		this.InitTextEffectG(text, PositionX, PositionY, effectType);
	}
}
