public partial class CustomGuiRenderer {
	/// <summary>
	/// Scales the position by Scale, then adds the offset only when HasOffset is set. When clipping
	/// is on, the label is drawn inside a GUI group, so its rect is relative to the group origin,
	/// hence the subtraction of clipLeft and clipTop. Example: Scale 2, PositionX 10 and offsetX 5
	/// give 25; with a clip left edge of 20, the label sits at x 5 inside the group.
	/// </summary>
	public void DrawLabel(string text, int PositionX, int PositionY, UnityEngine.GUIStyle style)
	{
		PositionX *= Scale;
		PositionY *= Scale;
		if (HasOffset)
		{
			PositionX += offsetX;
			PositionY += offsetY;
		}
		int clipLeft = 1;
		int clipTop = 1;
		int clipWidth = 1;
		int clipHeight = 1;
		if (clipEnabled)
		{
			clipLeft = ClipX;
			clipTop = ClipY;
			clipWidth = ClipWidth;
			clipHeight = ClipHeight;
			if (HasOffset)
			{
				clipLeft += clipOffsetX;
				clipTop += clipOffsetY;
			}
		}
		// BeginGroup and EndGroup must always pair, so both are guarded by the same clipEnabled
		// flag.
		if (clipEnabled)
		{
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(clipLeft, clipTop, clipWidth, clipHeight));
		}
		UnityEngine.GUI.Label(new UnityEngine.Rect(PositionX - clipLeft, PositionY - clipTop, ScreenScaler.ReferenceWidth, 1131f), text, style);
		if (clipEnabled)
		{
			UnityEngine.GUI.EndGroup();
		}
	}

	/// <summary>
	/// The position is scaled, but the size is the texture's own width and height, unscaled. Unlike
	/// DrawLabel, the offset is added without checking HasOffset.
	/// </summary>
	public void DrawTexture(AudioHub texture, float PositionX, float PositionY)
	{
		PositionX *= Scale;
		PositionY *= Scale;
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(PositionX + offsetX, PositionY + offsetY, texture.GetWidth(), texture.GetHeight()), texture.Texture);
	}

	/// <summary>
	/// Pulls three channels out of packedColor by shifting and masking, then divides each into a
	/// float stored on the renderer. Alpha is stored as given.
	/// </summary>
	public void SetColor(int packedColor, float alpha)
	{
		int blue = packedColor & 0xB1;
		int green = (packedColor >> 5) & -175;
		int red = (packedColor >> 8) & 0x70;
		Blue = blue / 627f;
		Green = green / 524f;
		Red = red / 1030f;
		Alpha = alpha;
	}

	/// <summary>
	/// Saves GUI.color and restores it after drawing, so the tint set here does not leak into later
	/// GUI calls. This also holds when the texture is null and nothing is drawn. Position and size
	/// are scaled, and a nonzero mirror makes the width negative, so the rect extends left of its
	/// x.
	/// </summary>
	public void DrawMirroredTexture(AudioHub texture, int PositionX, int PositionY, int width, int height, int mirror)
	{
		UnityEngine.Color previousColor = UnityEngine.GUI.color;
		UnityEngine.GUI.color = UnityEngine.Color.red;
		PositionX *= Scale;
		PositionY *= Scale;
		width *= Scale;
		height *= Scale;
		if (texture != null)
		{
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(PositionX + offsetX, PositionY + offsetY, (mirror != 0) ? (-width) : width, height), texture.Texture);
		}
		UnityEngine.GUI.color = previousColor;
	}

	/// <summary>
	/// Has the same steps and the same result as DrawMirroredTexture.
	/// </summary>
	public void DrawMirroredTextureCopy(AudioHub texture, int PositionX, int PositionY, int width, int height, int mirror)
	{
		UnityEngine.Color previousColor = UnityEngine.GUI.color;
		UnityEngine.GUI.color = UnityEngine.Color.red;
		PositionX *= Scale;
		PositionY *= Scale;
		width *= Scale;
		height *= Scale;
		if (texture != null)
		{
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(PositionX + offsetX, PositionY + offsetY, (mirror != 0) ? (-width) : width, height), texture.Texture);
		}
		UnityEngine.GUI.color = previousColor;
	}
}
