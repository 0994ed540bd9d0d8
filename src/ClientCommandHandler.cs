/*
 * Receives network events through IClientLink and turns each incoming packet into a call on
 * GameClient.PacketHandler, chosen by the packet's Key. OnMessage hands the packet to
 * DispatchPacket, whose switch sends each recognised key to one handler and logs any other key.
 * Connection events go elsewhere: OnConnected calls a method on the attached DialogActions
 * Session, while OnConnectFailed and OnDisconnected call DialogActions members through the type
 * name and never read Session. Most of the remaining members are one-liners in three shapes:
 * setters that replace Session, forwarders to Session or to those type-level DialogActions
 * members, and accessors that lazily create and return the shared Instance.
 */
using UnityEngine;

public class ClientCommandHandler : ProxyGateway, IClientLink
{
	/// <summary>
	/// Shared by GetInstance and every GetHandler accessor. Each accessor creates an object only
	/// while this is null, so after the first call all of them return that same object. For
	/// example, GetHandler3() called after GetInstance() returns the object that GetInstance
	/// created. Because the field is public, direct assignment elsewhere also changes what every
	/// accessor returns.
	/// </summary>
	public static ClientCommandHandler Instance;

	public ConnectionOptions Options;

	/// <summary>
	/// Lazily creates the shared object on first use. The new object already holds a fresh
	/// DialogActions from the Session field initializer, so OnConnected and the other Session
	/// forwarders can run before any setter has attached a session.
	/// </summary>
	public static ClientCommandHandler GetInstance()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}

	/// <summary>
	/// Calls DialogActions.LogLastRecord through the type name, so the result does not depend on
	/// which session is attached. OnConnectFailed reaches this, and SharedClearAgain,
	/// SharedClearThird and SharedClearFourth make the same call.
	/// </summary>
	public void ResetSharedState()
	{
		DialogActions.LogLastRecord();
	}

	/// <summary>
	/// Passes the received object straight on with no check or copy. A null message would throw
	/// inside DispatchPacket when it reads packet.Key.
	/// </summary>
	public void OnMessage(CipherContext message)
	{
		DispatchPacket(message);
	}

	/// <summary>
	/// Goes through RefreshSession to Session.NoOpHandler. Whatever session is attached at the
	/// moment of connecting is the one called, so a caller that wants a different session must run
	/// one of the setters before the connection completes.
	/// </summary>
	public void OnConnected()
	{
		RefreshSession();
	}

	/// <summary>
	/// A failed connect never touches Session. It only makes the type-level call in
	/// ResetSharedState.
	/// </summary>
	public void OnConnectFailed()
	{
		ResetSharedState();
	}

	/// <summary>
	/// Goes through SharedSync to DialogActions.LogDisconnectGlobal. SharedSyncAgain through
	/// SharedSyncSixth make the same call, so any of them gives the same result as a disconnect.
	/// </summary>
	public void OnDisconnected()
	{
		SharedSync();
	}

	/// <summary>
	/// Every recognised key ends in a return, so only a key with no case reaches the log line
	/// below. Handling a new code takes a case here plus the matching method on
	/// GameClient.PacketHandler. C# rejects a repeated case label at compile time, so each key maps to
	/// exactly one handler, and the order of the cases has no effect on which one runs. The handler of each
	/// key is inferred from what the handler reads and does (and, for keys the client also sends, from that
	/// request); only the login path (-2, -6, -7, -26, -39..-41, -57) rests on firm evidence.
	/// </summary>
	public void DispatchPacket(CipherContext packet) // khi 1 notifi den thi goi ham nay
	{
		// Case labels are constants ranging from -108 to 101 with gaps. A key that falls in a gap,
		// such as 8 (between cases 7 and 9) or 34 (between 33 and 35), matches no case and drops
		// to the log line after the switch.
		switch (packet.Key)
		{
		case -4:
			GameClient.PacketHandler.HandleKeepAlive(packet);
			return;
		case 0:
			GameClient.PacketHandler.HandleSystemCommand(packet);
			return;
		case 1:
			GameClient.PacketHandler.HandleUnitPosition(packet);
			return;
		// Keys -101 and -51 share one handler, so HandleRawPacket2 must accept the payload of both
		// codes. If one of them moves to its own case, it must be removed from this pair.
		case -101:
		case -51:
			GameClient.PacketHandler.HandleRawPacket2(packet);
			return;
		// Keys -93 and -92 both go to ReceiveFileChunk, which has to cope with either layout.
		case -93:
		case -92:
			GameClient.PacketHandler.ReceiveFileChunk(packet);
			return;
		case -5:
			GameClient.PacketHandler.HandleShipUpdate(packet);
			return;
		case 3:
			GameClient.PacketHandler.LoadPlayerState(packet);
			return;
		case -7:
			GameClient.PacketHandler.ProcessServerOpcode(packet);
			return;
		case 2:
			GameClient.PacketHandler.HandleEntityAction3(packet);
			return;
		case 4:
			GameClient.PacketHandler.HandleSpawnEntity(packet);
			return;
		case 5:
			GameClient.PacketHandler.HandleMonsterSpawn(packet);
			return;
		case 6:
			GameClient.PacketHandler.HandleSkillUse2(packet);
			return;
		case 9:
			GameClient.PacketHandler.HandleAttack(packet);
			return;
		case 10:
			GameClient.PacketHandler.HandleEntityAttack(packet);
			return;
		case -10:
			GameClient.PacketHandler.HandleServerAddress(packet);
			return;
		case -11:
			GameClient.PacketHandler.HandleSkillNotice(packet);
			return;
		case 11:
			GameClient.PacketHandler.ApplyDamageUpdate(packet);
			return;
		case 12:
			GameClient.PacketHandler.HandleCreatureStats(packet);
			return;
		case 13:
			GameClient.PacketHandler.HandleCreatureFlags(packet);
			return;
		case -12:
			GameClient.PacketHandler.HandleEntityRemoved(packet);
			return;
		case -13:
			GameClient.PacketHandler.HandleShopStock(packet);
			return;
		case -83:
			GameClient.PacketHandler.HandleUiUpdate(packet);
			return;
		case 14:
			GameClient.PacketHandler.HandleTradeUpdate(packet);
			return;
		case 15:
			GameClient.PacketHandler.HandleObjectPosition(packet);
			return;
		case -15:
			GameClient.PacketHandler.HandleHandList(packet);
			return;
		case 16:
			GameClient.PacketHandler.HandleStatChange(packet);
			return;
		case -19:
			GameClient.PacketHandler.HandleItemRemoved(packet);
			return;
		case -95:
			GameClient.PacketHandler.HandleRoomCommand(packet);
			return;
		case -20:
			GameClient.PacketHandler.HandleClearAndLoad(packet);
			return;
		case -23:
			GameClient.PacketHandler.HandleServerDialog(packet);
			return;
		case -24:
			GameClient.PacketHandler.HandleDeferredPacket(packet);
			return;
		case -25:
			GameClient.PacketHandler.ApplyWorldUpdate(packet);
			return;
		case 17:
			GameClient.PacketHandler.HandleItemNotice(packet);
			return;
		case 18:
			GameClient.PacketHandler.ApplyBackgroundSetting(packet);
			return;
		case 19:
			GameClient.PacketHandler.HandleEntityHpUpdate(packet);
			return;
		case -33:
			GameClient.PacketHandler.HandleDialogOpen(packet);
			return;
		case -28:
			GameClient.PacketHandler.HandleMailList(packet);
			return;
		case -29:
			GameClient.PacketHandler.HandleSkillUpdate(packet);
			return;
		case -30:
			GameClient.PacketHandler.HandleAuction(packet);
			return;
		case -31:
			GameClient.PacketHandler.HandleEnterWorld(packet);
			return;
		case -32:
			GameClient.PacketHandler.HandleInventoryUpdate(packet);
			return;
		case -6:
			GameClient.PacketHandler.ReceiveUserData(packet);
			return;
		case -34:
			GameClient.PacketHandler.HandlePlayerState(packet);
			return;
		case -35:
			GameClient.PacketHandler.HandleTeamRoster(packet);
			return;
		case 20:
			GameClient.PacketHandler.HandleUnitCommand(packet);
			return;
		case 21:
			GameClient.PacketHandler.HandleSpawnEntities(packet);
			return;
		case 7:
			GameClient.PacketHandler.HandleQueuedCommand(packet);
			return;
		case 22:
			GameClient.PacketHandler.HandlePetCommand(packet);
			return;
		case 23:
			GameClient.PacketHandler.SetPlayerSlot(packet);
			return;
		case -26:
			GameClient.PacketHandler.HandleLoginSuccess(packet);
			return;
		// Key -37 and key -2 (further down) both call HandleInventoryUpdate2 through separate case
		// labels. Moving one of them to another handler leaves the other unchanged.
		case -37:
			GameClient.PacketHandler.HandleInventoryUpdate2(packet);
			return;
		case 24:
			GameClient.PacketHandler.HandleWorldUpdate2(packet);
			return;
		case 25:
			GameClient.PacketHandler.HandleEntityUpdate(packet);
			return;
		case 26:
			GameClient.PacketHandler.HandleChatMessage(packet);
			return;
		case 27:
			GameClient.PacketHandler.HandleSkillUpdate2(packet);
			return;
		case 28:
			GameClient.PacketHandler.HandleMessageBatch(packet);
			return;
		case -39:
			GameClient.PacketHandler.ReceiveDataPacket(packet);
			return;
		case -40:
			GameClient.PacketHandler.HandleLocalizedText(packet);
			return;
		case -41:
			GameClient.PacketHandler.HandleSessionReset(packet);
			return;
		case 29:
			GameClient.PacketHandler.HandleListUpdate2(packet);
			return;
		case -42:
			GameClient.PacketHandler.HandleChatMessage2(packet);
			return;
		case -44:
			GameClient.PacketHandler.HandleArrayUpdate(packet);
			return;
		case -45:
			GameClient.PacketHandler.HandleLogout(packet);
			return;
		case -47:
			GameClient.PacketHandler.HandleSkillUse(packet);
			return;
		case -48:
			GameClient.PacketHandler.HandleSetItemSlot(packet);
			return;
		case -50:
			GameClient.PacketHandler.HandleNotice(packet);
			return;
		case -49:
			GameClient.PacketHandler.HandleCharacterUpdate(packet);
			return;
		case -53:
			GameClient.PacketHandler.HandleModeUpdate(packet);
			return;
		case -54:
			GameClient.PacketHandler.HandleScreenFlash(packet);
			return;
		case -55:
			GameClient.PacketHandler.HandleSubCommand(packet);
			return;
		case -56:
			GameClient.PacketHandler.HandleObjectAction(packet);
			return;
		case 30:
			GameClient.PacketHandler.HandleStatusCode(packet);
			return;
		case -100:
			GameClient.PacketHandler.HandleBossEvent(packet);
			return;
		case -57:
			GameClient.PacketHandler.HandleLogin(packet);
			return;
		case -58:
			GameClient.PacketHandler.HandleItemList(packet);
			return;
		case -59:
			GameClient.PacketHandler.HandleEffectQueue(packet);
			return;
		case -60:
			GameClient.PacketHandler.HandleUnitStatUpdate(packet);
			return;
		case -61:
			GameClient.PacketHandler.ReadPlayerStats(packet);
			return;
		case -62:
			GameClient.PacketHandler.HandleIdleCheck(packet);
			return;
		// This is the second route into HandleInventoryUpdate2, alongside key -37, so that handler
		// receives payloads from both codes.
		case -2:
			GameClient.PacketHandler.HandleInventoryUpdate2(packet);
			return;
		case -63:
			GameClient.PacketHandler.ReadWorldSettings(packet);
			return;
		case 31:
			GameClient.PacketHandler.HandleServerTime(packet);
			return;
		case -64:
			GameClient.PacketHandler.HandleGameAction(packet);
			return;
		case 32:
			GameClient.PacketHandler.HandleMenuRequest(packet);
			return;
		case -66:
			GameClient.PacketHandler.HandleDataArray(packet);
			return;
		case -67:
			GameClient.PacketHandler.HandleStatusUpdate(packet);
			return;
		case -69:
			GameClient.PacketHandler.HandleBatchUpdate2(packet);
			return;
		case -70:
			GameClient.PacketHandler.HandleUnitFlag(packet);
			return;
		case -71:
			GameClient.PacketHandler.HandleSessionState(packet);
			return;
		case -72:
			GameClient.PacketHandler.HandleEncounterPacket(packet);
			return;
		case -73:
			GameClient.PacketHandler.HandleTextMessage(packet);
			return;
		case -74:
			GameClient.PacketHandler.HandleSceneMessage(packet);
			return;
		case -75:
			GameClient.PacketHandler.HandleSkillEffect(packet);
			return;
		case -52:
			GameClient.PacketHandler.HandleClanMessage(packet);
			return;
		case -77:
			GameClient.PacketHandler.HandleAddEffect(packet);
			return;
		case -78:
			GameClient.PacketHandler.HandleQuestUpdate(packet);
			return;
		case -79:
			GameClient.PacketHandler.HandleRedirect(packet);
			return;
		case -80:
			GameClient.PacketHandler.HandleListUpdate(packet);
			return;
		case 33:
			GameClient.PacketHandler.HandleCardAction(packet);
			return;
		case -81:
			GameClient.PacketHandler.ReadMemberList(packet);
			return;
		case -103:
			GameClient.PacketHandler.HandlePlaySound(packet);
			return;
		case 35:
			GameClient.PacketHandler.ApplyEntityState(packet);
			return;
		case 36:
			GameClient.PacketHandler.HandleItemIds(packet);
			return;
		case 37:
			GameClient.PacketHandler.HandleRefresh(packet);
			return;
		case 38:
			GameClient.PacketHandler.HandleSpecialEvent(packet);
			return;
		case -82:
			GameClient.PacketHandler.OpenSkillDetail(packet);
			return;
		case 39:
			GameClient.PacketHandler.HandleCreateObjects(packet);
			return;
		case 40:
			GameClient.PacketHandler.HandleProgressNotice(packet);
			return;
		case 41:
			GameClient.PacketHandler.ClearDistantNpc(packet);
			return;
		case 42:
			GameClient.PacketHandler.HandleOpcodeBatch(packet);
			return;
		case -104:
			GameClient.PacketHandler.HandleDialogPacket2(packet);
			return;
		case 44:
			GameClient.PacketHandler.HandleDialogAction(packet);
			return;
		case 45:
			GameClient.PacketHandler.HandleEntitySpawn(packet);
			return;
		case 47:
			GameClient.PacketHandler.HandleStartMenu(packet);
			return;
		case 48:
			GameClient.PacketHandler.HandleUnitCommand2(packet);
			return;
		case -84:
			GameClient.PacketHandler.HandleEntityStatusUpdate(packet);
			return;
		case 49:
			GameClient.PacketHandler.HandleUpdateList(packet);
			return;
		case -85:
			GameClient.PacketHandler.HandleMovementPacket(packet);
			return;
		case -86:
			GameClient.PacketHandler.HandleDeckSync(packet);
			return;
		case 50:
			GameClient.PacketHandler.HandleNameChange(packet);
			return;
		case 51:
			GameClient.PacketHandler.HandleItemListUpdate(packet);
			return;
		case -88:
			GameClient.PacketHandler.HandleEntityUpdate2(packet);
			return;
		case 52:
			GameClient.PacketHandler.HandleRemoveEntry(packet);
			return;
		case -105:
			GameClient.PacketHandler.HandleItemDropUpdate(packet);
			return;
		case 53:
			GameClient.PacketHandler.HandleSetCoordinates(packet);
			return;
		// Key 100 is an ordinary case label that calls HandleDefaultPacket; it is not the switch's
		// default. Keys with no case never come here and go to the log line instead.
		case 100:
			GameClient.PacketHandler.HandleDefaultPacket(packet);
			return;
		case 55:
			GameClient.PacketHandler.HandleGameDataCheck(packet);
			return;
		case 57:
			GameClient.PacketHandler.HandleActorHpMpUpdate(packet);
			return;
		case 58:
			GameClient.PacketHandler.HandleRegionJoin(packet);
			return;
		case 59:
			GameClient.PacketHandler.HandlePartyInvite(packet);
			return;
		case 54:
			GameClient.PacketHandler.HandleDispatchByFlag(packet);
			return;
		case 82:
			GameClient.PacketHandler.HandleInventoryPacket(packet);
			return;
		case 79:
			GameClient.PacketHandler.HandleWorldTime(packet);
			return;
		case 80:
			GameClient.PacketHandler.HandleGameEvent(packet);
			return;
		case 77:
			GameClient.PacketHandler.HandleItemUpdate(packet);
			return;
		case 101:
			GameClient.PacketHandler.HandleActionResult2(packet);
			return;
		case 60:
			GameClient.PacketHandler.ReadFormationMembers(packet);
			return;
		case 61:
			GameClient.PacketHandler.HandleAccountInfo(packet);
			return;
		case 62:
			GameClient.PacketHandler.HandleRawMessage(packet);
			return;
		case 63:
			GameClient.PacketHandler.HandleUnitUpdate(packet);
			return;
		case 64:
			GameClient.PacketHandler.HandleTablePacket(packet);
			return;
		case 65:
			GameClient.PacketHandler.HandleTipMessage(packet);
			return;
		case 99:
			GameClient.PacketHandler.HandleSetServerInfo(packet);
			return;
		case 66:
			GameClient.PacketHandler.HandleRoomUpdate(packet);
			return;
		case -94:
			GameClient.PacketHandler.HandleAutoUpgrade(packet);
			return;
		case 81:
			GameClient.PacketHandler.HandleWindowUpdate(packet);
			return;
		case 67:
			GameClient.PacketHandler.HandleActionResult(packet);
			return;
		case 69:
			GameClient.PacketHandler.HandleUnitMove(packet);
			return;
		case 70:
			GameClient.PacketHandler.HandleBatchUpdate(packet);
			return;
		case 75:
			GameClient.PacketHandler.HandleMapData(packet);
			return;
		case 71:
			GameClient.PacketHandler.HandleSimpleRequest(packet);
			return;
		case -89:
			GameClient.PacketHandler.HandleEntityList(packet);
			return;
		case -90:
			GameClient.PacketHandler.DispatchSkillCast(packet);
			return;
		case -96:
			GameClient.PacketHandler.ReadQuestData(packet);
			return;
		case -97:
			GameClient.PacketHandler.ReceiveMenuWindow(packet);
			return;
		case -108:
			GameClient.PacketHandler.ReceiveDialogResponse(packet);
			return;
		case -91:
			GameClient.PacketHandler.ShowNoticeMessage(packet);
			return;
		case 72:
			GameClient.PacketHandler.UpdateObjectStates(packet);
			return;
		case 73:
			GameClient.PacketHandler.HandleCharacterInfo(packet);
			return;
		// Keys 74 and 76 both go to HandleEffectPacket.
		case 74:
		case 76:
			GameClient.PacketHandler.HandleEffectPacket(packet);
			return;
		case -107:
			GameClient.PacketHandler.HandleRegionList(packet);
			return;
		}
		// Reached only when no case matched. The packet goes to no handler, so its content is
		// discarded after this entry is written. For key 8 the text is the fixed prefix followed
		// by "8", and for a negative key such as -9 it carries the minus sign from ToString.
		RuntimeUtils.LogEntry(">>>>>>>>client k co cmd=" + packet.Key.ToString());
	}
	
	/// <summary>
	/// Overwrites the single Session reference with no null check. SetSession and the other
	/// one-argument session methods (AssignSession, BindSession, AttachSession, SwapSession and the
	/// rest) all write this same field, so whichever ran last decides the target of every Session
	/// forwarder.
	/// </summary>
	public void SetSession(DialogActions session)
	{
		this.Session = session;
	}
	public void AssignSession(DialogActions session)
	{
		this.Session = session;
	}	
	/// <summary>
	/// Calls Session.ShowBagFullDialogue on the session attached at call time. CloseSession2,
	/// DisconnectSession and DisconnectSessionAgain make the same call.
	/// </summary>
	public void RequestDisconnect()
	{
		this.Session.ShowBagFullDialogue();
	}
	public void BindSession(DialogActions session)
	{
		this.Session = session;
	}
	public void CloseSession2()
	{
		this.Session.ShowBagFullDialogue();
	}
	/// <summary>
	/// Same lazy check as GetInstance on the same static field, so it never creates a second shared
	/// object while Instance is set.
	/// </summary>
	public static ClientCommandHandler GetHandler()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}

	/// <summary>
	/// DialogActions.ReportPngError is called through the type name, so swapping Session has no
	/// effect here. SharedFlushAgain and SharedFlushThird make the same call.
	/// </summary>
	public void SharedFlush()
	{
		DialogActions.ReportPngError();
	}
	/// <summary>
	/// Type-level call that does not involve Session. SharedRefreshAgain through SharedRefreshFifth
	/// are identical.
	/// </summary>
	public void SharedRefresh()
	{
		DialogActions.LogGatherAllMaterials();
	}
	/// <summary>
	/// Same target as RefreshSession, Session.NoOpHandler, so it has the same effect as
	/// OnConnected.
	/// </summary>
	public void RefreshSessionAgain()
	{
		this.Session.NoOpHandler();
	}
	public void SharedSync()
	{
		DialogActions.LogDisconnectGlobal();
	}
	public static ClientCommandHandler GetHandler2()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void AttachSession(DialogActions session)
	{
		this.Session = session;
	}
	/// <summary>
	/// Calls Session.NoOpReset, a different member from the NoOpHandler that the Refresh methods
	/// reach. Every PauseSession variant down to PauseSessionEighth makes this call.
	/// </summary>
	public void PauseSession()
	{
		this.Session.NoOpReset();
	}
	public static ClientCommandHandler GetHandler3()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	/// <summary>
	/// This is the method OnConnected uses. Changing its body changes what happens on every
	/// successful connect, while the other RefreshSession variants keep calling NoOpHandler
	/// directly.
	/// </summary>
	public void RefreshSession()
	{
		this.Session.NoOpHandler();
	}
	/// <summary>
	/// Despite the similar name, this is unrelated to ResetSharedState: it calls
	/// Session.ShowQuestDialogue on the attached instance rather than a type-level DialogActions
	/// member.
	/// </summary>
	public void ResetSession()
	{
		this.Session.ShowQuestDialogue();
	}
    /// <summary>
    /// Type-level call to DialogActions.ShowBanBeryNotice; SharedPollAgain is the same.
    /// </summary>
    public void SharedPoll()
	{
		DialogActions.ShowBanBeryNotice();
	}
	public void ResetSessionAgain()
	{
		this.Session.ShowQuestDialogue();
	}
	public static ClientCommandHandler GetHandler4()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	/// <summary>
	/// Calls DialogActions.LogVerdataPotion through the type name. SharedCommitAgain through
	/// SharedCommitFifth repeat it.
	/// </summary>
	public void SharedCommit()
	{
		DialogActions.LogVerdataPotion();
	}
	public void ReplaceSession(DialogActions session)
	{
		this.Session = session;
	}
	public void SharedSyncAgain()
	{
		DialogActions.LogDisconnectGlobal();
	}
	public void ResetSessionThird()
	{
		this.Session.ShowQuestDialogue();
	}
	public void SharedCommitAgain()
	{
		DialogActions.LogVerdataPotion();
	}
	public void RefreshSessionThird()
	{
		this.Session.NoOpHandler();
	}
	public void AdoptSession(DialogActions session)
	{
		this.Session = session;
	}
	public static ClientCommandHandler GetHandler5()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	/// <summary>
	/// Calls Session.ShowDialogue, not the ShowQuestDialogue that the ResetSession family uses.
	/// StopSessionAgain through StopSessionFifth match this one.
	/// </summary>
	public void StopSession()
	{
		this.Session.ShowDialogue();
	}
	public void SharedSyncThird()
	{
		DialogActions.LogDisconnectGlobal();
	}
	public void ImportSession(DialogActions session)
	{
		this.Session = session;
	}
	public void SharedFlushAgain()
	{
		DialogActions.ReportPngError();
	}
	public void SharedRefreshAgain()
	{
		DialogActions.LogGatherAllMaterials();
	}
	public void SharedRefreshThird()
	{
		DialogActions.LogGatherAllMaterials();
	}
	public static ClientCommandHandler GetHandler6()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public static ClientCommandHandler GetHandler7()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void RefreshSessionFourth()
	{
		this.Session.NoOpHandler();
	}
	public static ClientCommandHandler GetHandler8()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public static ClientCommandHandler GetHandler9()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void PauseSessionAgain()
	{
		this.Session.NoOpReset();
	}
	public void PauseSessionThird()
	{
		this.Session.NoOpReset();
	}
	public void SharedSyncFourth()
	{
		DialogActions.LogDisconnectGlobal();
	}
	public void SharedFlushThird()
	{
		DialogActions.ReportPngError();
	}
	public void ResetSessionFourth()
	{
		this.Session.ShowQuestDialogue();
	}
	public void PauseSessionFourth()
	{
		this.Session.NoOpReset();
	}
	public void SharedCommitThird()
	{
		DialogActions.LogVerdataPotion();
	}
	public void DisconnectSession()
	{
		this.Session.ShowBagFullDialogue();
	}
	public void ResetSessionFifth()
	{
		this.Session.ShowQuestDialogue();
	}
	/// <summary>
	/// Type-level call to DialogActions.LogEmptyAndClose; SharedPrepareAgain is identical.
	/// </summary>
	public void SharedPrepare()
	{
		DialogActions.LogEmptyAndClose();
	}
	public void SharedCommitFourth()
	{
		DialogActions.LogVerdataPotion();
	}
	public void ResetSessionSixth()
	{
		this.Session.ShowQuestDialogue();
	}
	public static ClientCommandHandler GetHandler10()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}

    /// <summary>
    /// Same call as ResetSharedState, so running this matches the effect of OnConnectFailed.
    /// </summary>
    public void SharedClearAgain()
	{
		DialogActions.LogLastRecord();
	}
	public void StopSessionAgain()
	{
		this.Session.ShowDialogue();
	}
	public void SwapSession(DialogActions session)
	{
		this.Session = session;
	}
	public void SharedClearThird()
	{
		DialogActions.LogLastRecord();
	}
	public void TakeSession(DialogActions session)
	{
		this.Session = session;
	}
	public void PauseSessionFifth()
	{
		this.Session.NoOpReset();
	}
	public void RefreshSessionFifth()
	{
		this.Session.NoOpHandler();
	}
	public void RouteSession(DialogActions session)
	{
		this.Session = session;
	}
	public void HoldSession(DialogActions session)
	{
		this.Session = session;
	}
	public static ClientCommandHandler GetHandler11()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void LinkSession(DialogActions session)
	{
		this.Session = session;
	}
	public void PlugSession(DialogActions session)
	{
		this.Session = session;
	}
	public void RefreshSessionSixth()
	{
		this.Session.NoOpHandler();
	}
	public void RefreshSessionSeventh()
	{
		this.Session.NoOpHandler();
	}
	public static ClientCommandHandler GetHandler14()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void StopSessionThird()
	{
		this.Session.ShowDialogue();
	}
	public void DisconnectSessionAgain()
	{
		this.Session.ShowBagFullDialogue();
	}
	/// <summary>
	/// The initializer runs on every construction before any constructor body, even though the
	/// field is declared far below the methods that use it. Setters accept null; after one stores
	/// null, every Session forwarder, including the one OnConnected reaches, throws
	/// NullReferenceException until a non-null session is set again.
	/// </summary>
	public DialogActions Session = new DialogActions();
	/// <summary>
	/// The numbered accessors are not in numeric order in this file (GetHandler12 and GetHandler13
	/// come later). All of them share Instance, so which one a caller uses makes no difference.
	/// </summary>
	public static ClientCommandHandler GetHandler15()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void InstallSession(DialogActions session)
	{
		this.Session = session;
	}
	public void PlaceSession(DialogActions session)
	{
		this.Session = session;
	}
	public static ClientCommandHandler GetHandler16()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public static ClientCommandHandler GetHandler17()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void WireSession(DialogActions session)
	{
		this.Session = session;
	}
	public void PauseSessionSixth()
	{
		this.Session.NoOpReset();
	}
	public static ClientCommandHandler GetHandler18()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void RefreshSessionEighth()
	{
		this.Session.NoOpHandler();
	}
	public void RefreshSessionNinth()
	{
		this.Session.NoOpHandler();
	}
	public static ClientCommandHandler GetHandler19()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void SharedClearFourth()
	{
		DialogActions.LogLastRecord();
	}
	public void SharedPollAgain()
	{
		DialogActions.ShowBanBeryNotice();
	}
	/// <summary>
	/// Another path to Session.NoOpHandler, giving the same result as RefreshSession and
	/// OnConnected.
	/// </summary>
	public void RefreshNow()
	{
		this.Session.NoOpHandler();
	}
	public void ChangeSession(DialogActions session)
	{
		this.Session = session;
	}
	/// <summary>
	/// Identical lazy check on Instance, so it returns the same object as the other accessors.
	/// </summary>
	public static ClientCommandHandler GetHandler12()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void StopSessionFourth()
	{
		this.Session.ShowDialogue();
	}
	public void SharedSyncFifth()
	{
		DialogActions.LogDisconnectGlobal();
	}
	public void PutSession(DialogActions session)
	{
		this.Session = session;
	}
	public void SharedRefreshFourth()
	{
		DialogActions.LogGatherAllMaterials();
	}
	public void StopSessionFifth()
	{
		this.Session.ShowDialogue();
	}
	public void SharedPrepareAgain()
	{
		DialogActions.LogEmptyAndClose();
	}
	public void PauseSessionSeventh()
	{
		this.Session.NoOpReset();
	}
	public void StoreSession(DialogActions session)
	{
		this.Session = session;
	}
	public void KeepSession(DialogActions session)
	{
		this.Session = session;
	}
	public void HoldSessionAgain(DialogActions session)
	{
		this.Session = session;
	}
	/// <summary>
	/// Plain overwrite of Session, like SetSession; a later call to any other setter replaces what
	/// this stored.
	/// </summary>
	public void AcceptSession(DialogActions session)
	{
		this.Session = session;
	}
	public void ResetSessionSeventh()
	{
		this.Session.ShowQuestDialogue();
	}
	public void RefreshSessionTenth()
	{
		this.Session.NoOpHandler();
	}
	public void SharedSyncSixth()
	{
		DialogActions.LogDisconnectGlobal();
	}
	public void AdoptSessionAgain(DialogActions session)
	{
		this.Session = session;
	}
	public void SharedRefreshFifth()
	{
		DialogActions.LogGatherAllMaterials();
	}
	/// <summary>
	/// Same body as every other accessor; the first of them to run creates the shared object.
	/// </summary>
	public static ClientCommandHandler GetHandler13()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	/// <summary>
	/// Same overwrite of Session as AcceptSession. Calling both in turn leaves the second argument
	/// attached.
	/// </summary>
	public void AcceptSessionAgain(DialogActions session)
	{
		this.Session = session;
	}
	public void SharedCommitFifth()
	{
		DialogActions.LogVerdataPotion();
	}
	/// <summary>
	/// Forwards to the currently attached session's NoOpHandler, so its target follows the most
	/// recent setter call.
	/// </summary>
	public void RefreshSessionEleventh()
	{
		this.Session.NoOpHandler();
	}
	/// <summary>
	/// Calls Session.NoOpReset like the other PauseSession variants and throws if Session has been
	/// set to null.
	/// </summary>
	public void PauseSessionEighth()
	{
		this.Session.NoOpReset();
	}
}
