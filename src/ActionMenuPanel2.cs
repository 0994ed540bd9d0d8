/// <summary>
/// A dialog that lists on/off options, with their states kept in the static ButtonStates array and
/// shared by every panel instance. ShowNotice43 builds a panel and hands it to GameClient as the
/// pending dialog. Render2 draws the frame, a highlight for the selected row, each option with a
/// tile for its state, the tooltip and the child units. Direction keys 1 and 3 move the selection,
/// key 5 toggles it, and a mouse press toggles the row under it.
/// </summary>
public class ActionMenuPanel2 : MessageWindow
{
	/// <summary>
	/// A value of 1 means on and any other value means off; the array stays null until
	/// BuildMenuButton09 first runs.
	/// </summary>
	public static int[] ButtonStates;

	private int itemHeight;

	public const sbyte ModeOne2 = 1;

	public const sbyte ModeTwo2 = 2;

	public const sbyte ModeThree = 3;

	public const sbyte ModeFour = 4;

	public const sbyte ModeFive = 5;

	public static bool ServerSynced;

	public override void Render2(CustomGuiRenderer renderer)
	{
		GameClient.ResetCanvasTransform(renderer);
		// The y position starts half a row below panelTop and moves down by itemHeight for each
		// option.
		int num = panelTop + itemHeight / 2;
		int num2 = panelLeft + 15;
		DrawFrame(renderer, InputRouter.ViewportWidth - frameDrawWidth / 2, panelTop - 7, frameDrawWidth, panelHeight, MaxWidth, FrameRenderer.DefaultFrame);
		renderer.SetClipRect(InputRouter.ViewportWidth - frameDrawWidth / 2, 0, frameDrawWidth, InputRouter.ScaledHeight);
		renderer.EndFrame();
		renderer.PlaceholderPaint(InputRouter.ViewportWidth - frameDrawWidth / 2, 0, frameDrawWidth, InputRouter.ScaledHeight);
		if (GameClient.CanUseFullFeatures())
		{
			// DrawItemSlot28 adds selectedIndex * itemHeight to this y, so the highlight follows
			// the selection.
			DrawItemSlot28(renderer, num2 + 3, num - itemHeight / 4 - 1, panelWidth - 36);
		}
		// The loop counts DisplayOptionNames but reads ButtonStates[i], so ButtonStates needs at least as
		// many entries.
		for (int i = 0; i < Strings.DisplayOptionNames.Length; i++)
		{
			int num3 = num2 + 5;
			TextTheme.Preset06.DrawTextBlock(renderer, Strings.DisplayOptionNames[i], num3 + 14, num, 0);
			renderer.DrawHolderScaled(FrameRenderer.FillSprite22, 0, 0, 20, 20, 0, num3, num + 6, 3);
			// Tile 2 is drawn for an entry that is on and tile 1 for anything else.
			if (ButtonStates[i] == 1)
			{
				FrameRenderer.TextureFrame09.DrawTile(2, num2 + 5, num + 5, 0, 3, renderer);
			}
			else
			{
				FrameRenderer.TextureFrame09.DrawTile(1, num2 + 5, num + 5, 0, 3, renderer);
			}
			num += itemHeight;
		}
		DrawTooltip(renderer);
		renderer.BeginFrame();
		GameClient.ResetCanvasTransform(renderer);
		if (Children != null)
		{
			for (int j = 0; j < Children.CountNullSafe(); j++)
			{
				Unit unit = (Unit)Children.LookupAt(j);
				unit.Render(renderer, unit.X, unit.Y);
			}
		}
	}

	public override void HandleInput()
	{
		if (GameClient.CheckDirectionKey(1))
		{
			if (selectedIndex > 0)
			{
				selectedIndex--;
			}
			GameClient.ClearKeyGroupAlt(1);
			return;
		}
		if (GameClient.CheckDirectionKey(3))
		{
			// This stops the selection at the last index of ButtonStates.
			if (selectedIndex < ButtonStates.Length - 1)
			{
				selectedIndex++;
			}
			GameClient.ClearKeyGroupAlt(3);
			return;
		}
		if (GameClient.KeyDownBuffer[5])
		{
			GameClient.ClearKeyDown(5);
			if (ButtonStates[selectedIndex] == 1)
			{
				ButtonStates[selectedIndex] = 0;
				return;
			}
			ButtonStates[selectedIndex] = 1;
		}
	}

	public void DrawItemSlot28(CustomGuiRenderer renderer, int x, int y, int width)
	{
		renderer.SetColorFromInt(ColorSecondary);
		x -= Padding;
		// With itemHeight 24 and selectedIndex 2, the rectangle starts 48 pixels below y.
		renderer.DrawRect(x, y + selectedIndex * itemHeight, width + Padding * 2, itemHeight);
	}

	public override void UpdateSlots()
	{
		int num = panelTop + 5;
		int num2 = panelLeft;
		// Only the first row hit by a press is toggled, and the method then returns without
		// calling base.UpdateSlots.
		for (int i = 0; i < ButtonStates.Length; i++)
		{
			if (GameClient.IsMouseDownInArea(num2 + 5, num, panelWidth - 25, itemHeight))
			{
				if (ButtonStates[i] == 1)
				{
					ButtonStates[i] = 0;
				}
				else
				{
					ButtonStates[i] = 1;
				}
				// The click is consumed here so later handlers in the same frame do not act on it.
				GameClient.IsPointerClicked = false;
				ShowTooltip(Strings.DisplayOptionTooltips[i]);
				selectedIndex = i;
				return;
			}
			num += itemHeight;
		}
		base.UpdateSlots();
	}

	/// <summary>
	/// True while block option slot is on, so the action for name is refused.
	/// </summary>
	public static bool CanUseSlot(int slot, string name)
	{
		return ButtonStates != null && ButtonStates[slot] == 1;
	}

	/// <summary>
	/// One row per block option, with a close button under them.
	/// </summary>
	public void BuildMenuButton09()
	{
		if (ButtonStates == null)
		{
			ButtonStates = new int[Strings.DisplayOptionNames.Length];
		}
		itemHeight = 24;
		panelWidth = 200;
		frameDrawWidth = panelWidth;
		// With five options this gives 5 * 24 + Unit.DefaultHeight + 20.
		panelHeight = ButtonStates.Length * itemHeight + Unit.DefaultHeight + 20;
		// This uses the same x as the frame in Render2, half a panel width left of ViewportWidth.
		panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
		panelTop = InputRouter.ViewportHeight - panelHeight / 2;
		Unit close = new Unit(Strings.Close, -1, this);
		close.Place(InputRouter.ViewportWidth, panelTop + panelHeight - Unit.DefaultHeight / 2 - 4, null, close.Name);
		Children = new ObjectList();
		Children.PushBack(close);
	}

	public static void ShowNotice43()
	{
		ActionMenuPanel2 panel = new ActionMenuPanel2();
		panel.BuildMenuButton09();
		// The dialog is built in full before it is handed over, so the first Render2 has its sizes
		// and close button.
		GameClient.SetPendingDialog(panel);
	}
}
