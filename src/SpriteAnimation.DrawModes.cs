/*
 * Loads, steps and draws a frame-based sprite animation. LoadData parses a byte payload into three
 * things: a table of source rectangles (Frames2), a list of frames whose parts are split by level
 * into two lists inside a ListMerger (Frames), and a Sequence of frame indices. AdvanceFrame3
 * walks Sequence according to PlayMode and sets CurrentFrame, which every Draw method reads to
 * pick the parts to draw. Most Draw methods clip a rectangle from the image held in a shared Cache
 * entry keyed by the Id text, and draw it at OffsetX and OffsetY plus the part's own position.
 * Refresh creates that entry and asks the server for data at a throttled rate, and ReadEntry later
 * binds received bytes into it and saves them. Most failures end in empty catches.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
public partial class SpriteAnimation
{
    /// <summary>
    /// Draws the parts in the merger's SecondList for the current frame. Each part is a clipped
    /// region of the cached image placed at the animation offset plus the part's X and Y, using
    /// only the plain scaled draw.
    /// </summary>
    public void DrawStatic(CustomGuiRenderer canvas)
    {
        // Skips drawing before IsReady succeeds, on the -1 "no frame" value while PlayMode is 5,
        // and when CurrentFrame is at or past the value the count helper reports.
        if (!IsReady() || (PlayMode == 5 && CurrentFrame == -1) || CurrentFrame >= Frames.CountPlusOne())
        {
            return;
        }
        // The lookup and cast sit before the try, so anything they throw reaches the caller
        // instead of the empty catch.
        ListMerger merger = (ListMerger)Frames.PickAt(CurrentFrame);
        try
        {
            ObjectList parts = merger.SecondList;
            for (int i = 0; i < parts.CountDefault(); i++)
            {
                PackedCoords coords = (PackedCoords)parts.ObtainAt(i);
                // Z indexes the rectangle table built by LoadData; an out-of-range Z throws, and
                // the catch then abandons the remaining parts of this frame.
                SpriteFrame frame = Frames2[coords.Z];
                // Fetched again for every part, and each call also rewrites the cache entry's
                // CurrentIndex from the server time.
                LoadedImage image = GetCurrentImage();
                if (image != null && image.Picture != null)
                {
                    int dx = coords.X;
                    int width = frame.Width;
                    int height = frame.Height;
                    int srcX = frame.OffsetX;
                    int srcY = frame.OffsetY;
                    // A source origin beyond the image's measured width or height is pulled back
                    // to a fixed start (1 for X and 0 for Y in this method) before the size is
                    // trimmed.
                    if (srcX > LoadedImage.MeasureWidthInCells3(image.Picture))
                    {
                        srcX = 1;
                    }
                    if (srcY > LoadedImage.MeasureHeightInCells6(image.Picture))
                    {
                        srcY = 0;
                    }
                    // The overflow test and the trimmed size use different measurement helpers, so
                    // the trimmed width is whatever the second helper returns minus srcX.
                    if (srcX + width > LoadedImage.MeasureWidthInCells3(image.Picture))
                    {
                        width = LoadedImage.MeasureWidthInCells7(image.Picture) - srcX;
                    }
                    if (srcY + height > LoadedImage.MeasureHeightInCells7(image.Picture))
                    {
                        height = LoadedImage.MeasureHeightInCells8(image.Picture) - srcY;
                    }
                    // Kind 1 maps to a transform argument of 0 and every other Kind to 1; the
                    // final argument is 0.
                    canvas.DrawHolderScaled(image, srcX, srcY, width, height, (coords.Kind == 1) ? 0 : 1, OffsetX + dx, OffsetY + coords.Y, 0);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Makes sure a cache entry keyed by the Id text exists and asks the server for data while the
    /// entry lacks a Key or Segment. Once the entry holds both, it reloads the animation from Key,
    /// passing force on, and marks it dirty.
    /// </summary>
    public void Refresh(bool force)
    {
        PayloadReader wanted = (PayloadReader)Cache.GetValue(Id + "" ?? "/interface/wanted.png");
        if (wanted == null)
        {
            // The empty entry is stored so that a later ReadEntry for this Id finds it and binds
            // the received bytes into it; ReadEntry never creates entries itself.
            wanted = new PayloadReader();
            Cache.SetValue(Id + "" ?? "Quick chat", wanted);
        }
        if (wanted.Key == null || wanted.Segment == null)
        {
            // NextRequestTime throttles the requests. With LastServerTime at 1000, the next
            // request is allowed once the time reaches 1078, however often Refresh is called in
            // between.
            if (GameClient.LastServerTime >= NextRequestTime)
            {
                NextRequestTime = GameClient.LastServerTime + 78;
                GameActionSender.GetInstance().SendSbyteShortM(0, Id);
            }
        }
        if (wanted.Key != null && wanted.Segment != null)
        {
            // C# integer division truncates toward zero, so a server time of 590 stores -10.
            wanted.CurrentIndex = GameClient.LastServerTime / -59;
            LoadData(wanted.Key, force);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Draws the current frame from the merger's combined pair list, gated by TryStart. Parts with
    /// a positive W go through DrawRotatedTexture with W and two fixed float arguments. The other
    /// parts use the scaled draw, with transform 5 for Kind 1 and 0 otherwise.
    /// </summary>
    public void DrawAnimated(CustomGuiRenderer canvas)
    {
        if (!TryStart() || CurrentFrame >= Frames.TotalCount())
        {
            return;
        }
        ListMerger merger = (ListMerger)Frames.ReadItemAt(CurrentFrame);
        try
        {
            ObjectList parts = merger.CollectAllIndexedPairs();
            // The index starts at 1, so entry 0 of the collected list is not drawn by this method.
            for (int i = 1; i < parts.CountOrDefault(); i++)
            {
                PackedCoords coords = (PackedCoords)parts.PickAt(i);
                SpriteFrame frame = Frames2[coords.Z];
                LoadedImage image = GetCurrentImage();
                if (image != null && image.Picture != null)
                {
                    int dx = coords.X;
                    int width = frame.Width;
                    int height = frame.Height;
                    int srcX = frame.OffsetX;
                    int srcY = frame.OffsetY;
                    if (srcX > LoadedImage.MeasureWidthInCells2(image.Picture))
                    {
                        srcX = 1;
                    }
                    if (srcY > LoadedImage.MeasureHeightInCells4(image.Picture))
                    {
                        srcY = 0;
                    }
                    if (srcX + width > LoadedImage.MeasureWidthInCells8(image.Picture))
                    {
                        width = LoadedImage.MeasureWidthInCells5(image.Picture) - srcX;
                    }
                    if (srcY + height > LoadedImage.MeasureHeightInCells4(image.Picture))
                    {
                        height = LoadedImage.MeasureHeightInCells7(image.Picture) - srcY;
                    }
                    // LoadData reads W only after the -128 Kind marker, so only parts written with
                    // that marker carry their own W value.
                    if (coords.W > 0)
                    {
                        // Here the flip argument is true for Kind 0, the reverse of the Kind test
                        // used in the other rotated draws.
                        canvas.DrawRotatedTexture(image, srcX, srcY, width, height, OffsetX + dx, OffsetY + coords.Y, (coords.Kind == 0), coords.W, 1, 1237f, 1366f);
                    }
                    else
                    {
                        canvas.DrawHolderScaled(image, srcX, srcY, width, height, (coords.Kind == 1) ? 5 : 0, OffsetX + dx, OffsetY + coords.Y, 0);
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Moves SequenceIndex one step and loads CurrentFrame from Sequence. PlayMode decides what
    /// happens at the end of the sequence and when IsFinished is set; PlayMode values other than 0
    /// to 3 change nothing. Any exception is swallowed, which can leave the index moved but the
    /// frame unchanged.
    /// </summary>
    public void AdvanceFrame3()
    {
        // With at most one frame by CountNullSafe and an empty Sequence, there is nothing to step
        // through.
        if (!IsReady() || (Frames.CountNullSafe() <= 1 && Sequence.Length == 0))
        {
            return;
        }
        try
        {
            switch (PlayMode)
            {
                case 0:
                    // SequenceIndex is an sbyte, so stepping past 127 wraps to -128; indexing
                    // Sequence with that throws, and the catch leaves CurrentFrame unchanged.
                    SequenceIndex = (sbyte)(SequenceIndex + 1);
                    // Looping mode: in a 3-entry sequence at index 2, the step gives 3, which
                    // rewinds to 0 and shows Sequence[0]. IsFinished is set only when IsLooping is
                    // false.
                    if (SequenceIndex >= Sequence.Length)
                    {
                        if (!IsLooping)
                        {
                            IsFinished = true;
                        }
                        SequenceIndex = 0;
                    }
                    CurrentFrame = Sequence[SequenceIndex];
                    break;
                case 1:
                    // Play-once mode, the one the constructor selects: reaching the end sets
                    // IsFinished but still rewinds to index 0.
                    SequenceIndex = (sbyte)(SequenceIndex + 1);
                    if (SequenceIndex >= Sequence.Length)
                    {
                        SequenceIndex = 0;
                        IsFinished = true;
                    }
                    CurrentFrame = Sequence[SequenceIndex];
                    break;
                case 2:
                    SequenceIndex = (sbyte)(SequenceIndex + 1);
                    if (SequenceIndex > Sequence.Length)
                    {
                        SequenceIndex = 0;
                    }
                    // In this mode finishing depends only on the clock: IsFinished is set once the
                    // current Unix time in milliseconds has reached ExpireTick.
                    if (ExpireTick - RuntimeUtils.UnixTimeMilliseconds() < 1)
                    {
                        IsFinished = true;
                    }
                    CurrentFrame = Sequence[SequenceIndex];
                    break;
                case 3:
                    SequenceIndex = (sbyte)(SequenceIndex + 1);
                    if (SequenceIndex > Sequence.Length)
                    {
                        // With LoopCount above 0, the rewind waits until LoopCount * 64 ms have
                        // passed since LastLoopTime; a LoopCount of 5 gives a 320 ms pause, during
                        // which the index stays past the end.
                        if (LoopCount > 0)
                        {
                            if (RuntimeUtils.UnixTimeMilliseconds() - LastLoopTime > LoopCount * 64)
                            {
                                LastLoopTime = RuntimeUtils.UnixTimeMilliseconds();
                                SequenceIndex = 0;
                            }
                        }
                        else
                        {
                            SequenceIndex = 0;
                        }
                    }
                    if (SequenceIndex < Sequence.Length)
                    {
                        CurrentFrame = Sequence[SequenceIndex];
                    }
                    else
                    {
                        // -1 means there is no frame to show. DrawStatic, DrawSkillFrames,
                        // DrawPanelFrames and DrawOverlay test for it together with their own
                        // PlayMode value.
                        CurrentFrame = -1;
                    }
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Works like DrawAnimated but is gated by IsReady and draws every collected part from index 0.
    /// The flip is true for Kind 1, the scaled draw gets transform 2 for Kind 1, and the last two
    /// rotated-draw arguments are 1f.
    /// </summary>
    public void DrawSequence(CustomGuiRenderer canvas)
    {
        if (!IsReady() || CurrentFrame >= Frames.CountNullSafe())
        {
            return;
        }
        ListMerger merger = (ListMerger)Frames.LookupAt(CurrentFrame);
        try
        {
            ObjectList parts = merger.CollectAllIndexedPairs();
            for (int i = 0; i < parts.CountNullSafe(); i++)
            {
                PackedCoords coords = (PackedCoords)parts.LookupAt(i);
                SpriteFrame frame = Frames2[coords.Z];
                LoadedImage image = GetCurrentImage();
                if (image != null && image.Picture != null)
                {
                    int dx = coords.X;
                    int width = frame.Width;
                    int height = frame.Height;
                    int srcX = frame.OffsetX;
                    int srcY = frame.OffsetY;
                    // Out-of-range origins fall back to 0 here, and each test shares its helper
                    // with the trim. For example, with a width measure of 40, srcX 30 and width 20
                    // overflow to 50, so the width becomes 40 - 30 = 10.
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
                    if (coords.W > 0)
                    {
                        canvas.DrawRotatedTexture(image, srcX, srcY, width, height, OffsetX + dx, OffsetY + coords.Y, coords.Kind == 1, coords.W, 0, 1f, 1f);
                    }
                    else
                    {
                        canvas.DrawHolderScaled(image, srcX, srcY, width, height, (coords.Kind == 1) ? 2 : 0, OffsetX + dx, OffsetY + coords.Y, 0);
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Parses an animation payload. It replaces Frames, Frames2, Sequence, three of the Segments
    /// arrays and Flags, and recomputes BaseWidth, BaseOffset and MaxExtent. Any read failure ends
    /// the parse silently, keeping whatever was already replaced.
    /// </summary>
    public void LoadData(sbyte[] data)
    {
        if (data == null)
        {
            return;
        }
        AssetReader reader = null;
        try
        {
            // extended is set to true, so the per-part Kind, W and Level bytes, the one-byte
            // sequence count and the segment block are all read.
            bool extended = true;
            Frames.DropAll();
            Frames2 = null;
            reader = new AssetReader(new BytePayload(data));
            // The frame count is a signed byte, so a value above 127 reads as negative and the
            // array allocation throws; the outer catch absorbs it.
            int i = reader.ReadRawSByte();
            Frames2 = new SpriteFrame[i];
            for (int j = 0; j < i; j++)
            {
                int frameIndex = reader.ReadUnsignedByteFast();
                // Rectangle records have two forms. A first unsigned byte under 255 is the index,
                // followed by four unsigned bytes for width, height, x and y. 255 is an escape,
                // followed by the real index byte and four big-endian 16-bit values.
                if (frameIndex < 255)
                {
                    int width = reader.ReadUnsignedByteFast();
                    int height = reader.ReadUnsignedByteFast();
                    int srcX = reader.ReadUnsignedByteFast();
                    int srcY = reader.ReadUnsignedByteFast();
                    Frames2[j] = new SpriteFrame(frameIndex, width, height, srcX, srcY);
                }
                else
                {
                    int longIndex = reader.ReadUnsignedByteFast();
                    int longWidth = reader.ReadInt16BigEndian();
                    int longHeight = reader.ReadInt16BigEndian();
                    int longX = reader.ReadInt16BigEndian();
                    int longY = reader.ReadInt16BigEndian();
                    Frames2[j] = new SpriteFrame(longIndex, longWidth, longHeight, longX, longY);
                }
            }
            int maxY = 0;
            // minY starts at 10000 so that the first part's value replaces it; with no parts at
            // all, BaseOffset ends as 10000 and MaxExtent as 0.
            int minY = 10000;
            int sequenceCount = reader.ReadInt16BigEndian();
            for (int k = 0; k < sequenceCount; k++)
            {
                sbyte partCount = reader.ReadRawSByte();
                ObjectList baseParts = new ObjectList();
                ObjectList upperParts = new ObjectList();
                for (int l = 0; l < partCount; l++)
                {
                    // Each part starts with two big-endian 16-bit values and a signed byte, all
                    // handed to PackedCoords.
                    PackedCoords coords = new PackedCoords(reader.ReadInt16BigEndian(), reader.ReadInt16BigEndian(), reader.ReadRawSByte());
                    if (extended)
                    {
                        coords.Kind = reader.ReadRawSByte();
                        // -128 in the Kind byte is a marker: the real Kind follows, then a 16-bit
                        // W; otherwise W keeps the value PackedCoords was built with.
                        if (coords.Kind == -128)
                        {
                            coords.Kind = reader.ReadRawSByte();
                            coords.W = reader.ReadInt16BigEndian();
                        }
                        coords.Level = reader.ReadRawSByte();
                    }
                    // Level 0 parts and parts of every other level go into separate lists, which
                    // are given to the ListMerger in that order.
                    if (coords.Level == 0)
                    {
                        baseParts.PushBack(coords);
                    }
                    else
                    {
                        upperParts.PushBack(coords);
                    }
                    if (maxY < TrigLookup.AbsoluteValueC(coords.Y))
                    {
                        maxY = TrigLookup.AbsoluteValueC(coords.Y);
                    }
                    if (TrigLookup.AbsoluteValueC(coords.Y) < minY)
                    {
                        minY = TrigLookup.AbsoluteValueC(coords.Y);
                    }
                }
                Frames.PushBack(new ListMerger(baseParts, upperParts));
            }
            // With zero frames this index throws, and the catch returns with Frames already
            // rebuilt but Sequence and the later fields left as they were.
            BaseWidth = Frames2[0].Width;
            BaseOffset = minY;
            MaxExtent = (short)maxY;
            short count = 0;
            count = ((!extended) ? reader.ReadInt16BigEndian() : (short)reader.ReadUnsignedByteFast());
            Sequence = new sbyte[count];
            for (int m = 0; m < count; m++)
            {
                // Each sequence entry is read as 16 bits and truncated to an sbyte, so 300 becomes
                // 44.
                Sequence[m] = (sbyte)reader.ReadInt16BigEndian();
            }
            if (extended)
            {
                // One byte is read and discarded before the segment lists.
                reader.ReadRawSByte();
                // Three length-prefixed byte lists fill Segments 0, 1 and 3, while Segments[2]
                // keeps its previous array. A negative length byte throws on allocation.
                count = reader.ReadRawSByte();
                Segments[0] = new sbyte[count];
                for (int n = 0; n < count; n++)
                {
                    Segments[0][n] = reader.ReadRawSByte();
                }
                count = reader.ReadRawSByte();
                Segments[1] = new sbyte[count];
                for (int s = 0; s < count; s++)
                {
                    Segments[1][s] = reader.ReadRawSByte();
                }
                count = reader.ReadRawSByte();
                Segments[3] = new sbyte[count];
                for (int t = 0; t < count; t++)
                {
                    Segments[3][t] = reader.ReadRawSByte();
                }
            }
            IsDirty = true;
            try
            {
                Flags[0] = (sbyte)(Segments[0].Length - 7);
                Flags[1] = (sbyte)(Segments[1].Length - 7);
                Flags[2] = (sbyte)(Segments[2].Length - 7);
                Flags[3] = (sbyte)(Segments[3].Length - 7);
            }
            catch (Exception)
            {
            }
            // Three trailing bytes set Flags 0 to 2, and Flags[3] copies Flags[2]; if the stream
            // ends here, the catch returns with the flags partly set.
            Flags[0] = reader.ReadRawSByte();
            Flags[1] = reader.ReadRawSByte();
            Flags[2] = reader.ReadRawSByte();
            Flags[3] = Flags[2];
            return;
        }
        catch (Exception)
        {
            return;
        }
        finally
        {
            try
            {
                // If the AssetReader constructor threw, reader is still null and this call throws;
                // the inner catch absorbs that.
                reader.Close();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Stores the identifier and draw offset, selects play-once mode 1 and passes force to
    /// Refresh3.
    /// </summary>
    public SpriteAnimation(short id, int offsetX, int offsetY, bool force)
    {
        Id = id;
        this.OffsetX = offsetX;
        this.OffsetY = offsetY;
        PlayMode = 1;
        Refresh3(force);
    }

    /// <summary>
    /// Draws the merger's FirstList, gated by TryReset, and skips the -1 frame while PlayMode is 8.
    /// A W of 1 or more takes the rotated draw, with W as its alpha argument and the integers 1197
    /// and 1223. Any failure logs a fixed notice text followed by the Id.
    /// </summary>
    public void DrawSkillFrames(CustomGuiRenderer canvas)
    {
        if (!TryReset() || (PlayMode == 8 && CurrentFrame == -1) || CurrentFrame >= Frames.SizeOrOne())
        {
            return;
        }
        ListMerger merger = (ListMerger)Frames.PickAt(CurrentFrame);
        try
        {
            ObjectList parts = merger.FirstList;
            for (int i = 0; i < parts.CountOrSentinel(); i++)
            {
                PackedCoords coords = (PackedCoords)parts.SelectAt(i);
                SpriteFrame frame = Frames2[coords.Z];
                LoadedImage image = GetCurrentImage();
                if (image != null && image.Picture != null)
                {
                    int dx = coords.X;
                    int width = frame.Width;
                    int height = frame.Height;
                    int srcX = frame.OffsetX;
                    int srcY = frame.OffsetY;
                    // In this method out-of-range origins fall back to 1 on both axes.
                    if (srcX > LoadedImage.MeasureWidthInCells8(image.Picture))
                    {
                        srcX = 1;
                    }
                    if (srcY > LoadedImage.MeasureHeightInCells3(image.Picture))
                    {
                        srcY = 1;
                    }
                    if (srcX + width > LoadedImage.MeasureWidthInCells2(image.Picture))
                    {
                        width = LoadedImage.MeasureWidthInCells7(image.Picture) - srcX;
                    }
                    if (srcY + height > LoadedImage.MeasureHeightInCells4(image.Picture))
                    {
                        height = LoadedImage.MeasureHeightInCells7(image.Picture) - srcY;
                    }
                    short alpha = coords.W;
                    if (alpha >= 1)
                    {
                        canvas.DrawRotatedTexture(image, srcX, srcY, width, height, OffsetX + dx, OffsetY + coords.Y, coords.Kind == 1, alpha, 0, 1197, 1223);
                    }
                    else
                    {
                        // The last argument is 1 here, where DrawStatic passes 0.
                        canvas.DrawHolderScaled(image, srcX, srcY, width, height, (coords.Kind == 1) ? 5 : 0, OffsetX + dx, OffsetY + coords.Y, 1);
                    }
                }
            }
        }
        catch (Exception)
        {
            RuntimeUtils.LogNotice("Sea skill" + Id);
        }
    }
    /// <summary>
    /// Draws the combined pair list from index 1, gated by TryReset. The width test uses
    /// MeasureDepthInCells while the trim uses MeasureWidthInCells2. A positive W takes the rotated
    /// draw with 1714f and 1178f; otherwise the scaled draw gets transform 7 for Kind 1 and a final
    /// 1.
    /// </summary>
    public void DrawEffectFrames(CustomGuiRenderer canvas)
    {
        if (!TryReset() || CurrentFrame >= Frames.CountNodes())
        {
            return;
        }
        ListMerger merger = (ListMerger)Frames.GetItemAt(CurrentFrame);
        try
        {
            ObjectList parts = merger.CollectAllIndexedPairs();
            for (int i = 1; i < parts.CountOrOne(); i++)
            {
                PackedCoords coords = (PackedCoords)parts.GetEntryAt(i);
                SpriteFrame frame = Frames2[coords.Z];
                LoadedImage image = GetCurrentImage();
                if (image != null && image.Picture != null)
                {
                    int dx = coords.X;
                    int width = frame.Width;
                    int height = frame.Height;
                    int srcX = frame.OffsetX;
                    int srcY = frame.OffsetY;
                    if (srcX > LoadedImage.MeasureWidthInCells6(image.Picture))
                    {
                        srcX = 0;
                    }
                    if (srcY > LoadedImage.MeasureHeightInCells4(image.Picture))
                    {
                        srcY = 0;
                    }
                    if (srcX + width > LoadedImage.MeasureDepthInCells(image.Picture))
                    {
                        width = LoadedImage.MeasureWidthInCells2(image.Picture) - srcX;
                    }
                    if (srcY + height > LoadedImage.MeasureHeightInCells9(image.Picture))
                    {
                        height = LoadedImage.MeasureHeightInCells(image.Picture) - srcY;
                    }
                    if (coords.W > 0)
                    {
                        canvas.DrawRotatedTexture(image, srcX, srcY, width, height, OffsetX + dx, OffsetY + coords.Y, coords.Kind == 1, coords.W, 0, 1714f, 1178f);
                    }
                    else
                    {
                        canvas.DrawHolderScaled(image, srcX, srcY, width, height, (coords.Kind == 1) ? 7 : 0, OffsetX + dx, OffsetY + coords.Y, 1);
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Writes the raw payload through TrigLookup.WriteFileSafeG under a name made of a fixed prefix
    /// and the id; write failures are swallowed.
    /// </summary>
    public static void StoreData(sbyte[] data, short id)
    {
        try
        {
            TrigLookup.WriteFileSafeG("Touch" + id, data);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The sbyte cast keeps only the low 8 bits, so 200 becomes -56; JumpToFrame does the same.
    /// </summary>
    public void SetFrame(int frame)
    {
        CurrentFrame = (sbyte)frame;
    }

    /// <summary>
    /// Splits a payload into three parts: a 16-bit key, a head block whose 16-bit length comes
    /// next, and all remaining bytes as the tail. It binds them into the cache entry for that key
    /// and saves the payload with StoreData. It returns the entry, or null when no entry exists or
    /// parsing fails.
    /// </summary>
    public static PayloadReader ReadEntry(sbyte[] data, bool flag)
    {
        PayloadReader entry = null;
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
            short key = reader.ReadInt16BigEndian();
            sbyte[] headBytes = new sbyte[reader.ReadInt16BigEndian()];
            reader.FillBuffer(ref headBytes);
            sbyte[] tailBytes = new sbyte[reader.RemainingLength()];
            reader.FillBuffer(ref tailBytes);
            // Only an entry that already exists, such as one made by Refresh, is updated; with no
            // entry the payload is still stored but nothing is bound.
            entry = (PayloadReader)Cache.GetValue(key + "" ?? "Chấp nhận");
            if (entry != null)
            {
                entry.BindSegmentVariant30(headBytes, tailBytes);
                // The divisor is -14 here, so a server time of 700 stores -50.
                entry.CurrentIndex = GameClient.LastServerTime / -14;
            }
            // This is skipped if any earlier read throws, because control goes straight to the
            // catch.
            StoreData(data, key);
        }
        catch (Exception)
        {
        }
        return entry;
    }

    /// <summary>
    /// Draws FirstList from index 1 using the image from GetTexture rather than GetCurrentImage. A
    /// W of 0 or more, including 0, goes to DrawRotatedSprite with the flip true for Kind 0, so
    /// only a negative W reaches the scaled draw. Failures pass the Id as text to NotifyChange.
    /// </summary>
    public void DrawPanelFrames(CustomGuiRenderer canvas)
    {
        if (!TryStart() || (PlayMode == 8 && CurrentFrame == -1) || CurrentFrame >= Frames.CountItems())
        {
            return;
        }
        ListMerger merger = (ListMerger)Frames.ReadItemAt(CurrentFrame);
        try
        {
            ObjectList parts = merger.FirstList;
            for (int i = 1; i < parts.CountOrOne(); i++)
            {
                PackedCoords coords = (PackedCoords)parts.ReadItemAt(i);
                SpriteFrame frame = Frames2[coords.Z];
                LoadedImage image = GetTexture();
                if (image != null && image.Picture != null)
                {
                    int dx = coords.X;
                    int width = frame.Width;
                    int height = frame.Height;
                    int srcX = frame.OffsetX;
                    int srcY = frame.OffsetY;
                    if (srcX > LoadedImage.MeasureWidthInCells2(image.Picture))
                    {
                        srcX = 1;
                    }
                    if (srcY > LoadedImage.MeasureHeightInCells(image.Picture))
                    {
                        srcY = 1;
                    }
                    if (srcX + width > LoadedImage.MeasureDepthInCells(image.Picture))
                    {
                        width = LoadedImage.MeasureWidthInCells5(image.Picture) - srcX;
                    }
                    if (srcY + height > LoadedImage.MeasureHeightInCells4(image.Picture))
                    {
                        height = LoadedImage.MeasureHeightInCells7(image.Picture) - srcY;
                    }
                    short alpha = coords.W;
                    if (alpha >= 0)
                    {
                        canvas.DrawRotatedSprite(image, srcX, srcY, width, height, OffsetX + dx, OffsetY + coords.Y, coords.Kind == 0, alpha, 1, 63, 1011);
                    }
                    else
                    {
                        canvas.DrawHolderScaled(image, srcX, srcY, width, height, (coords.Kind == 1) ? 6 : 0, OffsetX + dx, OffsetY + coords.Y, 0);
                    }
                }
            }
        }
        catch (Exception)
        {
            RuntimeUtils.NotifyChange(string.Concat("", Id));
        }
    }

    /// <summary>
    /// Draws SecondList from index 1, gated by CanUpdate, and skips the -1 frame while PlayMode is
    /// 6. Every part uses the scaled draw with transform argument 1 whatever its Kind, and a final
    /// argument of 1.
    /// </summary>
    public void DrawOverlay(CustomGuiRenderer canvas)
    {
        if (!CanUpdate() || (PlayMode == 6 && CurrentFrame == -1) || CurrentFrame >= Frames.CountPlusOne())
        {
            return;
        }
        ListMerger merger = (ListMerger)Frames.GetEntryAt(CurrentFrame);
        try
        {
            ObjectList parts = merger.SecondList;
            for (int i = 1; i < parts.CountOrOne(); i++)
            {
                PackedCoords coords = (PackedCoords)parts.ObtainAt(i);
                SpriteFrame frame = Frames2[coords.Z];
                LoadedImage image = GetCurrentImage();
                if (image != null && image.Picture != null)
                {
                    int dx = coords.X;
                    int width = frame.Width;
                    int height = frame.Height;
                    int srcX = frame.OffsetX;
                    int srcY = frame.OffsetY;
                    if (srcX > LoadedImage.MeasureWidthInCells8(image.Picture))
                    {
                        srcX = 1;
                    }
                    if (srcY > LoadedImage.MeasureHeightInCells3(image.Picture))
                    {
                        srcY = 1;
                    }
                    if (srcX + width > LoadedImage.MeasureWidthInCells7(image.Picture))
                    {
                        width = LoadedImage.MeasureWidthInCells8(image.Picture) - srcX;
                    }
                    if (srcY + height > LoadedImage.MeasureHeightInCells9(image.Picture))
                    {
                        height = LoadedImage.MeasureHeightInCells6(image.Picture) - srcY;
                    }
                    canvas.DrawHolderScaled(image, srcX, srcY, width, height, (coords.Kind == 0) ? 1 : 1, OffsetX + dx, OffsetY + coords.Y, 1);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the Segment of the cache entry for this Id, which may be null; the draw methods
    /// check for that. With no entry at all, the dereference throws NullReferenceException, which
    /// the draw methods' catches absorb.
    /// </summary>
    public LoadedImage GetCurrentImage()
    {
        PayloadReader entry = (PayloadReader)Cache.GetValue(Id + "" ?? "");
        // Unlike Refresh and ReadEntry, the divisor here is a positive 1000, so a server time of
        // 5000 stores 5.
        entry.CurrentIndex = GameClient.LastServerTime / 1000;
        return entry.Segment;
    }

    public void JumpToFrame(int frame)
    {
        CurrentFrame = (sbyte)frame;
    }
}
