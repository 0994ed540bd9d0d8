/// <summary>
/// A scrollable chat panel that wraps each incoming channel message into rows in Messages and draws
/// only the rows near the scroll position. OnChannelMessage appends a header row carrying the
/// block's row count and rank, then continuation rows, then a timestamp row; Render2 picks a
/// drawing style for each row from those fields. Scroller holds the pixel offset, while
/// ScrollOffset is a row index moved by keys 2 and 8; ScrollToSelection converts the row index to
/// pixels. Timestamps are reformatted every 500th frame and on blur, which also resets scrolling.
/// </summary>
public class ActionMenuPanel : ChatMessage
{
    private int firstVisibleRow;
    private int lastVisibleRow;

    public ActionMenuPanel(string channel, sbyte kind) : base(channel, kind)
    {
    }
    public override void UpdateSlots()
    {
        Scroller.TickPrimary();
        if (this.Input != null)
        {
            this.Input.UpdateSlots();
        }
    }
    public override void Render2(CustomGuiRenderer canvas)
    {
        if (this.Input != null)
        {
            this.Input.Render2(canvas);
        }
        // The clip height leaves out the input box when one exists, and otherwise grows by
        // Padding. With Height 100 and a box 20 high the clip is 82; with no input and Padding 4
        // it is 106.
        canvas.SetClipRect(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height - ((this.Input != null) ? this.Input.BoxHeight : (-this.Padding)) + 2);
        canvas.EndFrame();
        canvas.PlaceholderPaint(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height - ((this.Input != null) ? this.Input.BoxHeight : (-this.Padding)) + 2);
        // Rows are placed at absolute row positions, so shifting up by the scroll level makes them
        // appear scrolled.
        canvas.Pan(0, -Scroller.CurrentLevel);
        // Drawing starts 8 rows above the scroll position, clamped to 0. For example, level 240
        // with RowHeight 12 gives 12. The end row is Frame + 10 rows further on, and the check
        // below skips indices past the list.
        this.firstVisibleRow = Scroller.CurrentLevel / GameClient.RowHeight - 8;
        if (this.firstVisibleRow < 0)
        {
            this.firstVisibleRow = 0;
        }
        this.lastVisibleRow = this.firstVisibleRow + this.Frame + 10;
        for (int i = this.firstVisibleRow; i <= this.lastVisibleRow; i++)
        {
            if (i < Messages.Size() && i >= 0)
            {
                TimedNotice notice = (TimedNotice)Messages.ElementAt(i);
                // A positive Tier marks a header row with a bubble Tier rows tall. A row with
                // StartTime above -1 is drawn right-aligned as a timestamp; any other row is plain
                // text.
                if (notice.Tier > 0)
                {
                    DrawBubble(canvas, notice.Rank, -1, 0, notice.Tier * GameClient.RowHeight - 3, this.PosY + i * GameClient.RowHeight, false);
                    FrameRenderer.DrawSurround(canvas, notice.Code, this.PosX + this.Padding + 2, this.PosY + i * GameClient.RowHeight + 1, 0, notice.Level, 7);
                }
                else if (notice.StartTime > -1L)
                {
                    TextTheme.Preset16.DrawTextBlock(canvas, notice.Text, this.PosX - this.Padding + this.LineWidth, this.PosY + i * GameClient.RowHeight - 2, 1);
                }
                else
                {
                    TextTheme.Preset06.DrawTextBlock(canvas, notice.Code, this.PosX + this.Padding + 2, this.PosY + i * GameClient.RowHeight, 0);
                }
                if (notice.Title.Length > 0)
                {
                    TextTheme.Preset15.DrawTextBlock(canvas, notice.Title, this.PosX + this.LineWidth - this.Padding, this.PosY + i * GameClient.RowHeight + 1, 1);
                }
            }
        }
        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
    }
    public override void OnChannelMessage(short senderId, string message, string senderName, string title, sbyte rank, sbyte style, short stage, long time)
    {
        // Empty messages add no rows and leave scrolling untouched.
        if (message.Length <= 0)
        {
            return;
        }
        string text = "";
        text = senderName + "\n" + message;
        string[] lines = TextTheme.Preset04.WrapTextArrayG(text, GameClient.ChatTabs.ContentWidth - 12);
        TimedNotice[] items = this.CreateItems(lines, 0);
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (i == 0)
                {
                    // Tier counts the wrapped rows plus the timestamp row appended after them.
                    // Three wrapped rows give Tier 4, so the bubble is 4*RowHeight-3 pixels tall.
                    items[0].Tier = (sbyte)(items.Length + 1);
                    items[0].Rank = rank;
                }
                Messages.AppendItem(items[i]);
            }
            TimedNotice notice = new TimedNotice("", 0);
            notice.StartTime = time;
            notice.FormatElapsedDuration();
            Messages.AppendItem(notice);
        }
        this.UpdateVisibleLines();
        if (this.VisibleLines > 0)
        {
            // The scroll anchor moves by the wrapped line count only, not the extra timestamp row.
            this.UpdateScrollAnchor(lines.Length, 1);
        }
    }
    public override void Initialize()
    {
        Scroller.TickPrimary();
        if (this.Input != null)
        {
            this.Input.Initialize();
        }
        if (GameClient.FrameCounter % 500 == 0)
        {
            this.RefreshEntries();
        }
    }
    public override void HandleInput()
    {
        int previousOffset = this.ScrollOffset;
        // Each key press is cleared once read, so it moves one row. The offset stays within 0 to
        // Size()-1.
        if (GameClient.KeyDownBuffer[2])
        {
            GameClient.ClearKeyDown(2);
            if (this.ScrollOffset > 0)
            {
                this.ScrollOffset--;
            }
        }
        else if (GameClient.KeyDownBuffer[8])
        {
            GameClient.ClearKeyDown(8);
            if (this.ScrollOffset < Messages.Size() - 1)
            {
                this.ScrollOffset++;
            }
        }
        if (previousOffset != this.ScrollOffset)
        {
            this.ScrollToSelection();
        }
        base.HandleInput();
    }
    public void RefreshEntries()
    {
        for (int i = 0; i < Messages.Size(); i++)
        {
            TimedNotice notice = (TimedNotice)Messages.ElementAt(i);
            // Only rows with a positive StartTime have their elapsed text reformatted.
            if (notice.StartTime > 0L)
            {
                notice.FormatElapsedDuration();
            }
        }
    }
    public override void OnBoundsChanged(int x, int y, int width, int height, int padding, int rows)
    {
        this.PosX = x;
        this.PosY = y;
        this.LineWidth = width;
        this.Height = height;
        this.Padding = padding;
        this.Frame = rows;
        this.UpdateScrollAnchor(0, 0);
    }
    private void ScrollToSelection()
    {
        int num = this.ScrollOffset * GameClient.RowHeight;
        // Past MaxScroll, ScrollOffset is reset to one row beyond the last full scroll row, yet
        // num itself is still passed on unchanged.
        if (num > Scroller.MaxScroll)
        {
            this.ScrollOffset = Scroller.MaxScroll / GameClient.RowHeight + 1;
        }
        Scroller.SetCurrentLevel(num);
    }
    public override void OnBlur()
    {
        // Losing focus returns the panel to the top and refreshes every timestamp.
        Scroller.CurrentLevel = 0;
        Scroller.Target = 0L;
        this.ScrollOffset = 0;
        this.RefreshEntries();
    }
}
