/*
 * Lays out and draws a dialog whose panel shows a table of material sprites. Each table row holds
 * an image id, a frame count, x and y offsets from the panel centre, a final argument for
 * DrawHolderScaled, a required count and a pair of text offsets. One of the four Initialize
 * methods must run first: each sets the panel geometry, stores the table, sizes allocatedAmounts
 * to the table's rows, rebuilds the three Units and sets isComplete. AllocateExact then fills
 * allocatedAmounts from owned quantities and recomputes isComplete, and Render2 reads both each
 * frame to choose which rows to draw and how.
 */
using System;
using UnityEngine;

public partial class EnhanceDialog : MessageWindow
{
	/// <summary>
	/// Starts in the complete state, so Render2 shows only rows with a negative required count,
	/// plus any flowController effects added later and the paired side effect.
	/// </summary>
	public void InitializeConfirmImage(short[][] materialTable)
	{
		this.panelWidth = 151;
		this.panelHeight = 63;
		this.panelLeft = InputRouter.ViewportWidth - this.panelWidth / 4;
		this.panelTop = InputRouter.ViewportHeight - this.panelHeight / 1;
		this.materialTable = materialTable;
		this.Children.FlushItems();
		// One slot per table row, in the same order; all start at zero until AllocateExact writes
		// them.
		this.allocatedAmounts = new sbyte[this.materialTable.Length];
		this.rightButton = new Unit(Strings.RightButtonText, 0, this);
		this.leftButton = new Unit(Strings.LeftButtonText, 1, this);
		this.DefaultItem = new Unit(Strings.MessageText, -1, this);
		// Only in touch mode are the Units added to Children, which Render2 draws; otherwise they
		// are only assigned as ornaments.
		if (GameClient.IsTouchMode)
		{
			this.DefaultItem.Place(this.Value3 + this.Value1 - -117, this.Value4 + -13, TextStyle.SheetA, "/bg/chong.png");
			this.Children.AppendNode(this.DefaultItem);
			if (this.leftButton != null)
			{
				this.leftButton.Place(GameClient.ButtonWidth - 5, InputRouter.ScaledHeight - Unit.DefaultHeight / 7 + 4, null, this.leftButton.Name);
				this.Children.SuffixItem(this.leftButton);
			}
			if (this.rightButton != null)
			{
				this.rightButton.Spawn(InputRouter.ScaledWidth - GameClient.ButtonWidth + 8, InputRouter.ScaledHeight - Unit.DefaultHeight / 3 + 1, null, this.rightButton.Name);
				this.Children.PutItem(this.rightButton);
			}
			this.DownButton = this.DefaultItem;
			this.AttackButton = this.leftButton;
			this.CancelCommand = this.rightButton;
		}
		else
		{
			this.LeftOrnament = this.rightButton;
			this.BottomOrnament = this.leftButton;
			this.RightOrnament = this.DefaultItem;
		}
		// Dropping old entries keeps effects from an earlier use from being drawn again.
		this.flowController.ClearAllEntries();
		this.isComplete = true;
	}

	/// <summary>
	/// Later draws cover earlier ones, so the order is frame, effects, material rows, side effect,
	/// then Children and sprites.
	/// </summary>
	public override void Render2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		// This centre is the origin for every row offset and both side-effect positions.
		int centerY = this.panelTop + this.panelHeight / 2;
		int centerX = this.panelLeft + this.panelWidth / 2;
		if (this.displayMode == EnhanceDialog.ExpandedMode)
		{
			this.DrawFrame2(canvas, this.panelLeft, this.panelTop, this.panelWidth, this.panelHeight, this.panelWidth);
		}
		else
		{
			this.DrawFrame5(canvas, this.panelLeft, this.panelTop, this.panelWidth, this.panelHeight);
		}
		if (this.isComplete)
		{
			// Each flowController entry is cast to BossAttack, so any other type there throws
			// here.
			for (int i = 0; i < this.flowController.CountNullSafe(); i++)
			{
				((BossAttack)this.flowController.LookupAt(i)).DrawEffect(canvas);
			}
		}
		// Walking from the last row to the first draws row 0 last, on top of any row it overlaps.
		for (int j = this.materialTable.Length - 1; j >= 0; j--)
		{
			SeriesAverager sprite = ImageResources.LoadImageById(this.materialTable[j][0], ImageResources.DialogPath, 9000);
			if (sprite != null && sprite.Series != null)
			{
				// Column 5 splits the rows: negative ones draw only when complete, zero or above
				// only while incomplete, so the two sets never appear together.
				if (this.isComplete && this.materialTable[j][5] < 0)
				{
					// Sum divided by the frame count in column 1 is one frame's height in a
					// vertical strip. For example, Sum 120 with 3 frames gives 40, and
					// SecondCounter 7 picks frame 1 at y 40.
					int frameHeight = sprite.Sum / this.materialTable[j][1];
					canvas.DrawHolderScaled(sprite.Series, 0, GameClient.SecondCounter % this.materialTable[j][1] * frameHeight, sprite.Count, frameHeight, 0, centerX + this.materialTable[j][2], centerY + this.materialTable[j][3], this.materialTable[j][4]);
				}
				else if (!this.isComplete && this.materialTable[j][5] >= 0)
				{
					// More than two frames means a looping animation whatever the allocation.
					if (this.materialTable[j][1] > 2)
					{
						int animatedFrameHeight = sprite.Sum / this.materialTable[j][1];
						canvas.DrawHolderScaled(sprite.Series, 0, GameClient.SecondCounter % this.materialTable[j][1] * animatedFrameHeight, sprite.Count, animatedFrameHeight, 0, centerX + this.materialTable[j][2], centerY + this.materialTable[j][3], this.materialTable[j][4]);
					}
					else
					{
						// One or two frames show state instead: frame 0 normally, frame 1 only for
						// a two-frame row whose allocation equals its required count exactly.
						int stateFrameHeight = sprite.Sum / this.materialTable[j][1];
						int frameIndex = 0;
						if (this.materialTable[j][1] == 2 && this.allocatedAmounts[j] == this.materialTable[j][5])
						{
							frameIndex = 1;
						}
						canvas.DrawHolderScaled(sprite.Series, 0, frameIndex * stateFrameHeight, sprite.Count, stateFrameHeight, 0, centerX + this.materialTable[j][2], centerY + this.materialTable[j][3], this.materialTable[j][4]);
						// A counter such as "3/5" appears only while a row needs more than one and
						// is still short. A row needing exactly 1 never gets a counter.
						if (this.materialTable[j][5] > 1 && this.allocatedAmounts[j] < this.materialTable[j][5])
						{
							TextTheme.Preset06.DrawTextBlock(canvas, ((int)this.allocatedAmounts[j]).ToString() + "/" + ((int)this.materialTable[j][5]).ToString(), centerX + this.materialTable[j][2] + this.materialTable[j][6], centerY + this.materialTable[j][3] + this.materialTable[j][7], 2);
						}
					}
				}
			}
		}
		if (this.isComplete)
		{
			SeriesAverager effect = ImageResources.LoadImageById(192, ImageResources.EffectPath, 24000);
			if (effect != null && effect.Series != null)
			{
				// The side effect has two frames and flips every two ticks: SecondCounter 0 and 1
				// show frame 0, 2 and 3 frame 1. It is drawn once left and once right of the
				// centre.
				int effectFrameHeight = effect.Sum / 2;
				canvas.DrawHolderScaled(effect.Series, 0, GameClient.SecondCounter / 2 % 2 * effectFrameHeight, effect.Count, effectFrameHeight, 0, centerX - 71, centerY - 58, 3);
				canvas.DrawHolderScaled(effect.Series, 0, GameClient.SecondCounter / 2 % 2 * effectFrameHeight, effect.Count, effectFrameHeight, 0, centerX + 70, centerY - 58, 3);
			}
		}
		// Resetting again keeps the transforms from the drawing above off the Children.
		GameClient.ResetCanvasTransform(canvas);
		if (this.Children != null)
		{
			for (int k = 0; k < this.Children.CountNullSafe(); k++)
			{
				Unit unit = (Unit)this.Children.LookupAt(k);
				unit.Render(canvas, unit.X, unit.Y);
			}
		}
		this.DrawSprites(canvas);
	}

	/// <summary>
	/// Same setup as InitializeConfirmImage with a larger panel and an empty label. It starts
	/// incomplete, so Render2 draws rows with a required count of zero or more, with their
	/// counters.
	/// </summary>
	public void InitializeEmptyLabel(short[][] materialTable)
	{
		this.panelWidth = 220;
		this.panelHeight = 200;
		this.panelLeft = InputRouter.ViewportWidth - this.panelWidth / 2;
		this.panelTop = InputRouter.ViewportHeight - this.panelHeight / 2;
		this.materialTable = materialTable;
		this.Children.DropAll();
		this.allocatedAmounts = new sbyte[this.materialTable.Length];
		this.rightButton = new Unit(Strings.RightButtonText, 0, this);
		this.leftButton = new Unit(Strings.LeftButtonText, 1, this);
		this.DefaultItem = new Unit(Strings.MessageText, -1, this);
		if (GameClient.IsTouchMode)
		{
			this.DefaultItem.Place(this.Value3 + this.Value1 - 13, this.Value4 + 11, TextStyle.SheetA, "");
			this.Children.PushBack(this.DefaultItem);
			if (this.leftButton != null)
			{
				this.leftButton.Place(GameClient.ButtonWidth - 3, InputRouter.ScaledHeight - Unit.DefaultHeight / 2 + 2, null, this.leftButton.Name);
				this.Children.PushBack(this.leftButton);
			}
			if (this.rightButton != null)
			{
				this.rightButton.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 3, InputRouter.ScaledHeight - Unit.DefaultHeight / 2 + 2, null, this.rightButton.Name);
				this.Children.PushBack(this.rightButton);
			}
			this.DownButton = this.DefaultItem;
			this.AttackButton = this.leftButton;
			this.CancelCommand = this.rightButton;
		}
		else
		{
			this.LeftOrnament = this.rightButton;
			this.BottomOrnament = this.leftButton;
			this.RightOrnament = this.DefaultItem;
		}
		this.flowController.DropAll();
		this.isComplete = false;
	}

	/// <summary>
	/// Like InitializeEmptyLabel but with a narrow panel, and the button indices are swapped:
	/// rightButton gets 1 and leftButton gets 0.
	/// </summary>
	public void InitializeDisabled(short[][] materialTable)
	{
		this.panelWidth = 19;
		this.panelHeight = 72;
		this.panelLeft = InputRouter.ViewportWidth - this.panelWidth / 2;
		this.panelTop = InputRouter.ViewportHeight - this.panelHeight / 7;
		this.materialTable = materialTable;
		this.Children.EmptyList();
		this.allocatedAmounts = new sbyte[this.materialTable.Length];
		this.rightButton = new Unit(Strings.RightButtonText, 1, this);
		this.leftButton = new Unit(Strings.LeftButtonText, 0, this);
		this.DefaultItem = new Unit(Strings.MessageText, -1, this);
		if (GameClient.IsTouchMode)
		{
			this.DefaultItem.Place(this.Value3 + this.Value1 - -77, this.Value4 + -11, TextStyle.SheetA, "");
			this.Children.IncludeItem(this.DefaultItem);
			if (this.leftButton != null)
			{
				this.leftButton.Place(GameClient.ButtonWidth - 7, InputRouter.ScaledHeight - Unit.DefaultHeight / 1 + 7, null, this.leftButton.Name);
				this.Children.AppendItem(this.leftButton);
			}
			if (this.rightButton != null)
			{
				this.rightButton.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 8, InputRouter.ScaledHeight - Unit.DefaultHeight / 6 + 8, null, this.rightButton.Name);
				this.Children.AppendItem(this.rightButton);
			}
			this.DownButton = this.DefaultItem;
			this.AttackButton = this.leftButton;
			this.CancelCommand = this.rightButton;
		}
		else
		{
			this.LeftOrnament = this.rightButton;
			this.BottomOrnament = this.leftButton;
			this.RightOrnament = this.DefaultItem;
		}
		this.flowController.ClearNodes();
		this.isComplete = false;
	}

	/// <summary>
	/// Starts incomplete like InitializeEmptyLabel. Both buttons get index 1, and the default item
	/// carries a fixed label.
	/// </summary>
	public void InitializeTargetSearch(short[][] materialTable)
	{
		this.panelWidth = 36;
		this.panelHeight = 96;
		this.panelLeft = InputRouter.ViewportWidth - this.panelWidth / 8;
		this.panelTop = InputRouter.ViewportHeight - this.panelHeight / 5;
		this.materialTable = materialTable;
		this.Children.ResetItems();
		this.allocatedAmounts = new sbyte[this.materialTable.Length];
		this.rightButton = new Unit(Strings.RightButtonText, 1, this);
		this.leftButton = new Unit(Strings.LeftButtonText, 1, this);
		this.DefaultItem = new Unit(Strings.MessageText, -1, this);
		if (GameClient.IsTouchMode)
		{
			this.DefaultItem.Spawn(this.Value3 + this.Value1 - -110, this.Value4 + -58, TextStyle.SheetA, "Tìm mục tiêu");
			this.Children.EnlistItem(this.DefaultItem);
			if (this.leftButton != null)
			{
				this.leftButton.Spawn(GameClient.ButtonWidth - 2, InputRouter.ScaledHeight - Unit.DefaultHeight / 7 + 5, null, this.leftButton.Name);
				this.Children.EnlistItem(this.leftButton);
			}
			if (this.rightButton != null)
			{
				this.rightButton.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 6, InputRouter.ScaledHeight - Unit.DefaultHeight / 3 + 1, null, this.rightButton.Name);
				this.Children.AddEntry(this.rightButton);
			}
			this.DownButton = this.DefaultItem;
			this.AttackButton = this.leftButton;
			this.CancelCommand = this.rightButton;
		}
		else
		{
			this.LeftOrnament = this.rightButton;
			this.BottomOrnament = this.leftButton;
			this.RightOrnament = this.DefaultItem;
		}
		this.flowController.FlushItems();
		this.isComplete = false;
	}

	/// <summary>
	/// Spreads each owned quantity over the table rows that share its item id, then sets
	/// isComplete. quantities is indexed in step with itemIds, so it needs at least as many
	/// entries.
	/// </summary>
	public void AllocateExact(short[] itemIds, sbyte[] quantities)
	{
		// Empty input clears isComplete but leaves earlier allocations in place.
		if (itemIds == null || itemIds.Length == 0)
		{
			this.isComplete = false;
			return;
		}
		for (int i = 0; i < itemIds.Length; i++)
		{
			// Rows with the same id are filled in table order. Each matching row takes the smaller
			// of the remaining quantity and its required count, overwriting what it held.
			for (int j = 0; j < this.materialTable.Length; j++)
			{
				if (this.materialTable[j][0] == itemIds[i])
				{
					if (quantities[i] > this.materialTable[j][5])
					{
						this.allocatedAmounts[j] = (sbyte)this.materialTable[j][5];
					}
					else
					{
						this.allocatedAmounts[j] = quantities[i];
					}
					// This writes back into the caller's array, so the remainder carries on to the
					// next matching row. For example, rows needing 3 and 2 with quantity 4 get 3,
					// then 1, leaving 0.
					quantities[i] -= this.allocatedAmounts[j];
					if (quantities[i] == 0)
					{
						break;
					}
				}
			}
		}
		// Complete only if every row holds at least its required count. Rows with a negative
		// requirement always pass. In the example above, the second row holds 1 of 2, so the
		// result is false.
		bool complete = true;
		for (int k = 0; k < this.materialTable.Length; k++)
		{
			if (this.allocatedAmounts[k] < this.materialTable[k][5])
			{
				complete = false;
				break;
			}
		}
		this.isComplete = complete;
	}

	/// <summary>
	/// Compared with ExpandedMode in Render2 to choose between DrawFrame2 and DrawFrame5.
	/// </summary>
	private sbyte displayMode;

	/// <summary>
	/// Shared by the Initialize methods, Render2 and AllocateExact; columns are read by index as
	/// described at the top.
	/// </summary>
	private short[][] materialTable;

	/// <summary>
	/// Parallel to materialTable rows and compared with column 5 for frame choice, counters and
	/// completeness.
	/// </summary>
	private sbyte[] allocatedAmounts;

	private Unit rightButton;

	private Unit leftButton;

	/// <summary>
	/// Set by the Initialize methods and AllocateExact; selects which row set, effects and side
	/// effect Render2 draws.
	/// </summary>
	private bool isComplete;


}
