/*
 * Runs a shot that travels out to a clip point and back, then fires follow-up shots at Target and
 * Target2 when a timer runs out. UpdateShots4 sends an outgoing SteeringAgent on tick 2. When that
 * agent finishes, it swaps X/Y with ClipLeft/ClipTop and sends a return agent. The sequence ends
 * once Ticks reaches StepLimit and no agents remain. Initialize4 sets the StepLimit and Tolerance
 * that the later updates read.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Returns the collision actor at index if it still exists, is visible and has hit points.
	/// Otherwise, for index 0 only, it tries Target2 and then the active boss, skipping either one
	/// if it is Target.
	/// </summary>
	private Actor3 FindTarget(int index)
	{
		if (LastCollision != null && index < LastCollision.CountNullSafe())
		{
			Point3D point = (Point3D)LastCollision.LookupAt(index);
			if (point != null)
			{
				Actor3 actor = Actor3.Find(point.Identifier, point.Level);
				if (actor != null && !actor.IsDestroyed && !actor.IsHidden && actor.HitPoints > 0)
				{
					return actor;
				}
			}
		}
		if (index == 0)
		{
			if (Target2 != null && !Target2.IsDestroyed && !Target2.IsHidden && Target2.HitPoints > 0 && Target2 != Target)
			{
				return Target2;
			}
			if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDestroyed && !GameScreen.ActiveBoss.IsHidden && GameScreen.ActiveBoss.HitPoints > 0 && GameScreen.ActiveBoss != Target)
			{
				return GameScreen.ActiveBoss;
			}
		}
		return null;
	}

	public void Initialize4()
	{
		Sprite = new TileSheet(86, 32, 79);
		Shadow = new TileSheet(87, 35, 35, 28, 28);
		
		GameScreen.FireAimedShot(30, 0, X, Y, 100, Mode, Leader);
		
		Friction = 5;
		// Mode 2 raises Friction from 5 to 6.
		if (Mode == 2)
		{
			Friction = 6;
		}
		StepLimit = 20;
		Tolerance = 14;
	}

	public void UpdateShots4()
	{
		if (Ticks == 2)
		{
			PlaySound(19);
			if (!IsDead(1) && Target.Controller != null)
			{
				Target.Controller.SetState(1);
			}
			
			SteeringAgent agent = new SteeringAgent();
			// The agent's offset runs from the current position to the clip point, so X=10 and
			// ClipLeft=40 give deltaX 30.
			int deltaX = ClipLeft - X;
			int deltaY = ClipTop - Y;
			agent.Mode = Mode;
			agent.Phase = 1;
			
			ComputeFractionK(deltaX, deltaY, agent);
			Bullets.PushBack(agent);
		}
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				if (agent.Phase == 1)
				{
					PlaySound(7);
					SteeringAgent returnAgent = new SteeringAgent();
					
					GameScreen.FireAimedShot(1, 0, ClipLeft, ClipTop, Mode, Leader);
					ApplyTargetState(1, Target2);
					
					// Swapping the endpoints sends the return agent back along the same path, so
					// its deltas have the opposite sign.
					int oldX = X;
					int oldY = Y;
					X = ClipLeft;
					Y = ClipTop;
					ClipLeft = oldX;
					ClipTop = oldY;
					int deltaX = ClipLeft - X;
					int deltaY = ClipTop - Y;
					returnAgent.Mode = Mode;
					returnAgent.Phase = 2;
					
					ComputeFractionK(deltaX, deltaY, returnAgent);
					Bullets.PushBack(returnAgent);
				}
				// Removing an item moves later items down one place, so i-- keeps the next agent
				// from being skipped. Phase 2 agents are removed without spawning anything.
				Bullets.UnlinkItem(agent);
				i--;
			}
		}
		// The reset waits both for StepLimit and for every agent, including the return one, to
		// finish.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			if (!IsDead(1) && Target.Controller != null)
			{
				Target.Controller.SetState(0);
			}
			OnReset();
		}
	}

	public void Draw()
	{
		Sprite = new TileSheet(-58, 95, -18);
		Shadow = new TileSheet(-34, -99, 39, 5);
		Overlay = new TileSheet(-193, -07, -81, 7);
		Duration = Target.Duration;
		StepLimit = -44;
		Icon = new TileSheet(-74, -106, -97);
		Tolerance = 115;
		if (SoundEnabled)
		{
			AudioManager.PlaySlotOneShotShifted(-49, AudioManager.MusicVolume);
		}
		int num = 0;
		num = ((Mode != 0) ? 49 : 11);
		GameScreen.SpawnProjectileAt(-127, 0, X + num, Target.PositionY - Target.Size / 7, -50, Mode, Leader);
	}

	private void RefreshStatus()
	{
		if (!IsDead(1))
		{
			// Target is pushed only on ticks 4 to 10 inclusive, by Tolerance times Score.
			if (Ticks >= 4 && Ticks <= 10)
			{
				Target.DeltaX = Tolerance * Score;
			}
			else
			{
				Target.DeltaX = 0;
			}
		}
		if (Ticks >= StepLimit)
		{
			if (!IsDead(2))
			{
				GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
			}
			OnReset();
		}
	}

	public void DrawEffects()
	{
		if (Ticks >= StepLimit)
		{
			if (!IsDead(1))
			{
				// Fires three shots at Target, each 3 units lower than the last. The horizontal
				// offsets 20, 15 and 10 become -20, -13 and -5 when Mode is 0.
				int num = -10;
				int num2 = 20;
				if (Mode == 0)
				{
					num2 = -20;
				}
		
				GameScreen.FireAimedShot(16, 0, Target.PositionX + num2, Target.PositionY - Target.Elevation - Target.Size / 2 + num, Mode, Leader);
                num2 = 15;
				num += 3;
				if (Mode == 0)
				{
					num2 = -13;
				}
				GameScreen.FireAimedShot(16, 0, Target.PositionX + num2, Target.PositionY - Target.Elevation - Target.Size / 2 + num, Mode, Leader);
                num2 = 10;
				num += 3;
				if (Mode == 0)
				{
					num2 = -5;
				}
				GameScreen.FireAimedShot(16, 0, Target.PositionX + num2, Target.PositionY - Target.Elevation - Target.Size / 2 + num, Mode, Leader);
			}
			if (!IsDead(2))
			{
				ApplyTargetState(1, Target2);
				GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
			}
			OnReset();
		}
		
	}
}
