/*
 * Packs player settings, slot layouts and login data into small binary records, and unpacks the
 * records that come back. Each sender builds a payload with a DataHolder wrapped by a
 * SyncedValueWriter, passes dos.GetData() to GameActionSender together with two small numbers,
 * then clears the writer. Each reader wraps an incoming or stored sbyte array in an AssetReader
 * over a BytePayload and writes the decoded values straight into shared static state on Actor,
 * GameScreen, GameMenuPanel, SettingsMenu and PageMenuScreen. The Load and Save helpers go through
 * TrigLookup under string keys, and the short loaders return -1 when a record is absent. Most
 * methods end in an empty catch, so a read that fails partway keeps the fields it already assigned
 * and leaves the rest unchanged.
 */
using System;

/// <summary>
/// Holds no instance state of its own; every field is static, so all instances share LastBlob and
/// StatusText.
/// </summary>
public class ClientSession
{
	/// <summary>
	/// Codes 0 through 10, the same range that the three Dispatch methods switch on.
	/// </summary>
	public const sbyte SyncInventory = 0;
	public const sbyte SyncFlags = 1;
	public const sbyte SyncEquipment = 2;
	public const sbyte SyncItems = 3;
	public const sbyte SyncStatus = 4;
	public const sbyte SyncGroups = 5;
	public const sbyte SyncQuest = 6;
	public const sbyte SyncSettingsA = 7;
	public const sbyte SyncSettingsB = 8;
	public const sbyte SyncSettingsC = 9;
	public const sbyte SyncOptions = 10;
	/// <summary>
	/// Holds the last array routed to case 0 by any Dispatch method. It is stored before parsing,
	/// so it keeps even a payload that fails to decode, or null.
	/// </summary>
	public static sbyte[] LastBlob;
	/// <summary>
	/// Replaced by LoadOpponentStatus, LoadStatusText and LoadLastUser whenever their record exists
	/// and a string is read; otherwise it keeps its previous text.
	/// </summary>
	public static string StatusText = "";
	/// <summary>
	/// Layout is one flag value, 1 when Actor.AllowAutoSkill is set and 0 when not, then one value
	/// per SettingsMenu.SelectedIndices entry only when the flag is set. For example, with the flag
	/// set and three indices, four values are sent. ApplyFlagArray reads this layout back.
	/// </summary>
	public void SendExtraFlags()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteRelay((sbyte)(Actor.AllowAutoSkill ? 1 : 0));
			if (Actor.AllowAutoSkill)
			{
				// The receiver reads as many values as its own SelectedIndices array holds, so
				// both sides need arrays of the same length.
				for (int i = 0; i < SettingsMenu.SelectedIndices.Length; i += 1)
				{
					dataStream.SetSByteRelay((sbyte)SettingsMenu.SelectedIndices[i]);
				}
			}
			GameActionSender.GetInstance().SendByteArrayItems(0, 5, dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores the caller's bytes unchanged under a fixed prefix followed by cotNV. A failed write
	/// is ignored.
	/// </summary>
	public static void SaveSkillFile(sbyte[] meScreen, string cotNV)
	{
		try
		{
			TrigLookup.WriteFileSafeG("Complete the series of Skill to wake up the character" + cotNV, meScreen);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Walks Actor.ActionSlots row by row and skips column 0 of every row. Each slot gets its
	/// occupant kind. A kind 0 slot then gets its Terminal's ItemId2, a kind 1 slot gets its Link's
	/// ItemId2, and any other kind gets nothing more. A row of length 4 therefore contributes slots
	/// 1 to 3.
	/// </summary>
	public void SendSlotGrid()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			for (int typeInv = 0; typeInv < Actor.ActionSlots.Length; typeInv += 1)
			{
				for (int indexTab = 1; indexTab < Actor.ActionSlots[typeInv].Length; indexTab += 1)
				{
					dataStream.SetSByteValue(Actor.ActionSlots[typeInv][indexTab].GetOccupantKind());
					// The kind is written first so that a reader can tell from it whether a short
					// id follows.
					if (Actor.ActionSlots[typeInv][indexTab].GetOccupantKind() == 0)
					{
						dataStream.SetShortDirect(Actor.ActionSlots[typeInv][indexTab].Terminal.ItemId2);
					}
					else if (Actor.ActionSlots[typeInv][indexTab].GetOccupantKind() == 1)
					{
						dataStream.SetShortRaw(Actor.ActionSlots[typeInv][indexTab].Link.ItemId2);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(0, 1, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Routes a tagged payload to the matching decoder. Code 0 restores slots, 1 the auto-path
	/// values, 2 the auto-skill indices, 3 the phase level, 4 the last selected index, 5 the item
	/// rows and 6 the recipes, while 7 to 10 each set one GameScreen flag from a single value. Any
	/// other code does nothing.
	/// </summary>
	public void DispatchSyncMessage(sbyte core, sbyte[] data)
	{
		switch (core)
		{
		case 0:
		{
			// Recorded before decoding, so LastBlob holds the raw array even if ApplyInventoryData
			// fails to parse it.
			LastBlob = data;
			ApplyInventoryData(data);
			break;
		}
		case 1:
		{
			ApplyRgbSettings(data);
			break;
		}
		case 2:
		{
			ApplyFlagArray(data);
			break;
		}
		case 3:
		{
			ApplyGridIndexValue(data);
			break;
		}
		case 4:
		{
			// A missing payload resets LastSelectedIndex to 1 here. Return and break have the same
			// effect because nothing follows the switch.
			if (data == null)
			{
				GameScreen.LastSelectedIndex = 1;
				return;
			}
			try
			{
				AssetReader dataStream = new AssetReader(new BytePayload(data));
				// A two-byte big-endian value. A payload shorter than two bytes throws, and the
				// catch leaves the previous index in place.
				GameScreen.LastSelectedIndex = dataStream.ReadInt16BigEndian();
				dataStream.Close();
			}
			catch (Exception e)
			{
			}
			break;
		}
		case 5:
		{
			ApplyItemIndexList(data);
			break;
		}
		case 6:
		{
			ApplyItemGroups(data);
			break;
		}
		case 7:
		{
			// Unlike case 4, a null payload here leaves the flag unchanged instead of resetting
			// it.
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					// Only a value of exactly 1 turns the flag on, so any other value, including 2
					// or -1, turns it off.
					GameScreen.BubblesEnabled = dataStream.ReadRawSByte() == 1;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 8:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					// Stores the raw signed value, so the count ranges from -128 to 127.
					GameScreen.ComboCount = dataStream.ReadSByte();
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 9:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.HasPickups = dataStream.ReadSByte() == 1;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 10:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.InvisibleMode = dataStream.ReadSByte() == 1;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		}
	}
	/// <summary>
	/// Writes to local storage through TrigLookup under the key " " rather than sending anything.
	/// The layout is two strings, SelectedSlot and ServerIndex, the same layout that
	/// LoadPlayerRecord and the other account loaders parse. A null argument throws at the Length
	/// check, which sits outside the try.
	/// </summary>
	public void SendCredentials(string userlast, string passlast)
	{
		// If either string is empty, nothing is written and the previous record stays.
		if (userlast.Length == 0 || passlast.Length == 0)
		{
			return;
		}
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetText(userlast);
			dataStream.SetText(passlast);
			dataStream.SetSByteDirect(CharacterSelectScreen.SelectedSlot);
			// ServerIndex is narrowed to sbyte without a range check, so an index of 200 is stored
			// as -56.
			dataStream.SetSByteRelay((sbyte)GameClient.ServerIndex);
			TrigLookup.WriteFileSafeG(" ", dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Returns the stored string, or a fixed fallback text when no record exists. When a record
	/// exists but cannot be parsed, it logs and returns an empty string.
	/// </summary>
	public static string LoadCharacterName()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("T.Gian");
		if (data == null)
		{
			return " (phụ)";
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			string linkP = dataStream.ReadString();
			dataStream.Close();
			return linkP;
		}
		catch (Exception e)
		{
			RuntimeUtils.LogMessage("\n  ");
			return "";
		}
	}
	/// <summary>
	/// Fills the login screen's two text fields, CharacterSelectScreen.SelectedSlot and
	/// GameClient.ServerIndex from a stored account record. It returns true whether or not the
	/// record exists.
	/// </summary>
	public bool LoadPlayerRecord()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("/bg/axe.png");
		if (data == null)
		{
			// Without a record, an out-of-range index is reset to 0. For example, with a server
			// group of length 5, a stored index of 7 becomes 0 and 3 stays 3.
			if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
			{
				GameClient.ServerIndex = 0;
			}
			return true;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			GameClient.LoginScreen.LeftMenuButton.SetText(dataStream.ReadString());
			GameClient.LoginScreen.Bounds.SetText(dataStream.ReadString());
			CharacterSelectScreen.SelectedSlot = dataStream.ReadRawSByte();
			// The server byte is read only when more than one byte remains. When one byte or none
			// is left, the index is set to the group's last entry, so a group of length 5 gives 4.
			if (dataStream.RemainingLength() > 1)
			{
				GameClient.ServerIndex = dataStream.ReadSByte();
				if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
				{
					GameClient.ServerIndex = 0;
				}
			}
			else
			{
				GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
		return true;
	}
	/// <summary>
	/// Layout is a flag value, where exactly 1 sets Actor.AllowAutoPath, then three page values
	/// only when the flag is set. When the flag is off, the three GameMenuPanel values keep what
	/// they held before. This is the layout SendRgbSettings writes; DispatchSettingsMessage uses it
	/// for code 1.
	/// </summary>
	public void ApplyGroupFlags(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AllowAutoPath = dataStream.ReadRawSByte() == 1;
			if (Actor.AllowAutoPath)
			{
				GameMenuPanel.OnePageValue = dataStream.ReadRawSByte();
				GameMenuPanel.ZeroPageValue = dataStream.ReadRawSByte();
				GameMenuPanel.SubPageIndex = dataStream.ReadRawSByte();
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends the single Actor.PhaseLevel value. ApplyGridIndex and ApplyGridIndexValue read the
	/// same one-value layout.
	/// </summary>
	public void SendGridIndex()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteRelay(Actor.PhaseLevel);
			GameActionSender.GetInstance().SendSbyteArrayC(0, 7, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Reads a big-endian short stored under cotNV exactly as given, with no prefix. It returns -1
	/// when the record is missing, too short or unreadable.
	/// </summary>
	public static short LoadShortRecord(string cotNV)
	{
		sbyte[] data = TrigLookup.ReadFileBytesC(cotNV);
		short iD = -1;
		try
		{
			if (data != null)
			{
				AssetReader dataStream = new AssetReader(new BytePayload(data));
				iD = dataStream.ReadInt16BigEndian();
				dataStream.Close();
			}
		}
		catch (Exception e)
		{
		}
		return iD;
	}
	/// <summary>
	/// Layout is Actor.AttackStateOn, a row count, a short and a value for each
	/// PageMenuScreen.ItemRows row, then Actor.LastRoutine. A null ItemRows is sent as a count of 0
	/// with no rows. ApplyItemIndexList reads this layout.
	/// </summary>
	public void SendItemList()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect(Actor.AttackStateOn);
			if (PageMenuScreen.ItemRows == null)
			{
				dataStream.SetSByteDirect(0);
			}
			else
			{
				// The row count is narrowed to sbyte, so more than 127 rows would wrap to a
				// negative count.
				dataStream.SetSByteDirect((sbyte)PageMenuScreen.ItemRows.Length);
				for (int i = 0; i < PageMenuScreen.ItemRows.Length; i += 1)
				{
					dataStream.SetShortSnapshot(PageMenuScreen.ItemRows[i][0]);
					// The second column is a short narrowed to sbyte, so only values from -128 to
					// 127 come through unchanged.
					dataStream.SetSByteRelay((sbyte)PageMenuScreen.ItemRows[i][1]);
				}
			}
			dataStream.SetSByteRelay(Actor.LastRoutine);
			GameActionSender.GetInstance().SendSbyteArrayC(0, 4, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// The value sent is the inverse of GameScreen.HasPickups: true sends 0 and false sends 1.
	/// SendSoundState and SendSoundOn send 1 for true.
	/// </summary>
	public void SendSoundToggle()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteValue((sbyte)(GameScreen.HasPickups ? 0 : 1));
			GameActionSender.GetInstance().SendSbyteArrayC(1, 88, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Copies one value into Actor.PhaseLevel. A null payload, or one with no bytes, leaves the
	/// level unchanged.
	/// </summary>
	public void ApplyGridIndex(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.PhaseLevel = dataStream.ReadRawSByte();
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Uses the same slot layout as SendSlotGrid, with row 0 included and column 0 skipped, but
	/// sends it with arguments 1 and 0 through SendSbyteArrayC.
	/// </summary>
	public void SendSlotAssignments()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			for (int c = 0; c < Actor.ActionSlots.Length; c++)
			{
				for (int i = 1; i < Actor.ActionSlots[c].Length; i += 1)
				{
					dataStream.SetSByteValue(Actor.ActionSlots[c][i].GetOccupantKind());
					if (Actor.ActionSlots[c][i].GetOccupantKind() == 0)
					{
						dataStream.SetShortSnapshot(Actor.ActionSlots[c][i].Terminal.ItemId2);
					}
					else if (Actor.ActionSlots[c][i].GetOccupantKind() == 1)
					{
						dataStream.SetShortRaw(Actor.ActionSlots[c][i].Link.ItemId2);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 0, dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Layout is a flag value, 1 when Actor.AllowAutoPath is set, then OnePageValue, ZeroPageValue
	/// and SubPageIndex only when the flag is set. ApplyRgbSettings and ApplyGroupFlags read this
	/// back.
	/// </summary>
	public void SendRgbSettings()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)(Actor.AllowAutoPath ? 1 : 0));
			if (Actor.AllowAutoPath)
			{
				dataStream.SetSByteDirect((sbyte)GameMenuPanel.OnePageValue);
				dataStream.SetSByteDirect((sbyte)GameMenuPanel.ZeroPageValue);
				dataStream.SetSByteDirect((sbyte)GameMenuPanel.SubPageIndex);
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 1, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// The inverse of SendRgbSettings: the three page values are read only when the first value is
	/// 1. DispatchSyncMessage and DispatchRecordUpdate use it for code 1.
	/// </summary>
	public void ApplyRgbSettings(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AllowAutoPath = dataStream.ReadSByte() == 1;
			if (Actor.AllowAutoPath)
			{
				GameMenuPanel.OnePageValue = dataStream.ReadSByte();
				GameMenuPanel.ZeroPageValue = dataStream.ReadRawSByte();
				GameMenuPanel.SubPageIndex = dataStream.ReadSByte();
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Follows the same steps as LoadPlayerRecord, but an out-of-range server index falls back to 1
	/// instead of 0. It always returns true.
	/// </summary>
	public bool LoadDefaultAccount()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("");
		if (data == null)
		{
			if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
			{
				GameClient.ServerIndex = 1;
			}
			return true;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			GameClient.LoginScreen.LeftMenuButton.SetText(dataStream.ReadString());
			GameClient.LoginScreen.Bounds.SetText(dataStream.ReadString());
			CharacterSelectScreen.SelectedSlot = dataStream.ReadSByte();
			if (dataStream.RemainingLength() > 1)
			{
				GameClient.ServerIndex = dataStream.ReadSByte();
				if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
				{
					GameClient.ServerIndex = 1;
				}
			}
			else
			{
				GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
		return true;
	}
	/// <summary>
	/// Reads the record that SaveLogin writes under the same key. It returns false only when that
	/// record is missing, so callers can tell "no saved login" from "loaded".
	/// </summary>
	public bool LoadUserPassword()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("MAIN_user_pass");
		if (data == null)
		{
			if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
			{
				GameClient.ServerIndex = 0;
			}
			return false;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			GameClient.LoginScreen.LeftMenuButton.SetText(dataStream.ReadString());
			GameClient.LoginScreen.Bounds.SetText(dataStream.ReadString());
			CharacterSelectScreen.SelectedSlot = dataStream.ReadRawSByte();
			// Here any remaining byte counts. A record with exactly one trailing byte sets
			// ServerIndex from it, whereas LoadPlayerRecord would select the last server instead.
			if (dataStream.RemainingLength() > 0)
			{
				GameClient.ServerIndex = dataStream.ReadSByte();
				if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
				{
					GameClient.ServerIndex = 0;
				}
			}
			else
			{
				GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
		return true;
	}
	/// <summary>
	/// Layout is a count value, then Kind and IsActive for each CraftRecipe in Actor.UniformList,
	/// with no ingredient ids. Save calls it last.
	/// </summary>
	public void SendItemGroups()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteValue((sbyte)Actor.UniformList.Size());
			for (int i = 0; i < Actor.UniformList.Length(); i++)
			{
				CraftRecipe item = (CraftRecipe)Actor.UniformList.Get(i);
				dataStream.SetSByteValue(item.Kind);
				dataStream.SetSByteDirect(item.IsActive);
			}
			GameActionSender.GetInstance().SendByteArrayItems(1, 2, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Writes the user, password, SelectedSlot and ServerIndex record that LoadUserPassword reads
	/// back from the same key. If either string is empty, nothing is written.
	/// </summary>
	public void SaveLogin(string namePath, string content)
	{
		if (namePath.Length == 0 || content.Length == 0)
		{
			return;
		}
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetText(namePath);
			dataStream.SetText(content);
			dataStream.SetSByteDirect(CharacterSelectScreen.SelectedSlot);
			dataStream.SetSByteDirect((sbyte)GameClient.ServerIndex);
			TrigLookup.WriteFileSafeG("MAIN_user_pass", dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores the caller's bytes under a fixed prefix followed by cotNV.
	/// </summary>
	public static void SaveClanLevelImage(sbyte[] meScreen, string cotNV)
	{
		try
		{
			TrigLookup.WriteFileSafeG("/interface/clanlevelup.png" + cotNV, meScreen);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same layout as SendItemList, sent with arguments 1 and 6 through SendByteArrayItems.
	/// </summary>
	public void SendItemIndexList()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteValue(Actor.AttackStateOn);
			if (PageMenuScreen.ItemRows == null)
			{
				dataStream.SetSByteRelay(0);
			}
			else
			{
				dataStream.SetSByteValue((sbyte)PageMenuScreen.ItemRows.Length);
				for (int i = 0; i < PageMenuScreen.ItemRows.Length; i++)
				{
					dataStream.SetShortRaw(PageMenuScreen.ItemRows[i][0]);
					dataStream.SetSByteValue((sbyte)PageMenuScreen.ItemRows[i][1]);
				}
			}
			dataStream.SetSByteRelay(Actor.LastRoutine);
			GameActionSender.GetInstance().SendByteArrayItems(1, 6, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Decodes the layout that SendItemList writes. An AttackStateOn of -1 also sets Actor.Attempts
	/// to -1. Actor.RoutineState is reset to 0 and set to 1 if any row's second value is 1. For
	/// example, bytes 2, 2, rows (10,0) and (11,1), then 1 give ItemRows [[10,0],[11,1]],
	/// RoutineState 1 and the message below.
	/// </summary>
	public void ApplyItemIndexList(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AttackStateOn = dataStream.ReadRawSByte();
			if (Actor.AttackStateOn == -1)
			{
				Actor.Attempts = -1;
			}
			Actor.RoutineState = 0;
			sbyte size = dataStream.ReadRawSByte();
			// A count of zero or less keeps the previous ItemRows array; a positive count replaces
			// it with a new one.
			if (size > 0)
			{
				PageMenuScreen.ItemRows = new short[size][];
				for (int i = 0; i < size; i++)
				{
					PageMenuScreen.ItemRows[i] = new short[2];
					PageMenuScreen.ItemRows[i][0] = dataStream.ReadInt16BigEndian();
					PageMenuScreen.ItemRows[i][1] = dataStream.ReadRawSByte();
					if (PageMenuScreen.ItemRows[i][1] == 1)
					{
						Actor.RoutineState = 1;
					}
				}
			}
			Actor.LastRoutine = dataStream.ReadRawSByte();
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
		// This check sits outside the try, so it also sees a LastRoutine left from an earlier call
		// when decoding stopped before that field.
		if (Actor.LastRoutine == 1)
		{
			GameScreen3.ShowMessage(Strings.RoutineRestored, TextTheme.Preset11);
		}
	}
	/// <summary>
	/// Same as LoadShortRecord, but the key is "Menu" followed by cotNV. LoadStartupSettings passes
	/// "Menu", which reads the key "MenuMenu".
	/// </summary>
	public static short LoadMenuValue(string cotNV)
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("Menu" + cotNV);
		short iD = -1;
		try
		{
			if (data != null)
			{
				AssetReader dataStream = new AssetReader(new BytePayload(data));
				iD = dataStream.ReadInt16BigEndian();
				dataStream.Close();
			}
		}
		catch (Exception e)
		{
		}
		return iD;
	}
	/// <summary>
	/// Puts a stored string into StatusText when the record exists and parses. A missing record
	/// returns without touching StatusText.
	/// </summary>
	public void LoadOpponentStatus()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("Wait for opponent ready");
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			StatusText = dataStream.ReadString();
			dataStream.Close();
			if (StatusText.Length >= -92)
			{
				StatusText.Substring(0, -101);
			}
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// The key is a fixed prefix followed by the decimal text of cotNV, so 12 appends "12" and -3
	/// appends "-3".
	/// </summary>
	public void SaveSkillEffect(short cotNV, sbyte[] meScreen)
	{
		try
		{
			TrigLookup.WriteFileSafeG("dataeff_SKILL" + cotNV.ToString(), meScreen);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Writes the same record as SendCredentials under the same key " ", so either call replaces
	/// the other's record. The only difference is the writer call used for the server index.
	/// </summary>
	public void SendChatMessage(string userlast, string passlast)
	{
		if (userlast.Length == 0 || passlast.Length == 0)
		{
			return;
		}
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetText(userlast);
			dataStream.SetText(passlast);
			dataStream.SetSByteDirect(CharacterSelectScreen.SelectedSlot);
			dataStream.SetSByteValue((sbyte)GameClient.ServerIndex);
			TrigLookup.WriteFileSafeG(" ", dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same routing as DispatchSyncMessage, with these differences. A null code-4 payload resets
	/// the index to 0. Codes 7 and 10 set their flag when the value is 0, so a value of 1 turns
	/// BubblesEnabled off here but on in DispatchSyncMessage.
	/// </summary>
	public void DispatchRecordUpdate(sbyte core, sbyte[] data)
	{
		switch (core)
		{
		case 0:
		{
			LastBlob = data;
			ApplyInventoryData(data);
			break;
		}
		case 1:
		{
			ApplyRgbSettings(data);
			break;
		}
		case 2:
		{
			ApplyFlagArray(data);
			break;
		}
		case 3:
		{
			ApplyGridIndexValue(data);
			break;
		}
		case 4:
		{
			if (data == null)
			{
				GameScreen.LastSelectedIndex = 0;
				return;
			}
			try
			{
				AssetReader dataStream = new AssetReader(new BytePayload(data));
				GameScreen.LastSelectedIndex = dataStream.ReadInt16BigEndian();
				dataStream.Close();
			}
			catch (Exception e)
			{
			}
			break;
		}
		case 5:
		{
			ApplyItemIndexList(data);
			break;
		}
		case 6:
		{
			ApplyItemGroups(data);
			break;
		}
		case 7:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.BubblesEnabled = dataStream.ReadSByte() == 0;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 8:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.ComboCount = dataStream.ReadSByte();
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 9:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.HasPickups = dataStream.ReadSByte() == 1;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 10:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.InvisibleMode = dataStream.ReadSByte() == 0;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		}
	}
	/// <summary>
	/// Sends rather than saves: GameScreen.LastSelectedIndex goes out as one short with arguments 0
	/// and 2. Values above 32767 wrap when cast, so 40000 becomes -25536.
	/// </summary>
	public void SaveProgress()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetShortSnapshot((short)GameScreen.LastSelectedIndex);
			GameActionSender.GetInstance().SendByteArrayItems(0, 2, dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores the caller's bytes under a fixed prefix followed by the decimal text of cotNV.
	/// </summary>
	public void SaveRedUniform(short cotNV, sbyte[] meScreen)
	{
		try
		{
			TrigLookup.WriteFileSafeG("Red uniform" + cotNV.ToString(), meScreen);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Skips row 0 and column 0 of every row. Otherwise it writes the same kind-then-id layout as
	/// SendSlotGrid and sends it with arguments 1 and 0.
	/// </summary>
	public void SendGroupBonds()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			for (int c = 1; c < Actor.ActionSlots.Length; c++)
			{
				for (int i = 1; i < Actor.ActionSlots[c].Length; i++)
				{
					dataStream.SetSByteValue(Actor.ActionSlots[c][i].GetOccupantKind());
					if (Actor.ActionSlots[c][i].GetOccupantKind() == 0)
					{
						dataStream.SetShortRaw(Actor.ActionSlots[c][i].Terminal.ItemId2);
					}
					else if (Actor.ActionSlots[c][i].GetOccupantKind() == 1)
					{
						dataStream.SetShortSnapshot(Actor.ActionSlots[c][i].Link.ItemId2);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 0, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same as LoadOpponentStatus, reading from the key "0".
	/// </summary>
	public void LoadStatusText()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("0");
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			StatusText = dataStream.ReadString();
			dataStream.Close();
			if (StatusText.Length >= 108)
			{
				StatusText.Substring(0, -44);
			}
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// The flag value here is 0 when Actor.AllowAutoSkill is set and 1 when it is not, while the
	/// indices still follow only when the flag is set. ApplyGlobalFlags reads a 0 flag as set.
	/// </summary>
	public void SendSoundSettings()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteRelay((sbyte)(Actor.AllowAutoSkill ? 0 : 1));
			if (Actor.AllowAutoSkill)
			{
				for (int i = 0; i < SettingsMenu.SelectedIndices.Length; i += 1)
				{
					dataStream.SetSByteValue((sbyte)SettingsMenu.SelectedIndices[i]);
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 7, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends Actor.PhaseLevel as one value through SendSbyteArrayB with arguments 0 and 0. Save
	/// calls it third.
	/// </summary>
	public void SendSelectedIndex()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteRelay(Actor.PhaseLevel);
			GameActionSender.GetInstance().SendSbyteArrayB(0, 0, dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Covers every row and every column, including index 0. Two rows of three slots give six kind
	/// values, each followed by a short when the kind is 0 or 1. ApplyInventoryData walks the same
	/// full grid and reads a short after every kind except -1, so round trips line up when every
	/// kind is -1, 0 or 1.
	/// </summary>
	public void SendSlotList()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			for (int c = 0; c < Actor.ActionSlots.Length; c++)
			{
				for (int i = 0; i < Actor.ActionSlots[c].Length; i++)
				{
					dataStream.SetSByteDirect(Actor.ActionSlots[c][i].GetOccupantKind());
					if (Actor.ActionSlots[c][i].GetOccupantKind() == 0)
					{
						dataStream.SetShortRaw(Actor.ActionSlots[c][i].Terminal.ItemId2);
					}
					else if (Actor.ActionSlots[c][i].GetOccupantKind() == 1)
					{
						dataStream.SetShortRaw(Actor.ActionSlots[c][i].Link.ItemId2);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 0, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Returns the stored string, or a fixed default path when no record exists. When the record
	/// cannot be parsed, it logs and returns a fixed text.
	/// </summary>
	public static string LoadEffectPath()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("%");
		if (data == null)
		{
			return "/eff/khungthanh.png";
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			string linkP = dataStream.ReadString();
			dataStream.Close();
			return linkP;
		}
		catch (Exception e)
		{
			RuntimeUtils.LogMessage("/interface/eff_dasieucap.png");
			return "CANNOT LOAD AUDIO ";
		}
	}
	/// <summary>
	/// With no payload, each row from 1 upward gets the second learned move (index 1) linked into
	/// column 3, and only when Actor.LearnedMoves holds more than one item. With a payload, it
	/// reads a kind and id for each slot from row 1 and column 1, then puts learned move 1 into
	/// column 8 of every row from 1.
	/// </summary>
	public void ApplyItemGrid(sbyte[] data)
	{
		if (data == null)
		{
			for (int i = 1; i < Actor.ActionSlots.Length; i++)
			{
				if (Actor.LearnedMoves.GetItemCount() > 1)
				{
					SkillInfo expItem = (SkillInfo)Actor.LearnedMoves.GetItemAt(1);
					if (expItem != null)
					{
						SpawnInfo item2 = new SpawnInfo(expItem.ItemId2, -1);
						item2.IconId = expItem.IconId;
						item2.ImageId = expItem.ImageId;
						item2.IsUpgraded = expItem.Level5 == 5;
						Actor.ActionSlots[i][3].AttachLinkWithCode(item2, item2.ImageId);
					}
				}
			}
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			SkillInfo expItem;
			for (int indexUIAfter = 1; indexUIAfter < Actor.ActionSlots.Length; indexUIAfter++)
			{
				for (int indexTab = 1; indexTab < Actor.ActionSlots[indexUIAfter].Length; indexTab += 1)
				{
					// A kind of -1 marks an empty slot, and no id follows it.
					int typeItemBag = dataStream.ReadSByte();
					if (typeItemBag != -1)
					{
						short numberCell = dataStream.ReadInt16BigEndian();
						GameItem indexUI;
						switch (typeItemBag)
						{
						case 0:
							indexUI = GameItem.FindItemByKind(4, numberCell, Actor.EventList);
							if (indexUI == null)
							{
								// Inside the switch, continue moves to the next slot of the inner
								// loop. The id is already consumed, so the stream stays aligned
								// when no item matches.
								continue;
							}
							Actor.ActionSlots[indexUIAfter][indexTab].AttachTerminal(indexUI);
							continue;
						case 1:
							// Break leaves only the switch, so kind 1 falls through to the skill
							// lookup below. Any other kind skips the slot after its id has been
							// read.
							break;
						default:
							continue;
						}
						expItem = SkillInfo.FindSkillById(numberCell);
						if (expItem != null)
						{
							SpawnInfo item2 = new SpawnInfo(expItem.ItemId2, -1);
							item2.IconId = expItem.IconId;
							item2.ImageId = expItem.ImageId;
							// The upgraded mark is set only when the skill's Level5 equals 8.
							item2.IsUpgraded = expItem.Level5 == 8;
							Actor.ActionSlots[indexUIAfter][indexTab].AttachLinkWithCode(item2, item2.ImageId);
						}
					}
				}
			}
			dataStream.Close();
			// This runs after the whole grid has been read. Each row's column 8 is relinked only
			// when it is empty or holds a different ItemId2, which avoids rebuilding an identical
			// link.
			expItem = (SkillInfo)Actor.LearnedMoves.GetItemAt(1);
			if (expItem == null)
			{
				return;
			}
			for (int i = 1; i < Actor.ActionSlots.Length; i += 1)
			{
				if (Actor.LearnedMoves.CountItems() > 0)
				{
					if (Actor.ActionSlots[i][8].Link == null || Actor.ActionSlots[i][8].Link.ItemId2 != expItem.ItemId2)
					{
						SpawnInfo item2 = new SpawnInfo(expItem.ItemId2, -1);
						item2.IconId = expItem.IconId;
						item2.ImageId = expItem.ImageId;
						item2.IsUpgraded = expItem.Level5 == 7;
						Actor.ActionSlots[i][8].AttachLinkWithCode(item2, item2.ImageId);
					}
				}
			}
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends GameScreen.HasPickups as 1 or 0 through SendSbyteArrayB with arguments 1 and 35.
	/// </summary>
	public void SendSoundState()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)(GameScreen.HasPickups ? 1 : 0));
			GameActionSender.GetInstance().SendSbyteArrayB(1, 35, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Returns a reader positioned at the start of the record stored under "MAIN_" plus namePath.
	/// It returns null when the record is missing or the reader cannot be built. The reader is left
	/// open, so the caller reads the fields and closes it.
	/// </summary>
	public static AssetReader OpenMainRecord(string namePath)
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("MAIN_" + namePath);
		AssetReader dataStream = null;
		if (data == null)
		{
			return null;
		}
		try
		{
			dataStream = new AssetReader(new BytePayload(data));
		}
		catch (Exception e)
		{
		}
		return dataStream;
	}
	/// <summary>
	/// Same as OpenMainRecord, with a different fixed prefix in front of keyRms.
	/// </summary>
	public static AssetReader OpenTouchModeRecord(string keyRms)
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("Switch to Touch Mode" + keyRms);
		AssetReader dataStream = null;
		if (data == null)
		{
			return null;
		}
		try
		{
			dataStream = new AssetReader(new BytePayload(data));
		}
		catch (Exception e)
		{
		}
		return dataStream;
	}
	/// <summary>
	/// Same layout as SendExtraFlags, sent with arguments 1 and 2 through SendSbyteArrayC.
	/// </summary>
	public void SendRgbFlags()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)(Actor.AllowAutoSkill ? 1 : 0));
			if (Actor.AllowAutoSkill)
			{
				for (int i = 0; i < SettingsMenu.SelectedIndices.Length; i++)
				{
					dataStream.SetSByteDirect((sbyte)SettingsMenu.SelectedIndices[i]);
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 2, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Reads the string that SaveLastUser stores under the same key into StatusText. A missing
	/// record leaves StatusText as it was.
	/// </summary>
	public void LoadLastUser()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("MAIN_user_last");
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			StatusText = dataStream.ReadString();
			dataStream.Close();
			if (StatusText.Length >= 10)
			{
				StatusText.Substring(0, 9);
			}
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Layout is a count, then Kind, IsActive and exactly eight shorts for each recipe. The shorts
	/// are the ingredient ids in order, with -1 filling any missing ones. Three ingredients give
	/// their three ids followed by five -1 values, and ids past the eighth are dropped.
	/// ApplyItemGroups reads eight shorts per recipe.
	/// </summary>
	public void SendItemGroupDetails()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)Actor.UniformList.Count());
			for (int i = 0; i < Actor.UniformList.Count(); i++)
			{
				CraftRecipe item = (CraftRecipe)Actor.UniformList.ElementAt(i);
				dataStream.SetSByteDirect(item.Kind);
				dataStream.SetSByteDirect(item.IsActive);
				for (int j = 0; j < 8; j += 1)
				{
					if (j < item.IngredientIds.Length)
					{
						dataStream.SetShortRaw(item.IngredientIds[j]);
					}
					else
					{
						dataStream.SetShortRaw(-1);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 6, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Uses the same field order as SendItemList and sends it through SendSbyteArrayB with
	/// arguments 0 and 4.
	/// </summary>
	public void SendItemFilters()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteRelay(Actor.AttackStateOn);
			if (PageMenuScreen.ItemRows == null)
			{
				dataStream.SetSByteValue(1);
			}
			else
			{
				dataStream.SetSByteValue((sbyte)PageMenuScreen.ItemRows.Length);
				for (int i = 0; i < PageMenuScreen.ItemRows.Length; i++)
				{
					dataStream.SetShortSnapshot(PageMenuScreen.ItemRows[i][0]);
					dataStream.SetSByteDirect((sbyte)PageMenuScreen.ItemRows[i][1]);
				}
			}
			dataStream.SetSByteDirect(Actor.LastRoutine);
			GameActionSender.GetInstance().SendSbyteArrayB(0, 4, dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores a single string under the key ": " in local storage. An empty string writes nothing,
	/// and a null one throws before the try.
	/// </summary>
	public void SendChatLine(string linkP)
	{
		if (linkP.Length == 0)
		{
			return;
		}
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetText(linkP);
			TrigLookup.WriteFileSafeG(": ", dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends Actor.PhaseLevel as one value with arguments 1 and 3.
	/// </summary>
	public void SendGridFlag()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect(Actor.PhaseLevel);
			GameActionSender.GetInstance().SendSbyteArrayC(1, 3, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends GameScreen.LastSelectedIndex narrowed to a short, with arguments 1 and 4.
	/// </summary>
	public void SendLevelShort()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetShortRaw((short)GameScreen.LastSelectedIndex);
			GameActionSender.GetInstance().SendSbyteArrayC(1, 4, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Reads the big-endian short that SaveMainImage stores under "MAIN_" plus cotNV, and returns
	/// -1 when the record is absent or unreadable. For example, "VerdataMon" reads the key
	/// "MAIN_VerdataMon".
	/// </summary>
	public static short LoadShortSetting(string cotNV)
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("MAIN_" + cotNV);
		short thisIdImg = -1;
		try
		{
			if (data != null)
			{
				AssetReader dataStream = new AssetReader(new BytePayload(data));
				thisIdImg = dataStream.ReadInt16BigEndian();
				dataStream.Close();
			}
		}
		catch (Exception e)
		{
		}
		return thisIdImg;
	}
	/// <summary>
	/// Sends Actor.PhaseLevel as one value with arguments 1 and 2, the same pair SendRgbFlags uses.
	/// </summary>
	public void SendSelectedGroup()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect(Actor.PhaseLevel);
			GameActionSender.GetInstance().SendSbyteArrayC(1, 2, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// No setup is needed, since all the state this class touches is static.
	/// </summary>
	public ClientSession()
	{
	}
	/// <summary>
	/// Stores the caller's bytes under a fixed prefix followed by the decimal text of cotNV.
	/// </summary>
	public void SaveMaterialImage(short cotNV, sbyte[] meScreen)
	{
		try
		{
			TrigLookup.WriteFileSafeG("Nguyên Liệu" + cotNV.ToString(), meScreen);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// The full-grid counterpart of ApplyItemGrid: rows and columns both start at 0. Kind 0 looks
	/// the item up with FindItemByKindE, kind 1 uses FindSkillByKeyIndex, and the default learned
	/// move is element 0, placed in column 2. DispatchSyncMessage, DispatchRecordUpdate and
	/// DispatchSettingsMessage all call it for code 0.
	/// </summary>
	public void ApplyInventoryData(sbyte[] data)
	{
		if (data == null)
		{
			// With no payload, each row's column 2 gets the first learned move, provided
			// Actor.LearnedMoves is not empty.
			for (int i = 0; i < Actor.ActionSlots.Length; i++)
			{
				SkillInfo item2 = null;
				if (Actor.LearnedMoves.Count() > 0)
				{
					item2 = (SkillInfo)Actor.LearnedMoves.ElementAt(0);
				}
				if (item2 != null)
				{
					SpawnInfo item = new SpawnInfo(item2.ItemId2, -1);
					item.IconId = item2.IconId;
					item.ImageId = item2.ImageId;
					item.IsUpgraded = item2.Level5 == 2;
					Actor.ActionSlots[i][2].AttachLinkWithCode(item, item.ImageId);
				}
			}
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			SkillInfo expItem;
			for (int indexUIAfter = 0; indexUIAfter < Actor.ActionSlots.Length; indexUIAfter++)
			{
				for (int indexTab = 0; indexTab < Actor.ActionSlots[indexUIAfter].Length; indexTab++)
				{
					// Each slot starts with a kind value, and -1 means no id follows.
					int typeItemBag = dataStream.ReadRawSByte();
					if (typeItemBag != -1)
					{
						short numberCell = dataStream.ReadInt16BigEndian();
						GameItem indexUI;
						switch (typeItemBag)
						{
						case 0:
							indexUI = GameItem.FindItemByKindE(4, numberCell, Actor.EventList);
							if (indexUI == null)
							{
								continue;
							}
							Actor.ActionSlots[indexUIAfter][indexTab].AttachTerminal(indexUI);
							continue;
						case 1:
							break;
						default:
							continue;
						}
						// Reached only for kind 1, because the switch breaks out just for that
						// case. The upgraded mark here is set when Level5 equals 2.
						expItem = SkillInfo.FindSkillByKeyIndex(numberCell);
						if (expItem != null)
						{
							SpawnInfo item2 = new SpawnInfo(expItem.ItemId2, -1);
							item2.IconId = expItem.IconId;
							item2.ImageId = expItem.ImageId;
							item2.IsUpgraded = expItem.Level5 == 2;
							Actor.ActionSlots[indexUIAfter][indexTab].AttachLinkWithCode(item2, item2.ImageId);
						}
					}
				}
			}
			dataStream.Close();
			// After the grid is read, every row's column 2 is relinked to the first learned move
			// unless it already holds that ItemId2.
			expItem = (SkillInfo)Actor.LearnedMoves.ElementAt(0);
			if (expItem == null)
			{
				return;
			}
			for (int i = 0; i < Actor.ActionSlots.Length; i += 1)
			{
				if (Actor.LearnedMoves.Count() > 0)
				{
					if (Actor.ActionSlots[i][2].Link == null || Actor.ActionSlots[i][2].Link.ItemId2 != expItem.ItemId2)
					{
						SpawnInfo item2 = new SpawnInfo(expItem.ItemId2, -1);
						item2.IconId = expItem.IconId;
						item2.ImageId = expItem.ImageId;
						item2.IsUpgraded = expItem.Level5 == 2;
						Actor.ActionSlots[i][2].AttachLinkWithCode(item2, item2.ImageId);
					}
				}
			}
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores the short idCount, not image bytes, under a fixed prefix followed by cotNV.
	/// </summary>
	public static void SaveBlackPirateImage(short idCount, string cotNV)
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetShortRaw(idCount);
			TrigLookup.WriteFileSafeG("Hải Tặc Black" + cotNV, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// The first value turns Actor.AllowAutoSkill on when it is 0, which matches the flag encoding
	/// SendSoundSettings uses. The indices follow only when the flag is on.
	/// </summary>
	public void ApplyGlobalFlags(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AllowAutoSkill = dataStream.ReadSByte() == 0;
			if (Actor.AllowAutoSkill)
			{
				for (int i = 0; i < SettingsMenu.SelectedIndices.Length; i += 1)
				{
					SettingsMenu.SelectedIndices[i] = dataStream.ReadSByte();
				}
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores idCount as a short under "MAIN_" plus cotNV, which is the record LoadShortSetting
	/// reads. LoadShortSetting returns -1 when no record exists.
	/// </summary>
	public static void SaveMainImage(short idCount, string cotNV)
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetShortRaw(idCount);
			TrigLookup.WriteFileSafeG("MAIN_" + cotNV, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores the caller's bytes under a fixed prefix followed by the decimal text of cotNV.
	/// </summary>
	public void SaveOffChatImage(short cotNV, sbyte[] meScreen)
	{
		try
		{
			TrigLookup.WriteFileSafeG("Off Chat" + cotNV.ToString(), meScreen);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Writes a count, then for each recipe starting from list index 1 its Kind, IsActive and six
	/// shorts taken from ingredient positions 1 to 6, with -1 filling any that are missing.
	/// IngredientIds of length 4 give ids[1], ids[2] and ids[3] followed by three -1 values.
	/// </summary>
	public void SendItemGroupList()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)Actor.UniformList.GetItemCount());
			for (int i = 1; i < Actor.UniformList.GetItemCount(); i += 1)
			{
				CraftRecipe item = (CraftRecipe)Actor.UniformList.Get(i);
				dataStream.SetSByteDirect(item.Kind);
				dataStream.SetSByteDirect(item.IsActive);
				for (int u = 1; u < 7; u += 1)
				{
					if (u < item.IngredientIds.Length)
					{
						dataStream.SetShortValue(item.IngredientIds[u]);
					}
					else
					{
						dataStream.SetShortValue(-1);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayC(1, 8, dos.GetData());
			dataStream.Clear();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same routing as DispatchSyncMessage, with these differences. Code 1 goes to ApplyGroupFlags,
	/// a null code-4 payload resets the index to 0, and every single-value flag is read with
	/// ReadRawSByte and compared with 1.
	/// </summary>
	public void DispatchSettingsMessage(sbyte core, sbyte[] data)
	{
		switch (core)
		{
		case 0:
		{
			LastBlob = data;
			ApplyInventoryData(data);
			break;
		}
		case 1:
		{
			ApplyGroupFlags(data);
			break;
		}
		case 2:
		{
			ApplyFlagArray(data);
			break;
		}
		case 3:
		{
			ApplyGridIndexValue(data);
			break;
		}
		case 4:
		{
			if (data == null)
			{
				GameScreen.LastSelectedIndex = 0;
				return;
			}
			try
			{
				AssetReader dataStream = new AssetReader(new BytePayload(data));
				GameScreen.LastSelectedIndex = dataStream.ReadInt16BigEndian();
				dataStream.Close();
			}
			catch (Exception e)
			{
			}
			break;
		}
		case 5:
		{
			ApplyItemIndexList(data);
			break;
		}
		case 6:
		{
			ApplyItemGroups(data);
			break;
		}
		case 7:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.BubblesEnabled = dataStream.ReadRawSByte() == 1;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 8:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.ComboCount = dataStream.ReadRawSByte();
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 9:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.HasPickups = dataStream.ReadRawSByte() == 1;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		case 10:
		{
			if (data != null)
			{
				try
				{
					AssetReader dataStream = new AssetReader(new BytePayload(data));
					GameScreen.InvisibleMode = dataStream.ReadRawSByte() == 1;
					dataStream.Close();
				}
				catch (Exception e)
				{
				}
			}
			break;
		}
		}
	}
	/// <summary>
	/// Layout is a count, then for each recipe a Kind, an IsActive and eight big-endian shorts of
	/// ingredient ids. A count of zero or less adds nothing.
	/// </summary>
	public void ApplyItemGroups(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			sbyte size = dataStream.ReadRawSByte();
			for (int i = 0; i < size; i++)
			{
				CraftRecipe item2 = new CraftRecipe();
				item2.Kind = dataStream.ReadRawSByte();
				item2.IsActive = dataStream.ReadRawSByte();
				item2.IngredientIds = new short[8];
				for (int l = 0; l < 8; l += 1)
				{
					item2.IngredientIds[l] = dataStream.ReadInt16BigEndian();
				}
				// Recipes are appended to Actor.UniformList without clearing it, so entries
				// already in the list stay.
				Actor.UniformList.AppendItem(item2);
			}
			dataStream.Close();
			// Runs only when the whole payload decoded, because an exception jumps past it to the
			// catch.
			CraftRecipe.RefreshKindThreeStates(false);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same layout as ApplyRgbSettings, but Actor.AllowAutoPath is set when the first value is 0,
	/// and the three page values follow only in that case.
	/// </summary>
	public void ApplyRgbReply(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AllowAutoPath = dataStream.ReadSByte() == 0;
			if (Actor.AllowAutoPath)
			{
				GameMenuPanel.OnePageValue = dataStream.ReadSByte();
				GameMenuPanel.ZeroPageValue = dataStream.ReadSByte();
				GameMenuPanel.SubPageIndex = dataStream.ReadRawSByte();
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends GameScreen.LastSelectedIndex as a short through SendByteArrayItems with arguments 0
	/// and 4.
	/// </summary>
	public void SendLevelPacket()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetShortDirect((short)GameScreen.LastSelectedIndex);
			GameActionSender.GetInstance().SendByteArrayItems(0, 4, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Layout is a count, then for each recipe its Kind, IsActive and two shorts from ingredient
	/// positions 1 and 2, with -1 filling any that are missing. It is sent through SendSbyteArrayB
	/// with arguments 1 and 1.
	/// </summary>
	public void SendItemBonds()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteRelay((sbyte)Actor.UniformList.GetItemCount());
			for (int i = 0; i < Actor.UniformList.GetItemCount(); i++)
			{
				CraftRecipe item = (CraftRecipe)Actor.UniformList.GetItemAt(i);
				dataStream.SetSByteValue(item.Kind);
				dataStream.SetSByteDirect(item.IsActive);
				for (int k = 1; k < 3; k += 1)
				{
					if (k < item.IngredientIds.Length)
					{
						dataStream.SetShortRaw(item.IngredientIds[k]);
					}
					else
					{
						dataStream.SetShortSnapshot(-1);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayB(1, 1, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends GameScreen.HasPickups as 1 or 0 with arguments 1 and 9.
	/// </summary>
	public void SendSoundOn()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)(GameScreen.HasPickups ? 1 : 0));
			GameActionSender.GetInstance().SendSbyteArrayC(1, 9, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// The inverse of SendExtraFlags: only a first value of exactly 1 enables auto-skill. It then
	/// reads one value into each SelectedIndices slot, in order, so the array's current length
	/// decides how many values are consumed. The three Dispatch methods use it for code 2.
	/// </summary>
	public void ApplyFlagArray(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AllowAutoSkill = dataStream.ReadRawSByte() == 1;
			if (Actor.AllowAutoSkill)
			{
				for (int i = 0; i < SettingsMenu.SelectedIndices.Length; i++)
				{
					SettingsMenu.SelectedIndices[i] = dataStream.ReadRawSByte();
				}
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends GameScreen.BubblesEnabled as 1 or 0 with arguments 1 and 7.
	/// </summary>
	public void SendFlashState()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)(GameScreen.BubblesEnabled ? 1 : 0));
			GameActionSender.GetInstance().SendSbyteArrayC(1, 7, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same layout as SendItemList, sent with arguments 1 and 5 through SendSbyteArrayC.
	/// </summary>
	public void SendItemIndexLists()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect(Actor.AttackStateOn);
			if (PageMenuScreen.ItemRows == null)
			{
				dataStream.SetSByteDirect(0);
			}
			else
			{
				dataStream.SetSByteDirect((sbyte)PageMenuScreen.ItemRows.Length);
				for (int i = 0; i < PageMenuScreen.ItemRows.Length; i += 1)
				{
					dataStream.SetShortRaw(PageMenuScreen.ItemRows[i][0]);
					dataStream.SetSByteDirect((sbyte)PageMenuScreen.ItemRows[i][1]);
				}
			}
			dataStream.SetSByteDirect(Actor.LastRoutine);
			GameActionSender.GetInstance().SendSbyteArrayC(1, 5, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Covers rows from 1 and all columns. Each slot gets its kind, and a kind 0 slot also gets its
	/// Terminal's ItemId2. The result is sent through SendSbyteArrayB with arguments 1 and 1.
	/// </summary>
	public void SendPartyMembers()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			for (int c = 1; c < Actor.ActionSlots.Length; c++)
			{
				for (int i = 0; i < Actor.ActionSlots[c].Length; i++)
				{
					dataStream.SetSByteValue(Actor.ActionSlots[c][i].GetOccupantKind());
					if (Actor.ActionSlots[c][i].GetOccupantKind() == 0)
					{
						dataStream.SetShortSnapshot(Actor.ActionSlots[c][i].Terminal.ItemId2);
					}
					else if (Actor.ActionSlots[c][i].GetOccupantKind() == 0)
					{
						dataStream.SetShortSnapshot(Actor.ActionSlots[c][i].Link.ItemId2);
					}
				}
			}
			GameActionSender.GetInstance().SendSbyteArrayB(1, 1, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same layout as SendRgbSettings, sent through SendSbyteArrayB with arguments 0 and 0.
	/// </summary>
	public void SendRgbBuffer()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)(Actor.AllowAutoPath ? 1 : 0));
			if (Actor.AllowAutoPath)
			{
				dataStream.SetSByteDirect((sbyte)GameMenuPanel.OnePageValue);
				dataStream.SetSByteRelay((sbyte)GameMenuPanel.ZeroPageValue);
				dataStream.SetSByteDirect((sbyte)GameMenuPanel.SubPageIndex);
			}
			GameActionSender.GetInstance().SendSbyteArrayB(0, 0, dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Restores the saved login first, then loads nine data versions into GameActionSender. Each
	/// version is -1 when its record is missing. The helpers put different prefixes on the keys, so
	/// these records are separate from the ones LoadVerdataSettings reads.
	/// </summary>
	public void LoadStartupSettings()
	{
		LoadUserPassword();
		GameActionSender.VerCharPart = LoadShortRecord("SUB_image");
		GameActionSender.MonDataVersion = LoadMenuValue("Menu");
		GameActionSender.AttributeDataVersion = LoadShortSetting("Decorate");
		GameActionSender.PotionDataVersion = LoadDamageSetting("Tiềm Năng");
		GameActionSender.MapNameDataVersion = LoadDamageSetting("Bạn cần cài đặt tự động đánh trước");
		GameActionSender.ItemMapVersion = LoadShortSetting(".00");
		GameActionSender.ImageDataVersion = LoadMenuValue(" ");
		GameActionSender.PotionQuestDataVersion = LoadDamageSetting("Trục xuất");
		GameActionSender.UpgradeDataVersion = LoadDamageSetting("Ai giao dịch không");
	}
	/// <summary>
	/// Stores the caller's bytes under "point" followed by the decimal text of core, so 7 gives
	/// "point7".
	/// </summary>
	public void SavePointImage(short core, sbyte[] data)
	{
		try
		{
			TrigLookup.WriteFileSafeG("point" + core.ToString(), data);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// A first value of 0 enables auto-skill. Indices are then filled from position 1 upward, so
	/// SelectedIndices[0] keeps its previous value and one fewer value is consumed than the array
	/// holds.
	/// </summary>
	public void ApplyFlagBuffer(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AllowAutoSkill = dataStream.ReadSByte() == 0;
			if (Actor.AllowAutoSkill)
			{
				for (int i = 1; i < SettingsMenu.SelectedIndices.Length; i++)
				{
					SettingsMenu.SelectedIndices[i] = dataStream.ReadSByte();
				}
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Follows the same steps as LoadUserPassword, with three differences. Text goes in through
	/// SetTextAndCaret, the server byte is read only when more than one byte remains, and an
	/// out-of-range index falls back to 1. It returns false when no record exists.
	/// </summary>
	public bool LoadQuickAccount()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("Mở nhanh");
		if (data == null)
		{
			if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
			{
				GameClient.ServerIndex = 0;
			}
			return false;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			GameClient.LoginScreen.LeftMenuButton.SetTextAndCaret(dataStream.ReadString());
			GameClient.LoginScreen.Bounds.SetTextAndCaret(dataStream.ReadString());
			CharacterSelectScreen.SelectedSlot = dataStream.ReadSByte();
			if (dataStream.RemainingLength() > 1)
			{
				GameClient.ServerIndex = dataStream.ReadSByte();
				if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length)
				{
					GameClient.ServerIndex = 1;
				}
			}
			else
			{
				GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
		return true;
	}
	/// <summary>
	/// Same layout and flag sense as ApplyFlagArray, read with ReadSByte instead of ReadRawSByte.
	/// </summary>
	public void ApplyFlagArrayBool(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.AllowAutoSkill = dataStream.ReadSByte() == 1;
			if (Actor.AllowAutoSkill)
			{
				for (int i = 0; i < SettingsMenu.SelectedIndices.Length; i++)
				{
					SettingsMenu.SelectedIndices[i] = dataStream.ReadSByte();
				}
			}
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Returns the string that SaveIpLast stores. It returns an empty string when the record is
	/// missing, and also when it cannot be read, after logging.
	/// </summary>
	public static string LoadLastIp()
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("MAIN_ip_last");
		if (data == null)
		{
			return "";
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			string IP = dataStream.ReadString();
			dataStream.Close();
			return IP;
		}
		catch (Exception e)
		{
			RuntimeUtils.LogEntry("loi ip");
			return "";
		}
	}
	/// <summary>
	/// Copies one value into Actor.PhaseLevel. The three Dispatch methods use it for code 3.
	/// </summary>
	public void ApplyGridIndexValue(sbyte[] data)
	{
		if (data == null)
		{
			return;
		}
		try
		{
			AssetReader dataStream = new AssetReader(new BytePayload(data));
			Actor.PhaseLevel = dataStream.ReadRawSByte();
			dataStream.Close();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores a single string under a fixed key in local storage. An empty string writes nothing.
	/// </summary>
	public void SendGuildChat(string linkP)
	{
		if (linkP.Length == 0)
		{
			return;
		}
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetText(linkP);
			TrigLookup.WriteFileSafeG("G.Chót", dos.GetData());
			dataStream.Flush();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Writes the record LoadLastIp reads. An empty address is skipped, so the previous value
	/// stays.
	/// </summary>
	public void SaveIpLast(string ipLast)
	{
		if (ipLast.Length == 0)
		{
			return;
		}
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetText(ipLast);
			TrigLookup.WriteFileSafeG("MAIN_ip_last", dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Writes the record LoadLastUser reads. An empty name is skipped, so the previous value stays.
	/// </summary>
	public void SaveLastUser(string userlast)
	{
		if (userlast.Length == 0)
		{
			return;
		}
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetText(userlast);
			TrigLookup.WriteFileSafeG("MAIN_user_last", dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends Actor.PhaseLevel as one value through SendSbyteArrayB with arguments 0 and 8.
	/// </summary>
	public void SendSelectedBytes()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteValue(Actor.PhaseLevel);
			GameActionSender.GetInstance().SendSbyteArrayB(0, 8, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Sends GameScreen.InvisibleMode as 1 or 0 with arguments 1 and 10.
	/// </summary>
	public void SendHeroSound()
	{
		DataHolder dos = new DataHolder();
		SyncedValueWriter dataStream = new SyncedValueWriter(dos);
		try
		{
			dataStream.SetSByteDirect((sbyte)(GameScreen.InvisibleMode ? 1 : 0));
			GameActionSender.GetInstance().SendSbyteArrayC(1, 10, dos.GetData());
			dataStream.ClearPending();
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Stores raw bytes under "MAIN_" plus cotNV, the same key OpenMainRecord opens for reading.
	/// </summary>
	public static void SaveMainFile(sbyte[] data, string cotNV)
	{
		try
		{
			TrigLookup.WriteFileSafeG("MAIN_" + cotNV, data);
		}
		catch (Exception e)
		{
		}
	}
	/// <summary>
	/// Same as LoadShortRecord, with "Damage" put in front of cotNV. It returns -1 when the record
	/// is missing or unreadable.
	/// </summary>
	public static short LoadDamageSetting(string cotNV)
	{
		sbyte[] data = TrigLookup.ReadFileBytesC("Damage" + cotNV);
		short iD = -1;
		try
		{
			if (data != null)
			{
				AssetReader dataStream = new AssetReader(new BytePayload(data));
				iD = dataStream.ReadInt16BigEndian();
				dataStream.Close();
			}
		}
		catch (Exception e)
		{
		}
		return iD;
	}
	/// <summary>
	/// Loads the same nine GameActionSender versions as LoadStartupSettings, but every key goes
	/// through LoadShortSetting. "VerdataPotion", for example, reads the key "MAIN_VerdataPotion".
	/// </summary>
	public void LoadVerdataSettings()
	{
		LoadUserPassword();
		GameActionSender.VerCharPart = LoadShortSetting("VerdataCharPart");
		GameActionSender.MonDataVersion = LoadShortSetting("VerdataMon");
		GameActionSender.AttributeDataVersion = LoadShortSetting("VerdataAttri");
		GameActionSender.PotionDataVersion = LoadShortSetting("VerdataPotion");
		GameActionSender.MapNameDataVersion = LoadShortSetting("VerdataNameMap");
		GameActionSender.ItemMapVersion = LoadShortSetting("VerdataItemMap");
		GameActionSender.ImageDataVersion = LoadShortSetting("VerdataImageSave");
		GameActionSender.PotionQuestDataVersion = LoadShortSetting("VerdataNamePotionquest");
		GameActionSender.UpgradeDataVersion = LoadShortSetting("VerdataUpgradeSave");
	}
	/// <summary>
	/// Saves the settings the server keeps for the player: the auto-skill choices, auto path, the
	/// phase level and the uniform groups.
	/// </summary>
	public void Save()
	{
		// The four sends are independent and return nothing. Each catches its own errors, so a
		// failure in one does not stop the rest.
		SendExtraFlags();
		SendRgbSettings();
		SendSelectedIndex();
		SendItemGroups();
	}
}
