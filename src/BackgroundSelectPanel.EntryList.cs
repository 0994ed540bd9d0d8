/*
 * Builds the panel's choose button and draws two stat lists onto a CustomGuiRenderer. The two
 * button methods have the same body: each builds a Unit, spawns it near the bottom edge, and wires
 * it as BottomOrnament and AttackButton according to the current tab. DrawOwnedEntries lists the
 * player's stat definitions one per row. DrawEntries draws a points header and then, once entries
 * are loaded, each hotbar node with its child lines and a status frame. Both draw methods finish
 * with the base Render2 and a scroll frame, gated by CanHoldOnInput with index 0 or 1.
 */
using UnityEngine;

public partial class BackgroundSelectPanel : TextStyle
{
    public void CreateActionButton()
    {
        // Each call replaces any earlier actionButton with a fresh Unit.
        actionButton = new Unit(Strings.ChooseButtonLabel, 0, this);
        // The button is placed at the viewport width and one eighth of Unit.DefaultHeight above
        // the scaled height.
        actionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 8, null, actionButton.Name);
        // On tab 1 without full features neither field is assigned, so earlier values remain; any
        // other tab clears both.
        if (CurrentTab == 1)
        {
            if (GameClient.CanUseFullFeatures())
            {
                BottomOrnament = actionButton;
                AttackButton = BottomOrnament;
            }
        }
        else
        {
            BottomOrnament = null;
            AttackButton = null;
        }
    }
    public void DrawOwnedEntries(CustomGuiRenderer canvas)
    {
        // Row i is drawn at Spacing + i * RowHeight; with Spacing 4 and RowHeight 20, row 2 lands
        // at y 44.
        for (int i = 0; i < GameScreen.Player.StatDefinitions.GetItemCount(); i++)
        {
            ConfigEntry entry = (ConfigEntry)GameScreen.Player.StatDefinitions.GetItemAt(i);
            string text = GameItem.DescribeDefinition(entry);
            TextTheme.Preset15.DrawTextBlock(canvas, text, Spacing, Spacing + i * GameClient.RowHeight, 1);
            // The transfer prompt is added to every row, at that row's y, only when more than one
            // applied effect exists.
            if (GameScreen.Player.AppliedEffects.GetItemCount() > 1)
            {
                ShowTransferPrompt(canvas, text, entry.Category, Spacing + i * GameClient.RowHeight);
            }
        }
        if (GameClient.CurrentScreen.CanHoldOnInput(0))
        {
            base.Render2(canvas);
            // The scroll frame is drawn only when itemList has a positive MaxLevel.
            if (itemList.MaxLevel > 0)
            {
                itemView.DrawFrameS(canvas);
            }
        }
    }
    public void InitActionButton()
    {
        actionButton = new Unit(Strings.ChooseButtonLabel, 0, this);
        actionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 8, null, actionButton.Name);
        if (CurrentTab == 1)
        {
            if (GameClient.CanUseFullFeatures())
            {
                BottomOrnament = actionButton;
                AttackButton = BottomOrnament;
            }
        }
        else
        {
            BottomOrnament = null;
            AttackButton = null;
        }
    }
    public void DrawEntries(CustomGuiRenderer canvas)
    {
        if (GameClient.CanUseFullFeatures())
        {
            DrawScrollFrame(canvas);
        }
        int y = Spacing;
        // All text in this list is indented Spacing past ContentWidth.
        int x = ContentWidth;
        TextTheme.Preset05.DrawTextBlock(canvas, Strings.PointsLeftLabel + ": " + Actor.ScanStep.ToString(), x + Spacing, y, 0);
        // The header takes one and a half rows with integer division; RowHeight 20 gives 30, 15
        // gives 22.
        y += GameClient.RowHeight + GameClient.RowHeight / 2;
        // Rows are skipped while EntriesLoaded is false, until the player info's stat groups set it.
        if (EntriesLoaded)
        {
            for (int i = 0; i < Actor.Hotbar.Length; i++)
            {
                ElementNode node = Actor.Hotbar[i];
                TextTheme.Preset04.DrawTextBlock(canvas, node.Label + ": " + node.Offset.ToString(), x + Spacing, y, 0);
                if (node.Length > 0)
                {
                    // The measured width includes a trailing space, so the "+N" bonus starts one
                    // space after the value.
                    int bonusOffset = TextTheme.Preset04.MeasureTextWidthWrap(node.Label + ": " + node.Offset.ToString() + " ");
                    TextTheme.Preset03.DrawTextBlock(canvas, "+" + node.Length.ToString(), x + Spacing + bonusOffset, y, 0);
                }
                for (int j = 0; j < node.Children.Length; j++)
                {
                    string text = GameItem.DescribeDefinition(node.Children[j]);
                    // Child lines sit below the row at a pitch of RowHeight - 2, starting one
                    // pitch down; with RowHeight 20, child 0 is at y + 18 and child 1 at y + 36.
                    TextTheme.Preset14.DrawTextBlock(canvas, text, x + Spacing * 2, y + (GameClient.RowHeight - 2) * (j + 1), 0);
                }
                if (!GameClient.IsBackgroundOff && !GameClient.IsLowGraphics)
                {
                    int frame = 0;
                    // Frame 2 is used when ScanStep is zero or less, or when the value is 80 or
                    // more; otherwise frame 1 marks only row SelectedSlot while bonusLevel is
                    // positive, and every other row gets frame 0.
                    if (Actor.ScanStep > 0 && Actor.Hotbar[i].Offset < 80)
                    {
                        if (bonusLevel > 0 && i == SelectedSlot)
                        {
                            frame = 1;
                        }
                    }
                    else
                    {
                        frame = 2;
                    }
                    // The frame sits toward the row's right side, vertically offset by one and a
                    // half rows minus half of Spacing.
                    FrameRenderer.TextureFrame14.DrawTop(frame, x + ContentWidth - FrameRenderer.TextureFrame14.TileHeight / 2 - (GameClient.RowHeight * 3 - FrameRenderer.TextureFrame14.TileWidth / 2) / 2, y + GameClient.RowHeight * 3 / 2 - Spacing / 2, 0, 3, canvas);
                }
                // Rows advance by the rowHeight field rather than GameClient.RowHeight, so child
                // lines must fit inside that step.
                y += rowHeight;
            }
        }
        // Uses input index 1, where DrawOwnedEntries uses 0.
        if (GameClient.CurrentScreen.CanHoldOnInput(1))
        {
            base.Render2(canvas);
            if (detailScroll.MaxLevel > 0)
            {
                downScrollBar.DrawFrameS(canvas);
            }
        }
    }
}
