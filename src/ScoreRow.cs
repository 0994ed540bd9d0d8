/*
 * Shows a list of ItemSlot entries with a close button and opens a standard menu of actions for
 * the selected entry on confirm or activation. Each row draws a frame from the entry's Lifetime,
 * the target with an optional slot number, the body text, and a figure built from Left, Top and
 * Right.
 */
using UnityEngine;

public class ScoreRow : MenuPanel2
{
	private Unit closeButton;
	private sbyte rowKind;
	public static ScoreRow Instance;

	public ScoreRow(sbyte kind, ObjectList entries, string title, sbyte rowKind) : base(kind, entries, title, 200, 180)
	{
		this.rowKind = rowKind;
		// Command id 14 is the one OnItemChanged intercepts to engage the notice.
		this.closeButton = new Unit(Strings.Close, 14, this);
	}

	public override void OnConfirm()
	{
		ObjectList items = new ObjectList();
		string title = Strings.DefaultTitle;
		// With no entries, or while the client is restricted, the menu keeps the default title and
		// has no option button. The close button is always added, and the scroll-up button only
		// when unrestricted.
		if (this.Entries.CountNullSafe() > 0)
		{
			this.SelectedEntry = (ItemSlot)this.Entries.LookupAt(this.SelectedIndex);
			if (this.SelectedEntry != null && !GameClient.IsRestricted())
			{
				items.PushBack(this.OptionButtonOne);
				title = this.SelectedEntry.Target;
			}
		}
		items.PushBack(this.closeButton);
		if (!GameClient.IsRestricted())
		{
			items.PushBack(this.ScrollUpButton);
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(items, 2, title);
	}

	public override void OnSelectionActivated()
	{
		if (this.Entries.CountNullSafe() == 0)
		{
			return;
		}
		this.SelectedEntry = (ItemSlot)this.Entries.LookupAt(this.SelectedIndex);
		// An entry whose MessageId equals the player's own identifier opens no menu.
		if (this.SelectedEntry != null && this.SelectedEntry.MessageId != GameScreen.Player.Identifier)
		{
			ObjectList items = new ObjectList();
			items.PushBack(this.OptionButtonOne);
			items.PushBack(this.ScrollUpButton);
			if (items.CountNullSafe() > 0)
			{
				GameClient.DefaultMessageBox.OpenStandardMenu(items, 2, this.SelectedEntry.Target);
			}
		}
	}

	public override void OnItemChanged(int commandId, int index)
	{
		if (commandId == 14)
		{
			GameClient.MainGameScreen.Notice.Engage();
			this.ShowsIcon = true;
			return;
		}
		base.OnItemChanged(commandId, index);
	}

	public override void DrawEntryRow(CustomGuiRenderer renderer, ItemSlot slot, int x, int y, int width, int height)
	{
		if (slot != null)
		{
			string text = slot.Target;
			// A negative Slot leaves only the target. Otherwise the text becomes the target, " -
			// ", the Slot label, a space and the number.
			if (slot.Slot >= 0)
			{
				text = string.Concat(new object[]
				{
					text,
					" - ",
					Strings.Slot,
					" ",
					slot.Slot
				});
			}
			FrameRenderer.TextureFrame13.DrawFrame(slot.Lifetime, x + 25, y + 5, 0, 3, renderer);
			TextTheme.Preset06.DrawTextBlock(renderer, text, x + 30, y, 0);
			TextTheme.Preset16.DrawTextBlock(renderer, slot.Body, x + 25, y + GameClient.LineScale, 0);
			Actor3.DrawFigure(renderer, slot.Left, slot.Top, slot.Right, x + 10, y + Padding / 2 + 32, 0);
		}
	}
}
