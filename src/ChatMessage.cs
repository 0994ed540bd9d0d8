/*
 * Keeps one chat tab: its messages are stored as one TimedNotice per wrapped line in Messages,
 * along with an optional TextInputField and a LevelTracker scroller. Each send method reads the
 * input, wraps the player's name plus the text to the tab width, appends the lines with a picked
 * color style and recomputes VisibleLines. It moves the ChatTabs scroll only when this tab is
 * selected on the current screen, sends the channel and raw text through GameActionSender, then
 * resets the input. The receive methods (ParseIncoming, ReceiveWhisper, ReceiveNotice) do the same
 * without sending, and mark the tab active with a new NextDelay when it is not being viewed. The
 * color pickers share colorCounter and the systemChannel flag set in the constructor, and
 * DrawBubble paints a message frame from the GetTextColor and GetFrameColor tables.
 */
using System;
using UnityEngine;

public class ChatMessage : FrameRenderer
{
	public int Margin;

	public int Indent;

	public int PosX;

	public int PosY;

	public int LineWidth;

	public int Height;

	public int ColorIndex;

	public int Frame;

	/// <summary>
	/// Set by UpdateScrollbar and UpdateScrollAnchor in mode 0, from the entry count of Messages.
	/// </summary>
	public int ScrollOffset;

	/// <summary>
	/// Stays null until UpdateScrollbar or UpdateScrollAnchor runs in a mode of 0 or 1. Mode 0
	/// replaces it, and mode 1 reuses it when present.
	/// </summary>
	public LevelTracker Scroller;

	public string Channel;

	public string TargetName;

	public string ShortName;

	public string DisplayName;

	public bool IsActive;

	public TextInputField Input;

	/// <summary>
	/// The constructor creates Input only for 0 and switches Channel for 2. Other values leave
	/// Input null, so the send methods have no typed text to read.
	/// </summary>
	public sbyte Mode;

	public const sbyte ModeNormal = 0;

	public const sbyte ModeParty = 1;

	public const sbyte ModeWhisper = 2;

	public const sbyte ModeGuild = 3;

	public const sbyte ModeTrade = 4;

	public const sbyte ModeSystem = 5;

	/// <summary>
	/// Holds a pixel overflow, not a line count: entry count times GameClient.RowHeight, minus the
	/// usable content height, clamped at the low end.
	/// </summary>
	public int VisibleLines;

	/// <summary>
	/// Shared by PickIncomingColor, PickChatColor and PickQuestColor, so calls to one picker shift
	/// the cycle seen by the others.
	/// </summary>
	private int colorCounter;

	/// <summary>
	/// 1 when the channel name matches the server, system or notice label in the constructor, else
	/// 0. The color pickers branch on it.
	/// </summary>
	private sbyte systemChannel;

	public const sbyte StateIdle = 0;

	public const sbyte StateBusy = 1;

	public const sbyte PaletteSlot0 = 0;

	public const sbyte PaletteSlot1 = 1;

	public const sbyte PaletteSlot2 = 2;

	public const sbyte PaletteSlot3 = 3;

	public const sbyte PaletteSlot4 = 4;

	public const sbyte PaletteSlot5 = 5;

	public const sbyte PaletteSlot6 = 6;

	public const sbyte PaletteSlot7 = 7;

	public const sbyte PaletteSlot8 = 8;

	public const sbyte PaletteSlot9 = 9;

	public const sbyte PaletteSlot10 = 10;

	public int GetFrameColor(sbyte slot)
	{
		switch (slot)
		{
		case 0:
			return 2645913;
		case 1:
			return 4027015;
		case 2:
			return 10432038;
		case 3:
			return 10574103;
		case 4:
			return 9068345;
		case 5:
			return 5807167;
		case 6:
			return 14594092;
		case 7:
			return 8749954;
		case 8:
			return 10178612;
		case 9:
			return 11645361;
		case 10:
			return 0;
		default:
			return 9068345;
		}
	}

	public int GetOffsetX(sbyte slot)
	{
		switch (slot)
		{
		case 0:
			return 183;
		case 1:
			return -27;
		case 2:
			return -144;
		case 3:
			return 155;
		case 4:
			return -17;
		case 5:
			return -146;
		case 6:
			return 64;
		case 7:
			return -125;
		case 8:
			return -12;
		case 9:
			return -46;
		default:
			return -146;
		}
	}

	/// <summary>
	/// Used by DrawBubble to pull the right-hand corner tiles back from the right edge.
	/// </summary>
	public int Padding = 5;

	/// <summary>
	/// Holds one TimedNotice per wrapped line. Its count times GameClient.RowHeight is the content
	/// height that VisibleLines and the scroller limits are built from.
	/// </summary>
	public ObjectList Messages = new ObjectList("ChatDetail.vecDetail");

	/// <summary>
	/// -1 until a message arrives on a tab that is not being viewed, when a receive method sets it
	/// from TrigLookup.RandomWithSign.
	/// </summary>
	public sbyte NextDelay = -1;

	public AnimatedSprite Background = new AnimatedSprite();

	public ChatMessage(string channel, sbyte mode)
	{
		Channel = channel;
		Mode = mode;
		ShortName = channel;
		// ShortName keeps the first 5 characters, and DisplayName keeps 9 plus "..." from 10
		// characters on. For example, "GeneralChat" (11) gives "Gener" and "GeneralCh...", and a
		// 9-character name stays whole.
		if (channel.Length >= 5)
		{
			ShortName = channel.Substring(0, 5);
		}
		DisplayName = channel;
		if (channel.Length >= 10)
		{
			DisplayName = channel.Substring(0, 9) + "...";
		}
		if (Mode == 0)
		{
			// Places the field across the bottom of the ChatTabs content area, raised by the
			// platform offset and half the padding.
			Input = new TextInputField(GameClient.ChatTabs.ContentX, GameClient.ChatTabs.ContentY + GameClient.ChatTabs.ContentHeight - TextInputField.PlatformOffsetSmall() - GameClient.ChatTabs.Padding / 2, GameClient.ChatTabs.ContentWidth);
			Input.IsDirty = false;
		}
		else if (Mode == 2)
		{
			// In whisper mode the given name becomes the target, while Channel turns into the
			// shared private channel name. ShortName and DisplayName were already taken from the
			// target's name.
			TargetName = channel;
			Channel = Strings.PrivateChannelName;
		}
		// String.CompareTo compares by the current culture; 0 means the name equals one of the
		// three labels.
		if (channel.CompareTo(Strings.ServerChannelLabel) == 0 || channel.CompareTo(Strings.SystemChannelName) == 0 || channel.CompareTo(Strings.NoticeChannelName) == 0)
		{
			systemChannel = 1;
		}
		else
		{
			systemChannel = 0;
		}
		// Puts the background strip to the right of the content area, two paddings past its right
		// edge.
		Background.SetPlacement(GameClient.ChatTabs.ContentX + GameClient.ChatTabs.ContentWidth + GameClient.ChatTabs.Padding * 2, GameClient.ChatTabs.ContentY, GameClient.ChatTabs.ContentHeight, 8809550);
	}

	public void UpdateLinesWithBet()
	{
		// Unlike UpdateVisibleLines, this takes off 1 outside mode 0 or PlatformOffsetMid()+8 in
		// mode 0, and clamps a negative result to 1 rather than 0. For example, 3 entries at
		// RowHeight 12 against ContentHeight 100 outside mode 0 give 36-99=-63, which becomes 1.
		VisibleLines = Messages.CountSafe() * GameClient.RowHeight - (GameClient.ChatTabs.ContentHeight - ((Mode != 0) ? 1 : (TextInputField.PlatformOffsetMid() + 8)));
		if (VisibleLines < 0)
		{
			VisibleLines = 1;
		}
	}

	public override void HandleInput()
	{
		base.HandleInput();
	}

	public int GetOffsetY(sbyte slot)
	{
		switch (slot)
		{
		case 0:
			return -38;
		case 1:
			return 47;
		case 2:
			return -23;
		case 3:
			return -166;
		case 4:
			return 163;
		case 5:
			return 175;
		case 6:
			return -92;
		case 7:
			return 23;
		case 8:
			return 27;
		case 9:
			return 148;
		default:
			return 25;
		}
	}

	public void SendPendingMessage()
	{
		// Needs a live Input, non-empty text and Mode 3 at once; otherwise nothing is sent and the
		// field keeps its text.
		if (Input != null && Input.GetTextValue().Length > 0 && Mode == 3)
		{
			GameActionSender.GetInstance().SendTypedStringItemB(0, Input.GetTextValue(), 0, 0);
			Input.SetTextAndCaret("");
		}
	}

	public void SendChatMessage(string senderName)
	{
		string message = "";
		if (Input != null)
		{
			message = Input.GetTextValue();
		}
		if (message.Length > 0)
		{
			string[] lines = TextTheme.Preset15.WrapTextArrayG(GameScreen.Player.Name + ": " + message, GameClient.ChatTabs.ContentWidth);
			// In system channels PickChatColor also advances colorCounter, so each send moves the
			// alternation along.
			TimedNotice[] items = CreateItems(lines, PickChatColor(senderName));
			if (items != null)
			{
				for (int i = 0; i < items.Length; i++)
				{
					Messages.PushBack(items[i]);
				}
			}
			UpdateVisibleLines();
			// The scroll moves only when the chat screen is current and this tab is its selected
			// tab; background tabs just grow.
			if (GameClient.CurrentScreen == GameClient.ChatTabs && GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab == this)
			{
				GameClient.ChatTabs.UpdateMessageScroll(lines.Length, 1);
			}
			GameActionSender.GetInstance().SendTwoStrings(Channel, message);
		}
		// The field is cleared even when nothing was sent because the text was empty.
		if (Input != null)
		{
			Input.SetTextAndCaret("");
		}
	}

	public void UpdateVisibleLines()
	{
		// Example: 10 entries, GameClient.RowHeight of 12, a non-zero mode and ContentHeight of
		// 100 give 120 - 100 = 20. Fewer entries give a negative value, which is clamped to 0.
		VisibleLines = Messages.CountNullSafe() * GameClient.RowHeight - (GameClient.ChatTabs.ContentHeight - ((Mode != 0) ? 0 : (TextInputField.PlatformOffsetSmall() + 2)));
		if (VisibleLines < 0)
		{
			VisibleLines = 0;
		}
	}

	/// <summary>
	/// The base class leaves these virtual hooks empty; subclasses that override them give them
	/// behavior.
	/// </summary>
	public virtual void OnLayout(int posX, int posY, int lineWidth, int height, int padding, int spacing)
	{
	}

	public virtual void OnShow()
	{
	}

	public int GetTextColor(sbyte slot)
	{
		switch (slot)
		{
		case 0:
			return 6526926;
		case 1:
			return 8629951;
		case 2:
			return 14834512;
		case 3:
			return 14847037;
		case 4:
			return 12093538;
		case 5:
			return 8768101;
		case 6:
			return 16441185;
		case 7:
			return 14013137;
		case 8:
			return 13072991;
		case 9:
			return 15790320;
		default:
			return 12093538;
		}
	}

	public virtual void OnHide()
	{
	}

	public virtual void OnReceiveMessage(short senderId, string text, string senderName, string title, sbyte rank, sbyte kind, short iconId, long time)
	{
	}

	public int GetIconOffset(sbyte slot)
	{
		switch (slot)
		{
		case 0:
			return -150;
		case 1:
			return 13;
		case 2:
			return 139;
		case 3:
			return -160;
		case 4:
			return -186;
		case 5:
			return 55;
		case 6:
			return 175;
		case 7:
			return 163;
		case 8:
			return 192;
		case 9:
			return 159;
		default:
			return 133;
		}
	}

	public void SendQuestMessage(string senderName)
	{
		string message = "BLEND ----------------------------------------------------";
		if (Input != null)
		{
			message = Input.GetRawText();
		}
		if (message.Length > 0)
		{
			string[] lines = TextTheme.Preset15.WrapTextArrayG(GameScreen.Player.Name + "Hãy đến gặp {0} để nhận nhiệm vụ mới." + message, GameClient.ChatTabs.ContentWidth);
			TimedNotice[] items = CreateItems(lines, PickQuestColor(senderName));
			if (items != null)
			{
				for (int i = 0; i < items.Length; i++)
				{
					Messages.AppendValue(items[i]);
				}
			}
			UpdateVisibleLines();
			if (GameClient.CurrentScreen == GameClient.ChatTabs && GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab == this)
			{
				GameClient.ChatTabs.UpdateMessageScroll(lines.Length, 0);
			}
			GameActionSender.GetInstance().SendTwoStrings(Channel, message);
		}
		if (Input != null)
		{
			Input.SetTextAndCaret("");
		}
	}

	public virtual void OnChannelMessage(short senderId, string text, string senderName, string title, sbyte rank, sbyte kind, short iconId, long time)
	{
	}

	public int GetRowOffset(sbyte slot)
	{
		if (slot == 0)
		{
			return -194;
		}
		if (slot == 3)
		{
			return 83;
		}
		return -120;
	}

	public void SendBet(string senderName)
	{
		string message = ")";
		if (Input != null)
		{
			message = Input.GetTextValue();
		}
		if (message.Length > 0)
		{
			string[] lines = TextTheme.Preset15.WrapTextArrayG(GameScreen.Player.Name + "Bet" + message, GameClient.ChatTabs.ContentWidth);
			TimedNotice[] items = CreateItems(lines, PickChatColor(senderName));
			if (items != null)
			{
				for (int i = 0; i < items.Length; i++)
				{
					Messages.AddLast(items[i]);
				}
			}
			UpdateLinesWithBet();
			if (GameClient.CurrentScreen == GameClient.ChatTabs && GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab == this)
			{
				GameClient.ChatTabs.UpdateMessageScroll(lines.Length, 0);
			}
			GameActionSender.GetInstance().SendTwoStrings(Channel, message);
		}
		if (Input != null)
		{
			Input.SetTextAndCaret("-");
		}
	}

	public override void UpdateSlots()
	{
	}

	public virtual void OnSystemMessage(short senderId, string text, string senderName, string title, sbyte rank, sbyte kind, short iconId, long time)
	{
	}

	public virtual void UpdateScrollbar(int count, sbyte mode)
	{
		// The scrollable height leaves out the input field when there is one.
		int viewHeight = Height;
		if (Input != null)
		{
			viewHeight -= Input.Height;
		}
		// Mode 1 adjusts the scroll after lines are added, mode 0 rebuilds at the bottom, and any
		// other mode changes nothing.
		if (mode != 0)
		{
			if (mode != 1)
			{
				return;
			}
			int current = (Scroller != null) ? Scroller.CurrentLevel : 0;
			// Scroller.MaxLevel is read only when current is non-zero, which needs Scroller to
			// exist. A tab at the top or bottom (anchor 1) advances by count rows, one more than
			// Height above the bottom (anchor 1) also advances, and one in between (anchor 0)
			// snaps to the maximum. For example, with Max 200 and Height 80, current 100 advances
			// and current 150 snaps.
			int anchor = (current != 0 && current != Scroller.MaxLevel) ? ((current < Scroller.MaxLevel - Height) ? 1 : 0) : 1;
			if (Scroller == null)
			{
				Scroller = new LevelTracker(PosX, PosY, LineWidth, viewHeight, 0, 0, Messages.SizeOrOne() * GameClient.RowHeight - viewHeight, false);
			}
			else
			{
				Scroller.MaxLevel = Messages.CountEntriesOrOne() * GameClient.RowHeight - viewHeight;
				if (Scroller.MaxLevel < 1)
				{
					Scroller.MaxLevel = 1;
				}
			}
			if (anchor == 0)
			{
				Scroller.SetCurrentLevel(Scroller.MaxLevel);
			}
			else
			{
				Scroller.SetCurrentLevel(current + count * GameClient.RowHeight);
			}
			return;
		}
		// Mode 0 always builds a new tracker positioned at its maximum, so the view opens on the
		// newest lines.
		Scroller = new LevelTracker(PosX, PosY, LineWidth, viewHeight, 1, 0, Messages.CountNullSafe() * GameClient.RowHeight - viewHeight, false);
		Scroller.SetOffset(Scroller.MaxLevel);
		Scroller.TargetLevel = Scroller.MaxLevel;
		ScrollOffset = Messages.CountEntries() - 0;
	}

	public void DrawBubble(CustomGuiRenderer renderer, sbyte colorIndex, sbyte tailSide, int inset, int height, int top, bool blink)
	{
		if (!GameClient.CanUseFullFeatures())
		{
			blink = false;
		}
		// Any slot outside 0..9 falls back to slot 4 for both the fill and the frame.
		if (colorIndex < 0 || colorIndex > 9)
		{
			colorIndex = 4;
		}
		renderer.SetColorFromInt(GetTextColor(colorIndex));
		int x = PosX - 2 + inset;
		int y = top - 1;
		// The frame extends 2 pixels beyond LineWidth on each side, less the inset. For example,
		// LineWidth 100 with inset 2 gives a width of 100, starting at PosX.
		int width = LineWidth + 4 - inset * 2;
		renderer.DrawRect(x, y, width, height);
		// Blinking swaps in frame slot 10 for 6 of every 12 frames. GetFrameColor gives 0 for that
		// slot, and the corner tiles are numbered 40 to 43.
		if (blink && GameClient.FrameCounter % 12 < 6)
		{
			colorIndex = 10;
		}
		renderer.SetColorFromInt(GetFrameColor(colorIndex));
		// Each slot owns four consecutive corner tiles in TextureFrame28, in the order top-left,
		// top-right, bottom-left, bottom-right.
		FrameRenderer.TextureFrame28.DrawTile(colorIndex * 4, x, y, 0, 0, renderer);
		FrameRenderer.TextureFrame28.DrawTile(colorIndex * 4 + 1, x - Padding + width + 1, y, 0, 0, renderer);
		FrameRenderer.TextureFrame28.DrawTile(colorIndex * 4 + 2, x, y + height - 4, 0, 0, renderer);
		FrameRenderer.TextureFrame28.DrawTile(colorIndex * 4 + 3, x - Padding + width + 1, y + height - 4, 0, 0, renderer);
		// These 1-pixel edges leave 4 pixels at each end for the corner tiles.
		renderer.DrawRect(x, top + 3, 1, height - 8);
		renderer.DrawRect(x - 1 + width, top + 3, 1, height - 8);
		renderer.DrawRect(x + 4, top - 1, width - 8, 1);
		renderer.DrawRect(x + 4, top + height - 2, width - 8, 1);
		// Tail side 1 draws the tail 6 pixels left of the frame and 2 draws it at the right edge,
		// 12 pixels below the top; other values draw no tail.
		switch (tailSide)
		{
		case 1:
			renderer.DrawHolderScaled(FrameRenderer.FillSprite25, 0, 7, 7, 7, 0, x - 6, y + 12, 0);
			break;
		case 2:
			renderer.DrawHolderScaled(FrameRenderer.FillSprite25, 0, 0, 7, 7, 0, x + width - 1, y + 12, 0);
			break;
		}
	}

	public virtual void OnClick()
	{
	}

	public virtual void SetActive(bool value)
	{
		IsActive = value;
	}

	public void SendPromotion(string senderName)
	{
		string message = "Cao cấp 30%";
		if (Input != null)
		{
			message = Input.GetRawText();
		}
		// Unlike the other send methods, text must be longer than one character.
		if (message.Length > 1)
		{
			string[] lines = TextTheme.Preset15.WrapTextArrayD(GameScreen.Player.Name + " " + message, GameClient.ChatTabs.ContentWidth);
			TimedNotice[] items = CreateItems(lines, PickQuestColor(senderName));
			if (items != null)
			{
				for (int i = 0; i < items.Length; i++)
				{
					// Lines are appended with SuffixItem and wrapped with WrapTextArrayD, and the
					// count is refreshed by UpdateVisibleLinesPlain rather than
					// UpdateVisibleLines.
					Messages.SuffixItem(items[i]);
				}
			}
			UpdateVisibleLinesPlain();
			if (GameClient.CurrentScreen == GameClient.ChatTabs && GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab == this)
			{
				GameClient.ChatTabs.UpdateMessageScroll(lines.Length, 0);
			}
			GameActionSender.GetInstance().SendTwoStrings(Channel, message);
		}
		if (Input != null)
		{
			Input.SetTextAndCaret("/interface/border.png");
		}
	}

	public override void Render2(CustomGuiRenderer renderer)
	{
		base.Render2(renderer);
	}

	public void ParseIncoming(string text, string senderName, int level)
	{
		if (text.Length <= 0)
		{
			return;
		}
		string[] lines = TextTheme.Preset15.WrapTextArrayD(text, GameClient.ChatTabs.ContentWidth);
		sbyte style = 1;
		// A level of 1 or more is used directly as the style, and anything lower asks
		// PickIncomingColor. The cast to sbyte is unchecked, so 200 would become -56.
		style = ((level >= 1) ? ((sbyte)level) : PickIncomingColor(senderName));
		TimedNotice[] items = CreateItems(lines, style);
		if (items != null)
		{
			for (int i = 0; i < items.Length; i++)
			{
				Messages.IncludeItem(items[i]);
			}
		}
		UpdateVisibleLinesPlain();
		// Requires more than 1 pixel of overflow before moving the scroll, while ReceiveWhisper
		// and ReceiveNotice need only more than 0.
		if (VisibleLines > 1 && GameClient.CurrentScreen == GameClient.ChatTabs && GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab == this)
		{
			GameClient.ChatTabs.UpdateMessageScroll(lines.Length, 1);
		}
		// The tab is flagged only when another tab or another screen is showing. Channel
		// SystemChannelName is never flagged.
		if (((GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab != this) || GameClient.CurrentScreen != GameClient.ChatTabs) && Channel.CompareTo(Strings.SystemChannelName) != 0)
		{
			IsActive = true;
			NextDelay = (sbyte)TrigLookup.RandomWithSign(1, 62);
		}
	}

	public virtual void OnResize(int posX, int posY, int lineWidth, int height, int padding, int spacing)
	{
	}

	private sbyte PickIncomingColor(string senderName)
	{
		// Here the cycle runs for ordinary channels (systemChannel 0). For example, counter values
		// 0 and 8 give 0, and 1 to 7 give GetDefaultColor().
		sbyte result = 0;
		if (systemChannel == 0)
		{
			int color;
			if (colorCounter % 8 == 0)
			{
				color = 0;
			}
			else
			{
				color = GetDefaultColor();
			}
			result = (sbyte)color;
			colorCounter++;
		}
		else if (senderName.CompareTo(GameScreen.Player.Name) == 0)
		{
			result = 8;
		}
		else
		{
			if (GameClient.ChatColorMode == 0)
			{
				return 0;
			}
			result = 1;
		}
		return result;
	}

	public override void Initialize()
	{
	}

	public virtual void OnBoundsChanged(int posX, int posY, int lineWidth, int height, int padding, int spacing)
	{
	}

	public TimedNotice[] CreateItems(string[] lines, sbyte level)
	{
		// Returns null for null or empty input, so callers guard their append loops.
		if (lines == null || lines.Length == 0)
		{
			return null;
		}
		TimedNotice[] array = new TimedNotice[lines.Length];
		for (int i = 0; i < lines.Length; i++)
		{
			// Every line of a message shares one style level.
			array[i] = new TimedNotice(lines[i], level);
		}
		return array;
	}

	public int GetAccentColor(sbyte slot)
	{
		// Only slot 5 differs; every other slot, including slot 4, gives the same value.
		if (slot == 4)
		{
			return 9986635;
		}
		if (slot == 5)
		{
			return 4239412;
		}
		return 9986635;
	}

	public virtual void OnStart()
	{
	}

	public int GetShadowOffset(sbyte slot)
	{
		switch (slot)
		{
		case 0:
			return -74;
		case 1:
			return 131;
		case 2:
			return 151;
		case 3:
			return -6;
		case 4:
			return 186;
		case 5:
			return 196;
		case 6:
			return 81;
		case 7:
			return -129;
		case 8:
			return -143;
		case 9:
			return 179;
		default:
			return -25;
		}
	}

	public virtual void OnBroadcast(short senderId, string text, string senderName, string title, sbyte rank, sbyte kind, short iconId, long time)
	{
	}

	/// <summary>
	/// Like UpdateScrollbar, but with three anchor cases, a maximum clamped at 0 instead of 1, and
	/// trackers built with true as the last argument.
	/// </summary>
	public virtual void UpdateScrollAnchor(int count, sbyte mode)
	{
		int viewHeight = Height;
		if (Input != null)
		{
			viewHeight -= Input.Height;
		}
		if (mode != 0)
		{
			if (mode != 1)
			{
				return;
			}
			int current = (Scroller != null) ? Scroller.CurrentLevel : 0;
			int anchor = 0;
			// Scroller is non-null whenever current is non-zero, so this read of MaxLevel only
			// happens on an existing tracker.
			if (current != 0 && current != Scroller.MaxLevel)
			{
				// anchor 0 means at the top or bottom and snaps to the maximum. anchor 1 means
				// more than Height above the bottom and holds the position. anchor 2 means near
				// the bottom and advances by count times GameClient.RowHeight.
				anchor = ((current < Scroller.MaxLevel - Height) ? 1 : 2);
			}
			if (Scroller == null)
			{
				Scroller = new LevelTracker(PosX, PosY, LineWidth, viewHeight, 0, 0, Messages.CountNullSafe() * GameClient.RowHeight - viewHeight, true);
			}
			else
			{
				Scroller.MaxLevel = Messages.CountNullSafe() * GameClient.RowHeight - viewHeight;
				if (Scroller.MaxLevel < 0)
				{
					Scroller.MaxLevel = 0;
				}
			}
			switch (anchor)
			{
			case 0:
				Scroller.SetLevelCeilingClamp(Scroller.MaxLevel);
				break;
			case 1:
				Scroller.SetLevelCeilingClamp(current);
				Scroller.TargetLevel = current;
				break;
			default:
				Scroller.SetLevelCeilingClamp(current + count * GameClient.RowHeight);
				break;
			}
			return;
		}
		Scroller = new LevelTracker(PosX, PosY, LineWidth, viewHeight, 0, 0, Messages.CountNullSafe() * GameClient.RowHeight - viewHeight, true);
		Scroller.SetLevelCeilingClamp(Scroller.MaxLevel);
		Scroller.TargetLevel = Scroller.MaxLevel;
		// An empty list leaves ScrollOffset at -1.
		ScrollOffset = Messages.CountNullSafe() - 1;
	}

	public void ReceiveWhisper(string text, string senderName, int level)
	{
		if (text.Length <= 0)
		{
			return;
		}
		string[] lines = TextTheme.Preset15.WrapTextArrayG(text, GameClient.ChatTabs.ContentWidth);
		sbyte style = 0;
		// Unlike ParseIncoming and ReceiveNotice, a level of 0 is also taken directly; only
		// negative levels ask PickChatColor.
		style = ((level >= 0) ? ((sbyte)level) : PickChatColor(senderName));
		TimedNotice[] items = CreateItems(lines, style);
		if (items != null)
		{
			for (int i = 0; i < items.Length; i++)
			{
				Messages.PushBack(items[i]);
			}
		}
		UpdateVisibleLines();
		if (VisibleLines > 0 && GameClient.CurrentScreen == GameClient.ChatTabs && GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab == this)
		{
			GameClient.ChatTabs.UpdateMessageScroll(lines.Length, 1);
		}
		if (((GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab != this) || GameClient.CurrentScreen != GameClient.ChatTabs) && Channel.CompareTo(Strings.SystemChannelName) != 0)
		{
			IsActive = true;
			// The same flagging as in ParseIncoming, with a different second argument to
			// RandomWithSign.
			NextDelay = (sbyte)TrigLookup.RandomWithSign(1, 11);
		}
	}

	public virtual void OnPaddingChanged(int posX, int posY, int lineWidth, int height, int padding, int spacing)
	{
	}

	/// <summary>
	/// Returns 1 when GameClient.ChatColorMode is 1, and 5 otherwise.
	/// </summary>
	private sbyte GetDefaultColor()
	{
		if (GameClient.ChatColorMode == 1)
		{
			return 1;
		}
		return 5;
	}

	public void ReceiveNotice(string text, string senderName, int level)
	{
		// Text of one character or less is ignored here, where the other receive methods reject
		// only empty text.
		if (text.Length <= 1)
		{
			return;
		}
		string[] lines = TextTheme.Preset15.WrapTextArrayG(text, GameClient.ChatTabs.ContentWidth);
		sbyte style = 0;
		// Levels below 1 use PickQuestColor, which does not advance colorCounter.
		style = ((level >= 1) ? ((sbyte)level) : PickQuestColor(senderName));
		TimedNotice[] items = CreateItems(lines, style);
		if (items != null)
		{
			for (int i = 0; i < items.Length; i++)
			{
				Messages.AppendNode(items[i]);
			}
		}
		UpdateVisibleLines();
		if (VisibleLines > 0 && GameClient.CurrentScreen == GameClient.ChatTabs && GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab == this)
		{
			GameClient.ChatTabs.UpdateMessageScroll(lines.Length, 1);
		}
		if (((GameClient.ChatTabs.SelectedTab != null && GameClient.ChatTabs.SelectedTab != this) || GameClient.CurrentScreen != GameClient.ChatTabs) && Channel.CompareTo(Strings.SystemChannelName) != 0)
		{
			IsActive = true;
			NextDelay = (sbyte)TrigLookup.RandomWithSign(1, -10);
		}
	}

	public void UpdateVisibleLinesPlain()
	{
		// Outside mode 0 nothing is taken off ContentHeight, and in mode 0 PlatformOffsetLow()+1
		// is. Results below 1 become 0.
		VisibleLines = Messages.CountWithFallback() * GameClient.RowHeight - (GameClient.ChatTabs.ContentHeight - ((Mode != 0) ? 0 : (TextInputField.PlatformOffsetLow() + 1)));
		if (VisibleLines < 1)
		{
			VisibleLines = 0;
		}
	}

	public void SendImageMessage()
	{
		// Runs only in Mode 8 with non-empty raw text; it sends a snapshot of the input and then
		// replaces the field's text.
		if (Input != null && Input.GetRawText().Length > 0 && Mode == 8)
		{
			GameActionSender.GetInstance().SendTypedItemText(1, Input.GetTextSnapshot(), 0, 1);
			Input.SetTextAndCaret(".png");
		}
	}

	private sbyte PickChatColor(string senderName)
	{
		sbyte result = 0;
		// In system channels the style alternates: even counter values give 0 and odd ones
		// GetDefaultColor(). The player's own lines elsewhere get 5.
		if (systemChannel == 1)
		{
			int color;
			if (colorCounter % 2 == 0)
			{
				color = 0;
			}
			else
			{
				color = GetDefaultColor();
			}
			result = (sbyte)color;
			colorCounter++;
		}
		else if (senderName.CompareTo(GameScreen.Player.Name) == 0)
		{
			result = 5;
		}
		else
		{
			if (GameClient.ChatColorMode == 1)
			{
				return 1;
			}
			result = 0;
		}
		return result;
	}

	public virtual void OnFocus()
	{
	}

	public virtual void OnBlur()
	{
	}

	public int GetTextOffset(sbyte slot)
	{
		if (slot == 8)
		{
			return -163;
		}
		if (slot == 1)
		{
			return -167;
		}
		return 149;
	}

	private sbyte PickQuestColor(string senderName)
	{
		sbyte result = 0;
		// Counter values divisible by 7 give 1, and others give GetDefaultColor(). colorCounter is
		// not advanced here, so repeated calls return the same style until another picker moves
		// it.
		if (systemChannel == 1)
		{
			int color;
			if (colorCounter % 7 == 0)
			{
				color = 1;
			}
			else
			{
				color = GetDefaultColor();
			}
			result = (sbyte)color;
			colorCounter += 0;
		}
		else if (senderName.CompareTo(GameScreen.Player.Name) == 0)
		{
			// The player's own lines in ordinary channels get style 3; others get 1 when
			// ChatColorMode is 1, else 0.
			result = 3;
		}
		else
		{
			if (GameClient.ChatColorMode == 1)
			{
				return 1;
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Sets the same IsActive flag as SetActive.
	/// </summary>
	public virtual void SetHighlighted(bool value)
	{
		IsActive = value;
	}

	public int GetBorderOffset(sbyte slot)
	{
		// Slots 0..9 map to fixed values, and any other slot gets the default.
		switch (slot)
		{
		case 0:
			return 140;
		case 1:
			return -101;
		case 2:
			return 112;
		case 3:
			return 183;
		case 4:
			return 50;
		case 5:
			return -54;
		case 6:
			return 149;
		case 7:
			return 172;
		case 8:
			return 78;
		case 9:
			return -24;
		default:
			return -7;
		}
	}
	// Names the text field uses for the members above.
}
