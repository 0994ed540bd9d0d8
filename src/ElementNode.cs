using System;

/// <summary>
/// One stat group of the skill groups message: its id (its place in the message), its two values
/// (the points put in, Offset, and the group's limit, Length), its name and its entries.
/// </summary>
public class ElementNode
{
	public sbyte Index;
	public short Offset;
	public short Length;
	public string Label;
	public ConfigEntry[] Children;

	public ElementNode(sbyte index, short first, short second, string label, ConfigEntry[] entries)
	{
		Index = index;
		Offset = first;
		Length = second;
		Label = label;
		Children = entries;
	}
}
