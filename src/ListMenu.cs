/*
 * Shows a four-tab panel for one clan profile. The constructor fits the panel to the scaled
 * screen, gives all four panes the same content rectangle and binds each one to a list from the
 * source profile. Tabs change through key buffer slots 4 and 6 in HandleInput, or through a click
 * on the tab strip in UpdateSlots. Render2 draws any underlying state first, then the frame, the
 * tab strip, the selected tab and the controls in ControlList2. The static helpers search or edit
 * the member list of GameScreen.Current2.Clan, and each returns or does nothing when that clan is
 * null.
 */
using System;
using UnityEngine;

public class ListMenu : ChatTabScreen
{
	private int tabStartX;

	/// <summary>
	/// Static, so each new ListMenu replaces the instance the previous one built.
	/// </summary>
	public static Unit SearchBox;

	public ClanProfile Source;

	/// <summary>
	/// Reads and writes GameClient.PartyMenu.SelectedEntry directly; this class keeps no copy of
	/// it.
	/// </summary>
	public static ItemSlot ActiveEntry { get { return GameClient.PartyMenu.SelectedEntry; } set { GameClient.PartyMenu.SelectedEntry = value; } }

	public ChatLogPanel ListPane;

	public ItemMenuPanel TreePane;

	public StatusPanel SourcePane;

	public ActionMenuPanel DetailPane;

	public static bool Changed = false;

	/// <summary>
	/// Holds the controls that Render2 draws and UpdateSlots feeds input to; ReloadTextInput
	/// rebuilds it to contain only SearchBox.
	/// </summary>
	private ObjectList ControlList2 = new ObjectList();

	/// <summary>
	/// Walks members in index order and returns the first whose MessageId equals id, or null.
	/// </summary>
	public static ItemSlot FindEntryByIdLast(short id)
	{
		if (GameScreen.Current2.Clan == null)
		{
			return null;
		}
		for (int i = 0; i < GameScreen.Current2.Clan.Members.CountNullSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)GameScreen.Current2.Clan.Members.LookupAt(i);
			// Members with MessageId -1 never match, so a search for -1 always returns null.
			if (entry.MessageId != -1 && entry.MessageId == id)
			{
				return entry;
			}
		}
		return null;
	}

	public static ItemSlot FindEntryByNameFirst(string name)
	{
		if (GameScreen.Current2.Clan == null)
		{
			return null;
		}
		for (int i = 0; i < GameScreen.Current2.Clan.Members.CountNullSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)GameScreen.Current2.Clan.Members.LookupAt(i);
			// CompareTo returns 0 for equal text, giving the first member whose Target matches the
			// name.
			if (name.CompareTo(entry.Target) == 0)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Deletes at most one member: the loop breaks after the first Target match, so later
	/// duplicates remain.
	/// </summary>
	public static void RemoveEntryByTag(string name)
	{
		if (GameScreen.Current2.Clan == null)
		{
			return;
		}
		for (int i = 0; i < GameScreen.Current2.Clan.Members.CountNullSafe(); i++)
		{
			if (((ItemSlot)GameScreen.Current2.Clan.Members.LookupAt(i)).Target.CompareTo(name) == 0)
			{
				GameScreen.Current2.Clan.Members.DeleteSlot(i);
				break;
			}
		}
	}

	public override void HandleInput()
	{
		// Remembered so SelectTab runs only when a key actually moved the index.
		int previousIndex = SelectedIndex;
		if (GameClient.KeyDownBuffer[4])
		{
			GameClient.ClearKeyDown(4);
			// Clamped at both ends rather than wrapping, so key 4 on the first tab does nothing.
			if (SelectedIndex > 0)
			{
				SelectedIndex--;
			}
		}
		else if (GameClient.KeyDownBuffer[6])
		{
			GameClient.ClearKeyDown(6);
			if (SelectedIndex < Tabs.CountNullSafe() - 1)
			{
				SelectedIndex++;
			}
		}
		if (previousIndex != SelectedIndex)
		{
			SelectTab(SelectedIndex);
		}
		if (SelectedTab != null)
		{
			SelectedTab.HandleInput();
		}
		ProcessArrowKeys();
		HandleMenuInput2();
	}

	public override void SelectTab(int index)
	{
		// The index is stored even when out of range, but SelectedTab is then left unchanged.
		SelectedIndex = index;
		if (index >= 0 && index < Tabs.CountNullSafe())
		{
			SelectedTab = (ChatMessage)Tabs.LookupAt(index);
			// Slot -1 matches neither ornament branch, so this only rebuilds ControlList2.
			ReloadTextInput(null, -1);
			SelectedTab.OnBlur();
		}
	}

	public ListMenu(ClanProfile source)
	{
		Source = source;
		PanelWidth = 240;
		PanelHeight = 220;
		SelectedIndex = 0;
		if (PanelWidth > InputRouter.ScaledWidth)
		{
			PanelWidth = InputRouter.ScaledWidth;
		}
		// Keeps ButtonHeight plus 10 pixels free below the panel.
		if (PanelHeight > InputRouter.ScaledHeight - GameClient.ButtonHeight - 10)
		{
			PanelHeight = InputRouter.ScaledHeight - GameClient.ButtonHeight - 10;
		}
		PanelX = InputRouter.ViewportWidth - PanelWidth / 2;
		if (GameClient.IsTouchMode)
		{
			PanelY = InputRouter.ViewportHeight - PanelHeight / 2;
		}
		else
		{
			PanelY = InputRouter.ViewportHeight - PanelHeight / 2 - GameClient.ButtonHeight / 2;
		}
		Padding = 24;
		ContentX = PanelX + Padding + Spacing;
		ContentY = PanelY + Padding + Spacing;
		ContentHeight = PanelHeight - Padding - Spacing - Spacing * 2;
		ContentWidth = PanelWidth - Padding * 2 - Spacing * 2;
		// Rounds the width down to exactly four tab columns: with ContentWidth 191 and Spacing 3,
		// RowHeight is 197/4 = 49, and ContentWidth becomes 49*4-6 = 190.
		RowHeight = (ContentWidth + Spacing * 2) / 4;
		ContentWidth = RowHeight * 4 - Spacing * 2;
		VisibleRows = ContentHeight / GameClient.RowHeight + 2;
		ListPane = new ChatLogPanel(Strings.SendButtonLabel, 3);
		ListPane.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		Tabs.DropAll();
		Tabs.PushBack(ListPane);
		TreePane = new ItemMenuPanel(Strings.ItemsPaneTitle, 4);
		TreePane.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		Tabs.PushBack(TreePane);
		SourcePane = new StatusPanel(Strings.DetailsLabel, 5, GameScreen.Current2.Clan);
		SourcePane.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		Tabs.PushBack(SourcePane);
		DetailPane = new ActionMenuPanel(Strings.DetailsLabel, 5);
		DetailPane.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		Tabs.PushBack(DetailPane);
		// With four tabs the odd-count term is 0, so the strip starts two RowHeights left of the
		// panel centre.
		tabStartX = PanelX + PanelWidth / 2 - Tabs.CountNullSafe() * RowHeight / 2 - Tabs.CountNullSafe() % 2 * RowHeight / 2;
		SelectedIndex = 0;
		// In touch mode the button sits 13 pixels in from the top-right corner; otherwise
		// FrameRenderer aligns it and it becomes the right ornament.
		SearchBox = new Unit(Strings.CloseButtonText, 5, this);
		if (GameClient.IsTouchMode)
		{
			SearchBox.Place(PanelX + PanelWidth - 13, PanelY + 13, TextStyle.SheetA, "");
		}
		else
		{
			SearchBox = FrameRenderer.AlignPosition(SearchBox, 2);
			RightOrnament = SearchBox;
		}
		ReloadTextInput(null, -1);
		// Must follow pane creation and the Source assignment, because it writes into all four
		// panes.
		BindPanesFinal();
		DownButton = SearchBox;
	}

	public override void Initialize()
	{
		// The underlying state is initialized before the selected tab.
		if (nextState != null)
		{
			nextState.Initialize();
		}
		if (SelectedTab != null)
		{
			SelectedTab.Initialize();
			if (SelectedTab.IsActive)
			{
				// Leaves the selected tab inactive after it is initialized.
				SelectedTab.IsActive = false;
			}
		}
		TextStyle.TimerE.CatchUpTicksE();
	}

	public override void OnItemChanged(int itemId, int index)
	{
		// Only item id 5 has an effect: it puts the main game screen into idle.
		if (itemId == 5)
		{
			GameClient.MainGameScreen.StartIdle();
		}
	}

	public void BindPanesFinal()
	{
		TreePane.Messages = Source.Members;
		SourcePane.Hero = Source;
		ListPane.Messages = Source.ChatMembers;
		DetailPane.Messages = Source.Achievements;
	}

	public void ReloadTextInput(Unit unit, sbyte slot)
	{
		ControlList2.DropAll();
		ControlList2.PushBack(SearchBox);
		// Slot 1 sets the left ornament and slot 0 the bottom one; any other slot only resets the
		// list.
		if (slot == 1)
		{
			LeftOrnament = unit;
		}
		if (slot == 0)
		{
			BottomOrnament = unit;
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		// Drawn first so this panel overlays the previous screen.
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		TextStyle.DrawPanelBackground(canvas, PanelX, PanelY, PanelWidth, PanelHeight);
		FrameRenderer.DrawPortrait(canvas, ContentX - Spacing, ContentY - Spacing, ContentWidth + Spacing * 2 - 1, ContentHeight + Spacing * 2, 0, 4);
		// Restricts drawing to the header band, Padding + Spacing*2 pixels tall, where the tab
		// strip goes.
		canvas.SetClipRect(PanelX + Padding / 2, PanelY, PanelWidth - Padding, Padding + Spacing * 2);
		canvas.EndFrame();
		canvas.PlaceholderPaint(PanelX + Padding / 2, PanelY, PanelWidth - Padding, Padding + Spacing * 2);
		for (int i = 0; i < Tabs.CountNullSafe(); i++)
		{
			ChatMessage tab = (ChatMessage)Tabs.LookupAt(i);
			int selected = 0;
			if (i == SelectedIndex)
			{
				// Selecting shifts the source rectangle down one 19-pixel row and the tile index
				// from i*2 to i*2+1.
				selected = 1;
			}
			canvas.DrawHolderScaled(FrameRenderer.FillSprite24, 0, selected * 19, 25, 19, 0, ContentX - Spacing + i * RowHeight, PanelY + Padding - 18, 0);
			canvas.DrawHolderScaled(FrameRenderer.FillSprite24, 0, selected * 19, 25, 19, 2, ContentX - Spacing + i * RowHeight + RowHeight - 25, PanelY + Padding - 18, 0);
			FrameRenderer.TextureFrame27.DrawTile(i * 2 + selected, ContentX - Spacing + i * RowHeight + RowHeight / 2, PanelY + Padding / 2 + 3, 0, 3, canvas);
			if (tab.IsActive)
			{
				canvas.DrawSpriteScaled(PartyMenuPanel.HeldItemIcon, ContentX - Spacing + i * RowHeight + 5, PanelY + 7, 0);
			}
		}
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (SelectedTab != null)
		{
			GameClient.ResetCanvasTransform(canvas);
			SelectedTab.Render2(canvas);
		}
		// Controls are neither drawn while a dialog is active.
		if (!GameClient.HasActiveDialog())
		{
			for (int j = 0; j < ControlList2.CountNullSafe(); j++)
			{
				Unit unit = (Unit)ControlList2.LookupAt(j);
				unit.Render(canvas, unit.X, unit.Y);
			}
		}
	}

	public override void UpdateSlots()
	{
		if (ControlList2 != null)
		{
			for (int i = 0; i < ControlList2.CountNullSafe(); i++)
			{
				((Unit)ControlList2.LookupAt(i)).HandleInput();
			}
		}
		if (SelectedTab != null)
		{
			SelectedTab.UpdateSlots();
		}
		if (GameClient.IsPointerClicked && GameClient.IsMouseHeldInArea(ContentX - Spacing, PanelY + Padding - 24, ContentWidth + Spacing * 2, 28))
		{
			// Integer division maps the x offset to a column, e.g. with RowHeight 49 an offset of
			// 110 gives tab 2.
			int clicked = (GameClient.MouseX - (ContentX - Spacing)) / RowHeight;
			if (clicked >= 0 && clicked < Tabs.CountNullSafe())
			{
				SelectedIndex = clicked;
				SelectTab(SelectedIndex);
			}
			// The click flag is cleared only when it lands inside the strip, so other handlers
			// still see clicks elsewhere.
			GameClient.IsPointerClicked = false;
		}
	}
	/// <summary>
	/// Shows the given pane as the open tab.
	/// </summary>
	public void MarkItemVisible(ChatMessage pane) { SelectedTab = pane; }
}
