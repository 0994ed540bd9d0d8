/*
 * Builds the world screen's command units and holds helpers for drawing effects, aiming, queuing
 * shots and saving a report value. ApplyHitEffects draws the HUD and then makes three passes in a
 * fixed order: player-led effects with Delay -1, then the actors, then player-led effects with a
 * non-negative Delay, which therefore land on top. FindTargetAim and SetAim read and write static
 * state that the whole class shares. QueueShot adds to EventBundle, and SubmitReport writes one
 * int to native storage and ignores any failure.
 */
using System;
using UnityEngine;

public partial class GameScreen : GameState
{
	/// <summary>
	/// The world screen's commands. The constructor creates them, each with its action code; BuildMenu
	/// recreates the toggles it relabels.
	/// </summary>
	public Unit Background, Foreground, Menu, Overlay, Banner, Logo, Cursor, LeftOption, RightOption, Score, Lives, ReportOption, ConfirmOption, Slot11, ExitButton2, Slot13, Legend, Minimap, Chat, Notice, Pause, Help, Credits, Panel, Map, Ranking, Options, Footer, Slot30, Hint, Alert, Popup, Dialog, Picker, ModeButton, ArrowButton, Slider, Checkbox, Badge, ChatLock, Slot46, Avatar, Emblem, Crest, MusicToggle, Slot51, Gallery, Seal, Medal, Slot54, ResumeButton, HelpButton, ExitButton, OptionsButton;

	private Actor3 placeholderCreature = new Actor3();

	/// <summary>
	/// The merge walk of DrawScene: the next actor and the next map object to draw, by depth.
	/// </summary>
	private Actor3 currentCreature;

	private BoundsProbe CurrentProjectile;

	private int creatureIndex;

	private int projectileIndex;

	private AutoTradeController scoreKeeper = new AutoTradeController();

	private AutoPlayController infoPanel = new AutoPlayController();

	/// <summary>
	/// Division binds first, so this is the viewport width minus half the menu width, not half of
	/// their difference; a 240-wide viewport and a 100-wide menu give 190.
	/// </summary>
	private int startX = InputRouter.ViewportWidth - FrameRenderer.MenuWidth / 2;

	/// <summary>
	/// Same precedence as startX: the viewport height minus half the menu height.
	/// </summary>
	private int startY = InputRouter.ViewportHeight - FrameRenderer.MenuHeight / 2;

	private bool isActive = true;

	private void ApplyHitEffects(CustomGuiRenderer canvas)
	{
		DrawHud(canvas);
		// First pass: only effects led by the player whose Delay is exactly -1 and that are
		// neither visible nor active.
		for (int i = 0; i < EffectList.CountNullSafe(); i++)
		{
			ActorBase2 effect = (ActorBase2)EffectList.LookupAt(i);
			if (effect != null && effect.Leader != null && effect.Leader == Player && effect.Delay == -1 && !effect.IsVisible && !effect.IsActive)
			{
				effect.DrawEffect(canvas);
			}
		}
		// TrigLookup.SortRankedAll is applied to ActorList before the actor pass, and the pass
		// draws in the list's order.
		TrigLookup.SortRankedAll(ActorList);
		for (int j = 0; j < ActorList.CountNullSafe(); j++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(j);
			// The player passes the revealed test on its own, but it still must be neither visible
			// nor active to be drawn.
			if (!actor.IsVisible && !actor.IsActive && (actor.IsRevealed || actor == Player))
			{
				actor.DrawEffect(canvas);
			}
		}
		for (int k = 0; k < EffectList.CountNullSafe(); k++)
		{
			ActorBase2 effect2 = (ActorBase2)EffectList.LookupAt(k);
			// Second effect pass, for Delay 0 and above. An effect with Delay -2 or lower matches
			// neither pass and is never drawn here.
			if (effect2 != null && effect2.Leader != null && effect2.Leader == Player && effect2.Delay >= 0 && !effect2.IsVisible && !effect2.IsActive)
			{
				effect2.DrawEffect(canvas);
			}
		}
	}

	/// <summary>
	/// Both components are sbyte, so each stays within -128 to 127.
	/// </summary>
	public static void SetAim(sbyte x, sbyte y)
	{
		AimX = x;
		AimY = y;
	}

	public static void QueueShot(SpawnInfo spawn, Actor3 target)
	{
		BattleStage o = new BattleStage(spawn, target, spawn.PosX, spawn.PosY, spawn.Debris);
		// PushBack appends the stage, so queued shots keep the order of their calls.
		EventBundle.PushBack(o);
	}

	public GameScreen()
	{
		Background = new Unit(Strings.BackgroundLabel, 0, this);
		Foreground = new Unit(Strings.ForegroundLabel, 1, this);
		Menu = new Unit(Strings.MenuLabel, 2, 0, this);
		Overlay = new Unit(Strings.OverlayLabel, 3, 1, this);
		// Banner, ConfirmOption, Map and Hint all use CommonLabel, so only their action codes tell
		// them apart.
		Banner = new Unit(Strings.CommonLabel, 27, 2, this);
		Logo = new Unit(Strings.LogoLabel, 28, this);
		Cursor = new Unit(Strings.CursorLabel, 6, 0, this);
		LeftOption = new Unit(Strings.LeftLabel, 7, 0, this);
		RightOption = new Unit(Strings.RightLabel, 8, 0, this);
		// These two units go into SharedState, not into this screen's fields.
		SharedState.PrimarySlot = new Unit(Strings.PrimaryLabel, 9, 0, this);
		Score = new Unit(Strings.ScoreLabel, 10, 0, this);
		Lives = new Unit(Strings.LivesLabel, 11, 0, this);
		SharedState.QuaternarySlot = new Unit(Strings.QuaternaryLabel, 12, 0, this);
		ReportOption = new Unit(Strings.LogOutLabel, 13, 0, this);
		// ConfirmOption has action code 13, the same as ReportOption.
		ConfirmOption = new Unit(Strings.CommonLabel, 13, 0, this);
		Slot11 = new Unit(Strings.ExitLabel, 14, 0, this);
		ExitButton2 = new Unit(Strings.ExitLabel, 15, 0, this);
		Slot13 = new Unit(Strings.PanelLabel, 16, 0, this);
		Legend = new Unit(Strings.LegendLabel, 17, 0, this);
		Minimap = new Unit(Strings.MinimapLabel, 20, this);
		Chat = new Unit(Strings.ChatLabel, 21, this);
		Notice = new Unit(Strings.NoticeLabel, 22, this);
		Pause = new Unit(Strings.PauseLabel, 23, this);
		Pause.ShowsLabel = true;
		Help = new Unit(Strings.HelpLabel, 24, this);
		Credits = new Unit(Strings.CreditsLabel, 26, this);
		Panel = new Unit(Strings.PanelLabel, 29, this);
		if (GameClient.IsCompactLayout)
		{
			// On a compact layout, Panel is replaced by the unit that FrameRenderer.AlignPosition
			// returns.
			Panel = FrameRenderer.AlignPosition(Panel, 1);
		}
		Map = new Unit(Strings.CommonLabel, 30, this);
		Ranking = new Unit(Strings.MessageAllLabel, 33, this);
		Options = new Unit(Strings.OptionsLabel, 35, this);
		Footer = new Unit(Strings.FooterPrefix + " " + Strings.FooterSuffix, 36, this);
		Slot30 = new Unit(Strings.Slot30Label, 37, this);
		Hint = new Unit(Strings.CommonLabel, 38, this);
		Alert = new Unit(Strings.AlertLabel, 39, this);
		Popup = new Unit(Strings.PopupLabel, 40, this);
		Dialog = new Unit(Strings.DialogLabel, 41, this);
		Picker = new Unit(Strings.PickerLabel, 42, this);
		ModeButton = new Unit(Strings.ModeLabel, 43, this);
		ArrowButton = new Unit(Strings.LogoLabel, 47, this);
		Slider = new Unit(Strings.CostumesLabel, 48, this);
		Checkbox = new Unit(Strings.QuickChatLabel, 49, this);
		Badge = new Unit(Strings.PrimaryLabel, 52, this);
		ChatLock = new Unit("LockChat", 53, this);
		Slot46 = new Unit(Strings.Slot46Label, 55, this);
		Avatar = new Unit(Strings.AvatarLabel, 57, this);
		Emblem = new Unit(Strings.EmblemLabel, 58, this);
		Crest = new Unit(Strings.CrestLabel, 59, this);
		MusicToggle = new Unit(Strings.MusicLabel, 60, this);
		Slot51 = new Unit(Strings.Slot51Label, 61, this);
		Gallery = new Unit(Strings.GalleryLabel, 62, this);
		Seal = new Unit(Strings.SealLabel, 63, this);
		Medal = new Unit(Strings.MedalLabel, 64, this);
		Slot54 = new Unit(Strings.Slot54Label, 65, this);
		if (!GameClient.IsCompactLayout)
		{
			// The ornaments reuse the existing Background and Cursor units only when the layout is
			// not compact.
			RightOrnament = Background;
			LeftOrnament = Cursor;
		}
		if (GameLauncher.DefaultChannel == 0)
		{
			new BattleStage();
		}
	}

	/// <summary>
	/// A living ActiveBoss always wins. Otherwise this returns the first live, non-visible actor other
	/// than the player in list order within 160 units, not the closest one. Returns -1 when there is none.
	/// </summary>
	public static short FindTargetAim()
	{
		if (ActiveBoss != null && ActiveBoss.HitPoints > 0)
		{
			return ActiveBoss.Identifier;
		}
		for (int i = 0; i < ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			// The 160 limit is inclusive: an actor exactly 160 away still qualifies.
			if (actor != Player && !actor.IsVisible && actor.HitPoints > 0 && Actor3.Distance(Player.PositionX, Player.PositionY, actor.PositionX, actor.PositionY) <= 160)
			{
				return actor.Identifier;
			}
		}
		return -1;
	}

	public void SubmitReport(int value)
	{
		DataHolder holder = new DataHolder();
		// The writer fills holder, and holder.GetData() then hands the written bytes to
		// StoreNativeBytes.
		SyncedValueWriter writer = new SyncedValueWriter(holder);
		try
		{
			writer.SetIntSnapshot(value);
			// The storage key is the machine name followed by ReportFileSuffix, so each machine
			// has its own entry.
			GameLauncher.StoreNativeBytes(Environment.MachineName + Strings.ReportFileSuffix, holder.GetData());
			// ClearPending runs only after the store returns. If the write or the store throws,
			// this line is skipped.
			writer.ClearPending();
		}
		catch (Exception)
		{
		}
	}
}
