/*
 * Decodes a packed animation from a signed-byte buffer into source rectangles, per-frame part
 * groups, a playback sequence and segment tables, then steps and draws it. Refresh and Refresh3
 * look up a cache entry keyed by Id as a string. While its data is absent they ask the server for
 * it, throttled by NextRequestTime; once it is present they pass it to LoadData. ReadEntry2 parses
 * a server reply and binds it to an entry that one of them already created. AdvanceFrame moves
 * SequenceIndex through Sequence according to PlayMode and sets CurrentFrame, which DrawOverlay2
 * uses to pick the part group to draw.
 */
using System;
using UnityEngine;

public partial class SpriteAnimation
{
    /// <summary>
    /// SetLayer2, SetDepth and SetOrder have the same effect: each only stores the value in Layer.
    /// </summary>
    public void SetLayer2(int layer)
    {
        this.Layer = layer;
    }

    /// <summary>
    /// Layout: a frame count byte, five unsigned bytes per frame, an int16 group count, then per
    /// group a part count and per part two int16s, a byte, Kind and Level. After these come a
    /// sequence length byte, int16 sequence entries, one skipped byte, three length-prefixed
    /// segment arrays and three flag bytes. Any exception, including data that runs short, stops
    /// parsing silently, so fields assigned before it keep their new values and later ones keep
    /// their old ones.
    /// </summary>
    public void LoadData(sbyte[] data, bool mirrored)
    {
        if (data == null)
        {
            return;
        }
        AssetReader reader = null;
        try
        {
            bool extended = true;
            // Old groups and rectangles are dropped first, so a failed parse never mixes them with
            // new ones.
            Frames.DropAll();
            this.Frames2 = null;
            reader = new AssetReader(new BytePayload(data));
            int frameCount = reader.ReadRawSByte();
            this.Frames2 = new SpriteFrame[frameCount];
            for (int i = 0; i < frameCount; i++)
            {
                this.Frames2[i] = new SpriteFrame(reader.ReadUnsignedByteFast(), reader.ReadUnsignedByteFast(), reader.ReadUnsignedByteFast(), reader.ReadUnsignedByteFast(), reader.ReadUnsignedByteFast());
            }
            int maxY = 0;
            int minY = 10000;
            int groupCount = reader.ReadInt16BigEndian();
            for (int j = 0; j < groupCount; j++)
            {
                sbyte partCount = reader.ReadRawSByte();
                ObjectList firstParts = new ObjectList();
                ObjectList secondParts = new ObjectList();
                for (int k = 0; k < partCount; k++)
                {
                    PackedCoords part = new PackedCoords(reader.ReadInt16BigEndian(), reader.ReadInt16BigEndian(), reader.ReadRawSByte());
                    if (extended)
                    {
                        part.Kind = reader.ReadRawSByte();
                        part.Level = reader.ReadRawSByte();
                        if (mirrored)
                        {
                            // Mirroring turns Kind 1 into 0 and every other value into 1;
                            // DrawOverlay2 gives Kind 1 parts draw transform 2 and all others 0.
                            part.Kind = (sbyte)(part.Kind != 0 ? 0 : 1);
                        }
                    }
                    // A nonzero Level puts a part in the second list, which is the only list
                    // DrawOverlay2 reads.
                    if (part.Level != 0)
                    {
                        secondParts.PushBack(part);
                    }
                    else
                    {
                        firstParts.PushBack(part);
                    }
                    // maxY and minY span the TrigLookup.AbsoluteValueC(Y) values of every part in
                    // every group; with no parts at all minY stays 10000.
                    if (maxY < TrigLookup.AbsoluteValueC(part.Y))
                    {
                        maxY = TrigLookup.AbsoluteValueC(part.Y);
                    }
                    if (TrigLookup.AbsoluteValueC(part.Y) < minY)
                    {
                        minY = TrigLookup.AbsoluteValueC(part.Y);
                    }
                }
                Frames.PushBack(new ListMerger(firstParts, secondParts));
            }
            // With zero frames this indexing throws, and the outer catch leaves BaseOffset,
            // MaxExtent and the sequence as they were.
            this.BaseWidth = this.Frames2[0].Width;
            this.BaseOffset = minY;
            this.MaxExtent = (short)maxY;
            short length = 0;
            if (extended)
            {
                length = (short)reader.ReadUnsignedByteFast();
            }
            else
            {
                length = reader.ReadInt16BigEndian();
            }
            this.Sequence = new sbyte[length];
            for (int l = 0; l < length; l++)
            {
                // Entries are read as int16 but only the low 8 bits are kept: for example, 300
                // becomes 44.
                this.Sequence[l] = (sbyte)((int)reader.ReadInt16BigEndian());
            }
            if (extended)
            {
                // One byte is skipped. Segments[2] is not filled here and keeps whatever it held
                // before.
                reader.ReadRawSByte();
                length = reader.ReadRawSByte();
                this.Segments[0] = new sbyte[length];
                for (int m = 0; m < length; m++)
                {
                    this.Segments[0][m] = reader.ReadRawSByte();
                }
                length = reader.ReadRawSByte();
                this.Segments[1] = new sbyte[length];
                for (int n = 0; n < length; n++)
                {
                    this.Segments[1][n] = reader.ReadRawSByte();
                }
                length = reader.ReadRawSByte();
                this.Segments[3] = new sbyte[length];
                for (int o = 0; o < length; o++)
                {
                    this.Segments[3][o] = reader.ReadRawSByte();
                }
            }
            this.IsDirty = true;
            try
            {
                this.Flags[0] = (sbyte)(this.Segments[0].Length - 7);
                this.Flags[1] = (sbyte)(this.Segments[1].Length - 7);
                this.Flags[2] = (sbyte)(this.Segments[2].Length - 7);
                this.Flags[3] = (sbyte)(this.Segments[3].Length - 7);
            }
            catch (Exception)
            {
            }
            // Flags end with these three stream bytes, and the fourth slot copies the third.
            this.Flags[0] = reader.ReadRawSByte();
            this.Flags[1] = reader.ReadRawSByte();
            this.Flags[2] = reader.ReadRawSByte();
            this.Flags[3] = this.Flags[2];
        }
        catch (Exception)
        {
        }
        finally
        {
            try
            {
                reader.Close();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// A placeholder entry is cached on the first call so ReadEntry2 can later find and fill it.
    /// </summary>
    public void Refresh3(bool mirrored)
    {
        PayloadReader entry = (PayloadReader)SpriteAnimation.Cache.GetValue(this.Id + "");
        if (entry == null)
        {
            entry = new PayloadReader();
            SpriteAnimation.Cache.SetValue(this.Id + "", entry);
        }
        if (entry.Key == null || entry.Segment == null)
        {
            // At most one request is sent until LastServerTime reaches 1000 past the previous
            // request.
            if (GameClient.LastServerTime >= this.NextRequestTime)
            {
                this.NextRequestTime = GameClient.LastServerTime + 1000L;
                GameActionSender.GetInstance().SendItemId(0, this.Id);
            }
        }
        if (entry.Key != null && entry.Segment != null)
        {
            // CurrentIndex is LastServerTime divided by 1000, truncated.
            entry.CurrentIndex = GameClient.LastServerTime / 1000L;
            this.LoadData(entry.Key, mirrored);
            this.IsDirty = true;
        }
    }

    /// <summary>
    /// Reply layout: an int16 id, an int16 length and that many bytes as the segment, then an int32
    /// length and that many bytes as the key. Data is bound only when the cache already holds an
    /// entry for the id; otherwise null is returned. SaveSkillEffectData receives the whole buffer
    /// either way.
    /// </summary>
    public static PayloadReader ReadEntry2(sbyte[] data, bool unused)
    {
        PayloadReader entry = null;
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
            short id = reader.ReadInt16BigEndian();
            sbyte[] segment = new sbyte[(reader.ReadInt16BigEndian())];
            reader.FillBuffer(ref segment);
            sbyte[] key = new sbyte[(reader.ReadInt32BigEndian())];
            reader.FillBuffer(ref key);
            entry = (PayloadReader)SpriteAnimation.Cache.GetValue(id.ToString() ?? "");
            if (entry != null)
            {
                entry.BindSegmentVariant22(segment, key);
                entry.CurrentIndex = GameClient.LastServerTime / 1000L;
            }
            SpriteAnimation.SaveSkillEffectData(data, id);
        }
        catch (Exception)
        {
        }
        return entry;
    }

    /// <summary>
    /// Same flow as Refresh3, except that it calls the one-argument LoadData overload.
    /// </summary>
    public void Refresh()
    {
        PayloadReader entry = (PayloadReader)SpriteAnimation.Cache.GetValue(this.Id + "");
        if (entry == null)
        {
            entry = new PayloadReader();
            SpriteAnimation.Cache.SetValue(this.Id + "", entry);
        }
        if (entry.Key == null || entry.Segment == null)
        {
            if (GameClient.LastServerTime >= this.NextRequestTime)
            {
                this.NextRequestTime = GameClient.LastServerTime + 1000L;
                GameActionSender.GetInstance().SendItemId(0, this.Id);
            }
        }
        if (entry.Key != null && entry.Segment != null)
        {
            entry.CurrentIndex = GameClient.LastServerTime / 1000L;
            this.LoadData(entry.Key);
            this.IsDirty = true;
        }
    }

    public void SetDepth(int layer)
    {
        this.Layer = layer;
    }

    /// <summary>
    /// Neither argument is stored; every field keeps its declared initial value.
    /// </summary>
    public SpriteAnimation(short id, sbyte[] data)
    {
    }

    public void AdvanceFrame()
    {
        // Because && binds tighter than ||, a ready animation returns early only when both Frames
        // and Sequence are empty.
        if (!this.IsReady() || Frames.CountNullSafe() <= 0 && this.Sequence.Length == 0)
        {
            return;
        }
        try
        {
            switch (PlayMode)
            {
                // Forward: wraps to 0 and flags IsFinished on the wrap only when not looping.
                case 0:
                {
                    this.SequenceIndex++;
                    if (SequenceIndex >= this.Sequence.Length)
                    {
                        if (!this.IsLooping)
                        {
                            this.IsFinished = true;
                        }
                        this.SequenceIndex = 0;
                    }
                    this.CurrentFrame = this.Sequence[SequenceIndex];
                    break;
                }
                // Restart: always wraps to 0 and flags IsFinished on each wrap.
                case 1:
                {
                    this.SequenceIndex++;
                    if (SequenceIndex >= this.Sequence.Length)
                    {
                        this.SequenceIndex = 0;
                        this.IsFinished = true;
                    }
                    this.CurrentFrame = this.Sequence[SequenceIndex];
                    break;
                }
                // Timed: wraps silently, and finishes once the RuntimeUtils.UnixTimeMilliseconds
                // clock passes ExpireTick.
                case 2:
                {
                    this.SequenceIndex++;
                    if (this.SequenceIndex >= this.Sequence.Length)
                    {
                        this.SequenceIndex = 0;
                    }
                    if (this.ExpireTick - RuntimeUtils.UnixTimeMilliseconds() < 0L)
                    {
                        this.IsFinished = true;
                    }
                    this.CurrentFrame = this.Sequence[SequenceIndex];
                    break;
                }
                // Delayed: the index may reach Sequence.Length, which shows frame -1, a blank
                // frame. It resets only after it passes Length and either LoopCount is 0 or below,
                // or LoopCount * 1000 has elapsed since LastLoopTime. For example, with 4 entries
                // and LoopCount 2, the blank frame is shown until 2000 ms have passed, then index
                // 0 resumes.
                case 3:
                {
                    this.SequenceIndex++;
                    if (SequenceIndex > this.Sequence.Length)
                    {
                        if (this.LoopCount <= 0)
                        {
                            this.SequenceIndex = 0;
                        }
                        else if (RuntimeUtils.UnixTimeMilliseconds() - this.LastLoopTime > this.LoopCount * 1000)
                        {
                            this.LastLoopTime = RuntimeUtils.UnixTimeMilliseconds();
                            this.SequenceIndex = 0;
                        }
                    }
                    if (SequenceIndex >= this.Sequence.Length)
                    {
                        this.CurrentFrame = -1;
                    }
                    else
                    {
                        this.CurrentFrame = this.Sequence[SequenceIndex];
                    }
                    break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Draws only the second part list of the current group; each part's Z selects its source
    /// rectangle in Frames2.
    /// </summary>
    public void DrawOverlay2(CustomGuiRenderer renderer, int originX, int originY, int direction)
    {
        // Returns without drawing for the blank frame in delayed mode, or when CurrentFrame is
        // past the last group.
        if (!this.IsReady() || PlayMode == 3 && this.CurrentFrame == -1 || CurrentFrame >= Frames.CountNullSafe())
        {
            return;
        }
        ListMerger group = (ListMerger)Frames.LookupAt(CurrentFrame);
        try
        {
            ObjectList parts = group.SecondList;
            for (int i = 0; i < parts.CountNullSafe(); i++)
            {
                PackedCoords part = (PackedCoords)parts.LookupAt(i);
                SpriteFrame frame = this.Frames2[part.Z];
                LoadedImage image = GetCurrentImage();
                if (image == null || image.Picture == null)
                {
                    continue;
                }
                int x = part.X;
                int width = frame.Width;
                int height = frame.Height;
                int srcX = frame.OffsetX;
                int srcY = frame.OffsetY;
                // The source rectangle is kept inside the image: an offset past the edge resets to
                // 0, and the size is trimmed. For example, with a width of 64 from
                // MeasureWidthInCells3, OffsetX 50 and Width 20, width becomes 14.
                if (srcX > LoadedImage.MeasureWidthInCells3(image.Picture))
                {
                    srcX = 0;
                }
                if (srcY > LoadedImage.MeasureHeightInCells2(image.Picture))
                {
                    srcY = 0;
                }
                if (srcX + width > LoadedImage.MeasureWidthInCells3(image.Picture))
                {
                    width = LoadedImage.MeasureWidthInCells3(image.Picture) - srcX;
                }
                if (srcY + height > LoadedImage.MeasureHeightInCells2(image.Picture))
                {
                    height = LoadedImage.MeasureHeightInCells2(image.Picture) - srcY;
                }
                int yShift = 0;
                // Facing 62 with a BaseOffset of at least 50 raises every part by 8.
                if (direction == 62 && this.BaseOffset >= 50)
                {
                    yShift = -8;
                }
                renderer.DrawHolderScaled(image, srcX, srcY, width, height, (part.Kind != 1 ? 0 : 2), originX + x, originY + part.Y + yShift, 0);
            }
        }
        catch (Exception)
        {
        }
        return;
    }

    /// <summary>
    /// Returns false while IsDirty is set. Refresh sets IsDirty only after data loads, so until
    /// then each call requests the data again, subject to the throttle.
    /// </summary>
    public bool TryStart()
    {
        if (this.IsDirty)
        {
            return false;
        }
        this.Refresh();
        return true;
    }

    public void SetOrder(int layer)
    {
        this.Layer = layer;
    }

    /// <summary>
    /// Index of the group to draw in Frames; -1 in delayed mode means nothing is drawn.
    /// </summary>
    public sbyte CurrentFrame;

    /// <summary>
    /// Position in Sequence, advanced by AdvanceFrame.
    /// </summary>
    public sbyte SequenceIndex;

    public long FrameTimestamp;

    public long LastUpdateTime;

    /// <summary>
    /// Source rectangles, indexed by each part's Z.
    /// </summary>
    public SpriteFrame[] Frames2;

    public sbyte[] Sequence;

    public int BaseWidth;

    public int MaxExtent;

    private int Layer;

    /// <summary>
    /// Delay between repeats in delayed mode, in units of 1000 ms; 0 or below restarts at once.
    /// </summary>
    public sbyte LoopCount;

    /// <summary>
    /// Set once data has loaded; TryStart refuses to refresh while it is set.
    /// </summary>
    public bool IsDirty;

    /// <summary>
    /// Cache key, in string form, and the id sent in data requests.
    /// </summary>
    public short Id;

    public bool IsLooping;

    public sbyte PlayMode;

    public const sbyte ModeForward = 0;

    public const sbyte ModeRestart = 1;

    public const sbyte ModeTimed = 2;

    public const sbyte ModeDelayed = 3;

    /// <summary>
    /// One group per animation frame, built from the two part lists in LoadData.
    /// </summary>
    public ObjectList Frames = new ObjectList();

    public ObjectList SecondaryGroups = new ObjectList();

    public int OffsetX;

    public int OffsetY;

    public sbyte Kind;

    /// <summary>
    /// LoadData fills slots 0, 1 and 3.
    /// </summary>
    public sbyte[][] Segments = new sbyte[4][];

    public sbyte[] Flags = new sbyte[4];

    public const sbyte OrientationMirrored = 1;

    public const sbyte OrientationRotated = 2;

    public bool IsPaused;

    /// <summary>
    /// Smallest AbsoluteValueC(Y) over all parts; DrawOverlay2 compares it with 50.
    /// </summary>
    private int BaseOffset;

    public bool IsFinished;

    /// <summary>
    /// When the delayed mode last restarted its sequence.
    /// </summary>
    private long LastLoopTime;

    /// <summary>
    /// Deadline on the UnixTimeMilliseconds clock after which the timed mode finishes.
    /// </summary>
    private long ExpireTick;

    /// <summary>
    /// Earliest LastServerTime at which another data request may be sent.
    /// </summary>
    private long NextRequestTime;
}
