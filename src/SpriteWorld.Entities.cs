/*
 * Places, sets up and draws the sprite entities of a scrolling world, choosing behaviour by the
 * integer Mode. PlaceEntity or PlaceEntityAlternate positions an entity just outside the view,
 * InitializeEntity fills in its timing and frame fields, and DrawAllEntities then reads those
 * fields per mode. SpawnLongLivedEntity and DrawEntities form a separate path for short sprite
 * animations in the particles list. Placement and initialization return the entity they were
 * given, so calls can be chained.
 */
using UnityEngine;

public partial class SpriteWorld
{
	public void DrawEntities(CustomGuiRenderer canvas)
	{
		// Nothing is drawn while the automation controller's background mode is on.
		if (AutomationController.GetSharedInstance().BackgroundEnabled)
		{
			return;
		}
		
		for (int i = 0; i < particles.CountFallback(); i++)
		{
			SpriteObject entity = (SpriteObject) (particles.ReadItemAt(i));
			if (entity.Phase == 0)
			{
				// The frame advances once every CellSize ticks and wraps at the layer's column
				// count; for example, with CellSize 3 and 4 columns, Age 14 gives 14 / 3 = 4, and
				// 4 % 4 = 0.
				primaryLayer.DrawDefault((entity.Age / (CellSize)) % primaryLayer.Columns,
					entity.X,
					entity.Y,
					entity.Size,
					0,
					canvas);
			} else
			{
				secondaryLayer.DrawLargeMirrored((entity.Age / (CellSize)) % secondaryLayer.Columns,
					entity.X,
					entity.Y,
					entity.Size,
					0,
					canvas);
			}
		}
	}
	
	public SpriteObject PlaceEntity(SpriteObject entity)
	{
		// Modes with no case here, such as 4, return the entity with its position unchanged.
		switch (Mode)
		{
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		{
			// A nonzero roll places the entity past the right edge of the scaled view, anywhere
			// along its height. A zero roll spreads it across the width at ScrollOrigin.Y minus a
			// random margin.
			if (TrigLookup.RandomWithSign(5) != 0)
			{
				entity.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
				entity.Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				entity.X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				entity.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(margin);
			}
			ConfigureMirroredParticle(entity);
			break;
		}
		case 3:
		case 8:
		{
			// This test is inverted from the branch above, so in modes 3 and 8 a zero roll picks
			// the right-edge placement.
			if (TrigLookup.RandomWithSign(5) == 0)
			{
				entity.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
				entity.Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				entity.X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				entity.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(margin);
			}
			PrepareLeftMove(entity);
			break;
		}
		}
		return entity;
	}
	
	public SpriteObject PlaceEntityAlternate(SpriteObject entity)
	{
		switch (Mode)
		{
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		{
			// This uses the same edge layout as PlaceEntity but different roll sizes, and it
			// finishes with ConfigureParticle or PrepareRightMove instead.
			if (TrigLookup.RandomWithSign(6) != 0)
			{
				entity.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
				entity.Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				entity.X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				entity.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(margin);
			}
			ConfigureParticle(entity);
			break;
		}
		case 3:
		case 8:
		{
			if (TrigLookup.RandomWithSign(7) == 0)
			{
				entity.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
				entity.Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
			}
			else
			{
				entity.X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
				entity.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(margin);
			}
			PrepareRightMove(entity);
			break;
		}
		}
		return entity;
	}
	
	public void SpawnLongLivedEntity(int x, int y)
	{
		SpriteObject sprite = new SpriteObject(x, y);
		
		sprite.Phase = TrigLookup.RandomWithSign(2);
		// Size is 2 only when the roll is 19 or more; otherwise it is 0.
		sprite.Size = (TrigLookup.RandomWithSign(20) < 19) ? 0 : 2;
		// The lifetime equals seven steps of the Age / CellSize frame index used in DrawEntities.
		sprite.MaxAge = 7 * (CellSize);
		particles.PushBack(sprite);
	}
	
	public void DrawAllEntities(CustomGuiRenderer canvas)
	{
		switch (Mode)
		{
		case 0:
		{
			for (int i = 0; i < particles.CountNullSafe(); i++)
			{
				SpriteObject entity = (SpriteObject) (particles.LookupAt(i));
				// Adding Phase offsets the animation so entities that share an Age show different
				// frames. FrameCount must be nonzero, which InitializeEntity sets up for mode 0.
				primaryLayer.DrawTop(Frames[entity.Size][(entity.Age + entity.Phase) % entity.FrameCount],
					entity.X,
					entity.Y,
					0,
					3,
					canvas);
			}
			break;
		}
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		{
			for (int i = 0; i < particles.CountNullSafe(); i++)
			{
				SpriteObject entity = (SpriteObject) (particles.LookupAt(i));
				// In these modes Phase is drawn directly as a fixed frame index.
				primaryLayer.DrawTop(entity.Phase,
					entity.X,
					entity.Y,
					0,
					3,
					canvas);
			}
			break;
		}
		case 3:
		case 8:
		{
			canvas.SetColorFromInt(0xFFFFFF);
			for (int i = 0; i < particles.CountNullSafe(); i++)
			{
				SpriteObject entity = (SpriteObject) (particles.LookupAt(i));
				// Each particle is drawn as a white line-like area one unit wide and FrameHeight
				// tall.
				canvas.DrawArea(entity.X,
					entity.Y,
					entity.X - 1,
					entity.Y + entity.FrameHeight);
			}
			for (int i = 0; i < Decor.CountNullSafe(); i++)
			{
				SpriteObject entity = (SpriteObject) (Decor.LookupAt(i));
				if (!entity.IsHidden)
				{
					// Size works as a base frame offset, and the animation steps every 3 ticks.
					primaryLayer.DrawTop(entity.Size + (entity.Age / (3)) % primaryLayer.Columns,
						entity.X,
						entity.Y,
						0,
						3,
						canvas);
				}
			}
			break;
		}
		case 4:
		{
			break;
		}
		}
	}
	
	public SpriteObject InitializeEntity(SpriteObject entity)
	{
		switch (Mode)
		{
		case 0:
		{
			entity.Delay = TrigLookup.RandomWithSign(10);
			entity.Size = (TrigLookup.RandomWithSign(14 + 1) == 1) ? 1 : 0;
			// FrameCount must be set before Phase, because the Phase roll is bounded by it.
			entity.FrameCount = Frames[entity.Size].Length;
			entity.Phase = TrigLookup.RandomWithSign(entity.FrameCount);
			break;
		}
		case 1:
		{
			entity.Delay = TrigLookup.RandomWithSign(10);
			entity.Phase = TrigLookup.RandomWithSign(entity.FrameCount);
			// VelocityY becomes 1 when the roll is above zero; otherwise it is 0.
			entity.VelocityY = (TrigLookup.RandomWithSign(10) > 0) ? 1 : 0;
			break;
		}
		case 2:
		case 5:
		case 6:
		case 7:
		{
			entity.Delay = TrigLookup.RandomWithSign(10);
			entity.Phase = TrigLookup.RandomWithSign(entity.FrameCount);
			break;
		}
		case 3:
		case 8:
		{
			entity.Delay = TrigLookup.RandomWithSign(10);
			// In these modes the height is rolled between 1 and Level, and the vertical speed
			// equals Level.
			entity.FrameHeight = TrigLookup.RandomWithSign(1, Level);
			entity.VelocityY = Level;
			entity.Phase = 0;
			break;
		}
		}
		return entity;
	}
}
