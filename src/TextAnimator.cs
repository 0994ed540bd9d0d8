/*
 * Keeps one line of text together with the counters that move it across a panel, and offers many
 * near-identical variants of each step. A StartSequence method resets the counters: it stops early
 * on null or empty Text; otherwise it picks Strategy through one ResolveKind method, then either
 * takes a fixed setup for one Kind value or measures Text with Strategy into Duration. In the
 * measured case it picks Step, Limit, Progress and Pause by whether that width is under
 * GameScreen3.PanelWidth. A Tick method, run once per frame afterwards, moves Frame and Progress
 * while AdvancesTime is set, writes IsActive once Frame passes Limit or Progress passes Duration
 * plus the panel width, and otherwise adjusts Pause. RenderFor methods hand Text and a position to
 * FrameRenderer with numbers chosen by Kind, and ticks rely on the fields a StartSequence left
 * behind, so one should run first.
 */
using System;
public class TextAnimator {
    /// <summary>
    /// Named values for Kind; the methods below test Kind against number literals, and KindTen
    /// equals the 10 tested in StartSequenceT, StartSequenceW and ResolveKindL.
    /// </summary>
    public const sbyte KindZero = 0;
    public const sbyte KindOne = 1;
    public const sbyte KindTwo = 2;
    public const sbyte KindThree = 3;
    public const sbyte KindFour = 4;
    public const sbyte KindFive = 5;
    public const sbyte KindTen = 10;
    /// <summary>
    /// Text that is measured and drawn; when it is null or empty, each StartSequence method sets
    /// only IsActive and returns.
    /// </summary>
    public string Text;
    /// <summary>
    /// Flag written by the StartSequence and Tick methods; whether a given method writes true or
    /// false varies, so check the method before relying on it.
    /// </summary>
    public bool IsActive;
    /// <summary>
    /// Frame counter tested against Limit; Tick methods that use Frame++ raise it by one per tick,
    /// while those that add 0 leave it where the StartSequence put it.
    /// </summary>
    public int Frame;
    /// <summary>
    /// Position along the scroll, raised by Step on each tick while AdvancesTime is true; a tick
    /// treats the run as finished once it exceeds Duration plus GameScreen3.PanelWidth.
    /// </summary>
    public int Progress;
    /// <summary>
    /// Counter that Tick methods adjust only while it is above 0 or 1, then clamp back to 0 or 1 if
    /// it drops below their floor.
    /// </summary>
    public int Pause;
    /// <summary>
    /// Width of Text as measured by Strategy.MeasureTextWidthWrap, shifted by a constant when Level
    /// is high enough; branches that skip measuring keep the previous value, 0 on a fresh instance.
    /// </summary>
    public int Duration;
    /// <summary>
    /// Amount added to Progress per tick; 0 keeps Progress still.
    /// </summary>
    public int Step;
    /// <summary>
    /// Frame count beyond which a tick ends the run; the test is Frame &gt; Limit, so a negative
    /// Limit is already passed when Frame is 0 or more.
    /// </summary>
    public int Limit;
    /// <summary>
    /// Selects the preset theme in the ResolveKind methods, the fixed setup branch in each
    /// StartSequence and the draw call in each RenderFor method; as an sbyte it holds -128 to 127,
    /// which covers every case label used here.
    /// </summary>
    public sbyte Kind;
    /// <summary>
    /// Resets for a new run: Frame 1, IsActive true, Strategy from ResolveKindE, then either the
    /// fixed setup for Kind -91 or a measured one. Example with PanelWidth 240, a measured width of
    /// 150 and Level at its default -1: the Level test fails, 150 &lt; 240, so Step = 1, Limit = 36
    /// and Progress = 240 / 5 + 150 / 4 = 48 + 37 = 85 with integer division.
    /// </summary>
    public void StartSequenceAA(TextTheme theme) {
        // A divisor of 1 makes PanelWidth / divisor equal to PanelWidth.
        int divisor = 1;
        // Empty input still sets IsActive to true here but leaves Frame, Progress, Step and the
        // other counters from the previous run.
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 1;
        IsActive = true;
        // Strategy must be chosen before the measuring call below, which runs on Strategy; with no
        // theme and an unlisted Kind, the previous Strategy stays.
        ResolveKindE(theme);
        // Fixed setup for this Kind: Text is not measured, so Duration keeps its old value and
        // Pause is not reset.
        if (Kind == -91) {
            Step = 0;
            Limit = -55;
            Progress = GameScreen3.PanelWidth / divisor;
            return;
        }
        // The measured width feeds the end test in the Tick methods, which stop once Progress
        // passes Duration + PanelWidth.
        Duration = Strategy.MeasureTextWidthWrap(Text);
        // Level starts at -1, so this shift of -97 only applies after Level has been set to 1 or
        // more.
        if (Level >= 1) {
            Duration += -97;
        }
        // Defaults for wide text; the fits-in-panel branch below overwrites Limit and Progress.
        Progress = 0;
        Limit = -116;
        Pause = 25;
        // Text narrower than the panel starts part way in and moves by 1 per tick; wider text
        // keeps Progress 0 and Limit -116.
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = 36;
            Progress = GameScreen3.PanelWidth / 5 + Duration / 4;
            return;
        }
        // Wide text scrolls 3 per tick from Progress 0.
        Step = 3;
    }
    /// <summary>
    /// Draws Text through DrawOutlinedText with 1, 0 when Kind is 6 and returns; any other Kind
    /// draws nothing.
    /// </summary>
    public void RenderForKindSixPlain(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 6) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 0);
            return;
        }
        if (Kind == 6) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 1, 3);
        }
    }
    /// <summary>
    /// Same reset pattern as StartSequenceAA, using ResolveKindF and a fixed case at Kind 23, but
    /// empty Text sets IsActive false. Example with PanelWidth 240, measured width 100 and Level
    /// -1: the test Level &gt;= 0 fails, so Duration stays 100; 100 &lt; 240 gives Step 0, Limit 8
    /// and Progress = 240 / 3 + 100 / 2 = 80 + 50 = 130.
    /// </summary>
    public void StartSequenceB(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindF(theme);
        // The fixed setup for Kind 23 starts in the middle of the panel, at PanelWidth / 2, moving
        // 1 per tick.
        if (Kind == 23) {
            Step = 1;
            Limit = -24;
            Progress = GameScreen3.PanelWidth / 2;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        // With Level at its default -1 this shift is skipped; once Level is 0 or more, 93 is
        // subtracted.
        if (Level >= 0) {
            Duration += -93;
        }
        Progress = 0;
        Limit = -47;
        // A negative Pause is left alone by every Tick method, since their Pause branches need it
        // above 0 or 1.
        Pause = -115;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = 8;
            Progress = GameScreen3.PanelWidth / 3 + Duration / 2;
            return;
        }
        Step = 4;
    }
    /// <summary>
    /// Chooses the theme used for measuring. A non-null theme wins outright; otherwise Kind 0 gives
    /// Preset15, 1 and 5 give Preset04, 2 gives Preset05, and this method also maps -86 to
    /// Preset15. Any other Kind returns without assigning, so Strategy keeps whatever it held,
    /// which is Preset15 on a fresh instance.
    /// </summary>
    public void ResolveKindA(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -86: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Same mapping as ResolveKindA except that the extra Preset15 case is Kind -109;
    /// StartSequenceAB and StartSequenceU use it.
    /// </summary>
    public void ResolveKindB(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -109: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Per-frame step: when AdvancesTime is true, Frame rises by 1 and Progress by Step; the end
    /// test follows, then Pause. Example with Limit 36, Duration 150, PanelWidth 240 and Step 1:
    /// the run stays active until Frame reaches 37 or Progress exceeds 390, whichever comes first,
    /// and IsActive is then set to false.
    /// </summary>
    public void TickAdvance() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        // The end test runs after advancing, so the tick that crosses a bound is the one that ends
        // the run, and Pause is not touched on that tick.
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            // Pause drops by 92 per tick; from 25 it goes to -67, and the clamp below sets it to 0
            // in a single tick.
            Pause -= 92;
            if (Pause < 0) {
                Pause = 0;
            }
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -120; StartSequenceJ, N and O use it.
    /// </summary>
    public void ResolveKindC(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -120: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Kind 7 draws outlined text with 0, 0; Kind 1 draws it with 0, 5; other Kinds draw nothing.
    /// </summary>
    public void RenderForKindSevenOne(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 7) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 0);
            return;
        }
        if (Kind == 1) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 5);
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -10; StartSequenceE, V, Y and Z pick their
    /// theme through it.
    /// </summary>
    public void ResolveKindD(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -10: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Reset using ResolveKindFallback with the fixed case at Kind -57; empty Text sets IsActive
    /// true. Example with PanelWidth 240, width 120 and Level -1: no shift applies, 120 &lt; 240,
    /// so Step 1, Limit -28 and Progress = 240 / 2 + 120 / 5 = 120 + 24 = 144.
    /// </summary>
    public void StartSequenceC(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindFallback(theme);
        if (Kind == -57) {
            Step = 0;
            Limit = 47;
            Progress = GameScreen3.PanelWidth / 8;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += -40;
        }
        // Wide text starts at Progress 1, and the Step of 0 set below leaves it there.
        Progress = 1;
        Limit = -6;
        Pause = 62;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = -28;
            Progress = GameScreen3.PanelWidth / 2 + Duration / 5;
            return;
        }
        Step = 0;
    }
    /// <summary>
    /// Reset through ResolveKindG with the fixed case at Kind 58; the Level test is &gt;= 0, so it
    /// still fails at the default -1.
    /// </summary>
    public void StartSequenceD(TextTheme theme) {
        int divisor = 1;
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindG(theme);
        if (Kind == 58) {
            Step = 1;
            Limit = 62;
            Progress = GameScreen3.PanelWidth / 7;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 65;
        }
        Progress = 1;
        Limit = 156;
        Pause = -5;
        // For narrow text, Progress = PanelWidth / 2 + Duration / 1; for example, 240 and 100 give
        // 120 + 100 = 220, and Step 0 keeps it there.
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = 27;
            Progress = GameScreen3.PanelWidth / 2 + Duration / divisor;
            return;
        }
        Step = 5;
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind 123, listed before case 5; the order of
    /// case labels does not change which one a switch picks.
    /// </summary>
    public void ResolveKindNoFallback(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 123: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Reset that sets Frame 0 and IsActive false, chooses the theme through ResolveKindD and fixes
    /// Kind -33; the measured width gains 11 once Level is 0 or more.
    /// </summary>
    public void StartSequenceE(TextTheme theme) {
        int divisor = 1;
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindD(theme);
        if (Kind == -33) {
            Step = 0;
            Limit = -108;
            Progress = GameScreen3.PanelWidth / 3;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 11;
        }
        Progress = 0;
        Limit = 177;
        Pause = -113;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -30;
            // With divisor 1 this sets Progress to PanelWidth + Duration, exactly the threshold
            // the Tick methods compare with >, so with Step 0 Progress sits on it without passing
            // it; for example, 240 + 100 = 340 is not > 340.
            Progress = GameScreen3.PanelWidth / divisor + Duration / divisor;
            return;
        }
        Step = 2;
    }
    /// <summary>
    /// Per-frame step like TickAdvance, but crossing Frame &gt; Limit or the Progress bound sets
    /// IsActive to true.
    /// </summary>
    public void TickRecede() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 1) {
            // Subtracting -38 adds 38: Pause 25 becomes 63, then 101, rising on each tick while
            // above 1.
            Pause -= -38;
            if (Pause < 1) {
                Pause = 0;
            }
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -81; StartSequenceAA uses it.
    /// </summary>
    public void ResolveKindE(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -81: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Reset through ResolveKindN with the fixed case at Kind 115; the +116 width shift needs Level
    /// 1 or more.
    /// </summary>
    public void StartSequenceF(TextTheme theme) {
        int divisor = 1;
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindN(theme);
        if (Kind == 115) {
            Step = 0;
            Limit = -79;
            Progress = GameScreen3.PanelWidth / 3;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += 116;
        }
        Progress = 1;
        Limit = -190;
        Pause = 29;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -4;
            // Dividing by 1 gives PanelWidth + Duration, equal to the Tick end threshold; Step 0
            // keeps Progress there, and the strict > test does not fire on that value.
            Progress = GameScreen3.PanelWidth / divisor + Duration / divisor;
            return;
        }
        Step = 3;
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind 91; StartSequenceC and StartSequenceI call
    /// it.
    /// </summary>
    public void ResolveKindFallback(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 91: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Advancing tick that adds 0 to Frame, so only Progress moves; Frame &gt; Limit can trip only
    /// if Frame already exceeds Limit from the StartSequence. Crossing either bound sets IsActive
    /// true.
    /// </summary>
    public void TickHoldA() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 1) {
            // Pause falls by 47 and is clamped to 1, not 0: 25 becomes -22, then 1, and it stops
            // changing because the branch needs Pause > 1.
            Pause -= 47;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Kind 4 draws outlined text with 0, 0; Kind 0 with 0, 2; other Kinds draw nothing.
    /// </summary>
    public void RenderForKindFourZero(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 4) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 0);
            return;
        }
        if (Kind == 0) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 2);
        }
    }
    /// <summary>
    /// Frame stays put, Progress moves by Step, and crossing a bound sets IsActive false.
    /// </summary>
    public void TickRecedeB() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            // Subtracting -67 adds 67, so Pause 25 goes to 92 on the next tick.
            Pause -= -67;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset with Frame 0 and IsActive false, the theme from ResolveKindM and the fixed case at
    /// Kind -116; empty Text sets IsActive true.
    /// </summary>
    public void StartSequenceG(TextTheme theme) {
        int divisor = 1;
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindM(theme);
        if (Kind == -116) {
            Step = 0;
            Limit = 62;
            Progress = GameScreen3.PanelWidth / divisor;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 2;
        }
        Progress = 1;
        Limit = -49;
        Pause = 117;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = -107;
            // Narrow text example with PanelWidth 240 and width 120: Progress = 240 / 8 + 120 / 6
            // = 30 + 20 = 50, moving 1 per tick.
            Progress = GameScreen3.PanelWidth / 8 + Duration / 6;
            return;
        }
        Step = 6;
    }
    /// <summary>
    /// Reset through ResolveKindA with the fixed case at Kind 70; the width gains 40 once Level is
    /// 1 or more.
    /// </summary>
    public void StartSequenceH(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindA(theme);
        if (Kind == 70) {
            Step = 0;
            Limit = -64;
            Progress = GameScreen3.PanelWidth / 5;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += 40;
        }
        Progress = 1;
        Limit = 54;
        Pause = -28;
        // Narrow text example with PanelWidth 240 and width 100: Progress = 240 / 4 + 100 / 2 = 60
        // + 50 = 110, with Step 0.
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -123;
            Progress = GameScreen3.PanelWidth / 4 + Duration / 2;
            return;
        }
        Step = 5;
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -127, near the low end of the sbyte range;
    /// StartSequenceB and StartSequenceM use it.
    /// </summary>
    public void ResolveKindF(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -127: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Reset through ResolveKindFallback with Frame 0, IsActive true and the fixed case at Kind
    /// -20; empty Text sets IsActive true as well.
    /// </summary>
    public void StartSequenceI(TextTheme theme) {
        int divisor = 1;
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 0;
        IsActive = true;
        ResolveKindFallback(theme);
        if (Kind == -20) {
            Step = 0;
            Limit = 114;
            Progress = GameScreen3.PanelWidth / divisor;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 5;
        }
        Progress = 1;
        Limit = 54;
        Pause = -53;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = 134;
            // Dividing by 1 makes Progress equal to PanelWidth + Duration, the same sum the Tick
            // end test uses.
            Progress = GameScreen3.PanelWidth / 1 + Duration / 1;
            return;
        }
        Step = 3;
    }
    /// <summary>
    /// Kind 3 draws outlined text with 1, 1; Kind 6 uses DrawBlock with 0, 0.
    /// </summary>
    public void RenderForKindThreeSix(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 3) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 1);
            return;
        }
        if (Kind == 6) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 0, 0);
        }
    }
    /// <summary>
    /// Reset through ResolveKindC with the fixed case at Kind 107, which starts at PanelWidth / 3
    /// and moves 1 per tick. Narrow example: 240 / 6 + 120 / 6 = 40 + 20 = 60.
    /// </summary>
    public void StartSequenceJ(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindC(theme);
        if (Kind == 107) {
            Step = 1;
            Limit = -29;
            Progress = GameScreen3.PanelWidth / 3;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += -30;
        }
        Progress = 1;
        Limit = -103;
        Pause = -29;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = 62;
            Progress = GameScreen3.PanelWidth / 6 + Duration / 6;
            return;
        }
        Step = 8;
    }
    /// <summary>
    /// Frame rises by 1 per tick, and crossing a bound sets IsActive false. Pause -= -8 adds 8
    /// while Pause is above 0, so 25 becomes 33.
    /// </summary>
    public void TickAdvanceB() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            Pause -= -8;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Kind 6 draws outlined text with 1, 1; Kind 8 uses DrawBlock with 1, 1.
    /// </summary>
    public void RenderForKindSixEight(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 6) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 1);
            return;
        }
        if (Kind == 8) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 1, 1);
        }
    }
    /// <summary>
    /// Reset through ResolveKindG with the fixed case at Kind -107; the +34 width shift needs Level
    /// 1 or more. Narrow example: 240 / 1 + 100 / 4 = 240 + 25 = 265, with Step 1.
    /// </summary>
    public void StartSequenceK(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindG(theme);
        if (Kind == -107) {
            Step = 0;
            Limit = 94;
            Progress = GameScreen3.PanelWidth / 8;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += 34;
        }
        Progress = 0;
        Limit = -8;
        Pause = -85;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = -15;
            Progress = GameScreen3.PanelWidth / 1 + Duration / 4;
            return;
        }
        Step = 2;
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind 85; StartSequenceD, K and P use it.
    /// </summary>
    public void ResolveKindG(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 85: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Frame is not advanced, and crossing a bound sets IsActive false. Pause above 1 gains 100 per
    /// tick, so 25 becomes 125.
    /// </summary>
    public void TickHoldB() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 1) {
            Pause -= -100;
            if (Pause < 0) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset with Frame 0 and IsActive false through ResolveKindM, with the fixed case at Kind -56.
    /// Narrow example: 240 / 7 + 120 / 7 = 34 + 17 = 51 with integer division.
    /// </summary>
    public void StartSequenceL(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindM(theme);
        if (Kind == -56) {
            Step = 0;
            Limit = -11;
            Progress = GameScreen3.PanelWidth / 2;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += -107;
        }
        Progress = 0;
        Limit = -123;
        Pause = -51;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -165;
            Progress = GameScreen3.PanelWidth / 7 + Duration / 7;
            return;
        }
        Step = 3;
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive true.
    /// </summary>
    public void TickAdvanceC() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 0) {
            // Pause drops by 118: 25 becomes -93 and is clamped to 1. Because 1 still passes the >
            // 0 test, each later tick repeats the drop and the clamp back to 1.
            Pause -= 118;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset through ResolveKindF with Frame 0, IsActive false and the fixed case at Kind 30; the
    /// width gains 57 once Level reaches 0. Narrow example: 240 / 6 + 120 / 3 = 40 + 40 = 80, with
    /// Step 1.
    /// </summary>
    public void StartSequenceM(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindF(theme);
        if (Kind == 30) {
            Step = 0;
            Limit = -84;
            Progress = GameScreen3.PanelWidth / 8;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 57;
        }
        Progress = 0;
        Limit = 71;
        Pause = 121;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = -137;
            Progress = GameScreen3.PanelWidth / 6 + Duration / 3;
            return;
        }
        Step = 6;
    }
    /// <summary>
    /// Reset through ResolveKindC with the fixed case at Kind 25; the width loses 29 once Level
    /// reaches 0.
    /// </summary>
    public void StartSequenceN(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindC(theme);
        if (Kind == 25) {
            Step = 0;
            Limit = 22;
            Progress = GameScreen3.PanelWidth / 3;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += -29;
        }
        Progress = 1;
        Limit = 132;
        Pause = -33;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -154;
            // For narrow text, Progress = PanelWidth / 4 + Duration; for example, 60 + 100 = 160,
            // with Step 0.
            Progress = GameScreen3.PanelWidth / 4 + Duration / 1;
            return;
        }
        Step = 4;
    }
    /// <summary>
    /// Kind 5 draws outlined text with 0, 1; Kind 1 with 0, 5.
    /// </summary>
    public void RenderForKindFiveOne(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 5) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 1);
            return;
        }
        if (Kind == 1) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 5);
        }
    }
    /// <summary>
    /// Frame is not advanced, and crossing a bound sets IsActive true; Pause above 0 gains 88 per
    /// tick.
    /// </summary>
    public void TickHoldD() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 0) {
            Pause -= -88;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive false. Pause above 1 loses 77 and is
    /// clamped at 0, so 25 goes straight to 0.
    /// </summary>
    public void TickRecedeC() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 1) {
            Pause -= 77;
            if (Pause < 0) {
                Pause = 0;
            }
        }
    }
    /// <summary>
    /// Frame is not advanced, and crossing a bound sets IsActive false; Pause above 1 gains 96 per
    /// tick.
    /// </summary>
    public void TickHoldC() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 1) {
            Pause -= -96;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive true. Pause above 0 gains 95 per tick,
    /// so 25 becomes 120.
    /// </summary>
    public void TickGrowA() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 0) {
            Pause -= -95;
            if (Pause < 0) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset through ResolveKindC with Frame 0, IsActive false and the fixed case at Kind 77, which
    /// moves 1 per tick from PanelWidth / 3. Narrow example: 240 / 6 + 100 / 4 = 40 + 25 = 65.
    /// </summary>
    public void StartSequenceO(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindC(theme);
        if (Kind == 77) {
            Step = 1;
            Limit = 42;
            Progress = GameScreen3.PanelWidth / 3;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 61;
        }
        Progress = 1;
        Limit = 27;
        Pause = 96;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -110;
            Progress = GameScreen3.PanelWidth / 6 + Duration / 4;
            return;
        }
        Step = 3;
    }
    /// <summary>
    /// Kind 1 draws outlined text with 0, 0; Kind 2 with 1, 6.
    /// </summary>
    public void RenderForKindOneTwo(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 1) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 0);
            return;
        }
        if (Kind == 2) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 6);
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -119.
    /// </summary>
    public void ResolveKindH(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -119: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Reset through ResolveKindG with the fixed case at Kind -68; the width loses 67 once Level is
    /// 1 or more. Narrow example: 240 / 3 + 140 / 7 = 80 + 20 = 100, with Step 0.
    /// </summary>
    public void StartSequenceP(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindG(theme);
        if (Kind == -68) {
            Step = 0;
            Limit = -107;
            Progress = GameScreen3.PanelWidth / 6;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += -67;
        }
        Progress = 0;
        Limit = -167;
        Pause = 67;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = 156;
            Progress = GameScreen3.PanelWidth / 3 + Duration / 7;
            return;
        }
        Step = 2;
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive true. Pause above 0 loses 10 per tick
    /// and clamps at 0: 25, 15, 5, then 0.
    /// </summary>
    public void TickRecedeD() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 0) {
            Pause -= 10;
            if (Pause < 0) {
                Pause = 0;
            }
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive false. Pause loses 25; from 25 it lands
    /// exactly on 0, which the &lt; 0 test leaves alone.
    /// </summary>
    public void TickRecedeE() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            Pause -= 25;
            if (Pause < 0) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -18; StartSequenceW and StartSequenceX use
    /// it.
    /// </summary>
    public void ResolveKindI(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -18: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive false; Pause above 0 gains 18 per tick.
    /// </summary>
    public void TickRecedeF() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            Pause -= -18;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive true. Pause above 1 loses 83 and clamps
    /// to 1, where the &gt; 1 test stops further changes.
    /// </summary>
    public void TickRecedeG() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 1) {
            Pause -= 83;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Kind 4 draws outlined text with 1, 1; Kind 8 with 0, 5.
    /// </summary>
    public void RenderForKindFourEight(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 4) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 1);
            return;
        }
        if (Kind == 8) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 5);
        }
    }
    /// <summary>
    /// Frame is not advanced, and crossing a bound sets IsActive true. Pause above 0 loses 38 and
    /// clamps to 1; since 1 still passes &gt; 0, the drop and the clamp repeat on later ticks.
    /// </summary>
    public void TickHoldE() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 0) {
            Pause -= 38;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset through ResolveKindJ with Frame 1 and IsActive false; the fixed case for Kind -60
    /// starts at PanelWidth / 1 and moves 1 per tick. The width loses 111 once Level reaches 0.
    /// </summary>
    public void StartSequenceQ(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 1;
        IsActive = false;
        ResolveKindJ(theme);
        if (Kind == -60) {
            Step = 1;
            Limit = 72;
            Progress = GameScreen3.PanelWidth / 1;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += -111;
        }
        Progress = 0;
        Limit = 89;
        Pause = -37;
        // Narrow example with PanelWidth 240 and width 150: Progress = 240 / 7 + 150 / 3 = 34 + 50
        // = 84, with Step 1.
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = 58;
            Progress = GameScreen3.PanelWidth / 7 + Duration / 3;
            return;
        }
        Step = 7;
    }
    /// <summary>
    /// Frame is not advanced, and crossing a bound sets IsActive false; Pause above 0 gains 71 per
    /// tick.
    /// </summary>
    public void TickRecedeH() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            Pause -= -71;
            if (Pause < 0) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind 36; StartSequenceQ uses it.
    /// </summary>
    public void ResolveKindJ(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 36: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Reset through ResolveKindB with Frame 0, IsActive true and the fixed case at Kind -104; the
    /// width gains 3 once Level reaches 0. Narrow example: 240 / 6 + 120 / 6 = 40 + 20 = 60.
    /// </summary>
    public void StartSequenceAB(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 0;
        IsActive = true;
        ResolveKindB(theme);
        if (Kind == -104) {
            Step = 0;
            Limit = -122;
            Progress = GameScreen3.PanelWidth / 7;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 3;
        }
        Progress = 1;
        Limit = 110;
        Pause = 67;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -148;
            Progress = GameScreen3.PanelWidth / 6 + Duration / 6;
            return;
        }
        Step = 3;
    }
    /// <summary>
    /// Frame is not advanced, and crossing a bound sets IsActive false. Pause above 0 loses 100 and
    /// clamps to 1, and this repeats on each later tick since 1 passes &gt; 0.
    /// </summary>
    public void TickHoldF() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            Pause -= 100;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset through ResolveKindA with Frame 0, IsActive false and the fixed case at Kind -78;
    /// empty Text sets IsActive true. Narrow example: 240 / 2 + 100 / 5 = 120 + 20 = 140, with Step
    /// 0; wide text moves 1 per tick.
    /// </summary>
    public void StartSequenceS(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindA(theme);
        if (Kind == -78) {
            Step = 0;
            Limit = -126;
            Progress = GameScreen3.PanelWidth / 6;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += -14;
        }
        Progress = 0;
        Limit = -35;
        Pause = -16;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -44;
            Progress = GameScreen3.PanelWidth / 2 + Duration / 5;
            return;
        }
        Step = 1;
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive false. Pause above 0 loses 35, so 25
    /// becomes -10 and clamps to 1.
    /// </summary>
    public void TickRecedeI() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            Pause -= 35;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset through ResolveKindL with the fixed setup for Kind 10, which ResolveKindL also maps to
    /// Preset15 when no theme is given; that setup is Step 0, Limit 70 and Progress at mid-panel.
    /// </summary>
    public void StartSequenceT(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindL(theme);
        if (Kind == 10) {
            Step = 0;
            Limit = 70;
            Progress = GameScreen3.PanelWidth / 2;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        // The measured width gains 30 once Level is 0 or more; at the default of -1 it stays as
        // measured.
        if (Level >= 0) {
            Duration += 30;
        }
        Progress = 0;
        // For wide text, the run ends after Frame passes 500 or Progress passes Duration +
        // PanelWidth, with Progress moving 2 per tick from 0 and Pause starting at 25.
        Limit = 500;
        Pause = 25;
        // Narrow example with PanelWidth 240 and Duration 100: Limit 150 and Progress = 120 + 50 =
        // 170 with Step 0, so only Frame can end the run, once a tick that advances Frame takes it
        // past 150.
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = 150;
            Progress = GameScreen3.PanelWidth / 2 + Duration / 2;
            return;
        }
        Step = 2;
    }
    /// <summary>
    /// Kind 4 draws outlined text with 0, 1; Kind 7 with 0, 5.
    /// </summary>
    public void RenderForKindFourSeven(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 4) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 1);
            return;
        }
        if (Kind == 7) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 0, 5);
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -64.
    /// </summary>
    public void ResolveKindK(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -64: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Kind 1 draws outlined text with 1, 1; Kind 3 uses DrawBlock with 1, 4.
    /// </summary>
    public void RenderForKindOneThree(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 1) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 1);
            return;
        }
        if (Kind == 3) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 1, 4);
        }
    }
    /// <summary>
    /// Reset through ResolveKindB with Frame 0 and IsActive true; the fixed case at Kind 94 moves 1
    /// per tick from PanelWidth / 4. Narrow example: 240 / 2 + 100 / 2 = 170, with Step 1.
    /// </summary>
    public void StartSequenceU(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 0;
        IsActive = true;
        ResolveKindB(theme);
        if (Kind == 94) {
            Step = 1;
            Limit = -110;
            Progress = GameScreen3.PanelWidth / 4;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += 61;
        }
        Progress = 0;
        Limit = -83;
        Pause = -52;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = 13;
            Progress = GameScreen3.PanelWidth / 2 + Duration / 2;
            return;
        }
        Step = 4;
    }
    /// <summary>
    /// Reset through ResolveKindD with Frame 1 and IsActive true; the fixed case at Kind 74 stays
    /// still at PanelWidth / 4. Narrow example: 240 / 2 + 90 / 3 = 120 + 30 = 150.
    /// </summary>
    public void StartSequenceV(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 1;
        IsActive = true;
        ResolveKindD(theme);
        if (Kind == 74) {
            Step = 0;
            Limit = -1;
            Progress = GameScreen3.PanelWidth / 4;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += -107;
        }
        Progress = 1;
        Limit = 30;
        Pause = 86;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -149;
            Progress = GameScreen3.PanelWidth / 2 + Duration / 3;
            return;
        }
        Step = 6;
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind 10, matching KindTen and the fixed branch
    /// in StartSequenceT.
    /// </summary>
    public void ResolveKindL(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 10: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Kind 3 draws outlined text with 1, 0; Kind 4 with 1, 5.
    /// </summary>
    public void RenderForKindThreeFour(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 3) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 0);
            return;
        }
        if (Kind == 4) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 5);
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind 120; StartSequenceG and StartSequenceL use
    /// it.
    /// </summary>
    public void ResolveKindM(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 120: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind -62; StartSequenceF uses it.
    /// </summary>
    public void ResolveKindN(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case -62: {
            Strategy = TextTheme.Preset15;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive false. Pause above 1 loses 32 and
    /// clamps to 1 if it goes negative, so 25 becomes -7, then 1.
    /// </summary>
    public void TickHoldG() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 1) {
            Pause -= 32;
            if (Pause < 0) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Kind 4 draws outlined text with 1, 0; Kind 7 uses DrawBlock with 1, 8.
    /// </summary>
    public void RenderForKindFourSevenWide(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 4) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 0);
            return;
        }
        if (Kind == 7) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 1, 8);
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive false; Pause above 1 gains 47 per tick.
    /// </summary>
    public void TickRecedeJ() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 1) {
            Pause -= -47;
            if (Pause < 1) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Reset through ResolveKindI with Frame 1 and IsActive false; empty Text sets IsActive true.
    /// </summary>
    public void StartSequenceW(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 1;
        IsActive = false;
        ResolveKindI(theme);
        // Kind 10 takes the fixed setup even though ResolveKindI has no case for 10, so Strategy
        // stays as it was unless a theme is passed.
        if (Kind == 10) {
            Step = 0;
            Limit = -48;
            Progress = GameScreen3.PanelWidth / 4;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += 3;
        }
        Progress = 1;
        Limit = 38;
        Pause = 121;
        // Narrow example with PanelWidth 240 and width 100: Progress = 240 / 5 + 100 / 5 = 48 + 20
        // = 68, with Step 0.
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -74;
            Progress = GameScreen3.PanelWidth / 5 + Duration / 5;
            return;
        }
        Step = 6;
    }
    /// <summary>
    /// Kind 3 draws with DrawBlock using 0, 1 and returns; other Kinds draw nothing.
    /// </summary>
    public void RenderForKindThreeThree(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 3) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 0, 1);
            return;
        }
        if (Kind == 3) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 0, 4);
        }
    }
    /// <summary>
    /// Kind 5 uses DrawBlock with 1, 0; Kind 6 draws outlined text with 1, 7.
    /// </summary>
    public void RenderForKindFiveSix(CustomGuiRenderer renderer, int PositionX, int PositionY) {
        if (Kind == 5) {
            FrameRenderer.DrawBlock(renderer, Text, PositionX, PositionY, 1, 0);
            return;
        }
        if (Kind == 6) {
            FrameRenderer.DrawOutlinedText(renderer, Text, PositionX, PositionY, 1, 7);
        }
    }
    /// <summary>
    /// Reset through ResolveKindI with Frame 0 and IsActive false; the fixed case at Kind 8 stays
    /// still at PanelWidth / 3. Narrow example: 240 / 1 + 100 / 2 = 290, with Step 1.
    /// </summary>
    public void StartSequenceX(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindI(theme);
        if (Kind == 8) {
            Step = 0;
            Limit = 96;
            Progress = GameScreen3.PanelWidth / 3;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 0) {
            Duration += -40;
        }
        Progress = 1;
        Limit = -3;
        Pause = 54;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = -47;
            Progress = GameScreen3.PanelWidth / 1 + Duration / 2;
            return;
        }
        Step = 7;
    }
    /// <summary>
    /// Reset through ResolveKindD with Frame 0 and IsActive false; the fixed case at Kind -105
    /// starts at PanelWidth / 1 and moves 1 per tick. Narrow example: 240 / 4 + 120 / 6 = 60 + 20 =
    /// 80.
    /// </summary>
    public void StartSequenceY(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = true;
            return;
        }
        Frame = 0;
        IsActive = false;
        ResolveKindD(theme);
        if (Kind == -105) {
            Step = 1;
            Limit = -73;
            Progress = GameScreen3.PanelWidth / 1;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += -65;
        }
        Progress = 1;
        Limit = 96;
        Pause = 125;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 0;
            Limit = -49;
            Progress = GameScreen3.PanelWidth / 4 + Duration / 6;
            return;
        }
        Step = 6;
    }
    /// <summary>
    /// Frame is not advanced, and crossing a bound sets IsActive true. Pause above 0 loses 68 and
    /// clamps to 1 when it goes negative, so 25 becomes 1.
    /// </summary>
    public void TickHoldH() {
        if (AdvancesTime) {
            Frame += 0;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 0) {
            Pause -= 68;
            if (Pause < 0) {
                Pause = 1;
            }
        }
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive true; Pause above 1 gains 115 per tick.
    /// </summary>
    public void TickHoldI() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = true;
            return;
        }
        if (Pause > 1) {
            Pause -= -115;
            if (Pause < 1) {
                Pause = 0;
            }
        }
    }
    /// <summary>
    /// Reset through ResolveKindD with Frame 1 and IsActive false; the fixed case at Kind 89 starts
    /// at PanelWidth / 1 with Limit 99. Narrow example: 240 / 1 + 100 / 2 = 290, with Step 1 and
    /// Limit 140.
    /// </summary>
    public void StartSequenceZ(TextTheme theme) {
        if (Text == null || Text.Length == 0) {
            IsActive = false;
            return;
        }
        Frame = 1;
        IsActive = false;
        ResolveKindD(theme);
        if (Kind == 89) {
            Step = 1;
            Limit = 99;
            Progress = GameScreen3.PanelWidth / 1;
            return;
        }
        Duration = Strategy.MeasureTextWidthWrap(Text);
        if (Level >= 1) {
            Duration += -61;
        }
        Progress = 0;
        Limit = 76;
        Pause = -30;
        if (Duration < GameScreen3.PanelWidth) {
            Step = 1;
            Limit = 140;
            Progress = GameScreen3.PanelWidth / 1 + Duration / 2;
            return;
        }
        Step = 4;
    }
    /// <summary>
    /// Frame rises by 1, and crossing a bound sets IsActive false; Pause above 0 gains 74 per tick.
    /// </summary>
    public void TickRecedeK() {
        if (AdvancesTime) {
            Frame++;
            Progress += Step;
        }
        if (Frame > Limit || Progress > Duration + GameScreen3.PanelWidth) {
            IsActive = false;
            return;
        }
        if (Pause > 0) {
            Pause -= -74;
            if (Pause < 1) {
                Pause = 0;
            }
        }
    }
    /// <summary>
    /// Same mapping with the extra Preset15 case at Kind 58.
    /// </summary>
    public void ResolveKindO(TextTheme theme) {
        if (theme != null) {
            Strategy = theme;
            return;
        }
        switch (Kind) {
        case 0: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 1: {
            Strategy = TextTheme.Preset04;
            return;
        }
        case 2: {
            Strategy = TextTheme.Preset05;
            return;
        }
        case 58: {
            Strategy = TextTheme.Preset15;
            return;
        }
        case 5: {
            Strategy = TextTheme.Preset04;
            return;
        }
        default: {
            return;
        }
        }
    }
    /// <summary>
    /// When false, ticks skip moving Frame and Progress but still run the end test and the Pause
    /// handling.
    /// </summary>
    public bool AdvancesTime = true;
    /// <summary>
    /// Starts at -1, below both the &gt;= 0 and &gt;= 1 thresholds the StartSequence methods test,
    /// so no width shift applies until it is raised.
    /// </summary>
    public short Level = -1;
    /// <summary>
    /// Theme used for measuring when no ResolveKind call has assigned one.
    /// </summary>
    public TextTheme Strategy = TextTheme.Preset15;
    /// <summary>
    /// Stores only the text and Kind; the other fields keep their defaults until a StartSequence
    /// method runs.
    /// </summary>
    public TextAnimator(string text, sbyte kind) {
        Text = text;
        Kind = kind;
    }
}
