/// <summary>
/// Draws a beam from a start point to a target point and counts down its life each tick. The
/// constructor derives the offset and angle from the two points. AdvanceTicks shrinks the width or
/// cycles it, and DrawEffect strokes copies of the segment across that width.
/// </summary>
public class ArrowGlyph
	: ActorBase2
{
	private readonly int[] palette = new[]
	{
		0,
		8388469,
		7710463,
		16711680
	};

	private int angle;

	private int width;

	private int PositionX;

	private int PositionY;

	private int targetX;

	private int targetY;

	private int deltaX;

	private int deltaY;

	private int lifetime;

	private int resetWidth;

	private int colorIndex;

	private sbyte mode;

	/// <summary>
	/// Lifetime stops decrementing once it goes below zero, so OnReset runs on every later tick.
	/// Width counts down and wraps to resetWidth.
	/// </summary>
	public void StepAndExpire()
	{
		if (lifetime >= 0)
		{
			lifetime--;
		}
		if (lifetime <= 0)
		{
			OnReset();
		}
		width--;
		if (width <= 0)
		{
			width = resetWidth;
		}
	}

	public override void AdvanceTicks()
	{
		// Mode 0 keeps full width for the whole lifetime, then thins the beam by one per tick.
		// With lifetime 10 and width 10, the width first drops on tick 10 and reaches 0 on tick
		// 19, which triggers OnReset.
		if (mode == 0)
		{
			Cooldown++;
			if (Cooldown > 2)
			{
				Cooldown = 0;
			}
			lifetime--;
			if (lifetime <= 0)
			{
				width--;
			}
			if (width <= 0)
			{
				OnReset();
			}
		}
		if (mode == 1)
		{
			StepAndExpire();
		}
	}

	public override void DrawEffect(CustomGuiRenderer renderer)
	{
		// Inside the 60–120 and 240–300 angle bands, copies shift along X; elsewhere they shift
		// along Y. Each step offsets i on both sides.
		if (angle > 60 && angle < 120 || angle > 240 && angle < 300)
		{
			renderer.SetColorFromInt(palette[colorIndex]);
			for (int i = 0; i < width; i++)
			{
				renderer.DrawArea(PositionX + i, PositionY, PositionX + i + deltaX, PositionY + deltaY);
				renderer.DrawArea(PositionX - i, PositionY, PositionX - i + deltaX, PositionY + deltaY);
			}
			// A white second pass over half the width leaves a bright core inside the coloured
			// edge.
			renderer.SetColorFromInt(16777215);
			for (int i = 0; i < width / 2; i++)
			{
				renderer.DrawArea(PositionX + i, PositionY, PositionX + i + deltaX, PositionY + deltaY);
				renderer.DrawArea(PositionX - i, PositionY, PositionX - i + deltaX, PositionY + deltaY);
			}
		}
		else
		{
			renderer.SetColorFromInt(palette[colorIndex]);
			for (int i = 0; i < width; i++)
			{
				renderer.DrawArea(PositionX, PositionY + i, PositionX + deltaX, PositionY + deltaY + i);
				renderer.DrawArea(PositionX, PositionY - i, PositionX + deltaX, PositionY + deltaY - i);
			}
			renderer.SetColorFromInt(16777215);
			for (int i = 0; i < width / 2; i++)
			{
				renderer.DrawArea(PositionX, PositionY + i, PositionX + deltaX, PositionY + deltaY + i);
				renderer.DrawArea(PositionX, PositionY - i, PositionX + deltaX, PositionY + deltaY - i);
			}
		}
	}

	public ArrowGlyph()
	{
	}

	public override void OnReset()
	{
		IsActive = true;
		Ticks = -1;
	}

	public ArrowGlyph(sbyte mode, int positionX, int positionY, int targetX, int targetY)
	{
		this.PositionX = positionX;
		this.PositionY = positionY;
		this.targetX = targetX;
		this.targetY = targetY;
		deltaX = this.targetX - positionX;
		deltaY = this.targetY - positionY;
		angle = TrigLookup.ArcTangentQuadrant10(deltaX, deltaY);
		width = 10;
		colorIndex = 0;
		lifetime = 10;
	}
}
