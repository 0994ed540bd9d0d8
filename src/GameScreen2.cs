using System;
using UnityEngine;

/// <summary>
/// The base of the mini-game screens (spin, slots, wheel, dice). It holds the panel geometry, the
/// control buttons, the effect list and the shared prize lists. Each hook calls the next one in
/// its chain, so a subclass overrides whichever hook it needs: update UpdateState, AdvanceRoundState,
/// UpdateSpinFrame; draw Draw, DrawContent, DrawSpinResult; commands HandleCommandPointer,
/// HandleButtonPress; layout PositionChildren, LayoutItems; images LoadImages, LoadAssets.
/// </summary>
public class GameScreen2 : GameState
{
	public static GameScreen2 Instance;
	public static LoadedImage[] Images;
	public static LoadedImage[] WheelImages;
	/// <summary>
	/// The prizes on the board; RefreshItems takes them from ItemList, which the server fills.
	/// </summary>
	public static ObjectList Items = new ObjectList();
	public static ObjectList ItemList = new ObjectList();
	public static ObjectList WheelItems = new ObjectList();
	public static ObjectList glowFrames;
	public static bool InventoryChanged;
	public static bool HintVisible;
	public static bool SpecialItemReceived;
	public int ResultFlag;
	public GameState ReturnScreen;
	public Actor2[] Players;
	/// <summary>
	/// Effects (floating texts, flying icons) drawn over the board and advanced each frame.
	/// </summary>
	public ObjectList BetServer = new ObjectList();
	public ObjectList ControlList2 = new ObjectList();
	public Unit TouchInput;
	public Unit CursorInput;
	public Unit closeButton;
	public Unit CloseButton;
	public Unit focusedControl;
	public SelectionPanel Tooltip;
	public int selectedIndex;
	public int ScreenMode;
	public int panelX, panelY, panelWidth, panelHeight, rowHeight, counterX, counterY, wheelX, wheelY;
	public int PanelX, PanelY, PanelWidth, PanelHeight, RowSpacing, ColumnX, ColumnTop, WheelCenterX, WheelCenterY;
	public int centerX, centerY, timer, phase, cursor, lastAction;
	public sbyte frameIndex;
	public int[] openFrames = { 0 }, frameColumns = { 0 }, frameRows = { 0 };
	public TileSheet coinSheet, buttonSheetA, buttonSheetB, FrameSheet, FirstButtonSheet, SecondButtonSheet, spinButtonSheet;
	public int tickCount, spinState, animationStep, rollCount, glowFrame, pointerSource;
	public int[] spinColumnFrames = { 0 }, spinRowFrames = { 0 }, rollFrames = { 0 };
	public int phaseTicks, roundPhase;

	public GameScreen2()
	{
		panelWidth = 260;
		panelHeight = 215;
		if (panelHeight > InputRouter.ScaledHeight)
		{
			panelHeight = InputRouter.ScaledHeight;
		}
		panelX = InputRouter.ViewportWidth - panelWidth / 2;
		panelY = InputRouter.ViewportHeight - panelHeight / 2;
		wheelX = panelX + panelWidth / 2;
		wheelY = panelY + panelHeight / 2;
		rowHeight = (panelHeight - 25) / 5 + 5;
		closeButton = new Unit(Strings.Close, -1, this);
		FrameRenderer.AlignPosition(closeButton, 2);
		RightOrnament = closeButton;
		ControlList2.PushBack(closeButton);
	}

	public void SetPlayers(Actor2[] players)
	{
		Players = players;
	}

	public void RefreshItems()
	{
		Items = ItemList;
		UpdateLayout();
	}

	public void UpdateLayout()
	{
		PositionChildren();
	}

	public virtual void PositionChildren()
	{
		LayoutItems();
	}

	/// <summary>
	/// Items are set in one row across the middle of the panel.
	/// </summary>
	public virtual void LayoutItems()
	{
		for (int i = 0; i < Items.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)Items.LookupAt(i);
			item.PosX = panelX + (i + 1) * panelWidth / (Items.CountNullSafe() + 1);
			item.PosY = wheelY;
		}
	}

	public virtual void LoadImages()
	{
		LoadAssets();
	}

	public virtual void LoadAssets()
	{
	}

	public virtual int GetTicketCount()
	{
		return GetStake();
	}

	public virtual int GetStake()
	{
		return 0;
	}

	public void InitControls()
	{
	}

	/// <summary>
	/// Queues a floating text with an optional icon at (x, y).
	/// </summary>
	public void EnqueueAction(string text, int x, int y, int effectType, TileSheet sheet, int friction)
	{
		BetServer.PushBack(new TimedEffect(text, x, y, effectType, sheet, friction));
	}

	public void DrawOverlays(CustomGuiRenderer canvas, int layer)
	{
		for (int i = 0; i < BetServer.CountNullSafe(); i++)
		{
			ActorBase2 effect = (ActorBase2)BetServer.LookupAt(i);
			if (effect != null && !effect.IsVisible && !effect.IsActive)
			{
				effect.DrawEffect(canvas);
			}
		}
	}

	public override void Initialize()
	{
		for (int i = 0; i < BetServer.CountNullSafe(); i++)
		{
			ActorBase2 effect = (ActorBase2)BetServer.LookupAt(i);
			if (effect != null && !effect.IsVisible && !effect.IsActive)
			{
				effect.AdvanceTicks();
			}
		}
		UpdateState();
	}

	public virtual void UpdateState()
	{
		AdvanceRoundState();
	}

	public virtual void AdvanceRoundState()
	{
		UpdateSpinFrame();
	}

	public virtual void UpdateSpinFrame()
	{
		if (spinState == 1)
		{
			tickCount++;
		}
	}

	public override void UpdateSlots()
	{
		for (int i = 0; i < ControlList2.CountNullSafe(); i++)
		{
			((Unit)ControlList2.LookupAt(i)).HandleInput();
		}
		base.UpdateSlots();
	}

	public override void OnItemChanged(int command, int index)
	{
		HandleCommandPointer(command, index);
	}

	public virtual void HandleCommandPointer(int command, int index)
	{
		HandleButtonPress(command, index);
	}

	/// <summary>
	/// -1 closes the screen back to the one it was entered from.
	/// </summary>
	public virtual void HandleButtonPress(int command, int index)
	{
		if (command == -1 && nextState != null)
		{
			nextState.EnterIdleFromState(nextState.nextState);
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		Draw(canvas);
		DrawOverlays(canvas, 0);
		base.Render2(canvas);
	}

	public virtual void Draw(CustomGuiRenderer canvas)
	{
		DrawContent(canvas);
	}

	public virtual void DrawContent(CustomGuiRenderer canvas)
	{
		DrawSpinResult(canvas);
	}

	/// <summary>
	/// The panel, the prizes at their laid-out places, the players with their lives, and the
	/// control buttons.
	/// </summary>
	public virtual void DrawSpinResult(CustomGuiRenderer canvas)
	{
		FrameRenderer.DrawBorderedPanel(canvas, panelX, panelY, panelWidth, panelHeight, 0);
		for (int i = 0; i < Items.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)Items.LookupAt(i);
			item.DrawItem(canvas, item.PosX, item.PosY, 24, 0, 0, 0);
		}
		if (Players != null)
		{
			for (int i = 0; i < Players.Length; i++)
			{
				FrameRenderer.DrawTileWithShadow(canvas, Players[i].Name + " " + Players[i].Lives, panelX + 10, panelY + 10 + i * 14, 0, (sbyte)(ResultFlag == 1 && i == 0 ? 1 : 0));
			}
		}
		for (int i = 0; i < ControlList2.CountNullSafe(); i++)
		{
			Unit unit = (Unit)ControlList2.LookupAt(i);
			unit.Render(canvas, unit.X, unit.Y);
		}
	}

	public GameItem SelectedItem;

	/// <summary>
	/// The wheel shows the prizes of WheelItems.
	/// </summary>
	public void RefreshSlots()
	{
		Items = WheelItems;
		UpdateLayout();
	}
}
