/*
 * Holds a rectangle's position and size, plus a color unpacked from one packed integer into float
 * channels.
 */
using UnityEngine;

public class ColorPalette {

  public int X;

  public int Width;

  public int Y;

  public int Height;

  public float Blue;

  public float Red;

  public float Green;

  public float Alpha;

  public ColorPalette(int X, int Y, int Width, int Height, int color) {
    this.X = X;
    this.Y = Y;
    this.Width = Width;
    this.Height = Height;
    SetColorFromRgb(color);
  }

  /// <summary>
  /// The lowest byte is red, the next green, then blue; each is divided by 256, so 255 becomes
  /// about 0.996.
  /// </summary>
  public void SetColorFromRgb(int rgb) {
    int red = rgb & 255;
    int green = rgb >> 8 & 255;
    int blue = rgb >> 16 & 255;
    Red = red / 256f;
    Green = green / 256f;
    Blue = blue / 256f;
    Alpha = 255f;
  }
}
