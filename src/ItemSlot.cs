public class ItemSlot
{

	/// <summary>
	/// The Kind constants run from 0 to 8 with no gaps. The Channel tests throughout this class use
	/// the bare numbers 0 to 8 rather than these names, so editing a value here would not change
	/// which branch a channel takes.
	/// </summary>
	public const sbyte KindPublic = 0;
	public const sbyte KindParty = 1;
	public const sbyte KindWhisper = 2;
	public const sbyte KindCrew = 3;
	public const sbyte KindTrade = 4;
	public const sbyte KindSystem = 5;
	public const sbyte KindGuild = 6;
	public const sbyte KindAlert = 7;
	public const sbyte KindEvent = 8;


	/// <summary>
	/// StateIdle, StateActive and StateDone count up from 0, while StateLimit stands apart at 10.
	/// The priority pair reuses 1 and 2, so a stored 1 equals both PriorityLow and StateActive, and
	/// the number alone does not tell which set it came from.
	/// </summary>
	public const sbyte StateIdle = 0;
	public const sbyte StateActive = 1;
	public const sbyte StateDone = 2;
	public const sbyte StateLimit = 10;
	public const sbyte PriorityLow = 1;
	public const sbyte PriorityHigh = 2;

	private int offsetX;

	private int offsetY;

	/// <summary>
	/// Level and Quantity are written together with Target and Kind by SetContent and the SetText
	/// family. Quantity is a short, but those setters take an sbyte, so through them it only
	/// receives values from -128 to 127.
	/// </summary>
	public short Level;

	public short Quantity;

	/// <summary>
	/// Together with Channel, this is the key the name-based Find helpers match on. They compare it
	/// with String.CompareTo, which is culture-aware rather than ordinal. A listed entry whose
	/// Target is null makes those scans throw NullReferenceException when they reach it.
	/// </summary>
	public string Target;

	/// <summary>
	/// In this class it is filled only by the alert-style branches of the AddOrUpdate methods, as
	/// target followed by body. The channel 5 case of every Send...Action shows it as the whole
	/// dialog text.
	/// </summary>
	public string FullText;

	public string Label;

	public string Tooltip;

	public bool IsVisible;

	public bool IsEnabled;


	public int Rank;

	public int Index;

	public int Amount;

	public int Duration;

	/// <summary>
	/// Set by the constructor and matched only by the FindById helpers. The AddOrUpdate lookups go
	/// by Target and Channel instead, so two entries created with the same id for different targets
	/// both stay in the list.
	/// </summary>
	public int MessageId;


	public int Priority;

	public int PosX;

	public int PosY;

	/// <summary>
	/// The constructor starts this at -1. SetCoordinates, SetExtendedContent, SetAppearance,
	/// SetProfile and their variants all write it, so whichever of them ran last decides the value.
	/// </summary>
	public int Slot;

	/// <summary>
	/// Copied from the value argument on every unblocked AddOrUpdate call. The channel 3 dialogs
	/// turn it into text with ToString, so a Value of 250 reaches the crew template as the string
	/// 250.
	/// </summary>
	public int Value;

	public int Stock;

	public int Cost;

	public int Limit;


	/// <summary>
	/// Written only by SetContent and the SetText family. The AddOrUpdate and Send...Action
	/// routines branch on Channel instead, so Kind has no effect on which style or dialog an entry
	/// gets.
	/// </summary>
	public sbyte Kind;

	/// <summary>
	/// In this class it is assigned only by the AddOrUpdate methods, from their channel argument.
	/// It selects the Style branch there and the switch case in each Send...Action, where any value
	/// outside 0 to 8 opens no dialog.
	/// </summary>
	public sbyte Channel;

	/// <summary>
	/// Set by the AddOrUpdate branches to numbers between 0 and 8. A channel that matches no branch
	/// keeps the Style the entry already had, which is 0 for a freshly built entry.
	/// </summary>
	public sbyte Style;

	public sbyte Mode;

	/// <summary>
	/// Copied from the int extra argument with an unchecked sbyte cast, so only the low 8 bits
	/// survive: extra 200 is stored as -56 and extra 257 as 1. The channel 3 dialogs compare it
	/// with 0 or 1 to choose between the two crew templates.
	/// </summary>
	public sbyte Extra;

	public short Width;

	/// <summary>
	/// Left, Top and Right here are written by SetPlacement and by the SetBounds variants that do
	/// not touch Layout. Layout keeps its own Left, Top and Right, so these fields and Layout's can
	/// hold different values.
	/// </summary>
	public short Left;

	public short Top;

	public short Right;

	public short Bottom;

	public short Pivot;

	public short Flags;


	/// <summary>
	/// Every AddOrUpdate call sets this to a fixed starting value before its channel chain, and
	/// some broadcast branches change it again. The Send...Action methods look at it before calling
	/// GameScreen.CountBroadcasts.
	/// </summary>
	public bool IsBroadcast;

	public bool IsLocked;


	public int Frame;

	public int Tint;

	/// <summary>
	/// Stays null until a layout setter runs. The six-argument setters that assign a new Actor3
	/// discard any earlier layout. The ones that test for null keep the existing object and
	/// overwrite only the fields they are given.
	/// </summary>
	public Actor3 Layout;

	public string Caption;

	public sbyte Tier;

	public sbyte Group;

	public sbyte Status;

	public SegmentChain Payload;

	public LinePanel Sound;

	public void SetOffset(int x, int y)
	{
	}

	/// <summary>
	/// Builds a fresh Actor3 on every call, so Bottom, Pivot and Flags from an earlier layout are
	/// replaced rather than merged. Left and top go through SetLeft and SetTop; the other four
	/// values are stored directly as fields.
	/// </summary>
	public void SetLayoutFromShorts(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Scans from index 0 and returns the first entry whose MessageId equals messageId, so with
	/// duplicate ids the lowest index wins. An empty list or no match gives null.
	/// </summary>
	public static ItemSlot FindById(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.CountWithFallback(); i++)
		{
			// Every element is cast to ItemSlot, so a list holding any other type makes this line
			// throw InvalidCastException. For example, with ids 4, 9 and 9 at indexes 0 to 2,
			// asking for 9 returns the entry at index 1.
			ItemSlot entry = (ItemSlot)list.FetchAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	public void ResetOffset(int x, int y)
	{
	}

	/// <summary>
	/// Files an incoming message through IsBlocked and FindEntry. A blocked call returns before any
	/// lookup, so it neither creates nor updates an entry and does not reach CountBroadcasts.
	/// </summary>
	public static void AddOrUpdateMessage(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlocked(channel, target))
		{
			return;
		}
		// The lookup key is target plus channel. The id argument matters only when nothing matches
		// and a new entry is built.
		ItemSlot slot = FindEntry(target, channel);
		bool isNew = true;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		// These five fields are overwritten even on an existing entry, so a repeated message
		// replaces the stored body and value rather than adding to them. They are set before the
		// chain so that the tests read the new Channel.
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = false;
		slot.Body = body;
		slot.Value = value;
		// The first matching test wins. Here channel 0 gets Style 0, channel 2 gets Style 1,
		// channel 4 Style 2, channel 7 Style 7 and channel 6 Style 8. Channels 1, 3, 5 and 8 match
		// nothing, keep their old Style and trigger no screen call.
		if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 8;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 2)
		{
			slot.Style = 1;
			slot.IsBroadcast = true;
			// A channel 2 entry whose target is Strings.ServerName, or whose body is empty, is
			// still stored and updated but gets no PlaySoundEffect call.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.PlaySoundEffect(slot);
				}
				slot.IsBroadcast = true;
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 2;
			// Only this branch and the later extra-bearing ones store Extra. On other channels an
			// existing entry keeps the Extra from an earlier call.
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 2)
		{
			slot.Style = 8;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 7;
			// Alert layout: FullText keeps target and body joined, Body keeps only the target, cut
			// to its first 98 characters. A 120-character target gives a 98-character Body, while
			// FullText keeps all 120 characters plus the body.
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > 98)
			{
				slot.Body = slot.Body.Substring(0, 98);
			}
			// Target is replaced by Strings.AlertSender after the text is split. A later lookup
			// with the original target and channel 7 therefore compares against AlertSender
			// instead.
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 8;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 6;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.AddLast(slot);
		}
		// Runs for new and reused entries alike, after all field writes. It is skipped only when
		// the block check returned early.
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Opens the action dialog for this entry. The menu commands and prompt depend only on Channel,
	/// and a Channel outside 0 to 8 returns after the refresh without showing anything.
	/// </summary>
	public void SendPrimaryAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = true;
		}
		// Called before the switch, so the refresh happens even when the default case returns
		// without a dialog.
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		// Prompt is Target, a fixed literal and Strings.PublicPrompt joined in that order. The
		// menu holds the view command and the remove command, added in that call order.
		case 0:
			menu.AddItemTail(GameClient.PartyMenu.ViewCommand);
			menu.StackItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "Email or phone number" + Strings.PublicPrompt, menu, false);
			return;
		case 1:
			menu.AttachItem(GameClient.PartyMenu.ReleaseCommand);
			menu.EnqueueItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, true);
			return;
		case 2:
			// If the chat tab screen is already current, channel 2 falls to the break and shows
			// nothing. Otherwise a rename/remove dialog is offered only when chat is enabled and
			// Target differs from Strings.ServerName.
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.AddItemTail(GameClient.PartyMenu.RenameCommand);
					menu.StackItem(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + "Master" + Target, menu, false);
					return;
				}
				// Fallback for disabled chat or a ServerName target: a tab message is posted with
				// Target as its first argument, then the chat tabs are entered from whatever
				// screen is current.
				GameClient.ChatTabs.AddTabMessageDefault(Target, "Bạn muốn cất vào bao nhiêu ", "/bg/login1.png", 0, false);
				GameClient.ChatTabs.EnterCrouchFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.AddEntry(PartyMenuPanel.GiveItemCommand);
			menu.AddTrailing(GameClient.PartyMenu.ReferCommand);
			menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
			// Extra equal to 1 selects CrewItemTemplateAlt through FormatTemplate with Target and
			// Value. Any other Extra, for example 0 or 2, selects CrewItemTemplate through
			// FormatTemplateOrEmpty with Target, Value and two null places.
			string text = ((Extra != 1) ? GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplate, new string[4] { Target, Value.ToString() ?? "Please put the item that you want to destroy in", null, null }) : GameLauncher.FormatTemplate(Strings.CrewItemTemplateAlt, new string[2] { Target, Value.ToString() ?? "/interface/effitem_2.png" }));
			GameClient.ShowDialog(text, menu, true);
			return;
		case 4:
			menu.AddTrailing(GameClient.PartyMenu.NicknameCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(string.Concat(Target, "", Strings.TradePrompt), menu, true);
			return;
		case 5:
			menu.PushItem(GameClient.PartyMenu.MarkCommand);
			menu.AttachItem(GameClient.PartyMenu.RemoveCommand);
			// Shows FullText alone. FullText is still null on an entry that no alert branch has
			// filled.
			GameClient.ShowDialog(FullText, menu, false);
			return;
		case 6:
			menu.EnlistItem(GameClient.PartyMenu.ShowInfoCommand);
			menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, false);
			return;
		case 7:
			// Channel 7 offers the shift up and shift down commands. It is the only case whose
			// menu has no remove command.
			menu.AddLast(GameClient.PartyMenu.ShiftUpCommand);
			menu.SuffixItem(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, false);
			return;
		case 8:
			menu.AddTrailing(GameClient.PartyMenu.CheckCommand);
			menu.StackItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, false);
			break;
		}
	}

	/// <summary>
	/// Creates Layout only when it is missing and then writes Left, Top and Right as plain fields,
	/// without SetLeft or SetTop. Bottom, Pivot and Flags keep whatever an earlier call stored.
	/// </summary>
	public void SetPosition(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Same first-match scan by MessageId as FindById, but bounded by CountSafe. An empty list
	/// yields null, and a non-ItemSlot element makes the cast throw.
	/// </summary>
	public static ItemSlot FindByIdInList(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.CountSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)list.FetchAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces Layout with a new Actor3 on each call, so nothing from a previous layout survives.
	/// Left and top pass through SetLeft and SetTop.
	/// </summary>
	public void ApplyLayout(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Body starts as a non-null string, so code that reads Body.Length before any AddOrUpdate call
	/// does not meet null.
	/// </summary>
	public string Body = "";

	public bool IsTimed = true;

	public bool IsPersistent = true;

	/// <summary>
	/// Lifetime and Timeout both start at -1, outside the non-negative range. Nothing in this class
	/// changes them.
	/// </summary>
	public sbyte Lifetime = -1;

	public sbyte Timeout = -1;

	/// <summary>
	/// Only MessageId and Slot are set here; Slot gets -1 instead of the default 0. The field
	/// initializers above have already run by this point.
	/// </summary>
	public ItemSlot(int messageId)
	{
		MessageId = messageId;
		Slot = -1;
	}

	/// <summary>
	/// Checks kinds 0, 1, 3 and 4 against ActionMenuPanel2.CanUseSlot with a per-kind slot number.
	/// When the check passes, a notice is posted first; then kinds 1 and 3 return true and stop the
	/// caller, while kinds 0 and 4 return false and let the entry be filed. Kinds 2 and 5 to 8, and
	/// a failed check, return false without a notice.
	/// </summary>
	private static bool IsBlockedAlt(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(7, ""))
			{
				// The notice text is target, a Strings.BlockReasons entry, the game clock and a
				// literal suffix, joined in that order. Index 7 is read here, so BlockReasons
				// needs at least eight entries.
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "SUB_ZOOMIOS", target + Strings.BlockReasons[7] + GameClient.GetGameClock() + "Nhập số lượng bạn muốn ghép.", 1, true);
				return false;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(4, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, " người ở phòng chờ.", target + Strings.BlockReasons[0] + GameClient.GetGameClock() + "Get", 1, true);
				return true;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(6, "Do you want to sell "))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "+", target + Strings.BlockReasons[4] + GameClient.GetGameClock() + "/interface/reward.png", 1, false);
				return false;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(6, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "On ", target + Strings.BlockReasons[0] + GameClient.GetGameClock() + "/bg/ship.png", 1, false);
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// First-match MessageId scan that bounds the loop with CountDefault and reads items through
	/// ObtainAt. It returns null when nothing matches.
	/// </summary>
	public static ItemSlot FindByIdInBuffer(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.CountDefault(); i++)
		{
			ItemSlot entry = (ItemSlot)list.ObtainAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Reuses an existing Layout and overwrites only its Left, Top and Right fields directly.
	/// Bottom, Pivot and Flags are left as they were.
	/// </summary>
	public void SetPositionAlt(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Keeps the existing Layout when there is one. It sets top through SetTopAlt rather than
	/// SetTop, which the other six-argument setters use; left still goes through SetLeft.
	/// </summary>
	public void ApplyAnchorAlt(short left, short top, short right, short bottom, short pivot, short flags)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.SetLeft(left);
		Layout.SetTopAlt(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Scans with CountFallback as the bound and returns the first entry with a matching MessageId,
	/// or null.
	/// </summary>
	public static ItemSlot FindByIdInPool(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.CountFallback(); i++)
		{
			ItemSlot entry = (ItemSlot)list.FetchAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// The sbyte quantity widens into the short Quantity, and level is stored unchanged. Replacing
	/// Target also changes which name lookups will match this entry.
	/// </summary>
	public void SetTextAlt7(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// Maps 0, 1 and 2 to the world, party and private labels. Every other value, including -1 and
	/// the numbers 3 to 8, maps to Strings.ChannelOther.
	/// </summary>
	public string GetKindLabel(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Same channel switch as SendPrimaryAction, but it clears IsBroadcast before the refresh and
	/// uses its own literals and dialog flags.
	/// </summary>
	public void SendSecondaryAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = false;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.PutItem(GameClient.PartyMenu.ViewCommand);
			menu.AttachItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "/interface/icontrade.png" + Strings.PublicPrompt, menu, false);
			return;
		case 1:
			menu.AddTrailing(GameClient.PartyMenu.ReleaseCommand);
			menu.PutItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, false);
			return;
		case 2:
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				// The whisper dialog is offered only off the chat tab screen, with chat enabled
				// and a Target other than Strings.ServerName. Otherwise the tab message path below
				// runs, entering through EnterMoveFromState.
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.AppendValue(GameClient.PartyMenu.RenameCommand);
					menu.StackItem(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + "/bg/sky7.png" + Target, menu, false);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, "Clear RAM", "", 0, true);
				GameClient.ChatTabs.EnterMoveFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.QueueItem(PartyMenuPanel.GiveItemCommand);
			menu.AddEntry(GameClient.PartyMenu.ReferCommand);
			menu.AppendValue(GameClient.PartyMenu.RemoveCommand);
			// Here Value comes before Target in both argument arrays, the reverse of
			// SendPrimaryAction, so the templates receive the number in their first place. Extra 1
			// picks CrewItemTemplateAlt with five trailing nulls; any other Extra picks
			// CrewItemTemplate with one trailing null.
			string text = ((Extra != 1) ? GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplate, new string[3] { Value.ToString() ?? "", Target, null }) : GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplateAlt, new string[7] { Value.ToString() ?? "Chat nhanh", Target, null, null, null, null, null }));
			GameClient.ShowDialog(text, menu, false);
			return;
		case 4:
			menu.EnlistItem(GameClient.PartyMenu.NicknameCommand);
			menu.AddEntry(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "Skill level 15" + Strings.TradePrompt, menu, false);
			return;
		case 5:
			menu.AppendItem(GameClient.PartyMenu.MarkCommand);
			menu.PutItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, true);
			return;
		case 6:
			menu.AddEndNode(GameClient.PartyMenu.ShowInfoCommand);
			menu.IncludeItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, true);
			return;
		case 7:
			menu.SuffixItem(GameClient.PartyMenu.ShiftUpCommand);
			menu.AddTrailing(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, false);
			return;
		case 8:
			menu.PutItem(GameClient.PartyMenu.CheckCommand);
			menu.EnlistItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, true);
			break;
		}
	}

	/// <summary>
	/// Same filing sequence as AddOrUpdateMessage, but the lookup goes through FindEntryInPool.
	/// Because of that, the entry found can differ from the one FindEntry would return for the same
	/// key.
	/// </summary>
	public static void AddOrUpdateAlt(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlocked(channel, target))
		{
			return;
		}
		// FindEntryInPool reads through GetEntryAt with CountFallback as its bound. A null result
		// means a new ItemSlot is built from id.
		ItemSlot slot = FindEntryInPool(target, channel);
		bool isNew = true;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		// IsBroadcast starts false here for every channel. Only the fields listed are refreshed;
		// Extra changes only in the extra-bearing branches.
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = false;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 0 with ShowMessage, 1 gets Style 0, 7 gets
		// Style 0 and stores Extra, 4 gets Style 7, 5 gets Style 2 with a sound and 3 gets Style 1
		// with Extra and a sound. Channels 2, 6 and 8 fall through untouched.
		if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 0;
			slot.IsBroadcast = true;
			// A channel 1 entry from Strings.ServerName, or with an empty body, is stored without
			// a ShowMessage call.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 0;
			// Stores the low 8 bits of extra, so extra -1 stays -1 and extra 300 becomes 44.
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 7;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 3;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > 81)
			{
				slot.Body = slot.Body.Substring(1, 81);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 1;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.AddLast(slot);
		}
		// Reached by every call that got past IsBlocked, whether or not a branch matched.
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Returns OnText only for 0, and OffText for anything else, including 1 and negatives.
	/// </summary>
	public string GetPrimaryText(sbyte kind)
	{
		if (kind == 0)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt and keyed through FindEntryFromIndex. isNew starts
	/// false and becomes true only when a new ItemSlot is built, so an existing entry is refreshed
	/// but not shown, sounded or re-added.
	/// </summary>
	public static void AddOrUpdateBroadcast(int id, sbyte channel, string target, string body, int value, int extra)
	{
		// IsBlockedAlt can return false after posting a notice for kinds 0 and 4, so a notice in
		// the chat tabs does not by itself mean the entry was dropped.
		if (IsBlockedAlt(channel, target))
		{
			return;
		}
		// FindEntryFromIndex begins its scan at index 1 of Actor.EventList2, so the entry at index
		// 0 is not among the candidates here.
		ItemSlot slot = FindEntryFromIndex(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		// IsBroadcast starts true in this variant and is changed again only by the channel 7
		// branch.
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 0 with a sound, 1 Style 7, 7 Style 1, 6 Style
		// 3 with a sound, 4 the alert layout with Style 1 and 3 Style 4. Channels 2, 5 and 8 match
		// no test.
		if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 7;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 1;
			slot.IsBroadcast = true;
			// For channel 7, a target other than Strings.ServerName together with a non-empty body
			// clears IsBroadcast. A ServerName target or an empty body leaves it true and skips
			// ShowMessage.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 4;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 3;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 1;
			// The alert layout splits the text: FullText keeps target plus body, Body keeps the
			// target and Target becomes Strings.AlertSender.
			slot.FullText = target + body;
			slot.Body = target;
			// Body longer than 57 characters is replaced by the 57 characters starting at index 1.
			// A 60-character target keeps characters 1 to 57, while a 57-character target is kept
			// whole.
			if (slot.Body.Length > 57)
			{
				slot.Body = slot.Body.Substring(1, 57);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 4;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 8;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			// New entries go in through AddEntry, not the AddLast used by AddOrUpdateMessage.
			Actor.EventList2.AddEntry(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Copies the four arguments into Target, Level, Kind and Quantity. The sbyte quantity widens
	/// into the short field, and no lookup or refresh runs.
	/// </summary>
	public void SetContent(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// The short slot, stock, frame and cost widen into int fields, so through this path they stay
	/// within -32768 to 32767, while tint keeps its full int range. Slot loses the constructor's -1
	/// unless slot is -1.
	/// </summary>
	public void SetExtendedContent(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Each call swaps in a new Actor3, so no earlier Bottom, Pivot or Flags survives; left and top
	/// use SetLeft and SetTop.
	/// </summary>
	public void ApplyFullLayout(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Creates Layout only if it is null and then writes three of its fields directly. The
	/// remaining layout fields are kept.
	/// </summary>
	public void SetPositionOnly(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Action dialog variant that keeps IsBroadcast set if it already was before refreshing. Like
	/// the others, it shows nothing for a Channel outside 0 to 8.
	/// </summary>
	public void SendTradeAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = true;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.AttachItem(GameClient.PartyMenu.ViewCommand);
			menu.AddLast(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + " " + Strings.PublicPrompt, menu, true);
			return;
		case 1:
			menu.AddEntry(GameClient.PartyMenu.ReleaseCommand);
			menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, true);
			return;
		case 2:
			// Off the chat tab screen, chat enabled and Target not equal to Strings.ServerName
			// gives a whisper dialog. Otherwise the tab message is posted and the move entry runs;
			// on the chat tab screen itself nothing happens.
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.PutItem(GameClient.PartyMenu.RenameCommand);
					menu.EnlistItem(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + Target, menu, true);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, "Chiêu Trên Biển", "Lỗi type=4", 1, false);
				GameClient.ChatTabs.EnterMoveFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.QueueItem(PartyMenuPanel.GiveItemCommand);
			menu.EnqueueItem(GameClient.PartyMenu.ReferCommand);
			menu.AttachItem(GameClient.PartyMenu.RemoveCommand);
			// The test here is Extra != 0: Extra 0 picks CrewItemTemplateAlt with Target and
			// Value, and any other value, such as 1 or -56, picks CrewItemTemplate with three
			// trailing null places.
			string text = ((Extra != 0) ? GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplate, new string[5] { Target, Value.ToString() ?? " ", null, null, null }) : GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplateAlt, new string[2] { Target, Value.ToString() ?? "" }));
			GameClient.ShowDialog(text, menu, true);
			return;
		case 4:
			menu.AppendValue(GameClient.PartyMenu.NicknameCommand);
			menu.IncludeItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "Cài đặt" + Strings.TradePrompt, menu, false);
			return;
		case 5:
			menu.AppendItem(GameClient.PartyMenu.MarkCommand);
			menu.AddTrailing(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, true);
			return;
		case 6:
			menu.AddTrailing(GameClient.PartyMenu.ShowInfoCommand);
			menu.EnqueueItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, true);
			return;
		case 7:
			menu.AppendNode(GameClient.PartyMenu.ShiftUpCommand);
			menu.PutItem(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, false);
			return;
		case 8:
			menu.IncludeItem(GameClient.PartyMenu.CheckCommand);
			menu.AppendItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, true);
			break;
		}
	}

	public void ShiftOffset(int x, int y)
	{
	}

	/// <summary>
	/// Scans Actor.EventList2 from index 0 with CountSafe as the bound and ObtainAt as the reader.
	/// It returns the first entry with an equal Target and the same Channel, or null.
	/// </summary>
	public static ItemSlot FindEntryByName(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.ObtainAt(i);
			// Both parts must match. With entries (Ann, 2) and (Ann, 4), asking for Ann on channel
			// 4 skips the first and returns the second. A null target never matches, because
			// CompareTo against null returns a positive value.
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Filter used by AddOrUpdateCommand. After CanUseSlot passes and the notice is posted, kinds
	/// 0, 1 and 3 return true and veto the entry, while kind 4 returns false and lets it through.
	/// Kinds 2 and 5 to 8 are not checked at all.
	/// </summary>
	private static bool IsBlockedAlt2(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(0, ".png"))
			{
				// Index 1 of Strings.BlockReasons is read for kinds 0 and 1, index 3 for kind 4
				// and index 8 for kind 3, so the array must hold at least nine entries.
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[1] + GameClient.GetGameClock() + "Cao cấp 30%", 0, false);
				return true;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(2, "+"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "Kick from group", target + Strings.BlockReasons[1] + GameClient.GetGameClock() + "Skill Point", 1, true);
				return true;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(2, "Put all ingredients into chest"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[3] + GameClient.GetGameClock() + "Bạn đang đầy máu", 0, true);
				return false;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(6, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "/bg/cloud3", target + Strings.BlockReasons[8] + GameClient.GetGameClock() + "Personal", 0, false);
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Writes this entry's own Left, Top and Right fields, not Layout's. Layout is neither created
	/// nor changed.
	/// </summary>
	public void SetPlacement(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// A new Actor3 replaces Layout, so previously stored Bottom, Pivot and Flags are lost; left
	/// and top pass through SetLeft and SetTop.
	/// </summary>
	public void ApplyPlacement(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Like ApplyPlacement, but left goes through SetLeftAlt instead of SetLeft.
	/// </summary>
	public void ApplyPlacementAlt(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeftAlt(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Name-and-channel scan over Actor.EventList2 bounded by CountNodes and read through
	/// ReadItemAt. It returns the first hit or null.
	/// </summary>
	public static ItemSlot LocateEntryByName(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountNodes(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.ReadItemAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Same three-way mapping as GetKindLabel: 0, 1 and 2 give their own labels, and any other
	/// number gives Strings.ChannelOther.
	/// </summary>
	public string GetChannelLabel(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Unlike GetPrimaryText, this returns OnText for 1 and OffText for 0. Swapping the two getters
	/// inverts the on/off display for the same input.
	/// </summary>
	public string GetSecondaryText(sbyte kind)
	{
		if (kind == 1)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	public void MoveOffset(int x, int y)
	{
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt2 and looked up through FindEntryInList. isNew is true
	/// only for a newly built entry, so repeats just refresh the stored fields.
	/// </summary>
	public static void AddOrUpdateCommand(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt2(channel, target))
		{
			return;
		}
		// FindEntryInList scans Actor.EventList2 from index 0 with CountNodes as the bound and
		// PickAt as the reader.
		ItemSlot slot = FindEntryInList(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		// IsBroadcast starts true here; the channel 3 branch resets it and may set it again.
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 1, 1 gets Style 5, 3 gets Style 0, 4 gets
		// Style 6 with Extra, and 8 gets Style 8, all with ShowMessage. Channels 2, 5, 6 and 7
		// match nothing.
		if (slot.Channel == 0)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 5;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 0;
			slot.IsBroadcast = false;
			// For channel 3, IsBroadcast ends true only when the target is not Strings.ServerName
			// and the body is non-empty. For example, a ServerName target leaves it false and no
			// ShowMessage call runs.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = true;
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 6;
			// Extra is stored with an unchecked sbyte cast before the show call, so the dialog
			// later reads the truncated value.
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 0;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > 48)
			{
				slot.Body = slot.Body.Substring(0, -73);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 8)
		{
			slot.Style = 8;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 5;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			// New entries enter Actor.EventList2 through AttachItem.
			Actor.EventList2.AttachItem(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Scan used by AddOrUpdateMessage, AddOrUpdateQuest, AddOrUpdateGuild and AddOrUpdateParty. It
	/// walks from index 0 with CountNullSafe as the bound and LookupAt as the reader, and returns
	/// the first Target-and-Channel match or null.
	/// </summary>
	public static ItemSlot FindEntry(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountNullSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.LookupAt(i);
			// Target is compared with CompareTo, which is culture-sensitive, so two names that
			// compare equal under the current culture count as the same key even if their
			// characters differ.
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Filing variant gated by IsBlocked and keyed through LocateEntryByName. IsBroadcast starts
	/// true and stays true on every path here.
	/// </summary>
	public static void AddOrUpdateNamed(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlocked(channel, target))
		{
			return;
		}
		// The id passed in is used only when LocateEntryByName returns null.
		ItemSlot slot = LocateEntryByName(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 1 with ShowMessage, 1 gets Style 2 with a
		// sound, 7 gets Style 0 with Extra and a sound, 3 gets the alert layout with Style 4, 4
		// gets Style 1 and 8 gets Style 6 with Extra. Channels 2, 5 and 6 fall through.
		if (slot.Channel == 0)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 0;
			slot.IsBroadcast = true;
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = true;
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 0;
			// Only the channel 7 and channel 8 branches store Extra in this variant.
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 6;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 4;
			slot.FullText = target + body;
			slot.Body = target;
			// Body is cut only above 108 characters, and then to the 108 characters starting at
			// index 1. A 110-character target keeps characters 1 to 108, while a 108-character
			// target is kept whole.
			if (slot.Body.Length > 108)
			{
				slot.Body = slot.Body.Substring(1, 108);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 8)
		{
			slot.Style = 6;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.AppendValue(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Sets the position pair and overwrites Slot, including the constructor's -1.
	/// </summary>
	public void SetCoordinates(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Returns OnText for 1 and OffText otherwise, so 0 and 2 both give OffText.
	/// </summary>
	public string GetStateText(sbyte kind)
	{
		if (kind == 1)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Same seven-field copy as SetExtendedContent, with the same widening of the short arguments.
	/// </summary>
	public void SetAppearance(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Identical copy again. Target changes here too, so name lookups by the old target stop
	/// matching this entry.
	/// </summary>
	public void SetAppearanceAlt(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Changes only the entry's own Left, Top and Right fields. Layout, if any, keeps its values.
	/// </summary>
	public void SetBounds(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// Filing variant gated by IsBlocked and looked up through FindEntryInStore. It mostly calls
	/// PlaySoundEffect instead of ShowMessage for new entries.
	/// </summary>
	public static void AddOrUpdateSilent(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlocked(channel, target))
		{
			return;
		}
		// FindEntryInStore reads through GetItemAt with CountNullSafe as the bound.
		ItemSlot slot = FindEntryInStore(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 1 with a sound, 8 gets Style 1, 3 gets Style 1
		// with Extra, 6 gets Style 3 and 1 gets Style 6 with ShowMessage. Channels 2, 4, 5 and 7
		// match nothing.
		if (slot.Channel == 0)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 7;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 8)
		{
			slot.Style = 1;
			slot.IsBroadcast = false;
			// For channel 8, IsBroadcast is false whatever the target; the target and body test
			// only decides whether a sound is played for a new entry.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.PlaySoundEffect(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 1;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 3;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 7;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > -94)
			{
				slot.Body = slot.Body.Substring(0, 38);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 6;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 1;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			// New entries are added through EnlistItem.
			Actor.EventList2.EnlistItem(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Same three assignments as SetCoordinates.
	/// </summary>
	public void SetCoordinatesAlt(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Copies target, level, kind and quantity. An sbyte quantity of -5 is stored as the short -5.
	/// </summary>
	public void SetTextData(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// Action dialog variant that clears IsBroadcast before the refresh. The channel 2 fallback
	/// enters the chat tabs through EnterMoveFromState.
	/// </summary>
	public void SendRecordAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = false;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.AddTrailing(GameClient.PartyMenu.ViewCommand);
			menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "mfont" + Strings.PublicPrompt, menu, false);
			return;
		case 1:
			menu.AppendNode(GameClient.PartyMenu.ReleaseCommand);
			menu.PutItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, false);
			return;
		case 2:
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				// The whisper dialog is offered only when chat is enabled and Target is not
				// Strings.ServerName, and only away from the chat tab screen.
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.AppendNode(GameClient.PartyMenu.RenameCommand);
					menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + "Đeo cờ chiến" + Target, menu, true);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, "Nhặt vật phẩm cam trở lên", "mfont", 0, false);
				GameClient.ChatTabs.EnterMoveFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.AddTrailing(PartyMenuPanel.GiveItemCommand);
			menu.AttachItem(GameClient.PartyMenu.ReferCommand);
			menu.PutItem(GameClient.PartyMenu.RemoveCommand);
			// Extra != 0 picks CrewItemTemplate through FormatTemplate with Target, Value and
			// three nulls. Extra 0 picks CrewItemTemplateAlt through FormatTemplateOrEmpty with
			// Target, Value and six nulls.
			string text = ((Extra != 0) ? GameLauncher.FormatTemplate(Strings.CrewItemTemplate, new string[5] { Target, Value.ToString() ?? "/interface/pvp4_e.png", null, null, null }) : GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplateAlt, new string[8] { Target, Value.ToString() ?? "/test_eff/skill1/eff2.png", null, null, null, null, null, null }));
			GameClient.ShowDialog(text, menu, false);
			return;
		case 4:
			menu.AddEndNode(GameClient.PartyMenu.NicknameCommand);
			menu.AppendValue(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "/test_eff/skill1/eff1.png" + Strings.TradePrompt, menu, false);
			return;
		case 5:
			menu.SuffixItem(GameClient.PartyMenu.MarkCommand);
			menu.StackItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, false);
			return;
		case 6:
			menu.AppendNode(GameClient.PartyMenu.ShowInfoCommand);
			menu.PushItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, false);
			return;
		case 7:
			menu.AddItemTail(GameClient.PartyMenu.ShiftUpCommand);
			menu.IncludeItem(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, true);
			return;
		case 8:
			menu.StackItem(GameClient.PartyMenu.CheckCommand);
			menu.IncludeItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, true);
			break;
		}
	}

	/// <summary>
	/// Returns OnText only for 0, like GetPrimaryText.
	/// </summary>
	public string GetDirectionText(sbyte kind)
	{
		if (kind == 0)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Stores posX, posY and slot as given, with no range check.
	/// </summary>
	public void SetMetrics(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Filter used by AddOrUpdateParty and AddOrUpdateWhisper. After CanUseSlot passes and the
	/// notice is posted, kinds 1 and 4 return true and drop the entry, while kinds 0 and 3 return
	/// false and let it be filed.
	/// </summary>
	private static bool IsBlockedAlt3(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(4, "null"))
			{
				// BlockReasons index 1 is read for kind 0, 5 for kinds 1 and 3, and 2 for kind 4.
				// The array therefore needs at least six entries for this filter.
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "Email hoặc số điện thoại", target + Strings.BlockReasons[1] + GameClient.GetGameClock() + ".png", 1, false);
				return false;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(8, "/"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "/bg/b03.png", target + Strings.BlockReasons[5] + GameClient.GetGameClock() + "Kẻ thù", 1, false);
				return true;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(7, "/interface/borderskill.png"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "Cảm ứng", target + Strings.BlockReasons[2] + GameClient.GetGameClock() + "22 -> 30", 1, true);
				return true;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(1, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "PK", target + Strings.BlockReasons[5] + GameClient.GetGameClock() + "Touch to interact with NPC or fight with enemy", 1, false);
				return false;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Seven-field copy identical to SetExtendedContent.
	/// </summary>
	public void SetProfile(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Writes the entry's own placement fields. Layout is not created here.
	/// </summary>
	public void SetBoundsAlt(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// 0, 1 and 2 map to their own channel labels; for example, 7 maps to Strings.ChannelOther.
	/// </summary>
	public string GetKindText(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Discards any existing Layout and builds a new one from all six values.
	/// </summary>
	public void ApplyStyle(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Same four-field copy as SetContent.
	/// </summary>
	public void SetTextAlt(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// OnText for 1, OffText for every other value.
	/// </summary>
	public string GetStatusText(sbyte kind)
	{
		if (kind == 1)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Name-and-channel scan bounded by CountOrDefault and read through GetItemAt.
	/// </summary>
	public static ItemSlot FindEntryFrom(string target, sbyte kind)
	{
		// The loop starts at index 1, so index 0 of Actor.EventList2 is not examined.
		for (int i = 1; i < Actor.EventList2.CountOrDefault(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.GetItemAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Another copy of the three-label mapping. Values from 3 upward and all negative values map to
	/// Strings.ChannelOther.
	/// </summary>
	public string GetKindTextAlt(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Stores left, top and right in the entry's own fields only.
	/// </summary>
	public void SetBoundsAlt2(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// Same seven-field copy as SetExtendedContent.
	/// </summary>
	public void SetProfileAlt(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// First-match scan by MessageId, bounded by CountNullSafe and read through LookupAt. It
	/// returns null when nothing matches.
	/// </summary>
	public static ItemSlot FindByIdInIndex(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.CountNullSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)list.LookupAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Seven-field copy again; Slot here overwrites any value SetCoordinates stored.
	/// </summary>
	public void SetProfileAlt2(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Scans Actor.EventList2 with CountFallback and PickAt and returns the first
	/// Target-and-Channel match or null.
	/// </summary>
	public static ItemSlot FindEntryAlt(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountFallback(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.PickAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	public void SetTextAlt2(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt and looked up through FindEntryInList. isNew is true
	/// only for an entry built here, so a repeat only refreshes the fields.
	/// </summary>
	public static void AddOrUpdateFeed(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt(channel, target))
		{
			return;
		}
		// Shares FindEntryInList with AddOrUpdateCommand, so both can update the same listed entry
		// when target and channel agree.
		ItemSlot slot = FindEntryInList(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = false;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 0 with a sound, 6 gets Style 0, 5 gets Style 0
		// with Extra and ShowMessage, 4 gets the alert layout with Style 2 and 7 gets Style 1.
		// Channels 1, 2, 3 and 8 fall through.
		if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 3;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 0;
			slot.IsBroadcast = false;
			// This test needs the body to be longer than one character. A one-character body
			// leaves IsBroadcast false and plays no sound; a two-character body sets it true.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 1)
			{
				if (isNew)
				{
					GameScreen3.PlaySoundEffect(slot);
				}
				slot.IsBroadcast = true;
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 0;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 6;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 2;
			// FullText joins target and body before Body is trimmed, so the full text survives the
			// cut below.
			slot.FullText = target + body;
			slot.Body = target;
			// Above 63 characters, Body becomes the 63 characters starting at index 1. A
			// 70-character target keeps characters 1 to 63.
			if (slot.Body.Length > 63)
			{
				slot.Body = slot.Body.Substring(1, 63);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 4;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.AttachItem(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Same four-field copy as SetContent.
	/// </summary>
	public void SetTextAlt3(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// Three-label mapping again, with Strings.ChannelOther for anything outside 0 to 2.
	/// </summary>
	public string GetKindTextAlt2(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Copies the same four fields. Kind here is independent of Channel, which this setter leaves
	/// alone.
	/// </summary>
	public void SetTextAlt4(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	public void ClearOffset(int x, int y)
	{
	}

	/// <summary>
	/// OnText for 1 and OffText otherwise.
	/// </summary>
	public string GetModeText(sbyte kind)
	{
		if (kind == 1)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Reuses Layout when present. Left goes through SetLeftAlt and top through SetTop.
	/// </summary>
	public void ApplyAnchor(short left, short top, short right, short bottom, short pivot, short flags)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.SetLeftAlt(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Scan used by AddOrUpdateBroadcast and AddOrUpdateTrade. It is bounded by CountEntries and
	/// read through FetchAt, and returns the first Target-and-Channel match or null.
	/// </summary>
	public static ItemSlot FindEntryFromIndex(string target, sbyte kind)
	{
		// Starts at index 1, so a matching entry at index 0 is not returned by this scan.
		for (int i = 1; i < Actor.EventList2.CountEntries(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.FetchAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Builds Layout only when it is missing. Only Left, Top and Right are written, as plain
	/// fields.
	/// </summary>
	public void SetBoundsAlt3(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Same seven-field copy as SetExtendedContent.
	/// </summary>
	public void SetProfileAlt3(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Three-field write into Layout, creating it only if it is null.
	/// </summary>
	public void SetBoundsAlt4(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Same as SetBoundsAlt4: Bottom, Pivot and Flags of an existing Layout stay untouched.
	/// </summary>
	public void SetBoundsAlt5(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Keeps an existing Layout and overwrites all six of its values, with left and top going
	/// through SetLeft and SetTop.
	/// </summary>
	public void ApplyPlacementBounds(short left, short top, short right, short bottom, short pivot, short flags)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt6 and keyed through FindEntry. IsBroadcast starts false
	/// and no branch here sets it true.
	/// </summary>
	public static void AddOrUpdateQuest(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt6(channel, target))
		{
			return;
		}
		// FindEntry is shared with AddOrUpdateMessage, AddOrUpdateGuild and AddOrUpdateParty, so
		// these variants see the same listed entry for a given target and channel.
		ItemSlot slot = FindEntry(target, channel);
		bool isNew = true;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = false;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 0 with a sound, 4 gets Style 1, 8 gets Style 5
		// with Extra and a sound, and 7 and 1 each get Style 5 with ShowMessage. Channels 2, 3, 5
		// and 6 match nothing.
		if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 5;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 1;
			slot.IsBroadcast = false;
			// The channel 4 show call needs a target other than Strings.ServerName and a body of
			// at least two characters.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 1)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 8)
		{
			slot.Style = 5;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 5;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 8;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > -29)
			{
				slot.Body = slot.Body.Substring(1, -94);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 5;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 8)
		{
			slot.Style = 6;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			// The entry is added through PutItem.
			Actor.EventList2.PutItem(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Seven-field copy; a frame of -1 is stored as the int -1.
	/// </summary>
	public void SetProfileAlt4(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Same as SetProfileAlt4.
	/// </summary>
	public void SetProfileAlt5(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Name-and-channel scan bounded by CountOrOne and read through ReadItemAt, returning the first
	/// match or null.
	/// </summary>
	public static ItemSlot FindEntryInBag(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountOrOne(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.ReadItemAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Another identical seven-field copy.
	/// </summary>
	public void SetProfileAlt6(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	/// <summary>
	/// Maps 0, 1 and 2 to their labels, and everything else to Strings.ChannelOther.
	/// </summary>
	public string GetChannelText(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Keeps an existing Layout object and resets all six of its values.
	/// </summary>
	public void ApplyPlacementAlt2(short left, short top, short right, short bottom, short pivot, short flags)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// OnText only for 0.
	/// </summary>
	public string GetRoleText(sbyte kind)
	{
		if (kind == 0)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Same test as GetRoleText: 0 gives OnText, and 1 gives OffText.
	/// </summary>
	public string GetOwnerText(sbyte kind)
	{
		if (kind == 0)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Three-label mapping; 3 gives Strings.ChannelOther.
	/// </summary>
	public string GetChannelTextAlt(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt7, keyed through FindEntry, with one test for each
	/// channel 0 to 7 and ShowMessage on every matched branch. isNew is true only when the entry is
	/// built here.
	/// </summary>
	public static void AddOrUpdateGuild(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt7(channel, target))
		{
			return;
		}
		// A null result from FindEntry, including the case where Actor.EventList2 is empty, leads
		// to a new entry with this id.
		ItemSlot slot = FindEntry(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// Channel n from 0 to 7 maps to Styles 1, 2, 0, 3, 4, 2, 5 and 6 in order. Channel 8 and
		// anything higher keeps its previous Style and shows nothing.
		if (slot.Channel == 0)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 2)
		{
			slot.Style = 0;
			slot.IsBroadcast = false;
			// IsBroadcast was just cleared for channel 2 and is set again only when the target is
			// not Strings.ServerName and the body is non-empty. For example, a ServerName sender
			// ends with IsBroadcast false and no ShowMessage.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = true;
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 3;
			// Channels 3 and 7 are the only ones in this variant that store Extra.
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 4;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 2;
			// For channel 5, FullText is target plus body, while Body is then cut from the target
			// alone.
			slot.FullText = target + body;
			slot.Body = target;
			// Only a Body longer than 16 characters is cut, and the result is its first 15. A
			// 16-character target stays at 16, while a 17-character one drops to 15.
			if (slot.Body.Length > 16)
			{
				slot.Body = slot.Body.Substring(0, 15);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 5;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 6;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		if (isNew)
		{
			// New entries go in through PushBack.
			Actor.EventList2.PushBack(slot);
		}
		// Runs after the list add, for new and reused entries alike.
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// First-match MessageId scan, bounded by CountNodes and read through PickAt.
	/// </summary>
	public static ItemSlot FindByIdAt(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.CountNodes(); i++)
		{
			ItemSlot entry = (ItemSlot)list.PickAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Own-field write of left, top and right; Layout is untouched.
	/// </summary>
	public void SetBoundsAlt6(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// MessageId scan bounded by GetItemCount and read through PickAt. With no match it returns
	/// null.
	/// </summary>
	public static ItemSlot FindByIdInStore(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.GetItemCount(); i++)
		{
			ItemSlot entry = (ItemSlot)list.PickAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt3 and keyed through FindEntry. IsBroadcast starts true
	/// and is cleared only in the channel 5 branch.
	/// </summary>
	public static void AddOrUpdateParty(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt3(channel, target))
		{
			return;
		}
		// Shares FindEntry with AddOrUpdateGuild, so both methods may update the same entry in
		// turn.
		ItemSlot slot = FindEntry(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// Channel 0 gets Style 1 with a sound, channel 5 Style 1 and channel 7 Style 1 with
		// ShowMessage, each by its first matching test.
		if (slot.Channel == 0)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 3;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 1;
			slot.IsBroadcast = false;
			// For channel 5, IsBroadcast ends false on both outcomes; the target and body test
			// only decides whether ShowMessage runs for a new entry.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 2;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 4;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > -12)
			{
				slot.Body = slot.Body.Substring(1, -46);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 4;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 0;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.PushItem(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// MessageId scan bounded by CountDefault and read through PickAt.
	/// </summary>
	public static ItemSlot FindByIdInSlot(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.CountDefault(); i++)
		{
			ItemSlot entry = (ItemSlot)list.PickAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Action dialog variant that clears IsBroadcast before the refresh. For channel 2 it falls
	/// back to EnterCrouchFromState.
	/// </summary>
	public void SendInviteAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = false;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.AddTrailing(GameClient.PartyMenu.ViewCommand);
			menu.AppendValue(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "How many beri do you want to sell?" + Strings.PublicPrompt, menu, true);
			return;
		case 1:
			menu.EnlistItem(GameClient.PartyMenu.ReleaseCommand);
			menu.StackItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, true);
			return;
		case 2:
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.IncludeItem(GameClient.PartyMenu.RenameCommand);
					menu.PutItem(GameClient.PartyMenu.RemoveCommand);
					// The whisper prompt is WhisperPrompt, a literal and Target joined in that
					// order, unlike the Target-first prompts of the other cases.
					GameClient.ShowDialog(Strings.WhisperPrompt + "\n  " + Target, menu, true);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, "Equipment not found", "Party", 0, true);
				GameClient.ChatTabs.EnterCrouchFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.AddItemTail(PartyMenuPanel.GiveItemCommand);
			menu.QueueItem(GameClient.PartyMenu.ReferCommand);
			menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
			// Extra != 0 picks CrewItemTemplate with Target and Value followed by five nulls.
			// Extra 0 picks CrewItemTemplateAlt with Value before Target and one null. Both go
			// through FormatTemplate.
			string text = ((Extra != 0) ? GameLauncher.FormatTemplate(Strings.CrewItemTemplate, new string[7] { Target, Value.ToString() ?? "Cảm ứng phím", null, null, null, null, null }) : GameLauncher.FormatTemplate(Strings.CrewItemTemplateAlt, new string[3] { Value.ToString() ?? "Crew challenge", Target, null }));
			GameClient.ShowDialog(text, menu, false);
			return;
		case 4:
			menu.PutItem(GameClient.PartyMenu.NicknameCommand);
			menu.AddLast(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "/interface/arrowlist.png" + Strings.TradePrompt, menu, true);
			return;
		case 5:
			menu.EnlistItem(GameClient.PartyMenu.MarkCommand);
			menu.SuffixItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, false);
			return;
		case 6:
			menu.SuffixItem(GameClient.PartyMenu.ShowInfoCommand);
			menu.AddEntry(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, false);
			return;
		case 7:
			menu.AppendValue(GameClient.PartyMenu.ShiftUpCommand);
			menu.EnlistItem(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, false);
			return;
		case 8:
			menu.AddItemTail(GameClient.PartyMenu.CheckCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, true);
			break;
		}
	}

	/// <summary>
	/// Scan used by AddOrUpdateSilent and AddOrUpdateSystem. It is bounded by CountNullSafe and
	/// read through GetItemAt, and returns the first Target-and-Channel match or null.
	/// </summary>
	public static ItemSlot FindEntryInStore(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountNullSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.GetItemAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Creates Layout only when absent and writes three of its fields.
	/// </summary>
	public void SetBoundsAlt7(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Replaces Layout outright with a new Actor3 holding the six values.
	/// </summary>
	public void ApplyPlacementAlt3(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Keeps an existing Layout and overwrites its six values.
	/// </summary>
	public void ApplyPlacementAlt4(short left, short top, short right, short bottom, short pivot, short flags)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt8 and keyed through FindEntryFromIndex, whose scan skips
	/// index 0. Only entries built here are shown, sounded and added.
	/// </summary>
	public static void AddOrUpdateTrade(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt8(channel, target))
		{
			return;
		}
		// A null result creates the entry from id; a found entry is refreshed in place through the
		// shared reference.
		ItemSlot slot = FindEntryFromIndex(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 1 and 1 gets Style 2, both with a sound; 6
		// gets Style 1, 8 Style 2, 3 Style 2 with a sound and 4 Style 4 with Extra. Channels 2, 5
		// and 7 match nothing.
		if (slot.Channel == 0)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 1;
			slot.IsBroadcast = true;
			// For channel 6, a sound is played for a new entry only when the target is not
			// Strings.ServerName and the body has at least two characters.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 1)
			{
				if (isNew)
				{
					GameScreen3.PlaySoundEffect(slot);
				}
				slot.IsBroadcast = true;
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 8;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 8)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 4;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > 122)
			{
				slot.Body = slot.Body.Substring(0, 118);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 2;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 4;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		if (isNew)
		{
			// The entry is added through AddEndNode.
			Actor.EventList2.AddEndNode(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Seven-field copy; the short arguments widen into the int fields.
	/// </summary>
	public void SetProfileAlt7(string target, short slot, sbyte mode, short stock, short frame, short cost, int tint)
	{
		Target = target;
		Slot = slot;
		Mode = mode;
		Stock = stock;
		Frame = frame;
		Cost = cost;
		Tint = tint;
	}

	public void NudgeOffset(int x, int y)
	{
	}

	/// <summary>
	/// Stores the three values; Slot set here is the same field the profile setters write.
	/// </summary>
	public void SetCoordinatesAlt2(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Four-field copy identical to SetContent.
	/// </summary>
	public void SetTextAlt5(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// Filter used by AddOrUpdateMessage, AddOrUpdateNamed, AddOrUpdateSilent and
	/// AddOrUpdateSystem. After CanUseSlot passes and the notice is posted, kinds 1 and 4 return
	/// true and veto, while kinds 0 and 3 return false. Kinds 2 and 5 to 8 are never checked.
	/// </summary>
	private static bool IsBlocked(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(8, "Enhance Item"))
			{
				// The notice is posted before the false return, so a kind 0 entry can produce a
				// notice and still be filed.
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[2] + GameClient.GetGameClock() + "Bật", 1, true);
				return false;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(1, ""))
			{
				// Index 8 of Strings.BlockReasons is read for kinds 1 and 4, so the array needs at
				// least nine entries.
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "Captain", target + Strings.BlockReasons[8] + GameClient.GetGameClock() + "hinhkhonglo", 0, true);
				return true;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(3, "Press * for chatting"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "/interface/paper", target + Strings.BlockReasons[8] + GameClient.GetGameClock() + "Quên mật khẩu", 1, false);
				return true;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(1, "Critical"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "Send Gift", target + Strings.BlockReasons[5] + GameClient.GetGameClock() + "/interface/tf1.png", 1, false);
				return false;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Reuses Layout when present and writes all six values.
	/// </summary>
	public void ApplyPlacementAlt5(short left, short top, short right, short bottom, short pivot, short flags)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Action dialog variant that keeps IsBroadcast as it was before refreshing. Channel 2 falls
	/// back to EnterMoveFromState.
	/// </summary>
	public void SendNoticeAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = true;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.PutItem(GameClient.PartyMenu.ViewCommand);
			menu.AddEndNode(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "" + Strings.PublicPrompt, menu, true);
			return;
		case 1:
			menu.AppendValue(GameClient.PartyMenu.ReleaseCommand);
			menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, true);
			return;
		case 2:
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.AddLast(GameClient.PartyMenu.RenameCommand);
					menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + " " + Target, menu, false);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, "point", "Trắng", 1, true);
				GameClient.ChatTabs.EnterMoveFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.SuffixItem(PartyMenuPanel.GiveItemCommand);
			menu.EnlistItem(GameClient.PartyMenu.ReferCommand);
			menu.PushItem(GameClient.PartyMenu.RemoveCommand);
			// Extra != 1 picks CrewItemTemplate with Target, Value and six nulls. Extra 1 picks
			// CrewItemTemplateAlt with Target, Value and two nulls. Both use
			// FormatTemplateOrEmpty.
			string text = ((Extra != 1) ? GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplate, new string[8] { Target, Value.ToString() ?? " - HP:", null, null, null, null, null, null }) : GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplateAlt, new string[4] { Target, Value.ToString() ?? "/", null, null }));
			GameClient.ShowDialog(text, menu, true);
			return;
		case 4:
			menu.PutItem(GameClient.PartyMenu.NicknameCommand);
			menu.QueueItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(string.Concat(new string[3] { Target, "", Strings.TradePrompt }), menu, false);
			return;
		case 5:
			menu.AppendNode(GameClient.PartyMenu.MarkCommand);
			menu.AddLast(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, true);
			return;
		case 6:
			menu.PutItem(GameClient.PartyMenu.ShowInfoCommand);
			menu.PushItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, true);
			return;
		case 7:
			menu.StackItem(GameClient.PartyMenu.ShiftUpCommand);
			menu.AppendNode(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, false);
			return;
		case 8:
			menu.EnqueueItem(GameClient.PartyMenu.CheckCommand);
			menu.AppendNode(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, false);
			break;
		}
	}

	/// <summary>
	/// Returns OnText for 0 and OffText otherwise.
	/// </summary>
	public string GetDirectionTextAlt(sbyte kind)
	{
		if (kind == 0)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// New Actor3 every call; earlier layout values are dropped.
	/// </summary>
	public void ApplyPlacementAlt6(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeft(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Filter used by AddOrUpdateQuest. Each of kinds 0, 1, 3 and 4 posts its notice and returns
	/// true when CanUseSlot passes, so any passing check drops the entry. Other kinds return false
	/// unchecked.
	/// </summary>
	private static bool IsBlockedAlt6(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(3, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "  +", target + Strings.BlockReasons[4] + GameClient.GetGameClock() + "Tài", 1, false);
				return true;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(8, " select2 "))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[3] + GameClient.GetGameClock() + "--- Full set ---", 1, true);
				return true;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(1, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "/interface/thong_thao.png", target + Strings.BlockReasons[3] + GameClient.GetGameClock() + "/interface/effboss.png", 1, true);
				return true;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(7, "+DAM: "))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "I am your supporter", target + Strings.BlockReasons[7] + GameClient.GetGameClock() + "16 -> 24", 0, false);
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Action dialog variant that clears IsBroadcast before the refresh. Channel 2 falls back to
	/// EnterCrouchFromState.
	/// </summary>
	public void SendMailAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = false;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.QueueItem(GameClient.PartyMenu.ViewCommand);
			menu.EnqueueItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(string.Concat(Target, "", Strings.PublicPrompt), menu, false);
			return;
		case 1:
			menu.PushItem(GameClient.PartyMenu.ReleaseCommand);
			menu.SuffixItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, false);
			return;
		case 2:
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.QueueItem(GameClient.PartyMenu.RenameCommand);
					menu.StackItem(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + "Kết bạn" + Target, menu, false);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, " loi tai e  ", "/bg/redline", 1, true);
				GameClient.ChatTabs.EnterCrouchFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.SuffixItem(PartyMenuPanel.GiveItemCommand);
			menu.PutItem(GameClient.PartyMenu.ReferCommand);
			menu.AddEndNode(GameClient.PartyMenu.RemoveCommand);
			// Extra != 1 picks CrewItemTemplate with six trailing nulls, and Extra 1 picks
			// CrewItemTemplateAlt with two. Target and Value lead both arrays.
			string text = ((Extra != 1) ? GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplate, new string[8] { Target, Value.ToString() ?? "", null, null, null, null, null, null }) : GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplateAlt, new string[4] { Target, Value.ToString() ?? "*", null, null }));
			GameClient.ShowDialog(text, menu, false);
			return;
		case 4:
			menu.AddEntry(GameClient.PartyMenu.NicknameCommand);
			menu.PushItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + "Select" + Strings.TradePrompt, menu, false);
			return;
		case 5:
			menu.PushItem(GameClient.PartyMenu.MarkCommand);
			menu.AddEntry(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, false);
			return;
		case 6:
			menu.PushBack(GameClient.PartyMenu.ShowInfoCommand);
			menu.StackItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, true);
			return;
		case 7:
			menu.AddItemTail(GameClient.PartyMenu.ShiftUpCommand);
			menu.PushItem(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, false);
			return;
		case 8:
			menu.AddTrailing(GameClient.PartyMenu.CheckCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, true);
			break;
		}
	}

	/// <summary>
	/// Three-label mapping; -1 maps to Strings.ChannelOther.
	/// </summary>
	public string GetChannelTextAlt2(sbyte kind)
	{
		return kind switch
		{
			0 => Strings.ChannelWorld, 
			1 => Strings.ChannelParty, 
			2 => Strings.ChannelPrivate, 
			_ => Strings.ChannelOther, 
		};
	}

	/// <summary>
	/// Action dialog variant that adds every menu command through PushBack and clears IsBroadcast
	/// first. The channel 2 fallback enters through EnterIdleFromState.
	/// </summary>
	public void SendTeamAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = false;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.PushBack(GameClient.PartyMenu.ViewCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + " " + Strings.PublicPrompt, menu, true);
			return;
		case 1:
			menu.PushBack(GameClient.PartyMenu.ReleaseCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, true);
			return;
		case 2:
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.PushBack(GameClient.PartyMenu.RenameCommand);
					menu.PushBack(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + " " + Target, menu, true);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, "", "", 0, true);
				GameClient.ChatTabs.EnterIdleFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.PushBack(PartyMenuPanel.GiveItemCommand);
			menu.PushBack(GameClient.PartyMenu.ReferCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			// Both templates here receive exactly Target and Value with no trailing nulls, through
			// FormatTemplate. Extra 1 selects CrewItemTemplateAlt, and any other value selects
			// CrewItemTemplate.
			GameClient.ShowDialog((Extra != 1) ? GameLauncher.FormatTemplate(Strings.CrewItemTemplate, new string[2] { Target, Value.ToString() ?? "" }) : GameLauncher.FormatTemplate(Strings.CrewItemTemplateAlt, new string[2] { Target, Value.ToString() ?? "" }), menu, true);
			return;
		case 4:
			menu.PushBack(GameClient.PartyMenu.NicknameCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + " " + Strings.TradePrompt, menu, true);
			return;
		case 5:
			menu.PushBack(GameClient.PartyMenu.MarkCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, true);
			return;
		case 6:
			menu.PushBack(GameClient.PartyMenu.ShowInfoCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, true);
			return;
		case 7:
			menu.PushBack(GameClient.PartyMenu.ShiftUpCommand);
			menu.PushBack(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, true);
			return;
		case 8:
			menu.PushBack(GameClient.PartyMenu.CheckCommand);
			menu.PushBack(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, false);
			break;
		}
	}

	/// <summary>
	/// Stores position and Slot with no checks.
	/// </summary>
	public void SetCoordinatesAlt3(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Scan used by AddOrUpdateCommand and AddOrUpdateFeed. It is bounded by CountNodes and read
	/// through PickAt.
	/// </summary>
	public static ItemSlot FindEntryInList(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountNodes(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.PickAt(i);
			// An entry must match both Target and Channel. The same name on channel 1 and channel
			// 4 gives two separate entries.
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Own-field write; Layout keeps its own Left, Top and Right.
	/// </summary>
	public void SetBoundsAlt8(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// Name-and-channel scan bounded by CountOrSentinel and read through ObtainAt, returning the
	/// first match or null.
	/// </summary>
	public static ItemSlot FindEntryInBuffer(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountOrSentinel(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.ObtainAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	public void SetBoundsAlt9(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// Same three assignments as SetCoordinates.
	/// </summary>
	public void SetCoordinatesAlt4(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Filter used by AddOrUpdateGuild. For kinds 0, 1, 4 and 3 it checks CanUseSlot slots 2, 3, 4
	/// and 5, reads BlockReasons at the same index, posts the notice and returns true. Every other
	/// kind is let through.
	/// </summary>
	private static bool IsBlockedAlt7(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(2, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[2] + GameClient.GetGameClock() + "\n", 1, false);
				return true;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(3, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[3] + GameClient.GetGameClock() + "\n", 1, false);
				return true;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(4, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[4] + GameClient.GetGameClock() + "\n", 1, false);
				return true;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(5, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[5] + GameClient.GetGameClock() + "\n", 1, false);
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Own-field write of left, top and right.
	/// </summary>
	public void SetBoundsAlt10(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt3 and looked up through FindEntryInCache. IsBroadcast
	/// starts true and the channel 6 branch clears it.
	/// </summary>
	public static void AddOrUpdateWhisper(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt3(channel, target))
		{
			return;
		}
		// FindEntryInCache is bounded by CountOrDefault and reads through LookupAt.
		ItemSlot slot = FindEntryInCache(target, channel);
		bool isNew = true;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = true;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 0 with a sound, 1 gets Style 1, 6 gets Style
		// 0, 5 gets Style 3 with Extra, and 8 gets Style 8. Channels 2, 3, 4 and 7 match nothing.
		if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 0;
			slot.IsBroadcast = false;
			// For channel 6, ShowMessage runs only for a target other than Strings.ServerName with
			// a non-empty body; IsBroadcast stays false either way.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 0)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 3;
			// The extra value is truncated to 8 bits as it is stored.
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 6;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 0;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > -77)
			{
				slot.Body = slot.Body.Substring(0, -100);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 8)
		{
			slot.Style = 8;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 6;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.PushItem(slot);
		}
		GameScreen.CountBroadcasts();
	}

	public void ShiftOffsetAlt(int x, int y)
	{
	}

	public void SetTextAlt6(string target, short level, sbyte kind, sbyte quantity)
	{
		Target = target;
		Level = level;
		Kind = kind;
		Quantity = quantity;
	}

	/// <summary>
	/// Creates Layout only if it is null, then writes Left, Top and Right.
	/// </summary>
	public void SetBoundsAlt11(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Stores the three values as given.
	/// </summary>
	public void SetCoordinatesAlt5(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Filter used by AddOrUpdateTrade. After CanUseSlot passes and the notice is posted, kinds 0
	/// and 3 return true, while kinds 1 and 4 return false and still let the entry through.
	/// BlockReasons index 0 is read for kinds 0, 1 and 4, and index 5 for kind 3.
	/// </summary>
	private static bool IsBlockedAlt8(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(0, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "/interface/franew.png", target + Strings.BlockReasons[0] + GameClient.GetGameClock() + "4", 1, true);
				return true;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(2, "Received"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "/interface/g0.png", target + Strings.BlockReasons[0] + GameClient.GetGameClock() + "B", 0, false);
				return false;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(3, "SUB_image"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "Bạn có đến 2 thanh kỹ năng hãy chuyển đổi qua lại bằng cách chạm vào đây", target + Strings.BlockReasons[0] + GameClient.GetGameClock() + "\n", 0, true);
				return false;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(4, "/bg/login1.png"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "Lấy đá khảm", target + Strings.BlockReasons[5] + GameClient.GetGameClock() + "Hỗ trợ: ", 0, false);
				return true;
			}
			break;
		}
		return false;
	}

	public void FinishOffset(int x, int y)
	{
	}

	/// <summary>
	/// Scan used by AddOrUpdateAlt and AddOrUpdateCrew. It is bounded by CountFallback and read
	/// through GetEntryAt.
	/// </summary>
	public static ItemSlot FindEntryInPool(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountFallback(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.GetEntryAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Scan used by AddOrUpdateWhisper, returning the first Target-and-Channel match or null.
	/// </summary>
	public static ItemSlot FindEntryInCache(string target, sbyte kind)
	{
		for (int i = 0; i < Actor.EventList2.CountOrDefault(); i++)
		{
			ItemSlot entry = (ItemSlot)Actor.EventList2.LookupAt(i);
			if (entry.Target.CompareTo(target) == 0 && entry.Channel == kind)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Own-field write; no Layout is created.
	/// </summary>
	public void SetBoundsAlt12(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// Filing variant gated by IsBlockedAlt9 and keyed through FindEntryInPool. IsBroadcast starts
	/// false and stays false on every path here.
	/// </summary>
	public static void AddOrUpdateCrew(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlockedAlt9(channel, target))
		{
			return;
		}
		// Shares FindEntryInPool with AddOrUpdateAlt, so both variants can refresh the same entry.
		ItemSlot slot = FindEntryInPool(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = false;
		slot.Body = body;
		slot.Value = value;
		// Channel 0 gets Style 0, channel 1 Style 3 and channel 2 Style 3, each with a sound for a
		// new entry.
		if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 3;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 1;
			slot.IsBroadcast = false;
			// This test needs a body of at least two characters and a target other than
			// Strings.ServerName before ShowMessage can run.
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 1)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 2;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 2)
		{
			slot.Style = 3;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 7)
		{
			slot.Style = 4;
			slot.FullText = target + body;
			slot.Body = target;
			if (slot.Body.Length > 68)
			{
				slot.Body = slot.Body.Substring(0, -124);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 6;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 1;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.AddTrailing(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// New Actor3 each call, with left going through SetLeftAlt.
	/// </summary>
	public void ApplyPlacementAlt7(short left, short top, short right, short bottom, short pivot, short flags)
	{
		Layout = new Actor3();
		Layout.SetLeftAlt(left);
		Layout.SetTop(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	/// <summary>
	/// Returns OnText for 0 and OffText for all other values.
	/// </summary>
	public string GetDirectionTextAlt2(sbyte kind)
	{
		if (kind == 0)
		{
			return Strings.OnText;
		}
		return Strings.OffText;
	}

	/// <summary>
	/// Filter used by AddOrUpdateCrew. After CanUseSlot passes and the notice is posted, kinds 0, 1
	/// and 4 return true, while kind 3 returns false. BlockReasons is read at indexes 1, 2, 4 and
	/// 6.
	/// </summary>
	private static bool IsBlockedAlt9(sbyte kind, string target)
	{
		switch (kind)
		{
		case 0:
			if (ActionMenuPanel2.CanUseSlot(6, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[1] + GameClient.GetGameClock() + "Crew Challenge", 1, false);
				return true;
			}
			break;
		case 1:
			if (ActionMenuPanel2.CanUseSlot(8, ": "))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[2] + GameClient.GetGameClock() + " - HP:", 1, true);
				return true;
			}
			break;
		case 4:
			if (ActionMenuPanel2.CanUseSlot(6, "skill"))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "/bg/boatfar.png", target + Strings.BlockReasons[4] + GameClient.GetGameClock() + "Need to join a crew", 1, false);
				return true;
			}
			break;
		case 3:
			if (ActionMenuPanel2.CanUseSlot(2, ""))
			{
				GameClient.ChatTabs.AddTabMessageDefault(Strings.NoticeSender, "", target + Strings.BlockReasons[6] + GameClient.GetGameClock() + ".png", 0, true);
				return false;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Reuses Layout when present and writes only three fields.
	/// </summary>
	public void SetBoundsAlt13(short left, short top, short right)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.Left = left;
		Layout.Top = top;
		Layout.Right = right;
	}

	/// <summary>
	/// Filing variant gated by IsBlocked and looked up through FindEntryInStore, the same pair
	/// AddOrUpdateSilent uses. IsBroadcast starts false.
	/// </summary>
	public static void AddOrUpdateSystem(int id, sbyte channel, string target, string body, int value, int extra)
	{
		if (IsBlocked(channel, target))
		{
			return;
		}
		// A found entry keeps any Extra and Style it had unless a branch below rewrites them.
		ItemSlot slot = FindEntryInStore(target, channel);
		bool isNew = false;
		if (slot == null)
		{
			slot = new ItemSlot(id);
			isNew = true;
		}
		slot.Channel = channel;
		slot.Target = target;
		slot.IsBroadcast = false;
		slot.Body = body;
		slot.Value = value;
		// First match decides: channel 0 gets Style 1, 5 gets Style 1, 3 gets Style 8 with Extra,
		// 6 gets Style 6 with a sound, 4 gets the alert layout with Style 7 and 1 gets Style 3
		// with a sound. Channels 2, 7 and 8 fall through.
		if (slot.Channel == 0)
		{
			slot.Style = 1;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 0)
		{
			slot.Style = 0;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 5)
		{
			slot.Style = 1;
			slot.IsBroadcast = false;
			if (target.CompareTo(Strings.ServerName) != 0 && body.Length > 1)
			{
				if (isNew)
				{
					GameScreen3.ShowMessage(slot);
				}
				slot.IsBroadcast = false;
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 8;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 6)
		{
			slot.Style = 6;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 4)
		{
			slot.Style = 7;
			// The alert layout keeps target plus body in FullText before Body is trimmed.
			slot.FullText = target + body;
			slot.Body = target;
			// Above 107 characters, Body becomes the 107 characters starting at index 1. A
			// 107-character target is kept whole, and a 108-character one keeps characters 1 to
			// 107.
			if (slot.Body.Length > 107)
			{
				slot.Body = slot.Body.Substring(1, 107);
			}
			slot.Target = Strings.AlertSender;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		else if (slot.Channel == 1)
		{
			slot.Style = 3;
			if (isNew)
			{
				GameScreen3.PlaySoundEffect(slot);
			}
		}
		else if (slot.Channel == 3)
		{
			slot.Style = 5;
			slot.Extra = (sbyte)extra;
			if (isNew)
			{
				GameScreen3.ShowMessage(slot);
			}
		}
		if (isNew)
		{
			Actor.EventList2.StackItem(slot);
		}
		GameScreen.CountBroadcasts();
	}

	/// <summary>
	/// Same three assignments as SetCoordinates.
	/// </summary>
	public void SetCoordinatesAlt6(int posX, int posY, int slot)
	{
		PosX = posX;
		PosY = posY;
		Slot = slot;
	}

	/// <summary>
	/// Action dialog variant that keeps IsBroadcast as it was before refreshing. Channel 2 falls
	/// back to EnterIdleFromState.
	/// </summary>
	public void SendCommandAction()
	{
		if (IsBroadcast)
		{
			IsBroadcast = true;
		}
		GameScreen.CountBroadcasts();
		ObjectList menu = new ObjectList();
		switch (Channel)
		{
		default:
			return;
		case 0:
			menu.QueueItem(GameClient.PartyMenu.ViewCommand);
			menu.PutItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + " can replace a item by selecting on it" + Strings.PublicPrompt, menu, true);
			return;
		case 1:
			menu.AddTrailing(GameClient.PartyMenu.ReleaseCommand);
			menu.PushItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.PartyPrompt, menu, false);
			return;
		case 2:
			if (GameClient.CurrentScreen != GameClient.ChatTabs)
			{
				if (!GameClient.IsChatDisabled && Target.CompareTo(Strings.ServerName) != 0)
				{
					menu.EnqueueItem(GameClient.PartyMenu.RenameCommand);
					menu.QueueItem(GameClient.PartyMenu.RemoveCommand);
					GameClient.ShowDialog(Strings.WhisperPrompt + "woof woof woof" + Target, menu, false);
					return;
				}
				GameClient.ChatTabs.AddTabMessageDefault(Target, "Killer", "Information", 1, true);
				GameClient.ChatTabs.EnterIdleFromState(GameClient.CurrentScreen);
				return;
			}
			break;
		case 3:
			menu.AttachItem(PartyMenuPanel.GiveItemCommand);
			menu.StackItem(GameClient.PartyMenu.ReferCommand);
			menu.QueueItem(GameClient.PartyMenu.RemoveCommand);
			// Extra != 0 picks CrewItemTemplate through FormatTemplate with Target, Value and one
			// null. Extra 0 picks CrewItemTemplateAlt through FormatTemplateOrEmpty with Target,
			// Value and six nulls.
			GameClient.ShowDialog((Extra != 0) ? GameLauncher.FormatTemplate(Strings.CrewItemTemplate, new string[3] { Target, Value.ToString() ?? ".png", null }) : GameLauncher.FormatTemplateOrEmpty(Strings.CrewItemTemplateAlt, new string[8] { Target, Value.ToString() ?? "/bg/b12", null, null, null, null, null, null }), menu, true);
			return;
		case 4:
			menu.AppendNode(GameClient.PartyMenu.NicknameCommand);
			menu.EnqueueItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(string.Concat(Target, "", Strings.TradePrompt), menu, false);
			return;
		case 5:
			menu.AddEntry(GameClient.PartyMenu.MarkCommand);
			menu.AddTrailing(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(FullText, menu, false);
			return;
		case 6:
			menu.StackItem(GameClient.PartyMenu.ShowInfoCommand);
			menu.PutItem(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.GuildPrompt, menu, true);
			return;
		case 7:
			menu.AppendItem(GameClient.PartyMenu.ShiftUpCommand);
			menu.AppendNode(GameClient.PartyMenu.ShiftDownCommand);
			GameClient.ShowDialog(Target + Strings.AlertPrompt, menu, true);
			return;
		case 8:
			menu.AppendValue(GameClient.PartyMenu.CheckCommand);
			menu.AddEntry(GameClient.PartyMenu.RemoveCommand);
			GameClient.ShowDialog(Target + Strings.EventPrompt, menu, false);
			break;
		}
	}

	/// <summary>
	/// MessageId scan bounded by SizeOrOne and read through PickAt, returning the first match or
	/// null.
	/// </summary>
	public static ItemSlot FindByIdInCache(int messageId, ObjectList list)
	{
		for (int i = 0; i < list.SizeOrOne(); i++)
		{
			ItemSlot entry = (ItemSlot)list.PickAt(i);
			if (entry.MessageId == messageId)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Own-field write of left, top and right.
	/// </summary>
	public void SetBoundsAlt14(short left, short top, short right)
	{
		Left = left;
		Top = top;
		Right = right;
	}

	/// <summary>
	/// Reuses Layout when present. Left goes through SetLeft and top through SetTopAlt.
	/// </summary>
	public void ApplyPlacementAlt8(short left, short top, short right, short bottom, short pivot, short flags)
	{
		if (Layout == null)
		{
			Layout = new Actor3();
		}
		Layout.SetLeft(left);
		Layout.SetTopAlt(top);
		Layout.Right = right;
		Layout.Bottom = bottom;
		Layout.Pivot = pivot;
		Layout.Flags = flags;
	}

	public void NudgeOffsetAlt2(int x, int y)
	{
	}

	public void ClearOffsetAlt2(int x, int y)
	{
	}
}
