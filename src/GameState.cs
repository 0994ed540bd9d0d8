/*
 * Base screen state built on FrameRenderer; its Start and Enter methods put the client into this
 * state. Each one resets input, makes this the current screen, clears dialogs or overlay state,
 * zeroes the ornament timers and then writes a pose into the shared GameClient pose fields. The
 * Enter variants first record a non-null previous state in nextState. The context methods read and
 * write ContextValue on whichever of the three tab screens is current. The CanStart methods decide
 * from the dialogs and the message box.
 */
using UnityEngine;
public class GameState : FrameRenderer {
	/// <summary>
	/// Pose group 4, frame 3; StartMoving, StartJumping and the Move, Guard and Attack Enter
	/// methods all apply it.
	/// </summary>
	public virtual void ApplyIdlePose() {
		GameClient.PoseGroup = 4;
		GameClient.PoseFrame = 3;
	}
	/// <summary>
	/// Adds nothing to the base rendering.
	/// </summary>
	public override void Render2( CustomGuiRenderer renderer ) {
		base.Render2( renderer );
	}
	public override void Initialize() {
	}
	/// <summary>
	/// The Start methods differ only in MessageBox.IsRunning and the pose: this one stops the
	/// message box and ends in the crouch pose.
	/// </summary>
	public virtual void StartIdle() {
		GameClient.ResetInputState();
		GameClient.MessageBox.IsRunning = false;
		GameClient.ClearOverlayState();
		GameClient.CurrentScreen = this;
		ClearTimers();
		ApplyCrouchPose();
	}
	/// <summary>
	/// A null previousState leaves nextState unchanged, so an earlier link survives. Like most
	/// Enter methods this clears dialogs; EnterIdleFromState and the Start methods clear overlay
	/// state instead.
	/// </summary>
	public virtual void EnterFromState( GameState previousState ) { 
		if ( previousState != null ) {
			nextState = previousState; 
		} 
		GameClient.ResetInputState();
		GameClient.CurrentScreen = this;
		GameClient.ClearDialogs();
		ClearTimers();
		ApplyJumpPose();
	}
	/// <summary>
	/// Stores value only on whichever of the three tab screens is current; on any other screen
	/// nothing changes.
	/// </summary>
	public void SetContextValue( sbyte value ) {
		if ( GameClient.CurrentScreen == GameClient.MainMenuTabs ) {
			GameClient.MainMenuTabs.ContextValue = value;
		}
		if ( GameClient.CurrentScreen == GameClient.SecondaryTabs ) {
			GameClient.SecondaryTabs.ContextValue = value;
		}
		if ( GameClient.CurrentScreen == GameClient.TertiaryTabs ) {
			GameClient.TertiaryTabs.ContextValue = value;
		}
	}
	public virtual void StartMoving() {
		GameClient.ResetInputState();
		GameClient.MessageBox.IsRunning = true;
		GameClient.ClearOverlayState();
		GameClient.CurrentScreen = this;
		ClearTimers();
		ApplyIdlePose();
	}
	/// <summary>
	/// Group 4, frame 0, the same group as the idle pose; only StartGuarding applies it.
	/// </summary>
	public virtual void ApplyStandPose() {
		GameClient.PoseGroup = 4;
		GameClient.PoseFrame = 0;
	}
	/// <summary>
	/// A match on the main or secondary tabs gives true, a match on the tertiary tabs gives false,
	/// and every other case gives true. For example, with the tertiary tabs current and
	/// ContextValue 2, value 2 gives false and value 3 gives true.
	/// </summary>
	public bool CanLeaveOnInput( sbyte value ) {
		if ( GameClient.CurrentScreen == GameClient.MainMenuTabs && GameClient.MainMenuTabs.ContextValue == value ) { return true; }
		if ( GameClient.CurrentScreen == GameClient.SecondaryTabs && GameClient.SecondaryTabs.ContextValue == value ) { return true; }
		if ( GameClient.CurrentScreen == GameClient.TertiaryTabs && GameClient.TertiaryTabs.ContextValue == value ) { return false; }
		return true;
	}
	/// <summary>
	/// Same checks and results as CanLeaveOnInput.
	/// </summary>
	public bool CanAdvanceOnInput( sbyte value ) {
		if ( GameClient.CurrentScreen == GameClient.MainMenuTabs && GameClient.MainMenuTabs.ContextValue == value ) { return true; }
		if ( GameClient.CurrentScreen == GameClient.SecondaryTabs && GameClient.SecondaryTabs.ContextValue == value ) { return true; }
		if ( GameClient.CurrentScreen == GameClient.TertiaryTabs && GameClient.TertiaryTabs.ContextValue == value ) { return false; }
		return true;
	}
	public virtual void EnterMoveFromState( GameState previousState ) { 
		if ( previousState != null ) {
			nextState = previousState; 
		} 
		GameClient.ResetInputState();
		GameClient.CurrentScreen = this;
		GameClient.ClearDialogs();
		ClearTimers();
		ApplyIdlePose();
	}
	/// <summary>
	/// Empty hook for subclasses; OnTickB and OnTickC are empty too.
	/// </summary>
	public virtual void OnTickA( int tick ) {
	}
	/// <summary>
	/// Group 2, frame 2; used by StartIdle, EnterCrouchFromState and EnterIdleFromState.
	/// </summary>
	public virtual void ApplyCrouchPose() {
		GameClient.PoseGroup = 2;
		GameClient.PoseFrame = 2;
	}
	/// <summary>
	/// Group 7, frame 6; only EnterFromState applies it.
	/// </summary>
	public virtual void ApplyJumpPose() {
		GameClient.PoseGroup = 7;
		GameClient.PoseFrame = 6;
	}
	public virtual void EnterGuardFromState( GameState previousState ) {
		if ( previousState != null ) {
			nextState = previousState;
		}
		GameClient.ResetInputState();
		GameClient.CurrentScreen = this;
		GameClient.ClearDialogs();
		ClearTimers();
		ApplyIdlePose();
	}
	/// <summary>
	/// Same effect as SetContextValue.
	/// </summary>
	public void SetContextValueAlt( sbyte value ) {
		if ( GameClient.CurrentScreen == GameClient.MainMenuTabs ) {
			GameClient.MainMenuTabs.ContextValue = value;
		}
		if ( GameClient.CurrentScreen == GameClient.SecondaryTabs ) {
			GameClient.SecondaryTabs.ContextValue = value;
		}
		if ( GameClient.CurrentScreen == GameClient.TertiaryTabs ) {
			GameClient.TertiaryTabs.ContextValue = value;
		}
	}
	public virtual void OnTickB( int tick ) {
	}
	public virtual void OnTickC( int tick ) {
	}
	/// <summary>
	/// Returns true while an overlay or pending dialog exists, first clearing dialogs when the
	/// overlay reports CanClose. With no dialog it returns false, whether or not the message box is
	/// running.
	/// </summary>
	public virtual bool CanStartAttack() {
		if ( GameClient.OverlayDialog != null || GameClient.PendingDialog != null ) {
			if ( GameClient.OverlayDialog != null && GameClient.OverlayDialog.CanClose ) {
				GameClient.ClearDialogs();
			}
			return true;
		}
		if ( GameClient.MessageBox.IsRunning ) {
			GameClient.MessageBox.IsRunning = true;
			return false;
		}
		return false;
	}
	/// <summary>
	/// True only when the current screen is one of the three tab screens and its ContextValue
	/// equals value.
	/// </summary>
	public bool CanHoldOnInput( sbyte value ) {
		if ( GameClient.CurrentScreen == GameClient.MainMenuTabs && GameClient.MainMenuTabs.ContextValue == value ) { return true; }
		if ( GameClient.CurrentScreen == GameClient.SecondaryTabs && GameClient.SecondaryTabs.ContextValue == value ) { return true; }
		if ( GameClient.CurrentScreen == GameClient.TertiaryTabs && GameClient.TertiaryTabs.ContextValue == value ) { return true; }
		return false;
	}
	public virtual void EnterCrouchFromState( GameState previousState ) {
		if ( previousState != null ) {
			nextState = previousState;
		}
		GameClient.ResetInputState();
		GameClient.CurrentScreen = this;
		GameClient.ClearDialogs();
		ClearTimers();
		ApplyCrouchPose();
	}
	public virtual void StartJumping() {
		GameClient.ResetInputState();
		GameClient.MessageBox.IsRunning = false;
		GameClient.ClearOverlayState();
		GameClient.CurrentScreen = this;
		ClearTimers();
		ApplyIdlePose();
	}
	/// <summary>
	/// Zeroes the timer of each ornament that is set and skips null ones; every Start and Enter
	/// method calls it after switching CurrentScreen.
	/// </summary>
	public void ClearTimers() {
		if ( LeftOrnament != null ) {
			LeftOrnament.Timer = 0;
		}
		if ( RightOrnament != null ) {
			RightOrnament.Timer = 0;
		}
		if ( BottomOrnament != null ) {
			BottomOrnament.Timer = 0;
		}
	}
	/// <summary>
	/// Same dialog handling as CanStartAttack, but with no dialog it returns true unless the
	/// message box is running.
	/// </summary>
	public virtual bool CanStartJump() {
		if ( GameClient.OverlayDialog != null || GameClient.PendingDialog != null ) {
			if ( GameClient.OverlayDialog != null && GameClient.OverlayDialog.CanClose ) {
				GameClient.ClearDialogs();
			}
			return true;
		}
		if ( GameClient.MessageBox.IsRunning ) {
			GameClient.MessageBox.IsRunning = true;
			return false;
		}
		return true;
	}
	public virtual void EnterIdleFromState( GameState previousState ) { 
		if ( previousState != null ) {
			nextState = previousState; 
		} 
		GameClient.ResetInputState();
		GameClient.CurrentScreen = this;
		GameClient.ClearOverlayState();
		ClearTimers();
		ApplyCrouchPose();
	}
	public virtual void EnterAttackFromState( GameState previousState ) { 
		if ( previousState != null ) {
			nextState = previousState;
		}
		GameClient.ResetInputState();
		GameClient.CurrentScreen = this;
		GameClient.ClearDialogs();
		ClearTimers();
		ApplyIdlePose();
	}
	/// <summary>
	/// A closable overlay clears overlay state here, not dialogs. A running message box is stopped
	/// and gives true; with no dialog and the box idle the result is false.
	/// </summary>
	public virtual bool CanStartGuard() {
		if ( GameClient.OverlayDialog != null || GameClient.PendingDialog != null ) {
			if ( GameClient.OverlayDialog != null && GameClient.OverlayDialog.CanClose ) {
				GameClient.ClearOverlayState();
			}
			return true;
		}
		if ( GameClient.MessageBox.IsRunning ) {
			GameClient.MessageBox.IsRunning = false;
			return true;
		}
		return false;
	}
	public virtual void StartGuarding() {
		GameClient.ResetInputState();
		GameClient.MessageBox.IsRunning = false;
		GameClient.ClearOverlayState();
		GameClient.CurrentScreen = this;
		ClearTimers();
		ApplyStandPose();
	}
	/// <summary>
	/// Set by the Enter methods from a non-null previousState; they never reset it to null.
	/// </summary>
	public GameState nextState;
	/// <summary>
	/// The value SetContextValue stores while this screen is current.
	/// </summary>
	public sbyte ContextValue;
	/// <summary>
	/// The screen's selected entry and its timer; a boss hold on the player resets both when it ends.
	/// </summary>
	public int Selection;
	public int Timer;
	/// <summary>
	/// The camera's scroll origin, which is enterSignal.
	/// </summary>
	public static SmoothPoint ScrollOrigin { get { return enterSignal; } set { enterSignal = value; } }
	/// <summary>
	/// Static, so every GameState shares one value with ScrollOrigin.
	/// </summary>
	public static SmoothPoint enterSignal;
	/// <summary>
	/// Static and shared by all GameState instances.
	/// </summary>
	public static SmoothPoint exitSignal;
}
