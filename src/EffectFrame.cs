/// <summary>
/// Holds one frame's image and index, with Elapsed and Counter starting at zero. Width and Height
/// are measured from the picture only when the image and its Picture are non-null; otherwise they
/// stay 0.
/// </summary>
public class EffectFrame {

	public LoadedImage Image;

	public int FrameIndex;

	public int Width;

	public int Height;

	public int Elapsed;

	public int Counter;

	public EffectFrame (LoadedImage image, int frameIndex)
	{
		this.Image = image;
		this.FrameIndex = frameIndex;
		this.Elapsed = 0;
		this.Counter = 0;
		if (this.Image != null && image.Picture != null) {
			this.Width = LoadedImage
					.MeasureWidthInCells3 (image.Picture);
			this.Height = LoadedImage
					.MeasureHeightInCells2 (image.Picture);
		}
	}

}
