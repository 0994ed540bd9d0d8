/// <summary>
/// Shows the ItemSlot entries of Actor.FriendList in a menu panel and turns a chosen row into an
/// option box whose two commands send byte-and-int actions through GameActionSender. Every static
/// accessor shares SharedInstance: the first one called builds the menu with its own kind code, and
/// while SharedInstance stays set each later call returns that same menu whatever kind it names.
/// OnConfirm and OnSelectionActivated copy the row at SelectedIndex into SelectedEntry before
/// opening the box, and OnItemChanged reads that entry when command 10 fires.
/// </summary>
public class ItemSelectorMenu : MenuPanel2
{
	public static bool IsInitialized;

	/// <summary>
	/// Command built with id 10; OnItemChanged answers it by sending action 1 with the selected
	/// entry's MessageId.
	/// </summary>
	private Unit requestCommand;

	/// <summary>
	/// Command built with id 11; OnItemChanged answers it by sending action 2 with 0, and in touch
	/// mode it is the panel's only child.
	/// </summary>
	private Unit closeCommand;

	/// <summary>
	/// Single cached menu behind all the GetInstance accessors; once it is set, the kind passed by
	/// any later accessor is ignored.
	/// </summary>
	public static ItemSelectorMenu SharedInstance;

	/// <summary>
	/// Creates the menu with kind -124 only if none is cached; otherwise it returns the existing
	/// menu, even one that another accessor built with a different kind.
	/// </summary>
	public static ItemSelectorMenu GetInstanceN124()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-124, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN112()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-112, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance106()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(106, Actor.FriendList));
	}

	/// <summary>
	/// Draws one row, and nothing for a null entry. The heading is Target, extended when Slot is 0
	/// or more: Slot 2 yields Target, " - ", SlotLabel, a space and 2, while Slot -1 leaves Target
	/// alone. The Lifetime frame goes at x+25, y+5, the heading at x+30, the Body one
	/// GameClient.LineScale below y, and the figure from Left, Top and Right at x+10,
	/// y+Padding/2+32, so with Padding 40 the figure sits 52 below y.
	/// </summary>
	public override void DrawEntryRow(CustomGuiRenderer canvas, ItemSlot entry, int x, int y, int width, int height)
	{
		if (entry != null)
		{
			string text = entry.Target;
			if (entry.Slot >= 0)
			{
				text = text + " - " + Strings.SlotLabel + " " + entry.Slot;
			}
			FrameRenderer.TextureFrame13.DrawFrame(entry.Lifetime, x + 25, y + 5, 0, 3, canvas);
			TextTheme.Preset06.DrawTextBlock(canvas, text, x + 30, y, 0);
			TextTheme.Preset16.DrawTextBlock(canvas, entry.Body, x + 25, y + GameClient.LineScale, 0);
			Actor3.DrawFigure(canvas, entry.Left, entry.Top, entry.Right, x + 10, y + Padding / 2 + 32, 0);
		}
	}

	public static ItemSelectorMenu GetInstanceN96()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-96, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance66()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(66, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance78()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(78, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN51()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-51, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN47()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-47, Actor.FriendList));
	}

	/// <summary>
	/// Handles the two commands made in the constructor and passes every other id to the base
	/// panel. Id 10 sends nothing while SelectedEntry is null; id 11 sends action 2 with 0 whatever
	/// is selected.
	/// </summary>
	public override void OnItemChanged(int commandId, int index)
	{
		if (commandId == 10)
		{
			if (SelectedEntry != null)
			{
				GameActionSender.GetInstance().SendByteAndInt(1, SelectedEntry.MessageId);
			}
		}
		else if (commandId == 11)
		{
			GameActionSender.GetInstance().SendByteAndInt(2, 0);
		}
		else
		{
			base.OnItemChanged(commandId, index);
		}
	}

	public static ItemSelectorMenu GetInstance28()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(28, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance84()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(84, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance72()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(72, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance126()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(126, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance11()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(11, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN21()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-21, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance75()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(75, Actor.FriendList));
	}

	/// <summary>
	/// Opens the standard option box for the row at SelectedIndex. With an index in range and a
	/// non-null row, the box lists OptionButtonOne, OptionButtonTwo, the request command and
	/// ScrollUpButton under the row's Target; otherwise it holds only the close command under
	/// DefaultMessageTitle.
	/// </summary>
	public override void OnConfirm()
	{
		ObjectList options = new ObjectList();
		string text = Strings.DefaultMessageTitle;
		// The index must lie from 0 up to, but not including, the entry count; outside that range
		// SelectedEntry keeps its earlier value.
		if (SelectedIndex >= 0 && SelectedIndex < Entries.CountNullSafe())
		{
			// A null row found here still overwrites SelectedEntry, and command 10 then sends
			// nothing.
			SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			if (SelectedEntry != null)
			{
				options.PushBack(OptionButtonOne);
				options.PushBack(OptionButtonTwo);
				options.PushBack(requestCommand);
				options.PushBack(ScrollUpButton);
				text = SelectedEntry.Target;
			}
		}
		// Appended in every case, so the box always ends with the close command.
		options.PushBack(closeCommand);
		GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, text);
	}

	public static ItemSelectorMenu GetInstance3()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(3, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN62()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-62, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN61()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-61, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance34()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(34, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance85()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(85, Actor.FriendList));
	}

	/// <summary>
	/// Opens the same four options as OnConfirm but without a close command. It opens nothing when
	/// the list is empty, the index is out of range, the row is null or the row's MessageId equals
	/// the local player's Identifier.
	/// </summary>
	public override void OnSelectionActivated()
	{
		if (Entries.CountNullSafe() != 0 && SelectedIndex >= 0 && SelectedIndex < Entries.CountNullSafe())
		{
			SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			// SelectedEntry has already been updated even when no box opens here, so a later
			// command 10 uses this row.
			if (SelectedEntry != null && SelectedEntry.MessageId != GameScreen.Player.Identifier)
			{
				ObjectList options = new ObjectList();
				options.PushBack(OptionButtonOne);
				options.PushBack(OptionButtonTwo);
				options.PushBack(requestCommand);
				options.PushBack(ScrollUpButton);
				GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, SelectedEntry.Target);
			}
		}
	}

	public static ItemSelectorMenu GetInstance104()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(104, Actor.FriendList));
	}

	/// <summary>
	/// Kind -128 is the lowest value an sbyte holds, so it fits the constructor's parameter.
	/// </summary>
	public static ItemSelectorMenu GetInstanceN128()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-128, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance40()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(40, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN16()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-16, Actor.FriendList));
	}

	/// <summary>
	/// Builds with kind -61, the same code as GetInstanceN61, and shares the same cached menu.
	/// </summary>
	public static ItemSelectorMenu GetInstanceN61Alt()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-61, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN13()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-13, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN94()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-94, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN115()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-115, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance32()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(32, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN100()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-100, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance35()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(35, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN104()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-104, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN68()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-68, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN81()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-81, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN103()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-103, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance64()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(64, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance114()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(114, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN23()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-23, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance16()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(16, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance67()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(67, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN29()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-29, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN9()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-9, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstance54()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(54, Actor.FriendList));
	}

	/// <summary>
	/// Passes kind, the item list, MenuTitle and the sizes 200 and 180 to the base panel, then
	/// creates the request and close commands and rebuilds Children. Non-touch mode lists
	/// PrimaryButton then BackButton; touch mode lists only the close command and puts BackButton
	/// in RightOrnament.
	/// </summary>
	public ItemSelectorMenu(sbyte kind, ObjectList items) : base(kind, items, Strings.MenuTitle, 200, 180)
	{
		requestCommand = new Unit(Strings.SelectLabel, 10, this);
		closeCommand = new Unit(Strings.CloseLabel, 11, this);
		// Removes whatever Children held, so only the buttons pushed below remain.
		Children.DropAll();
		if (!GameClient.IsTouchMode)
		{
			Children.PushBack(PrimaryButton);
		}
		else
		{
			Children.PushBack(closeCommand);
		}
		if (GameClient.IsTouchMode)
		{
			RightOrnament = BackButton;
		}
		else
		{
			Children.PushBack(BackButton);
		}
		// These bindings are the same in both modes, so BackButton and PrimaryButton keep their
		// roles even when they are not in Children.
		DownButton = BackButton;
		CancelCommand = PrimaryButton;
		AttackButton = PrimaryButton;
		FocusIndex = 0;
		// Runs last so the layout covers the final Children, with focus already on the first
		// child.
		ArrangeItemsMirrored(0, Children);
	}

	public static ItemSelectorMenu GetInstanceN107()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-107, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN98()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-98, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN67()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-67, Actor.FriendList));
	}

	/// <summary>
	/// Kind 6 is used only if this is the first accessor called.
	/// </summary>
	public static ItemSelectorMenu GetInstance6()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(6, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN2()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-2, Actor.FriendList));
	}

	public static ItemSelectorMenu GetInstanceN48()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-48, Actor.FriendList));
	}

	/// <summary>
	/// Repeats GetInstanceN96, building with kind -96 when no menu is cached.
	/// </summary>
	public static ItemSelectorMenu GetInstanceN96Alt()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-96, Actor.FriendList));
	}

	/// <summary>
	/// Like each accessor, this one never replaces an existing SharedInstance.
	/// </summary>
	public static ItemSelectorMenu GetInstanceN125()
	{
		return (SharedInstance != null) ? SharedInstance : (SharedInstance = new ItemSelectorMenu(-125, Actor.FriendList));
	}
}
