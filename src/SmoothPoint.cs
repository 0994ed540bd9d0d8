/*
 * Keeps an integer 2D point that eases toward a target and stays within 0..MaxX and 0..MaxY.
 * Callers set bounds and a target with a Configure method, or jump directly with SetPosition.
 * AdvanceSettle, also reached through Update, then closes about an eighth of each gap per call. It
 * carries sub-step remainders in 4-bit accumulators.
 */
using UnityEngine;

public class SmoothPoint
{
	public static SmoothPoint Shared = null;

	public int X;

	public int Y;

	public int TargetX;

	public int TargetY;

	public int MaxX;

	public int MaxY;

	public long Timestamp;
    
    private int deltaX;

    private int accumX;

    private int deltaY;

    private int accumY;

    public void SetPosition(int x, int y)
	{
		this.X = x;
		this.Y = y;
		TargetX = x;
		TargetY = y;
	}

	public void SetTarget(int targetX, int targetY)
	{
		this.TargetX = targetX;
		this.TargetY = targetY;
	}

	public void AdvanceSettle()
	{
		if (X != TargetX)
		{
			// The shift binds after subtraction, so this is twice the gap. For example, gap 10
			// with accumX 0 gives 20, X moves by 1 and accumX keeps 4.
			deltaX = TargetX - X << 1;
			accumX += deltaX;
			X += accumX >> 4;
			accumX &= 15;
			if (X < 0)
			{
				X = 0;
			}
			if (X > MaxX)
			{
				X = MaxX;
			}
		}
		if (Y != TargetY)
		{
			deltaY = TargetY - Y << 1;
			accumY += deltaY;
			Y += accumY >> 4;
			accumY &= 15;
			if (Y < 0)
			{
				Y = 0;
			}
			if (Y > MaxY)
			{
				Y = MaxY;
			}
		}
	}

	public void SetPositionRelaxed(int x, int y, bool clampToZero)
	{
		if (x < 0)
		{
			x = 0;
		}
		if (x > MaxX)
		{
			x = MaxX;
		}
		// Without clampToZero, Y may sit as low as -50.
		if (clampToZero)
		{
			if (y < 0)
			{
				y = 0;
			}
		}
		else if (y < -50)
		{
			y = -50;
		}
		if (y > MaxY)
		{
			y = MaxY;
		}
		this.X = x;
		this.Y = y;
		TargetX = x;
		TargetY = y;
	}

	public void ConfigureBoundsLoose(int maxX, int maxY, int x, int y)
	{
		this.MaxX = maxX;
		this.MaxY = maxY;
		if (this.MaxY < 0)
		{
			this.MaxY = 0;
		}
		if (this.MaxX < 0)
		{
			this.MaxX = 0;
		}
		// Unlike the sealed variant, this leaves X and Y in place and keeps the target unclamped.
		// Settling clamps each step instead.
		TargetX = x;
		TargetY = y;
	}

	public void ConfigureBoundsSealed(int maxX, int maxY, int x, int y)
	{
		this.MaxX = maxX;
		this.MaxY = maxY;
		if (this.MaxY < 0)
		{
			this.MaxY = 0;
		}
		if (this.MaxX < 0)
		{
			this.MaxX = 0;
		}
		if (x > maxX)
		{
			x = maxX;
		}
		if (x < 0)
		{
			x = 0;
		}
		if (y > maxY)
		{
			y = maxY;
		}
		if (y < 0)
		{
			y = 0;
		}
		this.X = x;
		this.Y = y;
		TargetX = x;
		TargetY = y;
	}

	// Other names callers use for the position, target and limits above.
	public int OffsetX { get { return X; } set { X = value; } }
	public int OffsetY { get { return Y; } set { Y = value; } }
	public int MapWidth { get { return MaxX; } }
	public int MapHeight { get { return MaxY; } }
	public void Update() { AdvanceSettle(); }
}
