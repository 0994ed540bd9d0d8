public partial class BattleStage : ActorBase2 {
    /// <summary>
    /// Selects what to draw from Priority alone, then uses Ticks, StepLimit, SavedDuration and the
    /// Bullets and Effects lists to decide which tiles of Sprite, Shadow, Icon, Overlay, Glyph or
    /// Shapes appear, and where. Some cases hand off to other drawing methods of this class.
    /// Nothing here changes the stage's state; it only reads fields and issues draw calls on
    /// canvas, so the logic that advances Ticks and fills the lists must run elsewhere.
    /// </summary>
    public override void DrawEffect(CustomGuiRenderer canvas) {
        // The try covers the whole switch. An exception in any case, such as a list entry of the
        // wrong type, an index outside Path or Offsets, or a null layer, ends drawing for this
        // call without reaching the caller. Tiles already issued stay on the canvas.
        try {
            switch (Priority) {
            case 1998:
            case 1999:
                DrawSprites5(canvas);
                break;
            case 280:
                // Shadow loops through all its frames as Ticks advances, while Sprite stays on
                // frame 0 at ClipLeft, ClipTop rather than at X, Y, so the two layers can sit at
                // different points.
                Shadow.DrawTile(Ticks % Shadow.FrameCount, X, Y, 0, 3, canvas);
                Sprite.DrawTile(0, ClipLeft, ClipTop, 0, 3, canvas);
                break;
            case 0:
            case 36:
            case 61:
            case 71:
            case 76:
            case 81:
            case 143:
            case 145:
            case 146:
            case 148:
                // Direction divides Ticks to slow the loop. With Direction 3 and 4 frames, ticks
                // 0-2 show frame 0 and ticks 3-5 show frame 1, and tick 12 wraps back to frame 0.
                Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                break;
            case 82:
            case 144:
                // Once Ticks passes StepLimit these two kinds draw nothing. The group above, which
                // otherwise draws the same way, has no such limit.
                if (Ticks > StepLimit) {
                    break;
                }
                Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                break;
            case 1:
            case 37:
                Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                // After the stage body, each SpriteObject in Bullets gets a Shadow tile animated
                // by its own Age. Sparks created at different times are therefore out of phase
                // with each other.
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject spark = (SpriteObject)Bullets.Get(i);
                    Shadow.DrawTile(spark.Age % Shadow.FrameCount, spark.X, spark.Y, Mode, 3, canvas);
                }
                break;
            case 154:
                // The frame advances on every tick, with no Direction slowdown.
                Sprite.DrawTile(Ticks % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                break;
            case 155:
                // Sprite is hidden on ticks 2-5, and Shadow is drawn on exactly those ticks, so
                // one takes the place of the other. Both are shifted along x by Rotation.
                if (Ticks < 2 || Ticks > 5) {
                    Sprite.DrawTile(Ticks % Sprite.FrameCount, X + Rotation, Y, Mode, 3, canvas);
                }
                if (Ticks >= 6 || Ticks <= 1) {
                    break;
                }
                // Adding 1 after tick 3 makes the two-frame Shadow play 0, 1 on ticks 2-3 and then
                // 1, 0 on ticks 4-5. Tick 4 gives 5 % 2 = 1 and tick 5 gives 6 % 2 = 0.
                Shadow.DrawTile((Ticks + (Ticks > 3 ? 1 : 0)) % 2, X + Rotation, Y, 0, 3, canvas);
                break;
            case 7:
            case 141:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Each SteeringAgent is queued through QueueSpriteDrawAlt, with its Phase in
                    // the slot that other cases fill from Friction. The false and 0 are passed
                    // through unchanged.
                    QueueSpriteDrawAlt(canvas, Sprite, agent.Phase, agent.PosX, agent.PosY, false, 0);
                }
                break;
            case 142:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Agent positions are divided by 10 before drawing, so PosX 1234 lands at 123.
                    // Frames start at each agent's Phase and advance with Ticks, and agent.Slot
                    // serves as the per-agent mode.
                    Sprite.DrawTile((agent.Phase + Ticks) % Sprite.FrameCount, agent.PosX / 10, agent.PosY / 10, agent.Slot, 3, canvas);
                }
                break;
            case 57:
            case 64:
            case 66:
                // These kinds draw only while Ticks is below SavedDuration; from then on nothing
                // appears.
                if (Ticks >= SavedDuration) {
                    break;
                }
                Sprite.DrawTile(0, X, Y, 0, 3, canvas);
                break;
            case 58:
                Sprite.DrawTile(2, X, Y, 0, 3, canvas);
                break;
            case 126:
            case 159:
            case 192:
                for (int i = 0; i < Bullets.Count(); i++) {
                    // Frame 2 is drawn at the stage's own X, Y once for each entry in Bullets.
                    Sprite.DrawTile(2, X, Y, 0, 3, canvas);
                }
                if (!Target.IsActive) {
                    break;
                }
                // The marker is drawn only while Target.IsActive. Subtracting Target.Lift places
                // it at the target's raised height.
                Shadow.DrawTile(0, Target.PositionX, Target.PositionY - Target.Lift, Mode, 33, canvas);
                break;
            case 224:
                if (Ticks == 1 || Ticks == 15) {
                    Sprite.DrawTile(0, X, Y, 0, 33, canvas);
                }
                if (!Target.IsActive) {
                    break;
                }
                // The Shadow position comes from Offsets row (Ticks - 2) / 2, so each row holds
                // for two ticks: ticks 6 and 7 both use Offsets[2]. Column [0] is added to X and
                // column [1] to Y.
                Shadow.DrawTile(Ticks / 2 % Shadow.FrameCount, X + Offsets[(Ticks - 2) / 2][0], Y + Offsets[(Ticks - 2) / 2][1], Mode, 33, canvas);
                break;
            case 301:
                if (Ticks == 1 || Ticks == 15) {
                    Sprite.DrawTile(0, X, Y, 0, 33, canvas);
                }
                if (Target.IsActive) {
                    Shadow.DrawTile(Ticks / 2 % Shadow.FrameCount, X + Offsets[(Ticks - 2) / 2][0], Y + Offsets[(Ticks - 2) / 2][1], Mode, 33, canvas);
                }
                // Markers in Effects appear one after another, because marker i needs Ticks above
                // i * 4. Marker 0 shows from tick 1, marker 1 from tick 5 and marker 2 from tick
                // 9.
                for (int i = 0; i < Effects.Count(); i++) {
                    if (Ticks > i * 4) {
                        SteeringAgent marker = (SteeringAgent)Effects.Get(i);
                        // mirror is 2 when Mode is 0 and 0 for any other Mode. The markers
                        // therefore use a mode that differs from the stage's when Mode is 0 or 2.
                        // Kind 501 below passes Mode straight through instead.
                        int mirror = 0;
                        if (Mode == 0) {
                            mirror = 2;
                        }
                        Icon.DrawTile(Ticks % Icon.FrameCount, marker.PosX, marker.PosY, mirror, 3, canvas);
                    }
                }
                break;
            case 501:
                // Kind 501 draws the same as 301 above, except that the markers use Mode itself as
                // their mode.
                if (Ticks == 1 || Ticks == 15) {
                    Sprite.DrawTile(0, X, Y, 0, 33, canvas);
                }
                if (Target.IsActive) {
                    Shadow.DrawTile(Ticks / 2 % Shadow.FrameCount, X + Offsets[(Ticks - 2) / 2][0], Y + Offsets[(Ticks - 2) / 2][1], Mode, 33, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    if (Ticks > i * 4) {
                        SteeringAgent marker = (SteeringAgent)Effects.Get(i);
                        Icon.DrawTile(Ticks % Icon.FrameCount, marker.PosX, marker.PosY, Mode, 3, canvas);
                    }
                }
                break;
            case 9:
            case 53:
            case 163:
                // For the first three ticks only the stage sprite is drawn, with Ticks itself as
                // frame 0, 1 or 2. Bullets are drawn only from tick 3 on.
                if (Ticks < 3) {
                    Sprite.DrawTile(Ticks, X, Y, Mode, 3, canvas);
                    break;
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Duration picks the row of the Shadow sheet, and the agent's StepCount picks
                    // the column. With 4 columns, Duration 1 and StepCount 6 give tile 4 + 2 = 6.
                    Shadow.DrawTile(Duration * Shadow.Columns + agent.StepCount % Shadow.Columns, agent.PosX, agent.PosY, 0, 3, canvas);
                    // Kind 9 draws only the Shadow trail. Kinds 53 and 163 add an Icon frame
                    // chosen by RandomWithSign on every draw, so that layer flickers.
                    if (Priority != 9) {
                        Icon.DrawTile(TrigLookup.RandomWithSign(Icon.FrameCount), agent.PosX, agent.PosY, 0, 3, canvas);
                    }
                }
                break;
            case 63:
            case 190:
            case 222:
            case 312:
                // Sprite shows on ticks 10-12 and 20-22. Ticks % 10 maps both windows onto frames
                // 0, 1 and 2.
                if (Ticks >= 20 && Ticks < 23 || Ticks >= 10 && Ticks < 13) {
                    Sprite.DrawTile(Ticks % 10, X, Y, Mode, 3, canvas);
                }
                // In this group only 222 and 312 draw the Effects overlays. Each effect's frame
                // advances every two ticks of its Age.
                if (Priority == 222 || Priority == 312) {
                    for (int i = 0; i < Effects.Count(); i++) {
                        SpriteObject effect = (SpriteObject)Effects.Get(i);
                        Overlay.DrawTile(effect.Age / 2, effect.X, effect.Y, 0, 3, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Shadow.DrawTile(Duration * Shadow.Columns + agent.StepCount % Shadow.Columns, agent.PosX, agent.PosY, 0, 3, canvas);
                    Icon.DrawTile(TrigLookup.RandomWithSign(Icon.FrameCount), agent.PosX, agent.PosY, 0, 3, canvas);
                }
                break;
            case 512:
                // Kind 512 uses the same windows and layers as 222, and always draws the Effects
                // overlays.
                if (Ticks >= 20 && Ticks < 23 || Ticks >= 10 && Ticks < 13) {
                    Sprite.DrawTile(Ticks % 10, X, Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Overlay.DrawTile(effect.Age / 2, effect.X, effect.Y, 0, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Shadow.DrawTile(Duration * Shadow.Columns + agent.StepCount % Shadow.Columns, agent.PosX, agent.PosY, 0, 3, canvas);
                    Icon.DrawTile(TrigLookup.RandomWithSign(Icon.FrameCount), agent.PosX, agent.PosY, 0, 3, canvas);
                }
                break;
            case 11:
                // Between ticks 4 and 11, Icon and Overlay are drawn at Rotation, Scale used as x
                // and y, while Shadow is drawn at X, Y. Icon's row in its sheet comes from
                // Duration.
                if (Ticks > 3 && Ticks < 12) {
                    Icon.DrawTile(Duration * Icon.Columns + Ticks % Icon.Columns, Rotation, Scale, Mode, 3, canvas);
                    Overlay.DrawTile(TrigLookup.RandomWithSign(Overlay.FrameCount), Rotation, Scale, Mode, 3, canvas);
                    Shadow.DrawTile(Ticks % Shadow.FrameCount, X, Y, 0, 33, canvas);
                }
                // Agents animate by their own StepCount, independent of Ticks, and keep drawing
                // outside the window above.
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.StepCount % Sprite.FrameCount, agent.PosX, agent.PosY, 0, 33, canvas);
                }
                break;
            case 139:
                // Kind 139 uses a wider window, ticks 3-15, than kind 11; the layers are otherwise
                // the same.
                if (Ticks > 2 && Ticks < 16) {
                    Icon.DrawTile(Duration * Icon.Columns + Ticks % Icon.Columns, Rotation, Scale, Mode, 3, canvas);
                    Overlay.DrawTile(TrigLookup.RandomWithSign(Overlay.FrameCount), Rotation, Scale, Mode, 3, canvas);
                    Shadow.DrawTile(Ticks % Shadow.FrameCount, X, Y, 0, 33, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.StepCount % Sprite.FrameCount, agent.PosX, agent.PosY, 0, 33, canvas);
                    // Each agent also gets an Overlay spark offset by RandomPositiveNonZeroB(10)
                    // in x and by RandomWithSign(10) subtracted from y. New offsets are drawn on
                    // every call, so the spark jumps around the agent.
                    Overlay.DrawTile(TrigLookup.RandomWithSign(Overlay.FrameCount), agent.PosX + TrigLookup.RandomPositiveNonZeroB(10), agent.PosY - TrigLookup.RandomWithSign(10), 0, 33, canvas);
                }
                break;
            case 140:
                if (Ticks > 2 && Ticks < 18) {
                    Icon.DrawTile(Duration * Icon.Columns + Ticks % Icon.Columns, Rotation, Scale, Mode, 3, canvas);
                    Overlay.DrawTile(TrigLookup.RandomWithSign(Overlay.FrameCount), Rotation, Scale, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Shapes[2] animates the agents. Shapes[1] and Shapes[0] are used further down
                    // for the drops and the marker over Target2.
                    Shapes[2].DrawTile(agent.StepCount % Shapes[2].FrameCount, agent.PosX, agent.PosY, 0, 3, canvas);
                }
                // Drops appear only on ticks 32-36 while Target2 is alive, and a frame is skipped
                // whenever RandomWithSign(4) returns 0. The drop count comes from RandomWithSign(1,
                // 5). Each drop sits 70 px above Target2.Y, with a random x offset from
                // RandomSignedInRangeC(0, 25).
                if (Ticks >= 32 && Ticks <= 36 && !IsDead(2) && TrigLookup.RandomWithSign(4) != 0) {
                    for (int count = TrigLookup.RandomWithSign(1, 5), k = 0; k < count; k++) {
                        int dropX = TrigLookup.RandomSignedInRangeC(0, 25) + Target2.PositionX;
                        Shapes[1].DrawTile(TrigLookup.RandomWithSign(Shapes[1].Columns), dropX, Target2.PositionY - 70, 0, 0, canvas);
                    }
                }
                // Shapes[0] takes its frame from the tick. Ticks 20-23 and 36-38 give frame 0,
                // ticks 24-27 give frame 1 and ticks 28-35 give frame 2; other ticks draw nothing.
                // Each frame is 60 px above Target2.
                if (Ticks < 20 || Ticks > 38) {
                    break;
                }
                if (Ticks < 24 || Ticks >= 36) {
                    Shapes[0].DrawTile(0, Target2.PositionX, Target2.PositionY - 60, 0, 33, canvas);
                    break;
                }
                if (Ticks < 28) {
                    Shapes[0].DrawTile(1, Target2.PositionX, Target2.PositionY - 60, 0, 33, canvas);
                    break;
                }
                if (Ticks >= 36) {
                    break;
                }
                Shapes[0].DrawTile(2, Target2.PositionX, Target2.PositionY - 60, 0, 33, canvas);
                break;
            case 12:
            case 49:
            case 50:
            case 188:
            case 220:
            case 293:
                // These kinds do no drawing of their own here and rely entirely on DrawChildren.
                DrawChildren(canvas);
                break;
            case 493:
                DrawSprites6(canvas);
                break;
            case 16:
            case 51:
                // Nothing is drawn from StepLimit on. The Shadow row is Duration and its column
                // cycles with Ticks. Sprite is optional; when present it gets a column chosen by
                // RandomWithSign in the same row on each draw.
                if (Ticks >= StepLimit) {
                    break;
                }
                Shadow.DrawTile(Duration * Shadow.Columns + Ticks % Shadow.Columns, X, Y, Mode, 3, canvas);
                if (Sprite == null) {
                    break;
                }
                Sprite.DrawTile(Duration * Sprite.Columns + TrigLookup.RandomWithSign(Sprite.Columns), X, Y, Mode, 3, canvas);
                break;
            case 52:
            case 189:
            case 221:
            case 311:
                // While Ticks is below StepLimit the muzzle draws: Shadow cycles, and Sprite takes
                // a random cell offset by 12. Bullets are drawn whatever the value of Ticks, so
                // shots already fired stay visible after the muzzle stops.
                if (Ticks < StepLimit) {
                    Shadow.DrawTile(Duration * Shadow.Columns + Ticks % Shadow.Columns, X, Y, Mode, 3, canvas);
                    int burstCell = 12 + TrigLookup.RandomWithSign(Sprite.Columns);
                    // For 221 and 311, whenever RandomWithSign(2) returns 0 the cell drops by 4.
                    // For example, 12 + 3 = 15 becomes 11, which mixes two blocks of cells.
                    if (Priority == 221 || Priority == 311) {
                        if (TrigLookup.RandomWithSign(2) == 0) {
                            burstCell -= 4;
                        }
                    }
                    Sprite.DrawTile(burstCell, X, Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject shot = (SpriteObject)Bullets.Get(i);
                    // The shot cell is 12 - Phase * 4 + Age. Phase 1 with Age 2 gives cell 10, and
                    // Phase 0 with Age 2 gives 14, so each Phase starts a block four cells from
                    // the next.
                    Sprite.DrawTile(12 - shot.Phase * 4 + shot.Age, shot.X, shot.Y, Mode, 3, canvas);
                }
                break;
            case 511:
                if (Ticks < StepLimit) {
                    Shadow.DrawTile(Duration * Shadow.Columns + Ticks % Shadow.Columns, X, Y, Mode, 3, canvas);
                    // Kind 511 always applies the 4-cell drop when RandomWithSign(2) returns 0, as
                    // 221 does. It also adds markers at Target2.
                    int burstCell = 12 + TrigLookup.RandomWithSign(Sprite.Columns);
                    if (TrigLookup.RandomWithSign(2) == 0) {
                        burstCell -= 4;
                    }
                    Sprite.DrawTile(burstCell, X, Y, Mode, 3, canvas);
                }
                if (Ticks >= 5 && Ticks < StepLimit) {
                    // Score * 30 moves the marker along x from Target2: Score 1 puts it 30 px to
                    // the left and Score -1 puts it 30 px to the right. Icon frames advance every
                    // two ticks counted from tick 5, so tick 9 shows column 2.
                    Icon.DrawTile((Ticks - 5) / 2 % Icon.Columns, Target2.PositionX - Score * 30, Target2.PositionY, Mode, 33, canvas);
                }
                // Overlay flashes on ticks 8, 12, 16 and so on, one tick in every four after tick
                // 5.
                if (Ticks > 5 && Ticks % 4 == 0) {
                    Overlay.DrawTile(Ticks % Overlay.Columns, Target2.PositionX - Score * 30, Target2.PositionY, Mode, 33, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject shot = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(12 - shot.Phase * 4 + shot.Age, shot.X, shot.Y, Mode, 3, canvas);
                }
                break;
            case 19:
                // The marker is drawn only while target 1 is alive and only on ticks 1-12. Its
                // frame advances every two ticks and wraps at the sheet's column count.
                if (IsDead(1) || Ticks < 1 || Ticks > 12) {
                    break;
                }
                Sprite.DrawTile(Ticks / 2 % Sprite.Columns, Target.PositionX, Target.PositionY, 0, 33, canvas);
                break;
            case 34:
                // Tick 0 draws Shadow frame 0 at the stage, half of Target.Size below Y. Tick 1
                // draws frame 1 on the target itself. Both require Target to be non-null.
                if (Ticks <= 1 && Target != null) {
                    if (Ticks == 0) {
                        Shadow.DrawTile(Ticks, X, Y + Target.Size / 2, Mode, 33, canvas);
                    } else {
                        Shadow.DrawTile(Ticks, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                    }
                }
                if (Ticks < 7 || Target == null) {
                    break;
                }
                // From tick 7, frame 2 sits 16 px from the target along x and 2 px below its
                // mid-height. The offset is -16 when Mode is 0 and +16 for any other Mode.
                int sideOffset = 16;
                if (Mode == 0) {
                    sideOffset = -16;
                }
                Sprite.DrawTile(2, Target.PositionX + sideOffset, Target.PositionY - Target.Size / 2 + 2, Mode, 3, canvas);
                break;
            case 35:
                // Kind 35 works like 34, but the side sprite starts at tick 5. The puffs in
                // Bullets advance a frame every two ticks of their Age.
                if (Ticks == 0 && Target != null) {
                    Shadow.DrawTile(0, X, Y + Target.Size / 2, Mode, 33, canvas);
                }
                if (Ticks >= 5 && Target != null) {
                    int slashOffset = 16;
                    if (Mode == 0) {
                        slashOffset = -16;
                    }
                    Sprite.DrawTile(2, Target.PositionX + slashOffset, Target.PositionY - Target.Size / 2 + 2, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject puff = (SpriteObject)Bullets.Get(i);
                    Shadow.DrawTile(puff.Age / 2, puff.X, puff.Y, Mode, 33, canvas);
                }
                break;
            case 29:
                // The frame cycles with Ticks over the sheet's columns, 5 px below the target's
                // position.
                Sprite.DrawTile(Ticks % Sprite.Columns, Target.PositionX, Target.PositionY + 5, Mode, 33, canvas);
                break;
            case 31:
            case 55:
            case 56:
            case 191:
            case 223:
            case 313:
                // The launch flash draws only before StepLimit: a Shadow in row Duration plus an
                // optional Icon. The agents in Bullets keep drawing after that. Icon can be null
                // for some of these kinds, so both of its uses are guarded.
                if (Ticks < StepLimit) {
                    Shadow.DrawTile(Duration * Shadow.Columns + Ticks % Shadow.Columns, X, Y, Mode, 3, canvas);
                    if (Icon != null) {
                        Icon.DrawTile(Ticks % Shadow.FrameCount, X, Y, Mode, 3, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.StepCount % Sprite.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                    if (Icon != null) {
                        Icon.DrawTile(agent.StepCount % Icon.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                    }
                }
                break;
            case 513:
                if (Ticks < StepLimit) {
                    Shadow.DrawTile(Duration * Shadow.Columns + Ticks % Shadow.Columns, X, Y, Mode, 3, canvas);
                    if (Icon != null) {
                        Icon.DrawTile(Ticks % Shadow.FrameCount, X, Y, Mode, 3, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.StepCount % Sprite.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                    if (Icon != null) {
                        Icon.DrawTile(agent.StepCount % Icon.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                    }
                }
                break;
            case 67:
            case 68:
            case 69:
            case 194:
            case 226:
                // These kinds draw from tick 10 up to and including StepLimit. The last argument
                // alternates between 0 and 3 on even and odd ticks, and Friction fills the slot
                // that kind 7 fills with each agent's Phase.
                if (Ticks < 10 || Ticks > StepLimit) {
                    break;
                }
                QueueSpriteDrawAlt(canvas, Sprite, Friction, X, Y, false, Ticks % 2 * 3);
                break;
            case 303:
            case 503:
                if (Ticks < 10 || Ticks > StepLimit) {
                    break;
                }
                // Same window as the group above, but the body and both wings are queued. Each
                // wing is drawn at its own point, with its own angle field in Friction's slot.
                QueueSpriteDrawAlt(canvas, Sprite, Friction, X, Y, false, 0);
                QueueSpriteDrawAlt(canvas, Sprite, RightWingAngle, RightWing.X, RightWing.Y, false, 0);
                QueueSpriteDrawAlt(canvas, Sprite, LeftWingAngle, LeftWing.X, LeftWing.Y, false, 0);
                break;
            case 164:
            case 227:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Size 0 selects Sprite and any other Size selects Shadow; Phase is the frame
                    // in both cases.
                    if (piece.Size == 0) {
                        Sprite.DrawTile(piece.Phase, piece.X, piece.Y, Mode, 3, canvas);
                    } else {
                        Shadow.DrawTile(piece.Phase, piece.X, piece.Y, Mode, 3, canvas);
                    }
                }
                break;
            case 72:
            case 92:
                Sprite.DrawTile(3, X, Y, Mode, 3, canvas);
                break;
            case 75:
                if (Ticks < 2) {
                    // The Shadow at anchorX, anchorY is drawn only on ticks 0 and 1. Sprite uses
                    // Friction as its frame on every tick.
                    Shadow.DrawTile(0, anchorX, anchorY, Mode, 3, canvas);
                }
                Sprite.DrawTile(Friction, X, Y, Mode, 3, canvas);
                break;
            case 77:
                int beamX = X;
                int beamY = Y;
                // Nothing is drawn through tick 7. After that a Sprite tile and a Shadow tile 15
                // px lower share the same x.
                if (Ticks <= 7) {
                    break;
                }
                Sprite.DrawTile(0, beamX, beamY, Mode, 3, canvas);
                beamY += 15;
                Shadow.DrawTile(0, beamX, beamY, Mode, 3, canvas);
                break;
            case 160:
                DrawSprites(canvas);
                break;
            case 84:
            case 181:
            case 213:
            case 272:
                Draw3(canvas);
                break;
            case 472:
                Draw2(canvas);
                break;
            case 85:
            case 182:
            case 214:
            case 273:
                DrawEffects(canvas);
                break;
            case 473:
                RenderEffects(canvas);
                break;
            case 86:
            case 157:
            case 183:
            case 215:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // The visible height grows by a third of FrameHeight per step and is capped at
                    // one whole frame. With FrameHeight 30, StepCount 0, 1, 2 and 3 give 10, 20,
                    // 30 and 30.
                    int height = agent.StepCount * Sprite.FrameHeight / 3 + Sprite.FrameHeight / 3;
                    if (height > Sprite.FrameHeight) {
                        height = Sprite.FrameHeight;
                    }
                    if (Sprite.GetImage() != null) {
                        // The source y is FrameHeight - height into frame StepCount % FrameCount,
                        // so the bottom rows of that frame are copied. With FrameHeight 30, height
                        // 20 and frame 1, copying starts at y 10 + 30 = 40 and covers rows 40-59.
                        // Nothing is drawn while the image is not loaded.
                        canvas.DrawHolderScaled(Sprite.GetImage(), 0, Sprite.FrameHeight - height + agent.StepCount % Sprite.FrameCount * Sprite.FrameHeight, Sprite.FrameWidth, height, 0, agent.PosX, agent.PosY, 33);
                    }
                }
                break;
            case 281:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    int height = agent.StepCount * Sprite.FrameHeight / 3 + Sprite.FrameHeight / 3;
                    if (height > Sprite.FrameHeight) {
                        height = Sprite.FrameHeight;
                    }
                    if (Sprite.GetImage() != null) {
                        canvas.DrawHolderScaled(Sprite.GetImage(), 0, Sprite.FrameHeight - height + agent.StepCount % Sprite.FrameCount * Sprite.FrameHeight, Sprite.FrameWidth, height, 0, agent.PosX, agent.PosY, 33);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    // Markers start later here: marker i appears only after tick 8 + i * 4. mirror
                    // follows Mode 2, whereas kind 301 keys it on Mode 0.
                    if (Ticks > 8 + i * 4) {
                        SteeringAgent marker = (SteeringAgent)Effects.Get(i);
                        int mirror = 0;
                        if (Mode == 2) {
                            mirror = 2;
                        }
                        Icon.DrawTile(Ticks % Icon.FrameCount, marker.PosX, marker.PosY, mirror, 3, canvas);
                    }
                }
                break;
            case 481:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // The growth step is FrameHeight / FrameCount instead of a third. Every strip
                    // is drawn at the stage's X, Y rather than at its agent.
                    int height = agent.StepCount * Sprite.FrameHeight / Sprite.FrameCount + Sprite.FrameHeight / Sprite.FrameCount;
                    if (height > Sprite.FrameHeight) {
                        height = Sprite.FrameHeight;
                    }
                    if (Sprite.GetImage() != null) {
                        canvas.DrawHolderScaled(Sprite.GetImage(), 0, Sprite.FrameHeight - height + agent.StepCount % Sprite.FrameCount * Sprite.FrameHeight, Sprite.FrameWidth, height, 0, X, Y, 33);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SteeringAgent marker = (SteeringAgent)Effects.Get(i);
                    // mirror is 0 for Mode 2 and 2 for any other Mode. Marker frames begin at tick
                    // 9, are slowed by Direction and are drawn 5 px below each marker.
                    int mirror = 2;
                    if (Mode == 2) {
                        mirror = 0;
                    }
                    if (Ticks > 8) {
                        Icon.DrawTile((Ticks - 8) / Direction % Icon.FrameCount, marker.PosX, marker.PosY + 5, mirror, 3, canvas);
                    }
                }
                break;
            case 266:
                for (int i = 0; i < Bullets.Count(); i++) {
                    // Agents appear staggered: agent i is drawn only after tick 3 + i * 4.
                    if (Ticks > 3 + i * 4) {
                        SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                        int mirror = 0;
                        if (Mode == 2) {
                            mirror = 2;
                        }
                        Sprite.DrawTile(0, agent.PosX, agent.PosY, mirror, 3, canvas);
                    }
                }
                break;
            case 276:
            case 277:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Phase offsets each agent's starting frame, so agents with the same StepCount
                    // do not animate in step with each other.
                    Sprite.DrawTile((agent.Phase + agent.StepCount) % Sprite.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 278:
            case 279:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Piece coordinates are relative, x to Target2.PositionX and y to the stage's
                    // Y. The Sprite frame is Phase + Size * 5 and the Shadow frame is Phase + Size
                    // * 4, so Size picks a block of five or four frames.
                    Sprite.DrawTile(piece.Phase + piece.Size * 5, Target2.PositionX + piece.X, Y + piece.Y, 0, 3, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Effects.Get(i);
                    Shadow.DrawTile(piece.Phase + piece.Size * 4, Target2.PositionX + piece.X, Y + piece.Y, 0, 3, canvas);
                }
                break;
            case 267:
                // Nothing is drawn on ticks 0-2. After that, agents are drawn 5 px above their
                // position.
                if (Ticks <= 2) {
                    break;
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    int mirror = 0;
                    if (Mode == 2) {
                        mirror = 2;
                    }
                    Sprite.DrawTile(0, agent.PosX, agent.PosY - 5, mirror, 3, canvas);
                }
                break;
            case 268:
                // The sprite is visible on ticks 2-11 and 16-25. Its frame flips with
                // GameClient.SecondCounter, so it blinks on that global counter rather than on
                // Ticks.
                if ((Ticks < 2 || Ticks > 11) && (Ticks < 16 || Ticks > 25)) {
                    break;
                }
                Sprite.DrawTile(GameClient.SecondCounter % 2, anchorX, Y + 3, 0, 3, canvas);
                break;
            case 269:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(GameClient.SecondCounter % 2, piece.X, piece.Y, Mode, 3, canvas);
                }
                break;
            case 87:
            case 184:
            case 216:
                // Four two-tick flashes, on ticks 13-14, 23-24, 29-30 and 35-36. Each plays frame
                // 0 and then frame 1, 10 px above the target.
                if (Ticks > 12 && Ticks < 15) {
                    Sprite.DrawTile(Ticks - 13, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                    break;
                }
                if (Ticks > 22 && Ticks < 25) {
                    Sprite.DrawTile(Ticks - 23, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                    break;
                }
                if (Ticks > 28 && Ticks < 31) {
                    Sprite.DrawTile(Ticks - 29, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                    break;
                }
                if (Ticks <= 34 || Ticks >= 37) {
                    break;
                }
                Sprite.DrawTile(Ticks - 35, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                break;
            case 282:
                // Kind 282 shows the same four flashes, then draws each piece in Bullets with
                // Shadow.
                if (Ticks > 12 && Ticks < 15) {
                    Sprite.DrawTile(Ticks - 13, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                } else if (Ticks > 22 && Ticks < 25) {
                    Sprite.DrawTile(Ticks - 23, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                } else if (Ticks > 28 && Ticks < 31) {
                    Sprite.DrawTile(Ticks - 29, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                } else if (Ticks > 34 && Ticks < 37) {
                    Sprite.DrawTile(Ticks - 35, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    int pieceMode = piece.Size;
                    int pieceFrame = piece.Phase;
                    // Phase 2 forces mode 5 and keeps frame 2, while Phase 3 is drawn as frame 2
                    // with the piece's Size as mode. Other phases use Phase as the frame and Size
                    // as the mode.
                    if (piece.Phase == 2) {
                        pieceMode = 5;
                    } else if (piece.Phase == 3) {
                        pieceFrame = 2;
                    }
                    Shadow.DrawTile(pieceFrame, piece.X, piece.Y, pieceMode, 3, canvas);
                }
                break;
            case 482:
                // Path maps each tick to a Sprite frame, and any value of -1 or below means
                // nothing is drawn on that tick. Waypoints does the same for each piece's Age.
                if (Path[Ticks] > -1) {
                    Sprite.DrawTile(Path[Ticks], Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    if (Waypoints[piece.Age] > -1) {
                        // Pieces use mode 2 unless Mode is 2, in which case they use 0.
                        Shadow.DrawTile(Waypoints[piece.Age], piece.X, piece.Y, Mode != 2 ? 2 : 0, 3, canvas);
                    }
                }
                // From tick 31 on, each marker draws Shadow frame 7. With Mode 2 only the first
                // marker gets mode 2; with any other Mode every marker except the first does.
                if (Ticks <= 30) {
                    break;
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SteeringAgent marker = (SteeringAgent)Effects.Get(i);
                    if (Mode == 2) {
                        Shadow.DrawTile(7, marker.PosX, marker.PosY, i == 0 ? 2 : 0, 3, canvas);
                    } else {
                        Shadow.DrawTile(7, marker.PosX, marker.PosY, i != 0 ? 2 : 0, 3, canvas);
                    }
                }
                break;
            case 161:
                DrawPhaseSprite(canvas);
                break;
            case 93:
                // Ticks 3-5 play frames 0-2, ticks 9-11 play them back as 2, 1, 0, and ticks 27-28
                // play frames 0 and 1.
                if (Ticks > 2 && Ticks < 6) {
                    Sprite.DrawTile(Ticks - 3, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                }
                if (Ticks > 8 && Ticks < 12) {
                    Sprite.DrawTile(11 - Ticks, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                }
                if (Ticks <= 26 || Ticks >= 29) {
                    break;
                }
                Sprite.DrawTile(Ticks - 27, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
                break;
            case 94:
                // Ticks 0-3 show frames 0, 0, 1, 1 with Mode. Ticks 4-7 repeat that sequence with
                // Mode 0 turned into 2 and any other Mode turned into 0.
                if (Ticks <= 3) {
                    Sprite.DrawTile(Ticks / 2, X, Y, Mode, 33, canvas);
                }
                if (Ticks <= 3 || Ticks > 7) {
                    break;
                }
                Sprite.DrawTile((Ticks - 4) / 2, X, Y, Mode == 0 ? 2 : 0, 33, canvas);
                break;
            case 95:
                if (Ticks < 2) {
                    // The stage sprite shows frames 0 and 1 on the first two ticks, 3 px below Y.
                    // Agents use their own Phase as the frame throughout.
                    Sprite.DrawTile(Ticks, X, Y + 3, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.Phase, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 96:
                Draw4(canvas);
                break;
            case 97:
                // Icon plays frames 0-3 on the first four ticks. Agents with Phase 0 use Sprite
                // and all others use Shadow, both animated by Ticks.
                if (Ticks < 4) {
                    Icon.DrawTile(Ticks, X, Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    if (agent.Phase == 0) {
                        Sprite.DrawTile(Ticks % Sprite.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                    } else {
                        Shadow.DrawTile(Ticks % Shadow.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                    }
                }
                break;
            case 22:
            case 98:
                // Nothing is drawn once target 1 is dead. Ticks 0-4 show Shadow and ticks 10-14
                // show Sprite, both at the target raised by Lift.
                if (IsDead(1)) {
                    break;
                }
                if (Ticks < 5) {
                    Shadow.DrawTile(Ticks % Shadow.Columns, Target.PositionX, Target.PositionY - Target.Lift, 0, 33, canvas);
                }
                if (Ticks < 10 || Ticks > 14) {
                    break;
                }
                Sprite.DrawTile(Ticks % Sprite.Columns, Target.PositionX, Target.PositionY - Target.Lift, 0, 33, canvas);
                break;
            case 248:
            case 255:
                if (IsDead(1)) {
                    break;
                }
                // Shadow flashes on the single ticks 5, 6, 10, 11 and 14. Sprite plays on ticks
                // 15-19, advancing every two ticks.
                if (Ticks == 5 || Ticks == 6 || Ticks == 10 || Ticks == 11 || Ticks == 14) {
                    Shadow.DrawTile(0, Target.PositionX, Target.PositionY - Target.Lift, 0, 33, canvas);
                }
                if (Ticks < 15 || Ticks > 19) {
                    break;
                }
                Sprite.DrawTile(Ticks / 2 % Sprite.Columns, Target.PositionX, Target.PositionY - Target.Lift, 0, 33, canvas);
                break;
            case 810:
                DrawAimSprites(canvas);
                break;
            case 811:
                DrawEffects4(canvas);
                break;
            case 99:
                // frameIndex runs 0-3, so ticks 0-7 give two passes through four frames. Each
                // frame is drawn twice, 20 px apart in y, and both copies rise 2 px per frame:
                // tick 5 gives frame 1 at Y + 3 and at Y - 17. The second copy uses mode 1, or 3
                // when Mode is 2.
                int frameIndex = Ticks % 4;
                if (frameIndex >= 4 || Ticks >= 8) {
                    break;
                }
                Sprite.DrawTile(frameIndex, X, Y - frameIndex * 2 + 5, Mode, 3, canvas);
                int lowerMode = 1;
                if (Mode == 2) {
                    lowerMode = 3;
                }
                Sprite.DrawTile(frameIndex, X, Y - frameIndex * 2 - 15, lowerMode, 3, canvas);
                break;
            case 100:
                if (Ticks < 5 || Ticks > 11) {
                    break;
                }
                Sprite.DrawTile(0, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                break;
            case 101:
                if (Ticks < 6 || Ticks > 15) {
                    break;
                }
                // Ticks 6-15 give swingFrame 0, 1, 2, 3, 0, 1, 2, 3, 0, 1. The pair is drawn at
                // the target plus anchorX, measured from the target's mid-height, with the same 20
                // px spacing and mode rule as kind 99.
                int swingFrame = (Ticks - 2) % 4;
                Sprite.DrawTile(swingFrame, Target.PositionX + anchorX, Target.PositionY - Target.Size / 2 - swingFrame * 2 + 5, Mode, 3, canvas);
                int swingMode = 1;
                if (Mode == 2) {
                    swingMode = 3;
                }
                Sprite.DrawTile(swingFrame, Target.PositionX + anchorX, Target.PositionY - Target.Size / 2 - swingFrame * 2 - 15, swingMode, 3, canvas);
                break;
            case 102:
                // Icon plays frames 0-3 on the first four ticks. Effects start from their Phase
                // and advance with Age.
                if (Ticks < 4) {
                    Icon.DrawTile(Ticks, X, Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.StepCount % Sprite.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Shadow.DrawTile((effect.Age + effect.Phase) % Shadow.FrameCount, effect.X, effect.Y, Mode, 3, canvas);
                }
                break;
            case 103:
                if (Ticks < 4) {
                    // Shadow marks the stage for the first four ticks. Pieces with Phase 2 are
                    // drawn in mode 5; all others use Mode.
                    Shadow.DrawTile(0, X, Y, Mode, 33, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    int pieceMode = Mode;
                    if (piece.Phase == 2) {
                        pieceMode = 5;
                    }
                    Sprite.DrawTile(piece.Phase, piece.X, piece.Y, pieceMode, 3, canvas);
                }
                break;
            case 104:
                // Shadow flashes on the odd ticks 1, 3, 5 and 7. Pieces with Phase 4 draw Shadow
                // frame 0; all others follow kind 282's Phase 2 and Phase 3 rule, but on Sprite.
                if (Ticks < 8 && Ticks % 2 == 1) {
                    Shadow.DrawTile(0, X, Y, Mode, 33, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    if (piece.Phase == 4) {
                        Shadow.DrawTile(0, piece.X, piece.Y, Mode, 33, canvas);
                    } else {
                        int pieceMode = piece.Size;
                        int pieceFrame = piece.Phase;
                        if (piece.Phase == 2) {
                            pieceMode = 5;
                        } else if (piece.Phase == 3) {
                            pieceFrame = 2;
                        }
                        Sprite.DrawTile(pieceFrame, piece.X, piece.Y, pieceMode, 3, canvas);
                    }
                }
                break;
            case 106:
                // Until tick 10 the pieces always show. After that they show only when Ticks % 4
                // is 0 or 1, so they blink two ticks on and two off. Frames cycle through three,
                // offset by Phase.
                if (Ticks < 10 || Ticks % 4 > 1) {
                    for (int i = 0; i < Bullets.Count(); i++) {
                        SpriteObject piece = (SpriteObject)Bullets.Get(i);
                        Sprite.DrawTile((Ticks / 2 + piece.Phase) % 3, piece.X, piece.Y, Mode, 3, canvas);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SteeringAgent marker = (SteeringAgent)Effects.Get(i);
                    Sprite.DrawTile((Ticks + marker.Phase) % 3, marker.PosX, marker.PosY - 4, Mode, 3, canvas);
                    // Each marker's Shadow, 8 px below its sprite, appears only on even StepCount
                    // values.
                    if (marker.StepCount % 2 == 0) {
                        Shadow.DrawTile(0, marker.PosX, marker.PosY + 4, Mode, 3, canvas);
                    }
                }
                break;
            case 65:
            case 107:
                // Only the first four ticks draw, showing frames 0, 0, 1, 1.
                if (Ticks >= 4) {
                    break;
                }
                Sprite.DrawTile(Ticks / 2, X, Y, Mode, 33, canvas);
                break;
            case 70:
                // Kind 70 plays the same four opening ticks, then switches to a looping Shadow.
                if (Ticks < 4) {
                    Sprite.DrawTile(Ticks / 2, X, Y, Mode, 33, canvas);
                    break;
                }
                Shadow.DrawTile(Ticks % Shadow.FrameCount, X, Y, Mode, 33, canvas);
                break;
            case 108:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // piece.Size divides Ticks, so a larger Size animates more slowly. Phase 1,
                    // Size 3 and Ticks 7 give frame 1 + 2 = 3, wrapped by FrameCount.
                    Sprite.DrawTile((piece.Phase + Ticks / piece.Size) % Sprite.FrameCount, piece.X, piece.Y, Mode, 3, canvas);
                }
                break;
            case 109:
                DrawPlayerAndEffects(canvas);
                break;
            case 110:
                Render2(canvas);
                break;
            case 111:
                DrawExhaust(canvas);
                break;
            case 112:
            case 270:
                Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                break;
            case 113:
            case 150:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(Ticks % Sprite.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 151:
            case 152:
            case 153:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Friction selects a three-cell block, and the frame alternates between the
                    // block's first two cells every two ticks: Friction 2 gives cells 6 and 7.
                    Sprite.DrawTile(Friction * 3 + Ticks / 2 % 2, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 114:
            case 115:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(4, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 116:
                // Ticks 11-16 and 26-31 each show frame 0 for three ticks and then frame 1 for
                // three ticks, offset along x by anchorX.
                if (Ticks >= 11 && Ticks <= 16) {
                    Sprite.DrawTile((Ticks - 11) / 3, X + anchorX, Y, Mode, 3, canvas);
                    break;
                }
                if (Ticks < 26 || Ticks > 31) {
                    break;
                }
                Sprite.DrawTile((Ticks - 26) / 3, X + anchorX, Y, Mode, 3, canvas);
                break;
            case 117:
                DrawBurst(canvas);
                break;
            case 118:
                // When LastCollision has more than one entry, each piece is drawn with its Size as
                // mode and half its Age as frame. Otherwise the stage's single sprite is drawn.
                if (LastCollision.Count() > 1) {
                    for (int i = 0; i < Bullets.Count(); i++) {
                        SpriteObject piece = (SpriteObject)Bullets.Get(i);
                        Sprite.DrawTile(piece.Age / 2, piece.X, piece.Y, piece.Size, 3, canvas);
                    }
                    break;
                }
                Sprite.DrawTile(Ticks / 2, X, Y, Mode, 3, canvas);
                break;
            case 119:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(0, agent.PosX, agent.PosY, agent.Slot, 3, canvas);
                    // The Shadow sits 30 px below each agent. On even ticks an Icon flame is added
                    // beside agents with Slot 0 (25 px left, mode 0) or Slot 2 (25 px right, mode
                    // 2); agents with any other Slot get none.
                    Shadow.DrawTile(0, agent.PosX, agent.PosY + 30, agent.Slot, 3, canvas);
                    if (Ticks % 2 == 0) {
                        if (agent.Slot == 0) {
                            Icon.DrawTile(TrigLookup.RandomWithSign(2), agent.PosX - 25, agent.PosY, 0, 3, canvas);
                        } else if (agent.Slot == 2) {
                            Icon.DrawTile(TrigLookup.RandomWithSign(2), agent.PosX + 25, agent.PosY, 2, 3, canvas);
                        }
                    }
                }
                break;
            case 120:
                // Before tick 10 only Shadow frame 0 is drawn, at AimOffsets[2]. Ticks 10-11 pair
                // Sprite frame 0 with Shadow frame 1 at rows 0 and 3, and ticks 12-13 pair Sprite
                // frame 1 with Shadow frame 2 at rows 1 and 4. Later ticks show only the pieces.
                // Each AimOffsets row is an x, y pair added to X, Y.
                if (Ticks <= 9) {
                    Shadow.DrawTile(0, X + AimOffsets[2][0], Y + AimOffsets[2][1], Mode, 3, canvas);
                } else if (Ticks >= 10 && Ticks <= 11) {
                    Sprite.DrawTile(0, X + AimOffsets[0][0], Y + AimOffsets[0][1], Mode, 3, canvas);
                    Shadow.DrawTile(1, X + AimOffsets[3][0], Y + AimOffsets[3][1], Mode, 3, canvas);
                } else if (Ticks >= 12 && Ticks <= 13) {
                    Sprite.DrawTile(1, X + AimOffsets[1][0], Y + AimOffsets[1][1], Mode, 3, canvas);
                    Shadow.DrawTile(2, X + AimOffsets[4][0], Y + AimOffsets[4][1], Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Icon.DrawTile(piece.Phase, piece.X, piece.Y, Mode, 33, canvas);
                }
                break;
            case 121:
                // Nothing is drawn before tick 13. After that the sprite loops, advancing every
                // two ticks.
                if (Ticks < 13) {
                    break;
                }
                Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                break;
            case 122:
                // From tick 16 the sprite loops, and a two-frame Shadow blinks at anchorX, anchorY
                // with 0 as the alignment argument instead of 3.
                if (Ticks >= 16) {
                    Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                    Shadow.DrawTile(Ticks / 2 % 2, anchorX, anchorY, Mode, 0, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Icon.DrawTile(agent.StepCount % Icon.FrameCount, agent.PosX, agent.PosY, Mode, 33, canvas);
                }
                break;
            case 123:
            case 185:
            case 217:
            case 283:
                // Glyph marks the target on ticks 9-11 and 24-26. The muzzle draws on ticks up to
                // 11 and from tick 26 on.
                if (Ticks >= 9 && Ticks <= 11 || Ticks >= 24 && Ticks <= 26) {
                    Glyph.DrawTile(0, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                }
                if (Ticks <= 11 || Ticks >= 26) {
                    // For 185, 217 and 283 the muzzle is moved Score * 5 along x, and 217 and 283
                    // are also shifted two frames on; the other kinds in this group draw it
                    // unshifted at X.
                    if (Priority == 185 || Priority == 217 || Priority == 283) {
                        int muzzleCell = Ticks / 2 % Sprite.FrameCount;
                        if (Priority == 217 || Priority == 283) {
                            muzzleCell += 2;
                        }
                        Sprite.DrawTile(muzzleCell, X + Score * 5, Y, Mode, 3, canvas);
                    } else {
                        Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                    }
                    Shadow.DrawTile(Ticks / 2 % 2, anchorX, anchorY, Mode, 0, canvas);
                }
                // Kind 283 draws its agents as Icons and stops here. The other kinds treat Bullets
                // as SpriteObject shells.
                if (Priority == 283) {
                    for (int i = 0; i < Bullets.Count(); i++) {
                        SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                        Icon.DrawTile(agent.StepCount % Icon.FrameCount, agent.PosX, agent.PosY, Mode, 33, canvas);
                    }
                    break;
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject shell = (SpriteObject)Bullets.Get(i);
                    // Icon frames 0-2 play for Age 3-8, and Overlay frames 0-2 play for Age 0-5,
                    // so the two overlap at Age 3-5. Older shells draw nothing.
                    if (shell.Age >= 3 && (shell.Age - 3) / 2 < 3) {
                        Icon.DrawTile((shell.Age - 3) / 2, shell.X, shell.Y, Mode, 3, canvas);
                    }
                    if (shell.Age / 2 < 3) {
                        Overlay.DrawTile(shell.Age / 2, shell.X, shell.Y, Mode, 3, canvas);
                    }
                }
                break;
            case 483:
                if (Ticks >= 9 && Ticks <= 11 || Ticks >= 24 && Ticks <= 26) {
                    Glyph.DrawTile(0, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                }
                if (Ticks <= 11 || Ticks >= 26) {
                    // The muzzle frame is slowed by Direction. Mode 0 is drawn as 2 and any other
                    // Mode as 0. The Shadow 20 px below the target is drawn on every tick.
                    Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X + Score * 5, Y, Mode == 0 ? 2 : 0, 3, canvas);
                }
                Shadow.DrawTile(Ticks % Shadow.Columns, Target.PositionX, Target.PositionY + 20, Mode == 0 ? 2 : 0, 33, canvas);
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Icon.DrawTile(agent.StepCount / Direction % Icon.FrameCount, agent.PosX, agent.PosY, Mode, 33, canvas);
                }
                break;
            case 158:
            case 177:
                // The sprite is drawn on the raised target only on ticks 20-25.
                if (Ticks < 20 || Ticks > 25) {
                    break;
                }
                Sprite.DrawTile(0, Target.PositionX, Target.PositionY - Target.Lift, Mode, 33, canvas);
                break;
            case 124:
            case 186:
            case 218:
                // Only ticks 0-5 draw; the Ticks < 0 test also excludes negative values.
                if (Ticks < 0 || Ticks > 5) {
                    break;
                }
                Sprite.DrawTile(0, Target.PositionX, Target.PositionY - Target.Lift, Mode, 33, canvas);
                break;
            case 125:
            case 162:
            case 187:
                if (!Target.IsActive) {
                    break;
                }
                Sprite.DrawTile(0, Target.PositionX, Target.PositionY - Target.Lift, Mode, 33, canvas);
                break;
            case 127:
            case 193:
            case 225:
            case 302:
                // Only kind 302 draws the Overlay trail on the first agent, which needs Bullets to
                // hold a SteeringAgent at index 0. The frame is Ticks / 3, capped at the last
                // frame, and Mode ^ 2 swaps modes 0 and 2.
                if (Priority == 302 && Ticks > 2 && Ticks < 15) {
                    SteeringAgent lead = (SteeringAgent)Bullets.Get(0);
                    Overlay.DrawTile(Ticks / 3 < Overlay.FrameCount ? Ticks / 3 : Overlay.FrameCount - 1, lead.PosX, lead.PosY, Mode ^ 2, 3, canvas);
                }
                if (Ticks >= 7 && Ticks <= 15) {
                    // On ticks 7-15 the sprite is drawn Score * 40 along x from the target and 10
                    // px above its mid-height.
                    Sprite.DrawTile(Ticks / 2 % Sprite.Columns, Target.PositionX + Score * 40, Target.PositionY - Target.Size / 2 - 10, Mode, 3, canvas);
                }
                // From tick 15 on, an Icon is drawn 50 px below X, Y, along with a Shadow whose
                // frame comes from Path. The Path index steps once every two ticks and wraps at
                // Path.Length.
                if (Ticks < 15) {
                    break;
                }
                Icon.DrawTile(0, X, Y + 50, Mode, 3, canvas);
                Shadow.DrawTile(Path[Ticks / 2 % Path.Length], X, Y, Mode, 3, canvas);
                break;
            case 502:
                if (Ticks > 2 && Ticks < 15) {
                    SteeringAgent lead = (SteeringAgent)Bullets.Get(0);
                    Overlay.DrawTile(Ticks / 3 < Overlay.FrameCount ? Ticks / 3 : Overlay.FrameCount - 1, lead.PosX, lead.PosY, Mode ^ 2, 3, canvas);
                }
                if (Ticks >= 7 && Ticks <= 15) {
                    Sprite.DrawTile(Ticks / 2 % Sprite.Columns, Target.PositionX + Score * 40, Target.PositionY - Target.Size / 2 - 10, Mode, 3, canvas);
                }
                if (Ticks < 15) {
                    break;
                }
                // Kind 502 adds a second Icon and Shadow pair 40 px to the right, or 40 px to the
                // left when Mode is 2, and 20 px higher. It is animated the same way as the first
                // pair.
                int flankX = 40;
                int flankY = 20;
                if (Mode == 2) {
                    flankX = -40;
                    flankY = 20;
                }
                Icon.DrawTile(0, X, Y + 50, Mode, 3, canvas);
                Shadow.DrawTile(Path[Ticks / 2 % Path.Length], X, Y, Mode, 3, canvas);
                Icon.DrawTile(0, X + flankX, Y - flankY + 50, Mode, 3, canvas);
                Shadow.DrawTile(Path[Ticks / 2 % Path.Length], X + flankX, Y - flankY, Mode, 3, canvas);
                break;
            case 133:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Each agent jitters by RandomPositiveNonZeroB(3) on each axis on every draw.
                    // Frames start at Phase and advance every two steps.
                    Sprite.DrawTile((agent.Phase + agent.StepCount / 2) % Sprite.FrameCount, agent.PosX + TrigLookup.RandomPositiveNonZeroB(3), agent.PosY + TrigLookup.RandomPositiveNonZeroB(3), agent.Slot, 3, canvas);
                }
                if (Ticks >= 2 && Ticks <= 4) {
                    // Shadow uses frame Ticks - 7 on ticks 2-4 and frame Ticks - 15 on ticks
                    // 10-12. It is drawn Score * 17 along x, with mode 2 unless Mode is 2.
                    Shadow.DrawTile(Ticks - 7, X + Score * 17, Y, Mode != 2 ? 2 : 0, 3, canvas);
                }
                if (Ticks < 10 || Ticks > 12) {
                    break;
                }
                Shadow.DrawTile(Ticks - 15, X + Score * 17, Y, Mode != 2 ? 2 : 0, 3, canvas);
                break;
            case 134:
            case 135:
                // Overlay can be null for these kinds. Effect frames start at 1 and advance every
                // two ticks of Age.
                if (Overlay != null) {
                    for (int i = 0; i < Effects.Count(); i++) {
                        SpriteObject effect = (SpriteObject)Effects.Get(i);
                        Overlay.DrawTile(1 + effect.Age / 2, effect.X, effect.Y, 0, 3, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Agents with ArriveRadius 1 are drawn with Icon, using Phase alone for the
                    // frame. Other agents animate through Sprite. Both jitter by
                    // RandomPositiveNonZeroB(5) per axis.
                    if (agent.ArriveRadius == 1) {
                        Icon.DrawTile(agent.Phase % Icon.FrameCount, agent.PosX + TrigLookup.RandomPositiveNonZeroB(5), agent.PosY + TrigLookup.RandomPositiveNonZeroB(5), agent.Slot, 3, canvas);
                    } else {
                        Sprite.DrawTile((agent.Phase + agent.StepCount / 2) % Sprite.FrameCount, agent.PosX + TrigLookup.RandomPositiveNonZeroB(5), agent.PosY + TrigLookup.RandomPositiveNonZeroB(5), agent.Slot, 3, canvas);
                    }
                }
                if (Ticks >= 2 && Ticks <= 4) {
                    Shadow.DrawTile(Ticks - 7, X + Score * 17, Y, Mode != 2 ? 2 : 0, 3, canvas);
                }
                if (Ticks >= 5 && Ticks <= 7) {
                    Shadow.DrawTile(Ticks - 15, X + Score * 17, Y, Mode != 2 ? 2 : 0, 3, canvas);
                }
                // The last Shadow window, ticks 10-13, is drawn only while target 1 is alive,
                // raised by Target.Lift.
                if (IsDead(1) || Ticks < 10 || Ticks > 13) {
                    break;
                }
                Shadow.DrawTile(Ticks - 15, X + Score * 17, Y - Target.Lift, Mode != 2 ? 2 : 0, 3, canvas);
                break;
            case 136:
                // Shadow is drawn with Mode on ticks 4, 10 and 14, and Sprite with mode 0 on ticks
                // 1, 3, 11 and 13.
                if (Ticks == 4 || Ticks == 10 || Ticks == 14) {
                    Shadow.DrawTile(0, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                }
                if (Ticks != 1 && Ticks != 3 && Ticks != 11 && Ticks != 13) {
                    break;
                }
                Sprite.DrawTile(0, Target.PositionX, Target.PositionY, 0, 33, canvas);
                break;
            case 137:
            case 138:
                // Same pattern as kind 136, with Shadow on ticks 2, 13 and 18 and Sprite on ticks
                // 3, 12 and 19.
                if (Ticks == 2 || Ticks == 13 || Ticks == 18) {
                    Shadow.DrawTile(0, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                }
                if (Ticks != 3 && Ticks != 12 && Ticks != 19) {
                    break;
                }
                Sprite.DrawTile(0, Target.PositionX, Target.PositionY, 0, 33, canvas);
                break;
            case 2:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(piece.Phase, piece.X, piece.Y, 0, 33, canvas);
                }
                break;
            case 228:
            case 259:
            case 260:
            case 261:
                // Effects are drawn first so that the pieces in Bullets cover them. On ticks 4-12
                // a Shadow is drawn Score * 20 along x from the target and 15 px above its raised
                // height, using the target's FacingDirection as mode.
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Icon.DrawTile(effect.Age, effect.X, effect.Y, 0, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(piece.Phase, piece.X, piece.Y, 0, 33, canvas);
                }
                if (IsDead(1) || Ticks < 4 || Ticks > 12) {
                    break;
                }
                Shadow.DrawTile(Ticks % Shadow.Columns, Target.PositionX - Score * 20, Target.PositionY - Target.Lift - 15, Target.FacingDirection, 3, canvas);
                break;
            case 3:
            case 229:
            case 262:
            case 263:
            case 264:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Piece coordinates are in thousandths of a pixel, so X 45000 draws at 45.
                    // Phase 0 pieces are drawn on Shadow and all others on Sprite.
                    if (piece.Phase == 0) {
                        int smokeFrame = 0;
                        // During its last three ages a piece counts up to the sheet's last
                        // columns: with MaxAge 10 and 4 columns, Ages 7, 8 and 9 give frames 1, 2
                        // and 3. Before that, Shadow pieces alternate frames 0 and 1, and Sprite
                        // pieces cycle three frames offset by BoostAge.
                        smokeFrame = piece.Age >= piece.MaxAge - 3 ? Shadow.Columns - (piece.MaxAge - piece.Age) : piece.Age % 2;
                        Shadow.DrawTile(smokeFrame, piece.X / 1000, piece.Y / 1000, 0, 3, canvas);
                    } else {
                        int shotFrame = 0;
                        shotFrame = piece.Age >= piece.MaxAge - 3 ? Sprite.Columns - (piece.MaxAge - piece.Age) : (piece.Age + piece.BoostAge) % 3;
                        Sprite.DrawTile(shotFrame, piece.X / 1000, piece.Y / 1000, 0, 3, canvas);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    // Phase 0 effects loop Shadow columns by Age, and Phase 1 effects use Icon,
                    // advancing every two ages. Effects with any other Phase draw nothing.
                    if (effect.Phase == 0) {
                        Shadow.DrawTile(effect.Age % Shadow.Columns, effect.X, effect.Y, 0, 3, canvas);
                    } else if (effect.Phase == 1) {
                        Icon.DrawTile(effect.Age / 2 % 3, effect.X, effect.Y, 0, 33, canvas);
                    }
                }
                // Ticks 13-23 show the Overlay 8 px below Y and end the case. Ticks 8-12 and 24-28
                // show Sprite cycling through five frames.
                if (Ticks >= 13 && Ticks <= 23) {
                    Overlay.DrawTile(Ticks / 2 % 3, X, Y + 8, 0, 33, canvas);
                    break;
                }
                if (Ticks < 8 || Ticks > 28) {
                    break;
                }
                Sprite.DrawTile(Ticks % 5, X, Y + 3, 0, 33, canvas);
                break;
            case 402:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Only pieces with a non-zero Phase are drawn, using the same end-of-life
                    // frame rule as the group above; Phase 0 pieces are skipped.
                    if (piece.Phase != 0) {
                        int shotFrame = 0;
                        shotFrame = piece.Age >= piece.MaxAge - 3 ? Sprite.Columns - (piece.MaxAge - piece.Age) : (piece.Age + piece.BoostAge) % 3;
                        Sprite.DrawTile(shotFrame, piece.X / 1000, piece.Y / 1000, 0, 3, canvas);
                    }
                }
                break;
            case 4:
            case 230:
                // Path is read only while Ticks is inside its bounds, so no Icon is drawn once
                // Ticks runs past the end.
                if (Ticks >= 0 && Ticks < Path.Length) {
                    Icon.DrawTile(Path[Ticks], X, Y + 4, 0, 33, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Overlay.DrawTile(effect.Age / 2 % Overlay.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // A piece stays hidden until its Age reaches BoostAge. Phase 1 pieces copy
                    // only the top FrameHeight - Size rows of the first frame, so a larger Size
                    // gives a shorter piece.
                    if (piece.Age >= piece.BoostAge) {
                        if (piece.Phase == 0) {
                            Sprite.DrawTile(0, piece.X, piece.Y, 0, 3, canvas);
                        } else if (piece.Phase == 1 && Sprite.GetImage() != null) {
                            canvas.DrawHolderScaled(Sprite.GetImage(), 0, 0, Sprite.FrameWidth, Sprite.FrameHeight - piece.Size, 0, piece.X, piece.Y, 33);
                        }
                    }
                }
                break;
            case 5:
            case 231:
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Overlay.DrawTile(effect.Age / 2 % Overlay.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                }
                if (Ticks >= 10 && Ticks <= 15) {
                    // AimOffsets x values are multiplied by Score, so a negative Score mirrors the
                    // offsets while y stays as stored. Ticks 10-15 show Sprite frame 0, ticks
                    // 16-17 frame 1, and ticks 18-26 Shadow frames 0, 1 and 2 for three ticks
                    // each.
                    Sprite.DrawTile(0, X + AimOffsets[0][0] * Score, Y + AimOffsets[0][1], Mode, 3, canvas);
                }
                if (Ticks > 15 && Ticks <= 17) {
                    Sprite.DrawTile(1, X + AimOffsets[1][0] * Score, Y + AimOffsets[1][1], Mode, 3, canvas);
                }
                if (Ticks <= 17 || Ticks > 26) {
                    break;
                }
                Shadow.DrawTile((Ticks - 18) / 3, X + AimOffsets[2][0] * Score, Y + AimOffsets[2][1], Mode, 3, canvas);
                break;
            case 6:
            case 232:
                if (Ticks >= 20 && Ticks <= 24) {
                    Sprite.DrawTile((Ticks - 30) / 2, X, Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    // Phase 1 effects use Overlay frames 3-5, and all others loop Icon by Age.
                    // Agents use half their Phase as the Shadow frame.
                    if (effect.Phase == 1) {
                        Overlay.DrawTile(3 + effect.Age % 3, effect.X, effect.Y, 0, 3, canvas);
                    } else {
                        Icon.DrawTile(effect.Age % Icon.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Shadow.DrawTile(agent.Phase / 2, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 10:
            case 234:
                // All the target-side layers are skipped once target 1 is dead; effects and agents
                // still draw.
                if (!IsDead(1)) {
                    if (Ticks >= 7) {
                        // From tick 7 the Sprite frame advances every two ticks, with no upper
                        // tick limit.
                        Sprite.DrawTile((Ticks - 7) / 2, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                    }
                    if (Ticks >= 7 && Ticks <= 16) {
                        Shadow.DrawTile((Ticks - 11) / 2 % Shadow.Columns, Target.PositionX, Target.PositionY - Target.Lift + 5, Mode, 33, canvas);
                    }
                    if (Ticks >= 24 && Ticks <= 29) {
                        Shadow.DrawTile((2 - (Ticks - 34)) / 2 % Shadow.Columns, Target.PositionX, Target.PositionY - Target.Lift + 5, Mode, 33, canvas);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    // Phase 1 effects use Glyph frames 3-5; all others loop Overlay by Age.
                    if (effect.Phase == 1) {
                        Glyph.DrawTile(3 + effect.Age % 3, effect.X, effect.Y, 0, 3, canvas);
                    } else {
                        Overlay.DrawTile(effect.Age % Overlay.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Icon.DrawTile(agent.StepCount / 2 % Icon.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 147:
                Sprite.DrawTile(5, X, Y, Mode, 3, canvas);
                break;
            case 149:
                // The frame follows Ticks up to 2 and then stays on 2.
                int clampedFrame = Ticks;
                if (clampedFrame > 2) {
                    clampedFrame = 2;
                }
                Sprite.DrawTile(clampedFrame, X, Y, Mode, 3, canvas);
                break;
            case 13:
            case 258:
                if (!IsDead(1)) {
                    // Ticks 7-12 show Sprite frames 0-2. The Shadow plays frames 0-2 on ticks 9-11
                    // and plays them back as 2, 1, 0 on ticks 18-20.
                    if (Ticks >= 7 && Ticks <= 12) {
                        Sprite.DrawTile((Ticks - 7) / 2, Target.PositionX, Target.PositionY, Mode, 33, canvas);
                    }
                    if (Ticks >= 9 && Ticks <= 11) {
                        Shadow.DrawTile((Ticks - 9) % Shadow.Columns, Target.PositionX, Target.PositionY - Target.Lift + 5, Mode, 33, canvas);
                    }
                    if (Ticks >= 18 && Ticks <= 20) {
                        Shadow.DrawTile((2 - (Ticks - 18)) % Shadow.Columns, Target.PositionX, Target.PositionY - Target.Lift + 5, Mode, 33, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Kind 13 draws Icon frame 0 for each agent. Kind 258 instead copies the top
                    // 62 rows of Icon's image at full frame width, and only when that image is
                    // loaded.
                    if (Priority == 13) {
                        Icon.DrawTile(0, agent.PosX, agent.PosY, Mode, 3, canvas);
                    } else if (Icon.GetImage() != null) {
                        canvas.DrawHolderScaled(Icon.GetImage(), 0, 0, Icon.FrameWidth, 62, 0, agent.PosX, agent.PosY, 33);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Overlay.DrawTile(effect.Age % Overlay.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                }
                break;
            case 18:
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Shadow.DrawTile(effect.Age / 2 % Shadow.FrameCount, effect.X, effect.Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Friction is used as the mode for every agent, not Mode.
                    Sprite.DrawTile(0, agent.PosX, agent.PosY, Friction, 3, canvas);
                }
                break;
            case 30:
                // The first three ticks animate the sprite. After that only the Shadow at anchorX,
                // anchorY is drawn.
                if (Ticks < 3) {
                    Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                    break;
                }
                Shadow.DrawTile(0, anchorX, anchorY, Mode, 3, canvas);
                break;
            case 73:
            case 74:
                if (Ticks >= 2) {
                    break;
                }
                Sprite.DrawTile(0, X, Y, Mode, 3, canvas);
                break;
            case 165:
            case 166:
                // blinkFrame repeats every 12 ticks. The sprite is visible only in the first 4
                // ticks of each cycle, as frames 0, 0, 1, 1, and hidden for the other 8.
                int blinkFrame = Ticks / 2 % 6;
                if (blinkFrame >= 2) {
                    break;
                }
                Sprite.DrawTile(blinkFrame, X, Y, Mode, 33, canvas);
                break;
            case 20:
                // Only ticks 17-24 draw, as frames 0-3 for two ticks each.
                if (Ticks < 17 || Ticks > 24) {
                    break;
                }
                Sprite.DrawTile((Ticks - 17) / 2, X, Y, Mode, 33, canvas);
                break;
            case 23:
                if (Ticks >= SavedDuration) {
                    break;
                }
                Sprite.DrawTile(3, X, Y, 0, 3, canvas);
                break;
            case 25:
            case 235:
                DrawEffects2(canvas);
                break;
            case 26:
            case 236:
                RenderSprites(canvas);
                break;
            case 27:
                // The layer switches every two ticks, queuing Sprite and then Shadow, each with
                // Friction.
                if (Ticks % 4 < 2) {
                    QueueSpriteDrawAlt(canvas, Sprite, Friction, X, Y, false, 0);
                    break;
                }
                QueueSpriteDrawAlt(canvas, Shadow, Friction, X, Y, false, 0);
                break;
            case 28:
                Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X, Y, 0, 3, canvas);
                break;
            case 32:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Phase 0 pieces are a still Sprite frame 0; all others are drawn as an
                    // animated Shadow.
                    if (piece.Phase == 0) {
                        Sprite.DrawTile(0, piece.X, piece.Y, Mode, 33, canvas);
                    } else {
                        Shadow.DrawTile(piece.Age / 2 % Shadow.FrameCount, piece.X, piece.Y, Mode, 33, canvas);
                    }
                }
                break;
            case 39:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(2, agent.PosX, agent.PosY, Mode, 33, canvas);
                }
                break;
            case 40:
                // A horizontal bar between X and anchorX, built from three rectangles 6, 4 and 2
                // px tall, each centred on Y and each drawn after setting its own colour. With
                // Mode 0 the bar starts at X with width anchorX - X; otherwise it starts at
                // anchorX with width X - anchorX.
                if (Mode == 0) {
                    canvas.SetColorFromInt(15956504);
                    canvas.DrawRect(X, Y - 3, anchorX - X, 6);
                    canvas.SetColorFromInt(15985419);
                    canvas.DrawRect(X, Y - 2, anchorX - X, 4);
                    canvas.SetColorFromInt(16777215);
                    canvas.DrawRect(X, Y - 1, anchorX - X, 2);
                    break;
                }
                canvas.SetColorFromInt(15956504);
                canvas.DrawRect(anchorX, Y - 3, X - anchorX, 6);
                canvas.SetColorFromInt(15985419);
                canvas.DrawRect(anchorX, Y - 2, X - anchorX, 4);
                canvas.SetColorFromInt(16777215);
                canvas.DrawRect(anchorX, Y - 1, X - anchorX, 2);
                break;
            case 45:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Every agent draws frame 1, with its own Slot as mode.
                    Sprite.DrawTile(1, agent.PosX, agent.PosY, agent.Slot, 3, canvas);
                }
                break;
            case 54:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Phase 0 agents draw Sprite frame 0. All others cycle three Icon frames,
                    // advancing every two steps.
                    if (agent.Phase == 0) {
                        Sprite.DrawTile(0, agent.PosX, agent.PosY, agent.Slot, 3, canvas);
                    } else {
                        Icon.DrawTile(agent.StepCount / 2 % 3, agent.PosX, agent.PosY, agent.Slot, 3, canvas);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    // Effects are attached to their Target and are skipped when it is null or
                    // IsRemoved. They are drawn at the target's mid-height, Phase 0 as Sprite
                    // frame 2 and Phase 1 as a looping Shadow 5 px lower, with effect.Size as
                    // mode.
                    if (effect.Target != null && !effect.Target.IsRemoved) {
                        if (effect.Phase == 0) {
                            Sprite.DrawTile(2, effect.Target.PositionX, effect.Target.PositionY - effect.Target.Size / 2, effect.Size, 3, canvas);
                        } else if (effect.Phase == 1) {
                            Shadow.DrawTile(effect.Age / 2 % Shadow.Columns, effect.Target.PositionX, effect.Target.PositionY - effect.Target.Size / 2 + 5, effect.Size, 33, canvas);
                        }
                    }
                }
                break;
            case 59:
                // Nothing is drawn while target 2 is dead. Ticks 0-5 play frames 0-2 at Target2's
                // mid-height. After that frame 3 blinks, shown when Ticks % 4 is 0 or 1.
                if (IsDead(2)) {
                    break;
                }
                if (Ticks < 6) {
                    Sprite.DrawTile(Ticks / 2, Target2.PositionX, Target2.PositionY - Target2.Size / 2, 0, 3, canvas);
                    break;
                }
                if (Ticks % 4 >= 2) {
                    break;
                }
                Sprite.DrawTile(3, Target2.PositionX, Target2.PositionY - Target2.Size / 2, 0, 3, canvas);
                break;
            case 60:
                if (IsDead(2)) {
                    break;
                }
                // Ticks 0-8 play frames 4-6 for three ticks each. After that frame 7 shows on
                // three ticks of every four.
                if (Ticks < 9) {
                    Sprite.DrawTile(4 + Ticks / 3, Target2.PositionX, Target2.PositionY - Target2.Size / 2, 0, 3, canvas);
                    break;
                }
                if (Ticks % 4 >= 3) {
                    break;
                }
                Sprite.DrawTile(7, Target2.PositionX, Target2.PositionY - Target2.Size / 2, 0, 3, canvas);
                break;
            case 62:
                // The sprite is drawn at ClipLeft, ClipTop instead of X, Y, with its loop slowed
                // by Direction.
                Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, ClipLeft, ClipTop, 0, 33, canvas);
                break;
            case 167:
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Icon.DrawTile(effect.Phase, effect.X, effect.Y, 0, 33, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Overlay.DrawTile(piece.Age / 3, piece.X, piece.Y, 0, 33, canvas);
                }
                if (Ticks >= 4 && Ticks <= 5) {
                    // Glyph is squashed over two ticks: tick 4 copies its full FrameHeight, and
                    // tick 5 copies half of it.
                    canvas.DrawHolderScaled(Glyph.GetImage(), 0, 0, Glyph.FrameWidth, Glyph.FrameHeight / (Ticks - 3), 0, anchorX, anchorY, 33);
                }
                if (Ticks > 4) {
                    // From tick 5 Icon holds frame 3, and in the last ticks before StepLimit it
                    // counts down. With StepLimit 20, ticks 17, 18, 19 and 20 give frames 3, 2, 1
                    // and 0.
                    if (Ticks > StepLimit - 4) {
                        Icon.DrawTile(StepLimit - Ticks, anchorX, anchorY, 0, 33, canvas);
                    } else {
                        Icon.DrawTile(3, anchorX, anchorY, 0, 33, canvas);
                    }
                }
                // The Shadow is drawn only on ticks 0-7, as frames 0-3 for two ticks each.
                if (Ticks >= 8) {
                    break;
                }
                Shadow.DrawTile(Ticks / 2, anchorX, anchorY, 0, 33, canvas);
                break;
            case -1:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Each piece's Shadow advances a frame every two ages and wraps at FrameCount.
                    Shadow.DrawTile(piece.Age / 2 % Shadow.FrameCount, piece.X, piece.Y, 0, 3, canvas);
                }
                break;
            case 169:
            case 237:
                // While target 1 is alive and through tick 20, Glyph shows a column chosen by
                // RandomWithSign on every draw, near the target's mid-height.
                if (Ticks <= 20 && !IsDead(1)) {
                    Glyph.DrawTile(TrigLookup.RandomWithSign(Glyph.Columns), Target.PositionX, Target.PositionY - Target.Size / 2 + 3, 0, 3, canvas);
                }
                // Effects are drawn in two passes split by index: odd-index pillars before the
                // beam and even-index pillars after it, so the beam lies between them. Pillar
                // coordinates are divided by 10.
                for (int i = 0; i < Effects.Count(); i++) {
                    if (i % 2 == 1) {
                        SpriteObject pillar = (SpriteObject)Effects.Get(i);
                        // Each pillar is a Shadow base, animated by the global FrameCounter in the
                        // row set by its Phase. Above it are four Sprite segments stacked 73 px
                        // apart, each given mode 2 or 0 at random on every draw.
                        Shadow.DrawTile(pillar.Phase * Shadow.Columns + GameClient.FrameCounter / 2 % Shadow.Columns, pillar.X / 10, pillar.Y / 10, 0, 3, canvas);
                        for (int k = 0; k < 4; k++) {
                            Sprite.DrawTile(pillar.Phase * Sprite.Columns, pillar.X / 10, pillar.Y / 10 - k * 73, TrigLookup.RandomWithSign(2) != 0 ? 2 : 0, 33, canvas);
                        }
                    }
                }
                // After tick 16 a vertical beam 360 px tall is built from six rectangles, its top
                // 350 px above Y and raised further by anchorY. With pulseInset -4 every layer is
                // centred on X: the widths are 32, 28 and 24, then 20, 16 and 12, or 16, 12 and 8
                // when pulseShift is 2 on odd FrameCounter values.
                if (Ticks > 16) {
                    int pulseInset = -4;
                    int pulseShift = GameClient.FrameCounter % 2 * 2;
                    // The Overlay glow at the beam's base is drawn only when anchorY is 0.
                    if (anchorY == 0) {
                        Overlay.DrawTile(GameClient.FrameCounter / 3 % Overlay.FrameCount, X, Y + 7, 0, 3, canvas);
                    }
                    canvas.SetColorFromInt(407521);
                    canvas.DrawRect(X - 20 - pulseInset, Y - 350 - anchorY, 40 + pulseInset * 2, 360);
                    canvas.SetColorFromInt(31983);
                    canvas.DrawRect(X - 18 - pulseInset, Y - 350 - anchorY, 36 + pulseInset * 2, 360);
                    canvas.SetColorFromInt(11661052);
                    canvas.DrawRect(X - 16 - pulseInset, Y - 350 - anchorY, 32 + pulseInset * 2, 360);
                    canvas.SetColorFromInt(31983);
                    canvas.DrawRect(X - 14 - pulseInset + pulseShift, Y - 350 - anchorY, 28 + pulseInset * 2 - pulseShift * 2, 360);
                    canvas.SetColorFromInt(11661052);
                    canvas.DrawRect(X - 12 - pulseInset + pulseShift, Y - 350 - anchorY, 24 + pulseInset * 2 - pulseShift * 2, 360);
                    canvas.SetColorFromInt(16514814);
                    canvas.DrawRect(X - 10 - pulseInset + pulseShift, Y - 350 - anchorY, 20 + pulseInset * 2 - pulseShift * 2, 360);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Icon.DrawTile(piece.Age / 2, piece.X, piece.Y, 0, 3, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    if (i % 2 == 0) {
                        SpriteObject pillar = (SpriteObject)Effects.Get(i);
                        Shadow.DrawTile(pillar.Phase * Shadow.Columns + GameClient.FrameCounter / 2 % Shadow.Columns, pillar.X / 10, pillar.Y / 10, 0, 3, canvas);
                        for (int k = 0; k < 4; k++) {
                            Sprite.DrawTile(pillar.Phase * Sprite.Columns, pillar.X / 10, pillar.Y / 10 - k * 73, TrigLookup.RandomWithSign(2) != 0 ? 2 : 0, 33, canvas);
                        }
                    }
                }
                break;
            case 170:
            case 238:
                if (Ticks <= 20 && !IsDead(1)) {
                    Glyph.DrawTile(TrigLookup.RandomWithSign(Glyph.Columns), Target.PositionX, Target.PositionY - Target.Size / 2 + 3, 0, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    int mirror = 0;
                    if (Mode == 2) {
                        mirror = 2;
                    }
                    // Before StepCount reaches the agent's Stage, a whole tile is drawn, with
                    // Energy selecting the row and Phase the column. After that, for 8 steps, a
                    // strip ArriveRadius px tall is copied from that same cell. In both phases
                    // StepCount % 5 == 2 hides the agent one step in five.
                    if (agent.StepCount >= agent.Stage) {
                        if (Sprite.GetImage() != null && agent.StepCount % 5 != 2 && agent.StepCount < agent.Stage + 8) {
                            canvas.DrawHolderScaled(Sprite.GetImage(), agent.Energy * Sprite.FrameWidth, agent.Phase * Sprite.FrameHeight, Sprite.FrameWidth, agent.ArriveRadius, mirror, agent.PosX, agent.PosY, 33);
                        }
                    } else if (agent.StepCount % 5 != 2) {
                        Sprite.DrawTile(agent.Energy * Sprite.Columns + agent.Phase, agent.PosX, agent.PosY, mirror, 3, canvas);
                    }
                }
                // Pillars are drawn as in kind 169, but on Overlay and Icon, and all of them in
                // one pass.
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject pillar = (SpriteObject)Effects.Get(i);
                    Overlay.DrawTile(pillar.Phase * Overlay.Columns + GameClient.FrameCounter / 2 % Overlay.Columns, pillar.X / 10, pillar.Y / 10, 0, 3, canvas);
                    for (int k = 0; k < 4; k++) {
                        Icon.DrawTile(pillar.Phase * Icon.Columns, pillar.X / 10, pillar.Y / 10 - k * 73, TrigLookup.RandomWithSign(2) != 0 ? 2 : 0, 33, canvas);
                    }
                }
                break;
            case 171:
            case 239:
                if (Ticks < 20 && !IsDead(1)) {
                    // The Overlay is drawn below the target by Lift on ticks 0-8 and 13-19, while
                    // target 1 is alive.
                    if (Ticks <= 8 || Ticks >= 13) {
                        Overlay.DrawTile(Ticks / 2 % Overlay.Columns, Target.PositionX, Target.PositionY + Target.Lift, Mode, 33, canvas);
                    }
                }
                // Bullets are walked from last to first in two passes around the flame. This pass
                // draws Phase 0 pieces with BoostAge of 2 or more and Phase 1 pieces with BoostAge
                // exactly 3, so they end up beneath the flame; the second pass draws the rest on
                // top. Positions are in thousandths.
                for (int i = Bullets.Count() - 1; i >= 0; i--) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    if (piece.Phase == 0 && piece.BoostAge >= 2) {
                        Sprite.DrawTile(piece.Age / 2 % Sprite.FrameCount, piece.X / 1000, piece.Y / 1000, 0, 33, canvas);
                    } else if (piece.Phase == 1 && piece.BoostAge == 3) {
                        Shadow.DrawTile(piece.Age / 2 % Shadow.FrameCount, piece.X / 1000, piece.Y / 1000, 0, 33, canvas);
                    }
                }
                // Between tick 7 and StepLimit a flame column rises anchorY px above Y. It is
                // built like kind 169's beam, with the same centred widths and FrameCounter pulse,
                // and has an Icon at Y - 3.
                if (Ticks > 6 && Ticks < StepLimit) {
                    int flameInset = -4;
                    int flameShift = GameClient.FrameCounter % 2 * 2;
                    Icon.DrawTile(GameClient.FrameCounter / 3 % Icon.FrameCount, X, Y - 3, 0, 3, canvas);
                    canvas.SetColorFromInt(16722432);
                    canvas.DrawRect(X - 20 - flameInset, Y - anchorY, 40 + flameInset * 2, anchorY);
                    canvas.SetColorFromInt(16745472);
                    canvas.DrawRect(X - 18 - flameInset, Y - anchorY, 36 + flameInset * 2, anchorY);
                    canvas.SetColorFromInt(16765184);
                    canvas.DrawRect(X - 16 - flameInset, Y - anchorY, 32 + flameInset * 2, anchorY);
                    canvas.SetColorFromInt(16745472);
                    canvas.DrawRect(X - 14 - flameInset + flameShift, Y - anchorY, 28 + flameInset * 2 - flameShift * 2, anchorY);
                    canvas.SetColorFromInt(16765184);
                    canvas.DrawRect(X - 12 - flameInset + flameShift, Y - anchorY, 24 + flameInset * 2 - flameShift * 2, anchorY);
                    canvas.SetColorFromInt(16777085);
                    canvas.DrawRect(X - 10 - flameInset + flameShift, Y - anchorY, 20 + flameInset * 2 - flameShift * 2, anchorY);
                }
                for (int i = Bullets.Count() - 1; i >= 0; i--) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    if (piece.Phase == 0 && piece.BoostAge < 2) {
                        Sprite.DrawTile(piece.Age / 2 % Sprite.FrameCount, piece.X / 1000, piece.Y / 1000, 0, 33, canvas);
                    } else if (piece.Phase == 1 && piece.BoostAge != 3) {
                        Shadow.DrawTile(piece.Age / 2 % Shadow.FrameCount, piece.X / 1000, piece.Y / 1000, 0, 33, canvas);
                    }
                }
                break;
            case 172:
            case 240:
                // The Overlay is drawn only on ticks 0-8 and 13-19, while target 1 is alive.
                if (Ticks >= 20 || IsDead(1) || Ticks > 8 && Ticks < 13) {
                    break;
                }
                Sprite.DrawTile(Ticks / 2 % Sprite.Columns, Target.PositionX, Target.PositionY + Target.Lift, Mode, 33, canvas);
                break;
            case 168:
                if (Ticks >= 12) {
                    break;
                }
                // WaveTable row Ticks / 2 gives an x offset in column 1 and a y offset in column
                // 2, so ticks 0-11 use rows 0-5. When target 1 is alive and its Mode is 2, the x
                // offset is negated and mode 2 is used.
                int waveX = WaveTable[Ticks / 2][1];
                int waveY = WaveTable[Ticks / 2][2];
                int waveMode = 0;
                if (!IsDead(1) && Target.Mode == 2) {
                    waveMode = 2;
                    waveX = -WaveTable[Ticks / 2][1];
                }
                Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X + waveX, Y + waveY, waveMode, 3, canvas);
                break;
            case 173:
                DrawBackdrop(canvas);
                break;
            case 174:
                if (Ticks < 4 || Ticks > StepLimit || IsDead(1)) {
                    break;
                }
                // Frame 0 shows on ticks 4-5 and frame 1 from tick 6 up to StepLimit. The sprite
                // is drawn Score * 36 along x from the target, using the target's FacingDirection
                // as mode.
                int chargeFrame = 1;
                if (Ticks < 6) {
                    chargeFrame = 0;
                }
                Sprite.DrawTile(chargeFrame, Target.PositionX + Score * 36, Target.PositionY - 25, Target.FacingDirection, 3, canvas);
                break;
            case 175:
                DrawDebris(canvas);
                break;
            case 178:
                DrawOverlay(canvas);
                break;
            case 179:
            case 241:
                // Sprite flashes on ticks 1-2 and 24-25, Score * 5 along x from the stage.
                if (Ticks >= 1 && Ticks <= 2 || Ticks >= 24 && Ticks <= 25) {
                    Sprite.DrawTile(0, X + Score * 5, Y, Mode, 3, canvas);
                }
                // Friction 1 selects the fuller variant. In it, Phase 0 effects use Glyph instead
                // of Shadow, each piece adds an Overlay 60 px below and, on even Ages, an Icon
                // whose row comes from Lives, and Phase 1 effects are drawn last on Glyph. With
                // any other Friction only Phase 0 effects and plain Shadow pieces draw.
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    if (effect.Phase == 0) {
                        if (Friction == 1) {
                            Glyph.DrawTile(effect.Age / 2 % Glyph.FrameCount, effect.X, effect.Y, effect.Size, 3, canvas);
                        } else {
                            Shadow.DrawTile((effect.Age + effect.Phase) % Shadow.FrameCount, effect.X, effect.Y, effect.Size, 3, canvas);
                        }
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    if (Friction == 1) {
                        Shadow.DrawTile(piece.Age % Shadow.FrameCount, piece.X, piece.Y, piece.Size, 3, canvas);
                        Overlay.DrawTile(0, piece.X, piece.Y + 60, piece.Size, 3, canvas);
                        if (piece.Age % 2 == 0) {
                            Icon.DrawTile(Lives * Icon.Columns + piece.Age / 3 % Icon.Columns, piece.X + Score * 10, piece.Y + 5, piece.Size, 3, canvas);
                        }
                    } else {
                        Shadow.DrawTile(piece.Age % Shadow.FrameCount, piece.X, piece.Y, piece.Size, 3, canvas);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    if (effect.Phase == 1 && Friction == 1) {
                        Glyph.DrawTile(effect.Age / 2 % Glyph.FrameCount, effect.X, effect.Y, effect.Size, 3, canvas);
                    }
                }
                break;
            case 195:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject pillar = (SpriteObject)Bullets.Get(i);
                    for (int k = 0; k < 4; k++) {
                        // Each pillar has four Sprite segments, starting 73 px above its base and
                        // 73 px apart. RandomWithSign(2) * 2 gives mode 0 or 2 on each draw. The
                        // Shadow sits 15 px right of and 4 px below the base, and all coordinates
                        // are divided by 10.
                        Sprite.DrawTile(0, pillar.X / 10, pillar.Y / 10 - 73 - k * 73, TrigLookup.RandomWithSign(2) * 2, 0, canvas);
                    }
                    Shadow.DrawTile(pillar.Age / 2 % Shadow.FrameCount, pillar.X / 10 + 15, pillar.Y / 10 + 4, TrigLookup.RandomWithSign(2) * 2, 33, canvas);
                }
                break;
            case 196:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(piece.Age % Sprite.FrameCount, piece.X, piece.Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    // Phase 0 effects loop Icon. All others draw two Shadow copies 50 px up, one
                    // 50 px to the left in mode 0 and one at the effect's x in mode 2.
                    if (effect.Phase == 0) {
                        Icon.DrawTile(effect.Age % Icon.FrameCount, effect.X, effect.Y, Mode, 3, canvas);
                    } else {
                        Shadow.DrawTile(effect.Age / 2 % Shadow.FrameCount, effect.X - 50, effect.Y - 50, 0, 0, canvas);
                        Shadow.DrawTile(effect.Age / 2 % Shadow.FrameCount, effect.X, effect.Y - 50, 2, 0, canvas);
                    }
                }
                break;
            case 197:
                // beamWidth grows 15 px every two ticks from 30 and stops at 76: ticks 0, 2, 4 and
                // 6 give 30, 45, 60 and 75, and tick 8 would give 90 and is capped. With Mode 0
                // the start is shifted left by the width, so the strip extends to the left of X.
                int beamWidth = 30 + Ticks / 2 * 15;
                int beamShift = 0;
                if (beamWidth > 76) {
                    beamWidth = 76;
                }
                if (Mode == 0) {
                    beamShift = beamWidth;
                }
                if (Sprite.GetImage() == null) {
                    break;
                }
                canvas.DrawHolderScaled(Sprite.GetImage(), 0, 0, beamWidth, 27, Mode, X - beamShift, Y - 13, 0);
                break;
            case 198:
                if (Ticks < 8) {
                    Sprite.DrawTile(Ticks / 4, X, Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.Phase, agent.PosX, agent.PosY, 0, 3, canvas);
                }
                break;
            case 199:
                // The sprite is drawn only while target 1 is alive and Target.IsActive.
                if (IsDead(1) || !Target.IsActive) {
                    break;
                }
                Sprite.DrawTile(0, X, Y, Mode, 33, canvas);
                break;
            case 200:
                if (Ticks < 20) {
                    // For the first 20 ticks the Shadow bobs: Ticks % 4 of 0-1 puts it at Y + 2,
                    // and 2-3 puts it at Y - 1. It is offset 4 * Score along x.
                    Shadow.DrawTile(Ticks / 2 % Shadow.FrameCount, X + 4 * Score, Y - Ticks % 4 / 2 * 3 + 2, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile((agent.Phase + agent.StepCount) % Sprite.FrameCount, agent.PosX, agent.PosY, Mode, 3, canvas);
                }
                break;
            case 202:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    Sprite.DrawTile(agent.StepCount / 2 % 2, agent.PosX, agent.PosY, 0, 3, canvas);
                }
                if (IsDead(1)) {
                    break;
                }
                // After the agents, and only while target 1 is alive: ticks 0-9 draw frames 0-4 at
                // the stage's X, 15 px above the target's top. Ticks 10-11 draw frame 2, offset
                // Score * 20 along x and 20 px above the target's mid-height.
                if (Ticks < 10) {
                    Sprite.DrawTile(Ticks / 2, X, Target.PositionY - Target.Size - 15, 0, 3, canvas);
                    break;
                }
                if (Ticks >= 12) {
                    break;
                }
                Sprite.DrawTile(2, X + Score * 20, Target.PositionY - Target.Size / 2 - 20, 0, 3, canvas);
                break;
            case 203:
                if (IsDead(1) || !Target.IsActive) {
                    break;
                }
                Sprite.DrawTile(0, X, Y, Mode, 33, canvas);
                break;
            case 204:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // An Icon is drawn 60 px below each piece; both layers use piece.Size as mode.
                    Shadow.DrawTile(piece.Age % Shadow.FrameCount, piece.X, piece.Y, piece.Size, 3, canvas);
                    Icon.DrawTile(0, piece.X, piece.Y + 60, piece.Size, 3, canvas);
                }
                break;
            case 205:
                if (Ticks > 10 && Ticks <= StepLimit) {
                    // anchorX and anchorY are in thousandths and are offsets from X, Y. This
                    // sprite is drawn from tick 11 through StepLimit. Piece frames start at 1 and
                    // advance every three ages.
                    Sprite.DrawTile(0, X + anchorX / 1000, Y + anchorY / 1000, 0, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(1 + piece.Age / 3, piece.X, piece.Y, 0, 3, canvas);
                }
                break;
            case 207:
                // The stage sprite shows only until SavedDuration, but its pieces keep animating
                // after that.
                if (Ticks < SavedDuration) {
                    Sprite.DrawTile(3, X, Y, 0, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Shadow.DrawTile(piece.Age / 2 % Shadow.FrameCount, piece.X, piece.Y, 0, 3, canvas);
                }
                break;
            case 206:
                if (Ticks < SavedDuration) {
                    // Same as kind 207, but the stage is queued through QueueSpriteDrawAlt with
                    // Friction.
                    QueueSpriteDrawAlt(canvas, Sprite, Friction, X, Y, false, 0);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Shadow.DrawTile(piece.Age / 2 % Shadow.FrameCount, piece.X, piece.Y, 0, 3, canvas);
                }
                break;
            case 208:
                DrawSprites4(canvas);
                break;
            case 250:
                DrawSprites2(canvas);
                break;
            case 209:
            case 242:
                // Only kind 242 draws the target itself again, while Target is set and for ticks
                // 0-10. It is placed 120 * Score px away along x, with facing 0 turned into 2 and
                // any other facing into 0. The final true is passed through unchanged.
                if (Priority == 242 && Target != null && Ticks < 11) {
                    Target.DrawAt(canvas, Target.PositionX + Score * 120, Target.PositionY, Target.Friction, Target.FacingDirection == 0 ? 2 : 0, true);
                }
                // Friction 1 adds a Shadow in a randomly chosen column under each piece, skipped
                // when Shadow or its Texture is null. In both branches the piece itself is Sprite
                // cell 6 + Phase.
                if (Friction == 1) {
                    for (int i = 0; i < Bullets.Count(); i++) {
                        SpriteObject piece = (SpriteObject)Bullets.Get(i);
                        if (Shadow != null && Shadow.Texture != null) {
                            Shadow.DrawTile(TrigLookup.RandomWithSign(Shadow.Columns), piece.X, piece.Y, 0, 3, canvas);
                        }
                        Sprite.DrawTile(6 + piece.Phase, piece.X, piece.Y, 0, 3, canvas);
                    }
                } else {
                    for (int i = 0; i < Bullets.Count(); i++) {
                        SpriteObject piece = (SpriteObject)Bullets.Get(i);
                        Sprite.DrawTile(6 + piece.Phase, piece.X, piece.Y, 0, 3, canvas);
                    }
                }
                // Until StepLimit, the stage draws Sprite cell 6 plus the Path entry for the
                // current tick.
                if (Ticks >= StepLimit) {
                    break;
                }
                Sprite.DrawTile(6 + Path[Ticks], X, Y, Mode, 3, canvas);
                break;
            case 210:
            case 243:
                DrawSprites3(canvas);
                break;
            case 211:
            case 244:
                DrawTrails(canvas);
                break;
            case 212:
            case 271:
            case 274:
            case 275:
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Sprite.DrawTile(effect.Age % Sprite.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                }
                break;
            case 471:
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Sprite.DrawTile(effect.Age % Sprite.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                }
                break;
            case 219:
            case 292:
                // Shadow flashes at X, Y on tick 4 and at anchorX, anchorY on tick 24. A negative
                // Path entry means no Sprite is drawn on that tick.
                if (Ticks == 4) {
                    Shadow.DrawTile(0, X, Y, Mode, 3, canvas);
                }
                if (Ticks == 24) {
                    Shadow.DrawTile(0, anchorX, anchorY, Mode, 33, canvas);
                }
                if (Path[Ticks] < 0) {
                    break;
                }
                Sprite.DrawTile(Path[Ticks], X, Y + 5, Mode, 33, canvas);
                break;
            case 492:
                if (Ticks == 4) {
                    Shadow.DrawTile(0, X, Y, Mode, 3, canvas);
                }
                if (Ticks == 24) {
                    Shadow.DrawTile(0, anchorX, anchorY, Mode, 33, canvas);
                }
                if (Path[Ticks] < 0) {
                    break;
                }
                Sprite.DrawTile(Path[Ticks], X, Y + 5, Mode, 33, canvas);
                break;
            case 291:
                if (Ticks == 4) {
                    Shadow.DrawTile(0, anchorX, anchorY, Mode, 33, canvas);
                }
                if (Path[Ticks] < 0) {
                    break;
                }
                // The x position is measured from Target2, shifted by Score * 30 as in kind 511.
                Sprite.DrawTile(Path[Ticks], Target2.PositionX - Score * 30, Target2.PositionY + 5, Mode, 33, canvas);
                break;
            case 491:
                if (Ticks == 4) {
                    Shadow.DrawTile(0, anchorX, anchorY, Mode, 33, canvas);
                }
                // Icon markers appear on ticks 5 up to StepLimit - 1, animated as in kind 511.
                if (Ticks > 4 && Ticks < StepLimit) {
                    Icon.DrawTile((Ticks - 5) / 2 % Icon.Columns, Target2.PositionX - Score * 30, Target2.PositionY, Mode, 33, canvas);
                }
                if (Path[Ticks] < 0) {
                    break;
                }
                Sprite.DrawTile(Path[Ticks], Target2.PositionX - Score * 30, Target2.PositionY + 5, Mode, 33, canvas);
                break;
            case 246:
            case 253:
                // From tick 10 until four ticks before StepLimit the Shadow blinks, skipped
                // whenever Ticks % 3 is 2.
                if (Ticks >= 10 && Ticks <= StepLimit - 4 && Ticks % 3 != 2) {
                    Shadow.DrawTile(Ticks / 2 % Shadow.FrameCount, X, Y + 3, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Phase selects the piece's shape. Phase 0 is whole frame 0, and Phase 1 is
                    // the top FrameHeight - Size rows of frame 0. Phases 2 and 3 crop the same way
                    // from frames 1 and 2, starting at source y (Phase - 1) * FrameHeight. Any
                    // other Phase draws nothing.
                    if (piece.Phase == 0) {
                        Sprite.DrawTile(0, piece.X, piece.Y, 0, 3, canvas);
                    } else if (piece.Phase == 1) {
                        if (Sprite.GetImage() != null) {
                            canvas.DrawHolderScaled(Sprite.GetImage(), 0, 0, Sprite.FrameWidth, Sprite.FrameHeight - piece.Size, 0, piece.X, piece.Y, 33);
                        }
                    } else if (piece.Phase == 2 || piece.Phase == 3) {
                        if (Sprite.GetImage() != null) {
                            canvas.DrawHolderScaled(Sprite.GetImage(), 0, (piece.Phase - 1) * Sprite.FrameHeight, Sprite.FrameWidth, Sprite.FrameHeight - piece.Size, 0, piece.X, piece.Y, 33);
                        }
                    }
                }
                break;
            case 247:
            case 254:
                // Ticks 5-7 reveal the Sprite image from the left, FrameWidth / 4 * (Ticks - 4) px
                // wide: with FrameWidth 40 that is 10, 20 and 30 px. Tick 7 also falls inside the
                // next window, so both layers draw on that tick.
                if (Ticks >= 5 && Ticks <= 7) {
                    if (Sprite.GetImage() != null) {
                        canvas.DrawHolderScaled(Sprite.GetImage(), 0, 0, Sprite.FrameWidth / 4 * (Ticks - 4), Sprite.FrameHeight, Mode, X, Y, 3);
                    }
                    if (!IsDead(1)) {
                        Icon.DrawTile(0, X - Score * 10, Target.PositionY - Target.Size + 10, Mode, 3, canvas);
                    }
                }
                // On ticks 7, 8, 14 and 15 the sprite is drawn Score * 14 along x from the stage,
                // with the Icon over the target if it is still alive.
                if (Ticks == 7 || Ticks == 8 || Ticks == 14 || Ticks == 15) {
                    Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X - Score * 14, Y, Mode, 3, canvas);
                    if (!IsDead(1)) {
                        Icon.DrawTile(0, X - Score * 10, Target.PositionY - Target.Size + 10, Mode, 3, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent agent = (SteeringAgent)Bullets.Get(i);
                    // Kind 254 adds up to two random Overlay sparks per agent, each drawn when
                    // RandomWithSign(2) returns 0. They are offset Score * 5 and Score * 20 along
                    // x. Agent positions here are divided by 10.
                    if (Priority == 254 && TrigLookup.RandomWithSign(2) == 0) {
                        Overlay.DrawTile(TrigLookup.RandomWithSign(5), agent.PosX / 10 + TrigLookup.RandomPositiveNonZeroB(5) + Score * 5, agent.PosY / 10 - 8, agent.Mode, 3, canvas);
                    }
                    Sprite.DrawTile(agent.StepCount / 2 % Sprite.FrameCount, agent.PosX / 10, agent.PosY / 10, agent.Mode, 3, canvas);
                    if (Priority == 254 && TrigLookup.RandomWithSign(2) == 0) {
                        Overlay.DrawTile(TrigLookup.RandomWithSign(5), agent.PosX / 10 + TrigLookup.RandomPositiveNonZeroB(5) + Score * 20, agent.PosY / 10 - 8, agent.Mode, 3, canvas);
                    }
                }
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    // Effects with MaxAge 5 are drawn on Overlay; any other MaxAge uses Shadow.
                    if (effect.MaxAge == 5) {
                        Overlay.DrawTile(effect.Age % Overlay.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                    } else {
                        Shadow.DrawTile(effect.Age % Shadow.FrameCount, effect.X, effect.Y, 0, 3, canvas);
                    }
                }
                break;
            case 245:
            case 251:
                // Offsets row Ticks - 8 supplies the frame in [0], an x offset in [1] that gets 20
                // added and is scaled by Score, and a height in [2] that is subtracted from the
                // target's mid-height. Ticks 8-19 use rows 0-11, and the length test stops drawing
                // earlier if Offsets is shorter.
                if (!IsDead(1) && Ticks >= 8 && Ticks <= 19 && Ticks - 8 < Offsets.Length) {
                    Sprite.DrawTile(Offsets[Ticks - 8][0], Target.PositionX + Score * (Offsets[Ticks - 8][1] + 20), Target.PositionY - Target.Size / 2 - Offsets[Ticks - 8][2] - Target.Lift, Target.FacingDirection, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Shadow.DrawTile(piece.Age / 2 % Shadow.FrameCount, piece.X, piece.Y, piece.Size, 3, canvas);
                }
                break;
            case 249:
            case 252:
                if (!IsDead(1)) {
                    if (Ticks == 6 || Ticks == 8 || Ticks == 19 || Ticks == 21) {
                        Icon.DrawTile(0, Target.PositionX, Target.PositionY, 0, 33, canvas);
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Each piece walks through Offsets from row Phase as it ages, wrapping at the
                    // end. piece.Frame lifts both layers, and BoostAge scales the x offset the way
                    // Score does in kind 245.
                    int offsetIndex = (piece.Age + piece.Phase) % Offsets.Length;
                    Shadow.DrawTile(piece.Age % Shadow.FrameCount, piece.X, piece.Y - piece.Frame, piece.Size, 3, canvas);
                    Sprite.DrawTile(Offsets[offsetIndex][0], piece.X + piece.BoostAge * (Offsets[offsetIndex][1] + 20), piece.Y - Offsets[offsetIndex][2] - piece.Frame, piece.Size, 3, canvas);
                }
                break;
            case 4024:
            case 4027:
                DrawFrame(canvas);
                break;
            case 4025:
            case 4028:
                DrawAnimatedSprites(canvas);
                break;
            case 4026:
            case 4029:
                DrawBody(canvas);
                break;
            case 4017:
                DrawScene(canvas);
                break;
            case 4018:
                DrawWorld(canvas);
                break;
            case 4019:
                Draw(canvas);
                break;
            case 4020:
                DrawPlayerMarkers(this, canvas);
                break;
            case 3231:
                // Kinds 3231-3233 hand drawing to Callbacks, passing this stage, and draw nothing
                // when Callbacks is null.
                if (Callbacks == null) {
                    break;
                }
                Callbacks.Draw(this, canvas);
                break;
            case 3232:
                if (Callbacks == null) {
                    break;
                }
                Callbacks.Draw(this, canvas);
                break;
            case 3233:
                if (Callbacks == null) {
                    break;
                }
                Callbacks.Draw(this, canvas);
                break;
            case 2000:
                // Ammo is used as the frame index, drawn 22 px above Y.
                Sprite.DrawTile(Ammo, X, Y - 22, 0, 3, canvas);
                break;
            case 10025:
                Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X, Y, Mode, 3, canvas);
                break;
            case 10001:
                Render(canvas);
                break;
            case 10002:
                // The sprite is drawn at X, raised by Target.Lift, for the first six ticks. The
                // Shadow on the target plays on ticks 13-18.
                if (Ticks < 6) {
                    Sprite.DrawTile(Ticks % Sprite.FrameCount, X, Y - Target.Lift, Mode, 33, canvas);
                }
                if (Ticks < 13 || Ticks > 18) {
                    break;
                }
                Shadow.DrawTile(Ticks % Shadow.Columns, Target.PositionX, Target.PositionY - Target.Lift, Mode, 33, canvas);
                break;
            case 10003:
                DrawShipFrame(canvas);
                break;
            case 10004:
                if (Ticks < 4) {
                    // The stage's Shadow plays over the first four ticks; the pieces animate by
                    // Age.
                    Shadow.DrawTile(Ticks / 2 % Shadow.FrameCount, X, Y, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(piece.Age / 2 % Sprite.FrameCount, piece.X, piece.Y, Mode, 33, canvas);
                }
                break;
            case 10006:
            case 10011:
                for (int i = 0; i < Debris2.Count(); i++) {
                    SteeringAgent debris = (SteeringAgent)Debris2.Get(i);
                    // Each debris piece draws the same Shadow frame four times, with modes 0, 2, 1
                    // and 3 and a different anchor combination each time, so the four copies meet
                    // at PosX, PosY. A 3 px square is then drawn centred on that point. The frame
                    // is Phase plus a 0/1 toggle that flips every three steps.
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignRight, canvas);
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 2, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight, canvas);
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 1, CustomGuiRenderer.AnchorBottom | CustomGuiRenderer.AlignRight, canvas);
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 3, 0, canvas);
                    canvas.SetColorFromInt(0);
                    canvas.DrawRect(debris.PosX - 1, debris.PosY - 1, 3, 3);
                }
                break;
            case 10007:
                for (int i = 0; i < Debris2.Count(); i++) {
                    SteeringAgent debris = (SteeringAgent)Debris2.Get(i);
                    // Sprite and Shadow share the same frame, but Sprite uses anchor 33 and Shadow
                    // anchor 3.
                    Sprite.DrawTile(debris.StepCount / 2 % Sprite.FrameCount, debris.PosX, debris.PosY, Mode, 33, canvas);
                    Shadow.DrawTile(debris.StepCount / 2 % Shadow.FrameCount, debris.PosX, debris.PosY, Mode, 3, canvas);
                }
                break;
            case 10008:
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject effect = (SpriteObject)Effects.Get(i);
                    Sprite.DrawTile(effect.Phase, effect.X, effect.Y, Mode, 3, canvas);
                }
                break;
            case 10012:
                if (Ticks <= StepLimit) {
                    // anchorX is divided by 1000 here while anchorY is used as it is. This sprite
                    // is drawn while Ticks is up to StepLimit, and each piece draws with its own
                    // Sprite.
                    Sprite.DrawTile(1, anchorX / 1000, anchorY, Mode, 3, canvas);
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    piece.Sprite.DrawTile(piece.Age / 2, piece.X, piece.Y, Mode, 3, canvas);
                }
                break;
            case 10010:
            case 10013:
                // These kinds animate from GameClient.FrameCounter rather than Ticks, so the loop
                // does not restart with the stage. The sprite is drawn at the target's mid-height.
                Sprite.DrawTile(GameClient.FrameCounter / Direction % Sprite.Columns, Target.PositionX, Target.PositionY - Target.Size / 2, Mode, 3, canvas);
                break;
            case 10015:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    // Pieces share the target's x, and piece.Y is an offset from the target's y.
                    Sprite.DrawTile(piece.Phase, Target.PositionX, Target.PositionY + piece.Y, Mode, 33, canvas);
                }
                break;
            case 10017:
                // Same as the 10010 group, but drawn a quarter of the target's Size above its
                // position.
                Sprite.DrawTile(GameClient.FrameCounter / Direction % Sprite.Columns, Target.PositionX, Target.PositionY - Target.Size / 4, Mode, 3, canvas);
                break;
            case 10020:
            case 10021:
            case 10022:
            case 10026:
                Sprite.DrawTile(GameClient.FrameCounter / Direction % Sprite.Columns, Target.PositionX, Target.PositionY - Target.Size / 2, Mode, 3, canvas);
                break;
            case 10024:
                Sprite.DrawTile(GameClient.FrameCounter / Direction % Sprite.Columns, Target.PositionX, Target.PositionY - Target.Size / 2, Mode, 3, canvas);
                // Kind 10024 draws the 10020 sprite, then the four-way debris copies of kind 10006
                // without the centre square.
                for (int i = 0; i < Debris2.Count(); i++) {
                    SteeringAgent debris = (SteeringAgent)Debris2.Get(i);
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignRight, canvas);
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 2, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight, canvas);
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 1, CustomGuiRenderer.AnchorBottom | CustomGuiRenderer.AlignRight, canvas);
                    Shadow.DrawTile(debris.Phase + debris.StepCount / 3 % 2, debris.PosX, debris.PosY, 3, 0, canvas);
                }
                break;
            case 10018:
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject piece = (SpriteObject)Bullets.Get(i);
                    Sprite.DrawTile(piece.Phase, piece.X, piece.Y, Mode, 33, canvas);
                }
                break;
            case 10028:
                // Uses the same beam geometry as kind 169 after tick 16, with its own six colours
                // and no pillars or pieces.
                if (Ticks <= 16) {
                    break;
                }
                int glowInset = -4;
                int glowPulse = GameClient.FrameCounter % 2 * 2;
                if (anchorY == 0) {
                    Overlay.DrawTile(GameClient.FrameCounter / 3 % Overlay.FrameCount, X, Y + 7, 0, 3, canvas);
                }
                canvas.SetColorFromInt(1513500);
                canvas.DrawRect(X - 20 - glowInset, Y - 350 - anchorY, 40 + glowInset * 2, 360);
                canvas.SetColorFromInt(1908256);
                canvas.DrawRect(X - 18 - glowInset, Y - 350 - anchorY, 36 + glowInset * 2, 360);
                canvas.SetColorFromInt(7040880);
                canvas.DrawRect(X - 16 - glowInset, Y - 350 - anchorY, 32 + glowInset * 2, 360);
                canvas.SetColorFromInt(2500651);
                canvas.DrawRect(X - 14 - glowInset + glowPulse, Y - 350 - anchorY, 28 + glowInset * 2 - glowPulse * 2, 360);
                canvas.SetColorFromInt(9540757);
                canvas.DrawRect(X - 12 - glowInset + glowPulse, Y - 350 - anchorY, 24 + glowInset * 2 - glowPulse * 2, 360);
                canvas.SetColorFromInt(16514814);
                canvas.DrawRect(X - 10 - glowInset + glowPulse, Y - 350 - anchorY, 20 + glowInset * 2 - glowPulse * 2, 360);
                break;
            }
        } catch (System.Exception) {
        }
    }
}
