/*
 * Shows a scrollable match lobby panel for one item slot. The constructor sizes the panel from the
 * inventory panel, leaves the back button as its only child, sets the scroll range from the entry
 * count, and pre-wraps each entry's text. Render2 draws the title and fee, then the entry rows
 * inside a clipped area shifted by the scroll level, then the scrollbar and the children.
 * HandleInput moves child focus with keys 0 and 2, moves the selected entry with keys 1 and 3, and
 * engages the focused child on key 5. OnItemChanged either returns the inventory to idle or sends
 * the slot's message id.
 */
using UnityEngine;

public class MatchLobby : FlowLayout
{
	public override void Render2(CustomGuiRenderer canvas)
	{
		if (this.nextState != null)
		{
			this.nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		this.DrawEntryTitle(canvas, this.OriginX + 10, this.OriginY + 38);
		// Sets the clip and scroll offset before DrawEntryRow, so the rows are clipped to the area
		// starting at OriginY + 68 and shifted by the scroll level.
		this.DrawSelectedHeader(canvas);
		this.DrawEntryRow(canvas, this.OriginX + 10, this.OriginY + 73);
		GameClient.ResetCanvasTransform(canvas);
		// The clipped, scrolled pass ends here, before the scrollbar and children are drawn.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		// A MaxLevel of zero means the entries fit, so no scrollbar is drawn.
		if (this.Scroll.MaxLevel > 0)
		{
			this.ScrollBar.DrawFrameS(canvas);
		}
		if (this.Children != null)
		{
			for (int i = 0; i < this.Children.CountNullSafe(); i++)
			{
				Unit unit = (Unit)this.Children.LookupAt(i);
				unit.Render(canvas, unit.X, unit.Y);
			}
		}
	}

	private void DrawSelectedHeader(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		canvas.SetClipRect(this.OriginX + 10, this.OriginY + 68, this.AreaWidth - 20 - this.Spacing, this.ContentHeight);
		canvas.EndFrame();
		canvas.PlaceholderPaint(this.OriginX + 10, this.OriginY + 68, this.AreaWidth - 20 - this.Spacing, this.ContentHeight);
		// A negative target level moves the rows up by the scrolled distance.
		canvas.AddOffsetToggle(0, -this.Scroll.TargetLevel);
	}

	public override void UpdateSlots()
	{
		base.UpdateSlots();
		this.Scroll.TickPrimary();
		if (this.Children != null)
		{
			for (int i = 0; i < this.Children.CountNullSafe(); i++)
			{
				((Unit)this.Children.LookupAt(i)).UpdateSlots();
			}
		}
	}

	private void DrawEntryTitle(CustomGuiRenderer canvas, int x, int y)
	{
		this.DrawFrame(canvas, this.OriginX, this.OriginY, this.AreaWidth, this.AreaHeight, this.AreaWidth, FrameRenderer.DefaultFrame);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(this.OriginX + 10, this.OriginY + 16, this.AreaWidth - 20, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, Strings.MatchTitle, this.OriginX + this.AreaWidth / 2, this.OriginY + 18, 2, 6, 5);
		TextTheme.Preset16.DrawTextBlock(canvas, Strings.FeePrefix + " " + GameScreen3.FormatNumber(this.Slot.Payload.Total) + " " + Strings.FeeSuffix, x, y, 0);
		TextTheme.Preset16.DrawTextBlock(canvas, Strings.MatchHint, x, y + 14, 0);
		FrameRenderer.DrawPortrait(canvas, x, y + 30, this.AreaWidth - 20 - this.Spacing, this.ContentHeight, 0, 4);
	}

	private void DrawEntryRow(CustomGuiRenderer canvas, int x, int y)
	{
		if (this.Slot != null)
		{
			for (int i = 0; i < this.Slot.Payload.EntryCount; i++)
			{
				((LinePanel)this.Slot.Payload.Entries.LookupAt(i)).DrawInsetLines(canvas, x + this.Spacing, y);
				// Each row sits Padding pixels below the last; with Padding 29, the third row is
				// drawn at y + 58.
				y += this.Padding;
			}
		}
	}

	public override void OnItemChanged(int actionId, int index)
	{
		// A value of -1 matches the id given to the back button in the constructor.
		if (actionId != -1)
		{
			if (actionId != 0)
			{
				return;
			}
		}
		else
		{
			InventoryPanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
			return;
		}
		// Only actionId 0 reaches this line.
		GameActionSender.GetInstance().SendTwoSbyteC(1, (sbyte)this.Slot.MessageId);
	}

	public override void HandleInput()
	{
		if (this.Children != null)
		{
			int num = this.Children.CountNullSafe();
			if (GameClient.CanUseFullFeatures() && num > 0)
			{
				// Kept so hover flags are rewritten only when the focus actually moved.
				int previousFocus = this.FocusIndex;
				if (GameClient.CheckDirectionKey(0))
				{
					this.FocusIndex--;
					GameClient.ClearKeyGroupAlt(0);
				}
				else if (GameClient.CheckDirectionKey(2))
				{
					this.FocusIndex++;
					GameClient.ClearKeyGroupAlt(2);
				}
				// Keeps FocusIndex within 0 to num - 1.
				this.FocusIndex = FrameRenderer.ClampOrWrap2(this.FocusIndex, num - 1, false);
				if (previousFocus != this.FocusIndex && GameClient.CanUseFullFeatures())
				{
					for (int i = 0; i < num; i++)
					{
						Unit unit = (Unit)this.Children.LookupAt(i);
						if (i == this.FocusIndex)
						{
							unit.IsHovered = true;
						}
						else
						{
							unit.IsHovered = false;
						}
					}
				}
			}
		}
		bool flag = false;
		if (GameClient.CheckDirectionKey(1))
		{
			this.SelectedIndex--;
			GameClient.ClearKeyGroupAlt(1);
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(3))
		{
			this.SelectedIndex++;
			GameClient.ClearKeyGroupAlt(3);
			flag = true;
		}
		if (flag)
		{
			// With SelectedIndex 3, Padding 29 and ContentHeight 100, the scroll target is 4 × 29
			// − 50 = 66, which brings the selected row's bottom edge to mid-view.
			this.SelectedIndex = FrameRenderer.ClampOrWrap2(this.SelectedIndex, this.Slot.Payload.EntryCount - 1, false);
			this.Scroll.SetLevelCeilingClamp((this.SelectedIndex + 1) * this.Padding - this.ContentHeight / 2);
		}
		if (GameClient.KeyDownBuffer[5])
		{
			GameClient.ClearKeyDown(5);
			// Guards against a FocusIndex beyond the current child count.
			if (this.Children != null && this.FocusIndex < this.Children.CountNullSafe())
			{
				((Unit)this.Children.LookupAt(this.FocusIndex)).Engage();
			}
		}
		this.HandleMenuInput2();
	}

	public override void Initialize()
	{
		if (this.nextState != null)
		{
			this.nextState.Initialize();
		}
		base.Initialize();
		// Moves the scroll position straight to its target, so the scrollbar is drawn at the
		// settled value.
		this.Scroll.GlideTowardTargetFast();
		this.ScrollBar.ApplyScaledOffsetJ(this.Scroll.TargetLevel, this.Scroll.MaxLevel);
	}

	public MatchLobby(sbyte layoutKind, ItemSlot slot) : base(layoutKind)
	{
		this.Slot = slot;
		// Panels wider than 180 are narrowed by 20 pixels.
		if (InventoryPanel.Instance.AreaWidth > 180)
		{
			this.AreaWidth = InventoryPanel.Instance.AreaWidth - 20;
		}
		else
		{
			this.AreaWidth = InventoryPanel.Instance.AreaWidth;
		}
		this.AreaHeight = InventoryPanel.Instance.AreaHeight;
		this.OriginX = InputRouter.ViewportWidth - this.AreaWidth / 2;
		this.OriginY = InputRouter.ViewportHeight - this.AreaHeight / 2;
		this.FocusIndex = 0;
		this.SelectedIndex = 0;
		this.Padding = 29;
		this.Spacing = 5;
		// Space left for the rows after the 80-pixel header and a default-height child.
		this.ContentHeight = this.AreaHeight - 80 - Unit.DefaultHeight;
		this.BackButton = new Unit(Strings.Back, -1, this);
		// Clears the children so the back button is the only one.
		this.Children.DropAll();
		this.Children.PushBack(this.BackButton);
		this.ArrangeItemsMirrored(0, this.Children);
		// The scroll range is the height of all rows minus the visible height plus two spacings;
		// five entries with ContentHeight 150 give 145 − 150 + 10 = 5.
		int num = this.Slot.Payload.EntryCount * this.Padding - this.ContentHeight + this.Spacing * 2;
		this.Scroll = new LevelTracker(this.OriginX + 10, this.OriginY + 68, this.AreaWidth - 20 - this.Spacing, this.ContentHeight, 0, 0, num, true);
		this.ScrollBar.SetPlacement(this.OriginX + this.AreaWidth - 10, this.OriginY + 69, this.ContentHeight, 8809550);
		for (int i = 0; i < this.Slot.Payload.Entries.CountNullSafe(); i++)
		{
			LinePanel linePanel = (LinePanel)this.Slot.Payload.Entries.LookupAt(i);
			// Each entry's star count and name are wrapped once here to AreaWidth − 70, so
			// rendering does not wrap text every frame.
			linePanel.Lines2 = TextTheme.Preset15.WrapTextArrayG(linePanel.Stars.ToString() + " " + linePanel.ItemName, this.AreaWidth - 70);
		}
	}

	private ObjectList Children = new ObjectList();

	private AnimatedSprite ScrollBar = new AnimatedSprite();

	public static MatchLobby Instance;

	/// <summary>
	/// Built in the constructor from the entry count; Render2 and HandleInput both rely on it.
	/// </summary>
	private LevelTracker Scroll;

	private ItemSlot Slot;

	private Unit BackButton;

	/// <summary>
	/// The index of the hovered child, moved by keys 0 and 2.
	/// </summary>
	private int FocusIndex;

	/// <summary>
	/// The index of the selected entry, moved by keys 1 and 3, which drives the scroll target.
	/// </summary>
	private int SelectedIndex;

	private int ContentHeight;

	private int Spacing;
}
