/// <summary>
/// A text panel the server opens (command 15) and fills: command 16 sets its first text and
/// command 17 its second. It closes back to the screen it was opened over.
/// </summary>
public class ChatPanel : GameState
{
	public static ChatPanel Instance;
	public string FirstText = "";
	public string SecondText = "";
	public Unit CloseButton;

	public ChatPanel()
	{
		CloseButton = new Unit(Strings.Close, -1, this);
		CloseButton = FrameRenderer.AlignPosition(CloseButton, 2);
		RightOrnament = CloseButton;
	}

	public void UpdateEntry(int command, string text)
	{
		if (command == 16)
		{
			FirstText = text;
		}
		else
		{
			SecondText = text;
		}
	}

	public override void OnItemChanged(int action, int index)
	{
		if (action == -1 && nextState != null)
		{
			nextState.EnterIdleFromState(nextState.nextState);
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		int width = 240;
		int height = 120;
		int left = InputRouter.ViewportWidth - width / 2;
		int top = InputRouter.ViewportHeight - height / 2;
		FrameRenderer.DrawBorderedPanel(canvas, left, top, width, height, 0);
		FrameRenderer.DrawTileWithShadow(canvas, FirstText, InputRouter.ViewportWidth, top + 12, 2, 0);
		FrameRenderer.DrawTileWithShadow(canvas, SecondText, InputRouter.ViewportWidth, top + 40, 2, 1);
		base.Render2(canvas);
	}
}
