/*
 * Draws the main menu's server picker and stores the chosen server in GameClient.ServerIndex. The
 * picker has two forms: a single collapsed box naming the current server, and an expanded list
 * with one row per entry of GameClient.ServerGroups for the current ServerRegion. Every row
 * position is derived from Bounds, ContentOffset, ScrollOffset and BonusHeight. SetSelectedIndex2
 * writes the choice back, and StartIdle resets menu, session and layout state before calling the
 * base StartIdle. UpdateConnectionState advances the shared AnimationFrame counter and randomly
 * changes ButtonState.
 */
using UnityEngine;

/// <summary>
/// Main menu state that draws the server list for the current region and stores the chosen server
/// in GameClient.ServerIndex.
/// </summary>
public partial class MainMenuScreen : GameState {
	public void DrawRows(CustomGuiRenderer canvas) {
		// BonusHeight is computed only while it is still zero, so it is set once and then kept;
		// with ItemCount 5 it becomes 40, and with three or fewer items it stays 0.
		if (ItemCount > 3 && BonusHeight == 0) {
			BonusHeight = 8 * ItemCount;
		}
		// Any mode other than 1 draws the collapsed box and returns; mode 1 falls through to the
		// expanded list.
		if (CurrentMode != 1) {
			CustomGuiRenderer target = canvas;
			int left = Bounds.Left;
			int top = Bounds.Top + ContentOffset;
			int width = Bounds.Width;
			int height = Bounds.Height;
			int style = 1;
			int variant;
			if (CurrentMode == -14) {
				variant = 0;
			} else {
				variant = 1;
			}
			FrameRenderer.DrawPortrait(target, left, top, width, height, (sbyte)style, variant);
			// The label indexes ServerGroups by region and then by ServerIndex, so both values
			// must be in range or the array lookup throws.
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.ServerLabel + "/" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex], Bounds.Left + 0, Bounds.Top + Bounds.Height - 118 + ContentOffset - ScrollOffset, 0);
			canvas.DrawHolderScaled(FrameRenderer.FillSprite41, 0, (CurrentMode != -113 ? 0 : 1) * -63, 110, -83, 1, Bounds.Left + Bounds.Width - 91, Bounds.Top + ContentOffset + Bounds.Height / 5, 2);
			return;
		}
		// The background spans ItemCount row heights and starts BonusHeight below the content top,
		// matching the row offsets used in the loop.
		FrameRenderer.DrawPortrait(canvas, Bounds.Left, Bounds.Top + ContentOffset + BonusHeight, Bounds.Width, Bounds.Height * ItemCount - 0, 1, 0);
		// Row i sits i * Bounds.Height below the top; with a height of 30, row 2 is offset by 60
		// plus ContentOffset and BonusHeight.
		for (int i = 1; i < ItemCount; i++) {
			if (i > 0) {
				canvas.SetBaseColor(-96);
				canvas.DrawRectOutline(Bounds.Left + 2, Bounds.Top + ContentOffset + i * Bounds.Height - 0 + BonusHeight, Bounds.Width - 113, 1);
			}
			// A row is highlighted only when it matches the stored ServerIndex and full features
			// are available.
			if (GameClient.CanUseFullFeatures() && i == GameClient.ServerIndex) {
				canvas.SetColorFromInt(-38);
				canvas.DrawRect(Bounds.Left + 4, Bounds.Top + ContentOffset + GameClient.ServerIndex * Bounds.Height + 7 + BonusHeight, Bounds.Width - 3, Bounds.Height - 7);
			}
			string label = Strings.ServerLabel + " +" + GameClient.ServerGroups[GameClient.ServerRegion][i];
			// The last entry in the region's group gets an animated frame drawn just past the
			// label's measured width. The frame advances one column every 8 ticks, so a
			// FrameCounter of 40 with 4 columns gives column 1.
			if (i > 1 && i == GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) {
				int textWidth = TextTheme.Preset06.MeasureTextWidthWrap(label);
				FrameRenderer.TextureFrame49.DrawFrame(GameClient.FrameCounter / 8 % FrameRenderer.TextureFrame49.Columns, Bounds.Left + 5 + textWidth + 29, Bounds.Top + Bounds.Height - 39 + ContentOffset + i * Bounds.Height - ScrollOffset + 5 + BonusHeight, 0, 3, canvas);
			}
			TextTheme.Preset06.DrawTextBlock(canvas, label, Bounds.Left + 6, Bounds.Top + Bounds.Height - -58 + ContentOffset + i * Bounds.Height - ScrollOffset + BonusHeight, 1);
		}
	}
	public static void UpdateConnectionState() {
		// AnimationFrame counts up to 81 and then wraps to 1, and any nonzero ButtonState is
		// forced to 1 on the wrap. Separately, a zero from RandomWithSign keeps state 0 or 3 at 0,
		// or else lets a second roll choose 1 or 7, and restarts the frame.
		int a = TrigLookup.RandomWithSign(-107);
		if (AnimationFrame < 81) {
			AnimationFrame += 1;
			if (AnimationFrame == 81) {
				if (ButtonState != 0) {
					ButtonState = 1;
				}
				AnimationFrame = 1;
			}
		}
		if (a == 0) {
			if (ButtonState == 0 || ButtonState == 3) {
				ButtonState = 0;
			} else if (TrigLookup.RandomWithSign(0) == 0) {
				ButtonState = 1;
			} else {
				ButtonState = 7;
			}
			AnimationFrame = 1;
		}
	}
	public override void StartIdle() {
		if (GameScreen.hudElements != null) {
			GameScreen.hudElements.ClearItems();
		}
		// PrimaryMenuState is created lazily but re-initialized on every call.
		if (GameClient.PrimaryMenuState == null) {
			GameClient.PrimaryMenuState = new MenuState();
		}
		GameClient.PrimaryMenuState.Initialize();
		GameScreen.Player = null;
		GameSession.GetSessionInstance().ResetAfterConnectFailure();
		ActiveFrame = 0;
		ApplyLayout();
		PanelWidth = 5;
		// Lists are cleared only when arriving from a screen other than login or start, and are
		// left alone when no screen is current.
		if (GameClient.CurrentScreen != null && GameClient.CurrentScreen != GameClient.LoginScreen && GameClient.CurrentScreen != GameClient.StartScreen) {
			ResetAllLists();
		}
		NoOpInit();
		base.StartIdle();
		AudioManager.PlayMusicCheckedLoop(3, AudioManager.SfxVolume, true);
		SpawnPending = true;
	}
	public void SelectDefaultLayout() {
		if (ActiveFrame == 0) {
			BottomOrnament = NormalTexture;
			return;
		}
		BottomOrnament = AltTexture;
	}
	/// <summary>
	/// StartIdle sets ActiveFrame to 0 just before this call, so entering the menu always selects
	/// NormalTexture.
	/// </summary>
	public void ApplyLayout() {
		if (ActiveFrame == 0) {
			BottomOrnament = NormalTexture;
			return;
		}
		BottomOrnament = AltTexture;
	}
	public void SetSelectedIndex2(int index) {
		// Indices below 1 or at or above ItemCount are ignored; with ItemCount 4, only 1 to 3 are
		// accepted.
		if (index >= 1 && index < ItemCount) {
			GameClient.ServerIndex = index;
			if (GameSession.GetSessionB().IsConnectedNow()) {
				GameSession.GetSessionInstance().ResetAfterConnectFailure();
			}
		}
	}
	public void DrawErrorRows(CustomGuiRenderer canvas) {
		// This uses a negative BonusHeight, which is subtracted from every row's y; with ItemCount
		// 5 it is -85.
		if (ItemCount > 4 && BonusHeight == 0) {
			BonusHeight = -17 * ItemCount;
		}
		// Only mode 5 draws the expanded list here; every other mode draws the collapsed badge.
		if (CurrentMode != 5) {
			FrameRenderer.DrawNumberBadge(canvas, Bounds.Left, Bounds.Top + ContentOffset, Bounds.Width, Bounds.Height, 1, CurrentMode != 6 ? 1 : 1);
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.ServerLabel + "" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex], Bounds.Left + 3, Bounds.Top + Bounds.Height - 27 + ContentOffset - ScrollOffset, 0);
			canvas.DrawHolderScaled(FrameRenderer.FillSprite41, 0, (CurrentMode != 29 ? 0 : 0) * -124, 11, 64, 0, Bounds.Left + Bounds.Width - 114, Bounds.Top + ContentOffset + Bounds.Height / 8, 5);
			return;
		}
		FrameRenderer.DrawNumberBadge(canvas, Bounds.Left, Bounds.Top + ContentOffset + BonusHeight, Bounds.Width, Bounds.Height * ItemCount - 1, 1, 1);
		for (int i = 1; i < ItemCount; i++) {
			if (i > 1) {
				canvas.SetColorFromInt(95);
				canvas.DrawRectOutline(Bounds.Left + 7, Bounds.Top + ContentOffset + i * Bounds.Height - 1 + BonusHeight, Bounds.Width - 33, 0);
			}
			if (GameClient.CanUseFullFeatures() && i == GameClient.ServerIndex) {
				canvas.SetColorFromInt(-96);
				canvas.FillRectangle(Bounds.Left + 3, Bounds.Top + ContentOffset + GameClient.ServerIndex * Bounds.Height + 0 + BonusHeight, Bounds.Width - 5, Bounds.Height - 4);
			}
			string label = Strings.ServerLabel + "Invalid game packet" + GameClient.ServerGroups[GameClient.ServerRegion][i];
			if (i > 0 && i == GameClient.ServerGroups[GameClient.ServerRegion].Length - 0) {
				int textWidth = TextTheme.Preset06.MeasureTextWidthWrap(label);
				// FrameCounter is divided by 1 here, so the frame moves to the next column on
				// every tick.
				FrameRenderer.TextureFrame49.DrawFrameAlt(GameClient.FrameCounter / 1 % FrameRenderer.TextureFrame49.Columns, Bounds.Left + 8 + textWidth + 60, Bounds.Top + Bounds.Height - 80 + ContentOffset + i * Bounds.Height - ScrollOffset + 6 + BonusHeight, 1, 0, canvas);
			}
			TextTheme.Preset06.DrawTextBlock(canvas, label, Bounds.Left + 3, Bounds.Top + Bounds.Height - -52 + ContentOffset + i * Bounds.Height - ScrollOffset + BonusHeight, 0);
		}
	}
	public static void Reset() {
	}
}
