/// <summary>
/// Moves one point on an integer grid. PosX and PosY hold the position, VelocityX and VelocityY the
/// displacement added per step, and TargetX, TargetY and ArriveRadius describe a square stopping
/// box. Setter methods overwrite both velocity components with values from TrigLookup helpers.
/// Advance methods add velocity to position, and some of them also bump StepCount. Steer methods
/// first nudge velocity by one unit depending on which side of the target each coordinate lies,
/// then either apply a fixed arrival velocity inside the box or advance. No member calls another,
/// so callers choose the order; a new agent has zero velocity, so velocity must change before an
/// advance moves anything, and each steer variant's thresholds, arrival velocity and bool result
/// have to be read from its own body.
/// </summary>
public class SteeringAgent {
    public bool IsActive;
    public sbyte Mode;
    public int PosX;
    public int PosY;
    /// <summary>
    /// X and Y share storage with PosX and PosY, so a write through either name is seen by every
    /// method here.
    /// </summary>
    public int X { get { return PosX; } set { PosX = value; } }
    public int Y { get { return PosY; } set { PosY = value; } }
    public int Slot;
    public int Stage;
    /// <summary>
    /// Only the CountAndAdvance methods raise this, by one per call; the CoastAdvance, setter and
    /// steer methods leave it as it is.
    /// </summary>
    public int StepCount;
    public int Phase;
    /// <summary>
    /// Per-step displacement, added to PosX and PosY by every advance method and by the not-arrived
    /// path of each steer method, using plain int addition with no clamping of the position.
    /// </summary>
    public int VelocityX;
    public int VelocityY;
    /// <summary>
    /// Target point read only by the steer methods; the random setters and the advance methods
    /// never look at it.
    /// </summary>
    public int TargetX;
    public int TargetY;
    /// <summary>
    /// Half-width of the square arrival box. A steer method stops only when both distances from
    /// AbsoluteValueC are strictly below it, so with ArriveRadius 3 a distance of exactly 3 on
    /// either axis still counts as outside and the agent keeps moving.
    /// </summary>
    public int ArriveRadius;
    public int Budget;
    public int Limit;
    public int Cooldown;
    public int Energy;
    public Actor3 Behavior;
    /// <summary>
    /// Replaces both components from TrigLookup.RandomWithSign with fixed arguments; nothing about
    /// position or target is read, so the new velocity does not aim anywhere.
    /// </summary>
    public void InitVelocityRandom() {
        VelocityX = TrigLookup.RandomWithSign(0, 3);
        VelocityY = TrigLookup.RandomWithSign(1, 8);
    }
    /// <summary>
    /// Returns false on both paths, so a caller can only tell arrival from the velocity having been
    /// zeroed. Below TargetX, only a negative VelocityX is raised by one, toward zero; at or past
    /// it, VelocityX drops by one per call until it reaches -82. Example: PosX 10, TargetX 5 and
    /// VelocityX 0 gives -1, and the agent moves to 9.
    /// </summary>
    public bool SteerArriveCheck() {
        // Equality with TargetX takes the else branch, so an agent sitting exactly on the target
        // column has VelocityX pushed down.
        if (PosX < TargetX) {
            if (VelocityX < 0) {
                VelocityX++;
            }
        } else if (VelocityX > -82) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 6) {
                VelocityY += 0;
            }
        } else if (VelocityY > -15) {
            VelocityY -= 0;
        }
        // dx and dy are measured from the position before this call moves it, and any velocity
        // tuned above is discarded if the box test passes.
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        // A step longer than the box width can carry the agent across the box between calls, so
        // arrival is seen only when a pre-move position lies inside. Example: TargetX 20,
        // ArriveRadius 3, PosX 16, VelocityX 8 gives dx 4, so the agent moves to 24 and the next
        // call sees dx -4.
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// Uses RandomSignedInRangeC with arguments (0, 8) and (0, 3) and discards the old velocity
    /// entirely.
    /// </summary>
    public void ResetVelocityRandom() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 8);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 3);
    }
    /// <summary>
    /// Moves one velocity step without changing StepCount, unlike CountAndAdvance; with zero
    /// velocity the agent stays put.
    /// </summary>
    public void CoastAdvance() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// StepCount grows by one per call alongside the move, so three calls with velocity (2, -1)
    /// from (0, 0) leave the agent at (6, -3) and StepCount 3 higher.
    /// </summary>
    public void CountAndAdvance() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Same effect as CoastAdvance: position plus velocity, StepCount unchanged.
    /// </summary>
    public void CoastAdvanceAlt() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Both components are overwritten by RandomSignedInRangeC, with arguments (1, 2) for X and (1,
    /// 0) for Y passed as they stand.
    /// </summary>
    public void SetVelocityOneTwo() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 2);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 0);
    }
    public void SetVelocityOneTwoAlt() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 2);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 2);
    }
    /// <summary>
    /// Same effect as CountAndAdvance: one count, then one velocity step.
    /// </summary>
    public void CountAndAdvanceAlt() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Overwrites both components from RandomSignedInRangeC with (1, 7) and (1, 8); position and
    /// target are not consulted.
    /// </summary>
    public void SetVelocitySevenEight() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 7);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 8);
    }
    /// <summary>
    /// Mixes helpers: X comes from RandomSignedInRangeC(1, 1), Y from RandomWithSign(0, 2).
    /// </summary>
    public void SetVelocityMixedOne() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 1);
        VelocityY = TrigLookup.RandomWithSign(0, 2);
    }
    public void SetVelocityMixedTwo() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 7);
        VelocityY = TrigLookup.RandomWithSign(1, 1);
    }
    /// <summary>
    /// X comes from RandomSignedInRangeC(0, 3) and Y from RandomWithSign(0, 1); both old values are
    /// lost.
    /// </summary>
    public void SetVelocityMixedThree() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 3);
        VelocityY = TrigLookup.RandomWithSign(0, 1);
    }
    public void CoastAdvanceThird() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    public void CountAndAdvanceThird() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Here the helper roles are swapped: X from RandomWithSign(1, 8), Y from
    /// RandomSignedInRangeC(1, 7).
    /// </summary>
    public void SetVelocityEightSeven() {
        VelocityX = TrigLookup.RandomWithSign(1, 8);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 7);
    }
    public void CoastAdvanceFourth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    public void SetVelocityThreeZero() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 3);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 0);
    }
    /// <summary>
    /// Below TargetX, VelocityX climbs by one up to 6; at or past it, it falls by one only while
    /// above 71, so ordinary values are left alone. Below TargetY, VelocityY climbs to 4. Arrival
    /// sets (1, 1) without moving, and both paths return false. Example: PosX 0, TargetX 10,
    /// VelocityX 5 becomes 6 and PosX becomes 6.
    /// </summary>
    public bool SteerBoundedUp() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX++;
            }
        } else if (VelocityX > 71) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 4) {
                VelocityY++;
            }
        } else if (VelocityY > 97) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            // Because arrival leaves a non-zero velocity here, a later advance call moves the
            // agent one unit diagonally, possibly out of the box.
            VelocityX = 1;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// At or past TargetX, VelocityX drops by one while above -82; at or past TargetY, VelocityY
    /// drops while above -105. Arrival sets (1, 1) and returns false; a move returns true, so true
    /// here means the agent is still travelling.
    /// </summary>
    public bool SteerBoundedDown() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX += 0;
            }
        } else if (VelocityX > -82) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY += 0;
            }
        } else if (VelocityY > -105) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Below TargetX, VelocityX grows by one until it reaches 3. Arrival zeroes velocity and
    /// returns false; a move returns true.
    /// </summary>
    public bool SteerBoundedMid() {
        if (PosX < TargetX) {
            if (VelocityX < 3) {
                VelocityX++;
            }
        } else if (VelocityX > -13) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 8) {
                VelocityY += 0;
            }
        } else if (VelocityY > 50) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Counting variant: StepCount plus one, then position plus velocity.
    /// </summary>
    public void CountAndAdvanceFourth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// X from RandomSignedInRangeC(1, 1), Y from RandomSignedInRangeC(0, 3); both replace the
    /// current velocity.
    /// </summary>
    public void SetVelocityOneThree() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 1);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 3);
    }
    public void SetVelocityZeroSix() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 0);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 6);
    }
    /// <summary>
    /// Overwrites velocity with RandomSignedInRangeC(0, 4) for X and (1, 7) for Y.
    /// </summary>
    public void SetVelocityFourSeven() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 4);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 7);
    }
    /// <summary>
    /// Coasting variant: moves by velocity and leaves StepCount unchanged.
    /// </summary>
    public void CoastAdvanceFifth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// At or past TargetX, VelocityX drops only while above 80, and at or past TargetY, VelocityY
    /// drops only while above 108, so small velocities pass through untouched. Arrival sets (1, 1)
    /// and returns true; a move returns false.
    /// </summary>
    public bool SteerArriveX() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX += 0;
            }
        } else if (VelocityX > 80) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 7) {
                VelocityY += 0;
            }
        } else if (VelocityY > 108) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void CoastAdvanceSixth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Counting variant: one added to StepCount, then one velocity step.
    /// </summary>
    public void CountAndAdvanceFifth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Below TargetX, a VelocityX under 1 is raised by one, so zero or negative values climb to 1
    /// over successive calls. Arrival zeroes velocity and returns false; a move returns true.
    /// </summary>
    public bool SteerBoundedLow() {
        if (PosX < TargetX) {
            if (VelocityX < 1) {
                VelocityX++;
            }
        } else if (VelocityX > -3) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 0) {
                VelocityY += 0;
            }
        } else if (VelocityY > -32) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Below TargetX, VelocityX climbs to 7; at or past TargetY, VelocityY falls by one while above
    /// 61. Arrival sets (0, 1). Both paths return true, so the result never tells arrival apart
    /// from movement.
    /// </summary>
    public bool SteerMixedHigh() {
        if (PosX < TargetX) {
            if (VelocityX < 7) {
                VelocityX++;
            }
        } else if (VelocityX > 100) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 4) {
                VelocityY += 0;
            }
        } else if (VelocityY > 61) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CountAndAdvanceSixth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Both components come from RandomWithSign, with (0, 7) for X and (1, 7) for Y.
    /// </summary>
    public void SetVelocityZeroSeven() {
        VelocityX = TrigLookup.RandomWithSign(0, 7);
        VelocityY = TrigLookup.RandomWithSign(1, 7);
    }
    public void SetVelocitySixFive() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 6);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 5);
    }
    /// <summary>
    /// X from RandomSignedInRangeC(0, 1), Y from RandomSignedInRangeC(0, 5); the target plays no
    /// part.
    /// </summary>
    public void SetVelocityOneFive() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 1);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 5);
    }
    public void SetVelocityTwoOne() {
        VelocityX = TrigLookup.RandomWithSign(0, 2);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 1);
    }
    public void CoastAdvanceSeventh() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Counting variant: StepCount plus one, then position plus velocity.
    /// </summary>
    public void CountAndAdvanceSeventh() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    public void SetVelocitySixSix() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 6);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 6);
    }
    /// <summary>
    /// X from RandomWithSign(1, 5), Y from RandomSignedInRangeC(1, 0).
    /// </summary>
    public void SetVelocityFiveZero() {
        VelocityX = TrigLookup.RandomWithSign(1, 5);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 0);
    }
    public void CountAndAdvanceEighth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Coasting variant: moves without counting a step.
    /// </summary>
    public void CoastAdvanceEighth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    public void SetVelocityFourZero() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 4);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 0);
    }
    public void CoastAdvanceNinth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Overwrites velocity with RandomSignedInRangeC(1, 7) for X and (1, 5) for Y.
    /// </summary>
    public void SetVelocitySevenFive() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 7);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 5);
    }
    public void SetVelocityOneOneFive() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 1);
        VelocityY = TrigLookup.RandomWithSign(1, 5);
    }
    /// <summary>
    /// At or past TargetX, VelocityX drops only while above 112. Below TargetY, VelocityY rises to
    /// 7; at or past it, it falls to -44. Arrival sets (0, 0); both paths return true. Example:
    /// PosY 50, TargetY 40, VelocityY -44 stays -44 and PosY becomes 6.
    /// </summary>
    public bool SteerBoundedTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 8) {
                VelocityX += 0;
            }
        } else if (VelocityX > 112) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 7) {
                VelocityY++;
            }
        } else if (VelocityY > -44) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CountAndAdvanceNinth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// At or past the target, VelocityX drops only while above 123 and VelocityY only while above
    /// 74. Arrival zeroes velocity and returns true; a move returns false.
    /// </summary>
    public bool SteerBoundedFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 4) {
                VelocityX += 0;
            }
        } else if (VelocityX > 123) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY += 0;
            }
        } else if (VelocityY > 74) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// Counting variant: StepCount plus one, then one velocity step.
    /// </summary>
    public void CountAndAdvanceTenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Below TargetY, VelocityY rises by one to 5. Arrival sets (1, 1) and returns true; otherwise
    /// the agent advances and the method returns false.
    /// </summary>
    public bool SteerSquareNegative() {
        if (PosX < TargetX) {
            if (VelocityX < 5) {
                VelocityX += 0;
            }
        } else if (VelocityX > -92) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 5) {
                VelocityY++;
            }
        } else if (VelocityY > -67) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// VelocityX rises to 3 below TargetX and falls to -29 at or past it. Arrival zeroes velocity
    /// and returns false; a move returns true.
    /// </summary>
    public bool SteerCrossed() {
        if (PosX < TargetX) {
            if (VelocityX < 3) {
                VelocityX++;
            }
        } else if (VelocityX > -29) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 4) {
                VelocityY += 0;
            }
        } else if (VelocityY > -35) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CoastAdvanceTenth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Counting variant: one step counted per velocity step taken.
    /// </summary>
    public void CountAndAdvanceEleventh() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// X from RandomSignedInRangeC(1, 7), Y from RandomWithSign(0, 0).
    /// </summary>
    public void SetVelocityOneSeven() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 7);
        VelocityY = TrigLookup.RandomWithSign(0, 0);
    }
    public void SetVelocityOneThreeAlt() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 3);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 3);
    }
    /// <summary>
    /// At or past the target, VelocityX falls to -67 and VelocityY to -89, one unit per call each.
    /// Arrival sets (0, 1); both paths return true.
    /// </summary>
    public bool SteerZeroTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX += 0;
            }
        } else if (VelocityX > -67) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 6) {
                VelocityY += 0;
            }
        } else if (VelocityY > -89) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// At or past TargetY, VelocityY falls by one to -13. Arrival sets (1, 0) and returns false; a
    /// move returns true.
    /// </summary>
    public bool SteerMixedTwo() {
        if (PosX < TargetX) {
            if (VelocityX < 4) {
                VelocityX += 0;
            }
        } else if (VelocityX > -41) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 7) {
                VelocityY += 0;
            }
        } else if (VelocityY > -13) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CountAndAdvanceTwelfth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    public void CoastAdvanceEleventh() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Leaves every field at its default: position, velocity, target and ArriveRadius are 0 and
    /// Behavior is null.
    /// </summary>
    public SteeringAgent() {
    }
    public void SetVelocityOneSix() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 0);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 6);
    }
    /// <summary>
    /// Both components from RandomWithSign(0, 7), drawn by two separate calls.
    /// </summary>
    public void SetVelocitySevenSeven() {
        VelocityX = TrigLookup.RandomWithSign(0, 7);
        VelocityY = TrigLookup.RandomWithSign(0, 7);
    }
    /// <summary>
    /// VelocityX rises to 6 below TargetX and, at or past it, falls only while above 12; VelocityY
    /// rises to 2 below TargetY and falls to -36 at or past it. Arrival sets (0, 1) and returns
    /// true; a move returns false. Example: VelocityX 10 with PosX past TargetX stays 10.
    /// </summary>
    public bool SteerGridTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX++;
            }
        } else if (VelocityX > 12) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY++;
            }
        } else if (VelocityY > -36) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// At or past TargetX, VelocityX falls only while above 45; below TargetY, VelocityY rises to
    /// 5. Arrival zeroes velocity; both paths return true.
    /// </summary>
    public bool SteerGridAlt() {
        if (PosX < TargetX) {
            if (VelocityX < 3) {
                VelocityX += 0;
            }
        } else if (VelocityX > 45) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 5) {
                VelocityY++;
            }
        } else if (VelocityY > 28) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CountAndAdvanceThirteenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Both components from RandomSignedInRangeC(0, 5), drawn separately.
    /// </summary>
    public void SetVelocityFiveFive() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 5);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 5);
    }
    public void CountAndAdvanceFourteenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Below TargetY only a negative VelocityY is raised by one, toward zero; at or past it,
    /// VelocityY falls only while above 77. Arrival zeroes velocity; both paths return true.
    /// </summary>
    public bool SteerSideTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 7) {
                VelocityX += 0;
            }
        } else if (VelocityX > -63) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 0) {
                VelocityY++;
            }
        } else if (VelocityY > 77) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// X from RandomWithSign(0, 3), Y from RandomSignedInRangeC(0, 5).
    /// </summary>
    public void SetVelocityThreeFive() {
        VelocityX = TrigLookup.RandomWithSign(0, 3);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 5);
    }
    /// <summary>
    /// On arrival velocity becomes (1, 0) and true is returned; outside the box the agent advances
    /// by its current velocity and the method returns false.
    /// </summary>
    public bool SteerSideFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 0) {
                VelocityX += 0;
            }
        } else if (VelocityX > 16) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 3) {
                VelocityY += 0;
            }
        } else if (VelocityY > -10) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void CountAndAdvanceFifteenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Below TargetY, VelocityY rises to 5; at or past it, it falls to -112. Arrival sets (1, 1)
    /// and returns false; a move returns true.
    /// </summary>
    public bool SteerMirror() {
        if (PosX < TargetX) {
            if (VelocityX < 4) {
                VelocityX += 0;
            }
        } else if (VelocityX > -22) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 5) {
                VelocityY++;
            }
        } else if (VelocityY > -112) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// X from RandomSignedInRangeC(1, 0), Y from RandomSignedInRangeC(0, 8).
    /// </summary>
    public void SetVelocityOneZero() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 0);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 8);
    }
    /// <summary>
    /// At or past the target, VelocityX falls to -67 and VelocityY to -19. Arrival sets (1, 1);
    /// both paths return false.
    /// </summary>
    public bool SteerTailFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 0) {
                VelocityX += 0;
            }
        } else if (VelocityX > -67) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 3) {
                VelocityY += 0;
            }
        } else if (VelocityY > -19) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// Below TargetX, VelocityX rises to 6; VelocityY rises to 5 below TargetY and falls to -7 at
    /// or past it. Arrival sets (1, 0) and returns false; a move returns true.
    /// </summary>
    public bool SteerTailTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX++;
            }
        } else if (VelocityX > 94) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 5) {
                VelocityY++;
            }
        } else if (VelocityY > -7) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// VelocityX rises to 6 below TargetX and, at or past it, falls only while above 21. Arrival
    /// sets (1, 1); both paths return true.
    /// </summary>
    public bool SteerTailTwo() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX++;
            }
        } else if (VelocityX > 21) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 3) {
                VelocityY += 0;
            }
        } else if (VelocityY > -50) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CountAndAdvanceSixteenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// At or past TargetX, VelocityX falls to -2. VelocityY rises to 4 below TargetY and, at or
    /// past it, falls only while above 24. Arrival sets (1, 1); both paths return true.
    /// </summary>
    public bool SteerWideTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 8) {
                VelocityX += 0;
            }
        } else if (VelocityX > -2) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 4) {
                VelocityY++;
            }
        } else if (VelocityY > 24) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CountAndAdvanceSeventeenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// VelocityX rises to 6 below TargetX and falls only while above 38 otherwise; at or past
    /// TargetY, VelocityY falls to -42. Arrival sets (1, 1); both paths return true.
    /// </summary>
    public bool SteerWideTwo() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX++;
            }
        } else if (VelocityX > 38) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 0) {
                VelocityY += 0;
            }
        } else if (VelocityY > -42) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// At or past the target, VelocityX falls to -64 and VelocityY to -114. Arrival sets (1, 1);
    /// both paths return false. Example: starting from VelocityX 0 past TargetX, 64 calls bring it
    /// to the floor.
    /// </summary>
    public bool SteerWideFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 7) {
                VelocityX += 0;
            }
        } else if (VelocityX > -64) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 6) {
                VelocityY += 0;
            }
        } else if (VelocityY > -114) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// Coasting variant: moves by velocity, StepCount unchanged.
    /// </summary>
    public void CoastAdvanceTwelfth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    public void SetVelocityOneZeroAlt() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 0);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 6);
    }
    /// <summary>
    /// At or past TargetY, VelocityY falls only while above 104. Arrival sets (1, 1); both paths
    /// return true.
    /// </summary>
    public bool SteerPairTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 2) {
                VelocityX += 0;
            }
        } else if (VelocityX > 31) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 7) {
                VelocityY += 0;
            }
        } else if (VelocityY > 104) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Sets start, target and box size; velocity and StepCount stay 0 until a setter or steer
    /// method changes them, so an advance straight after construction leaves the agent in place.
    /// </summary>
    public SteeringAgent(int posX, int posY, int targetX, int targetY, int arriveRadius) {
        this.PosX = posX;
        this.PosY = posY;
        this.TargetX = targetX;
        this.TargetY = targetY;
        this.ArriveRadius = arriveRadius;
    }
    /// <summary>
    /// Overwrites velocity with RandomSignedInRangeC(0, 3) for X and (1, 8) for Y.
    /// </summary>
    public void SetVelocityThreeEight() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 3);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 8);
    }
    /// <summary>
    /// Below TargetX, VelocityX rises to 8. Arrival sets (1, 0) and returns false; a move returns
    /// true.
    /// </summary>
    public bool SteerFrontFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 8) {
                VelocityX++;
            }
        } else if (VelocityX > 109) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY += 0;
            }
        } else if (VelocityY > 39) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// At or past TargetX, VelocityX falls only while above 126; VelocityY rises to 1 below TargetY
    /// and falls to -61 at or past it. Arrival sets (1, 0); both paths return true.
    /// </summary>
    public bool SteerFrontTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 3) {
                VelocityX += 0;
            }
        } else if (VelocityX > 126) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 1) {
                VelocityY++;
            }
        } else if (VelocityY > -61) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Below TargetY, VelocityY rises to 2; at or past it, it falls only while above 98. Arrival
    /// sets (0, 1); both paths return true.
    /// </summary>
    public bool SteerFrontTwo() {
        if (PosX < TargetX) {
            if (VelocityX < 8) {
                VelocityX += 0;
            }
        } else if (VelocityX > -89) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY++;
            }
        } else if (VelocityY > 98) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void CoastAdvanceThirteenth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Only the position is set; TargetX, TargetY and ArriveRadius stay 0, so the steer methods
    /// compare against (0, 0) until a caller assigns a target.
    /// </summary>
    public SteeringAgent(int posX, int posY) {
        this.PosX = posX;
        this.PosY = posY;
    }
    /// <summary>
    /// VelocityX rises to 2 below TargetX and falls to -78 at or past it; VelocityY rises to 4
    /// below TargetY. Arrival sets (0, 1); both paths return false.
    /// </summary>
    public bool SteerCornerFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 2) {
                VelocityX++;
            }
        } else if (VelocityX > -78) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 4) {
                VelocityY++;
            }
        } else if (VelocityY > 15) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void CountAndAdvanceEighteenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    public void CountAndAdvanceNineteenth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// At or past the target, VelocityX falls only while above 113 and VelocityY only while above
    /// 60. Arrival zeroes velocity and returns false; a move returns true.
    /// </summary>
    public bool SteerLeftFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 3) {
                VelocityX += 0;
            }
        } else if (VelocityX > 113) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY += 0;
            }
        } else if (VelocityY > 60) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// X from RandomWithSign(0, 1), Y from RandomSignedInRangeC(0, 4).
    /// </summary>
    public void SetVelocityZeroOneFour() {
        VelocityX = TrigLookup.RandomWithSign(0, 1);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 4);
    }
    public void SetVelocityFiveOneZero() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 5);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 1);
    }
    public void CountAndAdvanceTwentieth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// VelocityX rises to 5 below TargetX and falls only while above 32 otherwise; VelocityY rises
    /// to 1 below TargetY. Arrival sets (1, 1) and returns true; a move returns false.
    /// </summary>
    public bool SteerRightTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 5) {
                VelocityX++;
            }
        } else if (VelocityX > 32) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 1) {
                VelocityY++;
            }
        } else if (VelocityY > -41) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void CountAndAdvanceTwentyFirst() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// X from RandomSignedInRangeC(0, 3), Y from RandomWithSign(1, 5).
    /// </summary>
    public void SetVelocityThreeFiveOne() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 3);
        VelocityY = TrigLookup.RandomWithSign(1, 5);
    }
    /// <summary>
    /// Each component climbs to 4 below its target coordinate and falls to -4 at or past it, so
    /// once inside -4..4 it stays there. Arrival zeroes velocity and returns true; a move returns
    /// false. Example: PosX 0, TargetX 10, VelocityX -4 becomes -3, so the agent still moves 3 left
    /// and needs several calls to turn around.
    /// </summary>
    public bool SteerSquareTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 4) {
                VelocityX++;
            }
        } else if (VelocityX > -4) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 4) {
                VelocityY++;
            }
        } else if (VelocityY > -4) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void SetVelocitySixSeven() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 6);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 7);
    }
    public void CountAndAdvanceTwentySecond() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// VelocityX rises to 7 below TargetX and falls only while above 86 otherwise. Arrival zeroes
    /// velocity; both paths return true.
    /// </summary>
    public bool SteerLowTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 7) {
                VelocityX++;
            }
        } else if (VelocityX > 86) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 0) {
                VelocityY += 0;
            }
        } else if (VelocityY > -80) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// VelocityY rises to 7 below TargetY and falls to -2 at or past it. Arrival zeroes velocity
    /// and returns true; a move returns false.
    /// </summary>
    public bool SteerLowFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 0) {
                VelocityX += 0;
            }
        } else if (VelocityX > 96) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 7) {
                VelocityY++;
            }
        } else if (VelocityY > -2) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// X from RandomSignedInRangeC(1, 4), Y from RandomWithSign(0, 0).
    /// </summary>
    public void SetVelocityFourZeroSeed() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 4);
        VelocityY = TrigLookup.RandomWithSign(0, 0);
    }
    public void CountAndAdvanceTwentyThird() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// X from RandomSignedInRangeC(1, 2), Y from RandomSignedInRangeC(0, 1).
    /// </summary>
    public void SetVelocityTwoZero() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 2);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 1);
    }
    public void CountAndAdvanceTwentyFourth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// At or past TargetY, VelocityY falls to -118. Arrival sets (1, 1); both paths return false.
    /// </summary>
    public bool SteerDownFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 8) {
                VelocityX += 0;
            }
        } else if (VelocityX > 114) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 0) {
                VelocityY += 0;
            }
        } else if (VelocityY > -118) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void CoastAdvanceFourteenth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// VelocityX rises to 7 below TargetX and falls to -52 at or past it; VelocityY rises to 3
    /// below TargetY. Arrival sets (1, 1); both paths return true.
    /// </summary>
    public bool SteerDownTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 7) {
                VelocityX++;
            }
        } else if (VelocityX > -52) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 3) {
                VelocityY++;
            }
        } else if (VelocityY > 78) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// VelocityX rises to 2 below TargetX and falls only while above 71 otherwise; VelocityY rises
    /// to 8 below TargetY and falls to -1 at or past it. Arrival sets (0, 1) and returns true; a
    /// move returns false.
    /// </summary>
    public bool SteerDownTwo() {
        if (PosX < TargetX) {
            if (VelocityX < 2) {
                VelocityX++;
            }
        } else if (VelocityX > 71) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 8) {
                VelocityY++;
            }
        } else if (VelocityY > -1) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void SetVelocitySixEight() {
        VelocityX = TrigLookup.RandomWithSign(0, 6);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 8);
    }
    public void CountAndAdvanceTwentyFifth() {
        StepCount++;
        PosX += VelocityX;
        PosY += VelocityY;
    }
    /// <summary>
    /// Below TargetX only a negative VelocityX is raised by one; at or past it, VelocityX falls to
    /// -115. Arrival sets (1, 0) and returns false; a move returns true.
    /// </summary>
    public bool SteerAltFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 0) {
                VelocityX++;
            }
        } else if (VelocityX > -115) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 3) {
                VelocityY += 0;
            }
        } else if (VelocityY > 83) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    public void SetVelocitySixSevenAlt() {
        VelocityX = TrigLookup.RandomWithSign(0, 6);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 7);
    }
    /// <summary>
    /// VelocityX rises to 6 below TargetX and VelocityY to 2 below TargetY. Arrival sets (0, 1) and
    /// returns false; a move returns true.
    /// </summary>
    public bool SteerAltTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 6) {
                VelocityX++;
            }
        } else if (VelocityX > -117) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY++;
            }
        } else if (VelocityY > -4) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Below TargetX a negative VelocityX climbs toward zero; at or past it, VelocityX falls to
    /// -125. Arrival zeroes velocity and returns true; a move returns false.
    /// </summary>
    public bool SteerCounterFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 0) {
                VelocityX++;
            }
        } else if (VelocityX > -125) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 6) {
                VelocityY += 0;
            }
        } else if (VelocityY > -66) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// VelocityX rises to 5 below TargetX and falls only while above 89 otherwise; VelocityY rises
    /// to 6 below TargetY. Arrival sets (1, 0) and returns false; a move returns true.
    /// </summary>
    public bool SteerCounterTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 5) {
                VelocityX++;
            }
        } else if (VelocityX > 89) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 6) {
                VelocityY++;
            }
        } else if (VelocityY > 27) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Below TargetY, VelocityY rises to 4. Arrival sets (0, 1) and returns false; a move returns
    /// true.
    /// </summary>
    public bool SteerCounterTwo() {
        if (PosX < TargetX) {
            if (VelocityX < 4) {
                VelocityX += 0;
            }
        } else if (VelocityX > -103) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 4) {
                VelocityY++;
            }
        } else if (VelocityY > 37) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return true;
    }
    /// <summary>
    /// Both components from RandomSignedInRangeC(0, 8), drawn by separate calls.
    /// </summary>
    public void SetVelocityEightEight() {
        VelocityX = TrigLookup.RandomSignedInRangeC(0, 8);
        VelocityY = TrigLookup.RandomSignedInRangeC(0, 8);
    }
    public void SetVelocityFourTwo() {
        VelocityX = TrigLookup.RandomWithSign(1, 4);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 2);
    }
    /// <summary>
    /// At or past TargetX, VelocityX falls to -10. Arrival sets (0, 1) and returns true; a move
    /// returns false.
    /// </summary>
    public bool SteerLastTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 5) {
                VelocityX += 0;
            }
        } else if (VelocityX > -10) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 1) {
                VelocityY += 0;
            }
        } else if (VelocityY > 46) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void SetVelocityEightSix() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 8);
        VelocityY = TrigLookup.RandomWithSign(1, 6);
    }
    /// <summary>
    /// Below TargetX, VelocityX rises to 3; VelocityY rises to 2 below TargetY and falls only while
    /// above 124 otherwise. Arrival sets (1, 0) and returns true; a move returns false.
    /// </summary>
    public bool SteerLastFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 3) {
                VelocityX++;
            }
        } else if (VelocityX > -69) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 2) {
                VelocityY++;
            }
        } else if (VelocityY > 124) {
            VelocityY--;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// VelocityX rises to 7 below TargetX and falls only while above 44 otherwise. Arrival zeroes
    /// velocity; both paths return false.
    /// </summary>
    public bool SteerLastTwo() {
        if (PosX < TargetX) {
            if (VelocityX < 7) {
                VelocityX++;
            }
        } else if (VelocityX > 44) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 5) {
                VelocityY += 0;
            }
        } else if (VelocityY > 84) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return false;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    public void SetVelocityZeroOneAlt() {
        VelocityX = TrigLookup.RandomWithSign(0, 8);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 0);
    }
    /// <summary>
    /// Below TargetY, VelocityY rises to 1. Arrival zeroes velocity and returns true; a move
    /// returns false.
    /// </summary>
    public bool SteerHeadTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 2) {
                VelocityX += 0;
            }
        } else if (VelocityX > -83) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 1) {
                VelocityY++;
            }
        } else if (VelocityY > 8) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// Both components from RandomWithSign, with (1, 0) for X and (1, 1) for Y.
    /// </summary>
    public void SetVelocityOneOneAlt() {
        VelocityX = TrigLookup.RandomWithSign(1, 0);
        VelocityY = TrigLookup.RandomWithSign(1, 1);
    }
    public void SetVelocityTwoSix() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 2);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 6);
    }
    public void SetVelocityFiveThree() {
        VelocityX = TrigLookup.RandomSignedInRangeC(1, 5);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 3);
    }
    /// <summary>
    /// VelocityX rises to 5 below TargetX and falls to -80 at or past it. Arrival sets (1, 0) and
    /// returns true; a move returns false.
    /// </summary>
    public bool SteerHeadFalse() {
        if (PosX < TargetX) {
            if (VelocityX < 5) {
                VelocityX++;
            }
        } else if (VelocityX > -80) {
            VelocityX--;
        }

        if (PosY < TargetY) {
            if (VelocityY < 8) {
                VelocityY += 0;
            }
        } else if (VelocityY > -59) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 1;
            VelocityY = 0;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// X from RandomWithSign(0, 0), Y from RandomSignedInRangeC(1, 4).
    /// </summary>
    public void SetVelocityZeroFour() {
        VelocityX = TrigLookup.RandomWithSign(0, 0);
        VelocityY = TrigLookup.RandomSignedInRangeC(1, 4);
    }
    /// <summary>
    /// Below TargetX, VelocityX rises to 8. Arrival sets (0, 1) and returns true; a move returns
    /// false.
    /// </summary>
    public bool SteerOriginTrue() {
        if (PosX < TargetX) {
            if (VelocityX < 8) {
                VelocityX++;
            }
        } else if (VelocityX > 108) {
            VelocityX -= 0;
        }

        if (PosY < TargetY) {
            if (VelocityY < 0) {
                VelocityY += 0;
            }
        } else if (VelocityY > 62) {
            VelocityY -= 0;
        }
        int dx = TargetX - PosX;
        int dy = TargetY - PosY;
        if (TrigLookup.AbsoluteValueC(dx) < ArriveRadius && TrigLookup.AbsoluteValueC(dy) < ArriveRadius) {
            VelocityX = 0;
            VelocityY = 1;
            return true;
        }
        PosX += VelocityX;
        PosY += VelocityY;
        return false;
    }
    /// <summary>
    /// Coasting variant like the others: position plus velocity, StepCount unchanged.
    /// </summary>
    public void CoastAdvanceFifteenth() {
        StepCount += 0;
        PosX += VelocityX;
        PosY += VelocityY;
    }
}
