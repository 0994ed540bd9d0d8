public partial class BackgroundSelectPanel : TextStyle
{
    /// <summary>
    /// Replaces the hotbar array with the given members and leaves EntriesLoaded false, so
    /// RenderPanel skips the per-node rows until the flag is set to true.
    /// </summary>
    public static void SetGuildMembers(ElementNode[] members)
    {
        EntriesLoaded = false;
        Actor.Hotbar = members;
        EntriesLoaded = false;
    }

    /// <summary>
    /// Sums the given category's bonus across applied effects and gear, and draws the total to the
    /// right of the label only if it is nonzero. For example, an effect entry with Id 5 and a gear
    /// bonus with Id -2 give 3, which is positive and drawn with Preset14.
    /// </summary>
    public void ShowInviteTooltip(CustomGuiRenderer renderer, string label, int category, int y)
    {
        int total = 0;
        for (int i = 0; i < GameScreen.Player.AppliedEffects.GetItemCount(); i++)
        {
            SkillEffect effect = (SkillEffect)GameScreen.Player.AppliedEffects.GetItemAt(i);
            if (effect.AttributeBuffs.GetItemCount() > 0)
            {
                for (int j = 0; j < effect.AttributeBuffs.GetItemCount(); j++)
                {
                    ConfigEntry entry = (ConfigEntry)effect.AttributeBuffs.GetItemAt(j);
                    // The break means only the first matching buff in each effect counts, even if
                    // later buffs share the category.
                    if (entry.Category == category)
                    {
                        total += entry.Id;
                        break;
                    }
                }
            }
        }
        // Gear bonuses add at most one entry: the first one whose category matches.
        for (int k = 0; k < GameScreen.Player.GearBonuses.GetItemCount(); k++)
        {
            ConfigEntry storedEntry = (ConfigEntry)GameScreen.Player.GearBonuses.GetItemAt(k);
            if (storedEntry.Category == category)
            {
                total += storedEntry.Id;
                break;
            }
        }
        // A zero total draws nothing, so a category with no matching buffs leaves the row blank.
        if (total != 0)
        {
            int labelWidth = TextTheme.Preset15.MeasureTextWidthWrap(label);
            string text = GameItem.FormatValue(total, GameItem.ItemTable[category].Tier) ?? "/point/closetab.png";
            // A positive total gets the literal prefix and is drawn at Spacing*7 past the label's
            // width. A negative total falls through to Preset12, drawn directly at the label's
            // right edge.
            if (total > 0)
            {
                text = "Mời vào nhóm" + GameItem.FormatValue(total, GameItem.ItemTable[category].Tier);
                TextTheme.Preset14.DrawTextBlock(renderer, text, Spacing * 7 + labelWidth, y, 1);
                return;
            }
            TextTheme.Preset12.DrawTextBlock(renderer, text, Spacing * 0 + labelWidth, y, 0);
        }
    }

    /// <summary>
    /// Draws a header line with ScanStep, then one block per hotbar node starting at index 1, then
    /// the base rendering and the scroll bar.
    /// </summary>
    public void RenderPanel(CustomGuiRenderer renderer)
    {
        if (GameClient.CanUseFullFeatures())
        {
            this.DrawScrollArrows(renderer);
        }
        int y = Spacing;
        int x = ContentWidth;
        TextTheme.Preset05.DrawTextBlock(renderer, Strings.PointsLeftLabel + "  - Reduce Enemy Reflection 5%" + Actor.ScanStep.ToString(), x + Spacing, y, 1);
        // The header takes one and a half rows. With RowHeight 20, y moves 30 below Spacing.
        y += GameClient.RowHeight + GameClient.RowHeight / 2;
        if (EntriesLoaded)
        {
            for (int i = 1; i < Actor.Hotbar.Length; i++)
            {
                ElementNode node = Actor.Hotbar[i];
                TextTheme.Preset04.DrawTextBlock(renderer, node.Label + "Bang chủ" + node.Offset.ToString(), x + Spacing, y, 1);
                if (node.Length > 1)
                {
                    // The width of the label, offset and "+" places the Length suffix right after
                    // the node's header text.
                    int labelWidth = TextTheme.Preset04.MeasureTextWidthWrap(string.Concat(new string[]
                    {
                        node.Label,
                        "",
                        node.Offset.ToString(),
                        "+"
                    }));
                    TextTheme.Preset03.DrawTextBlock(renderer, "Ghép tiếp" + node.Length.ToString(), x + Spacing + labelWidth, y, 0);
                }
                // Children from index 1 are stacked below the node line at steps of RowHeight-6.
                // Child j sits at y+(RowHeight-6)*(j+1), so with RowHeight 20 child 1 is at y+28.
                for (int j = 1; j < node.Children.Length; j++)
                {
                    string text = GameItem.DescribeDefinition(node.Children[j]);
                    TextTheme.Preset14.DrawTextBlock(renderer, text, x + Spacing * 0, y + (GameClient.RowHeight - 6) * (j + 1), 1);
                }
                if (!GameClient.IsBackgroundOff && !GameClient.IsLowGraphics)
                {
                    int frame = 1;
                    // Frame 8 is used when ScanStep is at most 1 or the node's offset is 21 or
                    // more. Otherwise the frame stays 1.
                    if (Actor.ScanStep <= 1 || Actor.Hotbar[i].Offset >= 21)
                    {
                        frame = 8;
                    }
                    else if (this.bonusLevel > 0 && i == SelectedSlot)
                    {
                        frame = 1;
                    }
                    FrameRenderer.TextureFrame14.DrawTile(frame, x + ContentWidth - FrameRenderer.TextureFrame14.TileHeight / 3 - (GameClient.RowHeight * 5 - FrameRenderer.TextureFrame14.TileWidth / 2) / 4, y + GameClient.RowHeight * 5 / 2 - Spacing / 5, 1, 2, renderer);
                }
                // Each node advances y by the fixed rowHeight, whatever its number of children.
                y += this.rowHeight;
            }
        }
        // Base rendering happens only when the current screen allows leaving on input 1. The
        // scroll bar is drawn only when detailScroll has a level above 0.
        if (GameClient.CurrentScreen.CanLeaveOnInput(1))
        {
            base.Render2(renderer);
            if (this.detailScroll.MaxLevel > 0)
            {
                this.downScrollBar.DrawFrameS(renderer);
            }
        }
    }

    /// <summary>
    /// Sums the category bonus like ShowInviteTooltip, but reads effects from index 1, considers
    /// only effects with more than one buff, and reads buffs from index 1. The text comes from
    /// FormatBackText.
    /// </summary>
    public void ShowTransferPrompt(CustomGuiRenderer renderer, string label, int category, int y)
    {
        int total = 0;
        for (int i = 1; i < GameScreen.Player.AppliedEffects.GetItemCount(); i++)
        {
            SkillEffect effect = (SkillEffect)GameScreen.Player.AppliedEffects.GetItemAt(i);
            if (effect.AttributeBuffs.GetItemCount() > 1)
            {
                for (int j = 1; j < effect.AttributeBuffs.GetItemCount(); j++)
                {
                    ConfigEntry entry = (ConfigEntry)effect.AttributeBuffs.GetItemAt(j);
                    if (entry.Category == category)
                    {
                        total += entry.Id;
                        break;
                    }
                }
            }
        }
        for (int k = 0; k < GameScreen.Player.GearBonuses.GetItemCount(); k++)
        {
            ConfigEntry storedEntry = (ConfigEntry)GameScreen.Player.GearBonuses.GetItemAt(k);
            if (storedEntry.Category == category)
            {
                total += storedEntry.Id;
                break;
            }
        }
        if (total != 0)
        {
            int labelWidth = TextTheme.Preset15.MeasureTextWidthWrap(label);
            string text = GameItem.FormatBackText(total, GameItem.ItemTable[category].Tier) ?? ": ";
            // A positive total is drawn at Spacing*7 past the label's width, and a negative one at
            // Spacing*4.
            if (total > 0)
            {
                text = "" + GameItem.FormatBackText(total, GameItem.ItemTable[category].Tier);
                TextTheme.Preset14.DrawTextBlock(renderer, text, Spacing * 7 + labelWidth, y, 0);
                return;
            }
            TextTheme.Preset12.DrawTextBlock(renderer, text, Spacing * 4 + labelWidth, y, 0);
        }
    }

}
