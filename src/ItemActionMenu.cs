/*
 * Lists ItemSlot entries taken from Actor.ActiveObjects and draws each row as a label, an item
 * icon and a map-and-area line. Selecting or confirming an entry opens a menu of commands. Those
 * commands are Unit objects built in the constructor with ids 3, 7, 8, 9 and 10. OnItemChanged
 * maps those ids to GameActionSender requests, a chat tab or an item window, and passes any other
 * id to the base class. Which commands appear depends on the player's own slot Kind and on
 * GameClient.IsLimitedMode. Initialize periodically copies the positions of actors onto their
 * matching slots.
 */
using UnityEngine;

/// <summary>
/// A menu panel over ItemSlot entries; the layout kind and entry list go to MenuPanel2 together
/// with a fixed title and two values of 180.
/// </summary>
public class ItemActionMenu : MenuPanel2
{
	/// <summary>
	/// Draws one row: the label at y, the item slot at y + 12, and the map-and-area line at y + 19,
	/// indented by Spacing.
	/// </summary>
	public override void DrawEntryRow(CustomGuiRenderer renderer, ItemSlot entry, int x, int y, int focus, int width)
	{
		string text = entry.Target;
		// A negative Slot adds nothing to the label; otherwise the number is appended, so target
		// "A" with Slot 2 gives "A - 2".
		if (entry.Slot >= 0)
		{
			text = text + " - " + entry.Slot.ToString();
		}
		// Focus 0 draws the label through FrameRenderer.DrawDoubleTile; any other focus value uses
		// the Preset03 text style.
		if (focus == 0)
		{
			FrameRenderer.DrawDoubleTile(renderer, text, x, y, 0, 0, 7);
		}
		else
		{
			TextTheme.Preset03.DrawTextBlock(renderer, text, x, y, 0);
		}
		GameScreen3.DrawItemSlot(renderer, 1, entry.PosX, entry.PosY, x, y + 12, 0, 6, 66, -1, false, 0, false, 0, 1L);
		// Quantity is narrowed to sbyte before formatting, so only values from -128 to 127 pass
		// through unchanged; 200, for example, arrives as -56.
		TextTheme.Preset16.DrawTextBlock(renderer, TileMap.GetMapNameOrEmpty(entry.Level) + " " + Strings.AreaLabel + " " + TileMap.FormatQuantity((sbyte)entry.Quantity).ToString(), x + Spacing, y + 19, 0);
	}

	public override void OnSelectionActivated()
	{
		// An empty entry list leaves SelectedEntry as it was and opens no menu.
		if (Entries.CountNullSafe() == 0)
		{
			return;
		}
		// The highlighted entry is kept in SelectedEntry so that command id 3 in OnItemChanged can
		// read its MessageId later.
		this.SelectedEntry = (ItemSlot)Entries.LookupAt(this.SelectedIndex);
		// The player's own entry opens nothing here; only other characters' entries get this menu.
		if (this.SelectedEntry != null && this.SelectedEntry.MessageId != GameScreen.Player.CharacterId)
		{
			ObjectList options = new ObjectList();
			// The player's own slot is looked up only to read its Kind. If it is not in
			// Actor.ActiveObjects, Kind stays 1.
			ItemSlot playerSlot = ItemSlot.FindByIdInIndex(GameScreen.Player.CharacterId, Actor.ActiveObjects);
			sbyte kind = 1;
			if (playerSlot != null)
			{
				kind = playerSlot.Kind;
			}
			options.PushBack(this.OptionButtonOne);
			options.PushBack(this.OptionButtonTwo);
			options.PushBack(this.OptionButtonThree);
			// Only Kind 1 adds the request command (id 3), placed after the three inherited option
			// buttons.
			if (kind == 1)
			{
				options.PushBack(this.sendToSelectedCommand);
			}
			// The options open in the default message box together with the selected entry's
			// Target text.
			GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, SelectedEntry.Target);
		}
	}

	public override void OnItemChanged(int commandId, int argument)
	{
		switch (commandId)
		{
		// Id 3 sends 2 with the selected entry's MessageId narrowed to short; with no selection,
		// nothing is sent.
		case 3:
		{
			if (SelectedEntry != null)
			{
				GameActionSender.GetInstance().SendSwitchSbyte(2, (short)SelectedEntry.MessageId);
			}
			break;
		}
		// Ids 7 and 8 act on the player's own CharacterId rather than on the selection; they
		// differ only in the first argument, 2 or 3.
		case 7:
		{
			GameActionSender.GetInstance().SendSwitchSbyte(2, GameScreen.Player.CharacterId);
			break;
		}
		case 8:
		{
			GameActionSender.GetInstance().SendSwitchSbyte(3, GameScreen.Player.CharacterId);
			break;
		}
		// Id 9 adds a chat tab labelled with the target noun and passes the shared menu to
		// EnterIdleFromState. Calling GetSharedInstance25 creates that menu if it does not exist
		// yet.
		case 9:
		{
			GameClient.ChatTabs.AddTabMessageDefault(Strings.TargetNoun, "", "", 0, true);
			GameClient.ChatTabs.EnterIdleFromState(GetSharedInstance25());
			break;
		}
		case 10:
		{
			// Id 10 builds a fresh window listing the player's items and sets it as the overlay
			// dialog.
			MessageWindow window = new MessageWindow();
			window.ShowItemMenu(GameScreen.Player.Items);
			GameClient.SetOverlayDialog(window);
			break;
		}
		// Any other id is handled by MenuPanel2.
		default:
			base.OnItemChanged(commandId, argument);
			break;
		}
	}

	/// <summary>
	/// Confirming works for any entry, including the player's own. The menu always starts with ids
	/// 7, 9 and 10.
	/// </summary>
	public override void OnConfirm()
	{
		if (Entries.CountNullSafe() == 0)
		{
			return;
		}
		this.SelectedEntry = (ItemSlot)Entries.LookupAt(this.SelectedIndex);
		if (this.SelectedEntry != null)
		{
			ObjectList options = new ObjectList();
			options.PushBack(this.sendOwnCommand);
			options.PushBack(this.inputCommand);
			options.PushBack(this.showItemsCommand);
			ItemSlot playerSlot = ItemSlot.FindByIdInIndex(GameScreen.Player.CharacterId, Actor.ActiveObjects);
			sbyte kind = 1;
			if (playerSlot != null)
			{
				kind = playerSlot.Kind;
			}
			// Kind 1 adds id 8, and adds id 3 as well unless limited mode is on.
			if (kind == 1)
			{
				options.PushBack(this.sendOwnAltCommand);
				if (!GameClient.IsLimitedMode)
				{
					options.PushBack(this.sendToSelectedCommand);
				}
			}
			// Limited mode also drops the three inherited option buttons, so the shortest possible
			// menu has three commands.
			if (!GameClient.IsLimitedMode)
			{
				options.PushBack(this.OptionButtonOne);
				options.PushBack(this.OptionButtonTwo);
				options.PushBack(this.OptionButtonThree);
			}
			GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, SelectedEntry.Target);
		}
	}

	/// <summary>
	/// When full features are available, focus returns to the first row; in every case the children
	/// are laid out again.
	/// </summary>
	public override void OnRefresh()
	{
		if (GameClient.CanUseFullFeatures())
		{
			FocusIndex = 0;
		}
		this.ArrangeItemsMirrored(0, Children);
	}

	/// <summary>
	/// Each command is a Unit built from a label, a command id, 0 and this menu. The ids 3, 7, 8, 9
	/// and 10 match the cases in OnItemChanged.
	/// </summary>
	public ItemActionMenu(sbyte layoutKind, ObjectList entries) : base(layoutKind, entries, Strings.ItemMenuTitle, 180, 180)
	{
		this.sendToSelectedCommand = new Unit(Strings.RequestLabel, 3, 0, this);
		this.sendOwnCommand = new Unit(Strings.FirstVerb + " " + Strings.TargetNoun, 7, 0, this);
		this.sendOwnAltCommand = new Unit(Strings.SecondVerb + " " + Strings.TargetNoun, 8, 0, this);
		this.inputCommand = new Unit(Strings.ThirdVerb + " " + Strings.TargetNoun, 9, 0, this);
		this.showItemsCommand = new Unit(Strings.ItemsLabel, 10, 0, this);
		this.DownButton = BackButton;
		this.AttackButton = HiddenButton;
		this.CancelCommand = PrimaryButton;
	}

	/// <summary>
	/// The base setup runs on every call, but the position sync below runs only when FrameCounter
	/// is a multiple of 100, for example frames 0, 100 and 200.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		if (GameClient.FrameCounter % 100 != 0)
		{
			return;
		}
		// For each actor with Status 0, every slot whose MessageId equals that actor's CharacterId
		// takes the actor's position and Slot. The loops are nested, so the work grows with the
		// number of actors times the number of slots.
		for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
		{
			// The two lists must hold only Actor3 and ItemSlot objects respectively; otherwise
			// these casts throw InvalidCastException.
			Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
			for (int j = 0; j < Actor.ActiveObjects.CountNullSafe(); j++)
			{
				ItemSlot slot = (ItemSlot)Actor.ActiveObjects.LookupAt(j);
				if (slot.MessageId == actor.CharacterId && actor.Status == 0)
				{
					slot.SetCoordinatesAlt6(actor.PositionX, actor.PositionY, actor.Slot);
				}
			}
		}
	}

	/// <summary>
	/// These commands are built once in the constructor and reused each time a menu opens. This one
	/// carries id 3.
	/// </summary>
	private Unit sendToSelectedCommand;

	/// <summary>
	/// Carries id 7 and is offered only by OnConfirm.
	/// </summary>
	private Unit sendOwnCommand;

	/// <summary>
	/// Carries id 8 and is offered only when the player's slot Kind is 1.
	/// </summary>
	private Unit sendOwnAltCommand;

	/// <summary>
	/// Carries id 9, which opens the chat tab.
	/// </summary>
	private Unit inputCommand;

	/// <summary>
	/// Carries id 10, which opens the item window.
	/// </summary>
	private Unit showItemsCommand;

	/// <summary>
	/// The shared menu, built with layout kind -1 over Actor.ActiveObjects; no shown code sets it
	/// back to null.
	/// </summary>
	public static ItemActionMenu Instance;

	/// <summary>
	/// Returns the shared menu, creating it on the first call. GetSharedInstance01 through
	/// GetSharedInstance40 are identical and share one instance. Whichever getter runs first passes
	/// the Actor.ActiveObjects list current at that moment.
	/// </summary>
	public static ItemActionMenu GetSharedInstance01()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance02()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance03()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance04()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance05()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance06()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance07()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance08()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance09()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance10()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance11()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance12()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance13()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance14()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance15()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance16()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance17()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance18()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance19()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance20()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance21()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance22()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance23()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance24()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	/// <summary>
	/// OnItemChanged uses this getter for id 9, so handling that command can itself create the
	/// shared menu.
	/// </summary>
	public static ItemActionMenu GetSharedInstance25()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance26()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance27()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance28()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance29()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance30()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance31()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance32()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance33()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance34()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance35()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance36()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance37()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance38()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	public static ItemActionMenu GetSharedInstance39()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}

	/// <summary>
	/// The last of the identical getters; once the menu exists, it returns it without reading
	/// Actor.ActiveObjects again.
	/// </summary>
	public static ItemActionMenu GetSharedInstance40()
	{
		if (ItemActionMenu.Instance != null)
		{
			return ItemActionMenu.Instance;
		}
		return ItemActionMenu.Instance = new ItemActionMenu(-1, Actor.ActiveObjects);
	}
}
