/*
 * A loading and connecting screen that keeps its progress counters and state code in static
 * fields, so callers can update it through the SetProgress* and SetStatus* methods without holding
 * an instance. The constructor either shows a three-way zoom choice or starts a connection, sets
 * the connecting message and loads the first image set. Initialize turns CurrentProgress and
 * MaxProgress into a bar width, retries the connection once after more than 15 seconds in state 0,
 * and starts the game in state 3 once the image queue is empty. UpdateSlots handles clicks on the
 * zoom boxes, or retries from the waiting state. Render2 draws the background, tiled strips and
 * logo, then either the zoom prompt or the status line with the progress bar. The Refresh* methods
 * replace the whole image set, and the Show* methods pass writer-filled data to
 * TrigLookup.WriteFileSafeG.
 */
using System;

public class LobbyPanel : GameState {
    /// <summary>
    /// Shared by every instance. Each SetProgress* method replaces it only when its max argument
    /// passes that method's threshold, and Initialize divides by it only when it is above zero.
    /// </summary>
    public static int MaxProgress;
    /// <summary>
    /// Progress numerator, written without checks by every SetProgress* method and shown with
    /// MaxProgress in Render2 as "current / max".
    /// </summary>
    public static int CurrentProgress;
    /// <summary>
    /// State code. The setters write values from 0 to 8, but only 0 to 3 have named constants.
    /// Initialize acts on 0 and 3, UpdateSlots on 1, and Render2 draws the bar on 2 or 3; the other
    /// values show only the status line.
    /// </summary>
    public static sbyte CurrentState = 0;
    /// <summary>
    /// Bar width in pixels, 122 after construction. It caps barFillWidth and limits the ship offset
    /// to barWidth - 12.
    /// </summary>
    private int barWidth;
    /// <summary>
    /// Horizontal anchor of the bar, set to ViewportWidth in the constructor; the bar back is drawn
    /// 61 pixels left of it.
    /// </summary>
    private int PositionX;
    /// <summary>
    /// Vertical anchor for the status text, the bar and the zoom boxes. Every hit box in
    /// UpdateSlots and every rectangle in Render2 is an offset from this value, so the two methods
    /// stay aligned only while they use the same offsets.
    /// </summary>
    private int PositionY;
    private int failedStateCode;
    /// <summary>
    /// Time of the last connection attempt. Initialize subtracts it from GameClient.LastServerTime
    /// and divides by 1000 to get whole seconds for the 15-second timeout.
    /// </summary>
    private long lastConnectTime;
    public const sbyte StateIdle = 0;
    public const sbyte StateWaiting = 1;
    public const sbyte StateActive = 2;
    public const sbyte StateDone = 3;
    /// <summary>
    /// Drawn near a fifth of the screen height when not null. Each Refresh* method picks it by
    /// GameClient.ServerRegion.
    /// </summary>
    private LoadedImage logoImage;
    /// <summary>
    /// The two strip images are tiled across the whole width in Render2, the upper row around
    /// ViewportHeight and the lower row beneath it.
    /// </summary>
    private LoadedImage lowerStripImage;
    private LoadedImage upperStripImage;
    /// <summary>
    /// Bar background and fill. The fill is cropped to barFillWidth pixels wide and 16 high, so it
    /// grows from the left edge of the bar.
    /// </summary>
    private LoadedImage barBackImage;
    private LoadedImage barFillImage;
    /// <summary>
    /// Marker drawn along the bar at the fill edge. Render2 clamps it to between 10 and barWidth -
    /// 12 pixels from the bar start.
    /// </summary>
    private LoadedImage shipImage;
    /// <summary>
    /// Drawn by Render2 as the status line whenever the zoom prompt is hidden; every SetStatus*
    /// method overwrites it with no other effect.
    /// </summary>
    public static string StatusMessage = string.Empty;
    /// <summary>
    /// Strip tile sizes, measured from the strip pictures by each Refresh* method. Render2 divides
    /// the scaled width by both widths, so neither may be zero when it draws.
    /// </summary>
    private int upperStripWidth;
    private int lowerStripWidth;
    private int upperStripHeight;
    private int lowerStripHeight;
    /// <summary>
    /// When true the screen shows the zoom choice. Initialize then returns at once, UpdateSlots
    /// tests the three boxes instead of calling the base, and Render2 draws the prompt in place of
    /// the status line and bar.
    /// </summary>
    private bool showZoomPrompt;

    /// <summary>
    /// Shows the zoom prompt while restarting the connection. The GetSession session is
    /// disconnected before ConnectToDefaultServer, and the login mode is sent only after the new
    /// connection has been requested. lastConnectTime is not reset, and Initialize does nothing
    /// while the prompt is up.
    /// </summary>
    public void EnableFirstTabPanel() {
        showZoomPrompt = true;
        GameSession.GetSession().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Records progress and selects state 2, so Render2 draws the bar. A max of 0 is stored, and
    /// Initialize then leaves barFillWidth at its previous value. A negative max keeps the earlier
    /// maximum.
    /// </summary>
    public static void SetProgressStateTwo(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 2;
    }

    /// <summary>
    /// Same sequence as EnableFirstTabPanel, but it disconnects the session returned by
    /// GetSessionC.
    /// </summary>
    public void EnableSecondTabPanel() {
        showZoomPrompt = true;
        GameSession.GetSessionC().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Replaces all six images and measures both strips again. ServerRegion 1 takes the first logo
    /// and every other region the second. The strip measurements read the Picture of the strip
    /// images loaded just above, so those assignments must come first.
    /// </summary>
    public void RefreshFriendInviteButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadMapErrorImage("Make friend invitation");
        } else {
            logoImage = LoadedImage.LoadMapErrorImage("owned");
        }
        barBackImage = LoadedImage.LoadPartyImage("Mức độ hoàn thành");
        barFillImage = LoadedImage.LoadImageFromText(string.Empty);
        shipImage = LoadedImage.LoadCachedImage("/interface/bordernoti.png");
        lowerStripImage = LoadedImage.TryLoadPlainImage7("\n");
        upperStripImage = LoadedImage.TryLoadPlainImage5("Nhập số lượng bạn muốn giao dịch.");
        upperStripWidth = LoadedImage.MeasureWidthInCells2(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells8(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells7(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells9(lowerStripImage.Picture);
    }

    /// <summary>
    /// Replaces the status line. Like every other SetStatus* method, it takes effect at the next
    /// Render2 only while the prompt is hidden.
    /// </summary>
    public static void SetStatusMessage(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Selects state 0, the connecting state that Initialize watches for its 15-second timeout. Any
    /// max of 0 or more replaces MaxProgress.
    /// </summary>
    public static void SetProgressStateZero(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 0;
    }

    /// <summary>
    /// Same effect as SetProgressStateTwo: state 2 with the bar shown, and max replaced when it is
    /// 0 or more.
    /// </summary>
    public static void SetProgressAndOpenBuy(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 2;
    }

    /// <summary>
    /// Swaps the whole image set in the same way as RefreshFriendInviteButtons, choosing the logo
    /// by whether ServerRegion is 1.
    /// </summary>
    public void RefreshWearFlagButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadImageFromText(".png");
        } else {
            logoImage = LoadedImage.LoadPartyImage("Wear flag");
        }
        barBackImage = LoadedImage.LoadMapErrorImage("add item ");
        barFillImage = LoadedImage.LoadPartyImage("/bg/sea4.png");
        shipImage = LoadedImage.LoadIngredientImage("R");
        lowerStripImage = LoadedImage.TryLoadPlainImage2(string.Empty);
        upperStripImage = LoadedImage.TryLoadPlainImage6("Chuyển Cường Hóa");
        upperStripWidth = LoadedImage.MeasureWidthInCells5(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells2(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells2(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells4(lowerStripImage.Picture);
    }

    /// <summary>
    /// Same effect as SetStatusMessage.
    /// </summary>
    public static void SetStatusText(string text) {
        StatusMessage = text;
    }

    public static void SetStatusLabel(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Selects state 6. None of Initialize, UpdateSlots or Render2 tests this value, so only the
    /// status line is drawn. Here max must be at least 1; with max 0 the earlier MaxProgress is
    /// kept.
    /// </summary>
    public static void SetProgressStateSix(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 6;
    }

    /// <summary>
    /// Hides the prompt and restarts the connection through GetSessionB. With the prompt hidden,
    /// Initialize resumes its timeout and fill work.
    /// </summary>
    public void DisableFirstTabPanel() {
        showZoomPrompt = false;
        GameSession.GetSessionB().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Same body as EnableFirstTabPanel.
    /// </summary>
    public void EnableFirstTabWithInvite() {
        showZoomPrompt = true;
        GameSession.GetSession().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Same effect as SetStatusMessage.
    /// </summary>
    public static void SetStatusNote(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// State 6 like SetProgressStateSix, except that a max of 0 is stored.
    /// </summary>
    public static void SetProgressAndShowResult(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 6;
    }

    /// <summary>
    /// Fills a new DataHolder through a SyncedValueWriter, passes holder.GetData() to
    /// TrigLookup.WriteFileSafeG under the given key, and then calls Clear on the writer. The data
    /// is read before Clear runs. Any exception is caught and dropped, so a failed write gives the
    /// caller no signal. Every Show* method follows this pattern and differs only in its strings
    /// and final writer call.
    /// </summary>
    public void ShowMaxGetPrompt() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("%");
            TrigLookup.WriteFileSafeG("How many you want to get ", holder.GetData());
            writer.Clear();
        } catch (Exception) { }
    }

    /// <summary>
    /// Same write pattern, ending with Flush instead of Clear.
    /// </summary>
    public void ShowBlacklistVersion() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Danh sách đen");
            TrigLookup.WriteFileSafeG("1.2.9", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    /// <summary>
    /// Hides the prompt and calls ResetAfterConnectFailure instead of Disconnect on
    /// GetSessionInstance before it reconnects.
    /// </summary>
    public void DisableSecondTabPanel() {
        showZoomPrompt = false;
        GameSession.GetSessionInstance().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Same write pattern with empty writer text, ending with Clear.
    /// </summary>
    public void ShowOutfitList() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("");
            TrigLookup.WriteFileSafeG("Trang phục", holder.GetData());
            writer.Clear();
        } catch (Exception) { }
    }

    /// <summary>
    /// State 4, which nothing in this class tests; max is stored only when it is at least 1.
    /// </summary>
    public static void SetProgressStateFour(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 4;
    }

    /// <summary>
    /// Same effect as SetStatusMessage.
    /// </summary>
    public static void SetTitleText(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Write pattern with an empty key, ending with ClearPending.
    /// </summary>
    public void ShowGameSpeedReset() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Đã lựa chọn tốc độ game về bình thường");
            TrigLookup.WriteFileSafeG(string.Empty, holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    /// <summary>
    /// Image swap keyed on ServerRegion 0 instead of 1, so region 1 and every other region take the
    /// second logo.
    /// </summary>
    public void RefreshQuickButtons() {
        if (GameClient.ServerRegion == 0) {
            logoImage = LoadedImage.LoadEquipmentImage("/point/quick_");
        } else {
            logoImage = LoadedImage.LoadPartyImage("/interface/starmatch.png");
        }
        barBackImage = LoadedImage.LoadCachedImage("/interface/button");
        barFillImage = LoadedImage.LoadEquipmentImage(" valueBaoHiem = ");
        shipImage = LoadedImage.LoadCachedImage(" / 1 ");
        lowerStripImage = LoadedImage.TryLoadPlainImage5("/interface/4_tren_");
        upperStripImage = LoadedImage.TryLoadPlainImage4("T");
        upperStripWidth = LoadedImage.MeasureWidthInCells6(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells7(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells3(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells7(lowerStripImage.Picture);
    }

    /// <summary>
    /// Same effect as SetStatusMessage.
    /// </summary>
    public static void SetStatusHelp(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Shows the prompt and resets the GetSessionC session through ResetAfterConnectFailure before
    /// it reconnects.
    /// </summary>
    public void EnableSecondTabWithList() {
        showZoomPrompt = true;
        GameSession.GetSessionC().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// State 2 with the bar shown. It differs from SetProgressStateTwo only in requiring a max of
    /// at least 1.
    /// </summary>
    public static void SetProgressAndOpenTrade(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 2;
    }

    /// <summary>
    /// Write pattern ending with ClearPending; exceptions are dropped.
    /// </summary>
    public void ShowHealValue() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Chức năng đang xây dựng");
            TrigLookup.WriteFileSafeG("Heal value: ", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    /// <summary>
    /// Image swap with the logo chosen by ServerRegion 1. Each of the four strip dimensions comes
    /// from its own measuring method.
    /// </summary>
    public void RefreshPotentialButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadSkyImage("+");
        } else {
            logoImage = LoadedImage.LoadCachedImage(".");
        }
        barBackImage = LoadedImage.LoadSkyImage(".png");
        barFillImage = LoadedImage.LoadEquipmentImage("k");
        shipImage = LoadedImage.LoadEquipmentImage("-");
        lowerStripImage = LoadedImage.TryLoadPlainImage2("Potential Points");
        upperStripImage = LoadedImage.TryLoadPlainImage3("Sẵn sàng");
        upperStripWidth = LoadedImage.MeasureWidthInCells7(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells3(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells6(lowerStripImage.Picture);
    }

    /// <summary>
    /// Hides the prompt and disconnects GetSession; same body as DisableFirstTabGuild.
    /// </summary>
    public void DisableFirstTabSocial() {
        showZoomPrompt = false;
        GameSession.GetSession().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Write pattern with empty writer text, ending with ClearPending.
    /// </summary>
    public void ShowBackgroundImage() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("");
            TrigLookup.WriteFileSafeG("/bg/b150.png", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    /// <summary>
    /// Hides the prompt and disconnects GetSessionInstance; same body as DisableFirstTabFriends,
    /// DisableSocialPanel and DisableThirdTabInventory.
    /// </summary>
    public void DisableFirstTabLocal() {
        showZoomPrompt = false;
        GameSession.GetSessionInstance().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Returns to state 0, where Initialize again checks the time since lastConnectTime. A max is
    /// stored only when it is at least 1.
    /// </summary>
    public static void ResetProgressAndMarkIdle(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 0;
    }

    /// <summary>
    /// Write pattern with single-space text and an empty key.
    /// </summary>
    public void ShowEmptyDecoration() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText(" ");
            TrigLookup.WriteFileSafeG(string.Empty, holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    /// <summary>
    /// Hides the prompt, runs ResetAfterConnectFailure on GetSessionC, then reconnects and sends
    /// the login mode.
    /// </summary>
    public void DisableThirdTabPanel() {
        showZoomPrompt = false;
        GameSession.GetSessionC().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Hides the prompt, runs ResetAfterConnectFailure on GetSession, then reconnects and sends the
    /// login mode.
    /// </summary>
    public void DisableSecondTabSocial() {
        showZoomPrompt = false;
        GameSession.GetSession().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Same effect as SetStatusMessage.
    /// </summary>
    public static void SetStatusCaption(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Write pattern ending with Flush.
    /// </summary>
    public void ShowFriendChoice() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Eva");
            TrigLookup.WriteFileSafeG("Hãy chọn cho tôi một người bạn nào", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    public static void SetStatusTitle(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Puts the screen in StateWaiting without changing the status text. From there UpdateSlots
    /// retries as soon as GameClient.IsRequestDeferred is true. A max is stored only when it is at
    /// least 1.
    /// </summary>
    public static void SetProgressStateOne(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 1;
    }

    public static void SetStatusBanner(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Shows the prompt and disconnects GetSessionB before it reconnects.
    /// </summary>
    public void EnableFirstTabInventory() {
        showZoomPrompt = true;
        GameSession.GetSessionB().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public static void SetStatusHint(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Same body as DisableFirstTabLocal.
    /// </summary>
    public void DisableFirstTabFriends() {
        showZoomPrompt = false;
        GameSession.GetSessionInstance().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public static void SetStatusDetail(string text) {
        StatusMessage = text;
    }

    public static void SetStatusSubtitle(string text) {
        StatusMessage = text;
    }

    public static void SetStatusFooter(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// State 2 with max replaced when it is 0 or more; same effect as SetProgressStateTwo.
    /// </summary>
    public static void SetProgressAndShowBar(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 2;
    }

    /// <summary>
    /// Image swap with the logo chosen by ServerRegion 1. Like every Refresh* method, it overwrites
    /// all six images, so nothing from the previous set is kept.
    /// </summary>
    public void RefreshErrorDialog() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadClosetabImage("NULL POINTER EXCEPTION AT Image __createImage ");
        } else {
            logoImage = LoadedImage.LoadPartyImage("/interface/0_demo1.png");
        }
        barBackImage = LoadedImage.LoadCachedImage("Destroy");
        barFillImage = LoadedImage.LoadImageFromText("Auto Siêu Boss");
        shipImage = LoadedImage.LoadPartyImage("Bạn muốn thoát game và trở về màn hình đăng nhập?");
        lowerStripImage = LoadedImage.TryLoadPlainImage4(" ");
        upperStripImage = LoadedImage.TryLoadPlainImage3(">");
        upperStripWidth = LoadedImage.MeasureWidthInCells2(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells4(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells5(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells(lowerStripImage.Picture);
    }

    /// <summary>
    /// Write pattern ending with ClearPending.
    /// </summary>
    public void ShowActiveSkill() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText(" (sub)");
            TrigLookup.WriteFileSafeG("Active skill", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    public void DisableSocialPanel() {
        showZoomPrompt = false;
        GameSession.GetSessionInstance().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Write pattern ending with Flush.
    /// </summary>
    public void ShowWaitingTrade() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Waiting for trade");
            TrigLookup.WriteFileSafeG("Hải Tặc Black", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    /// <summary>
    /// State 5, which nothing in this class tests; max is stored only when it is at least 1.
    /// </summary>
    public static void SetProgressStateFive(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 5;
    }

    public static void SetStatusPlayer(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Write pattern ending with Flush.
    /// </summary>
    public void ShowLuffySkills() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Luffy 2");
            TrigLookup.WriteFileSafeG("This part will show everything about your skills", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    /// <summary>
    /// Write pattern ending with ClearPending.
    /// </summary>
    public void ShowIndexRuby() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("--- Index ---");
            TrigLookup.WriteFileSafeG("Ruby: ", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    /// <summary>
    /// Write pattern ending with ClearPending.
    /// </summary>
    public void ShowChatHint() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Muốn trò chuyện với những người xung quanh thì bạn hãy chạm vào đây");
            TrigLookup.WriteFileSafeG("Giant", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    public static void SetStatusGiant(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Hides the prompt and runs ResetAfterConnectFailure on GetSessionB before it reconnects.
    /// </summary>
    public void DisableSecondTabInventory() {
        showZoomPrompt = false;
        GameSession.GetSessionB().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Shows the prompt and disconnects GetSessionInstance before it reconnects.
    /// </summary>
    public void EnableThirdTabPanel() {
        showZoomPrompt = true;
        GameSession.GetSessionInstance().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Write pattern ending with ClearPending.
    /// </summary>
    public void ShowChefWeaponPrompt() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("connect HTTP URL = ");
            TrigLookup.WriteFileSafeG("You don't think chefs are special ?...huh.. Just take a look at my weapon.", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    public static void SetStatusWeapon(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Write pattern with an empty key, ending with Clear.
    /// </summary>
    public void ShowFlagPrompt() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Cờ hiệu: ");
            TrigLookup.WriteFileSafeG(string.Empty, holder.GetData());
            writer.Clear();
        } catch (Exception) { }
    }

    /// <summary>
    /// Write pattern with an empty key, ending with Flush.
    /// </summary>
    public void ShowNewlineNotice() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("\n");
            TrigLookup.WriteFileSafeG(string.Empty, holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    /// <summary>
    /// Hides the prompt and disconnects GetSessionB; DisableWorldTab and DisableInventoryTab have
    /// the same body.
    /// </summary>
    public void DisableSecondTabLobby() {
        showZoomPrompt = false;
        GameSession.GetSessionB().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Called by UpdateSlots and Initialize right after GameClient.Instance.InitializeGame. It uses
    /// the same write pattern, ends with ClearPending and does not let exceptions escape, so the
    /// callers continue after it.
    /// </summary>
    public void ShowMainLoadImage() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("1.2.9");
            TrigLookup.WriteFileSafeG("Main_Load_Image_Android_OK", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    /// <summary>
    /// Same effect as SetStatusMessage.
    /// </summary>
    public static void SetStatusLoad(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// State 5 with a max of 0 or more stored.
    /// </summary>
    public static void SetProgressStateFiveBeta(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 5;
    }

    /// <summary>
    /// Write pattern with empty writer text, ending with Clear.
    /// </summary>
    public void ShowWeaponFashion() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("");
            TrigLookup.WriteFileSafeG("vũ khí thời trang", holder.GetData());
            writer.Clear();
        } catch (Exception) { }
    }

    /// <summary>
    /// Write pattern with an empty key, ending with Flush.
    /// </summary>
    public void ShowSkillData() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("dataeff_SKILL");
            TrigLookup.WriteFileSafeG(string.Empty, holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    /// <summary>
    /// Image swap in which both strip widths come from MeasureDepthInCells.
    /// </summary>
    public void RefreshPkModeButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadHintImage(".");
        } else {
            logoImage = LoadedImage.LoadEquipmentImage("");
        }
        barBackImage = LoadedImage.LoadEquipmentImage(" ");
        barFillImage = LoadedImage.LoadClosetabImage(string.Empty);
        shipImage = LoadedImage.LoadCachedImage(" ");
        lowerStripImage = LoadedImage.TryLoadPlainImage5("PK mode is off");
        upperStripImage = LoadedImage.TryLoadPlainImage2("/bg/sky1.png");
        upperStripWidth = LoadedImage.MeasureDepthInCells(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells8(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureDepthInCells(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells5(lowerStripImage.Picture);
    }

    /// <summary>
    /// State 8, the highest code any setter here writes; nothing in this class tests it.
    /// </summary>
    public static void SetProgressStateEight(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 8;
    }

    /// <summary>
    /// State 6 with a max of 0 or more stored.
    /// </summary>
    public static void SetProgressStateSixBeta(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 6;
    }

    /// <summary>
    /// Shows the prompt and runs ResetAfterConnectFailure on GetSessionB; EnableBattleTab and
    /// EnableSecondBattleTab have the same body.
    /// </summary>
    public void EnableSocialSecondTab() {
        showZoomPrompt = true;
        GameSession.GetSessionB().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Hides the prompt and disconnects GetSessionC; DisableSocialTabFinal has the same body.
    /// </summary>
    public void DisableTradeTab() {
        showZoomPrompt = false;
        GameSession.GetSessionC().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Write pattern ending with Clear.
    /// </summary>
    public void ShowCheckPrompt() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Kiểm tra");
            TrigLookup.WriteFileSafeG("/", holder.GetData());
            writer.Clear();
        } catch (Exception) { }
    }

    /// <summary>
    /// State 5 with max stored only when it is at least 1.
    /// </summary>
    public static void SetProgressStateFiveGamma(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 5;
    }

    public void DisableInventoryTab() {
        showZoomPrompt = false;
        GameSession.GetSessionB().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Image swap keyed on ServerRegion 0.
    /// </summary>
    public void RefreshAccountButtons() {
        if (GameClient.ServerRegion == 0) {
            logoImage = LoadedImage.LoadMapErrorImage("Phone Bunny Ears");
        } else {
            logoImage = LoadedImage.LoadIngredientImage("Level 3: 30%");
        }
        barBackImage = LoadedImage.LoadHintImage(string.Empty);
        barFillImage = LoadedImage.LoadMapErrorImage("Account");
        shipImage = LoadedImage.LoadPartyImage(" ");
        lowerStripImage = LoadedImage.TryLoadPlainImage6("/bg/b74.png");
        upperStripImage = LoadedImage.TryLoadPlainImage5("/interface/borderwanted.png");
        upperStripWidth = LoadedImage.MeasureWidthInCells8(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells7(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureDepthInCells(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells4(lowerStripImage.Picture);
    }

    /// <summary>
    /// State 4 with max stored only when it is at least 1.
    /// </summary>
    public static void SetProgressStateFourBeta(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 4;
    }

    /// <summary>
    /// Shows the prompt and disconnects GetSessionC; EnableSecondTabPanel and
    /// EnableSocialPanelFinal have the same body.
    /// </summary>
    public void EnableSocialTab() {
        showZoomPrompt = true;
        GameSession.GetSessionC().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Write pattern ending with Clear.
    /// </summary>
    public void ShowLockPrompt() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Lock");
            TrigLookup.WriteFileSafeG("/interface/thong_thao.png", holder.GetData());
            writer.Clear();
        } catch (Exception) { }
    }

    /// <summary>
    /// State 2 with max stored only when it is at least 1.
    /// </summary>
    public static void SetProgressStateTwoDelta(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 2;
    }

    /// <summary>
    /// Image swap with the logo chosen by ServerRegion 1.
    /// </summary>
    public void RefreshBirthdayButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadSkyImage("Bạn không có xu hành trình");
        } else {
            logoImage = LoadedImage.LoadMapErrorImage("10.10.2010");
        }
        barBackImage = LoadedImage.LoadHintImage("Please click GUIDE to open new player tutorial or SKIP to move on.");
        barFillImage = LoadedImage.LoadBadgeImage("/bg/login1.png");
        shipImage = LoadedImage.LoadTeamMemberImage(string.Empty);
        lowerStripImage = LoadedImage.TryLoadPlainImage(string.Empty);
        upperStripImage = LoadedImage.TryLoadPlainImage7("Q");
        upperStripWidth = LoadedImage.MeasureWidthInCells5(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells5(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells5(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells2(lowerStripImage.Picture);
    }

    /// <summary>
    /// Image swap keyed on ServerRegion 0; both branches use LoadTeamMemberImage and differ only in
    /// their argument.
    /// </summary>
    public void RefreshDefendButtons() {
        if (GameClient.ServerRegion == 0) {
            logoImage = LoadedImage.LoadTeamMemberImage("Tự do");
        } else {
            logoImage = LoadedImage.LoadTeamMemberImage("Luffy 2");
        }
        barBackImage = LoadedImage.LoadBadgeImage("gây");
        barFillImage = LoadedImage.LoadIngredientImage("Defend Bottom Tower");
        shipImage = LoadedImage.LoadCachedImage("Chọn Tốc Độ Game");
        lowerStripImage = LoadedImage.TryLoadPlainImage6("Chuyển sang dùng phím ảo");
        upperStripImage = LoadedImage.TryLoadPlainImage6("Change");
        upperStripWidth = LoadedImage.MeasureWidthInCells5(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells2(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells3(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells9(lowerStripImage.Picture);
    }

    /// <summary>
    /// State 5 with a max of 0 or more stored.
    /// </summary>
    public static void SetProgressStateFiveDelta(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 5;
    }

    /// <summary>
    /// State 5 with a max of 0 or more stored; same effect as SetProgressStateFiveDelta.
    /// </summary>
    public static void SetProgressStateFiveEpsilon(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 5;
    }

    /// <summary>
    /// The image set the constructor loads, and so the first set Render2 draws. Only the logo
    /// depends on the region. Both strips are measured with the same pair of methods.
    /// </summary>
    public void RefreshLoadingButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadImageFromText("/new/lgv_e.png");
        } else {
            logoImage = LoadedImage.LoadImageFromText("/new/lgv.png");
        }
        barBackImage = LoadedImage.LoadImageFromText("/new/koload.png");
        barFillImage = LoadedImage.LoadImageFromText("/new/load.png");
        shipImage = LoadedImage.LoadImageFromText("/new/thuyen.png");
        lowerStripImage = LoadedImage.TryLoadPlainImage4("/up0.png");
        upperStripImage = LoadedImage.TryLoadPlainImage4("/up1.png");
        upperStripWidth = LoadedImage.MeasureWidthInCells3(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells2(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells3(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells2(lowerStripImage.Picture);
    }

    public static void SetStatusNamed(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Shows the prompt and disconnects GetSessionC before it reconnects.
    /// </summary>
    public void EnableSocialPanelFinal() {
        showZoomPrompt = true;
        GameSession.GetSessionC().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Image swap with the logo chosen by ServerRegion 1.
    /// </summary>
    public void RefreshTreasureButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadCachedImage("/bg/nui3.png");
        } else {
            logoImage = LoadedImage.LoadTeamMemberImage("Không có trang bị tương tự trong hành trang.");
        }
        barBackImage = LoadedImage.LoadTeamMemberImage("Kho Báu");
        barFillImage = LoadedImage.LoadHintImage("-");
        shipImage = LoadedImage.LoadEquipmentImage("x");
        lowerStripImage = LoadedImage.TryLoadPlainImage("Change equipment");
        upperStripImage = LoadedImage.TryLoadPlainImage2(string.Empty);
        upperStripWidth = LoadedImage.MeasureWidthInCells6(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells7(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells6(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells9(lowerStripImage.Picture);
    }

    /// <summary>
    /// Write pattern ending with Clear.
    /// </summary>
    public void ShowHomeIcon() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("..");
            TrigLookup.WriteFileSafeG("/point/iconhome.png", holder.GetData());
            writer.Clear();
        } catch (Exception) { }
    }

    /// <summary>
    /// The constructor calls this outside special mode. It hides the prompt, resets
    /// GetSessionInstance after a failure, reconnects and sends the login mode, so the screen
    /// starts in its connecting flow with Initialize active.
    /// </summary>
    public void DisableFirstTabHome() {
        showZoomPrompt = false;
        GameSession.GetSessionInstance().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Image swap keyed on ServerRegion 0.
    /// </summary>
    public void RefreshOrangTownButtons() {
        if (GameClient.ServerRegion == 0) {
            logoImage = LoadedImage.LoadTeamMemberImage("Let's go to Orang Town\n Upgrade Equipment\n Lucky Treasure Spin\n Challenge\n See Tutorial for details");
        } else {
            logoImage = LoadedImage.LoadEquipmentImage(string.Empty);
        }
        barBackImage = LoadedImage.LoadHintImage("Đối với các chiêu thức kích hoạt bạn có thể gán chúng vào thanh kỹ năng để dùng nhanh.");
        barFillImage = LoadedImage.LoadCachedImage("Kênh thế giới");
        shipImage = LoadedImage.LoadBadgeImage("et5");
        lowerStripImage = LoadedImage.TryLoadPlainImage6("Mở rộng");
        upperStripImage = LoadedImage.TryLoadPlainImage6("disconect global");
        upperStripWidth = LoadedImage.MeasureWidthInCells3(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells7(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells2(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells7(lowerStripImage.Picture);
    }

    /// <summary>
    /// Hides the prompt and disconnects GetSession before it reconnects.
    /// </summary>
    public void DisableFirstTabGuild() {
        showZoomPrompt = false;
        GameSession.GetSession().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// With the prompt shown, tests the three zoom boxes; otherwise it handles the retry from the
    /// waiting state and then calls the base handler.
    /// </summary>
    public override void UpdateSlots() {
        if (showZoomPrompt) {
            // First box: left edge at ViewportWidth - 50, top at PositionY + 12 (-5 + 7 + 20 - 10
            // = 12), 30 by 20. This matches the first outer rectangle Render2 draws.
            if (GameClient.IsMouseInArea(InputRouter.ViewportWidth - 50, PositionY - 5 + 7 + 20 - 10, 30, 20)) {
                // Chooses channel 1, starts the game and stores the choice as one byte under
                // SUB_ZOOMIOS. No return follows, so the other boxes are still tested, but they
                // start at ViewportWidth - 15 and + 20. A point inside this box, which ends at
                // -20, therefore cannot also fall in another box.
                GameLauncher.FallbackChannel = 1;
                GameClient.Instance.InitializeGame();
                ShowMainLoadImage();
                TrigLookup.WriteFileSafeG("SUB_ZOOMIOS", new sbyte[] {
                    (sbyte)GameLauncher.FallbackChannel
                });
            }
            // Second box, 35 pixels right of the first; it stores channel 2 in the same way and
            // then returns.
            if (GameClient.IsMouseInArea(InputRouter.ViewportWidth - 15, PositionY - 5 + 7 + 20 - 10, 30, 20)) {
                GameLauncher.FallbackChannel = 2;
                GameClient.Instance.InitializeGame();
                ShowMainLoadImage();
                TrigLookup.WriteFileSafeG("SUB_ZOOMIOS", new sbyte[] {
                    (sbyte)GameLauncher.FallbackChannel
                });
                return;
            }
            // The third box starts the game without changing or storing FallbackChannel, so
            // whatever value it already holds is kept.
            if (GameClient.IsMouseInArea(InputRouter.ViewportWidth + 20, PositionY - 5 + 7 + 20 - 10, 30, 20)) {
                GameClient.Instance.InitializeGame();
                ShowMainLoadImage();
                return;
            }
        } else {
            // Retry from StateWaiting, which Initialize enters after a timeout once an attempt has
            // been counted. When GameClient.IsRequestDeferred is true, it resets the session,
            // counts another attempt, reconnects, restarts the timer from LastServerTime and
            // returns to state 0 with the connecting message, so Initialize starts timing again.
            if (CurrentState == StateWaiting && GameClient.IsRequestDeferred) {
                GameSession.GetSessionInstance().ResetAfterConnectFailure();
                GameClient.ConnectAttempts++;
                GameClient.ConnectToDefaultServer();
                GameActionSender.GetInstance().SendLoginMode();
                lastConnectTime = GameClient.LastServerTime;
                CurrentState = 0;
                SetStatusScene(Strings.Connecting);
            }
            // The base handler runs only while the prompt is hidden.
            base.UpdateSlots();
        }
    }

    public void ShowBannerClan() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("/interface/bannerclan.png");
            TrigLookup.WriteFileSafeG("\n", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    public static void SetProgressStateTwoEpsilon(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 2;
    }

    public static void SetStatusGuild(string text) {
        StatusMessage = text;
    }

    public static void SetStatusRank(string text) {
        StatusMessage = text;
    }

    public static void SetStatusTier(string text) {
        StatusMessage = text;
    }

    public void DisableThirdTabInventory() {
        showZoomPrompt = false;
        GameSession.GetSessionInstance().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public static void SetStatusNotice(string text) {
        StatusMessage = text;
    }

    public void ShowSkillSummary() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText(string.Empty);
            TrigLookup.WriteFileSafeG(" - ", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    public void RefreshSplitScreenButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadClosetabImage("Luffy 2");
        } else {
            logoImage = LoadedImage.LoadClosetabImage(" can replace a item by selecting on it");
        }
        barBackImage = LoadedImage.LoadImageFromText("test");
        barFillImage = LoadedImage.LoadEquipmentImage("CMd -57 team str=");
        shipImage = LoadedImage.LoadIngredientImage("XT");
        lowerStripImage = LoadedImage.TryLoadPlainImage6(": ");
        upperStripImage = LoadedImage.TryLoadPlainImage("Kich annnnn split screen");
        upperStripWidth = LoadedImage.MeasureWidthInCells6(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells9(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureDepthInCells(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells5(lowerStripImage.Picture);
    }

    public void EnableInventoryTab() {
        showZoomPrompt = true;
        GameSession.GetSessionInstance().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public static void SetStatusTooltip(string text) {
        StatusMessage = text;
    }

    public void EnableBattleTab() {
        showZoomPrompt = true;
        GameSession.GetSessionB().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public void RefreshAttackButtons() {
        if (GameClient.ServerRegion == 0) {
            logoImage = LoadedImage.LoadHintImage("Attack Bottom Tower");
        } else {
            logoImage = LoadedImage.LoadEquipmentImage(string.Empty);
        }
        barBackImage = LoadedImage.LoadImageFromText("Cri.D");
        barFillImage = LoadedImage.LoadBadgeImage("Cài đặt");
        shipImage = LoadedImage.LoadIngredientImage(string.Empty);
        lowerStripImage = LoadedImage.TryLoadPlainImage6("MP Cost");
        upperStripImage = LoadedImage.TryLoadPlainImage3("Officer");
        upperStripWidth = LoadedImage.MeasureWidthInCells2(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells6(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells5(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells4(lowerStripImage.Picture);
    }

    public void EnableWorldTab() {
        showZoomPrompt = true;
        GameSession.GetSession().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public void RefreshSettingsButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadEquipmentImage("VerdataNameMap");
        } else {
            logoImage = LoadedImage.LoadHintImage("Tự động đánh");
        }
        barBackImage = LoadedImage.LoadHintImage("/interface/borderwanted.png");
        barFillImage = LoadedImage.LoadTeamMemberImage("Previous page");
        shipImage = LoadedImage.LoadClosetabImage("/interface/bordericon.png");
        lowerStripImage = LoadedImage.TryLoadPlainImage2("Đăng ký");
        upperStripImage = LoadedImage.TryLoadPlainImage6("+");
        upperStripWidth = LoadedImage.MeasureWidthInCells6(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells3(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells3(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells6(lowerStripImage.Picture);
    }

    public static void SetStatusSeal(string text) {
        StatusMessage = text;
    }

    public void DisableWorldTab() {
        showZoomPrompt = false;
        GameSession.GetSessionB().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public void ShowRamErased() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText(string.Empty);
            TrigLookup.WriteFileSafeG("RAM erased. Please restart game", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    public static void SetProgressStateOneBeta(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 1;
    }

    public static void SetStatusRegion(string text) {
        StatusMessage = text;
    }

    public static void SetStatusMode(string text) {
        StatusMessage = text;
    }

    public static void SetProgressStateOneGamma(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 1;
    }

    public void ShowPvpPoints() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("%");
            TrigLookup.WriteFileSafeG("Điểm PvP: ", holder.GetData());
            writer.ClearPending();
        } catch (Exception) { }
    }

    public static void SetStatusPvp(string text) {
        StatusMessage = text;
    }

    public static void SetProgressStateTwoZeta(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 2;
    }

    public void RefreshProfileButtons() {
        if (GameClient.ServerRegion == 0) {
            logoImage = LoadedImage.LoadSkyImage("Fighter");
        } else {
            logoImage = LoadedImage.LoadClosetabImage("Thuyền viên");
        }
        barBackImage = LoadedImage.LoadIngredientImage("01.01.1990");
        barFillImage = LoadedImage.LoadImageFromText(string.Empty);
        shipImage = LoadedImage.LoadImageFromText("\n ");
        lowerStripImage = LoadedImage.TryLoadPlainImage("Ngôi sao may mắn");
        upperStripImage = LoadedImage.TryLoadPlainImage4("Đồ sát");
        upperStripWidth = LoadedImage.MeasureWidthInCells8(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells5(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureDepthInCells(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells5(lowerStripImage.Picture);
    }

    public void RefreshSkillButtons() {
        if (GameClient.ServerRegion == 0) {
            logoImage = LoadedImage.LoadIngredientImage("Upgrade Skill");
        } else {
            logoImage = LoadedImage.LoadIngredientImage("Enter money");
        }
        barBackImage = LoadedImage.LoadSkyImage("/interface/paper_");
        barFillImage = LoadedImage.LoadMapErrorImage("Sent");
        shipImage = LoadedImage.LoadPartyImage("SUB_BILAK");
        lowerStripImage = LoadedImage.TryLoadPlainImage4(" select2 ");
        upperStripImage = LoadedImage.TryLoadPlainImage4("/interface/pvpok.png");
        upperStripWidth = LoadedImage.MeasureWidthInCells7(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells2(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells6(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells7(lowerStripImage.Picture);
    }

    public void ShowStopSelling() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Stop selling");
            TrigLookup.WriteFileSafeG("x", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    public static void SetStatusSell(string text) {
        StatusMessage = text;
    }

    public void EnableSecondBattleTab() {
        showZoomPrompt = true;
        GameSession.GetSessionB().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    /// <summary>
    /// Used by the constructor, UpdateSlots and Initialize for the connecting and failure messages.
    /// </summary>
    public static void SetStatusScene(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// State 0 with max stored only when it is at least 1.
    /// </summary>
    public static void SetProgressStateZeroGamma(int current, int max) {
        CurrentProgress = current;
        if (max >= 1) {
            MaxProgress = max;
        }
        CurrentState = 0;
    }

    /// <summary>
    /// Write pattern ending with Flush.
    /// </summary>
    public void ShowAddressXp() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Address");
            TrigLookup.WriteFileSafeG("XP", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    public override void Render2(CustomGuiRenderer canvas) {
        // Fills the top half and the bottom half of the scaled screen with two fixed colours
        // first, so every later sprite draws over them.
        canvas.SetColorFromInt(6014975);
        canvas.DrawRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight / 2);
        canvas.SetColorFromInt(16765819);
        canvas.DrawRect(0, InputRouter.ScaledHeight / 2, InputRouter.ScaledWidth, InputRouter.ScaledHeight / 2);
        // Tiles the upper strip from x = 0. The loop runs up to ScaledWidth / upperStripWidth
        // inclusive, one tile more than fits whole. For example, width 480 and tile 100 give i = 0
        // to 4, which is five tiles covering 500 pixels, so the leftover 80 is filled.
        for (int i = 0; i <= InputRouter.ScaledWidth / upperStripWidth; i++) {
            canvas.DrawSpriteScaled(upperStripImage, i * upperStripWidth, InputRouter.ViewportHeight - upperStripHeight / 2, 0);
        }
        // The lower row is placed upperStripHeight / 2 below ViewportHeight, a full upper-strip
        // height beneath the upper row; lowerStripHeight is not used for placement.
        for (int j = 0; j <= InputRouter.ScaledWidth / lowerStripWidth; j++) {
            canvas.DrawSpriteScaled(lowerStripImage, j * lowerStripWidth, InputRouter.ViewportHeight + upperStripHeight / 2, 0);
        }
        // A null logo is skipped, not drawn.
        if (logoImage != null) {
            canvas.DrawSpriteScaled(logoImage, InputRouter.ViewportWidth, InputRouter.ScaledHeight / 5, 3);
        }
        canvas.SetColorFromInt(0);
        // Prompt mode draws the title, the hint, three outlined boxes and their labels, then
        // returns before the status line and bar.
        if (showZoomPrompt) {
            canvas.DrawShadowLabel(Strings.ZoomTitle, InputRouter.ViewportWidth, PositionY - 20 + 7, 2);
            canvas.DrawShadowLabel(Strings.ZoomHint, InputRouter.ViewportWidth, PositionY - 5 + 7, 2);
            canvas.SetColorFromInt(0);
            // Outer rectangles are drawn in the first colour, then inner ones inset by 1 pixel and
            // 2 pixels smaller in the second colour, leaving a 1-pixel outline. These rectangles
            // must stay in step with the hit boxes in UpdateSlots.
            canvas.DrawRect(InputRouter.ViewportWidth - 50, PositionY - 5 + 7 + 20 - 10, 30, 20);
            canvas.DrawRect(InputRouter.ViewportWidth - 15, PositionY - 5 + 7 + 20 - 10, 30, 20);
            canvas.DrawRect(InputRouter.ViewportWidth + 20, PositionY - 5 + 7 + 20 - 10, 30, 20);
            canvas.SetColorFromInt(16777215);
            canvas.DrawRect(InputRouter.ViewportWidth - 50 + 1, PositionY - 5 + 7 + 20 - 10 + 1, 28, 18);
            canvas.DrawRect(InputRouter.ViewportWidth - 15 + 1, PositionY - 5 + 7 + 20 - 10 + 1, 28, 18);
            canvas.DrawRect(InputRouter.ViewportWidth + 20 + 1, PositionY - 5 + 7 + 20 - 10 + 1, 28, 18);
            // Each label is centred on its box: -50 + 15 = -35, -15 + 15 = 0 and 20 + 15 = 35 from
            // ViewportWidth, drawn below the boxes at PositionY + 25.
            canvas.DrawShadowLabel(Strings.ZoomSmall, InputRouter.ViewportWidth - 35, PositionY + 5 + 20, 2);
            canvas.DrawShadowLabel(Strings.ZoomLarge, InputRouter.ViewportWidth, PositionY + 5 + 20, 2);
            canvas.DrawShadowLabel(Strings.ZoomSkip, InputRouter.ViewportWidth + 35, PositionY + 5 + 20, 2);
            return;
        }
        canvas.DrawShadowLabel(StatusMessage, InputRouter.ViewportWidth, PositionY - 20 + 7, 2);
        // The bar appears only in state 2 or 3 (StateActive or StateDone).
        if (CurrentState == 2 || CurrentState == 3) {
            canvas.DrawSpriteScaled(barBackImage, PositionX - 61, PositionY - 8, 0);
            // barFillWidth stays -1 until Initialize first sees a positive MaxProgress, so until
            // then no fill is drawn. A fill of 0 is still drawn, with zero width.
            if (barFillWidth >= 0) {
                canvas.DrawHolderScaled(barFillImage, 0, 0, barFillWidth, 16, 0, PositionX - 61, PositionY - 8, 0);
            }
            // The ship follows the fill edge but is clamped to 10 through 110 on the 122-pixel
            // bar. A fill of -1 or 5 gives 10, 61 stays 61, and 122 gives 110.
            int shipOffset = barFillWidth;
            if (shipOffset < 10) {
                shipOffset = 10;
            }
            if (shipOffset > barWidth - 12) {
                shipOffset = barWidth - 12;
            }
            canvas.DrawShadowLabel(CurrentProgress + " / " + MaxProgress, InputRouter.ViewportWidth, PositionY + 4, 2);
            // The ship is drawn from PositionX - 60, one pixel right of the bar origin at - 61,
            // plus the clamped offset.
            canvas.DrawSpriteScaled(shipImage, PositionX - 60 + shipOffset, PositionY, 3);
        }
    }

    /// <summary>
    /// State 7, which nothing in this class tests; a max of 0 or more is stored.
    /// </summary>
    public static void SetProgressStateSeven(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 7;
    }

    /// <summary>
    /// State 3 (StateDone). Render2 keeps drawing the bar, and Initialize starts the game once
    /// AndroidImageQueue is empty. A max of 0 or more is stored.
    /// </summary>
    public static void SetProgressStateThree(int current, int max) {
        CurrentProgress = current;
        if (max >= 0) {
            MaxProgress = max;
        }
        CurrentState = 3;
    }

    /// <summary>
    /// Write pattern ending with Flush.
    /// </summary>
    public void ShowSelfLevel() {
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText("Bản thân");
            TrigLookup.WriteFileSafeG("Lv", holder.GetData());
            writer.Flush();
        } catch (Exception) { }
    }

    /// <summary>
    /// Image swap with the logo chosen by ServerRegion 1.
    /// </summary>
    public void RefreshChooseButtons() {
        if (GameClient.ServerRegion == 1) {
            logoImage = LoadedImage.LoadTeamMemberImage(" ");
        } else {
            logoImage = LoadedImage.LoadImageFromText("\n");
        }
        barBackImage = LoadedImage.LoadImageFromText("You have not chosen yet.");
        barFillImage = LoadedImage.LoadClosetabImage("/interface/effupgrade.png");
        shipImage = LoadedImage.LoadSkyImage(string.Empty);
        lowerStripImage = LoadedImage.TryLoadPlainImage("/interface/pvp4_e.png");
        upperStripImage = LoadedImage.TryLoadPlainImage3(".png");
        upperStripWidth = LoadedImage.MeasureWidthInCells6(upperStripImage.Picture);
        upperStripHeight = LoadedImage.MeasureHeightInCells(upperStripImage.Picture);
        lowerStripWidth = LoadedImage.MeasureWidthInCells7(lowerStripImage.Picture);
        lowerStripHeight = LoadedImage.MeasureHeightInCells3(lowerStripImage.Picture);
    }

    /// <summary>
    /// -1 means no fill has been computed yet. Render2 skips drawing the fill for any negative
    /// value, and Initialize sets it only while MaxProgress is above zero.
    /// </summary>
    private int barFillWidth = -1;

    public LobbyPanel() {
        barWidth = 122;
        failedStateCode = 14;
        PositionX = InputRouter.ViewportWidth;
        // Dividing before multiplying truncates: ScaledHeight 320 gives 320 / 5 * 4 - 7 = 249, and
        // 322 also gives 249.
        PositionY = InputRouter.ScaledHeight / 5 * 4 - 7;
        // Special mode goes straight to the zoom prompt without starting a connection; otherwise
        // DisableFirstTabHome hides the prompt and begins connecting.
        if (GameClient.IsSpecialMode()) {
            showZoomPrompt = true;
        } else {
            DisableFirstTabHome();
        }
        // The timer starts after the connection request, from RuntimeUtils.UnixTimeMilliseconds;
        // later attempts take it from GameClient.LastServerTime instead.
        lastConnectTime = RuntimeUtils.UnixTimeMilliseconds();
        CurrentState = StateIdle;
        SetStatusScene(Strings.Connecting);
        // Loads the images Render2 needs. Its strip widths must be nonzero before the first draw,
        // because Render2 divides by them.
        RefreshLoadingButtons();
    }

    /// <summary>
    /// Hides the prompt and disconnects GetSessionC before it reconnects.
    /// </summary>
    public void DisableSocialTabFinal() {
        showZoomPrompt = false;
        GameSession.GetSessionC().Disconnect();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public static void SetStatusFlag(string text) {
        StatusMessage = text;
    }

    /// <summary>
    /// Hides the prompt and runs ResetAfterConnectFailure on GetSessionB; same body as
    /// DisableSecondTabInventory.
    /// </summary>
    public void DisableShopTab() {
        showZoomPrompt = false;
        GameSession.GetSessionB().ResetAfterConnectFailure();
        GameClient.ConnectToDefaultServer();
        GameActionSender.GetInstance().SendLoginMode();
    }

    public static void SetStatusMount(string text) {
        StatusMessage = text;
    }

    public static void SetStatusPet(string text) {
        StatusMessage = text;
    }

    public override void Initialize() {
        // Nothing here runs while the prompt is shown, so neither the fill nor the timeout moves
        // on.
        if (showZoomPrompt) {
            return;
        }
        // Multiplies before dividing so small fractions are kept. For example, 30 of 60 gives 122
        // * 30 / 60 = 61, and 90 of 60 gives 183, capped to 122. A negative CurrentProgress gives
        // a negative width, which Render2 skips. The product overflows int once CurrentProgress
        // passes about 17.6 million. A MaxProgress of 0 leaves the previous width.
        if (MaxProgress > 0) {
            barFillWidth = barWidth * CurrentProgress / MaxProgress;
            if (barFillWidth > barWidth) {
                barFillWidth = barWidth;
            }
        }
        // Whole seconds must exceed 15, so the check fires from 16000 ms elapsed; at 15999 ms the
        // division gives 15 and it waits.
        if (CurrentState == 0 && (GameClient.LastServerTime - lastConnectTime) / 1000L > 15L) {
            // Only while no attempt has been counted does a timeout retry directly, counting the
            // attempt and restarting the timer. Any later timeout shows the failure text and moves
            // to StateWaiting, where UpdateSlots makes the next retry.
            if (GameClient.ConnectAttempts == 0) {
                GameSession.GetSessionInstance().ResetAfterConnectFailure();
                GameClient.ConnectAttempts++;
                GameClient.ConnectToDefaultServer();
                GameActionSender.GetInstance().SendLoginMode();
                lastConnectTime = GameClient.LastServerTime;
            } else {
                SetStatusScene(Strings.ConnectFailed);
                CurrentState = StateWaiting;
            }
        }
        // In state 3 the game starts once the image queue reports size 0. CurrentState is not
        // changed here.
        if (CurrentState == 3 && ImageQueueDrainer.AndroidImageQueue.Size() == 0) {
            GameClient.Instance.InitializeGame();
            ShowMainLoadImage();
        }
    }
}
