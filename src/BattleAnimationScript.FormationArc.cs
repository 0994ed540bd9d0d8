public partial class BattleAnimationScript {

/// <summary>
/// Advances the stage one tick and resets it at StepLimit. Until then it animates two sprites and
/// flies only the first bullet along an arc to its landing point, resolving the hit once on
/// landing.
/// </summary>
public void UpdateImpactArc(BattleStage stage) {
stage.Ticks = stage.Ticks + 1;
if (stage.Ticks >= stage.StepLimit) { stage.OnReset(); return; }
// Animation progress advances once every two ticks; for example, Ticks 25 gives prog 12.
int prog = stage.Ticks / 2;
// Steps through the first sprite's sequence only while prog is at most 12, clamping to the last
// frame. After that it stops updating and keeps its current frame.
if (firstSprite != null) { if (prog <= 12 && firstSprite.Sequence != null && firstSprite.Sequence.Length != 0) { int idx = System.Math.Min(prog, firstSprite.Sequence.Length - 1); firstSprite.SetFrame(firstSprite.Sequence[idx]); } }
// The back line loops its sequence by modulo instead of stopping.
if (backLine != null) { if (backLine.Sequence != null && backLine.Sequence.Length != 0) { int idx = prog % backLine.Sequence.Length; backLine.SetFrame(backLine.Sequence[idx]); } }
if (stage.Bullets != null && stage.Bullets.CountNullSafe() > 0) {
SpriteObject xObj = (SpriteObject)stage.Bullets.LookupAt(0);
if (xObj != null) {
xObj.Age = xObj.Age + 1;
// Scale and Rotation hold the landing point here, re-read from a target that is alive but not
// visible.
if (xObj.Target != null && !xObj.Target.IsDead && !xObj.Target.IsVisible) { xObj.Scale = xObj.Target.PositionX; xObj.Rotation = xObj.Target.PositionY - 18; }
// The arc starts 20 pixels to one side of the target, or of the stage origin when there is no
// target. Mode 2 picks the positive side.
int startX = stage.Target != null ? stage.Target.PositionX + (stage.Mode == 2 ? 20 : -20) : stage.X + (stage.Mode == 2 ? 20 : -20);
int startY = (stage.Target != null ? stage.Target.PositionY : stage.Y) - 22;
int age = xObj.Age - xObj.BoostAge;
int life = xObj.MaxAge - xObj.BoostAge;
// Position is interpolated only strictly inside the flight; at age 0 or below the bullet is left
// where it is.
if (age > 0 && age < life) {
double ratio = age / (double)life;
xObj.X = (int)(startX + ratio * (xObj.Scale - startX));
// Subtracting a sine hump lifts the path up to 12 pixels at mid-flight; for example, age 5 of life
// 10 gives ratio 0.5, the full lift.
xObj.Y = (int)(startY + ratio * (xObj.Rotation - startY) - System.Math.Sin(ratio * 3.141592653589793) * 12d);
} else if (age >= life && !xObj.IsHidden) {
// Setting IsHidden makes this landing branch run once per bullet.
xObj.IsHidden = true;
xObj.X = xObj.Scale; xObj.Y = xObj.Rotation;
int targetY = xObj.Target != null ? xObj.Target.PositionY : stage.ClipTop;
GameScreen.QueueSpawnAt(3235, xObj.Scale, targetY, stage.Mode == 0);
stage.PlaySound(51);
Actor3 target = xObj.Target;
if (target == null) target = stage.Target2;
if (target != null && stage.LastCollision != null && stage.LastCollision.CountNullSafe() > 0) {
// Uses the collision entry whose Identifier matches the target, or the only entry. Damage is its
// X; when that is not positive it is HitPoints minus Y, so 50 and 30 give 20. Nothing is shown if
// damage stays at or below zero.
for (int mi = 0; mi < stage.LastCollision.CountNullSafe(); mi = mi + 1) { Point3D s = (Point3D)stage.LastCollision.LookupAt(mi); if (s != null) { if (s.Identifier == target.Identifier || stage.LastCollision.CountNullSafe() == 1) { int dmg = s.X; if (dmg <= 0 && s.Y < target.HitPoints) dmg = target.HitPoints - s.Y; if (dmg <= 0) break; sbyte bt = (sbyte)(stage.Target == GameScreen.Player ? 13 : 15); GameScreen.EnqueueLabelAt(dmg, s.Z, target.PositionX, target.PositionY - target.Size, bt); break; } } }
}
stage.IsFlipped = true;
}
}
}
// Tick 54 adds a sound and an 8-tick map shake whatever the bullet is doing.
if (stage.Ticks == 54) {
stage.PlaySound(51);
TileMap.ShakeTicks = 8;
}
}

static void PlaceSpriteAt(SpriteAnimation sprite, CustomGuiRenderer renderer, int x, int y) {
sprite.OffsetX = x; sprite.OffsetY = y; sprite.DrawSequence(renderer);
}

public void UpdateFormationPhase(BattleStage stage) {
stage.Ticks = stage.Ticks + 1;
// On finishing, the target is unlocked and its shake cleared; the player also resumes Actor.
if (stage.Ticks >= stage.StepLimit) { if (stage.Target != null) { stage.Target.IsLocked = false; stage.Target.ShakeOffsetY = 0; if (stage.Target == GameScreen.Player) Actor.IsPaused = false; } stage.OnReset(); return; }
int animFrame = 0;
int tremY = 0;
// The rise is piecewise linear: 0 to -25 by tick 12, -60 by tick 20 and -70 by tick 26. Tick 16
// gives -25 + -35*4/8 = -42. Frames 4 to 7 then cycle every 3 ticks until tick 66.
if (stage.Ticks <= 5) { animFrame = 0; tremY = 0; }
else if (stage.Ticks <= 12) { animFrame = 1; tremY = -25 * (stage.Ticks - 5) / 7; }
else if (stage.Ticks <= 20) { animFrame = 2; tremY = -25 + -35 * (stage.Ticks - 12) / 8; }
else if (stage.Ticks <= 26) { animFrame = 3; tremY = -60 + -10 * (stage.Ticks - 20) / 6; }
else if (stage.Ticks <= 66) { animFrame = 4 + (stage.Ticks - 27) / 3 % 4; tremY = -70; }
else { animFrame = 8; tremY = -70; }
if (attackClip != null) {
if (!attackClip.IsDirty) attackClip.Refresh3(stage.Mode == 0);
attackClip.SetFrame(animFrame);
}
// The target is pinned to the base position and locked every tick.
if (stage.Target != null) { stage.Target.PositionX = baseX; stage.Target.PositionY = baseY; stage.Target.ShakeOffsetY = 0; stage.Target.IsLocked = true; }
lastY = baseY;
int bladeX = baseX + (stage.Mode == 2 ? 48 : -48);
int bladeY = lastY - 75 + tremY;
if (stage.Bullets != null) {
for (int bi = 0; bi < stage.Bullets.CountNullSafe(); bi = bi + 1) { SpriteObject b = (SpriteObject)stage.Bullets.LookupAt(bi); if (b != null) {
b.Age = b.Age + 1;
if (b.Target != null && !b.Target.IsDead && !b.Target.IsVisible) { b.Scale = b.Target.PositionX; b.Rotation = b.Target.PositionY - 20; }
int age = b.Age - b.BoostAge;
int life = b.MaxAge - b.BoostAge;
if (age > 0 && age < life) {
// Multiplying before dividing keeps integer interpolation from collapsing to zero steps.
b.X = bladeX + (b.Scale - bladeX) * age / life;
b.Y = bladeY + (b.Rotation - bladeY) * age / life;
} else if (age >= life && !b.IsHidden) {
b.IsHidden = true;
b.X = b.Scale; b.Y = b.Rotation;
int targetY = b.Target != null ? b.Target.PositionY : stage.ClipTop;
GameScreen.QueueSpawnAt(3237, b.Scale, targetY, stage.Mode == 0);
stage.PlaySound(51);
TileMap.ShakeTicks = b.SheetIndex == 2 ? 12 : 8;
Actor3 target = b.Target;
if (target == null) target = stage.Target2;
if (target != null && stage.LastCollision != null && stage.LastCollision.CountNullSafe() > 0) {
for (int mi = 0; mi < stage.LastCollision.CountNullSafe(); mi = mi + 1) { Point3D s = (Point3D)stage.LastCollision.LookupAt(mi); if (s != null) { if (s.Identifier == target.Identifier || stage.LastCollision.CountNullSafe() == 1) { int dmg = s.X;
if (dmg <= 0 && s.Y < target.HitPoints) dmg = target.HitPoints - s.Y;
// SheetIndex 2 takes the remainder after two thirds, others a third. For example, damage 10 gives
// 4 and 3, and never less than 1.
if (dmg <= 0) break; int finalDmg = dmg / 3; if (b.SheetIndex == 2) finalDmg = dmg - dmg / 3 * 2; if (finalDmg <= 0) finalDmg = 1; sbyte bt = (sbyte)(stage.Target == GameScreen.Player ? 13 : 15);
GameScreen.EnqueueLabelAt(finalDmg, b.SheetIndex == 2 ? s.Z : 0, target.PositionX, target.PositionY - target.Size, bt); break; } } }
}
stage.IsFlipped = true;
}
}
}
}
if (bottomRotor != null) {
if (!bottomRotor.IsDirty) bottomRotor.Refresh3(stage.Mode == 0);
// The rotor frame loops every two ticks.
if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length != 0) { bottomRotor.SetFrame(bottomRotor.Sequence[stage.Ticks / 2 % bottomRotor.Sequence.Length]); }
}
}
}
