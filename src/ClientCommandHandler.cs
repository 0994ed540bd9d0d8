using UnityEngine;

/// <summary>
/// Turns server command packets into calls on GameClient.PacketHandler and keeps the DialogActions
/// instance that the notice and dialog methods forward to. The Shared* methods call static
/// DialogActions members and never touch Session. The other forwarding methods act on whatever
/// Session was set last.
/// </summary>
public class ClientCommandHandler : ProxyGateway, IClientLink
{
	/// <summary>
	/// Public and writable, so code outside this class can replace or clear the shared handler at
	/// any time.
	/// </summary>
	public static ClientCommandHandler Instance;

	public ConnectionOptions Options;

	/// <summary>
	/// This and every GetHandlerN method read and write the same static Instance. Whichever one
	/// runs first creates the object, and all later calls return that same object. Assigning
	/// Instance directly replaces what all of them return, and setting it to null makes the next
	/// call build a new one.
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
	/// This calls a static member, so the current Session and the Instance field are left
	/// untouched. SharedClearAgain, SharedClearThird and SharedClearFourth make the same call.
	/// </summary>
	public void ResetSharedState()
	{
		DialogActions.LogLastRecord();
	}

	/// <summary>
	/// Every recognised key ends in a return, so only a key with no case reaches the log line
	/// below. Handling a new code takes a case here plus the matching method on
	/// GameClient.PacketHandler. C# rejects a repeated case label at compile time, so each key maps to
	/// exactly one handler, and the order of the cases has no effect on which one runs.
	/// </summary>
	public void OnMessage(CipherContext message)
	{
		DispatchPacket(message);
	}

	public void OnConnected()
	{
		RefreshSession();
	}

	public void OnConnectFailed()
	{
		ResetSharedState();
	}

	public void OnDisconnected()
	{
		SharedSync();
	}

	public void DispatchPacket(CipherContext packet) // khi 1 notifi den thi goi ham nay
	{
		// GameClient.PacketHandler is read again for every packet. It must be set before the first
		// packet arrives, or the matched case throws instead of being handled. Unmatched keys
		// never read it and only reach the log line.
		switch (packet.Key)
		{
		case -4:
			GameClient.PacketHandler.HandleCmdNeg4(packet);
			return;
		case 0:
			GameClient.PacketHandler.HandleCmd0(packet);
			return;
		case 1:
			GameClient.PacketHandler.HandleCmd1(packet);
			return;
		// Keys -101 and -51 share one handler, so HandleCmdNeg51 must accept the payload of both
		// codes. If one of them moves to its own case, it must be removed from this pair.
		case -101:
		case -51:
			GameClient.PacketHandler.HandleCmdNeg51(packet);
			return;
		// Keys -93 and -92 both go to HandleCmdNeg92, which has to cope with either layout.
		case -93:
		case -92:
			GameClient.PacketHandler.HandleCmdNeg92(packet);
			return;
		case -5:
			GameClient.PacketHandler.HandleCmdNeg5(packet);
			return;
		case 3:
			GameClient.PacketHandler.HandleCmd3(packet);
			return;
		case -7:
			GameClient.PacketHandler.HandleCmdNeg7(packet);
			return;
		case 2:
			GameClient.PacketHandler.HandleCmd2(packet);
			return;
		case 4:
			GameClient.PacketHandler.HandleCmd4(packet);
			return;
		case 5:
			GameClient.PacketHandler.HandleCmd5(packet);
			return;
		case 6:
			GameClient.PacketHandler.HandleCmd6(packet);
			return;
		case 9:
			GameClient.PacketHandler.HandleCmd9(packet);
			return;
		case 10:
			GameClient.PacketHandler.HandleCmd10(packet);
			return;
		case -10:
			GameClient.PacketHandler.HandleCmdNeg10(packet);
			return;
		case -11:
			GameClient.PacketHandler.HandleCmdNeg11(packet);
			return;
		case 11:
			GameClient.PacketHandler.HandleCmd11(packet);
			return;
		case 12:
			GameClient.PacketHandler.HandleCmd12(packet);
			return;
		case 13:
			GameClient.PacketHandler.HandleCmd13(packet);
			return;
		case -12:
			GameClient.PacketHandler.HandleCmdNeg12(packet);
			return;
		case -13:
			GameClient.PacketHandler.HandleCmdNeg13(packet);
			return;
		case -83:
			GameClient.PacketHandler.HandleCmdNeg83(packet);
			return;
		case 14:
			GameClient.PacketHandler.HandleCmd14(packet);
			return;
		case 15:
			GameClient.PacketHandler.HandleCmd15(packet);
			return;
		case -15:
			GameClient.PacketHandler.HandleCmdNeg15(packet);
			return;
		case 16:
			GameClient.PacketHandler.HandleCmd16(packet);
			return;
		case -19:
			GameClient.PacketHandler.HandleCmdNeg19(packet);
			return;
		case -95:
			GameClient.PacketHandler.HandleCmdNeg95(packet);
			return;
		case -20:
			GameClient.PacketHandler.HandleCmdNeg20(packet);
			return;
		case -23:
			GameClient.PacketHandler.HandleCmdNeg23(packet);
			return;
		case -24:
			GameClient.PacketHandler.HandleCmdNeg24(packet);
			return;
		case -25:
			GameClient.PacketHandler.HandleCmdNeg25(packet);
			return;
		case 17:
			GameClient.PacketHandler.HandleCmd17(packet);
			return;
		case 18:
			GameClient.PacketHandler.HandleCmd18(packet);
			return;
		case 19:
			GameClient.PacketHandler.HandleCmd19(packet);
			return;
		case -33:
			GameClient.PacketHandler.HandleCmdNeg33(packet);
			return;
		case -28:
			GameClient.PacketHandler.HandleCmdNeg28(packet);
			return;
		case -29:
			GameClient.PacketHandler.HandleCmdNeg29(packet);
			return;
		case -30:
			GameClient.PacketHandler.HandleCmdNeg30(packet);
			return;
		case -31:
			GameClient.PacketHandler.HandleCmdNeg31(packet);
			return;
		case -32:
			GameClient.PacketHandler.HandleCmdNeg32(packet);
			return;
		case -6:
			GameClient.PacketHandler.HandleCmdNeg6(packet);
			return;
		case -34:
			GameClient.PacketHandler.HandleCmdNeg34(packet);
			return;
		case -35:
			GameClient.PacketHandler.HandleCmdNeg35(packet);
			return;
		case 20:
			GameClient.PacketHandler.HandleCmd20(packet);
			return;
		case 21:
			GameClient.PacketHandler.HandleCmd21(packet);
			return;
		case 7:
			GameClient.PacketHandler.HandleCmd7(packet);
			return;
		case 22:
			GameClient.PacketHandler.HandleCmd22(packet);
			return;
		case 23:
			GameClient.PacketHandler.HandleCmd23(packet);
			return;
		case -26:
			GameClient.PacketHandler.HandleCmdNeg26(packet);
			return;
		case -37:
			GameClient.PacketHandler.HandleCmdNeg37(packet);
			return;
		case 24:
			GameClient.PacketHandler.HandleCmd24(packet);
			return;
		case 25:
			GameClient.PacketHandler.HandleCmd25(packet);
			return;
		case 26:
			GameClient.PacketHandler.HandleCmd26(packet);
			return;
		case 27:
			GameClient.PacketHandler.HandleCmd27(packet);
			return;
		case 28:
			GameClient.PacketHandler.HandleCmd28(packet);
			return;
		case -39:
			GameClient.PacketHandler.HandleCmdNeg39(packet);
			return;
		case -40:
			GameClient.PacketHandler.HandleCmdNeg40(packet);
			return;
		case -41:
			GameClient.PacketHandler.HandleCmdNeg41(packet);
			return;
		case 29:
			GameClient.PacketHandler.HandleCmd29(packet);
			return;
		case -42:
			GameClient.PacketHandler.HandleCmdNeg42(packet);
			return;
		case -44:
			GameClient.PacketHandler.HandleCmdNeg44(packet);
			return;
		case -45:
			GameClient.PacketHandler.HandleCmdNeg45(packet);
			return;
		case -47:
			GameClient.PacketHandler.HandleCmdNeg47(packet);
			return;
		case -48:
			GameClient.PacketHandler.HandleCmdNeg48(packet);
			return;
		case -50:
			GameClient.PacketHandler.HandleCmdNeg50(packet);
			return;
		case -49:
			GameClient.PacketHandler.HandleCmdNeg49(packet);
			return;
		case -53:
			GameClient.PacketHandler.HandleCmdNeg53(packet);
			return;
		case -54:
			GameClient.PacketHandler.HandleCmdNeg54(packet);
			return;
		case -55:
			GameClient.PacketHandler.HandleCmdNeg55(packet);
			return;
		case -56:
			GameClient.PacketHandler.HandleCmdNeg56(packet);
			return;
		case 30:
			GameClient.PacketHandler.HandleCmd30(packet);
			return;
		case -100:
			GameClient.PacketHandler.HandleCmdNeg100(packet);
			return;
		case -57:
			GameClient.PacketHandler.HandleCmdNeg57(packet);
			return;
		case -58:
			GameClient.PacketHandler.HandleCmdNeg58(packet);
			return;
		case -59:
			GameClient.PacketHandler.HandleCmdNeg59(packet);
			return;
		case -60:
			GameClient.PacketHandler.HandleCmdNeg60(packet);
			return;
		case -61:
			GameClient.PacketHandler.HandleCmdNeg61(packet);
			return;
		case -62:
			GameClient.PacketHandler.HandleCmdNeg62(packet);
			return;
		case -2:
			GameClient.PacketHandler.HandleCmdNeg2(packet);
			return;
		case -63:
			GameClient.PacketHandler.HandleCmdNeg63(packet);
			return;
		case 31:
			GameClient.PacketHandler.HandleCmd31(packet);
			return;
		case -64:
			GameClient.PacketHandler.HandleCmdNeg64(packet);
			return;
		case 32:
			GameClient.PacketHandler.HandleCmd32(packet);
			return;
		case -66:
			GameClient.PacketHandler.HandleCmdNeg66(packet);
			return;
		case -67:
			GameClient.PacketHandler.HandleCmdNeg67(packet);
			return;
		case -69:
			GameClient.PacketHandler.HandleCmdNeg69(packet);
			return;
		case -70:
			GameClient.PacketHandler.HandleCmdNeg70(packet);
			return;
		case -71:
			GameClient.PacketHandler.HandleCmdNeg71(packet);
			return;
		case -72:
			GameClient.PacketHandler.HandleCmdNeg72(packet);
			return;
		case -73:
			GameClient.PacketHandler.HandleCmdNeg73(packet);
			return;
		case -74:
			GameClient.PacketHandler.HandleCmdNeg74(packet);
			return;
		case -75:
			GameClient.PacketHandler.HandleCmdNeg75(packet);
			return;
		case -52:
			GameClient.PacketHandler.HandleCmdNeg52(packet);
			return;
		case -77:
			GameClient.PacketHandler.HandleCmdNeg77(packet);
			return;
		case -78:
			GameClient.PacketHandler.HandleCmdNeg78(packet);
			return;
		case -79:
			GameClient.PacketHandler.HandleCmdNeg79(packet);
			return;
		case -80:
			GameClient.PacketHandler.HandleCmdNeg80(packet);
			return;
		case 33:
			GameClient.PacketHandler.HandleCmd33(packet);
			return;
		case -81:
			GameClient.PacketHandler.HandleCmdNeg81(packet);
			return;
		case -103:
			GameClient.PacketHandler.HandleCmdNeg103(packet);
			return;
		case 35:
			GameClient.PacketHandler.HandleCmd35(packet);
			return;
		case 36:
			GameClient.PacketHandler.HandleCmd36(packet);
			return;
		case 37:
			GameClient.PacketHandler.HandleCmd37(packet);
			return;
		case 38:
			GameClient.PacketHandler.HandleCmd38(packet);
			return;
		case -82:
			GameClient.PacketHandler.HandleCmdNeg82(packet);
			return;
		case 39:
			GameClient.PacketHandler.HandleCmd39(packet);
			return;
		case 40:
			GameClient.PacketHandler.HandleCmd40(packet);
			return;
		case 41:
			GameClient.PacketHandler.HandleCmd41(packet);
			return;
		case 42:
			GameClient.PacketHandler.HandleCmd42(packet);
			return;
		case -104:
			GameClient.PacketHandler.HandleCmdNeg104(packet);
			return;
		case 44:
			GameClient.PacketHandler.HandleCmd44(packet);
			return;
		case 45:
			GameClient.PacketHandler.HandleCmd45(packet);
			return;
		case 47:
			GameClient.PacketHandler.HandleCmd47(packet);
			return;
		case 48:
			GameClient.PacketHandler.HandleCmd48(packet);
			return;
		case -84:
			GameClient.PacketHandler.HandleCmdNeg84(packet);
			return;
		case 49:
			GameClient.PacketHandler.HandleCmd49(packet);
			return;
		case -85:
			GameClient.PacketHandler.HandleCmdNeg85(packet);
			return;
		case -86:
			GameClient.PacketHandler.HandleCmdNeg86(packet);
			return;
		case 50:
			GameClient.PacketHandler.HandleCmd50(packet);
			return;
		case 51:
			GameClient.PacketHandler.HandleCmd51(packet);
			return;
		case -88:
			GameClient.PacketHandler.HandleCmdNeg88(packet);
			return;
		case 52:
			GameClient.PacketHandler.HandleCmd52(packet);
			return;
		case -105:
			GameClient.PacketHandler.HandleCmdNeg105(packet);
			return;
		case 53:
			GameClient.PacketHandler.HandleCmd53(packet);
			return;
		case 100:
			GameClient.PacketHandler.HandleCmd100(packet);
			return;
		case 55:
			GameClient.PacketHandler.HandleCmd55(packet);
			return;
		case 57:
			GameClient.PacketHandler.HandleCmd57(packet);
			return;
		case 58:
			GameClient.PacketHandler.HandleCmd58(packet);
			return;
		case 59:
			GameClient.PacketHandler.HandleCmd59(packet);
			return;
		case 54:
			GameClient.PacketHandler.HandleCmd54(packet);
			return;
		case 82:
			GameClient.PacketHandler.HandleCmd82(packet);
			return;
		case 79:
			GameClient.PacketHandler.HandleCmd79(packet);
			return;
		case 80:
			GameClient.PacketHandler.HandleCmd80(packet);
			return;
		case 77:
			GameClient.PacketHandler.HandleCmd77(packet);
			return;
		case 101:
			GameClient.PacketHandler.HandleCmd101(packet);
			return;
		case 60:
			GameClient.PacketHandler.HandleCmd60(packet);
			return;
		case 61:
			GameClient.PacketHandler.HandleCmd61(packet);
			return;
		case 62:
			GameClient.PacketHandler.HandleCmd62(packet);
			return;
		case 63:
			GameClient.PacketHandler.HandleCmd63(packet);
			return;
		case 64:
			GameClient.PacketHandler.HandleCmd64(packet);
			return;
		case 65:
			GameClient.PacketHandler.HandleCmd65(packet);
			return;
		case 99:
			GameClient.PacketHandler.HandleCmd99(packet);
			return;
		case 66:
			GameClient.PacketHandler.HandleCmd66(packet);
			return;
		case -94:
			GameClient.PacketHandler.HandleCmdNeg94(packet);
			return;
		case 81:
			GameClient.PacketHandler.HandleCmd81(packet);
			return;
		case 67:
			GameClient.PacketHandler.HandleCmd67(packet);
			return;
		case 69:
			GameClient.PacketHandler.HandleCmd69(packet);
			return;
		case 70:
			GameClient.PacketHandler.HandleCmd70(packet);
			return;
		case 75:
			GameClient.PacketHandler.HandleCmd75(packet);
			return;
		case 71:
			GameClient.PacketHandler.HandleCmd71(packet);
			return;
		case -89:
			GameClient.PacketHandler.HandleCmdNeg89(packet);
			return;
		case -90:
			GameClient.PacketHandler.HandleCmdNeg90(packet);
			return;
		case -96:
			GameClient.PacketHandler.HandleCmdNeg96(packet);
			return;
		case -97:
			GameClient.PacketHandler.HandleCmdNeg97(packet);
			return;
		case -108:
			GameClient.PacketHandler.HandleCmdNeg108(packet);
			return;
		case -91:
			GameClient.PacketHandler.HandleCmdNeg91(packet);
			return;
		case 72:
			GameClient.PacketHandler.HandleCmd72(packet);
			return;
		case 73:
			GameClient.PacketHandler.HandleCmd73(packet);
			return;
		// Keys 74 and 76 both go to HandleCmd74.
		case 74:
		case 76:
			GameClient.PacketHandler.HandleCmd74(packet);
			return;
		case -107:
			GameClient.PacketHandler.HandleCmdNeg107(packet);
			return;
		}
		// Only keys with no case get here, and the packet is dropped after logging. For example, a
		// packet with Key 8 has no case, so its number is written to the log and no handler runs.
		// The same happens for 34, 43 and 46.
		RuntimeUtils.LogEntry(">>>>>>>>client k co cmd=" + packet.Key.ToString());
	}
	
	/// <summary>
	/// This and every other method that takes a DialogActions do the same plain overwrite. The last
	/// call wins, no matter which alias made it, and the previous session is simply dropped.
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
	/// This only forwards to Session.ShowBagFullDialogue. Nothing here closes a connection or
	/// changes the connection state. DisconnectSession, CloseSession2 and DisconnectSessionAgain do
	/// exactly the same.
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
	public static ClientCommandHandler GetHandler()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}

	/// <summary>
	/// This is a static call, so it works even if Session is null. SharedFlushAgain and
	/// SharedFlushThird are identical.
	/// </summary>
	public void SharedFlush()
	{
		DialogActions.ReportPngError();
	}
	/// <summary>
	/// This is a static call and does not depend on Session. The SharedRefresh variants through
	/// Fifth make the same call.
	/// </summary>
	public void SharedRefresh()
	{
		DialogActions.LogGatherAllMaterials();
	}
	/// <summary>
	/// This depends on the current Session and throws if a setter left it null. Every
	/// RefreshSession variant and RefreshNow make the same call.
	/// </summary>
	public void RefreshSessionAgain()
	{
		this.Session.NoOpHandler();
	}
	/// <summary>
	/// This is a static call. Every SharedSync variant through Sixth does the same thing.
	/// </summary>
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
	/// This acts on the current Session, so it needs a non-null value. Every PauseSession variant
	/// calls the same method.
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
	public void RefreshSession()
	{
		this.Session.NoOpHandler();
	}
	/// <summary>
	/// This uses the current Session. Every ResetSession variant through Seventh shows the same
	/// quest dialogue.
	/// </summary>
	public void ResetSession()
	{
		this.Session.ShowQuestDialogue();
	}
    /// <summary>
    /// This is a static call. SharedPollAgain is identical.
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
	/// This is a static call. The SharedCommit variants through Fifth match it.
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
	/// This uses the current Session. StopSessionAgain through StopSessionFifth make the same call.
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
	/// This is a static call. SharedPrepareAgain is identical.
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
	/// Field initializers run before any constructor body, wherever they sit in the class. So
	/// Session starts as a fresh DialogActions, and the forwarding methods work before any setter
	/// is called. A setter passed null leaves it null, and the next Session-based call then throws
	/// NullReferenceException.
	/// </summary>
	public DialogActions Session = new DialogActions();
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
	public void RefreshNow()
	{
		this.Session.NoOpHandler();
	}
	public void ChangeSession(DialogActions session)
	{
		this.Session = session;
	}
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
	public static ClientCommandHandler GetHandler13()
	{
		if (ClientCommandHandler.Instance == null)
		{
			ClientCommandHandler.Instance = new ClientCommandHandler();
		}
		return ClientCommandHandler.Instance;
	}
	public void AcceptSessionAgain(DialogActions session)
	{
		this.Session = session;
	}
	public void SharedCommitFifth()
	{
		DialogActions.LogVerdataPotion();
	}
	public void RefreshSessionEleventh()
	{
		this.Session.NoOpHandler();
	}
	public void PauseSessionEighth()
	{
		this.Session.NoOpReset();
	}
}
