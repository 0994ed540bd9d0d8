public partial class BossAttack : ActorBase2
{
    private void AdvanceAttack()
    {
        // Fires exactly once, on the final step, when the trail below has stopped adding sprites.
        if (Ticks == StepLimit)
        {
            LinkTarget(1, target);
            GameScreen.FireAimedShot(25, 0, ClipLeft, ClipTop, Mode, Leader);
        }

        if (Ticks >= StepLimit)
        {
            // The reset waits until every trail sprite has aged out after the shot.
            if (bullets.CountNullSafe() == 0)
            {
                OnReset();
            }
        }
        else if (Ticks >= 1)
        {
            // Drops a sprite at the current point before moving, so the trail records each
            // position passed through.
            SpriteObject particleEffect = new SpriteObject(X, Y);
            bullets.PushBack(particleEffect);
            X += DeltaX;
            Y += DeltaY;
        }

        // Runs after the trail branch above, so the first sprite sits at the starting point before
        // aiming is set up.
        if (Ticks == 1)
        {
            if (target != null)
            {
                // Aims at the top edge of the target, half its size above its centre.
                ClipTop = target.PositionY - target.Size / 2;
            }

            int num = ClipLeft - X;
            int num2 = ClipTop - Y;
            Tolerance = 14;
            ComputeFractionK(num, num2, null);
            StepLimit += 2;
        }

        for (int i = 0; i < bullets.CountNullSafe(); i++)
        {
            SpriteObject particleEffect2 = (SpriteObject)bullets.LookupAt(i);
            particleEffect2.Age++;
            if (particleEffect2.Age >= 4)
            {
                bullets.UnlinkItem(particleEffect2);
                // Steps back so the item that shifted into slot i is not skipped.
                i--;
            }
        }
    }

    private void UpdateProjectiles2()
    {
        for (int i = 0; i < bullets.CountOrSentinel(); i++)
        {
            SpriteObject particleEffect = (SpriteObject)bullets.ObtainAt(i);
            particleEffect.MoveByVelocityIdle();
            particleEffect.VelocityY += 0;
        }

        // Exits on every update from the final step onward.
        if (Ticks >= StepLimit)
        {
            OnExit();
        }
    }
}
