/*
 * Routes raw pointer and key events into shared static state, runs the per-call update step and
 * the layered drawing step, and offers helpers that open dialogs and start server connections. Key
 * events become slot indices in the 55-entry KeyDownBuffer and KeyPressedBuffer, which screens
 * later query through IsKeyPressed, CheckDirectionKey and IsSkillKeyPressed. ForwardShutdown sends
 * update work to the top-most active layer, in the order OverlayDialog, MessageBox, PendingDialog,
 * the locked popup and then CurrentScreen. ForwardScaleNotify draws the screen first and the
 * dialogs, focus and chat layers over it. Startup runs in order: the static constructor fills
 * serverList, and then each instance constructor loads saved settings and either builds the game
 * or shows the lobby.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public class GameClient : InputRouter, IGameCallbacks
{
    /// <summary>
    /// LoadStartupSettings compares this with the string saved in "Main_Load_Image_Android_OK". On
    /// a match the game is built at once; otherwise, except on channels 0 and 4, the lobby is shown
    /// first.
    /// </summary>
    public const string ClientVersion = "1.2.9";
    /// <summary>
    /// Starts at 1. LoadGraphicsQuality maps a stored -1 back to 1, LoadServerConfig reads it from
    /// per-machine storage, and SaveGraphicsQuality writes it there.
    /// </summary>
    public static int GraphicsQuality = 1;
    /// <summary>
    /// Set once at startup by GetDayNightMode, so it holds either DayMode or NightMode.
    /// </summary>
    public static sbyte TimeOfDay = 0;
    /// <summary>
    /// Read as one byte from "Main_IPWORLD", and 0 when the read fails. A value of 1 loads the
    /// region-one string table and copies the payment codes over ProductCodes in InitializeGame.
    /// </summary>
    public static sbyte ServerRegion = 0;
    public const string ProtocolVersion = "1";
    public static bool IsReconnecting = false;
    public static bool IsLowGraphics = false;
    public static bool IsOfflineMode = false;
    public static GameClient Instance;
    /// <summary>
    /// Indexed by slot, not by key code. HandleKeyDown writes -1→2, -3→4, -5 or 10→5, -4→6, -2→8,
    /// 42→10, 35→11, -6→12, -7→13, and the digits 48..57 to 20..29. OnKeyUp clears this buffer only
    /// for the direction and fire codes.
    /// </summary>
    public static bool[] KeyPressedBuffer = new bool[55];
    /// <summary>
    /// Only the clearing methods here touch this buffer; nothing in this class sets an entry.
    /// </summary>
    public static bool[] KeyHeldBuffer = new bool[55];
    /// <summary>
    /// Set together with KeyPressedBuffer on key down and cleared on key up, so it tracks whether a
    /// key is down now.
    /// </summary>
    public static bool[] KeyDownBuffer = new bool[55];
    public static bool StartupFlag;
    public static bool ResumeFlag;
    /// <summary>
    /// Set by OnMouseDragStart, OnMouseDragEnd and SetKeyPressed. Every key-buffer clear method
    /// also resets it to false.
    /// </summary>
    public static bool IsPointerPressed = false;
    public static bool IsPointerHeld = false;
    /// <summary>
    /// True only when OnDragStart sees no drag and no long press. ForwardShutdown clears it after
    /// its update work, so it lasts for one update.
    /// </summary>
    public static bool IsPointerClicked = false;
    /// <summary>
    /// Becomes true in OnMouseDown once the pointer has moved 15 or more pixels from
    /// MouseDownX/MouseDownY on either axis.
    /// </summary>
    public static bool IsDragging = false;
    public static bool IsPointerReleased = false;
    /// <summary>
    /// OnMouseDragStart sets it and OnMouseDragEnd clears it. While it is true, OnDragStart
    /// registers no click.
    /// </summary>
    public static bool IsLongPress = false;
    public static bool IsSmallScreen = false;
    public static bool IsBackgroundOff = false;
    public static bool IsCompactLayout = false;
    /// <summary>
    /// Loaded from "SUB_TAITHO". When true, ForwardScaleNotify fills the screen black before the
    /// screen draws.
    /// </summary>
    public static bool ClearScreenEachFrame = false;
    public static bool IsTouchMode = false;
    public static bool IsRequestDeferred = false;
    public static int MouseX;
    public static int MouseY;
    /// <summary>
    /// The point where the current press began, used for the drag threshold in OnMouseDown and by
    /// IsMouseInRect.
    /// </summary>
    public static int MouseDownX;
    public static int MouseDownY;
    public static long LastServerTime = 0L;
    public static long LastSyncTime = 0L;
    public static int ContentScale = 25;
    /// <summary>
    /// Vertical spacing between chat-history lines drawn in ForwardScaleNotify.
    /// </summary>
    public static int LineScale = 15;
    /// <summary>
    /// 36 by default, 40 in touch mode, or 30 on a small non-touch screen. These values are chosen
    /// in LoadStartupSettings.
    /// </summary>
    public static int RowHeight;
    /// <summary>
    /// While positive, ForwardScaleNotify blacks out the screen. Each ForwardShutdown subtracts
    /// ScaledHeight / 10; with a height of 320 it drops by 32, so 100 runs out after four calls.
    /// </summary>
    public static int ShakeTimer = 0;
    /// <summary>
    /// Incremented once per ForwardShutdown and reset to 0 after it passes 12000. SecondCounter is
    /// always FrameCounter / 4, so it peaks at 3000.
    /// </summary>
    public static int FrameCounter;
    public static int SecondCounter;
    public static int BannerOffsetX;
    public static int ReservedCounter;
    /// <summary>
    /// Counts down by one per ForwardShutdown and stops at 0.
    /// </summary>
    public static int CooldownTimer = 0;
    /// <summary>
    /// The last key ForwardCursorDrag accepted while characters are accepted. HandleKeyDown reads
    /// it to fire the R/T/Y/U/I slot aliases, and ForwardMouseWheel zeroes it on key release.
    /// </summary>
    public static int LastTypedKey;
    /// <summary>
    /// Created only in touch mode. OnMouseDown appends one RangeChecker per move while a drag is in
    /// progress.
    /// </summary>
    public static ObjectList PageCache;
    public static sbyte DayMode = 0;
    public static sbyte NightMode = 1;
    public static GameState CurrentScreen;
    /// <summary>
    /// The top dialog layer. While it is non-null it alone gets key input and update work, and it
    /// is drawn above the pending dialog. Every Show...Dialog helper replaces it, so only one can
    /// be open at a time.
    /// </summary>
    public static HookableComponent OverlayDialog;
    /// <summary>
    /// Second in key dispatch, but in update it comes after MessageBox. It is drawn before the
    /// overlay, so an overlay covers it.
    /// </summary>
    public static HookableComponent PendingDialog;
    public static HookableComponent AuxDialog;
    public static HookableComponent ExtraDialog;
    public static ActionQueue Actions;
    public static EnhanceDialog EnhanceScreen;
    public static GameScreen MainGameScreen;
    public static TileMap Map;
    public static GamePacketHandler PacketHandler = new GamePacketHandler();
    public static MainMenuScreen LoginScreen;
    public static ChoiceMenuScreen StartScreen;
    public static MenuState PrimaryMenuState;
    public static MenuState SecondaryMenuState;
    public static ImageQueueDrainer ImageDrainer = new ImageQueueDrainer();
    public static AutoPlayBot ServerSelectScreen;
    /// <summary>
    /// Updated and drawn only while IsRunning is true. The SetMessageBox... methods replace it,
    /// each with a different sound call.
    /// </summary>
    public static MenuPanel MessageBox = new MenuPanel();
    public static MenuPanel DefaultMessageBox = new MenuPanel();
    public static CharacterSelectScreen CharacterSelect;
    public static TabScreen MainMenuTabs;
    public static TabScreen SecondaryTabs;
    public static TabScreen TertiaryTabs;
    public static ChatTabScreen ChatTabs;
    public static PartyMenuPanel PartyMenu;
    private bool textThemesReady;
    public static ClientSession Session;
    public static CombatScreen CombatMenu;
    public static CombatScreen SecondaryCombatMenu;
    public static CombatScreen TertiaryCombatMenu;
    public static LobbyPanel Lobby;
    public static ListMenu ListMenuScreen;
    public static ChatWindow ChatPanel;
    /// <summary>
    /// Capped at 40 entries by AddChatMessage. It is drawn in two columns of 20 while
    /// GameScreen.IsInvincible is true.
    /// </summary>
    public static ObjectList ChatHistory = new ObjectList("GameCanvas.vecTest");
    /// <summary>
    /// When longer than a threshold, SendChatRequest and SendCurrentState use it as their dialog
    /// text instead of the default request message. The threshold is 58 characters in
    /// SendChatRequest and 10 in SendCurrentState.
    /// </summary>
    public static string PendingServerAddress = "";
    public static string[][] ServerGroups = new string[][]
        {
            new string[]
            {
                "Hải Tặc Black"
            },
            new string[]
            {
                "Global"
            }
        };
    public static int ServerIndex = 0;
    /// <summary>
    /// Set to 181 by OnMouseDragStart, and to 4500 by OnMouseDragEnd and ForwardCursorDrag.
    /// ForwardShutdown lowers it by one per call until it reaches 0.
    /// </summary>
    public static int InputLockTimer = 0;
    /// <summary>
    /// The value UpdateScrollOffset compares against PrevScrollOffset. Any change rescales actor
    /// speeds once.
    /// </summary>
    public static int ScrollOffset = 0;
    public static int PrevScrollOffset = 0;
    /// <summary>
    /// Starts at ScrollMaxOffset. UpdateScrollOffset then keeps it at 0 when ScrollOffset is 0 and
    /// at ScrollMaxOffset otherwise.
    /// </summary>
    public static int ScrollVelocity = ScrollMaxOffset;
    public static int ServerPage = 0;
    private AuctionScreen auctionScreen;
    /// <summary>
    /// Set true only by ConnectToDefaultServer and false by the other two connect methods. While
    /// true, SendChatRequest and SendCurrentState return without opening a dialog.
    /// </summary>
    public static bool SuppressDisconnectNotice = false;
    public static string LastNotice = "";
    public static int NoticeCount = 0;
    /// <summary>
    /// When true, HandleKeyDown still passes the key to the active layer but then clears this flag
    /// and writes nothing to the key buffers for that key.
    /// </summary>
    public static bool SkipNextKey = false;
    public static bool PendingRefresh = false;
    public const sbyte Slot0 = 0;
    public const sbyte Slot1 = 1;
    public const sbyte Slot2 = 2;
    public const sbyte Slot3 = 3;
    public const sbyte Slot4 = 4;
    public const sbyte Slot5 = 5;
    public const sbyte Slot6 = 6;
    public const sbyte Slot7 = 7;
    public const sbyte Slot8 = 8;
    public const sbyte Slot9 = 9;
    public const sbyte Slot10 = 10;
    public const sbyte Slot11 = 11;
    public const sbyte Slot12 = 12;
    public const sbyte Slot13 = 13;
    public const sbyte Slot14 = 14;
    public const sbyte Slot15 = 15;
    public const sbyte Slot16 = 16;
    /// <summary>
    /// SoftLeft and SoftRight equal the KeyDownBuffer slots HandleKeyDown writes for key codes -6
    /// and -7.
    /// </summary>
    public const sbyte SoftLeft = 12;
    public const sbyte SoftRight = 13;
    /// <summary>
    /// SoftLeftAlt and SoftRightAlt are the second slots IsSkillKeyPressed accepts for skill slots
    /// 0 and 2.
    /// </summary>
    public const sbyte SoftLeftAlt = 40;
    public const sbyte SoftRightAlt = 41;
    public const int ScrollMaxOffset = 300;
    /// <summary>
    /// Equals the buffer slot written for key codes -5 and 10.
    /// </summary>
    public const sbyte KeyFire = 5;
    /// <summary>
    /// Loaded as one byte from "SUB_SSITEM"; a failed read keeps the current value.
    /// </summary>
    public static sbyte ItemSortMode = 0;
    /// <summary>
    /// Loaded from "SUB_SPAM"; a failed read resets it to 0.
    /// </summary>
    public static sbyte SpamFilterMode = 0;
    /// <summary>
    /// Two groups. Group 0 holds the entries parsed by InitializeAsync and group 1 holds a single
    /// loopback entry named "Local". It stays null until InitializeAsync has run past its await.
    /// </summary>
    private static NamedSlot[][] serverList;
    /// <summary>
    /// All drawing in ForwardScaleNotify goes to this renderer, not to the renderer passed in.
    /// </summary>
    public CustomGuiRenderer Canvas = new CustomGuiRenderer();
    /// <summary>
    /// The address typed in the login screen's address field or read from "Main_IPNEW".
    /// </summary>
    public static string ServerAddress = "";
    /// <summary>
    /// Written by each GameState pose method when a screen starts.
    /// </summary>
    public static int PoseGroup;
    public static int PoseFrame;
    public const sbyte DrawModeFull = 0;
    public const sbyte DrawModeSimple = 1;
    public static bool IsWideScreen;
    public static bool IsHighGraphics;
    public static bool IsSimpleMenu;
    public static bool IsSpriteMode;
    public static bool IsRankedMatch;
    public static bool IsPriceMode;
    public static bool IsLimitedMode;
    /// <summary>
    /// A reference comparison, so it is true only while CurrentScreen is the very LoginScreen
    /// instance.
    /// </summary>
    public static bool IsLoginScreen { get { return CurrentScreen == LoginScreen; } }
    public static bool IsChatDisabled;
    public static bool IsModifierHeld;
    public static bool IsBackPressed;
    public static bool IsBusy;
    public static bool IsInputLocked;
    public static bool InputEnabled = true;
    public static bool IsInputEnabled = true;
    public static bool KeysEnabled = true;
    public static bool HideTargetInfo;
    public static bool HideBoard;
    public static bool HideFrame;
    public static bool ShowSoftKeys;
    public static bool ShowBackButton;
    public static bool ShowSlotBadges;
    public static bool UseSoftKeys;
    public static bool UseAltLayout;
    public static bool UseOffsetLayout;
    public static bool UseColorIcons;
    public static bool UseFlatTheme;
    public static bool UseSimpleLabels;
    public static bool ShowPlayerBanner;
    public static bool PopupEnterHandled;
    public static bool PendingDisconnectNotice;
    public static int ConnectAttempts;
    public static int NoticeShown;
    public static int PendingAvatarAction;
    public static int AnimationOffset;
    public static int ChatColorMode;
    public static sbyte VersionCode;
    public static object PendingRequest;
    /// <summary>
    /// Receives the server's special-event notices; the client itself.
    /// </summary>
    public static IGameCallbacks Callbacks { get { return Instance; } }
    public static GameState ArenaScreen;
    public static GameState IdleScreen;
    public static GameState InfoScreen;
    public static GameState NoticeScreen;
    public static GameState OverlayScreen;
    public static GameState ShopScreen;
    public static GameState StatusScreen;
    public static SelectionMenu CategorySelectionMenu;
    public static TabScreen InventoryScreen;
    public static MenuPanel2 SkillScreen;
    public static Unit ActivePanel;
    public static Unit ActivePopup;
    public static ScrollingText ScreenEffect;
    public static FrameRenderer ItemView;
    public static FrameRenderer ShopPanel;
    public static FrameRenderer Tab;
    public static FrameRenderer EffectLayer;

    /// <summary>
    /// Half the width of a soft-key command: the centre of the left command sits this far from the
    /// left edge, and each command's touch area is twice this wide.
    /// </summary>
    public static int ButtonWidth
    {
        get { return Unit.DefaultWidth / 2; }
    }

    /// <summary>
    /// The height of the soft-key command bar along the bottom edge.
    /// </summary>
    public static int ButtonHeight
    {
        get { return Unit.DefaultHeight; }
    }

    /// <summary>
    /// A device that is not in touch mode is driven by mouse and keyboard.
    /// </summary>
    public static bool IsDesktop
    {
        get { return !IsTouchMode; }
    }


    /// <summary>
    /// InitializeAsync is async void. This constructor does not wait for it, and nothing it throws
    /// reaches this constructor.
    /// </summary>
    static GameClient()
    {
        GameClient.InitializeAsync();
    }

    /// <summary>
    /// LoadStartupSettings sets Instance, so Instance always points at the most recently built
    /// client.
    /// </summary>
    public GameClient(PlaceholderPanel panel) : base(panel)
    {
        this.LoadStartupSettings();
    }

    public GameClient()
    {
        this.LoadStartupSettings();
    }

    /// <summary>
    /// Starts a press. It records the same point as both the press origin and the current position,
    /// so OnMouseDown measures drag distance from here. IsLongPress is set, so a release with no
    /// OnMouseDragEnd in between registers no click. An ActiveLane of 2 is reset to 0.
    /// </summary>
    public void OnMouseDragStart(int x, int y)
    {
        Actor.IsMenuOpen = false;
        MessageWindow.DialogOpen = true;
        if (Actor.ActiveLane == 2)
        {
            Actor.ActiveLane = 0;
        }
        InputLockTimer = 181;
        IsPointerPressed = true;
        IsDragging = false;
        IsPointerClicked = false;
        IsPointerHeld = true;
        IsLongPress = true;
        MouseDownX = x;
        MouseDownY = y;
        MouseX = x;
        MouseY = y;
        return;
    }

    /// <summary>
    /// Keeps IsPointerPressed true but clears the held and long-press flags, so a later OnDragStart
    /// with no drag can register a click. It also sets a long InputLockTimer of 4500 and moves
    /// ActiveLane 5 to 4.
    /// </summary>
    public void OnMouseDragEnd(int x, int y)
    {
        Actor.IsMenuOpen = false;
        MessageWindow.DialogOpen = false;
        if (Actor.ActiveLane == 5)
        {
            Actor.ActiveLane = 4;
        }
        InputLockTimer = 4500;
        IsPointerPressed = true;
        IsDragging = false;
        IsPointerClicked = false;
        IsPointerHeld = false;
        IsLongPress = false;
        MouseDownX = x;
        MouseDownY = y;
        MouseX = x;
        MouseY = y;
        return;
    }

    /// <summary>
    /// The order matters. The region byte must be known before the string table loads, and the
    /// screen size must be known before Unit sizes and RowHeight are chosen. The stored version
    /// then decides between InitializeGame and the lobby.
    /// </summary>
    public void LoadStartupSettings()
    {
        sbyte[] array = TrigLookup.ReadFileBytesC("Main_IPWORLD");
        if (array != null)
        {
            AssetReader reader = new AssetReader(new BytePayload(array));
            try
            {
                ServerRegion = reader.ReadRawSByte();
                reader.Close();
            }
            catch (Exception ex)
            {
                ServerRegion = 0;
            }
        }
        // Only region 1 selects the alternate strings. Any other byte, or a missing or unreadable
        // file, loads the default texts.
        if (ServerRegion == 1)
        {
            RegionOneStringLoader.LoadStrings();
        }
        else
        {
            Strings.LoadDefaultTexts();
        }
        GameClient.Instance = this;
        TextInputField.LoadNumericLabels(TextInputField.CaseLower);
        GameClient.IsTouchMode = IsReady();
        GameClient.TimeOfDay = GetDayNightMode();
        // A screen under 200 in either scaled dimension gets small sizes. The touch branch below
        // then overrides width, height and depth, so a 180×320 touch screen keeps IsSmallScreen
        // and sprite size 16 but gets DefaultWidth 70, DefaultHeight 30 and RowHeight 40.
        if (InputRouter.ScaledWidth < 200 || InputRouter.ScaledHeight < 200)
        {
            GameClient.IsSmallScreen = true;
            Unit.DefaultWidth = 60;
            Unit.DefaultHeight = 20;
            Unit.DefaultDepth = 46;
            AnimatedSprite.CurrentSize = 16;
        }
        GameClient.RowHeight = 36;
        if (IsTouchMode)
        {
            GameClient.RowHeight = 40;
            GameClient.PageCache = new ObjectList();
            Unit.DefaultHeight = 30;
            Unit.DefaultDepth = 46;
            Unit.DefaultWidth = 70;
        }
        else if (IsSmallScreen)
        {
            GameClient.RowHeight = 30;
        }
        // Themes are set up early only on a non-zero channel with Scale above 1, or on channel 2.
        // textThemesReady stops InitializeGame from setting them up a second time.
        if (GameLauncher.DefaultChannel != 0 && (CustomGuiRenderer.Scale > 1 || GameLauncher.DefaultChannel == 2))
        {
            TextTheme.InitializeLevelPresets();
            textThemesReady = true;
        }
        sbyte[] array2 = TrigLookup.ReadFileBytesC("Main_Load_Image_Android_OK");
        string text = "";
        if (array2 != null)
        {
            AssetReader reader2 = new AssetReader(new BytePayload(array2));
            try
            {
                text = reader2.ReadString();
                reader2.Close();
            }
            catch (Exception ex2)
            {
                text = "";
            }
        }
        // A missing or unreadable version file leaves text empty, so only channels 0 and 4 then go
        // straight to InitializeGame. Every other channel sees the lobby.
        if (text.CompareTo(GameClient.ClientVersion) == 0 || GameLauncher.DefaultChannel == 0 || GameLauncher.DefaultChannel == 4)
        {
            this.InitializeGame();
            return;
        }
        GameClient.Lobby = new LobbyPanel();
        GameClient.Lobby.StartIdle();
    }

    /// <summary>
    /// Builds the shared game objects in dependency order. Settings load before images.
    /// MainGameScreen and the other screens are created before BuildMainMenu, which calls
    /// MainGameScreen.BuildMainMenu2 in non-touch mode. The session loads its settings before the
    /// start screen is shown.
    /// </summary>
    public void InitializeGame()
    {
        if (!this.textThemesReady)
        {
            TextTheme.InitializeLevelPresets();
        }
        TrigLookup.BuildTablesShift10();
        AudioManager.InitializeSoundPool(7, 54);
        // Two rows of five Occupants each, all created up front so that no slot is null.
        Actor.ActionSlots = new Occupant[2][];
        for (int i = 0; i < Actor.ActionSlots.Length; i++)
        {
            Actor.ActionSlots[i] = new Occupant[5];
            for (int j = 0; j < Actor.ActionSlots[i].Length; j++)
            {
                Actor.ActionSlots[i][j] = new Occupant();
            }
        }
        if (ServerRegion == 1)
        {
            // The loop runs over ProductCodes.Length, so ProductPaymentCodes must have at least as
            // many entries.
            for (int k = 0; k < GameLauncher.ProductCodes.Length; k++)
            {
                GameLauncher.ProductCodes[k] = GameLauncher.ProductPaymentCodes[k];
            }
        }
        this.LoadSettings();
        ContentLoader.LoadImages();
        MessageWindow.ExtraHeight = 15;
        GameState.enterSignal = new SmoothPoint();
        GameState.exitSignal = new SmoothPoint();
        GameClient.ChatTabs = new ChatTabScreen();
        GameClient.MainGameScreen = new GameScreen();
        GameClient.LoginScreen = new MainMenuScreen();
        GameClient.Map = new TileMap();
        GameClient.ServerSelectScreen = new AutoPlayBot();
        // Compact layout needs both touch mode and a scaled height under 220.
        if (InputRouter.ScaledHeight < 220 && GameClient.IsTouchMode)
        {
            GameClient.IsCompactLayout = true;
        }
        GameScreen.ActionQueueRef.InitializeLayout();
        GameClient.BuildMainMenu();
        GameClient.Session = new ClientSession();
        GameClient.Session.LoadVerdataSettings();
        GameClient.StartScreen = new ChoiceMenuScreen();
        GameClient.PartyMenu = new PartyMenuPanel(-3, Actor.EventList2);
        GameClient.StartScreen.StartIdle();
        GameClient.StartScreen.ShowMainUserPass();
        return;
    }

    /// <summary>
    /// Each saved setting lives in its own optional file. A missing file or a failed read keeps the
    /// field's current value, except SpamFilterMode, which resets to 0.
    /// </summary>
    public void LoadSettings()
    {
        sbyte[] array = TrigLookup.ReadFileBytesC("SUB_TYPETOUCH");
        if (array != null)
        {
            AssetReader reader = new AssetReader(new BytePayload(array));
            try
            {
                GameScreen3.LayoutMode = reader.ReadRawSByte();
                reader.Close();
            }
            catch (Exception ex)
            {
            }
        }
        // Offline mode forces low graphics without reading the file. The saved low-graphics choice
        // is read only on channel 0.
        if (IsOfflineMode)
        {
            IsLowGraphics = true;
        }
        else if (GameLauncher.DefaultChannel == 0)
        {
            sbyte[] array2 = TrigLookup.ReadFileBytesC("SUB_LOWGRAPHIC");
            if (array2 != null)
            {
                AssetReader reader2 = new AssetReader(new BytePayload(array2));
                try
                {
                    IsLowGraphics = reader2.ReadRawSByte() != 0;
                    reader2.Close();
                }
                catch (Exception ex2)
                {
                }
            }
        }
        sbyte[] array3 = TrigLookup.ReadFileBytesC("SUB_OFFBG");
        if (array3 != null)
        {
            AssetReader reader3 = new AssetReader(new BytePayload(array3));
            try
            {
                IsBackgroundOff = reader3.ReadRawSByte() != 0;
                reader3.Close();
            }
            catch (Exception ex3)
            {
            }
        }
        sbyte[] array4 = TrigLookup.ReadFileBytesC("Main_isQty");
        if (array4 != null)
        {
            AssetReader reader4 = new AssetReader(new BytePayload(array4));
            try
            {
                // Only a stored byte of exactly 1 turns character input on; any other value turns
                // it off.
                TextInputField.AcceptCharacters = reader4.ReadRawSByte() == 1;
                reader4.Close();
            }
            catch (Exception ex4)
            {
            }
        }
        sbyte[] array5 = TrigLookup.ReadFileBytesC("MAIN_SOUND");
        if (array5 != null)
        {
            // Read directly as two bytes without an AssetReader. Byte 0 controls music and byte 1
            // controls effects, and only the value 1 enables either.
            AudioManager.MusicEnabled = (array5[0] == 1);
            AudioManager.SfxEnabled = (array5[1] == 1);
        }
        sbyte[] array6 = TrigLookup.ReadFileBytesC("SUB_TAITHO");
        if (array6 != null)
        {
            AssetReader reader5 = new AssetReader(new BytePayload(array6));
            try
            {
                GameClient.ClearScreenEachFrame = reader5.ReadRawSByte() == 1;
                reader5.Close();
            }
            catch (Exception ex5)
            {
            }
        }
        sbyte[] array7 = TrigLookup.ReadFileBytesC("SUB_SSITEM");
        if (array7 != null)
        {
            AssetReader reader6 = new AssetReader(new BytePayload(array7));
            try
            {
                GameClient.ItemSortMode = reader6.ReadRawSByte();
                reader6.Close();
            }
            catch (Exception ex6)
            {
            }
        }
        sbyte[] array8 = TrigLookup.ReadFileBytesC("SUB_SPAM");
        if (array8 != null)
        {
            AssetReader reader7 = new AssetReader(new BytePayload(array8));
            try
            {
                GameClient.SpamFilterMode = reader7.ReadRawSByte();
                reader7.Close();
            }
            catch (Exception ex7)
            {
                GameClient.SpamFilterMode = 0;
            }
        }
        return;
    }

    public static long GetLastServerTime()
    {
        return GameClient.LastServerTime;
    }

    /// <summary>
    /// The key-down entry point. While characters are accepted it records digits, codes 65..122,
    /// newline, backspace, carriage return and space in LastTypedKey before HandleKeyDown reads it.
    /// Any other key leaves LastTypedKey at its previous value.
    /// </summary>
    public override void ForwardCursorDrag(int keyCode)
    {
        GameClient.InputLockTimer = 4500;
        Actor.IsMenuOpen = false;
        MessageWindow.DialogOpen = false;
        if (Actor.ActiveLane == 5)
        {
            Actor.ActiveLane = 4;
        }
        if (TextInputField.AcceptCharacters)
        {
            if ((keyCode >= 48 && keyCode <= 57) || (keyCode >= 65 && keyCode <= 122) || keyCode == 10 || keyCode == 8 || keyCode == 13 || keyCode == 32)
            {
                GameClient.LastTypedKey = keyCode;
            }
        }
        this.HandleKeyDown(keyCode);
        return;
    }

    /// <summary>
    /// Dispatches the key to exactly one layer, then mirrors it into the key buffers. MessageBox is
    /// not in this chain, although ForwardShutdown updates it.
    /// </summary>
    public void HandleKeyDown(int keyCode)
    {
        if (OverlayDialog != null)
        {
            OverlayDialog.HookSlot03(keyCode);
        }
        else if (PendingDialog != null)
        {
            PendingDialog.HookSlot03(keyCode);
        }
        else if (PopupMenu.IsLocked)
        {
            PopupMenu.GetActiveInstance().HandleKeyEvent(keyCode);
        }
        else
        {
            CurrentScreen.OnTickB(keyCode);
        }
        // A one-way switch on channel 0 in touch mode. Once set, HasFullAccess and IsRestricted
        // return true.
        if (!GameScreen.IsLevelComplete && GameLauncher.DefaultChannel == 0 && IsTouchMode)
        {
            GameScreen.IsLevelComplete = true;
        }
        if (SkipNextKey)
        {
            SkipNextKey = false;
            return;
        }
        // Letters typed into a focused text field stop here, so they never reach the buffers or
        // the alias checks below.
        if (this.PressLetterKeys(keyCode))
        {
            return;
        }
        if (TextInputField.AcceptCharacters && !PopupMenu.IsLocked)
        {
            // The aliases land on the same slots as the digits 1, 3, 5, 7 and 9 (keyCode − 28).
            // Pressing R is therefore read like pressing 1.
            if (LastTypedKey == 114 || LastTypedKey == 82)
            {
                GameClient.KeyDownBuffer[21] = true;
                GameClient.KeyPressedBuffer[21] = true;
            }
            else if (LastTypedKey == 116 || LastTypedKey == 84)
            {
                GameClient.KeyDownBuffer[23] = true;
                GameClient.KeyPressedBuffer[23] = true;
            }
            else if (LastTypedKey == 121 || LastTypedKey == 89)
            {
                GameClient.KeyDownBuffer[25] = true;
                GameClient.KeyPressedBuffer[25] = true;
            }
            else if (LastTypedKey == 117 || LastTypedKey == 85)
            {
                GameClient.KeyDownBuffer[27] = true;
                GameClient.KeyPressedBuffer[27] = true;
            }
            else if (LastTypedKey == 105 || LastTypedKey == 73)
            {
                GameClient.KeyDownBuffer[29] = true;
                GameClient.KeyPressedBuffer[29] = true;
            }
        }
        switch (keyCode)
        {
            case -1:
                GameClient.KeyDownBuffer[2] = true;
                GameClient.KeyPressedBuffer[2] = true;
                return;
            case -2:
                GameClient.KeyDownBuffer[8] = true;
                GameClient.KeyPressedBuffer[8] = true;
                return;
            case -3:
                GameClient.KeyDownBuffer[4] = true;
                GameClient.KeyPressedBuffer[4] = true;
                return;
            case -4:
                GameClient.KeyDownBuffer[6] = true;
                GameClient.KeyPressedBuffer[6] = true;
                return;
            case -5:
            case 10:
                GameClient.KeyDownBuffer[5] = true;
                GameClient.KeyPressedBuffer[5] = true;
                return;
            case 42:
                GameClient.KeyDownBuffer[10] = true;
                GameClient.KeyPressedBuffer[10] = true;
                return;
            case 35:
                GameClient.KeyDownBuffer[11] = true;
                GameClient.KeyPressedBuffer[11] = true;
                return;
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
                // Digit keys map to slots 20..29. For example, '5' (53) writes slot 25 and '0'
                // (48) writes slot 20.
                GameClient.KeyDownBuffer[keyCode - 28] = true;
                GameClient.KeyPressedBuffer[keyCode - 28] = true;
                return;
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
            case 43:
            case 44:
            case 45:
            case 46:
            case 47:
                // These codes fall out of the switch and write nothing to the buffers.
                break;
            case -6:
                GameClient.KeyDownBuffer[12] = true;
                GameClient.KeyPressedBuffer[12] = true;
                return;
            case -7:
                GameClient.KeyDownBuffer[13] = true;
                GameClient.KeyPressedBuffer[13] = true;
                return;
            default:
                return;
        }
        return;
    }

    /// <summary>
    /// The update step. It advances the counters, routes update work to the top-most active layer,
    /// always runs CurrentScreen.Initialize, and then clears the one-update pointer flags. An
    /// exception ends the rest of the call without being rethrown, so the later resets are skipped
    /// for that call.
    /// </summary>
    public override void ForwardShutdown()
    {
        try
        {
            FrameCounter++;
            if (FrameCounter > 12000)
            {
                FrameCounter = 0;
            }
            SecondCounter = FrameCounter / 4;
            if (InputLockTimer > 0)
            {
                InputLockTimer--;
            }
            // The server time is refreshed only on every fifth call.
            if (FrameCounter % 5 == 0)
            {
                LastServerTime = RuntimeUtils.UnixTimeMilliseconds();
            }
            if (ShakeTimer > 0)
            {
                ShakeTimer -= InputRouter.ScaledHeight / 10;
            }
            GameScreen3.UpdateDrops();
            GameScreen3.UpdateFloatingTexts();
            // In companion mode, drops and floating texts advance twice per call.
            if (GameScreen.IsCompanionMode)
            {
                GameScreen3.UpdateDrops();
                GameScreen3.UpdateFloatingTexts();
            }
            // An overlay dialog takes the whole update. Effects, the message box, the pending
            // dialog, the popup and the screen's input all wait until it closes.
            if (OverlayDialog != null)
            {
                OverlayDialog.Initialize();
            }
            else
            {
                GameScreen3.UpdateActiveEffects(this.Canvas);
                if (MessageBox.IsRunning)
                {
                    MessageBox.UpdateMenu();
                    MessageBox.HandleNavigation();
                }
                else if (PendingDialog != null)
                {
                    PendingDialog.Initialize();
                }
                else if (PopupMenu.IsLocked)
                {
                    PopupMenu.GetActiveInstance().HandleInput();
                    PopupMenu.GetActiveInstance().UpdateSlots();
                }
                else
                {
                    CurrentScreen.HandleInput();
                    CurrentScreen.UpdateSlots();
                }
            }
            // Runs even when a dialog took the update above.
            CurrentScreen.Initialize();
            IsPointerReleased = false;
            // ViewOffset counts down by one per call. The call that reaches 0 clears
            // GameScreen.IsInitialized.
            if (GameScreen.ViewOffset > 0)
            {
                GameScreen.ViewOffset--;
                if (GameScreen.ViewOffset == 0)
                {
                    GameScreen.IsInitialized = false;
                }
            }
            IsPointerClicked = false;
            WebTextLoader.CompleteEmptyRequest();
            if (CooldownTimer > 0)
            {
                CooldownTimer--;
            }
            this.UpdateScrollOffset();
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Runs only when ScrollOffset has changed since the last call. Each actor's speeds are scaled
    /// by 100 / (100 + PrevScrollOffset), using the old offset with integer division. For example,
    /// MoveSpeed 60 with a previous offset of 20 becomes 60 × 100 / 120 = 50.
    /// </summary>
    public void UpdateScrollOffset()
    {
        if (GameClient.ScrollOffset != GameClient.PrevScrollOffset)
        {
            for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
            {
                Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
                int full = actor.MoveSpeed * 100 / (100 + GameClient.PrevScrollOffset);
                int full2 = actor.Speed * 100 / (100 + GameClient.PrevScrollOffset);
                actor.SetScaledSpeeds(full, full2);
            }
            if (GameClient.ScrollOffset == 0)
            {
                GameClient.ScrollVelocity = 0;
            }
            else
            {
                GameClient.ScrollVelocity = ScrollMaxOffset;
            }
            // Storing the new offset makes the rescale happen once per change rather than once per
            // call.
            GameClient.PrevScrollOffset = GameClient.ScrollOffset;
        }
        return;
    }

    /// <summary>
    /// Draws layers in order: screen, level banner, pending dialog, then either the overlay or the
    /// message box or popup with listeners, then focus, the shake blackout, chat history and the
    /// title. Each later layer covers the earlier ones. The transform is reset between layers so
    /// that offsets left by one layer do not shift the next.
    /// </summary>
    public override void ForwardScaleNotify(CustomGuiRenderer graphics)
    {
        try
        {
            if (GameClient.ClearScreenEachFrame)
            {
                this.Canvas.SetColorFromInt(0);
                this.Canvas.DrawRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
            }
            GameClient.CurrentScreen.Render2(this.Canvas);
            GameClient.ResetCanvasTransform(this.Canvas);
            // LevelCounter is the height of a black band along the top edge.
            if (GameScreen.LevelCounter > 0)
            {
                this.Canvas.SetColorFromInt(0);
                this.Canvas.DrawRect(0, 0, InputRouter.ScaledWidth, GameScreen.LevelCounter);
                // On the first call the sprite is only loaded; it is drawn from the next call
                // onward.
                if (FrameRenderer.FillSprite18 == null)
                {
                    FrameRenderer.FillSprite18 = LoadedImage.LoadImageFromText("/interface/plus12_2.png");
                }
                else
                {
                    this.Canvas.DrawSpriteScaled(FrameRenderer.FillSprite18, 0, 0, 0);
                }
                if (TextTheme.Preset15 != null)
                {
                    TextTheme.Preset15.DrawTextBlock(this.Canvas, Strings.LevelUpBanner, GameClient.BannerOffsetX + 13, 1, 0);
                }
            }
            if (GameClient.PendingDialog != null)
            {
                GameClient.PendingDialog.Render2(this.Canvas);
            }
            if (GameClient.OverlayDialog != null)
            {
                GameClient.OverlayDialog.Render2(this.Canvas);
            }
            else
            {
                if (GameClient.MessageBox.IsRunning)
                {
                    GameClient.MessageBox.DrawMenu2(this.Canvas);
                }
                else if (PopupMenu.IsLocked)
                {
                    PopupMenu.GetActiveInstance().Render2(this.Canvas);
                }
                GameScreen3.ProcessListeners(this.Canvas, false);
            }
            if (!GameScreen.IsLayerHidden(2))
            {
                GameClient.ResetCanvasTransform(this.Canvas);
                GameScreen3.DrawFocus(this.Canvas);
                if (GameScreen.Player != null)
                {
                    GameScreen3.DrawEntrySlots(this.Canvas);
                }
            }
            GameClient.ResetCanvasTransform(this.Canvas);
            // The blackout hides everything drawn so far. Chat history and the automation title
            // still draw over it.
            if (GameClient.ShakeTimer > 0)
            {
                this.Canvas.SetColorFromInt(0);
                this.Canvas.DrawRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
            }
            if (GameScreen.IsInvincible)
            {
                for (int k = 0; k < GameClient.ChatHistory.CountNullSafe(); k++)
                {
                    string s = (string)GameClient.ChatHistory.LookupAt(k);
                    // Entries 0..19 stack upward from the bottom left and entries 20..39 stack
                    // upward along the right edge. Each is drawn twice, one pixel apart. With
                    // LineScale 15 and height 320, entry 0 sits at y 305, entry 3 at 260, and
                    // entry 20 at 305 on the right.
                    if (k < 20)
                    {
                        TextTheme.Preset06.DrawTextBlock(this.Canvas, s, 0, InputRouter.ScaledHeight - GameClient.LineScale - k * GameClient.LineScale, 0);
                        TextTheme.Preset04.DrawTextBlock(this.Canvas, s, -1, InputRouter.ScaledHeight - GameClient.LineScale - k * GameClient.LineScale - 1, 0);
                    }
                    else
                    {
                        TextTheme.Preset06.DrawTextBlock(this.Canvas, s, InputRouter.ScaledWidth, InputRouter.ScaledHeight - GameClient.LineScale - (k - 20) * GameClient.LineScale, 1);
                        TextTheme.Preset04.DrawTextBlock(this.Canvas, s, InputRouter.ScaledWidth - 1, InputRouter.ScaledHeight - GameClient.LineScale - (k - 20) * GameClient.LineScale - 1, 1);
                    }
                }
            }
            AutomationController.GetSharedInstance().DrawTitle(this.Canvas);
        }
        catch (Exception ex)
        {
        }
        return;
    }

    /// <summary>
    /// Attaches command handler 13 to the second session and starts a background connect to
    /// GameLauncher's host and port. A later disconnect notice is allowed.
    /// </summary>
    public static void ConnectToLocalServer()
    {
        GameClient.SuppressDisconnectNotice = false;
        GameSession.GetSessionB().AttachListener(ClientCommandHandler.GetHandler13());
        string host = GameLauncher.ServerHost;
        int port = GameLauncher.ServerPort;
        GameSession.GetSessionB().ConnectInBackground(host, port);
        GameClient.PendingServerAddress = "203.0.113.10";
        return;
    }

    /// <summary>
    /// On login and server-select screens it opens a non-closable disconnect-style dialog. On other
    /// screens it adds QuaternarySlot and opens a closable plain dialog. Channel 8 only clears
    /// IsRequestDeferred.
    /// </summary>
    public static void SendChatRequest()
    {
        if (GameClient.SuppressDisconnectNotice)
        {
            return;
        }
        if (GameLauncher.DefaultChannel == 8)
        {
            GameClient.IsRequestDeferred = false;
            return;
        }
        string message = Strings.RequestSendingMessage;
        // A PendingServerAddress longer than 58 characters becomes the message once and is then
        // replaced by a fixed label.
        if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > 58)
        {
            message = GameClient.PendingServerAddress;
            GameClient.PendingServerAddress = "Send Request to Crew";
        }
        bool flag = true;
        ObjectList items = new ObjectList();
        if (GameClient.CurrentScreen != GameClient.LoginScreen && GameClient.CurrentScreen != GameClient.ServerSelectScreen)
        {
            items.PutItem(SharedState.QuaternarySlot);
            flag = false;
        }
        items.StackItem(GameClient.MainGameScreen.ConfirmOption);
        if (flag)
        {
            GameClient.ShowDisconnectDialog(message, items, false);
            return;
        }
        GameClient.ShowDialog(message, items, true);
        return;
    }

    /// <summary>
    /// On login and server-select screens it opens a non-closable plain dialog. On other screens it
    /// adds QuaternarySlot and opens a non-closable disconnect-style dialog. Channel 2 only sets
    /// IsRequestDeferred.
    /// </summary>
    public static void SendCurrentState()
    {
        if (SuppressDisconnectNotice)
        {
            return;
        }
        if (GameLauncher.DefaultChannel == 2)
        {
            IsRequestDeferred = true;
            return;
        }
        string message = Strings.RequestSendingMessage;
        // Any PendingServerAddress longer than 10 characters is shown and then emptied, so it
        // appears only once.
        if (PendingServerAddress != null && PendingServerAddress.Length > 10)
        {
            message = PendingServerAddress;
            PendingServerAddress = "";
        }
        bool inGame = false;
        ObjectList items = new ObjectList();
        if (CurrentScreen != LoginScreen && CurrentScreen != ServerSelectScreen)
        {
            items.PushBack(SharedState.QuaternarySlot);
            inGame = true;
        }
        items.PushBack(MainGameScreen.ConfirmOption);
        if (inGame)
        {
            ShowDisconnectDialog(message, items, false);
            return;
        }
        ShowDialog(message, items, false);
    }

    /// <summary>
    /// Takes the UTC hour from Unix time plus 7, modulo 24, with minutes not zero-padded. At 10:05
    /// UTC it returns "17h 5'", and at 20:30 UTC it returns "3h 30'".
    /// </summary>
    public static string GetGameClock()
    {
        long num = RuntimeUtils.UnixTimeMilliseconds();
        return (num / 1000L / 60L / 60L + 7L) % 24L + "h " + num / 1000L / 60L % 60L + "'";
    }

    /// <summary>
    /// Expects comma-separated entries of the form name:host:port. An entry with fewer than three
    /// colon parts, or a port that is not an integer, throws and leaves serverList unset. A host
    /// containing a colon would be split wrongly.
    /// </summary>
    public static async void InitializeAsync()
    {
        string text = await GameClient.FetchText("https://api.game-servers.example/storage/servers.txt");
        string[] array = text.Split(',');
        NamedSlot[][] list = new NamedSlot[2][];
        int num = 0;
        list[0] = new NamedSlot[array.Length];
        foreach (string entry in array)
        {
            string[] parts = entry.Split(":", StringSplitOptions.None);
            string name = parts[0];
            string host = parts[1];
            int port = int.Parse(parts[2]);
            list[0][num++] = new NamedSlot(name, host, port);
            Debug.Log("server: " + name + " host: " + host + " port: " + port);
        }
        // The second group always holds exactly one local entry, whatever the fetched text
        // contains.
        list[1] = new NamedSlot[1];
        list[1][0] = new NamedSlot("Local", "127.0.0.1", 2229);
        GameClient.serverList = list;
        return;
    }

    /// <summary>
    /// Returns text in the name:host:port form InitializeAsync parses. With no await inside, the
    /// returned task is already complete.
    /// </summary>
    private static async Task<string> FetchText(string url)
    {
        return "Hải Tặc Black:203.0.113.10:2239";
    }

    /// <summary>
    /// Ends a press. It counts as a click only if no drag began and no long press is pending.
    /// Clearing both key buffers also clears IsPointerHeld, which is then set true again below.
    /// IsPointerReleased lasts until the next ForwardShutdown.
    /// </summary>
    public void OnDragStart(int x, int y)
    {
        if (!GameClient.IsDragging && !GameClient.IsLongPress)
        {
            GameClient.IsPointerClicked = true;
        }
        GameClient.ClearKeyDownBuffer();
        GameClient.ClearKeyPressedBuffer();
        GameClient.IsPointerPressed = false;
        GameClient.IsPointerHeld = true;
        GameClient.IsDragging = false;
        GameClient.IsPointerReleased = true;
        GameClient.IsLongPress = false;
        GameClient.MouseX = x;
        GameClient.MouseY = y;
        return;
    }

    /// <summary>
    /// Tracks pointer movement. A press starting at (100,100) that reaches (110,112) stays a tap,
    /// because both offsets are under 15. Reaching (120,100) starts a drag, and from then on every
    /// move is appended to PageCache when it exists.
    /// </summary>
    public void OnMouseDown(int x, int y)
    {
        GameClient.IsPointerClicked = false;
        GameClient.MouseX = x;
        GameClient.MouseY = y;
        if (GameClient.IsDragging)
        {
            if (GameClient.PageCache != null)
            {
                GameClient.PageCache.PushBack(new RangeChecker(x, y));
            }
            return;
        }
        if (TrigLookup.AbsoluteValueC(GameClient.MouseX - GameClient.MouseDownX) < 15 && TrigLookup.AbsoluteValueC(GameClient.MouseY - GameClient.MouseDownY) < 15)
        {
            return;
        }
        GameClient.IsDragging = true;
        return;
    }

    public static ListPanel CreateStringTable(string title, ObjectList items)
    {
        ListPanel listPanel = new ListPanel();
        listPanel.ShowSummaryList(title, items);
        return listPanel;
    }

    /// <summary>
    /// Opens a closable or fixed style-0 message window as the overlay, replacing any open overlay.
    /// A message starting with the given prefix also turns off AutomationController's BuggyEnabled
    /// flag.
    /// </summary>
    public static void ShowDialog(string message, ObjectList commands, bool isClosable)
    {
        if (message.StartsWith("Không đủ"))
        {
            AutomationController.GetSharedInstance().BuggyEnabled = false;
        }
        MessageWindow window = new MessageWindow();
        window.OpenMessage(message, commands, isClosable, 0);
        GameClient.OverlayDialog = window;
        return;
    }

    public static void ShowDialog(string message, Unit target, bool isClosable)
    {
        ObjectList items = new ObjectList();
        items.PushBack(target);
        ShowDialog(message, items, isClosable);
    }

    /// <summary>
    /// Uses window style 9. A message starting with the given prefix also returns LoginScreen to
    /// idle before the window opens.
    /// </summary>
    public static void ShowDisconnectDialog(string message, ObjectList commands, bool isClosable)
    {
        if (message.StartsWith("Mất kết nối"))
        {
            GameClient.LoginScreen.StartIdle();
        }
        MessageWindow window = new MessageWindow();
        window.OpenMessage(message, commands, isClosable, 9);
        GameClient.OverlayDialog = window;
        return;
    }

    /// <summary>
    /// Identical to ShowDialog with one command, except the command is added with SuffixItem.
    /// </summary>
    public static void ShowDialogAppended(string message, Unit target, bool isClosable)
    {
        ObjectList items = new ObjectList();
        items.SuffixItem(target);
        GameClient.ShowDialog(message, items, isClosable);
        return;
    }

    /// <summary>
    /// Identical to ShowDialog with one command, except the command is added with PushItem.
    /// </summary>
    public static void ShowMessageWithCallback(string message, Unit target, bool isClosable)
    {
        ObjectList items = new ObjectList();
        items.PushItem(target);
        ShowDialog(message, items, isClosable);
    }

    /// <summary>
    /// A closable dialog with no commands.
    /// </summary>
    public static void ShowMessage(string message)
    {
        GameClient.ShowDialog(message, new ObjectList(), true);
        return;
    }

    /// <summary>
    /// Style 8 with no commands, opened through Initialize rather than OpenMessage.
    /// </summary>
    public static void ShowErrorDialog(string message, bool isClosable)
    {
        MessageWindow window = new MessageWindow();
        window.Initialize(message, null, isClosable, 8, 0);
        GameClient.OverlayDialog = window;
        return;
    }

    /// <summary>
    /// Style 1 with a single command target.
    /// </summary>
    public static void ShowNotice(string message, Unit target, bool isClosable)
    {
        ObjectList items = new ObjectList();
        items.PushBack(target);
        MessageWindow window = new MessageWindow();
        window.Initialize(message, items, isClosable, 1, 0);
        GameClient.OverlayDialog = window;
    }

    public static void ShowNotice(string message, bool isClosable)
    {
        MessageWindow window = new MessageWindow();
        window.Initialize(message, null, isClosable, 1, 0);
        GameClient.OverlayDialog = window;
        return;
    }

    /// <summary>
    /// ShowSkillDialog and ShowSkillDialogAlt both open style 4 with the given selected index and
    /// behave the same.
    /// </summary>
    public static void ShowSkillDialog(string message, bool isClosable, int selectedIndex, ObjectList items)
    {
        MessageWindow window = new MessageWindow();
        window.Initialize(message, items, isClosable, 4, selectedIndex);
        GameClient.OverlayDialog = window;
        return;
    }

    public static void ShowSkillDialogAlt(string message, bool isClosable, int selectedIndex, ObjectList items)
    {
        MessageWindow window = new MessageWindow();
        window.Initialize(message, items, isClosable, 4, selectedIndex);
        GameClient.OverlayDialog = window;
        return;
    }

    /// <summary>
    /// Style 6 with the given selected index.
    /// </summary>
    public static void ShowChoiceDialog(string message, bool isClosable, int selectedIndex, ObjectList items)
    {
        MessageWindow window = new MessageWindow();
        window.Initialize(message, items, isClosable, 6, selectedIndex);
        GameClient.OverlayDialog = window;
        return;
    }

    public static void ShowDialogWithLink(string message, ObjectList commands, bool isClosable, string title)
    {
        MessageWindow window = new MessageWindow();
        window.SetupWindow(message, commands, isClosable, title);
        GameClient.OverlayDialog = window;
        return;
    }

    public static void SetPendingDialog(HookableComponent dialog)
    {
        GameClient.PendingDialog = dialog;
        return;
    }

    public static void SetOverlayDialog(HookableComponent dialog)
    {
        GameClient.OverlayDialog = dialog;
        return;
    }

    /// <summary>
    /// Releases one direction's three down slots without touching KeyPressedBuffer or the pointer
    /// flags. Slots 22, 24, 26 and 28 are the digits 2, 4, 6 and 8, so those number keys act as
    /// directions (1, 0, 2, 3).
    /// </summary>
    public static void ClearKeyGroupAlt(int direction)
    {
        switch (direction)
        {
            case 1:
                GameClient.KeyDownBuffer[2] = false;
                GameClient.KeyDownBuffer[22] = false;
                GameClient.KeyDownBuffer[32] = false;
                return;
            case 3:
                GameClient.KeyDownBuffer[8] = false;
                GameClient.KeyDownBuffer[28] = false;
                GameClient.KeyDownBuffer[38] = false;
                return;
            case 0:
                GameClient.KeyDownBuffer[4] = false;
                GameClient.KeyDownBuffer[24] = false;
                GameClient.KeyDownBuffer[34] = false;
                return;
            case 2:
                GameClient.KeyDownBuffer[6] = false;
                GameClient.KeyDownBuffer[26] = false;
                GameClient.KeyDownBuffer[36] = false;
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// IsIdle returns the exact negation of this.
    /// </summary>
    public static bool HasActiveDialog()
    {
        return GameClient.OverlayDialog != null || GameClient.PendingDialog != null || GameClient.MessageBox.IsRunning;
    }

    /// <summary>
    /// Outside touch mode this is always true. In touch mode it follows HasFullAccess.
    /// </summary>
    public static bool CanUseFullFeatures()
    {
        return !GameClient.IsTouchMode || GameClient.HasFullAccess();
    }

    public static bool IsWaitingForServer()
    {
        return GameLauncher.DefaultChannel == 1 || GameLauncher.DefaultChannel == 5;
    }

    public static bool IsSpecialMode()
    {
        return GameLauncher.DefaultChannel == 3 || GameLauncher.DefaultChannel == 6;
    }

    /// <summary>
    /// Low graphics alone is enough. Otherwise it needs channel 4 with map type 2 or 6.
    /// </summary>
    public static bool IsInFrozenState()
    {
        return IsLowGraphics || (GameLauncher.DefaultChannel == 4 && (TileMap.MapType == 2 || TileMap.MapType == 6));
    }

    /// <summary>
    /// Reads only KeyDownBuffer, so the result follows keys that are down now. Any direction
    /// outside 0..3 returns false.
    /// </summary>
    public static bool CheckDirectionKey(int direction)
    {
        switch (direction)
        {
            case 1:
                if (GameClient.KeyDownBuffer[2] || GameClient.KeyDownBuffer[22] || GameClient.KeyDownBuffer[32])
                {
                    return true;
                }
                break;
            case 3:
                if (GameClient.KeyDownBuffer[8] || GameClient.KeyDownBuffer[28] || GameClient.KeyDownBuffer[38])
                {
                    return true;
                }
                break;
            case 0:
                if (GameClient.KeyDownBuffer[4] || GameClient.KeyDownBuffer[24] || GameClient.KeyDownBuffer[34])
                {
                    return true;
                }
                break;
            case 2:
                if (GameClient.KeyDownBuffer[6] || GameClient.KeyDownBuffer[26] || GameClient.KeyDownBuffer[36])
                {
                    return true;
                }
                break;
            default:
                return false;
        }
        return false;
    }

    /// <summary>
    /// The loop only compares indices, so it is true when either buffer has keyIndex set. An index
    /// outside 0..54 returns false rather than throwing.
    /// </summary>
    public static bool IsKeyPressed(int keyIndex)
    {
        for (int i = 0; i < GameClient.KeyDownBuffer.Length; i++)
        {
            if (i == keyIndex)
            {
                if (GameClient.KeyDownBuffer[i] || GameClient.KeyPressedBuffer[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike IsKeyPressed, this reads only KeyPressedBuffer and indexes it directly, so an index
    /// outside 0..54 throws.
    /// </summary>
    public static bool IsKeyBufferSet(int keyIndex)
    {
        return KeyPressedBuffer[keyIndex];
    }

    /// <summary>
    /// Odd slots 1–9 follow digits 1–9 (slots 21..29) plus 31..39, and slot 5 also follows fire
    /// (5). Slots 0 and 2 follow the soft keys. Slots 4 and 6 follow 42 and digit 0 (20, plus 43).
    /// Slots 8 and 10 follow '#' (11) and '*' (10). Slots 11–16 follow 46–51.
    /// </summary>
    public static bool IsSkillKeyPressed(int slot)
    {
        switch (slot)
        {
            case 1:
                if (GameClient.IsKeyPressed(21) || GameClient.IsKeyPressed(31))
                {
                    return true;
                }
                break;
            case 3:
                if (GameClient.IsKeyPressed(23) || GameClient.IsKeyPressed(33))
                {
                    return true;
                }
                break;
            case 5:
                if (GameClient.IsKeyPressed(5) || GameClient.IsKeyPressed(25) || GameClient.IsKeyPressed(35))
                {
                    return true;
                }
                break;
            case 7:
                if (GameClient.IsKeyPressed(27) || GameClient.IsKeyPressed(37))
                {
                    return true;
                }
                break;
            case 9:
                if (GameClient.IsKeyPressed(29) || GameClient.IsKeyPressed(39))
                {
                    return true;
                }
                break;
            case 0:
                if (GameClient.IsKeyPressed(12) || GameClient.IsKeyPressed(40))
                {
                    return true;
                }
                break;
            case 2:
                if (GameClient.IsKeyPressed(13) || GameClient.IsKeyPressed(41))
                {
                    return true;
                }
                break;
            case 4:
                if (GameClient.IsKeyPressed(42))
                {
                    return true;
                }
                break;
            case 6:
                if (GameClient.IsKeyPressed(20) || GameClient.IsKeyPressed(43))
                {
                    return true;
                }
                break;
            case 8:
                if (GameClient.IsKeyPressed(11) || GameClient.IsKeyPressed(44))
                {
                    return true;
                }
                break;
            case 10:
                if (GameClient.IsKeyPressed(10) || GameClient.IsKeyPressed(45))
                {
                    return true;
                }
                break;
            case 11:
                if (GameClient.IsKeyPressed(46))
                {
                    return true;
                }
                break;
            case 12:
                if (GameClient.IsKeyPressed(47))
                {
                    return true;
                }
                break;
            case 13:
                if (GameClient.IsKeyPressed(48))
                {
                    return true;
                }
                break;
            case 14:
                if (GameClient.IsKeyPressed(49))
                {
                    return true;
                }
                break;
            case 15:
                if (GameClient.IsKeyPressed(50))
                {
                    return true;
                }
                break;
            case 16:
                if (GameClient.IsKeyPressed(51))
                {
                    return true;
                }
                break;
            default:
                return false;
        }
        return false;
    }

    /// <summary>
    /// Releases the same slots IsSkillKeyPressed reads. Only slot 10 also clears its
    /// KeyPressedBuffer entries. Every ClearKeyDown call also drops IsPointerHeld and
    /// IsPointerPressed.
    /// </summary>
    public static void ResetKeyGroup(int slot)
    {
        switch (slot)
        {
            case 1:
                ClearKeyDown(21);
                ClearKeyDown(31);
                return;
            case 3:
                ClearKeyDown(23);
                ClearKeyDown(33);
                return;
            case 5:
                ClearKeyDown(5);
                ClearKeyDown(25);
                ClearKeyDown(35);
                return;
            case 7:
                ClearKeyDown(27);
                ClearKeyDown(37);
                return;
            case 9:
                ClearKeyDown(29);
                ClearKeyDown(39);
                return;
            case 0:
                ClearKeyDown(12);
                ClearKeyDown(40);
                return;
            case 2:
                ClearKeyDown(13);
                ClearKeyDown(41);
                return;
            case 4:
                ClearKeyDown(42);
                return;
            case 6:
                ClearKeyDown(20);
                ClearKeyDown(43);
                return;
            case 8:
                ClearKeyDown(11);
                ClearKeyDown(44);
                return;
            case 10:
                ClearKeyDown(10);
                ClearKeyDown(45);
                ClearKeyPressed(10);
                ClearKeyPressed(45);
                return;
            case 11:
                ClearKeyDown(46);
                return;
            case 12:
                ClearKeyDown(47);
                return;
            case 13:
                ClearKeyDown(48);
                return;
            case 14:
                ClearKeyDown(49);
                return;
            case 15:
                ClearKeyDown(50);
                return;
            case 16:
                ClearKeyDown(51);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// SetMessageBoxAlt, SetDefaultMessageBox and SetMessageBoxTarget all replace MessageBox,
    /// differing only in the sound they play.
    /// </summary>
    public static void SetMessageBoxAlt(MenuPanel messageBox)
    {
        GameClient.MessageBox = messageBox;
        AudioManager.PlaySfxShifted(1, AudioManager.MusicVolume);
    }

    /// <summary>
    /// Edges are inclusive. A width of 10 at x 0 accepts MouseX values 0 through 10, eleven
    /// positions in all.
    /// </summary>
    public static bool IsMouseInArea(int x, int y, int width, int height)
    {
        return GameClient.MouseX >= x && GameClient.MouseX <= x + width && GameClient.MouseY >= y && GameClient.MouseY <= y + height;
    }

    /// <summary>
    /// Tests where the press began rather than where the pointer is now.
    /// </summary>
    public static bool IsMouseInRect(int x, int y, int width, int height)
    {
        return MouseDownX >= x && MouseDownX <= x + width && MouseDownY >= y && MouseDownY <= y + height;
    }

    public static bool IsMouseHeldInArea(int x, int y, int width, int height)
    {
        return (GameClient.IsPointerPressed || GameClient.IsPointerHeld) && GameClient.IsMouseInArea(x, y, width, height);
    }

    /// <summary>
    /// True only during the single update in which OnDragStart registered a click.
    /// </summary>
    public static bool IsMouseDownInArea(int x, int y, int width, int height)
    {
        return GameClient.IsPointerClicked && GameClient.IsMouseInArea(x, y, width, height);
    }

    /// <summary>
    /// Marks a slot as down the way a tap on an on-screen key would. It leaves KeyPressedBuffer
    /// alone and marks the pointer as pressed but not held.
    /// </summary>
    public static void SetKeyPressed(int keyIndex)
    {
        GameClient.IsPointerHeld = false;
        GameClient.IsPointerPressed = true;
        GameClient.KeyDownBuffer[keyIndex] = true;
        return;
    }

    /// <summary>
    /// CreateChatButton and CreateButton make the same priced prompt.
    /// </summary>
    public static SelectionPanel CreateChatButton(string message, Unit target, bool isClosable, int price, int amount, string title, string confirmLabel)
    {
        SelectionPanel panel = new SelectionPanel();
        panel.ShowPricedPrompt(message, target, isClosable, price, amount, title, confirmLabel);
        return panel;
    }

    /// <summary>
    /// CreateMenuItem and CreateListItemAlt make the same text prompt.
    /// </summary>
    public static SelectionPanel CreateMenuItem(string message, Unit target, bool isClosable, string title)
    {
        SelectionPanel panel = new SelectionPanel();
        panel.ShowTextMessage(message, target, isClosable, title);
        return panel;
    }

    public static SelectionPanel CreateButton(string message, Unit target, bool isClosable, int price, int amount, string title, string confirmLabel)
    {
        SelectionPanel panel = new SelectionPanel();
        panel.ShowPricedPrompt(message, target, isClosable, price, amount, title, confirmLabel);
        return panel;
    }

    public static SelectionPanel CreateListItemAlt(string message, Unit target, bool isClosable, string title)
    {
        SelectionPanel panel = new SelectionPanel();
        panel.ShowTextMessage(message, target, isClosable, title);
        return panel;
    }

    public static void ShowConfirmDialog(string message, ObjectList commands, bool isClosable)
    {
        GameClient.ShowDialog(message, commands, isClosable);
    }

    /// <summary>
    /// Unlike the ShowDialog overload, the single command is added with PutItem.
    /// </summary>
    public static void ShowConfirmDialog(string message, Unit target, bool isClosable)
    {
        ObjectList items = new ObjectList();
        items.PutItem(target);
        GameClient.ShowDialog(message, items, isClosable);
        return;
    }

    /// <summary>
    /// CreateStartList and CreateMultiListItem build the same list with no target.
    /// </summary>
    public static SelectionPanel CreateStartList(string[] entries, string title, short listId)
    {
        SelectionPanel panel = new SelectionPanel();
        panel.ShowStartList(entries, title, listId, null, "");
        return panel;
    }

    public static SelectionPanel CreateMultiListItem(string[] entries, string title, short listId)
    {
        SelectionPanel panel = new SelectionPanel();
        panel.ShowStartList(entries, title, listId, null, "");
        return panel;
    }

    /// <summary>
    /// This overload passes list id 0 and attaches the target instead.
    /// </summary>
    public static SelectionPanel CreateStartList(string[] entries, string title, Unit target)
    {
        SelectionPanel panel = new SelectionPanel();
        panel.ShowStartList(entries, title, 0, target, "");
        return panel;
    }

    public static MatchTableView CreateTextBox(ObjectList items)
    {
        MatchTableView view = new MatchTableView();
        view.OpenMatchPageEighteenth(items);
        return view;
    }

    public static GameClient GetInstance()
    {
        return Instance;
    }

    public void HandleCallback(int actionId, object data)
    {
        return;
    }

    // The special-event handler has already set GameScreen.OverlayHook from the event, which is all
    // the client shows of an event; the notices need nothing more here.
    public void OnEventStarted()
    {
    }

    public void OnEventNotice()
    {
    }

    public void OnEventFinished()
    {
    }

    /// <summary>
    /// A stored -1 is treated as absent and falls back to quality 1.
    /// </summary>
    public static void LoadGraphicsQuality()
    {
        int num = DialogService.LoadInt("RMS_Graphics_PC");
        GameClient.GraphicsQuality = ((num == -1) ? 1 : num);
        return;
    }

    /// <summary>
    /// The storage key is the machine name followed by a label string, so each machine keeps its
    /// own value. A failed read leaves GraphicsQuality unchanged.
    /// </summary>
    public static void LoadServerConfig()
    {
        sbyte[] array = GameLauncher.LoadBridgeBytes(System.Environment.MachineName + Strings.LowGraphicsLabel);
        if (array != null)
        {
            try
            {
                AssetReader reader = new AssetReader(new BytePayload(array));
                GameClient.GraphicsQuality = reader.ReadIndex();
                reader.Close();
            }
            catch (Exception ex)
            {
            }
        }
        return;
    }

    public static void NoOp()
    {
        return;
    }

    /// <summary>
    /// Stores GraphicsQuality where LoadServerConfig reads it back on the next start.
    /// </summary>
    public static void SaveGraphicsQuality()
    {
        try
        {
            DataHolder holder = new DataHolder();
            SyncedValueWriter writer = new SyncedValueWriter(holder);
            writer.SetIntValue(GameClient.GraphicsQuality);
            GameLauncher.StoreNativeBytes(System.Environment.MachineName + Strings.LowGraphicsLabel, holder.Data);
            writer.Flush();
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Drops this frame's pointer press, click and release, so no later handler acts on the same
    /// touch.
    /// </summary>
    public static void ResetPointer()
    {
        GameClient.IsPointerPressed = false;
        GameClient.IsPointerClicked = false;
        GameClient.IsPointerReleased = false;
    }

    /// <summary>
    /// While a text field has focus, letters are typed text: true skips the key buffers, so they
    /// do not also fire the R/T/Y/U/I slot aliases.
    /// </summary>
    public bool PressLetterKeys(int keyCode)
    {
        return TextInputField.ActiveField != null && TextInputField.ActiveField.GetFocusedValue() && ((keyCode >= 65 && keyCode <= 90) || (keyCode >= 97 && keyCode <= 122));
    }

    /// <summary>
    /// Releases the slot aliases HandleKeyDown sets for R, T, Y, U and I. Like the digits they
    /// stand for, only KeyDownBuffer is cleared.
    /// </summary>
    public void ReleaseLetterKeys(int keyCode)
    {
        switch (keyCode)
        {
            case 114:
            case 82:
                KeyDownBuffer[21] = false;
                return;
            case 116:
            case 84:
                KeyDownBuffer[23] = false;
                return;
            case 121:
            case 89:
                KeyDownBuffer[25] = false;
                return;
            case 117:
            case 85:
                KeyDownBuffer[27] = false;
                return;
            case 105:
            case 73:
                KeyDownBuffer[29] = false;
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Clears all three buffers and the pointer flags, leaving IsDragging false so the next press
    /// starts fresh.
    /// </summary>
    public static void ResetInputState()
    {
        GameClient.ClearKeyDownBuffer();
        GameClient.ClearKeyHeldBuffer();
        GameClient.ClearKeyPressedBuffer();
        GameClient.IsPointerClicked = false;
        GameClient.IsDragging = false;
        GameClient.IsPointerReleased = false;
        GameClient.IsPointerPressed = false;
        return;
    }

    /// <summary>
    /// Unlike ResetInputState, this leaves IsDragging and IsPointerReleased true. Later moves go
    /// straight to the PageCache path, and the next OnDragStart cannot register a click.
    /// </summary>
    public static void ResetAllInput()
    {
        ClearKeyDownBuffer();
        ClearKeyPressedBuffer();
        ClearKeyHeldBuffer();
        IsPointerClicked = false;
        IsDragging = true;
        IsPointerReleased = true;
        IsPointerPressed = false;
    }

    /// <summary>
    /// Every buffer-clear method also drops IsPointerHeld and IsPointerPressed, so clearing keys
    /// also cancels any pointer hold.
    /// </summary>
    public static void ClearKeyDownBuffer()
    {
        GameClient.IsPointerHeld = false;
        GameClient.IsPointerPressed = false;
        for (int i = 0; i < GameClient.KeyDownBuffer.Length; i++)
        {
            GameClient.KeyDownBuffer[i] = false;
        }
        return;
    }

    public static void ClearKeyDown(int keyIndex)
    {
        IsPointerHeld = false;
        IsPointerPressed = false;
        KeyDownBuffer[keyIndex] = false;
    }

    public static void ClearKeyHeldBuffer()
    {
        GameClient.IsPointerHeld = false;
        GameClient.IsPointerPressed = false;
        for (int i = 0; i < GameClient.KeyHeldBuffer.Length; i++)
        {
            GameClient.KeyHeldBuffer[i] = false;
        }
        return;
    }

    public static void ClearKeyPressedBuffer()
    {
        IsPointerHeld = false;
        IsPointerPressed = false;
        for (int i = 0; i < KeyPressedBuffer.Length; i++)
        {
            KeyPressedBuffer[i] = false;
        }
    }

    /// <summary>
    /// Both buffers have 55 entries, so one loop covers both.
    /// </summary>
    public static bool HasAnyKeyPressed()
    {
        for (int i = 0; i < GameClient.KeyDownBuffer.Length; i++)
        {
            if (GameClient.KeyDownBuffer[i] || GameClient.KeyPressedBuffer[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// ClearOverlayState and ClearDialogs do the same work: they close both dialog layers, drop
    /// buffered keys and pointer hold, and reset the screen's timers.
    /// </summary>
    public static void ClearOverlayState()
    {
        GameClient.OverlayDialog = null;
        GameClient.PendingDialog = null;
        GameClient.ClearKeyDownBuffer();
        GameClient.ClearKeyPressedBuffer();
        if (GameClient.CurrentScreen != null)
        {
            GameClient.CurrentScreen.ClearTimers();
        }
        return;
    }

    public static void ClearDialogs()
    {
        OverlayDialog = null;
        PendingDialog = null;
        ClearKeyDownBuffer();
        ClearKeyPressedBuffer();
        if (CurrentScreen != null)
        {
            CurrentScreen.ClearTimers();
        }
    }

    /// <summary>
    /// Closes only the overlay and leaves PendingDialog in place.
    /// </summary>
    public static void CloseOverlay()
    {
        OverlayDialog = null;
        ClearKeyDownBuffer();
        ClearKeyPressedBuffer();
        if (CurrentScreen != null)
        {
            CurrentScreen.ClearTimers();
        }
    }

    /// <summary>
    /// Attaches command handler 7 to the main session, starts a background connect, and empties
    /// PendingServerAddress so no stale address becomes the next notice text.
    /// </summary>
    public static void ConnectToServer()
    {
        GameClient.SuppressDisconnectNotice = false;
        GameSession.GetSessionInstance().AttachListener(ClientCommandHandler.GetHandler7());
        string host = GameLauncher.ServerHost;
        int port = GameLauncher.ServerPort;
        GameSession.GetSessionInstance().ConnectInBackground(host, port);
        GameClient.PendingServerAddress = "";
        return;
    }

    /// <summary>
    /// Same connect as ConnectToServer, but it turns on SuppressDisconnectNotice and leaves
    /// PendingServerAddress as it is.
    /// </summary>
    public static void ConnectToDefaultServer()
    {
        GameClient.SuppressDisconnectNotice = true;
        GameSession.GetSessionInstance().AttachListener(ClientCommandHandler.GetHandler7());
        string host = GameLauncher.ServerHost;
        int port = GameLauncher.ServerPort;
        GameSession.GetSessionInstance().ConnectInBackground(host, port);
        return;
    }

    public static bool IsIdle()
    {
        return !GameClient.MessageBox.IsRunning && GameClient.OverlayDialog == null && GameClient.PendingDialog == null;
    }

    public static void SetDefaultMessageBox(MenuPanel messageBox)
    {
        GameClient.MessageBox = messageBox;
        AudioManager.PlayEffectSlotShifted(1, AudioManager.MusicVolume);
        return;
    }

    public static void SetMessageBoxTarget(MenuPanel messageBox)
    {
        GameClient.MessageBox = messageBox;
        AudioManager.PlayEffectBounded(0, AudioManager.MusicVolume);
        return;
    }

    public static void ClearKeyPressed(int keyIndex)
    {
        GameClient.IsPointerHeld = false;
        GameClient.IsPointerPressed = false;
        GameClient.KeyPressedBuffer[keyIndex] = false;
        return;
    }

    /// <summary>
    /// HasFullAccess and IsRestricted compute the same condition.
    /// </summary>
    public static bool HasFullAccess()
    {
        return TextInputField.AcceptCharacters || GameLauncher.PageReady || GameScreen.IsLevelComplete;
    }

    public static bool IsRestricted()
    {
        return TextInputField.AcceptCharacters || GameLauncher.PageReady || GameScreen.IsLevelComplete;
    }

    public static bool IsExtendedChannel()
    {
        return GameLauncher.DefaultChannel == 4 || GameLauncher.DefaultChannel == 5 || GameLauncher.DefaultChannel == 6;
    }

    /// <summary>
    /// The same hour that GetGameClock shows, returned as a number from 0 to 23.
    /// </summary>
    public static int GetServerHour()
    {
        return (int)((RuntimeUtils.UnixTimeMilliseconds() / 1000L / 60L / 60L + 7L) % 24L);
    }

    /// <summary>
    /// The key-release entry point. Zeroing LastTypedKey here means a later key that
    /// ForwardCursorDrag does not record cannot fire a stale R/T/Y/U/I alias.
    /// </summary>
    public override void ForwardMouseWheel(int keyCode)
    {
        if (TextInputField.AcceptCharacters)
        {
            LastTypedKey = 0;
        }
        this.OnKeyUp(keyCode);
    }

    /// <summary>
    /// Directions and fire clear both buffers. Digits, '*', '#' and the soft keys clear only
    /// KeyDownBuffer, so after pressing and releasing '5', IsKeyPressed(25) stays true until
    /// something clears KeyPressedBuffer, such as OnDragStart or ClearOverlayState.
    /// </summary>
    public void OnKeyUp(int keyCode)
    {
        this.ReleaseLetterKeys(keyCode);
        switch (keyCode)
        {
            case -1:
                KeyDownBuffer[2] = false;
                KeyPressedBuffer[2] = false;
                return;
            case -2:
                KeyDownBuffer[8] = false;
                KeyPressedBuffer[8] = false;
                return;
            case -3:
                KeyDownBuffer[4] = false;
                KeyPressedBuffer[4] = false;
                return;
            case -4:
                KeyDownBuffer[6] = false;
                KeyPressedBuffer[6] = false;
                return;
            case -5:
            case 10:
                KeyDownBuffer[5] = false;
                KeyPressedBuffer[5] = false;
                return;
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
                KeyDownBuffer[keyCode - 28] = false;
                return;
            case 42:
                KeyDownBuffer[10] = false;
                return;
            case 35:
                KeyDownBuffer[11] = false;
                return;
            case -6:
                KeyDownBuffer[12] = false;
                return;
            case -7:
                KeyDownBuffer[13] = false;
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Translating by the negative of the current offset returns the origin to (0,0). The clip then
    /// covers the whole scaled screen again.
    /// </summary>
    public static void ResetCanvasTransform(CustomGuiRenderer canvas)
    {
        canvas.AddOffsetToggle(-canvas.GetOffsetIndex(), -canvas.GetOffsetY());
        canvas.SetClipRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
    }

    /// <summary>
    /// Replaces CurrentScreen with a new auction screen each time it is called.
    /// </summary>
    private void OpenAuctionScreen()
    {
        auctionScreen = new AuctionScreen();
        CurrentScreen = auctionScreen;
    }

    /// <summary>
    /// ComputeLayout must run before TextStyle.PanelLeft is read. The tab order is fixed, and
    /// outside touch mode a sixth tab is added that needs MainGameScreen to exist already.
    /// </summary>
    public static void BuildMainMenu()
    {
        new TextStyle().ComputeLayout();
        MainMenuTabs = new TabScreen(TextStyle.PanelLeft, 0);
        ObjectList tabs = new ObjectList();
        CombatMenu = new CombatScreen(Strings.InventoryLabel, Actor.EventList, 0, TextStyle.PanelLeft);
        CombatMenu.CreateControls();
        tabs.PushBack(CombatMenu);
        ItemGridMenu itemGrid = new ItemGridMenu(Strings.ItemsCaption);
        tabs.PushBack(itemGrid);
        BackgroundSelectPanel backgroundPanel = new BackgroundSelectPanel(Strings.InfoSectionTitle);
        tabs.PushBack(backgroundPanel);
        Clock clock = new Clock(Strings.SkillsTabTitle);
        tabs.PushBack(clock);
        ItemListScreen2 itemList = new ItemListScreen2(Strings.QuestsTabTitle);
        tabs.PushBack(itemList);
        if (!IsTouchMode)
        {
            InventoryPanel2 inventory = new InventoryPanel2(Strings.MainMenuTitle, MainGameScreen.BuildMainMenu2());
            tabs.PushBack(inventory);
        }
        MainMenuTabs.BindTabListFirstAlt(tabs);
    }

    /// <summary>
    /// Keeps at most 40 lines by dropping the oldest, which matches the two 20-line columns
    /// ForwardScaleNotify draws.
    /// </summary>
    public static void AddChatMessage(string line)
    {
        ChatHistory.PushBack(line);
        if (ChatHistory.CountNullSafe() > 40)
        {
            ChatHistory.DeleteSlot(0);
        }
    }

    // The hidden text passed in is not decoded here: an empty string is returned.
    public static string DecodeString(sbyte[] data) { return ""; }

    /// <summary>
    /// Uses the device's local hour, not the UTC+7 clock. Hours 18 through 5 count as night: 17
    /// gives DayMode, while 18 and 5 give NightMode.
    /// </summary>
    public static sbyte GetDayNightMode()
    {
        sbyte b = GameClient.DayMode;
        int num = DateTime.Now.Hour;
        if (num >= 18 || num < 6)
        {
            b = GameClient.NightMode;
        }
        return b;
    }
}
