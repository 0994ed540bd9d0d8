using System;

/// <summary>
/// An attack sequence played by an actor: the frames of the skill's sequence, one per call,
/// then -1 when it is done. The sequences arrive from the server (message 97).
/// </summary>
public class Behavior
{
	public static short[][] Sequences;

	public SpawnInfo Skill;
	public Actor3 Owner;
	public ObjectList Targets;
	public short[] Frames;
	public int Step;
	public bool IsFinished;

	public Behavior(SpawnInfo skill, Actor3 owner, ObjectList targets)
	{
		Skill = skill;
		Owner = owner;
		Targets = targets;
		int index = skill != null ? skill.ImageId : 0;
		Frames = Sequences != null && index >= 0 && index < Sequences.Length ? Sequences[index] : new short[] { 0 };
	}

	/// <summary>The next frame of the sequence, or -1 once it has played.</summary>
	public int NextFrame()
	{
		if (IsFinished || Frames == null || Step >= Frames.Length)
		{
			return -1;
		}
		return Frames[Step++];
	}

	/// <summary>Skips the given number of frames.</summary>
	public void SkipFrames(int count)
	{
		Step += count;
	}

	public static void Load(AssetReader reader)
	{
		int count = reader.ReadSByte();
		Sequences = new short[count][];
		for (int i = 0; i < count; i++)
		{
			Sequences[i] = new short[reader.ReadSByte()];
			for (int j = 0; j < Sequences[i].Length; j++)
			{
				Sequences[i][j] = reader.ReadInt16BigEndian();
			}
		}
	}
}
