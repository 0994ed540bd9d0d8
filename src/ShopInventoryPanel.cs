using System;
using UnityEngine;

/// <summary>
/// A tab page that shows a list of items in a grid of ColumnCount columns. Pressing a cell selects
/// its item; pressing the selected cell again runs action 10, which subclasses answer by showing
/// the menu that BuildCurrentItems returns.
/// </summary>
public class ShopInventoryPanel : TextStyle
{
	/// <summary>
	/// Set by TextStyle.ComputeLayout: the columns of the grid and the visible rows.
	/// </summary>
	public static int ColumnCount = 6;
	public static int NextInstanceId = 6;
	public static bool ReloadPending;
	public static ShopInventoryPanel Instance;
	public static ObjectList ItemCollection = new ObjectList();
	public int ActionCode;
	public ObjectList ShopItems;
	public ObjectList InfoItems;
	public GameItem SelectedItem;
	public int SelectedIndex;
	public int ItemCount;
	public int Capacity;
	public int Mode;
	public sbyte ShopId;
	public short TargetId = -1;
	public short DefaultIndex = 1;
	public int HoverCount;
	public int pendingCount;
	public int sleepThreshold = 3;
	public int LJGHDOAFIFL;
	public bool JEEMDLLHJEP;
	public int GJHGNKGDHGI;
	public bool IsScrolling;
	public bool IsSlotMode;
	public Unit SelectedEntry;
	public Unit SubPanel;
	public SelectionPanel Tooltip;
	public LevelTracker Scroll;
	public AnimatedSprite InfoPanel = new AnimatedSprite();

	public ShopInventoryPanel(string title, ObjectList items, int capacity, int style)
	{
		Title = title;
		ShopItems = items;
		Capacity = capacity;
		ActionCode = style;
		Instance = this;
		ComputeLayout();
	}

	/// <summary>
	/// The menu of the selected item. The base has none.
	/// </summary>
	public virtual ObjectList BuildCurrentItems()
	{
		return null;
	}

	public override void ResetSelection()
	{
		base.ResetSelection();
		SelectedIndex = 0;
		SelectedItem = null;
		if (ShopItems != null && ShopItems.CountNullSafe() > 0)
		{
			SelectedItem = (GameItem)ShopItems.LookupAt(0);
		}
		SetPageCount(ShopItems == null ? 0 : ShopItems.CountNullSafe());
	}

	public override void SetPageCount(int count)
	{
		ItemCount = count;
	}

	public override void UpdateSlots()
	{
		if (ShopItems != null)
		{
			int left = PanelLeft + 40;
			int top = PanelTop + 30;
			if (GameClient.IsMouseDownInArea(left, top, ColumnCount * ScreenHeight, NextInstanceId * ScreenHeight))
			{
				int index = (GameClient.MouseY - top) / ScreenHeight * ColumnCount + (GameClient.MouseX - left) / ScreenHeight;
				if (index >= 0 && index < ShopItems.CountNullSafe())
				{
					GameClient.IsPointerPressed = false;
					if (index == SelectedIndex && SelectedItem != null)
					{
						OnItemChanged(10, index);
					}
					else
					{
						SelectedIndex = index;
						SelectedItem = (GameItem)ShopItems.LookupAt(index);
					}
				}
			}
		}
		base.UpdateSlots();
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		if (ShopItems != null)
		{
			int left = PanelLeft + 40;
			int top = PanelTop + 30;
			for (int i = 0; i < ShopItems.CountNullSafe() && i < ColumnCount * NextInstanceId; i++)
			{
				GameItem item = (GameItem)ShopItems.LookupAt(i);
				int x = left + i % ColumnCount * ScreenHeight;
				int y = top + i / ColumnCount * ScreenHeight;
				FrameRenderer.DrawPortrait(canvas, x, y, ScreenHeight - 2, ScreenHeight - 2, 0, 3);
				if (item != null)
				{
					item.DrawItem(canvas, x + ScreenHeight / 2 - 1, y + ScreenHeight / 2 - 1, ScreenHeight, 0, 0, 0);
				}
				if (i == SelectedIndex)
				{
					canvas.SetColorFromInt(16777215);
					canvas.DrawBoxOutline(x, y, ScreenHeight - 2, ScreenHeight - 2);
				}
			}
			if (SelectedItem != null)
			{
				FrameRenderer.DrawTileWithShadow(canvas, SelectedItem.ItemName, PanelLeft + PanelWidth / 2, PanelTop + 12, 2, 0);
			}
		}
		base.Render2(canvas);
	}
}
