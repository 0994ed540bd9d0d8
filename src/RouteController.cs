/*
 * Runs an automated quest routine as a static state machine. Toggle methods pick a target site and
 * start walking. The phase dispatchers call one step method per call, chosen by CurrentPhase. Step
 * methods move the player toward the site or toward a map waypoint and change the phase on
 * arrival. At a site, the run-start methods open its interaction and schedule System.Timers.Timer
 * callbacks that write GameClient key buffers and cancel message boxes. A finish callback then
 * loads the quest's unmet conditions into PrimaryTargetIndex and SecondaryTargetIndex, which the
 * finder methods match against GameScreen.ActorList. All state is static and shared between the
 * step methods and those callbacks, which the Elapsed event raises on thread-pool threads.
 */
using System;
using System.Timers;

public class RouteController
{
	/// <summary>
	/// Run gate. Every timer handler checks it first and does nothing while it is false, so
	/// clearing it stops any pending key or finish callbacks from acting.
	/// </summary>
	public static bool IsRunning = false;
	/// <summary>
	/// Selects the dispatcher branch. Only values 0 to 3 have cases, so the values 4 to 8 that
	/// other methods assign make every dispatcher do nothing until something sets a value in that
	/// range again.
	/// </summary>
	public static sbyte CurrentPhase = 0;
	/// <summary>
	/// Written by UpdateSessionTrack and UpdateSessionAlt. Read by StepTargetPhase, StepPhaseEight
	/// and StepPhaseTen once the player has stopped walking.
	/// </summary>
	private static bool targetReached = false;
	/// <summary>
	/// Written by UpdateSessionFrame, UpdateSessionLayout and the finish and tick methods. Read by
	/// the waypoint step methods once walking stops.
	/// </summary>
	private static bool waypointReached = false;
	/// <summary>
	/// ResetSessionState sets this to true. The quest Kind 2 branch (Kind 6 in the tertiary run)
	/// clears it, so the finish callback checks CanContinue instead of refreshing targets from the
	/// quest conditions.
	/// </summary>
	private static bool conditionsPending = true;
	/// <summary>
	/// Set at run start to the first quest offered by TargetSite. The refresh methods then replace
	/// it with the entry in Actor.QuestList that has the same Id.
	/// </summary>
	private static QuestNode activeQuest;
	/// <summary>
	/// Set only by FindKindSixSite and FindKindTwoSite, and only when they find a match. The quest
	/// checks and the TargetSite-based update methods dereference it.
	/// </summary>
	public static Actor3 TargetSite;
	/// <summary>
	/// Holds the quest list returned by TargetSite at run start. Only index 0 is read.
	/// </summary>
	public static ObjectList Regions;
	/// <summary>
	/// Each key timer field is replaced with a new instance at every run start. The matching
	/// handler disposes whatever instance the field holds when it fires.
	/// </summary>
	private static Timer firstKeyTimer;
	private static Timer secondKeyTimer;
	private static Timer thirdKeyTimer;
	private static Timer fourthKeyTimer;
	private static Timer fifthKeyTimer;
	/// <summary>
	/// Fires a handler that cancels selection on both message boxes and resets overlay or dialog
	/// state.
	/// </summary>
	private static Timer dialogTimer;
	/// <summary>
	/// Fires after finishDelay milliseconds. Its handler decides the phase that follows a run.
	/// </summary>
	private static Timer finishTimer;
	/// <summary>
	/// Tick count used by TickPhaseCounter, AdvanceSessionIndex and TickRelocationCounter to decide
	/// when LevelIndex moves on.
	/// </summary>
	public static sbyte PhaseCounter = 0;
	public const sbyte PhaseIdle = 0;
	public const sbyte PhaseStarting = 1;
	public const sbyte PhaseActive = 2;
	public const sbyte PhasePaused = 3;
	public const sbyte PhaseStopped = 4;
	/// <summary>
	/// Multiplier on Map.PixelWidth in the waypoint x formulas. ResetSessionState restores it to 2.
	/// </summary>
	public static sbyte LevelIndex = 2;
	/// <summary>
	/// A value of -1 means no target. The finders and GetSite methods compare MonsterId only while
	/// the index is above -1.
	/// </summary>
	public static short PrimaryTargetIndex = - 1;
	public static short SecondaryTargetIndex = - 1;
	/// <summary>
	/// Static and kept across runs. ResetSessionState does not restore it, so a quest Kind that
	/// matches no branch reuses the previous run's delay.
	/// </summary>
	private static int finishDelay = 3000;
	/// <summary>
	/// True when any quest has Rank 2 and its TargetId equals TargetSite.Identifier. A null quest
	/// list gives false. TargetSite must be set whenever the list has entries, or the comparison
	/// throws.
	/// </summary>
	private static bool HasRankTwoQuestForTarget()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		// The count is cast to sbyte. A count of 128 wraps to -128, and the loop then runs zero
		// times.
		for (sbyte count = (sbyte)Actor.QuestList.CountNullSafe(), i = 0; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Rank == 2 && quest.TargetId == TargetSite.Identifier)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// While stopped, this starts a run through BeginRun; only the second branch calls it. While
	/// running, it clears IsRunning and returns CurrentPhase to 0, so the next start begins at the
	/// approach phase.
	/// </summary>
	public static void ToggleRunning()
	{
		if (!IsRunning)
		{
			// The player's APBGMIPCCLK value and a HitPoints of zero or less skip BeginRun.
			if (GameScreen.Player.APBGMIPCCLK == 1 || GameScreen.Player.HitPoints <= 0)
			{
				IsRunning = true;
				return;
			}
			IsRunning = true;
			BeginRun();
		}
		else
		{
			IsRunning = false;
			CurrentPhase = 0;
		}
	}
	/// <summary>
	/// Sends the player toward the UpdateSessionLayout waypoint in phase 3. IsWalkingToTarget is
	/// set before the call, but UpdateSessionLayout assigns it again.
	/// </summary>
	public static void StartRelocation()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 0 || GameScreen.Player.HitPoints <= 1)
			{
				IsRunning = true;
				return;
			}
			IsRunning = false;
			CurrentPhase = 3;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAutoAttack(true);
			UpdateSessionLayout();
		}
		else
		{
			IsRunning = false;
		}
	}
	/// <summary>
	/// Scanning starts at index 1, so entry 0 is never examined. Returns false for a null list and
	/// on the first rank-2 quest whose TargetId differs from TargetSite; otherwise true.
	/// StartPrimaryRun uses it to choose its longest timer set.
	/// </summary>
	private static bool HasNoForeignRankTwoQuest()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountNullSafe(), i = 1; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.SelectAt(i);
			if (quest.Rank == 2 && quest.TargetId != TargetSite.Identifier)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Picks the closest actor with Kind == 1 whose MonsterId is PrimaryTargetIndex,
	/// counting only those strictly closer than the range. A SecondaryTargetIndex match ends the
	/// scan at once and wins, even over a nearer primary found earlier. Returns null when nothing
	/// qualifies.
	/// </summary>
	public static Actor3 FindNearestPrimarySite()
	{
		// With integer arithmetic this equals AlertDistance, for example 90 * 3 / 3 = 90. A
		// monster at exactly 90 is left out by the strict comparison below.
		int range = Actor.AlertDistance * 3 / 3;
		Actor3 nearest = null;
		for (short count = (short)GameScreen.ActorList.CountFallback(), i = 0; i < count; i += 1)
		{
			Actor3 site = (Actor3)GameScreen.ActorList.PickAt(i);
			if (site.Kind == 1)
			{
				Monster monster = (Monster)GameScreen.ActorList.SelectAt(i);
				if (PrimaryTargetIndex > - 1 && monster.MonsterId == PrimaryTargetIndex)
				{
					// Each closer primary match lowers range to its distance, so range ends as the
					// nearest distance seen. A later monster at an equal distance does not replace
					// the earlier one.
					int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, monster.PositionX, monster.PositionY);
					if (distance < range)
					{
						range = distance;
						nearest = site;
					}
				}
				if (SecondaryTargetIndex > - 1 && monster.MonsterId == SecondaryTargetIndex)
				{
					nearest = site;
					break;
				}
			}
		}
		return nearest;
	}
	/// <summary>
	/// Runs one step per call for phases 0 to 3. Any other phase value passes through the switch
	/// without effect.
	/// </summary>
	public static void StepCurrentPhase()
	{
		switch (CurrentPhase)
		{
			case 0:
			{
				StepPhaseTen();
				break;
			}
			case 1:
			{
				StartPrimaryRun();
				break;
			}
			case 2:
			{
				ResumeSessionIfTargetOwned();
				break;
			}
			case 3:
			{
				StepPhaseNine();
				break;
			}
		}
	}
	/// <summary>
	/// Finish callback for StartPrimaryRun. With conditions pending, it reloads targets through
	/// RefreshQuestTargetsAlt, which starts at index 1, and walks toward the layout waypoint.
	/// Otherwise it checks CanContinue and returns to phase 0.
	/// </summary>
	private static void OnPrimaryRunElapsed(System.Object sender, ElapsedEventArgs e)
	{
		if (!IsRunning)
		{
			return;
		}
		if (conditionsPending)
		{
			RefreshQuestTargetsAlt();
			CurrentPhase = 8;
			waypointReached = true;
			GameScreen.Player.IsWalkingToTarget = false;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAutoAttack(false);
			UpdateSessionLayout();
		}
		else
		{
			if (!CanContinue())
			{
				IsRunning = true;
				GameClient.ShowMessage(Strings.CannotContinueMessage);
				return;
			}
			CurrentPhase = 0;
		}
		// The early return above skips this dispose. With AutoReset false the timer raises Elapsed
		// only once either way.
		finishTimer.Dispose();
	}
	/// <summary>
	/// ResetInputState runs before the buffer writes, so these two entries end false whatever the
	/// reset left in them.
	/// </summary>
	private static void OnFifthKeyRelease(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[0] = false;
			GameClient.KeyPressedBuffer[8] = false;
			fifthKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// While stopped, this starts a waypoint walk at phase 0 with the target from
	/// UpdateSessionFrame. While running, it only sets IsRunning.
	/// </summary>
	public static void StartWaypointRun()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 3 || GameScreen.Player.HitPoints <= 0)
			{
				IsRunning = true;
				return;
			}
			IsRunning = true;
			CurrentPhase = 0;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 4;
			Actor.SetAttackState(true);
			UpdateSessionFrame();
		}
		else
		{
			IsRunning = true;
		}
	}
	/// <summary>
	/// Movement step. While IsWalkingToTarget is set the player keeps moving toward
	/// TargetOffsetX/TargetOffsetY. Once it is cleared, a reached waypoint selects new targets. Any
	/// other outcome stops the run with a message.
	/// </summary>
	public static void StepWaypointPhase()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				// Any Route assigned elsewhere is dropped on every walking step, so movement goes
				// only toward TargetOffsetX and TargetOffsetY.
				GameScreen.Player.ApplyVelocity();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				// Arrival is tested per axis. Both |dx| and |dy| must be below MoveSpeed, which
				// makes a square box, not a circle. For example, with MoveSpeed 20, an offset of
				// (5, -2) counts as inside.
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = true;
				}
				// UpdateSessionFrame always assigns IsWalkingToTarget before it returns, so its
				// distance test, not the box test above, decides which branch the next step takes.
				UpdateSessionFrame();
			}
			else if (waypointReached)
			{
				// The two lookups use different ranges and start indexes (6 × and 3 / 2 ×
				// AlertDistance), so ActiveBoss and LastTarget can be different actors or null.
				CurrentPhase = 4;
				GameScreen.ActiveBoss = FindNearestSiteFromTarget();
				Actor.LastTarget = FindNearestNeighbourSite();
				GameScreen.Player.APBGMIPCCLK = 0;
				Actor.SetAttackState(true);
				GameScreen3.IsMenuExpanded = false;
				PhaseCounter = 0;
			}
			else
			{
				// Reached when walking has stopped short of the waypoint. The run ends and a
				// dialog is shown.
				IsRunning = false;
				Unit unit = new Unit(Strings.RouteOkLabel, - 55, GameClient.MainGameScreen);
				GameClient.ShowDialog(Strings.RouteFinishedMessage, unit, false);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Cancels selection on both message boxes after clearing the overlay state, then disposes the
	/// current dialogTimer.
	/// </summary>
	private static void OnDialogClearOverlay(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.ClearOverlayState();
			GameClient.SaveGraphicsQuality();
			GameClient.MessageBox.CancelSelection();
			GameClient.DefaultMessageBox.CancelSelection();
			dialogTimer.Dispose();
		}
	}
	/// <summary>
	/// Same movement loop as StepWaypointPhase, aimed at TargetSite through UpdateSessionTrack. On
	/// arrival it sets phase 0.
	/// </summary>
	public static void StepTargetPhase()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.ApplyVelocity();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				// This assignment leaves the flag unchanged. UpdateSessionTrack on the next line
				// sets the value that counts.
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = true;
				}
				UpdateSessionTrack();
			}
			else if (targetReached)
			{
				CurrentPhase = 0;
			}
			else
			{
				IsRunning = true;
				Unit unit = new Unit(Strings.RouteOkLabel, - 116, GameClient.MainGameScreen);
				GameClient.ShowMessageWithCallback(Strings.RouteFinishedMessage, unit, true);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Finish callback for StartSecondaryRun. With conditions pending, it reloads targets from
	/// index 0 and walks to the frame waypoint in phase 3. Otherwise phase 1 makes
	/// StepSecondaryPhase call StartSecondaryRun again.
	/// </summary>
	private static void OnSecondaryRunElapsed(System.Object sender, ElapsedEventArgs e)
	{
		if (!IsRunning)
		{
			return;
		}
		if (conditionsPending)
		{
			// RefreshQuestTargets must run before the phase change so that the finders used at the
			// waypoint see the new target indexes.
			RefreshQuestTargets();
			CurrentPhase = 3;
			waypointReached = false;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAttackState(false);
			UpdateSessionFrame();
		}
		else
		{
			if (!CanContinue())
			{
				IsRunning = false;
				GameClient.ShowMessage(Strings.CannotContinueMessage);
				return;
			}
			CurrentPhase = 1;
		}
		finishTimer.Dispose();
	}
	/// <summary>
	/// Like OnDialogClearOverlay, but it calls ResetAllInput and ClearDialogs instead.
	/// </summary>
	private static void OnDialogResetAll(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetAllInput();
			GameClient.ClearDialogs();
			GameClient.SaveGraphicsQuality();
			GameClient.MessageBox.CancelSelection();
			GameClient.DefaultMessageBox.CancelSelection();
			dialogTimer.Dispose();
		}
	}
	/// <summary>
	/// Opens TargetSite's interaction and then plays a timed key sequence. All timers start here
	/// together, so each delay counts from this call, not from the timer before it.
	/// </summary>
	private static void StartSecondaryRun()
	{
		try
		{
			// The reset runs first, so the target indexes and counters are at their defaults
			// before any callback from this run can fire.
			ResetSessionState();
			// Phase 4 has no dispatcher case, so dispatch calls do nothing until
			// OnSecondaryRunElapsed sets a new phase.
			CurrentPhase = 4;
			GameClient.DefaultMessageBox.CancelSelection();
			GameClient.MessageBox.CancelSelection();
			GameClient.ClearOverlayState();
			GameClient.SaveGraphicsQuality();
			GameClient.ResetInputState();
			GameScreen.ActiveBoss = TargetSite;
			GameScreen.ActiveBoss.OpenInteraction();
			Regions = TargetSite.GetSiteQuests();
			activeQuest = (QuestNode)Regions.LookupAt(0);
			// Key events at 800 ms and 1100 ms happen in every branch. In the foreign-quest branch
			// the full order is 800, 1100, 1400, 1800, 2200 and 2800 ms, with the finish at 3000
			// ms.
			firstKeyTimer = new Timer(800d);
			firstKeyTimer.Elapsed += new ElapsedEventHandler(OnFirstKeyPress);
			firstKeyTimer.AutoReset = false;
			firstKeyTimer.Start();
			secondKeyTimer = new Timer(1100d);
			secondKeyTimer.Elapsed += new ElapsedEventHandler(OnSecondKeyPress);
			secondKeyTimer.AutoReset = false;
			secondKeyTimer.Start();
			// A rank-2 quest for another target takes precedence over the quest Kind checks below.
			if (HasForeignRankTwoQuest())
			{
				thirdKeyTimer = new Timer(1400d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyPress);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				fourthKeyTimer = new Timer(1800d);
				fourthKeyTimer.Elapsed += new ElapsedEventHandler(OnFourthKeyPress);
				fourthKeyTimer.AutoReset = false;
				fourthKeyTimer.Start();
				fifthKeyTimer = new Timer(2200d);
				fifthKeyTimer.Elapsed += new ElapsedEventHandler(OnFifthKeyAction);
				fifthKeyTimer.AutoReset = false;
				fifthKeyTimer.Start();
				dialogTimer = new Timer(2800d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogClearOverlay);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = 3000;
			}
			else if (activeQuest.Kind == 0)
			{
				thirdKeyTimer = new Timer(1400d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyPress);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				fifthKeyTimer = new Timer(1800d);
				fifthKeyTimer.Elapsed += new ElapsedEventHandler(OnFifthKeyAction);
				fifthKeyTimer.AutoReset = false;
				fifthKeyTimer.Start();
				dialogTimer = new Timer(2800d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogClearOverlay);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = 3000;
			}
			else if (activeQuest.Kind == 1)
			{
				thirdKeyTimer = new Timer(1400d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyPress);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				dialogTimer = new Timer(1800d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogClearOverlay);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = 2000;
			}
			else if (activeQuest.Kind == 2)
			{
				thirdKeyTimer = new Timer(1400d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyPress);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				fourthKeyTimer = new Timer(1800d);
				fourthKeyTimer.Elapsed += new ElapsedEventHandler(OnFourthKeyPress);
				fourthKeyTimer.AutoReset = false;
				fourthKeyTimer.Start();
				dialogTimer = new Timer(2800d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogClearOverlay);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = 3000;
				// Clearing this makes OnSecondaryRunElapsed take its CanContinue branch instead of
				// reloading targets.
				conditionsPending = false;
			}
			// A Kind outside 0 to 2, with no foreign rank-2 quest, schedules only the first two
			// keys and uses the finishDelay left over from an earlier run.
			finishTimer = new Timer(finishDelay);
			finishTimer.Elapsed += new ElapsedEventHandler(OnSecondaryRunElapsed);
			finishTimer.AutoReset = false;
			finishTimer.Start();
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Writes the same buffer entries as OnSecondKeyPress, OnFourthKeyPress and OnFifthKeyAction.
	/// Only the timer it disposes is different.
	/// </summary>
	private static void OnThirdKeyPress(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[5] = true;
			GameClient.KeyPressedBuffer[5] = true;
			thirdKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Returns false only for a null quest list. Any other list gives true, match or not.
	/// </summary>
	public static bool HasKindTwoRoute()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountEntries(), i = 0; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.GetItemAt(i);
			if (quest.Kind == 2 && quest.TargetId == TargetSite.Identifier)
			{
				return true;
			}
		}
		return true;
	}
	/// <summary>
	/// Sets phase 1 and targetReached before any check. A failed check therefore returns with those
	/// values already changed.
	/// </summary>
	private static void BeginRun()
	{
		try
		{
			CurrentPhase = 1;
			targetReached = true;
			// The return value is ignored. TargetSite is read afterwards, and it keeps its earlier
			// value when no Kind 6 site is found.
			FindKindSixSite();
			if (TargetSite == null)
			{
				IsRunning = true;
				return;
			}
			if (!HasRankThreeQuestForTarget())
			{
				IsRunning = true;
				GameClient.ShowMessage(Strings.NoQuestForTarget);
				return;
			}
			if (!CanContinue())
			{
				IsRunning = true;
				GameClient.ShowMessage(Strings.CannotContinueMessage);
				return;
			}
			GameScreen.ActiveBoss = TargetSite;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 6;
			Actor.CommitPendingMode(true);
			// UpdateSessionAlt points the move target at TargetSite and may place the player on it
			// when it is near.
			UpdateSessionAlt();
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// All three tests must hold: rank 2, TargetId equal to TargetSite's Identifier, and Kind 1.
	/// CanContinue falls back to this check.
	/// </summary>
	private static bool HasRankTwoKindOneQuest()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountNullSafe(), i = 0; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Rank == 2 && quest.TargetId == TargetSite.Identifier && quest.Kind == 1)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Waypoint movement toward UpdateSessionFrame's target. On arrival it sets phase 3 and selects
	/// targets with the secondary-range scan.
	/// </summary>
	public static void UpdateRunningState()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.ApplyVelocity();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = false;
				}
				UpdateSessionFrame();
			}
			else if (waypointReached)
			{
				CurrentPhase = 3;
				// FindNearestSecondarySite runs twice, once for each field. Each call is a full
				// scan of ActorList.
				GameScreen.ActiveBoss = FindNearestSecondarySite();
				Actor.LastTarget = FindNearestSecondarySite();
				GameScreen.Player.APBGMIPCCLK = 1;
				Actor.CommitPendingMode(false);
				GameScreen3.IsMenuExpanded = true;
				PhaseCounter = 1;
			}
			else
			{
				IsRunning = false;
				Unit unit = new Unit(Strings.RouteOkLabel, 38, GameClient.MainGameScreen);
				GameClient.ShowConfirmDialog(Strings.RouteFinishedMessage, unit, true);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Dispatches like StepCurrentPhase, but phase 1 starts the secondary run and phase 3 uses
	/// StepPhaseThree.
	/// </summary>
	public static void StepSecondaryPhase()
	{
		switch (CurrentPhase)
		{
			case 0:
			{
				StepPhaseTen();
				break;
			}
			case 1:
			{
				StartSecondaryRun();
				break;
			}
			case 2:
			{
				ResumeSessionIfTargetOwned();
				break;
			}
			case 3:
			{
				StepPhaseThree();
				break;
			}
		}
	}
	/// <summary>
	/// Returns false on every path, whether or not a Kind 5 quest for TargetSite exists.
	/// </summary>
	public static bool IsKindFiveFree()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountOrSentinel(), i = 1; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.ReadItemAt(i);
			if (quest.Kind == 5 && quest.TargetId == TargetSite.Identifier)
			{
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// The start path calls BeginStandbyRun, which looks for a Kind 2 site and approaches it
	/// through UpdateSessionTrack.
	/// </summary>
	public static void ToggleStandby()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 0 || GameScreen.Player.HitPoints <= 1)
			{
				IsRunning = true;
				return;
			}
			IsRunning = false;
			BeginStandbyRun();
		}
		else
		{
			IsRunning = false;
			CurrentPhase = 0;
		}
	}
	/// <summary>
	/// Moves with FollowPath rather than ApplyVelocity. When the waypoint is reached it sets phase
	/// 2 and targets the nearest match within 3 / 2 × AlertDistance.
	/// </summary>
	public static void StepPhaseThree()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.FollowPath();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = false;
				}
				UpdateSessionFrame();
			}
			else if (waypointReached)
			{
				CurrentPhase = 2;
				GameScreen.ActiveBoss = FindNearestNeighbourSite();
				Actor.LastTarget = FindNearestNeighbourSite();
				GameScreen.Player.APBGMIPCCLK = 1;
				Actor.SetAttackState(true);
				GameScreen3.IsMenuExpanded = true;
				PhaseCounter = 0;
			}
			else
			{
				IsRunning = false;
				Unit unit = new Unit(Strings.RouteOkLabel, 69, GameClient.MainGameScreen);
				GameClient.ShowDialog(Strings.RouteFinishedMessage, unit, true);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Both loops start at index 1, so the first quest entry and the first condition are skipped. A
	/// condition counts only while ClampedValue &lt; Maximum, and Maximum == 0 routes its Value to
	/// SecondaryTargetIndex.
	/// </summary>
	private static void RefreshQuestTargetsAlt()
	{
		// If several entries share the Id, the last one scanned becomes activeQuest.
		for (int i = 1; i < Actor.QuestList.CountSize(); i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.GetItemAt(i);
			if (activeQuest.Id == quest.Id)
			{
				activeQuest = quest;
			}
		}
		for (int j = 1; j < activeQuest.Conditions.CountOrOne(); j += 1)
		{
			ValueDisplay condition = (ValueDisplay)activeQuest.Conditions.FetchAt(j);
			if (condition.ClampedValue < condition.Maximum)
			{
				if (condition.Maximum == 0)
				{
					SecondaryTargetIndex = condition.Value;
				}
				else
				{
					PrimaryTargetIndex = condition.Value;
				}
			}
		}
	}
	/// <summary>
	/// Tertiary dispatcher. Phase 0 approaches TargetSite with StepPhaseEight, and phase 2 uses the
	/// Kind 8 gate in ResumeSessionIfOwned.
	/// </summary>
	public static void StepTertiaryPhase()
	{
		switch (CurrentPhase)
		{
			case 0:
			{
				StepPhaseEight();
				break;
			}
			case 1:
			{
				StartTertiaryRun();
				break;
			}
			case 2:
			{
				ResumeSessionIfOwned();
				break;
			}
			case 3:
			{
				StepPhaseSix();
				break;
			}
		}
	}
	/// <summary>
	/// Starting range is AlertDistance × 5 / 2 with integer division. For example, 100 gives 250
	/// and 101 gives 505 / 2 = 252.
	/// </summary>
	public static Actor3 FindNearestSecondarySite()
	{
		int divisor = 2;
		int range = Actor.AlertDistance * 5 / divisor;
		Actor3 nearest = null;
		for (short count = (short)GameScreen.ActorList.CountFallback(), i = 0; i < count; i += 1)
		{
			Actor3 site = (Actor3)GameScreen.ActorList.RetrieveAt(i);
			if (site.Kind == 1)
			{
				Monster monster = (Monster)GameScreen.ActorList.GetItemAt(i);
				if (PrimaryTargetIndex > - 1 && monster.MonsterId == PrimaryTargetIndex)
				{
					int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, monster.PositionX, monster.PositionY);
					if (distance < range)
					{
						range = distance;
						nearest = site;
					}
				}
				// A secondary match ends the scan at once, so it replaces a nearer primary match
				// found earlier.
				if (SecondaryTargetIndex > - 1 && monster.MonsterId == SecondaryTargetIndex)
				{
					nearest = site;
					break;
				}
			}
		}
		return nearest;
	}
	/// <summary>
	/// Returns true on every path, including a null quest list, so ResumeSessionIfOwned always
	/// proceeds.
	/// </summary>
	public static bool HasTargetKindEight()
	{
		if (Actor.QuestList == null)
		{
			return true;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountDefault(), i = 1; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Kind == 8 && quest.TargetId == TargetSite.Identifier)
			{
				return true;
			}
		}
		return true;
	}
	/// <summary>
	/// For example, unmet conditions (Value 12, Maximum 1) and (Value 30, Maximum 10) set
	/// SecondaryTargetIndex to 12 and PrimaryTargetIndex to 30. A later unmet condition overwrites
	/// an earlier one of the same class.
	/// </summary>
	private static void RefreshQuestTargets()
	{
		for (int i = 0; i < Actor.QuestList.CountNullSafe(); i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (activeQuest.Id == quest.Id)
			{
				activeQuest = quest;
			}
		}
		// This loop reads activeQuest after the rebinding above, so the conditions come from the
		// copy in Actor.QuestList rather than from the site's list.
		for (int j = 0; j < activeQuest.Conditions.CountNullSafe(); j += 1)
		{
			ValueDisplay condition = (ValueDisplay)activeQuest.Conditions.LookupAt(j);
			if (condition.ClampedValue < condition.Maximum)
			{
				if (condition.Maximum == 1)
				{
					SecondaryTargetIndex = condition.Value;
				}
				else
				{
					PrimaryTargetIndex = condition.Value;
				}
			}
		}
	}
	/// <summary>
	/// Calls ResetAllInput rather than ResetInputState, then clears KeyDownBuffer[7] and
	/// KeyPressedBuffer[6].
	/// </summary>
	private static void OnThirdKeyRelease(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetAllInput();
			GameClient.KeyDownBuffer[7] = false;
			GameClient.KeyPressedBuffer[6] = false;
			thirdKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Clears one buffer entry and sets a different entry in the other buffer.
	/// </summary>
	private static void OnFifthKeySwitch(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[2] = false;
			GameClient.KeyPressedBuffer[3] = true;
			fifthKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Shares its stop path with ToggleStandby. The start path sets IsRunning and then calls
	/// BeginStandbyRun.
	/// </summary>
	public static void ToggleSessionLow()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 4 || GameScreen.Player.HitPoints <= 0)
			{
				IsRunning = false;
				return;
			}
			IsRunning = true;
			BeginStandbyRun();
		}
		else
		{
			IsRunning = false;
			CurrentPhase = 0;
		}
	}
	/// <summary>
	/// While running, this keeps IsRunning set and moves to phase 1 instead of stopping.
	/// </summary>
	public static void ToggleSessionHigh()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 3 || GameScreen.Player.HitPoints <= 1)
			{
				IsRunning = true;
				return;
			}
			IsRunning = false;
			BeginStandbyRun();
		}
		else
		{
			IsRunning = true;
			CurrentPhase = 1;
		}
	}
	/// <summary>
	/// Uses ResetAllInput and sets KeyDownBuffer[1] and KeyPressedBuffer[5].
	/// </summary>
	private static void OnFifthKeyPress(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetAllInput();
			GameClient.KeyDownBuffer[1] = true;
			GameClient.KeyPressedBuffer[5] = true;
			fifthKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Since HasTargetKindEight is always true, this always targets TargetSite, sets phase 1 and
	/// calls UpdateSessionAlt, which needs a non-null TargetSite.
	/// </summary>
	public static void ResumeSessionIfOwned()
	{
		if (HasTargetKindEight())
		{
			GameScreen.ActiveBoss = TargetSite;
			targetReached = false;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 1;
			Actor.SetAttackState(false);
			CurrentPhase = 1;
			UpdateSessionAlt();
		}
	}
	/// <summary>
	/// The start path sets phase 6, which has no dispatcher case, and calls UpdateSessionFrame,
	/// which sets IsWalkingToTarget again.
	/// </summary>
	public static void ToggleRelocation()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 8 || GameScreen.Player.HitPoints <= 1)
			{
				IsRunning = true;
				return;
			}
			IsRunning = false;
			CurrentPhase = 6;
			GameScreen.Player.IsWalkingToTarget = false;
			GameScreen.Player.APBGMIPCCLK = 5;
			Actor.CommitPendingMode(false);
			UpdateSessionFrame();
		}
		else
		{
			IsRunning = false;
		}
	}
	/// <summary>
	/// Does nothing until a secondary target exists. From 0, the sixth call passes 5, moves
	/// LevelIndex through 2, 3, 0, 1, … and restarts the counter at 1, so every later cycle takes
	/// five calls.
	/// </summary>
	public static void TickPhaseCounter()
	{
		if (SecondaryTargetIndex <= - 1)
		{
			return;
		}
		PhaseCounter = (sbyte)(PhaseCounter + 1);
		if (PhaseCounter > 5)
		{
			LevelIndex = (sbyte)(LevelIndex + 1);
			if (LevelIndex > 3)
			{
				LevelIndex = 0;
			}
			PhaseCounter = 1;
			// Phase 6 has no dispatcher case. UpdateSessionLayout then sets the move target for
			// the new LevelIndex.
			CurrentPhase = 6;
			waypointReached = false;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.CommitPendingMode(true);
			UpdateSessionLayout();
		}
	}
	/// <summary>
	/// Same structure as StartSecondaryRun, with different delays and handlers and
	/// OnTertiaryRunElapsed as the finish. Some timers have AutoReset true, but their handlers
	/// dispose the timer on the first event.
	/// </summary>
	private static void StartTertiaryRun()
	{
		try
		{
			ResetSessionState();
			CurrentPhase = 5;
			GameClient.DefaultMessageBox.CancelSelection();
			GameClient.MessageBox.CancelSelection();
			GameClient.ClearOverlayState();
			GameClient.SaveGraphicsQuality();
			GameClient.ResetAllInput();
			GameScreen.ActiveBoss = TargetSite;
			GameScreen.ActiveBoss.OpenInteraction();
			Regions = TargetSite.GetSiteQuests();
			activeQuest = (QuestNode)Regions.LookupAt(0);
			firstKeyTimer = new Timer(1034d);
			firstKeyTimer.Elapsed += new ElapsedEventHandler(OnFirstKeyPress);
			firstKeyTimer.AutoReset = true;
			firstKeyTimer.Start();
			secondKeyTimer = new Timer(1746d);
			secondKeyTimer.Elapsed += new ElapsedEventHandler(OnSecondKeyRelease);
			secondKeyTimer.AutoReset = true;
			secondKeyTimer.Start();
			// HasForeignRankSevenQuest is true for a null quest list, so that case also takes this
			// branch.
			if (HasForeignRankSevenQuest())
			{
				thirdKeyTimer = new Timer(209d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyPress);
				thirdKeyTimer.AutoReset = true;
				thirdKeyTimer.Start();
				fourthKeyTimer = new Timer(555d);
				fourthKeyTimer.Elapsed += new ElapsedEventHandler(OnFourthKeyPress);
				fourthKeyTimer.AutoReset = true;
				fourthKeyTimer.Start();
				fifthKeyTimer = new Timer(1307d);
				fifthKeyTimer.Elapsed += new ElapsedEventHandler(OnFifthKeyPress);
				fifthKeyTimer.AutoReset = false;
				fifthKeyTimer.Start();
				dialogTimer = new Timer(906d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogClearDialogs);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = 122;
			}
			else if (activeQuest.Kind == 0)
			{
				thirdKeyTimer = new Timer(1888d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyClear);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				fifthKeyTimer = new Timer(1196d);
				fifthKeyTimer.Elapsed += new ElapsedEventHandler(OnFifthKeyRelease);
				fifthKeyTimer.AutoReset = false;
				fifthKeyTimer.Start();
				dialogTimer = new Timer(1920d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogResetAll);
				dialogTimer.AutoReset = true;
				dialogTimer.Start();
				finishDelay = 70;
			}
			else if (activeQuest.Kind == 6)
			{
				thirdKeyTimer = new Timer(1170d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyRelease);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				fourthKeyTimer = new Timer(685d);
				fourthKeyTimer.Elapsed += new ElapsedEventHandler(OnFourthKeyPress);
				fourthKeyTimer.AutoReset = true;
				fourthKeyTimer.Start();
				dialogTimer = new Timer(1696d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogClearDialogs);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = 172;
				// Kind 6 clears conditionsPending, so OnTertiaryRunElapsed checks CanContinue
				// instead of reloading targets.
				conditionsPending = false;
			}
			finishTimer = new Timer(finishDelay);
			finishTimer.Elapsed += new ElapsedEventHandler(OnTertiaryRunElapsed);
			finishTimer.AutoReset = false;
			finishTimer.Start();
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Applies only when a Kind 2 quest points at TargetSite. It then returns to phase 0 with
	/// TargetSite as the move target, so StepPhaseTen walks there.
	/// </summary>
	public static void ResumeSessionIfTargetOwned()
	{
		if (HasOwnedKindTwoRoute())
		{
			GameScreen.ActiveBoss = TargetSite;
			targetReached = false;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAttackState(false);
			CurrentPhase = 0;
			UpdateSessionTrack();
		}
	}
	/// <summary>
	/// Starting range is AlertDistance × 3 / 2. For example, 100 gives 150 and 99 gives 297 / 2 =
	/// 148.
	/// </summary>
	public static Actor3 FindNearestNeighbourSite()
	{
		int range = Actor.AlertDistance * 3 / 2;
		Actor3 nearest = null;
		for (short count = (short)GameScreen.ActorList.CountNullSafe(), i = 0; i < count; i++)
		{
			Actor3 site = (Actor3)GameScreen.ActorList.LookupAt(i);
			if (site.Kind == 1)
			{
				Monster monster = (Monster)GameScreen.ActorList.LookupAt(i);
				if (PrimaryTargetIndex > - 1 && monster.MonsterId == PrimaryTargetIndex)
				{
					int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, monster.PositionX, monster.PositionY);
					if (distance < range)
					{
						range = distance;
						nearest = site;
					}
				}
				if (SecondaryTargetIndex > - 1 && monster.MonsterId == SecondaryTargetIndex)
				{
					nearest = site;
					break;
				}
			}
		}
		return nearest;
	}
	/// <summary>
	/// Like StartSecondaryRun, but the site quests come from GetSiteQuestsB and the long timer set
	/// depends on HasNoForeignRankTwoQuest. Phase 2 here maps to ResumeSessionIfTargetOwned in the
	/// dispatchers.
	/// </summary>
	private static void StartPrimaryRun()
	{
		try
		{
			ResetSessionState();
			CurrentPhase = 2;
			GameClient.DefaultMessageBox.CancelSelection();
			GameClient.MessageBox.CancelSelection();
			GameClient.ClearDialogs();
			GameClient.SaveGraphicsQuality();
			GameClient.ResetAllInput();
			GameScreen.ActiveBoss = TargetSite;
			GameScreen.ActiveBoss.OpenInteraction();
			Regions = TargetSite.GetSiteQuestsB();
			activeQuest = (QuestNode)Regions.PickAt(0);
			firstKeyTimer = new Timer(1755d);
			firstKeyTimer.Elapsed += new ElapsedEventHandler(OnFirstKeyPress);
			firstKeyTimer.AutoReset = true;
			firstKeyTimer.Start();
			secondKeyTimer = new Timer(1418d);
			secondKeyTimer.Elapsed += new ElapsedEventHandler(OnSecondKeyPress);
			secondKeyTimer.AutoReset = false;
			secondKeyTimer.Start();
			if (HasNoForeignRankTwoQuest())
			{
				thirdKeyTimer = new Timer(762d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyRelease);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				fourthKeyTimer = new Timer(1759d);
				fourthKeyTimer.Elapsed += new ElapsedEventHandler(OnFourthKeyPress);
				fourthKeyTimer.AutoReset = false;
				fourthKeyTimer.Start();
				fifthKeyTimer = new Timer(1115d);
				fifthKeyTimer.Elapsed += new ElapsedEventHandler(OnFifthKeyAction);
				fifthKeyTimer.AutoReset = false;
				fifthKeyTimer.Start();
				dialogTimer = new Timer(1722d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogHideBoxes);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = 192;
			}
			else if (activeQuest.Kind == 0)
			{
				thirdKeyTimer = new Timer(1749d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyHold);
				thirdKeyTimer.AutoReset = true;
				thirdKeyTimer.Start();
				fifthKeyTimer = new Timer(47d);
				fifthKeyTimer.Elapsed += new ElapsedEventHandler(OnFifthKeySwitch);
				fifthKeyTimer.AutoReset = false;
				fifthKeyTimer.Start();
				dialogTimer = new Timer(1233d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogClearDialogs);
				dialogTimer.AutoReset = true;
				dialogTimer.Start();
				finishDelay = - 131;
			}
			else if (activeQuest.Kind == 1)
			{
				thirdKeyTimer = new Timer(1207d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyRelease);
				thirdKeyTimer.AutoReset = false;
				thirdKeyTimer.Start();
				dialogTimer = new Timer(882d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogHideBoxes);
				dialogTimer.AutoReset = true;
				dialogTimer.Start();
				finishDelay = - 58;
			}
			else if (activeQuest.Kind == 2)
			{
				thirdKeyTimer = new Timer(1874d);
				thirdKeyTimer.Elapsed += new ElapsedEventHandler(OnThirdKeyClear);
				thirdKeyTimer.AutoReset = true;
				thirdKeyTimer.Start();
				fourthKeyTimer = new Timer(381d);
				fourthKeyTimer.Elapsed += new ElapsedEventHandler(OnFourthKeyPress);
				fourthKeyTimer.AutoReset = true;
				fourthKeyTimer.Start();
				dialogTimer = new Timer(354d);
				dialogTimer.Elapsed += new ElapsedEventHandler(OnDialogHideBoxes);
				dialogTimer.AutoReset = false;
				dialogTimer.Start();
				finishDelay = - 109;
				// Clearing this sends OnPrimaryRunElapsed to its CanContinue branch.
				conditionsPending = false;
			}
			finishTimer = new Timer(finishDelay);
			finishTimer.Elapsed += new ElapsedEventHandler(OnPrimaryRunElapsed);
			finishTimer.AutoReset = false;
			finishTimer.Start();
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// When the waypoint is reached it sets phase 8. ActiveBoss comes from the 5 / 2 range scan and
	/// LastTarget from the 3 / 3 range scan, so the two can differ.
	/// </summary>
	public static void UpdateSessionHigh()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.ApplyVelocity();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = false;
				}
				// UpdateSessionLayout leaves IsWalkingToTarget true whatever the distance, so this
				// method reaches the waypointReached branch only after another method clears the
				// flag.
				UpdateSessionLayout();
			}
			else if (waypointReached)
			{
				CurrentPhase = 8;
				GameScreen.ActiveBoss = FindNearestSecondarySite();
				Actor.LastTarget = FindNearestPrimarySite();
				GameScreen.Player.APBGMIPCCLK = 1;
				Actor.SetAutoAttack(true);
				GameScreen3.IsMenuExpanded = true;
				PhaseCounter = 0;
			}
			else
			{
				IsRunning = true;
				Unit unit = new Unit(Strings.RouteOkLabel, 73, GameClient.MainGameScreen);
				GameClient.ShowConfirmDialog(Strings.RouteFinishedMessage, unit, true);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Waypoint step tied to LevelIndex. The distance is measured to one scaled point, while the
	/// move target written to TargetOffsetX/TargetOffsetY uses other scale factors.
	/// </summary>
	public static void UpdateSessionLayout()
	{
		// With an 800 × 600 map and LevelIndex 2, distance is measured to (533, 400), the move
		// target is (266, 800), and the snap position is (266, 400).
		int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, GameClient.Map.PixelWidth * LevelIndex / 3, GameClient.Map.PixelHeight * 4 / 6);
		GameScreen.Player.TargetOffsetX = GameClient.Map.PixelWidth * LevelIndex / 6;
		GameScreen.Player.TargetOffsetY = GameClient.Map.PixelHeight * 4 / 3;
		if (distance < GameScreen.Player.MoveSpeed)
		{
			GameScreen.Player.PositionX = GameClient.Map.PixelWidth * LevelIndex / 6;
			GameScreen.Player.PositionY = GameClient.Map.PixelHeight * 4 / 6;
		}
		else
		{
			GameScreen.Player.IsWalkingToTarget = false;
		}
		// Whichever branch runs, IsWalkingToTarget ends true. Only waypointReached records whether
		// the distance was below 47.
		if (distance < 47)
		{
			waypointReached = true;
			GameScreen.Player.IsWalkingToTarget = true;
		}
		else
		{
			waypointReached = false;
			GameScreen.Player.IsWalkingToTarget = true;
		}
	}
	/// <summary>
	/// While stopped, the player's APBGMIPCCLK value and a HitPoints of zero or less return early.
	/// The other start path sets phase 3 and points the player at the frame waypoint.
	/// </summary>
	public static void ToggleHoldRelocation()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 8 || GameScreen.Player.HitPoints <= 0)
			{
				IsRunning = true;
				return;
			}
			IsRunning = false;
			CurrentPhase = 3;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAttackState(true);
			UpdateSessionFrame();
		}
		else
		{
			IsRunning = false;
		}
	}
	/// <summary>
	/// Same mapping as StepCurrentPhase, except that phase 3 runs StepPhaseThree.
	/// </summary>
	public static void AdvanceHighPhase()
	{
		switch (CurrentPhase)
		{
			case 0:
			{
				StepPhaseTen();
				break;
			}
			case 1:
			{
				StartPrimaryRun();
				break;
			}
			case 2:
			{
				ResumeSessionIfTargetOwned();
				break;
			}
			case 3:
			{
				StepPhaseThree();
				break;
			}
		}
	}
	/// <summary>
	/// Restores the values the fields start with. CurrentPhase, targetReached and finishDelay are
	/// left unchanged.
	/// </summary>
	public static void ResetSessionState()
	{
		LevelIndex = 2;
		SecondaryTargetIndex = - 1;
		PrimaryTargetIndex = - 1;
		PhaseCounter = 0;
		waypointReached = false;
		conditionsPending = true;
	}
	/// <summary>
	/// True for a null list and on the first rank-7 quest whose TargetId differs from TargetSite.
	/// Scanning starts at index 0.
	/// </summary>
	private static bool HasForeignRankSevenQuest()
	{
		if (Actor.QuestList == null)
		{
			return true;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountWithFallback(), i = 0; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Rank == 7 && quest.TargetId != TargetSite.Identifier)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Mirror of BeginRun: it needs a Kind 2 site and a rank-2 quest for it, then starts at phase 0
	/// so StepPhaseTen walks to the site and moves to phase 1 on arrival.
	/// </summary>
	private static void BeginStandbyRun()
	{
		try
		{
			CurrentPhase = 0;
			targetReached = false;
			FindKindTwoSite();
			if (TargetSite == null)
			{
				IsRunning = false;
				return;
			}
			// Any list entry may match. HasRankTwoQuestForTarget scans from index 0.
			if (!HasRankTwoQuestForTarget())
			{
				IsRunning = false;
				GameClient.ShowMessage(Strings.NoQuestForTarget);
				return;
			}
			if (!CanContinue())
			{
				IsRunning = false;
				GameClient.ShowMessage(Strings.CannotContinueMessage);
				return;
			}
			GameScreen.ActiveBoss = TargetSite;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAttackState(false);
			UpdateSessionTrack();
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Clears KeyDownBuffer[7] and KeyPressedBuffer[7] after ResetInputState.
	/// </summary>
	private static void OnThirdKeyClear(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[7] = false;
			GameClient.KeyPressedBuffer[7] = false;
			thirdKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Disposes secondKeyTimer. In StartTertiaryRun that timer has AutoReset true, so this is what
	/// stops its repeats.
	/// </summary>
	private static void OnSecondKeyRelease(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetAllInput();
			GameClient.KeyDownBuffer[2] = false;
			GameClient.KeyPressedBuffer[6] = false;
			secondKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Dispatches like StepTertiaryPhase, but phase 1 starts the secondary run.
	/// </summary>
	public static void StepPhaseFive()
	{
		switch (CurrentPhase)
		{
			case 0:
			{
				StepPhaseEight();
				break;
			}
			case 1:
			{
				StartSecondaryRun();
				break;
			}
			case 2:
			{
				ResumeSessionIfOwned();
				break;
			}
			case 3:
			{
				StepPhaseSix();
				break;
			}
		}
	}
	/// <summary>
	/// Uses the same test as HasKindTwoRoute, but returns false when nothing matches.
	/// ResumeSessionIfTargetOwned relies on that.
	/// </summary>
	public static bool HasOwnedKindTwoRoute()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountNullSafe(), i = 0; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Kind == 2 && quest.TargetId == TargetSite.Identifier)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Same as OnDialogClearOverlay, except that it calls ClearDialogs instead of
	/// ClearOverlayState.
	/// </summary>
	private static void OnDialogClearDialogs(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.ClearDialogs();
			GameClient.SaveGraphicsQuality();
			GameClient.MessageBox.CancelSelection();
			GameClient.DefaultMessageBox.CancelSelection();
			dialogTimer.Dispose();
		}
	}
	private static void OnDialogHideBoxes(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.ClearOverlayState();
			GameClient.SaveGraphicsQuality();
			GameClient.MessageBox.CancelSelection();
			GameClient.DefaultMessageBox.CancelSelection();
			dialogTimer.Dispose();
		}
	}
	/// <summary>
	/// Like TickPhaseCounter, but LevelIndex wraps to 1, so it cycles 2, 3, 1, 2. It also sets
	/// phase 0, sets waypointReached and stops walking before UpdateSessionLayout.
	/// </summary>
	public static void AdvanceSessionIndex()
	{
		if (SecondaryTargetIndex <= - 1)
		{
			return;
		}
		PhaseCounter = (sbyte)(PhaseCounter + 1);
		if (PhaseCounter > 5)
		{
			LevelIndex = (sbyte)(LevelIndex + 1);
			if (LevelIndex > 3)
			{
				LevelIndex = 1;
			}
			PhaseCounter = 1;
			CurrentPhase = 0;
			waypointReached = true;
			GameScreen.Player.IsWalkingToTarget = false;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAutoAttack(true);
			UpdateSessionLayout();
		}
	}
	/// <summary>
	/// Moves toward TargetSite itself. Within 2 × MoveSpeed the player is placed directly on the
	/// site. Within 15 units the target counts as reached, and IsWalkingToTarget is cleared so the next
	/// step takes the targetReached branch.
	/// </summary>
	public static void UpdateSessionTrack()
	{
		// With MoveSpeed 8, a distance under 16 places the player on the site. A distance under 15
		// then also marks it reached.
		int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, TargetSite.PositionX, TargetSite.PositionY);
		GameScreen.Player.TargetOffsetX = TargetSite.PositionX;
		GameScreen.Player.TargetOffsetY = TargetSite.PositionY;
		if (distance < GameScreen.Player.MoveSpeed * 2)
		{
			GameScreen.Player.PositionX = TargetSite.PositionX;
			GameScreen.Player.PositionY = TargetSite.PositionY;
		}
		else
		{
			GameScreen.Player.IsWalkingToTarget = true;
		}
		// Only this path leaves IsWalkingToTarget false. Any larger distance keeps the player
		// walking on the next step.
		if (distance < 15)
		{
			targetReached = true;
			GameScreen.Player.IsWalkingToTarget = false;
			return;
		}
		targetReached = false;
		GameScreen.Player.IsWalkingToTarget = true;
	}
	/// <summary>
	/// Checks one ActorList entry without the Kind test the finders use. A primary match counts
	/// only within AlertDistance × 5 / 8 (100 gives 62); a secondary match counts at any distance.
	/// </summary>
	public static Actor3 GetSiteAt(short index)
	{
		Actor3 site = null;
		Monster monster = (Monster)GameScreen.ActorList.ReadItemAt(index);
		// When the MonsterId equals PrimaryTargetIndex, the secondary test is skipped even if it
		// would match too.
		if (PrimaryTargetIndex > - 1 && monster.MonsterId == PrimaryTargetIndex)
		{
			if (Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, monster.PositionX, monster.PositionY) < Actor.AlertDistance * 5 / 8)
			{
				site = (Actor3)GameScreen.ActorList.LookupAt(index);
			}
		}
		else if (SecondaryTargetIndex > - 1 && monster.MonsterId == SecondaryTargetIndex)
		{
			site = (Actor3)GameScreen.ActorList.GetItemAt(index);
		}
		return site;
	}
	/// <summary>
	/// The waypoint is a fraction of the Map extents: x = PixelWidth × LevelIndex / 4 and y
	/// = PixelHeight × 3 / 4. For example, 800 × 2 / 4 = 400 and 600 × 3 / 4 = 450. Multiplying
	/// first keeps precision: 10 × 3 / 4 = 7, but 10 / 4 × 3 = 6.
	/// </summary>
	public static void UpdateSessionFrame()
	{
		int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, GameClient.Map.PixelWidth * LevelIndex / 4, GameClient.Map.PixelHeight * 3 / 4);
		GameScreen.Player.TargetOffsetX = GameClient.Map.PixelWidth * LevelIndex / 4;
		GameScreen.Player.TargetOffsetY = GameClient.Map.PixelHeight * 3 / 4;
		// Within MoveSpeed of the waypoint, the player position is set directly onto it instead
		// of stepping there.
		if (distance < GameScreen.Player.MoveSpeed)
		{
			GameScreen.Player.PositionX = GameClient.Map.PixelWidth * LevelIndex / 4;
			GameScreen.Player.PositionY = GameClient.Map.PixelHeight * 3 / 4;
		}
		else
		{
			GameScreen.Player.IsWalkingToTarget = true;
		}
		// Within 15 units the waypoint counts as reached. Clearing IsWalkingToTarget makes the next
		// phase step take the waypointReached branch.
		if (distance < 15)
		{
			waypointReached = true;
			GameScreen.Player.IsWalkingToTarget = false;
			return;
		}
		waypointReached = false;
		GameScreen.Player.IsWalkingToTarget = true;
	}
	/// <summary>
	/// Sets KeyDownBuffer[2] and KeyPressedBuffer[4], then disposes thirdKeyTimer, which stops the
	/// AutoReset timer StartPrimaryRun creates for Kind 0.
	/// </summary>
	private static void OnThirdKeyHold(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[2] = true;
			GameClient.KeyPressedBuffer[4] = true;
			thirdKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// The start path enters phase 3 and uses UpdateSessionFrame to set the waypoint target and the
	/// walking flag.
	/// </summary>
	public static void ToggleSessionHold()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 4 || GameScreen.Player.HitPoints <= 0)
			{
				IsRunning = false;
				return;
			}
			IsRunning = true;
			CurrentPhase = 3;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAttackState(false);
			UpdateSessionFrame();
		}
		else
		{
			IsRunning = false;
		}
	}
	/// <summary>
	/// Scanning starts at index 1, and every non-null list gives true, so BeginRun's quest check
	/// fails only when Actor.QuestList is null.
	/// </summary>
	private static bool HasRankThreeQuestForTarget()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountSize(), i = 1; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Rank == 3 && quest.TargetId == TargetSite.Identifier)
			{
				return true;
			}
		}
		return true;
	}
	/// <summary>
	/// Finish callback for StartTertiaryRun. The pending branch sets phase 7 and the layout
	/// waypoint. Otherwise phase 1 restarts the run through StepTertiaryPhase.
	/// </summary>
	private static void OnTertiaryRunElapsed(System.Object sender, ElapsedEventArgs e)
	{
		if (!IsRunning)
		{
			return;
		}
		if (conditionsPending)
		{
			RefreshQuestTargets();
			CurrentPhase = 7;
			waypointReached = false;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 8;
			Actor.SetAutoAttack(false);
			UpdateSessionLayout();
		}
		else
		{
			if (!CanContinue())
			{
				IsRunning = false;
				GameClient.ShowMessage(Strings.CannotContinueMessage);
				return;
			}
			CurrentPhase = 1;
		}
		finishTimer.Dispose();
	}
	/// <summary>
	/// A shorter cycle than TickPhaseCounter. The 3rd tick (3 &gt; 2) advances LevelIndex through
	/// 2, 3, 4, 1, …, where 4 puts the waypoint at the full PixelWidth width, and restarts the
	/// counter at 0.
	/// </summary>
	public static void TickRelocationCounter()
	{
		// Does nothing until a secondary target exists.
		if (SecondaryTargetIndex <= - 1)
		{
			return;
		}
		PhaseCounter = (sbyte)(PhaseCounter + 1);
		if (PhaseCounter > 2)
		{
			LevelIndex = (sbyte)(LevelIndex + 1);
			if (LevelIndex > 4)
			{
				LevelIndex = 1;
			}
			PhaseCounter = 0;
			CurrentPhase = 3;
			waypointReached = false;
			GameScreen.Player.IsWalkingToTarget = true;
			GameScreen.Player.APBGMIPCCLK = 2;
			Actor.SetAttackState(false);
			UpdateSessionFrame();
		}
	}
	/// <summary>
	/// Like GetSiteAt, but every lookup uses LookupAt and the primary range is AlertDistance × 3 /
	/// 2.
	/// </summary>
	public static Actor3 GetSiteNearTarget(short index)
	{
		Actor3 site = null;
		Monster monster = (Monster)GameScreen.ActorList.LookupAt(index);
		if (PrimaryTargetIndex > - 1 && monster.MonsterId == PrimaryTargetIndex)
		{
			if (Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, monster.PositionX, monster.PositionY) < Actor.AlertDistance * 3 / 2)
			{
				site = (Actor3)GameScreen.ActorList.LookupAt(index);
			}
		}
		else if (SecondaryTargetIndex > - 1 && monster.MonsterId == SecondaryTargetIndex)
		{
			site = (Actor3)GameScreen.ActorList.LookupAt(index);
		}
		return site;
	}
	/// <summary>
	/// Layout-waypoint movement. On arrival it sets phase 0, with ActiveBoss from the 3 / 2 range
	/// scan and LastTarget from the 5 / 2 range scan.
	/// </summary>
	public static void StepPhaseSix()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.FollowPath();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = false;
				}
				UpdateSessionLayout();
			}
			else if (waypointReached)
			{
				CurrentPhase = 0;
				GameScreen.ActiveBoss = FindNearestNeighbourSite();
				Actor.LastTarget = FindNearestSecondarySite();
				GameScreen.Player.APBGMIPCCLK = 1;
				Actor.SetAttackState(false);
				GameScreen3.IsMenuExpanded = true;
				PhaseCounter = 0;
			}
			else
			{
				IsRunning = true;
				Unit unit = new Unit(Strings.RouteOkLabel, - 104, GameClient.MainGameScreen);
				GameClient.ShowConfirmDialog(Strings.RouteFinishedMessage, unit, true);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// The starting range equals AlertDistance, for example 120 * 2 / 2 = 120.
	/// </summary>
	public static Actor3 FindNearestTertiarySite()
	{
		int range = Actor.AlertDistance * 2 / 2;
		Actor3 nearest = null;
		for (short count = (short)GameScreen.ActorList.CountEntriesOrOne(), i = 0; i < count; i++)
		{
			Actor3 site = (Actor3)GameScreen.ActorList.RetrieveAt(i);
			if (site.Kind == 1)
			{
				Monster monster = (Monster)GameScreen.ActorList.SelectAt(i);
				if (PrimaryTargetIndex > - 1 && monster.MonsterId == PrimaryTargetIndex)
				{
					int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, monster.PositionX, monster.PositionY);
					if (distance < range)
					{
						range = distance;
						nearest = site;
					}
				}
				if (SecondaryTargetIndex > - 1 && monster.MonsterId == SecondaryTargetIndex)
				{
					nearest = site;
					break;
				}
			}
		}
		return nearest;
	}
	/// <summary>
	/// Presses the same buffer entries as OnThirdKeyPress, then disposes fourthKeyTimer.
	/// </summary>
	private static void OnFourthKeyPress(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[5] = true;
			GameClient.KeyPressedBuffer[5] = true;
			fourthKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// The start path sets phase 1, clears IsWalkingToTarget and calls UpdateSessionFrame, which
	/// sets the flag again from the distance.
	/// </summary>
	public static void ToggleSessionPause()
	{
		if (!IsRunning)
		{
			if (GameScreen.Player.APBGMIPCCLK == 6 || GameScreen.Player.HitPoints <= 0)
			{
				IsRunning = false;
				return;
			}
			IsRunning = true;
			CurrentPhase = 1;
			GameScreen.Player.IsWalkingToTarget = false;
			GameScreen.Player.APBGMIPCCLK = 4;
			Actor.SetAutoAttack(true);
			UpdateSessionFrame();
		}
		else
		{
			IsRunning = false;
		}
	}
	/// <summary>
	/// Writes buffer entries 5 and disposes fifthKeyTimer.
	/// </summary>
	private static void OnFifthKeyAction(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[5] = true;
			GameClient.KeyPressedBuffer[5] = true;
			fifthKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// A HealBonus above 2 returns before the quest scan, so TargetSite is only dereferenced when
	/// the bonus is 2 or less.
	/// </summary>
	private static bool CanContinue()
	{
		if (Actor.HealBonus > 2)
		{
			return true;
		}
		if (HasRankTwoKindOneQuest())
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Phase 0 uses StepTargetPhase and phase 3 uses StepWaypointPhase. Phases 1 and 2 match
	/// StepTertiaryPhase.
	/// </summary>
	public static void StepPhaseSeven()
	{
		switch (CurrentPhase)
		{
			case 0:
			{
				StepTargetPhase();
				break;
			}
			case 1:
			{
				StartTertiaryRun();
				break;
			}
			case 2:
			{
				ResumeSessionIfOwned();
				break;
			}
			case 3:
			{
				StepWaypointPhase();
				break;
			}
		}
	}
	/// <summary>
	/// FollowPath movement toward TargetSite. On arrival it sets phase 1, which in the tertiary
	/// dispatchers calls StartTertiaryRun.
	/// </summary>
	public static void StepPhaseEight()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.FollowPath();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = true;
				}
				UpdateSessionTrack();
			}
			else if (targetReached)
			{
				CurrentPhase = 1;
			}
			else
			{
				IsRunning = true;
				Unit unit = new Unit(Strings.RouteOkLabel, 85, GameClient.MainGameScreen);
				GameClient.ShowMessageWithCallback(Strings.RouteFinishedMessage, unit, false);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Within 3 × MoveSpeed the player is placed on TargetSite. On either return path
	/// IsWalkingToTarget ends false, so the next step takes the targetReached branch or the stop
	/// branch at once.
	/// </summary>
	public static void UpdateSessionAlt()
	{
		int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, TargetSite.PositionX, TargetSite.PositionY);
		GameScreen.Player.TargetOffsetX = TargetSite.PositionX;
		GameScreen.Player.TargetOffsetY = TargetSite.PositionY;
		if (distance < GameScreen.Player.MoveSpeed * 3)
		{
			GameScreen.Player.PositionX = TargetSite.PositionX;
			GameScreen.Player.PositionY = TargetSite.PositionY;
		}
		else
		{
			GameScreen.Player.IsWalkingToTarget = true;
		}
		if (distance < - 123)
		{
			targetReached = true;
			GameScreen.Player.IsWalkingToTarget = false;
			return;
		}
		targetReached = false;
		GameScreen.Player.IsWalkingToTarget = false;
	}
	/// <summary>
	/// Presses buffer entries 6. It fires first in every run sequence.
	/// </summary>
	private static void OnFirstKeyPress(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[6] = true;
			GameClient.KeyPressedBuffer[6] = true;
			firstKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Disposes secondKeyTimer after pressing buffer entries 5.
	/// </summary>
	private static void OnSecondKeyPress(System.Object sender, ElapsedEventArgs e)
	{
		if (IsRunning)
		{
			GameClient.ResetInputState();
			GameClient.KeyDownBuffer[5] = true;
			GameClient.KeyPressedBuffer[5] = true;
			secondKeyTimer.Dispose();
		}
	}
	/// <summary>
	/// Takes the first actor with Kind == 6 and LDEMHGJPFAC &gt; 1 in list order, not the
	/// nearest one.
	/// </summary>
	private static Actor3 FindKindSixSite()
	{
		// Holds -1 until a match is found. Only a match replaces TargetSite.
		int foundIndex = - 1;
		for (short count = (short)GameScreen.ActorList.CountPlusOne(), i = 0; i < count; i += 1)
		{
			Actor3 site = (Actor3)GameScreen.ActorList.ObtainAt(i);
			if (site.Kind == 6 && site.LDEMHGJPFAC > 1)
			{
				foundIndex = i;
				break;
			}
		}
		if (foundIndex > - 1)
		{
			TargetSite = (Actor3)GameScreen.ActorList.RetrieveAt(foundIndex);
		}
		return TargetSite;
	}
	/// <summary>
	/// True on the first rank-2 quest for any site other than TargetSite. Unlike
	/// HasNoForeignRankTwoQuest, it starts at index 0 and returns the opposite result on a match.
	/// </summary>
	private static bool HasForeignRankTwoQuest()
	{
		if (Actor.QuestList == null)
		{
			return false;
		}
		for (sbyte count = (sbyte)Actor.QuestList.CountNullSafe(), i = 0; i < count; i += 1)
		{
			QuestNode quest = (QuestNode)Actor.QuestList.LookupAt(i);
			if (quest.Rank == 2 && quest.TargetId != TargetSite.Identifier)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Layout-waypoint movement. On arrival it sets phase 5, which has no dispatcher case, and
	/// scans twice with the AlertDistance range.
	/// </summary>
	public static void StepPhaseNine()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.FollowPath();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = false;
				}
				// UpdateSessionLayout sets IsWalkingToTarget back to true, so this step keeps
				// walking unless another method clears the flag.
				UpdateSessionLayout();
			}
			else if (waypointReached)
			{
				CurrentPhase = 5;
				GameScreen.ActiveBoss = FindNearestTertiarySite();
				Actor.LastTarget = FindNearestTertiarySite();
				GameScreen.Player.APBGMIPCCLK = 0;
				Actor.SetAutoAttack(true);
				GameScreen3.IsMenuExpanded = false;
				PhaseCounter = 0;
			}
			else
			{
				IsRunning = false;
				Unit unit = new Unit(Strings.RouteOkLabel, 12, GameClient.MainGameScreen);
				GameClient.ShowMessageWithCallback(Strings.RouteFinishedMessage, unit, true);
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// First match in list order with Kind == 2 and LDEMHGJPFAC &gt; 0. When nothing
	/// matches, TargetSite keeps its previous value.
	/// </summary>
	private static Actor3 FindKindTwoSite()
	{
		int foundIndex = - 1;
		for (short count = (short)GameScreen.ActorList.CountNullSafe(), i = 0; i < count; i += 1)
		{
			Actor3 site = (Actor3)GameScreen.ActorList.LookupAt(i);
			if (site.Kind == 2 && site.LDEMHGJPFAC > 0)
			{
				foundIndex = i;
				break;
			}
		}
		if (foundIndex > - 1)
		{
			TargetSite = (Actor3)GameScreen.ActorList.LookupAt(foundIndex);
		}
		return TargetSite;
	}
	/// <summary>
	/// Scanning starts at index 1, so the first actor is never chosen. Starting range is
	/// AlertDistance × 6, for example 100 gives 600.
	/// </summary>
	public static Actor3 FindNearestSiteFromTarget()
	{
		int range = Actor.AlertDistance * 6 / 1;
		Actor3 nearest = null;
		for (short count = (short)GameScreen.ActorList.CountOrDefault(), i = 1; i < count; i += 1)
		{
			Actor3 site = (Actor3)GameScreen.ActorList.FetchAt(i);
			if (site.Kind == 1)
			{
				Monster monster = (Monster)GameScreen.ActorList.SelectAt(i);
				if (PrimaryTargetIndex > - 1 && monster.MonsterId == PrimaryTargetIndex)
				{
					int distance = Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, monster.PositionX, monster.PositionY);
					if (distance < range)
					{
						range = distance;
						nearest = site;
					}
				}
				if (SecondaryTargetIndex > - 1 && monster.MonsterId == SecondaryTargetIndex)
				{
					nearest = site;
					break;
				}
			}
		}
		return nearest;
	}
	/// <summary>
	/// Approach step for phase 0. It moves toward TargetSite until IsWalkingToTarget is cleared, then
	/// enters phase 1 (starting the run) if the site was reached. Otherwise it stops with a
	/// message.
	/// </summary>
	public static void StepPhaseTen()
	{
		try
		{
			if (GameScreen.Player.IsWalkingToTarget)
			{
				GameScreen.Player.FollowPath();
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.Route = null;
				}
				if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetOffsetX) < GameScreen.Player.MoveSpeed && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetOffsetY) < GameScreen.Player.MoveSpeed)
				{
					GameScreen.Player.IsWalkingToTarget = false;
				}
				// UpdateSessionTrack sets the walking flag from its 15-unit test, which overrides
				// the box test above.
				UpdateSessionTrack();
			}
			else if (targetReached)
			{
				CurrentPhase = 1;
			}
			else
			{
				IsRunning = false;
				Unit unit = new Unit(Strings.RouteOkLabel, 67, GameClient.MainGameScreen);
				GameClient.ShowDialog(Strings.RouteFinishedMessage, unit, true);
			}
		}
		catch (Exception)
		{
		}
	}
}
