/*
 * Plays a map effect animation whose frame data is looked up by id in a shared cache, then a local
 * file, and otherwise requested from the server. The constructor parses a semicolon-separated
 * definition into position, draw offsets, loop mode and delay, then loads the data. ResetState
 * advances AnimStep once per call and, at the last step, restarts according to loopMode. OnAttach
 * draws every part of the current frame. While data is missing, ResetState retries the lookup on
 * every 51st call.
 */
using System;
public class AnimatedSprite2 : BoundsProbe
{
	private GameDataLoader animationData;
	private int pauseCounter = 0;
	private int loopMode;
	private int loopDelay;
	private bool isVisible = true;
	private long lastLoopTime;
	public static long TicksPerFrame;
	private int soundId = -1;
	private int soundChance = -1;
	public static long StartupTicks;
	public static long TotalPlayTicks;
	public static long LastSyncTicks;
	private int reloadCounter;

	public GameDataLoader GetAnimationData(short id)
	{
		// The key is the id as a decimal string, the same key ParseAnimationData writes, so a
		// later server reply replaces whatever was cached here.
		GameDataLoader data = (GameDataLoader)GameDataLoader.SharedRecords.GetValue(id.ToString() ?? "");
		if (data == null)
		{
			data = LoadAnimationData(id);
			GameDataLoader.SharedRecords.SetValue(id.ToString() ?? "", data);
		}
		return data;
	}

	public static void SaveAnimationData(sbyte[] bytes, short id)
	{
		try
		{
			TrigLookup.WriteFileSafeG("SUB_dataeffauto" + id.ToString(), bytes);
		}
		catch (Exception)
		{
		}
	}

	public GameDataLoader LoadAnimationData(short id)
	{
		sbyte[] array = null;
		GameDataLoader data = new GameDataLoader();
		// A nonzero DefaultChannel enables the local file cache for both reading here and writing
		// in ParseAnimationData.
		if (GameLauncher.DefaultChannel != 0)
		{
			array = TrigLookup.ReadFileBytesC("SUB_dataeffauto" + id.ToString());
		}
		if (array == null)
		{
			// With no file, the server is asked for the data and a new, unparsed loader is
			// returned, which GetAnimationData caches until a parsed record overwrites it.
			GameActionSender.GetInstance().SendShortOnlyEnd(id);
		}
		else
		{
			data = ParseAnimationData(array, false);
		}
		return data;
	}

	public static GameDataLoader ParseAnimationData(sbyte[] bytes, bool save)
	{
		GameDataLoader data = null;
		try
		{
			// The layout is a big-endian int16 id, an int16 length and that many frame-table
			// bytes, then an int32 length and that many image bytes. Any read failure is swallowed
			// and null is returned.
			AssetReader reader = new AssetReader(new BytePayload(bytes));
			short id = reader.ReadInt16BigEndian();
			sbyte[] array = new sbyte[reader.ReadInt16BigEndian()];
			reader.FillBuffer(ref array);
			AssetReader frameReader = new AssetReader(new BytePayload(array));
			sbyte[] array2 = new sbyte[reader.ReadInt32BigEndian()];
			reader.FillBuffer(ref array2);
			data = new GameDataLoader(frameReader, array2);
			GameDataLoader.SharedRecords.SetValue(id.ToString() ?? "", data);
			if (GameLauncher.DefaultChannel != 0 & save)
			{
				SaveAnimationData(bytes, id);
			}
		}
		catch (Exception)
		{
		}
		return data;
	}

	public AnimatedSprite2(string name, string data)
	{
		ChannelKind = 1;
		string[] array = TextTheme.SplitStringArray(data, ";");
		TypeId = short.Parse(array[0]);
		LookupIndex = short.Parse(array[1]);
		// Fields 2 and 3 are in tiles and become pixels. Fields 4 and 5 are pixel offsets added at
		// draw time.
		PositionX = int.Parse(array[2]) * TileMap.TileSize;
		PositionY = int.Parse(array[3]) * TileMap.TileSize;
		IEJJDLGDDPK = int.Parse(array[4]);
		BOFMJBLFABP = int.Parse(array[5]);
		loopMode = int.Parse(array[6]);
		loopDelay = int.Parse(array[7]);
		Width = 70;
		Height = 70;
		InitialY = PositionY;
		LoadAnimation();
	}

	public void LoadAnimation()
	{
		animationData = GetAnimationData(LookupIndex);
		lastLoopTime = GameClient.LastServerTime;
		isVisible = true;
	}

	public override void OnAttach(CustomGuiRenderer canvas)
	{
		if (animationData != null && animationData.RawData != null && isVisible)
		{
			// Values maps the step to a frame section. Each item holds a part key plus its x and y
			// offset.
			int frameIndex = animationData.Values[AnimStep];
			int partCount = animationData.Sections[frameIndex].Items.Length;
			for (int i = 0; i < partCount; i++)
			{
				SbyteQuintet part = (SbyteQuintet)animationData.Records.GetValue(animationData.Sections[frameIndex].Items[i].SignedByteValue.ToString() ?? "");
				if (part != null)
				{
					canvas.DrawHolderScaled(animationData.RawData, part.Secondary, part.Tertiary, part.Quaternary, part.Quinary, 0, PositionX + IEJJDLGDDPK + animationData.Sections[frameIndex].Items[i].FirstShortValue, PositionY + BOFMJBLFABP + animationData.Sections[frameIndex].Items[i].SecondShortValue, 0);
				}
			}
		}
	}

	public override void ResetState()
	{
		if (animationData == null || animationData.RawData == null)
		{
			reloadCounter++;
			if (reloadCounter > 50)
			{
				reloadCounter = 0;
				animationData = GetAnimationData(LookupIndex);
			}
			return;
		}
		// AnimStep holds at the last step until the loop mode resets it. Unlisted modes stop
		// there.
		if (AnimStep >= animationData.Values.Length - 1)
		{
			switch (loopMode)
			{
			case 0:
				// With loopDelay 3, the sprite is hidden on the first two calls at the last step
				// and restarts on the third.
				pauseCounter++;
				isVisible = false;
				if (pauseCounter >= loopDelay)
				{
					pauseCounter = 0;
					isVisible = true;
					AnimStep = 0;
				}
				break;
			case 1:
				AnimStep = 0;
				break;
			case 2:
				isVisible = false;
				// Checked only every fifth frame. Integer division means that with loopDelay 2, at
				// least 3000 elapsed units are needed.
				if (GameClient.FrameCounter % 5 == 0 && (GameClient.LastServerTime - lastLoopTime) / 1000 > loopDelay)
				{
					lastLoopTime = GameClient.LastServerTime;
					AnimStep = 0;
					isVisible = true;
				}
				break;
			case 4:
				// The restart is random, and the sprite stays visible meanwhile. soundId starts at
				// -1, so no sound plays unless it is changed.
				if (TrigLookup.RandomWithSign(loopDelay) == 0)
				{
					AnimStep = 0;
					if (soundId >= 0 && TrigLookup.RandomWithSign(soundChance) == 0 && IsInsideFitShortZeroAlt())
					{
						AudioManager.PlayEffectSlotShifted(soundId, AudioManager.MusicVolume);
					}
				}
				break;
			}
		}
		else
		{
			AnimStep++;
		}
	}
}
