/*
 * Scrolls CurrentLevel and TargetLevel by horizontal pointer drags in touch mode, keeping recent
 * pointer X values in History. Release either snaps CurrentLevel to TargetLevel as a tap or sets a
 * fling Velocity.
 */
using UnityEngine;

public partial class LevelTracker {
	
	public void TrackDragPosition() {
		if (GameClient.IsTouchMode) {//turn on mouse off key board
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight)) {//detect mouse in view|control mouse first
				// Filling History with the press position makes the first drag delta zero.
				for (int b = 0; b < History.Length; b++) {
					History[b] = GameClient.MouseX;
				}
				LastInput = GameClient.MouseX;
				IsActive = true;
				HasFling = (Velocity != 0);
				Velocity = 0;
			} else if (IsActive) {
				frameCounter++;
				// A pointer still at its press spot after five calls sets LastInput to -1000, so
				// release sees a large total movement and skips the tap branch.
				if (frameCounter > 5 && LastInput == GameClient.MouseX && !HasFling) {
					LastInput = -1000;
				}
				int delta = GameClient.MouseX - History[0];
				if (delta != 0 && SelectedIndex != -1) {
					SelectedIndex = -1;
				}
				for (int n = History.Length - 1; n > 0; n--) {
					History[n] = History[n-1];
				}
				History[0] = GameClient.MouseX;
				CurrentLevel -= delta;
				if (CurrentLevel < 0) {
					CurrentLevel = 0;
				}
				if (CurrentLevel > MaxLevel) {
					CurrentLevel = MaxLevel;
				}
				if (TargetLevel < 0 || TargetLevel > MaxLevel) {
					// Beyond either bound the target moves at half speed.
					delta /= 2;
				}
				TargetLevel -= delta;
			}
		}
		if (GameClient.IsPointerReleased && IsActive) {
			int releaseDelta = GameClient.MouseX - History[0];
			int totalDelta = GameClient.MouseX - LastInput;
			GameClient.IsPointerReleased = false;
			if (TrigLookup.AbsoluteValueC(releaseDelta) < 20 && TrigLookup.AbsoluteValueC(totalDelta) < 20 && !HasFling && GameClient.IsTouchMode) {
				Velocity = 0;
				CurrentLevel = TargetLevel;
				LastInput = -1000;
				frameCounter = 0;
			} else {
				if (SelectedIndex != -1 && frameCounter > 5) {
					frameCounter = 0;
				}
				if (SelectedIndex == -1 && !HasFling) {
					if (TargetLevel < 0) {
						CurrentLevel = 0;
					} else if (TargetLevel > MaxLevel) {
						CurrentLevel = MaxLevel;
					} else {
						// The sum reduces to MouseX minus History[2]; only values beyond ±10
						// fling, at a fixed size: 15 gives Velocity -1000, while 7 gives 0.
						int fling = GameClient.MouseX - History[0] + (History[0] - History[1]) + (History[1] - History[2]);
						fling = fling > 10 ? 10 : fling < -10 ? -10 : 0;
						Velocity = -fling * 100;
					}
				}
			}
			IsActive = false;
			frameCounter = 0;
			GameClient.IsPointerReleased = false;
		}
	}
}
