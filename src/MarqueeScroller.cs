/// <summary>
/// Scrolls a text label sideways inside a fixed view width. A StartScroll method measures the text
/// with the theme's MeasureTextWidthWrap, compares the result with ViewWidth, and sets
/// ScrollLength, Offset, FrameCount, IsReversed and IsActive. A step method is then called once per
/// frame. The StepScroll variants advance Offset by Speed after a FrameCount delay and send it back
/// to 0 or 1 at ScrollLength. The StepBounce variants add or subtract Speed depending on IsReversed
/// and reassign IsReversed when Offset leaves a range. The DrawScroll methods draw Text at
/// PositionX minus Offset, and the GetOffset methods return Offset, so every method works on the
/// same public fields.
/// </summary>
public class MarqueeScroller
{
    /// <summary>
    /// Upper limit for Offset, computed by a start method as the text's overflow past ViewWidth
    /// plus a constant for that method. When the constant is negative and larger than the overflow,
    /// the limit is zero or negative. A start call for text that fits leaves the previous value in
    /// place.
    /// </summary>
    public int ScrollLength;

    /// <summary>
    /// Width the measured text is compared with. Within this class only the constructor assigns it,
    /// and each start method tests textWidth &gt; ViewWidth against it.
    /// </summary>
    public int ViewWidth;

    /// <summary>
    /// Horizontal shift in the units returned by MeasureTextWidthWrap. Every draw method subtracts
    /// it from PositionX, so a growing Offset moves the text left, and a negative Offset moves it
    /// right of PositionX.
    /// </summary>
    public int Offset;

    /// <summary>
    /// Delay counter for the step methods: Offset changes only while FrameCount is above that
    /// method's threshold. The start, wrap and inactive branches set it to 0 or 1.
    /// </summary>
    public int FrameCount;

    /// <summary>
    /// String handed to DrawTextBlock. Each start method assigns it together with Font.
    /// </summary>
    public string Text;

    /// <summary>
    /// Selects the branch of every step method. When it is false, a step only sets Offset and
    /// FrameCount to fixed values and never moves the text.
    /// </summary>
    public bool IsActive;

    /// <summary>
    /// Theme used to measure text in the start methods and to draw it in the draw methods. It is
    /// null after construction until a start method assigns it, so a draw call before any start
    /// call dereferences null.
    /// </summary>
    public TextTheme Font;

    /// <summary>
    /// Direction for the bounce steps: false adds Speed to Offset and true subtracts it. The
    /// StepScroll methods never read it.
    /// </summary>
    public bool IsReversed;

    /// <summary>
    /// Amount added to or subtracted from Offset on each moving step. With a positive Speed, Offset
    /// passes a limit by at most Speed - 1 before the wrap or turn test catches it.
    /// </summary>
    public int Speed = 2;

    /// <summary>
    /// Advances a looping scroll by one frame. After StartScroll01 with a 300-wide text in a 200
    /// view, ScrollLength is 173 and FrameCount is 1. The first 78 calls only count. The 79th call
    /// makes FrameCount 80 and moves Offset to 3. Offset then climbs by 2 to 173, where it returns
    /// to 1 and FrameCount to 0, so the next cycle again waits 79 calls and moves on the 80th.
    /// </summary>
    public void StepScroll()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 79)
            {
                Offset += Speed;
            }

            // The test runs after the add, so the limit is checked against the offset the next
            // draw would use. With ScrollLength zero or below, every active call lands here.
            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            // A label that does not scroll is held at Offset 0, which draws it exactly at
            // PositionX.
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Starts a loop scroll with Offset 1, FrameCount 1 and IsReversed false. IsActive is set true
    /// only when the measured text is wider than ViewWidth.
    /// </summary>
    public void StartScroll01(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 1;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // A 300-wide text in a 200 view gives 100 + 73 = 173.
            ScrollLength = textWidth - ViewWidth + 73;

            IsActive = true;
        }
        else
        {
            // Text that fits leaves ScrollLength unchanged from any earlier call. Because IsActive
            // is false, the step methods hold Offset still.
            IsActive = false;
        }
    }

    /// <summary>
    /// Moves the offset back and forth once FrameCount passes 22. From FrameCount 1 this happens on
    /// the 22nd call. The range test runs on every active call after the move, so IsReversed
    /// toggles whenever Offset is above ScrollLength or below 71. With ScrollLength 173 and Speed
    /// 2, an Offset rising 171, 173, 175 turns at 175 and steps back to 173.
    /// </summary>
    public void StepBounce01() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 22)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 71)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            // Offset 0 with FrameCount 1, so a reactivated label starts its delay count at 1
            // rather than 0.
            Offset = 0;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws Text with Font, shifted left by Offset. PositionX 50 with Offset 30 places the block
    /// at 20. PositionY and style pass through to DrawTextBlock unchanged.
    /// </summary>
    public void DrawScroll01(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Uses the same placement as DrawScroll01. Font must already be set by a start method.
    /// </summary>
    public void DrawScroll02(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts with IsReversed true, Offset 1 and FrameCount 0. IsActive is true exactly when the
    /// text overflows the view.
    /// </summary>
    public void StartScroll02(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 81 = 19.
            // Any overflow under 81 leaves ScrollLength negative, and a loop step then resets on
            // every call.
            ScrollLength = textWidth - ViewWidth + -81;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Returns Offset without changing any state. The text will be drawn at PositionX minus this
    /// value.
    /// </summary>
    public int GetOffset01()
    {
        return Offset;
    }

    /// <summary>
    /// Moves Offset only when FrameCount is above 77 on entry, because the active branch adds
    /// nothing to the counter. A wrap sets both Offset and FrameCount to 0.
    /// </summary>
    public void StepScroll02()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 77)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            // An inactive label rests at Offset 1, one unit left of PositionX.
            Offset = 1;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws at PositionX - Offset. Because only Offset varies between frames, the vertical
    /// position and style stay as the caller passes them.
    /// </summary>
    public void DrawScroll03(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// FrameCount starts at 0 or 1 and only grows here, so the &gt; -51 test passes on every active
    /// call and the offset moves from the first step. IsReversed toggles when Offset goes above
    /// ScrollLength or under 62.
    /// </summary>
    public void StepBounce02() 
    {
        if (IsActive)
        { 
            FrameCount += 1;

            if (FrameCount > -51) 
            { 
                if (!IsReversed) 
                { 
                    Offset += Speed; 
                } 
                else 
                { 
                    Offset -= Speed; 
                } 
            }

            if (Offset > ScrollLength || Offset < 62) 
            { 
                IsReversed = !IsReversed; 
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Starts like StartScroll02, but IsActive ends true in both branches. When the text fits,
    /// stepping uses whatever ScrollLength an earlier call left.
    /// </summary>
    public void StartScroll03(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 113 =
            // 213.
            ScrollLength = textWidth - ViewWidth + 113;

            IsActive = true;
        }
        else
        {
            // Text that fits is still marked active here.
            IsActive = true;
        }
    }

    /// <summary>
    /// Returns the current Offset. Read it after the frame's step call to get the value the next
    /// draw will use.
    /// </summary>
    public int GetOffset02()
    {
        return Offset;
    }

    /// <summary>
    /// The &gt; -109 gate holds for every FrameCount this class assigns, so each active call adds
    /// Speed. With StartScroll03's 213 limit and Offset 1, the offset runs 3, 5 … 213 and then goes
    /// back to 0.
    /// </summary>
    public void StepScroll03()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -109)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Moves from the first active call. Starting at Offset 1 with IsReversed true and Speed 2, it
    /// goes -1, -3 … -49. At -49, which is under -48, it turns and climbs until it passes
    /// ScrollLength.
    /// </summary>
    public void StepBounce03() 
    {
        if (IsActive)
        { 
            FrameCount += 1;

            if (FrameCount > -89) 
            { 
                if (!IsReversed) 
                { 
                    Offset += Speed; 
                } 
                else 
                { 
                    Offset -= Speed; 
                } 
            }

            if (Offset > ScrollLength || Offset < -48) 
            { 
                IsReversed = !IsReversed; 
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Same placement rule as the other draw methods: a positive Offset moves the text left of
    /// PositionX.
    /// </summary>
    public void DrawScroll04(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// After StartScroll04 (Offset 1, FrameCount 0, IsReversed false), the first 80 calls only
    /// count and the 81st adds Speed. Upward travel reverses once Offset exceeds ScrollLength, and
    /// downward travel once Offset drops below -33.
    /// </summary>
    public void StepBounce04() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 80)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -33)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Starts a forward scroll with Offset 1, FrameCount 0 and IsReversed false. IsActive is set
    /// true whether or not the text overflows.
    /// </summary>
    public void StartScroll04(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 49 = 51.
            ScrollLength = textWidth - ViewWidth + -49;

            IsActive = true;
        }
        else
        {
            // A fitting text is marked active and keeps the previous ScrollLength.
            IsActive = true;
        }
    }

    /// <summary>
    /// FrameCount counts up from 0 or 1, so it is always above -29 and Speed is added on every
    /// active call. With StartScroll04's limit of 51 and Offset 1, the offset runs 3, 5 … 51 and
    /// drops to 0. From 0 it runs 2, 4 … 52, overshooting 51 by one before the next reset.
    /// </summary>
    public void StepScroll04()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -29)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Adds Speed on every active call, since the counter never falls to -30 here. With
    /// StartScroll10's limit of 30 and Offset 0, the offset reaches 30 on the 15th call and goes
    /// back to 0.
    /// </summary>
    public void StepScroll05()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -30)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            // Parks the label at PositionX and sets the counter to 1.
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// The &gt; -19 gate passes for any FrameCount this class sets, so movement starts at once.
    /// After StartScroll17 (limit 24, Offset 0), the offset reaches 24 on the 12th call and returns
    /// to 0.
    /// </summary>
    public void StepScroll06()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -19)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws the stored Text at the caller's position minus the current Offset.
    /// </summary>
    public void DrawScroll05(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves on every active call. With StartScroll19's limit of 96 and Offset 0, it climbs 2, 4 …
    /// 96 over 48 calls. It then restarts at 1, so later cycles run 3, 5 … 97.
    /// </summary>
    public void StepScroll07()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -3)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Moves on every active call. After a wrap, Offset restarts at 1 with FrameCount 0, the same
    /// values as the inactive branch, so a just-wrapped label and a parked one draw at the same
    /// spot.
    /// </summary>
    public void StepScroll08()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -118)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// A wrap sets Offset to 0 while the inactive branch holds it at 1. An active label therefore
    /// restarts one unit to the right of where an inactive one rests.
    /// </summary>
    public void StepScroll09()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -36)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws with the Font and Text set by the last start call.
    /// </summary>
    public void DrawScroll06(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Draws with a left shift equal to Offset. An Offset of 0 aligns the text with PositionX.
    /// </summary>
    public void DrawScroll07(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves on every active call. With StartScroll11's limit of 7 and Offset 1, the offset goes 3,
    /// 5, 7 and returns to 1 after three calls.
    /// </summary>
    public void StepScroll10()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -71)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws at PositionX - Offset, passing style through to the theme.
    /// </summary>
    public void DrawScroll08(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves only when FrameCount is already above 112 on entry, because the active branch leaves
    /// the counter where it was. The range checked afterwards runs from -48 up to ScrollLength.
    /// </summary>
    public void StepBounce05()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 112)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -48)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// From a start with FrameCount 0, motion begins on the 69th call. Turns are triggered when
    /// Offset goes above ScrollLength or below -13.
    /// </summary>
    public void StepBounce06()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 68)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -13)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            // Inactive labels rest at Offset 1 with the counter at 1.
            Offset = 1;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Every active call adds Speed because the gate lies below any counter value set here. At or
    /// past ScrollLength, both Offset and FrameCount go back to 1.
    /// </summary>
    public void StepScroll11()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -45)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Returns Offset unchanged. This is the value each draw method subtracts from PositionX.
    /// </summary>
    public int GetOffset03()
    {
        return Offset;
    }

    /// <summary>
    /// Draws the text block shifted left by Offset.
    /// </summary>
    public void DrawScroll09(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Reads Offset without side effects.
    /// </summary>
    public int GetOffset04()
    {
        return Offset;
    }
    /// <summary>
    /// Draws at PositionX - Offset. A negative Offset from a bounce step places the text to the
    /// right of PositionX.
    /// </summary>
    public void DrawScroll10(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// From FrameCount 0, ten calls only count and motion starts on the 11th. Heading down from
    /// Offset 0, it runs -2, -4 … -12, and since -12 is under -10 it turns upward.
    /// </summary>
    public void StepBounce07()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 10)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -10)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            // Returns the label to Offset 0 and FrameCount 0, matching a fresh start's counter.
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// The gate is below every counter value this class sets, so each active call moves. With
    /// StartScroll08's limit of 122 and Offset 1, the offset runs 3 … 121, reaches 123 on the 61st
    /// call and restarts at 1.
    /// </summary>
    public void StepScroll12()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -90)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Moves from the first active call. Descending from Offset 1 at Speed 2, it passes -85 and
    /// turns at -87, which is under -86.
    /// </summary>
    public void StepBounce08()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -6)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -86)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Measures the text and sets ScrollLength for overflowing text, but leaves IsActive false in
    /// both branches. Step calls take their inactive branch until IsActive is set elsewhere.
    /// </summary>
    public void StartScroll05(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 44 = 144.
            ScrollLength = textWidth - ViewWidth + 44;

            IsActive = false;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Returns Offset as left by the last start or step call.
    /// </summary>
    public int GetOffset05()
    {
        return Offset;
    }

    /// <summary>
    /// Adds Speed on every active call. With StartScroll16's limit of 176 and Offset 0, the offset
    /// reaches 176 after 88 calls and restarts at 1, after which cycles run 3, 5 … 177.
    /// </summary>
    public void StepScroll13()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -68)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Moves from the first active call. Descending from 0 at Speed 2, Offset reaches -50 on the
    /// 25th call and turns there, since -50 is under -49 while -48 is not.
    /// </summary>
    public void StepBounce09()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -28)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -49)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws Text at the shifted x and the unshifted PositionY.
    /// </summary>
    public void DrawScroll11(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves only while FrameCount is above 69 on entry, because the active branch adds nothing to
    /// the counter. Both the wrap and the inactive branch leave the counter at 1.
    /// </summary>
    public void StepScroll14()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 69)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws the measured Text with the same theme that measured it.
    /// </summary>
    public void DrawScroll12(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts with IsReversed true, Offset 1 and FrameCount 0. IsActive is true exactly when the
    /// text overflows.
    /// </summary>
    public void StartScroll06(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, any overflow of 124 or less leaves ScrollLength at zero
            // or below. For example, 300 - 200 - 124 = -24.
            ScrollLength = textWidth - ViewWidth + -124;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Draws at PositionX - Offset with the caller's style.
    /// </summary>
    public void DrawScroll13(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 with IsReversed true. Only overflowing text is marked
    /// active.
    /// </summary>
    public void StartScroll07(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 111 = -11, and
            // an overflow above 111 is needed for a positive length.
            ScrollLength = textWidth - ViewWidth + -111;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Starts with Offset 1, FrameCount 0 and IsReversed true. IsActive ends true in both branches,
    /// so a fitting text still steps against the old ScrollLength.
    /// </summary>
    public void StartScroll08(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 22 = 122.
            ScrollLength = textWidth - ViewWidth + 22;

            IsActive = true;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Draws the current Text shifted by Offset.
    /// </summary>
    public void DrawScroll14(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// From FrameCount 0, motion starts on the 125th call; from 1, on the 124th. The turn range
    /// runs from -36 up to ScrollLength.
    /// </summary>
    public void StepBounce10()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 124)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -36)
            {
                IsReversed = IsReversed == flag;
            }

        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Returns Offset; calling it changes no field.
    /// </summary>
    public int GetOffset06()
    {
        return Offset;
    }

    /// <summary>
    /// Returns the same Offset value as the other offset readers.
    /// </summary>
    public int GetOffset07()
    {
        return Offset;
    }

    /// <summary>
    /// Sets only ViewWidth. ScrollLength, Offset and FrameCount start at 0, IsActive and IsReversed
    /// at false, Text and Font at null, and Speed at 2, so a start method must run before any draw.
    /// </summary>
    public MarqueeScroller(int viewWidth)
    {
        this.ViewWidth = viewWidth;
    }
    
    /// <summary>
    /// Moves only when FrameCount is above 74 on entry, since the active branch adds 0. The range
    /// tested afterwards spans -102 up to ScrollLength.
    /// </summary>
    public void StepBounce11() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 74)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -102)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 0;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws Text shifted left by the current Offset.
    /// </summary>
    public void DrawScroll15(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Adds Speed on every active call. With StartScroll25's limit of 137 and Offset 1, the offset
    /// reaches 137 after 68 calls, then restarts at 0 and runs 2, 4 … 138.
    /// </summary>
    public void StepScroll15()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -72)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Moves from the first active call. Descent turns once Offset goes below 15 and ascent once it
    /// passes ScrollLength, so with a limit of 137, an Offset rising 135, 137, 139 turns at 139.
    /// </summary>
    public void StepBounce12()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -95)
            { 
                if (!IsReversed) 
                { 
                    Offset += Speed; 
                } 
                else 
                { 
                    Offset -= Speed; 
                } 
            }

            if (Offset > ScrollLength || Offset < 15) 
            { 
                IsReversed = !IsReversed; 
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 with IsReversed true. IsActive is set true even when the
    /// text fits.
    /// </summary>
    public void StartScroll09(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 111 = 211.
            ScrollLength = textWidth - ViewWidth + 111;

            IsActive = true;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// From FrameCount 0, ten calls only count. With StartScroll12's limit of 120 and Offset 0, the
    /// text then moves 2 per call and wraps at 120 after 60 moving calls, 70 calls in all.
    /// </summary>
    public void StepScroll16()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 10)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// The &gt; -116 gate passes for every counter value set here, so each active call moves. The
    /// turn test uses 117 as its lower bound.
    /// </summary>
    public void StepBounce13() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -116)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 117)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Adds Speed on every active call. A wrap restarts at Offset 1 and FrameCount 0, while the
    /// inactive branch uses Offset 0.
    /// </summary>
    public void StepScroll17()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -127)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Returns Offset for the current frame.
    /// </summary>
    public int GetOffset08()
    {
        return Offset;
    }

    /// <summary>
    /// Moves only while FrameCount is above 42 on entry. The wrap sets Offset and the counter to 1,
    /// while the inactive branch uses Offset 0.
    /// </summary>
    public void StepScroll18()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 42)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// The &gt; -3 gate passes for every counter value this class assigns. The turn test fires when
    /// Offset exceeds ScrollLength or drops below 4.
    /// </summary>
    public void StepBounce14()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -3)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 4)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Moves from the first active call. The turn test's lower bound is 111, so IsReversed toggles
    /// on any active call that ends with Offset under 111 or above ScrollLength.
    /// </summary>
    public void StepBounce15()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -28)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 111)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 1 with IsReversed false. IsActive is true exactly when the
    /// text overflows.
    /// </summary>
    public void StartScroll10(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 1;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 70 = 30.
            ScrollLength = textWidth - ViewWidth + -70;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Returns Offset, the amount the draw methods subtract from PositionX.
    /// </summary>
    public int GetOffset09()
    {
        return Offset;
    }

    /// <summary>
    /// Sets IsActive false when the text overflows and true when it fits. In the fitting case,
    /// ScrollLength keeps its earlier value.
    /// </summary>
    public void StartScroll11(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 1;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 93 = 7.
            ScrollLength = textWidth - ViewWidth + -93;

            IsActive = false;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Moves on every active call because the gate is below any counter value set here. Turns
    /// happen above ScrollLength or below -80.
    /// </summary>
    public void StepBounce16()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -71)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -80)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Moves only while FrameCount is above 66 on entry. The wrap and inactive branches both set
    /// Offset and FrameCount to 1.
    /// </summary>
    public void StepScroll19()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 66)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }

        }
        else
        {
            Offset = 1;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws with Font, which must have been set by a start method.
    /// </summary>
    public void DrawScroll16(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 moving forward. IsActive is true exactly when the text
    /// overflows.
    /// </summary>
    public void StartScroll12(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // A 300-wide text in a 200 view gives 100 + 20 = 120.
            ScrollLength = textWidth - ViewWidth + 20;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Returns Offset without modifying state.
    /// </summary>
    public int GetOffset10()
    {
        return Offset;
    }

    /// <summary>
    /// Computes ScrollLength for overflowing text but leaves IsActive false in both branches. Step
    /// calls stay inactive until IsActive is changed elsewhere.
    /// </summary>
    public void StartScroll13(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 90 = 190.
            ScrollLength = textWidth - ViewWidth + 90;

            IsActive = false;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Returns the current Offset.
    /// </summary>
    public int GetOffset11()
    {
        return Offset;
    }

    /// <summary>
    /// Adds Speed on every active call. With StartScroll18's limit of 135 and Offset 0, the offset
    /// reaches 136 after 68 calls and restarts at 1. Later cycles run 3 … 135 in 67 calls.
    /// </summary>
    public void StepScroll20()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -123)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws Text at PositionX minus Offset.
    /// </summary>
    public void DrawScroll17(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 1 with IsReversed true. IsActive ends true whether or not
    /// the text overflows.
    /// </summary>
    public void StartScroll14(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 1;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // A 300-wide text in a 200 view gives 100 + 106 = 206.
            ScrollLength = textWidth - ViewWidth + 106;

            IsActive = true;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 moving forward. Only overflowing text is marked active.
    /// </summary>
    public void StartScroll15(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 19. An overflow of 81
            // or less gives a length of zero or below.
            ScrollLength = textWidth - ViewWidth + -81;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 1 with IsReversed true. Only overflowing text is marked
    /// active.
    /// </summary>
    public void StartScroll16(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 1;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 76 = 176.
            ScrollLength = textWidth - ViewWidth + 76;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 with IsReversed true. IsActive follows the overflow
    /// test.
    /// </summary>
    public void StartScroll17(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 76 = 24.
            ScrollLength = textWidth - ViewWidth + -76;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Moves only while FrameCount is above 21 on entry. Both the wrap and inactive branches set
    /// Offset and the counter to 1.
    /// </summary>
    public void StepScroll21()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 21)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 moving forward. Only overflowing text is marked active.
    /// </summary>
    public void StartScroll18(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 35 = 135.
            ScrollLength = textWidth - ViewWidth + 35;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Moves from the first active call. Descending from 1 at Speed 2, it reaches -91 on the 46th
    /// call and turns, since -91 is under -90.
    /// </summary>
    public void StepBounce17() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -8)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -90)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws the stored Text shifted by Offset.
    /// </summary>
    public void DrawScroll18(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Adds Speed on every active call. A wrap sets Offset 0 with FrameCount 1, while the inactive
    /// branch uses Offset 1 with FrameCount 0.
    /// </summary>
    public void StepScroll22()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -37)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Returns Offset as the last step left it.
    /// </summary>
    public int GetOffset12()
    {
        return Offset;
    }

    /// <summary>
    /// The gate passes on every active call. The lower turn bound is 74, so an Offset under 74
    /// triggers the IsReversed assignment on each call while it stays there.
    /// </summary>
    public void StepBounce18() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -31)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 74)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws at PositionX - Offset with the given style.
    /// </summary>
    public void DrawScroll19(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 1 with IsReversed true. IsActive is true exactly when the
    /// text overflows.
    /// </summary>
    public void StartScroll19(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 1;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 4 = 96.
            ScrollLength = textWidth - ViewWidth + -4;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Returns Offset unchanged.
    /// </summary>
    public int GetOffset13()
    {
        return Offset;
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 1 moving forward. IsActive ends true in both branches.
    /// </summary>
    public void StartScroll20(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 1;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 78 = 22.
            ScrollLength = textWidth - ViewWidth + -78;

            IsActive = true;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Moves only while FrameCount is above 90 on entry. The turn test uses 100 as its lower bound.
    /// </summary>
    public void StepBounce19() 
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 90)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 100)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 0;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Reads Offset for the caller.
    /// </summary>
    public int GetOffset14()
    {
        return Offset;
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 1 with IsReversed true. IsActive is set false when the
    /// text overflows and true when it fits.
    /// </summary>
    public void StartScroll21(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 1;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 34 = 66.
            ScrollLength = textWidth - ViewWidth + -34;

            IsActive = false;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Returns Offset with no side effects.
    /// </summary>
    public int GetOffset15()
    {
        return Offset;
    }

    /// <summary>
    /// Draws the text block left of PositionX by Offset.
    /// </summary>
    public void DrawScroll20(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves only when FrameCount is above 123 on entry, as the active branch adds 0. The range
    /// tested afterwards is -69 up to ScrollLength.
    /// </summary>
    public void StepBounce20()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 123)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -69)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 0;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws at the caller's position minus Offset.
    /// </summary>
    public void DrawScroll21(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Same placement as the other draw methods. Font must be non-null.
    /// </summary>
    public void DrawScroll22(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Draws the current Text shifted by Offset.
    /// </summary>
    public void DrawScroll23(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Returns the current Offset.
    /// </summary>
    public int GetOffset16()
    {
        return Offset;
    }

    /// <summary>
    /// Moves from the first active call. IsReversed toggles when Offset goes below 26 or above
    /// ScrollLength.
    /// </summary>
    public void StepBounce21() 
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -120)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 26)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// The &gt; -1 test holds whenever FrameCount is 0 or more, which covers every value set here,
    /// so each active call moves. Wraps and inactive calls both go to Offset 0 and FrameCount 0.
    /// </summary>
    public void StepScroll23()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -1)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 0 with IsReversed true. IsActive is set false when the
    /// text overflows and true when it fits.
    /// </summary>
    public void StartScroll22(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 83 = 183.
            ScrollLength = textWidth - ViewWidth + 83;

            IsActive = false;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Draws Text at PositionX - Offset.
    /// </summary>
    public void DrawScroll24(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 0 moving forward. IsActive is true exactly when the text
    /// overflows.
    /// </summary>
    public void StartScroll23(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 97 = 3.
            ScrollLength = textWidth - ViewWidth + -97;

            IsActive = true;

            // Returning here skips the IsActive = false below, which then acts as the fitting
            // case.
            return;
        }
        IsActive = false;
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 0 moving forward. Both paths end with IsActive true.
    /// </summary>
    public void StartScroll24(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // A 300-wide text in a 200 view gives 100 + 80 = 180.
            ScrollLength = textWidth - ViewWidth + 80;

            IsActive = true;

            return;
        }
        IsActive = true;
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 0 moving forward. IsActive is set true in both branches.
    /// </summary>
    public void StartScroll25(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 37 = 137.
            ScrollLength = textWidth - ViewWidth + 37;

            IsActive = true;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Moves from the first active call. Descending from 1 at Speed 2, it reaches -21 on the 11th
    /// call and turns, since -21 is under -20.
    /// </summary>
    public void StepBounce22()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -84)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -20)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 0;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// The gate passes for every counter value set here. Turns happen below 29 or above
    /// ScrollLength.
    /// </summary>
    public void StepBounce23()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -54)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 29)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// From FrameCount 0, 34 calls only count and motion starts on the 35th. The turn range is -29
    /// up to ScrollLength.
    /// </summary>
    public void StepBounce24()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 34)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -29)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Returns Offset for use alongside the draw position.
    /// </summary>
    public int GetOffset17()
    {
        return Offset;
    }

    /// <summary>
    /// Moves on every active call because the gate is below any counter value this class sets. The
    /// lower turn bound is 46.
    /// </summary>
    public void StepBounce25()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -76)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 46)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws at PositionX - Offset.
    /// </summary>
    public void DrawScroll25(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves only while FrameCount is above 66 on entry. The range tested afterwards is 65 up to
    /// ScrollLength.
    /// </summary>
    public void StepBounce26() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 66)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 65)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 0;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws the text with the caller's y and style.
    /// </summary>
    public void DrawScroll26(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 1 with IsReversed true. IsActive is set false when the
    /// text overflows and true when it fits.
    /// </summary>
    public void StartScroll26(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 1;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 56 = 156.
            ScrollLength = textWidth - ViewWidth + 56;

            IsActive = false;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Moves from the first active call. Descending from 1, Offset reaches -79 on the 40th call,
    /// which is not under -79, and -81 on the 41st, where the turn test fires.
    /// </summary>
    public void StepBounce27() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -32)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -79)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// From FrameCount 0, motion starts on the 115th call; from 1, on the 114th. The turn range is
    /// -29 up to ScrollLength.
    /// </summary>
    public void StepBounce28() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 114)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -29)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Each active call adds Speed, since the gate is below all counter values set here. A wrap
    /// sets both fields to 0, while the inactive branch sets the counter to 1.
    /// </summary>
    public void StepScroll24()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -108)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Moves from the first active call. Descending from 1 at Speed 2, Offset passes -119 and turns
    /// at -121, on the 61st call.
    /// </summary>
    public void StepBounce29()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -51)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -120)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// The gate passes on every active call. The turn range is -90 up to ScrollLength.
    /// </summary>
    public void StepBounce30()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -80)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -90)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws Text shifted by the current Offset.
    /// </summary>
    public void DrawScroll27(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves from the first active call. Descending from 0 at Speed 2, it reaches -36 on the 18th
    /// call and turns, since -36 is under -35.
    /// </summary>
    public void StepBounce31()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -43)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -35)
            {
                IsReversed = !IsReversed;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Draws at PositionX - Offset using Font.
    /// </summary>
    public void DrawScroll28(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// From FrameCount 0, 117 calls only count and motion starts on the 118th. A wrap sets Offset 1
    /// with the counter at 0, so each later cycle waits the same 117 calls.
    /// </summary>
    public void StepScroll25()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 117)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 0 with IsReversed true. IsActive is set false when the
    /// text overflows and true when it fits.
    /// </summary>
    public void StartScroll27(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 14 = 114.
            ScrollLength = textWidth - ViewWidth + 14;

            IsActive = false;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Sets ScrollLength for overflowing text, but IsActive ends false in both branches.
    /// </summary>
    public void StartScroll28(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 1;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, any overflow of 125 or less gives a length of zero or below.
            ScrollLength = textWidth - ViewWidth + -125;

            IsActive = false;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Draws Text shifted left by Offset.
    /// </summary>
    public void DrawScroll32(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 1 moving forward. IsActive is set false when the text
    /// overflows and true when it fits.
    /// </summary>
    public void StartScroll29(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 1;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // A 300-wide text in a 200 view gives 100 - 71 = 29.
            ScrollLength = textWidth - ViewWidth + -71;

            IsActive = false;
        }
        else
        {
            IsActive = true;
        }
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 1 moving forward. IsActive ends false in both branches.
    /// </summary>
    public void StartScroll30(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 1;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 14 = 114.
            ScrollLength = textWidth - ViewWidth + 14;

            IsActive = false;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 with IsReversed true. IsActive ends false in both
    /// branches.
    /// </summary>
    public void StartScroll31(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = true;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 + 1 = 101.
            ScrollLength = textWidth - ViewWidth + 1;

            IsActive = false;
        }
        else
        {
            IsActive = false;
        }
    }
    
    /// <summary>
    /// Adds Speed on every active call. A wrap sets Offset 1 with the counter at 0, while the
    /// inactive branch sets both to 1.
    /// </summary>
    public void StepScroll26()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -107)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Draws at PositionX - Offset.
    /// </summary>
    public void DrawScroll29(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Draws the stored Text with the stored Font.
    /// </summary>
    public void DrawScroll30(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Each active call moves, because the gate is below all counter values this class sets. A wrap
    /// sets Offset and the counter to 1, while the inactive branch uses Offset 0.
    /// </summary>
    public void StepScroll27()
    {
        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > -114)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 1;
                FrameCount = 1;
            }
        }
        else
        {
            Offset = 0;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// Starts at Offset 1 and FrameCount 1 moving forward. IsActive ends false in both branches.
    /// </summary>
    public void StartScroll32(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 1;

        FrameCount = 1;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // With MeasureTextWidthWrap, a 300-wide text in a 200 view gives 100 - 21 = 79.
            ScrollLength = textWidth - ViewWidth + -21;

            IsActive = false;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Draws Text at the shifted x position.
    /// </summary>
    public void DrawScroll31(CustomGuiRenderer renderer, int PositionX, int PositionY, int style)
    {
        Font.DrawTextBlock(renderer, Text, PositionX - Offset, PositionY, style);
    }

    /// <summary>
    /// Moves from the first active call. Descending from 1 at Speed 2, it reaches -91, which is not
    /// under -91, and turns at -93 on the 47th call.
    /// </summary>
    public void StepBounce32() 
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -128)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < -91)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 1;
        }
    }

    /// <summary>
    /// Returns Offset unchanged.
    /// </summary>
    public int GetOffset18()
    {
        return Offset;
    }

    /// <summary>
    /// Adds Speed on every active call and wraps to Offset 0 and FrameCount 0. The inactive branch
    /// holds Offset 1.
    /// </summary>
    public void StepScroll28()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > -46)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 1;
        }
    }

    /// <summary>
    /// From FrameCount 0, 13 calls only count and motion starts on the 14th. A wrap sets both
    /// fields to 0, so each cycle waits the same 13 calls.
    /// </summary>
    public void StepScroll29()
    {
        if (IsActive)
        {
            FrameCount += 1;

            if (FrameCount > 13)
            {
                Offset += Speed;
            }

            if (Offset >= ScrollLength)
            {
                Offset = 0;
                FrameCount = 0;
            }
        }
        else
        {
            Offset = 1;
            FrameCount = 0;
        }
    }

    /// <summary>
    /// Starts at Offset 0 and FrameCount 0 moving forward. IsActive is true exactly when the text
    /// overflows.
    /// </summary>
    public void StartScroll33(string text, TextTheme theme)
    {
        Font = theme;

        Text = text;

        int textWidth = theme.MeasureTextWidthWrap(text);

        Offset = 0;

        FrameCount = 0;

        IsReversed = false;

        if (textWidth > ViewWidth)
        {
            // A 300-wide text in a 200 view gives 100 + 101 = 201.
            ScrollLength = textWidth - ViewWidth + 101;

            IsActive = true;
        }
        else
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Moves only while FrameCount is above 1 on entry, since the active branch adds 0. The range
    /// tested afterwards is 87 up to ScrollLength.
    /// </summary>
    public void StepBounce33()
    {
        bool flag = true;

        if (IsActive)
        {
            FrameCount += 0;

            if (FrameCount > 1)
            {
                if (!IsReversed)
                {
                    Offset += Speed;
                }
                else
                {
                    Offset -= Speed;
                }
            }

            if (Offset > ScrollLength || Offset < 87)
            {
                IsReversed = IsReversed == flag;
            }
        }
        else
        {
            Offset = 1;

            FrameCount = 1;
        }
    }
}
