public partial class SpriteWorld {
    /// <summary>
    /// Places the entity by Mode, either just past the right side of the view with Y spread over
    /// ScaledHeight, or near the top with X spread over ScaledWidth, then hands it to
    /// ConfigureParticle and returns the same instance; any unlisted Mode leaves it untouched.
    /// </summary>
    public SpriteObject PositionCreature(SpriteObject entity) {
        switch (Mode) {
            case 0 : 
            case 1 : 
            case 2 : 
            case 5 : 
            case 6 : 
            case 7 : 
                {
                    // A nonzero roll takes the right-side branch, so the top branch runs only when
                    // RandomWithSign(8) yields zero.
                    if (TrigLookup.RandomWithSign(8) != 0) {
                        entity.X = GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
                        entity.Y = GameState.enterSignal.OffsetY - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
                    }
                    else {
                        entity.X = GameState.enterSignal.OffsetX + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                        entity.Y = GameState.enterSignal.OffsetY - TrigLookup.RandomWithSign(margin);
                    }
                    // These modes finish with ConfigureParticle, while modes 3 and 8 use
                    // ConfigureParticle.
                    ConfigureParticle(entity);
                    break;
                }
            case 3 : 
            case 8 : 
                {
                    // This test is inverted against the other modes, so here a zero roll selects
                    // the right side.
                    if (TrigLookup.RandomWithSign(1) == 0) {
                        entity.X = GameState.enterSignal.OffsetX + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
                        entity.Y = GameState.enterSignal.OffsetY - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
                    }
                    else {
                        entity.X = GameState.enterSignal.OffsetX + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                        entity.Y = GameState.enterSignal.OffsetY - TrigLookup.RandomWithSign(margin);
                    }
                    ConfigureParticle(entity);
                    break;
                }
        }
        return entity;
    }
    public void DrawCreaturesReverse(CustomGuiRenderer canvas) {
        // Nothing is drawn while the automation controller has background enabled.
        if (AutomationController.GetSharedInstance().BackgroundEnabled) {
            return;
        }
        for (int i = 0; i < particles.CountSafe(); i++) {
            SpriteObject sprite = (SpriteObject)(particles.PickAt(i));
            if (sprite.Phase == 0) {
                // Frame index is integer Age / CellSize wrapped by Columns; with CellSize 4, Age
                // 22 and 3 columns, 22 / 4 = 5 and 5 % 3 = 2.
                primaryLayer.DrawLargeMirrored(sprite.Age / CellSize % primaryLayer.Columns, sprite.X, sprite.Y, sprite.Size, 0, canvas);
            }
            else {
                secondaryLayer.DrawDefault(sprite.Age / CellSize % secondaryLayer.Columns, sprite.X, sprite.Y, sprite.Size, 1, canvas);
            }
        }
    }
    public void SpawnCreature(int x, int y) {
        SpriteObject creature = new SpriteObject(x, y);
        // Only a Phase of exactly 0 draws from primaryLayer; every other value uses
        // secondaryLayer.
        creature.Phase = TrigLookup.RandomWithSign(6);
        int roll = TrigLookup.RandomWithSign(112);
        // Rolls at or above -12 give size 3, lower rolls give size 1.
        creature.Size = roll >= -12 ? 3 : 1;
        // MaxAge covers six CellSize steps, so the frame index formula can step through six
        // values.
        creature.MaxAge = 6 * CellSize;
        // The creature joins particles, the collection both draw methods walk.
        particles.QueueItem(creature);
    }
    /// <summary>
    /// Walks particles like DrawCreaturesReverse but swaps mirroring, so phase 0 draws plain and
    /// other phases draw mirrored.
    /// </summary>
    public void DrawAlternate(CustomGuiRenderer canvas) {
        if (AutomationController.GetSharedInstance().BackgroundEnabled) {
            return;
        }
        for (int i = 0; i < particles.CountNullSafe(); i++) {
            SpriteObject sprite = (SpriteObject)(particles.FetchAt(i));
            if (sprite.Phase == 0) {
                primaryLayer.DrawDefault(sprite.Age / CellSize % primaryLayer.Columns, sprite.X, sprite.Y, sprite.Size, 0, canvas);
            }
            else {
                secondaryLayer.DrawLargeMirrored(sprite.Age / CellSize % secondaryLayer.Columns, sprite.X, sprite.Y, sprite.Size, 1, canvas);
            }
        }
    }
}
