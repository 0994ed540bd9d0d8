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
	public int ItemCount;
	public sbyte ShopId;
	public short TargetId = -1;
	public short DefaultIndex = 1;
	public static int HoverCount;
	public int pendingCount;
	public int sleepThreshold = 3;
	public bool JEEMDLLHJEP;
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
		DisplayValue = capacity;
		ActionCode = style;
		Instance = this;
		ComputeLayout();
		ContentLeft = PanelLeft + PanelWidth / 2 - ContentWidth / 2 + 10;
		ContentTop = PanelTop + 32;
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
		SelectedItem = null;
		if (SelectedSlot >= 0 && ShopItems != null && SelectedSlot < ShopItems.CountNullSafe())
		{
			SelectedItem = (GameItem)ShopItems.LookupAt(SelectedSlot);
		}
		SetPageCount(ShopItems == null ? 0 : ShopItems.CountNullSafe());
	}

	public override void SetPageCount(int count)
	{
		ItemCount = count;
	}

	/// <summary>
	/// A press on a cell selects its item; a press on the selected cell runs action 10.
	/// </summary>
	public override void UpdateSlots()
	{
		if (ShopItems != null && GameClient.IsMouseDownInArea(ContentLeft, ContentTop, ColumnCount * ScreenHeight, NextInstanceId * ScreenHeight))
		{
			int index = (GameClient.MouseY - ContentTop) / ScreenHeight * ColumnCount + (GameClient.MouseX - ContentLeft) / ScreenHeight;
			if (index >= 0 && index < ShopItems.CountNullSafe())
			{
				GameClient.IsPointerPressed = false;
				if (index == SelectedSlot && SelectedItem != null)
				{
					OnItemChanged(10, index);
				}
				else
				{
					SelectedSlot = index;
					SelectedItem = (GameItem)ShopItems.LookupAt(index);
				}
			}
		}
		base.UpdateSlots();
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		if (ShopItems != null)
		{
			for (int i = 0; i < ShopItems.CountNullSafe() && i < ColumnCount * NextInstanceId; i++)
			{
				GameItem item = (GameItem)ShopItems.LookupAt(i);
				int x = ContentLeft + i % ColumnCount * ScreenHeight;
				int y = ContentTop + i / ColumnCount * ScreenHeight;
				FrameRenderer.DrawPortrait(canvas, x, y, ScreenHeight - 2, ScreenHeight - 2, 0, 3);
				if (item != null)
				{
					item.DrawItem(canvas, x + ScreenHeight / 2 - 1, y + ScreenHeight / 2 - 1, ScreenHeight, 0, 0, 0);
				}
				if (i == SelectedSlot)
				{
					canvas.SetColorFromInt(16777215);
					canvas.DrawBoxOutline(x, y, ScreenHeight - 2, ScreenHeight - 2);
				}
			}
			if (SelectedItem != null)
			{
				FrameRenderer.DrawTileWithShadow(canvas, SelectedItem.ItemName, ContentLeft + ContentWidth / 2, ContentTop - 14, 2, 0);
			}
		}
		base.Render2(canvas);
	}
}
