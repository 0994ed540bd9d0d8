using System;
using System.Collections.Generic;

/// <summary>
/// The client-side automation settings and their menu: the background toggle, the list of
/// nearby characters (shown at the right edge; GameScreen selects a row as its target) and the
/// follow mode that limits which actors the player's auto-attack may pick.
/// </summary>
public class AutomationController : FrameRenderer
{
	/// <summary>
	/// The follow mode. While active, only the followed actor may be targeted.
	/// </summary>
	public class Follower : CombatBot
	{
		public bool IsActive;
		public Actor3 Target;

		public bool CanTarget(Actor3 actor)
		{
			return !IsActive || Target == null || actor == Target;
		}
	}

	public const int ActionBackground = 1;
	public const int ActionCharacterList = 2;
	public const int ActionFollow = 3;
	public static int ListWidth = 90;
	public static int ListRowHeight = 14;
	public static List<Actor3> VisibleActors = new List<Actor3>();
	private static AutomationController instance;
	/// <summary>
	/// When set, the map background and its effects are not drawn.
	/// </summary>
	public bool BackgroundEnabled;
	public bool BuggyEnabled;
	public bool CharacterListVisible;
	public Follower FollowerUnit = new Follower();
	public int LastCommand = -1;
	public int LastIndex = -1;

	public static AutomationController GetSharedInstance()
	{
		if (instance == null)
		{
			instance = new AutomationController();
		}
		return instance;
	}

	/// <summary>
	/// The cost a skill is used with. No automation setting changes it.
	/// </summary>
	public int GetSkillValueChecked(short skillId, int cost)
	{
		return cost;
	}

	/// <summary>
	/// Remembers the last dialog command chosen, so an automated run can repeat it.
	/// </summary>
	public void DispatchPositiveCommand(int action, int index)
	{
		if (action >= 0)
		{
			LastCommand = action;
			LastIndex = index;
		}
	}

	public void TickEveryOtherFrame()
	{
		if (GameClient.FrameCounter % 2 == 0)
		{
			RefreshGroupThenRestore();
			FollowerUnit.TickGathering();
		}
	}

	/// <summary>
	/// Rebuilds the character list from the map's actors, then drops the follow target if it has
	/// left the map.
	/// </summary>
	public void RefreshGroupThenRestore()
	{
		if (!CharacterListVisible && !FollowerUnit.IsActive)
		{
			return;
		}
		VisibleActors.Clear();
		bool targetFound = false;
		for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
			if (actor == null || actor.IsDead)
			{
				continue;
			}
			VisibleActors.Add(actor);
			if (actor == FollowerUnit.Target)
			{
				targetFound = true;
			}
		}
		if (!targetFound)
		{
			FollowerUnit.Target = null;
		}
	}

	public void ShowMainMenu()
	{
		ObjectList items = new ObjectList();
		items.PushBack(new Unit(Strings.BackgroundLabel, ActionBackground, this));
		items.PushBack(new Unit(Strings.InfoPanelLabel, ActionCharacterList, this));
		items.PushBack(new Unit(Strings.Info, ActionFollow, this));
		GameClient.DefaultMessageBox.OpenStandardMenu(items, 2, Strings.InfoPanelLabel);
	}

	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case ActionBackground:
			BackgroundEnabled = !BackgroundEnabled;
			break;
		case ActionCharacterList:
			CharacterListVisible = !CharacterListVisible;
			RefreshGroupThenRestore();
			break;
		case ActionFollow:
			FollowerUnit.IsActive = !FollowerUnit.IsActive;
			FollowerUnit.Target = GameScreen.ActiveBoss;
			break;
		}
	}

	/// <summary>
	/// Marks the screen while any automation setting is on.
	/// </summary>
	public void DrawTitle(CustomGuiRenderer canvas)
	{
		if (BackgroundEnabled || CharacterListVisible || FollowerUnit.IsActive)
		{
			FrameRenderer.DrawTileWithShadow(canvas, Strings.InfoPanelLabel, InputRouter.ViewportWidth, 2, 2, 1);
		}
	}

	public static void DrawActorRows(CustomGuiRenderer canvas)
	{
		int left = InputRouter.ScaledWidth - ListWidth;
		for (int i = 0; i < VisibleActors.Count; i++)
		{
			Actor3 actor = VisibleActors[i];
			int top = 95 + (ListRowHeight + 1) * i;
			canvas.SetColorFromInt(actor == GameScreen.ActiveBoss ? 8809550 : 3355443);
			canvas.DrawRect(left, top, ListWidth, ListRowHeight);
			FrameRenderer.DrawTileWithShadow(canvas, actor.Name, left + 3, top + 1, 0, 0);
		}
	}
}
