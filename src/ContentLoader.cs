using System.Linq;
using System.Reflection;

/// <summary>
/// Loads the shared interface pictures the screens draw (FrameRenderer's sprites and sprite sets).
/// No art ships, so a missing picture loads as a blank placeholder.
/// </summary>
public class ContentLoader
{
	public static LoadedImage LoadImage(string path)
	{
		return LoadedImage.LoadImageFromText(path);
	}

	public static TileSheet LoadFrameSet(string path, int tileWidth, int tileHeight)
	{
		return new TileSheet(LoadImage(path), tileWidth, tileHeight);
	}

	/// <summary>
	/// How many pictures each sprite set of FrameRenderer holds (the highest index its draws use,
	/// plus one).
	/// </summary>
	private static readonly string[] SetNames = { "BlockImages", "BodySprites", "BorderSheet", "PanelSprites", "DefaultSpriteSet06", "BorderSprites", "DefaultSpriteSet08", "AltSpriteSet03", "CornerTiles", "BoxParts", "BackgroundSprites", "BorderImages" };
	private static readonly int[] SetSizes = { 2, 30, 8, 128, 9, 9, 8, 29, 4, 2, 126, 2 };
	/// <summary>
	/// Sprites the screens load themselves on first use, from their own files.
	/// </summary>
	private static readonly string[] LoadedOnUse = { "FillSprite05", "FillSprite06", "FillSprite18", "FillSprite30", "FillSprite31", "TextureFrame08", "TextureFrame17", "TextureFrame31", "TextureFrame34", "TextureFrame37", "TextureFrame40" };
	/// <summary>
	/// Sprites of the world screen, the boat, the wait spinner and the window border that the screens
	/// draw and nothing else loads; they load like FrameRenderer's.
	/// </summary>
	private static readonly string[] OtherSprites = { "ButtonTexture", "BackgroundSprite", "BorderSprite", "BannerImage", "AltBackground", "OutlineSprite", "GlowSprite", "HoverSlot", "SideSprite", "FrontSprite", "AltSprite", "IconSheet", "BorderImages" };

	/// <summary>
	/// Loads (or reloads, after a graphics or map-mode change) the shared interface pictures: every
	/// single sprite of FrameRenderer from /interface/(name).png, and every sprite set from
	/// /interface/(name)(index).png. Sets not in the size table hold 8 pictures.
	/// </summary>
	public static void LoadImages()
	{
		System.Type[] others = { typeof(GameScreen3), typeof(BoatWakeEffect), typeof(MessageWindow), typeof(TextStyle) };
		foreach (FieldInfo field in typeof(FrameRenderer).GetFields(BindingFlags.Public | BindingFlags.Static).Concat(others.SelectMany(type => type.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(field => System.Array.IndexOf(OtherSprites, field.Name) >= 0)))
		{
			string name = "/interface/" + field.Name.ToLower();
			if (field.FieldType == typeof(LoadedImage) && System.Array.IndexOf(LoadedOnUse, field.Name) < 0)
			{
				field.SetValue(null, LoadImage(name + ".png"));
			}
			else if (field.FieldType == typeof(LoadedImage[]))
			{
				int index = System.Array.IndexOf(SetNames, field.Name);
				LoadedImage[] set = new LoadedImage[index < 0 ? 8 : SetSizes[index]];
				for (int i = 0; i < set.Length; i++)
				{
					set[i] = LoadImage(name + i + ".png");
				}
				field.SetValue(null, set);
			}
			else if (field.FieldType == typeof(TileSheet) && System.Array.IndexOf(LoadedOnUse, field.Name) < 0)
			{
				// The frame sheets (LeftSpriteSet, TextureFrame48, ...): 8-pixel tiles from /interface/(name).png.
				field.SetValue(null, LoadFrameSet(name + ".png", 8, 8));
			}
		}
	}
}
