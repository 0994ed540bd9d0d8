using System;

/// <summary>
/// Auto-heal while auto-play is on: every frame of GameScreen with HasInfoPanel set, it uses the
/// first quick-slot potion in the inventory when the player is below half health.
/// </summary>
public class AutoPlayController
{
	public static bool IsCombatActive { get { return AutomationController.GetSharedInstance().FollowerUnit.IsAutoEnabled; } set { AutomationController.GetSharedInstance().FollowerUnit.IsAutoEnabled = value; } }
	/// <summary>
	/// Frames to wait after a potion before the next one may be used.
	/// </summary>
	public static int HealDelay = 50;
	private int cooldown;

	/// <summary>
	/// Stops auto-play.
	/// </summary>
	public static void ResetToIdle()
	{
		IsCombatActive = false;
		GameScreen.HasInfoPanel = false;
		GameClient.ResetInputState();
	}

	public void TickHealPhase()
	{
		if (!IsCombatActive || GameScreen.Player == null)
		{
			return;
		}
		if (cooldown > 0)
		{
			cooldown--;
			return;
		}
		if (GameScreen.Player.HitPoints * 2 >= GameScreen.Player.MaxHp)
		{
			return;
		}
		for (int i = 0; i < GameScreen.QuickPotions.CountNullSafe(); i++)
		{
			PartnerEntry entry = (PartnerEntry)GameScreen.QuickPotions.LookupAt(i);
			for (int j = 0; j < Actor.EventList.CountNullSafe(); j++)
			{
				GameItem item = (GameItem)Actor.EventList.LookupAt(j);
				if (item != null && item.ItemId2 == entry.ItemId)
				{
					item.OnUse();
					cooldown = HealDelay;
					return;
				}
			}
		}
	}
}
