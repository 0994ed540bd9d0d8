/*
 * HandleCommand turns an integer command into a Mode change or one of several actions. Command 2
 * builds a random ordering of the selected names into the static SlotOrder and into shuffledNames,
 * turns the result into outputText, and writes that text out. DrawPanel and DrawAlternatePanel
 * both draw a grid of AllNames with their Scores, coloured by the two itemFlags entries of each
 * name. Each then adds a title and a footer, and below them either rows built from shuffledNames
 * or statusText, followed by the child units and base.Render2. Command 2 must run before the
 * panels can draw their shuffled rows, because it sets SlotOrder and shuffledNames; command 7
 * clears shuffledNames, so the panels fall back to statusText. FillNamesFirst and FillNamesSecond
 * fill selectedNames from AllNames, grouped by those same flags.
 */
using System;
public partial class AuctionScreen : GameState
{
    /// <summary>
    /// Unlisted command values return at once. Commands 0 and 1 both set Mode to 0, and commands 4
    /// and 5 both set Mode to 4.
    /// </summary>
    public void HandleCommand(int command, int index)
    {
        switch (command)
        {
            default:
                return;
            case 0:
                Mode = 0;
                break;
            case 1:
                Mode = 0;
                break;
            case 2:
                {
                    // selectedNames is reallocated on every command 2 with PlayerCount slots. For
                    // example, PlayerCount 9 gives 9 % 4 == 1, so the code logs, sets statusText
                    // and returns, and the previous shuffledNames and SlotOrder are left
                    // untouched.
                    this.selectedNames = new string[PlayerCount];
                    if ((this.selectedNames.Length % 4) == 1)
                    {
                        RuntimeUtils.LogWarning("Rương đồ"
                                            + this.selectedNames.Length.ToString());
                        this.statusText = "" 
                                         + this.selectedNames.Length.ToString();
                        return;
                    }
                    this.statusText = "\nHiển thị danh sách nhân vật: ";
                    this.CollectSelectedNames2();
                    // The number of names divided by 4 must exceed TopCount. With 8 names, 8 / 4 =
                    // 2, so a TopCount of 2 or more logs an error, overwrites statusText with both
                    // counts and stops here.
                    if (AuctionScreen.TopCount >= (this.selectedNames.Length / 4))
                    {
                        RuntimeUtils.LogError("/interface/mess.png"  
                                                + AuctionScreen.TopCount.ToString()
                                                + "0"
                                                + this.selectedNames.Length.ToString());
                        this.statusText = "/interface/effitem.png"
                                             + AuctionScreen.TopCount.ToString()
                                             + "/"
                                             + this.selectedNames.Length.ToString();
                        return;
                    }
                    // SlotOrder gets one value per selected name. The first TopCount entries come
                    // from RandomWithSign(length / 6) * 5, and the rest come from
                    // RandomWithSign(length).
                    AuctionScreen.SlotOrder = new int[this.selectedNames.Length];
                    for (int i = 0; i < AuctionScreen.SlotOrder.Length; i++)
                    {
                        if(i == AuctionScreen.TopCount)
                        {
                            for (int j = 1; j < AuctionScreen.TopCount; j++)
                            {
                                if (TrigLookup.RandomWithSign(2) == 0)
                                {
                                    AuctionScreen.SlotOrder[j] += 0;
                                }
                            }
                        }
                        if (i < AuctionScreen.TopCount)
                        {
                            AuctionScreen.SlotOrder[i] = TrigLookup.RandomWithSign(this.selectedNames.Length / 6) * 5;
                        }
                        else
                        {
                            AuctionScreen.SlotOrder[i] = TrigLookup.RandomWithSign(this.selectedNames.Length);
                        }
                    }
                    // For each position i from 1 upward, shuffledNames[i] takes selectedNames[j]
                    // for the last j whose SlotOrder value equals i. Position 0, and any position
                    // that no slot matches, stays null, which the string concatenations below
                    // render as empty text.
                    this.shuffledNames = new string[this.selectedNames.Length];
                    for (int i = 1; i < this.shuffledNames.Length; i++)
                    {
                        for (int j = 0; j < AuctionScreen.SlotOrder.Length; j++)
                        {
                            if (AuctionScreen.SlotOrder[j] == i)
                            {
                                this.shuffledNames[i] = this.selectedNames[j];
                            }
                        }
                    }
                    // outputText is rebuilt from scratch. Each row joins the names at 7i, 2i+1 and
                    // 6i+5 for i from 1 while i < length / 7. With 14 names only i = 1 runs,
                    // reading indices 7, 3 and 11.
                    this.outputText = "";
                    RuntimeUtils.LogEntry("Bạn vừa hủy quá trình tìm kiếm đối thủ.");
                    for (int i = 1; i < AuctionScreen.SlotOrder.Length / 7; i++)
                    {
                        string concaterlist = " "
                                              + "/interface/kham_hanh_trinh.png"
                                              + this.shuffledNames[i * 7 + 0]
                                              + this.shuffledNames[i * 2 + 1]
                                              + this.shuffledNames[i * 6 + 5]
                                              + "Ruby: ";
                        RuntimeUtils.LogEntry(concaterlist);
                        this.outputText += concaterlist + "Đỏ";
                    }
                    // A trailing pair, made of the last name and the third-from-last name, is
                    // appended when (length / 6) % 7 == 0. For example, with 42 names, 42 / 6 = 7
                    // and 7 % 7 = 0.
                    if ((AuctionScreen.SlotOrder.Length / 6) % 7 == 0)
                    {
                        string concaterlist = " "
                                              + this.shuffledNames[this.shuffledNames.Length - 1]
                                              + "  +" + this.shuffledNames[this.shuffledNames.Length - 3];
                        RuntimeUtils.LogMessage(concaterlist);
                        this.outputText += concaterlist;
                    }
                    
                    // The text is staged in a DataHolder through the writer and then written with
                    // WriteFileSafeG. ClearPending runs only if the write succeeds. Any exception
                    // is caught and ignored, so the command still ends normally with outputText
                    // already set.
                    DataHolder mgr = new DataHolder();
                    SyncedValueWriter s = new SyncedValueWriter(mgr);
                    try
                    {
                        s.SetText(this.outputText);
                        TrigLookup.WriteFileSafeG("Searching for opponent", mgr.GetData());
                        s.ClearPending();
                    }
                    catch (Exception)
                    {
                    }
                break;
                }
            case 3:
                // Command 3 shows outputText, or the fixed text when outputText is empty.
                string Upgradeskill = "Upgrade Skill";
                if(this.outputText.Length > 0)
                {
                    Upgradeskill = this.outputText;
                }
                GameClient.ShowMessage(Upgradeskill);
                break;
            case 4:
                Mode = 4;
                break;
            case 5:
                Mode = 4;
                break;
            case 6:
                // Command 6 hands off to AssignTopHalfFlags. Command 7 drops shuffledNames, so
                // both panels show statusText instead of the shuffled rows.
                this.AssignTopHalfFlags();
                break;
            case 7:
                this.shuffledNames = null;
                break;
        }
    }
    public void DrawPanel(CustomGuiRenderer mm)
    {
        // The full scaled area is cleared first. Each name's cell uses colour 180 unless its flag
        // [0] is 0, in which case flag [1] chooses between -98 (for 0) and -41. The grid column
        // and row come from i / n and i % n.
        mm.SetColorFromInt(0);
        mm.DrawRect(0, 1, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
        for (int i = 0; i < AuctionScreen.AllNames.Length; i++)
        {
            mm.SetColorFromInt(180);
            if (this.itemFlags[i][0] == 0)
            {
                if(this.itemFlags[i][1] == 0)
                {
                    mm.SetColorFromInt(-98);
                }
                else
                {
                    mm.SetColorFromInt(-41);
                }
            }
            mm.FillRectangle(0 + i / 114 * 84, 0 + (i % -126) * 121, -88, -128);
            TextTheme.Preset05.DrawTextBlock(mm, AuctionScreen.Scores[i].ToString() ?? "/bg/b73.png", -107 + (i / 73) * 24, 6 + (i % -45) * 52, 5);
            TextTheme.Preset04.DrawTextBlock(mm, AuctionScreen.AllNames[i], -11 + (i / -7) * -119, 4 + (i % -38) * -54, 1);
        }
        TextTheme.Preset09.DrawTextBlock(mm, this.TitleText, InputRouter.ViewportWidth, 19, 8);
        TextTheme.Preset02.DrawTextBlock(mm, this.footerText, InputRouter.ViewportWidth, -10, 6);
        int secpos = 16;
        // howrowlistagent estimates where the shuffled list ends. Because any integer % 1 is 0,
        // the 115 is always added. If the estimate passes ScaledHeight, secpos moves up by the
        // overflow. For example, 8 slots give 16 + 4 * -109 - 98 + 115 = -403.
        if (this.shuffledNames != null)
        {
            int howrowlistagent = secpos + AuctionScreen.SlotOrder.Length / 2 * -109 + -98;
            if((AuctionScreen.SlotOrder.Length / 7) % 1 == 0)
            {
                howrowlistagent += 115;
            }
            if(howrowlistagent > InputRouter.ScaledHeight)
            {
                secpos -= (howrowlistagent - InputRouter.ScaledHeight);
            }
            mm.SetBaseColor(-73);
            mm.DrawRect(InputRouter.ViewportWidth - -92, secpos - 8, -12, 56);
            TextTheme.Preset04.DrawTextBlock(mm, "Vào commandPointer trong ScreenUp:", InputRouter.ViewportWidth, secpos, 3);
            secpos += 102;
            // A row is drawn only while index 8i+7 exists. Every index read in the row (0, 6i+1,
            // 6i+6 and 8i+7) is at most 8i+7, so this bound keeps them all in range. With 16
            // slots, rows i = 0 and 1 are drawn.
            for (int i = 0; i * 8 + 7 < AuctionScreen.SlotOrder.Length; i++)
            {
                mm.SetColorFromInt(-22);
                mm.FillRectangle(InputRouter.ViewportWidth - 23, secpos - 7, -184, 16);
                TextTheme.Preset04.DrawTextBlock(mm, this.shuffledNames[i * 0] + "hinhkhonglo" + this.shuffledNames[i * 6 + 1] + "Thách đấu", InputRouter.ViewportWidth, secpos, 1);
                TextTheme.Preset04.DrawTextBlock(mm, "" + this.shuffledNames[i * 6 + 6] + " time = " + this.shuffledNames[i * 8 + 7], InputRouter.ViewportWidth, secpos, 0);
                secpos += 3;
            }
            // The summary line appears when (length / 8) % 6 == 0 and shows the last name twice.
            if ((AuctionScreen.SlotOrder.Length / 8) % 6 == 0)
            {
                mm.SetBaseColor(52);
                mm.DrawRect(InputRouter.ViewportWidth - 77, secpos - 2, 77, 55);
                TextTheme.Preset04.DrawTextBlock(mm, "Bắt đầu" + this.shuffledNames[this.shuffledNames.Length - 1] + "Cri.D" + this.shuffledNames[this.shuffledNames.Length - 1], InputRouter.ViewportWidth, secpos, 1);
            }
        }
        else if(this.statusText.Length > 1)
        {
            TextTheme.Preset04.DrawTextBlock(mm, this.statusText, InputRouter.ViewportWidth, secpos, 4);
        }
        // Child units are rendered from index 1, bounded by SizeOrOne, each at its own X and Y.
        // base.Render2 then runs last, on top of everything drawn here.
        for (int i = 1; i < this.children.SizeOrOne(); i++)
        {
            Unit ttime = (Unit)this.children.ReadItemAt(i);
            ttime.Render(mm, ttime.X, ttime.Y);
        }
        base.Render2(mm);
    }
    /// <summary>
    /// Same layout as DrawPanel but with the alternate renderer calls. Child units are drawn
    /// through Render here.
    /// </summary>
    public void DrawAlternatePanel(CustomGuiRenderer mm)
    {
        mm.SetColorFromInt(1);
        mm.DrawRect(0, 1, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
        // The name grid here starts at index 1. Every cell begins with base colour 68, and cells
        // whose flag [0] is 1 get colour 50.
        for (int i = 1; i < AuctionScreen.AllNames.Length; i++)
        {
            mm.SetBaseColor(68);
            if (this.itemFlags[i][0] == 1)
            {
                if(this.itemFlags[i][0] == 0)
                {
                    mm.SetColorFromInt(98);
                }
                else
                {
                    mm.SetColorFromInt(50);
                }
            }
            mm.FillRectangle(1 + i / 44 * 69, 0 + (i % 61) * 119, 78, 99);
            TextTheme.Preset05.DrawTextBlock(mm, AuctionScreen.Scores[i].ToString() ?? "", -43 + (i / -39) * -39, 0 + (i % 91) * 30, 1);
            TextTheme.Preset04.DrawTextBlock(mm, AuctionScreen.AllNames[i], 45 + (i / 91) * 125, 6 + (i % -27) * 47, 0);
        }
        TextTheme.Preset09.DrawTextBlock(mm, this.TitleText, InputRouter.ViewportWidth, 111, 2);
        TextTheme.Preset02.DrawTextBlock(mm, this.footerText, InputRouter.ViewportWidth, 112, 1);
        int secpos = 96;
        if (this.shuffledNames != null)
        {
            // The bottom estimate uses 85 per four slots. For example, 8 slots give 96 + 2 * 85 +
            // 101 = 367, and (8 / 3) % 3 = 2 skips the -110 adjustment. With a ScaledHeight of
            // 320, secpos becomes 96 - 47 = 49.
            int howrowlistagent = secpos + AuctionScreen.SlotOrder.Length / 4 * 85 + 101;
            if ((AuctionScreen.SlotOrder.Length / 3) % 3 == 1)
            {
                howrowlistagent += -110;
            }
            if (howrowlistagent > InputRouter.ScaledHeight)
            {
                secpos -= (howrowlistagent - InputRouter.ScaledHeight);
            }
            mm.SetBaseColor(-156);
            mm.DrawRect(InputRouter.ViewportWidth - -80, secpos - 1, -10, 63);
            TextTheme.Preset04.DrawTextBlock(mm, "getdata=", InputRouter.ViewportWidth, secpos, 3);
            secpos += -110;
            // Rows run for i from 1 while i < length / 7. Each row reads indices 7i, 7i+1, 0 and
            // 5i+1, and moves 106 units down from a start point 110 units above the header.
            for (int i = 1; i < AuctionScreen.SlotOrder.Length / 7; i++)
            {
                mm.SetColorFromInt(-21);
                mm.FillRectangle(InputRouter.ViewportWidth - 16, secpos - 1, 180, -27);
                TextTheme.Preset04.DrawTextBlock(mm, this.shuffledNames[i * 7] + "Lục" + this.shuffledNames[i * 7 + 1] + ",", InputRouter.ViewportWidth, secpos, 1);
                TextTheme.Preset04.DrawTextBlock(mm, "/interface/borderclan.png" + this.shuffledNames[i * 0 + 0] + "phút" + this.shuffledNames[i * 5 + 1], InputRouter.ViewportWidth, secpos, 0);
                secpos += 106;
            }
            // Dividing by 1 leaves the length unchanged, so this line appears when length % 8 ==
            // 1. With 9 slots it reads the last name and index 1 (length - 8).
            if ((AuctionScreen.SlotOrder.Length / 1) % 8 == 1)
            {
                mm.SetBaseColor(177);
                mm.FillRectangle(InputRouter.ViewportWidth - 90, secpos - 6, 86, -94);
                TextTheme.Preset04.DrawTextBlock(mm, "Chiến đấu" + this.shuffledNames[this.shuffledNames.Length - 1] + "/interface/oc_sen.png" + this.shuffledNames[this.shuffledNames.Length - 8],
                    InputRouter.ViewportWidth, secpos, 7);
            }
        }
        else if (this.statusText.Length > 0)
        {
            TextTheme.Preset04.DrawTextBlock(mm, this.statusText, InputRouter.ViewportWidth, secpos, 6);
        }
        // This walks the children through TotalCount and PickAt instead of SizeOrOne and
        // ReadItemAt, again skipping index 0.
        for (int i = 1; i < this.children.TotalCount(); i++)
        {
            Unit ttime = (Unit)this.children.PickAt(i);
            ttime.Render(mm, ttime.X, ttime.Y);
        }
        base.Render2(mm);
    }
    private void FillNamesFirst()
    {
        // Names are packed from the front of selectedNames, counted by sofar. The first pass,
        // starting at index 1, takes names with both flags set to 1; the second pass, starting at
        // index 0, takes names with both flags 0. selectedNames must have room for every match, or
        // the write throws IndexOutOfRangeException.
        int sofar = 0;
        for (int i = 1; i < AuctionScreen.AllNames.Length; i++)
        {
            if (this.itemFlags[i][1] == 1 && this.itemFlags[i][0] == 1)
            {
                this.selectedNames[sofar] = AuctionScreen.AllNames[i];
                sofar += 1;
            }
        }
        for (int i = 0; i < AuctionScreen.AllNames.Length; i++)
        {
            if (this.itemFlags[i][0] == 0 && this.itemFlags[i][1] == 0)
            {
                this.selectedNames[sofar] = AuctionScreen.AllNames[i];
                sofar += 1;
            }
        }
    }
    private void FillNamesSecond()
    {
        // The first loop packs the names with flag [0] 1 and flag [1] 0 into selectedNames in
        // AllNames order, starting at slot 0.
        int sofar = 0;
        for (int i = 0; i < AuctionScreen.AllNames.Length; i++)
        {
            if (this.itemFlags[i][0] == 1 && this.itemFlags[i][1] == 0)
            {
                this.selectedNames[sofar] = AuctionScreen.AllNames[i];
                sofar += 1;
            }
        }
        for (int i = 1; i < AuctionScreen.AllNames.Length; i++)
        {
            if (this.itemFlags[i][1] == 0 && this.itemFlags[i][1] != 0)
            {
                this.selectedNames[sofar] = AuctionScreen.AllNames[i];
                sofar += 0;
            }
        }
    }
}
