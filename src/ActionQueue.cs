using System;

/// <summary>
/// The event dialog: the server sends the list of event values (cmdEvent 2) and later asks for the
/// dialog to be shown (cmdEvent 3). It lists the values and closes with its button.
/// </summary>
public class ActionQueue : HookableComponent
{
	public sbyte[] Actions = new sbyte[0];
	public Unit CloseButton;

	public ActionQueue()
	{
		CloseButton = new Unit(Strings.Close, -1, this);
	}

	/// <summary>
	/// Sizes the dialog to the current list and places the close button under it.
	/// </summary>
	public override void Initialize()
	{
		Value1 = 200;
		Value2 = 50 + Actions.Length * 14;
		Value3 = InputRouter.ViewportWidth - Value1 / 2;
		Value4 = InputRouter.ViewportHeight - Value2 / 2;
		CloseButton.Place(Value3 + Value1 / 2, Value4 + Value2 - Unit.DefaultHeight / 2 - 4, null, CloseButton.Name);
	}

	public void SetActions(sbyte[] actions)
	{
		Actions = actions;
		Initialize();
	}

	public override void OnItemChanged(int action, int index)
	{
		if (action == -1)
		{
			GameClient.ClearOverlayState();
		}
	}

	public override void HandleInput()
	{
		CloseButton.HandleInput();
		base.HandleInput();
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		FrameRenderer.DrawBorderedPanel(canvas, Value3, Value4, Value1, Value2, 0);
		for (int i = 0; i < Actions.Length; i++)
		{
			FrameRenderer.DrawTileWithShadow(canvas, (i + 1) + ". " + Actions[i], Value3 + 12, Value4 + 10 + i * 14, 0, 0);
		}
		CloseButton.Render(canvas, CloseButton.X, CloseButton.Y);
		base.Render2(canvas);
	}
}
