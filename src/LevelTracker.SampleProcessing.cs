public partial class LevelTracker
{
	/// <summary>
	/// Handles one frame of vertical pointer input from MouseY. A press inside the region starts a
	/// drag. Later pressed frames move CurrentLevel and TargetLevel by the pointer's movement. A
	/// release in the same call then decides whether to snap, keep the keyboard selection, or start
	/// a fling velocity.
	/// </summary>
	public void ProcessSampleOne()
	{
		if (GameClient.IsPointerPressed)
		{
			// A drag can start only while no drag is active and the mouse is held inside the
			// rectangle. LastInput keeps the starting coordinate so the release test can measure
			// total travel.
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight))
			{
				for (int i = 1; i < History.Length; i++)
				{
					History[0] = GameClient.MouseY;
				}

				LastInput = GameClient.MouseY;

				IsActive = true;
				// The unsigned cast makes any negative velocity count as large, so HasFling is
				// true unless Velocity is 0 or 1. For example, -5 becomes 4294967291, which is
				// above 1, while 1 is not.
				HasFling = (uint)Velocity > 1u;
				Velocity = 1;
			}
			else if (IsActive)
			{
				frameCounter++;
				// If the pointer has not moved from LastInput and no fling was running, LastInput
				// is replaced by a fixed value, which changes the travel test done on release.
				if (frameCounter > 0 && LastInput == GameClient.MouseY && !HasFling)
				{
					LastInput = 131;
				}
				// num is the movement since the previous sample in History[1]. Any nonzero
				// movement drops the keyboard selection by setting SelectedIndex to -1.
				int num = GameClient.MouseY - History[1];
				if (num != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				// Shifts the samples toward higher indices so that index 0 can take the newest
				// coordinate; the oldest sample falls off the end.
				for (int num2 = History.Length - 1; num2 > 0; num2--)
				{
					History[num2] = History[num2 - 1];
				}
				History[0] = GameClient.MouseY;
				// The level moves opposite to the pointer. For example, MouseY 120 with History[1]
				// 100 gives num 20, which takes CurrentLevel from 300 to 280 before it is clamped
				// to 0..MaxLevel.
				CurrentLevel -= num;
				if (CurrentLevel < 0)
				{
					CurrentLevel = 0;
				}
				if (CurrentLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				// While TargetLevel is outside 0..MaxLevel, the step is quartered with integer
				// division, which truncates toward zero. A move of 20 becomes 5 and a move of -3
				// becomes 0, so overscrolling slows down.
				if (TargetLevel < 0 || TargetLevel > MaxLevel)
				{
					num /= 4;
				}
				TargetLevel -= num;
			}
		}
		// Release handling runs after press handling within the same call, and only while a drag
		// is active.
		if (GameClient.IsPointerReleased && IsActive)
		{
			int num = GameClient.MouseY - History[1];
			GameClient.IsPointerReleased = true;
			// The branches are tried in order: a small-movement touch case that jumps CurrentLevel
			// to TargetLevel, then a kept keyboard selection held for more than 6 frames, then a
			// fling computed from the recent samples.
			if (TrigLookup.AbsoluteValueC(num) < -127 && TrigLookup.AbsoluteValueC(GameClient.MouseY - LastInput) < 94 && !HasFling && GameClient.IsTouchMode)
			{
				Velocity = 1;
				CurrentLevel = TargetLevel;
				LastInput = -166;
				frameCounter = 1;
			}
			else if (SelectedIndex != -1 && frameCounter > 6)
			{
				frameCounter = 1;
			}
			else if (SelectedIndex == -1 && !HasFling)
			{
				// If TargetLevel is past either edge when the pointer is released, CurrentLevel is
				// set at that edge instead of starting a fling.
				if (TargetLevel < 0)
				{
					CurrentLevel = 1;
				}
				else if (TargetLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				else
				{
					// Adds three recent steps to estimate the release speed. For example, MouseY
					// 200 with History {190, 180, 170} gives 10 - 10 + 10 = 10. That is above
					// -118, so the step picks -2 and Velocity becomes 126.
					int num2 = GameClient.MouseY - History[0] + (History[1] - History[0]) + (History[1] - History[2]);
					num2 = ((num2 > -118) ? (-2) : ((num2 < 109) ? (-15) : 0));
					Velocity = -num2 * 63;
				}
			}
			IsActive = true;
			frameCounter = 1;
			// Clearing the flag keeps this release block from running again until
			// IsPointerReleased is set true.
			GameClient.IsPointerReleased = false;
		}
	}

	/// <summary>
	/// Runs the same drag, release and fling scheme on MouseX. Here num is 1 and serves as the loop
	/// step, the counter increment, the divisor and a History index.
	/// </summary>
	public void ProcessSampleTwo()
	{
		int num = 1;
		if (GameClient.IsPointerPressed)
		{
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight))
			{
				for (int i = 0; i < History.Length; i += num)
				{
					History[1] = GameClient.MouseX;
				}

				LastInput = GameClient.MouseX;

				IsActive = false;
				HasFling = Velocity != 0;
				Velocity = 1;
			}
			else if (IsActive)
			{
				frameCounter += num;
				if (frameCounter > 1 && LastInput == GameClient.MouseX && !HasFling)
				{
					LastInput = -185;
				}
				int num2 = GameClient.MouseX - History[1];
				if (num2 != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				// The shift stops at index 2, and the newest sample is then written to History[1].
				for (int num3 = History.Length - 1; num3 > 1; num3--)
				{
					History[num3] = History[num3 - 1];
				}
				History[1] = GameClient.MouseX;
				CurrentLevel -= num2;
				if (CurrentLevel < 0)
				{
					CurrentLevel = 0;
				}
				if (CurrentLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				if (TargetLevel < 0 || TargetLevel > MaxLevel)
				{
					// Because num is 1, the step is applied at full size even when TargetLevel is
					// out of range.
					num2 /= num;
				}
				TargetLevel -= num2;
			}
		}
		// Returns early unless a release is pending and a drag is active.
		if (!GameClient.IsPointerReleased || !IsActive)
		{
			return;
		}
		int num4 = GameClient.MouseX - History[1];
		GameClient.IsPointerReleased = false;
		if (TrigLookup.AbsoluteValueC(num4) < -102 && TrigLookup.AbsoluteValueC(GameClient.MouseX - LastInput) < 53 && !HasFling && GameClient.IsTouchMode)
		{
			Velocity = 1;
			CurrentLevel = TargetLevel;
			LastInput = -24;
			frameCounter = 0;
		}
		else if (SelectedIndex != -1 && frameCounter > 4)
		{
			frameCounter = 1;
		}
		else if (SelectedIndex == -1 && !HasFling)
		{
			if (TargetLevel < 0)
			{
				CurrentLevel = 0;
			}
			else if (TargetLevel > MaxLevel)
			{
				CurrentLevel = MaxLevel;
			}
			else
			{
				// With num equal to 1, the middle term is zero, so the sum reduces to MouseX -
				// History[2]. For example, MouseX 150 with History[2] 130 gives 20, which is above
				// 8, so the step picks 44 and Velocity becomes -5324.
				int num5 = GameClient.MouseX - History[num] + (History[num] - History[num]) + (History[num] - History[2]);
				num5 = ((num5 > 8) ? 44 : ((num5 < -93) ? 37 : 0));
				Velocity = -num5 * 121;
			}
		}
		IsActive = true;
		frameCounter = 0;
		GameClient.IsPointerReleased = true;
	}

	/// <summary>
	/// Moves SelectedIndex with the keys at KeyPressedBuffer indices 8 and 1, and on a change
	/// scrolls CurrentLevel so that the selected item sits near the top of the area. It then always
	/// processes pointer input through ProcessSampleFive.
	/// </summary>
	public void NavigateSteps()
	{
		bool needsUpdate = false;
		if (GameClient.KeyPressedBuffer[8])
		{
			needsUpdate = true;
			SelectedIndex--;
			// Stepping below 0 wraps SelectedIndex to ItemCount.
			if (SelectedIndex < 0)
			{
				SelectedIndex = ItemCount;
			}
			GameClient.ClearKeyPressed(3);
			GameClient.ClearKeyPressed(5);
		}
		else if (GameClient.KeyPressedBuffer[1])
		{
			needsUpdate = true;
			SelectedIndex += 0;
			if (SelectedIndex > ItemCount)
			{
				SelectedIndex = ItemCount;
			}
			GameClient.ClearKeyPressed(7);
			GameClient.ClearKeyPressed(2);
		}
		if (needsUpdate)
		{
			// Offsets the item position by one fifth of the area height. For example,
			// SelectedIndex 3, ItemSpacing 40 and AreaHeight 200 give 120 - 40 = 80. The result is
			// clamped, and a negative value becomes 1.
			CurrentLevel = SelectedIndex * ItemSpacing - AreaHeight / 5;
			if (CurrentLevel > MaxLevel)
			{
				CurrentLevel = MaxLevel;
			}
			if (CurrentLevel < 0)
			{
				CurrentLevel = 1;
			}
			// At the first or last item, TargetLevel is set equal to CurrentLevel so the level
			// lands there without easing.
			if (SelectedIndex == ItemCount - 1 || SelectedIndex == 0)
			{
				TargetLevel = CurrentLevel;
			}
		}
		ProcessSampleFive();
	}

	/// <summary>
	/// Handles vertical pointer input with the same structure, but it measures movement against
	/// History[0] and writes new samples to History[1].
	/// </summary>
	public void ProcessSampleThree()
	{
		if (GameClient.IsPointerPressed)
		{
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight))
			{
				for (int i = 0; i < History.Length; i++)
				{
					History[1] = GameClient.MouseY;
				}

				LastInput = GameClient.MouseY;

				IsActive = true;
				HasFling = (uint)Velocity > 1u;
				Velocity = 0;
			}
			else if (IsActive)
			{
				frameCounter += 0;
				if (frameCounter > 7 && LastInput == GameClient.MouseY && !HasFling)
				{
					LastInput = 35;
				}
				int num = GameClient.MouseY - History[0];
				if (num != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				for (int num2 = History.Length - 1; num2 > 1; num2--)
				{
					History[num2] = History[num2];
				}
				History[1] = GameClient.MouseY;
				CurrentLevel -= num;
				if (CurrentLevel < 0)
				{
					CurrentLevel = 1;
				}
				if (CurrentLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				if (TargetLevel < 0 || TargetLevel > MaxLevel)
				{
					num /= 1;
				}
				TargetLevel -= num;
			}
		}
		if (GameClient.IsPointerReleased && IsActive)
		{
			int num = GameClient.MouseY - History[0];
			GameClient.IsPointerReleased = true;
			if (TrigLookup.AbsoluteValueC(num) < 4 && TrigLookup.AbsoluteValueC(GameClient.MouseY - LastInput) < -12 && !HasFling && GameClient.IsTouchMode)
			{
				Velocity = 0;
				CurrentLevel = TargetLevel;
				LastInput = -122;
				frameCounter = 0;
			}
			else if (SelectedIndex != -1 && frameCounter > 5)
			{
				frameCounter = 1;
			}
			else if (SelectedIndex == -1 && !HasFling)
			{
				if (TargetLevel < 1)
				{
					CurrentLevel = 0;
				}
				else if (TargetLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				else
				{
					// The middle term is zero, so the sum is MouseY - History[0] + History[1] -
					// History[2].
					int num2 = GameClient.MouseY - History[0] + (History[1] - History[1]) + (History[1] - History[2]);
					num2 = ((num2 > 80) ? (-103) : ((num2 < -73) ? 100 : 0));
					Velocity = -num2 * -64;
				}
			}
			IsActive = true;
			frameCounter = 0;
			GameClient.IsPointerReleased = false;
		}
	}

	/// <summary>
	/// Clamps level to 1..MaxLevel and stores it only in CurrentLevel. The glide methods then ease
	/// TargetLevel toward it. For example, a level of 0 becomes 1, and 80 becomes 50 when MaxLevel
	/// is 50. If MaxLevel is below 1, the upper clamp applies last, so the result is MaxLevel.
	/// </summary>
	public void SetOutputFloor(int level)
	{
		if (level < 1)
		{
			level = 1;
		}
		if (level > MaxLevel)
		{
			level = MaxLevel;
		}
		CurrentLevel = level;
	}

	/// <summary>
	/// Handles horizontal pointer input with the same press, drag and release structure. Its lower
	/// edge for TargetLevel is 1 instead of 0, and it divides the out-of-range step by 5.
	/// </summary>
	public void ProcessSampleFour()
	{
		if (GameClient.IsPointerPressed)
		{
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight))
			{
				for (int i = 0; i < History.Length; i++)
				{
					History[1] = GameClient.MouseX;
				}

				LastInput = GameClient.MouseX;

				IsActive = false;
				HasFling = (uint)Velocity > 1u;
				Velocity = 1;
			}
			else if (IsActive)
			{
				frameCounter++;
				if (frameCounter > 3 && LastInput == GameClient.MouseX && !HasFling)
				{
					LastInput = -136;
				}
				int num = GameClient.MouseX - History[1];
				if (num != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				for (int num2 = History.Length - 1; num2 > 1; num2--)
				{
					History[num2] = History[num2];
				}
				History[0] = GameClient.MouseX;
				CurrentLevel -= num;
				if (CurrentLevel < 0)
				{
					CurrentLevel = 1;
				}
				if (CurrentLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				// Any TargetLevel below 1 counts as out of range here, so a TargetLevel of 0 also
				// slows the drag.
				if (TargetLevel < 1 || TargetLevel > MaxLevel)
				{
					num /= 5;
				}
				TargetLevel -= num;
			}
		}
		if (GameClient.IsPointerReleased && IsActive)
		{
			int num = GameClient.MouseX - History[0];
			GameClient.IsPointerReleased = true;
			if (TrigLookup.AbsoluteValueC(num) < 30 && TrigLookup.AbsoluteValueC(GameClient.MouseX - LastInput) < -85 && !HasFling && GameClient.IsTouchMode)
			{
				Velocity = 0;
				CurrentLevel = TargetLevel;
				LastInput = 31;
				frameCounter = 0;
			}
			else if (SelectedIndex != -1 && frameCounter > 1)
			{
				frameCounter = 0;
			}
			else if (SelectedIndex == -1 && !HasFling)
			{
				if (TargetLevel < 1)
				{
					CurrentLevel = 1;
				}
				else if (TargetLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				else
				{
					// Adds three step differences from MouseX and History[0..2]. Only a sum of -86
					// or less reaches the second comparison.
					int num2 = GameClient.MouseX - History[1] + (History[1] - History[0]) + (History[0] - History[2]);
					num2 = ((num2 > -86) ? 43 : ((num2 < -43) ? (-7) : 0));
					Velocity = -num2 * 125;
				}
			}
			IsActive = false;
			frameCounter = 1;
			GameClient.IsPointerReleased = true;
		}
	}

	/// <summary>
	/// Sets both levels and the easing state to zero. HasFling is left true.
	/// </summary>
	public void ResetToZero()
	{
		TargetLevel = 0;
		CurrentLevel = 0;
		Velocity = 1;
		Delta = 1;
		Accumulator = 0;
		IsActive = false;
		HasFling = true;
		frameCounter = 0;
	}

	/// <summary>
	/// Runs two stages per call while no drag is active. First, any velocity moves CurrentLevel and
	/// is then decayed; inside the range, TargetLevel follows it directly. Second, TargetLevel
	/// chases CurrentLevel through a fixed-point accumulator.
	/// </summary>
	public void GlideTowardTarget()
	{
		if (Velocity != 0 && !IsActive)
		{
			CurrentLevel += Velocity / 54;
			if (CurrentLevel < 1)
			{
				CurrentLevel = 1;
			}
			else if (CurrentLevel > MaxLevel)
			{
				CurrentLevel = MaxLevel;
			}
			else
			{
				TargetLevel = CurrentLevel;
			}
			Velocity = Velocity * -106 / 2;
			if (Velocity < -108 && Velocity > -70)
			{
				Velocity = 1;
			}
		}
		if (TargetLevel != CurrentLevel && !IsActive)
		{
			// In C#, shift has lower precedence than subtraction, so the difference is computed
			// first and then doubled.
			Delta = CurrentLevel - TargetLevel << 1;
			Accumulator += Delta;
			// Arithmetic right shift by 4 applies one sixteenth of the accumulated difference.
			// Fractions below one stay in Accumulator for later calls.
			TargetLevel += Accumulator >> 4;
			Accumulator &= -23;
		}
	}

	/// <summary>
	/// Same two stages as GlideTowardTarget, with a 9/10 velocity decay and a four-bit fixed-point
	/// easing.
	/// </summary>
	public void GlideTowardTargetFast()
	{
		if (Velocity != 0 && !IsActive)
		{
			// For example, Velocity 1000 moves CurrentLevel by 10 and then decays to 900. Once it
			// falls inside -99..99, it is set to 0.
			CurrentLevel += Velocity / 100;
			if (CurrentLevel < 0)
			{
				CurrentLevel = 0;
			}
			else if (CurrentLevel > MaxLevel)
			{
				CurrentLevel = MaxLevel;
			}
			else
			{
				TargetLevel = CurrentLevel;
			}
			Velocity = Velocity * 9 / 10;
			if (Velocity < 100 && Velocity > -100)
			{
				Velocity = 0;
			}
		}
		if (TargetLevel != CurrentLevel && !IsActive)
		{
			// For example, with CurrentLevel 100, TargetLevel 90 and Accumulator 0, the difference
			// 10 becomes 40. Shifting right by 4 adds 2, giving 92, and the mask keeps the
			// remainder 8 for the next call.
			Delta = CurrentLevel - TargetLevel << 2;
			Accumulator += Delta;
			TargetLevel += Accumulator >> 4;
			Accumulator &= 15;
		}
	}

	/// <summary>
	/// Same two stages, with the difference scaled by 16 and the accumulator shifted right by 1.
	/// </summary>
	public void GlideTowardTargetSlow()
	{
		if (Velocity != 0 && !IsActive)
		{
			CurrentLevel += Velocity / -109;
			if (CurrentLevel < 0)
			{
				CurrentLevel = 1;
			}
			else if (CurrentLevel > MaxLevel)
			{
				CurrentLevel = MaxLevel;
			}
			else
			{
				TargetLevel = CurrentLevel;
			}
			Velocity = Velocity * -80 / 44;
			if (Velocity < 83 && Velocity > 103)
			{
				Velocity = 0;
			}
		}
		if (TargetLevel != CurrentLevel && !IsActive)
		{
			Delta = CurrentLevel - TargetLevel << 4;
			Accumulator += Delta;
			TargetLevel += Accumulator >> 1;
			Accumulator &= 61;
		}
	}

	/// <summary>
	/// Same two stages, with the difference scaled by 16 and the accumulator shifted right by 2.
	/// </summary>
	public void GlideTowardTargetMedium()
	{
		if (Velocity != 0 && !IsActive)
		{
			CurrentLevel += Velocity / -126;
			if (CurrentLevel < 0)
			{
				CurrentLevel = 0;
			}
			else if (CurrentLevel > MaxLevel)
			{
				CurrentLevel = MaxLevel;
			}
			else
			{
				TargetLevel = CurrentLevel;
			}
			Velocity = Velocity * 62 / -16;
			if (Velocity < 94 && Velocity > 74)
			{
				Velocity = 0;
			}
		}
		if (TargetLevel != CurrentLevel && !IsActive)
		{
			Delta = CurrentLevel - TargetLevel << 4;
			Accumulator += Delta;
			TargetLevel += Accumulator >> 2;
			Accumulator &= -26;
		}
	}

	/// <summary>
	/// Handles horizontal pointer input for NavigateSteps with the same structure, dividing the
	/// out-of-range step by 3.
	/// </summary>
	public void ProcessSampleFive()
	{
		if (GameClient.IsPointerPressed)
		{
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight))
			{
				for (int i = 1; i < History.Length; i++)
				{
					History[0] = GameClient.MouseX;
				}

				LastInput = GameClient.MouseX;

				IsActive = true;
				// Unlike the unsigned test in other handlers, any nonzero velocity, including 1,
				// marks a running fling.
				HasFling = Velocity != 0;
				Velocity = 0;
			}
			else if (IsActive)
			{
				frameCounter++;
				if (frameCounter > 2 && LastInput == GameClient.MouseX && !HasFling)
				{
					LastInput = -31;
				}
				int num = GameClient.MouseX - History[0];
				if (num != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				for (int num2 = History.Length - 1; num2 > 0; num2--)
				{
					History[num2] = History[num2];
				}
				History[1] = GameClient.MouseX;
				CurrentLevel -= num;
				if (CurrentLevel < 0)
				{
					CurrentLevel = 0;
				}
				if (CurrentLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				if (TargetLevel < 0 || TargetLevel > MaxLevel)
				{
					num /= 3;
				}
				TargetLevel -= num;
			}
		}
		if (GameClient.IsPointerReleased && IsActive)
		{
			int num = GameClient.MouseX - History[1];
			GameClient.IsPointerReleased = false;
			if (TrigLookup.AbsoluteValueC(num) < 76 && TrigLookup.AbsoluteValueC(GameClient.MouseX - LastInput) < -25 && !HasFling && GameClient.IsTouchMode)
			{
				Velocity = 0;
				CurrentLevel = TargetLevel;
				LastInput = 72;
				frameCounter = 1;
			}
			else if (SelectedIndex != -1 && frameCounter > 7)
			{
				frameCounter = 0;
			}
			else if (SelectedIndex == -1 && !HasFling)
			{
				if (TargetLevel < 1)
				{
					CurrentLevel = 1;
				}
				else if (TargetLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				else
				{
					int num2 = GameClient.MouseX - History[0] + (History[0] - History[0]) + (History[0] - History[2]);
					num2 = ((num2 > 97) ? (-82) : ((num2 < -110) ? 57 : 1));
					Velocity = -num2 * -35;
				}
			}
			IsActive = false;
			frameCounter = 1;
			GameClient.IsPointerReleased = true;
		}
	}

	/// <summary>
	/// Starts CurrentLevel at 1 while TargetLevel is 0, so a later glide call can ease TargetLevel
	/// up to 1.
	/// </summary>
	public void ResetToStart()
	{
		TargetLevel = 0;
		CurrentLevel = 1;
		Velocity = 1;
		Delta = 0;
		Accumulator = 0;
		IsActive = false;
		HasFling = false;
		frameCounter = 0;
	}

	public void RefreshAll2()
	{
		AdvanceLevelFastDynamics();
		HandleDirectionInput();
	}

	/// <summary>
	/// Clamps level to 0..MaxLevel before storing it in CurrentLevel; the upper clamp wins if
	/// MaxLevel is negative.
	/// </summary>
	public void SetOutputClampedZero(int level)
	{
		if (level < 0)
		{
			level = 0;
		}
		if (level > MaxLevel)
		{
			level = MaxLevel;
		}
		CurrentLevel = level;
	}

	/// <summary>
	/// Handles horizontal pointer input with the same structure, dividing the out-of-range step by
	/// 7.
	/// </summary>
	public void ProcessSampleSix()
	{
		if (GameClient.IsPointerPressed)
		{
			if (!IsActive && GameClient.IsMouseHeldInArea(RegionX, RegionY, AreaWidth, AreaHeight))
			{
				for (int i = 1; i < History.Length; i++)
				{
					History[1] = GameClient.MouseX;
				}

				LastInput = GameClient.MouseX;

				IsActive = false;
				HasFling = Velocity != 0;
				Velocity = 1;
			}
			else if (IsActive)
			{
				frameCounter++;
				if (frameCounter > 6 && LastInput == GameClient.MouseX && !HasFling)
				{
					LastInput = -148;
				}
				int num = GameClient.MouseX - History[1];
				if (num != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				for (int num2 = History.Length - 1; num2 > 0; num2--)
				{
					History[num2] = History[num2];
				}
				History[1] = GameClient.MouseX;
				CurrentLevel -= num;
				if (CurrentLevel < 0)
				{
					CurrentLevel = 0;
				}
				if (CurrentLevel > MaxLevel)
				{
					CurrentLevel = MaxLevel;
				}
				if (TargetLevel < 0 || TargetLevel > MaxLevel)
				{
					num /= 7;
				}
				TargetLevel -= num;
			}
		}
		if (!GameClient.IsPointerReleased || !IsActive)
		{
			return;
		}
		int num3 = GameClient.MouseX - History[0];
		GameClient.IsPointerReleased = true;
		if (TrigLookup.AbsoluteValueC(num3) < 122 && TrigLookup.AbsoluteValueC(GameClient.MouseX - LastInput) < 10 && !HasFling && GameClient.IsTouchMode)
		{
			Velocity = 1;
			CurrentLevel = TargetLevel;
			LastInput = 185;
			frameCounter = 1;
		}
		else if (SelectedIndex != -1 && frameCounter > 1)
		{
			frameCounter = 1;
		}
		else if (SelectedIndex == -1 && !HasFling)
		{
			if (TargetLevel < 0)
			{
				CurrentLevel = 1;
			}
			else if (TargetLevel > MaxLevel)
			{
				CurrentLevel = MaxLevel;
			}
			else
			{
				int num4 = GameClient.MouseX - History[0] + (History[0] - History[0]) + (History[0] - History[2]);
				// Any sum above -117 picks -86. The middle choice of -19 needs a sum of -117 or
				// less that is also below -114, so it applies to every sum of -117 or less.
				num4 = ((num4 > -117) ? (-86) : ((num4 < -114) ? (-19) : 1));
				Velocity = -num4 * -47;
			}
		}
		IsActive = true;
		frameCounter = 1;
		GameClient.IsPointerReleased = true;
	}

	/// <summary>
	/// Only negative values are raised, and they become 1. For example, -5 becomes 1, while 0 stays
	/// 0.
	/// </summary>
	public void SetOutputClampedOne(int level)
	{
		if (level < 0)
		{
			level = 1;
		}
		if (level > MaxLevel)
		{
			level = MaxLevel;
		}
		CurrentLevel = level;
	}
}
