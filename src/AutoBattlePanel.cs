/*
 * Shows a chat channel as a scrolling list of rows in Messages and handles selecting, answering
 * and pruning them. OnChannelMessage turns each message into wrapped rows plus a trailing
 * timestamp row, all tagged with the message id in Flags; the first row is the head and holds
 * Tier, Rank, Slot, sender and stage. Key presses, pointer clicks and OnBlur move ScrollOffset
 * onto head rows (Tier > 0), and Render2 draws the rows near the scroller position. A head with
 * Slot 1 fills activeEntry, and OnItemChanged's accept and decline actions send its sender and id.
 * OnBoundsChanged creates the input field and the four commands, so it must run before those are
 * used.
 */
using System;

public class AutoBattlePanel : ChatMessage
{
	/// <summary>
	/// The four commands are built in OnBoundsChanged with codes 0 to 3, and those codes come back
	/// as the action argument of OnItemChanged.
	/// </summary>
	private Unit menuCommand;

	private Unit acceptCommand;

	private Unit declineCommand;

	private Unit sendCommand;

	/// <summary>
	/// Holds the invitation picked last: the head's stage, its sender name as Target and its
	/// message id as Priority.
	/// </summary>
	private ItemSlot activeEntry;

	/// <summary>
	/// Set by HandleInput to the row where its search stopped. This is the head it found, or the
	/// last row it checked if no head lay in that direction.
	/// </summary>
	private TimedNotice selectedNotice;

	/// <summary>
	/// Recomputed on every Render2 call as the range of row indexes that are drawn.
	/// </summary>
	private int firstVisible;

	private int lastVisible;

	/// <summary>
	/// These values match the type case labels in ReceiveBasicMessage.
	/// </summary>
	public const sbyte Unset = -1;

	public const sbyte Active = 1;

	public const sbyte Cancelled = -2;

	public const sbyte Failed = -3;

	public const sbyte Expired = -4;

	private void SelectInvitationCommand()
	{
		// An offset outside the list can happen after pruning or removal, so it is rejected before
		// LookupAt.
		if (this.ScrollOffset < 0 || this.ScrollOffset >= this.Messages.CountNullSafe())
		{
			return;
		}
		int num = this.ScrollOffset;
		// Rows with Tier 0 or less are skipped. The walk ends at a head with negative Slot, at
		// the nearest head with Slot 1, which sets activeEntry, or at row 0.
		while (num >= 0)
		{
			TimedNotice notice = (TimedNotice)this.Messages.LookupAt(num);
			if (notice.Tier <= 0)
			{
				num--;
				continue;
			}
			if (notice.Slot < 0)
			{
				break;
			}
			if (notice.Slot == 1)
			{
				this.activeEntry = new ItemSlot(notice.Stage);
				this.activeEntry.Target = notice.Tag;
				this.activeEntry.Priority = notice.Flags;
				this.LeftOrnament = this.menuCommand;
				break;
			}
			num--;
		}
	}

	public override void HandleInput()
	{
		int num = this.ScrollOffset;
		// Key 2 moves up one row and key 8 moves down one, bounded by the first and last row.
		if (GameClient.KeyDownBuffer[2])
		{
			GameClient.ClearKeyDown(2);
			if (num > 0)
			{
				num--;
			}
		}
		else if (GameClient.KeyDownBuffer[8])
		{
			GameClient.ClearKeyDown(8);
			if (num < this.Messages.CountNullSafe() - 1)
			{
				num++;
			}
		}
		if (num != this.ScrollOffset)
		{
			TimedNotice notice = null;
			// Snaps onto the nearest head row in the direction of travel. Example: offset 5 and up
			// pressed gives 4; if rows 4 and 3 have Tier 0 and row 2 is a head, ScrollOffset
			// becomes 2. If no head is found, ScrollOffset keeps its old value.
			if (num < this.ScrollOffset)
			{
				for (int num2 = num; num2 >= 0; num2--)
				{
					notice = (TimedNotice)this.Messages.LookupAt(num2);
					if (notice.Tier > 0)
					{
						this.ScrollOffset = num2;
						break;
					}
				}
			}
			else
			{
				for (int i = num; i < this.Messages.CountNullSafe(); i++)
				{
					notice = (TimedNotice)this.Messages.LookupAt(i);
					if (notice.Tier > 0)
					{
						this.ScrollOffset = i;
						break;
					}
				}
			}
			this.selectedNotice = notice;
			// Cleared first so that the menu ornament only comes back when SelectInvitationCommand
			// finds an invitation for the new selection.
			this.LeftOrnament = null;
			if (ClanProfile.IsActiveState())
			{
				this.SelectInvitationCommand();
			}
			this.ScrollToSelection();
		}
		base.HandleInput();
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		if (this.Input != null)
		{
			this.Input.DrawTextPlain(canvas);
		}
		// The footer holds a portrait box left of the input field, then either the press-enter
		// hint while TimerE has run out or its countdown. Touch and non-touch layouts use
		// different offsets.
		FrameRenderer.DrawPortrait(canvas, this.PosX, this.PosY + this.Height - TextInputField.PlatformOffsetSmall(), 60 - this.Padding, TextInputField.PlatformOffsetSmall() + 1, 0, 1);
		if (GameClient.IsTouchMode)
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite26, this.PosX + 30 - this.Padding / 2, this.PosY + this.Height - TextInputField.PlatformOffsetSmall() + 2 + 7, 3);
			if (TextStyle.TimerE.RemainingSeconds <= 0)
			{
				TextTheme.Preset15.DrawTextBlock(canvas, Strings.PressEnterHint, this.PosX + 30 - this.Padding / 2, this.PosY + this.Height - TextInputField.PlatformOffsetSmall() + 17, 2);
			}
			else
			{
				TextStyle.TimerE.DrawClockText(canvas, TextTheme.Preset15, this.PosX + 18 - this.Padding / 2, this.PosY + this.Height - TextInputField.PlatformOffsetSmall() + 17, 0);
			}
		}
		else if (TextStyle.TimerE.RemainingSeconds <= 0)
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite26, this.PosX + 10 - this.Padding / 2, this.PosY + this.Height - TextInputField.PlatformOffsetSmall() + 2 + 10, 3);
			TextTheme.Preset15.DrawTextBlock(canvas, Strings.PressEnterHint, this.PosX + 37 - this.Padding / 2, this.PosY + this.Height - TextInputField.PlatformOffsetSmall() + 17 - 12, 2);
		}
		else
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite26, this.PosX + 16 - this.Padding / 2, this.PosY + this.Height - TextInputField.PlatformOffsetSmall() + 2 + 10, 3);
			TextStyle.TimerE.DrawClockText(canvas, TextTheme.Preset15, this.PosX + 39 - this.Padding / 2, this.PosY + this.Height - TextInputField.PlatformOffsetSmall() + 17 - 11, 0);
		}
		// Clips to the message area above the input field. With no input, the area grows down by
		// Padding instead.
		canvas.SetClipRect(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height - ((this.Input != null) ? this.Input.Height : (-this.Padding)) + 2);
		canvas.EndFrame();
		canvas.PlaceholderPaint(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height - ((this.Input != null) ? this.Input.Height : (-this.Padding)) + 2);
		canvas.AddOffsetToggle(0, -this.Scroller.CurrentLevel);
		// Starts four rows above the scrolled-to row. Example: level 300 and RowHeight 20 give 15
		// - 4 = 11, and lastVisible = 11 + Frame. The loop below range-checks each index because
		// lastVisible can pass the end.
		this.firstVisible = this.Scroller.CurrentLevel / GameClient.RowHeight - 4;
		if (this.firstVisible < 0)
		{
			this.firstVisible = 0;
		}
		this.lastVisible = this.firstVisible + this.Frame;
		for (int i = this.firstVisible; i <= this.lastVisible; i++)
		{
			if (i < this.Messages.CountNullSafe() && i >= 0)
			{
				TimedNotice notice = (TimedNotice)this.Messages.LookupAt(i);
				if (notice.Tier > 0)
				{
					// A head's bubble spans Tier rows and is highlighted when it is the selected
					// row.
					this.DrawBubble(canvas, notice.Rank, notice.Priority, this.Padding, GameClient.RowHeight * notice.Tier - 2, this.PosY + i * GameClient.RowHeight, i == this.ScrollOffset);
					if (notice.Rank == 2)
					{
						FrameRenderer.ToTile(notice.Level).DrawTextBlock(canvas, notice.Code, this.PosX + this.Padding + 2, this.PosY + i * GameClient.RowHeight, 0);
					}
					else
					{
						FrameRenderer.DrawSurround(canvas, notice.Code, this.PosX + this.Padding + 2, this.PosY + i * GameClient.RowHeight + 1, 0, notice.Level, 7);
					}
					// The menu label goes on the last row of the bubble.
					if (notice.Slot > -1 && ClanProfile.IsActiveState())
					{
						FrameRenderer.DrawPortrait(canvas, this.PosX + this.Padding + 2, this.PosY + i * GameClient.RowHeight + (notice.Tier - 1) * GameClient.RowHeight - 2, 30, GameClient.RowHeight - 5, 3, 1);
						TextTheme.Preset15.DrawTextBlock(canvas, Strings.MenuButtonLabel, this.PosX + this.Padding + 2 + 15, this.PosY + i * GameClient.RowHeight + (notice.Tier - 1) * GameClient.RowHeight - 2, 2);
					}
				}
				else if (notice.StartTime > -1L)
				{
					TextTheme.Preset16.DrawTextBlock(canvas, notice.Text, this.PosX - this.Padding + this.LineWidth, this.PosY + i * GameClient.RowHeight - 2, 1);
				}
				else
				{
					FrameRenderer.ToTile(notice.Level).DrawTextBlock(canvas, notice.Code, this.PosX + this.Padding + 2, this.PosY + i * GameClient.RowHeight, 0);
				}
				if (notice.Title.Length > 0)
				{
					TextTheme.Preset15.DrawTextBlock(canvas, notice.Title, this.PosX + this.LineWidth - this.Padding, this.PosY + i * GameClient.RowHeight + 1, 1);
				}
			}
		}
		// The clip is released and the frame reopened before the base class draws its own parts.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		base.Render2(canvas);
	}

	public override void OnChannelMessage(short messageId, string text, string senderName, string title, sbyte rank, sbyte slot, short stage, long startTime)
	{
		if (text.Length <= 0)
		{
			return;
		}
		string line = "";
		// Rank 2 keeps the sender and the text on one line; every other rank puts the sender on
		// its own line.
		line = ((rank != 2) ? (senderName + "\n" + text) : (senderName + " " + text));
		string[] array = TextTheme.Preset04.WrapTextArrayG(line, GameClient.ChatTabs.ContentWidth - 12);
		TimedNotice[] array2 = this.CreateItems(array, 0);
		if (array2 != null)
		{
			for (int i = 0; i < array2.Length; i++)
			{
				if (i == 0)
				{
					// Only heads of other ranks than 2 get the title. Rank 0 gets Priority 2, rank
					// 1 gets 1, and other ranks keep the default.
					if (rank != 2)
					{
						array2[0].Title = title;
						if (rank != 0)
						{
							if (rank == 1)
							{
								array2[0].Priority = 1;
							}
						}
						else
						{
							array2[0].Priority = 2;
						}
					}
					// Counts the wrapped rows plus the timestamp row pushed below. Example: 3 rows
					// give Tier 4, and 4 rows are added in all.
					array2[0].Tier = (sbyte)(array2.Length + 1);
					array2[0].Rank = rank;
					array2[0].Slot = slot;
					array2[0].Tag = senderName;
					array2[0].Stage = stage;
					if (array2[0].Code.CompareTo(GameScreen.Player.Name) == 0)
					{
						array2[0].Code = Strings.YouLabel;
						array2[0].Level = 4;
					}
				}
				// Every row, the timestamp included, carries the message id, so
				// RemoveEntriesByIdFromZero can delete the message as a group.
				array2[i].Flags = messageId;
				this.Messages.PushBack(array2[i]);
			}
			TimedNotice timeNotice = new TimedNotice("", 0);
			timeNotice.StartTime = startTime;
			timeNotice.FormatElapsedDuration();
			timeNotice.Flags = messageId;
			this.Messages.PushBack(timeNotice);
		}
		this.UpdateVisibleLines();
		if (this.VisibleLines > 0)
		{
			// Moves the scroll anchor by the number of wrapped lines just added.
			this.UpdateScrollAnchor(array.Length, 1);
		}
	}

	public void SendPendingMessage()
	{
		// Sends only in mode 3 and only when text is present; the field is emptied after sending.
		if (this.Input != null && this.Input.GetTextValue().Length > 0 && this.Mode == 3)
		{
			GameActionSender.GetInstance().SendTypedStringItem(15, this.Input.GetTextValue(), 0, 0);
			this.Input.SetTextAndCaret("");
		}
	}

	private void ScrollToSelection()
	{
		int num = this.ScrollOffset;
		if (this.selectedNotice != null)
		{
			num += this.selectedNotice.Tier;
		}
		// Aims at the row just past the selected bubble, a quarter of the height down from the
		// top. Example: offset 10, Tier 3, RowHeight 20, Height 200 give 13*20 - 50 = 210.
		int num2 = num * GameClient.RowHeight - this.Height / 4;
		this.Scroller.SetCurrentLevel(num2);
	}

	public void UpdateAllEntryTimers()
	{
		for (int i = 0; i < this.Messages.CountNullSafe(); i++)
		{
			TimedNotice notice = (TimedNotice)this.Messages.LookupAt(i);
			// Rows with StartTime 0 or less are skipped.
			if (notice.StartTime > 0L)
			{
				notice.FormatElapsedDuration();
			}
		}
	}

	public override void Initialize()
	{
		this.Scroller.TickPrimary();
		if (this.Input != null)
		{
			this.Input.UpdateFrameAlt();
		}
		// Runs every 500 frames. Pruning happens only while scrolled to the bottom, so rows do not
		// shift under a reader looking at older messages.
		if (GameClient.FrameCounter % 500 == 0)
		{
			this.UpdateAllEntryTimers();
			if (this.Scroller.CurrentLevel == this.Scroller.MaxLevel)
			{
				this.PruneCountedEntries();
			}
		}
	}

	private void OpenSelectedInvitation()
	{
		if (this.ScrollOffset < 0 || this.ScrollOffset >= this.Messages.CountNullSafe())
		{
			return;
		}
		for (int i = this.ScrollOffset; i >= 0; i--)
		{
			TimedNotice notice = (TimedNotice)this.Messages.LookupAt(i);
			if (notice.Tier <= 0)
			{
				continue;
			}
			this.ScrollOffset = i;
			// Unless the head is an invitation, the clan state is active and TradeLimit is 0, 1 or
			// 2, the walk only moves the selection onto the head.
			if (notice.Slot < 0 || notice.Slot != 1 || !ClanProfile.IsActiveState() || (Actor.TradeLimit != 0 && Actor.TradeLimit != 1 && Actor.TradeLimit != 2))
			{
				break;
			}
			this.activeEntry = new ItemSlot(notice.Stage);
			this.activeEntry.Target = notice.Tag;
			this.activeEntry.Priority = notice.Flags;
			this.menuCommand.Engage();
			break;
		}
	}

	public void PruneCountedEntries()
	{
		int num = 0;
		// Walks from the newest row down and counts heads. Once 31 heads are counted, every older
		// row is deleted, so the newest 31 messages stay with their rows. Deleting at i does not
		// move the lower indexes that are still to be visited. Null rows are always dropped.
		for (int i = this.Messages.CountNullSafe() - 1; i >= 0; i--)
		{
			TimedNotice notice = (TimedNotice)this.Messages.LookupAt(i);
			if (notice != null)
			{
				if (num > 30)
				{
					this.Messages.DeleteSlot(i);
				}
				else if (notice.Tier > 0)
				{
					num++;
				}
			}
			else
			{
				this.Messages.DeleteSlot(i);
			}
		}
		// Reached only when the limit was hit; the layout and scroll position are then redone.
		if (num > 30)
		{
			this.UpdateVisibleLines();
			if (this.VisibleLines > 0)
			{
				this.UpdateScrollAnchor(0, 0);
			}
			this.ScrollToSelection();
		}
	}

	public void ReceiveBasicMessage(short messageId, short clanId, string senderName, string text, sbyte type, long time)
	{
		// The sender's list entry, if any, supplies the kind label used as the title.
		ItemSlot entry = ListMenu.FindEntryByNameFirst(senderName);
		string label = "";
		if (entry != null)
		{
			label = entry.GetKindLabel(entry.Mode);
		}
		// Type -1 gives rank 1 when clanId equals the player's identifier and rank 0 otherwise.
		// Type 1 is the only case that yields Slot 1, which makes an invitation. Type -3 shows the
		// hint in place of the sender and puts the sender into the title. Any other type is
		// ignored.
		switch (type)
		{
		case -1:
			if (clanId == GameScreen.Player.Identifier)
			{
				this.OnChannelMessage(messageId, text, senderName, label, 1, -1, clanId, time);
			}
			else
			{
				this.OnChannelMessage(messageId, text, senderName, label, 0, -1, clanId, time);
			}
			break;
		case 1:
			this.OnChannelMessage(messageId, text, senderName, "", 3, 1, clanId, time);
			break;
		case -2:
			this.OnChannelMessage(messageId, text, senderName, "", 2, -1, clanId, time);
			break;
		case -3:
			this.OnChannelMessage(messageId, text, Strings.TypeHereHint, senderName, 3, -1, clanId, time);
			break;
		case -4:
			this.OnChannelMessage(messageId, text, senderName, label, 5, -1, clanId, time);
			break;
		}
	}

	public override void OnBlur()
	{
		// Selects the last head row. With an empty list, ScrollOffset becomes -1 and the loop is
		// skipped.
		this.ScrollOffset = this.Messages.CountNullSafe() - 1;
		int num = this.ScrollOffset;
		while (num >= 0)
		{
			if (((TimedNotice)this.Messages.LookupAt(num)).Tier <= 0)
			{
				num--;
				continue;
			}
			this.ScrollOffset = num;
			break;
		}
		this.PruneCountedEntries();
		this.ScrollToSelection();
		this.UpdateAllEntryTimers();
	}

	public override void UpdateSlots()
	{
		this.Scroller.TickPrimary();
		if (this.Input != null)
		{
			this.Input.RefreshLayoutBack();
		}
		if (GameClient.IsPointerClicked && this.Messages.CountNullSafe() > 0 && GameClient.IsMouseInArea(this.PosX, this.PosY, this.LineWidth, this.Height))
		{
			GameClient.IsPointerClicked = false;
			// Maps the pointer to a row index. Example: MouseY 150, PosY 50, level 40 and
			// RowHeight 20 give (150 - 50 + 40) / 20 = 7.
			int num = (GameClient.MouseY - this.PosY + this.Scroller.CurrentLevel) / GameClient.RowHeight;
			if (num >= 0 && num < this.Messages.CountNullSafe())
			{
				this.ScrollOffset = num;
				this.OpenSelectedInvitation();
			}
		}
	}

	public void RemoveEntriesByIdFromZero(short messageId)
	{
		bool flag = false;
		for (int i = 0; i < this.Messages.CountNullSafe(); i++)
		{
			// Deletes the first run of rows with this id. The i-- re-checks the row that shifted
			// into place, and the loop stops at the first non-matching row after a match.
			if (((TimedNotice)this.Messages.LookupAt(i)).Flags == messageId)
			{
				this.Messages.DeleteSlot(i);
				i--;
				flag = true;
			}
			else if (flag)
			{
				break;
			}
		}
		int num = this.Height;
		if (this.Input != null)
		{
			num -= this.Input.Height;
		}
		// The scroll limit is total row height minus the visible height, and it is only updated
		// when positive.
		this.VisibleLines = this.Messages.CountNullSafe() * GameClient.RowHeight - num;
		if (this.VisibleLines > 0 && this.VisibleLines != this.Scroller.MaxLevel)
		{
			this.Scroller.MaxLevel = this.VisibleLines;
		}
	}

	public override void OnBoundsChanged(int posX, int posY, int lineWidth, int height, int padding, int frame)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.LineWidth = lineWidth;
		this.Height = height;
		this.Padding = padding;
		this.Frame = frame;
		// The input starts 60 to the right, beside the portrait box drawn in Render2.
		this.Input = new TextInputField(posX + 60, posY + height - TextInputField.PlatformOffsetSmall(), lineWidth - 60);
		this.Input.SetEmptyText(Strings.ChatButtonLabel);
		this.Input.SetFocus(true);
		this.UpdateScrollAnchor(0, 0);
		this.menuCommand = new Unit(Strings.MenuButtonLabel, 0, this);
		this.acceptCommand = new Unit(Strings.AcceptButtonLabel, 1, this);
		this.declineCommand = new Unit(Strings.DeclineLabel, 2, this);
		this.sendCommand = new Unit(Strings.SendButtonLabel, 3, this);
		if (!GameClient.IsTouchMode)
		{
			this.BottomOrnament = this.sendCommand;
		}
	}

	public AutoBattlePanel(string channel, sbyte mode) : base(channel, mode)
	{
	}

	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case 0:
			if (this.activeEntry != null)
			{
				ObjectList commands = new ObjectList();
				commands.PushBack(this.acceptCommand);
				commands.PushBack(this.declineCommand);
				// Action 0 comes from menuCommand and opens an accept/decline dialog for the
				// stored invitation.
				GameClient.ShowDialog(this.activeEntry.Target + Strings.WantsToTalkSuffix, commands, true);
			}
			break;
		case 1:
			GameClient.ClearOverlayState();
			if (this.activeEntry != null)
			{
				// Accept sends code 18 and decline sends code 20, each with the sender name and
				// message id.
				GameActionSender.GetInstance().SendTypedStringItem(18, this.activeEntry.Target, this.activeEntry.Priority, 0);
			}
			break;
		case 2:
			GameClient.ClearOverlayState();
			if (this.activeEntry != null)
			{
				GameActionSender.GetInstance().SendTypedStringItem(20, this.activeEntry.Target, this.activeEntry.Priority, 0);
			}
			break;
		case 3:
			this.SendPendingMessage();
			break;
		}
	}
}
