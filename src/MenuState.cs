using System;
using UnityEngine;

/// <summary>
/// The animated scenery behind the menus and the map-loading screen: a sky, drifting clouds and a
/// moving sea line. Tick moves the sea, Step moves the clouds.
/// </summary>
public class MenuState
{
	public static int[] SkyColors = new int[] { 8900331, 16753920, 1644912 };
	public int[] CloudX = new int[5];
	public int[] CloudY = new int[5];
	public int[] CloudSpeed = new int[5];
	public int WaveFrame;
	public int SceneIndex;

	public MenuState()
	{
		Reset();
	}

	public void Initialize()
	{
		Reset();
	}

	/// <summary>
	/// Scatters the clouds over the upper half of the screen.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < CloudX.Length; i++)
		{
			CloudX[i] = TrigLookup.RandomWithSign(0, InputRouter.ScaledWidth);
			CloudY[i] = TrigLookup.RandomWithSign(10, InputRouter.ScaledHeight / 2);
			CloudSpeed[i] = 1 + TrigLookup.RandomWithSign(3);
		}
		WaveFrame = 0;
	}

	/// <summary>
	/// Removes the clouds; only the sky and the sea remain.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < CloudX.Length; i++)
		{
			CloudSpeed[i] = 0;
			CloudX[i] = -100;
		}
	}

	/// <summary>
	/// Chooses the sky colour from the map slot.
	/// </summary>
	public void SetScene(int slot, int index)
	{
		SceneIndex = (slot + index) % SkyColors.Length;
		if (SceneIndex < 0)
		{
			SceneIndex = -SceneIndex;
		}
	}

	public void Tick()
	{
		WaveFrame = (WaveFrame + 1) % 64;
	}

	public void Step()
	{
		for (int i = 0; i < CloudX.Length; i++)
		{
			if (CloudSpeed[i] == 0)
			{
				continue;
			}
			CloudX[i] -= CloudSpeed[i];
			if (CloudX[i] < -60)
			{
				CloudX[i] = InputRouter.ScaledWidth + 60;
			}
		}
	}

	public void DrawBackground(CustomGuiRenderer canvas)
	{
		canvas.SetColorFromInt(SkyColors[SceneIndex]);
		canvas.DrawRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
	}

	public void DrawMiddle(CustomGuiRenderer canvas)
	{
		canvas.SetColorFromInt(16777215);
		for (int i = 0; i < CloudX.Length; i++)
		{
			canvas.DrawRect(CloudX[i] - 20, CloudY[i], 40, 6);
			canvas.DrawRect(CloudX[i] - 12, CloudY[i] - 4, 24, 4);
		}
	}

	public void DrawForeground(CustomGuiRenderer canvas)
	{
		int top = InputRouter.ScaledHeight - 40;
		canvas.SetColorFromInt(2119830);
		canvas.DrawRect(0, top, InputRouter.ScaledWidth, 40);
		canvas.SetColorFromInt(11393254);
		for (int x = -(WaveFrame % 32); x < InputRouter.ScaledWidth; x += 32)
		{
			canvas.DrawRect(x, top + (WaveFrame / 16 % 2) * 2, 16, 2);
		}
	}

	// Names other screens use for the layers.
	public void Render2(CustomGuiRenderer canvas) { DrawBackground(canvas); DrawMiddle(canvas); }
	public void Update() { Tick(); Step(); }
}
