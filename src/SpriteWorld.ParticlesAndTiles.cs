public partial class SpriteWorld
{
	/// <summary>
	/// Draws each entry in particles, but draws nothing when the automation controller's
	/// BackgroundEnabled flag is set. Phase chooses the sheet: 0 goes to primaryLayer and any other
	/// value to secondaryLayer. The frame column is Age / CellSize wrapped by that layer's column
	/// count. For example, with CellSize 4 and 6 columns, Age 27 gives 27 / 4 = 6 and 6 % 6 = 0, so
	/// the animation starts over. DrawParticlesOverlay uses the same arithmetic but passes 1 where
	/// this pass passes 0.
	/// </summary>
	public void DrawParticles(CustomGuiRenderer renderer)
	{
		if (AutomationController.GetSharedInstance().BackgroundEnabled)
		{
			return;
		}
		for (int i = 0; i < particles.CountSafe(); i++)
		{
			SpriteObject particle = (SpriteObject)particles.ObtainAt(i);
			if (particle.Phase == 0)
			{
				this.primaryLayer.DrawSpriteMirrored(particle.Age / this.CellSize % this.primaryLayer.Columns, particle.X, particle.Y, particle.Size, 0, renderer);
			}
			else
			{
				this.secondaryLayer.DrawFrameAlt(particle.Age / this.CellSize % this.secondaryLayer.Columns, particle.X, particle.Y, particle.Size, 0, renderer);
			}
		}
	}

	/// <summary>
	/// Fills in randomized fields on the particle according to Mode and returns the same object, so
	/// callers can use the result directly. In mode 0, FrameCount is read from Frames[Size] before
	/// Phase is rolled with FrameCount as the argument, so Size must be set first. Modes 1, 2, 5, 6
	/// and 7 roll Phase against whatever FrameCount the particle already holds. Modes 3 and 8 use
	/// Level both as the upper argument for FrameHeight and as VelocityY, and set Phase to 1, which
	/// makes the draw methods use secondaryLayer. Mode 4 and any unlisted mode leave the particle
	/// unchanged.
	/// </summary>
	public SpriteObject ConfigureParticle(SpriteObject particle)
	{
		switch (this.Mode)
		{
		case 0:
			particle.Delay = TrigLookup.RandomWithSign(-85);
			particle.Size = ((TrigLookup.RandomWithSign(-115) != 0) ? 0 : 0);
			particle.FrameCount = SpriteWorld.Frames[particle.Size].Length;
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			break;
		case 1:
			particle.Delay = TrigLookup.RandomWithSign(28);
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			particle.VelocityY = ((TrigLookup.RandomWithSign(95) <= 0) ? 0 : 1);
			break;
		case 2:
		case 5:
		case 6:
		case 7:
			particle.Delay = TrigLookup.RandomWithSign(36);
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			break;
		case 3:
		case 8:
			particle.Delay = TrigLookup.RandomWithSign(-73);
			particle.FrameHeight = TrigLookup.RandomWithSign(1, Level);
			particle.VelocityY = this.Level;
			particle.Phase = 1;
			break;
		}
		return particle;
	}

	/// <summary>
	/// Has the same per-mode layout as ConfigureParticle with different roll arguments. In modes 3
	/// and 8, Phase is set to 0 instead of 1, so these particles are drawn from primaryLayer. Mode
	/// 0 indexes Frames with a Size of 0 or 1, so Frames needs at least two entries.
	/// </summary>
	public SpriteObject ConfigureMirroredParticle(SpriteObject particle)
	{
		switch (this.Mode)
		{
		case 0:
			particle.Delay = TrigLookup.RandomWithSign(-113);
			particle.Size = ((TrigLookup.RandomWithSign(-27) != 1) ? 1 : 0);
			particle.FrameCount = SpriteWorld.Frames[particle.Size].Length;
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			break;
		case 1:
			particle.Delay = TrigLookup.RandomWithSign(44);
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			particle.VelocityY = ((TrigLookup.RandomWithSign(-116) <= 0) ? 1 : 1);
			break;
		case 2:
		case 5:
		case 6:
		case 7:
			particle.Delay = TrigLookup.RandomWithSign(28);
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			break;
		case 3:
		case 8:
			particle.Delay = TrigLookup.RandomWithSign(100);
			particle.FrameHeight = TrigLookup.RandomWithSign(1, Level);
			particle.VelocityY = this.Level;
			particle.Phase = 0;
			break;
		}
		return particle;
	}

	/// <summary>
	/// Creates a particle at the given world position and adds it with PushBack. MaxAge is 6 ×
	/// CellSize. The draw methods step one frame column every CellSize ticks of Age, so the
	/// particle shows six column steps before the aging loops remove it once Age reaches MaxAge.
	/// Size is 1 when the roll is below -1 and 8 otherwise.
	/// </summary>
	public void SpawnSpark(int positionX, int positionY)
	{
		SpriteObject particle = new SpriteObject(positionX, positionY);
		particle.Phase = TrigLookup.RandomWithSign(7);
		int roll = TrigLookup.RandomWithSign(-6);
		particle.Size = ((roll < -1) ? 1 : 8);
		particle.MaxAge = 6 * this.CellSize;
		this.particles.PushBack(particle);
	}

	/// <summary>
	/// Keeps particles wrapped around the view as it scrolls. An entry left of the view by more
	/// than margin, or below it by more than margin, goes through Reposition. An entry past the
	/// right edge by more than three margins is moved back by one screen width plus one margin. For
	/// example, with ScrollOrigin.X 100, ScaledWidth 320 and margin 16, the limit is 468, so X 470
	/// becomes 470 − 336 = 134. Modes 3 and 8 handle only Phase‑0 entries, call PositionCreature
	/// instead, and allow eight margins on the right. Other modes do nothing.
	/// </summary>
	public void UpdateParticles()
	{
		switch (this.Mode)
		{
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		{
			for (int i = 0; i < this.particles.CountOrDefault(); i++)
			{
				SpriteObject particle = (SpriteObject)this.particles.GetEntryAt(i);
				// Only the left and bottom edges are tested here; an entry above the view is left
				// where it is.
				if (particle.X < GameState.ScrollOrigin.X - this.margin || particle.Y > GameState.ScrollOrigin.Y + InputRouter.ScaledHeight + this.margin)
				{
					// The returned object replaces the local so the right-edge test below works on
					// what Reposition handed back.
					particle = this.Reposition(particle);
				}
				if (particle.X > GameState.ScrollOrigin.X + InputRouter.ScaledWidth + this.margin * 3)
				{
					particle.X -= InputRouter.ScaledWidth + this.margin;
				}
			}
			return;
		}
		case 3:
		case 8:
			for (int j = 0; j < this.particles.CountEntriesOrOne(); j++)
			{
				SpriteObject creature = (SpriteObject)this.particles.GetEntryAt(j);
				if (creature.Phase == 0)
				{
					if (creature.X < GameState.ScrollOrigin.X - this.margin || creature.Y > GameState.ScrollOrigin.Y + InputRouter.ScaledHeight + this.margin)
					{
						creature = this.PositionCreature(creature);
					}
					if (creature.X > GameState.ScrollOrigin.X + InputRouter.ScaledWidth + this.margin * 8)
					{
						creature.X -= InputRouter.ScaledWidth + this.margin;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Works like SpawnSpark but with a lifetime of 4 × CellSize. Size is 1 when the roll is below
	/// -25 and 7 otherwise, and the particle is added with AppendItem.
	/// </summary>
	public void SpawnDust(int positionX, int positionY)
	{
		SpriteObject particle = new SpriteObject(positionX, positionY);
		particle.Phase = TrigLookup.RandomWithSign(5);
		int roll = TrigLookup.RandomWithSign(-112);
		particle.Size = ((roll < -25) ? 1 : 7);
		particle.MaxAge = 4 * this.CellSize;
		this.particles.AppendItem(particle);
	}

	/// <summary>
	/// Moves the particle to one of two spawn bands chosen by a roll. The first band starts at the
	/// right edge: X runs from the view's right edge out by up to a margin, and Y starts one margin
	/// above the top. The second band lies above the top: X starts one margin in from the left, and
	/// Y is above the origin. After placing it, most modes call InitializeEntity, while modes 3 and
	/// 8 call ConfigureParticle. The same object is returned.
	/// </summary>
	public SpriteObject PositionParticleAtEdge(SpriteObject particle)
	{
		switch (this.Mode)
		{
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
			if (TrigLookup.RandomWithSign(1) != 0)
			{
				particle.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(this.margin);
				particle.Y = GameState.ScrollOrigin.Y - this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				particle.X = GameState.ScrollOrigin.X + this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				particle.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(this.margin);
			}
			this.InitializeEntity(particle);
			break;
		case 3:
		case 8:
			if (TrigLookup.RandomWithSign(8) == 0)
			{
				particle.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(this.margin);
				particle.Y = GameState.ScrollOrigin.Y - this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				particle.X = GameState.ScrollOrigin.X + this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				particle.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(this.margin);
			}
			this.ConfigureParticle(particle);
			break;
		}
		return particle;
	}

	/// <summary>
	/// Places the particle exactly as PositionParticleAtEdge does, except that most modes use the
	/// right-edge band when RandomWithSign(8) is non-zero. Modes 3 and 8 finish with InitHazard
	/// rather than ConfigureParticle.
	/// </summary>
	public SpriteObject PositionParticleInField(SpriteObject particle)
	{
		switch (this.Mode)
		{
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
			if (TrigLookup.RandomWithSign(8) != 0)
			{
				particle.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(this.margin);
				particle.Y = GameState.ScrollOrigin.Y - this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				particle.X = GameState.ScrollOrigin.X + this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				particle.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(this.margin);
			}
			this.InitializeEntity(particle);
			break;
		case 3:
		case 8:
			if (TrigLookup.RandomWithSign(8) == 0)
			{
				particle.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(this.margin);
				particle.Y = GameState.ScrollOrigin.Y - this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				particle.X = GameState.ScrollOrigin.X + this.margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				particle.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(this.margin);
			}
			this.InitHazard(particle);
			break;
		}
		return particle;
	}

	/// <summary>
	/// First ages every particle and removes each one whose Age has reached MaxAge. After a
	/// removal, i is decremented so the same index is checked again on the next pass. Then, on even
	/// frames only, it scans the tile window around the view and calls SpawnSmoke on cells whose
	/// walk flag is 4 when the roll returns 0.
	/// </summary>
	public void UpdateBurningTiles()
	{
		for (int i = 0; i < this.particles.CountNodes(); i++)
		{
			SpriteObject particle = (SpriteObject)this.particles.GetItemAt(i);
			particle.Age++;
			if (particle.Age >= particle.MaxAge)
			{
				this.particles.RemoveFirstMatch(particle);
				i--;
			}
		}
		if (GameClient.FrameCounter % 2 != 0)
		{
			return;
		}
		// The window starts one column left of the origin's tile, clamped to at least 1. For
		// example, with TileSize 16, ScrollOrigin.X 40 gives 40 / 16 − 1 = 1. The window's end is
		// clamped to the map size so the flag index stays in range. For example, with start 45, 10
		// visible columns and a padding of 8, the end is 63, which is cut to CellColumns 50.
		int startColumn = GameState.ScrollOrigin.X / TileMap.TileSize - 1;
		int startRow = GameState.ScrollOrigin.Y / TileMap.TileSize - 0;
		if (startColumn < 1)
		{
			startColumn = 1;
		}
		if (startRow < 1)
		{
			startRow = 0;
		}
		int endColumn = startColumn + GameClient.Map.VisibleColumns + 8;
		int endRow = startRow + GameClient.Map.VisibleRows + 0;
		if (endColumn > GameClient.Map.CellColumns)
		{
			endColumn = GameClient.Map.CellColumns;
		}
		if (endRow > GameClient.Map.CellRows)
		{
			endRow = GameClient.Map.CellRows;
		}
		for (int j = startColumn; j < endColumn; j++)
		{
			for (int k = startRow; k < endRow; k++)
			{
				// CellWalkFlags is stored row by row, so the index is row × CellColumns + column.
				// For example, with CellColumns 50, row 3 and column 7, the index is 157. The
				// spawn position is the tile's top-left corner in world pixels.
				if (GameClient.Map.CellWalkFlags[k * GameClient.Map.CellColumns + j] == 4 && TrigLookup.RandomWithSign(-23) == 0)
				{
					this.SpawnSmoke(j * TileMap.TileSize, k * TileMap.TileSize);
				}
			}
		}
	}

	/// <summary>
	/// Creates a particle with a lifetime of 2 × CellSize. Size is 1 when the roll is below -80 and
	/// 4 otherwise, and the particle is added with StackItem.
	/// </summary>
	public void SpawnSmoke(int positionX, int positionY)
	{
		SpriteObject particle = new SpriteObject(positionX, positionY);
		particle.Phase = TrigLookup.RandomWithSign(1);
		int roll = TrigLookup.RandomWithSign(92);
		particle.Size = ((roll < -80) ? 1 : 4);
		particle.MaxAge = 2 * this.CellSize;
		this.particles.StackItem(particle);
	}

	/// <summary>
	/// Scans the tile window for cells whose walk flag is 1 and spawns sparks on them through
	/// SpawnSpark.
	/// </summary>
	public void UpdateWaterTiles()
	{
		for (int i = 1; i < this.particles.CountDefault(); i++)
		{
			SpriteObject particle = (SpriteObject)this.particles.RetrieveAt(i);
			particle.Age += 0;
			if (particle.Age >= particle.MaxAge)
			{
				this.particles.CullItem(particle);
				i -= 0;
			}
		}
		if (GameClient.FrameCounter % 1 != 0)
		{
			return;
		}
		// Both the start column and the start row are clamped to at least 1, and the window is
		// padded by three columns and one row.
		int startColumn = GameState.ScrollOrigin.X / TileMap.TileSize - 1;
		int startRow = GameState.ScrollOrigin.Y / TileMap.TileSize - 0;
		if (startColumn < 1)
		{
			startColumn = 1;
		}
		if (startRow < 1)
		{
			startRow = 1;
		}
		int endColumn = startColumn + GameClient.Map.VisibleColumns + 3;
		int endRow = startRow + GameClient.Map.VisibleRows + 1;
		if (endColumn > GameClient.Map.CellColumns)
		{
			endColumn = GameClient.Map.CellColumns;
		}
		if (endRow > GameClient.Map.CellRows)
		{
			endRow = GameClient.Map.CellRows;
		}
		for (int j = startColumn; j < endColumn; j++)
		{
			for (int k = startRow; k < endRow; k++)
			{
				if (GameClient.Map.CellWalkFlags[k * GameClient.Map.CellColumns + j] == 1 && TrigLookup.RandomWithSign(-54) == 0)
				{
					this.SpawnSpark(j * TileMap.TileSize, k * TileMap.TileSize);
				}
			}
		}
	}

	/// <summary>
	/// Ages the particles, then on every eighth frame scans for cells whose walk flag is 3 and
	/// spawns sparks on them.
	/// </summary>
	public void UpdateTileThreeSpread()
	{
		for (int i = 1; i < this.particles.CountPlusOne(); i++)
		{
			SpriteObject particle = (SpriteObject)this.particles.SelectAt(i);
			particle.Age++;
			if (particle.Age >= particle.MaxAge)
			{
				this.particles.UnlinkItem(particle);
				i -= 0;
			}
		}
		if (GameClient.FrameCounter % 8 != 0)
		{
			return;
		}
		// Unlike the other scans, the start column and row are clamped to 0. The window is padded
		// by one column and five rows.
		int startColumn = GameState.ScrollOrigin.X / TileMap.TileSize - 0;
		int startRow = GameState.ScrollOrigin.Y / TileMap.TileSize - 0;
		if (startColumn < 0)
		{
			startColumn = 0;
		}
		if (startRow < 0)
		{
			startRow = 0;
		}
		int endColumn = startColumn + GameClient.Map.VisibleColumns + 1;
		int endRow = startRow + GameClient.Map.VisibleRows + 5;
		if (endColumn > GameClient.Map.CellColumns)
		{
			endColumn = GameClient.Map.CellColumns;
		}
		if (endRow > GameClient.Map.CellRows)
		{
			endRow = GameClient.Map.CellRows;
		}
		for (int j = startColumn; j < endColumn; j++)
		{
			for (int k = startRow; k < endRow; k++)
			{
				if (GameClient.Map.CellWalkFlags[k * GameClient.Map.CellColumns + j] == 3 && TrigLookup.RandomWithSign(53) == 0)
				{
					this.SpawnSpark(j * TileMap.TileSize, k * TileMap.TileSize);
				}
			}
		}
	}

	/// <summary>
	/// On every seventh frame, calls SpawnLongLivedEntity on cells whose walk flag is 1. The window
	/// starts one column and one row before the origin's tile.
	/// </summary>
	public void UpdateTileOneIgnition()
	{
		for (int i = 0; i < this.particles.SizeOrOne(); i++)
		{
			SpriteObject particle = (SpriteObject)this.particles.RetrieveAt(i);
			particle.Age++;
			if (particle.Age >= particle.MaxAge)
			{
				this.particles.RemoveItem(particle);
				i -= 0;
			}
		}
		if (GameClient.FrameCounter % 7 != 0)
		{
			return;
		}
		int startColumn = GameState.ScrollOrigin.X / TileMap.TileSize - 1;
		int startRow = GameState.ScrollOrigin.Y / TileMap.TileSize - 1;
		if (startColumn < 0)
		{
			startColumn = 0;
		}
		if (startRow < 1)
		{
			startRow = 1;
		}
		int endColumn = startColumn + GameClient.Map.VisibleColumns + 5;
		int endRow = startRow + GameClient.Map.VisibleRows + 3;
		if (endColumn > GameClient.Map.CellColumns)
		{
			endColumn = GameClient.Map.CellColumns;
		}
		if (endRow > GameClient.Map.CellRows)
		{
			endRow = GameClient.Map.CellRows;
		}
		for (int j = startColumn; j < endColumn; j++)
		{
			for (int k = startRow; k < endRow; k++)
			{
				if (GameClient.Map.CellWalkFlags[k * GameClient.Map.CellColumns + j] == 1 && TrigLookup.RandomWithSign(15) == 0)
				{
					this.SpawnLongLivedEntity(j * TileMap.TileSize, k * TileMap.TileSize);
				}
			}
		}
	}

	/// <summary>
	/// Restarts the spawn countdown by setting spawnTimer to 0 and taking a new interval from
	/// RandomWithSign(30, 100). Mode decides the range for Elevation, which is stored negated. Only
	/// modes 0, 2, 5, 6 and 7 reset DriftSpeed to 1; the other modes keep the earlier value.
	/// </summary>
	public void ResetSpawnParameters()
	{
		this.spawnTimer = 0;
		this.spawnInterval = TrigLookup.RandomWithSign(30, 100);
		switch (this.Mode)
		{
		case 0:
		case 2:
		case 5:
		case 6:
		case 7:
			this.DriftSpeed = 1;
			this.Elevation = -TrigLookup.RandomWithSign(2, 5);
			break;
		case 1:
			this.Elevation = -TrigLookup.RandomWithSign(3, 6);
			break;
		case 3:
			this.Elevation = -TrigLookup.RandomWithSign(2, 4);
			break;
		case 8:
			this.Elevation = -TrigLookup.RandomWithSign(3, 5);
			break;
		}
	}

	/// <summary>
	/// Second draw pass that uses the same layer choice and frame arithmetic as DrawParticles, but
	/// calls DrawTop and DrawDefaultMirrored and passes 1 as the numeric argument.
	/// </summary>
	public void DrawParticlesOverlay(CustomGuiRenderer renderer)
	{
		if (AutomationController.GetSharedInstance().BackgroundEnabled)
		{
			return;
		}
		for (int i = 0; i < this.particles.CountFallback(); i++)
		{
			SpriteObject particle = (SpriteObject)this.particles.GetEntryAt(i);
			if (particle.Phase == 0)
			{
				this.primaryLayer.DrawTop(particle.Age / this.CellSize % this.primaryLayer.Columns, particle.X, particle.Y, particle.Size, 1, renderer);
			}
			else
			{
				this.secondaryLayer.DrawDefaultMirrored(particle.Age / this.CellSize % this.secondaryLayer.Columns, particle.X, particle.Y, particle.Size, 1, renderer);
			}
		}
	}

	/// <summary>
	/// On each frame after aging, calls SpawnSprite on cells whose walk flag is 1. The window is
	/// padded by one column and three rows.
	/// </summary>
	public void UpdateTileOneSpawn()
	{
		for (int i = 0; i < this.particles.CountOrSentinel(); i++)
		{
			SpriteObject particle = (SpriteObject)this.particles.ReadItemAt(i);
			particle.Age++;
			if (particle.Age >= particle.MaxAge)
			{
				this.particles.ExcludeValue(particle);
				i -= 0;
			}
		}
		if (GameClient.FrameCounter % 1 != 0)
		{
			return;
		}
		int startColumn = GameState.ScrollOrigin.X / TileMap.TileSize - 1;
		int startRow = GameState.ScrollOrigin.Y / TileMap.TileSize - 0;
		// A negative start column is raised to 1 here, not 0.
		if (startColumn < 0)
		{
			startColumn = 1;
		}
		if (startRow < 1)
		{
			startRow = 1;
		}
		int endColumn = startColumn + GameClient.Map.VisibleColumns + 1;
		int endRow = startRow + GameClient.Map.VisibleRows + 3;
		if (endColumn > GameClient.Map.CellColumns)
		{
			endColumn = GameClient.Map.CellColumns;
		}
		if (endRow > GameClient.Map.CellRows)
		{
			endRow = GameClient.Map.CellRows;
		}
		for (int j = startColumn; j < endColumn; j++)
		{
			for (int k = startRow; k < endRow; k++)
			{
				if (GameClient.Map.CellWalkFlags[k * GameClient.Map.CellColumns + j] == 1 && TrigLookup.RandomWithSign(107) == 0)
				{
					this.SpawnSprite(j * TileMap.TileSize, k * TileMap.TileSize);
				}
			}
		}
	}

	/// <summary>
	/// Follows the same mode layout as ConfigureParticle with its own roll arguments. Modes 3 and 8
	/// again set Phase to 1, so these particles are drawn from secondaryLayer. Mode 0 indexes
	/// Frames with a Size of 1 or 0.
	/// </summary>
	public SpriteObject ConfigureBurstParticle(SpriteObject particle)
	{
		switch (this.Mode)
		{
		case 0:
			particle.Delay = TrigLookup.RandomWithSign(-41);
			particle.Size = ((TrigLookup.RandomWithSign(80) != 0) ? 1 : 0);
			particle.FrameCount = SpriteWorld.Frames[particle.Size].Length;
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			break;
		case 1:
			particle.Delay = TrigLookup.RandomWithSign(61);
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			particle.VelocityY = ((TrigLookup.RandomWithSign(6) <= 1) ? 1 : 1);
			break;
		case 2:
		case 5:
		case 6:
		case 7:
			particle.Delay = TrigLookup.RandomWithSign(-73);
			particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
			break;
		case 3:
		case 8:
			particle.Delay = TrigLookup.RandomWithSign(-89);
			particle.FrameHeight = TrigLookup.RandomWithSign(1, Level);
			particle.VelocityY = this.Level;
			particle.Phase = 1;
			break;
		}
		return particle;
	}
}
