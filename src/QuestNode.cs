/*
 * Holds one quest entry from Actor.QuestList and its list of conditions, and runs that quest's
 * paged dialogue with an NPC. The static helpers scan QuestList for quests whose Kind is 1 and
 * raise the ClampedValue of matching conditions, and several lookups return the first node with a
 * given Id. The dialogue is a loop: ShowSequenceDialog shows the page at lineIndex with one option
 * from BuildForwardOption and then advances lineIndex. Choosing that option calls OnItemChanged
 * with command 0, 2 or 4, which shows the next page or sends Id to the server.
 */
using System;
public class QuestNode : FrameRenderer
{
	public const int PhaseNone = 0;

	public const int PhaseStart = 1;

	public const int PhaseProgress = 2;

	public const int PhaseComplete = 3;

	public const int ToggleOff = 0;

	public const int ToggleOn = 1;

	public const int FlagClear = 0;

	public const int FlagSet = 1;

	public const sbyte StatusIdle = 0;

	public const sbyte StatusBusy = 1;

	public const sbyte StatusDone = 2;

	public const sbyte RoleLeader = 0;

	public const sbyte RoleMember = 1;

	public const sbyte RoleGuest = 2;

	public sbyte Rank;

	public sbyte Kind;

	public sbyte Tier;

	/// <summary>
	/// Starts at -32000, so the parent branch of ChooseThirdOption matches an npcId only after
	/// ParentId has been assigned.
	/// </summary>
	public int ParentId = -32000;

	public int TargetId;

	public short Id;

	public short MaxCount;

	public short Level;

	public string Title;

	public string Description;

	/// <summary>
	/// Starts as an empty string, so GetFactionLabel returns "" rather than null until Note is set.
	/// </summary>
	public string Note = "";

	public string ValueText;

	public string[] Lines;

	public string Label;

	/// <summary>
	/// Index into Lines of the page that ShowSequenceDialog shows next. It is reset to 0 before
	/// each new conversation.
	/// </summary>
	private int lineIndex;

	public ObjectList Conditions = new ObjectList("MainQuest.vecTypeQuest");

	public QuestNode(short Id)
	{
		this.Id = Id;
	}

	/// <summary>
	/// Chooses one Kind 1 quest that has an unfinished Mode 2 condition for this value. A quest is
	/// skipped once the current pick has a lower Rank, so equal or lower Rank replaces the pick;
	/// for example Rank 2 then Rank 0 gives Rank 0, and a later Rank 3 is skipped. The first match
	/// with Rank 1 ends the search at once.
	/// </summary>
	public static void CompleteTrainBonus(short value)
	{
		QuestNode found = null;
		bool done = false;
		for (int i = 0; i < Actor.QuestList.CountNullSafe(); i++)
		{
			if (done)
			{
				break;
			}
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Kind != 1)
			{
				continue;
			}
			if (found != null && found.Rank < quest.Rank)
			{
				continue;
			}
			for (int j = 0; j < quest.Conditions.CountNullSafe(); j++)
			{
				ValueDisplay condition = (ValueDisplay)quest.Conditions.LookupAt(j);
				if (condition.Mode == 2 && condition.Value == value && condition.ClampedValue < condition.Maximum)
				{
					found = quest;
					if (quest.Rank != 1)
					{
						break;
					}
					done = true;
					break;
				}
			}
		}
		if (found == null)
		{
			return;
		}
		// Only the first matching condition of the chosen quest is incremented, because of the
		// break below.
		for (int k = 0; k < found.Conditions.CountNullSafe(); k++)
		{
			ValueDisplay condition = (ValueDisplay)found.Conditions.LookupAt(k);
			if (condition.Mode == 2 && condition.Value == value && condition.ClampedValue < condition.Maximum)
			{
				condition.ClampedValue++;
				// While GameScreen.BuyPending is set, each increment also sets IsSearchPending and
				// clears CurrentTarget and IsExactMatch.
				if (GameScreen.BuyPending)
				{
					AutoTradeController.IsSearchPending = true;
					AutoTradeController.CurrentTarget = null;
					AutoTradeController.IsExactMatch = false;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns without changes when no Monster with this id is found. Otherwise the pick is the
	/// last Kind 1 quest with an unfinished Mode 1 condition for the monster's MonsterId, and the
	/// scan stops after the first such quest with Rank 1. Rank is not compared here.
	/// </summary>
	public static void ApplyDefenseBonus(short monsterActorId)
	{
		Monster monster = (Monster)Actor3.Find(monsterActorId, 1);
		if (monster == null)
		{
			return;
		}
		QuestNode found = null;
		bool done = false;
		for (int i = 0; i < Actor.QuestList.CountNullSafe(); i++)
		{
			if (done)
			{
				break;
			}
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Kind != 1)
			{
				continue;
			}
			for (int j = 0; j < quest.Conditions.CountNullSafe(); j++)
			{
				ValueDisplay condition = (ValueDisplay)quest.Conditions.LookupAt(j);
				if (condition.Mode == 1 && condition.Value == monster.MonsterId && condition.ClampedValue < condition.Maximum)
				{
					found = quest;
					if (quest.Rank == 1)
					{
						done = true;
					}
				}
			}
		}
		if (found == null)
		{
			return;
		}
		// Unlike CompleteTrainBonus, there is no break, so every matching condition of the chosen
		// quest is incremented.
		for (int k = 0; k < found.Conditions.CountNullSafe(); k++)
		{
			ValueDisplay condition = (ValueDisplay)found.Conditions.LookupAt(k);
			if (condition.Mode == 1 && condition.Value == monster.MonsterId && condition.ClampedValue < condition.Maximum)
			{
				condition.ClampedValue++;
				if (GameScreen.BuyPending)
				{
					AutoTradeController.IsSearchPending = true;
					AutoTradeController.CurrentTarget = null;
					AutoTradeController.IsExactMatch = false;
				}
			}
		}
	}

	public void ChooseThirdOption(short npcId)
	{
		// Resetting lineIndex makes any dialogue started below begin at the first page.
		lineIndex = 0;
		if (TargetId == npcId)
		{
			// Kinds 0 and 2 start the dialogue through command 0. Kind 1 only copies ValueText to
			// the NPC's StatusText.
			if (Kind == 2 || Kind == 0)
			{
				OnItemChanged(0, 0);
			}
			else if (Kind == 1)
			{
				Actor3 actor = Actor3.Find((short)TargetId, 2);
				if (actor != null)
				{
					actor.StatusText = ValueText;
				}
			}
		}
		else if (Kind == 2 && ParentId == npcId)
		{
			Actor3 parent = Actor3.Find((short)ParentId, 2);
			if (parent != null)
			{
				parent.StatusText = ValueText;
			}
		}
	}

	/// <summary>
	/// Linear scan that returns the first node whose Id matches, or null when none does. The
	/// lookups below differ only in which ObjectList count method and accessor they pair.
	/// </summary>
	public static QuestNode FindNodeById(short id)
	{
		for (int i = 0; i < Actor.QuestList.CountNullSafe(); i++)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.ObtainAt(i);
			if (quest.Id == id)
			{
				return quest;
			}
		}
		return null;
	}

	public static QuestNode FindNodeFromZero(short id)
	{
		for (int i = 0; i < Actor.QuestList.CountSize(); i++)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.GetEntryAt(i);
			if (quest.Id == id)
			{
				return quest;
			}
		}
		return null;
	}

	public static QuestNode FindNodeByIdForward(short id)
	{
		for (int i = 0; i < Actor.QuestList.CountWithFallback(); i++)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.RetrieveAt(i);
			if (quest.Id == id)
			{
				return quest;
			}
		}
		return null;
	}

	public static QuestNode FindNodeByIdLoop(short id)
	{
		for (int i = 0; i < Actor.QuestList.CountNullSafe(); i++)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Id == id)
			{
				return quest;
			}
		}
		return null;
	}

	public static QuestNode FindNodeFromZeroScan(short id)
	{
		for (int i = 0; i < Actor.QuestList.SizeOrOne(); i++)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.ReadItemAt(i);
			if (quest.Id == id)
			{
				return quest;
			}
		}
		return null;
	}

	public static QuestNode FindNodeFromZeroLast(short id)
	{
		for (int i = 0; i < Actor.QuestList.TotalCount(); i++)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.GetItemAt(i);
			if (quest.Id == id)
			{
				return quest;
			}
		}
		return null;
	}

	public static QuestNode FindNodeFromZeroTail(short id)
	{
		for (int i = 0; i < Actor.QuestList.CountFallback(); i++)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.GetEntryAt(i);
			if (quest.Id == id)
			{
				return quest;
			}
		}
		return null;
	}

	/// <summary>
	/// Commands 0, 2 and 4 come from BuildForwardOption and command 3 from BuildCloseOption.
	/// </summary>
	public override void OnItemChanged(int command, int index)
	{
		switch (command)
		{
		case 0:
		{
			// While a TitlePanel exists and is not done, the break leaves this command with no
			// effect.
			if (GameClient.MessageBox.TitlePanel != null && !GameClient.MessageBox.TitlePanel.IsDone())
			{
				break;
			}
			ShowSequenceDialog();
			return;
		}
		case 1:
		{
			if (GameClient.MessageBox.TitlePanel != null && !GameClient.MessageBox.TitlePanel.IsDone())
			{
				break;
			}
			Actor3 npc = Actor3.Find((short)TargetId, 2);
			if (npc != null)
			{
				npc.FocusTarget = null;
			}
			_ = Label;
			GameScreen.Player.FocusTarget = null;
			// Built before the message box is hidden. BuildCloseOption returns null for Kinds
			// other than 0 and 2.
			Unit closeOption = BuildCloseOption();
			Actor.SecondaryTarget = null;
			GameClient.ResetInputState();
			GameClient.IsInputLocked = false;
			GameClient.MessageBox.IsVisible = false;
			closeOption.Engage();
			return;
		}
		case 2:
			// Uses the same level check as ShowSequenceDialog, so a level-blocked conversation
			// closes without sending anything to the server.
			if (Kind == 0 && GameScreen.Player.Level < Level && Rank == 0)
			{
				GameClient.MessageBox.CancelSelection();
				GameClient.ClearOverlayState();
			}
			else
			{
				GameClient.MessageBox.CancelSelection();
				GameActionSender.GetInstance().SendSbyteShortE(1, Id);
				GameClient.ClearOverlayState();
				GameClient.ShowNotice(Strings.PleaseWait, true);
			}
			break;
		case 3:
			GameClient.ClearOverlayState();
			GameClient.MessageBox.CancelSelection();
			// Restarts the conversation from page 0 and marks this node as Actor.SecondaryTarget.
			lineIndex = 0;
			Actor.SecondaryTarget = this;
			ShowSequenceDialog();
			break;
		case 4:
			GameClient.MessageBox.CancelSelection();
			GameActionSender.GetInstance().SendSbyteShortE(4, Id);
			GameClient.ClearOverlayState();
			GameClient.ShowNotice(Strings.PleaseWait, true);
			// Records the quest's NPC as Actor.CurrentSelection after sending command 4 with Id.
			Actor.CurrentSelection = (short)TargetId;
			break;
		}
	}

	public Unit BuildCloseOption()
	{
		Unit result = null;
		if (Kind == 0)
		{
			// Both close options use command 3, which replays the dialogue from its first page.
			result = new Unit(Strings.Close, 3, this);
		}
		else if (Kind == 2)
		{
			result = new Unit(Strings.Finish, 3, this);
		}
		return result;
	}

	public void ShowSequenceDialog()
	{
		// A missing NPC clears SecondaryTarget and ends the dialogue.
		if (Actor3.Find((short)TargetId, 2) == null)
		{
			Actor.SecondaryTarget = null;
			return;
		}
		// Lines is built on the first call only and then reused. Pages are separated by ">".
		if (Lines == null)
		{
			if (Kind == 0 && GameScreen.Player.Level < Level && Rank == 0)
			{
				Lines = TextTheme.SplitStringArray(Strings.RequireLevel + Level + ".", ">");
			}
			else
			{
				Lines = TextTheme.SplitStringArray(Description, ">");
			}
		}
		if (Lines == null)
		{
			Actor.SecondaryTarget = null;
			return;
		}
		// A page whose trimmed text starts with "0" is shown as spoken by the player
		// (Player.Identifier, type 0). Any other page is shown as spoken by the NPC (TargetId,
		// type 2).
		if (Lines[lineIndex].Trim().StartsWith("0"))
		{
			Actor3.Find((short)TargetId, 2).FocusTarget = null;
			ObjectList options = new ObjectList();
			Unit option = BuildForwardOption();
			options.PushBack(option);
			GameClient.DefaultMessageBox.Show(options, GameLauncher.ExtractSegment(Lines[lineIndex], 1, Lines[lineIndex].Length), GameScreen.Player.Identifier, 0, true, 0);
		}
		else
		{
			GameScreen.Player.FocusTarget = null;
			ObjectList options2 = new ObjectList();
			Unit option2 = BuildForwardOption();
			options2.PushBack(option2);
			GameClient.DefaultMessageBox.Show(options2, GameLauncher.ExtractSegment(Lines[lineIndex], 1, Lines[lineIndex].Length), TargetId, 2, true, 0);
		}
		// Advanced only after BuildForwardOption has read lineIndex, so that option is chosen for
		// the page now on screen.
		lineIndex++;
	}

	public Unit BuildForwardOption()
	{
		// With three pages, indexes 0 and 1 give command 0 for the next page. Index 2 gives
		// command 4 for Kind 2 or command 2 otherwise.
		if (lineIndex < Lines.Length - 1)
		{
			return new Unit(Strings.Next + " >>", 0, this);
		}
		if (Kind == 2)
		{
			return new Unit(Strings.Next + " >>", 4, this);
		}
		return new Unit(Strings.Next + " >>", 2, this);
	}
	/// <summary>
	/// The text shown after the quest's title.
	/// </summary>
	public string GetFactionLabel() { return Note; }

	/// <summary>
	/// The quest titles of the name tables, one node per id.
	/// </summary>
	public static ObjectList Templates = new ObjectList();

	/// <summary>
	/// A quest name table (dataNamePotionquest): [short count], then count × [short id][UTF title].
	/// </summary>
	public static void ReadPotionEntries(AssetReader reader, bool saveVersion)
	{
		// Clearing Templates first makes each read replace the earlier table instead of adding to
		// it. A count of zero or less leaves the table empty.
		Templates.DropAll();
		short count = reader.ReadInt16BigEndian();
		for (int i = 0; i < count; i++)
		{
			QuestNode node = new QuestNode(reader.ReadInt16BigEndian());
			node.Title = reader.ReadString();
			Templates.PushBack(node);
		}
		// The reader is closed here, so callers must not read from it afterwards.
		reader.Close();
	}
}
