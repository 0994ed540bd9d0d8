/*
 * Creates sprite animations from an id and duration or from raw data, and writes sprite or
 * skill-effect bytes to files named by id, ignoring any write exception.
 */
using System;
using UnityEngine;

public partial class SpriteAnimation
{
	public void SetPlaybackOffset(int layer)
	{
		Layer = layer;
	}

	public SpriteAnimation(short id, int duration, sbyte kind, sbyte loopCount)
	{
		Id = id;
		Kind = kind;
		LoopCount = loopCount;
		// -1 selects mode 3 and 0 selects mode 1; any other value selects mode 2 and expires that
		// many milliseconds from now, so 5000 gives five seconds.
		switch (duration)
		{
		case -1:
			PlayMode = 3;
			break;
		case 0:
			PlayMode = 1;
			break;
		default:
			PlayMode = 2;
			ExpireTick = RuntimeUtils.UnixTimeMilliseconds() + duration;
			break;
		}
		Refresh();
	}

	public static void SaveSkillEffectData(sbyte[] data, short id)
	{
		try
		{
			TrigLookup.WriteFileSafeG("DataSkillEff" + id, data);
		}
		catch (Exception)
		{
		}
	}

	public static void SaveSpriteData(sbyte[] data, short id)
	{
		try
		{
			TrigLookup.WriteFileSafeG("s." + id, data);
		}
		catch (Exception)
		{
		}
	}

	public void SetCurrentFrame(int frame)
	{
		// Values outside -128..127 wrap, so 300 becomes 44.
		CurrentFrame = (sbyte)frame;
	}

	public SpriteAnimation(sbyte[] data)
	{
		LoadData(data);
	}

	public bool CanUpdate()
	{
		if (IsDirty)
		{
			return false;
		}
		Refresh();
		return true;
	}
}
