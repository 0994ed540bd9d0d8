/*
 * Runs a modal input panel in one of three layouts, each chosen by a Show method: a single
 * free-text field, a single quantity field with a live total-price line, or a list of labelled
 * fields that scrolls when it is taller than the screen. The Show methods must run first, because
 * they set Items, the input fields and the Value1–Value4 rectangle that drawing, layout and hit
 * testing all read. Each frame, Initialize handles keys, refreshes field layout and updates the
 * fields, while Render2 draws the frame, title, text and fields, clipping and offsetting them when
 * a scroller exists. Confirming collects every field's text and sends it with ItemKind; closing
 * clears the active dialog.
 */
using System;

public class SelectionPanel : HookableComponent
{
	public SelectionPanel()
	{
		// The close button carries -1 and DefaultIcon carries 0, the same two indices that
		// OnLayoutChanged2 handles as close and confirm.
		this.closeButton = new Unit(Strings.Close, -1);
		// DefaultIcon is static, so every construction replaces the shared instance that
		// ShowStartList falls back to.
		SelectionPanel.DefaultIcon = new Unit(Strings.Ok, 0);
		// headerHeight and bottomPadding are static and shared by all panels; bottomPadding stays
		// 0 unless touch mode adds room for an on-panel button row.
		headerHeight = 15;
		if (GameClient.IsTouchMode)
		{
			bottomPadding = Unit.DefaultHeight + 5;
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		// Value3 and Value4 act as the panel's left and top, and Value1 and Value2 as its width
		// and height; this call and the title strip both read them that way.
		FrameRenderer.DrawPortrait(canvas, this.Value3, this.Value4, this.Value1, this.Value2, 2, 4);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(this.Value3 + 15, this.Value4 + 5, this.Value1 - 25, 16, 4, 4);
		TextTheme.Preset06.DrawTextBlock(canvas, this.title, this.Value3 + this.Value1 / 2, this.Value4 + 7, 2);
		// Content starts below the header and one button row; for example, a top of 40, header 15
		// and ButtonHeight 20 give 75.
		int contentTop = this.Value4 + headerHeight + GameClient.ButtonHeight;
		if (this.scroller != null)
		{
			if (GameClient.IsTouchMode)
			{
				// Touch mode clips an extra button height off the bottom, leaving room for the OK
				// button that is placed inside the panel.
				canvas.SetClipRect(this.Value3, contentTop - GameClient.ButtonHeight / 2, this.Value1, this.Value2 - GameClient.ButtonHeight * 2 - GameClient.ButtonHeight / 2);
			}
			else
			{
				canvas.SetClipRect(this.Value3, contentTop - GameClient.ButtonHeight / 2, this.Value1, this.Value2 - GameClient.ButtonHeight - GameClient.ButtonHeight / 2);
			}
			// The frame is closed before scrolled content is drawn, and the canvas is shifted up
			// by TargetLevel so rows move as the scroller advances.
			canvas.EndFrame();
			canvas.PlaceholderPaint(this.Value3, contentTop - GameClient.ButtonHeight / 2, this.Value1, this.Value2 - GameClient.ButtonHeight * 2 - GameClient.ButtonHeight / 2);
			canvas.AddOffsetToggle(0, -this.scroller.TargetLevel);
		}
		if (this.isMultiInput)
		{
			for (int i = 0; i < this.InputFields.Length; i++)
			{
				// Label rows step by PlatformOffsetSmall()+18, the same pitch ShowStartList uses
				// to place each field, so each label stays above its field.
				this.textTheme.DrawTextBlock(canvas, this.Items[i], InputRouter.ScaledWidth / 2, contentTop - 5 + i * (TextInputField.PlatformOffsetSmall() + 18), 2);
				this.InputFields[i].DrawPlaceholder(canvas);
			}
			if (this.noteLines != null)
			{
				// Notes begin one row pitch past the last field and then step by LineScale,
				// matching the height ShowStartList reserved for them.
				int notesTop = contentTop - 5 + this.InputFields.Length * (TextInputField.PlatformOffsetSmall() + 18);
				for (int j = 0; j < this.noteLines.Length; j++)
				{
					TextTheme.Preset04.DrawTextBlock(canvas, this.noteLines[j], this.Value3 + 5, notesTop + j * GameClient.LineScale, 0);
				}
			}
		}
		else
		{
			for (int k = 0; k < this.Items.Length; k++)
			{
				// The wrapped message lines are 15 apart, matching the 15 per line counted in the
				// single-field height formulas.
				this.textTheme.DrawTextBlock(canvas, this.Items[k], InputRouter.ScaledWidth / 2, contentTop + k * 15 - 5, 2);
			}
			this.InputField.DrawTextPlain(canvas);
		}
		// The clip and offset are undone before base drawing, so buttons and ornaments are neither
		// clipped nor scrolled.
		if (this.scroller != null)
		{
			CustomGuiRenderer.Release(canvas);
			canvas.BeginFrame();
			GameClient.ResetCanvasTransform(canvas);
		}
		base.DrawSprites(canvas);
	}

	public override void Initialize()
	{
		// Keys are handled first, then field positions are refreshed, then the fields update, and
		// the base runs last.
		this.HandleInput();
		this.UpdateSlots();
		if (this.isMultiInput)
		{
			if (this.scroller != null)
			{
				this.scroller.GlideTowardTargetFast();
			}
			for (int i = 0; i < this.InputFields.Length; i++)
			{
				this.InputFields[i].UpdateFrameAlt();
			}
		}
		else if (this.InputField != null)
		{
			this.InputField.UpdateFrameAlt();
			// Outside touch mode, RightOrnament follows the field's current Style so it stays in
			// step with the focused field.
			if (!GameClient.IsTouchMode && this.RightOrnament != this.InputField.Style)
			{
				this.RightOrnament = this.InputField.Style;
			}
			// The total is rebuilt only when the text differs from the last seen value, so an
			// unchanged field costs nothing per frame.
			if (this.showsTotal && this.InputField.GetTextValue().CompareTo(this.lastInputText) != 0)
			{
				this.lastInputText = this.InputField.GetTextValue();
				int quantity = 0;
				try
				{
					// Empty, non-numeric or out-of-range text makes int.Parse throw, and the total
					// then falls back to a quantity of 0.
					quantity = int.Parse(this.lastInputText);
				}
				catch (Exception)
				{
					quantity = 0;
				}
				// For example, with unitPrice 25 and text "4", the line after a break reads the
				// TotalPrice label, 100 and the currency name.
				string totalLine = "\n" + Strings.TotalPrice + " " + (this.unitPrice * quantity).ToString() + " " + this.currencyName;
				this.Items = this.textTheme.WrapTextArrayG(this.message + " " + totalLine, this.Value1 - 20);
				// The height and position are recomputed because the rewrapped message may gain or
				// lose lines; the formula is the same as in ShowPricedPrompt.
				this.Value2 = 15 * this.Items.Length + 10 + TextInputField.PlatformOffsetSmall() + bottomPadding + headerHeight + GameClient.ButtonHeight;
				int fieldWidth = this.Value1 - 100;
				if (fieldWidth < 40)
				{
					fieldWidth = 40;
				}
				this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
				this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 + 15;
				// With a width of 166 this gives (166-6)/32 = 5; the same rule applies to the
				// height.
				this.Value5 = (this.Value1 - 6) / 32;
				this.Value6 = (this.Value2 - 6) / 32;
				// The field is kept centred and pinned just above the bottom padding, so it
				// follows the panel when the height changes.
				this.InputField.Left = this.Value3 + this.Value1 / 2 - fieldWidth / 2;
				this.InputField.Top = this.Value4 + this.Value2 - (TextInputField.PlatformOffsetSmall() + 8) - bottomPadding;
			}
		}
		base.Initialize();
	}

	public override void OnLayoutChanged2(int index, int itemIndex)
	{
		// -1 is the index the close button carries; 0 is the confirm index and sends the entered
		// values.
		if (index == -1)
		{
			this.ResetActiveTarget();
		}
		else if (index == 0)
		{
			string[] values = null;
			if (this.isMultiInput)
			{
				values = new string[this.InputFields.Length];
				for (int i = 0; i < this.InputFields.Length; i++)
				{
					values[i] = this.InputFields[i].GetTextValue();
				}
			}
			else
			{
				// A single-field panel without a field returns early and skips the base handler.
				if (this.InputField == null)
				{
					return;
				}
				values = new string[]
				{
					this.InputField.GetTextValue()
				};
			}
			// ItemKind is assigned only by ShowStartList, so a single-field prompt sends whatever
			// value it already holds.
			GameActionSender.GetInstance().SendStringArray(this.ItemKind, values);
			GameClient.ClearOverlayState();
			GameClient.ShowNotice(Strings.PleaseWait, true);
		}
		base.OnLayoutChanged2(index, itemIndex);
	}

	public override void HookSlot03(int keyCode)
	{
		// A key goes only to the focused field; if no field in the list has focus, the key is
		// dropped.
		if (this.isMultiInput)
		{
			for (int i = 0; i < this.InputFields.Length; i++)
			{
				if (this.InputFields[i].IsFocusActive())
				{
					this.InputFields[i].HandleKeyEvent(keyCode);
					return;
				}
			}
		}
		else
		{
			// Single mode calls InputField without a null check, so a Show method must have
			// created it.
			this.InputField.HandleKeyEvent(keyCode);
		}
	}

	public override void HandleInput()
	{
		if (this.isMultiInput)
		{
			// Key slot 8 moves focus to the next field and wraps to the first; slot 2 moves back
			// and wraps to the last.
			if (GameClient.KeyDownBuffer[8])
			{
				for (int i = 0; i < this.InputFields.Length; i++)
				{
					if (this.InputFields[i].IsFocusActive())
					{
						this.InputFields[i].SetFocus(false);
						if (i < this.InputFields.Length - 1)
						{
							this.InputFields[i + 1].SetFocus(true);
							if (!GameClient.IsTouchMode)
							{
								this.RightOrnament = this.InputFields[i + 1].Style;
							}
							if (this.scroller != null)
							{
								// This scrolls the newly focused row to a quarter of the panel
								// height from the top; with a pitch of 30 and a height of 200,
								// field 3 gives 90-50 = 40.
								this.scroller.SetLevelCeilingClamp((i + 1) * (TextInputField.PlatformOffsetSmall() + 18) - this.Value2 / 4);
								break;
							}
							break;
						}
						else
						{
							this.InputFields[0].SetFocus(true);
							if (!GameClient.IsTouchMode)
							{
								this.RightOrnament = this.InputFields[0].Style;
							}
							if (this.scroller != null)
							{
								this.scroller.SetLevelCeilingClamp(0);
								break;
							}
							break;
						}
					}
				}
				// The key is cleared once it is consumed, so one press moves focus by only one
				// field.
				GameClient.ClearKeyDown(8);
			}
			else if (GameClient.KeyDownBuffer[2])
			{
				for (int j = 0; j < this.InputFields.Length; j++)
				{
					if (this.InputFields[j].IsFocusActive())
					{
						this.InputFields[j].SetFocus(false);
						if (j > 0)
						{
							this.InputFields[j - 1].SetFocus(true);
							if (this.scroller != null)
							{
								this.scroller.SetLevelCeilingClamp((j - 1) * (TextInputField.PlatformOffsetSmall() + 18) - this.Value2 / 4);
								break;
							}
							break;
						}
						else
						{
							this.InputFields[this.InputFields.Length - 1].SetFocus(true);
							if (this.scroller != null)
							{
								this.scroller.SetLevelCeilingClamp(this.scroller.MaxLevel);
								break;
							}
							break;
						}
					}
				}
				GameClient.ClearKeyDown(2);
			}
		}
		base.HandleInput();
		// The base input handling runs before the menu input.
		this.HandleMenuInput2();
	}

	public void ShowPricedPrompt(string message, Unit okButton, bool numericOnly, int quantity, int unitPrice, string title, string currencyName)
	{
		this.scroller = null;
		this.isMultiInput = false;
		this.showsTotal = true;
		this.LeftOrnament = null;
		this.RightOrnament = null;
		this.BottomOrnament = null;
		// A null OK button also clears the global OverlayDialog.
		if (okButton == null)
		{
			GameClient.OverlayDialog = null;
		}
		this.unitPrice = unitPrice;
		this.message = message;
		this.title = title;
		this.currencyName = currencyName;
		// The width is two-thirds of the screen, capped at 160; a ScaledWidth of 320 gives 213,
		// which becomes 160.
		this.Value1 = InputRouter.ScaledWidth / 3 * 2;
		if (this.Value1 > 160)
		{
			this.Value1 = 160;
		}
		// A negative quantity shows a total of 0 and leaves the field empty (see the check below).
		string priceLine = "\n" + Strings.TotalPrice + " " + (this.unitPrice * Math.Max(quantity, 0)).ToString() + " " + currencyName;
		this.Items = this.textTheme.WrapTextArrayG(message + " " + priceLine, this.Value1 - 20);
		this.Value2 = 15 * this.Items.Length + 10 + TextInputField.PlatformOffsetSmall() + GameClient.ButtonHeight;
		this.Value2 += bottomPadding + headerHeight;
		this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
		this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 + 15;
		// The field is 100 narrower than the panel but never under 40; a width of 160 gives 60.
		int fieldWidth = this.Value1 - 100;
		if (fieldWidth < 40)
		{
			fieldWidth = 40;
		}
		this.InputField = new TextInputField(this.Value3 + this.Value1 / 2 - fieldWidth / 2, this.Value4 + this.Value2 - bottomPadding - (TextInputField.PlatformOffsetSmall() + 8), fieldWidth);
		if (numericOnly)
		{
			this.InputField.SetInputMode(TextInputField.ModeNumeric);
		}
		if (quantity >= 0)
		{
			this.InputField.SetTextAndCaret(quantity.ToString() ?? "");
		}
		// Seeding lastInputText keeps Initialize from rebuilding the total until the user edits
		// the text.
		this.lastInputText = this.InputField.GetTextValue();
		// In touch mode the OK button sits at the bottom centre and the close button at the top
		// right, and the field is not focused.
		if (GameClient.IsTouchMode)
		{
			if (okButton != null)
			{
				okButton.Place(this.Value3 + this.Value1 / 2, this.Value4 + this.Value2 - Unit.DefaultHeight / 2 - 5, null, okButton.Name);
			}
			this.closeButton.Place(this.Value3 + this.Value1 - 17, this.Value4 + 13, TextStyle.SheetA, "");
			this.RightOrnament = this.closeButton;
			this.LeftOrnament = okButton;
			return;
		}
		this.BottomOrnament = okButton;
		this.LeftOrnament = this.closeButton;
		this.InputField.SetFocus(true);
		this.RightOrnament = this.InputField.Style;
	}

	public override void UpdateSlots()
	{
		if (this.isMultiInput)
		{
			if (this.scroller != null)
			{
				this.scroller.TickPrimary();
				// Fields are re-laid with the scroll offset only while the mouse is over the list
				// area, half a button row below the header.
				int listTop = this.Value4 + headerHeight + GameClient.ButtonHeight / 2;
				if (GameClient.IsMouseInArea(this.Value3, listTop, this.Value1, this.Value2 - GameClient.ButtonHeight * 2))
				{
					for (int i = 0; i < this.InputFields.Length; i++)
					{
						this.InputFields[i].RefreshLayoutBack(this.scroller.TargetLevel);
					}
				}
			}
			else
			{
				for (int j = 0; j < this.InputFields.Length; j++)
				{
					this.InputFields[j].RefreshLayoutBack();
				}
			}
		}
		else if (this.InputField != null)
		{
			this.InputField.RefreshLayoutBack();
		}
		base.UpdateSlots();
	}

	public void ShowTextMessage(string message, Unit okButton, bool numericOnly, string title)
	{
		this.scroller = null;
		this.isMultiInput = false;
		this.showsTotal = false;
		this.LeftOrnament = null;
		this.RightOrnament = null;
		this.BottomOrnament = null;
		if (okButton == null)
		{
			GameClient.OverlayDialog = null;
		}
		// The width is the screen minus 30, capped at 200; the field spans it minus a 10 margin on
		// each side.
		this.Value1 = InputRouter.ScaledWidth - 30;
		if (this.Value1 > 200)
		{
			this.Value1 = 200;
		}
		this.Items = this.textTheme.WrapTextArrayG(message, this.Value1 - 20);
		this.title = title;
		this.Value2 = 15 * this.Items.Length + 10 + TextInputField.PlatformOffsetSmall() + GameClient.ButtonHeight;
		this.Value2 += bottomPadding + headerHeight;
		this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
		this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 + 15;
		this.InputField = new TextInputField(this.Value3 + 10, this.Value4 + this.Value2 - bottomPadding - (TextInputField.PlatformOffsetSmall() + 8), this.Value1 - 20);
		this.InputField.SetMaxLength(100);
		if (numericOnly)
		{
			this.InputField.SetInputMode(TextInputField.ModeNumeric);
		}
		this.InputField.SetTextAndCaret("");
		if (GameClient.IsTouchMode)
		{
			// Unlike ShowPricedPrompt, this does not check okButton for null before placing it in
			// touch mode.
			okButton.Place(this.Value3 + this.Value1 / 2, this.Value4 + this.Value2 - Unit.DefaultHeight / 2 - 5, null, okButton.Name);
			this.closeButton.Place(this.Value3 + this.Value1 - 13, this.Value4 + 13, TextStyle.SheetA, "");
			this.RightOrnament = this.closeButton;
			this.LeftOrnament = okButton;
			// In touch mode the message is also given to the field as its Description.
			this.InputField.Description = message;
			if (GameClient.CanUseFullFeatures())
			{
				this.InputField.SetFocus(true);
			}
			// The close and OK buttons are bound to DownButton and AttackButton.
			this.DownButton = this.RightOrnament;
			this.AttackButton = this.LeftOrnament;
			return;
		}
		this.BottomOrnament = okButton;
		this.LeftOrnament = this.closeButton;
		this.InputField.SetFocus(true);
		this.RightOrnament = this.InputField.Style;
	}

	public void ShowStartList(string[] labels, string title, short actionKind, Unit okButton, string note)
	{
		if (okButton == null)
		{
			// A null OK button falls back to the shared DefaultIcon.
			okButton = SelectionPanel.DefaultIcon;
		}
		this.scroller = null;
		this.noteLines = null;
		this.ItemKind = actionKind;
		this.isMultiInput = true;
		this.showsTotal = false;
		this.LeftOrnament = null;
		this.RightOrnament = null;
		this.BottomOrnament = null;
		this.Value1 = InputRouter.ScaledWidth - 30;
		if (this.Value1 > 160)
		{
			this.Value1 = 160;
		}
		this.InputFields = new TextInputField[labels.Length];
		this.Items = labels;
		this.title = title;
		// Height is the row pitch times the label count, plus 6, a button row, padding and header.
		// Each wrapped note line adds LineScale.
		this.Value2 = (TextInputField.PlatformOffsetSmall() + 18) * this.Items.Length + 6 + GameClient.ButtonHeight;
		this.Value2 += bottomPadding + headerHeight;
		if (note != null && note.Length > 0)
		{
			// Notes wrap 10 narrower than the panel and each line adds LineScale to the height.
			this.noteLines = TextTheme.Preset02.WrapTextArrayG(note, this.Value1 - 10);
			this.Value2 += GameClient.LineScale * this.noteLines.Length;
		}
		int fullHeight = 0;
		// When the panel is taller than the screen allows (one button row of margin in touch mode,
		// two otherwise), the full height is kept and the panel is clamped to fit.
		if (GameClient.IsTouchMode)
		{
			if (this.Value2 > InputRouter.ScaledHeight - GameClient.ButtonHeight)
			{
				fullHeight = this.Value2;
				this.Value2 = InputRouter.ScaledHeight - GameClient.ButtonHeight;
			}
		}
		else if (this.Value2 > InputRouter.ScaledHeight - GameClient.ButtonHeight * 2)
		{
			fullHeight = this.Value2;
			this.Value2 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
		}
		this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
		this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 + 15;
		if (fullHeight > 0)
		{
			if (GameClient.IsTouchMode)
			{
				// Touch mode reserves only one button row, so a clamped panel sits one row lower
				// than it would otherwise.
				this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight - this.Value2 + 15;
			}
			else
			{
				this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 + 15;
			}
			// The scroll range runs from 0 to the overflow; a full height of 300 clamped to 220
			// allows scrolling by 80.
			this.scroller = new LevelTracker(this.Value3, this.Value4, this.Value1, this.Value2, 0, 0, fullHeight - this.Value2, true);
		}
		for (int i = 0; i < this.InputFields.Length; i++)
		{
			// Each field sits 8 below the content top, one row pitch apart, so field i lines up
			// with label i in Render2.
			this.InputFields[i] = new TextInputField(this.Value3 + 10, this.Value4 + 8 + (TextInputField.PlatformOffsetSmall() + 18) * i + headerHeight + GameClient.ButtonHeight, this.Value1 - 20);
			this.InputFields[i].SetTextAndCaret("");
		}
		if (GameClient.IsTouchMode)
		{
			this.closeButton.Place(this.Value3 + this.Value1 - 13, this.Value4 + 13, TextStyle.SheetA, "");
			this.RightOrnament = this.closeButton;
			okButton.Place(this.Value3 + this.Value1 / 2, this.Value4 + this.Value2 - Unit.DefaultHeight / 2 - 3, null, okButton.Name);
			this.LeftOrnament = okButton;
			if (GameClient.CanUseFullFeatures())
			{
				this.InputFields[0].SetFocus(true);
				this.DownButton = this.RightOrnament;
				this.AttackButton = this.LeftOrnament;
			}
		}
		else
		{
			this.BottomOrnament = okButton;
			this.LeftOrnament = this.closeButton;
		}
		// Outside touch mode the first field is always focused, so labels must hold at least one
		// entry.
		if (!GameClient.IsTouchMode)
		{
			this.InputFields[0].SetFocus(true);
			this.RightOrnament = this.InputFields[0].Style;
		}
	}

	/// <summary>
	/// Each hint becomes the empty-state text of the field at the same index; fields beyond the
	/// hints are left as they are.
	/// </summary>
	public void SetAllTexts(string[] hints)
	{
		// Before any list exists, this does nothing.
		if (this.InputFields == null)
		{
			return;
		}
		for (int i = 0; i < this.InputFields.Length; i++)
		{
			if (i < hints.Length)
			{
				this.InputFields[i].SetEmptyText(hints[i]);
			}
		}
	}

	/// <summary>
	/// This sets real field text rather than hints, matching by index and ignoring extra entries.
	/// </summary>
	public void SetLabelTexts(string[] texts)
	{
		if (this.InputFields == null)
		{
			return;
		}
		for (int i = 0; i < this.InputFields.Length; i++)
		{
			if (i < texts.Length)
			{
				this.InputFields[i].SetTextAndCaret(texts[i]);
			}
		}
	}

	public void ResetActiveTarget()
	{
		// Only one reference is cleared per call: OverlayDialog if it is set, otherwise
		// PendingDialog.
		if (GameClient.OverlayDialog != null)
		{
			GameClient.OverlayDialog = null;
			return;
		}
		GameClient.PendingDialog = null;
	}

	/// <summary>
	/// The single field used when isMultiInput is false.
	/// </summary>
	public TextInputField InputField;

	private readonly Unit closeButton;

	/// <summary>
	/// The list-mode fields, one per label, created by ShowStartList.
	/// </summary>
	public TextInputField[] InputFields;

	private bool isMultiInput;

	private bool showsTotal;

	private int unitPrice;

	private string title;

	private string message;

	private string currencyName;

	private string[] noteLines;

	/// <summary>
	/// Extra space below the field for the in-panel button in touch mode.
	/// </summary>
	private static int bottomPadding;

	private static int headerHeight;

	public short ItemKind;

	public static Unit DefaultIcon;

	/// <summary>
	/// Exists only when a list panel overflows the screen; every other mode resets it to null.
	/// </summary>
	private LevelTracker scroller;

	private TextTheme textTheme = TextTheme.Preset15;

	/// <summary>
	/// The field text as of the last total rebuild, compared each frame in Initialize.
	/// </summary>
	private string lastInputText;
}
