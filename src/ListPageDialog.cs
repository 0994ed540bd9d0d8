/// <summary>
/// A paged, ranked list dialog whose look and commands depend on LayoutKind. DrawEntryRow draws
/// each row in one of three styles: an animated icon row for the kinds accepted by IsKeyCodeSetAj,
/// a rank-editing row for kind 15, or a figure row for the rest. OnConfirm and OnSelectionActivated
/// build option menus, and the chosen commands come back through OnItemChanged by id (12–17). For
/// page turns it sends the layout kind and a neighbouring page index. For kind 15 it swaps ranks
/// between entries (ShowRankMenu produces id 16), then sorts and sends the list (id 17).
/// </summary>
public class ListPageDialog : MenuPanel2 {
	private Unit nextPageCommand;
	private Unit previousPageCommand;
	private Unit noticeCommand;
	private Unit changeRankCommand;
	private Unit saveOrderCommand;
	/// <summary>
	/// Zero-based page number. It is shown one-based in the title and is only assigned in the
	/// constructor, so page commands ask for another page rather than changing this field.
	/// </summary>
	private sbyte pageIndex;

	public static ListPageDialog Instance;
	/// <summary>
	/// The frame tick and frame index are shared by every row, so all animated icons step through
	/// the same frame index.
	/// </summary>
	private int lastFrameTick;
	private int animationFrame;

	public override void OnSelectionActivated() {
		// An empty list returns early so LookupAt is never called without entries.
		if (Entries.CountNullSafe() == 0) {
			return;
		}
		SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
		if (LayoutKind == 15) {
					ShowRankMenu();
					return;
		}
		// No menu opens for the entry whose MessageId equals the player's ItemId2.
		if (SelectedEntry != null && SelectedEntry.MessageId != GameScreen.Player.ItemId2) {
			ObjectList commands = new ObjectList();
			if (SelectedEntry.Lifetime == 1) {
						commands.PushBack(OptionButtonOne);
			}
			if (LayoutKind == 2) {
						commands.PushBack(ScrollUpButton);
			}
			if (commands.CountNullSafe() > 0) {
						GameClient.DefaultMessageBox.OpenStandardMenu(commands, 2, SelectedEntry.Target);
			}
		}
	}
	
	public override void DrawEntryRow(CustomGuiRenderer g, ItemSlot slot, int x, int y, int width, int height) {
		if (slot == null) {
			return;
		}
		// Each cell is an outer rectangle plus an inner one inset by 1 pixel in a second colour,
		// which leaves a 1-pixel border. With AreaWidth 200 the text cell is 108 wide outside and
		// 106 inside.
		g.SetColorFromInt(11834730);
		g.DrawRect(x, y - 1, 28, 29);
		g.DrawRect(x + 32, y - 1, AreaWidth - 32 - 60, 29);
		g.SetColorFromInt(9403484);
		g.DrawRect(x + 1, y, 26, 27);
		g.DrawRect(x + 32 + 1, y, AreaWidth - 34 - 60, 27);
		DrawRankBadge(g, slot, x, y);
		int rankColumnWidth = 32;
		x += rankColumnWidth;
		if (IsKeyCodeSetAj(LayoutKind)) {
			SeriesAverager icon = PotionItem.LoadSpriteById(slot.Level);
			if (icon != null && icon.Series != null) {
				if (icon.Average == -1) {
					icon.ExamineAverage();
				}
				if (icon.Average <= 1) {
					g.DrawSpriteScaled(icon.Series, x + 10, y + 8, 3);
				} else {
					// Every frame but the last waits more than 3 ticks, and the last waits more
					// than 15. With Average 4, frames 0–2 advance quickly, frame 3 lingers, and
					// then the index wraps to 0.
					int frameDelay = animationFrame < icon.Average - 1 ? 3 : 15;
					// The absolute difference still advances the frame if FrameCounter drops below
					// lastFrameTick.
					if (TrigLookup.AbsoluteValueC(GameClient.FrameCounter - lastFrameTick) > frameDelay) {
						animationFrame++;
						if (animationFrame >= icon.Average) {
							animationFrame = 0;
						}
						lastFrameTick = GameClient.FrameCounter;
					}
					// Picks a Count-by-Count region at offset animationFrame * Count, so frames
					// are laid out along one axis of the sprite.
					g.DrawHolderScaled(icon.Series, 0, animationFrame * icon.Count, icon.Count, icon.Count, 0, x + 10, y + 8, 3);
				}
			}
			TextTheme.Preset06.DrawTextBlock(g, slot.Target, x + 20, y + 2, 0);
			TextTheme.Preset16.DrawTextBlock(g, slot.Body, x + 2, y + 1 + GameClient.LineScale, 0);
		} else if (LayoutKind == 15) {
			string name = slot.Target;
			if (slot.IsLocked) {
				FrameRenderer.DrawSurround(g, name, x + 31 + 20, y, 2, 0, 7);
			} else {
				TextTheme.Preset06.DrawTextBlock(g, name, x + 30 + 20, y, 2);
			}
			TextTheme.Preset16.DrawTextBlock(g, slot.Body, x + 25 + 25, y + GameClient.LineScale, 2);
		} else {
			string name = slot.Target;
			FrameRenderer.TextureFrame13.DrawTop(slot.Lifetime, x + 25, y + 5, 0, 3, g);
			if (slot.IsLocked) {
				FrameRenderer.DrawSurround(g, name, x + 31, y, 0, 0, 7);
			} else {
				TextTheme.Preset06.DrawTextBlock(g, name, x + 30, y, 0);
			}
			TextTheme.Preset16.DrawTextBlock(g, slot.Body, x + 25, y + GameClient.LineScale, 0);
			// Cancels the current offset, clips to the list content area in those coordinates, and
			// then re-applies the scroll offset, so the figure scrolls with its row but stays
			// inside the list.
			g.AddOffsetToggle(-g.GetOffsetIndex(), -g.GetOffsetY());
			g.SetClipRect(OriginX, OriginY + GameClient.ButtonHeight + Spacing, AreaWidth - 30, ContentWidth - Spacing);
			g.AddOffsetToggle(0, -Cursor.OffsetY);
			Actor3.DrawFigure(g, slot.Left, slot.Top, slot.Right, x + 10, y + Padding / 2 + 32, 0);
		}
	}
	
	public override void DrawHeaderLine(CustomGuiRenderer g, int x, int y, int width) {
		g.SetColorFromInt(11936290);
		// Highlights the row at SelectedIndex * Padding, the same row pitch used for the entries.
		g.DrawRect(x, y + SelectedIndex * Padding, 29, 30);
		g.DrawRect(x + 31, y + SelectedIndex * Padding, AreaWidth - 32 - 60 + 1, 30);
	}
	
	public override void OnItemChanged(int commandId, int index) {
		switch (commandId) {
		case 12:
			// Ids 12–14 return here and skip base.OnItemChanged, while 15–17 fall through to it.
			GameActionSender.GetInstance().SendThreeSbytesB(3, LayoutKind, (sbyte) (pageIndex + 1));
			return;
		case 13:
			GameActionSender.GetInstance().SendThreeSbytesB(3, LayoutKind, (sbyte) (pageIndex - 1));
			return;
		case 14:
			GameClient.MainGameScreen.Notice.Engage();
			ShowsIcon = true;
			return;
		case 15:
			ShowRankMenu();
			break;
		case 16:
			if (SelectedEntry != null) {
				// Swaps ranks: any entry already holding the chosen rank takes the selected
				// entry's old rank. If the selected entry has Limit 4 and index is 1, the entry at
				// 1 becomes 4 and the selected entry becomes 1.
				int previousRank = SelectedEntry.Limit;
				for (int i = 0; i < Entries.CountNullSafe(); i++) {
					ItemSlot entry = (ItemSlot) Entries.LookupAt(i);
					if (entry.Limit == index) {
						entry.Limit = previousRank;
					}
				}
				SelectedEntry.Limit = index;
			}
			break;
		case 17:
			// Sorting first makes the sent list order match the edited ranks. BackButton.Engage
			// then follows the send.
			TrigLookup.SortRankedAllAlt(Entries);
			GameActionSender.GetInstance().SendItemListPets(6, Entries);
			BackButton.Engage();
			break;
		}
		base.OnItemChanged(commandId, index);
	}
	
	public override void DrawEntryTitle(CustomGuiRenderer g) {
		// The panel extends 20 pixels above OriginY to make room for the title.
		FrameRenderer.DrawBorderedPanel(g, OriginX, OriginY - 20, AreaWidth, AreaHeight + 20, 1);
		TextTheme.Preset10.DrawTextBlock(g, Label, OriginX + AreaWidth / 2, OriginY + GameClient.ButtonHeight / 2 + 3, 2);
		if (LayoutKind != 15) {
			TextTheme.Preset06.DrawTextBlock(g, Strings.PagePrefix + (pageIndex + 1), OriginX + AreaWidth / 2, OriginY + AreaHeight - GameClient.ButtonHeight / 2 - 20, 2);
		}
	}
	
	private void DrawRankBadge(CustomGuiRenderer g, ItemSlot slot, int x, int y) {
		if (LayoutKind == 15) {
					TextTheme.Preset04.DrawTextBlock(g, "" + (slot.Limit + 1), x + 14, y + 8, 2);
					return;
		}
		// Ranks 0–2 each get their own badge tile, ranks 3–9 share tile 3, and rank 10 or above is
		// drawn as a one-based number.
		if (slot.Limit < 10) {
			if (FrameRenderer.TextureFrame37 == null) {
				// The sheet is loaded on first use. The row that triggers the load gets no badge,
				// and later draws show it.
				FrameRenderer.TextureFrame37 = new TileSheet(LoadedImage.LoadImageFromText("/interface/icontop.png"), 24, 24);
				return;
			}
			if (slot.Limit < 3) {
				FrameRenderer.TextureFrame37.DrawTop(slot.Limit, x + 14, y + 14, 0, 3, g);
				return;
			}
			FrameRenderer.TextureFrame37.DrawTop(3, x + 14, y + 14, 0, 3, g);
			return;
		}
		TextTheme.Preset04.DrawTextBlock(g, "" + (slot.Limit + 1), x + 14, y + 8, 2);
	}
	
	public ListPageDialog(sbyte layoutKind, ObjectList entries, string title, sbyte pageIndex) : base(layoutKind, entries, title, 200, 180) {
		this.pageIndex = pageIndex;
		nextPageCommand = new Unit(Strings.NextPage, 12, this);
		previousPageCommand = new Unit(Strings.PreviousPage, 13, this);
		noticeCommand = new Unit(Strings.Notice, 14, this);
		changeRankCommand = new Unit(Strings.ChangeRank, 15, this);
		saveOrderCommand = new Unit(Strings.SaveOrder, 17, this);
		if (GameClient.IsTouchMode) {
			BackButton.Place(OriginX + 20 + AreaWidth - 34, OriginY - 10, TextStyle.SheetA, "");
			RightOrnament = BackButton;
		}
		// Kind 15 replaces the children with Back and Save Order. It also adds Change Rank, but
		// only outside touch mode.
		if (layoutKind == 15) {
			changeRankCommand = FrameRenderer.AlignPosition(changeRankCommand, 0);
			saveOrderCommand = FrameRenderer.AlignPosition(saveOrderCommand, 1);
			BottomOrnament = changeRankCommand;
			LeftOrnament = saveOrderCommand;
			Children.DropAll();
			Children.PushBack(BackButton);
			if (! GameClient.IsTouchMode) {
				Children.PushBack(changeRankCommand);
			}
			Children.PushBack(saveOrderCommand);
		} else {
			ArrangeItemsMirrored(GameClient.ButtonHeight + 12, Children);
		}
	}
	
	public override void OnConfirm() {
		ObjectList commands = new ObjectList();
		string menuTitle = Strings.MenuTitle;
		if (Entries.CountNullSafe() > 0) {
			SelectedEntry = (ItemSlot) Entries.LookupAt(SelectedIndex);
			if (SelectedEntry != null && !GameClient.IsTouchMode) {
						commands.PushBack(OptionButtonOne);
						menuTitle = SelectedEntry.Target;
			}
		}
		// Only these kinds offer page turning. Kinds 4, 7, 16 and 17 page but use the figure row
		// style.
		if (LayoutKind == 7 || LayoutKind == 6 || LayoutKind == 4 || LayoutKind == 11 || LayoutKind == 12 || LayoutKind == 13 || LayoutKind == 14 || LayoutKind == 17 || LayoutKind == 16) {
			commands.PushBack(nextPageCommand);
			commands.PushBack(previousPageCommand);
		} else if (LayoutKind == 2) {
			commands.PushBack(noticeCommand);
			if (!GameClient.IsTouchMode) {
						commands.PushBack(ScrollUpButton);
			}
		} else if (LayoutKind == 15) {
			commands.PushBack(changeRankCommand);
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(commands, 2, menuTitle);
	}
	
	private void ShowRankMenu() {
		if (SelectedEntry != null) {
			ObjectList commands = new ObjectList();
			for (int count = Entries.CountNullSafe(), i = 0; i < count; i++) {
				    // Labels are one-based, but each option carries its zero-based index, which
				    // reaches OnItemChanged case 16 as the target rank.
				    Unit command = new Unit(Strings.RankPrefix + (i + 1), 16, i, this);
				commands.PushBack(command);
			}
			GameClient.MessageBox.OpenStandardMenu(commands, 2, Strings.ChangeRank);
		}
	}
	
	/// <summary>
	/// Picks the layout kinds that DrawEntryRow renders as the animated icon row with two text
	/// lines.
	/// </summary>
	public static bool IsKeyCodeSetAj(sbyte kind) {
		switch (kind) {
			case 6:
			case 11:
			case 12:
			case 14:
			case 13:
			return true;
		}
		return false;
	}
}
