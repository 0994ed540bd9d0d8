public partial class SpriteWorld
{
	private ObjectList particles = new ObjectList();
	private ObjectList Decor = new ObjectList();
	public SpriteWorld(sbyte mode, sbyte intensity)
	{
		// Mode 4 only loads the two sea layers and returns early, so Mode keeps its default, the
		// particle list is not cleared and no particles are created.
		if (mode == 4)
		{
			if (AutoPlayBot.PreferredMode == 1)
			{
				primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/sea1fly.png"), 24, 24);
				secondaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/sea2fly.png"), 24, 24);
			}
			else
			{
				primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/sea1.png"), 24, 24);
				secondaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/sea2.png"), 24, 24);
			}
			CellSize = 3;
			return;
		}
		this.Mode = mode;
		particles.DropAll();
		// num is the screen area, in scaled pixels squared, given to each particle: 8000 by
		// default, less (so denser) for modes 1, 6, 3 and 8.
		int num = 8000;
		Level = 5;
		// Level becomes 6 for intensity 3 and above and stays 5 otherwise.
		if (intensity >= 3)
		{
			Level = 6;
		}
		switch (mode)
		{
		case 1:
		case 6:
			num = 3000;
			break;
		case 3:
			num = 2000;
			break;
		case 8:
			num = 1500;
			break;
		}
		// Particle count is screen area divided by area per particle; for example an 800 by 480
		// screen in mode 0 gives 384000 / 8000 = 48, which intensity 0 cuts to 12 and intensity 4
		// doubles to 96.
		int num2 = InputRouter.ScaledWidth * InputRouter.ScaledHeight / num;
		if (intensity == 0)
		{
			num2 /= 4;
		}
		if (intensity == 1)
		{
			num2 /= 2;
		}
		if (intensity == 3)
		{
			num2 = num2 * 3 / 2;
		}
		if (intensity == 4)
		{
			num2 *= 2;
		}
		// Integer division can reach zero on small screens or low intensity, so at least one
		// particle is always made for the modes that spawn.
		if (num2 <= 0)
		{
			num2 = 1;
		}
		// Runs before any particle is built, since every loop below copies Elevation and some copy
		// DriftSpeed into the new particle.
		ResetSpawnParameters();
		switch (mode)
		{
		// Modes with no case here, besides 4, get no tile sheet and no particles.
		default:
			return;
		case 0:
			margin = 30;
			primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/leaf.png"), 11, 11);
			for (int m = 0; m < num2; m++)
			{
				// Start positions scatter by a signed random offset within one screen width and
				// height around the scroll origin, shifted right and up by margin.
				SpriteObject o = new SpriteObject()
				{
					X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth),
					Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight),
					VelocityX = Elevation,
					VelocityY = DriftSpeed
				};
				InitializeEntity(o);
				particles.PushBack(o);
			}
			return;
		case 1:
			margin = 30;
			primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/snow.png"), 7, 7);
			for (int k = 0; k < num2; k++)
			{
				SpriteObject o2 = new SpriteObject()
				{
					X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth),
					Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight),
					VelocityX = Elevation,
					FrameCount = primaryLayer.Columns
				};
				InitializeEntity(o2);
				particles.PushBack(o2);
			}
			return;
		case 2:
		case 5:
		case 6:
		case 7:
			margin = 30;
			switch (mode)
			{
			case 2:
				primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/flower.png"), 9, 10);
				break;
			case 5:
				primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/flowermai.png"), 9, 10);
				break;
			case 7:
				primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/flowerdao.png"), 9, 10);
				break;
			default:
				primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/flowerphao.png"), 7, 7);
				break;
			}
			for (int j = 0; j < num2; j++)
			{
				SpriteObject o3 = new SpriteObject()
				{
					X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth),
					Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight),
					VelocityX = Elevation,
					VelocityY = DriftSpeed,
					FrameCount = primaryLayer.Columns
				};
				InitializeEntity(o3);
				particles.PushBack(o3);
			}
			return;
		case 3:
		case 8:
			margin = 10;
			primaryLayer = new TileSheet(LoadedImage.LoadImageFromText("/bg/rain.png"), 12, 7);
			for (int i = 0; i < num2; i++)
			{
				SpriteObject o4 = new SpriteObject
				{
					X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth),
					Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight),
					VelocityX = Elevation
				};
				InitializeEntity(o4);
				particles.PushBack(o4);
			}
			break;
		}
	}

	public void UpdateParticlesAndTiles()
	{
		// The count is read again on each pass, and i is stepped back after an unlink so the item
		// that moves into slot i is not skipped.
		for (int i = 0; i < particles.CountNullSafe(); i++)
		{
			SpriteObject o = (SpriteObject)particles.LookupAt(i);
			o.Age++;
			if (o.Age >= o.MaxAge)
			{
				particles.UnlinkItem(o);
				i--;
			}
		}
		// The tile scan below runs only on frames divisible by 5; aging above runs every call.
		if (GameClient.FrameCounter % 5 != 0)
		{
			return;
		}
		// Start one tile before the first visible column and row, clamped at 0.
		int num = GameState.ScrollOrigin.X / TileMap.TileSize - 1;
		int num2 = GameState.ScrollOrigin.Y / TileMap.TileSize - 1;
		if (num < 0)
		{
			num = 0;
		}
		if (num2 < 0)
		{
			num2 = 0;
		}
		// Span the visible columns and rows plus two tiles, clamped to the map's cell count so the
		// flat index stays in range.
		int num3 = num + GameClient.Map.VisibleColumns + 2;
		int num4 = num2 + GameClient.Map.VisibleRows + 2;
		if (num3 > GameClient.Map.CellColumns)
		{
			num3 = GameClient.Map.CellColumns;
		}
		if (num4 > GameClient.Map.CellRows)
		{
			num4 = GameClient.Map.CellRows;
		}
		for (int j = num; j < num3; j++)
		{
			for (int k = num2; k < num4; k++)
			{
				// CellWalkFlags is row-major (row times CellColumns plus column); only cells
				// flagged 2 can spawn, and only when the random draw is 0.
				if (GameClient.Map.CellWalkFlags[k * GameClient.Map.CellColumns + j] == 2 && TrigLookup.RandomWithSign(20) == 0)
				{
					SpawnLongLivedEntity(j * TileMap.TileSize, k * TileMap.TileSize);
				}
			}
		}
	}

	public void WrapParticles()
	{
		switch (Mode)
		{
		default:
			return;
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
			for (int j = 0; j < particles.CountNullSafe(); j++)
			{
				SpriteObject sprite = (SpriteObject)particles.LookupAt(j);
				// A particle past the left edge or below the bottom, each by more than margin, is
				// handed to PlaceEntity and the returned object replaces the local reference.
				if (sprite.X < GameState.ScrollOrigin.X - margin || sprite.Y > GameState.ScrollOrigin.Y + InputRouter.ScaledHeight + margin)
				{
					sprite = PlaceEntity(sprite);
				}
				// Past the right edge by more than twice margin, it is moved left by a screen
				// width plus margin.
				if (sprite.X > GameState.ScrollOrigin.X + InputRouter.ScaledWidth + margin * 2)
				{
					sprite.X -= InputRouter.ScaledWidth + margin;
				}
			}
			break;
		case 3:
		case 8:
			for (int i = 0; i < particles.CountNullSafe(); i++)
			{
				SpriteObject sprite2 = (SpriteObject)particles.LookupAt(i);
				// Rain particles are only wrapped while Phase is 0; others keep their position
				// here.
				if (sprite2.Phase == 0)
				{
					if (sprite2.X < GameState.ScrollOrigin.X - margin || sprite2.Y > GameState.ScrollOrigin.Y + InputRouter.ScaledHeight + margin)
					{
						sprite2 = PlaceEntity(sprite2);
					}
					if (sprite2.X > GameState.ScrollOrigin.X + InputRouter.ScaledWidth + margin * 2)
					{
						sprite2.X -= InputRouter.ScaledWidth + margin;
					}
				}
			}
			break;
		}
	}
}
