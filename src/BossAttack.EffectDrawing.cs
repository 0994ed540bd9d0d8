public partial class BossAttack : ActorBase2 {
	/// <summary>
	/// Chooses a drawing routine from Priority, which here acts as the effect type. Each case reads
	/// the actor's counters (Ticks, Direction, StepLimit, mode, Friction) and its bullets list,
	/// then either calls DrawTile on Sprite, Shadow, Icon or Overlay or draws areas straight
	/// through the renderer. A Priority value with no case draws nothing. Cases 121, 140 and 167
	/// also write Friction as they draw.
	/// </summary>
	public override void DrawEffect(CustomGuiRenderer renderer) {
		// The try covers the whole switch. A null sheet, a table index out of range, a Direction
		// of zero or a failed cast ends this call, and any tiles already drawn in it stay drawn.
		try {
			int effectType = Priority;
			switch (effectType) {
				// These types share one looping animation with frame Ticks / Direction %
				// FrameCount, so Direction is the number of ticks each frame is held. With Ticks
				// 10, Direction 3 and FrameCount 4 the frame is 3 % 4 = 3.
				case 0:
				case 1:
				case 3:
				case 4:
				case 5:
				case 8:
				case 10:
				case 12:
				case 18:
				case 24:
				case 28:
				case 34:
				case 36:
				case 41:
				case 42:
				case 53:
				case 55:
				case 57:
				case 61:
				case 71:
				case 77:
				case 80:
				case 81:
				case 86:
				case 89:
				case 90:
				case 114:
				case 118:
				case 135:
				case 143:
				case 150:
				case 171:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, renderer);
				break;
				// The main sprite is drawn 50 pixels above the clip point and only from tick 16
				// on. The icon at the clip point and the shadow at the actor position are drawn on
				// every tick.
				case 178:
					if (Ticks > 15) {
						Sprite.DrawTile(Ticks % Sprite.FrameCount, ClipLeft, ClipTop - 50, 0, 3, renderer);
					}
					Icon.DrawTile(0, ClipLeft, ClipTop, 0, 3, renderer);
					Shadow.DrawTile(Ticks % Shadow.FrameCount, X, Y, 0, 3, renderer);
				break;
				// The row comes from the lower-case field mode, while the property Mode is still
				// passed as the tile's mode argument.
				case 151:
					// Module index is row * Rows + column. With mode 2, Rows 4,
					// Ticks 9 and Direction 2 it is 8 + 4 % 4 = 8.
					Sprite.DrawTile (mode * Sprite.Rows + Ticks / Direction % Sprite.Rows, X, Y, Mode, 3, renderer);
				break;
				// Same looping frame as the large group above, but with alignment argument 33
				// instead of 3.
				case 9:
				case 45:
				case 52:
				case 58:
				case 65:
				case 68:
				case 170:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 33, renderer);
				break;
				case 181:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 33, renderer);
				break;
				case 149:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 33, renderer);
				break;
				// The frame wraps at four cells whatever the sheet's FrameCount is. With Ticks 9
				// and Direction 2 it is 4 % 4 = 0.
				case 141:
					if (Ticks / Direction % 4 > 1) {
						Sprite.DrawTile(Ticks / Direction % 4, X, Y, Mode, 33, renderer);
					} else {
						Sprite.DrawTile(Ticks / Direction % 4, X, Y, Mode, 33, renderer);
					}
				break;
				// Positions in this case are kept in hundredths and divided by 100 before drawing,
				// so X 12345 is drawn at 123. Duration picks the row and the animation picks the
				// column within it.
				case 6:
					// In mode 3 the bullets are drawn before the actor, so the actor's tiles are
					// painted over them.
					if (mode == 3) {
						for(int i = 0; i < bullets.Size(); ++i) {
							SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
							// The icon index is built with Sprite.Rows as the row width, and its
							// column comes from each bullet's own Age.
							Icon.DrawTile(Duration * Sprite.Rows + bullet.Age % Sprite.Rows, bullet.X / 100, bullet.Y / 100, 0, 3, renderer);
						}
					}
					Sprite.DrawTile(Duration * Sprite.Rows + Ticks / Direction % Sprite.Rows, X / 100, Y / 100, Mode, 3, renderer);
					if (Shadow != null) {
						// The shadow frame comes from TrigLookup.RandomWithSign with the shadow's
						// frame count as its argument. The shadow is skipped when no Shadow sheet
						// is set.
						Shadow.DrawTile(TrigLookup.RandomWithSign(Shadow.FrameCount), X / 100, Y / 100, Mode, 3, renderer);
					}
				break;
				// Each bullet is drawn from its own sprite sheet, timed by its own Age, at its raw
				// coordinates with no scaling.
				case 11:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						bullet.Sprite.DrawTile(bullet.Age / Direction % bullet.Sprite.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// Bullets share the actor's Sprite sheet, and each one's frame comes from its own
				// Age.
				case 47:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Age / Direction % Sprite.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// The shadow trail under the bullets is drawn only when Shadow is set. The actor
				// itself appears only while Ticks is at most StepLimit. SpawnOffset shifts the
				// animation phase: Ticks 4, Direction 2, SpawnOffset 1 and FrameCount 3 give (2 +
				// 1) % 3 = 0.
				case 13:
					if (Shadow != null) {
						for(int i = 0; i < bullets.Size(); ++i) {
							SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
							Shadow.DrawTile(bullet.Age % Shadow.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
						}
					}
					if (Ticks <= StepLimit) {
						Sprite.DrawTile((Ticks / Direction + SpawnOffset) % Sprite.FrameCount, X, Y, Mode, 3, renderer);
						if (Icon != null) {
							Icon.DrawTile(Ticks % Icon.FrameCount, X, Y, Mode, 3, renderer);
						}
					}
				break;
				// Duration picks the row, and the column is the value TrigLookup.AbsoluteValueC
				// returns for mode.
				case 16:
					Sprite.DrawTile(Duration * Sprite.Rows + TrigLookup.AbsoluteValueC(mode), X, Y, Mode, 3, renderer);
				break;
				// Like case 16 but without a row offset, so only the TrigLookup.AbsoluteValueC
				// result picks the cell.
				case 72:
					Sprite.DrawTile(TrigLookup.AbsoluteValueC(mode), X, Y, Mode, 3, renderer);
				break;
				// The sprite shows for Ticks 0 to 5 and the shadow from Ticks 2 on, so both are
				// drawn during ticks 2 to 5.
				case 19:
					if (Ticks < 6) {
						Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, renderer);
					}
					if (Ticks > 1) {
						// 2 / Direction is an integer division done before the subtraction. With
						// Direction 2 it is 1, so Ticks 5 and FrameCount 3 give 4 % 3 = 1.
						Shadow.DrawTile((Ticks - 2 / Direction) % Shadow.FrameCount, X, Y, Mode, 3, renderer);
					}
				break;
				// Each bullet shows the fixed cell held in its Phase. The actor's shadow plays
				// only during the first six ticks.
				case 21:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, bullet.X, bullet.Y, 0, 3, renderer);
					}
					if (Ticks < 6) {
						Shadow.DrawTile(Ticks / Direction % Shadow.FrameCount, X, Y, Mode, 3, renderer);
					}
				break;
				// SpawnOffset is passed as the tile's mode argument in place of Mode.
				case 20:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, SpawnOffset, 3, renderer);
				break;
				// Bullets are drawn from the Shadow sheet. The actor's own sprite appears only
				// while IsEnraged is true.
				case 22:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Shadow.DrawTile(bullet.Age / Direction % Shadow.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
					}
					if (IsEnraged) {
						Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, renderer);
					}
				break;
				// Damage and Health are passed as the x and y of the icon here, so the icon sits
				// at a second position apart from X and Y.
				case 23:
					if (Ticks < 6) {
						Icon.DrawTile((Ticks / Direction + SpawnOffset) % Icon.FrameCount, Damage, Health, Mode, 3, renderer);
					}
					if (Ticks <= StepLimit) {
						Sprite.DrawTile((Ticks / Direction + SpawnOffset) % Sprite.FrameCount, X, Y, Mode, 3, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Shadow.DrawTile(bullet.Age / Direction % Shadow.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
					}
				break;
				// LaneOffsets lists one cell per tick. The current entry is drawn with the bottom
				// and horizontal-center alignment, and the previous entry is drawn again with mode
				// 2 when Mode is 0 and with mode 0 otherwise. At Ticks 3 it draws LaneOffsets[3]
				// and LaneOffsets[2].
				case 26:
					if (Ticks < LaneOffsets.Length) {
						Sprite.DrawTile(LaneOffsets[Ticks], X, Y, Mode, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
					}
					// Ticks > 0 keeps the index Ticks - 1 from reaching -1. The upper bound of
					// Length + 1 lets the last entry show for one more tick after the table runs
					// out.
					if (Ticks > 0 && Ticks < LaneOffsets.Length + 1) {
						Sprite.DrawTile(LaneOffsets[Ticks - 1], X, Y, Mode == 0 ? 2 : 0, 33, renderer);
					}
				break;
				// The frame advances every two ticks and is capped at mode. With mode 2 and Ticks
				// 7, the frame 3 is capped to 2.
				case 27:
					if (Ticks <= StepLimit) {
						int frame = Ticks / 2;
						if (frame > mode) {
							frame = mode;
						}
						Sprite.DrawTile(frame, X, Y, Mode, 3, renderer);
					}
					// The bullet shadows are drawn only in mode 2.
					if (mode == 2) {
						for(int i = 0; i < bullets.Size(); ++i) {
							SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
							Shadow.DrawTile(bullet.Age % Shadow.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
						}
					}
				break;
				// The sprite is drawn at the (Damage, Health) position for Ticks 0 to 3, giving
				// frames 0, 0, 1, 1. Shadow tile 0 shows from tick 2 up to StepLimit - 1.
				case 29:
					if (Ticks >= 0 && Ticks < 4) {
						Sprite.DrawTile(Ticks / 2, Damage, Health, Mode, 3, renderer);
					}
					if (Ticks < StepLimit && Ticks > 1) {
						Shadow.DrawTile(0, X, Y, Mode, 3, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Icon.DrawTile(bullet.Age % Icon.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
					}
				break;
				// In this case bullets holds MovingRect items whose edges are in thousandths. Null
				// entries are skipped. Each pair of rects shares the color AimAngles[i / 2], so i
				// 5 uses AimAngles[2], and pairs past the end of the table use color 0.
				case 30:
					for(int i = 0; i < bullets.Size(); ++i) {
						MovingRect rect = (MovingRect)(bullets.ElementAt(i));
						if (rect != null) {
							int color = 0;
							if (i / 2 < AimAngles.Length) {
								color = AimAngles[i / 2];
							}
							renderer.SetColorFromInt(color);
							renderer.DrawArea (rect.Left / 1000, rect.Top / 1000, rect.Right / 1000, rect.Bottom / 1000);
							// When IsVisible is true, a second area one pixel to the right is
							// drawn on top of the first.
							if (rect.IsVisible) {
								renderer.DrawArea (rect.Left / 1000 + 1, rect.Top / 1000, rect.Right / 1000 + 1, rect.Bottom / 1000);
							}
						}
					}
				break;
				// The sprite is always drawn. In modes 1 to 3 a shadow is also drawn at x Damage
				// during the first four ticks, and icon bullets are added only in mode 2.
				case 25:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, renderer);
					if (mode == 1 || mode == 2 || mode == 3) {
						if (Ticks < 4) {
							Shadow.DrawTile(Ticks % Shadow.FrameCount, Damage, Y, Mode, 3, renderer);
						}
						if (mode == 2) {
							for(int i = 0; i < bullets.Size(); ++i) {
								SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
								Icon.DrawTile(bullet.Age % Icon.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
							}
						}
					}
				break;
				case 35:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, renderer);
				break;
				// The sprite is drawn at (Damage, Health) with frames 0 to 2 for Ticks 0 to 5. The
				// shadow frame is Ticks / 2 capped at 2, shown from tick 2 until just before
				// StepLimit.
				case 37:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Icon.DrawTile(bullet.Age % Icon.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
					}
					if (Ticks >= 0 && Ticks < 6) {
						Sprite.DrawTile(Ticks / 2, Damage, Health, Mode, 3, renderer);
					}
					if (Ticks < StepLimit && Ticks > 1) {
						int frame = Ticks / 2;
						if (frame > 2) {
							frame = 2;
						}
						Shadow.DrawTile(frame, X, Y, Mode, 3, renderer);
					}
				break;
				// Each bullet's frame is its Age wrapped by FrameCount, with no Direction divisor.
				case 38:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Age % Sprite.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
					}
				break;
				// Phase selects a group of four cells, and % binds tighter than +. Phase 2, Age 7
				// and FrameCount 4 give 8 + 3 = 11.
				case 138:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase * 4 + bullet.Age % Sprite.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
					}
				break;
				// Every bullet uses the actor's Ticks rather than its own Age, so all bullets
				// animate in step. The shadow under each bullet appears from tick 16.
				case 180:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (Ticks > 15) {
							Shadow.DrawTile(Ticks % Shadow.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
						}
						Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// The frame follows Ticks for 0 to 2, then becomes 2 plus
				// TrigLookup.RandomWithSign(2) for the rest of the effect.
				case 39: {
					int frame = Ticks;
					if (frame > 2) {
						frame = 2 + TrigLookup.RandomWithSign(2);
					}
					Sprite.DrawTile(frame, X, Y, Mode, 3, renderer);
				}
				break;
				// The shadow and the icons are drawn only on even ticks, while sprite tile 3 is
				// drawn every tick. The icons move 14 pixels further down per tick, so Ticks 4
				// places them at Y + 12 + 56. Mode 1 draws two copies of icon 0 at x ±12, mode 2
				// draws icon 0 on the left and icon 1 on the right, and other modes draw one
				// centered icon.
				case 40:
					if (Ticks % 2 == 0) {
						Shadow.DrawTile(0, X, Y + 12, Mode, 3, renderer);
					}
					Sprite.DrawTile(3, X, Y, Mode, 3, renderer);
					if (Ticks % 2 == 0) {
						if (mode == 1 || mode == 2) {
							Icon.DrawTile(0, X - 12, Y + 12 + Ticks * 14, Mode, 33, renderer);
							if (mode == 2) {
								Icon.DrawTile(1, X + 12, Y + 12 + Ticks * 14, Mode, 33, renderer);
							} else {
								Icon.DrawTile(0, X + 12, Y + 12 + Ticks * 14, Mode, 33, renderer);
							}
						} else {
							Icon.DrawTile(0, X, Y + 12 + Ticks * 14, Mode, 33, renderer);
						}
					}
				break;
				// The overlay is drawn 83 pixels below the actor and advances every two ticks. The
				// overlay and the icon both take their mode argument from
				// TrigLookup.RandomWithSign(2) times 2. Sprite tile 3 is drawn last, over the
				// others.
				case 175:
					Overlay.DrawTile(Ticks / 2 % Overlay.FrameCount, X, Y + 73 + 10, TrigLookup.RandomWithSign(2) * 2, 33, renderer);
					Icon.DrawTile(0, X, Y, TrigLookup.RandomWithSign(2) * 2, 17, renderer);
					if (Ticks % 2 == 0) {
						Shadow.DrawTile(0, X, Y + 12, Mode, 3, renderer);
					}
					Sprite.DrawTile(3, X, Y, Mode, 3, renderer);
				break;
				// Same frame rule as case 39.
				case 185: {
					int frame = Ticks;
					if (frame > 2) {
						frame = 2 + TrigLookup.RandomWithSign(2);
					}
					Sprite.DrawTile(frame, X, Y, Mode, 3, renderer);
				}
				break;
				// An opening sprite plays frames 0 to 4 over Ticks 0 to 9. Bullets with Phase
				// below 2 use Shadow, the others use Icon. BoostAge picks the row and Age / 2
				// picks the column, so BoostAge 1, Rows 4 and Age 9 give 4 + 4 % 4 = 4.
				case 120:
					if (Ticks < 10) {
						Sprite.DrawTile(Ticks / 2, X, Y, Mode, 3, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Phase < 2) {
							Shadow.DrawTile(bullet.BoostAge * Shadow.Rows + bullet.Age / 2 % Shadow.Rows, bullet.X, bullet.Y, 0, 3, renderer);
						} else {
							Icon.DrawTile(bullet.BoostAge * Icon.Rows + bullet.Age / 2 % Icon.Rows, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// Draws the same way as case 120.
				case 168:
					if (Ticks < 10) {
						Sprite.DrawTile(Ticks / 2, X, Y, Mode, 3, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Phase < 2) {
							Shadow.DrawTile(bullet.BoostAge * Shadow.Rows + bullet.Age / 2 % Shadow.Rows, bullet.X, bullet.Y, 0, 3, renderer);
						} else {
							Icon.DrawTile(bullet.BoostAge * Icon.Rows + bullet.Age / 2 % Icon.Rows, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// In mode 0 only the actor animates. In any other mode only the bullets are drawn,
				// each timed by its own Age.
				case 183:
					if (mode == 0) {
						Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, renderer);
					} else {
						for(int i = 0; i < bullets.Size(); ++i) {
							SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
							Sprite.DrawTile(bullet.Age / Direction % Sprite.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
						}
					}
				break;
				// Only the opening animation of case 120, with no bullets.
				case 169:
					if (Ticks < 10) {
						Sprite.DrawTile(Ticks / 2, X, Y, Mode, 3, renderer);
					}
				break;
				// Like case 120 but without a BoostAge row: each bullet's frame is Age / 2 wrapped
				// by its sheet's FrameCount.
				case 48:
				case 50:
					if (Ticks < 10) {
						Sprite.DrawTile(Ticks / 2, X, Y, Mode, 3, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Phase < 2) {
							Shadow.DrawTile(bullet.Age / 2 % Shadow.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
						} else {
							Icon.DrawTile(bullet.Age / 2 % Icon.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// Ticks % 2 * 3 gives 0 on even ticks and 3 on odd ticks, so the last argument
				// alternates every tick. Friction is passed as the frame.
				case 49:
					QueueSpriteDrawAlt(renderer, Sprite, Friction, X, Y, false, Ticks % 2 * 3);
				break;
				// The frame rule depends on mode. Modes 1, 3 and 10 to 12 use fixed tile 3. Modes
				// 4 to 7 use row Friction. Mode 8 alternates rows 2 and 3 by bullet index. Mode 9
				// alternates rows Friction and Friction + 1. Other modes wrap Age. In mode 8 with
				// Rows 4, bullet i 3 and Age 6 gives (2 + 1) * 4 + 2 = 14.
				case 54:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (mode == 1 || mode == 3 || mode == 10 || mode == 11 || mode == 12) {
							Sprite.DrawTile(3, bullet.X, bullet.Y, Mode, 3, renderer);
						} else if (mode >= 4 && mode <= 7) {
							Sprite.DrawTile(Friction * Sprite.Rows + bullet.Age % Sprite.Rows, bullet.X, bullet.Y, Mode, 3, renderer);
						} else if (mode == 8) {
							Sprite.DrawTile((2 + i % 2) * Sprite.Rows + bullet.Age % Sprite.Rows, bullet.X, bullet.Y, Mode, 3, renderer);
						} else if (mode == 9) {
							Sprite.DrawTile((Friction + i % 2) * Sprite.Rows + bullet.Age % Sprite.Rows, bullet.X, bullet.Y, Mode, 3, renderer);
						} else {
							Sprite.DrawTile(bullet.Age % Sprite.FrameCount, bullet.X, bullet.Y, Mode, 3, renderer);
						}
					}
					// The second list, SafeBullets, is drawn after bullets with the Shadow sheet,
					// and only when a Shadow sheet is set.
					if (Shadow != null) {
						for(int i = 0; i < SafeBullets.Size(); ++i) {
							SpriteObject safeBullet = (SpriteObject)(SafeBullets.ElementAt(i));
							Shadow.DrawTile(safeBullet.Age / 2 % Shadow.FrameCount, safeBullet.X, safeBullet.Y, Mode, 33, renderer);
						}
					}
				break;
				// For the first three ticks frames 0 to 2 are drawn at the clip point. After that
				// the frame is 5 - Ticks at the actor position, so Ticks 3, 4 and 5 give 2, 1 and
				// 0.
				case 56:
					if (Ticks < 3) {
						Sprite.DrawTile(Ticks, ClipLeft, ClipTop, Mode, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
					} else {
						Sprite.DrawTile(5 - Ticks, X, Y, Mode, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
					}
				break;
				// Each bullet shows the fixed cell held in its Phase.
				case 59:
				case 107:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// Bullets with Loops 1 use Shadow with three cells per mode, and the others use
				// Sprite with four cells per mode. With mode 2 and Phase 1 the cell is 7 for
				// Shadow or 9 for Sprite.
				case 110:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Loops == 1) {
							Shadow.DrawTile(mode * 3 + bullet.Phase, bullet.X, bullet.Y, 0, 3, renderer);
						} else {
							Sprite.DrawTile(mode * 4 + bullet.Phase, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// The shadow under the actor is drawn first, so the bullets are painted on top of
				// it.
				case 115:
					Shadow.DrawTile(0, X, Y, 0, 33, renderer);
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// A nonzero Size sends a bullet to the Shadow sheet. Both sheets use four cells
				// per mode.
				case 108:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Size != 0) {
							Shadow.DrawTile(bullet.Phase + mode * 4, bullet.X, bullet.Y, 0, 3, renderer);
						} else {
							Sprite.DrawTile(bullet.Phase + mode * 4, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// In mode 2 the shadow plays until Ticks reaches the shadow's FrameCount. In other
				// modes it plays only for the first six ticks.
				case 60:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, bullet.X, bullet.Y, 0, 3, renderer);
					}
					if (mode == 2) {
						if (Ticks < Shadow.FrameCount) {
							Shadow.DrawTile(Ticks / Direction % Shadow.FrameCount, X, Y, Mode, 3, renderer);
						}
					} else if (Ticks < 6) {
						Shadow.DrawTile(Ticks / Direction % Shadow.FrameCount, X, Y, Mode, 3, renderer);
					}
				break;
				// During the last ticks, where Ticks > StepLimit - 4, each bullet's cell moves
				// three ahead. With StepLimit 20 this starts at tick 17.
				case 62:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						int frame = bullet.Phase;
						if (Ticks > StepLimit - 4) {
							frame += 3;
						}
						Sprite.DrawTile(frame, bullet.X, bullet.Y, Mode, 3, renderer);
					}
				break;
				// The frame is 1 for the first two ticks and 0 in the middle. Near the end it is 2
				// - (StepLimit - Ticks) / 2, so with StepLimit 20, Ticks 17 gives 1 and Ticks 19
				// gives 2. Each mode owns three cells.
				case 66: {
					int frame = 0;
					if (Ticks < 2) {
						frame = 1;
					} else if (Ticks > StepLimit - 4) {
						frame = 2 - (StepLimit - Ticks) / 2;
					}
					Sprite.DrawTile(mode * 3 + frame, X, Y, Mode, 3, renderer);
				}
				break;
				// This type is drawn entirely by DrawFrame.
				case 63:
					DrawFrame(renderer);
				break;
				// The same unwrapped frame is drawn twice, with mode arguments 0 and 2.
				case 64:
					Sprite.DrawTile(Ticks / Direction, X, Y, 0, 3, renderer);
					Sprite.DrawTile(Ticks / Direction, X, Y, 2, 3, renderer);
				break;
				// Bullets are anchored to target's x, and bullet.Y is an offset from target's y;
				// bullet.X is not used. A null target throws, and the catch below handles it.
				case 69:
				case 70:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, target.PositionX, target.PositionY + bullet.Y, Mode, 33, renderer);
					}
				break;
				// For the first six ticks the shadow plays above the target, raised by half of the
				// target's Size.
				case 83:
					if (Ticks < 6) {
						Shadow.DrawTile(Ticks, target.PositionX, target.PositionY - target.Size / 2, Mode, 3, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, target.PositionX, target.PositionY + bullet.Y, Mode, 33, renderer);
					}
				break;
				// 16777215 - 16777215 is 0, so this area is filled with color 0. ClipLeft and
				// ClipTop are the last two arguments of DrawArea.
				case 73:
					renderer.SetColorFromInt(16777215 - 16777215);
					renderer.DrawArea(X, Y, ClipLeft, ClipTop);
				break;
				// Same area as case 73, filled with color 16777215 instead.
				case 74:
					renderer.SetColorFromInt(16777215);
					renderer.DrawArea(X, Y, ClipLeft, ClipTop);
				break;
				// The color steps through AimAngles one entry per tick. Each bullet is joined to
				// the next one and the last to the first, closing a loop. A single bullet is
				// joined to itself, and an empty list draws nothing.
				case 154:
					renderer.SetColorFromInt(AimAngles[Ticks % AimAngles.Length]);
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject current = (SpriteObject)(bullets.ElementAt(i));
						SpriteObject next = null;
						if (i >= bullets.Size() - 1) {
							next = (SpriteObject)(bullets.ElementAt(0));
						} else {
							next = (SpriteObject)(bullets.ElementAt(i + 1));
						}
						renderer.DrawArea (current.X, current.Y, next.X, next.Y);
					}
				break;
				// The frame is Age % 9 plus Ticks wrapped by FrameCount, and the sum is not
				// wrapped again. Age 10, Ticks 5 and FrameCount 4 give 1 + 1 = 2.
				case 155:
					renderer.SetColorFromInt(AimAngles[Ticks % AimAngles.Length]);
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Age % 9 + Ticks % Sprite.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// Bullets with Phase 0 use Shadow, the others use Icon. holdTicks shrinks as the
				// client scroll values grow: a sum of 0 gives 10, a sum of 100 gives 10 / 2 = 5,
				// and a sum of 1000 gives 0, which is raised to 1.
				case 75:
				case 78: {
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Phase == 0) {
							Shadow.DrawTile(bullet.Age % Shadow.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
						} else {
							Icon.DrawTile(bullet.Age % Icon.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
					int holdTicks = (int)(10d / (1d + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100d));
					if (holdTicks <= 0) {
						holdTicks = 1;
					}
					// The sprite stays until holdTicks past StepLimit, switching between frames 0
					// and 1 every two ticks.
					if (Ticks < StepLimit + holdTicks) {
						Sprite.DrawTile(Ticks / 2 % 2, X, Y, 0, 3, renderer);
					}
				}
				break;
				case 76:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Phase == 0) {
							Sprite.DrawTile(bullet.Age % Sprite.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
						} else {
							Shadow.DrawTile(bullet.Age % Shadow.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// Up to tick 6 the cell Friction is drawn only on even ticks, so it blinks. From
				// tick 7 on it is drawn every tick.
				case 79:
					if (Ticks > 6 || Ticks % 2 == 0) {
						Sprite.DrawTile(Friction, X, Y, 0, 3, renderer);
					}
				break;
				// Same blink rule as case 79.
				case 177:
					if (Ticks > 6 || Ticks % 2 == 0) {
						Sprite.DrawTile(Friction, X, Y, 0, 3, renderer);
					}
				break;
				// Each bullet's Size is passed as its tile mode argument.
				case 84:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, bullet.X, bullet.Y, bullet.Size, 3, renderer);
					}
				break;
				// Rects with Score below 4 use Sprite and those below 8 use Shadow, with frame
				// FrameCount wrapped by Columns. Higher scores are drawn as colored areas in the
				// same way as case 30.
				case 85:
					for(int i = 0; i < bullets.Size(); ++i) {
						MovingRect rect = (MovingRect)(bullets.ElementAt(i));
						if (rect != null) {
							if (rect.Score < 4) {
								Sprite.DrawTile(rect.FrameCount % Sprite.Columns, rect.Left / 1000, rect.Top / 1000, 0, 3, renderer);
							} else if (rect.Score < 8) {
								Shadow.DrawTile(rect.FrameCount % Shadow.Columns, rect.Left / 1000, rect.Top / 1000, 0, 3, renderer);
							} else {
								int color = 0;
								if (i / 2 < AimAngles.Length) {
									color = AimAngles[i / 2];
								}
								renderer.SetColorFromInt(color);
								renderer.DrawArea (rect.Left / 1000, rect.Top / 1000, rect.Right / 1000, rect.Bottom / 1000);
								if (rect.IsVisible) {
									renderer.DrawArea (rect.Left / 1000 + 1, rect.Top / 1000, rect.Right / 1000 + 1, rect.Bottom / 1000);
								}
							}
						}
					}
				break;
				// For the first four ticks the sprite is drawn 5 pixels up, with frames 0, 0, 1,
				// 1. The shadow frame is Ticks with no wrapping.
				case 2:
					if (Ticks < 4) {
						Sprite.DrawTile(Ticks / 2, X, Y - 5, 0, 3, renderer);
					}
					Shadow.DrawTile(Ticks, X, Y, 0, 33, renderer);
				break;
				// Drawn only for the first four ticks, with an unwrapped frame.
				case 14:
					if (Ticks < 4) {
						Sprite.DrawTile(Ticks / Direction, X, Y, 0, 33, renderer);
					}
				break;
				// The cell is copied straight from the sheet image. Nothing is drawn once Ticks
				// passes the table or when the sheet has no image.
				case 88:
					if (Ticks < LaneOffsets.Length && Sprite.GetImage() != null) {
						// The source x is the cell index times TileWidth: entry 3 with width 16
						// starts at x 48.
						renderer.DrawHolderScaled(Sprite.GetImage (), LaneOffsets[Ticks] * Sprite.TileWidth, 0, Sprite.TileWidth, Sprite.TileHeight, 0, X, Y, 33);
					}
				break;
				// Same as case 88 except for entry 4.
				case 142:
					if (Ticks < LaneOffsets.Length && Sprite.GetImage() != null) {
						if (LaneOffsets[Ticks] == 4) {
							// For entry 4 only the lower half of the cell is copied. With
							// TileHeight 21 the source starts at y 11 with height 10.
							renderer.DrawHolderScaled(Sprite.GetImage (), LaneOffsets[Ticks] * Sprite.TileWidth, Sprite.TileHeight - Sprite.TileHeight / 2, Sprite.TileWidth, Sprite.TileHeight / 2, 0, X, Y, 33);
						} else {
							renderer.DrawHolderScaled(Sprite.GetImage (), LaneOffsets[Ticks] * Sprite.TileWidth, 0, Sprite.TileWidth, Sprite.TileHeight, 0, X, Y, 33);
						}
					}
				break;
				// The frame climbs 0, 1, 2 and then holds at 2. From StepLimit on it drops by one
				// every three ticks: with StepLimit 10, Ticks 13 gives 1 and Ticks 16 gives 0.
				case 17: {
					int frame = Ticks;
					if (Ticks >= StepLimit) {
						frame = 2 - (Ticks - StepLimit) / 3;
					} else if (frame > 2) {
						frame = 2;
					}
					Sprite.DrawTile(frame, X, Y, 0, 3, renderer);
				}
				break;
				// Size 1 bullets use Sprite. Size 0 bullets use Shadow, with Phase shifting their
				// frame. Bullets of any other Size are not drawn.
				case 31:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Size == 1) {
							Sprite.DrawTile(bullet.Age / 2 % Sprite.FrameCount, bullet.X, bullet.Y, 0, 33, renderer);
						} else if (bullet.Size == 0) {
							Shadow.DrawTile((bullet.Phase + bullet.Age / 2) % Shadow.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// The FrameCount check keeps the % from dividing by zero. The frame counts down:
				// FrameCount 4 with Age 6 gives 4 - 3 = 1.
				case 32:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (Sprite.FrameCount != 0) {
							if (bullet.Size == 1) {
								Sprite.DrawTile(Sprite.FrameCount - bullet.Age / 2 % Sprite.FrameCount, bullet.X, bullet.Y, 0, 33, renderer);
							} else if (bullet.Size == 0) {
								Shadow.DrawTile((bullet.Phase + bullet.Age / 2) % Shadow.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
							}
						}
					}
				break;
				// Positions are in hundredths. Each mode owns three cells, and the third cell of
				// the group is drawn.
				case 87:
					Sprite.DrawTile(mode * 3 + 2, X / 100, Y / 100, Mode, 3, renderer);
				break;
				// Both layers are drawn only before StepLimit. The sprite layer also needs a
				// Sprite sheet to be set.
				case 51:
					if (Ticks < StepLimit) {
						Shadow.DrawTile(Ticks % Shadow.FrameCount, X, Y, Mode, 3, renderer);
						if (Sprite != null) {
							Sprite.DrawTile(TrigLookup.RandomWithSign(Sprite.FrameCount), X, Y, Mode, 3, renderer);
						}
					}
				break;
				// In this case bullets holds SteeringAgent items, and each one's Phase is passed
				// as the frame.
				case 7:
					for(int i = 0; i < bullets.Size(); ++i) {
						SteeringAgent agent = (SteeringAgent)(bullets.ElementAt(i));
						QueueSpriteDrawAlt(renderer, Sprite, agent.Phase, agent.PosX, agent.PosY, false, 0);
					}
				break;
				// The cell comes from LaneOffsets for each tick, and nothing is drawn once Ticks
				// passes the table.
				case 91:
				case 92:
					if (Ticks < LaneOffsets.Length) {
						Sprite.DrawTile(LaneOffsets[Ticks], X, Y, Mode, 3, renderer);
					}
				break;
				case 93:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// Before tick 6 the sprite is skipped whenever Ticks % 3 is 2, which happens at
				// ticks 2 and 5. The shadow shows for Ticks 2 to 7, with frames 0, 0, 0, 1, 1, 1.
				case 46:
				case 159:
					if (Ticks % 3 <= 1 || Ticks >= 6) {
						Sprite.DrawTile(0, X, Y, Mode, 33, renderer);
					}
					if (Ticks >= 2 && Ticks <= 7) {
						Shadow.DrawTile((Ticks - 2) / 3, X, Y + 5, Mode, 33, renderer);
					}
				break;
				// All agents share the frame Ticks / 3 % 3, so they animate together.
				case 96:
					for(int i = 0; i < bullets.Size(); ++i) {
						SteeringAgent agent = (SteeringAgent)(bullets.ElementAt(i));
						Sprite.DrawTile(Ticks / 3 % 3, agent.PosX, agent.PosY, 0, 3, renderer);
					}
				break;
				// Odd ticks draw the shadow and even ticks draw the sprite, so the two alternate.
				case 97:
					if (Ticks % 2 == 1) {
						Shadow.DrawTile(0, X, Y, Mode, 33, renderer);
					} else {
						Sprite.DrawTile(0, X, Y, Mode, 33, renderer);
					}
				break;
				// The shadow runs three frames ahead of the sprite. The sprite is drawn only
				// during the first four ticks.
				case 82:
					Shadow.DrawTile((Ticks / Direction + 3) % Shadow.FrameCount, X, Y, Mode, 33, renderer);
					if (Ticks < 4) {
						Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 33, renderer);
					}
				break;
				// The opening sprite shows frames 0 to 3 over twelve ticks. The bullet shadows
				// cycle through five fixed frames.
				case 98:
					if (Ticks < 12) {
						Sprite.DrawTile(Ticks / 3, X, Y, 0, 33, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Shadow.DrawTile(bullet.Age % 5, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// Shadow and sprite play together for eight ticks. The bullets use Icon with five
				// fixed frames.
				case 99:
					if (Ticks < 8) {
						Shadow.DrawTile(Ticks / 2, X, Y, 0, 33, renderer);
						Sprite.DrawTile(Ticks / 2, X, Y, 0, 33, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Icon.DrawTile(bullet.Age % 5, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// From tick 6 the shadow plays half of Leader's Size below the actor, starting at
				// frame 0.
				case 172:
					if (Ticks < 12) {
						Sprite.DrawTile(Ticks / 3, X, Y, 0, 33, renderer);
					}
					if (Ticks > 5 && Shadow != null) {
						Shadow.DrawTile((Ticks - 6) / 2 % Shadow.FrameCount, X, Y + Leader.Size / 2, 0, 33, renderer);
					}
				break;
				case 173:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 3, renderer);
				break;
				// The frame equals Ticks with no wrapping.
				case 176:
					Sprite.DrawTile(Ticks, X, Y, Mode, 3, renderer);
				break;
				// Drawn at Leader's position and not the actor's, with the frame wrapped by
				// Columns.
				case 174:
					Sprite.DrawTile(Ticks / 2 % Sprite.Columns, Leader.PositionX, Leader.PositionY, 0, 33, renderer);
				break;
				// Bullet coordinates are offsets from target, and nothing is drawn while target is
				// null.
				case 101:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (target != null) {
							Sprite.DrawTile(bullet.Age, target.PositionX + bullet.X, target.PositionY + bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// The effect has three stages. Ticks 0 to 9 show the sprite, ticks 10 to 25 cycle
				// shadow cells 0 to 2, and from tick 26 the shadow alternates cells 3 and 4 every
				// two ticks.
				case 102:
					if (Ticks < 10) {
						Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X, Y, 0, 3, renderer);
					} else if (Ticks < 26) {
						Shadow.DrawTile(Ticks / 2 % 3, X, Y, 0, 3, renderer);
					} else {
						Shadow.DrawTile(3 + Ticks / 2 % 2, X, Y, 0, 3, renderer);
					}
				break;
				// The lower bound also keeps a negative Ticks from indexing the table.
				case 103:
					if (Ticks < LaneOffsets.Length && Ticks >= 0) {
						Sprite.DrawTile(LaneOffsets[Ticks], X, Y, Mode, 33, renderer);
					}
				break;
				// Bullet x is an offset from GameState.enterSignal.X, and y is used as it is.
				case 104:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Age, GameState.enterSignal.X + bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				case 105:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Phase, GameState.enterSignal.X + bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				case 106:
					Sprite.DrawTile(Ticks / 2 % Sprite.FrameCount, X, Y, 0, 33, renderer);
				break;
				// This case passes alignment argument 0.
				case 109:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, Mode, 0, renderer);
				break;
				// Five copies are stacked upward one TileHeight apart, so i 0 sits at Y + 5 and i
				// 4 at Y + 5 - 4 * TileHeight. Each copy takes its mode argument from
				// TrigLookup.RandomWithSign(2) times 2.
				case 111:
					for(int i = 0; i < 5; ++i) {
						Sprite.DrawTile(0, X, Y - i * Sprite.TileHeight + 5, TrigLookup.RandomWithSign(2) * 2, 33, renderer);
					}
					Icon.DrawTile(Ticks / 2 % Icon.FrameCount, X, Y + 9, 0, 33, renderer);
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						// Bullet coordinates are offsets from the actor's position.
						Shadow.DrawTile(bullet.Phase, X + bullet.X, Y + bullet.Y, Mode, 33, renderer);
					}
				break;
				// Mode 2 uses cell 4 + Friction with alignment 36. Other modes use a four-cell
				// group chosen by mode.
				case 112:
					if (mode == 2) {
						Sprite.DrawTile(4 + Friction, X, Y, Mode, 36, renderer);
					} else {
						Sprite.DrawTile(mode * 4 + Friction, X, Y, Mode, 3, renderer);
					}
				break;
				// Bullets are walked from last to first, so the first element is painted last and
				// on top. Their coordinates are in thousandths.
				case 113:
					for(int i = bullets.Size() - 1; i >= 0; --i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Shadow.DrawTile(bullet.Phase * Shadow.Rows + bullet.Age / 3 % Shadow.Rows, bullet.X / 1000, bullet.Y / 1000, 0, 33, renderer);
					}
					// The sprite plays once, one frame per three ticks, and stops once the frame
					// would pass FrameCount.
					if (Ticks / 3 < Sprite.FrameCount) {
						Sprite.DrawTile(Ticks / 3, X, Y, Mode, 33, renderer);
					}
				break;
				case 116:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Age % Sprite.FrameCount, bullet.X, bullet.Y, 0, 3, renderer);
					}
				break;
				// Ticks equal to StepLimit - 1 shows cell 1 and Ticks equal to StepLimit shows
				// cell 0. Every other tick shows cell 0.
				case 117:
					if (Ticks > StepLimit - 2 && Ticks <= StepLimit) {
						Sprite.DrawTile(StepLimit - Ticks, X, Y, 0, 3, renderer);
					} else {
						Sprite.DrawTile(0, X, Y, 0, 3, renderer);
					}
				break;
				// Each bullet's Age indexes LaneOffsets. A bullet older than the table is not
				// drawn.
				case 119:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Age < LaneOffsets.Length) {
							Sprite.DrawTile(LaneOffsets[bullet.Age], bullet.X, bullet.Y, 0, 3, renderer);
						}
					}
				break;
				// Same as case 119 but passes Mode instead of 0.
				case 182:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (bullet.Age < LaneOffsets.Length) {
							Sprite.DrawTile(LaneOffsets[bullet.Age], bullet.X, bullet.Y, Mode, 3, renderer);
						}
					}
				break;
				// Here LaneOffsets holds colors, and Friction is overwritten with the index Ticks
				// / 2 clamped to the last entry. With three entries, Ticks 9 gives 4, which is
				// clamped to 2.
				case 121:
					Friction = Ticks / 2;
					if (Friction >= LaneOffsets.Length) {
						Friction = LaneOffsets.Length - 1;
					}
					// A screen-sized rectangle at ScrollOrigin is drawn on every tick before tick
					// 10 and only on even ticks after that.
					if (Ticks < 10 || Ticks % 2 == 0) {
						renderer.SetColorFromInt(LaneOffsets[Friction]);
						renderer.DrawRect (GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
					}
				break;
				// The frame is not wrapped, so it keeps growing with Ticks.
				case 122:
					Sprite.DrawTile(Ticks / Direction, X, Y, Mode, 3, renderer);
				break;
				case 123:
					Sprite.DrawTile(mode * Sprite.Rows + Ticks / Direction, X, Y, Mode, 3, renderer);
				break;
				// Entry 5 draws two 30 by 21 regions from the image at source x 0 and 19, placed
				// 15 pixels left and right of X. Other entries draw the listed cell.
				case 124:
					if (LaneOffsets[Ticks] == 5) {
						if (Sprite.GetImage() != null) {
							renderer.DrawHolderScaled(Sprite.GetImage (), 0, 0, 30, 21, 0, X - 15, Y, 3);
							renderer.DrawHolderScaled(Sprite.GetImage (), 19, 0, 30, 21, 0, X + 15, Y, 3);
						}
					} else {
						Sprite.DrawTile(LaneOffsets[Ticks], X, Y, 0, 3, renderer);
					}
				break;
				// && binds tighter than ||, so x jitters during ticks 0 to 2 and 11 to 13.
				case 125: {
					int drawX = X;
					if (Ticks < 3 || Ticks > 10 && Ticks < 14) {
						drawX += TrigLookup.RandomPositiveNonZeroB(3);
					}
					Sprite.DrawTile(LaneOffsets[Ticks], drawX, Y, 0, 33, renderer);
				}
				break;
				// SpeedTable raises the sprite by a per-tick amount. When the last digit of mode
				// is above 3 and not 7 (mode 14, for example) the cell alternates every three
				// ticks. Other values (12 or 17, for example) show a fixed cell.
				case 127: {
					int drawY = Y;
					if (Ticks < SpeedTable.Length) {
						drawY -= SpeedTable[Ticks];
					}
					if (mode % 10 > 3 && mode % 10 != 7) {
						Sprite.DrawTile(Friction * 2 + Ticks / 3 % 2, X, drawY, 0, 3, renderer);
					} else {
						Sprite.DrawTile(Friction * 2, X, drawY, 0, 3, renderer);
					}
				}
				break;
				// Positions are in hundredths. Friction picks a pair of cells and the first cell
				// of the pair is drawn.
				case 128:
					Sprite.DrawTile(Friction * 2, X / 100, Y / 100, Mode, 3, renderer);
				break;
				// When Lives is 0 or 3 the first cell of the Friction pair is drawn, and otherwise
				// the second.
				case 126:
					if (Lives == 0 || Lives == 3) {
						Sprite.DrawTile(Friction * 2, X / 100, Y / 100, Mode, 3, renderer);
					} else {
						Sprite.DrawTile(Friction * 2 + 1, X / 100, Y / 100, Mode, 3, renderer);
					}
					// When Friction is 1, Friction / 2 is 0, so the shadow at (Damage, Health)
					// always uses frame 0 wrapped by FrameCount.
					if (Friction == 1) {
						Shadow.DrawTile(Friction / 2 % Shadow.FrameCount, Damage, Health, Mode, 3, renderer);
					}
					// Phase 0 agents draw an animated shadow timed by their StepCount, Phase 1
					// agents draw icon 0, and agents with any other Phase are skipped.
					for(int i = 0; i < bullets.Size(); ++i) {
						SteeringAgent agent = (SteeringAgent)(bullets.ElementAt(i));
						if (agent.Phase == 0) {
							Shadow.DrawTile(agent.StepCount / 2 % Shadow.FrameCount, agent.PosX, agent.PosY, Mode, 3, renderer);
						}
						if (agent.Phase == 1) {
							Icon.DrawTile(0, agent.PosX, agent.PosY, Mode, 3, renderer);
						}
					}
				break;
				// Bullet coordinates are offsets from target, and nothing is drawn while target is
				// null.
				case 130:
					if (target != null) {
						for(int i = 0; i < bullets.Size(); ++i) {
							SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
							Sprite.DrawTile(bullet.Phase, target.PositionX + bullet.X, target.PositionY + bullet.Y, 0, 33, renderer);
						}
					}
				break;
				// The cells start at 3 and advance every two ticks, wrapped by Rows, drawn 4
				// pixels below target.
				case 131:
					if (target != null) {
						Sprite.DrawTile(3 + Ticks / 2 % Sprite.Rows, target.PositionX, target.PositionY + 4, 0, 33, renderer);
					}
				break;
				// Mode 1 picks a random column. Other modes count down with 3 - Ticks.
				case 132:
					if (mode == 1) {
						Sprite.DrawTile(mode * Sprite.Rows + TrigLookup.RandomWithSign(3), X, Y, 0, 3, renderer);
					} else {
						Sprite.DrawTile(mode * Sprite.Rows + (3 - Ticks), X, Y, 0, 3, renderer);
					}
				break;
				// Frame 0 shows during the first two ticks and once Ticks passes StepLimit - 3.
				// With StepLimit 10 that is from tick 8. Frame 1 shows in between.
				case 133: {
					int frame = 1;
					if (Ticks < 2 || Ticks > StepLimit - 3) {
						frame = 0;
					}
					Sprite.DrawTile(frame, X, Y, 0, 3, renderer);
				}
				break;
				// The shadow is added only in the middle stage, at an offset of (-38, -40) with
				// alignment 0.
				case 134: {
					int frame = 1;
					if (Ticks < 2 || Ticks > StepLimit - 3) {
						frame = 0;
						Sprite.DrawTile(frame, X, Y, 0, 3, renderer);
					} else {
						Sprite.DrawTile(frame, X, Y, 0, 3, renderer);
						Shadow.DrawTile(mode * Shadow.Rows + TrigLookup.RandomWithSign(3), X - 38, Y - 40, 0, 0, renderer);
					}
				}
				break;
				// Each row of PatternTable lists several cells for one tick, and they are layered
				// at the same spot.
				case 136:
					if (Ticks < PatternTable.Length) {
						for(int i = 0; i < PatternTable[Ticks].Length; ++i) {
							Sprite.DrawTile(PatternTable[Ticks][i], X, Y, 0, 3, renderer);
						}
					}
				break;
				case 137:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(bullet.Age / 4 % Sprite.FrameCount, bullet.X, bullet.Y, Mode, 33, renderer);
					}
				break;
				// A negative entry in LaneOffsets skips drawing on that tick.
				case 139:
					if (LaneOffsets[Ticks] >= 0) {
						Sprite.DrawTile(LaneOffsets[Ticks], X, Y, 0, 33, renderer);
					}
				break;
				case 184:
					Sprite.DrawTile(Ticks / Direction % Sprite.FrameCount, X, Y, 0, 33, renderer);
				break;
				// All bullets are walked starting from a random shift. An index past the end is
				// replaced by 0: with shift 1 and three bullets, i 0, 1 and 2 read elements 1, 2
				// and 0.
				case 140:
				case 167: {
					int shift = TrigLookup.RandomWithSign(2);
					for(int i = 0; i < bullets.Size(); ++i) {
						int index = i + shift;
						if (index >= bullets.Size()) {
							index = 0;
						}
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(index));
						// Friction is overwritten for each bullet and is 3 in the last two ticks.
						// Phase 1 bullets are drawn only for type 140. The others get a shadow,
						// which type 167 moves 10 pixels down and 10 pixels sideways according to
						// Mode.
						if (bullet.Phase == 1) {
							if (Ticks > StepLimit - 2) {
								Friction = 3;
							} else {
								Friction = TrigLookup.RandomWithSign(3);
							}
							if (Priority == 140) {
								Sprite.DrawTile(Friction, bullet.X, bullet.Y, 0, 33, renderer);
							}
						} else {
							if (Ticks > StepLimit - 2) {
								Friction = 3;
							} else {
								Friction = TrigLookup.RandomWithSign(3);
							}
							int offsetX = 0;
							int offsetY = 0;
							if (Priority == 167) {
								if (Mode == 0) {
									offsetX = 10;
								} else if (Mode == 2) {
									offsetX = -10;
								}
								offsetY = 10;
							}
							Shadow.DrawTile(Friction, bullet.X + offsetX, bullet.Y + offsetY, 0, 33, renderer);
						}
					}
				}
				break;
				// Positions are in thousandths, and each bullet cycles through cells 3 to 5 by its
				// Age.
				case 146:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(3 + bullet.Age % 3, bullet.X / 1000, bullet.Y / 1000, Mode, 3, renderer);
					}
				break;
				// This type is drawn entirely by DrawProjectiles.
				case 147:
					DrawProjectiles(renderer);
				break;
				case 148:
					Sprite.DrawTile(0, X, Y, 0, 3, renderer);
				break;
				// The tick wraps by the table length, so the sequence repeats. Negative entries
				// are skipped.
				case 152:
					if (LaneOffsets[Ticks % LaneOffsets.Length] >= 0) {
						Sprite.DrawTile(LaneOffsets[Ticks % LaneOffsets.Length], X, Y, Mode, 33, renderer);
					}
				break;
				// Each bullet's icon is drawn only when TrigLookup.RandomWithSign(2) returns 0,
				// and Phase picks a group of four cells.
				case 153:
					Sprite.DrawTile(Friction, X, Y, 0, 33, renderer);
					Shadow.DrawTile(TrigLookup.RandomWithSign(4), X, Y - 4, 0, 33, renderer);
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (TrigLookup.RandomWithSign(2) == 0) {
							Icon.DrawTile(TrigLookup.RandomWithSign(4) + bullet.Phase * 4, bullet.X, bullet.Y, Mode, 3, renderer);
						}
					}
				break;
				// GameClient.ServerRegion is passed as the frame, and Health moves the tile down.
				case 156:
					Sprite.DrawTile(GameClient.ServerRegion, X, Y + Health, Mode, 33, renderer);
				break;
				// From tick 10 the frame advances every two ticks starting at 3, so Ticks 14 gives
				// 5. Before that it cycles 0 to 2.
				case 157:
					if (Ticks >= 10) {
						Sprite.DrawTile(3 + (Ticks - 10) / 2, X, Y, Mode, 33, renderer);
					} else {
						Sprite.DrawTile(Ticks / 2 % 3, X, Y, Mode, 33, renderer);
					}
				break;
				// The shadow and the overlay are placed at x Damage, moved left by Score times 3
				// and times 13. The overlay rises one pixel every eight ticks, so Ticks 16 puts it
				// at Health + 4.
				case 158:
					if (Ticks < 35) {
						Shadow.DrawTile(0, Damage - Score * 3, Health + 12, Mode, 33, renderer);
					}
					Sprite.DrawTile(Ticks / 3 % Sprite.FrameCount, X, Y + 5, Mode, 33, renderer);
					if (Ticks < 30) {
						Overlay.DrawTile(TrigLookup.RandomWithSign(4), Damage - Score * 13, Health + 6 - Ticks / 8, Mode, 3, renderer);
					}
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (TrigLookup.RandomWithSign(2) == 0) {
							Icon.DrawTile(TrigLookup.RandomWithSign(4) + bullet.Phase * 4, bullet.X, bullet.Y, Mode, 3, renderer);
						}
					}
				break;
				// Hidden bullets are skipped, and each bullet's Size is passed as its tile mode
				// argument.
				case 160:
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						if (!bullet.IsHidden) {
							Sprite.DrawTile(mode * Sprite.Rows + bullet.Phase, bullet.X, bullet.Y, bullet.Size, 3, renderer);
						}
					}
				break;
				// SpawnOffset and Phase2 set the stage boundaries. With SpawnOffset 4 and Phase2 6
				// the sprite shows for Ticks 0 to 15, then the shadow steps through
				// PatternTable[ShotCooldown] at index Ticks - 16 for ticks 16 to 21.
				case 161:
					if (Ticks < 20 - SpawnOffset) {
						Sprite.DrawTile(mode * Sprite.Rows + Friction, X, Y, 0, 3, renderer);
					} else if (Ticks < 20 + Phase2 - SpawnOffset) {
						Shadow.DrawTile(mode * Shadow.Rows + PatternTable[ShotCooldown][Ticks - (20 - SpawnOffset)], X, Y, 0, 3, renderer);
					}
					// Bullet positions here are in hundredths.
					for(int i = 0; i < bullets.Size(); ++i) {
						SpriteObject bullet = (SpriteObject)(bullets.ElementAt(i));
						Sprite.DrawTile(mode * Sprite.Rows + bullet.Phase, bullet.X / 100, bullet.Y / 100, 0, 3, renderer);
					}
				break;
				// The sprite is drawn only for ticks 116 to 164, at a position in hundredths.
				case 162:
					if (Ticks > 115 && Ticks < 165) {
						Sprite.DrawTile(Ticks / 3 % Sprite.Rows, X / 100, Y / 100, Mode, 3, renderer);
					}
					// The copied shadow region grows by 15 pixels per tick from height 30 at tick
					// 20 to 90 at tick 24, and stays at 90 from tick 25 on.
					if (Ticks >= 20 && Ticks < 25) {
						if (Shadow.GetImage() != null) {
							renderer.DrawHolderScaled(Shadow.GetImage (), 0, 0, Shadow.TileWidth, 30 + (Ticks - 20) * 15, 0, Damage, Health, 33);
						}
					} else if (Ticks >= 25) {
						renderer.DrawHolderScaled(Shadow.GetImage (), 0, 0, Shadow.TileWidth, 90, 0, Damage, Health, 33);
					}
					Icon.DrawTile(Ticks / 3 % Icon.Rows, Damage, Health + 5, Mode, 33, renderer);
					// During the first 60 ticks the overlay is drawn with x jitter from
					// TrigLookup.RandomPositiveNonZeroB(2).
					if (Ticks < 60) {
						Overlay.DrawTile(0, X + TrigLookup.RandomPositiveNonZeroB(2), Y, Mode, 3, renderer);
					}
				break;
				case 163:
					Sprite.DrawTile(Ticks / 3 % Sprite.Rows, Damage, Health - 6, Mode, 33, renderer);
				break;
				// Cooldown is passed as the frame, and the tile sits half of Leader's Size above
				// Leader.
				case 165:
					Sprite.DrawTile(Cooldown, Leader.PositionX, Leader.PositionY - Leader.Size / 2, 0, 3, renderer);
				break;
				// Same raise and frame rule as case 127.
				case 179: {
					int drawY = Y;
					if (Ticks < SpeedTable.Length) {
						drawY -= SpeedTable[Ticks];
					}
					if (mode % 10 > 3 && mode % 10 != 7) {
						Sprite.DrawTile(Friction * 2 + Ticks / 3 % 2, X, drawY, 0, 3, renderer);
					} else {
						Sprite.DrawTile(Friction * 2, X, drawY, 0, 3, renderer);
					}
					break;
				}
			}
		} catch (System.Exception ex) {
			// The log line includes Priority, so the entry shows which effect type failed along
			// with the exception.
			RuntimeUtils.LogEntry ("loi End typeeff=" + Priority + "   , error: " + ex);
		}
	}
}
