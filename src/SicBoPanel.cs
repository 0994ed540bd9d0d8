/*
 * Drives a two-sided dice betting panel. It draws the big pool on the left and the small pool on
 * the right, the player's stake and choice, three dice and a countdown, and it turns button and
 * menu commands into SendDiceGame requests. Incoming data arrives through the SetBetSnapshot*,
 * SetPoolSnapshot* and SetDiceState* setters, which only overwrite fields that Render2 reads on
 * each draw. A SetDiceState call with startRoll true restarts the inherited roundPhase/phaseTicks
 * state machine, which AdvanceRoundState steps through phases 1, 3 and 4, using RollDiceFaces to
 * shuffle faces. Initialize runs the countdown and periodic polls, and OnItemChanged routes each
 * Unit's command id.
 */
using System;
using UnityEngine;

/// <summary>
/// Uses the inherited roundPhase and phaseTicks as the roll animation. In phase 0 AdvanceRoundState
/// only counts ticks. Phase 1 shuffles faster and faster, phase 3 shuffles slower until the
/// highlight lands on the result, and phase 4 reveals the real dice.
/// </summary>
public class SicBoPanel : GameScreen2 {
	public static SicBoPanel Instance;
	/// <summary>
	/// Top-left corner of the panel. The constructor sets it so the 260x215 panel is centred on the
	/// point (ViewportWidth, ViewportHeight), and every drawn element and button is an offset from
	/// it.
	/// </summary>
	private int PositionX;
	private int PositionY;
	/// <summary>
	/// Fixed at 260 and 215 by the constructor; Render2 derives column and centre positions from
	/// them with integer division.
	/// </summary>
	private int panelWidth;
	private int panelHeight;
	/// <summary>
	/// Close control carrying command -1; placed in the title bar in touch mode, otherwise handed
	/// to RightOrnament.
	/// </summary>
	private Unit TextLabel;
	/// <summary>
	/// Opens the Big/Small menu for a typed amount (command 1).
	/// </summary>
	private Unit customBetButton;
	/// <summary>
	/// Opens the Big/Small menu for fixed amounts (command 2).
	/// </summary>
	private Unit quickBetButton;
	/// <summary>
	/// Menu entries with commands 11 and 12; each opens the amount input dialog for its side.
	/// </summary>
	private Unit customBigOption;
	private Unit customSmallOption;
	/// <summary>
	/// Confirm units with commands 111 and 121, given to the input dialog; on confirm,
	/// OnItemChanged parses the typed amount.
	/// </summary>
	private Unit customBigConfirm;
	private Unit customSmallConfirm;
	/// <summary>
	/// Menu entries with commands 21 and 22; each opens that side's list of fixed amounts.
	/// </summary>
	private Unit quickBigOption;
	private Unit quickSmallOption;
	/// <summary>
	/// Fixed-amount entries for side 1 with commands 31 to 37; each sends its amount at once.
	/// </summary>
	private Unit quickBig1M;
	private Unit quickBig2M;
	private Unit quickBig3M;
	private Unit quickBig4M;
	private Unit quickBig5M;
	private Unit quickBig10M;
	private Unit quickBig20M;
	/// <summary>
	/// Fixed-amount entries for side 0 with commands 41 to 47.
	/// </summary>
	private Unit quickSmall1M;
	private Unit quickSmall2M;
	private Unit quickSmall3M;
	private Unit quickSmall4M;
	private Unit quickSmall5M;
	private Unit quickSmall10M;
	private Unit quickSmall20M;
	/// <summary>
	/// Four tiles: 0 and 2 are the plain left and right plates, and 1 and 3 are drawn over them to
	/// highlight that side.
	/// </summary>
	private TileSheet sideSheet;
	/// <summary>
	/// Six dice tiles, indexed by face value minus one.
	/// </summary>
	private TileSheet diceSheet;
	/// <summary>
	/// The dialog opened by cases 11 and 12. Cases 111 and 121 read its text, so it must be set
	/// before a confirm arrives.
	/// </summary>
	private SelectionPanel InputProvider;
	/// <summary>
	/// Time of the last countdown step, compared with GameClient.LastServerTime in Initialize.
	/// </summary>
	private long lastCountdownTick;
	/// <summary>
	/// Time of the last periodic poll, compared with GameClient.LastServerTime in Initialize.
	/// </summary>
	private long lastPollTime;
	/// <summary>
	/// Mirrors the startRoll flag of the latest SetDiceState call.
	/// </summary>
	public bool IsRoundOpen;
	/// <summary>
	/// Set when the countdown reaches zero; Initialize consumes it once, 3000 ms later.
	/// </summary>
	private bool countdownFinished;
	/// <summary>
	/// Dice tile index drawn for the first die outside phase 4; RollDiceFaces randomises it during
	/// the roll.
	/// </summary>
	private int shownFace1;
	/// <summary>
	/// Overwrites both pool totals, the stake and the choice without checks; they show on the next
	/// Render2. Render2 reads choice -1 as no bet ("..."), 0 as small and any other value as big.
	/// </summary>
	public void SetBetSnapshotA(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Same full overwrite of pools, stake and choice as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotB(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotC(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Updates only the two pool totals. myBet and myChoice keep their last values, so the shown
	/// stake stays until a bet snapshot replaces it.
	/// </summary>
	public void SetPoolSnapshotA(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotD(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Builds a BossAttack with the fixed value 1 and a null last argument, then passes it to
	/// BetServer.AddItemTail. In C#'s default unchecked context the sbyte cast keeps only the low
	/// byte, so a variant of 200 becomes -56.
	/// </summary>
	public void SubmitBigBetA(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.AddItemTail(item);
	}
	/// <summary>
	/// Same construction with the fixed value 0, passed to BetServer.AppendItem.
	/// </summary>
	public void SubmitSmallBetA(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AppendItem(item);
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotE(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotF(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Stores the result and the three faces. With startRoll true the animation restarts at phase
	/// 0, tick 0; AdvanceRoundState has no branch for phase 0, so nothing shuffles until phase 1 is
	/// set. With startRoll false the phase and tick are left alone. Subtracting 1 maps a face 1..6
	/// to a diceSheet index 0..5, so die 4 shows tile 3.
	/// </summary>
	public void SetDiceStateA(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Updates only the two pool totals, like SetPoolSnapshotA.
	/// </summary>
	public void SetPoolSnapshotB(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Restarts at phase 0, tick 0 when startRoll is set. Stores die1 - 1 and die2 - 1, but die3
	/// without the subtraction.
	/// </summary>
	public void SetDiceStateB(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotG(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotC(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotH(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Restarts at phase 0 with the tick counter at 1 instead of 0; all three faces are stored
	/// minus one.
	/// </summary>
	public void SetDiceStateC(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Restarts directly in phase 1, so the next AdvanceRoundState calls begin shuffling. Stores
	/// die3 without subtracting 1.
	/// </summary>
	public void SetDiceStateD(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotD(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotE(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Passes a BossAttack built with the fixed value 1 to BetServer.EnqueueItem.
	/// </summary>
	public void SubmitBigBetB(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.EnqueueItem(item);
	}
	/// <summary>
	/// Advances the roll animation by one tick and moves between phases. Phases 1 and 3 call
	/// RollDiceFaces on tick multiples, and phase 4 plays the outcome once and then hands control
	/// back to the server.
	/// </summary>
	public override void AdvanceRoundState() {
		// The tick is incremented before any check, so the first call after a restart at tick 0
		// sees tick 1.
		this.phaseTicks++;
		// Phase 1 shuffles at tick 6, then at 12 and 16, then every third tick from 21 to 99: 30
		// shuffles in all, with the gaps shrinking from 6 to 4 to 3 ticks.
		if (this.roundPhase == 1) {
			if (this.phaseTicks >= 0) {
				if (this.phaseTicks < 12) {
					if (this.phaseTicks % 6 == 0) {
						this.RollDiceFaces();
					}
				} else if (this.phaseTicks < 20) {
					if (this.phaseTicks % 4 == 0) {
						this.RollDiceFaces();
					}
				} else if (this.phaseTicks % 3 == 0) {
					this.RollDiceFaces();
				}
			}
			// At tick 100 phase 3 starts with a fresh counter; the return skips the later branches
			// this tick.
			if (this.phaseTicks >= 100) {
				this.roundPhase = 3;
				this.phaseTicks = 0;
				return;
			}
		} else if (this.roundPhase == 3) {
			if (this.phaseTicks >= 0) {
				if (this.phaseTicks < 20) {
					if (this.phaseTicks % 4 == 0) {
						this.RollDiceFaces();
					}
				} else if (this.phaseTicks % 6 == 0) {
					this.RollDiceFaces();
				}
			}
			// Leaves phase 3 only after tick 50, once the alternating highlight equals result.
			// RollDiceFaces only sets 0 or 1, so for result 0 or 1 this happens at tick 51 if it
			// already matches, otherwise at tick 54 when the next shuffle flips it. Any other
			// result keeps phase 3 running.
			if (this.phaseTicks > 50 && this.highlightedSide == result) {
				this.roundPhase = 4;
				this.phaseTicks = 0;
				return;
			}
		} else if (this.roundPhase == 4) {
			// After 200 ticks of reveal it returns to idle phase 0, clears the highlight and sends
			// SendDiceGame(0, 0).
			if (this.phaseTicks == 200) {
				this.roundPhase = 0;
				this.phaseTicks = 0;
				this.highlightedSide = -1;
				GameActionSender.GetInstance().SendDiceGame(0, 0);
			}
			// On the first reveal tick it compares result with the player's choice. A match plays
			// sound 28 and queues effects 177 (variant 0) and 76; a mismatch plays 29 and queues
			// 177 (variant 1) and 77. With no bet (myChoice -1) nothing plays.
			if (this.phaseTicks == 1) {
				// Vertical offset for the effects. Start and target are the same point, 10 px
				// below the panel centre, for example (PositionX + 130, PositionY + 117) with the
				// 260x215 panel.
				int num = 10;
				if (this.myChoice != -1) {
					if (this.result == myChoice) {
						AudioManager.PlayEffectSlotShifted(28, AudioManager.MusicVolume);
						int percent = 0;
						this.SubmitSmallBetJ(177, percent, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num);
						this.SubmitSmallBetJ(76, 0, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num);
						return;
					}
					if (this.result != myChoice) {
						AudioManager.PlayEffectSlotShifted(29, AudioManager.MusicVolume);
						int percent2 = 1;
						this.SubmitSmallBetJ(177, percent2, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num);
						this.SubmitSmallBetJ(77, 0, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num, this.PositionX + this.panelWidth / 2, this.PositionY + this.panelHeight / 2 + num);
						return;
					}
				}
			}
		}
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotF(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotI(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Restarts in phase 1, tick 0. Stores die1 without subtracting 1 and the other two minus one.
	/// </summary>
	public void SetDiceStateE(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 0;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotG(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Restarts in phase 1 with the tick counter at 1. Stores die1 and die3 unchanged and die2
	/// minus one.
	/// </summary>
	public void SetDiceStateF(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 0;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Draws the underlying screen, then the panel frame, title, countdown, both pools, the stake
	/// block and the dice, then the controls and overlays.
	/// </summary>
	public override void Render2(CustomGuiRenderer canvas) {
		// The screen underneath is drawn first so the panel paints over it.
		if (this.nextState != null) {
			this.nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		TextStyle.DrawStatsPanel(canvas, InputRouter.ScaledWidth - 78, 4 + GameScreen.LevelCounter, false);
		this.DrawFrame(canvas, this.PositionX, this.PositionY, this.panelWidth, this.panelHeight, this.panelWidth, FrameRenderer.DefaultFrame);
		// Title plate 120 px wide, centred: it starts at PositionX + 130 - 60.
		canvas.SetColorFromInt(14203529);
		canvas.DrawPlainRect(this.PositionX + this.panelWidth / 2 - 60, this.PositionY + 10, 120, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, this.TitleText, this.PositionX + this.panelWidth / 2, this.PositionY + 12, 2, 6, 5);
		// ViewportWidth equals PositionX + panelWidth / 2, so the countdown is centred on the
		// panel.
		FrameRenderer.DrawSurround(canvas, string.Empty + this.countdownSeconds, InputRouter.ViewportWidth, this.PositionY + 35, 2, 1, 7);
		// Left column x is PositionX + 65 - 15 = PositionX + 50. The right column below is
		// PositionX + 195 + 15 = PositionX + 210, so both sit 80 px from the centre.
		int num = this.PositionX + this.panelWidth / 4 - 15;
		int num2 = this.PositionY + 60;
		this.sideSheet.DrawTop(0, num, num2, 0, 3, canvas);
		FrameRenderer.DrawPortrait(canvas, num - 30, num2 + 40, 60, 15, 1, 4);
		// Pools of at least 1,000,000 use the large-number format. The default 1,600,000 takes
		// that path, while 160,000 uses FormatThousands.
		string s = (this.bigPool >= 1000000) ? FrameRenderer.FormatLargeNumber(this.bigPool) : FrameRenderer.FormatThousands(this.bigPool);
		TextTheme.Preset11.DrawTextBlock(canvas, s, num, num2 + 40 + 2, 2);
		int num3 = this.PositionX + this.panelWidth / 4 * 3 + 15;
		this.sideSheet.DrawTop(2, num3, num2, 0, 3, canvas);
		FrameRenderer.DrawPortrait(canvas, num3 - 30, num2 + 40, 60, 15, 1, 4);
		s = ((this.smallPool >= 1000000) ? FrameRenderer.FormatLargeNumber(this.smallPool) : FrameRenderer.FormatThousands(this.smallPool));
		TextTheme.Preset11.DrawTextBlock(canvas, s, num3, num2 + 40 + 2, 2);
		// The stake block starts 2 px right of the panel centre, 150 px down; labels are drawn at
		// num4 and values at num4 + 2.
		int num4 = InputRouter.ViewportWidth + 2;
		num2 = this.PositionY + 150;
		TextTheme.Preset16.DrawTextBlock(canvas, Strings.YourBetTitle, num4, num2, 1);
		TextTheme.Preset12.DrawTextBlock(canvas, FrameRenderer.FormatThousands(this.myBet), num4 + 2, num2, 0);
		TextTheme.Preset16.DrawTextBlock(canvas, Strings.YourBetLabel, num4, num2 + 15, 1);
		// Choice -1 shows "...", 0 the small label and any other value the big label, matching the
		// side codes sent by OnItemChanged.
		if (this.myChoice == -1) {
			TextTheme.Preset12.DrawTextBlock(canvas, "...", num4 + 2, num2 + 15, 0);
		} else if (this.myChoice == 0) {
			TextTheme.Preset12.DrawTextBlock(canvas, Strings.SmallBetLabel, num4 + 2, num2 + 15, 0);
		} else {
			TextTheme.Preset12.DrawTextBlock(canvas, Strings.BigBetLabel, num4 + 2, num2 + 15, 0);
		}
		num4 = InputRouter.ViewportWidth;
		num2 = this.PositionY + 60;
		// During the reveal the real dice are drawn (face minus one) and the result side is
		// highlighted. In every other phase the shuffled shownFace values and the alternating
		// highlightedSide are drawn instead.
		if (this.roundPhase == 4) {
			num2 = this.PositionY + 100;
			// The three dice sit around (centre, PositionY + 100) at offsets (-18, -5), (+20, +5)
			// and (-5, +20).
			this.diceSheet.DrawTop(this.die1 - 1, num4 - 18, num2 - 5, 0, 3, canvas);
			this.diceSheet.DrawTop(this.die2 - 1, num4 + 20, num2 + 5, 0, 3, canvas);
			this.diceSheet.DrawTop(this.die3 - 1, num4 - 5, num2 + 20, 0, 3, canvas);
			// Result 1 highlights the left plate with tile 1 and result 0 the right plate with
			// tile 3; -1 or any other value highlights nothing.
			if (this.result != -1) {
				num2 = this.PositionY + 60;
				if (this.result == 1) {
					this.sideSheet.DrawTop(1, num, num2, 0, 3, canvas);
				} else if (this.result == 0) {
					this.sideSheet.DrawTop(3, num3, num2, 0, 3, canvas);
				}
			}
		} else if (this.roundPhase != 4) {
			num2 = this.PositionY + 100;
			this.diceSheet.DrawTop(this.shownFace1, num4 - 18, num2 - 5, 0, 3, canvas);
			this.diceSheet.DrawTop(this.shownFace2, num4 + 20, num2 + 5, 0, 3, canvas);
			this.diceSheet.DrawTop(this.shownFace3, num4 - 5, num2 + 20, 0, 3, canvas);
			if (this.highlightedSide != -1) {
				num2 = this.PositionY + 60;
				if (this.highlightedSide == 1) {
					this.sideSheet.DrawTop(1, num, num2, 0, 3, canvas);
				} else if (this.highlightedSide == 0) {
					this.sideSheet.DrawTop(3, num3, num2, 0, 3, canvas);
				}
			}
		}
		// Controls are drawn after the board, in ControlList2 order, each at its own X and Y;
		// overlays come last so they sit on top.
		for (int i = 0; i < this.ControlList2.CountNullSafe(); i++) {
			Unit control = (Unit)this.ControlList2.LookupAt(i);
			control.Render(canvas, control.X, control.Y);
		}
		this.DrawOverlays(canvas, 0);
	}
	/// <summary>
	/// Passes a BossAttack built with the fixed value 0 to BetServer.AddEndNode.
	/// </summary>
	public void SubmitSmallBetB(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AddEndNode(item);
	}
	/// <summary>
	/// Restarts in phase 1, tick 1. Stores die1 and die2 unchanged and die3 minus one.
	/// </summary>
	public void SetDiceStateG(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 0;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Restarts at phase 0, tick 0. Stores die2 unchanged and the others minus one.
	/// </summary>
	public void SetDiceStateH(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Restarts at phase 0, tick 0. Stores all three faces unchanged, without the minus-one shift.
	/// </summary>
	public void SetDiceStateI(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 0;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Value 0, passed to BetServer.AddTrailing.
	/// </summary>
	public void SubmitSmallBetC(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AddTrailing(item);
	}
	/// <summary>
	/// Restarts in phase 1, tick 0. Stores die2 unchanged and the others minus one.
	/// </summary>
	public void SetDiceStateJ(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotJ(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotK(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotL(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Value 1, passed to BetServer.IncludeItem.
	/// </summary>
	public void SubmitBigBetC(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.IncludeItem(item);
	}
	/// <summary>
	/// Same as SubmitBigBetC: value 1, passed to BetServer.IncludeItem.
	/// </summary>
	public void SubmitBigBetD(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.IncludeItem(item);
	}
	/// <summary>
	/// Restarts at phase 0, tick 1. Stores die1 minus one and the other two unchanged.
	/// </summary>
	public void SetDiceStateK(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Value 0, passed to BetServer.AddEndNode.
	/// </summary>
	public void SubmitSmallBetD(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AddEndNode(item);
	}
	/// <summary>
	/// Value 1, passed to BetServer.SuffixItem.
	/// </summary>
	public void SubmitBigBetE(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.SuffixItem(item);
	}
	/// <summary>
	/// Restarts in phase 1, tick 0. Stores die2 unchanged and the others minus one.
	/// </summary>
	public void SetDiceStateL(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Value 1, passed to BetServer.PutItem.
	/// </summary>
	public void SubmitBigBetF(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.PutItem(item);
	}
	/// <summary>
	/// Value 0, passed to BetServer.IncludeItem.
	/// </summary>
	public void SubmitSmallBetE(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.IncludeItem(item);
	}
	/// <summary>
	/// Restarts in phase 1, tick 0. Stores die1 minus one and the others unchanged.
	/// </summary>
	public void SetDiceStateM(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotH(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotI(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotM(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Value 0, passed to BetServer.AppendItem.
	/// </summary>
	public void SubmitSmallBetF(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AppendItem(item);
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotN(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Value 1, passed to BetServer.AppendValue.
	/// </summary>
	public void SubmitBigBetG(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.AppendValue(item);
	}
	/// <summary>
	/// Value 0, passed to BetServer.PutItem.
	/// </summary>
	public void SubmitSmallBetG(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.PutItem(item);
	}
	/// <summary>
	/// Value 0, passed to BetServer.AddEntry.
	/// </summary>
	public void SubmitSmallBetH(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AddEntry(item);
	}
	/// <summary>
	/// Lets each control handle input, in list order, before the base screen updates; a null list
	/// skips that step.
	/// </summary>
	public override void UpdateSlots() {
		if (this.ControlList2 != null) {
			for (int i = 0; i < this.ControlList2.CountNullSafe(); i++) {
				((Unit)this.ControlList2.LookupAt(i)).HandleInput();
			}
		}
		base.UpdateSlots();
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotJ(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Value 1, passed to BetServer.StackItem.
	/// </summary>
	public void SubmitBigBetH(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.StackItem(item);
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotK(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotL(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Restarts in phase 1, tick 0; all three faces are stored minus one.
	/// </summary>
	public void SetDiceStateN(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Value 0, passed to BetServer.StackItem.
	/// </summary>
	public void SubmitSmallBetI(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.StackItem(item);
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotO(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Value 1, passed to BetServer.PutItem.
	/// </summary>
	public void SubmitBigBetI(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.PutItem(item);
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotP(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Restarts at phase 0, tick 0. Stores all three faces unchanged.
	/// </summary>
	public void SetDiceStateO(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 0;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// The sibling AdvanceRoundState uses for the win and loss effects. It builds the BossAttack
	/// with value 0 and passes it to BetServer.PushBack.
	/// </summary>
	public void SubmitSmallBetJ(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.PushBack(item);
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotQ(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotR(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotM(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotS(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Value 1, passed to BetServer.AddLast.
	/// </summary>
	public void SubmitBigBetJ(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.AddLast(item);
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotT(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotN(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotO(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotU(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotP(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Passes the value 1, as the SubmitBigBet methods do, and hands the item to
	/// BetServer.AddEntry.
	/// </summary>
	public void SubmitSmallBetK(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.AddEntry(item);
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotQ(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Restarts in phase 1, tick 0. Stores die2 minus one and the others unchanged.
	/// </summary>
	public void SetDiceStateP(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 0;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Restarts in phase 1, tick 0. Stores die3 unchanged and the others minus one.
	/// </summary>
	public void SetDiceStateQ(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotV(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Restarts at phase 0, tick 1. Stores die2 unchanged and the others minus one.
	/// </summary>
	public void SetDiceStateR(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Restarts at phase 0, tick 1. Stores die3 unchanged and the others minus one.
	/// </summary>
	public void SetDiceStateS(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Restarts in phase 1, tick 1. Stores die1 minus one and the others unchanged.
	/// </summary>
	public void SetDiceStateT(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Pool totals only.
	/// </summary>
	public void SetPoolSnapshotR(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// One shuffle step. The highlight goes -1 to 0, 0 to 1 and 1 to 0, so repeated calls alternate
	/// sides; phase 3 of AdvanceRoundState relies on this to land on the result. It then plays
	/// sound 51 and draws three new random faces.
	/// </summary>
	private void RollDiceFaces() {
		this.highlightedSide++;
		if (this.highlightedSide > 1) {
			this.highlightedSide = 0;
		}
		AudioManager.PlayEffectSlotShifted(51, AudioManager.MusicVolume);
		this.shownFace1 = TrigLookup.RandomWithSign(6);
		this.shownFace2 = TrigLookup.RandomWithSign(6);
		this.shownFace3 = TrigLookup.RandomWithSign(6);
	}
	/// <summary>
	/// Restarts in phase 1, tick 0; all three faces are stored minus one.
	/// </summary>
	public void SetDiceStateU(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 0;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotW(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Restarts in phase 1, tick 1. Stores die3 unchanged and the others minus one.
	/// </summary>
	public void SetDiceStateV(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 0;
	}
	/// <summary>
	/// Restarts in phase 1, tick 1; all three faces are stored minus one.
	/// </summary>
	public void SetDiceStateW(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 1;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 1;
		this.shownFace3 = this.die3 - 1;
	}
	/// <summary>
	/// Routes a Unit's command id. The top buttons open side menus, side entries open an input
	/// dialog or an amount list, and confirms or amounts send a bet. The index argument is not
	/// read.
	/// </summary>
	public override void OnItemChanged(int command, int index) {
		// Ids up to 12 come from the buttons, the close control and the custom side entries.
		// Higher ids come from the confirm units, the quick side entries and the fixed amounts.
		if (command <= 12) {
			switch (command) {
			// Close: if a screen lies underneath, it is put back to idle with its own next state;
			// otherwise the main game screen goes idle.
			case -1:
				if (this.nextState != null) {
					this.nextState.EnterIdleFromState(this.nextState.nextState);
					return;
				}
				GameClient.MainGameScreen.StartIdle();
				return;
			case 0:
				break;
			// Offers the two custom side entries (11, 12) in a standard menu.
			case 1: {
				ObjectList options = new ObjectList();
				options.PushBack(this.customBigOption);
				options.PushBack(this.customSmallOption);
				GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, Strings.BetOnLabel);
				return;
			}
			// Offers the two quick side entries (21, 22).
			case 2: {
				ObjectList options2 = new ObjectList();
				options2.PushBack(this.quickBigOption);
				options2.PushBack(this.quickSmallOption);
				GameClient.DefaultMessageBox.OpenStandardMenu(options2, 2, Strings.QuickBetOnLabel);
				return;
			}
			// Ids 3 to 10 have no action.
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
				return;
			// Opens the amount dialog with customBigConfirm as its confirm unit. The dialog is
			// stored in InputProvider because case 111 reads its text.
			case 11:
				this.InputProvider = GameClient.CreateListItemAlt(Strings.EnterBetPrompt, this.customBigConfirm, true, Strings.BetOnLabel + " " + Strings.BigBetLabel);
				GameClient.PendingDialog = this.InputProvider;
				return;
			case 12:
				this.InputProvider = GameClient.CreateListItemAlt(Strings.EnterBetPrompt, this.customSmallConfirm, true, Strings.BetOnLabel + " " + Strings.SmallBetLabel);
				GameClient.PendingDialog = this.InputProvider;
				return;
			default:
				return;
			}
		} else {
			switch (command) {
			// Non-numeric or overflowing text makes int.Parse throw, and the catch turns it into
			// 0; negatives are also clamped to 0. Both then fail the check below.
			case 111: {
				int amount = 0;
				try {
					amount = int.Parse(this.InputProvider.InputField.GetText());
					if (amount < 0) {
						amount = 0;
					}
				} catch (Exception) {
					amount = 0;
				}
				// The overlay is cleared before validation, so the dialog closes whether or not
				// the amount is accepted.
				GameClient.ClearOverlayState();
				// Accepts a positive multiple of 1000 up to 500000. For example, 25000 is sent;
				// 999 fails because 999 / 1000 is 0; 1500 fails the remainder test; 501000 fails
				// the cap.
				if (amount / 1000 > 0 && amount % 1000 == 0 && amount <= 500000) {
					// The fourth argument is 1 for the big confirm and 0 for the small one. The
					// fifth is 0 for a typed amount and 1 for every fixed amount below.
					GameActionSender.GetInstance().SendDiceGame(0, 1, amount, 1, 0);
					return;
				}
				GameClient.ShowMessage(Strings.InvalidBetMessage);
				return;
			}
			// Same parsing and checks as case 111, but sends side 0.
			case 121: {
				int amount2 = 0;
				try {
					amount2 = int.Parse(this.InputProvider.InputField.GetText());
					if (amount2 < 0) {
						amount2 = 0;
					}
				} catch (Exception) {
					amount2 = 0;
				}
				GameClient.ClearOverlayState();
				if (amount2 / 1000 > 0 && amount2 % 1000 == 0 && amount2 <= 500000) {
					GameActionSender.GetInstance().SendDiceGame(0, 1, amount2, 0, 0);
					return;
				}
				GameClient.ShowMessage(Strings.InvalidBetMessage);
				return;
			}
			default:
				// The nested switch covers the quick side entries and the fixed amounts, ids 21 to
				// 47.
				switch (command) {
				// Lists the seven fixed amounts for side 1 (ids 31 to 37).
				case 21: {
					ObjectList options3 = new ObjectList();
					options3.PushBack(this.quickBig1M);
					options3.PushBack(this.quickBig2M);
					options3.PushBack(this.quickBig3M);
					options3.PushBack(this.quickBig4M);
					options3.PushBack(this.quickBig5M);
					options3.PushBack(this.quickBig10M);
					options3.PushBack(this.quickBig20M);
					GameClient.DefaultMessageBox.OpenStandardMenu(options3, 2, Strings.QuickBetOnLabel + " " + Strings.BigBetLabel);
					return;
				}
				// Lists the seven fixed amounts for side 0 (ids 41 to 47).
				case 22: {
					ObjectList options4 = new ObjectList();
					options4.PushBack(this.quickSmall1M);
					options4.PushBack(this.quickSmall2M);
					options4.PushBack(this.quickSmall3M);
					options4.PushBack(this.quickSmall4M);
					options4.PushBack(this.quickSmall5M);
					options4.PushBack(this.quickSmall10M);
					options4.PushBack(this.quickSmall20M);
					GameClient.DefaultMessageBox.OpenStandardMenu(options4, 2, Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel);
					return;
				}
				// Ids 23 to 30 have no action.
				case 23:
				case 24:
				case 25:
				case 26:
				case 27:
				case 28:
				case 29:
				case 30:
					return;
				// Fixed amounts are sent at once without a dialog. The 500000 cap belongs only to
				// the typed path, so 1,000,000 to 20,000,000 go out unchecked.
				case 31:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 1000000, 1, 1);
					return;
				case 32:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 2000000, 1, 1);
					return;
				case 33:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 3000000, 1, 1);
					return;
				case 34:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 4000000, 1, 1);
					return;
				case 35:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 5000000, 1, 1);
					return;
				case 36:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 10000000, 1, 1);
					return;
				case 37:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 20000000, 1, 1);
					return;
				// Ids 38 to 40 have no action.
				case 38:
				case 39:
				case 40:
					return;
				// Same fixed amounts, sent for side 0.
				case 41:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 1000000, 0, 1);
					return;
				case 42:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 2000000, 0, 1);
					return;
				case 43:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 3000000, 0, 1);
					return;
				case 44:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 4000000, 0, 1);
					return;
				case 45:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 5000000, 0, 1);
					return;
				case 46:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 10000000, 0, 1);
					return;
				case 47:
					GameActionSender.GetInstance().SendDiceGame(0, 1, 20000000, 0, 1);
					return;
				default:
					return;
				}
			}
		}
	}
	public void SetDiceStateX(sbyte result, sbyte die1, sbyte die2, sbyte die3, bool startRoll) {
		this.result = result;
		this.die1 = die1;
		this.die2 = die2;
		this.die3 = die3;
		this.IsRoundOpen = startRoll;
		if (startRoll) {
			this.roundPhase = 0;
			this.phaseTicks = 1;
		}
		this.shownFace1 = this.die1 - 1;
		this.shownFace2 = this.die2 - 0;
		this.shownFace3 = this.die3 - 0;
	}
	public void SetBetSnapshotX(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	public void SetBetSnapshotY(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	public void SetPoolSnapshotS(int bigPoolTotal, int smallPoolTotal) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
	}
	/// <summary>
	/// Runs the countdown and the periodic requests from GameClient.LastServerTime on each call,
	/// after the base screen's own Initialize.
	/// </summary>
	public override void Initialize() {
		base.Initialize();
		// At most one step per call. If 3500 ms have passed, the countdown drops by 1, not 3, and
		// the step time jumps to now; at 0 it stops decrementing.
		if (GameClient.LastServerTime - this.lastCountdownTick >= 1000L && this.countdownSeconds > 0) {
			this.lastCountdownTick = GameClient.LastServerTime;
			this.countdownSeconds -= 1;
			if (this.countdownSeconds == 0) {
				this.countdownFinished = true;
			}
		}
		// Sends SendDiceGame(0, 2) once, 3000 ms after the step that reached zero; clearing the
		// flag keeps it from repeating.
		if (this.countdownFinished && GameClient.LastServerTime - this.lastCountdownTick >= 3000L) {
			GameActionSender.GetInstance().SendDiceGame(0, 2);
			this.countdownFinished = false;
		}
		// Sends SendDiceGame(0, 3) every 5000 ms, independent of the countdown.
		if (GameClient.LastServerTime - this.lastPollTime >= 5000L) {
			this.lastPollTime = GameClient.LastServerTime;
			GameActionSender.GetInstance().SendDiceGame(0, 3);
		}
	}
	public void SetBetSnapshotZ(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	public void SetBetSnapshotAA(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	public void SetBetSnapshotAB(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	public void SetBetSnapshotAC(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Drawn centred in the title plate.
	/// </summary>
	public string TitleText = "";
	/// <summary>
	/// The constructor overwrites these initial pool, stake, choice and countdown values.
	/// </summary>
	private int bigPool = 1600000;
	private int smallPool = 160000;
	private int myBet = 600000;
	/// <summary>
	/// Seconds shown at the top; Initialize lowers it by one per elapsed second.
	/// </summary>
	private short countdownSeconds = 60;
	/// <summary>
	/// -1 means no bet; 0 and any other value are read as the small and big sides.
	/// </summary>
	private sbyte myChoice = -1;
	/// <summary>
	/// The side Render2 highlights in phase 4 and phase 3 must land on: 1 for left, 0 for right. It
	/// stays 1, with dice 1, 2 and 3, until a SetDiceState call.
	/// </summary>
	private sbyte result = 1;
	private sbyte die1 = 1;
	private sbyte die2 = 2;
	private sbyte die3 = 3;
	/// <summary>
	/// -1 means no highlight; RollDiceFaces alternates it between 0 and 1 and phase 4 resets it to
	/// -1.
	/// </summary>
	private int highlightedSide = -1;
	/// <summary>
	/// Both initial values are overwritten by random faces in the constructor.
	/// </summary>
	private int shownFace2 = 1;
	private int shownFace3 = 2;
	/// <summary>
	/// Sets the title, pools, stake, choice and countdown, centres the panel, builds every command
	/// unit and the two tile sheets, and seeds the timers and shown faces.
	/// </summary>
	public SicBoPanel(string title, int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice, short countdown) {
		this.TitleText = title;
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
		this.countdownSeconds = countdown;
		this.panelWidth = 260;
		this.panelHeight = 215;
		// With the 260x215 panel, PositionX = ViewportWidth - 130 and PositionY = ViewportHeight -
		// 107, since 215 / 2 is 107.
		this.PositionX = InputRouter.ViewportWidth - this.panelWidth / 2;
		this.PositionY = InputRouter.ViewportHeight - this.panelHeight / 2;
		// The id given to each Unit here matches a case in OnItemChanged.
		this.TextLabel = new Unit(Strings.CloseButtonText, -1, this);
		this.customBetButton = new Unit(Strings.BetOnLabel, 1, this);
		this.quickBetButton = new Unit(Strings.QuickBetOnLabel, 2, this);
		// The two buttons sit at the quarter and three-quarter points of the panel width,
		// PositionX + 65 and PositionX + 195, 190 px down.
		this.customBetButton.Place(this.PositionX + this.panelWidth / 4, this.PositionY + 190, null, Strings.BetOnLabel);
		this.quickBetButton.Place(this.PositionX + this.panelWidth / 4 * 3, this.PositionY + 190, null, Strings.QuickBetOnLabel);
		// The list order is both the draw order in Render2 and the input order in UpdateSlots.
		this.ControlList2 = new ObjectList();
		this.ControlList2.PushBack(this.customBetButton);
		this.ControlList2.PushBack(this.quickBetButton);
		this.ControlList2.PushBack(this.TextLabel);
		// In touch mode the close control sits just right of the title plate's centre plus 60, 18
		// px down; otherwise it becomes RightOrnament and is not placed.
		if (GameClient.IsTouchMode) {
			this.TextLabel.Place(this.PositionX + this.panelWidth / 2 + 60, this.PositionY + 10 + 8, TextStyle.SheetA, "");
		} else {
			this.RightOrnament = this.TextLabel;
		}
		// The tile counts 4 and 6 set how each image is split; Render2 uses side tiles 0 to 3 and
		// dice tiles by face minus one.
		this.sideSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/taixiu.png"), 4);
		this.diceSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/xucxac.png"), 6);
		this.customBigOption = new Unit(Strings.BetOnLabel + " " + Strings.BigBetLabel, 11, this);
		this.customSmallOption = new Unit(Strings.BetOnLabel + " " + Strings.SmallBetLabel, 12, this);
		this.customBigConfirm = new Unit(Strings.BetOnLabel, 111, this);
		this.customSmallConfirm = new Unit(Strings.BetOnLabel, 121, this);
		this.quickBigOption = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel, 21, this);
		this.quickBig1M = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel + " 1M", 31, this);
		this.quickBig2M = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel + " 2M", 32, this);
		this.quickBig3M = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel + " 3M", 33, this);
		this.quickBig4M = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel + " 4M", 34, this);
		this.quickBig5M = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel + " 5M", 35, this);
		this.quickBig10M = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel + " 10M", 36, this);
		this.quickBig20M = new Unit(Strings.QuickBetOnLabel + " " + Strings.BigBetLabel + " 20M", 37, this);
		this.quickSmallOption = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel, 22, this);
		this.quickSmall1M = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel + " 1M", 41, this);
		this.quickSmall2M = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel + " 2M", 42, this);
		this.quickSmall3M = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel + " 3M", 43, this);
		this.quickSmall4M = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel + " 4M", 44, this);
		this.quickSmall5M = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel + " 5M", 45, this);
		this.quickSmall10M = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel + " 10M", 46, this);
		this.quickSmall20M = new Unit(Strings.QuickBetOnLabel + " " + Strings.SmallBetLabel + " 20M", 47, this);
		// Both timers start from the current Unix time in milliseconds; Initialize measures
		// elapsed time from them against GameClient.LastServerTime.
		this.lastCountdownTick = RuntimeUtils.UnixTimeMilliseconds();
		this.lastPollTime = RuntimeUtils.UnixTimeMilliseconds();
		// Starts with random faces, no highlight and phase 0, so nothing animates until a
		// SetDiceState call sets phase 1.
		this.shownFace1 = TrigLookup.RandomWithSign(6);
		this.shownFace2 = TrigLookup.RandomWithSign(6);
		this.shownFace3 = TrigLookup.RandomWithSign(6);
		this.highlightedSide = -1;
		this.roundPhase = 0;
	}
	/// <summary>
	/// Value 1, passed to BetServer.AppendItem.
	/// </summary>
	public void SubmitBigBetK(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.AppendItem(item);
	}
	/// <summary>
	/// Value 0, passed to BetServer.AddTrailing.
	/// </summary>
	public void SubmitSmallBetL(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AddTrailing(item);
	}
	/// <summary>
	/// Value 0, passed to BetServer.AppendValue.
	/// </summary>
	public void SubmitSmallBetM(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		BetServer.AppendValue(item);
	}
	/// <summary>
	/// Same full overwrite as SetBetSnapshotA.
	/// </summary>
	public void SetBetSnapshotAD(int bigPoolTotal, int smallPoolTotal, int myBet, sbyte myChoice) {
		this.bigPool = bigPoolTotal;
		this.smallPool = smallPoolTotal;
		this.myBet = myBet;
		this.myChoice = myChoice;
	}
	/// <summary>
	/// Value 1, passed to BetServer.AddLast.
	/// </summary>
	public void SubmitBigBetL(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack item = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 1, null);
		BetServer.AddLast(item);
	}
}
