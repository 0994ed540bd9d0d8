using System.Collections.Generic;
using System.Text;

/// <summary>
/// StringBuilder 池化管理：避免频繁 new + GC
/// </summary>
public static class StringBuilderPool
{
	/// <summary>
	/// Holds at most 16 builders, none with capacity over 4096.
	/// </summary>
	private static readonly Stack<StringBuilder> Pool = new Stack<StringBuilder>(8);

	/// <summary>
	/// 借出一个清空过的 StringBuilder
	/// </summary>
	public static StringBuilder Rent()
	{
		if (Pool.Count > 0)
		{
			StringBuilder sb = Pool.Pop();
			sb.Length = 0;
			return sb;
		}
		return new StringBuilder(256);
	}

	/// <summary>
	/// 归还 StringBuilder（使用完后调用）
	/// </summary>
	public static void Return(StringBuilder builder)
	{
		if (builder == null) return;
		// 容量过大的不放回池（避免内存浪费）
		if (builder.Capacity > 4096)
			return;
		builder.Length = 0;
		// 池不超过 16 个
		if (Pool.Count < 16)
			Pool.Push(builder);
	}

	/// <summary>
	/// 快捷：取出 SB 的内容，然后归还
	/// </summary>
	public static string ToStringAndReturn(StringBuilder builder)
	{
		// Read the text first: Return clears the builder, and the next Rent may hand it out again.
		string result = builder.ToString();
		Return(builder);
		return result;
	}
}
