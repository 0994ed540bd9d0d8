// Issue 6, storage and images: a setting saved from the options screen comes back at the next start,
// and a map image the server sends (-51) is stored and drawn from storage; then the rules these rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>The 24-byte head of a 16x8 PNG (signature, IHDR length and tag, width, height).</summary>
	private static readonly byte[] Png16x8 = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 16, 0, 0, 0, 8 };

	private static string Stored(string key) => Path.Combine(Application.persistentDataPath, "rms_" + key);

	/// <summary>
	/// A first start: the peer answers the resource download (-38) with no files (-40) and its end
	/// (-41), and the client goes on to its screens.
	/// </summary>
	private static GameRunner StartPastDownload(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		GameClient.LoginScreen = null;
		var runner = new GameRunner();
		Assert.True(runner.RunUntil(() => GameClient.LoginScreen != null, 2000));
		return runner;
	}

	private static string mainThreadName;

	/// <summary>
	/// Session alone, on an empty folder of its own, served on this thread (as the main thread, until
	/// DropOwnStorage).
	/// </summary>
	private static void OwnStorage()
	{
		mainThreadName = Main.mainThreadName;
		Main.mainThreadName = Thread.CurrentThread.Name;
		DialogService.ClearState();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N"));
	}

	private static void DropOwnStorage()
	{
		Main.mainThreadName = mainThreadName;
		DialogService.ClearState();
		if (Directory.Exists(Application.persistentDataPath))
		{
			Directory.Delete(Application.persistentDataPath, true);
		}
	}

	[Fact]
	public void MusicTurnedOffInOptionsScreenIsOffAfterRestart()
	{
		using var peer = new TestPeer();
		var runner = StartPastDownload(peer);
		AudioManager.MusicEnabled = true;
		GameClient.LoginScreen.OnItemChanged(13, 0);
		Assert.IsType<OptionsScreen>(GameClient.OverlayDialog);
		runner.Key(KeyCode.RightArrow);
		runner.Key(KeyCode.Return);
		Assert.Equal(new byte[] { 0, 1 }, File.ReadAllBytes(Stored("MAIN_SOUND")));

		// A fresh start over the same data (the runner empties the folder, so its files are put
		// back), with the setting back at its default.
		var files = new Dictionary<string, byte[]>();
		foreach (string path in Directory.GetFiles(Application.persistentDataPath))
		{
			files[Path.GetFileName(path)] = File.ReadAllBytes(path);
		}
		GameClient.LoginScreen = null;
		runner = new GameRunner();
		foreach (var file in files)
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, file.Key), file.Value);
		}
		AudioManager.MusicEnabled = true;
		Assert.True(runner.RunUntil(() => GameClient.LoginScreen != null));
		Assert.False(AudioManager.MusicEnabled);
		Assert.True(AudioManager.SfxEnabled);
	}

	[Fact]
	public void MapImageAskedFromServerIsStoredAndDrawnFromStorage()
	{
		using var peer = new TestPeer();
		peer.Reply(-51, -51, (short)12, Png16x8);
		ImageResources.ItemMapPath.ClearAll();
		var runner = StartPastDownload(peer);
		// The download's connection is closed by then; the client connects again, as at login.
		GameClient.ConnectToServer();
		Assert.True(runner.RunUntil(() => peer.Connections == 2));
		// A map object whose picture is nowhere yet asks the server for it: -51 [short id + category].
		var gate = new GateScreen(0, 12, 0, 0, new int[][] { new int[] { 1 } }, 0);
		Assert.Null(gate.CreateBaseSprite().Series);
		Assert.True(runner.RunUntil(() => File.Exists(Stored("SUB_image12"))));
		Assert.Equal(12, peer.First(-51).Short());
		Assert.Equal(Png16x8, File.ReadAllBytes(Stored("SUB_image12")));
		Assert.Equal(16, gate.CreateBaseSprite().Series.Picture.GetWidth());

		// Later, with the picture gone from memory, it is loaded from storage and drawn, without
		// asking the server again.
		ImageResources.ItemMapPath.ClearAll();
		SeriesAverager sprite = gate.CreateBaseSprite();
		Assert.Equal(16, sprite.Series.Picture.GetWidth());
		Assert.Equal(8, sprite.Series.Picture.GetHeight());
		gate.OnAttach(GameClient.Instance.Canvas);
		runner.Frames(5);
		Assert.Single(peer.All(-51));
	}

	[Fact]
	public void GraphicsQualityIsStoredAsBigEndianIntAndMissingMeansOne()
	{
		OwnStorage();
		try
		{
			GameClient.GraphicsQuality = 5;
			GameClient.LoadGraphicsQuality();
			Assert.Equal(1, GameClient.GraphicsQuality);
			DialogService.SaveInt("RMS_Graphics_PC", 258);
			Assert.Equal(new byte[] { 0, 0, 1, 2 }, File.ReadAllBytes(Stored("RMS_Graphics_PC")));
			GameClient.LoadGraphicsQuality();
			Assert.Equal(258, GameClient.GraphicsQuality);
			// A value of another size is no int.
			DialogService.SaveBytes("RMS_Graphics_PC", new sbyte[] { 0, 0 });
			Assert.Equal(-1, DialogService.LoadInt("RMS_Graphics_PC"));
			Assert.Null(DialogService.LoadBytes("SUB_none"));
		}
		finally
		{
			DropOwnStorage();
		}
	}

	[Fact]
	public void ResetDropsCachedImagesButKeepsSettings()
	{
		OwnStorage();
		try
		{
			DialogService.SaveBytes("SUB_image12", new sbyte[] { 1 });
			DialogService.SaveBytes("Main_Image_bg_a.png", new sbyte[] { 2 });
			DialogService.SaveBytes("MAIN_SOUND", new sbyte[] { 0, 1 });
			DialogService.Reset();
			Assert.Null(DialogService.LoadBytes("SUB_image12"));
			Assert.Null(DialogService.LoadBytes("Main_Image_bg_a.png"));
			Assert.Equal(new sbyte[] { 0, 1 }, DialogService.LoadBytes("MAIN_SOUND"));
		}
		finally
		{
			DropOwnStorage();
		}
	}

	[Fact]
	public void AssetReaderReadsBigEndian()
	{
		var reader = new AssetReader(new BytePayload(new sbyte[] { 1, 2, -1, -2, 0, 0, 1, 0, -128, 7 }));
		Assert.Equal(258, reader.ReadInt16BigEndian());
		Assert.Equal(-2, reader.ReadInt16BigEndian());
		Assert.Equal(256, reader.ReadInt32BigEndian());
		Assert.Equal(-128, reader.ReadRawSByte());
		Assert.Equal(1, reader.RemainingLength());
		Assert.Equal(7, reader.ReadUnsignedByteFast());
		Assert.ThrowsAny<Exception>(() => reader.ReadRawSByte());
	}

	[Fact]
	public void RegionCutCopiesTurnedPixelsFromTheTopLeft()
	{
		OwnStorage();
		try
		{
			// 3x2 pixels, row by row from the top; red holds the pixel's number.
			AudioHub source = AudioHub.CreateFromPixels(new int[] { 0x000000, 0x100000, 0x200000, 0x300000, 0x400000, 0x500000 }, 3, 2, false);
			int Red(AudioHub image, int x, int y) => (int)Math.Round(image.Texture.GetPixel(x, image.Texture.height - 1 - y).r * 255f) / 16;

			AudioHub plain = AudioHub.CreateRegion(source, 1, 0, 2, 2, 0);
			Assert.Equal(new[] { 1, 2, 4, 5 }, new[] { Red(plain, 0, 0), Red(plain, 1, 0), Red(plain, 0, 1), Red(plain, 1, 1) });
			AudioHub mirrored = AudioHub.CreateRegion(source, 1, 0, 2, 2, 2);
			Assert.Equal(new[] { 2, 1, 5, 4 }, new[] { Red(mirrored, 0, 0), Red(mirrored, 1, 0), Red(mirrored, 0, 1), Red(mirrored, 1, 1) });
			// Turned a quarter (transform 5), a row of two becomes a column of two.
			AudioHub turned = AudioHub.CreateRegion(source, 1, 1, 2, 1, 5);
			Assert.Equal(1, turned.GetWidth());
			Assert.Equal(new[] { 4, 5 }, new[] { Red(turned, 0, 0), Red(turned, 0, 1) });
		}
		finally
		{
			DropOwnStorage();
		}
	}
}
