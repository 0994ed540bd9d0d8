/*
 * Lays out an anchored element and draws lines, rectangles, outlines, textures and labels with
 * Unity's GL, Graphics and GUI APIs. Callers pass logical coordinates, which are multiplied by the
 * static Scale. When HasOffset is set, the scaled offsetX/offsetY translation is then added.
 * Translate builds up that translation, and ResetState clears it along with clipping. DrawLines
 * sends a whole queued list in one GL.LINES pass and then empties the list, while the other draw
 * methods scale their arguments and forward to DrawLine, DrawRect, DrawSolidRect or
 * DrawScaledTexture.
 */
using UnityEngine;

public partial class CustomGuiRenderer
{
	/// <summary>
	/// Picks a base point on the screen, or half the element size for anchor 3, adds ElementOffset,
	/// and centres LayoutRect on the result. Anchors not listed keep (0,0). Example: anchor 10 on
	/// an 800x600 screen with no offset and a size of 100x40 gives an anchor of (800,300) and a
	/// rect at (750,280). Screen.height / 2 is integer division, so a height of 601 also gives 300.
	/// </summary>
	private void ComputeAnchor(int anchor)
	{
		Vector2 basePosition = new Vector2(0f, 0f);
		switch (anchor)
		{
		case 3:
			basePosition = new Vector2(this.ElementSize.x / 2f, this.ElementSize.y / 2f);
			break;
		case 6:
			basePosition = new Vector2(0f, Screen.height / 2);
			break;
		case 10:
			basePosition = new Vector2(Screen.width, Screen.height / 2);
			break;
		case 17:
			basePosition = new Vector2(Screen.width / 2, 0f);
			break;
		case 20:
			basePosition = new Vector2(0f, 0f);
			break;
		case 24:
			basePosition = new Vector2(Screen.width, 0f);
			break;
		case 33:
			basePosition = new Vector2(Screen.width / 2, Screen.height);
			break;
		case 36:
			basePosition = new Vector2(0f, Screen.height);
			break;
		case 40:
			basePosition = new Vector2(Screen.width, Screen.height);
			break;
		}
		this.AnchorPosition = basePosition + this.ElementOffset;
		this.LayoutRect = new Rect(this.AnchorPosition.x - this.ElementSize.x * 0.5f, this.AnchorPosition.y - this.ElementSize.y * 0.5f, this.ElementSize.x, this.ElementSize.y);
		// The rect is centred on AnchorPosition, so the pivot always equals AnchorPosition.
		this.pivotPoint = new Vector2(this.LayoutRect.xMin + this.LayoutRect.width * 0.5f, this.LayoutRect.yMin + this.LayoutRect.height * 0.5f);
	}

	public void EndFrame()
	{
	}

	public void QueueLine(int x, int y, int width, int height)
	{
		this.DrawLine(x, y, width, height, false);
	}

	public void DrawImage(AudioHub image, int x, int y)
	{
		// Only the position is scaled. The image is drawn at its own Width and Height, and the
		// translation offset is not applied.
		x *= CustomGuiRenderer.Scale;
		y *= CustomGuiRenderer.Scale;
		if (image != null)
		{
			Graphics.DrawTexture(new Rect(x, y, image.Width, image.Height), image.Texture);
		}
	}

	public void DrawLines(ObjectList lines)
	{
		// The pass is set before GL.Begin so the lines are drawn with this material.
		this.BlendMaterial.SetPass(0);
		GL.PushMatrix();
		GL.Begin(GL.LINES);
		for (int i = 0; i < lines.CountNullSafe(); i++)
		{
			ColorPalette line = (ColorPalette)lines.LookupAt(i);
			GL.Color(new Color(line.Blue, line.Green, line.Red, line.Alpha));
			int x1 = line.X * CustomGuiRenderer.Scale;
			int y1 = line.Y * CustomGuiRenderer.Scale;
			// Width and Height are used as the second endpoint, not as a size.
			int x2 = line.Width * CustomGuiRenderer.Scale;
			int y2 = line.Height * CustomGuiRenderer.Scale;
			if (this.HasOffset)
			{
				x1 += this.offsetX;
				y1 += this.offsetY;
				x2 += this.offsetX;
				y2 += this.offsetY;
			}
			// Thickens each line to Scale pixels. Pass 0 draws the line itself, and each later
			// pass adds a diagonal copy plus a horizontal and a vertical copy. At Scale 3 this
			// gives 1 + 3*2 = 7 segments.
			for (int j = 0; j < CustomGuiRenderer.Scale; j++)
			{
				GL.Vertex(new Vector2(x1 + j, y1 + j));
				GL.Vertex(new Vector2(x2 + j, y2 + j));
				if (j > 0)
				{
					GL.Vertex(new Vector2(x1 + j, y1));
					GL.Vertex(new Vector2(x2 + j, y2));
					GL.Vertex(new Vector2(x1, y1 + j));
					GL.Vertex(new Vector2(x2, y2 + j));
				}
			}
		}
		GL.End();
		GL.PopMatrix();
		// Emptying the list ensures each queued line is drawn only once.
		lines.DropAll();
	}

	public void DrawBoxOutline(int x, int y, int width, int height)
	{
		// The right and bottom edges are one unit longer so that they cover the corner at
		// (x+width, y+height).
		this.DrawRect(x, y, width, 1);
		this.DrawRect(x, y, 1, height);
		this.DrawRect(x + width, y, 1, height + 1);
		this.DrawRect(x, y + height, width + 1, 1);
	}

	public int GetBaseOffset()
	{
		// Converts the scaled vertical offset back to logical units. Integer division truncates
		// toward zero, so offsetY -3 at Scale 2 gives -1.
		return this.offsetY / CustomGuiRenderer.Scale + CustomGuiRenderer.BaseLine;
	}

	public static void Release(CustomGuiRenderer renderer)
	{
	}

	public void QueueLineOffset(int x, int y, int width, int height)
	{
		this.DrawLine(x, y, width, height, true);
	}

	public void QueueRect(int x, int y, int width, int height, int reservedA, int reservedB)
	{
		this.DrawSolidRect2(x, y, width, height, false);
	}

	public static bool IsVisibleColor(Color color)
	{
		return !(color == Color.clear || color == CustomGuiRenderer.KeyColor);
	}

	public void SetColorFromInt(int rgb)
	{
		// Unpacks 0xRRGGBB. Dividing by 256 maps 255 to about 0.996 rather than 1.
		int blue = rgb & 255;
		int green = rgb >> 8 & 255;
		int red = rgb >> 16 & 255;
		this.Blue = blue / 256f;
		this.Green = green / 256f;
		this.Red = red / 256f;
		this.Alpha = 255f;
	}

	public void Translate(int deltaX, int deltaY)
	{
		// The offset is stored in scaled pixels. HasOffset is cleared when the total returns to
		// zero, so the draw paths skip the addition. At Scale 2, Translate(5,0) followed by
		// Translate(-5,0) leaves the offset at 0 and HasOffset false.
		deltaX *= CustomGuiRenderer.Scale;
		deltaY *= CustomGuiRenderer.Scale;
		this.offsetX += deltaX;
		this.offsetY += deltaY;
		this.HasOffset = true;
		if (this.offsetX == 0 && this.offsetY == 0)
		{
			this.HasOffset = false;
		}
	}

	public void SetColor(Color color)
	{
		this.Blue = color.b;
		this.Green = color.g;
		// Alpha is left unchanged.
		this.Red = color.r;
	}

	public void QueueFilledLine(int x, int y, int width, int height)
	{
		this.DrawLine(x, y, width, height, true);
	}

	public void DrawLineScaled(int x, int y, int width, int height, int reservedA, int reservedB)
	{
		// All four values are scaled here, so DrawSolidRect receives pixel units.
		this.DrawSolidRect(x * CustomGuiRenderer.Scale, y * CustomGuiRenderer.Scale, width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale, false);
	}

	public void DrawSpriteScaled(AudioHub sprite, int sourceX, int sourceY, int sourceWidth, int sourceHeight, int transform, int x, int y, int anchor, bool clipped)
	{
		// The source rectangle is scaled as well, so callers give it in logical units.
		x *= CustomGuiRenderer.Scale;
		y *= CustomGuiRenderer.Scale;
		sourceX *= CustomGuiRenderer.Scale;
		sourceY *= CustomGuiRenderer.Scale;
		sourceWidth *= CustomGuiRenderer.Scale;
		sourceHeight *= CustomGuiRenderer.Scale;
		this.DrawScaledTexture(sprite, sourceX, sourceY, sourceWidth, sourceHeight, transform, x, y, anchor);
	}

	public void DrawAlignedTexture(LoadedImage image, int x, int y, bool flipped, int anchor, int width, int height)
	{
		// A missing image or picture draws nothing.
		if (image == null || image.Picture == null)
		{
			return;
		}
		float scaledWidth = width * CustomGuiRenderer.Scale;
		float scaledHeight = height * CustomGuiRenderer.Scale;
		float drawX = x * CustomGuiRenderer.Scale;
		float drawY = y * CustomGuiRenderer.Scale;
		if (this.HasOffset)
		{
			drawX += offsetX;
			drawY += offsetY;
		}
		// Moves the top-left corner by the same anchor codes that ComputeAnchor uses. Anchor 40 at
		// (50,50) with a 10x10 image at Scale 2 gives drawX = 100 - 20 = 80.
		switch (anchor)
		{
		case 3:
			drawX -= scaledWidth / 2f;
			drawY -= scaledHeight / 2f;
			break;
		case 6:
			drawY -= scaledHeight / 2f;
			break;
		case 10:
			drawX -= scaledWidth;
			drawY -= scaledHeight / 2f;
			break;
		case 17:
			drawX -= scaledWidth / 2f;
			break;
		case 20:
			break;
		case 24:
			drawX -= scaledWidth;
			break;
		case 33:
			drawX -= scaledWidth / 2f;
			drawY -= scaledHeight;
			break;
		case 36:
			drawY -= scaledHeight;
			break;
		case 40:
			drawX -= scaledWidth;
			drawY -= scaledHeight;
			break;
		}
		int groupX = 0;
		int groupY = 0;
		if (this.clipEnabled)
		{
			groupX = this.ClipX + ((!this.HasOffset) ? 0 : this.clipOffsetX);
			groupY = this.ClipY + ((!this.HasOffset) ? 0 : this.clipOffsetY);
			// GUI.BeginGroup makes coordinates relative to the group, which is why groupX and
			// groupY are subtracted below.
			GUI.BeginGroup(new Rect(groupX, groupY, ClipWidth, ClipHeight));
		}
		// A negative width shifted right by the width draws the image mirrored horizontally within
		// the same area.
		float drawWidth = (float)((!flipped) ? scaledWidth : (-(float)scaledWidth));
		float flipShift = (float)((!flipped) ? 0 : scaledWidth);
		Graphics.DrawTexture(new Rect(drawX + flipShift - groupX, drawY - groupY, drawWidth, scaledHeight), image.Picture.Texture, new Rect(0f, 0f, 1f, 1f), 0, 0, 0, 0);
		if (this.clipEnabled)
		{
			// Ends the group only when one was begun, which keeps the Begin/End calls paired.
			GUI.EndGroup();
		}
	}

	public void BeginFrame()
	{
	}

	public static int GetWidth(AudioHub image)
	{
		return image.Width;
	}

	public void Flush()
	{
	}

	public void Dispose()
	{
	}

	public void DrawShadowLabel(string text, int x, int y, int anchor)
	{
		// The label is drawn 8 units above y.
		int verticalOffset = -8;
		TextTheme.Preset15.DrawTextBlock(this, text, x, y + verticalOffset, anchor);
	}

	public void DrawSpriteScaledAlt(AudioHub sprite, int sourceX, int sourceY, int sourceWidth, int sourceHeight, int transform, int x, int y, int anchor, bool clipped)
	{
		x *= CustomGuiRenderer.Scale;
		y *= CustomGuiRenderer.Scale;
		sourceX *= CustomGuiRenderer.Scale;
		sourceY *= CustomGuiRenderer.Scale;
		sourceWidth *= CustomGuiRenderer.Scale;
		sourceHeight *= CustomGuiRenderer.Scale;
		this.DrawScaledTexture(sprite, sourceX, sourceY, sourceWidth, sourceHeight, transform, x, y, anchor);
	}

	public void ResetState()
	{
		// Drops clipping and the translation, so later draws use raw scaled coordinates.
		this.clipEnabled = false;
		this.HasOffset = false;
		this.offsetX = 0;
		this.offsetY = 0;
	}

	public static int GetHandleId(AudioHub image)
	{
		return image.GetHeight();
	}
}
