/// <summary>
/// Loads the shared interface pictures: the window frame pieces and the fill sprites that the
/// screens draw. No art ships, so a missing picture loads as a blank placeholder.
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
	/// Loads (or reloads, after a graphics or map-mode change) the frame corners and edges and the
	/// fill sprites.
	/// </summary>
	public static void LoadImages()
	{
		FrameRenderer.CornerTopLeftSprite = LoadImage("/interface/cornertopleft.png");
		FrameRenderer.CornerTopRightSprite = LoadImage("/interface/cornertopright.png");
		FrameRenderer.CornerBottomLeftSprite = LoadImage("/interface/cornerbottomleft.png");
		FrameRenderer.CornerBottomRightSprite = LoadImage("/interface/cornerbottomright.png");
		FrameRenderer.EdgeTopSprite = LoadImage("/interface/edgetop.png");
		FrameRenderer.EdgeBottomSprite = LoadImage("/interface/edgebottom.png");
		FrameRenderer.EdgeLeftSprite = LoadImage("/interface/edgeleft.png");
		FrameRenderer.EdgeRightSprite = LoadImage("/interface/edgeright.png");
		FrameRenderer.FillSprite14 = LoadImage("/interface/fill14.png");
		FrameRenderer.FillSprite15 = LoadImage("/interface/fill15.png");
		FrameRenderer.FillSprite16 = LoadImage("/interface/fill16.png");
	}

	public static void LoadFrameSprites() { LoadImages(); }
}
