/*
 * Maps Unity KeyCode values to integer codes through a static Hashtable that is filled once by the
 * static constructor. Printable keys get their ASCII character code, with letters in lower case,
 * and control keys such as the arrows, Return, Tab and Escape get negative numbers. Every public
 * method does the same lookup and differs only in the value it returns for a key that is not in
 * the table: some return 0 and some return 1. No entry maps to 0 or 1, so a caller can tell a miss
 * from a hit with either method.
 */
using UnityEngine;
using System.Collections;

public class KeyCodeValueMap
{
	/// <summary>
	/// Keys are boxed KeyCode values and values are boxed ints. The table is only read after the
	/// static constructor finishes.
	/// </summary>
	private static Hashtable keyValues;
	static KeyCodeValueMap ()
	{
		// Hashtable.Add throws on a duplicate key, so adding any KeyCode twice here would make the
		// type initializer fail and leave the whole class unusable.
		keyValues = new Hashtable ();
		// Letters A to Z map to 97 to 122, the lower-case ASCII codes, so KeyCode.Q gives 113.
		keyValues.Add (KeyCode.A, 97);
		keyValues.Add (KeyCode.B, 98);
		keyValues.Add (KeyCode.C, 99);
		keyValues.Add (KeyCode.D, 100);
		keyValues.Add (KeyCode.E, 101);
		keyValues.Add (KeyCode.F, 102);
		keyValues.Add (KeyCode.G, 103);
		keyValues.Add (KeyCode.H, 104);
		keyValues.Add (KeyCode.I, 105);
		keyValues.Add (KeyCode.J, 106);
		keyValues.Add (KeyCode.K, 107);
		keyValues.Add (KeyCode.L, 108);
		keyValues.Add (KeyCode.M, 109);
		keyValues.Add (KeyCode.N, 110);
		keyValues.Add (KeyCode.O, 111);
		keyValues.Add (KeyCode.P, 112);
		keyValues.Add (KeyCode.Q, 113);
		keyValues.Add (KeyCode.R, 114);
		keyValues.Add (KeyCode.S, 115);
		keyValues.Add (KeyCode.T, 116);
		keyValues.Add (KeyCode.U, 117);
		keyValues.Add (KeyCode.V, 118);
		keyValues.Add (KeyCode.W, 119);
		keyValues.Add (KeyCode.X, 120);
		keyValues.Add (KeyCode.Y, 121);
		keyValues.Add (KeyCode.Z, 122);
		// Digit keys map to the ASCII codes for '0' to '9' (48 to 57).
		keyValues.Add (KeyCode.Alpha0, 48);
		keyValues.Add (KeyCode.Alpha1, 49);
		keyValues.Add (KeyCode.Alpha2, 50);
		keyValues.Add (KeyCode.Alpha3, 51);
		keyValues.Add (KeyCode.Alpha4, 52);
		keyValues.Add (KeyCode.Alpha5, 53);
		keyValues.Add (KeyCode.Alpha6, 54);
		keyValues.Add (KeyCode.Alpha7, 55);
		keyValues.Add (KeyCode.Alpha8, 56);
		keyValues.Add (KeyCode.Alpha9, 57);
		keyValues.Add (KeyCode.Space, 32);
		// Negative numbers mark keys with no printable character. Printable punctuation below
		// keeps its ASCII code, such as 45 for Minus and 46 for Period.
		keyValues.Add (KeyCode.F1, -21);
		keyValues.Add (KeyCode.F2, -22);
		keyValues.Add (KeyCode.Equals, -25);
		keyValues.Add (KeyCode.Minus, 45);
		keyValues.Add (KeyCode.F3, -23);
		keyValues.Add (KeyCode.UpArrow, -1);
		keyValues.Add (KeyCode.DownArrow, -2);
		keyValues.Add (KeyCode.LeftArrow, -3);
		keyValues.Add (KeyCode.RightArrow, -4);
		keyValues.Add (KeyCode.Backspace, -8);
		keyValues.Add (KeyCode.Return, -5);
		keyValues.Add (KeyCode.Period, 46);
		keyValues.Add (KeyCode.At, 64);
		keyValues.Add (KeyCode.Tab, -26);
		keyValues.Add (KeyCode.Escape, -27);
	}
	/// <summary>
	/// The Hashtable indexer returns null for a key it does not hold rather than throwing, so
	/// KeyCode.Comma, which is not added above, yields 0 here.
	/// </summary>
	public static int ReadKeyValueOrZero01 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		// Unboxing works because every stored value is an int. Storing another numeric type in the
		// table would make this cast throw InvalidCastException.
		return (int)obj;
	}
	/// <summary>
	/// Same lookup as the methods returning 0, except that a missing key yields 1. KeyCode.A still
	/// returns 97 and KeyCode.Comma returns 1.
	/// </summary>
	public static int ReadKeyValueOrOne13 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero02 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero12 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero03 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero14 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne04 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero15 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero05 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	/// <summary>
	/// Another lookup that returns 1 on a miss. Because its hit values come from the same table, it
	/// agrees with every other method for any mapped key.
	/// </summary>
	public static int ReadKeyValueOrOne16 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero06 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne17 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne07 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero08 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero09 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero10 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne11 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne18 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne19 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero20 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne21 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero22 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero23 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero24 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne25 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	public static int ReadKeyValueOrZero26 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
	public static int ReadKeyValueOrOne27 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 1;
		return (int)obj;
	}
	/// <summary>
	/// Last of the methods that return 0 on a miss. Adding a key to the constructor changes the
	/// result of all these methods at once, since they share one table.
	/// </summary>
	public static int ReadKeyValueOrZero28 (KeyCode key)
	{
		object obj;
		obj = keyValues [key];
		if (null == obj)
				return 0;
		return (int)obj;
	}
}
