public partial class LevelTracker {
	/// <summary>
	/// Handles the vertical drag for one frame: a press in the area starts it, held frames move
	/// CurrentLevel and TargetLevel, and release picks tap, clamp or fling.
	/// </summary>
	public void TickPrimary() {
		if (GameClient.IsPointerPressed) {
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight)) {
				// Every History slot gets the current Y so the first delta and the release sum
				// start at zero.
				for (int i = 0; i < History.Length; i++) {
					History[i] = GameClient.MouseY;
				}
				LastInput = GameClient.MouseY;
				IsActive = true;
				// If the press stopped a moving fling, HasFling keeps the release from counting as
				// a tap or starting a new fling.
				HasFling = Velocity != 0;
				Velocity = 0;
			} else if (IsActive) {
				frameCounter++;
				// After five frames held still, moving LastInput to -1000 makes the release fail
				// the tap distance test.
				if (frameCounter > 5 && LastInput == GameClient.MouseY && !HasFling) {
					LastInput = -1000;
				}
				int delta = GameClient.MouseY - History[0];
				if (delta != 0 && SelectedIndex != -1) {
					SelectedIndex = -1;
				}
				for (int i = History.Length - 1; i > 0; i--) {
					History[i] = History[i - 1];
				}
				History[0] = GameClient.MouseY;
				CurrentLevel -= delta;
				if (CurrentLevel < 0) {
					CurrentLevel = 0;
				}
				if (CurrentLevel > MaxLevel) {
					CurrentLevel = MaxLevel;
				}
				if (TargetLevel < 0 || TargetLevel > MaxLevel) {
					// Past either bound the target moves at half speed, with integer division, so
					// a delta of 7 becomes 3.
					delta /= 2;
				}
				TargetLevel -= delta;
			}
		}
		if (!GameClient.IsPointerReleased || !IsActive) {
			return;
		}
		int totalDelta = GameClient.MouseY - History[0];
		GameClient.IsPointerReleased = false;
		if (TrigLookup.AbsoluteValueC(totalDelta) < 20 && TrigLookup.AbsoluteValueC(GameClient.MouseY - LastInput) < 20 && !HasFling && GameClient.IsTouchMode) {
			Velocity = 0;
			CurrentLevel = TargetLevel;
			LastInput = -1000;
			frameCounter = 0;
		} else if (SelectedIndex != -1 && frameCounter > 5) {
			frameCounter = 0;
		} else if (SelectedIndex == -1 && !HasFling) {
			if (TargetLevel < 0) {
				CurrentLevel = 0;
			} else if (TargetLevel > MaxLevel) {
				CurrentLevel = MaxLevel;
			} else {
				// The sum reduces to MouseY - History[2]. A sum of 15 clamps to 10, giving
				// Velocity -1000; any sum from -10 to 10 gives 0.
				int flingSpeed = GameClient.MouseY - History[0] + (History[0] - History[1]) + (History[1] - History[2]);
				flingSpeed = flingSpeed > 10 ? 10 : flingSpeed < -10 ? -10 : 0;
				Velocity = -flingSpeed * 100;
			}
		}
		IsActive = false;
		frameCounter = 0;
		GameClient.IsPointerReleased = false;
	}
	/// <summary>
	/// Clamps to the range 0 to MaxLevel.
	/// </summary>
	public void SetCurrentLevel(int level) {
		if (level < 0) {
			level = 0;
		}
		if (level > MaxLevel) {
			level = MaxLevel;
		}
		CurrentLevel = level;
	}
	public void RunBothPhases() {
		GlideTowardTargetMedium();
		HandleDirectionInput();
	}
	public void RunAlternatePhases() {
		AdvanceLevelFine();
		HandleDirectionInput();
	}
}
