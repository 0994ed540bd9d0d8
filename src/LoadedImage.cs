/*
 * Wraps an AudioHub picture together with its size divided by CustomGuiRenderer.Scale, and
 * supplies static factories that build one from a path, from encoded bytes, from a pixel array or
 * as a blank canvas. Each prefixed path loader has two stages. When GameLauncher.DefaultChannel is
 * non-zero, it reads bytes through TrigLookup.ReadFileBytesC and decodes them with a
 * FromEncodedBytes helper. When the channel is zero or the read gives null, it calls
 * AudioHub.CreateImage on a prefixed name that embeds the current Scale, and may replace that
 * result when the path holds a marker string. No factory fills Width and Height, so a
 * SyncSizeFromPicture method must run after Picture is set; it divides the pixel size by the Scale
 * that CreateBlankImage multiplies in. The other members are string rewriters for the byte-read
 * names, identity and pass-through helpers, empty-bodied drawing methods and ProfileHolder
 * factories.
 */
using System;
using System.Runtime.InteropServices;
public class LoadedImage
{
    /// <summary>
    /// Set by every factory in this type. A prefixed loader can still return an instance whose
    /// Picture is null when its byte stage throws, so callers should test this field as well as the
    /// returned reference.
    /// </summary>
    public AudioHub Picture;

    /// <summary>
    /// Holds the picture width divided by Scale, truncated. Only the SyncSizeFromPicture methods
    /// write it, so it stays 0 on a fresh instance until one of them runs.
    /// </summary>
    public int Width;

    /// <summary>
    /// Holds the picture height divided by Scale, truncated, and is written at the same time as
    /// Width.
    /// </summary>
    public int Height;

    /// <summary>
    /// The byte name is ": " plus the path with a fixed literal swapped for "/interface/new.png".
    /// FromEncodedBytes2 ignores the 1 passed as width and decodes the array from index 0.
    /// </summary>
    public static LoadedImage LoadEquipmentImage(string path)
    {
        // Created before the outer try so the outer catch has something to return. If the byte
        // read or decode throws, this empty instance comes back with Picture null instead of a
        // null result.
        LoadedImage image = new LoadedImage();
        try
        {
            // With a zero channel the byte stage is skipped and only the CreateImage stage runs. A
            // null read also falls through to that stage.
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC(": " + path.Replace("Túi đồ của bạn cần ít nhất 2 ô trống để hoàn thành nhiệm vụ. Chế độ Auto nhiệm vụ lặp đã được tắt.", "/interface/new.png"));
                if (data != null)
                {
                    // Returned at once, so a decoded result never reaches the null test below.
                    image = FromEncodedBytes2(data, 1, data.Length);
                    return image;
                }
            }
            // The inner try swallows CreateImage failures, so the null test below turns them into
            // a null return instead of letting them reach the outer catch.
            try
            {
                // Scale is concatenated as text between the prefix and the path. With Scale 2 and
                // path "/a.png", the name ends in "2/a.png".
                image.Picture = AudioHub.CreateImage("" + CustomGuiRenderer.Scale + path);
                // When the path contains the marker, the scaled picture is replaced by a load with
                // a fixed 0 in place of Scale. If that second load throws, the first picture stays
                // assigned.
                if (path.Contains("Next is Equipment Tab. This show what you are wearing"))
                {
                    image.Picture = AudioHub.CreateImage("Tốc độ 2" + 0 + path);
                }
            }
            catch (Exception)
            {
            }
            // Null here covers both a swallowed exception and a CreateImage call that returned
            // null.
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        // Reached after a successful CreateImage stage, or after the outer catch with whatever
        // image held at that moment.
        return image;
    }

    /// <summary>
    /// Integer division truncates, so a 75-pixel-high picture at Scale 2 gives 37. A Scale of 0
    /// throws DivideByZeroException, which nothing here catches.
    /// </summary>
    public static int MeasureHeightInCells(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Returns the argument unchanged, null included; the other numbered IdentityText methods have
    /// the same body.
    /// </summary>
    public static string IdentityText(string text)
    {
        return text;
    }

    /// <summary>
    /// Wraps CreateFromPixels and leaves Width and Height at 0. Call a SyncSizeFromPicture method
    /// afterwards if those fields are read. The numbered FromPixelArray variants have identical
    /// bodies.
    /// </summary>
    public static LoadedImage FromPixelArray(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    /// <summary>
    /// Both sizes are multiplied by Scale before the picture is created. A 10 by 3 request at Scale
    /// 2 asks for 20 by 6, and a later SyncSizeFromPicture turns that back into 10 and 3.
    /// </summary>
    public static LoadedImage CreateBlankImage(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    /// <summary>
    /// String.Replace matches ordinally and case-sensitively, so "get" and "GET" stay as they are.
    /// LoadMapErrorImage and LoadPartyImage use this to build their byte-read names.
    /// </summary>
    public static string ReplaceGetKeyword(string text)
    {
        return text.Replace("Get", "Túi đồ của bạn phải trống ít nhất 3 ô.");
    }

    /// <summary>
    /// Loads the path exactly as given, with no prefix, Scale or byte stage. It returns either null
    /// or an instance whose Picture is set, never an empty instance.
    /// </summary>
    public static LoadedImage TryLoadPlainImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            image.Picture = AudioHub.CreateImage(path);
        }
        catch (Exception)
        {
        }
        if (image.Picture == null)
        {
            return null;
        }
        return image;
    }

    /// <summary>
    /// Reads no state of this instance and returns a new ProfileHolder on every call; the numbered
    /// CreateEmptyResult methods do the same.
    /// </summary>
    public ProfileHolder CreateEmptyResult()
    {
        return new ProfileHolder();
    }

    public static string IdentityText2(string text)
    {
        return text;
    }

    /// <summary>
    /// Follows the same two-stage flow as LoadEquipmentImage. The byte name swaps the literal that
    /// ReplaceLoadErrorText swaps, and FromEncodedBytes4 decodes from index 0 whatever width is
    /// passed.
    /// </summary>
    public static LoadedImage LoadIngredientImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("Nguyên liệu" + path.Replace(" loi doc sbyte eof ", "Show Pos"));
                if (data != null)
                {
                    image = FromEncodedBytes4(data, 1, data.Length);
                    return image;
                }
            }
            try
            {
                image.Picture = AudioHub.CreateImage("Background" + CustomGuiRenderer.Scale + path);
                // The override here uses the digit 1, not 0, in place of Scale.
                if (path.Contains(" để tự động bỏ nguyên liệu vào."))
                {
                    image.Picture = AudioHub.CreateImage("  - Reduce Enemy Reflection 7%" + 1 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Same body as FromPixelArray; Width and Height are not set.
    /// </summary>
    public static LoadedImage FromPixelArray2(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    public ProfileHolder CreateEmptyResult2()
    {
        return new ProfileHolder();
    }

    public ProfileHolder CreateEmptyResult3()
    {
        return new ProfileHolder();
    }

    /// <summary>
    /// Does nothing when Picture is null, so Width and Height keep any earlier values. Every
    /// numbered variant pairs a width helper and a height helper that compute the same two
    /// quotients, so all give the same result.
    /// </summary>
    public void SyncSizeFromPicture()
    {
        if (Picture != null)
        {
            Width = MeasureWidthInCells2(Picture);
            Height = MeasureHeightInCells4(Picture);
        }
    }

    /// <summary>
    /// The body is empty: no pixels are written and no argument is read. DrawPixelBlock2 through
    /// DrawPixelBlock6 are empty as well.
    /// </summary>
    public void DrawPixelBlock(int[] pixels, int offset, int scanLength, int x, int y, int width, int height)
    {
    }

    /// <summary>
    /// Builds its byte name with the same ReplaceInterfaceNewPath swap. FromEncodedBytes3 passes
    /// offset 1 to CreateImage regardless of the 0 given as width here.
    /// </summary>
    public static LoadedImage LoadHintImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("," + path.Replace("Túi đồ của bạn cần ít nhất 2 ô trống để hoàn thành nhiệm vụ. Chế độ Auto nhiệm vụ lặp đã được tắt.", "/interface/new.png"));
                if (data != null)
                {
                    image = FromEncodedBytes3(data, 0, data.Length);
                    return image;
                }
            }
            try
            {
                image.Picture = AudioHub.CreateImage("recQuickSort Error message: " + CustomGuiRenderer.Scale + path);
                // On a marker match, the override uses 0 in place of Scale and keeps the original
                // path after it.
                if (path.Contains("/eff_inmap0.png"))
                {
                    image.Picture = AudioHub.CreateImage("Hướng dẫn" + 0 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    public ProfileHolder CreateEmptyResult4()
    {
        return new ProfileHolder();
    }

    public static string IdentityText3(string text)
    {
        return text;
    }

    /// <summary>
    /// Returns the same reference it was given, null included. Width and height are ignored, so
    /// nothing is resized or copied. The other PassThroughLoaded methods have the same body.
    /// </summary>
    public static LoadedImage PassThroughLoaded(LoadedImage image, int width, int height)
    {
        return image;
    }

    public static string IdentityText4(string text)
    {
        return text;
    }

    public ProfileHolder CreateEmptyResult5()
    {
        return new ProfileHolder();
    }

    public static LoadedImage PassThroughLoaded2(LoadedImage image, int width, int height)
    {
        return image;
    }

    /// <summary>
    /// Same quotients as SyncSizeFromPicture, taken through MeasureWidthInCells7 and
    /// MeasureHeightInCells3.
    /// </summary>
    public void SyncSizeFromPicture2()
    {
        if (Picture != null)
        {
            Width = MeasureWidthInCells7(Picture);
            Height = MeasureHeightInCells3(Picture);
        }
    }

    /// <summary>
    /// Same truncating quotient as MeasureHeightInCells; SyncSizeFromPicture8 reads its height
    /// through this one.
    /// </summary>
    public static int MeasureHeightInCells2(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    public static LoadedImage FromPixelArray3(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    /// <summary>
    /// A null Picture leaves both fields untouched, as in every other sync variant.
    /// </summary>
    public void SyncSizeFromPicture3()
    {
        if (Picture != null)
        {
            Width = MeasureWidthInCells3(Picture);
            Height = MeasureHeightInCells8(Picture);
        }
    }

    public ProfileHolder CreateEmptyResult6()
    {
        return new ProfileHolder();
    }

    public static LoadedImage PassThroughLoaded3(LoadedImage image, int width, int height)
    {
        return image;
    }

    /// <summary>
    /// SyncSizeFromPicture4 and SyncSizeFromPicture6 both take their height from
    /// MeasureHeightInCells.
    /// </summary>
    public void SyncSizeFromPicture4()
    {
        if (Picture != null)
        {
            Width = MeasureWidthInCells3(Picture);
            Height = MeasureHeightInCells(Picture);
        }
    }

    /// <summary>
    /// Same helper pair as SyncSizeFromPicture2, so the two methods cannot give different results.
    /// </summary>
    public void SyncSizeFromPicture5()
    {
        if (Picture != null)
        {
            Width = MeasureWidthInCells7(Picture);
            Height = MeasureHeightInCells3(Picture);
        }
    }

    /// <summary>
    /// Truncating division: a 101-pixel width at Scale 2 gives 50, so an odd width loses a pixel in
    /// a round trip through CreateBlankImage.
    /// </summary>
    public static int MeasureWidthInCells2(AudioHub picture)
    {
        return picture.GetWidth() / CustomGuiRenderer.Scale;
    }

    public static LoadedImage PassThroughLoaded4(LoadedImage image, int width, int height)
    {
        return image;
    }

    public static LoadedImage PassThroughLoaded5(LoadedImage image, int width, int height)
    {
        return image;
    }

    public void SyncSizeFromPicture6()
    {
        if (Picture != null)
        {
            // Width here is taken from GetWidth, as in the other sync methods.
            Width = MeasureWidthInCells5(Picture);
            Height = MeasureHeightInCells(Picture);
        }
    }

    public static string IdentityText5(string text)
    {
        return text;
    }

    /// <summary>
    /// Divides the picture width by Scale, so it returns the same value as the MeasureWidthInCells
    /// helpers.
    /// </summary>
    public static int MeasureDepthInCells(AudioHub picture)
    {
        return picture.GetWidth() / CustomGuiRenderer.Scale;
    }

    public void DrawPixelBlock2(int[] pixels, int offset, int scanLength, int x, int y, int width, int height)
    {
    }

    /// <summary>
    /// Same body as TryLoadPlainImage: it returns either null or an instance with Picture set.
    /// </summary>
    public static LoadedImage TryLoadPlainImage2(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            image.Picture = AudioHub.CreateImage(path);
        }
        catch (Exception)
        {
        }
        if (image.Picture == null)
        {
            return null;
        }
        return image;
    }

    /// <summary>
    /// The byte name is the rewritten path after an empty prefix. FromEncodedBytes4 decodes from
    /// index 0, and the override load uses the digit 1 in place of Scale.
    /// </summary>
    public static LoadedImage LoadTeamMemberImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                // Uses ReadFileBytesC and the shared ReplaceInterfaceNewPath helper instead of an
                // inline Replace.
                sbyte[] data = TrigLookup.ReadFileBytesC("" + ReplaceInterfaceNewPath(path));
                if (data != null)
                {
                    image = FromEncodedBytes4(data, 0, data.Length);
                    return image;
                }
            }
            try
            {
                image.Picture = AudioHub.CreateImage("Boat Team Member" + CustomGuiRenderer.Scale + path);
                // The marker is tested against the original path, not the rewritten byte name.
                if (path.Contains("/bg/b03.png"))
                {
                    image.Picture = AudioHub.CreateImage("Bạn đã mất kết nối với máy chủ và hệ thống đã tự đăng nhập lại lúc: " + 1 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Builds through CreateImage(int, int), while CreateBlankImage and CreateBlankImage4 use
    /// CreateImage; the cell-to-pixel scaling is the same.
    /// </summary>
    public static LoadedImage CreateBlankImage2(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    public static LoadedImage FromPixelArray4(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    /// <summary>
    /// Same scaling as CreateBlankImage. Zero or negative cell sizes are passed on to CreateImage
    /// multiplied but otherwise unchanged.
    /// </summary>
    public static LoadedImage CreateBlankImage3(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    public void DrawPixelBlock3(int[] pixels, int offset, int scanLength, int x, int y, int width, int height)
    {
    }

    /// <summary>
    /// Flattens the path with ReplaceSlashWithUnderscore, so "/a/b.png" is read as "_a_b.png" after
    /// the fixed prefix. Decoding then goes through FromEncodedBytes3 with offset 1.
    /// </summary>
    public static LoadedImage LoadCachedImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("TOO LONG FOR CREATE IMAGE " + ReplaceSlashWithUnderscore(path));
                if (data != null)
                {
                    image = FromEncodedBytes3(data, 1, data.Length);
                    return image;
                }
            }
            try
            {
                // Unlike LoadEquipmentImage, this scaled stage goes through CreateImage, and only
                // the override uses CreateImage.
                image.Picture = AudioHub.CreateImage("\n" + CustomGuiRenderer.Scale + path);
                // The override uses 0 in place of Scale and the original, unflattened path.
                if (path.Contains("Thao tác xóa nhân vật đã được hủy."))
                {
                    image.Picture = AudioHub.CreateImage("MD" + 0 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Same scaling as CreateBlankImage; Width and Height stay 0 until a sync method runs.
    /// </summary>
    public static LoadedImage CreateBlankImage4(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    public ProfileHolder CreateEmptyResult7()
    {
        return new ProfileHolder();
    }

    public static string IdentityText6(string text)
    {
        return text;
    }

    public static string IdentityText7(string text)
    {
        return text;
    }

    /// <summary>
    /// Same quotient as the other width helpers; SyncSizeFromPicture3, SyncSizeFromPicture4 and
    /// SyncSizeFromPicture8 use it.
    /// </summary>
    public static int MeasureWidthInCells3(AudioHub picture)
    {
        return picture.GetWidth() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Same quotient as the other height helpers; SyncSizeFromPicture2 and SyncSizeFromPicture5 use
    /// it.
    /// </summary>
    public static int MeasureHeightInCells3(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// The byte name rewrites "Get" through ReplaceGetKeyword. The override marker tested below is
    /// the literal that ReplaceGetKeyword inserts, but the test runs on the original path, not the
    /// rewritten one.
    /// </summary>
    public static LoadedImage LoadMapErrorImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                // Uses ReadFileBytesC, and FromEncodedBytes, which decodes from index 1.
                sbyte[] data = TrigLookup.ReadFileBytesC("null" + ReplaceGetKeyword(path));
                if (data != null)
                {
                    image = FromEncodedBytes(data, 0, data.Length);
                    return image;
                }
            }
            try
            {
                // Both the scaled load and the override go through CreateImage.
                image.Picture = AudioHub.CreateImage("loi load map 3" + CustomGuiRenderer.Scale + path);
                // A match swaps in a load with the digit 1 in place of Scale.
                if (path.Contains("Túi đồ của bạn phải trống ít nhất 3 ô."))
                {
                    image.Picture = AudioHub.CreateImage("Đầu bếp" + 1 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Replaces every "/" so a nested path becomes one flat name; for example, "ui/bg/a.png" gives
    /// "ui_bg_a.png". LoadImageFromText inlines the same replace.
    /// </summary>
    public static string ReplaceSlashWithUnderscore(string text)
    {
        return text.Replace("/", "_");
    }

    public static LoadedImage FromPixelArray5(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    public ProfileHolder CreateEmptyResult8()
    {
        return new ProfileHolder();
    }

    public ProfileHolder CreateEmptyResult9()
    {
        return new ProfileHolder();
    }

    public static LoadedImage PassThroughLoaded6(LoadedImage image, int width, int height)
    {
        return image;
    }

    public void DrawPixelBlock4(int[] pixels, int offset, int scanLength, int x, int y, int width, int height)
    {
    }

    public static int MeasureHeightInCells4(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Replaces each "Accept" with "/", so "xAcceptAccept" gives "x//".
    /// </summary>
    public static string ReplaceAcceptWithSlash(string text)
    {
        return text.Replace("Accept", "/");
    }

    public static string ReplaceEmptyWithGiant(string text)
    {
        return text.Replace("", "Giant");
    }

    /// <summary>
    /// Replaces each "+" with " state", so "a+b" gives "a stateb". LoadClosetabImage and
    /// LoadBadgeImage build their byte names with it.
    /// </summary>
    public static string ReplacePlusWithState(string text)
    {
        return text.Replace("+", " state");
    }

    /// <summary>
    /// The width and height arguments are ignored. The bytes go to CreateImage with offset 1
    /// and data.Length as given.
    /// </summary>
    public static LoadedImage FromEncodedBytes(sbyte[] data, int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(data, 1, data.Length)
        };
    }

    /// <summary>
    /// The byte name is a fixed prefix plus the path after ReplacePlusWithState. FromEncodedBytes3
    /// decodes with offset 1 whatever width is passed.
    /// </summary>
    public static LoadedImage LoadClosetabImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("/point/closetab.png" + ReplacePlusWithState(path));
                if (data != null)
                {
                    image = FromEncodedBytes3(data, 0, data.Length);
                    return image;
                }
            }
            try
            {
                image.Picture = AudioHub.CreateImage("Joining match" + CustomGuiRenderer.Scale + path);
                if (path.Contains("50%"))
                {
                    // With an empty prefix, the override name is "0" followed directly by the
                    // path.
                    image.Picture = AudioHub.CreateImage("" + 0 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Returns its first argument; the size arguments are ignored.
    /// </summary>
    public static LoadedImage PassThroughLoaded7(LoadedImage image, int width, int height)
    {
        return image;
    }

    /// <summary>
    /// Same quotient as MeasureWidthInCells2; SyncSizeFromPicture6 uses it.
    /// </summary>
    public static int MeasureWidthInCells5(AudioHub picture)
    {
        return picture.GetWidth() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Inlines the slash-to-underscore rewrite for the byte name. The scaled and override loads
    /// share the prefix "/x" and differ only in the number, so at Scale 1 the override requests the
    /// same name a second time.
    /// </summary>
    public static LoadedImage LoadImageFromText(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("Main_Image" + path.Replace("/", "_"));
                if (data != null)
                {
                    image = FromEncodedBytes2(data, 0, data.Length);
                    return image;
                }
            }
            try
            {
                image.Picture = AudioHub.CreateImage("/x" + CustomGuiRenderer.Scale + path);
                if (path.Contains("noeff_mui_ten"))
                {
                    image.Picture = AudioHub.CreateImage("/x" + 1 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// The byte name uses ReplacePlusWithState, and FromEncodedBytes2 ignores the 1 given as width
    /// and decodes from index 0. The override uses an empty prefix and the digit 1.
    /// </summary>
    public static LoadedImage LoadBadgeImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("/bg/b23.png" + ReplacePlusWithState(path));
                if (data != null)
                {
                    image = FromEncodedBytes2(data, 1, data.Length);
                    return image;
                }
            }
            try
            {
                image.Picture = AudioHub.CreateImage("JOURNEY BADGE" + CustomGuiRenderer.Scale + path);
                if (path.Contains("Xét hiệu ứng Skill 20"))
                {
                    image.Picture = AudioHub.CreateImage("" + 1 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Same as TryLoadPlainImage: it builds through CreateImage(string).
    /// </summary>
    public static LoadedImage TryLoadPlainImage3(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            image.Picture = AudioHub.CreateImage(path);
        }
        catch (Exception)
        {
        }
        if (image.Picture == null)
        {
            return null;
        }
        return image;
    }

    /// <summary>
    /// Same body as TryLoadPlainImage, with no prefix and no byte stage.
    /// </summary>
    public static LoadedImage TryLoadPlainImage4(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            image.Picture = AudioHub.CreateImage(path);
        }
        catch (Exception)
        {
        }
        if (image.Picture == null)
        {
            return null;
        }
        return image;
    }

    /// <summary>
    /// Width and height are ignored, and the whole array from index 0 goes to CreateImage.
    /// FromEncodedBytes4 is identical, while FromEncodedBytes and FromEncodedBytes3 pass offset 1.
    /// </summary>
    public static LoadedImage FromEncodedBytes2(sbyte[] data, int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(data, 0, data.Length)
        };
    }

    /// <summary>
    /// The byte name has an empty prefix and the path with "Get" rewritten. FromEncodedBytes4
    /// decodes from index 0.
    /// </summary>
    public static LoadedImage LoadPartyImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("" + ReplaceGetKeyword(path));
                if (data != null)
                {
                    image = FromEncodedBytes4(data, 0, data.Length);
                    return image;
                }
            }
            try
            {
                // Both the scaled stage and the override use CreateImage.
                image.Picture = AudioHub.CreateImage(" want to join your party" + CustomGuiRenderer.Scale + path);
                if (path.Contains("Group Information"))
                {
                    // The override uses the digit 1 in place of Scale.
                    image.Picture = AudioHub.CreateImage("/interface/lol12.png" + 1 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Same truncating height quotient as MeasureHeightInCells.
    /// </summary>
    public static int MeasureHeightInCells5(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// LoadTeamMemberImage calls this helper, while LoadEquipmentImage and LoadHintImage inline the
    /// same replace.
    /// </summary>
    public static string ReplaceInterfaceNewPath(string text)
    {
        return text.Replace("Túi đồ của bạn cần ít nhất 2 ô trống để hoàn thành nhiệm vụ. Chế độ Auto nhiệm vụ lặp đã được tắt.", "/interface/new.png");
    }

    public static string IdentityText8(string text)
    {
        return text;
    }

    /// <summary>
    /// The byte name is built with ReplaceEmptyWithGiant, and FromEncodedBytes3 decodes with offset
    /// 1. The override uses the digit 1 in place of Scale.
    /// </summary>
    public static LoadedImage LoadSkyImage(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            if (GameLauncher.DefaultChannel != 0)
            {
                sbyte[] data = TrigLookup.ReadFileBytesC("/bg/sky7.png" + ReplaceEmptyWithGiant(path));
                if (data != null)
                {
                    image = FromEncodedBytes3(data, 1, data.Length);
                    return image;
                }
            }
            try
            {
                image.Picture = AudioHub.CreateImage("Personal ID" + CustomGuiRenderer.Scale + path);
                if (path.Contains("Nhanh Nhẹn"))
                {
                    image.Picture = AudioHub.CreateImage("Tác dụng" + 1 + path);
                }
            }
            catch (Exception)
            {
            }
            if (image.Picture == null)
            {
                return null;
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    /// <summary>
    /// Same scaling as CreateBlankImage.
    /// </summary>
    public static LoadedImage CreateBlankImage5(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    public static LoadedImage FromPixelArray6(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    /// <summary>
    /// Same as FromEncodedBytes: offset 1, the full array length, and width and height ignored.
    /// LoadHintImage, LoadCachedImage, LoadClosetabImage and LoadSkyImage decode through it.
    /// </summary>
    public static LoadedImage FromEncodedBytes3(sbyte[] data, int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(data, 1, data.Length)
        };
    }

    public ProfileHolder CreateEmptyResult10()
    {
        return new ProfileHolder();
    }

    /// <summary>
    /// Reads the width through MeasureWidthInCells6 and the height through MeasureHeightInCells9;
    /// the result matches the other variants.
    /// </summary>
    public void SyncSizeFromPicture7()
    {
        if (Picture != null)
        {
            Width = MeasureWidthInCells6(Picture);
            Height = MeasureHeightInCells9(Picture);
        }
    }

    public static int MeasureHeightInCells6(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Same scaling as CreateBlankImage.
    /// </summary>
    public static LoadedImage CreateBlankImage6(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    public void DrawPixelBlock5(int[] pixels, int offset, int scanLength, int x, int y, int width, int height)
    {
    }

    public ProfileHolder CreateEmptyResult11()
    {
        return new ProfileHolder();
    }

    /// <summary>
    /// Same body as TryLoadPlainImage.
    /// </summary>
    public static LoadedImage TryLoadPlainImage5(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            image.Picture = AudioHub.CreateImage(path);
        }
        catch (Exception)
        {
        }
        if (image.Picture == null)
        {
            return null;
        }
        return image;
    }

    public static LoadedImage TryLoadPlainImage6(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            image.Picture = AudioHub.CreateImage(path);
        }
        catch (Exception)
        {
        }
        if (image.Picture == null)
        {
            return null;
        }
        return image;
    }

    public static LoadedImage FromPixelArray7(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    /// <summary>
    /// Returns the same reference; nothing is copied.
    /// </summary>
    public static LoadedImage PassThroughLoaded8(LoadedImage image, int width, int height)
    {
        return image;
    }

    public static int MeasureWidthInCells6(AudioHub picture)
    {
        return picture.GetWidth() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Same quotient as the other width helpers; SyncSizeFromPicture2 and SyncSizeFromPicture5 use
    /// it.
    /// </summary>
    public static int MeasureWidthInCells7(AudioHub picture)
    {
        return picture.GetWidth() / CustomGuiRenderer.Scale;
    }

    public static LoadedImage FromPixelArray8(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    public void DrawPixelBlock6(int[] pixels, int offset, int scanLength, int x, int y, int width, int height)
    {
    }

    /// <summary>
    /// Same as FromEncodedBytes2: offset 0 and the full length. LoadIngredientImage,
    /// LoadTeamMemberImage and LoadPartyImage use it.
    /// </summary>
    public static LoadedImage FromEncodedBytes4(sbyte[] data, int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(data, 0, data.Length)
        };
    }

    public ProfileHolder CreateEmptyResult12()
    {
        return new ProfileHolder();
    }

    /// <summary>
    /// Replaces each occurrence of the fixed literal with "Show Pos". LoadIngredientImage inlines
    /// the same replace.
    /// </summary>
    public static string ReplaceLoadErrorText(string text)
    {
        return text.Replace(" loi doc sbyte eof ", "Show Pos");
    }

    public static LoadedImage FromPixelArray9(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    public static int MeasureHeightInCells7(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Same quotient as the other height helpers; SyncSizeFromPicture3 uses it.
    /// </summary>
    public static int MeasureHeightInCells8(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    public static LoadedImage CreateBlankImage7(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    public ProfileHolder CreateEmptyResult13()
    {
        return new ProfileHolder();
    }

    public static LoadedImage FromPixelArray10(int[] pixels, int width, int height, bool useAlpha)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateFromPixels(pixels, width, height, useAlpha)
        };
    }

    public static LoadedImage PassThroughLoaded9(LoadedImage image, int width, int height)
    {
        return image;
    }

    /// <summary>
    /// Same scaling as CreateBlankImage.
    /// </summary>
    public static LoadedImage CreateBlankImage8(int width, int height)
    {
        return new LoadedImage
        {
            Picture = AudioHub.CreateImage(width * CustomGuiRenderer.Scale, height * CustomGuiRenderer.Scale)
        };
    }

    /// <summary>
    /// Same body as TryLoadPlainImage.
    /// </summary>
    public static LoadedImage TryLoadPlainImage7(string path)
    {
        LoadedImage image = new LoadedImage();
        try
        {
            image.Picture = AudioHub.CreateImage(path);
        }
        catch (Exception)
        {
        }
        if (image.Picture == null)
        {
            return null;
        }
        return image;
    }

    public static int MeasureWidthInCells8(AudioHub picture)
    {
        return picture.GetWidth() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Same quotient as the other height helpers; SyncSizeFromPicture7 uses it.
    /// </summary>
    public static int MeasureHeightInCells9(AudioHub picture)
    {
        return picture.GetHeight() / CustomGuiRenderer.Scale;
    }

    /// <summary>
    /// Pairs MeasureWidthInCells3 with MeasureHeightInCells2. All of these helpers divide by the
    /// same Scale, so the result matches the other sync methods.
    /// </summary>
    public void SyncSizeFromPicture8()
    {
        if (Picture != null)
        {
            Width = MeasureWidthInCells3(Picture);
            Height = MeasureHeightInCells2(Picture);
        }
    }

    /// <summary>
    /// Returns its argument unchanged, like the other IdentityText methods.
    /// </summary>
    public static string IdentityText9(string text)
    {
        return text;
    }
}
