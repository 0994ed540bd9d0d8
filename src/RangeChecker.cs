/*
 * Tests whether a horizontal or vertical coordinate lies within an inclusive range of a stored
 * origin. Each test subtracts the matching origin from its argument, passes the offset to
 * TrigLookup.AbsoluteValueC and compares the result with range using <=. The Within methods return
 * that comparison and the Beyond methods return its negation. The origins come from the
 * constructors or the public fields and are read on every call. No test writes any field, so calls
 * may come in any order, and the numbers and suffixes in the method names never change the test.
 */
using UnityEngine;

public class RangeChecker {
	/// <summary>
	/// Public and mutable: each horizontal test reads this at call time, so assigning it later
	/// shifts every following result.
	/// </summary>
	public int HorizontalOrigin;
	/// <summary>
	/// Read by every vertical test at call time, in the same way HorizontalOrigin is read by the
	/// horizontal tests.
	/// </summary>
	public int VerticalOrigin;
	/// <summary>
	/// Set only by the three-argument constructor and 0 otherwise; none of the tests here reads it.
	/// </summary>
	public int Depth;
	/// <summary>
	/// No constructor assigns this, so it starts at 0.
	/// </summary>
	public sbyte Tier;

/// <summary>
/// The bound is inclusive. With origin 10, horizontal 13 and range 3, this is true if
/// AbsoluteValueC returns 3 for the offset.
/// </summary>
public bool HorizontalWithinMeasure1 ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
	/// <summary>
	/// The initializer runs in every constructor, so each instance starts with -1; no method here
	/// changes it.
	/// </summary>
	public short SelectedIndex = -1;
/// <summary>
/// Leaves Depth and Tier at 0, so this matches the three-argument form with depth 0.
/// </summary>
public RangeChecker ( int horizontalOrigin, int verticalOrigin ) {
this.HorizontalOrigin = horizontalOrigin;
this.VerticalOrigin = verticalOrigin;
}
/// <summary>
/// With VerticalOrigin 4, vertical 0 and range 3, the offset is -4, and this returns true only if
/// AbsoluteValueC(-4) is greater than 3.
/// </summary>
public bool VerticalBeyondMeasure2 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
/// <summary>
/// Same body as VerticalWithinMeasure2 and the other vertical Within methods, so all of them agree
/// for the same arguments.
/// </summary>
public bool VerticalWithinMeasure4 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// With HorizontalOrigin 10, horizontal 12 and range 2, this returns true when AbsoluteValueC(2) is
/// at most 2.
/// </summary>
public bool HorizontalWithinMeasure2 ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure4Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// With both origins 0, the offset passed to AbsoluteValueC is the coordinate itself.
/// </summary>
public RangeChecker () {
HorizontalOrigin = 0;
VerticalOrigin = 0;
}
public bool VerticalWithinMeasure2 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure6 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalBeyondMeasure2Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool VerticalBeyondMeasure6 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
/// <summary>
/// The only constructor that sets Depth.
/// </summary>
public RangeChecker ( int horizontalOrigin, int verticalOrigin, int depth ) {
this.HorizontalOrigin = horizontalOrigin;
this.VerticalOrigin = verticalOrigin;
this.Depth = depth;
}
public bool HorizontalWithinMeasure3 ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool HorizontalWithinMeasure5 ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalBeyondMeasure6Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
/// <summary>
/// With HorizontalOrigin 10, horizontal 14 and range 4, this returns false if AbsoluteValueC(4) is
/// 4, because an offset equal to the range counts as inside.
/// </summary>
public bool HorizontalBeyondMeasure4 ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool HorizontalWithinMeasure4 ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool HorizontalWithinMeasure4Two ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// Always the opposite of VerticalWithinMeasure4 for the same arguments and origin.
/// </summary>
public bool VerticalBeyondMeasure4 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool VerticalWithinMeasure4Three ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalBeyondMeasure6Three ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool VerticalWithinMeasure6Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// Negation of the horizontal Within test, so it and HorizontalWithinMeasure4Two never return the
/// same value for equal inputs.
/// </summary>
public bool HorizontalBeyondMeasure4Two ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool HorizontalWithinMeasure1Two ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure5 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// Opposite of VerticalWithinMeasure1: with VerticalOrigin 0, vertical 5 and range 5, this returns
/// false when AbsoluteValueC(5) is 5.
/// </summary>
public bool VerticalBeyondMeasure1 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool HorizontalBeyondMeasure4Three ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool VerticalBeyondMeasure4Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool HorizontalWithinMeasure6 ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure3 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// Bound is inclusive, as in every Within test here.
/// </summary>
public bool VerticalWithinMeasure1 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalBeyondMeasure2Three ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool HorizontalWithinMeasure2Two ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalBeyondMeasure3 ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool VerticalWithinMeasure6Three ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure1Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool HorizontalWithinMeasure5Two ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure4Four ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure2Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool HorizontalWithinMeasure5Three ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// Result flips only as AbsoluteValueC of the offset crosses range; raising range by one can turn
/// true into false, never the reverse.
/// </summary>
public bool VerticalBeyondMeasure4Three ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool HorizontalWithinMeasure6Two ( int horizontal, int range ) {
if ( TrigLookup.AbsoluteValueC( horizontal - HorizontalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure2Three ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalWithinMeasure2Four ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// Same test as VerticalWithinMeasure1 and VerticalWithinMeasure1Two.
/// </summary>
public bool VerticalWithinMeasure1Three ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
public bool VerticalBeyondMeasure2Four ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
public bool VerticalWithinMeasure3Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return true;
}
return false;
}
/// <summary>
/// Same test as VerticalBeyondMeasure1, true only when AbsoluteValueC of vertical minus
/// VerticalOrigin exceeds range.
/// </summary>
public bool VerticalBeyondMeasure1Two ( int vertical, int range ) {
if ( TrigLookup.AbsoluteValueC( vertical - VerticalOrigin ) <= range  ) {
return false;
}
return true;
}
}
