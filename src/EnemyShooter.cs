using System;

/// <summary>
/// The common monster: every monster template that is not a wandering creature. It also holds the
/// frame tables (one row of sheet cells per variant) that other ships are drawn with.
/// </summary>
public class EnemyShooter : Monster
{
	public static int[][] IdleFrames = { new int[] { 0, 1, 2, 3, 4 } };
	public static int[][] FastWalkFrames = { new int[] { 0, 1, 2, 3, 4, 5, 6 } };
	public static int[][] JumpFrames = { new int[] { 0, 1, 2, 3, 4, 5, 6, 7 } };
	public static int[][] ClimbFrames = { new int[] { 0, 1, 2, 3, 4, 5, 6 } };
	public static int[][] DeathFrames = { new int[] { 0, 1 } };
	public static int[][] CelebrateFrames = { new int[] { 0, 1, 2, 3 } };
	public static int[][] SlowWalkFrames = { new int[] { 0, 1, 2, 3, 4 } };

	public EnemyShooter(short id, int x, int y, MenuEntry entry)
		: base(id, x, y)
	{
		Team = 1;
		MonsterId = entry.Id;
		PositionX = x;
		PositionY = y;
		if (entry.IsActive)
		{
			ApplySpawnSettings(entry);
		}
	}

	/// <summary>
	/// Walks to the position the server's list gave (GameScreen.ApplySpawnRecord) once the list's
	/// delay has run out, unless attacking or dying; Monster.UpdateEntity counts the delay down and
	/// adds the velocity.
	/// </summary>
	public override void UpdateEntity()
	{
		if (MoveDelay < 0 && ActionState != StateAttack && ActionState != StateDie)
		{
			ApplyVelocity();
		}
		base.UpdateEntity();
	}
}
