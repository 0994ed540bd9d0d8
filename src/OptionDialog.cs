using System;

/// <summary>
/// A dialog with a heading, a text, a list of options (each an Actor2 with a name and a count) and
/// a row of command buttons. Pressing an option selects it; the selection is kept in Selected so
/// that the confirm command can send its id.
/// </summary>
public class OptionDialog : HookableComponent
{
	public static Actor2 Selected;
	/// <summary>
	/// The potion whose use opened the current choice, if any.
	/// </summary>
	public static PotionItem PendingItem;
	public string Heading = "";
	public string Text = "";
	public Actor2[] Options = new Actor2[0];
	public short FightId = -1;
	public Actor Viewer;
	public ObjectList Commands = new ObjectList();
	public int RowHeight = 16;

	public OptionDialog()
	{
		Value1 = 220;
		Value2 = 150;
		Value3 = InputRouter.ViewportWidth - Value1 / 2;
		Value4 = InputRouter.ViewportHeight - Value2 / 2;
	}

	/// <summary>
	/// Value7 holds the dialog type.
	/// </summary>
	public void Setup(sbyte type, string heading, string text, Actor2[] options, short fightId)
	{
		Value7 = type;
		Heading = heading;
		Text = text;
		Options = options;
		FightId = fightId;
		Selected = null;
		if (Commands.CountNullSafe() == 0)
		{
			Commands.PushBack(new Unit(Strings.Ok, 1, this));
			Commands.PushBack(new Unit(Strings.Close, -1, this));
		}
		LayoutCommands();
	}

	public void SetupForActor(sbyte type, string heading, string text, Actor2[] options, short fightId, Actor viewer)
	{
		Viewer = viewer;
		Setup(type, heading, text, options, fightId);
	}

	/// <summary>
	/// A plain confirm prompt with no options.
	/// </summary>
	public void SetContent(int type, string heading, string text, string confirmText, int fightId)
	{
		Commands = new ObjectList();
		Commands.PushBack(new Unit(confirmText, 1, this));
		Commands.PushBack(new Unit(Strings.Close, -1, this));
		Setup((sbyte)type, heading, text, new Actor2[0], (short)fightId);
	}

	public void SetCommands(ObjectList commands)
	{
		Commands = commands;
		LayoutCommands();
	}

	private void LayoutCommands()
	{
		int count = Commands.CountNullSafe();
		for (int i = 0; i < count; i++)
		{
			Unit unit = (Unit)Commands.LookupAt(i);
			unit.Place(Value3 + (i + 1) * Value1 / (count + 1), Value4 + Value2 - Unit.DefaultHeight / 2 - 4, null, unit.Name);
		}
	}

	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case -1:
			GameClient.ClearOverlayState();
			break;
		case 1:
			if (Selected != null)
			{
				GameActionSender.GetInstance().SendShortOnlyC(Selected.Identifier);
			}
			GameClient.ClearOverlayState();
			break;
		}
	}

	public override void HandleInput()
	{
		int top = Value4 + 36;
		for (int i = 0; i < Options.Length; i++)
		{
			if (GameClient.IsMouseDownInArea(Value3 + 8, top + i * RowHeight, Value1 - 16, RowHeight))
			{
				Selected = Options[i];
			}
		}
		for (int i = 0; i < Commands.CountNullSafe(); i++)
		{
			((Unit)Commands.LookupAt(i)).HandleInput();
		}
		base.HandleInput();
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		FrameRenderer.DrawBorderedPanel(canvas, Value3, Value4, Value1, Value2, 0);
		FrameRenderer.DrawTileWithShadow(canvas, Heading, Value3 + Value1 / 2, Value4 + 6, 2, 0);
		FrameRenderer.DrawTileWithShadow(canvas, Text, Value3 + Value1 / 2, Value4 + 20, 2, 1);
		int top = Value4 + 36;
		for (int i = 0; i < Options.Length; i++)
		{
			if (Options[i] == Selected)
			{
				canvas.SetColorFromInt(16777215);
				canvas.DrawBoxOutline(Value3 + 8, top + i * RowHeight, Value1 - 16, RowHeight);
			}
			FrameRenderer.DrawTileWithShadow(canvas, Options[i].Name + " " + Options[i].Lives, Value3 + 12, top + i * RowHeight + 2, 0, 0);
		}
		for (int i = 0; i < Commands.CountNullSafe(); i++)
		{
			Unit unit = (Unit)Commands.LookupAt(i);
			unit.Render(canvas, unit.X, unit.Y);
		}
		base.Render2(canvas);
	}
}
