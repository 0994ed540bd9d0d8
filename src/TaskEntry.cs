/*
 * Reads a table of task records from a binary stream into AutoUpgradePanel.Animations, each record
 * carrying its own list of three-value steps. When saveVersion is set, it also stores a trailing
 * version number. A null reader requests the data with GetData(12) instead.
 */
using System;
using UnityEngine;

public class TaskEntry
{
	public short[][] Steps;

	public int Duration;

	public int Delay;

	public short Level;

	public short Kind;

	public short Rank;

	public sbyte Group;

	public sbyte Flags;

	public static void LoadTaskTable01(AssetReader reader, bool saveVersion)
	{
		if (reader == null)
		{
			GameActionSender.GetInstance().GetData(12);
            return;
		}
		try
		{
			// The count is a signed byte, so at most 127 entries; a negative count makes the
			// allocation throw, and the empty catch swallows it.
			sbyte count = reader.ReadRawSByte();
			AutoUpgradePanel.Animations = new TaskEntry[count];
			for (int i = 0; i < count; i++)
			{
				AutoUpgradePanel.Animations[i] = new TaskEntry();
				AutoUpgradePanel.Animations[i].Group = reader.ReadRawSByte();
				AutoUpgradePanel.Animations[i].Kind = reader.ReadInt16BigEndian();
				AutoUpgradePanel.Animations[i].Flags = reader.ReadRawSByte();
				AutoUpgradePanel.Animations[i].Duration = reader.ReadIndex();
				AutoUpgradePanel.Animations[i].Delay = reader.ReadIndex();
				AutoUpgradePanel.Animations[i].Level = reader.ReadInt16BigEndian();
				AutoUpgradePanel.Animations[i].Rank = reader.ReadInt16BigEndian();
				sbyte stepCount = reader.ReadRawSByte();
				AutoUpgradePanel.Animations[i].Steps = new short[stepCount][];
				for (int j = 0; j < stepCount; j++)
				{
					AutoUpgradePanel.Animations[i].Steps[j] = new short[3];
					// The stream order is slot 2, then slot 0, then slot 1, so these reads must
					// stay in this order.
					AutoUpgradePanel.Animations[i].Steps[j][2] = reader.ReadRawSByte();
					AutoUpgradePanel.Animations[i].Steps[j][0] = reader.ReadRawSByte();
					AutoUpgradePanel.Animations[i].Steps[j][1] = reader.ReadInt16BigEndian();
				}
			}
			if (saveVersion)
			{
				GameActionSender.UpgradeDataVersion = reader.ReadInt16BigEndian();
				ClientSession.SaveMainImage(GameActionSender.UpgradeDataVersion, "VerdataUpgradeSave");
			}
			// Close runs only when every read succeeds; an exception skips it.
			reader.Close();
		}
		catch (Exception)
		{
		}
	}

	public TaskEntry()
	{
	}
}
