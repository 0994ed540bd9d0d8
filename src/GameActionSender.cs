using System;

public class GameActionSender : ProxyGateway
{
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

	public void SendItemUse(short itemIndex)
	{
		if (GameScreen.Player != null)
		{
			SendTwoShorts((short)GameScreen.Player.PositionX, (short)GameScreen.Player.PositionY);
		}
		HOPGGGFGMIK(-19);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemIndex);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendThreeBytes(sbyte command, sbyte type, sbyte id)
	{
		OpenConnection(command);
		try
		{
			connection.HBCPNEBHHFN().ICFJCNDGEIM(type);
			connection.LOPCMGGNHJK().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
	}

	public void SendItemPurchaseBatch(sbyte type, sbyte index, short itemId, sbyte option, sbyte option2)
	{
		PDLHPPCFPFJ(6);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(type);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.GPFPHAJMCHH().ICFJCNDGEIM(option);
			connection.GPGDKMNOFKC().ICFJCNDGEIM(option2);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendItemSlot(short itemId, sbyte index, sbyte slot)
	{
		HOPGGGFGMIK(69);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().ICFJCNDGEIM(slot);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendByte(sbyte type)
	{
		HOPGGGFGMIK(-108);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void BuyPotion(sbyte shopType, short templateId, short amount, sbyte index)
	{
		RuntimeUtils.LogEntry("Buy_Item_Potion " + templateId);
		HOPGGGFGMIK(-18);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(shopType);
			connection.PJOEAOBABBF().CMBNFOLMAFM(templateId);
			connection.PJOEAOBABBF().CMBNFOLMAFM(amount);
			if (shopType == 116 || shopType == 118)
			{
				connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void GetData(sbyte type)
	{
		HOPGGGFGMIK(-7);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
		RuntimeUtils.LogEntry("getdata=" + type);
	}

	public void SendPing()
	{
		PKCCLPOJABH(37);
		ReleaseHandler();
	}

	public void SendItemTransfer(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		LCHPJIELBHL(75);
		try
		{
			connection.GPGDKMNOFKC().ICFJCNDGEIM(type);
			connection.ADOHBJKFJJK().ICFJCNDGEIM(action);
			connection.BGGDFPOGCGJ().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.OOEFLPGMKIB().CMBNFOLMAFM(value);
		}
		catch (Exception)
		{
		}
		KDMGOKBJJKP();
	}

	public void SendByteAndInt(sbyte type, int number)
	{
		HOPGGGFGMIK(-29);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CEPFJBMDCEF(number);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemListOwned(ObjectList list)
	{
		PKCCLPOJABH(33);
		try
		{
			for (int i = 0; i < list.CountSafe(); i++)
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
		BFAICJODCMA();
	}

	public void UsePotion(string text)
	{
		HJHGKBBOFBI(56);
		if (text.CompareTo("F1") == 0)
		{
			CheckPotionTarget();
		}
		try
		{
			connection.OOEFLPGMKIB().BEBDMJCFKLE(text);
		}
		catch (Exception)
		{
		}
		PNOIJHDKCDH();
		GameClient.MCIFCDMAIHL.LHIDPJDPLAC(Strings.SystemChannelName, "", GameScreen.Player.JGGAOCCFPBG + "Potion" + text, 1, false);
	}

	public void SendPetAction(sbyte action, short targetId, sbyte index)
	{
		HOPGGGFGMIK(59);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(targetId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendEquipAction(sbyte type, short itemId, sbyte position, sbyte value)
	{
		HJHGKBBOFBI(64);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(type);
			connection.DBGBGLNIFKD().CMBNFOLMAFM(itemId);
			connection.LJNPHKKMNKF().ICFJCNDGEIM(position);
			connection.GPFPHAJMCHH().ICFJCNDGEIM(value);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShort(short code)
	{
		NMGDCDJHFDL(16);
		try
		{
			connection.DBDBEFJOAAH().CMBNFOLMAFM(code);
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendCharSlot(sbyte action)
	{
		LCHPJIELBHL(-69);
		try
		{
			connection.DBGBGLNIFKD().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		NJAIHPAJFNJ();
	}

	public void SendItemId(sbyte type, short id)
	{
		HOPGGGFGMIK(74);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendTwoBytes(sbyte type, sbyte amount)
	{
		HOPGGGFGMIK(43);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(amount);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SpinMedal(sbyte action, sbyte type, short id)
	{
		RuntimeUtils.LogEntry("QUAY_HUY_HIEU>>>>>>>>>>> goilen=" + action + " type = " + type + " id = " + id);
		HOPGGGFGMIK(-95);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendWithDelay(sbyte type, short number, sbyte extra)
	{
		HOPGGGFGMIK(-35);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(number);
			connection.PJOEAOBABBF().ICFJCNDGEIM(extra);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
		GameClient.InputLockTimer = 4500;
	}

	public void SendTypedItem(sbyte type, short firstId, short secondId)
	{
		HOPGGGFGMIK(-77);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(firstId);
			if (type == 2 || type == 3)
			{
				connection.PJOEAOBABBF().CMBNFOLMAFM(secondId);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	private void CheckUpgradeTarget()
	{
		if (GameScreen.Player.JDPLHFEJAMO == -51 || GameScreen.Player.JDPLHFEJAMO == 131 || GameScreen.Player.JDPLHFEJAMO == 45)
		{
			PCGPANMFJLG(-78);
			CloseSession();
		}
	}

	public void SendItemCollection(short groupId, sbyte index, ObjectList list)
	{
		HJHGKBBOFBI(79);
		try
		{
			connection.HBCPNEBHHFN().CMBNFOLMAFM(groupId);
			connection.FELEGJJFBKI().ICFJCNDGEIM(index);
			connection.OOEFLPGMKIB().ICFJCNDGEIM(list.GetItemCount());
			for (int i = 0; i < list.SizeOrOne(); i++)
			{
				Point3D point = (Point3D)list.ObtainAt(i);
				connection.GPFPHAJMCHH().CMBNFOLMAFM(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		BFAICJODCMA();
	}

	public void SendPetSlot(sbyte action, short id)
	{
		HOPGGGFGMIK(49);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendLoginMode()
	{
		HOPGGGFGMIK(-38);
		try
		{
			if (GameClient.IsSpecialMode())
			{
				connection.PJOEAOBABBF().ICFJCNDGEIM((int)GameLauncher.FallbackChannel);
			}
			else
			{
				connection.PJOEAOBABBF().ICFJCNDGEIM(CustomGuiRenderer.Scale);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendByteArrayItems(sbyte type, sbyte id, sbyte[] values)
	{
		IKDFCDEAHDN(-124);
		try
		{
			connection.DBGBGLNIFKD().ICFJCNDGEIM(type);
			connection.BGGDFPOGCGJ().ICFJCNDGEIM(id);
			if (values != null)
			{
				int length = values.Length;
				connection.PAGIBICNBAP().PHJIFNDKCOP(length);
				for (int i = 0; i < length; i++)
				{
					connection.GPFPHAJMCHH().ICFJCNDGEIM(values[i]);
				}
			}
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendGoldAmount(short id, short index)
	{
		if (index == -23 && id >= -174)
		{
			index = -184;
			id -= 69;
		}
		LFOCNIBFLCB(-126);
		try
		{
			connection.ADOHBJKFJJK().PHJIFNDKCOP(id + index);
		}
		catch (Exception)
		{
		}
		EENLOIDKPKH();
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
			connection.DALCMEGAKNJ().ICFJCNDGEIM(type);
			connection.DBGBGLNIFKD().ICFJCNDGEIM(action);
			connection.LOPCMGGNHJK().CEPFJBMDCEF(betAmount);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(side);
			connection.HBCPNEBHHFN().ICFJCNDGEIM(flag);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendPetRequest(sbyte action, sbyte type, short id)
	{
		RuntimeUtils.LogEntry("Send_Pet>>>>>>>>>>> goilen=" + action + " type = " + type + " id = " + id);
		HOPGGGFGMIK(-80);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendPetFlag(sbyte action)
	{
		PCGPANMFJLG(8);
		try
		{
			connection.PCIGAIGMMOG().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
	}

	public void SendByteSingle(sbyte id)
	{
		HOPGGGFGMIK(-55);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemBundle(sbyte type, ObjectList items)
	{
		HOPGGGFGMIK(81);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(items.CountNullSafe());
			for (sbyte index = 0; index < items.CountNullSafe(); index += 1)
			{
				GameItem item = (GameItem)items.LookupAt((int)index);
				connection.PJOEAOBABBF().CMBNFOLMAFM(item.ItemId2);
				connection.PJOEAOBABBF().ICFJCNDGEIM(item.Kind);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSkillList(sbyte action, ObjectList list)
	{
		NMGDCDJHFDL(-104);
		try
		{
			connection.EMBEPEMLFII().ICFJCNDGEIM(action);
			connection.BCINDBDFAMF().ICFJCNDGEIM(list.CountNodes());
			for (int i = 0; i < list.CountDefault(); i++)
			{
				ItemSlot slot = (ItemSlot)list.SelectAt(i);
				connection.DBGBGLNIFKD().PHJIFNDKCOP(slot.MessageId);
			}
		}
		catch (Exception)
		{
		}
		NBIEDEJOCDC();
	}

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
		HOPGGGFGMIK(34);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendPetEquip(sbyte type, short firstId, short secondId)
	{
		PDLHPPCFPFJ(-47);
		try
		{
			connection.LOPCMGGNHJK().ICFJCNDGEIM(type);
			connection.OOEFLPGMKIB().CMBNFOLMAFM(firstId);
			if (type == 2 || type == 7)
			{
				connection.BDGPFPDOGIE().CMBNFOLMAFM(secondId);
			}
		}
		catch (Exception)
		{
		}
		JNBNCDIJAEH();
	}

	public void SendTwoSbytes(sbyte type, sbyte choice)
	{
		HOPGGGFGMIK(-72);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(choice);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSelfMount()
	{
		APKNFNACADA(1);
		try
		{
			connection.GetBuffer().WriteInt16(GameClient.Map.Active);
			connection.PJOEAOBABBF().ICFJCNDGEIM(GamePacketHandler.CurrentPhase);
		}
		catch (Exception)
		{
		}
		NJAIHPAJFNJ();
	}

	public void SendNameError(sbyte type)
	{
		LFOCNIBFLCB(-3);
		try
		{
			connection.CFNFHFEHNHI().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		DKGHLPKDJME();
		RuntimeUtils.LogError("Tên nhân vật không thể để trống." + type);
	}

	public void SendMountAction(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		HNFABLCKDHM(28);
		try
		{
			connection.LOPCMGGNHJK().ICFJCNDGEIM(type);
			connection.GPGDKMNOFKC().ICFJCNDGEIM(action);
			connection.FGNGKIBFDLO().CMBNFOLMAFM(itemId);
			connection.GPFPHAJMCHH().ICFJCNDGEIM(index);
			connection.FGNGKIBFDLO().CMBNFOLMAFM(value);
			connection.FELEGJJFBKI().PHJIFNDKCOP(-1);
		}
		catch (Exception)
		{
		}
		JNBNCDIJAEH();
	}

	public void SendItemSlotPair(sbyte type, short id, sbyte action)
	{
		PKCCLPOJABH(-25);
		try
		{
			connection.OOEFLPGMKIB().ICFJCNDGEIM(type);
			connection.GPFPHAJMCHH().CMBNFOLMAFM(id);
			connection.IEAACJIOOGA().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		ILIINKKONMB();
	}

	public void SendWinLose(sbyte action)
	{
		RuntimeUtils.LogError("Win/Lose: " + action);
		NMGDCDJHFDL(-23);
		try
		{
			connection.IEAACJIOOGA().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
	}

	public void SendRegister(string username, string password, sbyte type)
	{
		RuntimeUtils.LogEntry("gui de dang ki ne type = " + type + "  us = " + username);
		HOPGGGFGMIK(-2);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().BEBDMJCFKLE(username);
			connection.PJOEAOBABBF().BEBDMJCFKLE(password);
			if (GameClient.IsOfflineMode)
			{
				connection.PJOEAOBABBF().ICFJCNDGEIM(0);
			}
			else if (GameClient.IsSpecialMode())
			{
				connection.PJOEAOBABBF().ICFJCNDGEIM((int)GameLauncher.FallbackChannel);
			}
			else
			{
				connection.PJOEAOBABBF().ICFJCNDGEIM(CustomGuiRenderer.Scale);
			}
			connection.PJOEAOBABBF().BEBDMJCFKLE("1.2.9");
			connection.PJOEAOBABBF().ICFJCNDGEIM((int)GameLauncher.DefaultChannel);
			connection.PJOEAOBABBF().ICFJCNDGEIM(CharacterSelectScreen.SelectedSlot);
			connection.PJOEAOBABBF().BEBDMJCFKLE(GameLauncher.GetDefaultTitle());
			connection.PJOEAOBABBF().BEBDMJCFKLE("checkmodhaitac:android:isolatedSplits=true");
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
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
		DONEGHCKODG(32);
		try
		{
			connection.CFNFHFEHNHI().ICFJCNDGEIM(action);
			connection.GPGDKMNOFKC().ICFJCNDGEIM(type);
			connection.IEAACJIOOGA().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendItemQuantity(sbyte action, short templateId)
	{
		HOPGGGFGMIK(-86);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(templateId);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortByte(short id, sbyte type)
	{
		LCHPJIELBHL(-23);
		try
		{
			connection.PAGIBICNBAP().CMBNFOLMAFM(id);
			connection.BGGDFPOGCGJ().ICFJCNDGEIM(0);
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	private void CheckPotionTarget()
	{
		if (GameScreen.Player.JDPLHFEJAMO == -145 || GameScreen.Player.JDPLHFEJAMO == 174 || GameScreen.Player.JDPLHFEJAMO == 136)
		{
			IKDFCDEAHDN(64);
			OHFMFBLMNLK();
		}
	}

	public void SendSbyteTwo(sbyte type, sbyte choice)
	{
		PKCCLPOJABH(-20);
		try
		{
			connection.BCINDBDFAMF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(choice);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendSbyte(sbyte action)
	{
		HOPGGGFGMIK(60);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSixFields(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		IKDFCDEAHDN(-69);
		try
		{
			connection.OOEFLPGMKIB().ICFJCNDGEIM(type);
			connection.OOEFLPGMKIB().ICFJCNDGEIM(action);
			connection.ADOHBJKFJJK().CMBNFOLMAFM(itemId);
			connection.EMBEPEMLFII().ICFJCNDGEIM(index);
			connection.BDGPFPDOGIE().CMBNFOLMAFM(value);
			connection.FELEGJJFBKI().CMBNFOLMAFM(extraValue);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
	}

	public void SendShortOnlyEnd(short id)
	{
		HOPGGGFGMIK(-44);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemBatch(sbyte type, short ownerId, ObjectList items)
	{
		PDLHPPCFPFJ(34);
		try
		{
			connection.IEAACJIOOGA().ICFJCNDGEIM(type);
			connection.PCIGAIGMMOG().CMBNFOLMAFM(ownerId);
			connection.BGGDFPOGCGJ().BPMBEEGHGMN(items.CountOrDefault());
			for (sbyte index = 0; index < items.SizeOrOne(); index += 1)
			{
				GameItem item = (GameItem)items.ReadItemAt((int)index);
				connection.BDGPFPDOGIE().CMBNFOLMAFM(item.ItemId2);
			}
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendShortK(short value)
	{
		APKNFNACADA(-84);
		try
		{
			connection.IEAACJIOOGA().CMBNFOLMAFM(value);
		}
		catch (Exception)
		{
		}
		MMLGADCDDEH();
	}

	public void SendSbyteShortU(sbyte type, short itemId, sbyte position)
	{
		HOPGGGFGMIK(-48);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(position);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendFourFieldsD(sbyte action, short itemId, sbyte index, short value)
	{
		HOPGGGFGMIK(45);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortSbyte(short id, sbyte amount)
	{
		HOPGGGFGMIK(-11);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
			connection.PJOEAOBABBF().ICFJCNDGEIM(amount);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteEnd(sbyte action)
	{
		HOPGGGFGMIK(54);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemCount(sbyte code, short amount)
	{
		NFPDJBJKDHI(115);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(code);
			connection.GPGDKMNOFKC().CMBNFOLMAFM(amount);
		}
		catch (Exception)
		{
		}
		NBIEDEJOCDC();
	}

	public void SendShortAlt(short number)
	{
		HOPGGGFGMIK(22);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(number);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteAlt(sbyte action)
	{
		HOPGGGFGMIK(-63);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemListPets(sbyte action, ObjectList list)
	{
		HOPGGGFGMIK(101);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().ICFJCNDGEIM(list.CountNullSafe());
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				ItemSlot slot = (ItemSlot)list.LookupAt(i);
				connection.PJOEAOBABBF().CMBNFOLMAFM(slot.MessageId);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendTypeCodes()
	{
		PDLHPPCFPFJ(65);
		try
		{
			connection.PAGIBICNBAP().FFGHOBDJOHI(GameLauncher.PendingUrl);
			connection.PCIGAIGMMOG().BEBDMJCFKLE(GameLauncher.LastUrl);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendTypedOwner(sbyte type, short firstId, short secondId)
	{
		NMGDCDJHFDL(14);
		try
		{
			connection.HBCPNEBHHFN().ICFJCNDGEIM(type);
			connection.CFNFHFEHNHI().CMBNFOLMAFM(firstId);
			if (type == 6 || type == 7)
			{
				connection.BDGPFPDOGIE().CMBNFOLMAFM(secondId);
			}
		}
		catch (Exception)
		{
		}
		IEOELFCLLGM();
	}

	public void SendSbyteNoReset(sbyte action)
	{
		IKDFCDEAHDN(38);
		try
		{
			connection.CFNFHFEHNHI().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		DKGHLPKDJME();
	}

	public void SendDiceGame(sbyte type, sbyte action, int betAmount, sbyte side, sbyte flag)
	{
		RuntimeUtils.LogEntry("Tai Xiu >>>>>>>>>>> goilen=" + action + " tienDatCuoc = " + betAmount + " cua = " + side);
		HOPGGGFGMIK(80);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CEPFJBMDCEF(betAmount);
			connection.PJOEAOBABBF().ICFJCNDGEIM(side);
			connection.PJOEAOBABBF().ICFJCNDGEIM(flag);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendTwoItems(sbyte type, sbyte action)
	{
		LCHPJIELBHL(125);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(type);
			connection.IEAACJIOOGA().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		MMLGADCDDEH();
	}

	public void SendName(string name)
	{
		HOPGGGFGMIK(-42);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(name);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void ShowModMenu()
	{
		ObjectList menuItems = new ObjectList();
		GamePacketHandler.KMFHGDBFMMM = new Unit("\nMod Skill: ", 5, 8, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AddItemTail(GamePacketHandler.KMFHGDBFMMM);
		GamePacketHandler.ENCCLNBOJFM = new Unit("FPS: 60", 2, 0, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.QueueItem(GamePacketHandler.ENCCLNBOJFM);
		GamePacketHandler.HNIGEJCNKFG = new Unit("\n", 5, 0, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AddLast(GamePacketHandler.HNIGEJCNKFG);
		GamePacketHandler.JEKBICHBGNK = new Unit("", 2, 2, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AppendNode(GamePacketHandler.JEKBICHBGNK);
		GamePacketHandler.LEGAFNJMOOC = new Unit("Vào đâyyyy 11111", 5, 3, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AddEndNode(GamePacketHandler.LEGAFNJMOOC);
		GamePacketHandler.POGGINDPCEG = new Unit(" ", 2, 1, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AppendItem(GamePacketHandler.POGGINDPCEG);
		GamePacketHandler.HFAFBAAONIL = new Unit("", 1, 1, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushItem(GamePacketHandler.HFAFBAAONIL);
		GamePacketHandler.EEEDDOACJIH = new Unit("TOO LONG FOR CREATE IMAGE(FromSrcPart)", 1, 0, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AddLast(GamePacketHandler.EEEDDOACJIH);
		Unit entry = new Unit("Perfect Shop", -66, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AttachItem(entry);
		Unit entry2 = new Unit("VerdataUpgradeSave", 122, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.AppendItem(entry2);
		GamePacketHandler.JLJBBLDKPPF = new Unit("Super Upgrade", 5, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.IncludeItem(GamePacketHandler.JLJBBLDKPPF);
		GamePacketHandler.IHPDBODKKLO = new Unit("Ver: 1.2.9", 94, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.IHPDBODKKLO);
		GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 7, "");
	}

	public void SendTextMessage(string message)
	{
		HOPGGGFGMIK(-57);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(message);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortAlt2(short id)
	{
		HOPGGGFGMIK(-24);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendOwnedItems(ObjectList list)
	{
		HOPGGGFGMIK(46);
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
		EEIDGPHEKHF();
	}

	public void SendSbyteItem(sbyte type)
	{
		NMGDCDJHFDL(4);
		try
		{
			connection.BDGPFPDOGIE().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		ReleaseHandler();
	}

	public void SendLoginStrings()
	{
		HOPGGGFGMIK(61);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(GameLauncher.PendingUrl);
			connection.PJOEAOBABBF().BEBDMJCFKLE(GameLauncher.LastUrl);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void ResetConnection()
	{
		HOPGGGFGMIK(-65);
		EEIDGPHEKHF();
	}

	public void SendEvent(sbyte action)
	{
		HOPGGGFGMIK(47);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
		RuntimeUtils.LogEntry("Send event=" + action);
	}

	public void SendShortSbyteTwo(short itemIndex, sbyte row, sbyte code)
	{
		HOPGGGFGMIK(-20);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemIndex);
			connection.PJOEAOBABBF().ICFJCNDGEIM(row);
			connection.PJOEAOBABBF().ICFJCNDGEIM(code);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSwitchItem(sbyte action, short number, sbyte index, int value, string message)
	{
		HOPGGGFGMIK(-49);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			switch (action)
			{
			case 1:
			case 6:
				connection.PJOEAOBABBF().CMBNFOLMAFM(number);
				connection.PJOEAOBABBF().ICFJCNDGEIM(index);
				connection.PJOEAOBABBF().CEPFJBMDCEF(value);
				break;
			case 2:
				connection.PJOEAOBABBF().BEBDMJCFKLE(message);
				break;
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemWithList(short collectionId, sbyte mode, ObjectList entries)
	{
		OpenConnection(6);
		sbyte count = 0;
		try
		{
			connection.GPFPHAJMCHH().CMBNFOLMAFM(collectionId);
			connection.DBGBGLNIFKD().ICFJCNDGEIM(mode);
			count = (sbyte)entries.CountEntries();
			connection.EMBEPEMLFII().ICFJCNDGEIM(count);
			if (count == 0)
			{
				return;
			}
			for (int i = 0; i < (int)count; i++)
			{
				Point3D point = (Point3D)entries.ObtainAt(i);
				connection.OOEFLPGMKIB().CMBNFOLMAFM(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		EENLOIDKPKH();
	}

	public void SendTwoSbyteAlt(sbyte type, sbyte action)
	{
		HOPGGGFGMIK(14);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendFourFields(sbyte type, short itemId, sbyte position, sbyte value)
	{
		HOPGGGFGMIK(-94);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(position);
			connection.PJOEAOBABBF().ICFJCNDGEIM(value);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendPetMount(sbyte action, short itemId)
	{
		NFPDJBJKDHI(-70);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.DALCMEGAKNJ().CMBNFOLMAFM(itemId);
		}
		catch (Exception)
		{
		}
		BFAICJODCMA();
	}

	public void SendSbyteFinal(sbyte type)
	{
		HJHGKBBOFBI(-22);
		try
		{
			connection.PCIGAIGMMOG().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
	}

	public void SendShortAndSbyte(short id, sbyte quantity)
	{
		PCGPANMFJLG(63);
		try
		{
			connection.DALCMEGAKNJ().CMBNFOLMAFM(id);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(quantity);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
	}

	public void SendSbyteItemPair(sbyte type, sbyte choice)
	{
		CBDIPLPBEMN(9);
		try
		{
			connection.FGNGKIBFDLO().ICFJCNDGEIM(type);
			connection.GPFPHAJMCHH().ICFJCNDGEIM(choice);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendMenuChoice(sbyte type)
	{
		HOPGGGFGMIK(-74);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(GamePacketHandler.CurrentMessageId);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortSbyteB(short id, sbyte index)
	{
		HOPGGGFGMIK(12);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShort(sbyte type, short param)
	{
		HOPGGGFGMIK(-97);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(param);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortOnlyB(short code)
	{
		HOPGGGFGMIK(-82);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(code);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendTypedReward(sbyte type, string content, int id, sbyte extraByte)
	{
		NMGDCDJHFDL(-64);
		try
		{
			connection.LKNECEFJNJO().ICFJCNDGEIM(type);
			switch (type)
			{
			case 3:
			case 4:
			case 6:
			case 16:
			case 17:
				connection.BDGPFPDOGIE().FFGHOBDJOHI(content);
				connection.BGGDFPOGCGJ().ICFJCNDGEIM(extraByte);
				break;
			case 11:
			case 13:
			case 20:
				connection.FELEGJJFBKI().CEPFJBMDCEF(id);
				break;
			case 7:
				connection.DALCMEGAKNJ().ICFJCNDGEIM(extraByte);
				connection.FGNGKIBFDLO().BPMBEEGHGMN(id);
				break;
			case 19:
			case 21:
				connection.DBDBEFJOAAH().FFGHOBDJOHI(content);
				connection.DBGBGLNIFKD().CEPFJBMDCEF(id);
				break;
			case 15:
				connection.BCINDBDFAMF().CMBNFOLMAFM(id);
				connection.HBCPNEBHHFN().ICFJCNDGEIM(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		BFAICJODCMA();
	}

	public static short ParseEtCode(string message)
	{
		if (message.Length >= 3 && message.Substring(0, 2).CompareTo("et") == 0)
		{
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
		HOPGGGFGMIK(75);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortOnlyC(short id)
	{
		HOPGGGFGMIK(-13);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendFourFieldsB(sbyte type, short itemId, sbyte position, sbyte value)
	{
		HOPGGGFGMIK(66);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(position);
			connection.PJOEAOBABBF().ICFJCNDGEIM(value);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteSwap(sbyte code, sbyte type)
	{
		PKCCLPOJABH(-108);
		try
		{
			connection.FGNGKIBFDLO().ICFJCNDGEIM(type);
			connection.LJNPHKKMNKF().ICFJCNDGEIM(code);
		}
		catch (Exception)
		{
		}
		KDMGOKBJJKP();
	}

	public void SendSbyteItemB(sbyte type)
	{
		PDLHPPCFPFJ(-85);
		try
		{
			connection.ADOHBJKFJJK().ICFJCNDGEIM(type);
			connection.HBCPNEBHHFN().CMBNFOLMAFM(GamePacketHandler.CurrentMessageId);
		}
		catch (Exception)
		{
		}
		DKGHLPKDJME();
	}

	public void SendSlotItem()
	{
		HOPGGGFGMIK(0);
		try
		{
			connection.GetBuffer().WriteInt16(GameClient.Map.Active);
			connection.PJOEAOBABBF().ICFJCNDGEIM(GamePacketHandler.CurrentPhase);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendTwoShorts(short x, short y)
	{
		HOPGGGFGMIK(1);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(x);
			connection.PJOEAOBABBF().CMBNFOLMAFM(y);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteC(sbyte code)
	{
		HOPGGGFGMIK(52);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(code);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemSlotB()
	{
		HJHGKBBOFBI(1);
		try
		{
			connection.GetBuffer().WriteInt16(GameClient.Map.Active);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(GamePacketHandler.CurrentPhase);
		}
		catch (Exception)
		{
		}
		BFAICJODCMA();
	}

	public void SendSbyteD(sbyte action)
	{
		HOPGGGFGMIK(-85);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendGetMaster(sbyte action)
	{
		RuntimeUtils.LogWarning("Get Master" + action);
		APKNFNACADA(-79);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EENLOIDKPKH();
	}

	public void SendShortD(short id)
	{
		LCHPJIELBHL(74);
		try
		{
			connection.HBCPNEBHHFN().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EENLOIDKPKH();
	}

	public void SendShortWithTwo(short id, sbyte type)
	{
		HOPGGGFGMIK(41);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
			connection.PJOEAOBABBF().ICFJCNDGEIM(2);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemBundle(sbyte type, short ownerId, ObjectList items)
	{
		HOPGGGFGMIK(81);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(ownerId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(items.CountNullSafe());
			for (sbyte index = 0; index < items.CountNullSafe(); index += 1)
			{
				GameItem item = (GameItem)items.LookupAt((int)index);
				connection.PJOEAOBABBF().CMBNFOLMAFM(item.ItemId2);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortE(short id)
	{
		HOPGGGFGMIK(4);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemText(sbyte type, string text)
	{
		PCGPANMFJLG(99);
		try
		{
			connection.PAGIBICNBAP().ICFJCNDGEIM(type);
			connection.BCINDBDFAMF().BEBDMJCFKLE(text);
		}
		catch (Exception)
		{
		}
		CloseSession();
	}

	public void SendTypedItemText(sbyte type, string content, int id, sbyte extraByte)
	{
		PCGPANMFJLG(95);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(type);
			switch (type)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 5:
				connection.BDGPFPDOGIE().FFGHOBDJOHI(content);
				connection.BGGDFPOGCGJ().ICFJCNDGEIM(extraByte);
				break;
			case 10:
			case 11:
			case 12:
				connection.IEAACJIOOGA().CEPFJBMDCEF(id);
				break;
			case 6:
				connection.HGDPJDDAOKE().ICFJCNDGEIM(extraByte);
				connection.DBGBGLNIFKD().ICFJCNDGEIM(id);
				break;
			case 7:
			case 16:
				connection.LKNECEFJNJO().BEBDMJCFKLE(content);
				connection.BDGPFPDOGIE().CEPFJBMDCEF(id);
				break;
			case 14:
				connection.PCIGAIGMMOG().CMBNFOLMAFM(id);
				connection.PCIGAIGMMOG().ICFJCNDGEIM(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendTwoStrings(string name, string message)
	{
		HOPGGGFGMIK(18);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(name);
			connection.PJOEAOBABBF().BEBDMJCFKLE(message);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSixFieldsB(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		HOPGGGFGMIK(-67);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
			connection.PJOEAOBABBF().CMBNFOLMAFM(extraValue);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortB(sbyte type, short amount)
	{
		HOPGGGFGMIK(48);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(amount);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendPngLog(sbyte type)
	{
		APKNFNACADA(-128);
		try
		{
			connection.PAGIBICNBAP().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		MMLGADCDDEH();
		RuntimeUtils.LogEntry(".png" + type);
	}

	public void SendSbyteShortC(sbyte action, short targetValue, sbyte extra)
	{
		HOPGGGFGMIK(101);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(targetValue);
			connection.PJOEAOBABBF().ICFJCNDGEIM(extra);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortD(sbyte category, short entryId)
	{
		APKNFNACADA(40);
		try
		{
			connection.LOPCMGGNHJK().ICFJCNDGEIM(category);
			connection.GPGDKMNOFKC().CMBNFOLMAFM(entryId);
		}
		catch (Exception)
		{
		}
		ILIINKKONMB();
	}

	public void SendTypedItemOwned(sbyte type, string content, int id, sbyte extraByte)
	{
		HNFABLCKDHM(125);
		try
		{
			connection.HBCPNEBHHFN().ICFJCNDGEIM(type);
			switch (type)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 5:
				connection.IEAACJIOOGA().FFGHOBDJOHI(content);
				connection.EMBEPEMLFII().ICFJCNDGEIM(extraByte);
				break;
			case 10:
			case 11:
			case 12:
				connection.FGNGKIBFDLO().CEPFJBMDCEF(id);
				break;
			case 6:
				connection.DBDBEFJOAAH().ICFJCNDGEIM(extraByte);
				connection.LKNECEFJNJO().ICFJCNDGEIM(id);
				break;
			case 7:
			case 16:
				connection.OOEFLPGMKIB().BEBDMJCFKLE(content);
				connection.PJOEAOBABBF().CEPFJBMDCEF(id);
				break;
			case 14:
				connection.GPFPHAJMCHH().CMBNFOLMAFM(id);
				connection.PAGIBICNBAP().ICFJCNDGEIM(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendShortF(short id)
	{
		NFPDJBJKDHI(41);
		try
		{
			connection.OOEFLPGMKIB().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendSbyteTriple(sbyte type, short id, sbyte action)
	{
		HOPGGGFGMIK(-89);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendEmpty()
	{
		HOPGGGFGMIK(-84);
		EEIDGPHEKHF();
	}

	public void SendSbyteShortE(sbyte action, short id)
	{
		HOPGGGFGMIK(-23);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendFiveFields(sbyte type, sbyte subType, short templateId, sbyte index, short amount)
	{
		HOPGGGFGMIK(44);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(subType);
			connection.PJOEAOBABBF().CMBNFOLMAFM(templateId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(amount);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteF(sbyte id)
	{
		PKCCLPOJABH(-78);
		try
		{
			connection.EMBEPEMLFII().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		KDMGOKBJJKP();
	}

	public void SendSbyteArrayB(sbyte type, sbyte id, sbyte[] values)
	{
		LCHPJIELBHL(39);
		try
		{
			connection.LKNECEFJNJO().ICFJCNDGEIM(type);
			connection.DALCMEGAKNJ().ICFJCNDGEIM(id);
			if (values != null)
			{
				int length = values.Length;
				connection.FELEGJJFBKI().CMBNFOLMAFM(length);
				for (int i = 0; i < length; i++)
				{
					connection.FGNGKIBFDLO().ICFJCNDGEIM(values[i]);
				}
			}
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
	}

	private void CheckSuperTarget()
	{
		if (GameScreen.Player.JDPLHFEJAMO == 772 || GameScreen.Player.JDPLHFEJAMO == 773 || GameScreen.Player.JDPLHFEJAMO == 774)
		{
			HOPGGGFGMIK(68);
			EEIDGPHEKHF();
		}
	}

	public void SendSbyteShortF(sbyte type, short id)
	{
		NFPDJBJKDHI(-39);
		try
		{
			connection.DALCMEGAKNJ().ICFJCNDGEIM(type);
			connection.OOEFLPGMKIB().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendEmptyB()
	{
		HOPGGGFGMIK(-43);
		EEIDGPHEKHF();
	}

	public void SendEmptyC()
	{
		HOPGGGFGMIK(-62);
		EEIDGPHEKHF();
	}

	public void SendSwitchItemB(sbyte action, short number, sbyte index, int value, string message)
	{
		PCGPANMFJLG(-122);
		try
		{
			connection.DBGBGLNIFKD().ICFJCNDGEIM(action);
			switch (action)
			{
			case 1:
			case 7:
				connection.DALCMEGAKNJ().CMBNFOLMAFM(number);
				connection.FELEGJJFBKI().ICFJCNDGEIM(index);
				connection.CFNFHFEHNHI().CEPFJBMDCEF(value);
				break;
			case 8:
				connection.PCIGAIGMMOG().BEBDMJCFKLE(message);
				break;
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendStatusPair()
	{
		OpenConnection(-69);
		try
		{
			connection.CFNFHFEHNHI().FFGHOBDJOHI(GameLauncher.PendingUrl);
			connection.PCIGAIGMMOG().FFGHOBDJOHI(GameLauncher.LastUrl);
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendItemLevelUp(sbyte type, short number, sbyte extra)
	{
		HJHGKBBOFBI(-98);
		try
		{
			connection.FELEGJJFBKI().ICFJCNDGEIM(type);
			connection.DALCMEGAKNJ().CMBNFOLMAFM(number);
			connection.BCINDBDFAMF().ICFJCNDGEIM(extra);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
		GameClient.InputLockTimer = 78;
	}

	public void SendSbyteG(sbyte type)
	{
		GFILHGDCACP(-104);
		try
		{
			connection.PAGIBICNBAP().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
	}

	public void SendShortH(short id)
	{
		CBDIPLPBEMN(-15);
		try
		{
			connection.DBDBEFJOAAH().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		PNOIJHDKCDH();
	}

	public void SendEmptyD()
	{
		IKDFCDEAHDN(-41);
		ReleaseHandler();
	}

	public void SendShortSix(short id, sbyte type)
	{
		OpenConnection(-56);
		try
		{
			connection.LOPCMGGNHJK().CMBNFOLMAFM(id);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(6);
		}
		catch (Exception)
		{
		}
		LKIPCFFNJLP();
	}

	public void SendTwoSbyteC(sbyte type, sbyte id)
	{
		HOPGGGFGMIK(-90);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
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
		DONEGHCKODG(45);
		try
		{
			connection.OOEFLPGMKIB().ICFJCNDGEIM(action);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(type);
			connection.BCINDBDFAMF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EENLOIDKPKH();
	}

	public void SendPlusChar(sbyte action)
	{
		RuntimeUtils.LogEntry("  +" + action);
		APKNFNACADA(8);
		try
		{
			connection.OOEFLPGMKIB().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		OHFMFBLMNLK();
	}

	public void SendTwoSbyteD(sbyte type, sbyte id)
	{
		OpenConnection(121);
		try
		{
			connection.FGNGKIBFDLO().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
	}

	public void SendSignUp(string name, string password)
	{
		RuntimeUtils.LogEntry("đang ky day");
		HOPGGGFGMIK(-26);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(name);
			connection.PJOEAOBABBF().BEBDMJCFKLE(password);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemSlotC(short itemIndex, sbyte row, sbyte code)
	{
		NFPDJBJKDHI(1);
		try
		{
			connection.PCIGAIGMMOG().CMBNFOLMAFM(itemIndex);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(row);
			connection.FELEGJJFBKI().ICFJCNDGEIM(code);
		}
		catch (Exception)
		{
		}
		NBIEDEJOCDC();
	}

	public void VoteCake(sbyte type, sbyte action, sbyte status)
	{
		RuntimeUtils.LogEntry("Vot banh >>>>>>>>>>> action=" + action + " status=" + status);
		HOPGGGFGMIK(80);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().ICFJCNDGEIM(status);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendUpgradeCommand(string text)
	{
		PKCCLPOJABH(-10);
		if (text.CompareTo("Nâng cấp") == 0)
		{
			CheckUpgradeTarget();
		}
		try
		{
			connection.GPFPHAJMCHH().FFGHOBDJOHI(text);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
		GameClient.MCIFCDMAIHL.KOEDJEACAIF(Strings.SystemChannelName, " ", GameScreen.Player.JGGAOCCFPBG + "..." + text, 0, false);
	}

	public void SendStringArray(short number, string[] message)
	{
		HOPGGGFGMIK(-58);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(number);
			connection.PJOEAOBABBF().ICFJCNDGEIM(message.Length);
			for (int i = 0; i < message.Length; i++)
			{
				connection.PJOEAOBABBF().BEBDMJCFKLE(message[i]);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteTwoB(sbyte type, sbyte slot)
	{
		HOPGGGFGMIK(23);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(slot);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
		GameClient.ShowNotice(Strings.RequestSentNotice, true);
	}

	public void SendEmptyE()
	{
		HOPGGGFGMIK(-45);
		EEIDGPHEKHF();
	}

	public void SendTwoSbyteE(sbyte type, sbyte action)
	{
		NMGDCDJHFDL(-15);
		try
		{
			connection.FELEGJJFBKI().ICFJCNDGEIM(type);
			connection.DBGBGLNIFKD().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		PNOIJHDKCDH();
	}

	public void SendTwoShortsB(short templateId, short count)
	{
		HOPGGGFGMIK(-87);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(templateId);
			connection.PJOEAOBABBF().CMBNFOLMAFM(count);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteH(sbyte type)
	{
		HOPGGGFGMIK(9);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteI(sbyte action)
	{
		RuntimeUtils.LogWarning(" " + action);
		APKNFNACADA(-112);
		try
		{
			connection.LKNECEFJNJO().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		JNBNCDIJAEH();
	}

	public void SendStringFour(string name, sbyte kind, short left, short top)
	{
		HOPGGGFGMIK(-8);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(name);
			connection.PJOEAOBABBF().ICFJCNDGEIM(kind);
			connection.PJOEAOBABBF().CMBNFOLMAFM(left);
			connection.PJOEAOBABBF().CMBNFOLMAFM(top);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteSwitch(sbyte type, short id)
	{
		LCHPJIELBHL(-66);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(type);
			switch (type)
			{
			case 0:
			case 1:
			case 3:
				connection.ADOHBJKFJJK().CMBNFOLMAFM(id);
				break;
			}
		}
		catch (Exception)
		{
		}
		MMLGADCDDEH();
	}

	public void SendTwoSbyteF(sbyte code, sbyte type)
	{
		HOPGGGFGMIK(37);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(code);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendFourFieldsC(sbyte type, short itemId, sbyte index, short value)
	{
		HOPGGGFGMIK(-21);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemBundle(sbyte type, short itemId)
	{
		HOPGGGFGMIK(81);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendEmptyF()
	{
		HOPGGGFGMIK(30);
		EEIDGPHEKHF();
	}

	public void ShowAdminMenu()
	{
		ObjectList menuItems = new ObjectList();
		GamePacketHandler.KMFHGDBFMMM = new Unit("Off All", 5, 3, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.KMFHGDBFMMM);
		GamePacketHandler.ENCCLNBOJFM = new Unit("Off Interface", 5, 0, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.ENCCLNBOJFM);
		GamePacketHandler.HNIGEJCNKFG = new Unit("Off Chat", 5, 1, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.HNIGEJCNKFG);
		GamePacketHandler.JEKBICHBGNK = new Unit("Off Name", 5, 2, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.JEKBICHBGNK);
		GamePacketHandler.LEGAFNJMOOC = new Unit("Show Pos", 5, 4, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.LEGAFNJMOOC);
		GamePacketHandler.POGGINDPCEG = new Unit("Show Ip Local", 5, 6, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.POGGINDPCEG);
		GamePacketHandler.HFAFBAAONIL = new Unit("Show System Out", 5, 5, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.HFAFBAAONIL);
		GamePacketHandler.EEEDDOACJIH = new Unit("Show Info Tab Admin", 5, 7, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.EEEDDOACJIH);
		Unit entry = new Unit("Xét hiệu ứng Skill 5", 14, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(entry);
		Unit entry2 = new Unit("Xét hiệu ứng Skill 10", 15, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(entry2);
		GamePacketHandler.JLJBBLDKPPF = new Unit("Xét hiệu ứng Skill 15", 7, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.JLJBBLDKPPF);
		GamePacketHandler.IHPDBODKKLO = new Unit("Xét hiệu ứng Skill 20", 9, (FrameRenderer)GameClient.BAICOJOLKOF);
		menuItems.PushBack(GamePacketHandler.IHPDBODKKLO);
		GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 2, "Chest Admin");
	}

	public void SendThreeSbytes(sbyte type, sbyte first, sbyte second)
	{
		PKCCLPOJABH(-67);
		try
		{
			connection.HBCPNEBHHFN().ICFJCNDGEIM(type);
			connection.DBGBGLNIFKD().ICFJCNDGEIM(first);
			connection.LJNPHKKMNKF().ICFJCNDGEIM(second);
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendSbyteString(sbyte type, string text)
	{
		HOPGGGFGMIK(-46);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().BEBDMJCFKLE(text);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortG(sbyte type, short amount)
	{
		PDLHPPCFPFJ(75);
		try
		{
			connection.CFNFHFEHNHI().ICFJCNDGEIM(type);
			connection.PAGIBICNBAP().CMBNFOLMAFM(amount);
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendShortSbyteC(short id, sbyte index)
	{
		NFPDJBJKDHI(13);
		try
		{
			connection.LKNECEFJNJO().CMBNFOLMAFM(id);
			connection.DBGBGLNIFKD().ICFJCNDGEIM(index);
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
	}

	public void SendDiceGame(sbyte type, sbyte action)
	{
		RuntimeUtils.LogEntry("Tai Xiu >>>>>>>>>>> goilen=" + action);
		HOPGGGFGMIK(80);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteSwitchB(sbyte type, short id)
	{
		CBDIPLPBEMN(-44);
		try
		{
			connection.PCIGAIGMMOG().ICFJCNDGEIM(type);
			switch (type)
			{
			case 0:
			case 3:
			case 7:
				connection.CFNFHFEHNHI().CMBNFOLMAFM(id);
				break;
			}
		}
		catch (Exception)
		{
		}
		PNOIJHDKCDH();
	}

	public void SendSbyteShortH(sbyte category, short entryId)
	{
		NMGDCDJHFDL(-81);
		try
		{
			connection.PAGIBICNBAP().ICFJCNDGEIM(category);
			connection.HBCPNEBHHFN().CMBNFOLMAFM(entryId);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendEmptyG()
	{
		GFILHGDCACP(42);
		IOEKJMPLJEJ();
	}

	public void SendSbyteArrayC(sbyte type, sbyte id, sbyte[] values)
	{
		HOPGGGFGMIK(-33);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(id);
			if (values != null)
			{
				int length = values.Length;
				connection.PJOEAOBABBF().CMBNFOLMAFM(length);
				for (int i = 0; i < length; i++)
				{
					connection.PJOEAOBABBF().ICFJCNDGEIM(values[i]);
				}
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemArray(short collectionId, sbyte mode, ObjectList entries)
	{
		HOPGGGFGMIK(2);
		sbyte count = 0;
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(collectionId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(mode);
			count = (sbyte)entries.CountNullSafe();
			connection.PJOEAOBABBF().ICFJCNDGEIM(count);
			if (count == 0)
			{
				return;
			}
			for (int i = 0; i < (int)count; i++)
			{
				Point3D point = (Point3D)entries.LookupAt(i);
				connection.PJOEAOBABBF().CMBNFOLMAFM(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortI(sbyte type, short firstId, short secondId)
	{
		HKIMHOPDMAE(-16);
		try
		{
			connection.PCIGAIGMMOG().ICFJCNDGEIM(type);
			connection.OOEFLPGMKIB().CMBNFOLMAFM(firstId);
			if (type == 3 || type == 3)
			{
				connection.OOEFLPGMKIB().CMBNFOLMAFM(secondId);
			}
		}
		catch (Exception)
		{
		}
		MMLGADCDDEH();
	}

	public void SendTypedStringItem(sbyte type, string content, int id, sbyte extraByte)
	{
		HOPGGGFGMIK(-108);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			switch (type)
			{
			case 2:
			case 3:
			case 5:
			case 15:
			case 16:
				connection.PJOEAOBABBF().BEBDMJCFKLE(content);
				connection.PJOEAOBABBF().ICFJCNDGEIM(extraByte);
				break;
			case 10:
			case 12:
			case 19:
				connection.PJOEAOBABBF().CEPFJBMDCEF(id);
				break;
			case 6:
				connection.PJOEAOBABBF().ICFJCNDGEIM(extraByte);
				connection.PJOEAOBABBF().ICFJCNDGEIM(id);
				break;
			case 18:
			case 20:
				connection.PJOEAOBABBF().BEBDMJCFKLE(content);
				connection.PJOEAOBABBF().CEPFJBMDCEF(id);
				break;
			case 14:
				connection.PJOEAOBABBF().CMBNFOLMAFM(id);
				connection.PJOEAOBABBF().ICFJCNDGEIM(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendStringList(string[] lines)
	{
		HOPGGGFGMIK(-89);
		try
		{
			int index = 0;
			while (index < lines.Length)
			{
				connection.GPFPHAJMCHH().FFGHOBDJOHI(lines[index]);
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
		HOPGGGFGMIK(-16);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(code);
			connection.PJOEAOBABBF().CMBNFOLMAFM(amount);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteK(sbyte command, sbyte type)
	{
		HOPGGGFGMIK(command);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteL(sbyte action)
	{
		RuntimeUtils.LogEntry("vao nao>>>>>>>>>>> goilen=" + action);
		HOPGGGFGMIK(82);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortK(sbyte type, short itemId, sbyte index, short value)
	{
		PDLHPPCFPFJ(105);
		try
		{
			connection.EMBEPEMLFII().ICFJCNDGEIM(type);
			connection.FGNGKIBFDLO().CMBNFOLMAFM(itemId);
			connection.ADOHBJKFJJK().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
	}

	public void SendSbyteShortL(sbyte type, short id)
	{
		HOPGGGFGMIK(-37);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemListFromCollection(short groupId, sbyte index, ObjectList list)
	{
		HOPGGGFGMIK(20);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(groupId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().ICFJCNDGEIM(list.CountNullSafe());
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				Point3D point = (Point3D)list.LookupAt(i);
				connection.PJOEAOBABBF().CMBNFOLMAFM(point.Identifier);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSixFieldsE(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		HOPGGGFGMIK(-67);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
			connection.PJOEAOBABBF().CMBNFOLMAFM(-1);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortM(sbyte type, short id)
	{
		IKDFCDEAHDN(39);
		try
		{
			connection.LKNECEFJNJO().ICFJCNDGEIM(type);
			connection.GPFPHAJMCHH().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendSbyteInt(sbyte type, int number)
	{
		IKDFCDEAHDN(112);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.DBGBGLNIFKD().CEPFJBMDCEF(number);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendTwoSbyteG(sbyte type, sbyte id)
	{
		HOPGGGFGMIK(-96);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendThreeSbyteB(sbyte command, sbyte type, sbyte id)
	{
		HOPGGGFGMIK(command);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteInt2(sbyte type, int templateId)
	{
		HOPGGGFGMIK(-36);
		try
		{
			connection.PJOEAOBABBF().CEPFJBMDCEF(templateId);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendStringArrayB(string[] lines)
	{
		HOPGGGFGMIK(-103);
		try
		{
			for (int i = 0; i < lines.Length; i++)
			{
				connection.PJOEAOBABBF().BEBDMJCFKLE(lines[i]);
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendFiveFieldsB(sbyte type, sbyte action, short itemId, sbyte index, short value)
	{
		HOPGGGFGMIK(-50);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendChatCommand(string text)
	{
		LCHPJIELBHL(-6);
		if (text.CompareTo("hiển thị tên") == 0)
		{
			CheckUpgradeTarget();
		}
		try
		{
			connection.LKNECEFJNJO().FFGHOBDJOHI(text);
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
		GameClient.MCIFCDMAIHL.MNOFGPDCLOP(Strings.SystemChannelName, "\n", GameScreen.Player.JGGAOCCFPBG + " " + text, 0, true);
	}

	public void SendShortSbyteD(sbyte action, short targetId, sbyte index)
	{
		LFOCNIBFLCB(69);
		try
		{
			connection.LOPCMGGNHJK().ICFJCNDGEIM(action);
			connection.BCINDBDFAMF().CMBNFOLMAFM(targetId);
			connection.BCINDBDFAMF().ICFJCNDGEIM(index);
		}
		catch (Exception)
		{
		}
		DKGHLPKDJME();
	}

	public void SendSbyteM(sbyte action)
	{
		HOPGGGFGMIK(77);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortN(sbyte type, short id)
	{
		HOPGGGFGMIK(-92);
		try
		{
			connection.PJOEAOBABBF().PMDJHMOIDCN(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteN(sbyte state)
	{
		PCGPANMFJLG(62);
		try
		{
			connection.GPFPHAJMCHH().ICFJCNDGEIM(state);
		}
		catch (Exception)
		{
		}
		ILIINKKONMB();
	}

	public void SendShortSbyteE(short itemId, sbyte index)
	{
		PCGPANMFJLG(122);
		try
		{
			connection.DBGBGLNIFKD().CMBNFOLMAFM(itemId);
			connection.HGDPJDDAOKE().ICFJCNDGEIM(index);
		}
		catch (Exception)
		{
		}
		ReleaseHandler();
	}

	public void SendSixFieldsE(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		HOPGGGFGMIK(-67);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(value);
			connection.PJOEAOBABBF().CMBNFOLMAFM(extraValue);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteX(sbyte type)
	{
		IKDFCDEAHDN(68);
		try
		{
			connection.PAGIBICNBAP().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		ReleaseHandler();
	}

	public void SendSbyteShortO(sbyte type, short id)
	{
		HOPGGGFGMIK(-89);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendEmptyH()
	{
		PDLHPPCFPFJ(-95);
		NBIEDEJOCDC();
	}

	public void SendSbyteShortP(sbyte action, short itemId)
	{
		HOPGGGFGMIK(79);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortG(short id)
	{
		PCGPANMFJLG(19);
		try
		{
			connection.PCIGAIGMMOG().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendEmptyI()
	{
		HOPGGGFGMIK(-70);
		EEIDGPHEKHF();
	}

	public void SendTypedStringItemB(sbyte type, string content, int id, sbyte extraByte)
	{
		HOPGGGFGMIK(-52);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			switch (type)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 5:
				connection.PJOEAOBABBF().BEBDMJCFKLE(content);
				connection.PJOEAOBABBF().ICFJCNDGEIM(extraByte);
				break;
			case 10:
			case 11:
			case 12:
				connection.PJOEAOBABBF().CEPFJBMDCEF(id);
				break;
			case 6:
				connection.PJOEAOBABBF().ICFJCNDGEIM(extraByte);
				connection.PJOEAOBABBF().ICFJCNDGEIM(id);
				break;
			case 7:
			case 16:
				connection.PJOEAOBABBF().BEBDMJCFKLE(content);
				connection.PJOEAOBABBF().CEPFJBMDCEF(id);
				break;
			case 14:
				connection.PJOEAOBABBF().CMBNFOLMAFM(id);
				connection.PJOEAOBABBF().ICFJCNDGEIM(extraByte);
				break;
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteO(sbyte state)
	{
		HOPGGGFGMIK(-107);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(state);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortSbyteF(short itemId, sbyte index)
	{
		HOPGGGFGMIK(-22);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemBundle(sbyte type, sbyte index, short itemId, sbyte option, sbyte option2)
	{
		HOPGGGFGMIK(81);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CMBNFOLMAFM(itemId);
			connection.PJOEAOBABBF().ICFJCNDGEIM(option);
			connection.PJOEAOBABBF().ICFJCNDGEIM(option2);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendPetRequest(sbyte action)
	{
		RuntimeUtils.LogEntry("Send_Pet>>>>>>>>>>> goilen=" + action);
		HOPGGGFGMIK(-80);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortQ(sbyte action, short id)
	{
		LCHPJIELBHL(-13);
		try
		{
			connection.PCIGAIGMMOG().ICFJCNDGEIM(action);
			connection.LJNPHKKMNKF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
	}

	public void SendShortSbyteG(short id, sbyte quantity)
	{
		HOPGGGFGMIK(-60);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
			connection.PJOEAOBABBF().ICFJCNDGEIM(quantity);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendItemListPetsB(sbyte type, ObjectList items)
	{
		PKCCLPOJABH(-122);
		try
		{
			connection.GPGDKMNOFKC().ICFJCNDGEIM(type);
			connection.EMBEPEMLFII().BPMBEEGHGMN(items.CountOrOne());
			for (sbyte index = 0; index < items.CountFallback(); index += 1)
			{
				GameItem item = (GameItem)items.GetEntryAt((int)index);
				connection.HBCPNEBHHFN().CMBNFOLMAFM(item.ItemId2);
				connection.DBGBGLNIFKD().ICFJCNDGEIM(item.Kind);
			}
		}
		catch (Exception)
		{
		}
		ILIINKKONMB();
	}

	public void SendChestList(sbyte action, short number, sbyte index, int value)
	{
		RuntimeUtils.LogEntry("chestList " + action + " " + number + " " + index + " " + value);
		HOPGGGFGMIK(-32);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().CMBNFOLMAFM(number);
			connection.PJOEAOBABBF().ICFJCNDGEIM(index);
			connection.PJOEAOBABBF().CEPFJBMDCEF(value);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteShortR(sbyte category, short entryId)
	{
		HOPGGGFGMIK(-28);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(category);
			connection.PJOEAOBABBF().CMBNFOLMAFM(entryId);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendThreeSbytesB(sbyte type, sbyte first, sbyte second)
	{
		HOPGGGFGMIK(-30);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().ICFJCNDGEIM(first);
			connection.PJOEAOBABBF().ICFJCNDGEIM(second);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteInt3(sbyte type, int number)
	{
		HOPGGGFGMIK(28);
		try
		{
			connection.DBGBGLNIFKD().ICFJCNDGEIM(type);
			connection.DBGBGLNIFKD().CEPFJBMDCEF(number);
		}
		catch (Exception)
		{
		}
		PNOIJHDKCDH();
	}

	public void SendSbyteShortS(sbyte type, short id)
	{
		PKCCLPOJABH(-15);
		try
		{
			connection.LKNECEFJNJO().ICFJCNDGEIM(type);
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		ILIINKKONMB();
	}

	public void SendSbyteT(sbyte command, sbyte type)
	{
		GFILHGDCACP(command);
		try
		{
			connection.LOPCMGGNHJK().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		PNOIJHDKCDH();
	}

	public void SendSbyteShortT(sbyte category, short entryId)
	{
		PCGPANMFJLG(66);
		try
		{
			connection.GPGDKMNOFKC().ICFJCNDGEIM(category);
			connection.LJNPHKKMNKF().CMBNFOLMAFM(entryId);
		}
		catch (Exception)
		{
		}
		MMLGADCDDEH();
	}

	public void SendShortH2(short code)
	{
		HOPGGGFGMIK(-105);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(code);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendWithCooldown(short id, sbyte type, short delay)
	{
		if (GameClient.CooldownTimer <= 0)
		{
			HOPGGGFGMIK(-9);
			try
			{
				connection.PJOEAOBABBF().CMBNFOLMAFM(id);
				connection.PJOEAOBABBF().ICFJCNDGEIM(type);
				connection.PJOEAOBABBF().CMBNFOLMAFM(delay);
			}
			catch (Exception)
			{
			}
			EEIDGPHEKHF();
			GameClient.CooldownTimer = 100;
		}
	}

	public void SendTwoStringsB(string oldValue, string newValue)
	{
		HOPGGGFGMIK(-68);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(oldValue);
			connection.PJOEAOBABBF().BEBDMJCFKLE(newValue);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendTwoShortsC(short templateId, short amount)
	{
		HOPGGGFGMIK(-17);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(templateId);
			connection.PJOEAOBABBF().CMBNFOLMAFM(amount);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteU(sbyte type)
	{
		HOPGGGFGMIK(-71);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendShortI(short id)
	{
		HOPGGGFGMIK(-5);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteStr(sbyte action, sbyte code, sbyte level, string name)
	{
		HOPGGGFGMIK(51);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
			connection.PJOEAOBABBF().ICFJCNDGEIM(code);
			connection.PJOEAOBABBF().ICFJCNDGEIM(level);
			connection.PJOEAOBABBF().BEBDMJCFKLE(name);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendEmptyJ()
	{
		HOPGGGFGMIK(-6);
		EEIDGPHEKHF();
	}

	public void SendEmptyK()
	{
		HOPGGGFGMIK(63);
		EEIDGPHEKHF();
	}

	public void SendTwoStringsC(string description, string id)
	{
		HOPGGGFGMIK(-103);
		try
		{
			connection.ADOHBJKFJJK().BEBDMJCFKLE(id);
			connection.PJOEAOBABBF().BEBDMJCFKLE(description);
		}
		catch (Exception)
		{
		}
		IOEKJMPLJEJ();
	}

	public void SendFiveFieldsC(sbyte type, sbyte subType, short templateId, sbyte index, short amount)
	{
		HJHGKBBOFBI(18);
		try
		{
			connection.EMBEPEMLFII().ICFJCNDGEIM(type);
			connection.BCINDBDFAMF().ICFJCNDGEIM(subType);
			connection.DALCMEGAKNJ().CMBNFOLMAFM(templateId);
			connection.LOPCMGGNHJK().ICFJCNDGEIM(index);
			connection.LOPCMGGNHJK().CMBNFOLMAFM(amount);
		}
		catch (Exception)
		{
		}
		ILIINKKONMB();
	}

	public void SendTypedItemB(sbyte type, short firstId, short secondId)
	{
		HOPGGGFGMIK(-67);
		try
		{
			connection.ADOHBJKFJJK().ICFJCNDGEIM(type);
			connection.HGDPJDDAOKE().CMBNFOLMAFM(firstId);
			if (type == 8 || type == 3)
			{
				connection.PJOEAOBABBF().CMBNFOLMAFM(secondId);
			}
		}
		catch (Exception)
		{
		}
		JNBNCDIJAEH();
	}

	public void SendShortJ(short code)
	{
		NMGDCDJHFDL(-68);
		try
		{
			connection.LOPCMGGNHJK().CMBNFOLMAFM(code);
		}
		catch (Exception)
		{
		}
		JNBNCDIJAEH();
	}

	public void SendLogin(string username, string password, sbyte type)
	{
		RuntimeUtils.LogError("Họ và tên" + type + "Increase 50% enhance rate " + username);
		HJHGKBBOFBI(55);
		try
		{
			connection.EMBEPEMLFII().ICFJCNDGEIM(type);
			connection.PAGIBICNBAP().FFGHOBDJOHI(username);
			connection.FELEGJJFBKI().FFGHOBDJOHI(password);
			if (GameClient.IsOfflineMode)
			{
				connection.OOEFLPGMKIB().ICFJCNDGEIM(0);
			}
			else if (GameClient.NEMHDPPIFBH())
			{
				connection.DBDBEFJOAAH().BPMBEEGHGMN(GameLauncher.FallbackChannel);
			}
			else
			{
				connection.FGNGKIBFDLO().BPMBEEGHGMN(CustomGuiRenderer.Scale);
			}
			connection.LKNECEFJNJO().FFGHOBDJOHI(" ");
			connection.ADOHBJKFJJK().BPMBEEGHGMN(GameLauncher.DefaultChannel);
			connection.PCIGAIGMMOG().ICFJCNDGEIM(CharacterSelectScreen.SelectedSlot);
			connection.DBDBEFJOAAH().FFGHOBDJOHI(GameLauncher.GetIconPath());
			connection.FELEGJJFBKI().FFGHOBDJOHI("Hải Tặc Black");
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendTwoStringsD(string description, string id)
	{
		HOPGGGFGMIK(99);
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(id);
			connection.PJOEAOBABBF().BEBDMJCFKLE(description);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendEmptyL()
	{
		HOPGGGFGMIK(-102);
		EEIDGPHEKHF();
	}

	public void SendSwitchItemC(sbyte action, short number, sbyte index, int value, string message)
	{
		NFPDJBJKDHI(33);
		try
		{
			connection.DBDBEFJOAAH().ICFJCNDGEIM(action);
			switch (action)
			{
			case 0:
			case 2:
				connection.IEAACJIOOGA().CMBNFOLMAFM(number);
				connection.CFNFHFEHNHI().ICFJCNDGEIM(index);
				connection.DALCMEGAKNJ().CEPFJBMDCEF(value);
				break;
			case 8:
				connection.GPFPHAJMCHH().BEBDMJCFKLE(message);
				break;
			}
		}
		catch (Exception)
		{
		}
		AMLGOFMFFMD();
	}

	public void SendGoldConvert(short id, short index)
	{
		if (index == 10000 && id >= 10000)
		{
			index = 26000;
			id -= 10000;
		}
		HOPGGGFGMIK(-51);
		try
		{
			connection.PJOEAOBABBF().CMBNFOLMAFM(id + index);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendChatMessage(string text)
	{
		HOPGGGFGMIK(17);
		if (text.CompareTo("super") == 0)
		{
			CheckSuperTarget();
		}
		try
		{
			connection.PJOEAOBABBF().BEBDMJCFKLE(text);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
		GameClient.MCIFCDMAIHL.MDCCIEIMJOI(Strings.SystemChannelName, "", GameScreen.Player.JGGAOCCFPBG + ": " + text, 1, false);
	}

	public void SendSwitchSbyte(sbyte type, short id)
	{
		HOPGGGFGMIK(-25);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
			switch (type)
			{
			case 0:
			case 2:
			case 4:
			case 6:
				connection.PJOEAOBABBF().CMBNFOLMAFM(id);
				break;
			}
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSbyteV(sbyte action)
	{
		HOPGGGFGMIK(-53);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(action);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendThreeSbyteC(sbyte command, sbyte type, sbyte id)
	{
		LFOCNIBFLCB(command);
		try
		{
			connection.LJNPHKKMNKF().ICFJCNDGEIM(type);
			connection.FGNGKIBFDLO().ICFJCNDGEIM(id);
		}
		catch (Exception)
		{
		}
		DKGHLPKDJME();
	}

	public void SendSbyteW(sbyte type)
	{
		HOPGGGFGMIK(6);
		try
		{
			connection.PJOEAOBABBF().ICFJCNDGEIM(type);
		}
		catch (Exception)
		{
		}
		EEIDGPHEKHF();
	}

	public void SendSixFieldsD(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue)
	{
		PDLHPPCFPFJ(-56);
		try
		{
			connection.LOPCMGGNHJK().ICFJCNDGEIM(type);
			connection.CFNFHFEHNHI().ICFJCNDGEIM(action);
			connection.CFNFHFEHNHI().CMBNFOLMAFM(itemId);
			connection.EMBEPEMLFII().ICFJCNDGEIM(index);
			connection.DALCMEGAKNJ().CMBNFOLMAFM(value);
			connection.DALCMEGAKNJ().CMBNFOLMAFM(extraValue);
		}
		catch (Exception)
		{
		}
		AHOKKLCMHML();
	}
	// The builders open and send their messages under these further names.
	private void HOPGGGFGMIK(sbyte command) { OpenConnection(command); }
	private void PDLHPPCFPFJ(sbyte command) { OpenConnection(command); }
	private void PKCCLPOJABH(sbyte command) { OpenConnection(command); }
	private void LCHPJIELBHL(sbyte command) { OpenConnection(command); }
	private void NMGDCDJHFDL(sbyte command) { OpenConnection(command); }
	private void PCGPANMFJLG(sbyte command) { OpenConnection(command); }
	private void HJHGKBBOFBI(sbyte command) { OpenConnection(command); }
	private void IKDFCDEAHDN(sbyte command) { OpenConnection(command); }
	private void APKNFNACADA(sbyte command) { OpenConnection(command); }
	private void NFPDJBJKDHI(sbyte command) { OpenConnection(command); }
	private void LFOCNIBFLCB(sbyte command) { OpenConnection(command); }
	private void CBDIPLPBEMN(sbyte command) { OpenConnection(command); }
	private void GFILHGDCACP(sbyte command) { OpenConnection(command); }
	private void DONEGHCKODG(sbyte command) { OpenConnection(command); }
	private void HNFABLCKDHM(sbyte command) { OpenConnection(command); }
	private void HKIMHOPDMAE(sbyte command) { OpenConnection(command); }
	private void EEIDGPHEKHF() { CloseSession(); }
	private void OHFMFBLMNLK() { CloseSession(); }
	private void AHOKKLCMHML() { CloseSession(); }
	private void AMLGOFMFFMD() { CloseSession(); }
	private void BFAICJODCMA() { CloseSession(); }
	private void DKGHLPKDJME() { CloseSession(); }
	private void EENLOIDKPKH() { CloseSession(); }
	private void IEOELFCLLGM() { CloseSession(); }
	private void ILIINKKONMB() { CloseSession(); }
	private void IOEKJMPLJEJ() { CloseSession(); }
	private void JNBNCDIJAEH() { CloseSession(); }
	private void KDMGOKBJJKP() { CloseSession(); }
	private void LKIPCFFNJLP() { CloseSession(); }
	private void MMLGADCDDEH() { CloseSession(); }
	private void NBIEDEJOCDC() { CloseSession(); }
	private void NJAIHPAJFNJ() { CloseSession(); }
	private void PNOIJHDKCDH() { CloseSession(); }
	
	// Other classes read and set the data versions and load flags under these further names.
	public static short VerMon { get { return MonDataVersion; } set { MonDataVersion = value; } }
	public static short ChestAdminVersion { get { return MonDataVersion; } set { MonDataVersion = value; } }
	public static short VerPotion { get { return PotionDataVersion; } set { PotionDataVersion = value; } }
	public static short PotionVersion { get { return PotionDataVersion; } set { PotionDataVersion = value; } }
	public static short SplitItemVersion { get { return PotionDataVersion; } set { PotionDataVersion = value; } }
	public static short VerAttri { get { return AttributeDataVersion; } set { AttributeDataVersion = value; } }
	public static short AttributeVersion { get { return AttributeDataVersion; } set { AttributeDataVersion = value; } }
	public static short ItemTableVersion { get { return AttributeDataVersion; } set { AttributeDataVersion = value; } }
	public static short VerItemMap { get { return ItemMapVersion; } set { ItemMapVersion = value; } }
	public static short VerNameMap { get { return MapNameDataVersion; } set { MapNameDataVersion = value; } }
	public static short NameMapVersion { get { return MapNameDataVersion; } set { MapNameDataVersion = value; } }
	public static short MapNameVersion { get { return MapNameDataVersion; } set { MapNameDataVersion = value; } }
	public static short VerNamePotionQuest { get { return PotionQuestDataVersion; } set { PotionQuestDataVersion = value; } }
	public static short BlankEntryVersion { get { return PotionQuestDataVersion; } set { PotionQuestDataVersion = value; } }
	public static short VerImageSave { get { return ImageDataVersion; } set { ImageDataVersion = value; } }
	public static short CurrentImageId { get { return ImageDataVersion; } set { ImageDataVersion = value; } }
	public static short BlackPirateImageVersion { get { return ImageDataVersion; } set { ImageDataVersion = value; } }
	public static short VerUpgradeSave { get { return UpgradeDataVersion; } set { UpgradeDataVersion = value; } }
	public static short TaskTableVersion { get { return UpgradeDataVersion; } set { UpgradeDataVersion = value; } }
	public static short ClanPotionVersion { get { return ClanPotionDataVersion; } set { ClanPotionDataVersion = value; } }
	public static short ClanEntryVersion { get { return ClanPotionDataVersion; } set { ClanPotionDataVersion = value; } }
	public static bool TextsLoaded { get { return PrimaryDataLoaded; } set { PrimaryDataLoaded = value; } }
	public static bool HasPrimaryData { get { return PrimaryDataLoaded; } set { PrimaryDataLoaded = value; } }
	public static bool FirstSyncDone { get { return PrimaryDataLoaded; } set { PrimaryDataLoaded = value; } }
	public static bool NamesLoaded { get { return PrimaryDataLoaded; } set { PrimaryDataLoaded = value; } }
	public static bool SkillsLoaded { get { return SecondaryDataLoaded; } set { SecondaryDataLoaded = value; } }
	public static bool HasSecondaryData { get { return SecondaryDataLoaded; } set { SecondaryDataLoaded = value; } }
	public static bool SecondSyncDone { get { return SecondaryDataLoaded; } set { SecondaryDataLoaded = value; } }
	public static bool ImagesLoaded { get { return SecondaryDataLoaded; } set { SecondaryDataLoaded = value; } }
	// Other classes send through these further names of the builders above.
	public void NNDNDKGODLG(sbyte type, sbyte action, short itemId, sbyte index, short value) { SendSixFieldsE(type, action, itemId, index, value); }
	public void NNDNDKGODLG(sbyte type, sbyte action, short itemId, sbyte index, short value, short extraValue) { SendSixFieldsE(type, action, itemId, index, value, extraValue); }
	public void SendUpgradeAction(sbyte type, sbyte action, short itemId, sbyte index, short value) { SendSixFieldsE(type, action, itemId, index, value); }
	public void SendSocketAction(sbyte type, sbyte action, short itemId, sbyte index, short value) { SendSixFieldsE(type, action, itemId, index, value); }
	public void SendItemAction(sbyte type, sbyte action, short itemId, sbyte index, short value) { SendSixFieldsE(type, action, itemId, index, value); }
	public void SendItemAction(sbyte type, short itemId, sbyte position, sbyte value) { SendFourFields(type, itemId, position, value); }
	public void SendItemAction(sbyte type, short number, sbyte extra) { SendItemLevelUp(type, number, extra); }
	public void SendThreeFields(sbyte type, short number, sbyte extra) { SendItemLevelUp(type, number, extra); }
	public void JHPJDHDBNEP(sbyte type, short itemId, sbyte index, short value) { SendSbyteShortK(type, itemId, index, value); }
	public void SendSlotAction(sbyte type, short itemId, sbyte index, short value) { SendSbyteShortK(type, itemId, index, value); }
	public void CBGEDJBIOLO(sbyte type, sbyte action, int betAmount, sbyte side, sbyte flag) { SendDiceGame(type, action, betAmount, side, flag); }
	public void CBGEDJBIOLO(sbyte type, sbyte action) { SendDiceGame(type, action); }
	public void SendSkinUpgrade(sbyte type, ObjectList items) { SendItemBundle(type, items); }
	public void SendSkinUpgrade(sbyte type, short ownerId, ObjectList items) { SendItemBundle(type, ownerId, items); }
	public void SendSkinUpgrade(sbyte type, short itemId) { SendItemBundle(type, itemId); }
	public void SendSkinUpgrade(sbyte type, sbyte index, short itemId, sbyte option, sbyte option2) { SendItemBundle(type, index, itemId, option, option2); }
	public void SendToggleItem(sbyte action, sbyte type, short id) { SpinMedal(action, type, id); }
	public void SendMenuChoice(sbyte type, short number, sbyte extra) { SendItemLevelUp(type, number, extra); }
	public void HGMDAEGMHCK(sbyte type, int first, int second) { SendThreeSbytes(type, (sbyte)first, (sbyte)second); }
	public void KMFNPIIEKGI(sbyte action) { SendEvent(action); }
	public void SendCommand(sbyte type, short number, sbyte extra) { SendItemLevelUp(type, number, extra); }
}
