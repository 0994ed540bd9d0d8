/// <summary>
/// Shows a scrollable list of the actor's learned skills under group headers, and lets the user
/// pick one with the pointer or direction keys to get a tooltip and action buttons. ResetSelection
/// sorts Actor.LearnedMoves into up to six groups, copies them into FlatItems in a fixed order, and
/// records each group's start index, item count and header row in static fields. UpdateSlots,
/// Render2, DrawSelectionFrame and HandleInput read those fields to convert between on-screen rows,
/// which include header rows, and FlatItems indices, so ResetSelection must run before them.
/// OnItemChanged receives dialog results by action code and moves from learning a skill, through an
/// amount or confirm dialog, to sending the request, or from a slot menu to placing the skill in a
/// slot.
/// </summary>
public class Clock : TextStyle {
	private SkillInfo selectedSkill;
	/// <summary>
	/// Static, so each new instance's CreateDialogButtons overwrites the pair for all instances.
	/// </summary>
	public static Unit LeadingIcon;
	public static Unit TrailingIcon;
	private SelectionPanel amountPanel;
	private LevelTracker scroller;
	/// <summary>
	/// Offsets are list rows that hold a group's header, counting the always-present first header
	/// as row 0; Starts are FlatItems indices of a group's first item. With 3 first-group and 2
	/// second-group items, SecondGroupOffset is 4 and SecondGroupStart is 3, and the second group's
	/// items sit on rows 5 and 6.
	/// </summary>
	public static int SecondGroupOffset = 0, FourthGroupOffset = 0, FifthGroupOffset = 0, ThirdGroupOffset = 0, SixthGroupOffset = 0;
	public static int SecondGroupStart = 0, FourthGroupStart = 0, FifthGroupStart = 0, ThirdGroupStart = 0, SixthGroupStart = 0, FirstGroupCount = 0;
	public static int SecondGroupCount = 0, FourthGroupCount = 0, FifthGroupCount = 0, ThirdGroupCount = 0, SixthGroupCount = 0;
	public static int ItemCount = 0;
	/// <summary>
	/// Static and shared, rebuilt by ResetSelection; indices into it are what SelectedIndex holds.
	/// </summary>
	public static ObjectList FlatItems = new ObjectList();
	/// <summary>
	/// Holds the buttons that receive input and are drawn, only filled in touch mode by
	/// SetActionButtons.
	/// </summary>
	private ObjectList actionButtons = new ObjectList();
	private MarqueeScroller nameScroller = new MarqueeScroller(0);
	private AnimatedSprite scrollBar = new AnimatedSprite();

	public Clock(string title) {
		Title = title;
		CreateDialogButtons();
		scroller = new LevelTracker();
		TabKind = 3;
		RowHeight = 32;
		if (IsLargeLayout) {
			RowHeight = 36;
		}
		// Marquee width is the row width left of the icon and padding: with ContentWidth 200,
		// RowHeight 32 and Padding 4 it is 200 - 43 = 157.
		nameScroller = new MarqueeScroller(ContentWidth - (RowHeight + Padding * 2 + 3));
	}
	private void CreateDialogButtons() {
		LeadingIcon = new Unit(Strings.Ok, 0, this);
		TrailingIcon = new Unit(Strings.Cancel, 3, this);
	}
	public override void UpdateSlots() {
		scroller.TickPrimary();
		if (GameClient.IsPointerClicked && ItemCount > 0) {
			if (GameClient.IsMouseInArea(X, Y, ContentWidth, ContentHeight)) {
				// Pointer y plus scroll position, divided by row height, gives the list row: 100
				// px below Y with scroll 60 and RowHeight 32 gives row 5, which ToItemIndex turns
				// into item 3 in the example above.
				int row = (GameClient.MouseY - Y + scroller.TargetLevel) / RowHeight;
				// Row 0 and each group Offset are header rows and cannot be selected.
				if (row != 0 && row != SecondGroupOffset && row != FourthGroupOffset && row != FifthGroupOffset && row != ThirdGroupOffset && row != SixthGroupOffset) {
					row = ToItemIndex(row);
					if (row != SelectedIndex && row >= 0 && row < ItemCount) {
						SelectedIndex = row;
						SelectCurrent();
					}
				}
				// The click is consumed for any press inside the list area, including on headers.
				GameClient.IsPointerClicked = false;
			}
		}
		if (actionButtons != null) {
			for (int i = 0; i < actionButtons.CountNullSafe(); i++) {
				((Unit)actionButtons.LookupAt(i)).HandleInput();
			}
		}
		base.UpdateSlots();
	}
	public void SelectCurrent() {
		if (SelectedIndex < 0 || SelectedIndex >= ItemCount) {return;}
		var skill = (SkillInfo)FlatItems.LookupAt(SelectedIndex);
		if (skill.Level == -1) {selectedSkill = null;return;}
		// Buttons and the name marquee are rebuilt only when the selection changes, so repeated
		// clicks on the same row do not restart the scrolling name.
		if (selectedSkill == null || selectedSkill != skill) {
			selectedSkill = skill;
			if (selectedSkill != null) {
				SetActionButtons(selectedSkill.BuildAttributeList());
			}
			nameScroller.StartScroll12(skill.ItemName, TextTheme.Preset06);
		}
	}
	/// <summary>
	/// Clips drawing to the inner list area and shifts the origin up by the scroll amount, so rows
	/// are drawn at unscrolled list coordinates.
	/// </summary>
	public void ApplyListClip(CustomGuiRenderer canvas) {
		GameClient.ResetCanvasTransform(canvas);
		canvas.SetClipRect(X + 2, Y + 1, ContentWidth - 4, ContentHeight - 1 - Padding - 1);
		canvas.AddOffsetToggle(X, Y);
		canvas.AddOffsetToggle(0, -scroller.TargetLevel);
	}
	public override void Render2(CustomGuiRenderer canvas) {
		GameClient.ResetCanvasTransform(canvas);
		FrameRenderer.DrawPortrait(canvas, X, Y, ContentWidth, ContentHeight - Padding, 0, 4);
		canvas.EndFrame();
		canvas.PlaceholderPaint(X + 2, Y + 1, ContentWidth - 4, ContentHeight - 1 - Padding - 1);
		ApplyListClip(canvas);
		int rowY = 0;
		int textX = Padding;
		// The first group's header is always drawn on row 0, even when that group is empty.
		FrameRenderer.DrawTextWithShadow(canvas, Strings.FirstGroupTitle, textX, rowY + RowHeight / 2 - 2, 0);
		rowY += RowHeight;
		if (SelectedIndex >= 0 && SelectedIndex < ItemCount && GameClient.CurrentScreen.CanHoldOnInput(1)) {
			DrawSelectionFrame(canvas);
		}
		int firstVisible = 0, lastVisible = 0;
		// The visible range is found in rows first, then mapped to item indices, so headers above
		// the view shift it correctly.
		firstVisible = scroller.TargetLevel / RowHeight;
		lastVisible = ContentHeight / RowHeight + 1 + firstVisible;
		firstVisible = ToItemIndex(firstVisible);
		lastVisible = ToItemIndex(lastVisible);
		// Every item is walked, visible or not, so rowY and the header rows advance; only items
		// between firstVisible and lastVisible are drawn.
		for (int i = 0; i < ItemCount; i += 1) {
			if (SecondGroupCount > 0 && i == SecondGroupStart) {
				FrameRenderer.DrawTextWithShadow(canvas, Strings.SecondGroupTitle, textX, rowY + RowHeight / 2 - 6, 0);
				rowY += RowHeight;
			}
			if (FourthGroupCount > 0 && i == FourthGroupStart) {
				FrameRenderer.DrawTextWithShadow(canvas, Strings.FourthGroupTitle, textX, rowY + RowHeight / 2 - 6, 0);
				rowY += RowHeight;
			}
			if (FifthGroupCount > 0 && i == FifthGroupStart) {
				FrameRenderer.DrawTextWithShadow(canvas, Strings.FifthGroupTitle + ": " + FifthGroupCount.ToString() + "/" + Actor.PrevShopMode.ToString(), textX, rowY + RowHeight / 2 - 6, 0);
				rowY += RowHeight;
			}
			if (ThirdGroupCount > 0 && i == ThirdGroupStart) {
				FrameRenderer.DrawTextWithShadow(canvas, Strings.ThirdGroupTitle, textX, rowY + RowHeight / 2 - 6, 0);
				rowY += RowHeight;
			}
			if (SixthGroupCount > 0 && i == SixthGroupStart) {
				FrameRenderer.DrawTextWithShadow(canvas, Strings.SixthGroupTitle, textX, rowY + RowHeight / 2 - 6, 0);
				rowY += RowHeight;
			}
			if (i >= firstVisible && i <= lastVisible) {
				SkillInfo skill = (SkillInfo)FlatItems.LookupAt(i);
				string label = skill.ItemName;
				skill.DrawSkillIcon(canvas, textX + RowHeight / 2, rowY + RowHeight / 2);
				if (skill.Level == SkillInfo.MaxSlots) {
					label = skill.ItemName + " " + Strings.MaxSuffix;
				}
				// Items with a negative level use Preset03; the selected row with an active
				// marquee is drawn under its own clip and shifted left by the marquee offset.
				if (skill.Level < 0) {
					TextTheme.Preset03.DrawTextBlock(canvas, label, textX + RowHeight + Padding, rowY + Padding / 2 + 1, 0);
				} else if (SelectedIndex == i && GameClient.CurrentScreen.CanHoldOnInput(1) && nameScroller.IsActive) {
					canvas.SetClipRect(textX + RowHeight + Padding, rowY, nameScroller.ViewWidth - 1, RowHeight);
					TextTheme.Preset04.DrawTextBlock(canvas, label, textX + RowHeight + Padding - nameScroller.Offset, rowY + Padding / 2 + 1, 0);
					// Restores the list clip that the row's SetClipRect replaced; without it later
					// rows would be clipped to this one row.
					ApplyListClip(canvas);
				} else {
					TextTheme.Preset04.DrawTextBlock(canvas, label, textX + RowHeight + Padding, rowY + Padding / 2 + 1, 0);
				}
				// The subtitle is chosen in this order: Tier2 1, Tier2 2, Level5 3 or 2, level at
				// or above MaxSlots, price mode, and otherwise the level with an item slot.
				if (skill.Tier2 == 1) {
					string tierLabel = "";
					tierLabel = skill.Level5 == 1 ? Strings.Tier1KindOneLabel : (skill.Level5 == 3 ? Strings.Tier1KindThreeLabel : Strings.Tier1OtherLabel);
					TextTheme.Preset14.DrawTextBlock(canvas, tierLabel, textX + RowHeight + Spacing, rowY + Spacing / 2 + GameClient.LineScale + 1, 0);
				} else if (skill.Tier2 == 2) {
					string tierLabel2 = "";
					tierLabel2 = skill.Level5 == 1 ? Strings.Tier2KindOneLabel : (skill.Level5 == 3 ? Strings.Tier2KindThreeLabel : Strings.Tier2OtherLabel);
					TextTheme.Preset14.DrawTextBlock(canvas, tierLabel2, textX + RowHeight + Spacing, rowY + Spacing / 2 + GameClient.LineScale + 1, 0);
				} else if (skill.Level5 == 3 || skill.Level5 == 2) {
					TextTheme.Preset14.DrawTextBlock(canvas, Strings.LevelLabel + ": " + skill.Level.ToString() + " " + skill.GetKindName(), textX + RowHeight + Spacing, rowY + Spacing / 2 + GameClient.LineScale + 1, 0);
				} else if (skill.Level >= SkillInfo.MaxSlots) {
					TextTheme.Preset14.DrawTextBlock(canvas, Strings.MaxLevelReached, textX + RowHeight + Spacing, rowY + Spacing / 2 + GameClient.LineScale + 1, 0);
				} else if (GameClient.IsPriceMode) {
					TextTheme.Preset14.DrawTextBlock(canvas, Strings.LevelLabel + ": " + skill.Level.ToString() + "+" + GameItem.FormatValue(skill.Price, 1), textX + RowHeight + Spacing, rowY + Spacing / 2 + GameClient.LineScale + 1, 0);
				} else {
					TextTheme.Preset14.DrawTextBlock(canvas, Strings.LevelLabel + ": " + skill.Level.ToString(), textX + RowHeight + Spacing, rowY + Spacing / 2 + GameClient.LineScale + 1, 0);
					GameScreen3.DrawItemSlot(canvas, 3, skill.Price, 100, textX + RowHeight * 2, rowY + Spacing / 2 + GameClient.LineScale + 1, 0, Spacing * 2, ContentWidth / 2, 1, false, 0, false, 0, 1L);
				}
				if (skill.Cooldown > 0) {
					// Cooldown/5 becomes the fill height, capped at 22: Cooldown 50 gives 10 then
					// 11, 100 gives 20 then 22, 150 gives 30 then 22, and 1 to 4 gives 0 then 1.
					// The source rectangle starts at 22 - fillHeight, so the fill grows upward
					// from the bottom.
					var fillHeight = skill.Cooldown / 5;
					fillHeight = fillHeight < 20 ? fillHeight + 1 : (fillHeight != 20 ? 22 : fillHeight + 2);
					canvas.DrawHolderScaled(FrameRenderer.FillSprite39, 0, 22 - fillHeight, 22, fillHeight, 0, textX + RowHeight / 2, rowY + RowHeight / 2 + 11, 33);
				}
			}
			rowY += RowHeight;
		}
		// Ends the clipped, scrolled pass; the scroll bar, tooltip and buttons after this are
		// drawn with a reset transform.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (GameClient.CurrentScreen.CanHoldOnInput(1)) {
			if (scroller.MaxLevel > 0) {
				scrollBar.DrawFrameS(canvas);
			}
			if (ShowTooltip) {
				if (selectedSkill != null) {
					bool isBasic = false;
					// Level5 values 1 and 4 are the ones ResetSelection puts in the first group
					// when Tier2 is 0.
					if (selectedSkill.Level5 == 1 || selectedSkill.Level5 == 4) {
						isBasic = true;
					}
					DrawTooltip(canvas, selectedSkill, null, 0, TooltipX, TooltipY, isBasic, null, 0);
				}
			}
			if (actionButtons != null) {
				if (GameClient.IsIdle()) {
					for (int i = 0; i < actionButtons.CountNullSafe(); i++) {
						var button = (Unit)actionButtons.LookupAt(i);
						button.Draw(canvas, button.X, button.Y);
					}
				}
			}
			base.Render2(canvas);
		}
	}
	public void DrawSelectionFrame(CustomGuiRenderer canvas) {
		// Starts one row down for the first header and adds a row for each group header at or
		// before the selection. Index 3 with SecondGroupStart 3 gives 64 + 3*32 = 160, which is
		// row 5 in the example. The four 1-pixel rectangles are the left, right, top and bottom
		// edges.
		int top = RowHeight;
		if (SecondGroupCount > 0 && SelectedIndex >= SecondGroupStart) {top += RowHeight;}
		if (FourthGroupCount > 0 && SelectedIndex >= FourthGroupStart) {top += RowHeight;}
		if (FifthGroupCount > 0 && SelectedIndex >= FifthGroupStart) {top += RowHeight;}
		if (ThirdGroupCount > 0 && SelectedIndex >= ThirdGroupStart) {top += RowHeight;}
		if (SixthGroupCount > 0 && SelectedIndex >= SixthGroupStart) {top += RowHeight;}
		canvas.SetColorFromInt(16446420);
		canvas.DrawRect(Padding / 2, top + SelectedIndex * RowHeight, 1, RowHeight);
		canvas.DrawRect(ContentWidth - Padding / 2 - 1, top + SelectedIndex * RowHeight, 1, RowHeight);
		canvas.DrawRect(Padding / 2 + 1, top + SelectedIndex * RowHeight - 1, ContentWidth - Padding - 1, 1);
		canvas.DrawRect(Padding / 2 + 1, top + SelectedIndex * RowHeight + RowHeight, ContentWidth - Padding - 1, 1);
	}
	public void SetActionButtons(ObjectList buttons) {
		// Clears the ornaments and the button list first, so buttons from the last selection never
		// remain when buttons is null or NestingLevel is above 0.
		LeftOrnament = null;
		BottomOrnament = null;
		actionButtons.DropAll();
		if (buttons == null || TextStyle.NestingLevel > 0) {
			return;
		}
		if (GameClient.IsTouchMode) {
			// In touch mode the given list becomes actionButtons; each button is positioned by its
			// index, and the first two are also stored as AttackButton and CancelCommand.
			actionButtons = buttons;
			for (int i = 0; i < actionButtons.CountNullSafe(); i += 1) {
				var button = (Unit)actionButtons.LookupAt(i);
				button = FrameRenderer.AlignPosition(button, i);
				if (i == 0) {AttackButton = button;}
				if (i == 1) {CancelCommand = button;}
			}
			return;
		}
		// Outside touch mode actionButtons stays empty, and the first two buttons only become
		// BottomOrnament and LeftOrnament.
		for (int i = 0; i < buttons.CountNullSafe(); i += 1) {
			var button = (Unit)buttons.LookupAt(i);
			if (i == 0) {BottomOrnament = button;}
			if (i == 1) {LeftOrnament = button;}
		}
	}
	/// <summary>
	/// Turns a list row into a FlatItems index by taking one off for the first header and one for
	/// each later group header above the row. Row 5 with SecondGroupOffset 4 gives 5 - 1 - 1 = 3. A
	/// zero Offset means the group is absent, since assigned Offsets are at least 1.
	/// </summary>
	public int ToItemIndex(int row) {
		int index = row;
		index -= 1;
		if (SecondGroupOffset > 0 && row > SecondGroupOffset) {index -= 1;}
		if (FourthGroupOffset > 0 && row > FourthGroupOffset) {index -= 1;}
		if (FifthGroupOffset > 0 && row > FifthGroupOffset) {index -= 1;}
		if (ThirdGroupOffset > 0 && row > ThirdGroupOffset) {index -= 1;}
		if (SixthGroupOffset > 0 && row > SixthGroupOffset) {index -= 1;}
		return index;
	}
	public override void HandleInput() {
		bool moved = false;
		// Direction 1 moves the selection up and 3 moves it down; 0 or 2 sets the screen's context
		// value to 0.
		if (GameClient.CheckDirectionKey(1)) {
			SelectedIndex -= 1;
			GameClient.ClearKeyGroupAlt(1);
			moved = true;
		} else if (GameClient.CheckDirectionKey(3)) {
			SelectedIndex += 1;
			GameClient.ClearKeyGroupAlt(3);
			moved = true;
		}
		if (GameClient.CheckDirectionKey(0) || GameClient.CheckDirectionKey(2)) {
			GameClient.CurrentScreen.SetContextValue(0);
			GameClient.ClearKeyGroupAlt(0);
			GameClient.ClearKeyGroupAlt(2);
		}
		if (moved) {
			// The moved index is passed to ClampOrWrap2 with ItemCount - 1 as the upper bound; a
			// negative result clears the selected skill.
			SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, ItemCount - 1, false);
			if (SelectedIndex >= 0) {
				if (GameClient.CanUseFullFeatures()) {
					// The scroll target adds two rows to the index, subtracts half the view
					// height, then adds one row per group header above. Index 3 with RowHeight 32
					// and ContentHeight 200 gives 5*32 - 100 = 60, plus 32 for the second header,
					// which is 92.
					int scrollTarget = (SelectedIndex + 2) * RowHeight - ContentHeight / 2;
					if (SecondGroupCount > 0 && SelectedIndex >= SecondGroupStart) {scrollTarget += RowHeight;}
					if (FourthGroupCount > 0 && SelectedIndex >= FourthGroupStart) {scrollTarget += RowHeight;}
					if (FifthGroupCount > 0 && SelectedIndex >= FifthGroupStart) {scrollTarget += RowHeight;}
					if (ThirdGroupCount > 0 && SelectedIndex >= ThirdGroupStart) {scrollTarget += RowHeight;}
					if (SixthGroupCount > 0 && SelectedIndex >= SixthGroupStart) {scrollTarget += RowHeight;}
					scroller.SetLevelCeilingClamp(scrollTarget);
				}
				SelectCurrent();
				ShowTooltip = false;
			} else {
				selectedSkill = null;
			}
		}
		base.HandleInput();
		HandleMenuInput2();
	}
	public override void OnItemChanged(int action, int index) {
		switch (action) {
		case 0:
			if (selectedSkill != null) {
				// A skill already at MaxSlots or above in ButtonStates only shows a message and
				// rebuilds its buttons. With more than one bonus point an amount dialog opens,
				// exactly one goes straight to the confirm dialog of case 2, and zero or fewer
				// does nothing.
				if (Actor.ButtonStates[selectedSkill.SkillId] >= SkillInfo.MaxSlots) {
					GameClient.ShowMessage(Strings.AlreadyMaxed);
					actionButtons = selectedSkill.BuildAttributeList();
				} else if (Actor.BonusPoints > 1) {
					// amountPanel is kept so that case 1 can read the typed amount.
					amountPanel = GameClient.CreateListItemAlt(Strings.EnterAmount, new Unit(Strings.Accept, 1, 0, this), true, Strings.Ok);
					GameClient.PendingDialog = amountPanel;
				} else if (Actor.BonusPoints == 1) {
					OnItemChanged(2, 0);
				}
			}
			break;
		case 1:
			if (selectedSkill != null) {
				// Index 0 reads the amount from amountPanel, so it relies on case 0 having set the
				// panel. A parse failure, including a number too large for int, or a negative
				// amount becomes 1; zero passes through. The short cast keeps only the low 16 bits
				// of the amount.
				if (index == 0) {
					var quantity = 1;
					try {
						quantity = int.Parse(amountPanel.InputField.GetTextValue());
						if (quantity < 0) {quantity = 1;}
					} catch (System.Exception) {
						quantity = 1;
					}
					GameActionSender.GetInstance().SendTwoShortsC(selectedSkill.SkillId, (short)quantity);
					GameClient.ClearOverlayState();
				} else {
					GameActionSender.GetInstance().SendTwoShortsC(selectedSkill.SkillId, 1);
					GameClient.ClearOverlayState();
				}
			}
			break;
		case 2:
			GameClient.ShowDialog(Strings.ConfirmLearn, new Unit(Strings.Ok, 1, 1, this), true);
			break;
		case 3:
			// The slot menu needs a learned skill (level above 0). It is refused when
			// TileMap.CurrentMode is 4 and Level5 is 1, or when the mode is not 4 and Level5 is 4.
			if (selectedSkill != null && selectedSkill.Level > 0) {
				if (selectedSkill != null) {
					if ((TileMap.CurrentMode == 4 && selectedSkill.Level5 == 1) || (TileMap.CurrentMode != 4 && selectedSkill.Level5 == 4)) {GameClient.ShowMessage(Strings.NotUsableHere);return;}
				}
				var slotOptions = new ObjectList();
				// Slot 2 is always skipped, and slot 5 is skipped outside touch mode. Touch labels
				// are 1, 2, 4, 5 and 6, labels without character input are 1, 3, 7 and 9, and
				// otherwise labels come from SlotKeys. Each option is built with 4 and its slot
				// number i.
				for (int i = 0; i < 6; i += 1) {
					if (i != 2) {
						if (GameClient.IsTouchMode || i != 5) {
							Unit option = null;
							option = GameClient.IsTouchMode ? new Unit(Strings.Slot + " " + (i + 1).ToString(), 4, i, this) : (!TextInputField.AcceptCharacters ? new Unit(Strings.Slot + " " + (i * 2 + 1).ToString(), 4, i, this) : new Unit(Strings.Slot + " " + Strings.SlotKeys[i], 4, i, this));
							slotOptions.PushBack(option);
						}
					}
				}
				GameClient.DefaultMessageBox.OpenStandardMenu(slotOptions, 2, Strings.Cancel);
			}
			break;
		case 4:
			if (selectedSkill != null) {
				// Places a pickup built from the selected skill into the slot given by index, then
				// sets the shared cooldown timer to 100.
				SpawnInfo pickup = new SpawnInfo(selectedSkill.ItemId2, -1);
				pickup.ItemId = selectedSkill.SkillId;
				pickup.ImageId = selectedSkill.ImageId;
				pickup.IsSpecial = selectedSkill.Level5 == 2;
				Actor.SetPickupSprite(index, pickup, null);
				GameScreen3.CooldownTimer = 100;
			}
			break;
		}
	}
	public override void LayoutEntry() {
		if (selectedSkill != null && selectedSkill.Level != -1) {
			selectedSkill.BuildTooltipLines(selectedSkill.MaxWidth);
			// The tooltip is placed one row below the selection's index row, adjusted by the
			// scroll position, with no rows added for group headers.
			LayoutEntry(selectedSkill, X + TextStyle.TooltipOffsetX, Y + (SelectedIndex + 1) * RowHeight - scroller.TargetLevel + 1 + Padding * 2);
		}
	}
	public override void ResetSelection() {
		selectedSkill = null;
		SecondGroupOffset = 0;
		FourthGroupOffset = 0;
		FifthGroupOffset = 0;
		ThirdGroupOffset = 0;
		SixthGroupOffset = 0;
		SecondGroupStart = 0;
		FourthGroupStart = 0;
		FifthGroupStart = 0;
		ThirdGroupStart = 0;
		SixthGroupStart = 0;
		FirstGroupCount = 0;
		SecondGroupCount = 0;
		FourthGroupCount = 0;
		FifthGroupCount = 0;
		ThirdGroupCount = 0;
		SixthGroupCount = 0;
		// The six lists are local; only their counts and FlatItems, filled in group order, stay
		// after this method.
		ObjectList firstGroup = new ObjectList();
		ObjectList secondGroup = new ObjectList();
		ObjectList fourthGroup = new ObjectList();
		ObjectList fifthGroup = new ObjectList();
		ObjectList thirdGroup = new ObjectList();
		ObjectList sixthGroup = new ObjectList();
		FlatItems.DropAll();
		for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++) {
			SkillInfo skill = (SkillInfo)Actor.LearnedMoves.LookupAt(i);
			if (skill.Level != -1) {
				// Tier2 0 with Level5 1 or 4 goes to the first group and skips the later checks.
				// Otherwise Tier2 1 or 2 comes before the Level5 tests, and skills that match none
				// of these groups, or have level -1, are left out of FlatItems.
				if (skill.Tier2 == 0 && (skill.Level5 == 1 || skill.Level5 == 4)) {
					firstGroup.PushBack(skill);
					FirstGroupCount++;
					continue;
				}
				if (skill.Tier2 == 1) {
					secondGroup.PushBack(skill);
					SecondGroupCount++;
				} else if (skill.Tier2 == 2) {
					thirdGroup.PushBack(skill);
					ThirdGroupCount++;
				} else if (skill.Level5 == 6) {
					sixthGroup.PushBack(skill);
					SixthGroupCount++;
				} else if (skill.Level5 == 2) {
					fourthGroup.PushBack(skill);
					FourthGroupCount++;
				} else if (skill.Level5 == 3) {
					fifthGroup.PushBack(skill);
					FifthGroupCount++;
				}
			}
		}
		// Starts at 1 because row 0 is the first header; each present group takes this row for its
		// header and moves it past its own items.
		int headerRow = 1;
		int itemStart = 0;
		int headerCount = 0;
		if (FirstGroupCount > 0) {
			for (int i = 0; i < FirstGroupCount; i++) {
				FlatItems.PushBack((SkillInfo)firstGroup.LookupAt(i));
			}
			itemStart = FirstGroupCount;
			headerRow = FirstGroupCount + 1;
			headerCount++;
		}
		if (SecondGroupCount > 0) {
			for (int i = 0; i < SecondGroupCount; i++) {
				FlatItems.PushBack((SkillInfo)secondGroup.LookupAt(i));
			}
			SecondGroupStart = itemStart;
			itemStart = SecondGroupStart + SecondGroupCount;
			SecondGroupOffset = headerRow;
			headerRow = SecondGroupOffset + SecondGroupCount + 1;
			headerCount++;
		}
		if (FourthGroupCount > 0) {
			for (int i = 0; i < FourthGroupCount; i++) {
				FlatItems.PushBack((SkillInfo)fourthGroup.LookupAt(i));
			}
			FourthGroupStart = itemStart;
			itemStart = FourthGroupStart + FourthGroupCount;
			FourthGroupOffset = headerRow;
			headerRow = FourthGroupOffset + FourthGroupCount + 1;
			headerCount++;
		}
		if (FifthGroupCount > 0) {
			for (int i = 0; i < FifthGroupCount; i++) {
				FlatItems.PushBack((SkillInfo)fifthGroup.LookupAt(i));
			}
			FifthGroupStart = itemStart;
			itemStart = FifthGroupStart + FifthGroupCount;
			FifthGroupOffset = headerRow;
			headerRow = FifthGroupOffset + FifthGroupCount + 1;
			headerCount++;
		}
		if (ThirdGroupCount > 0) {
			for (int i = 0; i < ThirdGroupCount; i++) {
				FlatItems.PushBack((SkillInfo)thirdGroup.LookupAt(i));
			}
			ThirdGroupStart = itemStart;
			itemStart = ThirdGroupStart + ThirdGroupCount;
			ThirdGroupOffset = headerRow;
			headerRow = ThirdGroupOffset + ThirdGroupCount + 1;
			headerCount++;
		}
		if (SixthGroupCount > 0) {
			for (int i = 0; i < SixthGroupCount; i++) {
				FlatItems.PushBack((SkillInfo)sixthGroup.LookupAt(i));
			}
			// The last group does not advance itemStart or headerRow, since nothing follows it.
			SixthGroupStart = itemStart;
			SixthGroupOffset = headerRow;
			headerCount++;
		}
		ItemCount = FlatItems.CountNullSafe();
		// Scroll range is the full list height minus the view plus three paddings: 5 items and 2
		// headers with RowHeight 32, ContentHeight 200 and Padding 4 give 224 - 200 + 12 = 36.
		int contentHeight = (ItemCount + headerCount) * RowHeight - ContentHeight + Padding * 3;
		scroller = new LevelTracker(X, Y, ContentWidth, ContentHeight, 0, 0, contentHeight, true);
		scrollBar.SetPlacement(X + ContentWidth + Padding, Y + Padding / 2, ContentHeight - Padding * 2, 8809550);
		ShowTooltip = false;
		// With full features the first item is selected; otherwise nothing is selected and buttons
		// are cleared.
		if (GameClient.CanUseFullFeatures()) {
			SelectedIndex = 0;
			SelectCurrent();
			return;
		}
		SelectedIndex = -1;
		SetActionButtons(null);
	}
	public override void Initialize() {
		// The target is saved so that a scroll change during the glide can be detected. The
		// tooltip is hidden while scrolling; otherwise, with a selection, the idle counter
		// advances.
		int previousTarget = scroller.TargetLevel;
		scroller.GlideTowardTargetFast();
		scrollBar.ApplyScaledOffsetJ(scroller.TargetLevel, scroller.MaxLevel);
		if (scroller.TargetLevel != previousTarget || scroller.IsActive) {
			ShowTooltip = false;
		} else if (selectedSkill != null) {
			AdvanceIdleCounter();
		}
		nameScroller.StepBounce07();
	}
}
