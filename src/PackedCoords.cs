/// <summary>
/// Stores ints narrowed to shorts; W, Kind and Level start at zero.
/// </summary>
public class PackedCoords {

	public short Z;
	public short X;
	public short Y;
	public short W;
	public sbyte Kind;
	public sbyte Level;

	public PackedCoords(int x, int y, int z) {
		this.Z = (short)z;
		this.X = (short)x;
		this.Y = (short)y;
	}
}
