/*
 * Lays out and draws a tabbed menu panel, and holds each panel's selection and idle-delay state.
 * ComputeLayout sizes the shared static geometry (PanelWidth, ScreenWidth, PanelTop, TabSpacing,
 * ScreenHeight) from the scaled screen and the touch, background and banner flags. DrawWindow,
 * DrawTabs, LayoutEntry and the tooltip drawing read that geometry, so ComputeLayout has to run
 * before them. DrawWindow draws a header and then the panel frame. DrawTabs draws a column of tab
 * icons from a list of panel instances. DrawItemTooltip draws an item's details with one
 * auto-scroll state shared by all tooltips. ResetSelection clears IsReady, and AdvanceIdleCounter
 * then counts frames up to IdleDelay before calling LayoutEntry().
 */
using System;
using UnityEngine;

public class TextStyle : FrameRenderer
{
	/// <summary>
	/// PanelWidth and ScreenWidth are static, so all panels share them. ComputeLayout overwrites
	/// both. DrawWindow uses them as the width and height of the panel frame.
	/// </summary>
	public static int PanelWidth = 225;
	/// <summary>
	/// Used as the panel's height: ComputeLayout clamps it against ScaledHeight and
	/// DrawPanelBackground receives it as height.
	/// </summary>
	public static int ScreenWidth = 194;
	/// <summary>
	/// The constructor reads this: any positive value gives IdleDelay 1, otherwise IdleDelay is 15.
	/// </summary>
	public static int DelayMode = 0;
	public static int MaxRows = 9;
	/// <summary>
	/// The number of AdvanceIdleCounter calls a panel waits before it becomes ready. It is static,
	/// so each constructor call overwrites the delay for every panel.
	/// </summary>
	public static sbyte IdleDelay = 0;
	/// <summary>
	/// TickTimers and StepTimers advance TimerA to TimerD by one call each.
	/// </summary>
	public static CountdownTimer TimerA = new CountdownTimer();
    public static CountdownTimer TimerB = new CountdownTimer();
    public static CountdownTimer TimerC = new CountdownTimer();
    public static CountdownTimer TimerD = new CountdownTimer();
    public static CountdownTimer TimerE = new CountdownTimer();
    /// <summary>
    /// -1 means the tooltip is not scrolling. DrawItemTooltip clips and offsets its text only while
    /// this is 0 or more.
    /// </summary>
    public static int ScrollPosition = -1;
    /// <summary>
    /// Packed colour values for SetColorFromInt: BorderColor for the panel's top and bottom lines,
    /// BackgroundColor for its fill.
    /// </summary>
    public static int BorderColor = 6967601;
    public static int BackgroundColor = 16377262;
    /// <summary>
    /// DrawTabs shows the selected tab's highlight only while this modulo 16 is below 7, unless
    /// CanHoldOnInput(1) is true.
    /// </summary>
    public static int BlinkCounter = 0;
	public static int AnimationFrame = 0;
	public string Title;
	/// <summary>
	/// After a reset this is 0 when CanUseFullFeatures is true and -1 otherwise.
	/// </summary>
	public int SelectedSlot;
	/// <summary>
	/// DrawTabs loads icon 200 + TabKind (260 + TabKind with the background off) and highlight 230
	/// + TabKind. Kind 2 shows no title.
	/// </summary>
	public sbyte TabKind;
	public int ExtraValue;
	/// <summary>
	/// The cell size set by ComputeLayout (20, 24, 28 or 32). It divides the panel size into
	/// ShopInventoryPanel's column and row counts, and headerMode 1 tooltips use it as their header
	/// height.
	/// </summary>
	public static int ScreenHeight;
	public static int PanelLeft;
	/// <summary>
	/// Set by ComputeLayout. The constructor reads whatever values the last ComputeLayout call left
	/// here.
	/// </summary>
	public static int PanelTop;
	/// <summary>
	/// The vertical distance in pixels between tab icons in DrawTabs.
	/// </summary>
	public static int TabSpacing;
	public int EntryWidth;
	public int EntryHeight;
	/// <summary>
	/// Set by LayoutEntry(item, anchorX, anchorY) to a tooltip position kept inside the screen.
	/// </summary>
	public int TooltipX;
	public int TooltipY;
	public int ExtraOffset;
	public int ContentLeft;
	public int ContentTop;
	public int ContentWidth;
	public int ContentHeight;
	public int Spacing;
	public int Margin;
	public bool IsLargeLayout;
	/// <summary>
	/// Counts AdvanceIdleCounter calls while IsReady is false. It drops back to 0 once the panel is
	/// ready.
	/// </summary>
	public sbyte IdleTicks;
	/// <summary>
	/// The height of one list row in this panel.
	/// </summary>
	public int RowHeight = 24;
	/// <summary>
	/// Whether the tooltip of the selected entry is drawn.
	/// </summary>
	public bool ShowTooltip;
	public static int StatsPanelX;
	public static int StatsPanelPadding;
	/// <summary>
	/// DrawPanelBackground uses index 0 as the 20x40 side strip and index 1 as the 9x3 corner
	/// piece, so both must be loaded before it runs.
	/// </summary>
	public static LoadedImage[] BorderImages;
	public static TileSheet SheetA;
	public static TileSheet SheetB;
	public static TileSheet SheetC;
	public static TileSheet SheetD;
	/// <summary>
	/// The tooltip scroll timer in frames. A negative value marks the pause at the end of a scroll.
	/// </summary>
	public static int ScrollDelay;
	/// <summary>
	/// DrawWindow draws DrawPanelBackground for 0 and a bordered panel for any other value.
	/// </summary>
	public const sbyte FrameStyleDefault = 0;
	public const sbyte FrameStyleAlternate = 1;
	public sbyte PendingAction = -1;
	public bool IsReady = true;

	/// <summary>
	/// The constructor does not call ComputeLayout; it takes the static sizes as they stand.
	/// Example with the defaults: ContentWidth = 225 - 70 = 155, ContentHeight = 194 - 32 = 162,
	/// ContentLeft = PanelLeft + 112 - 77 + 10 = PanelLeft + 45.
	/// </summary>
	public TextStyle()
	{
		// The large layout applies only when the scaled height is 300 or more and IsTouchMode is
		// set. ComputeLayout reads this flag.
		if (InputRouter.ScaledHeight >= 300 && GameClient.IsTouchMode)
		{
			IsLargeLayout = true;
		}
		// Static, so every new panel overwrites it.
		StatsPanelX = InputRouter.ScaledWidth - 77;
		StatsPanelPadding = 4;
		Spacing = 5;
		EntryWidth = 100;
		EntryHeight = 40;
		ContentWidth = PanelWidth - 70;
		ContentHeight = ScreenWidth - 32;
		ContentLeft = PanelLeft + PanelWidth / 2 - ContentWidth / 2 + 10;
		ContentTop = PanelTop + 32;
		if (DelayMode > 0)
		{
			IdleDelay = 1;
		}
		else
		{
			IdleDelay = 15;
		}
	}
	
	public static void TickTimers()
	{
		// For a non-negative FrameCounter this cycles through 0 to 119.
		AnimationFrame = GameClient.FrameCounter % 120;
		TimerA.CatchUpTicksE();
		TimerB.CatchUpTicksE();
		TimerC.CatchUpTicksE();
		TimerD.CatchUpTicksE();
	}
	
	public virtual void HandleItemAction(short index, sbyte kind)
	{
	}
	
	/// <summary>
	/// Does nothing unless MainMenuTabs is the current screen, in which case its back button is
	/// pressed.
	/// </summary>
	public void CloseIfActive()
	{
		if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
		{
			GameClient.MainMenuTabs.PressBackButton();
		}
	}
	
	public virtual void RefreshSlotStates()
	{
	}
	
	public override void Initialize()
	{
	}
	
	/// <summary>
	/// Differs from ResetSelectionReady only in IsReady. Setting it false starts the
	/// AdvanceIdleCounter countdown, which ends by calling LayoutEntry().
	/// </summary>
	public virtual void ResetSelection()
	{
		IsReady = false;
		if (GameClient.CanUseFullFeatures())
		{
			SelectedSlot = 0;
			return;
		}
		SelectedSlot = -1;
	}
	
	public virtual void ResetSelectionReady()
	{
		IsReady = true;
		if (GameClient.CanUseFullFeatures())
		{
			SelectedSlot = 0;
			return;
		}
		SelectedSlot = -1;
	}
	
	/// <summary>
	/// Draws four rows 13 px apart inside a 74x54 box, each with a TextureFrame16 icon (frames 0,
	/// 1, 7 and 8) and a value, separated by 64x1 rules. With PositionY 10, the text sits at 12,
	/// 25, 38 and 51 and the rules at 23, 36 and 49.
	/// </summary>
	public static void DrawStatsPanel(CustomGuiRenderer canvas, int PositionX, int PositionY)
	{
		int top = PositionY;
		FrameRenderer.DrawPortrait(canvas, PositionX, PositionY, 74, 54, 1, 2);
		canvas.SetColorFromInt(8086346);
		FrameRenderer.TextureFrame16.DrawTop(0, PositionX + 13, top + 7, 0, 3, canvas);
		TextTheme.Preset11.DrawTextBlock(canvas, FrameRenderer.FormatThousands(Actor.ElapsedTicks2), PositionX + 20, top + 2, 0);
		top += 13;
		canvas.DrawRect(PositionX + 5, top, 64, 1);
		FrameRenderer.TextureFrame16.DrawTop(1, PositionX + 13, top + 7, 0, 3, canvas);
		TextTheme.Preset12.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.Beans), PositionX + 20, top + 2, 0);
		top += 13;
		canvas.DrawRect(PositionX + 5, top, 64, 1);
		FrameRenderer.TextureFrame16.DrawTop(7, PositionX + 12, top + 7, 0, 3, canvas);
		TextTheme.Preset14.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.MJPKEPNABCF), PositionX + 20, top + 2, 0);
		top += 13;
		canvas.DrawRect(PositionX + 5, top, 64, 1);
		FrameRenderer.TextureFrame16.DrawTop(8, PositionX + 12, top + 7, 0, 3, canvas);
		TextTheme.Preset18.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.DKOLKBILEKF), PositionX + 20, top + 2, 0);
	}
	
	private static void DrawHeader(CustomGuiRenderer canvas, bool showSummary)
	{
		// With ShowPlayerBanner set, the banner replaces both the rank badge and the stats panel,
		// unless the shop action code is 118.
		if (GameClient.ShowPlayerBanner && ShopInventoryPanel.Instance.ActionCode != 118)
		{
			// Both the banner and the badge move down by LevelCounter.
			GameScreen3.DrawPlayerBanner(canvas, InputRouter.ViewportWidth - 160, 3 + GameScreen.LevelCounter, true, TextTheme.Preset16);
			return;
		}
		GameScreen3.DrawRankBadge(canvas, 3, 3 + GameScreen.LevelCounter, true, TextTheme.Preset16);
		// This calls the four-argument overload, so showSummary reaches the stats panel.
		DrawStatsPanel(canvas, InputRouter.ScaledWidth - 78, 4 + GameScreen.LevelCounter, showSummary);
	}
	
	public virtual void ClampSelectionAfterLayout()
	{
	}
	
	/// <summary>
	/// Example, not touch, background on, no banner, ScaledWidth 400, ScaledHeight 300,
	/// ButtonHeight 20, Spacing 5: widths stay 225 and 194; TabSpacing 28 * 8 = 224 &gt; 194 gives
	/// 24; ScreenHeight 24; ColumnCount (225 - 60) / 24 = 6; NextInstanceId (194 - 10) / 24 = 7,
	/// capped to 6.
	/// </summary>
	public void ComputeLayout()
	{
		if (IsLargeLayout)
		{
			ScreenWidth = 240;
			PanelWidth = 260;
		}
		if (PanelWidth > InputRouter.ScaledWidth)
		{
			PanelWidth = InputRouter.ScaledWidth;
		}
		// Leaves 55 px plus one button row of vertical space outside the panel.
		if (ScreenWidth > InputRouter.ScaledHeight - 55 - GameClient.ButtonHeight)
		{
			ScreenWidth = InputRouter.ScaledHeight - 55 - GameClient.ButtonHeight;
		}
		if (GameClient.ShowPlayerBanner)
		{
			ScreenWidth += 30;
		}
		TabSpacing = 28;
		// Eight tab spacings must fit within the panel height.
		if (TabSpacing * 8 > ScreenWidth)
		{
			TabSpacing = ScreenWidth / 8;
		}
		if (GameClient.IsBackgroundOff)
		{
			TabSpacing = 16;
		}
		if (GameClient.IsTouchMode)
		{
			if (IsLargeLayout)
			{
				ScreenHeight = 32;
				TabSpacing = 30;
			}
			else
			{
				ScreenHeight = 28;
				TabSpacing = 28;
			}
			// In touch mode only six spacings need to fit.
			if (TabSpacing * 6 > ScreenWidth)
			{
				TabSpacing = ScreenWidth / 6;
			}
		}
		else if (GameClient.IsBackgroundOff)
		{
			ScreenHeight = 20;
		}
		else
		{
			ScreenHeight = 24;
		}
		// Every branch above sets ScreenHeight to a non-zero value, so these divisions are
		// defined. Each count is capped at 6.
		ShopInventoryPanel.ColumnCount = (PanelWidth - 60) / ScreenHeight;
		if (ShopInventoryPanel.ColumnCount > 6)
		{
			ShopInventoryPanel.ColumnCount = 6;
		}
		ShopInventoryPanel.NextInstanceId = (ScreenWidth - Spacing * 2) / ScreenHeight;
		if (ShopInventoryPanel.NextInstanceId > 6)
		{
			ShopInventoryPanel.NextInstanceId = 6;
		}
		// ViewportWidth becomes the panel's horizontal midpoint, and ViewportHeight + 25 -
		// ButtonHeight / 2 its vertical midpoint.
		PanelLeft = InputRouter.ViewportWidth - PanelWidth / 2;
		PanelTop = InputRouter.ViewportHeight + 25 - GameClient.ButtonHeight / 2 - ScreenWidth / 2;
		if (GameClient.ShowPlayerBanner)
		{
			// Combined with the 30 added to the height, this moves the top edge up by 30 while the
			// bottom edge stays where it would be without the banner. 30 is even, so integer
			// division adds exactly 15 to the half height.
			PanelTop -= 15;
		}
	}
	
	/// <summary>
	/// Tabs start at PanelTop + 36. If the column would end more than half a spacing below the
	/// panel, it is centred instead. Example: PanelTop 0, height 194, spacing 24, 8 tabs: 36 + 192
	/// = 228 &gt; 206, so tabY = 97 - 96 + 12 = 13.
	/// </summary>
	public static void DrawTabs(CustomGuiRenderer canvas, int left, ObjectList items, int selectedIndex)
	{
		int tabX = left + 22;
		int tabY = PanelTop + 36;
		if (items != null && tabY + items.CountNullSafe() * TabSpacing > PanelTop + ScreenWidth + TabSpacing / 2)
		{
			tabY = PanelTop + ScreenWidth / 2 - items.CountNullSafe() * TabSpacing / 2 + TabSpacing / 2;
		}
		int inset = 0;
		canvas.SetColorFromInt(14203529);
		if (GameClient.CurrentScreen.CanHoldOnInput(1))
		{
			canvas.SetColorFromInt(ColorPrimary);
		}
		// The title bar is three quarters of the panel width wide and 16 px tall, centred at tabX
		// + (PanelWidth - 22) / 2. For width 225 it is 168 px wide.
		canvas.DrawPlainRect(tabX + (PanelWidth - 22) / 2 - PanelWidth / 4 * 3 / 2 + inset, PanelTop + 7, PanelWidth / 4 * 3 - inset, 16, 4, 4);
		if (items == null)
		{
			return;
		}
		for (int i = 0; i < items.CountNullSafe(); i++)
		{
			// Each list entry is cast to TextStyle, so the list must hold only panel instances.
			TextStyle tab = (TextStyle)items.LookupAt(i);
			short imageId = (short)(200 + tab.TabKind);
			if (GameClient.IsBackgroundOff)
			{
				imageId = (short)(260 + tab.TabKind);
			}
			// An icon that is missing or not yet loaded is skipped, and the tab slot stays empty.
			SeriesAverager icon = ImageResources.LoadImageById(imageId, ImageResources.DialogPath, 9000);
			if (icon != null && icon.Series != null)
			{
				canvas.DrawSpriteScaled(icon.Series, tabX, tabY + i * TabSpacing, 3);
			}
			if (selectedIndex == i)
			{
				if (GameClient.CurrentScreen.CanHoldOnInput(1) || BlinkCounter % 16 < 7)
				{
					SeriesAverager highlight = ImageResources.LoadImageById((short)(230 + tab.TabKind), ImageResources.DialogPath, 9000);
					if (highlight != null && highlight.Series != null)
					{
						canvas.DrawSpriteScaled(highlight.Series, tabX, tabY + i * TabSpacing, 3);
					}
				}
				// The selected tab's title is centred over the title bar, in a surrounded style
				// when the screen can hold input.
				if (tab.TabKind != 2)
				{
					if (GameClient.CurrentScreen.CanHoldOnInput(1))
					{
						FrameRenderer.DrawSurround(canvas, tab.Title, tabX + (PanelWidth - 22) / 2, PanelTop + 9, 2, 6, 5);
					}
					else
					{
						TextTheme.Preset06.DrawTextBlock(canvas, tab.Title, tabX + (PanelWidth - 22) / 2, PanelTop + 9, 2);
					}
				}
			}
			// Tab kinds 2, 3, 4 and 6 get a badge when their own condition holds. It is drawn 8 of
			// every 10 frames, so it flickers.
			if (tab.TabKind == 2 && Actor.ScanStep > 0 || (tab.TabKind == 3 && Actor.IsDialogOpen || (tab.TabKind == 4 && ItemListScreen2.isHelpVisible || tab.TabKind == 6 && GameScreen.TickCounter > 0)))
			{
				if (GameClient.FrameCounter % 10 < 8)
				{
					canvas.DrawSpriteScaled(PartyMenuPanel.HeldItemIcon, tabX + 10, tabY - 10 + i * TabSpacing, 3);
				}
			}
		}
	}
	
	/// <summary>
	/// Example with IdleDelay 15: after ResetSelection, the 15th call sets IsReady and calls
	/// LayoutEntry(). While ready, the counter stays at 0.
	/// </summary>
	public virtual void AdvanceIdleCounter()
	{
		if (!IsReady)
		{
			IdleTicks++;
			if (IdleTicks >= IdleDelay)
			{
				IsReady = true;
				LayoutEntry();
			}
		}
		else
		{
			IdleTicks = 0;
		}
	}
	
	public virtual Unit GetBonusStat()
	{
		return null;
	}
	
	/// <summary>
	/// The layer argument is ignored. This draws the same as Render2(canvas).
	/// </summary>
	public virtual void Render2(CustomGuiRenderer canvas, int layer)
	{
		base.Render2(canvas);
	}
	
	/// <summary>
	/// Draws the header first, then the panel frame at (left, PanelTop), PanelWidth wide and
	/// ScreenWidth tall.
	/// </summary>
	public static void DrawWindow(CustomGuiRenderer canvas, int left, bool showSummary, sbyte frameStyle)
	{
		DrawHeader(canvas, showSummary);
		if (frameStyle == 0)
		{
			DrawPanelBackground(canvas, left, PanelTop, PanelWidth, ScreenWidth);
			return;
		}
		FrameRenderer.DrawBorderedPanel(canvas, left, PanelTop, PanelWidth, ScreenWidth, 0);
	}
	
	public virtual void SyncSelection()
	{
	}
	
	public override void HandleInput()
	{
		base.HandleInput();
	}
	
	public static void StepTimers()
	{
		AnimationFrame = GameClient.FrameCounter % -62;
		TimerA.CatchUpTicksE();
		TimerB.CatchUpTicksE();
		TimerC.CatchUpTicksE();
		TimerD.CatchUpTicksE();
	}
	
	public void Refresh()
	{
	}
	
	public override void Render2(CustomGuiRenderer canvas)
	{
		base.Render2(canvas);
	}
	
	public virtual void RenderLayer(CustomGuiRenderer canvas, int layer)
	{
		base.Render2(canvas);
	}
	
	public virtual void SetItems(ObjectList items)
	{
	}
	
	public virtual void ClearItems()
	{
	}
	
	public virtual void SetPageCount(int pageCount)
	{
	}
	
	public void Reset()
	{
	}
	
	/// <summary>
	/// Same steps as DrawWindow.
	/// </summary>
	public static void DrawWindow2(CustomGuiRenderer canvas, int left, bool showSummary, sbyte frameStyle)
	{
		DrawHeader(canvas, showSummary);
		if (frameStyle == 0)
		{
			DrawPanelBackground(canvas, left, PanelTop, PanelWidth, ScreenWidth);
			return;
		}
		FrameRenderer.DrawBorderedPanel(canvas, left, PanelTop, PanelWidth, ScreenWidth, 0);
	}
	
	public virtual void ToggleState()
	{
	}
	
	/// <summary>
	/// This panel's EntryWidth and EntryHeight are only used as the box size when selectedPiece is
	/// null.
	/// </summary>
	public void DrawTooltip(CustomGuiRenderer canvas, GameItem selectedPiece, ObjectList compareLines, sbyte headerMode, int PositionX, int PositionY, bool showId, Actor3 viewer, int enhancementOverride)
	{
		DrawItemTooltip(canvas, selectedPiece, compareLines, headerMode, PositionX, PositionY, EntryWidth, EntryHeight, showId, viewer, enhancementOverride);
	}
	
	public void CloseIfActive2()
	{
		if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
		{
			GameClient.MainMenuTabs.PressBackButton();
		}
	}
	
	/// <summary>
	/// Summary mode shows only two values, both taken from Clan. When that is null the
	/// values are skipped, but the icons and separators are still drawn.
	/// </summary>
	public static void DrawStatsPanel(CustomGuiRenderer canvas, int PositionX, int PositionY, bool showSummary)
	{
		int top = PositionY;
		FrameRenderer.DrawPortrait(canvas, PositionX, PositionY, 74, 54, 1, 2);
		canvas.SetColorFromInt(8086346);
		FrameRenderer.TextureFrame16.DrawTop(0, PositionX + 13, top + 7, 0, 3, canvas);
		if (showSummary)
		{
			if (GameScreen.Player.Clan != null)
			{
				TextTheme.Preset11.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.Clan.Cooldown), PositionX + 20, top + 2, 0);
			}
		}
		else
		{
			TextTheme.Preset11.DrawTextBlock(canvas, FrameRenderer.FormatThousands(Actor.ElapsedTicks2), PositionX + 20, top + 2, 0);
		}
		top += 13;
		canvas.DrawRect(PositionX + 5, top, 64, 1);
		FrameRenderer.TextureFrame16.DrawTop(1, PositionX + 13, top + 7, 0, 3, canvas);
		if (showSummary)
		{
			if (GameScreen.Player.Clan != null)
			{
				TextTheme.Preset11.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.Clan.Rank), PositionX + 20, top + 2, 0);
			}
		}
		else
		{
			TextTheme.Preset12.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.Beans), PositionX + 20, top + 2, 0);
		}
		top += 13;
		canvas.DrawRect(PositionX + 5, top, 64, 1);
		// Rows three and four appear only outside summary mode. The rule under row two is drawn in
		// both modes.
		if (!showSummary)
		{
			FrameRenderer.TextureFrame16.DrawTop(7, PositionX + 12, top + 7, 0, 3, canvas);
			TextTheme.Preset14.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.MJPKEPNABCF), PositionX + 20, top + 2, 0);
			top += 13;
			canvas.DrawRect(PositionX + 5, top, 64, 1);
			FrameRenderer.TextureFrame16.DrawTop(9, PositionX + 12, top + 7, 0, 3, canvas);
			TextTheme.Preset11.DrawTextBlock(canvas, FrameRenderer.FormatThousands(GameScreen.Player.GJBPLJLBGLI), PositionX + 20, top + 2, 0);
		}
	}
	
	/// <summary>
	/// The box is MaxWidth wide and ContentHeight - ScrollOffset tall, so ScrollOffset is how far
	/// the content runs past the box and the scroll distance to cover.
	/// </summary>
	public static void DrawItemTooltip(CustomGuiRenderer canvas, GameItem selectedPiece, ObjectList compareLines, sbyte headerMode, int PositionX, int PositionY, int width, int height, bool showId, Actor3 viewer, int enhancementOverride)
	{
		int top = PositionY;
		int boxWidth = width;
		int boxHeight = height;
		int scroll = 0;
		if (selectedPiece != null)
		{
			boxWidth = selectedPiece.MaxWidth;
			boxHeight = selectedPiece.ContentHeight - selectedPiece.ScrollOffset;
			scroll = selectedPiece.ScrollOffset;
			int delay = 40;
			if (selectedPiece.DescriptionValue >= 0)
			{
				delay = 100;
			}
			// Tooltip scrolling uses static fields, so all tooltips share one scroll state.
			// ScrollDelay counts frames. Once it reaches delay (40, or 100 when DescriptionValue >= 0),
			// ScrollPosition grows by one each frame. The text moves ScrollPosition * 2 / 3 px,
			// which is 2 px every 3 frames.
			if (scroll > 0)
			{
				if (ScrollDelay >= delay)
				{
					ScrollPosition++;
				}
				else if (ScrollDelay >= 0)
				{
					ScrollPosition = 0;
				}
				// Example: delay 40, scroll 30, RowHeight 20. ScrollPosition grows from frame 40
				// until 62 * 2 / 3 = 41 > 40. ScrollDelay then becomes -70 and counts up while the
				// text holds still. At -10 both values reset, so the text pauses about 60 frames
				// and starts again from the top.
				if (ScrollPosition * 2 / 3 > scroll + GameClient.RowHeight / 2)
				{
					if (ScrollDelay > 0)
					{
						ScrollDelay = -70;
					}
					else if (ScrollDelay >= -10)
					{
						ScrollPosition = 0;
						ScrollDelay = 0;
					}
				}
				ScrollDelay++;
			}
			else
			{
				// The content fits the box, so scrolling is switched off.
				ScrollPosition = -1;
				ScrollDelay = 0;
			}
		}
		else
		{
			ScrollPosition = -1;
			ScrollDelay = 0;
		}
		// The empty frame is still drawn for a null item before returning.
		FrameRenderer.DrawPortrait(canvas, PositionX - 2, PositionY - 2, boxWidth + 4, boxHeight + 4, 1, 6);
		if (selectedPiece == null)
		{
			return;
		}
		sbyte iconMode = 0;
		int iconShift = 0;
		// Equipped alone moves the name 4 px right for a marker on the left. A tier of 1 to 5
		// alone moves it 4 px left for a badge on the right. With both, the name stays centred.
		if (selectedPiece.Equipped == 1)
		{
			iconShift = 4;
			iconMode = 1;
		}
		if (selectedPiece.Tier >= 1 && selectedPiece.Tier <= 5)
		{
			if (selectedPiece.Equipped == 1)
			{
				iconShift = 0;
				iconMode = 2;
			}
			else
			{
				iconShift = -4;
				iconMode = 1;
			}
		}
		if (showId)
		{
			// With showId, the required level follows the name.
			FrameRenderer.DrawTileWithShadow(canvas, selectedPiece.DisplayName + " " + Strings.RequiredLevelPrefix + "." + selectedPiece.RequiredLevel.ToString(), PositionX + boxWidth / 2 + iconShift, top, 2, selectedPiece.Level);
		}
		else if (selectedPiece.OptionValue == 1 && selectedPiece.DescriptionValue >= 0 || selectedPiece.Level == 9)
		{
			FrameRenderer.DrawOutlinedText2(canvas, selectedPiece.DisplayName, PositionX + boxWidth / 2 + iconShift, top, 2, 7);
		}
		else
		{
			FrameRenderer.DrawTileWithShadow(canvas, selectedPiece.DisplayName, PositionX + boxWidth / 2 + iconShift, top, 2, selectedPiece.Level);
		}
		int nameWidth = 0;
		if (iconMode > 0)
		{
			nameWidth = TextTheme.Preset04.MeasureTextWidthWrap(selectedPiece.DisplayName);
			// iconShift now holds the gap between the name and each icon: 4 px with one icon, 8 px
			// with both.
			iconShift = ((iconMode != 2) ? TrigLookup.AbsoluteValueC(iconShift) : 8);
		}
		if (selectedPiece.Equipped == 1)
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite42, PositionX + boxWidth / 2 - nameWidth / 2 - iconShift, top + 5, 3);
		}
		if (selectedPiece.Tier >= 1 && selectedPiece.Tier <= 5)
		{
			// Picks row Tier - 1 of a strip of 15x15 tier badges.
			canvas.DrawHolderScaled(FrameRenderer.FillSprite43, 0, (selectedPiece.Tier - 1) * 15, 15, 15, 0, PositionX + boxWidth / 2 + nameWidth / 2 + iconShift, top + 5, 3);
		}
		int visibleHeight = boxHeight;
		// headerMode 1 uses ScreenHeight as the header height; any other value uses
		// GameClient.RowHeight.
		if (headerMode == 1)
		{
			top += ScreenHeight;
			visibleHeight -= ScreenHeight;
		}
		else
		{
			top += GameClient.RowHeight;
			visibleHeight -= GameClient.RowHeight;
		}
		if (selectedPiece.OptionValue == 1)
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite44, PositionX + boxWidth / 2, top + 4, 3);
			top += 14;
			visibleHeight -= 14;
		}
		if (selectedPiece.SocketIds != null && selectedPiece.Grade > 0)
		{
			// Sockets are 22 px apart and centred on the box. Example Grade 3: the offset is 22,
			// so sockets sit at centre - 22, centre and centre + 22.
			int socketOffset = (selectedPiece.Grade - 1) * 22 / 2;
			for (int socket = 0; socket < selectedPiece.Grade; socket++)
			{
				// The last SpecialSocketCount sockets use the second 20 px frame.
				if (socket >= selectedPiece.Grade - selectedPiece.SpecialSocketCount)
				{
					canvas.DrawHolderScaled(FrameRenderer.FillSprite22, 0, 20, 20, 20, 0, PositionX + boxWidth / 2 + socket * 22 - socketOffset, top + 10, 3);
				}
				else
				{
					canvas.DrawHolderScaled(FrameRenderer.FillSprite22, 0, 0, 20, 20, 0, PositionX + boxWidth / 2 + socket * 22 - socketOffset, top + 10, 3);
				}
				// Sockets beyond the end of SocketIds stay empty. A gem is drawn only when its
				// item has IsTemplate set.
				if (selectedPiece.SocketIds != null && socket <= selectedPiece.SocketIds.Length - 1)
				{
					PotionItem gem = PotionItem.GetOrCreateItem(selectedPiece.SocketIds[socket]);
					if (gem.IsTemplate)
					{
						gem.DrawOverlay(canvas, PositionX + boxWidth / 2 + socket * 22 - socketOffset, top + 10, 20);
					}
				}
			}
			top += 24;
			visibleHeight -= 22;
		}
		// While scrolling, drawing is limited to the area below the header and shifted up by
		// ScrollPosition * 2 / 3. ScrollPosition does not change before the matching block after
		// the loop, so that block always runs under the same condition.
		if (ScrollPosition >= 0)
		{
			canvas.SetClipRect(PositionX, top - 2, boxWidth, visibleHeight);
			canvas.EndFrame();
			canvas.PlaceholderPaint(PositionX, top - 2, boxWidth, visibleHeight);
			canvas.AddOffsetToggle(0, -(ScrollPosition * 2 / 3));
		}
		for (int line = 0; line < selectedPiece.Lines.CountNullSafe(); line++)
		{
			ItemDescriptor descriptor = (ItemDescriptor)selectedPiece.Lines.LookupAt(line);
			int indent = 0;
			// Only the first line of an item with a positive DescriptionValue gets skill icon
			// DescriptionValue + 400, plus a 12 px indent if the icon loads.
			if (selectedPiece.DescriptionValue > 0 && line == 0)
			{
				SeriesAverager skillIcon = null;
				skillIcon = ImageResources.LoadImageById((short)(selectedPiece.DescriptionValue + 400), ImageResources.SmallSkillPath, 4500);
				if (skillIcon != null && skillIcon.Series != null)
				{
					canvas.DrawSpriteScaled(skillIcon.Series, PositionX + 6, top + 5, 3);
					indent = 12;
				}
			}
			// For kind 105 items with an enhancement, the second-to-last line uses style 5.
			if (selectedPiece.Kind == 105 && selectedPiece.Enhancement > 0 && line == selectedPiece.Lines.CountNullSafe() - 2)
			{
				FrameRenderer.ToElementType(5).DrawTextBlock(canvas, descriptor.SpacedTextB(), PositionX + indent + 4, top, 0);
			}
			else if (descriptor.Priority >= ItemDescriptor.HundredOneCode)
			{
				// Such lines use style 1 when the viewer's OKKNEMMJMAC plus 100 reaches the line's
				// Priority. Otherwise, or with no viewer, the line's own quality style is used.
				if (viewer != null && viewer.OKKNEMMJMAC + 100 >= descriptor.Priority)
				{
					FrameRenderer.ToElementType(1).DrawTextBlock(canvas, descriptor.SpacedTextB(), PositionX + indent + 4, top, 0);
				}
				else
				{
					FrameRenderer.ToElementType(descriptor.Quality).DrawTextBlock(canvas, descriptor.SpacedTextB(), PositionX + indent + 4, top, 0);
				}
			}
			else if (descriptor.Priority == ItemDescriptor.MinusNinetyNineCode)
			{
				// This code centres the line in the box.
				FrameRenderer.ToElementType(descriptor.Quality).DrawTextBlock(canvas, descriptor.SpacedTextB(), PositionX + indent + boxWidth / 2, top, 2);
			}
			else if (descriptor.Priority == ItemDescriptor.MinusNinetyEightCode)
			{
				int enhancement = 0;
				// Only a positive override replaces the item's own enhancement. Zero or a negative
				// value falls back to the item's.
				if (enhancementOverride > 0)
				{
					enhancement = enhancementOverride;
				}
				else if (selectedPiece != null)
				{
					enhancement = selectedPiece.Enhancement;
				}
				FrameRenderer.ToElementType(descriptor.Quality).DrawTextBlock(canvas, descriptor.SpacedTextB() + "+" + enhancement.ToString() + " ---", PositionX + indent + boxWidth / 2, top, 2);
			}
			else if (descriptor.Priority == ItemDescriptor.HundredCode)
			{
				int enhancement = 0;
				if (enhancementOverride > 0)
				{
					enhancement = enhancementOverride;
				}
				else if (selectedPiece != null)
				{
					enhancement = selectedPiece.Enhancement;
				}
				string text = "";
				// A line with Index 0 or more is a stat formatted with both enhancement values.
				// Otherwise its DefaultText is shown.
				text = ((descriptor.Index >= 0) ? GameItem.FormatDefinitionStatAlt((short)descriptor.Index, descriptor.Amount, enhancement, selectedPiece.Enhancement) : descriptor.DefaultText);
				FrameRenderer.ToElementType(descriptor.Quality).DrawTextBlock(canvas, text, PositionX + indent + 4, top, 0);
				// The compared line with the same index goes 7 px to the right of this line's
				// measured width.
				if (compareLines != null && line < compareLines.CountNullSafe())
				{
					ItemDescriptor compared = (ItemDescriptor)compareLines.LookupAt(line);
					int compareX = FrameRenderer.ToElementType(6).MeasureTextWidthWrap(text) + 7;
					FrameRenderer.ToElementType(compared.Quality).DrawTextBlock(canvas, compared.DefaultText, PositionX + compareX, top, 0);
				}
			}
			else
			{
				FrameRenderer.ToElementType(descriptor.Quality).DrawTextBlock(canvas, descriptor.SpacedTextB(), PositionX + indent + 4, top, 0);
			}
			top += GameClient.RowHeight;
		}
		// Undoes the clip and offset set before the loop.
		if (ScrollPosition >= 0)
		{
			CustomGuiRenderer.Release(canvas);
			canvas.BeginFrame();
			GameClient.ResetCanvasTransform(canvas);
		}
	}
	
	/// <summary>
	/// Example: ScaledWidth 400, width 160, anchorX 380: 380 - 80 = 300, but 300 + 160 &gt; 396, so
	/// TooltipX = 236. The left limit of 8 is applied last, so it wins for boxes wider than the
	/// screen. On the vertical axis the bottom limit is applied last and wins.
	/// </summary>
	public virtual void LayoutEntry(GameItem item, int anchorX, int anchorY)
	{
		int entryWidth = EntryWidth;
		int entryHeight = EntryHeight;
		if (item != null)
		{
			entryWidth = item.MaxWidth;
			entryHeight = item.ContentHeight - item.ScrollOffset;
		}
		TooltipX = anchorX - entryWidth / 2;
		if (TooltipX + entryWidth > InputRouter.ScaledWidth - 4)
		{
			TooltipX = InputRouter.ScaledWidth - entryWidth - 4;
		}
		if (TooltipX < 8)
		{
			TooltipX = 8;
		}
		TooltipY = anchorY;
		if (TooltipY < PanelTop + GameClient.ButtonHeight)
		{
			TooltipY = PanelTop + GameClient.ButtonHeight;
		}
		if (TooltipY + entryHeight > InputRouter.ScaledHeight - GameClient.ButtonHeight - 8)
		{
			TooltipY = InputRouter.ScaledHeight - GameClient.ButtonHeight - entryHeight - 8;
		}
	}
	
	public virtual void LayoutEntry()
	{
	}
	
	public virtual void ResetItemState(short index, sbyte kind)
	{
	}
	
	public virtual void HandleItemActionAlt(short index, sbyte kind)
	{
	}
	
	public virtual void AppendItems(ObjectList items)
	{
	}
	
	/// <summary>
	/// The fill is inset 9 px on each side. The side strips are tiled in 40 px pieces and the
	/// remainder is drawn last. Example height 194: tiles at offsets 0, 40, 80 and 120 cover 160
	/// px, then a 34 px piece is drawn at 160. A height of 200 needs five tiles and no remainder.
	/// </summary>
	public static void DrawPanelBackground(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height)
	{
		canvas.SetColorFromInt(BackgroundColor);
		canvas.DrawRect(PositionX + 9, PositionY, width - 18, height);
		for (int offset = 0; offset < height - 39; offset += 40)
		{
			canvas.DrawHolderScaled(BorderImages[0], 0, 0, 20, 40, 2, PositionX, PositionY + offset, 0);
			canvas.DrawSpriteScaled(BorderImages[0], PositionX + width, PositionY + offset, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
		}
		if (height % 40 != 0)
		{
			canvas.DrawHolderScaled(BorderImages[0], 0, 0, 20, height % 40, 2, PositionX, PositionY + height - height % 40, 0);
			canvas.DrawHolderScaled(BorderImages[0], 0, 0, 20, height % 40, 0, PositionX + width, PositionY + height - height % 40, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
		}
		canvas.SetColorFromInt(BorderColor);
		// One-pixel lines just above and just below the fill, with a corner piece at each of the
		// four corners.
		canvas.DrawRect(PositionX + 9, PositionY - 1, width - 18, 1);
		canvas.DrawRect(PositionX + 9, PositionY + height, width - 18, 1);
		canvas.DrawHolderScaled(BorderImages[1], 0, 0, 9, 3, 3, PositionX, PositionY - 3, 0);
		canvas.DrawHolderScaled(BorderImages[1], 0, 0, 9, 3, 1, PositionX + width, PositionY - 3, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
		canvas.DrawHolderScaled(BorderImages[1], 0, 0, 9, 3, 2, PositionX, PositionY + height, 0);
		canvas.DrawHolderScaled(BorderImages[1], 0, 0, 9, 3, 0, PositionX + width, PositionY + height, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
	}
	
	public override void UpdateSlots()
	{
		base.UpdateSlots();
	}

	// Names the callers use for the layout values above.
	public int X { get { return ContentLeft; } set { ContentLeft = value; } }
	public int Y { get { return ContentTop; } set { ContentTop = value; } }
	public int Padding { get { return Spacing; } set { Spacing = value; } }
	public int SelectedIndex { get { return SelectedSlot; } set { SelectedSlot = value; } }
	/// <summary>
	/// HeaderHeight and ButtonSize both write the static ScreenHeight, so setting either on one
	/// panel changes it for all panels.
	/// </summary>
	public int HeaderHeight { get { return ScreenHeight; } set { ScreenHeight = value; } }
	public int ButtonSize { get { return ScreenHeight; } set { ScreenHeight = value; } }
	/// <summary>
	/// The value is cast to sbyte, so numbers outside -128 to 127 wrap.
	/// </summary>
	public int TabKindCode { get { return TabKind; } set { TabKind = (sbyte)value; } }
	/// <summary>
	/// The kind of page (7 is the chest) and the number it shows (the capacity of a chest or bag).
	/// </summary>
	public int StyleId, DisplayValue;
	/// <summary>
	/// 2 shows the tab screen's button row under the page in touch mode.
	/// </summary>
	public int DisplayMode;
	/// <summary>
	/// Resets the selection with IsReady already true, so no idle countdown runs.
	/// </summary>
	public virtual void Activate() { ResetSelectionReady(); }
	public int Columns;
	/// <summary>
	/// Both this and OpenDelay read and write the shared IdleDelay, cast to sbyte.
	/// </summary>
	public static int AnimationDelay { get { return IdleDelay; } set { IdleDelay = (sbyte)value; } }
	public static int OpenDelay { get { return IdleDelay; } set { IdleDelay = (sbyte)value; } }
	/// <summary>
	/// How many menus are open over the panels, and the tooltip's x offset from its anchor.
	/// </summary>
	public static int NestingLevel, TooltipOffsetX;
}
