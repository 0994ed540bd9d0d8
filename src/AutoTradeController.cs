/*
 * Runs an automated buy-and-sell loop against merchant actors on the game screen, keeping its
 * progress in static fields that every method reads and writes. Lookup helpers scan
 * GameScreen.ActorList for an actor whose lower-cased name equals Strings.MerchantLabel and whose
 * CharacterType equals a fixed kind. They then scan Actor.QuestList for a node whose TargetId or
 * ParentId equals that actor's Identifier, sometimes also filtering on the node's Kind. The
 * TickTradeFlow methods test BuyPending and the two phase flags, fire a menu shortcut or command,
 * and run a processing cycle that picks a target, moves the player, and sends an action through
 * GameActionSender. RunSteps is a coroutine that calls stage methods in a fixed order with waits
 * scaled by GameClient.ScrollOffset. Most stage methods act only when CurrentStage holds the value
 * they expect, so the order of calls decides which one fires. ResetTradeState clears the shared
 * flags and ArmTradeFlags sets them.
 */
using UnityEngine;
using System.Collections;
using System;

public class AutoTradeController : Actor3
{
	/// <summary>
	/// Cumulative step times in milliseconds from the start of RunSteps; each wait there is the gap
	/// between two of these after division by the speed factor.
	/// </summary>
	public const int FirstStepDelay = 1000;
	public const int SecondStepDelay = 2000;
	public const int ThirdStepDelay = 3000;
	public const int FourthStepDelay = 5000;
	public const int FinalStepDelay = 10000;
	public const int HalfSecondMs = 500;
	public const int SecondsPerMinute = 60;
	/// <summary>
	/// Serves as the search radius in FindNearbyItemKindOne and FindNearbyItemKindOneFromStart, and
	/// as the margin from the map's right edge for the first patrol leg in ProcessCurrentItemSale.
	/// </summary>
	public const int NearbyDistance = 140;

	/// <summary>
	/// Set by SelectItemForSale (distance under 77) and SelectItemAndCheckPrice (distance under
	/// 10); the cycles send a trade action only while it is true, and ProcessCurrentClient clears
	/// it before opening the client dialog.
	/// </summary>
	public bool NeedsRestock;

	public int PollIntervalMs = 1000;

	/// <summary>
	/// Searches only while IsSearchPending is set and clears that flag first, so a second call
	/// returns null until some caller sets it again. The name comes from GetFirstItemName, and the
	/// scan starts at index 1, so the actor at index 0 is never considered. A match needs
	/// CharacterType 0, the same name ignoring case, not dead, positive hit points and a distance
	/// under 27; any exception yields null.
	/// </summary>
	public Actor3 FindKindZeroItemByName( QuestNode node )
	{
		try
		{
			Actor3 result = null;
			if ( IsSearchPending )
			{
				IsSearchPending = false;
				// GetFirstItemName falls back to a single space, or to a dash on error, and
				// neither is filtered out here, so the loop still runs and simply finds no actor
				// with such a name.
				searchName = GetFirstItemName( node );
				if ( searchName != null && searchName != ":" )
				{
					for ( int i = 1; i < GameScreen.ActorList.CountOrDefault(); i++ )
					{
						Actor3 candidate = ( Actor3 )GameScreen.ActorList.SelectAt( i );
						if ( candidate.CharacterType == 0 )
						{
							int distance = Actor3.Distance(
								GameScreen.Player.PositionX,
								GameScreen.Player.PositionY,
								candidate.PositionX,
								candidate.PositionY
							);

							// A candidate is skipped when the search name is the single-character
							// literal, even if an actor carries that name.
							if ( searchName != "✢"
									&& candidate.Name.ToLower().Equals( searchName.ToLower() )
									&& candidate.IsDead == false
									&& candidate.HitPoints > 0
									&& distance < 27 )
							{
								result = candidate;
								// Clearing IsExactMatch makes the cycles play a frame on the
								// player rather than walk up to this target.
								IsExactMatch = false;
								break;
							}
						}
					}
				}
			}

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Stage 7 is reached through RepeatStageFiveSell; this step clears the overlay, enters the
	/// selling phase and moves the stage back to 3, where StartSellingIfReady can act.
	/// </summary>
	public static void AdvanceStageSevenToThree()
	{
		if ( CurrentStage == 7 )
		{
			GameClient.ClearOverlayState();
			IsSellingPhase = true;
			CurrentStage = 3;
		}
	}

	/// <summary>
	/// With no quest for the selected merchant, ArmTradeFlags sets every trade flag rather than
	/// clearing them, the NoClientFound message is shown and false comes back.
	/// </summary>
	public static bool CheckActiveClientPresent()
	{
		if ( FindFirstClientForItem() == null )
		{
			ArmTradeFlags();
			GameClient.ShowMessage( Strings.NoClientFound );
			return false;
		}

		return true;
	}

	/// <summary>
	/// Finds the index first and then reads the same slot again with PickAt; the scan starts at 1,
	/// so an index of 0 is never produced and -1 stays the only miss value.
	/// </summary>
	public Actor3 FindLabelledItemKindTwo()
	{
		Actor3 result = null;

		int foundIndex = -1;
		for ( int i = 1; i < GameScreen.ActorList.CountFallback(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.PickAt( i );
			if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 2 )
			{
				foundIndex = i;
				break;
			}
		}

		if ( foundIndex >= 0 )
		{
			result = ( Actor3 )GameScreen.ActorList.PickAt( foundIndex );
		}

		return result;
	}

	/// <summary>
	/// GetStageFiveAction yields 1 by default or when the first option appears in item 1, and 5
	/// when the second option appears in item 0. Action 1 arms the flags, shows TradeRejected and
	/// parks the stage at -1, which no stage method handles; action 5 matches no case, so the stage
	/// stays 5.
	/// </summary>
	public static void AdvanceStageFive()
	{
		if ( CurrentStage == 5 )
		{
			switch ( GetStageFiveAction() )
			{
				case 0:
					( ( Unit )( ( MessageWindow )( object )GameClient.OverlayDialog ).Children.GetItemAt( 1 ) ).Retreat();
					CurrentStage = 3;
					break;
				case 1:
					ArmTradeFlags();
					GameClient.ShowMessage( Strings.TradeRejected );
					CurrentStage = -1;
					break;
				case 2:
					ArmTradeFlags();
					GameClient.ShowMessage( Strings.TradeFailed );
					CurrentStage = -1;
					break;
			}
		}
	}

	/// <summary>
	/// Reads Actor.HealBonus and reports true for any value below 2, such as 0, 1 or a negative
	/// number; a thrown exception counts as false.
	/// </summary>
	public bool IsGoldLow()
	{
		try
		{
			return ( Actor.HealBonus < 2 );
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// Passes RunSteps(false) to EnqueueRoutineL, so the steps run with waits scaled by the current
	/// ScrollOffset.
	/// </summary>
	public void StartTimedSequence()
	{
		Main.main.EnqueueRoutineL( CreateTimedSequence() );
	}

	/// <summary>
	/// Works like FindKindZeroItemByName but on CharacterType 1 actors from index 0, takes its name
	/// from GetFirstMatchingMessage and accepts distances under NearbyDistance (140). It clears
	/// IsSearchPending before scanning, so only the first call after the flag is set does any work.
	/// </summary>
	public Actor3 FindNearbyItemKindOne( QuestNode node )
	{
		try
		{
			Actor3 result = null;
			if ( IsSearchPending )
			{
				IsSearchPending = false;
				searchName = GetFirstMatchingMessage( node );
				// GetFirstMatchingMessage returns an empty string when no condition qualifies, and
				// that case skips the scan entirely.
				if ( searchName != null && searchName != "" )
				{
					for ( int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++ )
					{
						Actor3 candidate = ( Actor3 )GameScreen.ActorList.LookupAt( i );
						if ( candidate.CharacterType == 1 )
						{
							int distance = Actor3.Distance(
								GameScreen.Player.PositionX,
								GameScreen.Player.PositionY,
								candidate.PositionX,
								candidate.PositionY
							);

							if ( searchName != ""
									&& candidate.Name.ToLower().Equals( searchName.ToLower() )
									&& candidate.IsDead == false
									&& candidate.HitPoints > 0
									&& distance < NearbyDistance )
							{
								result = candidate;
								IsExactMatch = false;
								break;
							}
						}
					}
				}
			}

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// True only when an overlay is open, it casts to OptionDialog, Value7 is 0 and
	/// Strings.SellPrompt occurs at index 1 or later in the heading; a prompt at the very start
	/// does not count. A cast that throws is caught and reported as false.
	/// </summary>
	public bool IsScreenAwaitingInput()
	{
		bool result = false;
		try
		{
			HookableComponent overlay = GameClient.OverlayDialog;
			if ( overlay != null )
			{
				OptionDialog dialog = ( OptionDialog )( object )overlay;
				if ( dialog != null && dialog.Value7 == 0 )
				{
					if ( dialog.Heading.IndexOf( Strings.SellPrompt ) >= 1 ) result = true;
				}
			}

			return result;
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// The buy block needs BuyPending and IsBuyingPhase with IsSellingPhase off; if
	/// ProcessCurrentClient sets IsSellingPhase (quest kind 2), the sale block below also runs in
	/// the same tick because BuyPending is left true.
	/// </summary>
	public void TickTradeFlowA()
	{
		if ( GameScreen.BuyPending == true && IsBuyingPhase == true && IsSellingPhase == false )
		{
			GameScreen.BuyPending = true;
			// Shortcut 6 fires only while the menu is collapsed, so an expanded menu is left as it
			// is.
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 6 );
			ProcessCurrentClient();
		}

		if ( GameScreen.BuyPending == true && IsSellingPhase == true )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 6 );
			ProcessCurrentItemSale();
		}
	}

	/// <summary>
	/// Scans from index 0 with ReadItemAt and then fetches the found slot with GetItemAt; -1 from
	/// the scan leaves the result null.
	/// </summary>
	public Actor3 FindLabelledItemKindSeven()
	{
		Actor3 result = null;

		int foundIndex = -1;
		for ( int i = 0; i < GameScreen.ActorList.CountFallback(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.ReadItemAt( i );
			if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 7 )
			{
				foundIndex = i;
				break;
			}
		}

		if ( foundIndex >= 0 )
		{
			result = ( Actor3 )GameScreen.ActorList.GetItemAt( foundIndex );
		}

		return result;
	}

	/// <summary>
	/// Free room is AggroRange minus the EventList entry count; with AggroRange 20 and 19 entries,
	/// 1 is under 2, so the flags are armed, dialogs cleared, BagFull shown and false returned. Any
	/// exception returns true.
	/// </summary>
	public bool CheckGoldAfterSaleSmall()
	{
		bool result = true;
		try
		{
			int used = Actor.EventList.CountEntries();
			if ( Actor.AggroRange - used < 2 )
			{
				result = false;
				ArmTradeFlags();
				GameClient.ClearDialogs();
				GameClient.ShowMessage( Strings.BagFull );
			}

			return result;
		}
		catch ( Exception )
		{
			return true;
		}
	}

	/// <summary>
	/// Returns the first index from 1 upward whose actor has the merchant label and CharacterType
	/// 0, or -1 when none matches or an exception occurs.
	/// </summary>
	public static int IndexOfLabelledItemKindZero()
	{
		int index = -1;

		try
		{
			for ( int i = 1; i < GameScreen.ActorList.CountItems(); i++ )
			{
				Actor3 candidate = ( Actor3 )GameScreen.ActorList.LookupAt( i );
				if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 0 )
				{
					index = i;
					break;
				}
			}

			return index;
		}
		catch ( Exception )
		{
			return -1;
		}
	}

	/// <summary>
	/// Reports the Kind of the first quest tied to the selected merchant, with -1 when there is
	/// none.
	/// </summary>
	public int GetPendingClientId()
	{
		int result = -1;
		QuestNode quest = FindClientWithoutKind();
		if ( quest != null )
		{
			result = quest.Kind;
		}

		return result;
	}

	/// <summary>
	/// Because IndexOfLabelledItemKindOne starts its scan at 1, every hit passes the index check
	/// here and only -1 leaves the result null.
	/// </summary>
	public static Actor3 GetCurrentItemKindOne()
	{
		try
		{
			int index = IndexOfLabelledItemKindOne();
			Actor3 result = null;

			if ( index >= 1 )
				result = ( Actor3 )GameScreen.ActorList.PickAt( index );

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Resets the trade and shows NotEnoughGold when HealBonus is below 2.
	/// </summary>
	public void ResetIfGoldLow()
	{
		if ( IsGoldLow() )
		{
			ResetTradeState();
			GameClient.ShowMessage( Strings.NotEnoughGold );
		}
	}

	/// <summary>
	/// Resets the trade and shows NotEnoughGold unless HealBonus is at least 3.
	/// </summary>
	public void ResetIfFundsShort()
	{
		if ( !HasGoldAtLeastThree() )
		{
			ResetTradeState();
			GameClient.ShowMessage( Strings.NotEnoughGold );
		}
	}

	/// <summary>
	/// One sale tick: pick or keep a target, patrol when none is found, approach or act on it, then
	/// try a sale at the selected merchant and switch back to buying once the sell prompt shows.
	/// </summary>
	public void ProcessCurrentItemSale()
	{
		// A player with no hit points or in status 4 only has Attempts cleared, and nothing else
		// runs this tick.
		if ( GameScreen.Player.HitPoints <= 0 || GameScreen.Player.Status == 4 )
		{
			Actor.Attempts = 0;
		}
		else
		{
			// The targeting step needs a kind-1 quest for the selected merchant (CharacterType 2);
			// without one it is skipped, but the sale step below still runs.
			QuestNode quest = FindKindOneClientForSelectedItem();
			if ( quest != null )
			{
				if ( IsSearchPending )
				{
					CurrentTarget = FindNearbyItemKindOne( quest );
				}

				// FindItemByClientName searches only while IsSearchPending is set, so the flag is
				// raised just before the call; that finder clears it again.
				if ( CurrentTarget == null )
				{
					IsSearchPending = true;
					CurrentTarget = FindItemByClientName( quest );
				}

				// With no target, the player moves back and forth between two X positions at
				// TargetY. On a map 1000 wide the legs are 860 (width minus 140) and 500 (half the
				// width), and IsRetryingMove flips each time TryMoveCursorTo reports arrival.
				if ( CurrentTarget == null )
				{
					Actor.Attempts = 0;

					IsNoItemFound = true;
					if ( IsRetryingMove == false )
					{
						if ( TryMoveCursorTo( GameClient.Map.MapWidth - NearbyDistance, TargetY ) )
						{
							IsRetryingMove = true;
						}
					}
					else
					{
						if ( TryMoveCursorTo( GameClient.Map.MapWidth / 2, TargetY ) )
						{
							IsRetryingMove = false;
						}
					}
				}
				else
				{
					IsNoItemFound = false;
					// A dead or zero-hit-point target is dropped, the shared boss slot cleared and
					// a fresh search requested; the early return also skips the sale step for this
					// tick.
					if ( CurrentTarget.IsDead || CurrentTarget.HitPoints <= 0 )
					{
						CurrentTarget = null;
						GameScreen.ActiveBoss = null;

						IsSearchPending = true;
						return;
					}

					GameScreen.ActiveBoss = CurrentTarget;
					if ( GameScreen.ActiveBoss != null )
					{
						Actor.Attempts = 0;

						if ( IsExactMatch == false )
							GameScreen.Player.ApplyFrame( 2 );

						// An exact-name target is approached to a point 100 to its left; once
						// TryMoveCursorTo reports arrival, IsMoveBlocked makes every later call
						// return true without moving, so the frame is applied on each following
						// tick.
						if ( IsExactMatch )
						{
							if ( TryMoveCursorTo( GameScreen.ActiveBoss.PositionX - 100, GameScreen.ActiveBoss.PositionY ) )
							{
								IsMoveBlocked = true;
							}

							if ( IsMoveBlocked )
								GameScreen.Player.ApplyFrame( 2 );
						}
					}
				}
			}

			// The sale step needs a kind-2 quest on the selected merchant.
			QuestNode sale = FindKindTwoClientForItem();
			if ( sale != null )
			{
				Actor.Attempts = 0;

				// Moves toward the selected merchant and sets NeedsRestock only when the player
				// was within 10 of it before the move.
				SelectItemAndCheckPrice();

				if ( NeedsRestock == true )
				{
					// CheckGoldBeforeSell returns true and resets the trade when fewer than 2
					// slots are free, so no sale is sent.
					if ( CheckGoldBeforeSell() ) return;

					GameActionSender.GetInstance().SendSbyteShortE(
						4,
						sale.Id
					);

					// Records the quest's TargetId, narrowed to short, as the player's current
					// selection after the send.
					Actor.CurrentSelection = ( short )sale.TargetId;
				}
			}

			// Once the sell prompt is visible the phases swap, so the next tick runs the buy block
			// instead of this one.
			if ( IsSellingEnabled() == true )
			{
				IsSellingPhase = false;
				IsBuyingPhase = true;
			}
		}
	}

	/// <summary>
	/// Holds the name used by the most recent item search; the finder methods share it, so each
	/// search overwrites it.
	/// </summary>
	private string searchName = "";
	private int firstDelay = ( int )( 1000d / ( 1d + GameClient.ScrollOffset / 100d ) );
	private int secondDelay = ( int )( 2000d / ( 1d + GameClient.ScrollOffset / 100d ) );
	private int thirdDelay = ( int )( 3000d / ( 1d + GameClient.ScrollOffset / 100d ) );
	private int fourthDelay = ( int )( 5000d / ( 1d + GameClient.ScrollOffset / 100d ) );
	private int finalDelay = ( int )( 10000d / ( 1d + GameClient.ScrollOffset / 100d ) );

	/// <summary>
	/// Reports the Kind of the first quest tied to the selected merchant, or -1 when none is found.
	/// </summary>
	public int GetNextClientId()
	{
		int result = -1;
		QuestNode quest = FindClientForSelectedItem();
		if ( quest != null )
		{
			result = quest.Kind;
		}

		return result;
	}

	/// <summary>
	/// Resets the trade and shows NoClientFound when no quest is found for the selected merchant.
	/// </summary>
	public static bool VerifyActiveClient()
	{
		if ( FindFirstClientForItem() == null )
		{
			ResetTradeState();
			GameClient.ShowMessage( Strings.NoClientFound );
			return false;
		}
		return false;
	}

	/// <summary>
	/// Sets the player's target point and snaps the player onto it when it lies closer than twice
	/// the player's Speed; otherwise it flags a far move. The return value uses the distance
	/// measured before any snap, so it is true only when the player already stood on the point.
	/// With Speed 5 and a distance of 8, the first call snaps and returns false, and the next
	/// returns true. While IsMoveBlocked is set it returns true at once and changes nothing.
	/// </summary>
	public static bool TryMoveCursorTo( int x, int y )
	{
		if ( IsMoveBlocked ) return true;

		GameScreen.Player.TargetOffsetX = x;
		GameScreen.Player.TargetOffsetY = y;

		int remaining = Actor3.Distance(
			GameScreen.Player.PositionX,
			GameScreen.Player.PositionY,
			x,
			y
		);

		// Because the target offset was just set to x and y, this distance equals remaining.
		if ( Actor3.Distance(
			GameScreen.Player.PositionX,
			GameScreen.Player.PositionY,
			GameScreen.Player.TargetOffsetX,
			GameScreen.Player.TargetOffsetY
			) < GameScreen.Player.Speed * 2 )
		{
			GameScreen.Player.PositionX = x;
			GameScreen.Player.PositionY = y;
		}
		else
		{
			GameScreen.Player.IsFarMove = true;
		}

		if ( remaining != 0 ) return false;
		return true;
	}

	/// <summary>
	/// Uses the CharacterType 1 merchant and returns the first Kind 0 quest tied to it, scanning
	/// the quest list from index 1; a missing merchant or any exception yields null.
	/// </summary>
	public static QuestNode FindClientForCurrentItem()
	{
		Actor3 merchant = GetCurrentItemKindOne();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 1; i < Actor.QuestList.CountSafe(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.FetchAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 0 )
					{
						found = node;
						break;
					}
				}
			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the Text of the first condition from index 1 onward whose Maximum exceeds 1 and
	/// whose ClampedValue has not reached it, provided the node's Rank is non-zero. Otherwise it
	/// returns the default sentence, or an empty string on any exception.
	/// </summary>
	public string GetLockoutMessage( QuestNode node )
	{
		try
		{
			string message = "your character is locked, will be openned after";
			int count = node.Conditions.CountNodes();
			if ( count > 0 )
			{
				for ( int i = 1; i < count; i++ )
				{
					ValueDisplay condition = ( ValueDisplay )node.Conditions.ObtainAt( i );
					if ( condition.Maximum > 1 && condition.ClampedValue < condition.Maximum && node.Rank != 0 )
					{
						message = condition.Text;
						break;
					}
				}
			}

			return message;
		}
		catch ( Exception )
		{
			return "";
		}
	}

	/// <summary>
	/// RunSteps(true) leaves every step time at 0, so all waits are zero-length and the five steps
	/// run back to back.
	/// </summary>
	public static IEnumerator CreateFromStepOne()
	{
		return RunSteps( true );
	}

	/// <summary>
	/// Returns 1 when item 1 of the overlay contains FirstOption, else 6 when it contains
	/// SecondOption, else 0; with no overlay it also returns 0.
	/// </summary>
	public static int GetScreenActionCode()
	{
		int action = 0;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[1].IndexOf( Strings.FirstOption ) >= 0 )
			{
				action = 1;
			}

			else if ( overlay.Items[1].IndexOf( Strings.SecondOption ) >= 0 )
			{
				action = 6;
			}
		}

		return action;
	}


	/// <summary>
	/// Same shape as TickTradeFlowA, but the buy block fires shortcut 7 and the sale block fires
	/// shortcut 0.
	/// </summary>
	public void TickTradeFlowB()
	{
		if ( GameScreen.BuyPending == true && IsBuyingPhase == true && IsSellingPhase == false )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 7 );
			ProcessCurrentClient();
		}

		if ( GameScreen.BuyPending == true && IsSellingPhase == true )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 0 );
			ProcessCurrentItemSale();
		}
	}

	/// <summary>
	/// Scans from index 0 for the CharacterType 2 merchant; GetSelectedItem builds on this index.
	/// </summary>
	public static int IndexOfLabelledItemKindTwoFromZero()
	{
		int index = -1;

		try
		{
			for ( int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++ )
			{
				Actor3 candidate = ( Actor3 )GameScreen.ActorList.LookupAt( i );
				if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 2 )
				{
					index = i;
					break;
				}
			}

			return index;
		}
		catch ( Exception )
		{
			return -1;
		}
	}

	public static IEnumerator CreateFromStepOneRetry()
	{
		return RunSteps( true );
	}

	/// <summary>
	/// Kind 1 walks to TargetX and TargetY and enters the selling phase on arrival. Kind 0 builds a
	/// one-entry menu from the quest title, adding the faction label when Rank is 0, and opens it.
	/// Any other kind does nothing.
	/// </summary>
	public void OpenClientDialog( QuestNode quest )
	{
		int kind = quest.Kind;
		ObjectList options = new ObjectList();
		switch ( kind )
		{
			case 1:
				if ( TryMoveCursorTo( TargetX, TargetY ) )
				{
					IsSellingPhase = true;
				}
				break;
			case 0:
				Unit option = new Unit(
					quest.Title + ( quest.Rank == 0 ? quest.GetFactionLabel() : "" ),
					1,
                      quest.Id,
                      null
                );
				options.PushBack( option );
				GameClient.DefaultMessageBox.OpenStandardMenu(
					options,
					2,
					Strings.ClientDialogTitle
				);

				// ProcessCurrentClient clears IsBuyingPhase right before calling here, so on that
				// path the timed sequence is started.
				if ( IsBuyingPhase == false )
				{
					StartTimedSequence();
				}

				break;
		}
	}

	/// <summary>
	/// Uses the CharacterType 1 merchant and returns the first quest of any kind tied to it,
	/// scanning from index 0.
	/// </summary>
	public static QuestNode FindClientMatchingItemId()
	{
		Actor3 merchant = GetCurrentItemKindOne();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountOrOne(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.SelectAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					found = node;
					break;
				}
			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the first Kind 1 quest tied to the CharacterType 1 merchant, or null when the
	/// merchant is missing, nothing matches or an exception occurs.
	/// </summary>
	public static QuestNode FindKindOneClientForItem()
	{
		Actor3 merchant = GetCurrentItemForClient();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountNullSafe(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.ReadItemAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 1 )
					{
						found = node;
						break;
					}
				}
			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// True when HealBonus is 1 or more; an exception counts as false.
	/// </summary>
	public bool HasGoldAtLeastOne()
	{
		try
		{
			return ( Actor.HealBonus >= 1 );
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// Returns the Text of the first incomplete condition (Maximum above 0, ClampedValue below it)
	/// on a node with non-zero Rank. Otherwise the first literal is returned, and the second one is
	/// returned on any exception.
	/// </summary>
	public string GetHighlightedMessage( QuestNode node )
	{
		try
		{
			string message = "Kích";
			int count = node.Conditions.CountOrDefault();
			if ( count > 0 )
			{
				for ( int i = 0; i < count; i++ )
				{
					ValueDisplay condition = ( ValueDisplay )node.Conditions.FetchAt( i );
					if ( condition.Maximum > 0 && condition.ClampedValue < condition.Maximum && node.Rank != 0 )
					{
						message = condition.Text;
						break;
					}
				}
			}

			return message;
		}
		catch ( Exception )
		{
			return "Ưu tiên dùng dược phẩm lớn";
		}
	}

	/// <summary>
	/// GetStageFiveBranchAction yields 0 on every path, so the stage-5 overlay's first child gets
	/// Retreat and the stage drops to 1, where RepeatStageOneBuy and SendBuyRequest act.
	/// </summary>
	public static void AdvanceStageFiveBranch()
	{
		if ( CurrentStage == 5 )
		{
			switch ( GetStageFiveBranchAction() )
			{
				case 0:
					( ( Unit )( ( MessageWindow )( object )GameClient.OverlayDialog ).Children.SelectAt( 0 ) ).Retreat();
					CurrentStage = 1;
					break;
				case 1:
					ResetTradeState();
					GameClient.ShowMessage( Strings.TradeRejected );
					CurrentStage = -1;
					break;
				case 2:
					ResetTradeState();
					GameClient.ShowMessage( Strings.TradeFailed );
					CurrentStage = -1;
					break;
			}
		}
	}

	/// <summary>
	/// Moves toward the CharacterType 5 merchant, snapping when it lies within six times the
	/// player's Speed. NeedsRestock is set when the distance measured before the move was under 77,
	/// and the merchant becomes the shared ActiveBoss.
	/// </summary>
	public void SelectItemForSale()
	{
		Actor3 item = GetLabelledItemKindZero();
		if ( item != null )
		{
			int distance = Actor3.Distance(
				GameScreen.Player.PositionX,
				GameScreen.Player.PositionY,
				item.PositionX,
				item.PositionY
			);

			GameScreen.Player.TargetOffsetX = item.PositionX;
			GameScreen.Player.TargetOffsetY = item.PositionY;
			if ( Actor3.Distance(
					GameScreen.Player.PositionX,
					GameScreen.Player.PositionY,
					GameScreen.Player.TargetOffsetX,
					GameScreen.Player.TargetOffsetY
					) < GameScreen.Player.Speed * 6 )
			{
				GameScreen.Player.PositionX = item.PositionX;
				GameScreen.Player.PositionY = item.PositionY;
			}
			else
			{
				GameScreen.Player.IsFarMove = true;
			}

			NeedsRestock = ( distance < 77 );
			GameScreen.ActiveBoss = item;
		}
	}

	/// <summary>
	/// Returns the Text of the first incomplete condition on a node with non-zero Rank, or an empty
	/// string, which tells the finders to skip their search.
	/// </summary>
	public string GetFirstMatchingMessage( QuestNode node )
	{
		try
		{
			string message = "";
			int count = node.Conditions.CountNullSafe();
			if ( count > 0 )
			{
				for ( int i = 0; i < count; i++ )
				{
					ValueDisplay condition = ( ValueDisplay )node.Conditions.LookupAt( i );
					if ( condition.Maximum > 0 && condition.ClampedValue < condition.Maximum && node.Rank != 0 )
					{
						message = condition.Text;
						break;
					}
				}
			}

			return message;
		}
		catch ( Exception )
		{
			return "";
		}
	}

	/// <summary>
	/// From stage 3, with a kind-1 quest on the selected merchant, starts a move to the target
	/// point and sets stage 4 whether or not the player has arrived.
	/// </summary>
	public static void StartSellingIfReady()
	{
		if ( CurrentStage == 3 && FindKindOneClientForSelectedItem() != null )
		{
			TryMoveCursorTo( TargetX, TargetY );
			CurrentStage = 4;
		}
	}

	/// <summary>
	/// RunSteps(false) applies the ScrollOffset-scaled waits.
	/// </summary>
	public static IEnumerator CreateFromStepZero()
	{
		return RunSteps( false );
	}

	/// <summary>
	/// From stage 5, with a kind-0 quest on the CharacterType 1 merchant, starts a move to the
	/// target point and sets stage 8.
	/// </summary>
	public static void StartBuyingIfReady()
	{
		if ( CurrentStage == 5 && FindClientForCurrentItem() != null )
		{
			TryMoveCursorTo( TargetX, TargetY );
			CurrentStage = 8;
		}
	}

	/// <summary>
	/// Buy-side counterpart of ProcessCurrentItemSale. The target comes from the Kind 0 quest of
	/// the CharacterType 1 merchant, and the purchase goes through the Kind 3 quest of the
	/// CharacterType 6 merchant.
	/// </summary>
	public void ProcessPurchaseCycle()
	{
		// Here the early exit covers one or fewer hit points or status 2, and sets Attempts to 1.
		if ( GameScreen.Player.HitPoints <= 1 || GameScreen.Player.Status == 2 )
		{
			Actor.Attempts = 1;
		}
		else
		{
			QuestNode quest = FindClientForKindZero();
			if ( quest != null )
			{
				if ( IsSearchPending )
				{
					CurrentTarget = FindNearbyItemKindOne( quest );
				}

				if ( CurrentTarget == null )
				{
					IsSearchPending = true;
					CurrentTarget = FindItemByClientName( quest );
				}

				if ( CurrentTarget == null )
				{
					Actor.Attempts = 1;

					IsNoItemFound = false;
					// TryMoveCursorToPoint returns true while the player is still away from the
					// point, so IsRetryingMove switches on as soon as a call starts off the point.
					// On a map 1000 wide the two legs are 863 and 142.
					if ( IsRetryingMove == false )
					{
						if ( TryMoveCursorToPoint( GameClient.Map.MapWidth - 137, TargetY ) )
						{
							IsRetryingMove = true;
						}
					}
					else
					{
						if ( TryMoveCursorTo( GameClient.Map.MapWidth / 7, TargetY ) )
						{
							IsRetryingMove = true;
						}
					}
				}
				else
				{
					IsNoItemFound = true;
					if ( CurrentTarget.IsDead || CurrentTarget.HitPoints <= 0 )
					{
						CurrentTarget = null;
						GameScreen.ActiveBoss = null;

						IsSearchPending = true;
						return;
					}

					GameScreen.ActiveBoss = CurrentTarget;
					if ( GameScreen.ActiveBoss != null )
					{
						Actor.Attempts = 1;

						if ( IsExactMatch == false )
							GameScreen.Player.LoadRouteStep( 0 );

						if ( IsExactMatch )
						{
							// The approach point is 15 to the left of the target.
							if ( TryMoveCursorToPoint( GameScreen.ActiveBoss.PositionX - 15, GameScreen.ActiveBoss.PositionY ) )
							{
								IsMoveBlocked = false;
							}

							if ( IsMoveBlocked )
								GameScreen.Player.ApplyFrameAt( 0 );
						}
					}
				}
			}

			// Purchases need a Kind 3 quest on the CharacterType 6 merchant; SelectItemForSale
			// then decides NeedsRestock with its wider 77 radius.
			QuestNode purchase = FindKindThreeClientForItem();
			if ( purchase != null )
			{
				Actor.Attempts = 1;

				SelectItemForSale();

				if ( NeedsRestock == true )
				{
					// CheckGoldAfterSaleFour returns true when fewer than 4 slots are free or on
					// an exception, and in either case nothing is sent.
					if ( CheckGoldAfterSaleFour() ) return;

					GameActionSender.GetInstance().SendSbyteShortQ(
						4,
						purchase.Id
					);

					Actor.CurrentSelection = ( short )purchase.TargetId;
				}
			}

			// When the sell prompt shows, both phases are cleared, so neither block of the
			// TickTradeFlow methods runs again until something sets them.
			if ( IsScreenAwaitingInput() == true )
			{
				IsSellingPhase = false;
				IsBuyingPhase = false;
			}
		}
	}

	/// <summary>
	/// Uses the CharacterType 6 merchant and returns the first quest of any kind tied to it,
	/// scanning from index 1.
	/// </summary>
	public static QuestNode FindClientForKindSeven()
	{
		Actor3 merchant = GetCurrentItemForClientKindOne();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 1; i < Actor.QuestList.CountSafe(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.PickAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					found = node;
					break;
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Sale cycle used by TickTradeFlowC: it finds a CharacterType 0 target by name within 27,
	/// falling back to a CharacterType 1 name search with no distance limit. It sells through the
	/// Kind 4 quest of the CharacterType 1 merchant.
	/// </summary>
	public void ProcessSaleCycle()
	{
		if ( GameScreen.Player.HitPoints <= 0 || GameScreen.Player.Status == 5 )
		{
			Actor.Attempts = 1;
		}
		else
		{
			QuestNode quest = FindClientForKindZero();
			if ( quest != null )
			{
				if ( IsSearchPending )
				{
					CurrentTarget = FindKindZeroItemByName( quest );
				}

				if ( CurrentTarget == null )
				{
					IsSearchPending = true;
					// The fallback finder keeps IsSearchPending set, so it searches on every tick
					// that reaches this line.
					CurrentTarget = FindItemByClientNameFallback( quest );
				}

				if ( CurrentTarget == null )
				{
					Actor.Attempts = 1;

					IsNoItemFound = true;
					if ( IsRetryingMove == false )
					{
						// On a map 1000 wide the patrol legs are 899 and 250.
						if ( TryMoveCursorToPoint( GameClient.Map.MapWidth - 101, TargetY ) )
						{
							IsRetryingMove = true;
						}
					}
					else
					{
						if ( TryMoveCursorToPoint( GameClient.Map.MapWidth / 4, TargetY ) )
						{
							IsRetryingMove = false;
						}
					}
				}
				else
				{
					IsNoItemFound = false;
					if ( CurrentTarget.IsDead || CurrentTarget.HitPoints <= 0 )
					{
						CurrentTarget = null;
						GameScreen.ActiveBoss = null;

						// The pending flag is left off here, so the next tick skips the first
						// finder and reaches the fallback, which raises it again.
						IsSearchPending = false;
						return;
					}

					GameScreen.ActiveBoss = CurrentTarget;
					if ( GameScreen.ActiveBoss != null )
					{
						Actor.Attempts = 0;

						if ( IsExactMatch == false )
							GameScreen.Player.ApplyFrame( 3 );

						if ( IsExactMatch )
						{
							// The approach point is 81 to the left of the target.
							if ( TryMoveCursorToPoint( GameScreen.ActiveBoss.PositionX - 81, GameScreen.ActiveBoss.PositionY ) )
							{
								IsMoveBlocked = false;
							}

							if ( IsMoveBlocked )
								GameScreen.Player.ApplyFrame( 1 );
						}
					}
				}
			}

			QuestNode sale = FindKindFourClientForItem();
			if ( sale != null )
			{
				Actor.Attempts = 0;

				SelectItemAndCheckPrice();

				if ( NeedsRestock == true )
				{
					if ( CheckGoldAfterSaleFour() ) return;

					// The sale is sent with code 2 through SendSbyteShortQ, after
					// SelectItemAndCheckPrice confirmed the selected merchant was within 10.
					GameActionSender.GetInstance().SendSbyteShortQ(
						2,
						sale.Id
					);

					Actor.CurrentSelection = ( short )sale.TargetId;
				}
			}

			if ( IsSellingEnabled() == true )
			{
				IsSellingPhase = false;
				IsBuyingPhase = false;
			}
		}
	}

	/// <summary>
	/// Returns the first quest of any kind tied to the selected (CharacterType 2) merchant. Most
	/// stage and client methods depend on this lookup.
	/// </summary>
	public static QuestNode FindClientForSelectedItem()
	{
		Actor3 merchant = GetSelectedItem();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountNullSafe(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.LookupAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					found = node;
					break;
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the first index from 1 upward holding the CharacterType 6 merchant, or -1.
	/// </summary>
	public static int IndexOfLabelledItemKindSix()
	{
		int index = -1;

		try
		{
			for ( int i = 1; i < GameScreen.ActorList.CountOrDefault(); i++ )
			{
				Actor3 candidate = ( Actor3 )GameScreen.ActorList.ReadItemAt( i );
				if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 6 )
				{
					index = i;
					break;
				}
			}

			return index;
		}
		catch ( Exception )
		{
			return -1;
		}
	}

	/// <summary>
	/// Returns the first Kind 1 quest tied to the selected merchant; StartSellingIfReady and
	/// ProcessCurrentItemSale gate on it.
	/// </summary>
	public static QuestNode FindKindOneClientForSelectedItem()
	{
		Actor3 merchant = GetSelectedItem();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountNullSafe(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.LookupAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 1 )
					{
						found = node;
						break;
					}
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Defaults to 1 even with no overlay; returns 5 only when item 1 lacks FirstOption and item 0
	/// contains SecondOption.
	/// </summary>
	public static int GetStageFiveAction()
	{
		int action = 1;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[1].IndexOf( Strings.FirstOption ) >= 0 )
			{
				action = 1;
			}

			else if ( overlay.Items[0].IndexOf( Strings.SecondOption ) >= 0 )
			{
				action = 5;
			}
		}

		return action;
	}

	/// <summary>
	/// Uses menu commands 3 and 5 instead of shortcuts, and its sale block runs ProcessSaleCycle.
	/// </summary>
	public void TickTradeFlowC()
	{
		if ( GameScreen.BuyPending == true && IsBuyingPhase == true && IsSellingPhase == false )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleMenuCommand( 3 );
			ProcessCurrentClient();
		}
		if ( GameScreen.BuyPending == true && IsSellingPhase == true )
		{
			GameScreen.BuyPending = true;

			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleMenuCommand( 5 );

			ProcessSaleCycle();
		}
	}

	/// <summary>
	/// Returns 5 only when item 1 contains SecondOption but not FirstOption; every other case,
	/// including no overlay, gives 0.
	/// </summary>
	public static int GetStageFourAction()
	{
		int action = 0;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[1].IndexOf( Strings.FirstOption ) >= 0 )
			{
				action = 0;
			}

			else if ( overlay.Items[1].IndexOf( Strings.SecondOption ) >= 0 )
			{
				action = 5;
			}
		}

		return action;
	}

	/// <summary>
	/// Returns the first Kind 4 quest tied to the CharacterType 1 merchant, or null.
	/// </summary>
	public QuestNode FindKindFourClientForItem()
	{
		Actor3 merchant = GetCurrentItemForClient();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountItems(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.FetchAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 4 )
					{
						found = node;
						break;
					}
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Moves toward the selected merchant, snapping when it is within twice the player's Speed.
	/// NeedsRestock is true only when the pre-move distance was under 10, and the merchant becomes
	/// ActiveBoss.
	/// </summary>
	public void SelectItemAndCheckPrice()
	{
		Actor3 item = GetSelectedItem();
		if ( item != null )
		{
			int distance = Actor3.Distance(
				GameScreen.Player.PositionX,
				GameScreen.Player.PositionY,
				item.PositionX,
				item.PositionY
			);

			GameScreen.Player.TargetOffsetX = item.PositionX;
			GameScreen.Player.TargetOffsetY = item.PositionY;
			if ( Actor3.Distance(
					GameScreen.Player.PositionX,
					GameScreen.Player.PositionY,
					GameScreen.Player.TargetOffsetX,
					GameScreen.Player.TargetOffsetY
					) < GameScreen.Player.Speed * 2 )
			{
				GameScreen.Player.PositionX = item.PositionX;
				GameScreen.Player.PositionY = item.PositionY;
			}
			else
			{
				GameScreen.Player.IsFarMove = true;
			}

			NeedsRestock = ( distance < 10 );
			GameScreen.ActiveBoss = item;
		}
	}

	/// <summary>
	/// The buy block sets BuyPending to false, so after it runs the sale block's condition fails in
	/// the same tick and later ticks skip both blocks.
	/// </summary>
	public void TickTradeFlowD()
	{
		if ( GameScreen.BuyPending == true && IsBuyingPhase == true && IsSellingPhase == false )
		{
			GameScreen.BuyPending = false;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 1 );
			ProcessCurrentClient();
		}
		if ( GameScreen.BuyPending == true && IsSellingPhase == true )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleMenuCommand( 3 );
			ProcessCurrentItemSale();
		}
	}

	/// <summary>
	/// Returns the first Kind 0 quest tied to the CharacterType 5 merchant, scanning from index 1.
	/// </summary>
	public static QuestNode FindKindZeroClientForItem()
	{
		Actor3 merchant = GetLabelledItemKindZero();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 1; i < Actor.QuestList.CountOrDefault(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.FetchAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 0 )
					{
						found = node;
						break;
					}
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the first Kind 2 quest tied to the selected merchant; ProcessCurrentItemSale sells
	/// through it.
	/// </summary>
	public QuestNode FindKindTwoClientForItem()
	{
		Actor3 merchant = GetSelectedItem();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountNullSafe(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.LookupAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 2 )
					{
						found = node;
						break;
					}
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Scans from index 1, so any hit passes the check of 1 or more below.
	/// </summary>
	public Actor3 FindLabelledItemKindFive()
	{
		Actor3 result = null;

		int foundIndex = -1;
		for ( int i = 1; i < GameScreen.ActorList.CountNullSafe(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.ReadItemAt( i );
			if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 5 )
			{
				foundIndex = i;
				break;
			}
		}

		if ( foundIndex >= 1 )
		{
			result = ( Actor3 )GameScreen.ActorList.ReadItemAt( foundIndex );
		}

		return result;
	}

	/// <summary>
	/// Returns the first CharacterType 1 actor within 140 of the player, without checking name,
	/// death or hit points.
	/// </summary>
	public Actor3 FindNearbyItemKindOneFromStart()
	{
		Actor3 result = null;

		for ( int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.LookupAt( i );
			if ( candidate.CharacterType == 1 && Actor3.Distance(
					GameScreen.Player.PositionX,
					GameScreen.Player.PositionY,
					candidate.PositionX,
					candidate.PositionY
					) < NearbyDistance )
			{
				result = candidate;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// The sale block sets BuyPending to false after it is entered, so both blocks stay idle on
	/// later ticks until ArmTradeFlags sets BuyPending again.
	/// </summary>
	public void TickTradeFlowE()
	{
		if ( GameScreen.BuyPending == true && IsBuyingPhase == true && IsSellingPhase == false )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleMenuCommand( 4 );
			ProcessCurrentClient();
		}

		if ( GameScreen.BuyPending == true && IsSellingPhase == true )
		{
			GameScreen.BuyPending = false;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 2 );
			ProcessCurrentItemSale();
		}
	}

	/// <summary>
	/// Enqueues the zero-wait version of RunSteps through EnqueueRoutineG.
	/// </summary>
	public void StartSellSequence()
	{
		Main.main.EnqueueRoutineG( CreateFromStepOne() );
	}

	/// <summary>
	/// Looks for the CharacterType 0 merchant from index 1 using TotalCount as the bound.
	/// </summary>
	public Actor3 FindLabelledItemKindZeroFromOne()
	{
		Actor3 result = null;

		int foundIndex = -1;
		for ( int i = 1; i < GameScreen.ActorList.TotalCount(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.PickAt( i );
			if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 0 )
			{
				foundIndex = i;
				break;
			}
		}

		if ( foundIndex >= 1 )
		{
			result = ( Actor3 )GameScreen.ActorList.LookupAt( foundIndex );
		}

		return result;
	}

	/// <summary>
	/// At stage 8, with a kind-0 quest on the CharacterType 5 merchant, moves toward the target
	/// point and keeps the stage at 8, so it can repeat on later calls.
	/// </summary>
	public static void RepeatStageEightSell()
	{
		if ( CurrentStage == 8 && FindKindZeroClientForItem() != null )
		{
			TryMoveCursorToPoint( TargetX, TargetY );
			CurrentStage = 8;
		}
	}

	/// <summary>
	/// Returns the first index from 1 upward holding the CharacterType 3 merchant, or -1.
	/// </summary>
	public static int IndexOfLabelledItemKindThree()
	{
		int index = -1;

		try
		{
			for ( int i = 1; i < GameScreen.ActorList.TotalCount(); i++ )
			{
				Actor3 candidate = ( Actor3 )GameScreen.ActorList.ReadItemAt( i );
				if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 3 )
				{
					index = i;
					break;
				}
			}

			return index;
		}
		catch ( Exception )
		{
			return -1;
		}
	}

	/// <summary>
	/// Reads overlay item 0: 1 for FirstOption, 2 for SecondOption, else 0, which
	/// AdvanceStageTwoToThree treats as go-ahead.
	/// </summary>
	public static int GetStageTwoAction()
	{
		int action = 0;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[0].IndexOf( Strings.FirstOption ) >= 0 )
			{
				action = 1;
			}

			else if ( overlay.Items[0].IndexOf( Strings.SecondOption ) >= 0 )
			{
				action = 2;
			}
		}

		return action;
	}

	/// <summary>
	/// Chooses the third option on the quest's dialog node, passing TargetId narrowed to short.
	/// Stage 1 is set whenever the quest exists, even if no dialog node is found.
	/// </summary>
	public static void SubmitItemAndSetStage()
	{
		QuestNode quest = FindClientForSelectedItem();
		if ( quest != null )
		{
			QuestNode dialogNode = QuestNode.FindNodeById( quest.Id );
			if ( dialogNode != null )
			{
				dialogNode.ChooseThirdOption( ( short )quest.TargetId );
			}

			CurrentStage = 1;
		}

	}

	/// <summary>
	/// Returns the first quest of any kind tied to the selected merchant, bounded by CountSafe.
	/// </summary>
	public static QuestNode FindClientWithoutKind()
	{
		Actor3 merchant = GetSelectedItem();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountSafe(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.LookupAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					found = node;
					break;
				}
			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}

	}

	/// <summary>
	/// At stage 1, with a kind-0 quest on the CharacterType 1 merchant, moves toward the target
	/// point and keeps stage 1.
	/// </summary>
	public static void RepeatStageOneBuy()
	{
		if ( CurrentStage == 1 && FindClientForCurrentItem() != null )
		{
			TryMoveCursorTo( TargetX, TargetY );
			CurrentStage = 1;
		}
	}

	/// <summary>
	/// Scans from index 0 and re-reads the found slot with LookupAt.
	/// </summary>
	public Actor3 FindLabelledItemKindTwoFromStart()
	{
		Actor3 result = null;

		int foundIndex = -1;
		for ( int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.LookupAt( i );
			if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 2 )
			{
				foundIndex = i;
				break;
			}
		}

		if ( foundIndex >= 0 )
		{
			result = ( Actor3 )GameScreen.ActorList.LookupAt( foundIndex );
		}

		return result;
	}

	/// <summary>
	/// Buy tick: chooses what to do from the Kind of the selected merchant's first quest.
	/// </summary>
	public void ProcessCurrentClient()
	{
		// Clearing the target and raising the search flag on every call means the next sale cycle
		// starts with a fresh search.
		IsSearchPending = true;
		CurrentTarget = null;
		if ( GameScreen.Player.HitPoints <= 0 || GameScreen.Player.Status == 4 )
		{
			Actor.Attempts = 0;
			return;
		}
		else
		{
			Actor.Attempts = 0;

			// With no merchant quest found, nothing is done this tick.
			QuestNode quest = FindClientForSelectedItem();
			if ( quest == null ) return;
			switch ( quest.Kind )
			{
				case 0:
					// Kind 0 needs HealBonus of at least 3; with less, the trade is reset and
					// NotEnoughGold is shown.
					if ( HasGoldAtLeastThree() )
					{
						SelectItemAndCheckPrice();

						// Only within 10 of the merchant are the buying phase and NeedsRestock
						// cleared and the dialog opened, which starts the timed sequence.
						if ( NeedsRestock == true )
						{
							IsBuyingPhase = false;
							NeedsRestock = false;
							GameClient.ResetInputState();

							OpenClientDialog( quest );
						}
					}
					else
					{
						ResetTradeState();
						GameClient.ShowMessage( Strings.NotEnoughGold );
					}
					break;

				case 1:
					OpenClientDialog( quest );
					break;

				// Kind 2 switches to selling, so the same tick's sale block can run in the
				// TickTradeFlow methods that leave BuyPending set.
				case 2:
					IsSellingPhase = true;
					break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// True when HealBonus is 3 or more; an exception counts as false.
	/// </summary>
	public bool HasGoldAtLeastThree()
	{
		try
		{
			return ( Actor.HealBonus >= 3 );
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// Acts only at stage 1 with a quest on the selected merchant: cancels the message box
	/// selection, sends code 1 with the quest Id and moves to stage 2.
	/// </summary>
	public static void SendBuyRequest()
	{
		QuestNode quest = FindClientForSelectedItem();
		if ( quest != null )
		{
			if ( CurrentStage == 1 )
			{
				GameClient.MessageBox.CancelSelection();
				GameActionSender.GetInstance().SendSbyteShortE( 1, quest.Id );
				CurrentStage = 2;
			}
		}
	}

	/// <summary>
	/// Same as CreateFromStepZero: delays are applied.
	/// </summary>
	public static IEnumerator CreateFromStepZeroRetry()
	{
		return RunSteps( false );
	}

	/// <summary>
	/// True when HealBonus is under 6; an exception counts as false.
	/// </summary>
	public bool HasGoldBelowSix()
	{
		try
		{
			return ( Actor.HealBonus < 6 );
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// Searches only when the node has more than one condition. With exactly one, the default
	/// literal comes back, and another literal is returned on any exception.
	/// </summary>
	public string GetSellConfirmMessage( QuestNode node )
	{
		try
		{
			string message = "Bạn muốn bán ";
			int count = node.Conditions.CountNodes();
			if ( count > 1 )
			{
				for ( int i = 0; i < count; i++ )
				{
					ValueDisplay condition = ( ValueDisplay )node.Conditions.PickAt( i );
					if ( condition.Maximum > 0 && condition.ClampedValue < condition.Maximum && node.Rank != 0 )
					{
						message = condition.Text;
						break;
					}
				}
			}

			return message;
		}
		catch ( Exception )
		{
			return "Tắt ";
		}
	}

	/// <summary>
	/// Every branch assigns 0, so the result is 0 whether or not an overlay is open.
	/// </summary>
	public static int GetStageFiveBranchAction()
	{
		int action = 0;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[0].IndexOf( Strings.FirstOption ) >= 1 )
			{
				action = 0;
			}

			else if ( overlay.Items[1].IndexOf( Strings.SecondOption ) >= 0 )
			{
				action = 0;
			}
		}

		return action;
	}

	/// <summary>
	/// Returns the first quest of any kind tied to the selected merchant, scanning from index 1
	/// with SizeOrOne as the bound.
	/// </summary>
	public static QuestNode FindFirstClientForItem()
	{
		Actor3 merchant = GetSelectedItem();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 1; i < Actor.QuestList.SizeOrOne(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.GetItemAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					found = node;
					break;
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}

	}

	/// <summary>
	/// Like IsScreenAwaitingInput but also accepts SellPrompt at the very start of the heading
	/// (index 0).
	/// </summary>
	public bool IsSellingEnabled()
	{
		bool result = false;
		try
		{
			HookableComponent overlay = GameClient.OverlayDialog;
			if ( overlay != null )
			{
				OptionDialog dialog = ( OptionDialog )( object )overlay;
				if ( dialog != null && dialog.Value7 == 0 )
				{
					if ( dialog.Heading.IndexOf( Strings.SellPrompt ) >= 0 ) result = true;
				}
			}

			return result;
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// Returns the first index from 1 upward holding the CharacterType 1 merchant, or -1.
	/// </summary>
	public static int IndexOfLabelledItemKindOne()
	{
		int index = -1;

		try
		{
			for ( int i = 1; i < GameScreen.ActorList.CountNullSafe(); i++ )
			{
				Actor3 candidate = ( Actor3 )GameScreen.ActorList.PickAt( i );
				if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 1 )
				{
					index = i;
					break;
				}
			}

			return index;
		}
		catch ( Exception )
		{
			return -1;
		}
	}

	/// <summary>
	/// From stage 6 (set by AdvanceStageFour), clears dialogs, turns on selling and drops to stage
	/// 2.
	/// </summary>
	public static void AdvanceStageSixToTwo()
	{
		if ( CurrentStage == 6 )
		{
			GameClient.ClearDialogs();
			IsSellingPhase = true;
			CurrentStage = 2;
		}
	}

	/// <summary>
	/// Enqueues the delayed version of RunSteps through EnqueueRoutineF.
	/// </summary>
	public void StartBuySequence()
	{
		Main.main.EnqueueRoutineF( CreateFromStepZeroRetry() );
	}

	/// <summary>
	/// Resets when HealBonus is 6 or more: with HealBonus 7, HasGoldBelowSix is false, its negation
	/// is true, and NotEnoughGold is shown.
	/// </summary>
	public void ResetIfNotHasEnoughSix()
	{
		if ( !HasGoldBelowSix() )
		{
			ResetTradeState();
			GameClient.ShowMessage( Strings.NotEnoughGold );
		}
	}

	/// <summary>
	/// Clears Attempts, both phases and BuyPending and resets input, which idles every
	/// TickTradeFlow method. CurrentStage and the search fields are left as they are.
	/// </summary>
	public static void ResetTradeState()
	{
		Actor.Attempts = 0;
		IsSellingPhase = false;
		IsBuyingPhase = false;
		GameScreen.BuyPending = false;
		GameClient.ResetInputState();
	}

	/// <summary>
	/// GetStageFourAction yields 0 or 5. Action 0 presses the first overlay child's Advance and
	/// moves to stage 6; action 5 matches no case and leaves stage 4 in place.
	/// </summary>
	public static void AdvanceStageFour()
	{
		if ( CurrentStage == 4 )
		{
			switch ( GetStageFourAction() )
			{
				case 0:
					( ( Unit )( ( MessageWindow )( object )GameClient.OverlayDialog ).Children.SelectAt( 0 ) ).Advance();
					CurrentStage = 6;
					break;
				case 1:
					ArmTradeFlags();
					GameClient.ShowMessage( Strings.TradeRejected );
					CurrentStage = -1;
					break;
				case 2:
					ResetTradeState();
					GameClient.ShowMessage( Strings.TradeFailed );
					CurrentStage = -1;
					break;
			}
		}
	}

	/// <summary>
	/// When fewer than 5 slots remain (AggroRange minus TotalCount of EventList), it arms the
	/// flags, clears the overlay and shows BagFull.
	/// </summary>
	public bool CheckGoldAfterPurchase()
	{
		bool result = false;

		try
		{
			int used = Actor.EventList.TotalCount();
			if ( Actor.AggroRange - used < 5 )
			{
				result = false;
				ArmTradeFlags();
				GameClient.ClearOverlayState();
				GameClient.ShowMessage( Strings.BagFull );
			}

			return result;
		}
		catch ( Exception )
		{
			return false;
		}

	}

	/// <summary>
	/// Scans from 0 with SizeOrOne as the bound, reading with GetItemAt and fetching the result
	/// with SelectAt.
	/// </summary>
	public Actor3 FindLabelledItemKindSevenFromZero()
	{
		Actor3 result = null;

		int foundIndex = -1;
		for ( int i = 0; i < GameScreen.ActorList.SizeOrOne(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.GetItemAt( i );
			if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 7 )
			{
				foundIndex = i;
				break;
			}
		}

		if ( foundIndex >= 1 )
		{
			result = ( Actor3 )GameScreen.ActorList.SelectAt( foundIndex );
		}

		return result;
	}

	/// <summary>
	/// Resolves the CharacterType 1 merchant; an index of -1 or an exception gives null.
	/// </summary>
	public static Actor3 GetCurrentItemForClient()
	{
		try
		{
			int index = IndexOfLabelledItemKindOne();
			Actor3 result = null;

			if ( index >= 0 )
				result = ( Actor3 )GameScreen.ActorList.SelectAt( index );

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Reads GetStageSixAction, which yields 0 or 6. Action 0 advances the first overlay child and
	/// sets stage 5; action 6 matches no case.
	/// </summary>
	public static void AdvanceStageFourBranch()
	{
		if ( CurrentStage == 4 )
		{
			switch ( GetStageSixAction() )
			{
				case 0:
					( ( Unit )( ( MessageWindow )( object )GameClient.OverlayDialog ).Children.SelectAt( 0 ) ).Advance();
					CurrentStage = 5;
					break;
				case 1:
					ArmTradeFlags();
					GameClient.ShowMessage( Strings.TradeRejected );
					CurrentStage = -1;
					break;
				case 2:
					ResetTradeState();
					GameClient.ShowMessage( Strings.TradeFailed );
					CurrentStage = -1;
					break;
			}
		}
	}

	/// <summary>
	/// Resolves the CharacterType 2 merchant from index 0 upward; this is the actor called the
	/// selected merchant elsewhere.
	/// </summary>
	public static Actor3 GetSelectedItem()
	{
		try
		{
			int index = IndexOfLabelledItemKindTwoFromZero();
			Actor3 result = null;

			if ( index >= 0 )
				result = ( Actor3 )GameScreen.ActorList.LookupAt( index );

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Last step of RunSteps: from stage 4, clears the overlay, enters selling and sets stage 5.
	/// </summary>
	public static void AdvanceStageFourToFive()
	{
		if ( CurrentStage == 4 )
		{
			GameClient.ClearOverlayState();
			IsSellingPhase = true;
			CurrentStage = 5;
		}
	}

	/// <summary>
	/// Returns false after resetting the trade, clearing the overlay and showing BagFull when fewer
	/// than 7 slots are free; true otherwise or on an exception.
	/// </summary>
	public bool CheckGoldAfterPurchaseSeven()
	{
		bool result = true;
		try
		{
			int used = Actor.EventList.CountSafe();
			if ( Actor.AggroRange - used < 7 )
			{
				result = false;
				ResetTradeState();
				GameClient.ClearOverlayState();
				GameClient.ShowMessage( Strings.BagFull );
			}

			return result;
		}
		catch ( Exception )
		{
			return true;
		}
	}

	/// <summary>
	/// Step counter shared by the stage methods. The values used here run from 1 to 8, with -1 as a
	/// parked state that none of them handles. At 0 no stage method acts until a submit method sets
	/// 1.
	/// </summary>
	public static int CurrentStage = 0;

	/// <summary>
	/// Default destination for the stage moves and kind-1 dialog moves; TargetY is also the Y of
	/// every patrol leg.
	/// </summary>
	public static int TargetX = 500;
	public static int TargetY = 237;
	public static bool IsSellingPhase = false;
	public static bool IsBuyingPhase = false;

	/// <summary>
	/// Once set by an exact-match approach, TryMoveCursorTo returns true and TryMoveCursorToPoint
	/// returns false without moving. Both name-based finders clear it when they pick a target.
	/// </summary>
	public static bool IsMoveBlocked = false;
	public static bool IsNoItemFound = false;

	/// <summary>
	/// Chooses which of the two patrol legs the cycles head for when no target is found.
	/// </summary>
	public static bool IsRetryingMove = false;
	/// <summary>
	/// Set true only by FindItemByClientName; when true the cycles walk up to the target, otherwise
	/// they apply a frame on the player.
	/// </summary>
	public static bool IsExactMatch = false;

	/// <summary>
	/// One-shot gate for the name searches: most finders clear it before scanning, and the cycles
	/// raise it again when they need a new search.
	/// </summary>
	public static bool IsSearchPending = true;
	/// <summary>
	/// Target kept between ticks, so a found actor is reused until it dies or ProcessCurrentClient
	/// clears it.
	/// </summary>
	public static Actor3 CurrentTarget = null;

	/// <summary>
	/// Returns the first index from 1 upward holding the CharacterType 5 merchant, bounded by
	/// CountOrOne.
	/// </summary>
	public static int IndexOfLabelledItemKindFive()
	{
		int index = -1;

		try
		{
			for ( int i = 1; i < GameScreen.ActorList.CountOrOne(); i++ )
			{
				Actor3 candidate = ( Actor3 )GameScreen.ActorList.PickAt( i );
				if ( candidate.Name != null && candidate.Name.ToLower().Equals( Strings.MerchantLabel.ToLower() ) && candidate.CharacterType == 5 )
				{
					index = i;
					break;
				}
			}

			return index;
		}
		catch ( Exception )
		{
			return -1;
		}
	}

	/// <summary>
	/// Same selection as GetFirstMatchingMessage, but falls back to a single space, or to a dash on
	/// error, instead of an empty string, and reads with ObtainAt.
	/// </summary>
	public string GetFirstItemName( QuestNode node )
	{
		try
		{
			string message = " ";
			int count = node.Conditions.GetItemCount();
			if ( count > 0 )
			{
				for ( int i = 0; i < count; i++ )
				{
					ValueDisplay condition = ( ValueDisplay )node.Conditions.ObtainAt( i );
					if ( condition.Maximum > 0 && condition.ClampedValue < condition.Maximum && node.Rank != 0 )
					{
						message = condition.Text;
						break;
					}
				}
			}

			return message;
		}
		catch ( Exception )
		{
			return "-";
		}
	}

	/// <summary>
	/// Returns 6 when item 1 lacks FirstOption and item 0 contains SecondOption; otherwise 0.
	/// </summary>
	public static int GetStageSixAction()
	{
		int action = 0;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[1].IndexOf( Strings.FirstOption ) >= 0 )
			{
				action = 0;
			}

			else if ( overlay.Items[0].IndexOf( Strings.SecondOption ) >= 0 )
			{
				action = 6;
			}
		}

		return action;
	}

	/// <summary>
	/// Enqueues the delayed RunSteps through EnqueueRoutineE.
	/// </summary>
	public void StartBuySequenceFromMain()
	{
		Main.main.EnqueueRoutineE( CreateFromStepZeroRetry() );
	}

	/// <summary>
	/// Returns the first Kind 0 quest tied to the CharacterType 1 merchant; ProcessPurchaseCycle,
	/// ProcessSaleCycle and ProcessPurchaseCycleSecond all gate their targeting on it.
	/// </summary>
	public static QuestNode FindClientForKindZero()
	{
		Actor3 merchant = GetCurrentItemForClient();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountItems(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.RetrieveAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 0 )
					{
						found = node;
						break;
					}
				}
			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}

	}

	/// <summary>
	/// Returns true, meaning stop, after resetting the trade, clearing the overlay and showing
	/// BagFull when fewer than 2 slots are free. With room left or on an exception it returns false
	/// and the caller goes on to send.
	/// </summary>
	public bool CheckGoldBeforeSell()
	{
		bool result = false;

		try
		{
			int used = Actor.EventList.CountNullSafe();
			if ( Actor.AggroRange - used < 2 )
			{
				result = true;
				ResetTradeState();
				GameClient.ClearOverlayState();
				GameClient.ShowMessage( Strings.BagFull );
			}

			return result;
		}
		catch ( Exception )
		{
			return false;
		}

	}

	/// <summary>
	/// True when HealBonus is 2 or more; an exception counts as false.
	/// </summary>
	public bool HasGoldAtLeastTwo()
	{
		try
		{
			return ( Actor.HealBonus >= 2 );
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// Resets the trade and shows NoClientFound when the selected merchant has no quest, returning
	/// false; otherwise true.
	/// </summary>
	public static bool AbortIfNoPendingClient()
	{
		if ( FindClientWithoutKind() == null )
		{
			ResetTradeState();
			GameClient.ShowMessage( Strings.NoClientFound );
			return false;
		}
		return true;
	}

	/// <summary>
	/// Buy block fires shortcut 6; the sale block fires shortcut 4 and runs ProcessPurchaseCycle.
	/// </summary>
	public void TickTradeFlowF()
	{
		if ( GameScreen.BuyPending == true && IsBuyingPhase == true && IsSellingPhase == false )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 6 );
			ProcessCurrentClient();
		}

		if ( GameScreen.BuyPending == true && IsSellingPhase == true )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 4 );
			ProcessPurchaseCycle();
		}
	}

	/// <summary>
	/// Returns the first Kind 1 quest tied to the CharacterType 6 merchant, scanning from index 1;
	/// RepeatStageFiveSell gates on it.
	/// </summary>
	public static QuestNode FindKindOneClientForKindSeven()
	{
		Actor3 merchant = GetCurrentItemForClientKindOne();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 1; i < Actor.QuestList.CountNodes(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.LookupAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 1 )
					{
						found = node;
						break;
					}
				}
			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Sets Attempts to 1, turns on both phases and BuyPending, and resets all input. With both
	/// phases on, the next TickTradeFlow tick skips the buy block and runs the sale block.
	/// </summary>
	public static void ArmTradeFlags()
	{
		Actor.Attempts = 1;
		IsSellingPhase = true;
		IsBuyingPhase = true;
		GameScreen.BuyPending = true;
		GameClient.ResetAllInput();
	}

	/// <summary>
	/// Resets and shows NotEnoughGold when HealBonus is under 2.
	/// </summary>
	public void ResetIfNotHasGoldTwo()
	{
		if ( !HasGoldAtLeastTwo() )
		{
			ResetTradeState();
			GameClient.ShowMessage( Strings.NotEnoughGold );
		}
	}

	/// <summary>
	/// Reports the Kind of the first quest tied to the CharacterType 1 merchant, or -1.
	/// </summary>
	public int GetPendingClientType()
	{
		int result = -1;

		QuestNode quest = FindClientMatchingItemId();
		if ( quest != null )
		{
			result = quest.Kind;
		}

		return result;
	}

	/// <summary>
	/// Resets the trade, clears dialogs and shows BagFull when fewer than 7 slots are free.
	/// </summary>
	public bool CheckGoldAfterSaleSeven()
	{
		bool result = true;
		try
		{
			int used = Actor.EventList.SizeOrOne();
			if ( Actor.AggroRange - used < 7 )
			{
				result = true;
				ResetTradeState();
				GameClient.ClearDialogs();
				GameClient.ShowMessage( Strings.BagFull );
			}

			return result;
		}
		catch ( Exception )
		{
			return true;
		}
	}

	/// <summary>
	/// Leaves IsSearchPending set, so every call with a pending flag scans again. It matches
	/// CharacterType 1 actors by name from index 1 with more than 1 hit point and no distance
	/// limit, skipping the literal name. IsExactMatch and IsMoveBlocked are cleared on a hit.
	/// </summary>
	public Actor3 FindItemByClientNameFallback( QuestNode node )
	{
		try
		{
			Actor3 result = null;
			if ( IsSearchPending )
			{
				IsSearchPending = true;
				searchName = GetFirstItemName( node );
				if ( searchName != null && searchName != "" )
				{
					for ( int i = 1; i < GameScreen.ActorList.CountItems(); i++ )
					{
						Actor3 candidate = ( Actor3 )GameScreen.ActorList.SelectAt( i );
						if ( candidate.CharacterType == 1 )
						{
							if ( searchName != "phút"
									&& candidate.Name.ToLower().Equals( searchName.ToLower() )
									&& candidate.IsDead == false
									&& candidate.HitPoints > 1 )
							{
								result = candidate;
								IsExactMatch = false;
								IsMoveBlocked = false;
								break;
							}
						}
					}
				}
			}

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Consumes IsSearchPending, then matches a living CharacterType 1 actor by name anywhere on
	/// the screen. A hit sets IsExactMatch and clears IsMoveBlocked, so the caller walks the player
	/// up to it.
	/// </summary>
	public Actor3 FindItemByClientName( QuestNode node )
	{
		try
		{
			Actor3 result = null;
			if ( IsSearchPending )
			{
				IsSearchPending = false;
				searchName = GetFirstMatchingMessage( node );
				if ( searchName != null && searchName != "" )
				{
					for ( int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++ )
					{
						Actor3 candidate = ( Actor3 )GameScreen.ActorList.LookupAt( i );
						if ( candidate.CharacterType == 1 )
						{
							if ( searchName != ""
									&& candidate.Name.ToLower().Equals( searchName.ToLower() )
									&& candidate.IsDead == false
									&& candidate.HitPoints > 0 )
							{
								result = candidate;
								IsExactMatch = true;
								IsMoveBlocked = false;
								break;
							}
						}
					}
				}
			}

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// First step of RunSteps: chooses the third option on the quest's dialog node found by
	/// FindNodeByIdLoop and sets stage 1, which SendBuyRequest needs next.
	/// </summary>
	public static void SubmitSelectedItemA()
	{
		QuestNode quest = FindClientForSelectedItem();
		if ( quest != null )
		{
			QuestNode dialogNode = QuestNode.FindNodeByIdLoop( quest.Id );
			if ( dialogNode != null )
			{
				dialogNode.ChooseThirdOption( ( short )quest.TargetId );
			}

			CurrentStage = 1;
		}
	}

	/// <summary>
	/// Arms the flags, clears dialogs and shows BagFull when fewer than 7 slots remain by
	/// SizeOrOne.
	/// </summary>
	public bool CheckGoldAfterSaleEight()
	{
		bool result = false;

		try
		{
			int used = Actor.EventList.SizeOrOne();
			if ( Actor.AggroRange - used < 7 )
			{
				result = false;
				ArmTradeFlags();
				GameClient.ClearDialogs();
				GameClient.ShowMessage( Strings.BagFull );
			}

			return result;
		}
		catch ( Exception )
		{
			return true;
		}
	}

	/// <summary>
	/// Action 0 presses the first dialog child and moves to stage 3, or does nothing while no
	/// overlay is open. Actions 1 and 2 reset the
	/// trade, show the reason, and end at stage -1, which no step handles. Any other code leaves
	/// the stage unchanged.
	/// </summary>
	public static void AdvanceStageTwoToThree()
	{
		if ( CurrentStage == 2 )
		{
			switch ( GetStageTwoAction() )
			{
				case 0:
					if ( GameClient.OverlayDialog == null ) break;
					( ( Unit )( ( MessageWindow )( object )GameClient.OverlayDialog ).Children.LookupAt( 0 ) ).Engage();
					CurrentStage = 3;
					break;
				case 1:
					ResetTradeState();
					GameClient.ShowMessage( Strings.TradeRejected );
					CurrentStage = -1;
					break;
				case 2:
					ResetTradeState();
					GameClient.ShowMessage( Strings.TradeFailed );
					CurrentStage = -1;
					break;
			}
		}
	}

	/// <summary>
	/// Sale block fires menu command 8 and runs ProcessPurchaseCycleSecond.
	/// </summary>
	public void TickTradeFlowG()
	{
		if ( GameScreen.BuyPending == true && IsBuyingPhase == true && IsSellingPhase == false )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleShortcut( 0 );
			ProcessCurrentClient();
		}

		if ( GameScreen.BuyPending == true && IsSellingPhase == true )
		{
			GameScreen.BuyPending = true;
			if ( GameScreen3.IsMenuExpanded == false ) GameScreen.ActionQueueRef.HandleMenuCommand( 8 );
			ProcessPurchaseCycleSecond();
		}
	}

	/// <summary>
	/// Returns true, meaning stop, when fewer than 4 slots are free (after resetting and showing
	/// BagFull) or when an exception occurs.
	/// </summary>
	public bool CheckGoldAfterSaleFour()
	{
		bool result = false;

		try
		{
			int used = Actor.EventList.CountOrDefault();
			if ( Actor.AggroRange - used < 4 )
			{
				result = true;
				ResetTradeState();
				GameClient.ClearDialogs();
				GameClient.ShowMessage( Strings.BagFull );
			}

			return result;
		}
		catch ( Exception )
		{
			return true;
		}
	}

	/// <summary>
	/// From stage 2, clears the overlay, leaves selling and returns to stage 1.
	/// </summary>
	public static void ResetStageTwo()
	{
		if ( CurrentStage == 2 )
		{
			GameClient.ClearOverlayState();
			IsSellingPhase = false;
			CurrentStage = 1;
		}
	}

	/// <summary>
	/// Returns the first CharacterType 0 actor from index 1 within 39 of the player, with no name
	/// or health check.
	/// </summary>
	public Actor3 FindNearbyItemKindZero()
	{
		Actor3 result = null;

		for ( int i = 1; i < GameScreen.ActorList.CountNullSafe(); i++ )
		{
			Actor3 candidate = ( Actor3 )GameScreen.ActorList.LookupAt( i );
			if ( candidate.CharacterType == 0 && Actor3.Distance(
					GameScreen.Player.PositionX,
					GameScreen.Player.PositionY,
					candidate.PositionX,
					candidate.PositionY
					) < 39 )
			{
				result = candidate;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Reports the opposite of IsScreenAwaitingInput when the dialog can be read, but on an
	/// exception both methods return false.
	/// </summary>
	public bool IsScreenNotAwaiting()
	{
		bool result = true;
		try
		{
			HookableComponent overlay = GameClient.OverlayDialog;
			if ( overlay != null )
			{
				OptionDialog dialog = ( OptionDialog )( object )overlay;
				if ( dialog != null && dialog.Value7 == 0 )
				{
					if ( dialog.Heading.IndexOf( Strings.SellPrompt ) >= 1 ) result = false;
				}
			}

			return result;
		}
		catch ( Exception )
		{
			return false;
		}
	}

	/// <summary>
	/// Reports the Kind of the selected merchant's first quest, or -1.
	/// </summary>
	public int GetSelectedClientType()
	{
		int result = -1;

		QuestNode quest = FindClientForSelectedItem();
		if ( quest != null )
		{
			result = quest.Kind;
		}

		return result;
	}

	/// <summary>
	/// GetScreenActionCode yields 0, 1 or 6. Action 0 engages the first overlay child and sets
	/// stage 2; action 1 arms the flags, shows TradeRejected and parks at -1; action 6 leaves stage
	/// 5.
	/// </summary>
	public static void AdvanceStageFiveWithAction()
	{
		if ( CurrentStage == 5 )
		{
			switch ( GetScreenActionCode() )
			{
				case 0:
					( ( Unit )( ( MessageWindow )( object )GameClient.OverlayDialog ).Children.ReadItemAt( 0 ) ).Engage();
					CurrentStage = 2;
					break;
				case 1:
					ArmTradeFlags();
					GameClient.ShowMessage( Strings.TradeRejected );
					CurrentStage = -1;
					break;
				case 2:
					ArmTradeFlags();
					GameClient.ShowMessage( Strings.TradeFailed );
					CurrentStage = -1;
					break;
			}
		}
	}

	/// <summary>
	/// Resets and shows NoClientFound when the selected merchant has no quest, returning false;
	/// otherwise true.
	/// </summary>
	public static bool AbortIfNoSelectedClient()
	{
		if ( FindClientForSelectedItem() == null )
		{
			ResetTradeState();
			GameClient.ShowMessage( Strings.NoClientFound );
			return false;
		}
		return true;
	}

	/// <summary>
	/// Resolves the CharacterType 6 merchant, or null on -1 or an exception.
	/// </summary>
	public static Actor3 GetCurrentItemForClientKindOne()
	{
		try
		{
			int index = IndexOfLabelledItemKindSix();
			Actor3 result = null;

			if ( index >= 0 )
				result = ( Actor3 )GameScreen.ActorList.PickAt( index );

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// Moves like TryMoveCursorTo but snaps only within one Speed, and its result reads the other
	/// way. It returns true while the player was still away from the point and false once already
	/// on it or while IsMoveBlocked is set. With Speed 5 and a distance of 4, the first call snaps
	/// and returns true, and the next returns false.
	/// </summary>
	public static bool TryMoveCursorToPoint( int x, int y )
	{
		if ( IsMoveBlocked ) return false;

		GameScreen.Player.TargetOffsetX = x;
		GameScreen.Player.TargetOffsetY = y;
		int remaining = Actor3.Distance(
			GameScreen.Player.PositionX,
			GameScreen.Player.PositionY,
			x,
			y
		);

		if ( Actor3.Distance(
			GameScreen.Player.PositionX,
			GameScreen.Player.PositionY,
			GameScreen.Player.TargetOffsetX,
			GameScreen.Player.TargetOffsetY
			) < GameScreen.Player.Speed * 1 )
		{
			GameScreen.Player.PositionX = x;
			GameScreen.Player.PositionY = y;
		}
		else
		{
			GameScreen.Player.IsFarMove = true;
		}

		if ( remaining != 0 ) return true;

		return false;
	}

	/// <summary>
	/// Returns 1 when either option text appears at index 1 or later in its item; otherwise,
	/// including with no overlay, 0.
	/// </summary>
	public static int GetStageOneAction()
	{
		int action = 0;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[1].IndexOf( Strings.FirstOption ) >= 1 )
			{
				action = 1;
			}

			else if ( overlay.Items[0].IndexOf( Strings.SecondOption ) >= 1 )
			{
				action = 1;
			}
		}

		return action;
	}

	/// <summary>
	/// Purchase cycle used by TickTradeFlowG. Targeting matches the Kind 0 quest of the
	/// CharacterType 1 merchant, and purchases go through the Kind 8 quest of the CharacterType 5
	/// merchant.
	/// </summary>
	public void ProcessPurchaseCycleSecond()
	{
		int divisor = 2;
		if ( GameScreen.Player.HitPoints <= 1 || GameScreen.Player.Status == 4 )
		{
			Actor.Attempts = 0;
		}
		else
		{
			QuestNode quest = FindClientForKindZero();
			if ( quest != null )
			{
				if ( IsSearchPending )
				{
					CurrentTarget = FindKindZeroItemByName( quest );
				}

				if ( CurrentTarget == null )
				{
					IsSearchPending = true;
					CurrentTarget = FindItemByClientNameFallback( quest );
				}

				if ( CurrentTarget == null )
				{
					Actor.Attempts = 0;

					IsNoItemFound = true;
					if ( IsRetryingMove == false )
					{
						// On a map 1000 wide the legs are 960 and 500 (half the width, since
						// divisor is 2).
						if ( TryMoveCursorTo( GameClient.Map.MapWidth - 40, TargetY ) )
						{
							IsRetryingMove = false;
						}
					}
					else
					{
						if ( TryMoveCursorToPoint( GameClient.Map.MapWidth / divisor, TargetY ) )
						{
							IsRetryingMove = true;
						}
					}
				}
				else
				{
					IsNoItemFound = false;
					if ( CurrentTarget.IsDead || CurrentTarget.HitPoints <= 0 )
					{
						CurrentTarget = null;
						GameScreen.ActiveBoss = null;

						IsSearchPending = true;
						return;
					}

					GameScreen.ActiveBoss = CurrentTarget;
					if ( GameScreen.ActiveBoss != null )
					{
						Actor.Attempts = 0;

						if ( IsExactMatch == false )
							GameScreen.Player.LoadRouteStep( 3 );

						if ( IsExactMatch )
						{
							// Subtracting -76 puts the approach point 76 to the right of the
							// target; a target at X 300 gives 376.
							if ( TryMoveCursorTo( GameScreen.ActiveBoss.PositionX - -76, GameScreen.ActiveBoss.PositionY ) )
							{
								IsMoveBlocked = true;
							}

							if ( IsMoveBlocked )
								GameScreen.Player.ApplyFrameAt( 4 );
						}
					}
				}
			}

			// Purchases need a Kind 8 quest on the CharacterType 5 merchant, and SelectItemForSale
			// must find it within 77.
			QuestNode purchase = FindKindEightClientForItem();
			if ( purchase != null )
			{
				Actor.Attempts = 0;

				SelectItemForSale();

				if ( NeedsRestock == true )
				{
					// Stops before sending when fewer than 2 slots are free; otherwise sends code
					// 2 with the quest Id.
					if ( CheckGoldBeforeSell() ) return;

					GameActionSender.GetInstance().SendSbyteShortE(
						2,
						purchase.Id
					);

					Actor.CurrentSelection = ( short )purchase.TargetId;
				}
			}

			// Here the sell prompt turns both phases on, so the next tick runs only the sale
			// block.
			if ( IsScreenAwaitingInput() == true )
			{
				IsSellingPhase = true;
				IsBuyingPhase = true;
			}
		}
	}

	/// <summary>
	/// Resolves the CharacterType 5 merchant through IndexOfLabelledItemKindFive.
	/// </summary>
	public static Actor3 GetLabelledItemKindZero()
	{
		try
		{
			int index = IndexOfLabelledItemKindFive();
			Actor3 result = null;

			if ( index >= 0 )
				result = ( Actor3 )GameScreen.ActorList.GetItemAt( index );

			return result;
		}
		catch ( Exception )
		{
			return null;
		}
	}

	/// <summary>
	/// From stage 5, with a kind-1 quest on the CharacterType 6 merchant, starts a move to the
	/// target point and sets stage 7 for AdvanceStageSevenToThree.
	/// </summary>
	public static void RepeatStageFiveSell()
	{
		if ( CurrentStage == 5 && FindKindOneClientForKindSeven() != null )
		{
			TryMoveCursorTo( TargetX, TargetY );
			CurrentStage = 7;
		}
	}

	/// <summary>
	/// Returns the first Kind 8 quest tied to the CharacterType 5 merchant, bounded by TotalCount.
	/// </summary>
	public QuestNode FindKindEightClientForItem()
	{
		Actor3 merchant = GetLabelledItemKindZero();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.TotalCount(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.GetItemAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 8 )
					{
						found = node;
						break;
					}
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}

	}

	/// <summary>
	/// Same search as FindClientForSelectedItem, bounded by CountEntries and read with ObtainAt.
	/// </summary>
	public static QuestNode FindClientForSelectedItemAny()
	{
		Actor3 merchant = GetSelectedItem();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountEntries(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.ObtainAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					found = node;
					break;
				}

			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}

	}

	/// <summary>
	/// From stage 2, with a kind-0 quest on the CharacterType 5 merchant, moves to the target point
	/// and jumps to stage 8.
	/// </summary>
	public static void RepeatStageTwoSell()
	{
		if ( CurrentStage == 2 && FindKindZeroClientForItem() != null )
		{
			TryMoveCursorToPoint( TargetX, TargetY );
			CurrentStage = 8;
		}
	}

	/// <summary>
	/// Defaults to 1; returns 0 when FirstOption appears at index 1 or later in item 1, else 5 when
	/// SecondOption appears anywhere in item 1.
	/// </summary>
	public static int GetStageThreeAction()
	{
		int action = 1;

		HookableComponent overlay = GameClient.OverlayDialog;
		if ( overlay != null )
		{
			if ( overlay.Items[1].IndexOf( Strings.FirstOption ) >= 1 )
			{
				action = 0;
			}

			else if ( overlay.Items[1].IndexOf( Strings.SecondOption ) >= 0 )
			{
				action = 5;
			}
		}

		return action;
	}

	/// <summary>
	/// Returns the first Kind 3 quest tied to the CharacterType 6 merchant, bounded by
	/// CountWithFallback.
	/// </summary>
	public QuestNode FindKindThreeClientForItem()
	{
		Actor3 merchant = GetCurrentItemForClientKindOne();
		if ( merchant == null ) return null;

		try
		{
			QuestNode found = null;

			for ( int i = 0; i < Actor.QuestList.CountWithFallback(); i++ )
			{
				QuestNode node = ( QuestNode )Actor.QuestList.GetItemAt( i );
				if ( node.TargetId == merchant.Identifier || node.ParentId == merchant.Identifier )
				{
					if ( node.Kind == 3 )
					{
						found = node;
						break;
					}
				}
			}

			return found;
		}
		catch ( Exception )
		{
			return null;
		}

	}

	/// <summary>
	/// Delayed variant used by StartTimedSequence.
	/// </summary>
	public static IEnumerator CreateTimedSequence()
	{
		return RunSteps( false );
	}

	/// <summary>
	/// Coroutine that runs five stage steps in order. Each step checks CurrentStage, so a step that
	/// finds an unexpected stage does nothing and the later steps usually find the stage unchanged
	/// and do nothing as well.
	/// </summary>
	static IEnumerator RunSteps( bool skipDelays )
	{
		int first = 0;
		int second = 0;
		int third = 0;
		int fourth = 0;
		int last = 0;

		if ( !skipDelays )
		{
			// A ScrollOffset of 100 gives speed 2, so the step times become 500, 1000, 1500, 2500
			// and 5000 ms and the waits 0.5, 0.5, 0.5, 1.0 and 2.5 seconds; at offset 0 they are
			// 1, 1, 1, 2 and 5 seconds.
			float speed = 1F + GameClient.ScrollOffset / 100F;
			first = ( int )( FirstStepDelay / speed );
			second = ( int )( SecondStepDelay / speed );
			third = ( int )( ThirdStepDelay / speed );
			fourth = ( int )( FourthStepDelay / speed );
			last = ( int )( FinalStepDelay / speed );
			// The first wait exists only in the delayed mode; with skipDelays every later
			// difference is 0 as well.
			yield return new WaitForSeconds( first / 1000F );
		}

		// Sets stage 1 so that SendBuyRequest can send the buy and move to stage 2.
		SubmitSelectedItemA();
		yield return new WaitForSeconds( ( second - first ) / 1000F );
		SendBuyRequest();
		yield return new WaitForSeconds( ( third - second ) / 1000F );
		// Stage 2 becomes 3 only when the overlay yields action 0; StartSellingIfReady then needs
		// stage 3 and a kind-1 quest to move to stage 4.
		AdvanceStageTwoToThree();
		yield return new WaitForSeconds( ( fourth - third ) / 1000F );
		StartSellingIfReady();
		yield return new WaitForSeconds( ( last - fourth ) / 1000F );
		// Needs stage 4 from the previous step; it then enters selling and leaves the stage at 5.
		AdvanceStageFourToFive();
	}
}
