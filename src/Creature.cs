using System;

/// <summary>
/// A non-player character placed on the map by the server: key and name, id, position, look and
/// state. With state 0 it is drawn from two appearance bytes, otherwise from head, body and part ids.
/// </summary>
public class Creature : Actor3
{
	public string Key;
	public sbyte AppearanceMode;
	public sbyte AppearanceA;
	public sbyte AppearanceB;
	public short[] Parts;
	public int ResourceId;
	public sbyte Grade;
	public bool IsReady;

	public Creature(string key, string name, short id, short x, short y, sbyte styleA, sbyte styleB, sbyte appearanceMode)
	{
		Key = key;
		Name = name;
		Identifier = id;
		ResourceId = id;
		PositionX = x;
		PositionY = y;
		AppearanceA = styleA;
		AppearanceB = styleB;
		AppearanceMode = appearanceMode;
	}

	public void SetAppearance(sbyte partA, sbyte partB)
	{
		AppearanceA = partA;
		AppearanceB = partB;
	}

	public void SetHeadPart(short id)
	{
		HeadId = id;
	}

	public void SetBodyPart(short id)
	{
		BodyId = id;
	}

	public void SetParts(short[] parts)
	{
		Parts = parts;
	}

	public void Initialize()
	{
		IsReady = true;
		IsRemoved = false;
	}
}
