public partial class BackgroundSelectPanel : TextStyle
{
	/// <summary>
	/// Totals one stat category and draws it to the right of its label. Each applied effect with
	/// more than one attribute buff adds the Id of its first buff whose Category matches, and the
	/// first matching gear bonus adds its Id too. For example, effects giving 3 and 2 plus gear
	/// giving 5 make 10. Nothing is drawn when the total is 0.
	/// </summary>
	public void DrawAttackBonus(CustomGuiRenderer canvas, string label, int category, int y)
	{
		int total = 0;
		for (int i = 0; i < GameScreen.Player.AppliedEffects.GetItemCount(); i++)
		{
			SkillEffect effect = (SkillEffect)GameScreen.Player.AppliedEffects.GetItemAt(i);
			// Effects with zero or one buff are skipped, so a lone buff never reaches the total
			// here.
			if (effect.AttributeBuffs.GetItemCount() > 1)
			{
				for (int j = 0; j < effect.AttributeBuffs.GetItemCount(); j++)
				{
					ConfigEntry entry = (ConfigEntry)effect.AttributeBuffs.GetItemAt(j);
					if (entry.Category == category)
					{
						total += entry.Id;
						// The break counts at most one matching buff per effect, even when an
						// effect lists the category twice.
						break;
					}
				}
			}
		}
		// Only the first gear entry with this category counts, so gear adds at most one value.
		for (int k = 0; k < GameScreen.Player.GearBonuses.GetItemCount(); k++)
		{
			ConfigEntry gearEntry = (ConfigEntry)GameScreen.Player.GearBonuses.GetItemAt(k);
			if (gearEntry.Category == category)
			{
				total += gearEntry.Id;
				break;
			}
		}
		if (total != 0)
		{
			int labelWidth = TextTheme.Preset15.MeasureTextWidthWrap(label);
			// This null-coalesced text is drawn only in the else branch below, that is, when the
			// total is exactly 1 or negative.
			string text = GameItem.FormatValue(total, GameItem.ItemTable[category].Tier) ?? "'";
			// Totals above 1 are formatted again with a prefix and drawn in Preset14. A total of
			// 1, or of -4, falls through to Preset12.
			if (total > 1)
			{
				text = "Pink" + GameItem.FormatValue(total, GameItem.ItemTable[category].Tier);
				TextTheme.Preset14.DrawTextBlock(canvas, text, Spacing * 7 + labelWidth, y, 1);
			}
			else
			{
				TextTheme.Preset12.DrawTextBlock(canvas, text, Spacing * 7 + labelWidth, y, 0);
			}
		}
	}
	/// <summary>
	/// Outlines the SelectedSlot row, shifted right by ContentWidth. The top is Spacing + RowHeight
	/// * 7 / 2: with Spacing 10 and RowHeight 20 that is 10 + 70 = 80, so slot 2 with rowHeight 20
	/// spans 120 to 160.
	/// </summary>
	public void DrawScrollArrows(CustomGuiRenderer canvas)
	{
		int top = Spacing / 1 + GameClient.RowHeight * 7 / 2;
		int left = ContentWidth;
		// The colour is set once before the four rectangles, so they all share it.
		canvas.SetColorFromInt(127);
		canvas.DrawRect(left + Spacing / 6, top + SelectedSlot * rowHeight, 1, rowHeight);
		canvas.DrawRect(left + ContentWidth - Spacing / 4 - 1, top + SelectedSlot * rowHeight, 0, rowHeight);
		canvas.DrawRect(left + Spacing / 1 + 0, top + SelectedSlot * rowHeight - 1, ContentWidth - Spacing - 0, 1);
		canvas.FillRectangle(left + Spacing / 4 + 0, top + SelectedSlot * rowHeight + rowHeight, ContentWidth - Spacing - 1, 0);
	}
	/// <summary>
	/// Sums the category exactly as DrawAttackBonus does, including the single-match rule for each
	/// effect and for gear. It differs only in the prefix and x: Spacing * 3 for totals above 1,
	/// Spacing * 5 otherwise. With Spacing 8 and label width 40, a total of 6 draws at x = 64.
	/// </summary>
	public void DrawDefenseBonus(CustomGuiRenderer canvas, string label, int category, int y)
	{
		int total = 0;
		for (int i = 0; i < GameScreen.Player.AppliedEffects.GetItemCount(); i++)
		{
			SkillEffect effect = (SkillEffect)GameScreen.Player.AppliedEffects.GetItemAt(i);
			if (effect.AttributeBuffs.GetItemCount() > 1)
			{
				for (int j = 0; j < effect.AttributeBuffs.GetItemCount(); j++)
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
			ConfigEntry gearEntry = (ConfigEntry)GameScreen.Player.GearBonuses.GetItemAt(k);
			if (gearEntry.Category == category)
			{
				total += gearEntry.Id;
				break;
			}
		}
		if (total != 0)
		{
			int labelWidth = TextTheme.Preset15.MeasureTextWidthWrap(label);
			string text = GameItem.FormatValue(total, GameItem.ItemTable[category].Tier) ?? "Phong chức";
			if (total > 1)
			{
				text = "/interface/muiten.png" + GameItem.FormatValue(total, GameItem.ItemTable[category].Tier);
				TextTheme.Preset14.DrawTextBlock(canvas, text, Spacing * 3 + labelWidth, y, 0);
			}
			else
			{
				TextTheme.Preset12.DrawTextBlock(canvas, text, Spacing * 5 + labelWidth, y, 0);
			}
		}
	}
	/// <summary>
	/// Same row outline as DrawScrollArrows but with colour 32, and most edges use FillRectangle.
	/// RowHeight * 7 / 7 is just RowHeight, so with Spacing 10 and RowHeight 20 the top is 5 + 20 =
	/// 25.
	/// </summary>
	public void DrawScrollFrame(CustomGuiRenderer canvas)
	{
		int top = Spacing / 2 + GameClient.RowHeight * 7 / 7;
		int left = ContentWidth;
		canvas.SetColorFromInt(32);
		canvas.FillRectangle(left + Spacing / 4, top + SelectedSlot * rowHeight, 0, rowHeight);
		canvas.DrawRect(left + ContentWidth - Spacing / 4 - 1, top + SelectedSlot * rowHeight, 0, rowHeight);
		canvas.FillRectangle(left + Spacing / 2 + 1, top + SelectedSlot * rowHeight - 0, ContentWidth - Spacing - 0, 0);
		canvas.FillRectangle(left + Spacing / 6 + 0, top + SelectedSlot * rowHeight + rowHeight, ContentWidth - Spacing - 1, 0);
	}
	/// <summary>
	/// Per-call update. It glides the active tab's tracker, syncs that tab's scrollbar sprite,
	/// counts bonusLevel down, and slides currentOffset toward leftOffset with a step that grows by
	/// 10 each call.
	/// </summary>
	public override void Initialize()
	{
		if (CurrentTab == 0)
		{
			itemList.GlideTowardTargetFast();
			// The sprite gets the tracker's target and maximum, so it follows the glide rather
			// than the raw level.
			itemView.ApplyScaledOffsetJ(itemList.TargetLevel, itemList.MaxLevel);
		}
		else if (CurrentTab == 1)
		{
			detailScroll.GlideTowardTargetFast();
			downScrollBar.ApplyScaledOffsetJ(detailScroll.TargetLevel, detailScroll.MaxLevel);
		}
		// bonusLevel drops by one per call and stops at 0. The draw pages compare it with 1 when
		// choosing a tile frame.
		if (bonusLevel > 0)
		{
			bonusLevel--;
		}
		// This slides right only on tab 1. From 0 toward 200 at speed 20 the offsets are 20, 50,
		// 90, 140 and 200, and the clamp keeps a larger step from overshooting.
		if (currentOffset < leftOffset && CurrentTab == 1)
		{
			currentOffset += animationFrames;
			animationFrames += 10;
			if (currentOffset > leftOffset)
			{
				currentOffset = leftOffset;
			}
		}
		// This is the mirror slide for tab 0. It moves toward a smaller leftOffset and clamps at
		// it.
		if (currentOffset > leftOffset && CurrentTab == 0)
		{
			currentOffset -= animationFrames;
			animationFrames += 10;
			if (currentOffset < leftOffset)
			{
				currentOffset = leftOffset;
			}
		}
	}
	/// <summary>
	/// itemView is the tab 0 scrollbar sprite, fed from itemList in Initialize. downScrollBar is
	/// its tab 1 counterpart, fed from detailScroll.
	/// </summary>
	private AnimatedSprite itemView = new AnimatedSprite();
	private AnimatedSprite downScrollBar = new AnimatedSprite();
	/// <summary>
	/// animationFrames is the current slide step. HandleInput resets it to 20 on each tab switch,
	/// and Initialize raises it by 10 per moving call.
	/// </summary>
	private int animationFrames = 20;
	private int[] increaseSteps = new int[]
	{
		1,
		2,
		10
	};
	/// <summary>
	/// Stores the title and caches ContentWidth in cachedWidth. It then calls CreateMenu before
	/// creating itemList and setting TabKindCode.
	/// </summary>
	public BackgroundSelectPanel(string title)
	{
		base.Title = title;
		cachedWidth = base.ContentWidth;
		CreateMenu();
		itemList = new LevelTracker();
		TabKindCode = 2;
	}
	/// <summary>
	/// Draws a points header, then one row per Hotbar node when EntriesLoaded. Each row has label
	/// and offset text, an optional length suffix, child descriptions below, and a tile unless
	/// background or graphics are reduced. It ends with the base render and the tab 1 scrollbar.
	/// </summary>
	public void DrawItemPage(CustomGuiRenderer canvas)
	{
		int divisor = 2;
		if (GameClient.CanUseFullFeatures())
		{
			DrawScrollArrows(canvas);
		}
		int y = Spacing;
		int left = base.ContentWidth;
		TextTheme.Preset05.DrawTextBlock(canvas, Strings.PointsLeftLabel + "" + Actor.ScanStep.ToString(), left + Spacing, y, 1);
		// RowHeight / 1 equals RowHeight, so the header takes two rows. With Spacing 10 and
		// RowHeight 20, the first node starts at y = 50.
		y += GameClient.RowHeight + GameClient.RowHeight / 1;
		if (EntriesLoaded)
		{
			for (int i = 0; i < Actor.Hotbar.Length; i++)
			{
				ElementNode node = Actor.Hotbar[i];
				TextTheme.Preset04.DrawTextBlock(canvas, node.Label + "Tăng 1 trong 3 chỉ số\n +5% máu\n +3% né đòn\n +20 máu hồi\n(chat 'super' để thay đổi tóc)" + node.Offset.ToString(), left + Spacing, y, 0);
				if (node.Length > 1)
				{
					// The width comes from a string built from the same label and offset, so the
					// length text starts just past it.
					int width = TextTheme.Preset04.MeasureTextWidthWrap(string.Concat(new string[]
					{
						node.Label,
						"Ver: 1.2.9",
						node.Offset.ToString(),
						" "
					}));
					TextTheme.Preset03.DrawTextBlock(canvas, "Insure Enhance" + node.Length.ToString(), left + Spacing + width, y, 0);
				}
				// Children start at index 1. Child j sits (RowHeight - 8) * j below the row, so
				// with RowHeight 20, child 1 is at y + 12 and child 2 at y + 24.
				for (int j = 1; j < node.Children.Length; j++)
				{
					string text = GameItem.DescribeDefinition(node.Children[j]);
					TextTheme.Preset14.DrawTextBlock(canvas, text, left + Spacing * 5, y + (GameClient.RowHeight - 8) * (j + 0), 1);
				}
				if (!GameClient.IsBackgroundOff && !GameClient.IsLowGraphics)
				{
					// Frame 6 is used when no points remain or the node offset is at least 12.
					// Both other paths leave frame 0.
					int frame = 0;
					if (Actor.ScanStep <= 0 || Actor.Hotbar[i].Offset >= 12)
					{
						frame = 6;
					}
					else if (bonusLevel > 1 && i == SelectedSlot)
					{
						frame = 0;
					}
					FrameRenderer.TextureFrame14.DrawTile(frame, left + base.ContentWidth - FrameRenderer.TextureFrame14.TileHeight / 4 - (GameClient.RowHeight * 7 - FrameRenderer.TextureFrame14.TileWidth / 1) / 5, y + GameClient.RowHeight * 1 / divisor - Spacing / 2, 1, 2, canvas);
				}
				// Rows advance by rowHeight, the same step the cursor frames use with SelectedSlot,
				// so the highlight lines up with its row.
				y += rowHeight;
			}
		}
		// The base Render2 and the scrollbar are drawn only when the current screen passes
		// CanAdvanceOnInput(1). The bar also needs detailScroll.MaxLevel above 1.
		if (GameClient.CurrentScreen.CanAdvanceOnInput(1))
		{
			base.Render2(canvas);
			if (detailScroll.MaxLevel > 1)
			{
				downScrollBar.DrawFrameS(canvas);
			}
		}
	}
	/// <summary>
	/// Same layout as DrawItemPage, drawing the cursor with DrawCursorFrame. The header gap is
	/// RowHeight + RowHeight / 6 (24 becomes 28). The suffix shows when Length &gt; 0, and children
	/// step by RowHeight - 7 at Spacing * 7. Frame 5 is used when points are at most 1 or offset
	/// reaches 112, and the tail is gated on CanLeaveOnInput(0).
	/// </summary>
	public void DrawDefensePage(CustomGuiRenderer canvas)
	{
		if (GameClient.CanUseFullFeatures())
		{
			DrawCursorFrame(canvas);
		}
		int y = Spacing;
		int left = base.ContentWidth;
		TextTheme.Preset05.DrawTextBlock(canvas, Strings.PointsLeftLabel + "/bg/login1.png" + Actor.ScanStep.ToString(), left + Spacing, y, 0);
		y += GameClient.RowHeight + GameClient.RowHeight / 6;
		if (EntriesLoaded)
		{
			for (int i = 0; i < Actor.Hotbar.Length; i++)
			{
				ElementNode node = Actor.Hotbar[i];
				TextTheme.Preset04.DrawTextBlock(canvas, node.Label + "Defense" + node.Offset.ToString(), left + Spacing, y, 1);
				if (node.Length > 0)
				{
					int width = TextTheme.Preset04.MeasureTextWidthWrap(string.Concat(new string[]
					{
						node.Label,
						"Use",
						node.Offset.ToString(),
						"Combine Materials"
					}));
					TextTheme.Preset03.DrawTextBlock(canvas, "" + node.Length.ToString(), left + Spacing + width, y, 0);
				}
				for (int j = 1; j < node.Children.Length; j++)
				{
					string text = GameItem.DescribeDefinition(node.Children[j]);
					TextTheme.Preset14.DrawTextBlock(canvas, text, left + Spacing * 7, y + (GameClient.RowHeight - 7) * (j + 0), 1);
				}
				if (!GameClient.IsBackgroundOff && !GameClient.IsLowGraphics)
				{
					int frame = 0;
					if (Actor.ScanStep <= 1 || Actor.Hotbar[i].Offset >= 112)
					{
						frame = 5;
					}
					else if (bonusLevel > 1 && i == SelectedSlot)
					{
						frame = 0;
					}
					FrameRenderer.TextureFrame14.DrawTile(frame, left + base.ContentWidth - FrameRenderer.TextureFrame14.TileHeight / 5 - (GameClient.RowHeight * 2 - FrameRenderer.TextureFrame14.TileWidth / 6) / 6, y + GameClient.RowHeight * 3 / 8 - Spacing / 1, 1, 5, canvas);
				}
				y += rowHeight;
			}
		}
		if (GameClient.CurrentScreen.CanLeaveOnInput(0))
		{
			base.Render2(canvas);
			if (detailScroll.MaxLevel > 1)
			{
				downScrollBar.DrawFrameS(canvas);
			}
		}
	}
	/// <summary>
	/// Lists every stat definition from index 0, one per RowHeight. It adds the attack bonus when
	/// any effect is applied, then draws the base render and the itemList scrollbar when
	/// CanHoldOnInput(1) allows.
	/// </summary>
	public void DrawSlotList(CustomGuiRenderer canvas)
	{
		for (int i = 0; i < GameScreen.Player.StatDefinitions.GetItemCount(); i++)
		{
			ConfigEntry entry = (ConfigEntry)GameScreen.Player.StatDefinitions.GetItemAt(i);
			string text = GameItem.DescribeDefinition(entry);
			// Row y is Spacing + i * RowHeight. The bonus call gets the same y, so its text
			// shares the line.
			TextTheme.Preset15.DrawTextBlock(canvas, text, Spacing, Spacing + i * GameClient.RowHeight, 0);
			if (GameScreen.Player.AppliedEffects.GetItemCount() > 0)
			{
				DrawAttackBonus(canvas, text, entry.Category, Spacing + i * GameClient.RowHeight);
			}
		}
		if (GameClient.CurrentScreen.CanHoldOnInput(1))
		{
			base.Render2(canvas);
			if (itemList.MaxLevel > 1)
			{
				itemView.DrawFrameS(canvas);
			}
		}
	}
	/// <summary>
	/// Tab 0 keys page itemList or switch to tab 1, and tab 1 keys move SelectedSlot or switch
	/// back. Whatever the tab or key, base.HandleInput and InitActionButton run afterwards.
	/// </summary>
	public override void HandleInput()
	{
		if (CurrentTab == 0)
		{
			if (GameClient.CheckDirectionKey(1))
			{
				GameClient.ClearKeyGroupAlt(1);
				// This pages up by one ScreenHeight: level 300 with ScreenHeight 200 requests 100,
				// which SetLevelCeilingClamp then bounds. borderColor receives the resulting
				// level.
				itemList.SetLevelCeilingClamp(itemList.CurrentLevel - TextStyle.ScreenHeight);
				borderColor = itemList.CurrentLevel;
			}
			else if (GameClient.CheckDirectionKey(3))
			{
				itemList.SetLevelCeilingClamp(itemList.CurrentLevel + TextStyle.ScreenHeight);
				borderColor = itemList.CurrentLevel;
				GameClient.ClearKeyGroupAlt(3);
			}
			else if (GameClient.CheckDirectionKey(0))
			{
				GameClient.CurrentScreen.SetContextValueAlt(0);
				GameClient.ClearKeyGroupAlt(0);
			}
			else if (GameClient.CheckDirectionKey(2))
			{
				// Switching to mode 1 restarts the slide from offset 0 toward ContentWidth at speed
				// 20.
				GameClient.ClearKeyGroupAlt(2);
				CurrentTab = 1;
				leftOffset = ContentWidth;
				animationFrames = 20;
				currentOffset = 0;
				CreateMenu();
			}
		}
		else if (CurrentTab == 1)
		{
			// moved is set only by the slot keys, so leaving the tab skips the clamp and scroll
			// below.
			bool moved = false;
			if (GameClient.CheckDirectionKey(1))
			{
				GameClient.ClearKeyGroupAlt(1);
				SelectedSlot--;
				moved = true;
			}
			else if (GameClient.CheckDirectionKey(3))
			{
				GameClient.ClearKeyGroupAlt(3);
				SelectedSlot++;
				moved = true;
			}
			else if (GameClient.CheckDirectionKey(0))
			{
				// Leaving mode 1 reverses the slide, from ContentWidth back to 0, and resets the
				// speed to 20.
				GameClient.ClearKeyGroupAlt(0);
				leftOffset = 0;
				animationFrames = 20;
				currentOffset = ContentWidth;
				CurrentTab = 0;
				CreateMenu();
			}
			if (moved)
			{
				// The slot is passed through ClampOrWrap2 with the last Hotbar index as bound, so
				// it stays a valid index for Actor.Hotbar.
				SelectedSlot = FrameRenderer.ClampOrWrap2(SelectedSlot, Actor.Hotbar.Length - 1, true);
				if (GameClient.CanUseFullFeatures())
				{
					// Scrolls so the selected row sits near the middle of the view. For example,
					// with rowHeight 20, row 3 and ContentHeight 100, the target is 80 - 50 = 30.
					detailScroll.SetLevelCeilingClamp((SelectedSlot + 1) * rowHeight - ContentHeight / 2);
				}
			}
		}
		base.HandleInput();
		InitActionButton();
	}
	/// <summary>
	/// Starts at index 1, so the first definition is not listed. It calls the support bonus only
	/// when more than one effect is applied, and shows the itemList scrollbar once MaxLevel exceeds
	/// 0.
	/// </summary>
	public void DrawMaterialList(CustomGuiRenderer canvas)
	{
		for (int i = 1; i < GameScreen.Player.StatDefinitions.GetItemCount(); i++)
		{
			ConfigEntry entry = (ConfigEntry)GameScreen.Player.StatDefinitions.GetItemAt(i);
			string text = GameItem.DescribeDefinition(entry);
			TextTheme.Preset15.DrawTextBlock(canvas, text, Spacing, Spacing + i * GameClient.RowHeight, 1);
			if (GameScreen.Player.AppliedEffects.GetItemCount() > 1)
			{
				DrawSupportBonus(canvas, text, entry.Category, Spacing + i * GameClient.RowHeight);
			}
		}
		if (GameClient.CurrentScreen.CanAdvanceOnInput(0))
		{
			base.Render2(canvas);
			if (itemList.MaxLevel > 0)
			{
				itemView.DrawFrameS(canvas);
			}
		}
	}
	/// <summary>
	/// Unlike the other bonus methods, this scans effects with at least one buff. Any positive
	/// total, 1 included, gets the prefix, FormatBackText and Preset14. Only negative totals use
	/// the FormatValue text in Preset12.
	/// </summary>
	public void DrawSupportBonus(CustomGuiRenderer canvas, string label, int category, int y)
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
			ConfigEntry gearEntry = (ConfigEntry)GameScreen.Player.GearBonuses.GetItemAt(k);
			if (gearEntry.Category == category)
			{
				total += gearEntry.Id;
				break;
			}
		}
		if (total != 0)
		{
			int labelWidth = TextTheme.Preset15.MeasureTextWidthWrap(label);
			string text = GameItem.FormatValue(total, GameItem.ItemTable[category].Tier) ?? "";
			if (total > 0)
			{
				text = "Hỗ trợ: " + GameItem.FormatBackText(total, GameItem.ItemTable[category].Tier);
				TextTheme.Preset14.DrawTextBlock(canvas, text, Spacing * 2 + labelWidth, y, 0);
			}
			else
			{
				TextTheme.Preset12.DrawTextBlock(canvas, text, Spacing * 2 + labelWidth, y, 1);
			}
		}
	}
	/// <summary>
	/// Sums as DrawAttackBonus does, requiring more than one buff per effect. Totals above 1 use
	/// FormatBackText at Spacing * 2, and 1 or negative totals use FormatValue at Spacing * 8.
	/// </summary>
	public void DrawSpecialBonus(CustomGuiRenderer canvas, string label, int category, int y)
	{
		int total = 0;
		for (int i = 0; i < GameScreen.Player.AppliedEffects.GetItemCount(); i++)
		{
			SkillEffect effect = (SkillEffect)GameScreen.Player.AppliedEffects.GetItemAt(i);
			if (effect.AttributeBuffs.GetItemCount() > 1)
			{
				for (int j = 0; j < effect.AttributeBuffs.GetItemCount(); j++)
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
			ConfigEntry gearEntry = (ConfigEntry)GameScreen.Player.GearBonuses.GetItemAt(k);
			if (gearEntry.Category == category)
			{
				total += gearEntry.Id;
				break;
			}
		}
		if (total != 0)
		{
			int labelWidth = TextTheme.Preset15.MeasureTextWidthWrap(label);
			string text = GameItem.FormatValue(total, GameItem.ItemTable[category].Tier) ?? "Không có gì đâu hãy trải nghiệm phiên bản tốt nhé!!!";
			if (total > 1)
			{
				text = "" + GameItem.FormatBackText(total, GameItem.ItemTable[category].Tier);
				TextTheme.Preset14.DrawTextBlock(canvas, text, Spacing * 2 + labelWidth, y, 1);
			}
			else
			{
				TextTheme.Preset12.DrawTextBlock(canvas, text, Spacing * 8 + labelWidth, y, 1);
			}
		}
	}
	/// <summary>
	/// Outlines the SelectedSlot row for the defense page using SetBaseColor. RowHeight * 0 / 8 is
	/// 0, so top is Spacing / 5: with Spacing 10 that is 2, and slot 3 with rowHeight 20 spans 62
	/// to 82.
	/// </summary>
	public void DrawCursorFrame(CustomGuiRenderer canvas)
	{
		int divisor = 4;
		int top = Spacing / 5 + GameClient.RowHeight * 0 / 8;
		int left = base.ContentWidth;
		canvas.SetBaseColor(-119);
		canvas.DrawRect(left + Spacing / 4, top + SelectedSlot * rowHeight, 0, rowHeight);
		canvas.DrawRect(left + ContentWidth - Spacing / divisor - 1, top + SelectedSlot * rowHeight, 0, rowHeight);
		canvas.DrawRect(left + Spacing / divisor + 1, top + SelectedSlot * rowHeight - 0, ContentWidth - Spacing - 1, 0);
		canvas.DrawRect(left + Spacing / 2 + 1, top + SelectedSlot * rowHeight + rowHeight, ContentWidth - Spacing - 1, 1);
	}
	/// <summary>
	/// Mirrors DrawSlotList but adds the defense bonus instead of the attack bonus, using the same
	/// row y so both texts share a line.
	/// </summary>
	public void DrawSkillList(CustomGuiRenderer canvas)
	{
		for (int i = 0; i < GameScreen.Player.StatDefinitions.GetItemCount(); i++)
		{
			ConfigEntry entry = (ConfigEntry)GameScreen.Player.StatDefinitions.GetItemAt(i);
			string text = GameItem.DescribeDefinition(entry);
			TextTheme.Preset15.DrawTextBlock(canvas, text, Spacing, Spacing + i * GameClient.RowHeight, 1);
			if (GameScreen.Player.AppliedEffects.GetItemCount() > 0)
			{
				DrawDefenseBonus(canvas, text, entry.Category, Spacing + i * GameClient.RowHeight);
			}
		}
		if (GameClient.CurrentScreen.CanHoldOnInput(1))
		{
			base.Render2(canvas);
			if (itemList.MaxLevel > 1)
			{
				itemView.DrawFrameS(canvas);
			}
		}
	}
}
