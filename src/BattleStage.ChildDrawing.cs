public partial class BattleStage:ActorBase2
{
	public void DrawChildren(CustomGuiRenderer renderer)
	{
		// The main sprite shows only while Ticks is in [4, StepLimit). Its frame is
		// (Ticks-4)/Direction wrapped by FrameCount, so Direction must be nonzero. For example,
		// Ticks=10, Direction=2 and FrameCount=4 give frame 3.
		if (Ticks>=4 && Ticks<StepLimit)
			Sprite.DrawFrame((Ticks-4)/Direction%Sprite.FrameCount,X-Rotation,Y,Mode,3,renderer);
		if (Priority==49 || Priority==50)
		{
			for (int i=0;i<Bullets.CountNullSafe();i++)
			{
				// Every entry in Bullets must be a SteeringAgent, or this cast throws.
				SteeringAgent agent=(SteeringAgent)Bullets.LookupAt(i);
				if (Shadow!=null)
					Shadow.DrawFrame(agent.StepCount%Shadow.FrameCount,agent.PosX,agent.PosY,Mode,3,renderer);
				// Adding Phase shifts each agent's animation frame relative to its StepCount.
				Icon.DrawFrame((agent.StepCount+agent.Phase)%Icon.FrameCount,agent.PosX,agent.PosY,Mode,3,renderer);
			}
		}
		else
		if (Priority==220 || Priority==293)
		{
			// The shadow skips the first two ticks and the last tick, and its frame advances once
			// every two ticks.
			if (Ticks>1 && Ticks<StepLimit-1 && Shadow!=null)
				Shadow.DrawFrame(Ticks/2%Shadow.FrameCount,anchorX,anchorY+5,Mode,33,renderer);
			for (int i=0;i<Effects.CountNullSafe();i++)
			{
				SpriteObject effect=(SpriteObject)Effects.LookupAt(i);
				// Age 0 draws Icon using Phase as the frame. Otherwise Phase selects Overlay (0)
				// or Glyph (nonzero), with Age as the frame.
				if (effect.Age==0)
					Icon.DrawFrame(effect.Phase,effect.X+Score*5,effect.Y+4,Mode,3,renderer);
				else
				if (effect.Phase==0)
					Overlay.DrawFrame(effect.Age,effect.X,effect.Y,Mode,3,renderer);
				else
					Glyph.DrawFrame(effect.Age,effect.X,effect.Y,Mode,3,renderer);
			}
		}
		else
		{
			if (Ticks>1 && Ticks<StepLimit-1 && Shadow!=null)
				Shadow.DrawFrame(Ticks/2%Shadow.FrameCount,anchorX,anchorY+5,Mode,33,renderer);
			for (int i=0;i<Effects.CountNullSafe();i++)
			{
				SpriteObject effect=(SpriteObject)Effects.LookupAt(i);
				// Here Age is 0, so Icon always gets frame 0.
				if (effect.Age==0)
					Icon.DrawFrame(effect.Age,effect.X,effect.Y,Mode,3,renderer);
				else
					Overlay.DrawFrame(effect.Age,effect.X,effect.Y,Mode,3,renderer);
			}
		}
	}

	void DrawOverlay(CustomGuiRenderer renderer)
	{
		// For Friction 0, the four tiles land at Y+2, Y+4, Y+6 and Y+8.
		int offset=14;
		// The sign of Score mirrors the x offsets. Friction values other than 0, 1 or 2 draw no
		// tiles.
		if (Friction==0)
		{
			Sprite.DrawTile(4,X-Score*4,Y+offset-4-8,Mode,33,renderer);
			Sprite.DrawTile(4,X+Score*4,Y+offset-2-8,Mode,33,renderer);
			Sprite.DrawTile(5,X+Score*8,Y+offset-8,Mode,33,renderer);
			Sprite.DrawTile(5,X+Score*12,Y+offset+2-8,Mode,33,renderer);
		}
		else
		if (Friction==1)
		{
			Sprite.DrawTile(2,X-Score*5,Y-6-24,Mode,33,renderer);
			Sprite.DrawTile(2,X+Score*5,Y-3-16,Mode,33,renderer);
			Sprite.DrawTile(3,X+Score*15,Y+2-10,Mode,33,renderer);
			Sprite.DrawTile(3,X+Score*25,Y+13-10,Mode,33,renderer);
		}
		else
		if (Friction==2)
		{
			Sprite.DrawTile(0,X-Score*5,Y-6-24,Mode,33,renderer);
			Sprite.DrawTile(0,X+Score*5,Y-3-6-10,Mode,33,renderer);
			Sprite.DrawTile(0,X+Score*15,Y+2-10,Mode,33,renderer);
			Sprite.DrawTile(0,X+Score*25,Y+13-10,Mode,33,renderer);
		}

		// Ticks 10 to 13 map to tiles 2, 2, 3 and 3.
		if (Ticks>=10 && Ticks<14 && !IsDead(1))
			Shadow.DrawTile(2+(Ticks-10)/2,Target.PositionX+Score*20,Target.PositionY-50,Mode,3,renderer);
	}
};
