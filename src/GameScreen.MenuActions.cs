/*
 * Handles menu and dialog choices on the game screen by switching on an action id, and uses index
 * as the chosen row in the cases that need one. Most cases do one of three things: send a single
 * request through the GameActionSender singleton, open another menu or dialog, or flip a static
 * flag. Several cases build Unit entries whose second argument is another action id of this same
 * switch, so one choice leads to a later call here: case 7 builds entries for 5, case 26 for 54,
 * case 33 for 34, cases 99 and 101 for 100 and 102, and case 103 for 104 to 106. Any id without a
 * case does nothing, because the switch has no default.
 */
using System;
using UnityEngine;
using Object = System.Object;

public partial class GameScreen : GameState
{
	public override void OnItemChanged(int actionId, int index)
	{
		switch (actionId)
		{
			case -52:
				// The cycle runs only while ResourcesLoaded is set, and RetryAttempts does not
				// advance while it is unset.
				if (GameLauncher.ResourcesLoaded)
				{
					// The value is clamped before the switch, so a stored 5 becomes 0 and case 0
					// runs. A negative value matches no case, but the increment below still moves
					// it toward 0.
					if (GameLauncher.RetryAttempts > 2) GameLauncher.RetryAttempts = 0;
					switch (GameLauncher.RetryAttempts)
					{
						case 0:
							SpawnInfo tmp = new SpawnInfo(1999, 1999);
							if (GameScreen.ActiveBoss != null) GameScreen.QueueTargetedAction(tmp, GameScreen.ActiveBoss);
							// Each choice runs the case of RetryAttempts and then advances it,
							// wrapping to 0 after 2.
							break;
						case 1:
							Player.SpawnHitEffect(3, 2000, 0);
							SpawnInfo tmp2 = new SpawnInfo(2000, 2000);
							if (GameScreen.ActiveBoss != null) GameScreen.QueueTargetedAction(tmp2, GameScreen.ActiveBoss);
							break;
						case 2:
							QueueHitEffect(Player, 2060, 30000);
							break;
					}
					GameLauncher.RetryAttempts++;
					if (GameLauncher.RetryAttempts > 2) GameLauncher.RetryAttempts = 0;
				}
				break;
			case 0:
				// The next tile is selected only when ActiveBoss is set and its KJDKLIIADBK()
				// returns false.
				if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.KJDKLIIADBK())
				{
					Player.SelectNextTile();
				}
				break;
			case 1:
				this.ShowPauseMenu();
				break;
			case 2:
				// Index 0 asks for confirmation in a dialog. Indexes 1 and 2 send 1 and 0 and
				// clear the overlay. Any other index does nothing.
				switch (index)
				{
					case 0:
						GameClient.ShowDialog(Strings.LeaveQuestion, new Unit(Strings.LeaveYesLabel, 2, 2, this), true);
						break;
					case 1:
						GameActionSender.GetInstance().SendSbyteW(1);
						GameClient.ClearOverlayState();
						break;
					case 2:
						GameActionSender.GetInstance().SendSbyteW(0);
						GameClient.ClearOverlayState();
						break;
				}
				break;
			case 3:
				GameActionSender.GetInstance().SendSbyteH((sbyte)index);
				break;
			case 4:
				GameClient.DefaultMessageBox.OpenStandardMenu(this.BuildMainMenu2(), 2, Strings.ChooseActionTitle);
				break;
			case 5:
				GameActionSender.GetInstance().SendTwoSbyteAlt((sbyte)index, 0);
				GameClient.ClearOverlayState();
				break;
			case 6:
				// The steps run in this order: send the request, reset the stage number to 0,
				// return to the main menu tabs, reset the player, and reset input.
				GameActionSender.GetInstance().SendEmptyE();
				GameClient.CombatMenu.ApplyStageNumber(0);
				GameClient.MainMenuTabs.EnterIdleFromState(this);
				Player.Reset();
				GameClient.ResetInputState();
				// The story transition runs only when the last selected index is 10, 14, 15 or 16.
				if (GameScreen.LastSelectedIndex == 10 || GameScreen.LastSelectedIndex == 14 || GameScreen.LastSelectedIndex == 15 || GameScreen.LastSelectedIndex == 16)
				{
					StoryStep.ProcessStepTransition(true);
				}
				break;
			case 7:
				// Both this case and case 8 refuse with a message while HitPoints is zero or
				// below. The return leaves the method without building or sending anything.
				if (Player.HitPoints <= 0)
				{
					GameClient.ShowMessage(Strings.CannotDoThatNow);
					return;
				}

				ObjectList tmp3 = new ObjectList();
				// The loop builds seven entries. The first is a none entry with value -1, and the
				// other six carry values 3 to 8, each labelled NumberedOptionLabels[3 + j]. All
				// seven carry action id 5, so choosing one reaches case 5, which sends the value.
				// The sprite frame is three times the value; for example, j = 0 gives value 3 and
				// frame 9.
				for (int j = -1; j < 6; j++)
				{
					Unit tmp4 = null;
					if (j == -1)
					{
						tmp4 = new Unit(Strings.NoneOptionLabel, 5, -1, this);
					}
					else
					{
						tmp4 = new Unit(Strings.NumberedOptionLabels[3 + j], 5, 3 + j, this);
						tmp4.SetSprite(FrameRenderer.TextureFrame01, 3, (3 + j) * 3, 0);
					}
					tmp3.PushBack(tmp4);
				}
				GameClient.DefaultMessageBox.OpenStandardMenu(tmp3, 2, Strings.ChooseOptionTitle);
				break;
			case 8:
				if (Player.HitPoints <= 0)
				{
					GameClient.ShowMessage(Strings.CannotDoThatNow);
					return;
				}
				// A zero DOJIFPPFJIO sends -1 and reports the setting as on. Any other value sends
				// 0 and reports it as off. The field itself is not changed here.
				if (Player.DOJIFPPFJIO == 0)
				{
					GameActionSender.GetInstance().SendTwoSbyteAlt(-1, 0);
    				GameScreen3.ShowMessage(Strings.TurnedOnMessage, TextTheme.Preset11);
				}
				else
				{
					GameActionSender.GetInstance().SendTwoSbyteAlt(0, 0);
    				GameScreen3.ShowMessage(Strings.TurnedOffMessage, TextTheme.Preset11);
				}
				break;
			case 9:
				if (ActiveBoss != null) ActiveBoss.OpenInteraction();
				break;
			case 10:
				// Case 10 opens the item action menu only when the active object list holds at
				// least one entry.
				if (Actor.ActiveObjects.CountNullSafe() > 0)
				{
					ItemActionMenu.GetSharedInstance25().OnRefresh();
					ItemActionMenu.GetSharedInstance25().EnterIdleFromState(GameClient.MainGameScreen);
				}
				break;
			case 11:
				// Player-targeted cases send only while ActiveBoss is non-null. Otherwise they
				// do nothing silently.
				if (ActiveBoss != null) GameActionSender.GetInstance().SendSwitchSbyte(0, ActiveBoss.Identifier);
				break;
			case 12:
				GameClient.LoginScreen.StartIdle();
				// When LeftMenuButton has text, that text and the Bounds text go to
				// OnRegisterResponse. Otherwise the first-login dialog opens.
				if (GameClient.LoginScreen.LeftMenuButton.GetText().Length > 0) GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
				else GameClient.StartScreen.ShowFirstLoginDialog(false);
				break;
			case 13:
				CharacterSelectScreen.SelectedSlot = -1;
				GameClient.LoginScreen.StartIdle();
				break;
			case 14:
				GameClient.ChatTabs.EnterIdleFromState(GameClient.MainGameScreen);
				break;
			case 15:
				if (GameScreen.ActiveBoss != null) this.ClearPlayerInvite(GameScreen.ActiveBoss.Name);
				break;
			case 16:
				ObjectList tmp5 = this.BuildPauseMenu();
				GameClient.DefaultMessageBox.OpenStandardMenu(tmp5, 2, Strings.MainMenuTitle);
				break;
			case 17:
				// The lock toggles only when this screen is current, no message box is running, no
				// overlay dialog is open and Actor is not frozen.
				if (GameClient.CurrentScreen == this && !GameClient.MessageBox.IsRunning && GameClient.OverlayDialog == null && !Actor.IsFrozen)
				{
                    PopupMenu.GetActiveInstance().ToggleLock();
				}
				break;
			case 18:
				// When the flag is on, it is turned off, the setting is sent and a sync is
				// requested. When it is off, a settings panel opens instead and the flag is not
				// set here. Case 25 has the same shape for AllowAutoSkill.
				if (Actor.AllowAutoPath)
				{
					Actor.AllowAutoPath = false;
					GameClient.Session.SendRgbSettings();
					this.SendSyncRequest();
				}
				else
				{
					GameMenuPanel tmp6 = new GameMenuPanel();
					tmp6.LayoutSettingRows();
					GameClient.SetOverlayDialog(tmp6);
				}
    			break;
			case 19:
				PageMenuScreen tmp7 = new PageMenuScreen();
				tmp7.OpenStagePage();
				GameClient.SetOverlayDialog(tmp7);
				break;
			case 20:
				if (ActiveBoss != null) GameActionSender.GetInstance().SendByteAndInt(0, ActiveBoss.Identifier);
    			break;
			case 21:
				if (ItemSelectorMenu.IsInitialized)
				{
    				ItemSelectorMenu.GetInstanceN2().EnterIdleFromState(this);
				}
				else
				{
    				GameActionSender.GetInstance().SendByteAndInt(2, 0);
				}
				break;
			case 22:
				GameActionSender.GetInstance().SendThreeSbytesB(2, 2, 0);
				break;
			case 23:
				GameClient.PartyMenu.EnterIdleFromState(this);
				break;
			case 24:
				// LayoutMode goes from 0 to 1, and from any other value to 0.
				if (GameScreen3.LayoutMode == 0)
				{
					GameScreen3.LayoutMode = 1;
				}
				else
				{
					GameScreen3.LayoutMode = 0;
				}
				// Help.Name is first set to the compact label and then replaced by the classic
				// label when the mode is 0.
				Help.Name = Strings.CompactLayoutLabel;
				if (GameScreen3.LayoutMode == 0)
				{
					Help.Name = Strings.ClassicLayoutLabel;
					GameScreen3.ShowMessage(Strings.ClassicLayoutSelected, TextTheme.Preset11);
				}
				else
				{
					GameScreen3.ShowMessage(Strings.CompactLayoutSelected, TextTheme.Preset11);
				}
				// The mode is saved as a one-byte array. A failed write is swallowed, so the
				// layout below is still recalculated.
				try
				{
					TrigLookup.WriteFileSafeG("SUB_TYPETOUCH", new sbyte[] { GameScreen3.LayoutMode });
				}
				catch (System.Exception e) { }
				ActionQueueRef.RecalculateLayout();
				GameScreen3.UpdateLayout();
				break;
			case 25:
				if (Actor.AllowAutoSkill)
				{
					Actor.AllowAutoSkill = false;
					GameClient.Session.SendExtraFlags();
					this.SendSyncRequest();
				}
				else
				{
					SettingsMenu tmp8 = new SettingsMenu();
					tmp8.Initialize10();
					GameClient.SetOverlayDialog(tmp8);
				}
				break;
			case 27:
				GameClient.ShowDialog(Strings.GameLogOutQuestion, this.ReportOption, true);
				break;
			case 28:
				if (GameScreen.ActiveBoss != null) this.SendChatMessage(GameScreen.ActiveBoss.Name);
				break;
			case 29:
				// Cases 29 and 30 act only when MapState is non-zero.
				if (GameScreen.MapState != 0) this.BuildPlayerMenu();
				break;
			case 30:
				if (GameScreen.MapState != 0) GameActionSender.GetInstance().SendEmptyB();
				break;
			case 31:
				// Case 31 finds the camera target by index, and case 32 clears it.
				GameScreen.CameraFocus = Actor3.Find((short)index, 0);
				break;
			case 32:
				GameScreen.CameraFocus = null;
				break;
			case 33:
				// The text panel is created once and then reused. Later openings only clear its
				// input field. Case 34 reads from this same panel.
				if (this.hoverHandler == null)
				{
					this.hoverHandler = new SelectionPanel();
					Unit tmp9 = new Unit(Strings.SendButtonLabel, 34, this);
    				this.hoverHandler.ShowTextMessage(Strings.EnterMessagePrompt, tmp9, false, Strings.TypeMessageHereHint);
				}
				else
				{
    				this.hoverHandler.InputField.SetTextAndCaret("");
				}
				GameClient.SetOverlayDialog(this.hoverHandler);
				break;
			case 34:
    			GameActionSender.GetInstance().SendSbyteString(0, this.hoverHandler.InputField.GetText());
				break;
			case 35:
				if (ActiveBoss != null) GameActionSender.GetInstance().SendSwitchItem(6, ActiveBoss.Identifier, ActiveBoss.Kind, 0, "");
				break;
			case 36:
				if (GameClient.CanUseFullFeatures() && GameLauncher.DefaultChannel != 4)
				{
					this.BuildOptionButtons();
				}
				else
				{
					this.OnEnter();
				}
				break;
			case 37:
				String[] phone = null;
				// The text of every input field is collected, but only the first two are sent, and
				// only when there are at least two. The message below is shown even when nothing
				// was sent.
				if (this.hoverHandler.InputFields != null)
				{
					phone = new String[this.hoverHandler.InputFields.Length];
					for (int i = 0; i < this.hoverHandler.InputFields.Length; i++)
					{
						phone[i] = this.hoverHandler.InputFields[i].GetText();
					}
                    if (phone.Length >= 2) GameActionSender.GetInstance().SendTwoStringsB(phone[0], phone[1]);
				}
				GameClient.ShowMessage(Strings.DetailsSentMessage);
				break;
			case 38:
				GameClient.ShowDialog(Strings.ContinueQuestion, this.ConfirmOption, true);
				break;
			case 39:
				ObjectList tmp10 = new ObjectList();
				tmp10.PushBack(GameClient.MainGameScreen.LeftOption);
				tmp10.PushBack(GameClient.MainGameScreen.RightOption);
				GameClient.DefaultMessageBox.OpenStandardMenu(tmp10, 2, Strings.ChooseOptionCaption);
				break;
			case 40:
				// When NoneState is anything but 1, a request is sent and NoneState is set to 0.
				// When it is 1, the clan list opens, created on first use and reused afterwards,
				// and only if Player has a clan.
				if (Actor.NoneState != 1)
				{
    				GameActionSender.GetInstance().SendTypedStringItemB(9, "", 0, 0);
					GameClient.ShowNotice(Strings.RequestSentNotice, true);
					Actor.NoneState = 0;
				}
				else
				{
					if (Player.Clan != null)
					{
						if (GameClient.ListMenuScreen == null)
						{
							GameClient.ListMenuScreen = new ListMenu(Player.Clan);
						}
						GameClient.ListMenuScreen.EnterIdleFromState(this);
					}
				}
				break;
			case 41:
				if (GameScreen.ActiveBoss != null) GameActionSender.GetInstance().SendTypedStringItemB(10, "", GameScreen.ActiveBoss.Identifier, 0);
				break;
			case 42:
				if (GameScreen.ActiveBoss != null && GameScreen.ActiveBoss.Clan != null) GameActionSender.GetInstance().SendTypedStringItemB(11, "", GameScreen.ActiveBoss.Clan.Kind, 0);
				break;
			case 43:
				IsHighQuality = !IsHighQuality;
				break;
			case 44:
				GameActionSender.GetInstance().SendTwoBytes(0, (sbyte)index);
				break;
			case 45:
				GameActionSender.GetInstance().SendTwoBytes(1, (sbyte)index);
				break;
			case 46:
				string tmp11 = "";
				// A thrown exception leaves the reply empty. A reply is shown only when it is
				// longer than 10 characters, and the return then skips the fallback. A null or
				// short reply shows the no-reply message.
				try {
					tmp11 = GameLauncher.ConnectHttpEndpoint(GameLauncher.GetActiveConfigUrl());
				} catch (System.Exception e) { }
				if (tmp11 != null && tmp11.Length > 10) {
					GameClient.ShowMessage(tmp11);
					return;
				}
				GameClient.ShowMessage(Strings.NoServerReply);
				break;
			case 47:
				// The chat goes to the first actor in the list that is not the player, and the
				// loop then stops. With no other actor, nothing is sent.
				for (int i = 0; i < ActorList.CountNullSafe(); i++)
				{
					Actor3 p = (Actor3) ActorList.LookupAt(i);
					if (p != GameScreen.Player)
					{
						this.SendChatMessage(p.Name);
						break;
					}
				}
    			break;
			case 48:
				// With no uniforms, a message is shown. With exactly one, it is consumed. With
				// more, each active one has IsActive reset to 0 and each inactive one is consumed.
				// For example, [active, inactive] leaves the first inactive and consumes the
				// second.
				if (Actor.UniformList.CountNullSafe() == 0)
				{
					GameClient.ShowMessage(Strings.NoCostumesMessage);
				}
				else if (Actor.UniformList.CountNullSafe() == 1)
				{
					for (int i = 0; i < Actor.UniformList.CountNullSafe(); i++)
					{
						CraftRecipe p = (CraftRecipe) Actor.UniformList.LookupAt(i);
						p.ConsumeTypeThree();
					}
					break;
				}
				else
				{
					for (int i = 0; i < Actor.UniformList.CountNullSafe(); i++)
					{
						CraftRecipe p = (CraftRecipe) Actor.UniformList.LookupAt(i);
						if (p.IsActive == 0)
						{
							p.ConsumeTypeThree();
						}
						else
						{
							p.IsActive = 0;
						}
					}
				}
				break;
			case 49:
				ObjectList tmp12 = (TileMap.MapType != 10) ? this.BuildSlotButtons() : this.BuildLevelButtons();
				GameClient.DefaultMessageBox.OpenStandardMenu(tmp12, 2, Strings.ChoosePhraseTitle);
				break;
			case 50:
				// t is 3, or 4 when TradeLimit is 0. The same t goes into the packet and into the
				// local text animation.
				sbyte t = 3;
				if (Actor.TradeLimit == 0)
				{
					 t = 4;
				}
				GameActionSender.GetInstance().SendSbyteStr(2, (sbyte)index, t, Player.Name);
				TextAnimator tmp13 = new TextAnimator(Player.Name + ": " + Strings.SkillLevelPhrases[index], t);
				GameScreen3.ActiveEffects2.PlaceAt(tmp13, 0);
				break;
			case 51:
				// An out-of-range index returns without setting or sending anything. Case 56
				// guards ProductCodes the same way.
				if (index < 0 || index >= Strings.ChatPhrases.Length) return;
				Player.PendingChatText = Strings.ChatPhrases[index];
				GameActionSender.GetInstance().SendChatMessage(Strings.ChatPhrases[index]);
				break;
			case 52:
				if (ActiveBoss != null) GameActionSender.GetInstance().SendPetAction(GamePacketHandler.AccountStatus, ActiveBoss.Identifier, ActiveBoss.Kind);
				break;
			case 53:
				if (ActiveBoss != null) GameActionSender.GetInstance().SendChatMessage("ops lockchat " + ActiveBoss.Name);
				break;
			case 26:
				ObjectList tmp14 = new ObjectList();
				tmp14.PushBack(new Unit(Strings.AcceptYesLabel, 54, 0, this));
				tmp14.PushBack(new Unit(Strings.AcceptNoLabel, 54, 1, this));
				GameClient.DefaultMessageBox.OpenStandardMenu(tmp14, 2, Strings.AcceptQuestion);
				break;
			case 54:
				if (ActiveBoss != null) GameActionSender.GetInstance().SendWithDelay(0, ActiveBoss.Identifier, (sbyte)index);
				break;
			case 55:
				BubblesEnabled = !BubblesEnabled;
				GameClient.Session.SendFlashState();
				break;
			case 56:
				if (index < 0 || index >= GameLauncher.ProductCodes.Length) return;
				GameLauncher.ReleaseLegacyHook(GameLauncher.ProductCodes[index]);
				break;
			case 57:
				ActionMenuPanel2 tmp15 = new ActionMenuPanel2();
				tmp15.BuildMenuButton09();
				GameClient.SetPendingDialog(tmp15);
				break;
			case 58:
				if (ActiveBoss != null) GameActionSender.GetInstance().SendPetAction(2, ActiveBoss.Identifier, ActiveBoss.Kind);
				break;
			case 59:
				GameActionSender.GetInstance().SendSbyteK(-91, 0);
				break;
			case 60:
				HasPickups = !HasPickups;
				break;
			case 61:
				InvisibleMode = !InvisibleMode;
				break;
			case 62:
				RuntimeUtils.LogEntry("vot banh");
				// ExitTimer picks the third argument: 63 to 65 gives 1, 66 to 87 gives 2, and
				// anything else gives 0. For example, 70 sends 2. The local player is then marked
				// inactive in every case.
				if (GameScreen.Player.ExitTimer >= 63 && GameScreen.Player.ExitTimer <= 65)
					GameActionSender.GetInstance().VoteCake(1, 1, 1);
				else if (GameScreen.Player.ExitTimer >= 66 && GameScreen.Player.ExitTimer <= 87)
					GameActionSender.GetInstance().VoteCake(1, 1, 2);
				else GameActionSender.GetInstance().VoteCake(1, 1, 0);
				GameClient.MainGameScreen.SetLocalPlayerActive(false);
				break;
			case 63:
				GameClient.ChatPanel = new ChatWindow(GameScreen.Player.ClanInfo);
				break;
			case 64:
				if (GameScreen.ActiveBoss != null) GameActionSender.GetInstance().SendTypedStringItem(19, "", GameScreen.ActiveBoss.Identifier, 0);
				break;
			case 65:
				GameActionSender.GetInstance().SendEvent(3);
				break;

			case 99:
				// BuyPending marks auto trade as running. When it is set, trade state is reset.
				// Otherwise a Yes entry for case 100 is offered.
				if (GameScreen.BuyPending)
				{
					AutoTradeController.ResetTradeState();
					GameClient.ShowMessage(Strings.AutoTradeStoppedNotice);
				}
				else
				{
					Unit tmp16 = new Unit(Strings.YesButtonLabel, 100, this);
    				GameClient.ShowDialog(Strings.StartAutoTradeQuestion, tmp16, true);
				}
				break;
			case 100:
    			GameClient.ClearOverlayState();
    			GameScreen.BuyPending = true;
    			// BuyPending is set before the check, but IsBuyingPhase is set only when
    			// AbortIfNoSelectedClient returns true.
    			if (AutoTradeController.AbortIfNoSelectedClient()) AutoTradeController.IsBuyingPhase = true;
				break;
			case 101:
				// HasInfoPanel plays the same running role for auto play. Its Yes entry leads to
				// case 102.
				if (GameScreen.HasInfoPanel)
				{
					AutoPlayController.ResetToIdle();
					GameClient.ShowMessage(Strings.AutoPlayStoppedNotice);
				}
				else
				{
					Unit tmp17 = new Unit(Strings.YesButtonLabel, 102, this);
					GameClient.ShowDialog(Strings.StartAutoPlayQuestion, tmp17, true);
				}
				break;
			case 102:
				GameClient.ClearOverlayState();
				GameScreen.HasInfoPanel = true;
				AutoPlayController.IsCombatActive = true;
    			break;
			case 103:
				Unit tmp18 = new Unit(GameScreen.LongDelayThreshold.ToString() + Strings.MillisecondsSuffix, 104, this);
				Unit tmp19 = new Unit(GameScreen.MidTierCost.ToString() + Strings.MillisecondsSuffix, 105, this);
				Unit tmp20 = new Unit(GameScreen.FullCharge.ToString() + Strings.MillisecondsSuffix, 106, this);
				// ScrollOffset holds 0, 25 or 50, as set by cases 104 to 106. The matching entry
				// gets both flags set to mark the current choice; for example, 25 marks the
				// MidTierCost entry. Any other value leaves all three entries at their defaults.
				if (GameClient.ScrollOffset == 0)
				{
					tmp20.UsesAltAttack = false;
					tmp20.IsShadowed = false;
					tmp19.UsesAltAttack = false;
					tmp19.IsShadowed = false;
					tmp18.UsesAltAttack = true;
					tmp18.IsShadowed = true;
				}
				else if (GameClient.ScrollOffset == 25)
				{
					tmp19.UsesAltAttack = true;
					tmp19.IsShadowed = true;
					tmp20.UsesAltAttack = false;
					tmp20.IsShadowed = false;
					tmp18.UsesAltAttack = false;
					tmp18.IsShadowed = false;
				}
				else if (GameClient.ScrollOffset == 50)
				{
					tmp20.UsesAltAttack = true;
					tmp20.IsShadowed = true;
					tmp18.UsesAltAttack = false;
					tmp18.IsShadowed = false;
					tmp19.UsesAltAttack = false;
					tmp19.IsShadowed = false;
				}
				ObjectList tmp21 = new ObjectList();
				tmp21.PushBack(tmp18);
				tmp21.PushBack(tmp19);
				tmp21.PushBack(tmp20);
				GameClient.ShowDialog(Strings.ChooseDelayTitle, tmp21, true);
				break;
			case 104:
				// Cases 104 to 106 each store their offset, report it, close the overlay and show
				// the value that matches it.
				GameClient.ScrollOffset = 0;
				this.SendMachineReport(0);
				GameClient.ClearOverlayState();
				GameClient.ShowMessage(Strings.DelaySetPrefix + GameScreen.LongDelayThreshold + Strings.MillisecondsSuffix);
				break;
			case 105:
				GameClient.ScrollOffset = 25;
				this.SendMachineReport(25);
				GameClient.ClearOverlayState();
				GameClient.ShowMessage(Strings.DelaySetPrefix + GameScreen.MidTierCost + Strings.MillisecondsSuffix);
				break;
			case 106:
				GameClient.ScrollOffset = 50;
				this.SendMachineReport(50);
				GameClient.ClearOverlayState();
				GameClient.ShowMessage(Strings.DelaySetPrefix + GameScreen.FullCharge + Strings.MillisecondsSuffix);
				break;
			case 107:
				// When HasCutscene is set, the search is disarmed and a message is shown.
				// Otherwise the search is armed.
				if (HasCutscene)
				{
					ActorSearch.DisarmSearch();
					GameClient.ShowMessage(Strings.AutoSearchOffMessage);
				}
				else
				{
					ActorSearch.ApplyCheckedGateThirdLate();
				}
				break;
		} // end switch
	} // End of OnItemChanged()
} // End of class GameScreen
