/*
 * Holds one item's data for display and builds its tooltip. Text and stat lines are appended to
 * Lines; each addition can widen MaxWidth and then calls RecalcHeight to refresh ContentHeight and
 * ScrollOffset. Drawing starts from a sprite picked by Kind (or by an overridable thumbnail),
 * animated through a frame sheet built on first draw, then overlays count text and slot, equip,
 * enhancement and socket badges. Static state is shared by all instances: ItemTable, filled by
 * LoadItemTable, must be loaded before any method formats a stat by table index, and the text
 * caches record an id as requested on its first miss. Stat comparisons scale values through
 * UpgradeCosts and compare them against the player's equipped item with the same TextureId.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Field initializers further down (Quantity 1, ImageId -1, Stars 1, MaxWidth 140) run before every
/// constructor body, so a constructor that sets Stars to 0 overrides the default of 1.
/// </summary>
public class GameItem
{
    public int PosX;

    public int PosY;

    /// <summary>
    /// Written together with a cooldown restart by SetSelectedValue and SetSelectedValueAlt.
    /// </summary>
    public int SelectedValue;

    public int ExtraValue1;

    public int ExtraValue2;

    public short ItemId2;

    public short ShortParam1;

    public short ShortParam2;

    public short ShortParam3;

    public short ShortParam4;

    public short ShortParam5;

    public short TextKey;

    public short ShortParam6;

    public short BaseId;

    public short Count;

    public sbyte SortOrder;

    /// <summary>
    /// Not read by any method shown here.
    /// </summary>
    public sbyte FlagA;

    /// <summary>
    /// Enhancement drives several things: when positive it adds " +n" to DisplayName in the
    /// six-argument constructor, draws a number badge and widens stat lines by 16. It is also the
    /// fromLevel index into UpgradeCosts in the scaled BuildStatDiff.
    /// </summary>
    public sbyte Enhancement;

    public sbyte FlagB;

    /// <summary>
    /// Any value above zero adds 22 to ContentHeight in RecalcHeight.
    /// </summary>
    public sbyte HeaderFlag;

    /// <summary>
    /// Only the value 1 counts: it draws the top-right marker in DrawBadges and widens stat lines
    /// by 12.
    /// </summary>
    public sbyte Equipped;

    public sbyte FlagC;

    public sbyte FlagD;

    public sbyte Badge;

    /// <summary>
    /// Only the value 1 adds 14 to ContentHeight; other positive values add nothing, unlike
    /// HeaderFlag.
    /// </summary>
    public sbyte FooterFlag;

    public sbyte EffectId;

    /// <summary>
    /// When 1, DrawBadges shows Enhancement % 10 instead of the full value.
    /// </summary>
    public sbyte EnhanceMode;

    public sbyte FlagE;

    /// <summary>
    /// Each entry is drawn as one blinking socket badge; even indices run along the top edge and
    /// odd ones along the bottom edge.
    /// </summary>
    public short[] SocketIds;

    public short[] ExtraSocketIds;

    public string ItemName;

    public string Text;

    public string Description;

    public sbyte Rarity;

    /// <summary>
    /// BuildStatDiff returns null when this is positive and differs from the player's Tier; 0 or
    /// below always passes that check. A value of 1 or more also widens stat lines by 12.
    /// </summary>
    public sbyte Tier;

    public sbyte FlagF;

    /// <summary>
    /// Its decimal string is the key into the player's EquippedItems, so items sharing a TextureId
    /// are compared with each other.
    /// </summary>
    public sbyte TextureId;

    public short ShortParam7;

    public short TimeValue;

    /// <summary>
    /// Row selector in ItemSheet (32 px per level) for DrawLevelIcon, the target level in the
    /// one-argument BuildInfo wrappers, and for Kind 110 it chooses the info button over the buy
    /// button.
    /// </summary>
    public sbyte Level;

    /// <summary>
    /// Chooses the image path in ResolveDefaultSprite. Kind 3 shows "Lv." text in DrawFull and is
    /// the only kind the unscaled BuildStatDiff accepts.
    /// </summary>
    public sbyte Kind;

    /// <summary>
    /// Small state value moved only by the TickCooldownReset and StartCooldown methods, each of
    /// which also checks Cooldown.RemainingSeconds.
    /// </summary>
    public sbyte Stage;

    /// <summary>
    /// Shared by all items and indexed by stat index; each entry supplies a Label, a Tier used as
    /// the FormatValue format and a Level passed into each new ItemDescriptor.
    /// </summary>
    public static ConfigEntry[] ItemTable;

    public bool Enabled;

    public bool Visible;

    /// <summary>
    /// When true, AddLines skips the quantity line unless Stars is above 1.
    /// </summary>
    public bool Wrapped;

    public bool Locked;

    public static LoadedImage ItemSheet;

    /// <summary>
    /// Stays null until InitAnimationFrames finds a sheet tall enough; while null, DrawAnimation
    /// draws the whole sprite.
    /// </summary>
    public TileSheet AnimationFrames;

    /// <summary>
    /// Set to true after the first try to build AnimationFrames, whether or not that try succeeded,
    /// so the sheet is measured only once.
    /// </summary>
    public bool UseCustomFrames;

    public const sbyte KindA = 0;

    public const sbyte KindB = 1;

    public const sbyte KindC = 2;

    public const sbyte KindD = 3;

    public const sbyte KindE = 4;

    public static short[] SheetOffsetsA;

    public static short[] SheetOffsetsB;

    public const sbyte FlagOn = 1;

    public bool HasBorder;

    /// <summary>
    /// Amount by which ContentHeight exceeds the usable screen height; 0 when everything fits.
    /// </summary>
    public int ScrollOffset;

    /// <summary>
    /// FrameCounter value at the last frame step, compared in DrawAnimation to time the next one.
    /// </summary>
    private int lastFrameTick;

    private int frameIndex;

    /// <summary>
    /// DisplayName starts equal to itemName; Stars keeps its default of 1.
    /// </summary>
    public GameItem(sbyte kind, short itemId, short imageId, string itemName, sbyte rarity)
    {
        this.Kind = kind;
        this.ItemId2 = itemId;
        this.ImageId = imageId;
        this.ItemName = itemName;
        this.Rarity = rarity;
        this.DisplayName = itemName;
    }

    public int Quantity = 1;

    public short ImageId = -1;

    /// <summary>
    /// Shown as the count by the DrawStatus variants and in AddLines' quantity line; the three- and
    /// four-argument constructors reset it to 0.
    /// </summary>
    public short Stars = 1;

    /// <summary>
    /// DrawBadges draws a slot frame only for values 0 to 2, so the default -1 draws none.
    /// </summary>
    public sbyte Slot = -1;

    public string DisplayName = "";

    public ObjectList Lines = new ObjectList("MainItem.vecInfo");

    /// <summary>
    /// The line-adding methods here only raise this value, to the widest measured line; AddLines
    /// wraps text to it.
    /// </summary>
    public int MaxWidth = 140;

    /// <summary>
    /// Overwritten by RecalcHeight whenever a line is added.
    /// </summary>
    public int ContentHeight = 40;

    public bool Interactive = true;

    public CountdownTimer Cooldown = new CountdownTimer();

    public bool Displayable = true;

    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Passes showCount false, so the count argument is not drawn; Kind 3 still gets its "Lv."
    /// label.
    /// </summary>
    public void DrawItem(CustomGuiRenderer canvas, int x, int y, int size, int mode, sbyte color, short count)
    {
        this.DrawFull(canvas, x, y, size, mode, color, count, false);
    }

    /// <summary>
    /// Used by both DrawOverlay overloads and DrawAnimatedItemFlat; DrawFull calls
    /// ResolveDefaultSprite directly, so an override changes only those overlays.
    /// </summary>
    public virtual SeriesAverager GetThumbnail()
    {
        return this.ResolveDefaultSprite();
    }

    public void DrawLevelIcon(CustomGuiRenderer canvas, int x, int y, int size)
    {
        // Skips the icon when row Level * 32 plus size would run past the sheet; for example Level
        // 2 and size 24 need MeasureHeightInCells2 to return at least 88.
        if (this.Level * 32 + size <= LoadedImage.MeasureHeightInCells2(GameItem.ItemSheet.Picture))
        {
            canvas.DrawHolderScaled(GameItem.ItemSheet, 0, this.Level * 32, size, size, 0, x, y, 3);
        }
    }

    public void DrawAnimation(CustomGuiRenderer canvas, SeriesAverager sprite, int x, int y)
    {
        // Runs only until UseCustomFrames is set, so the sprite sheet is measured on the first
        // draw and not again.
        if (!this.UseCustomFrames)
        {
            this.InitAnimationFrames(sprite);
        }
        if (this.AnimationFrames != null)
        {
            // Each frame is held for more than 3 ticks and the last frame for more than 15. With 4
            // columns, frames 0 to 2 advance after 4 ticks each and frame 3 after 16. The absolute
            // difference also advances the frame when FrameCounter moves backwards.
            int num = ((this.frameIndex < this.AnimationFrames.Columns - 1) ? 3 : 15);
            if (TrigLookup.AbsoluteValueC(GameClient.FrameCounter - this.lastFrameTick) > num)
            {
                this.frameIndex++;
                if (this.frameIndex >= this.AnimationFrames.Columns)
                {
                    this.frameIndex = 0;
                }
                this.lastFrameTick = GameClient.FrameCounter;
            }
            // Falls back to frame 0 if frameIndex is ever beyond the current column count.
            this.AnimationFrames.DrawTop(this.frameIndex <= this.AnimationFrames.Columns - 1 ? this.frameIndex : 0, x, y, 0, 3, canvas);
            return;
        }
        canvas.DrawSpriteScaled(sprite.Series, x, y, 3);
    }

    public void TickCooldownReset()
    {
        // Only moves Stage 1 to 0, and only once the cooldown has run out.
        if (this.Stage == 1 && Cooldown.RemainingSeconds <= 0)
        {
            this.Stage = 0;
        }
    }

    public virtual ObjectList CreateNullList()
    {
        return null;
    }

    public void AddItemLine(short index, int value)
    {
        // The " + ?" suffix widens the measured text only; the stored line keeps just index and
        // value. index must lie inside a loaded ItemTable.
        string text = GameItem.ItemTable[index].Label + " ";
        text = text + GameItem.FormatValue(value, GameItem.ItemTable[index].Tier) + " + ?";
        // Measured with Preset16 plus 10 px of padding; the stat-line overloads of EnqueueRequest
        // measure with Preset06 plus 4.
        int num = TextTheme.Preset16.MeasureTextWidthWrap(text) + 10;
        if (num > this.MaxWidth)
        {
            this.MaxWidth = num;
        }
        this.Lines.PushBack(new ItemDescriptor(index, value, GameItem.ItemTable[index].Level, -1));
        this.RecalcHeight();
    }

    public virtual ObjectList CreateNullLines()
    {
        return null;
    }

    public virtual bool IsSpecialStateTwoOrFour()
    {
        return false;
    }

    public static void LoadItemTable(AssetReader reader, bool saveVersion)
    {
        // With no reader, requests data set 2 through GameActionSender and leaves ItemTable
        // unchanged.
        if (reader == null)
        {
            GameActionSender.GetInstance().GetData(2);
            return;
        }
        try
        {
            // Layout read: a big-endian int16 entry count, then per entry a string and two raw
            // sbytes, then, if saveVersion is set, a big-endian int16 version saved under
            // "VerdataAttri".
            short num = reader.ReadInt16BigEndian();
            // The array is allocated before the loop, so an exception partway through leaves the
            // remaining slots null; the empty catch hides that failure from callers.
            GameItem.ItemTable = new ConfigEntry[num];
            for (int i = 0; i < num; i++)
            {
                string name = reader.ReadString();
                GameItem.ItemTable[i] = new ConfigEntry(name, reader.ReadRawSByte(), reader.ReadRawSByte());
            }
            if (saveVersion)
            {
                GameActionSender.AttributeDataVersion = reader.ReadInt16BigEndian();
                ClientSession.SaveMainImage(GameActionSender.AttributeDataVersion, "VerdataAttri");
            }
            reader.Close();
        }
        catch (Exception)
        {
        }
    }

    public void DrawItemWithFlag(CustomGuiRenderer canvas, int x, int y, int size, int mode, sbyte color)
    {
        this.DrawFull(canvas, x, y, size, mode, color, this.Stars, true);
    }

    public void DrawBadges(CustomGuiRenderer canvas, int x, int y, int size, int mode)
    {
        // Slot 0 to 2 picks a column of TextureFrame46, drawn near the bottom-left corner.
        if (this.Slot > -1 && this.Slot <= 2)
        {
            FrameRenderer.TextureFrame46.DrawTop(Slot, x - size / 2 + 2, y + size / 2 - 9, 0, 0, canvas);
        }
        if (this.Equipped == 1)
        {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite37, x + size / 2 - 1 - 8, y - size / 2 + 2, 0);
        }
        if (this.Enhancement > 0)
        {
            int shuzi = this.Enhancement;
            if (this.EnhanceMode == 1)
            {
                // In mode 1 only the last digit is shown, e.g. 23 gives 3; values above 100 (up to
                // 127 for an sbyte) show 10.
                shuzi = ((this.Enhancement <= 100) ? (this.Enhancement % 10) : 10);
            }
            PixelEffects.DrawPatternTwo(x, y, shuzi, size - 4, canvas, mode, true);
        }
        if (this.SocketIds == null)
        {
            return;
        }
        for (int i = 0; i < this.SocketIds.Length; i++)
        {
            // Default badge index is (id - 44) / 6, e.g. 56 gives 2. Integer division truncates
            // toward zero, so ids 39 to 43 also give 0, while 38 and below go negative and are
            // skipped by the range check further down.
            int num = (this.SocketIds[i] - 44) / 6;
            if (this.SocketIds[i] >= 324 && this.SocketIds[i] <= 326)
            {
                // Ids 324 to 326 cycle through indices 0 to 5, one step every 5 frames.
                num = GameClient.FrameCounter / 5 % 6;
            }
            else if (this.SocketIds[i] >= 241 && this.SocketIds[i] <= 270)
            {
                // Ids 241 to 270 map five ids per index, giving indices 0 to 5.
                num = (this.SocketIds[i] - 241) / 5;
            }
            else if ((this.SocketIds[i] >= 368 && this.SocketIds[i] <= 373) || (this.SocketIds[i] >= 362 && this.SocketIds[i] <= 367) || (this.SocketIds[i] >= 647 && this.SocketIds[i] <= 682))
            {
                // These three ranges all use index 6. Ids 362 to 367 are drawn from
                // TextureFrame32, while the other two ranges are drawn from TextureFrame33 by the
                // check further down.
                num = 6;
            }
            // Even sockets step right from the top-left corner by 9 px per pair, odd ones step
            // left from the bottom-right: i = 0 sits at top-left +5, i = 1 at bottom-right -5, and
            // i = 2 at top-left +14.
            int num2 = x - size / 2 + 5 + i / 2 * 9;
            int num3 = y - size / 2 + 5;
            if (i % 2 == 1)
            {
                num2 = x + size / 2 - 5 - i / 2 * 9;
                num3 = y + size / 2 - 5;
            }
            // The range check uses TextureFrame32's column count for both sheets.
            if (num >= 0 && num < FrameRenderer.TextureFrame32.Columns)
            {
                if ((this.SocketIds[i] >= 241 && this.SocketIds[i] <= 270) || (this.SocketIds[i] >= 368 && this.SocketIds[i] <= 373) || (this.SocketIds[i] >= 647 && this.SocketIds[i] <= 682))
                {
                    // Each badge has two columns, num * 2 and num * 2 + 1, that alternate every 5
                    // frames to blink.
                    FrameRenderer.TextureFrame33.DrawTop(num * 2 + GameClient.FrameCounter / 5 % 2, num2, num3, 0, 3, canvas);
                }
                else
                {
                    FrameRenderer.TextureFrame32.DrawTop(num * 2 + GameClient.FrameCounter / 5 % 2, num2, num3, 0, 3, canvas);
                }
            }
        }
    }

    public virtual ObjectList CreateNullFrameList()
    {
        return null;
    }

    public virtual ObjectList CreateNullFrameSet()
    {
        return null;
    }

    public virtual void DrawStatus(CustomGuiRenderer canvas, int x, int y, int size)
    {
        // Shows Stars as the count, through the same path as DrawStatusAlt and DrawStatusDefault.
        this.DrawStatusFrame(canvas, x, y, size, this.Stars);
    }

    public GameItem()
    {
    }

    public void DrawFull(CustomGuiRenderer canvas, int x, int y, int size, int mode, sbyte color)
    {
        this.DrawFull(canvas, x, y, size, mode, color, this.Stars, true);
    }

    public virtual ObjectList CreateNullItems()
    {
        return null;
    }

    public virtual void DrawStatusCore(CustomGuiRenderer canvas, int x, int y, int size, short value)
    {
        // With Count set, shows "Stars/Count" and uses Preset12 while Stars is below Count, e.g. 3
        // of 5 gives "3/5" in Preset12. Both branches place the sprite and text from
        // TextStyle.ScreenHeight / 2, not from size.
        if (this.Count > 0)
        {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite19, x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 6, 3);
            TextTheme theme = TextTheme.Preset11;
            if (Count > this.Stars)
            {
                theme = TextTheme.Preset12;
            }
            theme.DrawTextBlock(canvas, this.Stars.ToString() + "/" + this.Count.ToString(), x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 9 - 2, 2);
            return;
        }
        canvas.DrawSpriteScaled(FrameRenderer.FillSprite19, x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 6, 3);
        // Unlike DrawStatusFrame, this draws value even when it is 0 or 1.
        TextTheme.Preset11.DrawTextBlock(canvas, value.ToString() ?? "", x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 9 - 2, 2);
    }

    public short GetBaseId()
    {
        return this.BaseId;
    }

    public static string LookupLocalText(BattleMoveAnimation animation)
    {
        string text = "";
        // Keys TextCache by the effect id as a decimal string; a null result means the id has
        // never been looked up.
        text = (string)GameItem.TextCache.GetValue(animation.EffectId.ToString() ?? "");
        if (text == null)
        {
            // Stores "" before sending request 96, so later lookups find a non-null entry and do
            // not send again.
            GameItem.TextCache.SetValue(animation.EffectId.ToString() ?? "", "");
            GameActionSender.GetInstance().SendSbyteShortB(96, animation.EffectId);
            text = "";
        }
        // Every call that still finds empty text pushes the animation onto
        // BattleMoveAnimation.Instances again.
        if (text.Length == 0)
        {
            BattleMoveAnimation.Instances.PushBack(animation);
        }
        return text;
    }

    public virtual ObjectList CreateNullOptions()
    {
        return null;
    }

    public virtual ObjectList CreateNullFrames()
    {
        return null;
    }

    public void InsertTextLine(string text, sbyte color)
    {
        // Text line with index -1 placed at position 0 through InsertAtPosition; QueueTextLine
        // does the same through PlaceAt.
        this.Lines.InsertAtPosition(new ItemDescriptor(-1, 0, text, color, -1), 0);
        this.RecalcHeight();
    }

    public void DrawOverlay(CustomGuiRenderer canvas, int x, int y, int size, int mode)
    {
        // Goes through the overridable GetThumbnail, falls back to the animated TextureFrame11
        // when there is no series, and draws badges without any count text.
        SeriesAverager sprite = null;
        sprite = this.GetThumbnail();
        if (sprite != null && sprite.Series != null)
        {
            this.DrawAnimation(canvas, sprite, x, y);
        }
        else
        {
            FrameRenderer.TextureFrame11.DrawTop(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 3, canvas);
        }
        this.DrawBadges(canvas, x, y, size, mode);
    }

    public virtual void EnqueueRequest(string text, sbyte color)
    {
        // Free-text lines use index -1 and value 0, and they do not change MaxWidth.
        this.Lines.PushBack(new ItemDescriptor(-1, 0, text, color, -1));
        this.RecalcHeight();
    }

    public void QueueTextLine(string text, sbyte color)
    {
        this.Lines.PlaceAt(new ItemDescriptor(-1, 0, text, color, -1), 0);
        this.RecalcHeight();
    }

    public virtual void SetSelectedValue(int value)
    {
        this.SelectedValue = value;
        // The new value is also passed to the cooldown timer's reset, so it feeds the
        // RemainingSeconds checks on Stage.
        this.Cooldown.ResetTimerR(value);
    }

    public static string FormatDefinitionStatAlt(short index, int value, int toLevel, int fromLevel)
    {
        string text = GameItem.ItemTable[index].Label + " ";
        // The argument order differs: the value is scaled from fromLevel to toLevel.
        int num = GameItem.ScaleStat(value, fromLevel, toLevel);
        return text + GameItem.FormatValue(num, GameItem.ItemTable[index].Tier);
    }

    public static string DescribeDefinition(ConfigEntry entry)
    {
        // Returns the literal text "null" for a missing entry or a Category beyond ItemTable;
        // Category is the table index and Id the value to format.
        if (entry == null || entry.Category >= GameItem.ItemTable.Length)
        {
            return "null";
        }
        return GameItem.ItemTable[entry.Category].Label + " " + GameItem.FormatValue(entry.Id, GameItem.ItemTable[entry.Category].Tier);
    }

    public static string FormatSeconds(int value)
    {
        // Splits milliseconds into seconds and tenths with a comma, truncating the rest: 2399
        // gives "2,3s".
        return (value / 1000).ToString() + "," + (value % 1000 / 100).ToString() + "s";
    }

    public virtual void DrawStatusFrame(CustomGuiRenderer canvas, int x, int y, int size, short value)
    {
        // Same "Stars/Count" display as DrawStatusCore; without a Count, nothing is drawn unless
        // value is above 1, so a single item shows no number.
        if (this.Count > 0)
        {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite19, x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 6, 3);
            TextTheme theme = TextTheme.Preset11;
            if (Count > this.Stars)
            {
                theme = TextTheme.Preset12;
            }
            theme.DrawTextBlock(canvas, this.Stars.ToString() + "/" + this.Count.ToString(), x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 9 - 2, 2);
            return;
        }
        if (value > 1)
        {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite19, x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 6, 3);
            TextTheme.Preset11.DrawTextBlock(canvas, value.ToString() ?? "", x + TextStyle.ScreenHeight / 2 - 11, y + TextStyle.ScreenHeight / 2 - 9 - 2, 2);
        }
    }

    public virtual void OnItemsChanged(ConfigEntry[] entries)
    {
    }

    public static GameItem FindItemByKind(sbyte kind, short index, ObjectList items)
    {
        // Linear scan that returns the first item matching both Kind and ItemId2, or null.
        // FindItemByKindC and FindItemByKindE run the same search through other list accessors.
        for (int i = 0; i < items.CountSize(); i++)
        {
            GameItem item = (GameItem)items.RetrieveAt(i);
            if (item.Kind == kind && item.ItemId2 == index)
            {
                return item;
            }
        }
        return null;
    }

    public GameItem(sbyte kind, short imageId, short itemId)
    {
        this.Kind = kind;
        this.ImageId = imageId;
        this.ItemId2 = itemId;
        // Stars 0 and an empty DisplayName; with Count 0, DrawStatusFrame draws no number for this
        // item.
        this.Stars = 0;
    }

    public static string LookupItemName(short id)
    {
        // Same pattern as LookupLocalText on PotionItem.PotionLock: the first miss stores "" and
        // sends one request, and callers receive "" until the real name is stored.
        string text = (string)PotionItem.PotionLock.GetValue(id.ToString() ?? "");
        if (text == null)
        {
            PotionItem.PotionLock.SetValue(id.ToString() ?? "", "");
            GameActionSender.GetInstance().SendShortH2(id);
            return "";
        }
        return text;
    }

    public virtual ObjectList CreateEmptyItems()
    {
        return null;
    }

    public static ObjectList SortItemsByKind(ObjectList items)
    {
        // Two in-place selection passes on the list passed in, which is also returned; lists with
        // fewer than two items are left unchanged.
        int num = items.CountNullSafe();
        for (int i = 0; i < num - 1; i++)
        {
            int num2 = i;
            for (int j = i + 1; j < num; j++)
            {
                // First pass orders by SortOrder ascending; selection sort does not keep the order
                // of equal keys.
                if (((GameItem)items.LookupAt(j)).SortOrder < ((GameItem)items.LookupAt(num2)).SortOrder)
                {
                    num2 = j;
                }
            }
            if (num2 != i)
            {
                GameItem.SwapItems(items, i, num2);
            }
        }
        int num3 = 0;
        for (int k = 0; k < num - 1; k++)
        {
            num3 = k;
            for (int l = k + 1; l < num; l++)
            {
                // For each position k, swaps in the later Kind 4 item with the lowest ItemId2, if
                // that is lower than the ItemId2 at k; the item at k need not be Kind 4 and the
                // SortOrder is not checked.
                if (((GameItem)items.LookupAt(l)).Kind == 4 && ((GameItem)items.LookupAt(l)).ItemId2 < ((GameItem)items.LookupAt(num3)).ItemId2)
                {
                    num3 = l;
                }
            }
            if (num3 != k)
            {
                GameItem.SwapItems(items, k, num3);
            }
        }
        return items;
    }

    public short GetBaseIdAlt()
    {
        return this.BaseId;
    }

    public virtual void OnUse()
    {
    }

    public virtual ObjectList CreateCopiedList(sbyte mode)
    {
        ObjectList list = new ObjectList();
        list.PushBack(ShopTab.SellButton);
        return list;
    }

    public virtual ObjectList CreateNullAnimation()
    {
        return null;
    }

    public static string FormatValue(int value, sbyte format)
    {
        string text = "";
        // Format 0 is the plain integer; 1 and 10 use one decimal place with "%" or "s", 2 uses
        // two with "%". With 125, format 1 gives "12,5%" and format 2 gives "1,25%". Any other
        // format returns "".
        switch (format)
        {
            case 0:
                text += value.ToString();
                break;
            case 1:
                // The fraction digits pass through TrigLookup.AbsoluteValueC before the modulo.
                text = text + (value / 10).ToString() + "," + (TrigLookup.AbsoluteValueC(value) % 10).ToString() + "%";
                break;
            case 2:
                text = text + (value / 100).ToString() + "," + (TrigLookup.AbsoluteValueC(value) % 100).ToString() + "%";
                break;
            case 10:
                text = text + (value / 10).ToString() + "," + (TrigLookup.AbsoluteValueC(value) % 10).ToString() + "s";
                break;
        }
        return text;
    }

    public virtual void OnSelect()
    {
    }

    /// <summary>
    /// Height is one line more than the line count, times LineScale, plus 22 for a header and 14
    /// for a footer. Any excess over the screen height minus 1.5 menu heights becomes ScrollOffset.
    /// Example: 10 lines at 16 px give 176.
    /// </summary>
    public void RecalcHeight()
    {
        this.ContentHeight = (this.Lines.CountNullSafe() + 1) * GameClient.LineScale;
        if (this.HeaderFlag > 0)
        {
            this.ContentHeight += 22;
        }
        if (this.FooterFlag == 1)
        {
            this.ContentHeight += 14;
        }
        // ButtonHeight * 3 / 2 multiplies first, so a button height of 25 reserves 37 px.
        if (this.ContentHeight > TextStyle.ScreenHeight - GameClient.ButtonHeight * 3 / 2)
        {
            this.ScrollOffset = this.ContentHeight - (TextStyle.ScreenHeight - GameClient.ButtonHeight * 3 / 2);
            return;
        }
        this.ScrollOffset = 0;
    }

    public static ObjectList BuildStatDiff(GameItem item, int targetLevel)
    {
        ObjectList list = new ObjectList();
        // Returns null for a null item, or for a positive Tier that differs from the player's.
        if (item == null || (item.Tier != GameScreen.Player.Tier && item.Tier > 0))
        {
            return null;
        }
        // The comparison partner is the player's equipped item stored under the same TextureId
        // string; with none, the list stays empty and null is returned.
        GameItem equipped = (GameItem)GameScreen.Player.EquippedItems.GetValue(item.TextureId.ToString() ?? "");
        if (equipped != null)
        {
            for (int i = 0; i < item.Lines.CountNullSafe(); i++)
            {
                ItemDescriptor line = (ItemDescriptor)item.Lines.LookupAt(i);
                bool found = false;
                // Only lines with a table index and Priority equal to ItemDescriptor.HundredCode
                // are compared; every other line produces a blank row, so the result stays
                // row-aligned with item.Lines.
                if (line.Index >= 0 && line.Priority == ItemDescriptor.HundredCode)
                {
                    for (int j = 0; j < equipped.Lines.CountNullSafe(); j++)
                    {
                        ItemDescriptor equippedLine = (ItemDescriptor)equipped.Lines.LookupAt(j);
                        if (line.Index == equippedLine.Index)
                        {
                            // Scales this item's amount from its Enhancement to targetLevel before
                            // subtracting. Example: amount 100 from level 0 to 3 gives 100 + 100 *
                            // 30 / 100 = 130; against an equipped 120 this gives "+10" in color 1.
                            int num = GameItem.ScaleStat(line.Amount, item.Enhancement, targetLevel) - equippedLine.Amount;
                            sbyte color = 6;
                            string text = GameItem.FormatValue(num, GameItem.ItemTable[line.Index].Tier);
                            // Zero counts as a gain: it gets a "+" prefix and color 1; negative
                            // differences keep their sign and color 6.
                            if (num >= 0)
                            {
                                text = "+" + GameItem.FormatValue(num, GameItem.ItemTable[line.Index].Tier);
                                color = 1;
                            }
                            list.PushBack(new ItemDescriptor(-1, num, text, color, -1));
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    list.PushBack(new ItemDescriptor(-1, 0, "", 0, -1));
                }
            }
        }
        // An empty result becomes null, so callers test for null, not for an empty list.
        if (list.CountNullSafe() == 0)
        {
            list = null;
        }
        return list;
    }

    public void StartCooldownFive()
    {
        if (this.Stage == 0 && Cooldown.RemainingSeconds <= 1)
        {
            this.Stage = 5;
        }
    }

    public GameItem(sbyte kind, short imageId, short index, int quantity)
    {
        this.Kind = kind;
        this.ImageId = imageId;
        this.ItemId2 = index;
        this.Quantity = quantity;
        // Like the three-argument constructor, with Quantity set from the caller.
        this.Stars = 0;
    }

    public void DrawItemHighlighted(CustomGuiRenderer canvas, int x, int y, int size, int mode, sbyte color, short count)
    {
        this.DrawFull(canvas, x, y, size, mode, color, count, true);
    }

    public void EnqueueRequest(short index, int value, sbyte colorOverride)
    {
        string text = GameItem.ItemTable[index].Label + " ";
        text += GameItem.FormatValue(value, GameItem.ItemTable[index].Tier);
        // Width is the Preset06 text width plus 4, then 12 more for an equipped item, 12 for Tier
        // 1 or above and 16 for a positive Enhancement.
        int num = TextTheme.Preset06.MeasureTextWidthWrap(text) + 4;
        if (this.Equipped == 1)
        {
            num += 12;
        }
        if (this.Tier >= 1)
        {
            num += 12;
        }
        if (this.Enhancement > 0)
        {
            num += 16;
        }
        if (num > this.MaxWidth)
        {
            this.MaxWidth = num;
        }
        // The table entry's Level is used unless colorOverride is 0 to 8; the raw colorOverride is
        // still stored, so 9 or -1 falls back to the table value.
        sbyte color = GameItem.ItemTable[index].Level;
        if (colorOverride >= 0 && colorOverride <= 8)
        {
            color = colorOverride;
        }
        this.Lines.PushBack(new ItemDescriptor(index, value, color, colorOverride));
        this.RecalcHeight();
    }

    public ObjectList CopySpriteListAlt()
    {
        ObjectList list = new ObjectList();
        if (SelectionScreen.Current != null)
        {
            list.StackItem(SelectionScreen.Current.ActionButton);
        }
        return list;
    }

    public static GameItem FindItemByKindC(sbyte kind, short index, ObjectList items)
    {
        for (int i = 0; i < items.SizeOrOne(); i++)
        {
            GameItem item = (GameItem)items.ObtainAt(i);
            if (item.Kind == kind && item.ItemId2 == index)
            {
                return item;
            }
        }
        return null;
    }

    private static string NormalizeLineBreaks(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return "";
        }
        // Order matters: the escaped text pair "\r\n" (backslash characters) is replaced before
        // the single "\n" and "\r" escapes, and a real CRLF before a lone CR, so each pair yields
        // one newline rather than two. Backspace, NEL and the Unicode line and paragraph
        // separators also become newlines, tabs become spaces and NUL characters are removed.
        return value.Replace("\\r\\n", "\n").Replace("\\n", "\n").Replace("\\r", "\n").Replace("\r\n", "\n").Replace('\r', '\n').Replace('\u0008', '\n').Replace('\u0085', '\n').Replace('\u2028', '\n').Replace('\u2029', '\n').Replace('\t', ' ').Replace("\0", "");
    }

    public void EnqueueRequest(short index, int value, sbyte colorOverride, sbyte format)
    {
        string text = GameItem.ItemTable[index].Label + " ";
        // A format of -1 takes the format from the table's Tier; any other value is passed to
        // FormatValue directly.
        text = ((format == -1) ? (text + GameItem.FormatValue(value, GameItem.ItemTable[index].Tier)) : (text + GameItem.FormatValue(value, format)));
        int num = TextTheme.Preset06.MeasureTextWidthWrap(text) + 4;
        if (this.Equipped == 1)
        {
            num += 12;
        }
        if (this.Tier >= 1)
        {
            num += 12;
        }
        if (this.Enhancement > 0)
        {
            num += 16;
        }
        if (num > this.MaxWidth)
        {
            this.MaxWidth = num;
        }
        sbyte color = GameItem.ItemTable[index].Level;
        if (colorOverride >= 0 && colorOverride <= 8)
        {
            color = colorOverride;
        }
        this.Lines.PushBack(new ItemDescriptor(index, value, color, colorOverride));
        this.RecalcHeight();
    }

    public static void RemoveItemsByKind(sbyte kind, ObjectList items)
    {
        for (int i = 0; i < items.CountNullSafe(); i++)
        {
            GameItem item = (GameItem)items.LookupAt(i);
            if (item.Kind == kind)
            {
                items.UnlinkItem(item);
                // Steps back after a removal so the same index is read again on the next loop.
                i--;
            }
        }
    }

    public void DrawAnimatedItemFlat(CustomGuiRenderer canvas, int x, int y, int size, int mode)
    {
        SeriesAverager sprite = null;
        sprite = this.GetThumbnail();
        if (sprite != null && sprite.Series != null)
        {
            this.DrawAnimation(canvas, sprite, x, y);
        }
        else
        {
            FrameRenderer.TextureFrame11.DrawTop(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 3, canvas);
        }
        // Draws no badges; the enhancement number comes from SparkEffects and uses the raw
        // Enhancement, not the EnhanceMode reduction applied in DrawBadges.
        if (this.Enhancement > 0)
        {
            SparkEffects.DrawPatternTwo(x, y, this.Enhancement, size - 4, canvas, mode, true);
        }
    }

    public virtual void OnRelease()
    {
    }

    private void InitAnimationFrames(SeriesAverager sprite)
    {
        if (sprite != null && sprite.Series != null)
        {
            // The frame size equals the sheet's width in cells, and frames are built only when
            // height / 2 is at least that width; otherwise AnimationFrames stays null.
            int num = LoadedImage.MeasureWidthInCells3(sprite.Series.Picture);
            if (LoadedImage.MeasureHeightInCells2(sprite.Series.Picture) / 2 >= num)
            {
                this.AnimationFrames = new TileSheet(sprite.Series, num, num);
            }
            this.UseCustomFrames = true;
        }
    }

    public virtual void OnItemsAssigned(ConfigEntry[] entries)
    {
    }

    public virtual void DrawStackCount(CustomGuiRenderer canvas, int x, int y, int size, int count)
    {
        // The count argument is not used; this draws DrawFull with mode 0, color 5 and Stars as
        // the count.
        this.DrawFull(canvas, x, y, size, 0, 5);
    }

    public virtual void EnqueueRequest(string text, sbyte color, sbyte colorOverride)
    {
        this.Lines.PushBack(new ItemDescriptor(-1, 0, text, color, colorOverride));
        this.RecalcHeight();
    }

    public virtual void SetSelectedValueAlt(int value)
    {
        this.SelectedValue = value;
        this.Cooldown.ResetTimerR(value);
    }

    public void DrawFull(CustomGuiRenderer canvas, int x, int y, int size, int mode, sbyte color, short count, bool showCount)
    {
        // Uses ResolveDefaultSprite directly, so GetThumbnail overrides do not apply here.
        SeriesAverager sprite = this.ResolveDefaultSprite();
        if (sprite != null && sprite.Series != null)
        {
            this.DrawAnimation(canvas, sprite, x, y);
        }
        else
        {
            FrameRenderer.TextureFrame11.DrawTop(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 3, canvas);
        }
        // Kind 3 always shows "Lv." plus Enhancement in the theme returned for color, and
        // showCount is ignored for it.
        if (this.Kind == 3)
        {
            FrameRenderer.ToElementType(color).DrawTextBlock(canvas, "Lv." + this.Enhancement.ToString(), x + TextStyle.ScreenHeight / 2 - 2, y + TextStyle.ScreenHeight / 2 - 9 - 2, 1);
        }
        else if (showCount)
        {
            this.DrawStatusFrame(canvas, x, y, size, count);
        }
        this.DrawBadges(canvas, x, y, size, mode);
    }

    public virtual void DrawStatusAlt(CustomGuiRenderer canvas, int x, int y, int size)
    {
        this.DrawStatusFrame(canvas, x, y, size, this.Stars);
    }

    public virtual void DrawExtra(CustomGuiRenderer canvas, int x, int y, int size)
    {
    }

    public virtual ObjectList CreateNullSprites()
    {
        return null;
    }

    public bool TryLoadTextFlag(short id)
    {
        // While Text is empty, fetches it through LookupItemName; the first call for an id only
        // sends a request and returns false, so callers retry later.
        if (this.Text == null || this.Text.Length == 0)
        {
            this.TextKey = id;
            this.Text = GameItem.LookupItemName(this.TextKey);
            if (this.Text.Length == 0)
            {
                return false;
            }
        }
        // Each call that returns true appends the text lines to Lines again.
        this.AddLines(this.Text);
        return true;
    }

    public void StartCooldownThree()
    {
        // Only from Stage 0, with at most 1 second left on the cooldown; StartCooldownFive applies
        // the same test but sets 5.
        if (this.Stage == 0 && Cooldown.RemainingSeconds <= 1)
        {
            this.Stage = 3;
        }
    }

    public virtual void DrawWithLevel(CustomGuiRenderer canvas, int x, int y, int size)
    {
    }

    public ObjectList CopySpriteList()
    {
        ObjectList list = new ObjectList();
        if (SelectionScreen.Current != null)
        {
            list.PushBack(SelectionScreen.Current.ActionButton);
        }
        return list;
    }

    public SeriesAverager ResolveDefaultSprite()
    {
        SeriesAverager sprite = null;
        // Kind selects the image path and the number passed to LoadImageById; any Kind not listed
        // returns null, and the draw methods then show the TextureFrame11 animation.
        if (this.Kind == 3)
        {
            sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.ItemsPath, 3000);
        }
        if (this.Kind == 7)
        {
            sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.MaterialPath, 6500);
        }
        if (this.Kind == 4)
        {
            sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.PotionPath, 2000);
        }
        if (this.Kind == 100)
        {
            sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.DialogPath, 9000);
        }
        if (this.Kind == 104)
        {
            sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.SkillPath, 4000);
        }
        if (this.Kind == 105)
        {
            sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.FashionItemPath, 20000);
        }
        if (this.Kind == 110)
        {
            sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.CombinedImagePath, 23000);
        }
        return sprite;
    }

    private static void SwapItems(ObjectList list, int first, int second)
    {
        // Reads the second element before the first overwrites it.
        object value = list.LookupAt(second);
        list.ModifyAt(list.LookupAt(first), second);
        list.ModifyAt(value, first);
    }

    public static GameItem FindItemByKindE(sbyte kind, short index, ObjectList items)
    {
        for (int i = 0; i < items.CountNullSafe(); i++)
        {
            GameItem item = (GameItem)items.LookupAt(i);
            if (item.Kind == kind && item.ItemId2 == index)
            {
                return item;
            }
        }
        return null;
    }

    public virtual void DrawOverlay(CustomGuiRenderer canvas, int x, int y, int size)
    {
        SeriesAverager sprite = null;
        sprite = this.GetThumbnail();
        if (sprite != null && sprite.Series != null)
        {
            this.DrawAnimation(canvas, sprite, x, y);
        }
        else
        {
            FrameRenderer.TextureFrame11.DrawTop(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 3, canvas);
        }
        // Same as the five-argument DrawOverlay with mode fixed at 0.
        this.DrawBadges(canvas, x, y, size, 0);
    }

    public virtual ObjectList CreateMarkedList(sbyte kind)
    {
        // Only Kind 110 gets a button list: Level 1 gives the info button, any other Level the buy
        // button.
        if (this.Kind == 110)
        {
            ObjectList list = new ObjectList();
            if (this.Level == 1)
            {
                list.PushBack(ShopTab.InfoButton);
            }
            else
            {
                list.PushBack(ShopTab.BuyButton);
            }
            return list;
        }
        return null;
    }

    public virtual void OnItemsReplaced(ConfigEntry[] entries)
    {
    }

    public GameItem(sbyte kind, short itemId, short imageId, short stars, sbyte level, sbyte enhancement)
    {
        this.Kind = kind;
        this.ItemId2 = itemId;
        this.ImageId = imageId;
        this.Stars = stars;
        this.Level = level;
        this.Enhancement = enhancement;
        // The " +n" suffix is added only for a positive Enhancement, e.g. 3 gives ItemName
        // followed by " +3"; ItemName is not assigned by this constructor.
        if (this.Enhancement > 0)
        {
            this.DisplayName = this.ItemName + " +" + this.Enhancement.ToString();
            return;
        }
        this.DisplayName = this.ItemName;
    }

    public virtual ObjectList CreateBlankList()
    {
        return null;
    }

    public void StartCooldownOne()
    {
        // From Stage 1 with the cooldown at 0 or less, goes to 3; TickCooldownReset tests the same
        // condition but goes to 0.
        if (this.Stage == 1 && Cooldown.RemainingSeconds <= 0)
        {
            this.Stage = 3;
        }
    }

    public virtual void DrawStatusDefault(CustomGuiRenderer canvas, int x, int y, int size)
    {
        this.DrawStatusFrame(canvas, x, y, size, this.Stars);
    }

    public static ObjectList BuildStatDiff(GameItem item)
    {
        ObjectList list = new ObjectList();
        // Unlike the scaled overload, accepts only Kind 3 and compares raw amounts without
        // ScaleStat.
        if (item == null || ((item.Tier != GameScreen.Player.Tier && item.Tier > 0) || item.Kind != 3))
        {
            return null;
        }
        GameItem equipped = (GameItem)GameScreen.Player.EquippedItems.GetValue(item.TextureId.ToString() ?? "");
        if (equipped != null)
        {
            for (int i = 0; i < item.Lines.CountNullSafe(); i++)
            {
                ItemDescriptor line = (ItemDescriptor)item.Lines.LookupAt(i);
                bool found = false;
                if (line.Index >= 0 && line.Priority == ItemDescriptor.HundredCode)
                {
                    for (int j = 0; j < equipped.Lines.CountNullSafe(); j++)
                    {
                        ItemDescriptor equippedLine = (ItemDescriptor)equipped.Lines.LookupAt(j);
                        if (line.Index == equippedLine.Index)
                        {
                            int num = line.Amount - equippedLine.Amount;
                            sbyte color = 6;
                            string text = GameItem.FormatValue(num, GameItem.ItemTable[line.Index].Tier);
                            if (num >= 0)
                            {
                                text = "+" + GameItem.FormatValue(num, GameItem.ItemTable[line.Index].Tier);
                                color = 1;
                            }
                            list.PushBack(new ItemDescriptor(-1, num, text, color, -1));
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    list.PushBack(new ItemDescriptor(-1, 0, "", 0, -1));
                }
            }
        }
        if (list.CountNullSafe() == 0)
        {
            list = null;
        }
        return list;
    }

    public virtual ObjectList CreateCopiedListAlt(sbyte mode)
    {
        ObjectList list = new ObjectList();
        list.PushItem(ShopTab.SellButton);
        return list;
    }

    public void AddLines(string text)
    {
        // Null or empty text normalizes to "" and adds nothing, not even the quantity line.
        text = GameItem.NormalizeLineBreaks(text);
        if (text.Length != 0)
        {
            string[] array = TextTheme.Preset15.WrapTextArrayG(text, this.MaxWidth);
            bool flag = false;
            for (int i = 0; i < array.Length; i++)
            {
                // Wrapped pieces are right-trimmed, and blank ones are dropped.
                string str = array[i]?.TrimEnd();
                if (!string.IsNullOrEmpty(str))
                {
                    this.EnqueueRequest(str, 0);
                    flag = true;
                }
            }
            // If wrapping gave no usable line, the whole text is added as one line with its
            // newlines turned into spaces.
            if (!flag)
            {
                string line = text.Replace('\n', ' ').Trim();
                if (line.Length != 0)
                {
                    this.EnqueueRequest(line, 0);
                }
            }
            // The quantity line is added unless Wrapped is set and Stars is 1 or less, e.g.
            // Wrapped with Stars 1 shows no quantity.
            if (!this.Wrapped || this.Stars > 1)
            {
                this.EnqueueRequest(Strings.Quantity + ": " + this.Stars.ToString(), 0);
            }
        }
    }

    public virtual ObjectList ResolveEmptyItems()
    {
        return null;
    }

    public static int ScaleStat(int value, int fromLevel, int toLevel)
    {
        if (toLevel == fromLevel)
        {
            return value;
        }
        // Strips the fromLevel bonus, then applies the toLevel one, with each division truncating.
        // Example: 130 from level 3 to 5 gives 130 * 100 / 130 = 100, then 100 + 100 * 60 / 100 =
        // 160. Both levels must index UpgradeCosts, so they must lie in 0 to 16.
        int num = value * 100 / (GameItem.UpgradeCosts[fromLevel] + 100);
        return num + num * GameItem.UpgradeCosts[toLevel] / 100;
    }

    public static NamedTable ItemCache = new NamedTable();

    public static NamedTable SkillCache = new NamedTable();

    public static NamedTable ConfigCache = new NamedTable();

    /// <summary>
    /// String-keyed cache used by LookupLocalText, where "" marks an id already requested.
    /// </summary>
    public static NamedTable TextCache = new NamedTable();

    /// <summary>
    /// Draws the enhancement number in DrawBadges; SparkEffects does the same in
    /// DrawAnimatedItemFlat.
    /// </summary>
    public static TileRenderer PixelEffects = new TileRenderer();

    public static TileRenderer AuraEffects = new TileRenderer();

    public static TileRenderer SparkEffects = new TileRenderer();

    /// <summary>
    /// Percentage bonus per level used by ScaleStat, indices 0 to 16; from level 10 onward it stays
    /// at 150.
    /// </summary>
    public static int[] UpgradeCosts = new int[]
    {
        0,
        10,
        20,
        30,
        45,
        60,
        75,
        90,
        110,
        130,
        150,
        150,
        150,
        150,
        150,
        150,
        150
    };

    public virtual void OnClear()
    {
    }

    // Values the server sends for some items, and names the callers use for members above.
    public int Category, SubType, SubKind, Value, Quality, Refinement, Price, GemPrice, Amount, SlotType, ListingId, ItemType, SuccessRate, SocketCapacity, OwnerSlot, Position, SpecialSocketCount, OGHHILJAKOD, TileImageId;
    public short TemplateId, Index, RequiredLevel, SkinId;
    public sbyte EffectType, Flags, Option, DescriptionIndex;
    public bool IsSelected, IsRevealed, IsQuickSlotted;
    public string Title, QuantityText;
    /// <summary>
    /// The setter casts to sbyte, so values outside -128 to 127 wrap, e.g. 200 is stored as -56;
    /// OptionValue and DescriptionValue behave the same way.
    /// </summary>
    public int Grade { get { return Flags; } set { Flags = (sbyte)value; } }
    public int OptionValue { get { return Option; } set { Option = (sbyte)value; } }
    public int DescriptionValue { get { return DescriptionIndex; } set { DescriptionIndex = (sbyte)value; } }
    public int GoldPrice { get { return Price; } set { Price = value; } }
    /// <summary>
    /// The color is cast to sbyte and the line goes to position 0; ShowMessage, ShowNotice and
    /// ShowInfoMessage do the same.
    /// </summary>
    public void ShowQueuedMessage(string text, int color) { QueueTextLine(text, (sbyte)color); }
    public short ItemId { get { return ItemId2; } set { ItemId2 = value; } }
    public static string FormatBackText(int value, sbyte format) { return FormatValue(value, format); }
    public static ObjectList BuildInfoList(GameItem item, int targetLevel) { return BuildStatDiff(item, targetLevel); }
    public static ObjectList BuildInfoLines(GameItem item, int targetLevel) { return BuildStatDiff(item, targetLevel); }
    /// <summary>
    /// Scales from Enhancement to Level through the scaled overload; it does not call the Kind 3
    /// only overload.
    /// </summary>
    public static ObjectList BuildInfoList(GameItem item) { return BuildStatDiff(item, item.Level); }
    public static ObjectList BuildInfoLines(GameItem item) { return BuildStatDiff(item, item.Level); }
    public static ObjectList BuildInfoItems(GameItem item) { return BuildStatDiff(item, item.Level); }
    public void ShowMessage(string text, int color) { QueueTextLine(text, (sbyte)color); }
    public void ShowNotice(string text, int color) { QueueTextLine(text, (sbyte)color); }
    public void ShowInfoMessage(string text, int color) { QueueTextLine(text, (sbyte)color); }
}
