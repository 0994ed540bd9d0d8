using System;

/// <summary>
/// A big boss of the boss event, kept in GameScreen.Backgrounds (the boss event messages create,
/// move, kill and end it by its kind). It is drawn in two parts: its body behind the map objects
/// and its health bar over them.
/// </summary>
public class Boss
{
	public const int StateAlive = 0;
	public const int StateDying = 4;
	public const int StateGone = 5;
	public sbyte Kind;
	public int Hp;
	public int MaxHp;
	public int PosX;
	public int PosY;
	public int DropValue;
	public int State;
	public int Ticks;

	public Boss(sbyte kind)
	{
		Kind = kind;
	}

	public void SetState(int state)
	{
		State = state;
		Ticks = 0;
	}

	/// <summary>Starts the death animation after the given number of ticks.</summary>
	public void StartDeath(int delay)
	{
		SetState(StateDying);
		Ticks = -delay;
	}

	/// <summary>Called every frame: a dying boss is gone 20 ticks later, and a gone one leaves the list.</summary>
	public void Update()
	{
		Ticks++;
		if (State == StateDying && Ticks >= 20)
		{
			SetState(StateGone);
		}
		if (State == StateGone)
		{
			GameScreen.Backgrounds.UnlinkItem(this);
		}
	}

	/// <summary>The body (the monster image of its kind), behind the map objects; a dying boss blinks.</summary>
	public void DrawLayer(CustomGuiRenderer canvas, int cameraX)
	{
		if (State == StateGone || State == StateDying && Ticks % 2 != 0)
		{
			return;
		}
		SeriesAverager image = ImageResources.LoadImageById(Kind, ImageResources.MonsterPath, 1000);
		if (image != null && image.Series != null)
		{
			canvas.DrawSpriteScaled(image.Series, PosX, PosY, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter);
		}
	}

	/// <summary>The health bar above the body, over the map objects.</summary>
	public void DrawTopLayer(CustomGuiRenderer canvas)
	{
		if (State != StateAlive || MaxHp <= 0)
		{
			return;
		}
		int width = 60;
		int x = PosX - width / 2;
		int y = PosY - 104;
		canvas.SetColorFromInt(0x400000);
		canvas.FillRectangle(x, y, width, 4);
		canvas.SetColorFromInt(0xE02020);
		canvas.FillRectangle(x, y, (int)((long)width * Math.Max(0, Hp) / MaxHp), 4);
	}
}
