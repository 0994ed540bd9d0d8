/// <summary>
/// A terrain item that draws its image with a variant set in the constructor, and offers a help
/// button or a buy button depending on its price and required level.
/// </summary>
public class TerrainTile : GameItem
{
	public override void DrawOverlay(CustomGuiRenderer renderer, int x, int y, int width)
	{
		TileImageId = ImageId;
		// An ImageId of -1 is drawn as image 0.
		if (ImageId == -1)
		{
			TileImageId = 0;
		}
		Actor3.DrawTerrainImage(renderer, TileImageId, variant, x, y, 2);
	}

		public TerrainTile(short itemId, short imageId, string itemName, sbyte kind)
		{
			this.ItemId2 = itemId;
			ImageId = imageId;
			this.Kind = kind;
			this.ItemName = itemName;
			DisplayName = itemName;
			if (kind == 103)
			{
				variant = 5;
				return;
			}
			variant = 0;
		}

	public override ObjectList CreateCopiedList(sbyte mode)
	{
		ObjectList list = new ObjectList();
		// Only items whose Price and RequiredLevel are both zero get the help button; all others
		// get the buy button.
		if (Price == 0 && RequiredLevel == 0)
		{
			list.PushBack(ShopTab.HelpButton);
		}
		else
		{
			list.PushBack(ShopTab.BuyButton);
		}
		return list;
	}
	
	private sbyte variant;
}
