/*
 * Builds a name field, five command buttons and a preview ship, and keeps the labels and preview
 * in step with Gender, HeadIndex and BodyIndex through UpdateLook. Presses reach OnItemChanged by
 * command number: 0 create, 1 back, 2 gender, 3 head, 4 body. UpdateSlots polls the field and
 * buttons each tick, and Render2 paints them over a black screen. Both indices are only valid for
 * the row of the current gender, so every change to Gender resets them.
 */
using System;
using UnityEngine;

/// <summary>
/// The create-character screen, opened when the server sends an empty character list. The player
/// types a name, picks a gender and a starting head and body, and Create sends -8
/// [UTF name][b gender][short head][short body].
/// </summary>
public class SceneManager : GameState
{
	/// <summary>
	/// The single instance; AutoPlayBot drops it on map entry so the next visit builds a new one.
	/// </summary>
	public static SceneManager CachedInstance;
	/// <summary>
	/// Starting part ids, one row per gender.
	/// </summary>
	public static short[][] StartHeads = new short[][] { new short[] { 0, 1, 2 }, new short[] { 3, 4, 5 } };
	public static short[][] StartBodies = new short[][] { new short[] { 6, 7, 8 }, new short[] { 9, 10, 11 } };
	public TextInputField NameField;
	public Unit CreateButton;
	public Unit BackButton;
	public Unit GenderButton;
	public Unit HeadButton;
	public Unit BodyButton;
	public ObjectList Buttons = new ObjectList();
	public RemoteShip Preview;
	public sbyte Gender;
	public int HeadIndex;
	public int BodyIndex;

	/// <summary>
	/// Creates the screen lazily, so controls are laid out the first time it is asked for after
	/// CachedInstance was cleared.
	/// </summary>
	public static SceneManager GetInstance()
	{
		if (CachedInstance == null)
		{
			CachedInstance = new SceneManager();
		}
		return CachedInstance;
	}

	public SceneManager()
	{
		NameField = new TextInputField(InputRouter.ViewportWidth - 70, InputRouter.ViewportHeight - 10, 140);
		CreateButton = new Unit(Strings.Ok, 0, this);
		BackButton = new Unit(Strings.Back, 1, this);
		GenderButton = new Unit("", 2, this);
		HeadButton = new Unit("", 3, this);
		BodyButton = new Unit("", 4, this);
		GenderButton.Place(InputRouter.ViewportWidth - 60, InputRouter.ViewportHeight + 40, null, "");
		HeadButton.Place(InputRouter.ViewportWidth, InputRouter.ViewportHeight + 40, null, "");
		BodyButton.Place(InputRouter.ViewportWidth + 60, InputRouter.ViewportHeight + 40, null, "");
		CreateButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 30, null, Strings.Ok);
		// AlignPosition's return value replaces the button created above, and that returned unit
		// is the one added to Buttons.
		BackButton = FrameRenderer.AlignPosition(BackButton, 1);
		Buttons.PushBack(GenderButton);
		Buttons.PushBack(HeadButton);
		Buttons.PushBack(BodyButton);
		Buttons.PushBack(CreateButton);
		Buttons.PushBack(BackButton);
		Preview = new RemoteShip(0, 0, "", InputRouter.ViewportWidth, InputRouter.ViewportHeight - 40);
		// Runs last so the labels and preview start at gender 0, first head and first body.
		UpdateLook();
	}

	/// <summary>
	/// Gives a ship a random starting look when randomLook is set; otherwise it keeps its own.
	/// </summary>
	public static RemoteShip PrepareShip(RemoteShip ship, bool randomLook)
	{
		if (randomLook)
		{
			// Picks the gender row; the head and body indices are then drawn within that row's own
			// length.
			int gender = TrigLookup.RandomWithSign(0, 2);
			ship.HeadId = StartHeads[gender][TrigLookup.RandomWithSign(0, StartHeads[gender].Length)];
			ship.BodyId = StartBodies[gender][TrigLookup.RandomWithSign(0, StartBodies[gender].Length)];
		}
		return ship;
	}

	private void UpdateLook()
	{
		// Labels are one-based: HeadIndex 2 shows "3", and the preview takes the third id of the
		// gender's row.
		GenderButton.Name = (Gender + 1).ToString();
		HeadButton.Name = (HeadIndex + 1).ToString();
		BodyButton.Name = (BodyIndex + 1).ToString();
		Preview.HeadId = StartHeads[Gender][HeadIndex];
		Preview.BodyId = StartBodies[Gender][BodyIndex];
	}

	public override void StartIdle()
	{
		base.StartIdle();
		NameField.SetFocus(true);
	}

	public override void EnterFromState(GameState previousState)
	{
		base.EnterFromState(previousState);
		NameField.SetFocus(true);
	}

	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case 0:
		{
			string name = NameField.GetText();
			// A blank or whitespace-only name sends nothing and only shows the prompt text.
			if (name == null || name.Trim().Length == 0)
			{
				GameClient.ShowMessage(Strings.NewCharacter);
				return;
			}
			// The trimmed name is sent, with part ids looked up from the current indices rather
			// than stored ids.
			GameActionSender.GetInstance().SendStringFour(name.Trim(), Gender, StartHeads[Gender][HeadIndex], StartBodies[Gender][BodyIndex]);
			break;
		}
		case 1:
			if (nextState != null)
			{
				nextState.StartIdle();
			}
			break;
		case 2:
			// Toggles between 0 and 1. The indices return to 0 so they stay within the new
			// gender's rows.
			Gender = (sbyte)(1 - Gender);
			HeadIndex = 0;
			BodyIndex = 0;
			UpdateLook();
			break;
		case 3:
			// Wraps around: with three heads, index 2 steps to 0.
			HeadIndex = (HeadIndex + 1) % StartHeads[Gender].Length;
			UpdateLook();
			break;
		case 4:
			BodyIndex = (BodyIndex + 1) % StartBodies[Gender].Length;
			UpdateLook();
			break;
		}
	}

	/// <summary>
	/// Typed keys go to the name field; enter or fire creates the character.
	/// </summary>
	public override void OnTickB(int keyCode)
	{
		if (keyCode == -5 || keyCode == 10 || keyCode == 13)
		{
			OnItemChanged(0, 0);
			return;
		}
		NameField.HandleKeyEvent(keyCode);
	}

	public override void Initialize()
	{
		NameField.UpdateFrameAlt();
	}

	public override void UpdateSlots()
	{
		// Pressing inside the field's box gives it focus again, for example after a button took a
		// click.
		if (GameClient.IsMouseDownInArea(NameField.Left, NameField.Top, NameField.Width, NameField.Height))
		{
			NameField.SetFocus(true);
		}
		for (int i = 0; i < Buttons.CountNullSafe(); i++)
		{
			((Unit)Buttons.LookupAt(i)).HandleInput();
		}
		base.UpdateSlots();
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		canvas.SetColorFromInt(0);
		// The colour 0 fills the whole scaled screen, hiding any earlier frame.
		canvas.DrawRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
		FrameRenderer.DrawTileWithShadow(canvas, Strings.NewCharacter, InputRouter.ViewportWidth, NameField.Top - 16, 2, 0);
		NameField.DrawTextPlain(canvas);
		Preview.DrawFrame(canvas, Preview.PositionX, Preview.PositionY, Preview.Direction, Preview.Frame);
		for (int i = 0; i < Buttons.CountNullSafe(); i++)
		{
			Unit button = (Unit)Buttons.LookupAt(i);
			button.Render(canvas, button.X, button.Y);
		}
		base.Render2(canvas);
	}
}
