/*
 * Handles the main menu's item selections and runs its per-call animation and status upkeep.
 * OnItemChanged maps each item id to an action: login or sign-up, building the options menu,
 * persisting toggled settings, server-address entry and quitting. Several actions open a dialog or
 * menu whose entries carry a follow-up id (4→5, 8→9, 15→16, 20→21, 10→11), which routes the user's
 * choice back into this same switch. Initialize animates the panel, updates the text fields and
 * particles, and periodically re-shows a disconnect dialog while a message window is open.
 */
using System;
using UnityEngine;

public partial class MainMenuScreen : GameState
{

    public override void OnItemChanged(int itemId, int index)
    {
        // Every id falls through to base.OnItemChanged after the switch, including ids that no
        // case handles.
        switch (itemId)
        {
            case 0:
                // Both fields must be non-blank after trimming, but the untrimmed text is what
                // gets passed on; on failure only a message is shown.
                if (LeftMenuButton.GetTextValue().Trim().Length > 0 && Bounds.GetTextValue().Trim().Length > 0)
                {
                    // Resetting the slot to -1 before the register response leaves no character
                    // slot preselected.
                    CharacterSelectScreen.SelectedSlot = -1;
                    OnRegisterResponse(true, 0, LeftMenuButton.GetTextValue(), Bounds.GetTextValue());
                }
                else
                {
                    GameClient.ShowMessage(Strings.EnterAccountAndPassword);
                }
                break;
            case 1:
                {
                    // The menu shows entries in PushBack order, so changing the order of these
                    // calls changes the order on screen.
                    ObjectList vector = new ObjectList();
                    ClientSession.StatusText = "";
                    GameClient.Session.LoadLastUser();
                    // The status banner appears only when LoadLastUser left status text and no
                    // stored "MAIN_user_pass" file exists.
                    if (ClientSession.StatusText.Length > 0 && TrigLookup.ReadFileBytesC("MAIN_user_pass") == null)
                    {
                        BannerSprite.Name = Strings.NotLoggedInText + " " + ClientSession.StatusText;
                        vector.PushBack(BannerSprite);
                    }
                    vector.PushBack(BackButton);
                    if (GameLauncher.DefaultChannel == 0 && !GameClient.IsOfflineMode)
                    {
                        vector.PushBack(LogoSprite);
                    }
                    if (!GameClient.IsTouchMode)
                    {
                        vector.PushBack(CancelButton);
                    }
                    vector.PushBack(ConfirmButton);
                    if (GameLauncher.PageReady)
                    {
                        // On/off labels are rebuilt from the current flags each time the menu
                        // opens, so they always match the live setting.
                        ExtraButton.Name = GameClient.GraphicsQuality == 0 ? Strings.OnLabelPrefix + Strings.LowGraphicsLabel : Strings.OffLabelPrefix + Strings.LowGraphicsLabel;
                        vector.PushBack(ExtraButton);
                    }
                    LogButton.Name = Strings.OffLabelPrefix + Strings.BackgroundOptionLabel;
                    if (!GameClient.IsBackgroundOff)
                    {
                        LogButton.Name = Strings.OnLabelPrefix + Strings.BackgroundOptionLabel;
                    }
                    vector.PushBack(LogButton);
                    if (GameLauncher.DefaultChannel == 2 || GameLauncher.DefaultChannel == 4)
                    {
                        vector.PushBack(RefreshButton);
                    }
                    else if (GameClient.IsTouchMode)
                    {
                        HighlightSprite2.Name = Strings.OffLabelPrefix + Strings.RedrawScreenLabel;
                        if (GameClient.ClearScreenEachFrame)
                        {
                            HighlightSprite2.Name = Strings.OnLabelPrefix + Strings.RedrawScreenLabel;
                        }
                        vector.PushBack(HighlightSprite2);
                    }
                    if (GameLauncher.DefaultChannel == 0 || GameClient.IsWaitingForServer())
                    {
                        vector.PushBack(CancelAction);
                    }
                    if (GameScreen.IsBossSpawned)
                    {
                        // These entries route to cases 8 and 17 through their ids.
                        vector.PushBack(new Unit("NHAP IP", 8, this));
                        vector.PushBack(new Unit("MAY TEST 146 port 23", 17, this));
                    }
                    if (GameClient.ServerAddress.Length > 0)
                    {
                        vector.PushBack(new Unit("XOA IP", 14, this));
                    }
                    // The 0 passed here differs from the 2 used for the server menu in case 10.
                    GameClient.DefaultMessageBox.OpenStandardMenu(vector, 0, Strings.ChooseActionTitle);
                    break;
                }
            case 2:
                // Any nonzero ActiveFrame goes to 0, so the value ends up as 0 or 1.
                if (ActiveFrame == 0)
                {
                    ActiveFrame = 1;
                }
                else
                {
                    ActiveFrame = 0;
                }
                ApplyLayout();
                break;
            case 3:
                if (LeftMenuButton.GetTextValue().Trim().Length > 0 && Bounds.GetTextValue().Trim().Length > 0)
                {
                    // The connection is opened before the sign-up request is sent.
                    GameClient.ConnectToServer();
                    GameActionSender.GetInstance().SendSignUp(LeftMenuButton.GetTextValue(), Bounds.GetTextValue());
                    GameClient.ResetInputState();
                }
                else
                {
                    GameClient.ShowMessage(Strings.EnterAccountAndPassword);
                }
                break;
            case 4:
                // Choosing the dialog's item raises id 5, which quits in the next case.
                GameClient.ShowDialog(Strings.ExitGameQuestion, new Unit(Strings.ExitGameLabel, 5, this), true);
                break;
            case 5:
                GameLauncher.Instance.QuitApplication();
                break;
            case 6:
                // The flag is flipped in memory first; if writing the one-byte file fails, the
                // exception is swallowed and the new value stays for this session only.
                GameClient.IsLowGraphics = !GameClient.IsLowGraphics;
                LogoSprite.Name = Strings.OffLabelPrefix + Strings.LowGraphicsLabel;
                if (GameClient.IsLowGraphics)
                {
                    LogoSprite.Name = Strings.OnLabelPrefix + Strings.LowGraphicsLabel;
                }
                try
                {
                    TrigLookup.WriteFileSafeG("SUB_LOWGRAPHIC", new sbyte[]
                    {
                        (sbyte)(GameClient.IsLowGraphics ? 1 : 0)
                    });
                }
                catch (Exception)
                {
                }
                // Images are reloaded so the new graphics level takes effect immediately.
                ContentLoader.LoadImages();
                break;
            case 7:
                CharacterSelectScreen.SelectedSlot = -1;
                GameClient.LoginScreen.OnRegisterResponse(true, 1, "", "");
                break;
            case 8:
                Camera = new SelectionPanel();
                // The OK item raises id 9, which reads this panel's input field, so Camera must
                // still hold this panel when case 9 runs.
                Camera.ShowTextMessage("NHAP IP", new Unit("OK", 9, this), false, "IP-PORT");
                GameClient.OverlayDialog = Camera;
                break;
            case 9:
                // The trimmed text is stored and then handed to ParseServerAddress for parsing.
                GameClient.ServerAddress = Camera.InputField.GetTextValue().Trim();
                ParseServerAddress();
                break;
            case 10:
                {
                    ObjectList vector = new ObjectList();
                    // Each server entry raises id 11 with its own number; the numbers don't follow
                    // display order, for example the fifth-server label carries 4 and is listed
                    // third.
                    vector.PushBack(new Unit(Strings.ServerOneLabel, 11, 0, this));
                    vector.PushBack(new Unit(Strings.ServerTwoLabel, 11, 1, this));
                    vector.PushBack(new Unit(Strings.ServerFiveLabel, 11, 4, this));
                    vector.PushBack(new Unit(Strings.ServerThreeLabel, 11, 2, this));
                    vector.PushBack(new Unit(Strings.ServerFourLabel, 11, 3, this));
                    if (GameLauncher.DefaultChannel == 6)
                    {
                        vector.PushBack(new Unit(Strings.ServerSixLabel, 11, 5, this));
                    }
                    GameClient.DefaultMessageBox.OpenStandardMenu(vector, 2, Strings.ServerMenuTitle);
                    break;
                }
            case 11:
                if (GameClient.ServerRegion == 1)
                {
                    break;
                }
                break;
            case 12:
                GameClient.StartScreen.ShowFirstLoginDialog(false);
                break;
            case 13:
                {
                    OptionsScreen optionsScreen = new OptionsScreen();
                    optionsScreen.InitializeDifficultyOption();
                    GameClient.SetOverlayDialog(optionsScreen);
                    break;
                }
            case 14:
                // Clearing the address also hides the clear-address entry the next time the
                // options menu is built in case 1.
                GameClient.ServerAddress = "";
                GameLauncher.ReleaseBridgeHandle("Main_IPNEW");
                break;
            case 15:
                GameClient.ShowDialog(Strings.SessionEndedMessage, new Unit(Strings.OkButtonCaption, 16, this), true);
                break;
            case 16:
                // Resets the connection flag and all bridges before the next screen is chosen by
                // channel.
                IsConnected = false;
                GameLauncher.ResetAllBridges();
                GameClient.ClearOverlayState();
                if (GameLauncher.DefaultChannel == 2)
                {
                    GameClient.Lobby = new LobbyPanel();
                    GameClient.Lobby.StartIdle();
                }
                else
                {
                    SendResetCommands();
                }
                break;
            case 17:
                GameClient.ServerAddress = "192.168.1.146-20123";
                ParseServerAddress();
                break;
            case 18:
                // Same pattern as case 6: toggle, then best-effort persist a 1 or 0 byte.
                GameClient.IsBackgroundOff = !GameClient.IsBackgroundOff;
                try
                {
                    TrigLookup.WriteFileSafeG("SUB_OFFBG", new sbyte[]
                    {
                        (sbyte)(GameClient.IsBackgroundOff ? 1 : 0)
                    });
                }
                catch (Exception)
                {
                }
                break;
            case 19:
                GameClient.ClearScreenEachFrame = !GameClient.ClearScreenEachFrame;
                try
                {
                    TrigLookup.WriteFileSafeG("SUB_TAITHO", new sbyte[]
                    {
                        (sbyte)(GameClient.ClearScreenEachFrame ? 1 : 0)
                    });
                }
                catch (Exception)
                {
                }
                // The layout is re-adjusted after the toggle so the redraw mode applies right
                // away.
                GameScreen.ActionQueueRef.AdjustLayoutForMode();
                break;
            case 20:
                if (GameLauncher.PageReady)
                {
                    GameClient.ShowDialog(Strings.LogOutQuestion, new Unit(Strings.YesButtonLabel, 21, this), true);
                }
                break;
            case 21:
                if (GameLauncher.PageReady)
                {
                    // Flips between 0 and 1, saves the choice, then quits the application.
                    GameClient.GraphicsQuality = ((GameClient.GraphicsQuality == 0) ? 1 : 0);
                    ShowGraphicsNotice();
                    GameClient.SaveGraphicsQuality();
                    Application.Quit();
                }
                break;
        }
        base.OnItemChanged(itemId, index);
    }

    /// <summary>
    /// Cleared when the session-ended dialog is confirmed in case 16.
    /// </summary>
    public static bool IsConnected = false;

    public static int ListTop = 0;

    /// <summary>
    /// Static lists shared by every instance of this screen; the string passed to each constructor
    /// is its label.
    /// </summary>
    public static ObjectList Bullets = new ObjectList("LoginScreen.vecEff");

    public static ObjectList ActiveSprites = new ObjectList("LoginScreen.vecOBJ");

    private static bool SpawnPending = false;

    private static bool AutoFightEnabled = false;

    public static int BonusHeight = 0;

    public static int DefaultScroll = 50;

    public static int ButtonState = 0;

    public static short NextItemId = 0;

    public override void Initialize()
    {
        // The amount animated is half of ListTop, using integer division.
        AnimateAmountSlow(ListTop / 2);
        RollModeUp();
        // PanelWidth grows by Margin on each call until it reaches TitleHeight. Example with
        // TitleHeight 100 and starting values 50 and 15: widths 65, 95, then 140 clamped to 100,
        // with Margin set back to 15 and then raised to 30 in that same call.
        if (PanelWidth < TitleHeight)
        {
            PanelWidth = PanelWidth + Margin;
            if (PanelWidth > TitleHeight)
            {
                PanelWidth = TitleHeight;
                Margin = 15;
            }
            // Margin grows by 15 per call and is capped at 100, so later steps widen the panel
            // faster.
            if (Margin < 100)
            {
                Margin = Margin + 15;
                if (Margin > 100)
                {
                    Margin = 100;
                }
            }
        }
        if (GameClient.SecondaryMenuState != null)
        {
            GameClient.SecondaryMenuState.Tick();
        }
        IpTextField.UpdateFrameAlt();
        LeftMenuButton.UpdateFrameAlt();
        Bounds.UpdateFrameAlt();
        UpdateParticles();
        // This check passes only on calls where FrameCounter is a multiple of 100, and only while
        // a message window is open.
        if (MessageWindow.DialogOpen && GameClient.FrameCounter % 100 == 0)
        {
            // No dialog is shown while the overlay's Value7 equals 9.
            if (GameClient.OverlayDialog == null || GameClient.OverlayDialog.Value7 != 9)
            {
                string text = Strings.RequestSendingMessage;
                // A pending address longer than 10 characters replaces the default text and is
                // then cleared, so it is shown only once.
                if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > 10)
                {
                    text = GameClient.PendingServerAddress;
                    GameClient.PendingServerAddress = "";
                }
                ObjectList vector = new ObjectList();
                vector.PushBack(SharedState.QuaternarySlot);
                vector.PushBack(GameClient.MainGameScreen.ConfirmOption);
                GameClient.ShowDisconnectDialog(text, vector, false);
            }
        }
    }
}
