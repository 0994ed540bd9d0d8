using System;

/// <summary>
/// A ship placed on the map by the server (owner, ship id, template and state). Its frame table
/// for the special state is shared with other ships.
/// </summary>
public class AnimationData : Actor3
{
	public static int[][] SpecialFrames = { new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 } };

	public AnimationData(short ownerId, short shipId, short templateId, sbyte state)
	{
		Identifier = shipId;
		UpdateInfo(ownerId, templateId, state);
	}

	public override void UpdateInfo(short ownerId, short templateId, sbyte state)
	{
		OwnerId = ownerId;
		TemplateId = templateId;
		State = state;
	}
}
