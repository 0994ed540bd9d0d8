/*
 * Two-tab character panel: the main tab shows the player portrait and a scrolling list of stat
 * entries, and the submenu tab shows a scrolling list of hero cards with one selected row used to
 * spend points. UpdateSlots and HandleInput turn clicks and direction keys into tab switches,
 * scrolling and row selection. Initialize moves the scrollers and the slide offset, and Render2
 * draws the tab headers and then draws the active list. A tab switch sets ViewState and the slide
 * fields, then calls RebuildLayout, which resizes the panel and calls ResetSelection to rebuild
 * both scrollers. HeroCards, StatEntries and ItemsVisible are static and shared by every instance,
 * and Instance holds the one built most recently.
 */
using System;

public class MenuScreen3 : TextStyle
{
	public const sbyte ActionStart = 2;

	public const sbyte ActionSettings = 3;

	/// <summary>
	/// Set by the constructor, so it refers to the most recently built screen.
	/// </summary>
	public static MenuScreen3 Instance;

	private Unit actionButton;

	private SelectionPanel InputProvider;

	private LevelTracker statScroller;

	private LevelTracker heroScroller;

	/// <summary>
	/// Main-list scroll position, updated only by key scrolling in HandleInput and restored
	/// whenever ResetSelection replaces statScroller.
	/// </summary>
	private int savedScroll;

	private int initialWidth;

	public const int StateSubmenu = 1;

	public const int StateMain = 0;

	/// <summary>
	/// The horizontal shift of the list content; Initialize moves slideOffset toward slideTarget,
	/// and Render2 shifts the canvas left by slideOffset.
	/// </summary>
	private int slideTarget;

	private int slideOffset;

	private int rowHeight;

	/// <summary>
	/// Set to 5 on a row click and counted down by Initialize until it reaches zero.
	/// </summary>
	private int clickFlash;

	private int selectedIndex;

	public void DrawMainItems(CustomGuiRenderer canvas)
	{
		// Each entry takes one LineScale-high line, with its Id appended when nonzero.
		for (int i = 0; i < StatEntries.CountNullSafe(); i++)
		{
			ConfigEntry entry = (ConfigEntry)StatEntries.LookupAt(i);
			string text = entry.Label;
			if (entry.Id != 0)
			{
				text = text + " " + entry.Id;
			}
			TextTheme.Preset15.DrawTextBlock(canvas, text, Spacing, Spacing + i * GameClient.LineScale, 0);
		}
		// The scroll bar is drawn only when the list is taller than the panel, that is, when the
		// maximum scroll is positive.
		if (GameClient.CurrentScreen.CanHoldOnInput(1))
		{
			base.Render2(canvas);
			if (statScroller.MaxLevel > 0)
			{
				statScrollBar.DrawFrameS(canvas);
			}
		}
	}

	private AnimatedSprite statScrollBar = new AnimatedSprite();

	private AnimatedSprite heroScrollBar = new AnimatedSprite();

	private int slideSpeed = 20;

	/// <summary>
	/// Upgrade increments offered in the dialog, before they are capped by the available points and
	/// the room left below 80.
	/// </summary>
	private int[] amountSteps = new int[3] { 1, 2, 10 };

	/// <summary>
	/// Instance is set before RebuildLayout runs; ViewState is still 0, so the main-tab layout is
	/// built.
	/// </summary>
	public MenuScreen3(string title)
	{
		Instance = this;
		Title = title;
		initialWidth = PanelWidth;
		statScroller = new LevelTracker();
		RebuildLayout();
		TabCount = 2;
	}

	/// <summary>
	/// ItemsVisible is false only while Hotbar is replaced, and it always ends up true.
	/// </summary>
	public static void SetItemsAndHide(ElementNode[] items)
	{
		ItemsVisible = false;
		Actor.Hotbar = items;
		ItemsVisible = true;
	}

	public override void UpdateSlots()
	{
		// The tab-header hit box, and a click anywhere in it switches tabs. Example: ContentLeft 0
		// and ContentWidth 200 give x = 22 + 89 - 75 - 6 = 30, width 130 and height 28.
		if (GameClient.IsMouseDownInArea(ContentLeft + 22 + (ContentWidth - 22) / 2 - ContentWidth / 4 * 3 / 2 - 6, ContentTop + 7, ContentWidth / 4 * 3 - 20, 28))
		{
			// The click is consumed here, so the row-hit test below does not also react to it.
			GameClient.IsPointerClicked = false;
			if (ViewState == 0)
			{
				ViewState = 1;
				// Entering the submenu slides slideOffset up from 0 to PanelWidth, and returning
				// slides it back down to 0; see Initialize.
				slideTarget = PanelWidth;
				slideOffset = 0;
			}
			else if (ViewState == 1)
			{
				ViewState = 0;
				slideTarget = 0;
				slideOffset = PanelWidth;
			}
			slideSpeed = 20;
			RebuildLayout();
		}
		// Only the scroller of the visible tab is ticked.
		if (ViewState == 0)
		{
			statScroller.TickPrimary();
		}
		else if (ViewState == 1)
		{
			heroScroller.TickPrimary();
			if (GameClient.IsPointerClicked && GameClient.IsMouseInArea(PanelLeft, PanelTop, PanelWidth, ScreenWidth))
			{
				// Converts the click to a list row: the distance below the list top (PanelTop +
				// Spacing + 1.5 line heights) plus the scroll offset, divided by the 48 px row
				// height. Example: 100 px below the top with scroll 50 gives 150 / 48 = row 3.
				int row = (GameClient.MouseY - (PanelTop + Spacing + GameClient.LineScale * 3 / 2) + heroScroller.TargetLevel) / rowHeight;
				if (row >= 0 && row < HeroCards.CountNullSafe())
				{
					SelectedSlot = row;
					clickFlash = 5;
					// The action button is engaged only when points are available.
					if (Actor.ScanStep > 0)
					{
						actionButton.Engage();
					}
				}
				// A click in the panel is consumed even when it falls outside every row.
				GameClient.IsPointerClicked = false;
			}
		}
		base.UpdateSlots();
	}

	/// <summary>
	/// Adds up, for the given category, the first matching AttributeBuffs Id of each player effect
	/// and the first matching base attribute. It then draws the total after the label. Example:
	/// buffs 3 and -1 with base 5 give "+" and the formatted 7 in Preset14. A total of zero draws
	/// nothing, and a negative total uses Preset12.
	/// </summary>
	public void DrawStatChange(CustomGuiRenderer canvas, string label, int category, int PositionY)
	{
		int total = 0;
		for (int i = 0; i < GameScreen.Player.Effects.CountNullSafe(); i++)
		{
			SkillEffect effect = (SkillEffect)GameScreen.Player.Effects.LookupAt(i);
			if (effect.AttributeBuffs.CountNullSafe() <= 0)
			{
				continue;
			}
			for (int j = 0; j < effect.AttributeBuffs.CountNullSafe(); j++)
			{
				ConfigEntry entry = (ConfigEntry)effect.AttributeBuffs.LookupAt(j);
				if (entry.Category == category)
				{
					total += entry.Id;
					break;
				}
			}
		}
		for (int k = 0; k < GameScreen.Player.BaseAttributes.CountNullSafe(); k++)
		{
			ConfigEntry baseEntry = (ConfigEntry)GameScreen.Player.BaseAttributes.LookupAt(k);
			if (baseEntry.Category == category)
			{
				total += baseEntry.Id;
				break;
			}
		}
		if (total == 0)
		{
			return;
		}
		int labelWidth = TextTheme.Preset15.MeasureTextWidthWrap(label);
		string valueText = GameItem.FormatValue(total, GameItem.ItemTable[category].Tier);
		// This empty-string fallback matters only for the negative branch, because the positive
		// branch formats the value again.
		if (valueText == null)
		{
			valueText = "";
		}
		if (total > 0)
		{
			string text = "+";
			int tier = GameItem.ItemTable[category].Tier;
			valueText = text + GameItem.FormatValue(total, (sbyte)tier);
			TextTheme.Preset14.DrawTextBlock(canvas, valueText, Spacing * 2 + labelWidth, PositionY, 0);
		}
		else
		{
			TextTheme.Preset12.DrawTextBlock(canvas, valueText, Spacing * 2 + labelWidth, PositionY, 0);
		}
	}

	/// <summary>
	/// A null slot draws nothing; otherwise it draws a 40 px frame, a name bar with the target line
	/// under it, and the figure at the left.
	/// </summary>
	public void DrawHeroCardSmall(CustomGuiRenderer canvas, ItemSlot slot, int x, int y, int index, int width)
	{
		if (slot != null)
		{
			FrameRenderer.DrawPortrait(canvas, x, y, width - 1, 40, 0, 4);
			canvas.SetColorFromInt(14203529);
			canvas.DrawRect(x + 45, y + 2, width - 42 - 10, 14);
			TextTheme.Preset06.DrawTextBlock(canvas, slot.Label, x + 45 + (width - 52) / 2, y + 3, 2);
			TextTheme.Preset15.DrawTextBlock(canvas, slot.Target, x + 45 + (width - 52) / 2, y + 22, 2);
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite32, x + 4 + 16, y + 4 + 16, 3);
			Actor3.DrawFigure(canvas, slot.Left, slot.Top, slot.Right, x + 2 + 16, y + 54, 0);
		}
	}

	public void RebuildLayout()
	{
		// The action button is created again on every layout change and is attached as
		// BottomOrnament and AttackButton only on the submenu tab with full features.
		actionButton = new Unit(Strings.ActionLabel, 0, this);
		actionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 2, null, actionButton.Name);
		// The main tab reserves 80 px above the panel for the portrait and name that Render2 draws
		// at ContentTop + 32; the submenu panel starts right under the tabs.
		if (ViewState == 1)
		{
			if (GameClient.CanUseFullFeatures())
			{
				BottomOrnament = actionButton;
				AttackButton = BottomOrnament;
			}
			// ScreenWidth is used everywhere as the visible list height.
			ScreenWidth = ContentHeight - 32;
			PanelTop = ContentTop + 32;
			GameActionSender.GetInstance().SendByte(2);
		}
		else
		{
			BottomOrnament = null;
			AttackButton = null;
			ScreenWidth = ContentHeight - 32 - 80;
			PanelTop = ContentTop + 32 + 80;
			GameActionSender.GetInstance().SendByte(3);
		}
		// Scroller bounds depend on ScreenWidth, so they must be rebuilt after it changes above.
		ResetSelection();
	}

	public override void ToggleState()
	{
		if (ViewState == 0)
		{
			ViewState = 1;
		}
		else
		{
			ViewState = 0;
		}
		// Unlike UpdateSlots, this uses the same slide setup for both directions, starting at
		// offset 0 toward PanelWidth.
		slideTarget = PanelWidth;
		slideSpeed = 20;
		slideOffset = 0;
		RebuildLayout();
	}

	/// <summary>
	/// Action 0 opens an upgrade for the selected slot while its Hotbar Offset is below 80, action
	/// 1 sends the number typed into the input field, and action 2 sends the amount carried by a
	/// dialog option.
	/// </summary>
	public override void OnItemChanged(int action, int value)
	{
		switch (action)
		{
		case 0:
			if (SelectedSlot >= 0 && SelectedSlot < HeroCards.CountNullSafe() && Actor.Hotbar[SelectedSlot].Offset < 80)
			{
				if (Actor.ScanStep > 1)
				{
					ObjectList options = new ObjectList();
					int lastAmount = 0;
					// Each step is capped by the available points and by the room left below 80,
					// and a repeated amount is skipped. Example: ScanStep 5 with Offset 76 gives
					// +1, +2 and +4, and the loop then stops because 10 >= 5. Example: ScanStep 3
					// with Offset 79 gives +1 only.
					for (int j = 0; j < amountSteps.Length; j++)
					{
						int amount = amountSteps[j];
						if (amount > Actor.ScanStep)
						{
							amount = Actor.ScanStep;
						}
						if (amount > 80 - Actor.Hotbar[SelectedSlot].Offset)
						{
							amount = 80 - Actor.Hotbar[SelectedSlot].Offset;
						}
						Unit option = new Unit("+" + amount, 2, amount, this);
						if (GameClient.IsTouchMode)
						{
							option.StackCount = 3;
						}
						if (lastAmount != amount)
						{
							lastAmount = amount;
							options.PushBack(option);
						}
						if (amountSteps[j] >= Actor.ScanStep)
						{
							break;
						}
					}
					GameClient.ShowDialogWithLink(Strings.UpgradePrompt + Strings.AttributeNames[SelectedSlot] + "?", options, true, Strings.PotentialTab);
				}
				else if (Actor.ScanStep == 1)
				{
					GameActionSender.GetInstance().SendSbyteShortJ((sbyte)SelectedSlot, 1);
				}
				else
				{
					GameClient.ShowMessage(Strings.NoPointsLeft);
				}
			}
			break;
		case 1:
		{
			int count = 1;
			// Text that is not a number, or a negative number, falls back to 1, while 0 is sent as
			// typed.
			try
			{
				count = int.Parse(InputProvider.InputField.GetText());
				if (count < 0)
				{
					count = 1;
				}
			}
			catch (Exception)
			{
				count = 1;
			}
			GameActionSender.GetInstance().SendSbyteShortJ((sbyte)SelectedSlot, (short)count);
			GameClient.ClearOverlayState();
			break;
		}
		case 2:
			GameActionSender.GetInstance().SendSbyteShortJ((sbyte)SelectedSlot, (short)value);
			GameClient.ClearOverlayState();
			break;
		}
	}

	public override void ResetSelection()
	{
		// Maximum scroll is the list height minus the visible height plus padding. Example: 10
		// rows of 20 px, ScreenWidth 150 and Spacing 5 give 60. It goes zero or negative when the
		// list fits, and then no scroll bar is drawn.
		int contentHeight = StatEntries.CountNullSafe() * GameClient.LineScale - ScreenWidth + Spacing * 2;
		statScroller = new LevelTracker(PanelLeft, PanelTop, PanelWidth, ScreenWidth, 0, 0, contentHeight, true);
		statScrollBar.SetPlacement(PanelLeft + PanelWidth + Spacing, PanelTop + Spacing / 2, ScreenWidth - Spacing * 2, 8809550);
		statScroller.TargetLevel = savedScroll;
		statScroller.CurrentLevel = savedScroll;
		rowHeight = 48;
		// The hero list height includes the 1.5-line header offset. Example: 5 cards, ScreenWidth
		// 200, Spacing 5 and LineScale 20 give 240 - 200 + 10 + 30 = 80.
		contentHeight = HeroCards.CountNullSafe() * rowHeight - ScreenWidth + Spacing * 2 + GameClient.LineScale * 3 / 2;
		heroScroller = new LevelTracker(PanelLeft, PanelTop, PanelWidth, ScreenWidth, 0, 0, contentHeight, true);
		heroScrollBar.SetPlacement(PanelLeft + PanelWidth + Spacing, PanelTop + Spacing / 2, ScreenWidth - Spacing * 2, 8809550);
	}

	public void DrawFocusRing(CustomGuiRenderer canvas, int x, int y, int width)
	{
		canvas.SetColorFromInt(11936290);
		// Draws a 49 px box over row selectedIndex, one pixel taller than rowHeight.
		canvas.DrawBoxOutline(x - 1, y + selectedIndex * rowHeight, width + 1, 49);
	}

	public void DrawSubListItems(CustomGuiRenderer canvas)
	{
		if (GameClient.CanUseFullFeatures())
		{
			DrawSubListFrame(canvas);
		}
		int rowY = Spacing + GameClient.LineScale * 3 / 2;
		// Cards are drawn one panel width to the right. Once slideOffset reaches PanelWidth,
		// Render2's shift brings them back to the panel's left edge.
		int rowX = PanelWidth;
		if (ItemsVisible)
		{
			for (int i = 0; i < HeroCards.CountNullSafe(); i++)
			{
				ItemSlot slot = (ItemSlot)HeroCards.LookupAt(i);
				DrawHeroCardSmall(canvas, slot, rowX, rowY, i, PanelWidth);
				rowY += rowHeight;
			}
		}
		if (GameClient.CurrentScreen.CanHoldOnInput(1))
		{
			base.Render2(canvas);
			if (heroScroller.MaxLevel > 0)
			{
				heroScrollBar.DrawFrameS(canvas);
			}
		}
	}

	public override void HandleInput()
	{
		if (ViewState == 0)
		{
			if (GameClient.CheckDirectionKey(1))
			{
				// Keys 1 and 3 move the main list by ScrollStep, clamped by the scroller, and the
				// result is remembered in savedScroll.
				GameClient.ClearKeyGroupAlt(1);
				statScroller.SetLevelCeilingClamp(statScroller.CurrentLevel - ScrollStep);
				savedScroll = statScroller.CurrentLevel;
			}
			else if (GameClient.CheckDirectionKey(3))
			{
				statScroller.SetLevelCeilingClamp(statScroller.CurrentLevel + ScrollStep);
				savedScroll = statScroller.CurrentLevel;
				GameClient.ClearKeyGroupAlt(3);
			}
			else if (GameClient.CheckDirectionKey(0))
			{
				GameClient.CurrentScreen.SetContextValueAlt(0);
				GameClient.ClearKeyGroupAlt(0);
			}
			else if (GameClient.CheckDirectionKey(2))
			{
				GameClient.ClearKeyGroupAlt(2);
				ViewState = 1;
				slideTarget = PanelWidth;
				slideSpeed = 20;
				slideOffset = 0;
				RebuildLayout();
			}
		}
		else if (ViewState == 1)
		{
			bool moved = false;
			if (GameClient.CheckDirectionKey(1))
			{
				GameClient.ClearKeyGroupAlt(1);
				SelectedSlot--;
				moved = true;
			}
			else if (GameClient.CheckDirectionKey(3))
			{
				GameClient.ClearKeyGroupAlt(3);
				SelectedSlot++;
				moved = true;
			}
			else if (GameClient.CheckDirectionKey(0))
			{
				GameClient.ClearKeyGroupAlt(0);
				slideTarget = 0;
				slideSpeed = 20;
				slideOffset = PanelWidth;
				ViewState = 0;
				RebuildLayout();
			}
			if (moved)
			{
				// Selection changes only keep the row visible by scrolling when full features are
				// on.
				SelectedSlot = FrameRenderer.ClampOrWrap2(SelectedSlot, HeroCards.CountNullSafe() - 1, true);
				if (GameClient.CanUseFullFeatures())
				{
					// Scrolls so the bottom of the selected row sits at mid panel. Example: row 4
					// with ScreenWidth 200 gives 5 * 48 - 100 = 140.
					heroScroller.SetLevelCeilingClamp((SelectedSlot + 1) * rowHeight - ScreenWidth / 2);
				}
			}
		}
		base.HandleInput();
		HandleMenuInput2();
	}

	public void DrawSubListFrame(CustomGuiRenderer canvas)
	{
		// The frame starts Spacing/2 above the card rows, which start at Spacing, so the outline
		// sits half a spacing above each card.
		int top = Spacing / 2 + GameClient.LineScale * 3 / 2;
		int left = PanelWidth;
		canvas.SetColorFromInt(16446420);
		canvas.DrawRect(left + Spacing / 2, top + SelectedSlot * rowHeight, 1, rowHeight);
		canvas.DrawRect(left + PanelWidth - Spacing / 2 - 1, top + SelectedSlot * rowHeight, 1, rowHeight);
		canvas.DrawRect(left + Spacing / 2 + 1, top + SelectedSlot * rowHeight - 1, PanelWidth - Spacing - 1, 1);
		canvas.DrawRect(left + Spacing / 2 + 1, top + SelectedSlot * rowHeight + rowHeight, PanelWidth - Spacing - 1, 1);
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		canvas.SetColorFromInt(14203529);
		int tabFrame = 0;
		if (GameClient.CurrentScreen.CanHoldOnInput(1))
		{
			if (ViewState == 1)
			{
				canvas.DrawPlainRect(ContentLeft + 22 + (ContentWidth - 22) / 2 - ContentWidth / 4 * 3 / 2, ContentTop + 7, ContentWidth / 4 * 3 / 2, 16, 4, 4);
				tabFrame = 2;
				FrameRenderer.DrawSurround(canvas, Strings.PotentialTab, ContentLeft + 22 + (ContentWidth - 22) / 2 + 15, ContentTop + 9, 0, 6, 5);
				TextTheme.Preset06.DrawTextBlock(canvas, Strings.InfoTab, ContentLeft + 22 + (ContentWidth - 22) / 2 - 15, ContentTop + 9, 1);
			}
			else if (ViewState == 0)
			{
				canvas.DrawPlainRect(ContentLeft + 22 + (ContentWidth - 22) / 2, ContentTop + 7, ContentWidth / 4 * 3 / 2, 16, 4, 4);
				tabFrame = 1;
				TextTheme.Preset06.DrawTextBlock(canvas, Strings.PotentialTab, ContentLeft + 22 + (ContentWidth - 22) / 2 + 15, ContentTop + 9, 0);
				FrameRenderer.DrawSurround(canvas, Strings.InfoTab, ContentLeft + 22 + (ContentWidth - 22) / 2 - 15, ContentTop + 9, 1, 6, 5);
				FrameRenderer.DrawPortrait(canvas, PanelLeft, PanelTop, PanelWidth, ScreenWidth - Spacing, 0, 4);
				int avatarY = ContentTop + 32;
				FrameRenderer.DrawPortrait(canvas, PanelLeft + PanelWidth / 2 - 30, avatarY, 60, 66, 0, 4);
				GameScreen.Player.DrawFigure(canvas, PanelLeft + PanelWidth / 2, avatarY + 40 + GameScreen.Player.Height / 4 + 5, 0, true);
				TextTheme.Preset06.DrawTextBlock(canvas, GameScreen.Player.Name, PanelLeft + PanelWidth / 2, avatarY + 68, 2);
			}
		}
		else
		{
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.PotentialTab, ContentLeft + 22 + (ContentWidth - 22) / 2 + 15, ContentTop + 9, 0);
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.InfoTab, ContentLeft + 22 + (ContentWidth - 22) / 2 - 15, ContentTop + 9, 1);
		}
		FrameRenderer.TextureFrame15.DrawTop(tabFrame, ContentLeft + 22 + (ContentWidth - 22) / 2, ContentTop + 9 + 6, 0, 3, canvas);
		// The held-item icon blinks while points are available, showing on 8 of every 10 frames.
		if (Actor.ScanStep > 0 && GameClient.FrameCounter % 10 < 8)
		{
			canvas.DrawSpriteScaled(PartyMenuPanel.HeldItemIcon, ContentLeft + 22 + (ContentWidth - 22) / 2 + 9, ContentTop + 9, 3);
		}
		GameClient.ResetCanvasTransform(canvas);
		// Later drawing is clipped to the panel, leaving out the bottom Spacing and 2 px.
		canvas.SetClipRect(PanelLeft - 1, PanelTop + 1, PanelWidth + 2, ScreenWidth - 1 - Spacing - 1);
		canvas.EndFrame();
		canvas.PlaceholderPaint(PanelLeft - 1, PanelTop + 1, PanelWidth + 2, ScreenWidth - 1 - Spacing - 1);
		canvas.AddOffsetToggle(PanelLeft, PanelTop);
		if (ViewState == 1)
		{
			// Shifts the content left by the slide offset and up by the scroll target.
			canvas.AddOffsetToggle(-slideOffset, -heroScroller.TargetLevel);
			DrawSubListItems(canvas);
		}
		else if (ViewState == 0)
		{
			canvas.AddOffsetToggle(-slideOffset, -statScroller.TargetLevel);
			DrawMainItems(canvas);
		}
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
	}

	public static ObjectList HeroCards = new ObjectList();

	public static ObjectList StatEntries = new ObjectList();

	public static bool ItemsVisible = true;

	public override void Initialize()
	{
		if (ViewState == 0)
		{
			statScroller.GlideTowardTargetFast();
			statScrollBar.ApplyScaledOffsetJ(statScroller.TargetLevel, statScroller.MaxLevel);
		}
		else if (ViewState == 1)
		{
			heroScroller.GlideTowardTargetFast();
			heroScrollBar.ApplyScaledOffsetJ(heroScroller.TargetLevel, heroScroller.MaxLevel);
		}
		if (clickFlash > 0)
		{
			clickFlash--;
		}
		// Each step adds slideSpeed and then raises it by 10, so the slide speeds up. Example:
		// PanelWidth 100 gives 20, 50, 90 and then 140, clamped to 100. Each branch runs only for
		// its own tab, so the offset moves one way per tab.
		if (slideOffset < slideTarget && ViewState == 1)
		{
			slideOffset += slideSpeed;
			slideSpeed += 10;
			if (slideOffset > slideTarget)
			{
				slideOffset = slideTarget;
			}
		}
		if (slideOffset > slideTarget && ViewState == 0)
		{
			slideOffset -= slideSpeed;
			slideSpeed += 10;
			if (slideOffset < slideTarget)
			{
				slideOffset = slideTarget;
			}
		}
	}
	/// <summary>
	/// ViewState 0 is the main tab and 1 is the submenu, matching StateMain and StateSubmenu.
	/// </summary>
	public int ViewState, TabCount;
	/// <summary>
	/// The amount one key press scrolls the main list; it is stored in ScreenHeight.
	/// </summary>
	public int ScrollStep { get { return ScreenHeight; } set { ScreenHeight = value; } }
}
