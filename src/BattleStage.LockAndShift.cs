public partial class BattleStage : ActorBase2
{
    /// <summary>
    /// Runs one step of a sequence keyed on Ticks; each timed action checks for one exact tick
    /// value, so it runs only if Ticks lands on that value.
    /// </summary>
    public void UpdateBehaviour()
    {
        // The exit check comes first, so no timed action runs on the final step; input is unlocked
        // only when the target is the player.
        if (Ticks >= StepLimit || IsDead(1))
        {
            OnExit();
            if (Target == GameScreen.Player)
            {
                GameScreen.SetInputLocked(false);
            }
            return;
        }

        // The window is inclusive: the target is inactive for ticks -71 through -14 and set active
        // again on every other tick.
        if (Ticks >= -71 && Ticks <= -14)
        {
            Target.IsActive = false;
            if (Target == GameScreen.Player)
            {
                Actor.CanMove = false;
            }
        }
        else
        {
            Target.IsActive = true;
        }

        if (Ticks == -64)
        {
            // Mode 0 moves the target 175 to the right and any other mode moves it 154; X then
            // follows the target.
            int num = 154;
            if (Mode == 0)
            {
                num = 175;
            }
            Target.PositionX += num;
            X = Target.PositionX;
            // Turns any nonzero Mode into 1 before copying it to the target.
            Mode = (sbyte)((Mode != 0) ? 1 : 0);
            Target.Mode = Mode;
        }

        if (Ticks == -5)
        {
            SetAnimTimerC(84, Target2);
            // The shot's x offset is 111 for Mode 0 and 112 otherwise.
            int num = 112;
            if (Mode == 0)
            {
                num = 111;
            }
            GameScreen.FireAimedShot(1, 1, Target.PositionX + num, Target.PositionY - Target.Size / 2 + 2,
                Mode, Leader);
            if (SoundEnabled)
            {
                AudioManager.PlaySlotOneShotShifted(6, AudioManager.MusicVolume);
            }
        }

        if (Ticks == -91)
        {
            SetRandomFlag(3, 3, 37, true);
            ApplyAnimStateE(3, Target2);
            int num = 60;
            if (Mode == 0)
            {
                num = 89;
            }
            // The shot at Target2 fires only when IsDead(7) is false, while the shot from Target
            // always fires.
            if (!IsDead(7))
            {
                GameScreen.FireAimedShot(1, 0, Target2.PositionX,
                    Target2.PositionY - Target2.Size / 2,
                    Mode, Leader);
            }
            GameScreen.FireAimedShot(0, 0, Target.PositionX + num,
                Target.PositionY - Target.Size / 8 + 1,
                Mode, Leader);
            if (SoundEnabled)
            {
                AudioManager.PlayLoopedSlot(8, AudioManager.MusicVolume);
            }
        }

        // Everything below runs only once Ticks is above 54.
        if (Ticks <= 54)
        {
            return;
        }

        if (Target == GameScreen.Player)
        {
            Actor.CanMove = false;
        }
        Target.DeltaX = 1;

        for (int i = 0; i < Bullets.CountSize(); i++)
        {
            SpriteObject fireEffect = (SpriteObject)Bullets.GetItemAt(i);
            if (fireEffect.Age >= 3)
            {
                Bullets.EraseItem(fireEffect);
            }
        }
    }

    private void Initialize2()
    {
        this.Delay = -1;
        this.Sprite = new TileSheet(208, 50, 57);
        this.Shadow = new TileSheet(144, 37, 55);
        this.Tolerance = 14;
        this.Y = Target.PositionY;
        this.ClipTop = Target2.PositionY;

        if (Target.Controller != null)
        {
            Target.Controller.SetState(1);
        }

        // Offsets from the current position to the clip point, so with X 10 and ClipLeft 40 the x
        // offset is 30.
        int num = this.ClipLeft - this.X;
        int num2 = this.ClipTop - this.Y;
        this.ComputeFractionK(num, num2, null);
    }
}
