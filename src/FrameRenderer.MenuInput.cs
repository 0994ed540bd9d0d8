public partial class FrameRenderer {

	/// <summary>
	/// Replaces both sprite arrays with eight images each, built by appending the index 0 to 7 to
	/// two different path prefixes.
	/// </summary>
	public void LoadImages2() {
		AltSpriteSet01 = new LoadedImage[8];
		for (int i = 0; i < AltSpriteSet01.Length; i++) {
			AltSpriteSet01[i] = LoadedImage.LoadImageFromText("/interface/papern" + i.ToString() + ".png");
		}
		AltSpriteSet02 = new LoadedImage[8];
		for (int i = 0; i < AltSpriteSet02.Length; i++) {
			AltSpriteSet02[i] = LoadedImage.LoadImageFromText("/interface/law" + i.ToString() + ".png");
		}
	}

	/// <summary>
	/// Only the first held key among 5, 12 and 13 is checked. If its control is null, nothing
	/// happens and the later keys are not tried.
	/// </summary>
	public virtual void HandleInput() {
		if (GameClient.KeyDownBuffer[5]) {
			if (BottomOrnament != null) {
				// Clearing both the pressed and down state before engaging stops the same hold
				// from triggering the control again on the next call.
				GameClient.ClearKeyPressed(5);
				GameClient.ClearKeyDown(5);
				BottomOrnament.Engage();
				return;
			}
		}
		else if (GameClient.KeyDownBuffer[12]) {
			if (LeftOrnament != null) {
				GameClient.ClearKeyPressed(12);
				GameClient.ClearKeyDown(12);
				LeftOrnament.Engage();
				return;
			}
		}
		else if (GameClient.KeyDownBuffer[13]) {
			if (RightOrnament != null) {
				GameClient.ClearKeyPressed(13);
				GameClient.ClearKeyDown(13);
				RightOrnament.Engage();
			}
		}
	}

	public static void DrawDoubleTile(CustomGuiRenderer canvas, string text, int x, int y, int anchor, sbyte shadowStyle, sbyte style) {
		// The shadow style is drawn first, one pixel right and down, so the main style is painted
		// over it.
		ToTile(shadowStyle).DrawTextBlock(canvas, text, x + 1, y + 1, anchor);
		ToTile(style).DrawTextBlock(canvas, text, x, y, anchor);
	}

	public static void DrawProgressBar(CustomGuiRenderer canvas, int x, int y, int width, int height) {
		// Widths below 76 are raised to 76, the narrowest size the sprite pieces can form.
		if (width < 76) {
			width = 76;
		}
		int leftWidth;
		if (height > 36) {
			// The sprite is loaded on first use and kept in a static field for later calls.
			if (GameScreen3.ButtonSprite == null) {
				GameScreen3.ButtonSprite = ContentLoader.LoadImage("/infonew.png");
			}
			// At the minimum width, two 38-wide slices taken from source x 0 and 54 are joined
			// into one 76-wide, 45-tall piece.
			if (width == 76) {
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 0, 38, 45, 0, x, y, 0);
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 54, 0, 38, 45, 0, x + 38, y, 0);
				return;
			}
			// The right 74 pixels sit at the right edge and the left piece fills from x, capped at
			// 74. For example, width 100 puts the right piece at x+26 and draws a 26-wide left
			// piece.
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 18, 0, 74, 36, 0, x + width - 74, y, 0);
			leftWidth = width - 74;
			if (leftWidth > 74) {
				leftWidth = 74;
			}
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 0, leftWidth, 36, 0, x, y, 0);
			return;
		}
		if (width == 76) {
			// At exactly 76 the backdrop is drawn whole.
			canvas.DrawSpriteScaled(Backdrop, x, y, 0);
			return;
		}
		// Uses the same two-piece layout as the tall case, but takes the right piece from source x
		// 2.
		canvas.DrawHolderScaled(Backdrop, 2, 0, 74, 36, 0, x + width - 74, y, 0);
		int restWidth = width - 74;
		if (restWidth > 74) {
			restWidth = 74;
		}
		canvas.DrawHolderScaled(Backdrop, 0, 0, restWidth, 36, 0, x, y, 0);
	}

	public static string FormatLargeNumber(long value) {
		// The digit after the comma is truncated, not rounded, so 1,290,000,000 gives "1,2B" and
		// 2,500,000 gives "2,5M". Exactly 1,000,000 and negative values fall through to
		// FormatThousands.
		if (value >= 1000000000L) {
			return (value / 1000000000L).ToString() + "," + (value % 1000000000L / 100000000L).ToString() + "B";
		}
		if (value > 1000000L) {
			return (value / 1000000L).ToString() + "," + (value % 1000000L / 100000L).ToString() + "M";
		}
		return FormatThousands(value);
	}

	public static void DrawFrame(CustomGuiRenderer canvas, int x, int y, int width, int height) {
		// Draws the main rectangle, then one-pixel strips outside each side. Each strip is inset
		// by one at both ends, so the corner pixels are left out.
		canvas.SetColorFromInt(ColorIndices[2][1]);
		canvas.DrawRect(x, y, width, height);
		canvas.DrawRect(x - 1, y + 1, 1, height - 2);
		canvas.DrawRect(x + 1, y - 1, width - 2, 1);
		canvas.DrawRect(x + width - 1 + 1, y + 1, 1, height - 2);
		canvas.DrawRect(x + 1, y + height, width - 2, 1);
	}

	public virtual void Refresh() {
	}

	/// <summary>
	/// Reacts to key presses rather than held keys. When soft keys are on, 12 and 13 also trigger
	/// the controls bound to 40 and 41, and in those branches the states cleared are those of 40
	/// and 41.
	/// </summary>
	public virtual void HandleMenuInput2() {
		if (GameClient.IsKeyPressed(5)) {
			if (AttackButton != null) {
				GameClient.ClearKeyPressed(5);
				GameClient.ClearKeyDown(5);
				AttackButton.Engage();
				return;
			}
		}
		else if (GameClient.IsKeyPressed(40) || GameClient.UseSoftKeys && GameClient.IsKeyPressed(12)) {
			if (CancelCommand != null) {
				GameClient.ClearKeyPressed(40);
				GameClient.ClearKeyDown(40);
				CancelCommand.Engage();
				return;
			}
		}
		else if (GameClient.IsKeyPressed(41) || GameClient.UseSoftKeys && GameClient.IsKeyPressed(13)) {
			if (DownButton != null) {
				GameClient.ClearKeyPressed(41);
				GameClient.ClearKeyDown(41);
				DownButton.Engage();
			}
		}
	}

	/// <summary>
	/// Maps codes 0 to 7 to themes, and any other code falls back to Flat, the same as 0.
	/// </summary>
	public static TextTheme GetTileKind(int kind) {
		TextTheme result;
		switch (kind) {
		case 0:
			result = TextTheme.Flat;
			break;
		case 4:
			result = TextTheme.Raised;
			break;
		case 5:
			result = TextTheme.Style5;
			break;
		case 2:
			result = TextTheme.Double;
			break;
		case 3:
			result = TextTheme.Style3;
			break;
		case 1:
			result = TextTheme.Single;
			break;
		case 6:
			result = TextTheme.Dotted;
			break;
		case 7:
			result = TextTheme.IconRenderer;
			break;
		default:
			result = TextTheme.Flat;
			break;
		}
		return result;
	}
}
