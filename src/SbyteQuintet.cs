/// <summary>
/// Bundles five public, mutable sbyte values, assigned once by the constructor and open to later
/// overwriting by any caller.
/// </summary>
public class SbyteQuintet
{
  public sbyte Secondary;
  public sbyte Tertiary;
  public sbyte Quaternary;
  public sbyte Quinary;
  public sbyte Primary;

  /// <summary>
  /// Arguments run primary to quinary, unlike the field declarations where Primary comes last.
  /// </summary>
  public SbyteQuintet
  (sbyte primary,
    sbyte secondary,
    sbyte tertiary,
    sbyte quaternary,
    sbyte quinary)
  {
    this.Primary = primary;
    this.Secondary = secondary;
    this.Tertiary = tertiary;
    this.Quaternary = quaternary;
    this.Quinary = quinary;
  }
}
