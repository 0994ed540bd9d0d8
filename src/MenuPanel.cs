/*
 * Runs one on-screen menu panel: each Open method first calls ResetMenu, then loads an item list,
 * adds the back item, sizes and positions the panel, and ends with ResetInput so no drag state
 * carries over from the previous menu. Every frame, HandleNavigation reads keys and pointer drags
 * and changes SelectedIndex, ScrollPosition and ScrollTarget. UpdateMenu then applies fling and
 * spring scrolling, eases the frame into place, and activates the chosen item one frame after a
 * tap. DrawMenu2 renders either the dialog layout or the scrolled list. The static StateKind is
 * shared by every MenuPanel and picks which input, update and draw branches run.
 */
using System;

public class MenuPanel : FrameRenderer
{
	/// <summary>
	/// Set true by each Open method that gets far enough to show items; cleared when an activated
	/// item lacks KeepsMenuOpen, and by CancelSelection when this panel is GameClient.MessageBox.
	/// HandleNavigation does nothing while false.
	/// </summary>
	public bool IsRunning;

	/// <summary>
	/// Row under the cursor, or -1 for none. Pointer code derives it as (ScrollPosition + pointer -
	/// Origin) / ItemHeight, and any drag movement resets it to -1.
	/// </summary>
	public int SelectedIndex;

	public int FocusIndex = 0;

	public int OriginX;

	public int OriginY;

	public int ItemHeight;

	public int ContentHeight;

	/// <summary>
	/// Y at which the frame is drawn. UpdateMenu moves it toward OriginY by half the gap each
	/// frame, at least 1: a gap of 10 closes as 5, 3, 1, 1.
	/// </summary>
	public int TargetY;

	public int TileSize;

	/// <summary>
	/// Logical scroll, clamped to 0..MaxScroll. ScrollTarget is the offset actually drawn; it may
	/// overshoot while dragging, and ApplyFriction springs it back toward this value.
	/// </summary>
	public int ScrollPosition;

	public int ScrollTarget;

	public int PreviousScroll;

	public int LastScrollDelta;

	public int MaxScroll;

	/// <summary>
	/// Halved on every UpdateMenu until zero, so 50 decays as 25, 12, 6, 3, 1, 0.
	/// </summary>
	public int ScrollMomentum;

	/// <summary>
	/// Chooses placement in LayoutByKind and label anchoring in DrawMenu2; -1 is the horizontal
	/// strip of 60-pixel tiles built by OpenStandardMenu.
	/// </summary>
	public int MenuKind;

	public int VisibleItemCount;

	private string[] titleLines;

	public ScrollingText TitlePanel;

	/// <summary>
	/// Static, so it is shared by all panels: 0 selects list handling, 1 the dialog with title text
	/// and a button row, 2 swipe handling with slide-out on outside clicks.
	/// </summary>
	public static sbyte StateKind;

	/// <summary>
	/// Decremented once per HandleNavigation; set to 5 after an activation or a press on a selected
	/// row, and zeroed when a drag ends without a selection.
	/// </summary>
	public sbyte Cooldown;

	/// <summary>
	/// Recreated by every ResetMenu; appended as the last row, or in touch mode used as the close
	/// button on the frame corner.
	/// </summary>
	public Unit BackItem;

	public const sbyte ModeNone = 0;

	public const sbyte ModeOpening = 1;

	public const sbyte ModeActive = 2;

	public int SourceId;

	public int ItemId;

	public static int LastItemId;

	private sbyte itemKind;

	/// <summary>
	/// Sign gives the slide direction: positive grows slideOffset by ContentHeight per frame up to
	/// Width, negative shrinks it to 0 and then calls CancelSelection.
	/// </summary>
	private sbyte slideState = 0;

	private int slideOffset = 0;

	public ObjectList Items = new ObjectList("Menu.menuItems");

	private string title = "";

	/// <summary>
	/// Last three pointer coordinates, newest at index 0; gives the per-frame drag delta and the
	/// fling speed on release.
	/// </summary>
	private int[] dragHistory = new int[3];

	private int titleAlign;

	/// <summary>
	/// Still frames needed before a vertical press selects its row; the horizontal handler uses a
	/// fixed 5 instead.
	/// </summary>
	private int holdThreshold = 2;

	private int rowHalfWidth;

	public int Width;

	private int holdFrames;

	/// <summary>
	/// Pointer coordinate at press; set to -1000 once it has been used, so the still-press and tap
	/// tests cannot fire a second time.
	/// </summary>
	private int pressStart;

	private bool isDragging;

	/// <summary>
	/// True when a press interrupted a running fling, so that press only stops the motion and
	/// neither selects nor flings.
	/// </summary>
	private bool wasFlinging;

	/// <summary>
	/// Frames left before UpdateMenu activates SelectedIndex; taps set it to 1, so activation lands
	/// on the next update.
	/// </summary>
	private int activationDelay;

	/// <summary>
	/// Scroll speed times 100; ApplyFriction adds velocity / 100 per frame.
	/// </summary>
	private int flingVelocity;

	private int springForce;

	/// <summary>
	/// Fixed-point leftover in sixteenths, carried between frames so that small spring gaps still
	/// close.
	/// </summary>
	private int springRemainder;

	private int framePadding = 10;

	/// <summary>
	/// When false, HandleNavigation returns at once and DrawMenu2 stops after drawing the header.
	/// </summary>
	public static bool IsEnabled = true;

	/// <summary>
	/// Set true when an Open method finishes and false by ResetMenu; while false, UpdateMenu stops
	/// after the slide step and DrawMenu2 draws nothing.
	/// </summary>
	public static bool NeedsRedraw = true;

	public static Actor3 HoveredSprite = null;

	/// <summary>
	/// Opens a dialog: wrapped title text over a frame, with its buttons anchored at the bottom
	/// right.
	/// </summary>
	public void OpenItems(ObjectList items, string text, int id, sbyte kind, bool withoutBack, int align)
	{
		ResetMenu();
		StateKind = 1;
		title = text;
		ItemId = id;
		LastItemId = id;
		itemKind = kind;
		titleAlign = align;
		// A null or empty input is replaced by a new list, so PushBack and the counts below still
		// work.
		if (items == null || items.CountNullSafe() == 0)
		{
			Items = new ObjectList();
		}
		else
		{
			Items = items;
		}
		IsRunning = true;
		ItemHeight = GameClient.RowHeight;
		if (GameClient.IsTouchMode)
		{
			ItemHeight = 32;
		}
		VisibleItemCount = 0;
		// Width is the screen width less 10, capped at 300.
		Width = InputRouter.ScaledWidth - 10;
		if (Width > 300)
		{
			Width = 300;
		}
		titleLines = TextTheme.Preset16.WrapTextArrayG(text, Width - 20);
		TileSize = GameClient.RowHeight;
		ScrollPosition = 0;
		ScrollTarget = 0;
		int lineCount = titleLines.Length;
		// Appends the back button; when there is none, at least three text lines of height are
		// still reserved.
		if (!withoutBack)
		{
			Unit backItem = BackItem;
			backItem.LoadLines();
			Items.PushBack(backItem);
		}
		else if (lineCount < 3)
		{
			lineCount = 3;
		}
		// Title lines plus two, plus half a button's height. Two lines at LineScale 12 with
		// DefaultHeight 30 give 63.
		ContentHeight = (lineCount + 2) * GameClient.LineScale + Unit.DefaultHeight / 2;
		MaxScroll = 0;
		// The left edge sits half the panel width left of InputRouter.ViewportWidth; the bottom
		// edge sits 10 pixels above the screen bottom.
		OriginX = InputRouter.ViewportWidth - Width / 2;
		OriginY = InputRouter.ScaledHeight - ContentHeight - 10;
		TargetY = OriginY;
		TitlePanel = new ScrollingText();
		TitlePanel.ShowScrolling(text, 0, OriginX + 10, OriginY + 10 + GameClient.LineScale, Width - 20, TextTheme.Preset15);
		// Every item is placed at the same anchor, half a button in from the bottom-right corner,
		// confined to the panel area and unfrozen.
		for (int i = 0; i < Items.CountNullSafe(); i++)
		{
			Unit item = (Unit)Items.LookupAt(i);
			item.Place(OriginX + Width - Unit.DefaultWidth / 2, OriginY + ContentHeight - Unit.DefaultHeight / 2, null, item.Name);
			item.LockArea(OriginX, OriginY, Width, ContentHeight);
			item.SetFrozenState(false);
		}
		// The first row starts selected only when CanUseFullFeatures is true; otherwise nothing is
		// highlighted until the pointer picks a row.
		if (GameClient.CanUseFullFeatures())
		{
			SelectedIndex = 0;
		}
		else
		{
			SelectedIndex = -1;
		}
		NeedsRedraw = true;
		ResetInput();
		GameClient.SetDefaultMessageBox(GameClient.DefaultMessageBox);
	}

	/// <summary>
	/// Horizontal drag handling for the tile strip and the swipe state. A press inside the panel
	/// seeds the history. Each held frame scrolls by the pointer delta, and more than 5 still
	/// frames select the tile under the press. Release then either taps, activates a held
	/// selection, or flings.
	/// </summary>
	public void UpdateSwipeInput()
	{
		if (GameClient.IsPointerPressed)
		{
			if (!isDragging && GameClient.IsMouseHeldInArea(OriginX, OriginY, Width, ContentHeight))
			{
				for (int i = 0; i < dragHistory.Length; i++)
				{
					dragHistory[i] = GameClient.MouseX;
				}
				pressStart = GameClient.MouseX;
				isDragging = true;
				wasFlinging = flingVelocity != 0;
				flingVelocity = 0;
			}
			else if (isDragging)
			{
				holdFrames++;
				if (holdFrames > 5 && pressStart == GameClient.MouseX && !wasFlinging)
				{
					pressStart = -1000;
					// Tiles are ItemHeight wide, so with ScrollPosition 30, MouseX 100, OriginX 10
					// and ItemHeight 60 this gives 120 / 60 = tile 2.
					SelectedIndex = (ScrollPosition + GameClient.MouseX - OriginX) / ItemHeight;
				}
				int delta = GameClient.MouseX - dragHistory[0];
				if (delta != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				for (int j = dragHistory.Length - 1; j > 0; j--)
				{
					dragHistory[j] = dragHistory[j - 1];
				}
				dragHistory[0] = GameClient.MouseX;
				// ScrollPosition is clamped to range, while ScrollTarget follows the raw delta,
				// halved once it is already past an edge, which gives a rubber-band overshoot that
				// ApplyFriction later pulls back.
				ScrollPosition -= delta;
				if (ScrollPosition < 0)
				{
					ScrollPosition = 0;
				}
				if (ScrollPosition > MaxScroll)
				{
					ScrollPosition = MaxScroll;
				}
				if (ScrollTarget < 0 || ScrollTarget > MaxScroll)
				{
					delta /= 2;
				}
				ScrollTarget -= delta;
			}
		}
		if (GameClient.IsPointerReleased && isDragging)
		{
			int lastDelta = GameClient.MouseX - dragHistory[0];
			// Consumes the release so that later handlers in the same frame do not see it.
			GameClient.IsPointerReleased = false;
			// A tap moved under 20 pixels both in the last frame and since the press; it selects
			// the tile and queues activation for the next UpdateMenu.
			if (TrigLookup.AbsoluteValueC(lastDelta) < 20 && TrigLookup.AbsoluteValueC(GameClient.MouseX - pressStart) < 20 && !wasFlinging)
			{
				flingVelocity = 0;
				ScrollPosition = ScrollTarget;
				pressStart = -1000;
				SelectedIndex = (ScrollPosition + GameClient.MouseX - OriginX) / ItemHeight;
				holdFrames = 0;
				activationDelay = 1;
			}
			else if (SelectedIndex != -1 && holdFrames > 5)
			{
				holdFrames = 0;
				activationDelay = 1;
			}
			else if (SelectedIndex == -1 && !wasFlinging)
			{
				// Released beyond an edge: ScrollPosition snaps to that edge and ScrollTarget
				// springs back to it.
				if (ScrollTarget < 0)
				{
					ScrollPosition = 0;
				}
				else if (ScrollTarget > MaxScroll)
				{
					ScrollPosition = MaxScroll;
				}
				else
				{
					// The terms collapse to MouseX - dragHistory[2], the motion over the last
					// three frames: at 112 with history 105, 100, 98 this is 14, clamped to 10,
					// giving flingVelocity -1000. Speeds from -10 to 10 inclusive produce no
					// fling.
					int speed = GameClient.MouseX - dragHistory[0] + (dragHistory[0] - dragHistory[1]) + (dragHistory[1] - dragHistory[2]);
					speed = ((speed <= 10) ? ((speed < -10) ? (-10) : 0) : 10);
					flingVelocity = -speed * 100;
				}
			}
			isDragging = false;
			holdFrames = 0;
			GameClient.IsPointerReleased = false;
		}
		if (GameClient.IsPointerReleased && isDragging)
		{
			isDragging = false;
		}
	}

	/// <summary>
	/// Draws the dialog frame at the animated TargetY, the name of the Actor3 found from ItemId and
	/// itemKind when one exists, the title text, and then each item at its own placed X and Y.
	/// </summary>
	private void DrawDialog(CustomGuiRenderer canvas)
	{
		int textX = OriginX + 6;
		int textY = OriginY + 8;
		FrameRenderer.DrawPortrait(canvas, OriginX, TargetY, Width, ContentHeight, 2, 4);
		Actor3 speaker = Actor3.Find((short)ItemId, itemKind);
		if (speaker != null)
		{
			FrameRenderer.DrawTextWithShadow(canvas, speaker.Title, textX + 10, textY, 0);
		}
		if (TitlePanel != null)
		{
			TitlePanel.DrawAligned(canvas, titleAlign);
		}
		GameClient.ResetCanvasTransform(canvas);
		for (int i = 0; i < Items.CountNullSafe(); i++)
		{
			Unit item = (Unit)Items.LookupAt(i);
			item.Render2(canvas, item.X, item.Y);
		}
	}

	/// <summary>
	/// Places the list frame: kind 0 at the bottom left, 1 at the bottom right, 2 and 4 near the
	/// vertical middle, 3 at the top left; other kinds keep their origin. With ScaledHeight 240,
	/// RowHeight 20 and ContentHeight 88, kinds 0 and 1 get OriginY 130, or 150 in touch mode.
	/// </summary>
	public void LayoutByKind()
	{
		switch (MenuKind)
		{
		default:
			return;
		case 0:
			OriginX = 2;
			OriginY = InputRouter.ScaledHeight - GameClient.RowHeight - ContentHeight - 2;
			if (GameClient.IsTouchMode)
			{
				OriginY += GameClient.RowHeight;
			}
			break;
		case 1:
			OriginX = InputRouter.ScaledWidth - Width - 2;
			OriginY = InputRouter.ScaledHeight - GameClient.RowHeight - ContentHeight - 2;
			if (GameClient.IsTouchMode)
			{
				OriginY += GameClient.RowHeight;
			}
			break;
		case 2:
		case 4:
			OriginX = InputRouter.ViewportWidth - Width / 2;
			OriginY = InputRouter.ScaledHeight / 2 - ContentHeight / 2 - 2 + ItemHeight / 2 + 6 - GameClient.RowHeight / 2;
			break;
		case 3:
			OriginX = 2;
			OriginY = 2;
			break;
		}
	}

	/// <summary>
	/// Handles item callbacks. 0 activates the selected row; 1 cancels; 2 sends ItemId, SourceId
	/// and SelectedIndex and closes; 3 sends the row index passed in. OpenSubMenu entries carry
	/// Faction 2, and OpenListMenu rows carry Faction 3 with their own index, so ActivateItem
	/// routes them to these cases.
	/// </summary>
	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case 0:
		{
			Unit item = (Unit)Items.LookupAt(SelectedIndex);
			if (!item.KeepsMenuOpen)
			{
				IsRunning = false;
			}
			ActivateItem(item);
			break;
		}
		case 1:
			CancelSelection();
			break;
		case 2:
			GameActionSender.GetInstance().SendShortSbyteTwo((short)ItemId, (sbyte)SourceId, (sbyte)SelectedIndex);
			IsRunning = false;
			GameClient.IsPointerClicked = false;
			break;
		case 3:
			GameActionSender.GetInstance().SendShortSbyteTwo((short)ItemId, (sbyte)SourceId, (sbyte)index);
			IsRunning = false;
			GameClient.IsPointerClicked = false;
			break;
		}
		base.OnItemChanged(action, index);
	}

	/// <summary>
	/// Opens a vertical list whose entries call back into this panel. A null list returns right
	/// after the reset, leaving nothing shown.
	/// </summary>
	public void OpenSubMenu(ObjectList entries, int menuKind, int sourceId, int itemId, string text)
	{
		ResetMenu();
		if (entries == null)
		{
			return;
		}
		title = text;
		StateKind = 0;
		SourceId = sourceId;
		ItemId = itemId;
		MenuKind = menuKind;
		IsRunning = true;
		Items = new ObjectList();
		ItemHeight = GameClient.RowHeight;
		if (GameClient.IsTouchMode)
		{
			ItemHeight = 32;
		}
		// Three quarters of the screen height in rows, minus one: ScaledHeight 320 with ItemHeight
		// 32 gives 240 / 32 - 1 = 6.
		VisibleItemCount = InputRouter.ScaledHeight / 4 * 3 / ItemHeight - 1;
		Width = InputRouter.ScaledWidth / 3;
		TileSize = GameClient.RowHeight;
		// Final width is the largest of 120, title width + 45, and each entry's name width + 30
		// plus its frame sprite tile width and 20 more when it has equipment, capped at the screen
		// width.
		int maxWidth = 120;
		if (maxWidth < TextTheme.Preset04.MeasureTextWidthWrap(text) + 45)
		{
			maxWidth = TextTheme.Preset04.MeasureTextWidthWrap(text) + 45;
		}
		for (int i = 0; i < entries.CountNullSafe(); i++)
		{
			Unit entry = (Unit)entries.LookupAt(i);
			entry.Faction = 2;
			entry.Renderer = this;
			int entryWidth = TextTheme.Preset04.MeasureTextWidthWrap(entry.Name) + 30;
			if (entry.FrameSprite != null)
			{
				entryWidth += entry.FrameSprite.TileWidth;
			}
			if (entry.Equipment != null)
			{
				entryWidth += 20;
			}
			if (entryWidth > maxWidth)
			{
				maxWidth = entryWidth;
			}
		}
		Items = entries;
		Unit closeButton = null;
		// In touch mode the back item becomes a close button on the frame corner instead of a row.
		if (GameClient.IsTouchMode)
		{
			closeButton = BackItem;
		}
		else
		{
			Items.PushBack(BackItem);
		}
		Width = maxWidth;
		if (Width > InputRouter.ScaledWidth)
		{
			Width = InputRouter.ScaledWidth;
		}
		// The count includes any appended back row. With 10 rows, 6 visible and ItemHeight 32:
		// ContentHeight 6 * 32 + 8 = 200 and MaxScroll 4 * 32 = 128.
		if (Items.CountNullSafe() > VisibleItemCount)
		{
			ContentHeight = VisibleItemCount * ItemHeight + 8;
			MaxScroll = (Items.CountNullSafe() - VisibleItemCount) * ItemHeight;
		}
		else
		{
			ContentHeight = Items.CountNullSafe() * ItemHeight + 8;
			MaxScroll = 0;
		}
		ScrollPosition = 0;
		ScrollTarget = 0;
		LayoutByKind();
		TargetY = OriginY;
		if (closeButton != null)
		{
			closeButton.Place(OriginX + Width - 8, OriginY - TileSize + GameClient.RowHeight / 2 + 1 + 3, TextStyle.SheetA, "");
			RightOrnament = closeButton;
		}
		if (GameClient.CanUseFullFeatures())
		{
			SelectedIndex = 0;
		}
		else
		{
			SelectedIndex = -1;
		}
		NeedsRedraw = true;
		ResetInput();
		GameClient.SetDefaultMessageBox(GameClient.DefaultMessageBox);
	}

	/// <summary>
	/// Per-frame update: slide animation first, even when not redrawing; then, only when
	/// NeedsRedraw is set, scrolling physics, per-state item updates, frame easing and momentum
	/// decay, and finally the delayed activation of the tapped row.
	/// </summary>
	public virtual void UpdateMenu()
	{
		if (slideState > 0)
		{
			slideState++;
			if (slideOffset < Width)
			{
				slideOffset += ContentHeight;
				if (slideOffset >= Width)
				{
					slideOffset = Width;
					slideState = 0;
				}
			}
		}
		else if (slideState < 0)
		{
			slideState--;
			if (slideOffset > 0)
			{
				slideOffset -= ContentHeight;
				if (slideOffset <= 0)
				{
					slideOffset = 0;
					slideState = 0;
					CancelSelection();
				}
			}
		}
		if (!NeedsRedraw)
		{
			return;
		}
		ApplyFriction();
		if (StateKind == 1)
		{
			if (TitlePanel != null)
			{
				TitlePanel.AdvanceShortStep();
			}
			for (int i = 0; i < Items.CountNullSafe(); i++)
			{
				((Unit)Items.LookupAt(i)).UpdateSlots();
			}
		}
		else if (StateKind == 2 && !GameClient.IsDragging && slideState == 0)
		{
			for (int j = 0; j < Items.CountNullSafe(); j++)
			{
				((Unit)Items.LookupAt(j)).UpdateHover(ScrollTarget, 0);
			}
		}
		if (TargetY > OriginY)
		{
			int step = TargetY - OriginY >> 1;
			if (step < 1)
			{
				step = 1;
			}
			TargetY -= step;
		}
		if (ScrollMomentum != 0)
		{
			ScrollMomentum >>= 1;
			if (ScrollMomentum < 0)
			{
				ScrollMomentum = 0;
			}
		}
		if (activationDelay > 0)
		{
			activationDelay--;
			if (activationDelay == 0)
			{
				// An index outside the list activates nothing; it only closes the panel when it is
				// the message box, or otherwise cancels.
				if (SelectedIndex >= 0 && SelectedIndex < Items.CountNullSafe())
				{
					Unit item = (Unit)Items.LookupAt(SelectedIndex);
					if (!item.KeepsMenuOpen)
					{
						if (this == GameClient.MessageBox)
						{
							IsRunning = false;
						}
						else
						{
							CancelSelection();
						}
					}
					ActivateItem(item);
					Cooldown = 5;
					GameClient.ClearKeyDownBuffer();
					GameClient.ResetPointer();
					// After activation, keys and pointer are cleared and IsDragging is set, so the
					// same press is not read again as a new action.
					GameClient.IsDragging = true;
					GameClient.IsPointerClicked = false;
				}
				else if (this == GameClient.MessageBox)
				{
					IsRunning = false;
				}
				else
				{
					CancelSelection();
				}
			}
		}
		base.UpdateSlots();
	}

	/// <summary>
	/// Draws a separator bar of two overlapping rectangles on the lower boundary of the given row,
	/// at OriginY + 3 + (row + 1) * ItemHeight.
	/// </summary>
	public void DrawArrow(CustomGuiRenderer canvas, int row)
	{
		canvas.SetColorFromInt(FrameRenderer.AccentColors[4]);
		canvas.DrawRect(OriginX + 8, OriginY + 3 + ItemHeight + row * ItemHeight - 1, Width - 16, 2);
		canvas.DrawRect(OriginX + 8 + 1, OriginY + 3 + ItemHeight + row * ItemHeight - 2, Width - 16 - 2, 4);
	}

	/// <summary>
	/// First applies the fling, then springs ScrollTarget toward ScrollPosition. Neither runs while
	/// a drag is in progress.
	/// </summary>
	public void ApplyFriction()
	{
		if (flingVelocity != 0 && !isDragging)
		{
			ScrollPosition += flingVelocity / 100;
			if (ScrollPosition < 0)
			{
				ScrollPosition = 0;
			}
			else if (ScrollPosition > MaxScroll)
			{
				ScrollPosition = MaxScroll;
			}
			else
			{
				// ScrollTarget follows the fling only while in range; at a clamped edge the spring
				// below closes the gap instead.
				ScrollTarget = ScrollPosition;
			}
			// Decays by a tenth each frame and stops once below 100, so -1000 moves 10, 9, 8, 7, 6
			// ... pixels before stopping.
			flingVelocity = flingVelocity * 9 / 10;
			if (flingVelocity < 100 && flingVelocity > -100)
			{
				flingVelocity = 0;
			}
		}
		if (ScrollTarget != ScrollPosition && !isDragging)
		{
			// Moves a quarter of the gap per frame in sixteenths, keeping the low four bits: a gap
			// of 10 gives 40, so it moves 2 and keeps 8 for the next frame.
			springForce = ScrollPosition - ScrollTarget << 2;
			springRemainder += springForce;
			ScrollTarget += springRemainder >> 4;
			springRemainder &= 0xF;
		}
	}

	/// <summary>
	/// Called first by every Open method. Makes a new back item, clears the current list object in
	/// place, and drops the title panel and the corner button.
	/// </summary>
	public void ResetMenu()
	{
		BackItem = new Unit(Strings.Back, 1, this);
		NeedsRedraw = false;
		activationDelay = 0;
		TitlePanel = null;
		RightOrnament = null;
		FocusIndex = 0;
		SelectedIndex = 0;
		Items.DropAll();
		DownButton = BackItem;
	}

	/// <summary>
	/// Routes activation: an owned item engages its owner; otherwise an item with a renderer calls
	/// OnItemChanged with its Faction and Index; otherwise the current screen gets OnScrolled. A
	/// null item does nothing and plays no sound.
	/// </summary>
	public void ActivateItem(Unit item)
	{
		if (item != null)
		{
			if (item.Owner != null)
			{
				item.Owner.Engage();
			}
			else if (item.Renderer != null)
			{
				item.Renderer.OnItemChanged(item.Faction, item.Index);
			}
			else
			{
				GameClient.CurrentScreen.OnScrolled(item.Faction, item.Index);
			}
			GameClient.IsPointerClicked = false;
			AudioManager.PlayEffectSlotShifted(0, AudioManager.MusicVolume);
		}
	}

	/// <summary>
	/// Replaces the list without recomputing size or scroll, so the existing layout fields stay in
	/// force.
	/// </summary>
	public void SetItems(ObjectList items)
	{
		Items = items;
	}

	/// <summary>
	/// Draws the panel: StateKind 1 goes to DrawDialog, any state other than 0 draws nothing, and
	/// state 0 draws the frame, the header bar, the title, and then the scrolled list clipped to
	/// the inner area.
	/// </summary>
	public virtual void DrawMenu2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		if (!NeedsRedraw)
		{
			return;
		}
		if (StateKind == 1)
		{
			DrawDialog(canvas);
			return;
		}
		if (StateKind != 0)
		{
			return;
		}
		DrawFrame2(canvas, OriginX - framePadding, TargetY - GameClient.RowHeight, Width + framePadding * 2, ContentHeight + GameClient.RowHeight + framePadding, ContentHeight + GameClient.RowHeight + framePadding);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(OriginX + framePadding, TargetY - GameClient.RowHeight + framePadding / 2 + 3, Width - framePadding * 2, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, title, OriginX + Width / 2, TargetY - TileSize + GameClient.RowHeight / 4 + 1 + 3, 2, 6, 5);
		// The horizontal strip (-1) and a disabled panel stop after the header, so no list body is
		// drawn here for them.
		if (!IsEnabled || MenuKind == -1)
		{
			return;
		}
		canvas.SetClipRect(OriginX + 3, OriginY + 3, Width - 6, ContentHeight - 6);
		canvas.EndFrame();
		canvas.PlaceholderPaint(OriginX + 3, OriginY + 3, Width - 6, ContentHeight - 6);
		// Rows are then laid out at unscrolled coordinates, and this offset shifts them by
		// ScrollTarget.
		canvas.AddOffsetToggle(0, -ScrollTarget);
		canvas.SetColorFromInt(FrameRenderer.AccentColors[4]);
		if (MenuKind == 2 || MenuKind == 4 || MenuKind == 0)
		{
			for (int i = 0; i < Items.CountNullSafe() - 1; i++)
			{
				DrawArrow(canvas, i);
			}
		}
		// Draws from one row above the first visible row to VisibleItemCount + 2 rows after it,
		// shifted back at the end: ScrollTarget 100, ItemHeight 32, 6 visible and 9 rows gives
		// 2..10, then clamped to 1..9.
		int first = ScrollTarget / ItemHeight - 1;
		if (first < 0)
		{
			first = 0;
		}
		int last = first + VisibleItemCount + 2;
		if (last > Items.CountNullSafe())
		{
			last = Items.CountNullSafe();
			first = last - VisibleItemCount - 2;
			if (first < 0)
			{
				first = 0;
			}
		}
		if (SelectedIndex > -1)
		{
			DrawBackground(canvas, OriginX + 10, OriginY + 7 + SelectedIndex * ItemHeight, Width - 20, ItemHeight - 8);
		}
		for (int j = first; j < last; j++)
		{
			Unit item = (Unit)Items.LookupAt(j);
			bool isSelected = false;
			if (SelectedIndex == j)
			{
				isSelected = true;
			}
			// Labels are anchored at the centre (2), the left edge plus 12 (0), or the right edge
			// minus 6 (1), depending on MenuKind.
			if (MenuKind == 2)
			{
				item.DrawLabel(canvas, OriginX + Width / 2, OriginY + 6 + ItemHeight / 4 + j * ItemHeight, 2, isSelected);
			}
			else if (MenuKind == 0 || MenuKind == 3)
			{
				item.DrawLabel(canvas, OriginX + 12, OriginY + 6 + ItemHeight / 4 + j * ItemHeight, 0, isSelected);
			}
			else if (MenuKind == 1)
			{
				item.DrawLabel(canvas, OriginX + Width - 6, OriginY + 6 + ItemHeight / 4 + j * ItemHeight, 1, isSelected);
			}
			else if (MenuKind == 4)
			{
				item.DrawLabel(canvas, OriginX + 12, OriginY + 6 + ItemHeight / 4 + j * ItemHeight, 0, isSelected);
			}
		}
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		DrawSprites(canvas);
	}

	public MenuPanel()
	{
	}

	/// <summary>
	/// Clears all drag, fling, activation and slide state, and resets the player's touch when a
	/// player exists.
	/// </summary>
	public void ResetInput()
	{
		for (int i = 0; i < dragHistory.Length; i++)
		{
			dragHistory[i] = 0;
		}
		holdFrames = 0;
		pressStart = 0;
		isDragging = false;
		wasFlinging = false;
		activationDelay = 0;
		flingVelocity = 0;
		slideState = 0;
		if (GameScreen.Player != null)
		{
			GameScreen.Player.ResetTouch();
		}
	}

	/// <summary>
	/// Dialog variant with a centred row of buttons. The back button is always appended after the
	/// loop, so it keeps its own routing. bindIndices makes each row call OnItemChanged action 3
	/// with its position.
	/// </summary>
	public void OpenListMenu(ObjectList items, string text, int id, sbyte kind, bool linesLoaded, int align, bool bindIndices)
	{
		ResetMenu();
		StateKind = 1;
		title = text;
		ItemId = id;
		LastItemId = id;
		itemKind = kind;
		titleAlign = align;
		if (items == null || items.CountNullSafe() == 0)
		{
			Items = new ObjectList();
		}
		else
		{
			Items = items;
		}
		for (int i = 0; i < Items.CountNullSafe(); i++)
		{
			Unit item = (Unit)Items.LookupAt(i);
			if (!linesLoaded)
			{
				item.LoadLines();
			}
			if (bindIndices)
			{
				item.Faction = 3;
				item.Index = i;
				item.Renderer = this;
			}
			// Without touch, the first row starts hovered so keys have a visible focus.
			if (i == 0 && !GameClient.IsTouchMode)
			{
				item.IsHovered = true;
			}
		}
		IsRunning = true;
		ItemHeight = GameClient.RowHeight;
		if (GameClient.IsTouchMode)
		{
			ItemHeight = 32;
		}
		VisibleItemCount = 0;
		Width = InputRouter.ScaledWidth - 10;
		if (Width > 300)
		{
			Width = 300;
		}
		titleLines = TextTheme.Preset16.WrapTextArrayG(text, Width - 20);
		TileSize = GameClient.RowHeight;
		ScrollPosition = 0;
		ScrollTarget = 0;
		int lineCount = titleLines.Length;
		Unit backItem = BackItem;
		if (!linesLoaded)
		{
			backItem.LoadLines();
		}
		Items.PushBack(backItem);
		// Height reserves the button depth plus 5 below the title lines, and LayoutItems places
		// the row from that bottom edge.
		ContentHeight = (lineCount + 2) * GameClient.LineScale + Unit.DefaultDepth + 5;
		MaxScroll = 0;
		OriginX = InputRouter.ViewportWidth - Width / 2;
		OriginY = InputRouter.ScaledHeight - ContentHeight - 10;
		TargetY = OriginY;
		TitlePanel = new ScrollingText();
		TitlePanel.ShowScrolling(text, 0, OriginX + 10, OriginY + 10 + GameClient.LineScale, Width - 20, TextTheme.Preset15);
		LayoutItems(Unit.DefaultDepth);
		if (GameClient.CanUseFullFeatures())
		{
			SelectedIndex = 0;
		}
		else
		{
			SelectedIndex = -1;
		}
		NeedsRedraw = true;
		ResetInput();
		GameClient.SetDefaultMessageBox(GameClient.DefaultMessageBox);
	}

	public void SetItemList(ObjectList items)
	{
		Items = items;
	}

	/// <summary>
	/// Vertical list input. Key buffer entries 5 and 12 both activate the selected row. Pointer
	/// handling matches UpdateSwipeInput along Y, but uses holdThreshold and requires
	/// IsPointerClicked for a tap.
	/// </summary>
	public void HandleMenuInput3()
	{
		if (GameClient.KeyPressedBuffer[5])
		{
			GameClient.ClearKeyDownBuffer();
			GameClient.ResetPointer();
			Unit item = (Unit)Items.LookupAt(SelectedIndex);
			if (item != null && !item.KeepsMenuOpen)
			{
				CancelSelection();
			}
			ActivateItem(item);
		}
		else if (GameClient.KeyPressedBuffer[12])
		{
			GameClient.ClearKeyDownBuffer();
			GameClient.ResetPointer();
			Unit selected = (Unit)Items.LookupAt(SelectedIndex);
			if (selected != null && !selected.KeepsMenuOpen)
			{
				CancelSelection();
			}
			ActivateItem(selected);
		}
		if (GameClient.IsPointerPressed)
		{
			if (!isDragging && GameClient.IsMouseHeldInArea(OriginX, OriginY, Width, ContentHeight))
			{
				for (int i = 0; i < dragHistory.Length; i++)
				{
					dragHistory[i] = GameClient.MouseY;
				}
				pressStart = GameClient.MouseY;
				isDragging = true;
				wasFlinging = flingVelocity != 0;
				flingVelocity = 0;
			}
			else if (isDragging)
			{
				holdFrames++;
				if (holdFrames > holdThreshold && pressStart == GameClient.MouseY && !wasFlinging)
				{
					pressStart = -1000;
					SelectedIndex = (ScrollPosition + GameClient.MouseY - OriginY) / ItemHeight;
				}
				int delta = GameClient.MouseY - dragHistory[0];
				if (delta != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				for (int j = dragHistory.Length - 1; j > 0; j--)
				{
					dragHistory[j] = dragHistory[j - 1];
				}
				dragHistory[0] = GameClient.MouseY;
				ScrollPosition -= delta;
				if (ScrollPosition < 0)
				{
					ScrollPosition = 0;
				}
				if (ScrollPosition > MaxScroll)
				{
					ScrollPosition = MaxScroll;
				}
				if (ScrollTarget < 0 || ScrollTarget > MaxScroll)
				{
					delta /= 2;
				}
				ScrollTarget -= delta;
			}
		}
		if (GameClient.IsPointerReleased && isDragging)
		{
			int lastDelta = GameClient.MouseY - dragHistory[0];
			GameClient.IsPointerReleased = false;
			if (TrigLookup.AbsoluteValueC(lastDelta) < 20 && TrigLookup.AbsoluteValueC(GameClient.MouseY - pressStart) < 20 && !wasFlinging && GameClient.IsPointerClicked)
			{
				flingVelocity = 0;
				ScrollPosition = ScrollTarget;
				pressStart = -1000;
				SelectedIndex = (ScrollPosition + GameClient.MouseY - OriginY) / ItemHeight;
				holdFrames = 0;
				activationDelay = 1;
			}
			else if (SelectedIndex != -1 && holdFrames > holdThreshold)
			{
				holdFrames = 0;
				activationDelay = 1;
			}
			else if (SelectedIndex == -1 && !wasFlinging)
			{
				Cooldown = 0;
				if (ScrollTarget < 0)
				{
					ScrollPosition = 0;
				}
				else if (ScrollTarget > MaxScroll)
				{
					ScrollPosition = MaxScroll;
				}
				else
				{
					int speed = GameClient.MouseY - dragHistory[0] + (dragHistory[0] - dragHistory[1]) + (dragHistory[1] - dragHistory[2]);
					speed = ((speed <= 10) ? ((speed < -10) ? (-10) : 0) : 10);
					flingVelocity = -speed * 100;
				}
			}
			isDragging = false;
			holdFrames = 0;
		}
		// Pressing while a row is selected and no drag is flagged holds Cooldown at 5.
		if (SelectedIndex != -1 && GameClient.IsPointerPressed && !GameClient.IsDragging)
		{
			Cooldown = 5;
		}
		if (GameClient.IsPointerReleased && isDragging)
		{
			isDragging = false;
		}
	}

	/// <summary>
	/// Reuses the current ItemHeight and ContentHeight, which must already be set, with ItemHeight
	/// nonzero. Ten rows of 20 in a height of 100 give 5 visible and MaxScroll 200 - 100 = 100.
	/// </summary>
	public void OpenPanel(ObjectList items)
	{
		ResetMenu();
		StateKind = 0;
		SelectedIndex = 0;
		Items = items;
		IsRunning = true;
		TileSize = GameClient.RowHeight;
		VisibleItemCount = ContentHeight / ItemHeight;
		ScrollPosition = 0;
		ScrollTarget = 0;
		if (VisibleItemCount - 1 < items.CountNullSafe())
		{
			MaxScroll = items.CountNullSafe() * ItemHeight - ContentHeight;
		}
		else
		{
			MaxScroll = 0;
		}
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
		}
		if (GameClient.CanUseFullFeatures())
		{
			SelectedIndex = 0;
		}
		else
		{
			SelectedIndex = -1;
		}
		NeedsRedraw = true;
		ResetInput();
	}

	/// <summary>
	/// Closes only when this panel is the message box, but always consumes the click and release
	/// and flags dragging, so the press is not read again.
	/// </summary>
	public void CancelSelection()
	{
		if (this == GameClient.MessageBox)
		{
			IsRunning = false;
		}
		GameClient.IsPointerClicked = false;
		GameClient.IsPointerReleased = false;
		GameClient.IsDragging = true;
	}

	public void SetItemsOnly(ObjectList items)
	{
		Items = items;
	}

	/// <summary>
	/// Opens either the horizontal tile strip (menuKind -1) or a vertical list. Null or empty input
	/// returns after the reset without setting IsRunning.
	/// </summary>
	public void OpenStandardMenu(ObjectList items, int menuKind, string text)
	{
		ResetMenu();
		StateKind = 0;
		title = text;
		MenuKind = menuKind;
		if (items == null || items.CountNullSafe() == 0)
		{
			return;
		}
		Items = items;
		IsRunning = true;
		if (menuKind == -1)
		{
			// Items and items are the same list here, so the counts below include the back tile:
			// four items plus back give a Width of 5 * 60 - 1 = 299.
			Items.PushBack(BackItem);
			TileSize = 0;
			ItemHeight = 60;
			ContentHeight = 60;
			for (int i = 0; i < items.CountNullSafe(); i++)
			{
				Unit item = (Unit)items.LookupAt(i);
				// Names wider than the tile less 8 are wrapped into Lines with a smaller preset.
				if (TextTheme.Preset11.MeasureTextWidthWrap(item.Name) > ItemHeight - 8)
				{
					item.Lines = TextTheme.Preset05.WrapTextArrayG(item.Name, ItemHeight - 8);
				}
			}
			Width = items.CountNullSafe() * ItemHeight - 1;
			if (Width > InputRouter.ScaledWidth - 2)
			{
				Width = InputRouter.ScaledWidth - 2;
			}
			OriginX = InputRouter.ViewportWidth - Width / 2;
			if (OriginX < 1)
			{
				OriginX = 1;
			}
			OriginY = InputRouter.ScaledHeight - ContentHeight - (GameClient.RowHeight + 1);
			if (GameClient.IsTouchMode)
			{
				OriginY -= 3;
			}
			OriginY += 27;
			TargetY = OriginY;
			// Scrolling is horizontal, so the range is total tile width minus screen width,
			// floored at 0.
			MaxScroll = Items.CountNullSafe() * ItemHeight - InputRouter.ScaledWidth;
			if (MaxScroll < 0)
			{
				MaxScroll = 0;
			}
			ScrollPosition = 0;
			ScrollTarget = 0;
			ScrollMomentum = 50;
		}
		else
		{
			ItemHeight = GameClient.RowHeight;
			if (GameClient.IsTouchMode)
			{
				ItemHeight = 32;
			}
			VisibleItemCount = InputRouter.ScaledHeight / 4 * 3 / ItemHeight - 1;
			Width = InputRouter.ScaledWidth / 3;
			// Width is the largest of a third of the screen, title width + 30, and each entry's
			// name width + 30 plus its sprite width, capped at the screen width.
			if (Width < TextTheme.Preset04.MeasureTextWidthWrap(text) + 30)
			{
				Width = TextTheme.Preset04.MeasureTextWidthWrap(text) + 30;
			}
			TileSize = GameClient.RowHeight;
			int maxWidth = 120;
			int padding = 30;
			for (int i = 0; i < items.CountNullSafe(); i++)
			{
				Unit entry = (Unit)items.LookupAt(i);
				int entryWidth = TextTheme.Preset04.MeasureTextWidthWrap(entry.Name) + padding;
				if (entryWidth > maxWidth)
				{
					maxWidth = entryWidth;
				}
				if (entry.SpriteWidth > 0 && entryWidth + entry.SpriteWidth > maxWidth)
				{
					maxWidth = entryWidth + entry.SpriteWidth;
				}
			}
			if (Width < maxWidth)
			{
				Width = maxWidth;
			}
			if (Width > InputRouter.ScaledWidth)
			{
				Width = InputRouter.ScaledWidth;
			}
			ScrollPosition = 0;
			ScrollTarget = 0;
			Unit closeButton = null;
			if (GameClient.IsTouchMode)
			{
				closeButton = BackItem;
			}
			else
			{
				Items.PushBack(BackItem);
			}
			if (items.CountNullSafe() > VisibleItemCount)
			{
				ContentHeight = VisibleItemCount * ItemHeight + 8;
				MaxScroll = (items.CountNullSafe() - VisibleItemCount) * ItemHeight;
			}
			else
			{
				ContentHeight = items.CountNullSafe() * ItemHeight + 8;
				MaxScroll = 0;
			}
			LayoutByKind();
			TargetY = OriginY;
			if (closeButton != null)
			{
				closeButton.Place(OriginX + Width - 11, OriginY - TileSize + GameClient.RowHeight / 2 + 1 + 3, TextStyle.SheetA, "");
				RightOrnament = closeButton;
			}
		}
		if (GameClient.CanUseFullFeatures())
		{
			SelectedIndex = 0;
		}
		else
		{
			SelectedIndex = -1;
		}
		NeedsRedraw = true;
		ResetInput();
		GameClient.SetDefaultMessageBox(GameClient.DefaultMessageBox);
	}

    /// <summary>
    /// Per-frame input entry. Returns when disabled or closed, then ticks Cooldown. Keys move the
    /// selection by state, the view is re-centred on a move, and the pointer handler for the
    /// current state runs before the base handlers.
    /// </summary>
    public virtual void HandleNavigation()
    {
        if (!IsEnabled || !IsRunning)
        {
            return;
        }
        if (Cooldown > 0)
        {
            Cooldown--;
        }
        bool moved = false;
        if (StateKind == 1)
        {
            int previousIndex = SelectedIndex;
            // In dialogs, direction keys 0 and 1 step back and 2 and 3 step forward; the result is
            // passed through FrameRenderer.ClampOrWrap2 with the last index.
            if (GameClient.CheckDirectionKey(0) || GameClient.CheckDirectionKey(1))
            {
                SelectedIndex--;
                GameClient.ClearKeyGroupAlt(0);
                GameClient.ClearKeyGroupAlt(1);
            }
            else if (GameClient.CheckDirectionKey(2) || GameClient.CheckDirectionKey(3))
            {
                SelectedIndex++;
                GameClient.ClearKeyGroupAlt(2);
                GameClient.ClearKeyGroupAlt(3);
            }
            SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, Items.CountNullSafe() - 1, false);
            if (previousIndex != SelectedIndex && GameClient.CanUseFullFeatures())
            {
                for (int i = 0; i < Items.CountNullSafe(); i++)
                {
                    Unit item = (Unit)Items.LookupAt(i);
                    if (i == SelectedIndex)
                    {
                        item.IsHovered = true;
                    }
                    else
                    {
                        item.IsHovered = false;
                    }
                }
            }
            if (GameClient.KeyDownBuffer[5])
            {
                GameClient.ClearKeyDown(5);
                if (SelectedIndex < Items.CountNullSafe() && SelectedIndex >= 0)
                {
                    ((Unit)Items.LookupAt(SelectedIndex)).Engage();
                }
            }
        }
        else if (StateKind == 0)
        {
            // The strip uses direction keys 0 and 2 and vertical lists use 1 and 3; both wrap past
            // either end.
            if (MenuKind == -1)
            {
                if (GameClient.CheckDirectionKey(0))
                {
                    moved = true;
                    SelectedIndex--;
                    if (SelectedIndex < 0)
                    {
                        SelectedIndex = Items.CountNullSafe() - 1;
                    }
                    GameClient.ClearKeyGroupAlt(0);
                }
                else if (GameClient.CheckDirectionKey(2))
                {
                    moved = true;
                    SelectedIndex++;
                    if (SelectedIndex > Items.CountNullSafe() - 1)
                    {
                        SelectedIndex = 0;
                    }
                    GameClient.ClearKeyGroupAlt(2);
                }
            }
            else if (GameClient.CheckDirectionKey(1))
            {
                moved = true;
                SelectedIndex--;
                if (SelectedIndex < 0)
                {
                    SelectedIndex = Items.CountNullSafe() - 1;
                }
                GameClient.ClearKeyGroupAlt(1);
            }
            else if (GameClient.CheckDirectionKey(3))
            {
                moved = true;
                SelectedIndex++;
                if (SelectedIndex > Items.CountNullSafe() - 1)
                {
                    SelectedIndex = 0;
                }
                GameClient.ClearKeyGroupAlt(3);
            }
        }
        if (moved)
        {
            if (MenuKind == -1)
            {
                // Centres the selection: tile 3 of width 60 on a 240-wide screen gives 3 * 60 + 60
                // - 120 = 120 before clamping.
                ScrollPosition = SelectedIndex * ItemHeight + ItemHeight - InputRouter.ScaledWidth / 2;
            }
            else
            {
                ScrollPosition = (SelectedIndex + 1) * ItemHeight - ContentHeight / 2;
            }
            if (ScrollPosition > MaxScroll)
            {
                ScrollPosition = MaxScroll;
            }
            if (ScrollPosition < 0)
            {
                ScrollPosition = 0;
            }
            // At the first or last row ScrollTarget jumps straight there, so a wrap does not
            // spring across the whole list; other moves are animated by ApplyFriction.
            if (SelectedIndex == Items.CountNullSafe() - 1 || SelectedIndex == 0)
            {
                ScrollTarget = ScrollPosition;
            }
        }
        if (StateKind == 0)
        {
            if (MenuKind == -1)
            {
                UpdateSwipeInput();
            }
            else
            {
                HandleMenuInput3();
            }
            // The hit area includes the header above TargetY; a click outside it cancels only when
            // this panel is the message box.
            if (GameClient.IsPointerClicked && GameClient.MessageBox == this && !GameClient.IsMouseInArea(OriginX - 5, TargetY - 5 - TileSize, Width + 10, ContentHeight + 10 + TileSize))
            {
                CancelSelection();
            }
        }
        else if (StateKind == 2)
        {
            UpdateSwipeInput();
            if (GameClient.IsPointerClicked && !GameClient.IsMouseInArea(OriginX - 5, OriginY - 5, Width + 10, ContentHeight + 10))
            {
                // A click outside starts the slide-out, and UpdateMenu cancels once it finishes.
                slideState = -1;
            }
        }
        HandleInput();
        HandleMenuInput2();
    }

	/// <summary>
	/// Centres the items as one row spaced DefaultWidth + 6 apart. With DefaultWidth 40 and three
	/// items, rowHalfWidth is 3 * 23 - 3 = 66 and the centres fall 46 pixels left of, at, and 46
	/// right of the panel middle.
	/// </summary>
	public void LayoutItems(int depth)
	{
		int count = Items.CountNullSafe();
		rowHalfWidth = count * ((Unit.DefaultWidth + 6) / 2) - 3;
		for (int i = 0; i < count; i++)
		{
			Unit item = (Unit)Items.LookupAt(i);
			item.Place(OriginX + Unit.DefaultWidth / 2 + Width / 2 - rowHalfWidth + i * (Unit.DefaultWidth + 6), OriginY + ContentHeight - depth / 2 - 5, null, item.Name);
			if (GameClient.CanUseFullFeatures() && i == 0)
			{
				item.IsHovered = true;
			}
		}
	}

	// Names the callers use for the members above.
	public bool IsVisible { get { return IsRunning; } set { IsRunning = value; } }
	/// <summary>
	/// The outcome shown by a result list (see GamePacketHandler's result box).
	/// </summary>
	public int WinType;
	public Unit PendingAction;
	/// <summary>
	/// Casts kind to sbyte for OpenListMenu; the shorter overload passes bindIndices as false.
	/// </summary>
	public void Show(ObjectList items, string text, int id, int kind, bool linesLoaded, int align, bool bindIndices) { OpenListMenu(items, text, id, (sbyte)kind, linesLoaded, align, bindIndices); }
	public void Show(ObjectList items, string text, int id, int kind, bool linesLoaded, int align) { OpenListMenu(items, text, id, (sbyte)kind, linesLoaded, align, false); }
}
