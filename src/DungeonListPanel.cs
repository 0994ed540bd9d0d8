/// <summary>
/// Replaces the panel's children with an enter command and a leave command, laid out mirrored. Each
/// entry row is drawn as a sprite, an optional tile chosen by Lifetime, a label and the name of its
/// level's map. The first command sends menu choice 1; the second sends choice 2 and sets the main
/// screen idle.
/// </summary>
public class DungeonListPanel : MenuPanel2
{
	
		public DungeonListPanel(sbyte layoutKind, ObjectList items, string title) : base (layoutKind, items, title, 
				180, 	
				180)
		{
			primaryCommand = new Unit(Strings.EnterDungeonLabel, 0, this);
			secondaryCommand = new Unit(Strings.LeaveButtonLabel, 1, this);
			// Dropping all children first leaves only the two commands pushed below, in push
			// order.
			Children.DropAll();
			if (UseHighlight)
			{
				primaryCommand.Name = Strings.EnterNowLabel;
			}
			RightOrnament = null;
			Children.PushBack(primaryCommand);
			Children.PushBack(secondaryCommand);
			ArrangeItemsMirrored(0, Children);
		}

	public override void DrawEntryRow(CustomGuiRenderer renderer, ItemSlot slot, int x, int y, int width, int height)
	{
		string label = slot.Target;
		if (slot.Slot >= 0)
		{
			// A Target of "Cave" with Slot 3 gives "Cave - 3"; a negative Slot shows the target
			// alone.
			label = label + " - " + slot.Slot;
		}
		renderer.DrawSpriteScaled(FrameRenderer.FillSprite12, x + 8, y + 6, 3);
		// Lifetime 1 and 2 each draw a different tile over the fill sprite at the same spot; any
		// other value draws no tile.
		if (slot.Lifetime == 1)
		{
			FrameRenderer.TextureFrame09.DrawTile(2, x + 8, y + 6, 0, 3, renderer);
		}
		if (slot.Lifetime == 2)
		{
			FrameRenderer.TextureFrame09.DrawTile(1, x + 8, y + 6, 0, 3, renderer);
		}
		FrameRenderer.DrawDoubleTile(renderer, label, x + 20, y, 0, 0, 7);
		TextTheme.Preset16.DrawTextBlock(renderer, TileMap.GetMapNameOrEmpty(slot.Level), x + Spacing, y + 17, 0);
	}

	public override void OnItemChanged(int itemId, int index)
	{
		switch (itemId)
		{
			case 0:
				GameActionSender.GetInstance().SendMenuChoice(1);
				return;
			case 1:
				GameActionSender.GetInstance().SendMenuChoice(2);
				GameClient.MainGameScreen.StartIdle();
				return;
			default:
				base.OnItemChanged(itemId, index);
				return;
		}
	}
	
	private Unit primaryCommand;
	
	private Unit secondaryCommand;
	
	public static ObjectList DungeonTexture = new ObjectList("ListDungeon.vecDungeon");
	
	public static DungeonListPanel Instance;
	
	public static bool UseHighlight = false;
}
