using System;

/// <summary>
/// Builds each outgoing game message the same way: OpenConnection starts a message with a command
/// code, the fields are written into connection.GetBuffer() in a fixed order, and CloseSession ends
/// it. The order and width of those writes are the wire layout, so reordering two writes or
/// switching WriteInt16 and WriteByteFromInt changes what the receiver decodes. Every write block
/// has an empty catch, so an exception mid-payload is dropped and CloseSession still runs with
/// whatever was already written.
/// </summary>
public class GameActionSender : ProxyGateway
{
	/// <summary>
	/// Created on the first GetInstance call and reused for every later one.
	/// </summary>
	protected static GameActionSender Instance;

	public const sbyte MessageType15 = 15;

	public const sbyte MessageType25 = 25;

	public const sbyte MessageType1 = 1;

	public const sbyte MessageType2 = 2;

	public const sbyte MessageType3 = 3;

	public const sbyte MessageType4 = 4;

	public const sbyte MessageType5 = 5;

	public const sbyte MessageType6 = 6;

	public const sbyte MessageType7 = 7;

	public const sbyte MessageType8 = 8;

	public const sbyte MessageType9 = 9;

	public const sbyte MessageType10 = 10;

	public const sbyte MessageType11 = 11;

	public const sbyte MessageType12 = 12;

	public const sbyte MessageType13 = 13;

	public const sbyte MessageType19 = 19;

	public const sbyte MessageType17 = 17;

	public const sbyte MessageType18 = 18;

	public const sbyte MessageType21 = 21;

	public const sbyte MessageType22 = 22;

	public const sbyte MessageType23 = 23;

	public const sbyte MessageType24 = 24;

	public const sbyte MessageType26 = 26;

	public const sbyte MessageType27 = 27;

	public const sbyte MessageType28 = 28;

	public const sbyte MessageType29 = 29;

	public const sbyte MessageType30 = 30;

	public const sbyte MessageType31 = 31;

	/// <summary>
	/// Static flags and version fields shared by every user of the class; nothing in this type sets
	/// or reads them.
	/// </summary>
	public static bool PrimaryDataLoaded;

	public static bool SecondaryDataLoaded;

	public static short MonDataVersion;

	public static short PotionDataVersion;

	public static short AttributeDataVersion;

	public static short ItemMapVersion;

	public static short MapNameDataVersion;

	public static short PotionQuestDataVersion;

	public static short VerCharPart;

	public static short ImageDataVersion;

	public static short UpgradeDataVersion;

	public static short ClanPotionDataVersion;

	public const string DataMon = "dataMon";

	public const string DataPotion = "dataPotion";

	public const string DataAttri = "dataAttri";

	public const string DataCharPart = "dataCharPart";

	public const string DataNameMap = "dataNameMap";

	public const string DataNamePotionquest = "dataNamePotionquest";

	public const string DataItemMap = "dataItemMap";

	public const string DataImageSave = "dataImageSave";

	public const string DataUpgradeSave = "dataUpgradeSave";

	public const string DataPotionClan = "dataPotionClan";

	public const sbyte RequestType1 = 1;

	public const sbyte RequestType2 = 2;

	/// <summary>
	/// GetData opens its message with the literal -7 rather than this constant, so changing either
	/// one leaves the other on the old value.
	/// </summary>
	public const sbyte RequestGetData = -7;

	public const sbyte ActionType0 = 0;

	public const sbyte ActionType1 = 1;

	public const sbyte ActionType2 = 2;

	public const sbyte ActionType3 = 3;

	public const sbyte StatusType1 = 1;

	public const sbyte StatusType2 = 2;

	public const sbyte StatusType4 = 4;

	public const sbyte StatusType5 = 5;

	public const sbyte ToggleType0 = 0;

	public const sbyte ToggleType1 = 1;

	public const sbyte OptionType0 = 0;

	public const sbyte OptionType1 = 1;

	public const sbyte SlotType0 = 0;

	public const sbyte SlotType1 = 1;

	public const sbyte SlotType2 = 2;

	public const sbyte EntryType0 = 0;

	public const sbyte EntryType1 = 1;

	public const sbyte EntryType2 = 2;

	public const sbyte EntryType3 = 3;

	public const sbyte EntryType4 = 4;

	public const sbyte EntryType5 = 5;

	public const sbyte EntryType6 = 6;

	public const sbyte EntryType7 = 7;

	public const sbyte EntryType9 = 9;

	public const sbyte EntryType10 = 10;

	public const sbyte EntryType11 = 11;

	public const sbyte EntryType12 = 12;

	public const sbyte EntryType13 = 13;

	public const sbyte EntryType14 = 14;

	public const sbyte EntryType15 = 15;

	public const sbyte EntryType16 = 16;

	public const sbyte EntryType17 = 17;

	public const sbyte SideType0 = 0;

	public const sbyte SideType1 = 1;

	public const sbyte MenuType0 = 0;

	public const sbyte MenuType1 = 1;

	public const sbyte MenuType2 = 2;

	public const sbyte MenuType3 = 3;

	public const sbyte MenuType4 = 4;

	public const sbyte MenuType5 = 5;

	public const sbyte MenuType6 = 6;

	public const sbyte MenuType7 = 7;

	public const sbyte MenuType8 = 8;

	public const sbyte MenuType9 = 9;

	public const sbyte MenuType10 = 10;

	public const sbyte MenuType11 = 11;

	public const sbyte DefaultType0 = 0;

	public const sbyte StepType0 = 0;

	public const sbyte StepType1 = 1;

	public const sbyte StepType2 = 2;

	public const sbyte StepType3 = 3;

	public const sbyte StepType4 = 4;

	public const sbyte ModeType1 = 1;

	public const sbyte ModeType2 = 2;

	public const sbyte ModeType3 = 3;

	public const sbyte ModeType4 = 4;

	public const sbyte GroupType0 = 0;

	public const sbyte GroupType1 = 1;

	public const sbyte GroupType2 = 2;

	public const sbyte GroupType3 = 3;

	public const sbyte GroupType4 = 4;

	public const sbyte GroupType5 = 5;

	public const sbyte GroupType6 = 6;

	public const sbyte GroupType15 = 15;

	public const sbyte GroupType16 = 16;

	public const sbyte GroupType17 = 17;

	public const sbyte GroupType18 = 18;

	public const sbyte GroupType19 = 19;

	public const sbyte GroupType20 = 20;

	/// <summary>
	/// Sends two separate messages, in order: the player's position under command 1 (through
	/// SendTwoShorts), then the item index under command -19.
	/// </summary>
	public void SendItemUse(short itemIndex)
	{
		// The position message is skipped when there is no player, but the -19 message still goes
		// out.
		if (GameScreen.Player != null)
		{
			// The casts keep only what fits in a short. If the coordinates are ints, 70000 would
			// go out as 4464 (70000 - 65536).
			SendTwoShorts((short)GameScreen.Player.PositionX, (short)GameScreen.Player.PositionY);
		}
		OpenConnection(-19);
		try
		{
			connection.GetBuffer().WriteInt16(itemIndex);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The command code comes from the caller, so this one body serves any message whose payload is
	/// two single bytes.
	/// </summary>
	public void SendThreeBytes(sbyte command, sbyte type, sbyte id)
	{
		OpenConnection(command);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemPurchaseBatch(sbyte type, sbyte index, short itemId, sbyte option, sbyte option2)
	{
		OpenConnection(6);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(option);
			connection.GetBuffer().WriteByteFromInt(option2);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemSlot(short itemId, sbyte index, sbyte slot)
	{
		OpenConnection(69);
		try
		{
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteByteFromInt(slot);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendByte(sbyte type)
	{
		OpenConnection(-108);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is shopType as a byte, then templateId and amount as shorts, then one more byte only
	/// for shop types 116 and 118.
	/// </summary>
	public void BuyPotion(sbyte shopType, short templateId, short amount, sbyte index)
	{
		RuntimeUtils.LogEntry("Buy_Item_Potion " + templateId);
		OpenConnection(-18);
		try
		{
			connection.GetBuffer().WriteByteFromInt(shopType);
			connection.GetBuffer().WriteInt16(templateId);
			connection.GetBuffer().WriteInt16(amount);
			// For every other shop type the message ends after amount, and index is not sent.
			if (shopType == 116 || shopType == 118)
			{
				connection.GetBuffer().WriteByteFromInt(index);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Opens with command -7, the value also held in RequestGetData. The log line runs after the
	/// message is closed, so it appears even if the write failed.
	/// </summary>
	public void GetData(sbyte type)
	{
		OpenConnection(-7);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
		RuntimeUtils.LogEntry("getdata=" + type);
	}

	/// <summary>
	/// No payload. Ends with ReleaseHandler instead of CloseSession, as do SendSbyteItem,
	/// SendEmptyD, SendShortSbyteE and SendSbyteX; every other sender here ends with CloseSession.
	/// </summary>
	public void SendPing()
	{
		OpenConnection(37);
		ReleaseHandler();
	}

	public void SendItemTransfer(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		OpenConnection(75);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendByteAndInt(sbyte type, int number)
	{
		OpenConnection(-29);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt32(number);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Writes no count field, only one short per entry whose Kind is 0. An empty list, or one with
	/// no Kind 0 entries, produces a message with no payload.
	/// </summary>
	public void SendItemListOwned(ObjectList list)
	{
		OpenConnection(33);
		try
		{
			for (int i = 0; i < list.CountSafe(); i++)
			{
				// An entry that is not an Actor3 throws here. The catch ends the loop, and the
				// message is closed with the identifiers written before it.
				Actor3 actor = (Actor3)list.LookupAt(i);
				if (actor.Kind == 0)
				{
					connection.GetBuffer().WriteInt16(actor.Identifier);
				}
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// text is used before the try, so a null text throws out of this method after OpenConnection
	/// has run.
	/// </summary>
	public void UsePotion(string text)
	{
		OpenConnection(56);
		if (text.CompareTo("F1") == 0)
		{
			CheckPotionTarget();
		}
		try
		{
			connection.GetBuffer().WriteUtf8String(text);
		}
		catch (Exception)
		{
		}
		CloseSession();
		// Adds a local copy of the line to the system chat tab after sending. This reads
		// GameScreen.Player.Name, so a player must exist, unlike in SendItemUse.
		GameClient.ChatTabs.AddTabMessageDefault(Strings.SystemChannelName, "", GameScreen.Player.Name + "Potion" + text, 1, false);
	}

	public void SendPetAction(sbyte action, short targetId, sbyte index)
	{
		OpenConnection(59);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(targetId);
			connection.GetBuffer().WriteByteFromInt(index);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEquipAction(sbyte type, short itemId, sbyte position, sbyte value)
	{
		OpenConnection(64);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(position);
			connection.GetBuffer().WriteByteFromInt(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShort(short code)
	{
		OpenConnection(16);
		try
		{
			connection.GetBuffer().WriteInt16(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendCharSlot(sbyte action)
	{
		OpenConnection(-69);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemId(sbyte type, short id)
	{
		OpenConnection(74);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoBytes(sbyte type, sbyte amount)
	{
		OpenConnection(43);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SpinMedal(sbyte action, sbyte type, short id)
	{
		RuntimeUtils.LogEntry("QUAY_HUY_HIEU>>>>>>>>>>> goilen=" + action + " type = " + type + " id = " + id);
		OpenConnection(-95);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is type as a byte, number as a short, then extra as a byte.
	/// </summary>
	public void SendWithDelay(sbyte type, short number, sbyte extra)
	{
		OpenConnection(-35);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(number);
			connection.GetBuffer().WriteByteFromInt(extra);
		}
		catch (Exception)
		{
		}
		CloseSession();
		// InputLockTimer is set only after the message is closed, so the lock starts once the send
		// has been attempted. SendItemLevelUp sets the same timer to 78.
		GameClient.InputLockTimer = 4500;
	}

	/// <summary>
	/// Payload is type as a byte, then firstId as a short. secondId follows only for types 2 and 3.
	/// </summary>
	public void SendTypedItem(sbyte type, short firstId, short secondId)
	{
		OpenConnection(-77);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(firstId);
			if (type == 2 || type == 3)
			{
				connection.GetBuffer().WriteInt16(secondId);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	private void CheckUpgradeTarget()
	{
		if (GameScreen.Player.JDPLHFEJAMO == -51 || GameScreen.Player.JDPLHFEJAMO == 131 || GameScreen.Player.JDPLHFEJAMO == 45)
		{
			OpenConnection(-78);
			CloseSession();
		}
	}

	/// <summary>
	/// Payload is groupId as a short, index as a byte, a count byte, then one short Identifier per
	/// Point3D entry.
	/// </summary>
	public void SendItemCollection(short groupId, sbyte index, ObjectList list)
	{
		OpenConnection(79);
		try
		{
			connection.GetBuffer().WriteInt16(groupId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteByteFromInt(list.GetItemCount());
			for (int i = 0; i < list.SizeOrOne(); i++)
			{
				Point3D point = (Point3D)list.ObtainAt(i);
				connection.GetBuffer().WriteInt16(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPetSlot(sbyte action, short id)
	{
		OpenConnection(49);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Sends one byte: GameLauncher.FallbackChannel when IsSpecialMode() is true, otherwise
	/// CustomGuiRenderer.Scale.
	/// </summary>
	public void SendLoginMode()
	{
		OpenConnection(-38);
		try
		{
			if (GameClient.IsSpecialMode())
			{
				connection.GetBuffer().WriteByteFromInt(GameLauncher.FallbackChannel);
			}
			else
			{
				connection.GetBuffer().WriteByteFromInt(CustomGuiRenderer.Scale);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is type and id as bytes, then a short length and one byte per value.
	/// </summary>
	public void SendByteArrayItems(sbyte type, sbyte id, sbyte[] values)
	{
		OpenConnection(-124);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
			// A null array omits the length field entirely rather than writing 0, so the message
			// ends after id. An empty array writes length 0 and no bytes.
			if (values != null)
			{
				int length = values.Length;
				// Example: values {5, 6, 7} go out as the short 3 followed by three bytes.
				connection.GetBuffer().WriteInt16(length);
				for (int i = 0; i < length; i++)
				{
					connection.GetBuffer().WriteByteFromInt(values[i]);
				}
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Sends one short, the sum id + index, after an optional rewrite of both parts.
	/// </summary>
	public void SendGoldAmount(short id, short index)
	{
		// The rewrite applies only when index is exactly -23 and id is at least -174. For example,
		// id 0 and index -23 becomes id -69 and index -184, so -253 is sent instead of -23.
		if (index == -23 && id >= -174)
		{
			index = -184;
			id -= 69;
		}
		OpenConnection(-126);
		try
		{
			// The sum is computed as an int, so the range check is whatever the int overload of
			// WriteInt16 does with it.
			connection.GetBuffer().WriteInt16(id + index);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendBetResult(sbyte type, sbyte action, int betAmount, sbyte side, sbyte flag)
	{
		RuntimeUtils.LogWarning(string.Concat(new object[]
		{
			action,
			".",
			betAmount,
			"0900000000",
			side,
			".png"
		}));
		OpenConnection(-121);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt32(betAmount);
			connection.GetBuffer().WriteByteFromInt(side);
			connection.GetBuffer().WriteByteFromInt(flag);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPetRequest(sbyte action, sbyte type, short id)
	{
		RuntimeUtils.LogEntry("Send_Pet>>>>>>>>>>> goilen=" + action + " type = " + type + " id = " + id);
		OpenConnection(-80);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPetFlag(sbyte action)
	{
		OpenConnection(8);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendByteSingle(sbyte id)
	{
		OpenConnection(-55);
		try
		{
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is type as a byte, a count byte, then per item its ItemId2 as a short and its Kind
	/// as a byte. Command 81 is shared with the other three SendItemBundle overloads, each with a
	/// different layout.
	/// </summary>
	public void SendItemBundle(sbyte type, ObjectList items)
	{
		OpenConnection(81);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(items.CountNullSafe());
			for (sbyte index = 0; index < items.CountNullSafe(); index += 1)
			{
				GameItem item = (GameItem)items.LookupAt(index);
				connection.GetBuffer().WriteInt16(item.ItemId2);
				connection.GetBuffer().WriteByteFromInt(item.Kind);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is action as a byte, a count byte, then one short MessageId per ItemSlot.
	/// </summary>
	public void SendSkillList(sbyte action, ObjectList list)
	{
		OpenConnection(-104);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(list.CountNodes());
			for (int i = 0; i < list.CountDefault(); i++)
			{
				ItemSlot slot = (ItemSlot)list.SelectAt(i);
				connection.GetBuffer().WriteInt16(slot.MessageId);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Lazy creation with no locking; see Instance.
	/// </summary>
	public static GameActionSender GetInstance()
	{
		if (GameActionSender.Instance == null)
		{
			GameActionSender.Instance = new GameActionSender();
		}
		return GameActionSender.Instance;
	}

	public void SendShortOnly(short value)
	{
		OpenConnection(34);
		try
		{
			connection.GetBuffer().WriteInt16(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPetEquip(sbyte type, short firstId, short secondId)
	{
		OpenConnection(-47);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(firstId);
			if (type == 2 || type == 7)
			{
				connection.GetBuffer().WriteInt16(secondId);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoSbytes(sbyte type, sbyte choice)
	{
		OpenConnection(-72);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(choice);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// SendSelfMount and SendItemSlotB send the same payload (map Active as a short, CurrentPhase
	/// as a byte) under the same command 1. SendSlotItem sends it under command 0.
	/// </summary>
	public void SendSelfMount()
	{
		OpenConnection(1);
		try
		{
			connection.GetBuffer().WriteInt16(GameClient.Map.Active);
			connection.GetBuffer().WriteByteFromInt(GamePacketHandler.CurrentPhase);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendNameError(sbyte type)
	{
		OpenConnection(-3);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
		RuntimeUtils.LogError("Tên nhân vật không thể để trống." + type);
	}

	/// <summary>
	/// Same layout as SendSixFieldsE with five arguments, but under command 28.
	/// </summary>
	public void SendMountAction(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		OpenConnection(28);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
			// The trailing short is always -1. The six-argument senders let the caller choose it.
			connection.GetBuffer().WriteInt16(-1);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemSlotPair(sbyte type, short id, sbyte action)
	{
		OpenConnection(-25);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendWinLose(sbyte action)
	{
		RuntimeUtils.LogError("Win/Lose: " + action);
		OpenConnection(-23);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Field order is: type, username, password, one mode byte, a version string, DefaultChannel,
	/// SelectedSlot, the default title, and a fixed string. SendLogin uses the same shape under
	/// command 55.
	/// </summary>
	public void SendRegister(string username, string password, sbyte type)
	{
		RuntimeUtils.LogEntry("gui de dang ki ne type = " + type + "  us = " + username);
		OpenConnection(-2);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteUtf8String(username);
			connection.GetBuffer().WriteUtf8String(password);
			// Offline mode is tested first, so it writes 0 even when the special mode would also
			// be true.
			if (GameClient.IsOfflineMode)
			{
				connection.GetBuffer().WriteByteFromInt(0);
			}
			else if (GameClient.IsSpecialMode())
			{
				connection.GetBuffer().WriteByteFromInt(GameLauncher.FallbackChannel);
			}
			else
			{
				connection.GetBuffer().WriteByteFromInt(CustomGuiRenderer.Scale);
			}
			// The same text appears in the version entry that ShowModMenu builds.
			connection.GetBuffer().WriteUtf8String("1.2.9");
			connection.GetBuffer().WriteByteFromInt(GameLauncher.DefaultChannel);
			connection.GetBuffer().WriteByteFromInt(CharacterSelectScreen.SelectedSlot);
			connection.GetBuffer().WriteUtf8String(GameLauncher.GetDefaultTitle());
			connection.GetBuffer().WriteUtf8String("checkmodhaitac:android:isolatedSplits=true");
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPercentItem(sbyte action, sbyte type, short id)
	{
		RuntimeUtils.LogMessage(string.Concat(new object[]
		{
			action,
			"%",
			type,
			" ",
			id
		}));
		OpenConnection(32);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemQuantity(sbyte action, short templateId)
	{
		OpenConnection(-86);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(templateId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortByte(short id, sbyte type)
	{
		OpenConnection(-23);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(0);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	private void CheckPotionTarget()
	{
		if (GameScreen.Player.JDPLHFEJAMO == -145 || GameScreen.Player.JDPLHFEJAMO == 174 || GameScreen.Player.JDPLHFEJAMO == 136)
		{
			OpenConnection(64);
			CloseSession();
		}
	}

	public void SendSbyteTwo(sbyte type, sbyte choice)
	{
		OpenConnection(-20);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(choice);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyte(sbyte action)
	{
		OpenConnection(60);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSixFields(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		OpenConnection(-69);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
			connection.GetBuffer().WriteInt16(extraValue);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortOnlyEnd(short id)
	{
		OpenConnection(-44);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemBatch(sbyte type, short ownerId, ObjectList items)
	{
		OpenConnection(34);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(ownerId);
			connection.GetBuffer().WriteByteFromInt(items.CountOrDefault());
			for (sbyte index = 0; index < items.SizeOrOne(); index += 1)
			{
				GameItem item = (GameItem)items.ReadItemAt(index);
				connection.GetBuffer().WriteInt16(item.ItemId2);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortK(short value)
	{
		OpenConnection(-84);
		try
		{
			connection.GetBuffer().WriteInt16(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortU(sbyte type, short itemId, sbyte position)
	{
		OpenConnection(-48);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(position);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendFourFieldsD(sbyte action, short itemId, sbyte index, short value)
	{
		OpenConnection(45);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortSbyte(short id, sbyte amount)
	{
		OpenConnection(-11);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteEnd(sbyte action)
	{
		OpenConnection(54);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemCount(sbyte code, short amount)
	{
		OpenConnection(115);
		try
		{
			connection.GetBuffer().WriteByteFromInt(code);
			connection.GetBuffer().WriteInt16(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortAlt(short number)
	{
		OpenConnection(22);
		try
		{
			connection.GetBuffer().WriteInt16(number);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteAlt(sbyte action)
	{
		OpenConnection(-63);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemListPets(sbyte action, ObjectList list)
	{
		OpenConnection(101);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(list.CountNullSafe());
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				ItemSlot slot = (ItemSlot)list.LookupAt(i);
				connection.GetBuffer().WriteInt16(slot.MessageId);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTypeCodes()
	{
		OpenConnection(65);
		try
		{
			connection.GetBuffer().WriteUtf8String(GameLauncher.PendingUrl);
			connection.GetBuffer().WriteUtf8String(GameLauncher.LastUrl);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTypedOwner(sbyte type, short firstId, short secondId)
	{
		OpenConnection(14);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(firstId);
			if (type == 6 || type == 7)
			{
				connection.GetBuffer().WriteInt16(secondId);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteNoReset(sbyte action)
	{
		OpenConnection(38);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendDiceGame(sbyte type, sbyte action, int betAmount, sbyte side, sbyte flag)
	{
		RuntimeUtils.LogEntry("Tai Xiu >>>>>>>>>>> goilen=" + action + " tienDatCuoc = " + betAmount + " cua = " + side);
		OpenConnection(80);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt32(betAmount);
			connection.GetBuffer().WriteByteFromInt(side);
			connection.GetBuffer().WriteByteFromInt(flag);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoItems(sbyte type, sbyte action)
	{
		OpenConnection(125);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendName(string name)
	{
		OpenConnection(-42);
		try
		{
			connection.GetBuffer().WriteUtf8String(name);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Fills GamePacketHandler.ModMenuEntry1 to ModMenuEntry10. ShowAdminMenu writes the same ten
	/// static slots, so whichever menu was built last owns them.
	/// </summary>
	public void ShowModMenu()
	{
		ObjectList menuItems = new ObjectList();
		GamePacketHandler.ModMenuEntry1 = new Unit("\nMod Skill: ", 5, 8, GameClient.PacketHandler);
		menuItems.AddItemTail(GamePacketHandler.ModMenuEntry1);
		GamePacketHandler.ModMenuEntry2 = new Unit("FPS: 60", 2, 0, GameClient.PacketHandler);
		menuItems.QueueItem(GamePacketHandler.ModMenuEntry2);
		GamePacketHandler.ModMenuEntry3 = new Unit("\n", 5, 0, GameClient.PacketHandler);
		menuItems.AddLast(GamePacketHandler.ModMenuEntry3);
		GamePacketHandler.ModMenuEntry4 = new Unit("", 2, 2, GameClient.PacketHandler);
		menuItems.AppendNode(GamePacketHandler.ModMenuEntry4);
		GamePacketHandler.ModMenuEntry5 = new Unit("Vào đâyyyy 11111", 5, 3, GameClient.PacketHandler);
		menuItems.AddEndNode(GamePacketHandler.ModMenuEntry5);
		GamePacketHandler.ModMenuEntry6 = new Unit(" ", 2, 1, GameClient.PacketHandler);
		menuItems.AppendItem(GamePacketHandler.ModMenuEntry6);
		GamePacketHandler.ModMenuEntry7 = new Unit("", 1, 1, GameClient.PacketHandler);
		menuItems.PushItem(GamePacketHandler.ModMenuEntry7);
		GamePacketHandler.ModMenuEntry8 = new Unit("TOO LONG FOR CREATE IMAGE(FromSrcPart)", 1, 0, GameClient.PacketHandler);
		menuItems.AddLast(GamePacketHandler.ModMenuEntry8);
		Unit entry = new Unit("Perfect Shop", -66, GameClient.PacketHandler);
		menuItems.AttachItem(entry);
		Unit entry2 = new Unit("VerdataUpgradeSave", 122, GameClient.PacketHandler);
		menuItems.AppendItem(entry2);
		GamePacketHandler.ModMenuEntry9 = new Unit("Super Upgrade", 5, GameClient.PacketHandler);
		menuItems.IncludeItem(GamePacketHandler.ModMenuEntry9);
		GamePacketHandler.ModMenuEntry10 = new Unit("Ver: 1.2.9", 94, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry10);
		GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 7, "");
	}

	public void SendTextMessage(string message)
	{
		OpenConnection(-57);
		try
		{
			connection.GetBuffer().WriteUtf8String(message);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortAlt2(short id)
	{
		OpenConnection(-24);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendOwnedItems(ObjectList list)
	{
		OpenConnection(46);
		try
		{
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				Actor3 actor = (Actor3)list.LookupAt(i);
				if (actor.Kind == 0)
				{
					connection.GetBuffer().WriteInt16(actor.Identifier);
				}
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteItem(sbyte type)
	{
		OpenConnection(4);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		ReleaseHandler();
	}

	public void SendLoginStrings()
	{
		OpenConnection(61);
		try
		{
			connection.GetBuffer().WriteUtf8String(GameLauncher.PendingUrl);
			connection.GetBuffer().WriteUtf8String(GameLauncher.LastUrl);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void ResetConnection()
	{
		OpenConnection(-65);
		CloseSession();
	}

	public void SendEvent(sbyte action)
	{
		OpenConnection(47);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
		RuntimeUtils.LogEntry("Send event=" + action);
	}

	public void SendShortSbyteTwo(short itemIndex, sbyte row, sbyte code)
	{
		OpenConnection(-20);
		try
		{
			connection.GetBuffer().WriteInt16(itemIndex);
			connection.GetBuffer().WriteByteFromInt(row);
			connection.GetBuffer().WriteByteFromInt(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The action byte is always sent. What follows depends on the action: a short, a byte and an
	/// int for actions 1 and 6; one string for action 2; nothing for any other action.
	/// </summary>
	public void SendSwitchItem(sbyte action, short number, sbyte index, int value, string message)
	{
		OpenConnection(-49);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			switch (action)
			{
			case 1:
			case 6:
				connection.GetBuffer().WriteInt16(number);
				connection.GetBuffer().WriteByteFromInt(index);
				connection.GetBuffer().WriteInt32(value);
				break;
			case 2:
				connection.GetBuffer().WriteUtf8String(message);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is collectionId as a short, mode as a byte, a count byte, then one short Identifier
	/// per entry.
	/// </summary>
	public void SendItemWithList(short collectionId, sbyte mode, ObjectList entries)
	{
		OpenConnection(6);
		sbyte count = 0;
		try
		{
			connection.GetBuffer().WriteInt16(collectionId);
			connection.GetBuffer().WriteByteFromInt(mode);
			count = (sbyte)entries.CountEntries();
			connection.GetBuffer().WriteByteFromInt(count);
			if (count == 0)
			{
				return;
			}
			for (int i = 0; i < count; i++)
			{
				Point3D point = (Point3D)entries.ObtainAt(i);
				connection.GetBuffer().WriteInt16(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoSbyteAlt(sbyte type, sbyte action)
	{
		OpenConnection(14);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendFourFields(sbyte type, short itemId, sbyte position, sbyte value)
	{
		OpenConnection(-94);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(position);
			connection.GetBuffer().WriteByteFromInt(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPetMount(sbyte action, short itemId)
	{
		OpenConnection(-70);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteFinal(sbyte type)
	{
		OpenConnection(-22);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortAndSbyte(short id, sbyte quantity)
	{
		OpenConnection(63);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(quantity);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteItemPair(sbyte type, sbyte choice)
	{
		OpenConnection(9);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(choice);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Appends GamePacketHandler.CurrentMessageId, read at send time, so it carries whatever value
	/// the handler holds when this is called. SendSbyteItemB does the same under command -85.
	/// </summary>
	public void SendMenuChoice(sbyte type)
	{
		OpenConnection(-74);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(GamePacketHandler.CurrentMessageId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortSbyteB(short id, sbyte index)
	{
		OpenConnection(12);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(index);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShort(sbyte type, short param)
	{
		OpenConnection(-97);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(param);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortOnlyB(short code)
	{
		OpenConnection(-82);
		try
		{
			connection.GetBuffer().WriteInt16(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The type byte decides the rest of the payload. Types 3, 4, 6, 16 and 17 send a string and a
	/// byte. Types 11, 13 and 20 send an int. Type 7 sends two bytes. Types 19 and 21 send a string
	/// and an int. Type 15 sends a short and a byte. Any other type sends the type byte alone.
	/// </summary>
	public void SendTypedReward(sbyte type, string content, int id, sbyte extraByte)
	{
		OpenConnection(-64);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 3:
			case 4:
			case 6:
			case 16:
			case 17:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			case 11:
			case 13:
			case 20:
				connection.GetBuffer().WriteInt32(id);
				break;
			case 7:
				connection.GetBuffer().WriteByteFromInt(extraByte);
				// In this branch id is an int written through the single-byte writer, after
				// extraByte, so field order matters here.
				connection.GetBuffer().WriteByteFromInt(id);
				break;
			case 19:
			case 21:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteInt32(id);
				break;
			case 15:
				// In this branch id goes out as a short, unlike the int branches above.
				connection.GetBuffer().WriteInt16(id);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Maps an "et" prefix to a code: "et0" to "et9" give 20 to 29, and "et10" to "et14" give 30 to
	/// 34. Anything else, including text shorter than three characters, gives -1. A null message
	/// throws.
	/// </summary>
	public static short ParseEtCode(string message)
	{
		if (message.Length >= 3 && message.Substring(0, 2).CompareTo("et") == 0)
		{
			// The four-character prefixes are tested before the three-character ones, so "et12x"
			// gives 32 and not 21. A string such as "et15" matches none of the four-character
			// prefixes and falls through to "et1", giving 21.
			if (message.Length >= 4)
			{
				string prefix4 = message.Substring(0, 4);
				if (prefix4.CompareTo("et10") == 0)
				{
					return 30;
				}
				if (prefix4.CompareTo("et11") == 0)
				{
					return 31;
				}
				if (prefix4.CompareTo("et12") == 0)
				{
					return 32;
				}
				if (prefix4.CompareTo("et13") == 0)
				{
					return 33;
				}
				if (prefix4.CompareTo("et14") == 0)
				{
					return 34;
				}
			}
			string prefix3 = message.Substring(0, 3);
			if (prefix3.CompareTo("et0") == 0)
			{
				return 20;
			}
			if (prefix3.CompareTo("et1") == 0)
			{
				return 21;
			}
			if (prefix3.CompareTo("et2") == 0)
			{
				return 22;
			}
			if (prefix3.CompareTo("et3") == 0)
			{
				return 23;
			}
			if (prefix3.CompareTo("et4") == 0)
			{
				return 24;
			}
			if (prefix3.CompareTo("et5") == 0)
			{
				return 25;
			}
			if (prefix3.CompareTo("et6") == 0)
			{
				return 26;
			}
			if (prefix3.CompareTo("et7") == 0)
			{
				return 27;
			}
			if (prefix3.CompareTo("et8") == 0)
			{
				return 28;
			}
			if (prefix3.CompareTo("et9") == 0)
			{
				return 29;
			}
		}
		return -1;
	}

	public void SendTwoSbyteB(sbyte type, sbyte action)
	{
		OpenConnection(75);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortOnlyC(short id)
	{
		OpenConnection(-13);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendFourFieldsB(sbyte type, short itemId, sbyte position, sbyte value)
	{
		OpenConnection(66);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(position);
			connection.GetBuffer().WriteByteFromInt(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The parameters are declared as code then type, but type is written first. SendTwoSbyteF
	/// swaps them the same way.
	/// </summary>
	public void SendSbyteSwap(sbyte code, sbyte type)
	{
		OpenConnection(-108);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteItemB(sbyte type)
	{
		OpenConnection(-85);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(GamePacketHandler.CurrentMessageId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSlotItem()
	{
		OpenConnection(0);
		try
		{
			connection.GetBuffer().WriteInt16(GameClient.Map.Active);
			connection.GetBuffer().WriteByteFromInt(GamePacketHandler.CurrentPhase);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoShorts(short x, short y)
	{
		OpenConnection(1);
		try
		{
			connection.GetBuffer().WriteInt16(x);
			connection.GetBuffer().WriteInt16(y);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteC(sbyte code)
	{
		OpenConnection(52);
		try
		{
			connection.GetBuffer().WriteByteFromInt(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemSlotB()
	{
		OpenConnection(1);
		try
		{
			connection.GetBuffer().WriteInt16(GameClient.Map.Active);
			connection.GetBuffer().WriteByteFromInt(GamePacketHandler.CurrentPhase);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteD(sbyte action)
	{
		OpenConnection(-85);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendGetMaster(sbyte action)
	{
		RuntimeUtils.LogWarning("Get Master" + action);
		OpenConnection(-79);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortD(short id)
	{
		OpenConnection(74);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortWithTwo(short id, sbyte type)
	{
		OpenConnection(41);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(2);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is type as a byte, ownerId as a short, a count byte, then one short ItemId2 per
	/// item. Unlike the overload that also takes a count, this one sends no Kind byte.
	/// </summary>
	public void SendItemBundle(sbyte type, short ownerId, ObjectList items)
	{
		OpenConnection(81);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(ownerId);
			connection.GetBuffer().WriteByteFromInt(items.CountNullSafe());
			for (sbyte index = 0; index < items.CountNullSafe(); index += 1)
			{
				GameItem item = (GameItem)items.LookupAt(index);
				connection.GetBuffer().WriteInt16(item.ItemId2);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortE(short id)
	{
		OpenConnection(4);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemText(sbyte type, string text)
	{
		OpenConnection(99);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteUtf8String(text);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Same type-dependent layout as SendTypedItemOwned and SendTypedStringItemB; only the command
	/// code differs (95, 125 and -52).
	/// </summary>
	public void SendTypedItemText(sbyte type, string content, int id, sbyte extraByte)
	{
		OpenConnection(95);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 5:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			case 10:
			case 11:
			case 12:
				connection.GetBuffer().WriteInt32(id);
				break;
			case 6:
				connection.GetBuffer().WriteByteFromInt(extraByte);
				connection.GetBuffer().WriteByteFromInt(id);
				break;
			case 7:
			case 16:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteInt32(id);
				break;
			case 14:
				connection.GetBuffer().WriteInt16(id);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoStrings(string name, string message)
	{
		OpenConnection(18);
		try
		{
			connection.GetBuffer().WriteUtf8String(name);
			connection.GetBuffer().WriteUtf8String(message);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSixFieldsB(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		OpenConnection(-67);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
			connection.GetBuffer().WriteInt16(extraValue);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortB(sbyte type, short amount)
	{
		OpenConnection(48);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPngLog(sbyte type)
	{
		OpenConnection(-128);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
		RuntimeUtils.LogEntry(".png" + type);
	}

	public void SendSbyteShortC(sbyte action, short targetValue, sbyte extra)
	{
		OpenConnection(101);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(targetValue);
			connection.GetBuffer().WriteByteFromInt(extra);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortD(sbyte category, short entryId)
	{
		OpenConnection(40);
		try
		{
			connection.GetBuffer().WriteByteFromInt(category);
			connection.GetBuffer().WriteInt16(entryId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTypedItemOwned(sbyte type, string content, int id, sbyte extraByte)
	{
		OpenConnection(125);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 5:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			case 10:
			case 11:
			case 12:
				connection.GetBuffer().WriteInt32(id);
				break;
			case 6:
				connection.GetBuffer().WriteByteFromInt(extraByte);
				connection.GetBuffer().WriteByteFromInt(id);
				break;
			case 7:
			case 16:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteInt32(id);
				break;
			case 14:
				connection.GetBuffer().WriteInt16(id);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortF(short id)
	{
		OpenConnection(41);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteTriple(sbyte type, short id, sbyte action)
	{
		OpenConnection(-89);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmpty()
	{
		OpenConnection(-84);
		CloseSession();
	}

	public void SendSbyteShortE(sbyte action, short id)
	{
		OpenConnection(-23);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendFiveFields(sbyte type, sbyte subType, short templateId, sbyte index, short amount)
	{
		OpenConnection(44);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(subType);
			connection.GetBuffer().WriteInt16(templateId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteF(sbyte id)
	{
		OpenConnection(-78);
		try
		{
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteArrayB(sbyte type, sbyte id, sbyte[] values)
	{
		OpenConnection(39);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
			if (values != null)
			{
				int length = values.Length;
				connection.GetBuffer().WriteInt16(length);
				for (int i = 0; i < length; i++)
				{
					connection.GetBuffer().WriteByteFromInt(values[i]);
				}
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	private void CheckSuperTarget()
	{
		if (GameScreen.Player.JDPLHFEJAMO == 772 || GameScreen.Player.JDPLHFEJAMO == 773 || GameScreen.Player.JDPLHFEJAMO == 774)
		{
			OpenConnection(68);
			CloseSession();
		}
	}

	public void SendSbyteShortF(sbyte type, short id)
	{
		OpenConnection(-39);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyB()
	{
		OpenConnection(-43);
		CloseSession();
	}

	public void SendEmptyC()
	{
		OpenConnection(-62);
		CloseSession();
	}

	public void SendSwitchItemB(sbyte action, short number, sbyte index, int value, string message)
	{
		OpenConnection(-122);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			switch (action)
			{
			case 1:
			case 7:
				connection.GetBuffer().WriteInt16(number);
				connection.GetBuffer().WriteByteFromInt(index);
				connection.GetBuffer().WriteInt32(value);
				break;
			case 8:
				connection.GetBuffer().WriteUtf8String(message);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendStatusPair()
	{
		OpenConnection(-69);
		try
		{
			connection.GetBuffer().WriteUtf8String(GameLauncher.PendingUrl);
			connection.GetBuffer().WriteUtf8String(GameLauncher.LastUrl);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Payload is type as a byte, number as a short, then extra as a byte. Sets InputLockTimer to
	/// 78 after the send; SendWithDelay sets it to 4500.
	/// </summary>
	public void SendItemLevelUp(sbyte type, short number, sbyte extra)
	{
		OpenConnection(-98);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(number);
			connection.GetBuffer().WriteByteFromInt(extra);
		}
		catch (Exception)
		{
		}
		CloseSession();
		GameClient.InputLockTimer = 78;
	}

	public void SendSbyteG(sbyte type)
	{
		OpenConnection(-104);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortH(short id)
	{
		OpenConnection(-15);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyD()
	{
		OpenConnection(-41);
		ReleaseHandler();
	}

	public void SendShortSix(short id, sbyte type)
	{
		OpenConnection(-56);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(6);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoSbyteC(sbyte type, sbyte id)
	{
		OpenConnection(-90);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendLowEnergyNotice(sbyte action, sbyte type, short id)
	{
		RuntimeUtils.LogEntry(string.Concat(new object[]
		{
			"không đủ năng lượng",
			action,
			"",
			type,
			DataPotion,
			id
		}));
		OpenConnection(45);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPlusChar(sbyte action)
	{
		RuntimeUtils.LogEntry("  +" + action);
		OpenConnection(8);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoSbyteD(sbyte type, sbyte id)
	{
		OpenConnection(121);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSignUp(string name, string password)
	{
		RuntimeUtils.LogEntry("đang ky day");
		OpenConnection(-26);
		try
		{
			connection.GetBuffer().WriteUtf8String(name);
			connection.GetBuffer().WriteUtf8String(password);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemSlotC(short itemIndex, sbyte row, sbyte code)
	{
		OpenConnection(1);
		try
		{
			connection.GetBuffer().WriteInt16(itemIndex);
			connection.GetBuffer().WriteByteFromInt(row);
			connection.GetBuffer().WriteByteFromInt(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void VoteCake(sbyte type, sbyte action, sbyte status)
	{
		RuntimeUtils.LogEntry("Vot banh >>>>>>>>>>> action=" + action + " status=" + status);
		OpenConnection(80);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(status);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// text is compared before the try, so a null text throws after OpenConnection. The local chat
	/// copy needs GameScreen.Player.
	/// </summary>
	public void SendUpgradeCommand(string text)
	{
		OpenConnection(-10);
		if (text.CompareTo("Nâng cấp") == 0)
		{
			CheckUpgradeTarget();
		}
		try
		{
			connection.GetBuffer().WriteUtf8String(text);
		}
		catch (Exception)
		{
		}
		CloseSession();
		GameClient.ChatTabs.AddTabMessageDefault(Strings.SystemChannelName, " ", GameScreen.Player.Name + "..." + text, 0, false);
	}

	/// <summary>
	/// Payload is number as a short, then a byte holding the array length, then each string. A null
	/// array throws inside the try, so the message is closed with only number in it.
	/// </summary>
	public void SendStringArray(short number, string[] message)
	{
		OpenConnection(-58);
		try
		{
			connection.GetBuffer().WriteInt16(number);
			connection.GetBuffer().WriteByteFromInt(message.Length);
			for (int i = 0; i < message.Length; i++)
			{
				connection.GetBuffer().WriteUtf8String(message[i]);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The notice is shown once CloseSession returns. Write failures are swallowed, so it appears
	/// whether or not every field was written.
	/// </summary>
	public void SendSbyteTwoB(sbyte type, sbyte slot)
	{
		OpenConnection(23);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(slot);
		}
		catch (Exception)
		{
		}
		CloseSession();
		GameClient.ShowNotice(Strings.RequestSentNotice, true);
	}

	public void SendEmptyE()
	{
		OpenConnection(-45);
		CloseSession();
	}

	public void SendTwoSbyteE(sbyte type, sbyte action)
	{
		OpenConnection(-15);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoShortsB(short templateId, short count)
	{
		OpenConnection(-87);
		try
		{
			connection.GetBuffer().WriteInt16(templateId);
			connection.GetBuffer().WriteInt16(count);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteH(sbyte type)
	{
		OpenConnection(9);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteI(sbyte action)
	{
		RuntimeUtils.LogWarning(" " + action);
		OpenConnection(-112);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendStringFour(string name, sbyte kind, short left, short top)
	{
		OpenConnection(-8);
		try
		{
			connection.GetBuffer().WriteUtf8String(name);
			connection.GetBuffer().WriteByteFromInt(kind);
			connection.GetBuffer().WriteInt16(left);
			connection.GetBuffer().WriteInt16(top);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The id short is sent only for types 0, 1 and 3. SendSbyteSwitchB sends it for types 0, 3 and
	/// 7, and SendSwitchSbyte for types 0, 2, 4 and 6.
	/// </summary>
	public void SendSbyteSwitch(sbyte type, short id)
	{
		OpenConnection(-66);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 0:
			case 1:
			case 3:
				connection.GetBuffer().WriteInt16(id);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoSbyteF(sbyte code, sbyte type)
	{
		OpenConnection(37);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendFourFieldsC(sbyte type, short itemId, sbyte index, short value)
	{
		OpenConnection(-21);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemBundle(sbyte type, short itemId)
	{
		OpenConnection(81);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(itemId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyF()
	{
		OpenConnection(30);
		CloseSession();
	}

	/// <summary>
	/// Builds its ten entries in the same GamePacketHandler static slots as ShowModMenu.
	/// </summary>
	public void ShowAdminMenu()
	{
		ObjectList menuItems = new ObjectList();
		GamePacketHandler.ModMenuEntry1 = new Unit("Off All", 5, 3, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry1);
		GamePacketHandler.ModMenuEntry2 = new Unit("Off Interface", 5, 0, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry2);
		GamePacketHandler.ModMenuEntry3 = new Unit("Off Chat", 5, 1, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry3);
		GamePacketHandler.ModMenuEntry4 = new Unit("Off Name", 5, 2, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry4);
		GamePacketHandler.ModMenuEntry5 = new Unit("Show Pos", 5, 4, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry5);
		GamePacketHandler.ModMenuEntry6 = new Unit("Show Ip Local", 5, 6, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry6);
		GamePacketHandler.ModMenuEntry7 = new Unit("Show System Out", 5, 5, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry7);
		GamePacketHandler.ModMenuEntry8 = new Unit("Show Info Tab Admin", 5, 7, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry8);
		Unit entry = new Unit("Xét hiệu ứng Skill 5", 14, GameClient.PacketHandler);
		menuItems.PushBack(entry);
		Unit entry2 = new Unit("Xét hiệu ứng Skill 10", 15, GameClient.PacketHandler);
		menuItems.PushBack(entry2);
		GamePacketHandler.ModMenuEntry9 = new Unit("Xét hiệu ứng Skill 15", 7, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry9);
		GamePacketHandler.ModMenuEntry10 = new Unit("Xét hiệu ứng Skill 20", 9, GameClient.PacketHandler);
		menuItems.PushBack(GamePacketHandler.ModMenuEntry10);
		GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 2, "Chest Admin");
	}

	public void SendThreeSbytes(sbyte type, sbyte first, sbyte second)
	{
		OpenConnection(-67);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(first);
			connection.GetBuffer().WriteByteFromInt(second);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteString(sbyte type, string text)
	{
		OpenConnection(-46);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteUtf8String(text);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortG(sbyte type, short amount)
	{
		OpenConnection(75);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortSbyteC(short id, sbyte index)
	{
		OpenConnection(13);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(index);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendDiceGame(sbyte type, sbyte action)
	{
		RuntimeUtils.LogEntry("Tai Xiu >>>>>>>>>>> goilen=" + action);
		OpenConnection(80);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteSwitchB(sbyte type, short id)
	{
		OpenConnection(-44);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 0:
			case 3:
			case 7:
				connection.GetBuffer().WriteInt16(id);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortH(sbyte category, short entryId)
	{
		OpenConnection(-81);
		try
		{
			connection.GetBuffer().WriteByteFromInt(category);
			connection.GetBuffer().WriteInt16(entryId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyG()
	{
		OpenConnection(42);
		CloseSession();
	}

	public void SendSbyteArrayC(sbyte type, sbyte id, sbyte[] values)
	{
		OpenConnection(-33);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
			if (values != null)
			{
				int length = values.Length;
				connection.GetBuffer().WriteInt16(length);
				for (int i = 0; i < length; i++)
				{
					connection.GetBuffer().WriteByteFromInt(values[i]);
				}
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Same layout as SendItemWithList, but under command 2 and counted with CountNullSafe.
	/// </summary>
	public void SendItemArray(short collectionId, sbyte mode, ObjectList entries)
	{
		OpenConnection(2);
		sbyte count = 0;
		try
		{
			connection.GetBuffer().WriteInt16(collectionId);
			connection.GetBuffer().WriteByteFromInt(mode);
			count = (sbyte)entries.CountNullSafe();
			connection.GetBuffer().WriteByteFromInt(count);
			if (count == 0)
			{
				return;
			}
			for (int i = 0; i < count; i++)
			{
				Point3D point = (Point3D)entries.LookupAt(i);
				connection.GetBuffer().WriteInt16(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The second short is written only when type is 3.
	/// </summary>
	public void SendSbyteShortI(sbyte type, short firstId, short secondId)
	{
		OpenConnection(-16);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(firstId);
			if (type == 3 || type == 3)
			{
				connection.GetBuffer().WriteInt16(secondId);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTypedStringItem(sbyte type, string content, int id, sbyte extraByte)
	{
		OpenConnection(-108);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 2:
			case 3:
			case 5:
			case 15:
			case 16:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			case 10:
			case 12:
			case 19:
				connection.GetBuffer().WriteInt32(id);
				break;
			case 6:
				connection.GetBuffer().WriteByteFromInt(extraByte);
				connection.GetBuffer().WriteByteFromInt(id);
				break;
			case 18:
			case 20:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteInt32(id);
				break;
			case 14:
				connection.GetBuffer().WriteInt16(id);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Writes no count, only the strings one after another, so the receiver gets no length field.
	/// SendStringArrayB does the same under command -103.
	/// </summary>
	public void SendStringList(string[] lines)
	{
		OpenConnection(-89);
		try
		{
			int index = 0;
			while (index < lines.Length)
			{
				connection.GetBuffer().WriteUtf8String(lines[index]);
				index++;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortJ(sbyte code, short amount)
	{
		OpenConnection(-16);
		try
		{
			connection.GetBuffer().WriteByteFromInt(code);
			connection.GetBuffer().WriteInt16(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteK(sbyte command, sbyte type)
	{
		OpenConnection(command);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteL(sbyte action)
	{
		RuntimeUtils.LogEntry("vao nao>>>>>>>>>>> goilen=" + action);
		OpenConnection(82);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortK(sbyte type, short itemId, sbyte index, short value)
	{
		OpenConnection(105);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortL(sbyte type, short id)
	{
		OpenConnection(-37);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemListFromCollection(short groupId, sbyte index, ObjectList list)
	{
		OpenConnection(20);
		try
		{
			connection.GetBuffer().WriteInt16(groupId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteByteFromInt(list.CountNullSafe());
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				Point3D point = (Point3D)list.LookupAt(i);
				connection.GetBuffer().WriteInt16(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// The last short is always -1. The six-argument overload of the same name sends a value chosen
	/// by the caller under the same command -67.
	/// </summary>
	public void SendSixFieldsE(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		OpenConnection(-67);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
			connection.GetBuffer().WriteInt16(-1);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortM(sbyte type, short id)
	{
		OpenConnection(39);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteInt(sbyte type, int number)
	{
		OpenConnection(112);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt32(number);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoSbyteG(sbyte type, sbyte id)
	{
		OpenConnection(-96);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendThreeSbyteB(sbyte command, sbyte type, sbyte id)
	{
		OpenConnection(command);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteInt2(sbyte type, int templateId)
	{
		OpenConnection(-36);
		try
		{
			connection.GetBuffer().WriteInt32(templateId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendStringArrayB(string[] lines)
	{
		OpenConnection(-103);
		try
		{
			for (int i = 0; i < lines.Length; i++)
			{
				connection.GetBuffer().WriteUtf8String(lines[i]);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendFiveFieldsB(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		OpenConnection(-50);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// As in SendChatMessage, the keyword comparison runs outside the try, and the chat echo reads
	/// GameScreen.Player.Name.
	/// </summary>
	public void SendChatCommand(string text)
	{
		OpenConnection(-6);
		if (text.CompareTo("hiển thị tên") == 0)
		{
			CheckUpgradeTarget();
		}
		try
		{
			connection.GetBuffer().WriteUtf8String(text);
		}
		catch (Exception)
		{
		}
		CloseSession();
		GameClient.ChatTabs.AddTabMessageDefault(Strings.SystemChannelName, "\n", GameScreen.Player.Name + " " + text, 0, true);
	}

	public void SendShortSbyteD(sbyte action, short targetId, sbyte index)
	{
		OpenConnection(69);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(targetId);
			connection.GetBuffer().WriteByteFromInt(index);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteM(sbyte action)
	{
		OpenConnection(77);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortN(sbyte type, short id)
	{
		OpenConnection(-92);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteN(sbyte state)
	{
		OpenConnection(62);
		try
		{
			connection.GetBuffer().WriteByteFromInt(state);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortSbyteE(short itemId, sbyte index)
	{
		OpenConnection(122);
		try
		{
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
		}
		catch (Exception)
		{
		}
		ReleaseHandler();
	}

	public void SendSixFieldsE(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		OpenConnection(-67);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
			connection.GetBuffer().WriteInt16(extraValue);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteX(sbyte type)
	{
		OpenConnection(68);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		ReleaseHandler();
	}

	public void SendSbyteShortO(sbyte type, short id)
	{
		OpenConnection(-89);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyH()
	{
		OpenConnection(-95);
		CloseSession();
	}

	public void SendSbyteShortP(sbyte action, short itemId)
	{
		OpenConnection(79);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortG(short id)
	{
		OpenConnection(19);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyI()
	{
		OpenConnection(-70);
		CloseSession();
	}

	public void SendTypedStringItemB(sbyte type, string content, int id, sbyte extraByte)
	{
		OpenConnection(-52);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 5:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			case 10:
			case 11:
			case 12:
				connection.GetBuffer().WriteInt32(id);
				break;
			case 6:
				connection.GetBuffer().WriteByteFromInt(extraByte);
				connection.GetBuffer().WriteByteFromInt(id);
				break;
			case 7:
			case 16:
				connection.GetBuffer().WriteUtf8String(content);
				connection.GetBuffer().WriteInt32(id);
				break;
			case 14:
				connection.GetBuffer().WriteInt16(id);
				connection.GetBuffer().WriteByteFromInt(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteO(sbyte state)
	{
		OpenConnection(-107);
		try
		{
			connection.GetBuffer().WriteByteFromInt(state);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortSbyteF(short itemId, sbyte index)
	{
		OpenConnection(-22);
		try
		{
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemBundle(sbyte type, sbyte index, short itemId, sbyte option, sbyte option2)
	{
		OpenConnection(81);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(option);
			connection.GetBuffer().WriteByteFromInt(option2);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPetRequest(sbyte action)
	{
		RuntimeUtils.LogEntry("Send_Pet>>>>>>>>>>> goilen=" + action);
		OpenConnection(-80);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortQ(sbyte action, short id)
	{
		OpenConnection(-13);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortSbyteG(short id, sbyte quantity)
	{
		OpenConnection(-60);
		try
		{
			connection.GetBuffer().WriteInt16(id);
			connection.GetBuffer().WriteByteFromInt(quantity);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemListPetsB(sbyte type, ObjectList items)
	{
		OpenConnection(-122);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(items.CountOrOne());
			for (sbyte index = 0; index < items.CountFallback(); index += 1)
			{
				GameItem item = (GameItem)items.GetEntryAt(index);
				connection.GetBuffer().WriteInt16(item.ItemId2);
				connection.GetBuffer().WriteByteFromInt(item.Kind);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendChestList(sbyte action, short number, sbyte index, int value)
	{
		RuntimeUtils.LogEntry("chestList " + action + " " + number + " " + index + " " + value);
		OpenConnection(-32);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(number);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt32(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortR(sbyte category, short entryId)
	{
		OpenConnection(-28);
		try
		{
			connection.GetBuffer().WriteByteFromInt(category);
			connection.GetBuffer().WriteInt16(entryId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendThreeSbytesB(sbyte type, sbyte first, sbyte second)
	{
		OpenConnection(-30);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(first);
			connection.GetBuffer().WriteByteFromInt(second);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteInt3(sbyte type, int number)
	{
		OpenConnection(28);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt32(number);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortS(sbyte type, short id)
	{
		OpenConnection(-15);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteT(sbyte command, sbyte type)
	{
		OpenConnection(command);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteShortT(sbyte category, short entryId)
	{
		OpenConnection(66);
		try
		{
			connection.GetBuffer().WriteByteFromInt(category);
			connection.GetBuffer().WriteInt16(entryId);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortH2(short code)
	{
		OpenConnection(-105);
		try
		{
			connection.GetBuffer().WriteInt16(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Sends only when CooldownTimer has run down to 0 or below. A call made before then is
	/// dropped, not queued.
	/// </summary>
	public void SendWithCooldown(short id, sbyte type, short delay)
	{
		if (GameClient.CooldownTimer <= 0)
		{
			OpenConnection(-9);
			try
			{
				connection.GetBuffer().WriteInt16(id);
				connection.GetBuffer().WriteByteFromInt(type);
				connection.GetBuffer().WriteInt16(delay);
			}
			catch (Exception)
			{
			}
			CloseSession();
			// The cooldown restarts only after a message has actually been sent.
			GameClient.CooldownTimer = 100;
		}
	}

	public void SendTwoStringsB(string oldValue, string newValue)
	{
		OpenConnection(-68);
		try
		{
			connection.GetBuffer().WriteUtf8String(oldValue);
			connection.GetBuffer().WriteUtf8String(newValue);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoShortsC(short templateId, short amount)
	{
		OpenConnection(-17);
		try
		{
			connection.GetBuffer().WriteInt16(templateId);
			connection.GetBuffer().WriteInt16(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteU(sbyte type)
	{
		OpenConnection(-71);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortI(short id)
	{
		OpenConnection(-5);
		try
		{
			connection.GetBuffer().WriteInt16(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteStr(sbyte action, sbyte code, sbyte level, string name)
	{
		OpenConnection(51);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteByteFromInt(code);
			connection.GetBuffer().WriteByteFromInt(level);
			connection.GetBuffer().WriteUtf8String(name);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyJ()
	{
		OpenConnection(-6);
		CloseSession();
	}

	public void SendEmptyK()
	{
		OpenConnection(63);
		CloseSession();
	}

	/// <summary>
	/// description is declared first but sent second; id goes out first. SendTwoStringsD has the
	/// same order under command 99.
	/// </summary>
	public void SendTwoStringsC(string description, string id)
	{
		OpenConnection(-103);
		try
		{
			connection.GetBuffer().WriteUtf8String(id);
			connection.GetBuffer().WriteUtf8String(description);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendFiveFieldsC(sbyte type, sbyte subType, short templateId, sbyte index, short amount)
	{
		OpenConnection(18);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(subType);
			connection.GetBuffer().WriteInt16(templateId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(amount);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTypedItemB(sbyte type, short firstId, short secondId)
	{
		OpenConnection(-67);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteInt16(firstId);
			if (type == 8 || type == 3)
			{
				connection.GetBuffer().WriteInt16(secondId);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortJ(short code)
	{
		OpenConnection(-68);
		try
		{
			connection.GetBuffer().WriteInt16(code);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Same shape as SendRegister, except that the channel check uses IsExtendedChannel() and the
	/// strings after the mode byte differ.
	/// </summary>
	public void SendLogin(string username, string password, sbyte type)
	{
		RuntimeUtils.LogError("Họ và tên" + type + "Increase 50% enhance rate " + username);
		OpenConnection(55);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteUtf8String(username);
			connection.GetBuffer().WriteUtf8String(password);
			// As in SendRegister, offline mode wins over the channel checks and writes 0.
			if (GameClient.IsOfflineMode)
			{
				connection.GetBuffer().WriteByteFromInt(0);
			}
			else if (GameClient.IsExtendedChannel())
			{
				connection.GetBuffer().WriteByteFromInt(GameLauncher.FallbackChannel);
			}
			else
			{
				connection.GetBuffer().WriteByteFromInt(CustomGuiRenderer.Scale);
			}
			connection.GetBuffer().WriteUtf8String(" ");
			connection.GetBuffer().WriteByteFromInt(GameLauncher.DefaultChannel);
			connection.GetBuffer().WriteByteFromInt(CharacterSelectScreen.SelectedSlot);
			connection.GetBuffer().WriteUtf8String(GameLauncher.GetIconPath());
			connection.GetBuffer().WriteUtf8String("Hải Tặc Black");
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTwoStringsD(string description, string id)
	{
		OpenConnection(99);
		try
		{
			connection.GetBuffer().WriteUtf8String(id);
			connection.GetBuffer().WriteUtf8String(description);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendEmptyL()
	{
		OpenConnection(-102);
		CloseSession();
	}

	public void SendSwitchItemC(sbyte action, short number, sbyte index, int value, string message)
	{
		OpenConnection(33);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
			switch (action)
			{
			case 0:
			case 2:
				connection.GetBuffer().WriteInt16(number);
				connection.GetBuffer().WriteByteFromInt(index);
				connection.GetBuffer().WriteInt32(value);
				break;
			case 8:
				connection.GetBuffer().WriteUtf8String(message);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// Sends one short, the sum id + index, after an optional rewrite.
	/// </summary>
	public void SendGoldConvert(short id, short index)
	{
		// The rewrite applies only when index is exactly 10000 and id is at least 10000. For
		// example, id 12000 becomes 2000 + 26000 = 28000 instead of 22000, and id 30000 becomes
		// 20000 + 26000 = 46000, which is past the short range.
		if (index == 10000 && id >= 10000)
		{
			index = 26000;
			id -= 10000;
		}
		OpenConnection(-51);
		try
		{
			connection.GetBuffer().WriteInt16(id + index);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	/// <summary>
	/// text is compared before the try, so a null text throws after OpenConnection. The chat echo
	/// afterwards needs GameScreen.Player.
	/// </summary>
	public void SendChatMessage(string text)
	{
		OpenConnection(17);
		if (text.CompareTo("super") == 0)
		{
			CheckSuperTarget();
		}
		try
		{
			connection.GetBuffer().WriteUtf8String(text);
		}
		catch (Exception)
		{
		}
		CloseSession();
		GameClient.ChatTabs.AddTabMessageDefault(Strings.SystemChannelName, "", GameScreen.Player.Name + ": " + text, 1, false);
	}

	public void SendSwitchSbyte(sbyte type, short id)
	{
		OpenConnection(-25);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			switch (type)
			{
			case 0:
			case 2:
			case 4:
			case 6:
				connection.GetBuffer().WriteInt16(id);
				break;
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteV(sbyte action)
	{
		OpenConnection(-53);
		try
		{
			connection.GetBuffer().WriteByteFromInt(action);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendThreeSbyteC(sbyte command, sbyte type, sbyte id)
	{
		OpenConnection(command);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyteW(sbyte type)
	{
		OpenConnection(6);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSixFieldsD(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		OpenConnection(-56);
		try
		{
			connection.GetBuffer().WriteByteFromInt(type);
			connection.GetBuffer().WriteByteFromInt(action);
			connection.GetBuffer().WriteInt16(itemId);
			connection.GetBuffer().WriteByteFromInt(index);
			connection.GetBuffer().WriteInt16(value);
			connection.GetBuffer().WriteInt16(extraValue);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}
	
	// Other classes send through these further names of the builders above.
	public void SendThreeSbytesFromInts(sbyte type, int first, int second) { SendThreeSbytes(type, (sbyte)first, (sbyte)second); }
}
