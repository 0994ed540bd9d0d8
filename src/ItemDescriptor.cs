/*
 * Builds display strings for an item reference made of a GameItem.ItemTable index and an amount.
 * Every text method follows one pattern. If Index is below the method's cutoff, it returns
 * DefaultText. Otherwise it joins the entry's ItemName, a fixed string, and either
 * GameItem.FormatBackText or GameItem.FormatValue applied to Amount and that entry's Tier. The
 * cutoff is 0 in some methods and 1 in others, which decides whether entry 0 is rendered or
 * replaced by the fallback. Nothing is cached, so each call recomputes its text from the current
 * field values.
 */
using UnityEngine;
using System;

/// <summary>
/// Fields are public and mutable, so changing Index or Amount after construction changes what every
/// text method returns on its next call.
/// </summary>
public class ItemDescriptor {

    public sbyte Quality;
    /// <summary>
    /// Position in GameItem.ItemTable; the methods check only its lower bound, so a value past the
    /// table's end must not reach them.
    /// </summary>
    public int Index;
    /// <summary>
    /// Amount is never printed directly; it goes with the entry's Tier to the formatter, so how it
    /// is shown depends on that tier.
    /// </summary>
    public int Amount;
    /// <summary>
    /// Cutoff 0: Index 0 renders ItemTable[0], while Index -1 returns DefaultText. For Index 3 the
    /// result is ItemTable[3].ItemName, then the fixed hint, then FormatBackText(Amount,
    /// ItemTable[3].Tier), with no spaces inserted between the parts.
    /// </summary>
    public string MoveControlsHint()
    {
        if (Index < 0) 
            return DefaultText;

        // The parentheses join the fixed string and the formatted amount before the name is
        // prepended; since every part is a string, the result equals a plain left-to-right join.
        return GameItem.ItemTable[Index].ItemName + ("Bấm các phím điều hướng hoặc 2,4,6,8 để di chuyển" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// Cutoff 1 treats Index 0 as empty and returns DefaultText. It shares its fixed string with
    /// DisconnectDialogAltText, which uses FormatBackText where this uses FormatValue.
    /// </summary>
    public string DisconnectDialogText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("disconect MsgDialog" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// For Index 2 the text is the name, then "x", then the back-text of Amount, so the marker sits
    /// between name and count.
    /// </summary>
    public string MarkerXText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("x" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string EyeIconPath()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("/interface/eye.png" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string LockedCharacterText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("nhân vật đang bị khóa, được mở sau" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// The percent sign is placed before the formatted amount, not after it.
    /// </summary>
    public string PercentText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("%" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string PlainValueText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string PaymentPendingText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Đã gởi yêu cầu thanh toán. Vui lòng chờ trong 1 ít phút." + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// A single space separates the name from the formatted amount; SpacedTextB builds an identical
    /// string from the same fields.
    /// </summary>
    public string SpacedText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + (" " + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string DisconnectDialogAltText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("disconect MsgDialog" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string BlockAllPlayersText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Block all players" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string SkillEffectTenText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Xét hiệu ứng Skill 10" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string GroupInnatePointText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Điểm nội tại nhóm" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string AgilityText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Nhanh Nhẹn" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string SellBeriText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Sell Beri" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// These are public static fields that are not readonly, so one value is shared by every
    /// instance and any assignment elsewhere changes it for all readers. The values -100 to -98 lie
    /// within the sbyte range of -128 to 127.
    /// </summary>
    public static sbyte MinusHundredCode = -100;
    public static sbyte MinusNinetyNineCode = -99;
    public static sbyte MinusNinetyEightCode = -98;

    public string ReconnectNoticeText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("You were disconnected from the server and auto re-logged in at: " + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// The values 100 to 104 likewise fit in sbyte; 105 is declared further down in the same way.
    /// </summary>
    public static sbyte HundredCode = 100;
    public static sbyte HundredOneCode = 101;
    public static sbyte HundredTwoCode = 102;
    public static sbyte HundredThreeCode = 103;
    public static sbyte HundredFourCode = 104;

    public string LoginEntryText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("vao nao>>>>>>>>>>> goilen=" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string SlashText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("/" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public static sbyte HundredFiveCode = 105;

    public string MainSuffixText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + (" (main)" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// Returned unchanged by every text method when Index is under its cutoff. The four-argument
    /// constructor keeps this empty initial value. A null passed to the five-argument constructor
    /// makes those fallback calls return null.
    /// </summary>
    public string DefaultText = "";
    /// <summary>
    /// Starts at -1 from the initializer, but both constructors overwrite it with their argument.
    /// </summary>
    public sbyte Priority = -1;

    /// <summary>
    /// Cutoff 0 with an empty fixed string, so the result is just ItemName followed by
    /// FormatValue's output, even for Index 0.
    /// </summary>
    public string PlainPrefixText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// Field initializers run before this body, which then replaces the initial DefaultText and
    /// Priority with the arguments.
    /// </summary>
    public ItemDescriptor(int Index, int Amount, string defaultText, sbyte Quality, sbyte Priority)
    {
        DefaultText = defaultText;

        // The this prefix is required because the parameters Index, Amount, Quality and Priority
        // share the field names. Without it, each line would assign the parameter to itself and
        // leave the field unchanged.
        this.Index = Index;
        this.Amount = Amount;
        this.Quality = Quality;
        this.Priority = Priority;
    }

    /// <summary>
    /// This uses FormatValue and falls back for Index 0, unlike PlainPrefixText, which uses
    /// FormatValue and renders entry 0.
    /// </summary>
    public string PlainPrefixTextB()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string RunToVillageHintText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Now run to the right and see the head of village" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string ActivityLabelText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Activity: " + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// Same cutoff, formatter and empty fixed string as PlainPrefixTextB and PlainPrefixTextD, so
    /// all three return equal strings for the same fields.
    /// </summary>
    public string PlainPrefixTextC()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// Cutoff 1 with FormatBackText, so Index 0 yields DefaultText and the amount uses the
    /// back-text form.
    /// </summary>
    public string DefenseText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Phòng thủ" + GameItem.FormatBackText(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string ColonText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + (":" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string BackgroundImagePath()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("/bg/b72.png" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// DefaultText is not set here and stays at its empty initializer, so fallback calls on such an
    /// instance return an empty string.
    /// </summary>
    public ItemDescriptor(int Index, int Amount, sbyte Quality, sbyte Priority)
    {
        this.Index = Index;
        this.Amount = Amount;
        this.Quality = Quality;
        this.Priority = Priority;
    }

    /// <summary>
    /// DotSuffixText builds the same string: name, a dot, then FormatValue's output, with entry 0
    /// still rendered.
    /// </summary>
    public string DotText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("." + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string GemCodeText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("pwgem350" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// Cutoff 1: Index 0 yields DefaultText instead of a header built from entry 0.
    /// </summary>
    public string FullSetHeaderText()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("--- Full set ---" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string SpacedTextB()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + (" " + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string IdCardText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Chứng minh nhân dân" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string PoisonText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Poison" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string DotSuffixText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("." + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string LearnText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Learn" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string DefendBottomTowerText()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("Defend Bottom Tower" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    public string PlainPrefixTextD()
    {
        if (Index < 1) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }

    /// <summary>
    /// Cutoff 0 and an empty fixed string, like PlainPrefixText, so the two return the same text,
    /// including for Index 0.
    /// </summary>
    public string PlainPrefixTextE()
    {
        if (Index < 0) 
            return DefaultText;

        return GameItem.ItemTable[Index].ItemName + ("" + GameItem.FormatValue(Amount, GameItem.ItemTable[Index].Tier));
    }
}
