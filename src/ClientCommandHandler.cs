using UnityEngine;

/// <summary>
/// Turns server command packets into calls on GameClient.Controller and keeps the DialogActions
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
	/// GameClient.Controller. C# rejects a repeated case label at compile time, so each key maps to
	/// exactly one handler, and the order of the cases has no effect on which one runs.
	/// </summary>
	public void DispatchPacket(CipherContext packet) // khi 1 notifi den thi goi ham nay
	{
		// GameClient.Controller is read again for every packet. It must be set before the first
		// packet arrives, or the matched case throws instead of being handled. Unmatched keys
		// never read it and only reach the log line.
		switch (packet.Key)
		{
		case -4:
			GameClient.Controller.HandleCmdNeg4(packet);
			return;
		case 0:
			GameClient.Controller.HandleCmd0(packet);
			return;
		case 1:
			GameClient.Controller.HandleCmd1(packet);
			return;
		// Keys -101 and -51 share one handler, so HandleCmdNeg51 must accept the payload of both
		// codes. If one of them moves to its own case, it must be removed from this pair.
		case -101:
		case -51:
			GameClient.Controller.HandleCmdNeg51(packet);
			return;
		// Keys -93 and -92 both go to HandleCmdNeg92, which has to cope with either layout.
		case -93:
		case -92:
			GameClient.Controller.HandleCmdNeg92(packet);
			return;
		case -5:
			GameClient.Controller.HandleCmdNeg5(packet);
			return;
		case 3:
			GameClient.Controller.HandleCmd3(packet);
			return;
		case -7:
			GameClient.Controller.HandleCmdNeg7(packet);
			return;
		case 2:
			GameClient.Controller.HandleCmd2(packet);
			return;
		case 4:
			GameClient.Controller.HandleCmd4(packet);
			return;
		case 5:
			GameClient.Controller.HandleCmd5(packet);
			return;
		case 6:
			GameClient.Controller.HandleCmd6(packet);
			return;
		case 9:
			GameClient.Controller.HandleCmd9(packet);
			return;
		case 10:
			GameClient.Controller.HandleCmd10(packet);
			return;
		case -10:
			GameClient.Controller.HandleCmdNeg10(packet);
			return;
		case -11:
			GameClient.Controller.HandleCmdNeg11(packet);
			return;
		case 11:
			GameClient.Controller.HandleCmd11(packet);
			return;
		case 12:
			GameClient.Controller.HandleCmd12(packet);
			return;
		case 13:
			GameClient.Controller.HandleCmd13(packet);
			return;
		case -12:
			GameClient.Controller.HandleCmdNeg12(packet);
			return;
		case -13:
			GameClient.Controller.HandleCmdNeg13(packet);
			return;
		case -83:
			GameClient.Controller.HandleCmdNeg83(packet);
			return;
		case 14:
			GameClient.Controller.HandleCmd14(packet);
			return;
		case 15:
			GameClient.Controller.HandleCmd15(packet);
			return;
		case -15:
			GameClient.Controller.HandleCmdNeg15(packet);
			return;
		case 16:
			GameClient.Controller.HandleCmd16(packet);
			return;
		case -19:
			GameClient.Controller.HandleCmdNeg19(packet);
			return;
		case -95:
			GameClient.Controller.HandleCmdNeg95(packet);
			return;
		case -20:
			GameClient.Controller.HandleCmdNeg20(packet);
			return;
		case -23:
			GameClient.Controller.HandleCmdNeg23(packet);
			return;
		case -24:
			GameClient.Controller.HandleCmdNeg24(packet);
			return;
		case -25:
			GameClient.Controller.HandleCmdNeg25(packet);
			return;
		case 17:
			GameClient.Controller.HandleCmd17(packet);
			return;
		case 18:
			GameClient.Controller.HandleCmd18(packet);
			return;
		case 19:
			GameClient.Controller.HandleCmd19(packet);
			return;
		case -33:
			GameClient.Controller.HandleCmdNeg33(packet);
			return;
		case -28:
			GameClient.Controller.HandleCmdNeg28(packet);
			return;
		case -29:
			GameClient.Controller.HandleCmdNeg29(packet);
			return;
		case -30:
			GameClient.Controller.HandleCmdNeg30(packet);
			return;
		case -31:
			GameClient.Controller.HandleCmdNeg31(packet);
			return;
		case -32:
			GameClient.Controller.HandleCmdNeg32(packet);
			return;
		case -6:
			GameClient.Controller.HandleCmdNeg6(packet);
			return;
		case -34:
			GameClient.Controller.HandleCmdNeg34(packet);
			return;
		case -35:
			GameClient.Controller.HandleCmdNeg35(packet);
			return;
		case 20:
			GameClient.Controller.HandleCmd20(packet);
			return;
		case 21:
			GameClient.Controller.HandleCmd21(packet);
			return;
		case 7:
			GameClient.Controller.HandleCmd7(packet);
			return;
		case 22:
			GameClient.Controller.HandleCmd22(packet);
			return;
		case 23:
			GameClient.Controller.HandleCmd23(packet);
			return;
		case -26:
			GameClient.Controller.HandleCmdNeg26(packet);
			return;
		case -37:
			GameClient.Controller.HandleCmdNeg37(packet);
			return;
		case 24:
			GameClient.Controller.HandleCmd24(packet);
			return;
		case 25:
			GameClient.Controller.HandleCmd25(packet);
			return;
		case 26:
			GameClient.Controller.HandleCmd26(packet);
			return;
		case 27:
			GameClient.Controller.HandleCmd27(packet);
			return;
		case 28:
			GameClient.Controller.HandleCmd28(packet);
			return;
		case -39:
			GameClient.Controller.HandleCmdNeg39(packet);
			return;
		case -40:
			GameClient.Controller.HandleCmdNeg40(packet);
			return;
		case -41:
			GameClient.Controller.HandleCmdNeg41(packet);
			return;
		case 29:
			GameClient.Controller.HandleCmd29(packet);
			return;
		case -42:
			GameClient.Controller.HandleCmdNeg42(packet);
			return;
		case -44:
			GameClient.Controller.HandleCmdNeg44(packet);
			return;
		case -45:
			GameClient.Controller.HandleCmdNeg45(packet);
			return;
		case -47:
			GameClient.Controller.HandleCmdNeg47(packet);
			return;
		case -48:
			GameClient.Controller.HandleCmdNeg48(packet);
			return;
		case -50:
			GameClient.Controller.HandleCmdNeg50(packet);
			return;
		case -49:
			GameClient.Controller.HandleCmdNeg49(packet);
			return;
		case -53:
			GameClient.Controller.HandleCmdNeg53(packet);
			return;
		case -54:
			GameClient.Controller.HandleCmdNeg54(packet);
			return;
		case -55:
			GameClient.Controller.HandleCmdNeg55(packet);
			return;
		case -56:
			GameClient.Controller.HandleCmdNeg56(packet);
			return;
		case 30:
			GameClient.Controller.HandleCmd30(packet);
			return;
		case -100:
			GameClient.Controller.HandleCmdNeg100(packet);
			return;
		case -57:
			GameClient.Controller.HandleCmdNeg57(packet);
			return;
		case -58:
			GameClient.Controller.HandleCmdNeg58(packet);
			return;
		case -59:
			GameClient.Controller.HandleCmdNeg59(packet);
			return;
		case -60:
			GameClient.Controller.HandleCmdNeg60(packet);
			return;
		case -61:
			GameClient.Controller.HandleCmdNeg61(packet);
			return;
		case -62:
			GameClient.Controller.HandleCmdNeg62(packet);
			return;
		case -2:
			GameClient.Controller.HandleCmdNeg2(packet);
			return;
		case -63:
			GameClient.Controller.HandleCmdNeg63(packet);
			return;
		case 31:
			GameClient.Controller.HandleCmd31(packet);
			return;
		case -64:
			GameClient.Controller.HandleCmdNeg64(packet);
			return;
		case 32:
			GameClient.Controller.HandleCmd32(packet);
			return;
		case -66:
			GameClient.Controller.HandleCmdNeg66(packet);
			return;
		case -67:
			GameClient.Controller.HandleCmdNeg67(packet);
			return;
		case -69:
			GameClient.Controller.HandleCmdNeg69(packet);
			return;
		case -70:
			GameClient.Controller.HandleCmdNeg70(packet);
			return;
		case -71:
			GameClient.Controller.HandleCmdNeg71(packet);
			return;
		case -72:
			GameClient.Controller.HandleCmdNeg72(packet);
			return;
		case -73:
			GameClient.Controller.HandleCmdNeg73(packet);
			return;
		case -74:
			GameClient.Controller.HandleCmdNeg74(packet);
			return;
		case -75:
			GameClient.Controller.HandleCmdNeg75(packet);
			return;
		case -52:
			GameClient.Controller.HandleCmdNeg52(packet);
			return;
		case -77:
			GameClient.Controller.HandleCmdNeg77(packet);
			return;
		case -78:
			GameClient.Controller.HandleCmdNeg78(packet);
			return;
		case -79:
			GameClient.Controller.HandleCmdNeg79(packet);
			return;
		case -80:
			GameClient.Controller.HandleCmdNeg80(packet);
			return;
		case 33:
			GameClient.Controller.HandleCmd33(packet);
			return;
		case -81:
			GameClient.Controller.HandleCmdNeg81(packet);
			return;
		case -103:
			GameClient.Controller.HandleCmdNeg103(packet);
			return;
		case 35:
			GameClient.Controller.HandleCmd35(packet);
			return;
		case 36:
			GameClient.Controller.HandleCmd36(packet);
			return;
		case 37:
			GameClient.Controller.HandleCmd37(packet);
			return;
		case 38:
			GameClient.Controller.HandleCmd38(packet);
			return;
		case -82:
			GameClient.Controller.HandleCmdNeg82(packet);
			return;
		case 39:
			GameClient.Controller.HandleCmd39(packet);
			return;
		case 40:
			GameClient.Controller.HandleCmd40(packet);
			return;
		case 41:
			GameClient.Controller.HandleCmd41(packet);
			return;
		case 42:
			GameClient.Controller.HandleCmd42(packet);
			return;
		case -104:
			GameClient.Controller.HandleCmdNeg104(packet);
			return;
		case 44:
			GameClient.Controller.HandleCmd44(packet);
			return;
		case 45:
			GameClient.Controller.HandleCmd45(packet);
			return;
		case 47:
			GameClient.Controller.HandleCmd47(packet);
			return;
		case 48:
			GameClient.Controller.HandleCmd48(packet);
			return;
		case -84:
			GameClient.Controller.HandleCmdNeg84(packet);
			return;
		case 49:
			GameClient.Controller.HandleCmd49(packet);
			return;
		case -85:
			GameClient.Controller.HandleCmdNeg85(packet);
			return;
		case -86:
			GameClient.Controller.HandleCmdNeg86(packet);
			return;
		case 50:
			GameClient.Controller.HandleCmd50(packet);
			return;
		case 51:
			GameClient.Controller.HandleCmd51(packet);
			return;
		case -88:
			GameClient.Controller.HandleCmdNeg88(packet);
			return;
		case 52:
			GameClient.Controller.HandleCmd52(packet);
			return;
		case -105:
			GameClient.Controller.HandleCmdNeg105(packet);
			return;
		case 53:
			GameClient.Controller.HandleCmd53(packet);
			return;
		case 100:
			GameClient.Controller.HandleCmd100(packet);
			return;
		case 55:
			GameClient.Controller.HandleCmd55(packet);
			return;
		case 57:
			GameClient.Controller.HandleCmd57(packet);
			return;
		case 58:
			GameClient.Controller.HandleCmd58(packet);
			return;
		case 59:
			GameClient.Controller.HandleCmd59(packet);
			return;
		case 54:
			GameClient.Controller.HandleCmd54(packet);
			return;
		case 82:
			GameClient.Controller.HandleCmd82(packet);
			return;
		case 79:
			GameClient.Controller.HandleCmd79(packet);
			return;
		case 80:
			GameClient.Controller.HandleCmd80(packet);
			return;
		case 77:
			GameClient.Controller.HandleCmd77(packet);
			return;
		case 101:
			GameClient.Controller.HandleCmd101(packet);
			return;
		case 60:
			GameClient.Controller.HandleCmd60(packet);
			return;
		case 61:
			GameClient.Controller.HandleCmd61(packet);
			return;
		case 62:
			GameClient.Controller.HandleCmd62(packet);
			return;
		case 63:
			GameClient.Controller.HandleCmd63(packet);
			return;
		case 64:
			GameClient.Controller.HandleCmd64(packet);
			return;
		case 65:
			GameClient.Controller.HandleCmd65(packet);
			return;
		case 99:
			GameClient.Controller.HandleCmd99(packet);
			return;
		case 66:
			GameClient.Controller.HandleCmd66(packet);
			return;
		case -94:
			GameClient.Controller.HandleCmdNeg94(packet);
			return;
		case 81:
			GameClient.Controller.HandleCmd81(packet);
			return;
		case 67:
			GameClient.Controller.HandleCmd67(packet);
			return;
		case 69:
			GameClient.Controller.HandleCmd69(packet);
			return;
		case 70:
			GameClient.Controller.HandleCmd70(packet);
			return;
		case 75:
			GameClient.Controller.HandleCmd75(packet);
			return;
		case 71:
			GameClient.Controller.HandleCmd71(packet);
			return;
		case -89:
			GameClient.Controller.HandleCmdNeg89(packet);
			return;
		case -90:
			GameClient.Controller.HandleCmdNeg90(packet);
			return;
		case -96:
			GameClient.Controller.HandleCmdNeg96(packet);
			return;
		case -97:
			GameClient.Controller.HandleCmdNeg97(packet);
			return;
		case -108:
			GameClient.Controller.HandleCmdNeg108(packet);
			return;
		case -91:
			GameClient.Controller.HandleCmdNeg91(packet);
			return;
		case 72:
			GameClient.Controller.HandleCmd72(packet);
			return;
		case 73:
			GameClient.Controller.HandleCmd73(packet);
			return;
		// Keys 74 and 76 both go to HandleCmd74.
		case 74:
		case 76:
			GameClient.Controller.HandleCmd74(packet);
			return;
		case -107:
			GameClient.Controller.HandleCmdNeg107(packet);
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
