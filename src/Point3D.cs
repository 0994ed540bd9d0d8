using System;

/// <summary>
/// A hit or target key: the (id, kind) of an actor on the map, plus three values carried with it
/// (damage, remaining HP and a label value) and optional per-hit command arrays.
/// </summary>
public class Point3D
{
	public short Identifier;
	public sbyte Level;
	public int X;
	public int Y;
	public int Z;
	public int[] Samples;
	public int[] Weights;
	public int[] Offsets;

	public Point3D(short identifier, sbyte level)
	{
		Identifier = identifier;
		Level = level;
	}

	public void CopyPosition(int x, int y, int z)
	{
		X = x;
		Y = y;
		Z = z;
	}
}
